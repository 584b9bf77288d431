/*
 * Builds and runs an option-chain board form. InitGrid lays out two identical runs of market-data
 * columns on either side of a central Strike column, and UpdateSettings and UpdateColors repaint
 * the grid from global options. Replies from the omne connection arrive in notify, which routes
 * each one by its string context: exchange and expiry data go to their handlers, and a completed
 * request calls PopulateExchanges or PopulateExpiries. Selection then runs from exchange list to
 * chosen exchange, GetExpiries and expiry tabs, with saved choices applied once and then cleared.
 * Methods that touch controls first re-post themselves to the UI thread, and UnSubscribeOnClose
 * undoes subscriptions and outstanding requests on close.
 */
#region - Using Directives

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne;

#endregion - Using Directives

namespace com.welteno.gallero
{
    public partial class EquityOptions : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        /// <summary>
        /// Rebuilds the grid layout from scratch by clearing columns and header rows first, so
        /// calling it again does not stack duplicates. It adds 29 columns: fourteen market-data
        /// columns, a Strike column, then the same fourteen again with a trailing space in each
        /// name. Each run shows only Bid Qty, Bid, Ask, Ask Qty and Last by default, so 11 columns
        /// are visible at first. Any exception is logged, leaving only the columns added before the
        /// failure.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                PRI_oGrid.Columns.Clear();
                PRI_oGrid.FixedHeaderRows.Clear();
                // One fixed header row of the custom MgrRow type, added after the clear so
                // repeated calls keep exactly one.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oCol;
                // Hidden Symbol column for the left run. UpdateSettings treats a null Tag on this
                // column's cell as an inactive side.
                oCol = new ColumnEx("Symbol");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 1;
                oCol.Width = 110;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Qty");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 5;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Bid");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 4;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Mid");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                // Mid uses Tag -1, unlike the positive Tags on its neighbours; DefaultVisibility
                // false keeps it hidden by default.
                oCol.Tag = -1;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Ask");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 6;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Ask Qty");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 7;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Last");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 8;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Net Change");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 15;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 80;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Volume");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 14;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Close Trade Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 13;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Settlement Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 50;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Percent Change");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 61;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 95;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Option Delta");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 92;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 80;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Implied Volatility");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 112;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);

                // Strike is the only column without a Tag and the only centred one; it divides the
                // two runs.
                oCol = new ColumnEx("Strike");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                // The right run starts here. The trailing space in every name keeps the column
                // keys distinct from the left run's keys while the Tags match. UpdateSettings
                // looks cells up by these exact strings, so any rename must be made in both
                // places.
                oCol = new ColumnEx("Symbol ");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 1;
                oCol.Width = 110;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Qty ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 5;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Bid ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 4;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Mid ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = -1;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Ask ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 6;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Ask Qty ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 7;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Last ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 8;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Net Change ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 15;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 80;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Volume ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 14;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Close Trade Price ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 13;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Settlement Price ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 50;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Percent Change ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 61;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 95;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Option Delta ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 92;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 80;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Implied Volatility ");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 112;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);
            }
            catch (Exception oExc)
            {
                // Logged rather than rethrown, so a half-built grid does not stop the form from
                // loading.
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Tears the form down in a fixed order. It clears the board, releases the underlying
        /// symbol's tag entry, unregisters from every store's notify list and drops each
        /// outstanding broadcast request. Only then does it release the remaining objects, run the
        /// base teardown and unhook the grid events. A failure at any step is logged and the later
        /// steps are skipped.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                // Reset first, so later code that reads the column total sees zero during
                // teardown.
                this.PRI_iTotalCol = 0;

                PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
                ClearOptGrid(false, true);

                // The tag-list entry is only removed when an underlying token was set, which is
                // when the entry would have been added.
                if (PRI_sUnderToken != null)
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);

                // The form is registered with several stores, each under its own list, and the
                // separate underlying notifier is registered as well. Each registration needs its
                // own removal, or the stores keep calling into a closed form.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromOptNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(PRI_oUNotifier);
                AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);
                // Each request is removed from the connection by index first; the local list is
                // cleared only afterwards, so the loop does not walk a list that is shrinking.
                for (int iCnt = 0; iCnt < PRI_oRqs.Count; iCnt++)
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRqs[iCnt]);
                PRI_oRqs.Clear();

                PRI_oOptWatcher = null;
                // Disposed and then nulled, so no later code can reach the disposed instance
                // through this field.
                PRI_oTSwitch.Dispose();
                PRI_oTSwitch = null;

                base.UnSubscribeOnClose();
                PRI_oGrid.BackColorChanged -= new EventHandler(oGrid_BackColorChanged);
                PRI_oGdU.SizeChanged -= new EventHandler(PRI_oGdU_SizeChanged);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Standard Dispose pattern: managed components are released only when bDisposing is true.
        /// If that throws, the catch still calls base.Dispose, so base disposal is attempted on
        /// both paths.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing)
                {
                    if (components != null)
                        components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                base.Dispose(bDisposing);
            }
        }


        /// <summary>
        /// Refills the account combo and keeps the user's choice. The selected item is captured as
        /// a string before repopulating and restored afterwards. If nothing was selected, or the
        /// selection was not a string, sSelAccount is null and no restore is attempted.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                string sSelAccount = this.PRI_oCbAccounts.SelectedItem as string;
                this.PRI_oComboAcc.PopulateAccounts(this.PRI_oCbAccounts, null, null, null);
                if (sSelAccount != null)
                    this.PRI_oCbAccounts.SelectedItem = sSelAccount;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Applies changed global options to the live board. For each data row and each side, Bid
        /// and Ask cells turn the inactive colour when that side's Symbol cell Tag is null, and the
        /// board bid/ask colours otherwise. It then recolours tick directions on PRI_oRow, repaints
        /// two indexed cells, refreshes accounts only when the preferences report an account
        /// change, and resizes the status-bar mode panel.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                for (int iCnt = 0; iCnt < PRI_oGrid.DataRows.Count; iCnt++)
                {
                    DataRow oRow = PRI_oGrid.DataRows[iCnt];
                    // A null Tag on the Symbol cell marks a side with nothing behind it, so its
                    // quote cells are greyed rather than coloured.
                    if (oRow.Cells["Symbol"].Tag == null)
                    {
                        oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    }
                    else
                    {
                        oRow.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardBidColor;
                        oRow.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardAskColor;
                    }
                    // The same check for the right run, using the space-suffixed column names.
                    if (oRow.Cells["Symbol "].Tag == null)
                    {
                        oRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        oRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                    }
                    else
                    {
                        oRow.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardBidColor;
                        oRow.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.OptionsBoardAskColor;
                    }
                }

                UpdateColors((CellRow)PRI_oRow);
                InvalidateCell(PRI_iLastIndex);
                InvalidateCell(PRI_iNextIndex);
                if (Preferences.AccountChanged == true) PopulateAccount();
                PRI_oTsMode.Visible = AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions;
                if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions) {
                    PRI_oSbpMode.Width = 0;
                    // The panel directly after the mode panel acts as its spacer and is collapsed
                    // or restored with it. This requires the mode panel not to be the last panel
                    // on the status bar, or the index is out of range and the exception is logged.
                    PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf( PRI_oSbpMode ) + 1].Width = 0;
                    PRI_iLEDWidth = PRI_iLEDWidthOrg;
                } else {
                    PRI_oSbpMode.Width = 100;
                    PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf( PRI_oSbpMode ) + 1].Width = 4;
                    // The LED width grows by the mode panel's width. With PRI_iLEDWidthOrg at 50
                    // it becomes 150 when the panel is shown and returns to 50 when hidden.
                    PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;
                }
                base.UpdateSettings();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Sets each cell's fore colour from the MarketPrice value stored in its Tag, reading the
        /// current global colour settings. A null row does nothing. Cells whose Tag is not a
        /// MarketPrice, or holds a value with no case here, keep their colour. It is static, so it
        /// can recolour any CellRow and not only this form's.
        /// </summary>
        public static void UpdateColors(CellRow oRow)
        {
            try
            {
                if (oRow != null)
                {
                    for (int iCnt = 0; iCnt < oRow.Cells.Count; iCnt++)
                    {
                        Cell oCell = oRow.Cells[iCnt];
                        if (oCell.Tag != null && oCell.Tag is MarketPrice)
                        {
                            switch ((MarketPrice)oCell.Tag)
                            {
                                case MarketPrice.TickUp:
                                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickPositiveColorMQ;
                                    break;
                                case MarketPrice.TickDown:
                                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickNegativeColorMQ;
                                    break;
                                case MarketPrice.High:
                                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.HighColorMQ;
                                    break;
                                case MarketPrice.Low:
                                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.LowColorMQ;
                                    break;
                                case MarketPrice.NetChangeUp:
                                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                                    break;
                                case MarketPrice.NetChangeDown:
                                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColorMQ;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Inactive accounts change the set the combo can show, so the combo is rebuilt before the
        /// base handler runs.
        /// </summary>
        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                this.PopulateAccount();
                base.OnInactiveAccountsFetched();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Pins a column to its position in the Columns collection, undoing any user move. This
        /// keeps the two runs aligned on each side of Strike.
        /// </summary>
        private void oCol_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Column oColumn = oSender as Column;
                oColumn.VisibleIndex = oColumn.Index;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Callback for omne requests; oContext is the string given when the request was made.
        /// doInitialCheck returns 0 on error: the request is dropped and the error is shown unless
        /// data is denied on the connection. A return of -1 means the request is finished: it is
        /// dropped, and the matching Populate step runs on the data collected so far. Any other
        /// return means a data message, which is routed to its handler by context. Unknown contexts
        /// are ignored on every path.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErrStr;
                int iRtn;
                string sCntxt = oOMReq.OMgetRqNM().OMgetDataString(0, 0);
                string sBC = oContext as string;

                iRtn = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrStr);
                if (iRtn == 0)
                {
                    // The request is removed from both the connection and PRI_oRqs, so
                    // UnSubscribeOnClose does not try to remove it again.
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    PRI_oRqs.Remove(oOMReq);
                    if (AppMain.PUB_oOmneConn.DenyData != true) AppMain.pMessage(sErrStr, MessageBoxIcon.Error);
                    return;
                }
                else if (iRtn == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    PRI_oRqs.Remove(oOMReq);
                    // Completion is what moves the chain on: exchanges finished leads to an
                    // exchange being chosen and expiries requested, and expiries finished leads to
                    // the tabs being built.
                    switch (sBC)
                    {
                        case "gui_get_exchanges":
                            PopulateExchanges();
                            break;
                        case "gui_get_expiries":
                            PopulateExpiries();
                            break;
                    }
                    return;
                }

                switch (sBC)
                {
                    case "gui_get_exchanges":
                        HandleDataExchange(oMnm);
                        break;
                    case "gui_get_expiries":
                        HandleDataExpiry(oMnm);
                        break;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Stores one option-series message into the per-product strike table. A message is dropped
        /// unless its field 67 equals PRI_sExpiryDate, its field 1026 equals PRI_sRealSymbol and
        /// its exchange equals PRI_sOptExchange. Entries are grouped by product code into OptData
        /// and then by strike into EquityOptData, and each is created on first sight. Example:
        /// strike "105.5", product "P1", type "Put", no "European" marker gives
        /// PRI_oOptByProduct["P1"].PRI_oOptions[105.5], with Put set to the token and PutToken set
        /// to generateToken(exchange, token), and PRI_bAmericanExists set to true.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    // Invoke blocks until the UI thread runs the handler. Its exceptions are
                    // swallowed, so a message arriving while the form is closing is simply
                    // dropped.
                    try { Invoke(new OmnmWrap(HandleData), new object[] { oMnm }); }
                    catch { }
                    return;
                }

                if (oMnm.OMgetDataString(67) != PRI_sExpiryDate) return;

                string sStrike = oMnm.OMgetDataString(66);
                // Parsed with the current culture; text that does not parse throws, and the whole
                // message is skipped and logged.
                double dStrike = System.Convert.ToDouble(sStrike);
                string sToken = oMnm.OMgetDataString(10100);
                string sEx = oMnm.OMgetDataString(10101);
                string sPrdCd = oMnm.OMgetDataString(749);
                string sPC = oMnm.OMgetDataString(109);

                if (PRI_sRealSymbol != oMnm.OMgetDataString(1026) || PRI_sOptExchange != sEx) return;

                OptData oData;
                if (!PRI_oOptByProduct.TryGetValue(sPrdCd, out oData))
                {
                    oData = new OptData();
                    PRI_oOptByProduct.Add(sPrdCd, oData);
                }

                EquityOptData oRow;
                if (!oData.PRI_oOptions.TryGetValue(dStrike, out oRow))
                {
                    oRow = new EquityOptData();
                    oData.PRI_oOptions[dStrike] = oRow;
                }

                // The count check guards the read; a message without this field is filed under the
                // non-European slots.
                if (oMnm.OMgetFieldCount(13000) > 0 && oMnm.OMgetDataString(13000) == "European")
                {
                    oData.PRI_bEuropeanExists = true;
                    switch (sPC)
                    {
                        // Anything other than "Put" falls to the Call slots, including a missing
                        // or unexpected type string.
                        case "Put": oRow[EquityOptPos.PutE] = sToken; oRow[EquityOptPos.PutTokenE] = AppMain.generateToken(sEx, sToken); break;
                        case "Call":
                        default: oRow[EquityOptPos.CallE] = sToken; oRow[EquityOptPos.CallTokenE] = AppMain.generateToken(sEx, sToken); break;
                    }
                }
                else
                {
                    oData.PRI_bAmericanExists = true;
                    switch (sPC)
                    {
                        case "Put": oRow[EquityOptPos.Put] = sToken; oRow[EquityOptPos.PutToken] = AppMain.generateToken(sEx, sToken); break;
                        case "Call":
                        default: oRow[EquityOptPos.Call] = sToken; oRow[EquityOptPos.CallToken] = AppMain.generateToken(sEx, sToken); break;
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Collects the expiries offered for the current underlying. It is ignored before the grid
        /// has a window handle, and when a message's field 1026 differs from PRI_sRealSymbol. Each
        /// value of field 67 is stored in PRI_oExpiries keyed by its raw string, with a "MMM-yy"
        /// label read from the "dd-MMM-yy" form as the value. PopulateExpiries later builds tabs
        /// from the labels by index and finds saved selections by key.
        /// </summary>
        private void HandleDataExpiry(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    try { Invoke(new OmnmWrap(HandleDataExpiry), new object[] { oMnm }); }
                    catch { }
                    return;
                }
                if (!PRI_oGrid.IsHandleCreated) return;

                string sExpiry;
                int iCnt;
                if ((iCnt = oMnm.OMgetFieldCount(67)) > 0)
                {
                    if (oMnm.OMgetDataString(1026) != PRI_sRealSymbol)
                        return;

                    for (int iCnt1 = 0; iCnt1 < iCnt; iCnt1++)
                    {
                        sExpiry = oMnm.OMgetDataString(67, iCnt1);
                        string sNewExpiry = PRI_oDateFormater.GetFormatted(sExpiry, "dd-MMM-yy", "MMM-yy");
                        PRI_oExpiries.Add(sExpiry, sNewExpiry);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Adds each exchange in the message to the exchange combo when the entitlement check
        /// accepts it. Values are appended as they come, with no check for ones already listed.
        /// </summary>
        private void HandleDataExchange(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    try { Invoke(new OmnmWrap(HandleDataExchange), new object[] { oMnm }); }
                    catch { }
                    return;
                }
                if (!PRI_oGrid.IsHandleCreated) return;

                string sMyExc;
                int iCnt;
                if ((iCnt = oMnm.OMgetFieldCount(10101)) > 0)
                {
                    for (int iCnt1 = 0; iCnt1 < iCnt; iCnt1++)
                    {
                        sMyExc = oMnm.OMgetDataString(10101, iCnt1);
                        if (EntitlementInfo.ValidateExchange(sMyExc))
                            PRI_oCbExchange.Items.Add(sMyExc);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs when the exchange request completes and picks the exchange to use. A saved exchange
        /// takes priority and is selected only when it matches an item exactly; in either case it
        /// is cleared, so the restore happens once. With no saved value, the first item is chosen.
        /// On either choice the duration is set from the combo text and expiries are requested.
        /// When a saved exchange is missing, nothing is selected and no expiry request is made.
        /// </summary>
        private void PopulateExchanges()
        {
            try
            {
                if (InvokeRequired)
                {
                    // BeginInvoke queues the call without waiting, unlike the data handlers, which
                    // block on Invoke.
                    try { BeginInvoke(new Action(PopulateExchanges)); }
                    catch { }
                    return;
                }
                if (!PRI_oGrid.IsHandleCreated) return;

                if (!MainFrame.IsEmpty(PRI_sSvUExchange))
                {
                    if (PRI_oCbExchange.FindStringExact(PRI_sSvUExchange) != -1)
                    {
                        PRI_oCbExchange.SelectedItem = PRI_sSvUExchange;
                        PRI_sOptExchange = PRI_sSvUExchange;
                        AssignDuration(PRI_oCbExchange.Text);
                        GetExpiries();
                    }
                    PRI_sSvUExchange = null;
                }
                else if (PRI_oCbExchange.Items.Count > 0)
                {
                    PRI_oCbExchange.SelectedIndex = 0;
                    PRI_sOptExchange = PRI_oCbExchange.Items[0] as string;
                    AssignDuration(PRI_oCbExchange.Text);
                    GetExpiries();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Rebuilds the expiry tabs once the expiry request completes. The tab control is hidden
        /// while its pages are replaced and shown again once no tab is selected. The exchange row
        /// is hidden, and the grid panel shortened, when the option exchange is the underlying's
        /// own and it is the only choice. A saved expiry is then selected if it is still offered,
        /// and cleared so it applies once.
        /// </summary>
        private void PopulateExpiries()
        {
            try
            {
                if (InvokeRequired)
                {
                    // This marshal has no local try, so a BeginInvoke failure is caught and logged
                    // by the outer handler.
                    BeginInvoke(new Action(PopulateExpiries));
                    return;
                }

                PRI_oTbExpiry.Visible = false;
                if (PRI_oTbExpiry.TabPages.Count > 0)
                    PRI_oTbExpiry.TabPages.Clear();

                for (int iCnt = 0; iCnt < PRI_oExpiries.Count; iCnt++)
                    PRI_oTbExpiry.TabPages.Add(new TabPage(PRI_oExpiries.GetByIndex(iCnt) as string));

                // No tab is selected after the rebuild, so a tab becomes selected only through the
                // saved-expiry restore below or the user.
                PRI_oTbExpiry.SelectedIndex = -1;
                PRI_oTbExpiry.Visible = true;

                if (PRI_sOptExchange == PRI_sExchange && PRI_oCbExchange.Items.Count == 1)
                {
                    PRI_oLblOptExchange.Visible = false;
                    PRI_oCbExchange.Visible = false;
                    // Ending the panel at the combo's bottom, rather than 8 pixels lower, shrinks
                    // the header area to what the hidden row leaves behind.
                    PRI_oPnlGrid.Height = PRI_oCbExchange.Bottom;
                }
                else
                {
                    PRI_oLblOptExchange.Visible = true;
                    PRI_oCbExchange.Visible = true;
                    PRI_oPnlGrid.Height = PRI_oCbExchange.Bottom + 8;
                }

                if (!MainFrame.IsEmpty(PRI_sSvExpiry) && PRI_oExpiries.ContainsKey(PRI_sSvExpiry))
                {
                    // The tab index equals the key's index in PRI_oExpiries because the tabs were
                    // added in that list's index order above.
                    PRI_oTbExpiry.SelectedIndex = PRI_oExpiries.IndexOfKey(PRI_sSvExpiry);
                    PRI_sSvExpiry = null;
                }

            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

    }
}
