/*
 * Shows a grid of fills, filling it as data arrives and keeping price cells in tick format.
 * FrmLoad runs CommonInit, then hooks the symbol finder and the fill, IB and account stores, and
 * sets menus and panels by user type and trader flag. It then calls doPopulate and ends with
 * GetData. Fills go through doPopulateFill into doPopulateAFill, and PRI_oTagListFill maps each
 * fill key to its row so no key gets two rows. Each price cell keeps its raw price text in its
 * Tag. OnSymbolSearch reformats that text from the Tag whenever a symbol token resolves, so the
 * raw value is never lost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using com.prideren;
using com.prideren.omne;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Utils.Collections;
namespace com.welteno.gallero
{
	public partial class FillHistory : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
	{
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                // A null token cannot match any row, so the method returns before scanning the
                // grid.
                if (sToken == null) return;
                Xceed.Grid.DataRow oRow;
                for (int iCount = 0; iCount < PRI_oGrid.DataRows.Count; iCount++)
                {
                    oRow = PRI_oGrid.DataRows[iCount];
                    // Cell 1's Tag holds the row's symbol token. A row is only updated when that
                    // Tag equals the resolved token.
                    if ((oRow.Cells[1].Tag as string) == sToken)
                    {
                        UpdatePrice(oRow.Cells["Fill Price"], sToken);
                        UpdatePrice(oRow.Cells["Limit Price"], sToken);
                        UpdatePrice(oRow.Cells["Stop/Trigger Price"], sToken);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void UpdatePrice(Cell oCell, string sToken)
        {
            try
            {
                // The cell's Tag holds the raw price text and the cell Value holds the formatted
                // one. Formatting from the Tag means repeated lookups never reformat text that is
                // already formatted.
                string sP2Q = oCell.Tag as string;
                // An empty or missing Tag leaves the cell's current value as it is.
                if (!string.IsNullOrEmpty(sP2Q))
                {
                    oCell.Value = CalTick.GetInTickFormat(sToken, sP2Q);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void UpdatePrice(Cell oCell, string sF2Q, string sToken)
        {
            try
            {
                string sP2Q = oCell.Tag as string;
                decimal dblPricePerContract, dblF2Q;
                // Both strings must be non-empty and parse as decimals. Otherwise the cell keeps
                // its old value and nothing is thrown.
                if (!string.IsNullOrEmpty(sP2Q) && !string.IsNullOrEmpty(sF2Q) && decimal.TryParse(sP2Q, out dblPricePerContract) && decimal.TryParse(sF2Q, out dblF2Q))
                {
                    // The product is written back as text. For example, a Tag of "12.5" and sF2Q
                    // of "4" gives 50.0.
                    oCell.Value = (dblPricePerContract * dblF2Q).ToString();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void GdCurrentRowChanged(object oSender, EventArgs oArgs)
        {
        }

		private void FrmLoad(Object oSender, EventArgs oArgs)
		{
			try
			{
                CommonInit();
                // -1 means no scroll position was saved. After the saved position is restored
                // once, it is reset to -1 so later calls skip the restore.
                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll();
                    PRI_iSvScrollPos = -1;
                }
                PRI_oSymbolFinder = new SymbolFinder(true);
                // The symbol finder reports resolved tokens back through OnSymbolSearch, which
                // reformats the matching price cells.
                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
                AppMain.PUB_oFillStore.AddToNotifyList(this);
                AppMain.PUB_oAccountStore.OnAccountRMSActive += OnAccountRMSActive;
                // Traders never see the IB exposure panel, and only non-traders register with the
                // IB store.
                if (PRI_bTrader)
                {
                    PRI_oLblIBExposure.Visible = false;
                    PRI_oPnlIB.Visible = false;
                }
                else
                    AppMain.PUB_oIBStore.AddToNotifyList(this);

                // Users of type "2" get a read-only risk menu caption, and the enforcement and
                // cash menus and their separators are hidden.
                if (AppMain.PUB_oLoginDetails.sUserType == 2.ToString())
                {
                    PRI_oMnuIBRisk.Text = "View Risk Parameters";
                    PRI_oMnuEnforceIB.Visible = false;
                    PRI_oMnuCashOnHand.Visible = false;

                    PRI_oMnuSep22.Visible = false;
                    PRI_oMnuSep23.Visible = false;
                    PRI_oMnuSep51.Visible = false;
                }
                InitDtps();
                // The RMS flag is cleared before doPopulate runs.
                PRI_bRMSActive = false;
                doPopulate();
                // For non-traders, focus goes to the account selector that matches the user type,
                // and the account filter button is hidden in both cases.
                if (!PRI_bTrader)
                {
                    if (AppMain.PUB_oLoginDetails.sUserType == 2.ToString())
                    {
                        PRI_oBnSelAccounts.Select();
                        PRI_oBnSelAccounts.Focus();
                        PRI_oBnAccountFilter.Visible = false;
                    }
                    else
                    {
                        PRI_oCbAccounts.Select();
                        PRI_oCbAccounts.Focus();
                        PRI_oBnAccountFilter.Visible = false;
                    }
                }
                if (PRI_bTrader)
                {
                    PRI_oPnlAcc.BorderColor = Color.Empty;
                    PRI_oLblFilterAcc.Visible = true;
                    PRI_oLblIB.Visible = false;
                    PRI_oLblIBNameCover.Visible = true;
                    PRI_oCbIB.Visible = false;
                    PRI_oCbIBCover.Visible = false;
                    PRI_oBnSelAccounts.Visible = false;
                    PRI_oCbAccounts.Visible = false;
                }
                else
                {
                    PRI_oPnlAcc.BorderColor = Color.Empty;
                    PRI_oLblFilterAcc.Visible = false;
                    PRI_oLblIB.Visible = true;
                    PRI_oLblIBNameCover.Visible = false;
                }
                // Data is requested only after every control is set up and every notification list
                // is joined.
                GetData();
			}
			catch(Exception err1)
			{
				AppMain.PUB_oCommonFuns.addToLog(err1);
			}
		}
        private void OnAccountRMSActive(string sAccKey)
        {
            try
            {
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
		protected override void CommonInit()
		{
            try
            {
                InitEvents();
                // Each colour text box carries its own empty Hashtable in its Tag, which replaces
                // any earlier table whenever init runs again.
                PRI_oTxtRed.Tag = new Hashtable();
                PRI_oTxtYellow.Tag = new Hashtable();
                PRI_oTxtGreen.Tag = new Hashtable();
                PRI_oTxtGrey.Tag = new Hashtable();
                doPopulateIBs();
                doPopulateIB();
                AddToGrids(PRI_oGrid);
                PRI_oGrid.HideSelection = false;
                // User type "3" picks accounts from the combo box instead of the selection button,
                // and defaults to " ALL" when nothing is selected yet. The leading space must
                // match the item text in PopulateAccount exactly.
                if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
                {
                    PRI_oCbAccounts.Visible = true;
                    PRI_oBnSelAccounts.Visible = false;
                    if (PRI_oCbAccounts.Items.Count > 0 && PRI_oCbAccounts.SelectedItem == null)
                        PRI_oCbAccounts.SelectedItem = " ALL";
                }
                else
                {
                    // Every other user type starts on "Filtered".
                    PRI_oCbAccounts.SelectedItem = "Filtered";
                }
                // The base init runs last, after the grid is registered through AddToGrids.
                base.CommonInit();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void oFill_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Clearing the cached first column makes the next SetFirstLastCol pick it again
                // from the new column order.
                PRI_sFirstCol = null;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
        private void SetFirstLastCol(DetailGrid oGs)
        {
            try
            {
                Column oColumn;
                // Columns are walked in visible-index order, so the first and last visible columns
                // are the ones on screen, not in declaration order.
                for (int iCnt = 0; iCnt < oGs.Columns.Count; iCnt++)
                {
                    oColumn = oGs.Columns.GetColumnAtVisibleIndex(iCnt);
                    if (oColumn.Visible)
                    {
                        // The first column is recorded only while the cache is null, so it stays
                        // fixed until a visible-index change clears it. The last column is
                        // overwritten on each visible column. With visible index 0 hidden, 1 being
                        // "A" and 2 being "B", first is "A" and last is "B".
                        if (PRI_sFirstCol == null)
                            PRI_sFirstCol = oColumn.FieldName;
                        PRI_sLastCol = oColumn.FieldName;
                    }
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

		private bool CanShowCurrent(FillRecord oTrade)
		{
			try
			{              
                // With the "to" filter off, every fill is shown.
                if (!PRI_bTo) //no filter
                    return true;

                DateTime oDate;

                // The exchange message date must be exactly eight characters in yyyyMMdd form.
                // Missing, short or unparseable values, such as a month of 13, hide the fill.
                string sDate = oTrade.Get((int)TradeCols.EXCH_MSG_DT);

                if (string.IsNullOrEmpty(sDate))
                    return false;

                if (sDate.Length != 8)
                    return false;

                if (!DateTime.TryParseExact(sDate, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out oDate))
                    return false;

                // Only the date parts are compared, so a fill on the cutoff day itself is
                // included.
                if ((oDate.Date <= PRI_oTo.Date))
                    return true;

                return false;
            }
            catch (Exception err)
			{
				AppMain.PUB_oCommonFuns.addToLog(err);
                // If anything throws, the fill is shown rather than hidden.
                return true;
			}
		}

		private void doPopulateFill( AccFillData oData)
		{
			try
			{
				// Rows are added without scrolling, so a bulk load does not jump the view to each
				// new row.
				foreach (KeyValuePair<string, FillRecord> oKVP in oData.oFills)
				{
					doPopulateAFill(oKVP.Key, oKVP.Value, false);
				}
			}
			catch(Exception err1)
			{
				AppMain.PUB_oCommonFuns.addToLog(err1);
			}
		}

		private void doPopulateAFill(string sKey, FillRecord oFill, bool bBringIntoView = false)
		{
			try
			{
				// A key already present means its row exists, so a repeated notification adds
				// nothing.
				if( PRI_oTagListFill.ContainsKey(sKey) )
					return;
				// now create a new row
                Xceed.Grid.DataRow oDataRow = PRI_oGrid.DataRows.AddNew();

                PopulateRowFill(sKey, oFill, oDataRow, true);

                // The key is registered before EndEdit commits the row.
                PRI_oTagListFill.Add(sKey, oDataRow);
                ApplyEventsDetail(oDataRow, true);
                oDataRow.EndEdit();
                // Only callers that pass true scroll the new row into view.
                if (bBringIntoView)
                    oDataRow.BringIntoView();
			}
			catch(Exception err1)
			{
				AppMain.PUB_oCommonFuns.addToLog(err1);
			}
		}
        /// <summary>
        /// Hiding hides the panel and showing shows it again, with the label text to match.
        /// </summary>
        private void ToggleIBExposure(bool bIBExposure)
        {
            try
            {
                PRI_bIBExposure = bIBExposure;
                if (!PRI_bIBExposure)
                {
                    PRI_oLblIBExposure.Text = "Show IB Summary";
                    PRI_oPnlIB.Visible = false;
                }
                else
                {
                    PRI_oLblIBExposure.Text = "Hide IB Summary";
                    PRI_oPnlIB.Visible = true;
                }
                // Localization runs after the caption changes, so the new "Show" or "Hide" text is
                // the one it works on.
                Phoenix.LocalizeControl2(PRI_oLblIBExposure, true, true);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void LblIBExposureMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Each mouse-up flips the current state, so repeated clicks alternate between
                // showing and hiding the summary.
                ToggleIBExposure(!PRI_bIBExposure);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
        private void LblIBExposureEnterPressed()
        {
            ToggleIBExposure(!PRI_bIBExposure);
        }

		protected override void LoadIcons()
		{
			try
			{
				// The image list is cleared first so that calling this more than once does not
				// pile up duplicate icons.
				PRI_oIm.Images.Clear();
				PRI_oIm.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));
				PRI_oPnlHeader.BackgroundImage = new System.Drawing.Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Fill_History.png"));
				base.LoadIcons();
				// The retrieve icon is added after the base call, so it lands after any toolbar
				// images that call adds.
				PRI_oImTbButtons.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico")));
				// Menu icon failures are caught here, so the icons and header image already loaded
				// still stay in place.
				try
				{
					MainFrame.SetMenuIcon("Order History", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuOH });
					MainFrame.SetMenuIcon("Positions", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuViewPositions });
					MainFrame.SetMenuIcon("Recent Orders", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuViewAO });
					MainFrame.SetMenuIcon("Order Book", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuOpenOB });
					MainFrame.SetMenuIcon("Options Board", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuEquityOptions });
					MainFrame.SetMenuIcon("Future Options", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuOpenOpB });
                    // The dashboard menu item takes the "Trader Dashboard" icon for user type "3"
                    // and the "IB Dashboard" icon for everyone else.
                    if(AppMain.PUB_oLoginDetails.sUserType == "3")
                        MainFrame.SetMenuIcon("Trader Dashboard", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuIBDash });
                    else
					MainFrame.SetMenuIcon("IB Dashboard", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuIBDash });
                    MainFrame.SetMenuIcon("Strategies", new System.Windows.Forms.ToolStripMenuItem[] { PRI_oMnuStrat });
				}
				catch(Exception err1)
				{
					AppMain.PUB_oCommonFuns.addToLog(err1);
				}
			}
			catch(Exception err2)
			{
				AppMain.PUB_oCommonFuns.addToLog(err2);
			}
		}
        private void PopulateAccount()
        {
            try
            {
                if (PRI_oCbAccounts != null)
                {
                    PRI_oCbAccounts.Items.Clear();
                }
                // The list is rebuilt with exactly two choices, and CommonInit selects one of them
                // by this exact text.
                PRI_oCbAccounts.Items.Add(" ALL");
                PRI_oCbAccounts.Items.Add("Filtered");
            }
            catch (Exception err)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void PopulateAlertBy()
        {
            try
            {
                if (PRI_oCbAlertBy != null)
                {
                    PRI_oCbAlertBy.Items.Clear();
                }
                // Four alert criteria are listed in a fixed order, so any code that reads the
                // selected index depends on this order.
                PRI_oCbAlertBy.Items.Add("%Max Allowable Loss");
                PRI_oCbAlertBy.Items.Add("Account Balance");
                PRI_oCbAlertBy.Items.Add("Available Margin");
                PRI_oCbAlertBy.Items.Add("Quantity Limits");
            }
            catch (Exception err)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
    }
}
