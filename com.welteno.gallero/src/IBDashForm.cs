/*
 * Drives a dashboard form that lists accounts and, for users who are not traders, an IB summary
 * grid, with its menus, labels and layout set by the logged-in user type. Loading runs CommonInit
 * to fill the combo boxes and grids, then restores saved state, joins the account store's notify
 * list and, for non-traders, the IB store's. UnSubscribeOnClose undoes those registrations and
 * detaches grid handlers when the form closes. The "More" and legend panels are wrapped in
 * drop-down hosts once by SetupMoreOptionsMenu and then shown or closed by the label handlers.
 * Most methods catch any exception and send it to AppMain.PUB_oCommonFuns.addToLog rather than
 * letting it reach the caller.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;


namespace com.welteno.gallero
{
    public partial class IBDash : SavableForm, IUpdateSettings, INotification
    {
        /// <summary>
        /// Stores the algorithm and picks the matching "alert by" entry by its exact text, so the
        /// strings must match those PopulateAlertBy adds. MaxLoss and NetOpenValue both select
        /// "%Max Allowable Loss", and the three margin values all select "Available Margin". Any
        /// other value is still stored but leaves the combo box selection unchanged.
        /// </summary>
        private void ApplyRiskAlgorithm(int iRiskAlgorithm)
        {
            try
            {
                // The cast does not check the range, so an integer outside the enum is kept as it
                // is and matches no case below.
                PRI_oRiskAlgorithm = (RiskAlgorithmNew)iRiskAlgorithm;

                switch (PRI_oRiskAlgorithm)
                {
                    case RiskAlgorithmNew.MaxLoss:
                        PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
                        break;
                    case RiskAlgorithmNew.AccountBalance:
                        PRI_oCbAlertBy.SelectedItem = "Account Balance";
                        break;
                    case RiskAlgorithmNew.NetOpenValue:
                        PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
                        break;
                    case RiskAlgorithmNew.QuantityLimits:
                        PRI_oCbAlertBy.SelectedItem = "Quantity Limits";
                        break;
                    case RiskAlgorithmNew.BuyMargin:
                    case RiskAlgorithmNew.SellMargin:
                    case RiskAlgorithmNew.AvailableMargin:
                        PRI_oCbAlertBy.SelectedItem = "Available Margin";
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);

            }
        }

        /// <summary>
        /// Only records the key in PRI_sSvAccKey; the accounts combo box is not changed here.
        /// </summary>
        public void SetAccountSelection(String sAccKey)
        {
            try
            {
                this.PRI_sSvAccKey = sAccKey;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Clears PRI_oFilterKw and removes, in place, every filter whose getPosition() returns 24.
        /// Each element must be a BaseFilter; a failed cast ends the loop and is logged, and any
        /// removals already made stay in place.
        /// </summary>
        private void RemoveAccFilter(ArrayList oFilter)
        {
            try
            {
                PRI_oFilterKw = null;

                for (int i = 0; i < oFilter.Count; i++)
                {


                    if (((BaseFilter)oFilter[i]).getPosition() == 24)
                    {
                        oFilter.RemoveAt(i);
                        // RemoveAt shifts the next element down into index i, so i steps back to
                        // test it too. For positions [24, 24, 3], i = 0 removes the first, returns
                        // to 0, removes the second, and leaves [3].
                        i--;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }     

        /// <summary>
        /// Frees the designer components only on an explicit dispose. If that throws, the catch
        /// logs it and still calls base.Dispose so the form's own cleanup runs.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                base.Dispose(bDisposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                base.Dispose(bDisposing);
            }
        }
        
        /// <summary>
        /// Reverses the registrations made on load. The calculation counter PUB_iCalcCri is
        /// decremented when there are no login details, when the user is a trader, or when bSelLoad
        /// is set.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                // The null test comes first, so the later sUserType and bSelLoad reads are reached
                // only when login details exist.
                if (AppMain.PUB_oLoginDetails == null || (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.TRADER).ToString()) ||
                    (AppMain.PUB_oLoginDetails.bSelLoad == true))
                {
                    PUB_iCalcCri--;
                }

                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(this.PRI_oRequest);
                }
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);

                if (AppMain.PUB_oLoginDetails != null)
                {
                    // Only non-traders were added to the IB store's notify list in FrmLoad, so
                    // only they are removed. With no login details this step is skipped.
                    if (AppMain.PUB_oLoginDetails.sUserType != ((int)LoginDetails.USER_TYPE.TRADER).ToString())
                    {
                        AppMain.PUB_oIBStore.RemoveFromNotifyList(this);
                    }
                }
                
                base.UnSubscribeOnClose();
                // Removing a new delegate instance works because delegates compare equal by target
                // and method, so the handler attached earlier is the one detached.
                PRI_oGrid.OnCustomColumnAdded -= new Action<String>(OnCustomColumnAdded);
                PRI_oGrid.OnCustomColumnBeforeRemoved -= new Action<String>(OnCustomColumnBeforeRemoved);
                PRI_oGrid.OnCustomColumnAfterRemoved -= new Action<String>(OnCustomColumnAfterRemoved);
                PRI_oGrid.FirstVisibleRowChanged -= new EventHandler(GdFirstVisibleRowChanged);
                PRI_oGrid.FirstVisibleColumnChanged -= new EventHandler(Gd_FirstVisibleColumnChanged);

                // Closable is set before Close so that the window actually closes. The field is
                // then nulled, so a second call skips this block.
                if (PRI_oAddAccount != null)
                {
                    PRI_oAddAccount.Closable = true;
                    PRI_oAddAccount.Close();
                    PRI_oAddAccount = null;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// CommonInit runs first because it fills the combo boxes and grids that the steps below
        /// scroll, show and relabel.
        /// </summary>
        private void FrmLoad(Object oSender, EventArgs oArgs)
        {
            try
            {
                CommonInit();

                // -1 marks "no saved scroll position"; it is reset after use so the saved position
                // is applied on this load only.
                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll();
                    PRI_iSvScrollPos = -1;
                }

                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                // Traders get no IB summary. The "More" and legend labels are chained after the
                // alert settings button with 8-pixel gaps, and the reset and peak balance items
                // are removed from the menu.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.TRADER).ToString())
                {
                    PRI_oLblIBExposure.Visible = false;
                    PRI_oPnlIB.Visible = false;
                    PRI_oMnuSummary.Visible = true;
                    PRI_oChkSummary.Visible = true;

                    PRI_oLblMore.Left = PRI_oBnAlertSettings.Right + 8;
                    PRI_oLblLegend.Left = PRI_oLblMore.Right + 8;

                    PRI_oMnuResetALTV0.Available = false;
                    PRI_oMnuResetALTVEOD0.Available = false;
                    PRI_oMnuResetSLL0.Available = false;
                    PRI_oMnuResetALTV.Available = false;
                    PRI_oMnuResetALTVEOD.Available = false;
                    PRI_oMnuResetALTVIB.Available = false;
                    PRI_oMnuResetALTVEODIB.Available = false;
                    PRI_oMnuSetPeakBal.Available = false;
                    PRI_oMnuSepALTV.Available = false;

                    PRI_oMnuLiqOnlyIB.Enabled = false;
                    PRI_oMnuLiqOnlyFCM.Enabled = false;

                    PRI_oMnuPerfHistory.Visible = true;
                    PRI_oMnuPerfHistory2.Visible = true;

                    PRI_oMnuFillHistory.Visible = true;
                    PRI_oMnuFillHistory2.Visible = true;

                    PRI_oMnuSep77.Visible = true;

                }
                else
                {
                    // Non-traders also follow IB updates. Here the labels are chained after the IB
                    // exposure label instead.
                    AppMain.PUB_oIBStore.AddToNotifyList(this);
                    PRI_oMnuSummary.Visible = false;
                    PRI_oChkSummary.Visible = false;

                    PRI_oLblMore.Left = PRI_oLblIBExposure.Right + 8;
                    PRI_oLblLegend.Left = PRI_oLblMore.Right + 8;

                    PRI_oMnuPerfHistory.Visible = true;
                    PRI_oMnuPerfHistory2.Visible = true;

                    PRI_oMnuFillHistory.Visible = true;
                    PRI_oMnuFillHistory2.Visible = true;

                    PRI_oMnuSep77.Visible = true;
                }

                
                // These checks run after the branch above and override some of its settings. IB
                // admins get a view-only risk item and the "0" reset items, FCM admins get the "0"
                // reset items and wider RMS checkbox text, and other user types keep what the
                // branch set.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.IB_ADMIN).ToString())
                {
                    PRI_oMnuIBRisk.Text = "View Risk Parameters";
                    PRI_oMnuEnforceIB.Visible = false;
                    PRI_oMnuCashOnHand.Visible = false;
                    PRI_oMnuSep22.Visible = false;
                    PRI_oMnuSep23.Visible = false;
                    PRI_oMnuSep51.Visible = false;
                    PRI_oMnuResetALTV0.Available = true;
                    PRI_oMnuResetALTVEOD0.Available = true;
                    PRI_oMnuResetSLL0.Available = true;
                    PRI_oMnuResetALTV.Available = false;
                    PRI_oMnuResetALTVEOD.Available = false;
                    PRI_oMnuResetSLL_FCM.Available = false;
                }
                else if(AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.FCM_ADMIN).ToString())
                {
                    PRI_oChkRMSActive.Text = "Show RMS active accounts across all IBs";
                    PRI_oMnuResetALTV0.Available = true;
                    PRI_oMnuResetALTVEOD0.Available = true;
                    PRI_oMnuResetSLL0.Available = true;
                }

                PRI_oMnuLiqOnly.Visible = true;
                PRI_oMnuSep64.Visible = true;

                // The menu texts come from GetWindowName for each level. The boolean differs
                // between the two IB items, so they can read differently.
                this.PRI_oMnuSMACProductsIB.Text = SMACProducts.GetWindowName(SMACLevel.IB, false);
                this.PRI_oMnuSMACProductsFCM.Text = SMACProducts.GetWindowName(SMACLevel.FCM, true);
                this.PRI_oMnuSMACProductsIB2.Text = SMACProducts.GetWindowName(SMACLevel.IB, true);
                this.PRI_oMnuSMACProductsAcc.Text = SMACProducts.GetWindowName(SMACLevel.Account, true);

                this.PRI_oMnuNTSIB.Text = NoTradeSymbols.GetWindowName(NTSLevel.IB, false);
                this.PRI_oMnuNTSFCM.Text = NoTradeSymbols.GetWindowName(NTSLevel.FCM, true);
                this.PRI_oMnuNTSIB2.Text = NoTradeSymbols.GetWindowName(NTSLevel.IB, true);
                this.PRI_oMnuNTSAcc.Text = NoTradeSymbols.GetWindowName(NTSLevel.Account, true);

                // CommonInit skipped doPopulate while this flag was set. Here the flag is cleared,
                // the checkbox is checked and EnDisRMSActive runs, and any later CommonInit call
                // will populate normally.
                if (PRI_bSvRMSActive)
                {
                    PRI_bSvRMSActive = false;
                    PRI_oChkRMSActive.Checked = true;
                    EnDisRMSActive();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Wraps the legend panel and the "More" panel each in a control host inside a
        /// ToolStripDropDown so they pop up like menus. The negative padding and margin remove the
        /// host's border spacing, and both panels stay hidden until they are first toggled.
        /// </summary>
        private void SetupMoreOptionsMenu()
        {
            try
            {
                PRI_oTrackerHost = new ToolStripControlHostEx(PRI_oPnlLegendTracker);
                PRI_oTrackerHost.AutoSize = false;
                PRI_oTrackerHost.Padding = new Padding(-1);
                PRI_oTrackerHost.Margin = new Padding(-1);
                PRI_oTrackerDp = new ToolStripDropDown();
                PRI_oTrackerDp.Items.Add(PRI_oTrackerHost);
                PRI_oPnlLegendTracker.Visible = false;

                // For non-traders the summary checkbox is hidden, so the panel loses its height
                // plus 8. For example, a 17-pixel checkbox shrinks the panel by 25.
                if (AppMain.PUB_oLoginDetails.sUserType != ((int)LoginDetails.USER_TYPE.TRADER).ToString())
                {
                    PRI_oPnlMoreOptions.Height -= (PRI_oChkSummary.Height + 8);
                }

                // Puts the label 1 pixel right of the checkbox, with its bottom edge 2 pixels
                // above the checkbox's bottom.
                PRI_oLblNegColor.Left = PRI_oChkNegColor.Right + 1;
                PRI_oLblNegColor.Top = PRI_oChkNegColor.Bottom - PRI_oLblNegColor.Height - 2;

                PRI_oMoreHost = new ToolStripControlHostEx(PRI_oPnlMoreOptions);
                PRI_oMoreHost.AutoSize = false;
                PRI_oMoreHost.Padding = new Padding(-1);
                PRI_oMoreHost.Margin = new Padding(-1);
                PRI_oMoreDp = new ToolStripDropDown();
                PRI_oMoreDp.Items.Add(PRI_oMoreHost);
                PRI_oPnlMoreOptions.Visible = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Opens the legend drop-down just under the legend label, or closes it when it is already
        /// open. The point (2, label height + 1) is turned into screen coordinates and then into
        /// this form's client coordinates, because Show(this, …) takes a point relative to the
        /// form.
        /// </summary>
        private void ToggleLegend()
        {
            try
            {
                if (!PRI_oTrackerDp.Visible)
                {
                    PRI_oTrackerDp.Show(this, this.PointToClient(PRI_oLblLegend.PointToScreen(new Point(2, PRI_oLblLegend.Height + 1))));
                    // SetupMoreOptionsMenu hid the panel, so it is made visible each time the
                    // drop-down opens.
                    PRI_oPnlLegendTracker.Visible = true;
                }
                else
                {
                    PRI_oTrackerDp.Close();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Does the same for the "More" drop-down, placing it under the "More" label.
        /// </summary>
        private void ToggleMore()
        {
            try
            {
                if (!PRI_oMoreDp.Visible)
                {
                    PRI_oMoreDp.Show(this, this.PointToClient(PRI_oLblMore.PointToScreen(new Point(2, PRI_oLblMore.Height + 1))));
                    PRI_oPnlMoreOptions.Visible = true;
                }
                else
                {
                    PRI_oMoreDp.Close();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Keyboard Enter and the mouse-up handler below both go through ToggleMore, so either
        /// input opens or closes the same drop-down.
        /// </summary>
        private void LblMoreEnterPressed()
        {
            try
            {
                ToggleMore();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void LblMoreMouseUp(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleMore();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Keyboard Enter and the mouse-up handler below both go through ToggleLegend.
        /// </summary>
        private void LblLegendEnterPressed()
        {
            try
            {
                ToggleLegend();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void LblLegendMouseUp(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleLegend();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Colors the four legend swatches from the global alert, warning, normal and no-position
        /// colors. The label position is updated only when bSetInfo is true, which is the default.
        /// </summary>
        private void InitLegend(Boolean bSetInfo = true)
        {
            try
            {
                PRI_oPnlRed.BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
                PRI_oPnlYellow.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
                PRI_oPnlGreen.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
                PRI_oPnlGray.BackColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;

                if (bSetInfo)
                {
                    SetLegendInfo();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Right-aligns the info label inside the legend group with a 3-pixel gap. A group right
        /// edge of 300 and a label width of 40 give a left of 257.
        /// </summary>
        private void SetLegendInfo()
        {
            try
            {
                PRI_oLblLgInfo.Left = PRI_oGpLgLegend.Right - this.PRI_oLblLgInfo.Width - 3;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Sets up events and access first, then gives each threshold text box a fresh Hashtable in
        /// Tag and fills the IB list, accounts and IB grid. Both grids are then registered, the
        /// menus are adjusted per user type, and base.CommonInit runs last.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                MarkAccess();

                PRI_oTxtRed.Tag = new Hashtable();
                PRI_oTxtYellow.Tag = new Hashtable();
                PRI_oTxtGreen.Tag = new Hashtable();
                PRI_oTxtGrey.Tag = new Hashtable();

                this.doPopulateIBs();
                // When an RMS-active state was saved, the normal population is skipped; FrmLoad
                // then calls EnDisRMSActive instead.
                if (!PRI_bSvRMSActive)
                {
                    doPopulate();
                }

                this.doPopulateIB();

                AddToGrids(PRI_oGrid);
                AddToGrids(PRI_oGdIB);

                PRI_oGrid.HideSelection = false;
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.TRADER).ToString())
                {
                    PRI_oMnuAccProps.Items[0].Text = "&View Risk Parameters";
                    PRI_oMnuEditCashOnHand.Visible = false;
                    PRI_oMnuSetTBillBal.Visible = false;
                    PRI_oMnuSep35.Visible = false;
                    PRI_oMnuSep5.Visible = false;
                    PRI_oMnuSetRiskTemplate.Visible = false;
                    PRI_oTbnRetrieveTemplate.Visible = false;
                    PRI_oMnuManualRefresh.Visible = false;
                    PRI_oMnuSep54.Visible = false;
                }
                else
                {
                    PRI_oMnuSetRiskTemplate.Visible = false;
                    PRI_oMnuManualRefresh.Visible = true;
                    PRI_oMnuSep54.Visible = true;
                }

                // Selects the first fixed entry only when there are items and nothing is selected
                // yet. The leading space must match the entry PopulateAccount adds.
                if (PRI_oCbAccounts.Items.Count > 0 && PRI_oCbAccounts.SelectedItem == null)
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                }
   
                base.CommonInit();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }


        /// <summary>
        /// Stores the flag that GetGrids reads, then swaps the label text and the IB panel's
        /// visibility. The label is localized after its text changes and then repainted.
        /// </summary>
        private void ToggleIBExposure(Boolean bIBExposure)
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
                Phoenix.LocalizeControl2(PRI_oLblIBExposure, true, true);
                PRI_oLblIBExposure.Refresh();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// With the IB summary hidden, only the account grid is returned. Otherwise the base class
        /// supplies the list.
        /// </summary>
        public override List<GridEx> GetGrids()
        {
            if (!this.PRI_bIBExposure)
            {
                return new List<GridEx>() { this.PRI_oGrid };
            }
            else
            {
                return base.GetGrids();
            }
        }

        private void LblIBExposureMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleIBExposure(!PRI_bIBExposure);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Has no catch of its own; ToggleIBExposure logs its own exceptions.
        /// </summary>
        private void LblIBExposureEnterPressed()
        {
            ToggleIBExposure(!PRI_bIBExposure);
        }

        /// <summary>
        /// The pull icon is added to an emptied image list, so it is always at index 0. The header
        /// image depends on whether the user is a trader.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                PRI_oIm.Images.Clear();
                PRI_oIm.Images.Add(
                    new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.TRADER).ToString())
                {
                    PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Trader_Dashboard.png"));
                }
                else
                {
                    PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_IB_Dashboard.png"));
                }

                // A separate try lets a failure while setting the menu icons be logged without
                // skipping base.LoadIcons and the toolbar icon below.
                try
                {
                    MainFrame.SetMenuIcon("No Trade Symbols", this.PRI_oMnuNTSAcc, this.PRI_oMnuNTSFCM, this.PRI_oMnuNTSIB, this.PRI_oMnuNTSIB2);
                    MainFrame.SetMenuIcon("SMAC Products", this.PRI_oMnuSMACProductsAcc, this.PRI_oMnuSMACProductsFCM, this.PRI_oMnuSMACProductsIB, this.PRI_oMnuSMACProductsIB2);
                    MainFrame.SetMenuIcon("Edit Risk Parameters", 
                        PRI_oMnuEditRiskParameters, this.PRI_oMnuSetRiskTemplate,
                        this.PRI_oMnuIBRisk);
                    MainFrame.SetMenuIcon("Order History", this.PRI_oMnuOH);
                    MainFrame.SetMenuIcon("Performance", this.PRI_oMnuPerfHistory);
                    MainFrame.SetMenuIcon("Performance", this.PRI_oMnuPerfHistory2);
                    MainFrame.SetMenuIcon("Fill History", this.PRI_oMnuFillHistory);
                    MainFrame.SetMenuIcon("Fill History", this.PRI_oMnuFillHistory2);                    
                    MainFrame.SetMenuIcon("Positions", this.PRI_oMnuViewPositions);
                    MainFrame.SetMenuIcon("Recent Orders", PRI_oMnuViewAO);
                    MainFrame.SetMenuIcon("Order Book", PRI_oMnuOpenOB);
                    MainFrame.SetMenuIcon("Options Board", this.PRI_oMnuEquityOptions);
                    MainFrame.SetMenuIcon("Future Options", this.PRI_oMnuOpenOpB);
                    MainFrame.SetMenuIcon("Strategies", this.PRI_oMnuStrat);

                    // Index 0 is the pull icon added at the top of this method.
                    PRI_oMnuPullAllOrders.Image = PRI_oIm.Images[0];
                    PRI_oMnuPullAllOrdersMulti.Image = PRI_oIm.Images[0];
                    PRI_oMnuPullAllExit.Image = PRI_oIm.Images[0];
                    PRI_oMnuPullAllIB.Image = PRI_oIm.Images[0];
                    PRI_oMnuPullAllExitMulti.Image = PRI_oIm.Images[0];
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
                base.LoadIcons();
                // This is added after base.LoadIcons, so its index comes after whatever the base
                // class put in the list.
                PRI_oImTbButtons.Images.Add(
                    new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico")));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Resets the accounts combo box to its two fixed entries. " ALL" keeps its leading space
        /// because CommonInit selects it by that exact text.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                if (PRI_oCbAccounts != null)
                {
                    PRI_oCbAccounts.Items.Clear();
                }
                PRI_oCbAccounts.Items.Add(" ALL");
                PRI_oCbAccounts.Items.Add("Filtered");
            }
            catch (Exception e)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Fills the four "alert by" choices. ApplyRiskAlgorithm selects among them by these exact
        /// strings.
        /// </summary>
        private void PopulateAlertBy()
        {
            try
            {
                if (PRI_oCbAlertBy != null)
                {
                    PRI_oCbAlertBy.Items.Clear();
                }
                PRI_oCbAlertBy.Items.Add("%Max Allowable Loss");
                PRI_oCbAlertBy.Items.Add("Account Balance");
                PRI_oCbAlertBy.Items.Add("Available Margin");
                PRI_oCbAlertBy.Items.Add("Quantity Limits");
            }
            catch (Exception e)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }




    }
}
