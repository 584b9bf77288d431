/*
 * Sets layout and defaults for the preferences dialog, sending most control changes to one
 * handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class Preferences : KeyForm
    {
        private void InitializeComponentPart2()
        {
            this.PRI_oChkPeriod2.FlatStyle       = FlatStyle.System;
            this.PRI_oChkPeriod2.Font            = new Font( "Trebuchet MS", 8.25F );
            this.PRI_oChkPeriod2.Location        = new Point(108, 166);
            this.PRI_oChkPeriod2.MinimumSize     = new Size(15, 14);
            this.PRI_oChkPeriod2.Name            = "PRI_oChkPeriod2";
            this.PRI_oChkPeriod2.Size            = new Size(25, 14);
            this.PRI_oChkPeriod2.TabIndex        = 8;
            this.PRI_oChkPeriod2.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkPeriod1
            // 
            this.PRI_oChkPeriod1.AutoSize        = true;
            this.PRI_oChkPeriod1.Checked         = true;
            this.PRI_oChkPeriod1.CheckState      = CheckState.Checked;
            this.PRI_oChkPeriod1.FlatStyle       = FlatStyle.System;
            this.PRI_oChkPeriod1.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkPeriod1.Location        = new Point(24, 166);
            this.PRI_oChkPeriod1.MinimumSize     = new Size(15, 14);
            this.PRI_oChkPeriod1.Name            = "PRI_oChkPeriod1";
            this.PRI_oChkPeriod1.Size            = new Size(25, 14);
            this.PRI_oChkPeriod1.TabIndex        = 6;
            this.PRI_oChkPeriod1.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // LblMsgRates
            // 
            this.PRI_oLblMsgRates.Font     = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblMsgRates.Location = new Point(24, 139);
            this.PRI_oLblMsgRates.Name     = "PRI_oLblMsgRates";
            this.PRI_oLblMsgRates.Size     = new Size(206, 16);
            this.PRI_oLblMsgRates.TabIndex = 5;
            this.PRI_oLblMsgRates.Text     = "Price Feed message rate interval (secs)";
            // 
            // ChkAsMakeChild
            // 
            this.PRI_oChkAsMakeChild.AutoSize        = true;
            this.PRI_oChkAsMakeChild.Checked         = true;
            this.PRI_oChkAsMakeChild.CheckState      = CheckState.Checked;
            this.PRI_oChkAsMakeChild.FlatStyle       = FlatStyle.System;
            this.PRI_oChkAsMakeChild.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkAsMakeChild.Location        = new Point(24, 44);
            this.PRI_oChkAsMakeChild.Name            = "PRI_oChkAsMakeChild";
            this.PRI_oChkAsMakeChild.Size            = new Size(237, 21);
            this.PRI_oChkAsMakeChild.TabIndex        = 1;
            this.PRI_oChkAsMakeChild.Text            = "Launch new windows within main window";
            this.PRI_oChkAsMakeChild.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkSuppressScrollbars
            // 
            this.PRI_oChkSuppressScrollbars.AutoSize        = true;
            this.PRI_oChkSuppressScrollbars.Checked         = true;
            this.PRI_oChkSuppressScrollbars.CheckState      = CheckState.Checked;
            this.PRI_oChkSuppressScrollbars.FlatStyle       = FlatStyle.System;
            this.PRI_oChkSuppressScrollbars.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkSuppressScrollbars.Location        = new Point(24, 22);
            this.PRI_oChkSuppressScrollbars.Name            = "PRI_oChkSuppressScrollbars";
            this.PRI_oChkSuppressScrollbars.Size            = new Size(128, 21);
            this.PRI_oChkSuppressScrollbars.TabIndex        = 0;
            this.PRI_oChkSuppressScrollbars.Text  = "Suppress scrollbars";
            this.PRI_oChkSuppressScrollbars.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkAutoResizeChildren
            // 
            this.PRI_oChkAutoResizeChildren.AutoSize        = true;
            this.PRI_oChkAutoResizeChildren.Checked         = true;
            this.PRI_oChkAutoResizeChildren.CheckState      = CheckState.Checked;
            this.PRI_oChkAutoResizeChildren.FlatStyle       = FlatStyle.System;
            this.PRI_oChkAutoResizeChildren.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkAutoResizeChildren.Location        = new Point(24, 68);
            this.PRI_oChkAutoResizeChildren.Name            = "PRI_oChkAutoResizeChildren";
            this.PRI_oChkAutoResizeChildren.Size            = new Size(236, 21);
            this.PRI_oChkAutoResizeChildren.TabIndex        = 2;
            this.PRI_oChkAutoResizeChildren.Text            = "Auto-resize windows within main window";
            this.PRI_oChkAutoResizeChildren.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkExitApp
            // 
            this.PRI_oChkExitApp.AutoSize        = true;
            this.PRI_oChkExitApp.Checked         = true;
            this.PRI_oChkExitApp.CheckState      = CheckState.Checked;
            this.PRI_oChkExitApp.FlatStyle       = FlatStyle.System;
            this.PRI_oChkExitApp.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkExitApp.Location        = new Point(24, 90);
            this.PRI_oChkExitApp.Name            = "PRI_oChkExitApp";
            this.PRI_oChkExitApp.Size            = new Size(156, 21);
            this.PRI_oChkExitApp.TabIndex        = 3;
            this.PRI_oChkExitApp.Text            = "Confirm exit application ";
            this.PRI_oChkExitApp.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oGpSaveSettings
            // 
            this.PRI_oGpSaveSettings.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpSaveSettings.Controls.Add(this.PRI_oChkRetainDrawingsChart);
            this.PRI_oGpSaveSettings.Controls.Add(this.PRI_oLblDeleteLoginInfo);
            this.PRI_oGpSaveSettings.Controls.Add(this.PRI_oChkSaveLoginInfo);
            this.PRI_oGpSaveSettings.Controls.Add(this.PRI_oChkCloseAllBefore);
            this.PRI_oGpSaveSettings.Controls.Add(this.PRI_oChkSaveSettings);
            this.PRI_oGpSaveSettings.Location = new Point(8, 478);
            this.PRI_oGpSaveSettings.Name = "PRI_oGpSaveSettings";
            this.PRI_oGpSaveSettings.Size = new Size(352, 98);
            this.PRI_oGpSaveSettings.TabIndex = 2;
            this.PRI_oGpSaveSettings.TabStop = false;
            this.PRI_oGpSaveSettings.Text = "Save Settings";
            // 
            // PRI_oChkRetainDrawingsChart
            // 
            this.PRI_oChkRetainDrawingsChart.AutoSize        = true;
            this.PRI_oChkRetainDrawingsChart.Checked         = true;
            this.PRI_oChkRetainDrawingsChart.CheckState      = CheckState.Checked;
            this.PRI_oChkRetainDrawingsChart.FlatStyle       = FlatStyle.System;
            this.PRI_oChkRetainDrawingsChart.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkRetainDrawingsChart.Location        = new Point(23, 69);
            this.PRI_oChkRetainDrawingsChart.Name            = "PRI_oChkRetainDrawingsChart";
            this.PRI_oChkRetainDrawingsChart.Size            = new Size(144, 21);
            this.PRI_oChkRetainDrawingsChart.TabIndex = 5;
            this.PRI_oChkRetainDrawingsChart.Text     = "Retain chart drawings";
            this.PRI_oChkRetainDrawingsChart.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // LblDeleteLoginInfo
            // 
            this.PRI_oLblDeleteLoginInfo.AutoSize          = true;
            this.PRI_oLblDeleteLoginInfo.BackColor         = Color.Transparent;
            this.PRI_oLblDeleteLoginInfo.Cursor            = Cursors.Hand;
            this.PRI_oLblDeleteLoginInfo.LinkColor         = Color.FromArgb(0, 70, 213);
            this.PRI_oLblDeleteLoginInfo.Location          = new Point(120, 70);
            this.PRI_oLblDeleteLoginInfo.Name              = "PRI_oLblDeleteLoginInfo";
            this.PRI_oLblDeleteLoginInfo.ShowFocusRect     = true;
            this.PRI_oLblDeleteLoginInfo.Size              = new Size(124, 16);
            this.PRI_oLblDeleteLoginInfo.TabIndex          = 4;
            this.PRI_oLblDeleteLoginInfo.TabStop           = true;
            this.PRI_oLblDeleteLoginInfo.Tag2              = null;
            this.PRI_oLblDeleteLoginInfo.Text              = "Delete saved login data";
            this.PRI_oLblDeleteLoginInfo.TextAlign         = ContentAlignment.MiddleLeft;
            this.PRI_oLblDeleteLoginInfo.Visible           = false;
            this.PRI_oLblDeleteLoginInfo.VisitedLinkColor  = Color.FromArgb(0, 70, 213);
            // 
            // ChkSaveLoginInfo
            // 
            this.PRI_oChkSaveLoginInfo.AutoSize        = true;
            this.PRI_oChkSaveLoginInfo.Checked         = true;
            this.PRI_oChkSaveLoginInfo.CheckState      = CheckState.Checked;
            this.PRI_oChkSaveLoginInfo.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkSaveLoginInfo.Location        = new Point(24, 70);
            this.PRI_oChkSaveLoginInfo.Name            = "PRI_oChkSaveLoginInfo";
            this.PRI_oChkSaveLoginInfo.Size            = new Size(98, 20);
            this.PRI_oChkSaveLoginInfo.TabIndex        = 2;
            this.PRI_oChkSaveLoginInfo.Text            = "Save login info";
            this.PRI_oChkSaveLoginInfo.Visible         = false;
            this.PRI_oChkSaveLoginInfo.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkCloseAllBefore
            // 
            this.PRI_oChkCloseAllBefore.AutoSize        = true;
            this.PRI_oChkCloseAllBefore.FlatStyle       = FlatStyle.System;
            this.PRI_oChkCloseAllBefore.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkCloseAllBefore.Location        = new Point(24, 22);
            this.PRI_oChkCloseAllBefore.Name            = "PRI_oChkCloseAllBefore";
            this.PRI_oChkCloseAllBefore.Size            = new Size(323, 21);
            this.PRI_oChkCloseAllBefore.TabIndex        = 0;
            this.PRI_oChkCloseAllBefore.Text            = "Close current windows before applying settings from a file";
            this.PRI_oChkCloseAllBefore.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkSaveSettings
            // 
            this.PRI_oChkSaveSettings.AutoSize = true;
            this.PRI_oChkSaveSettings.Checked        = true;
            this.PRI_oChkSaveSettings.CheckState     = CheckState.Checked;
            this.PRI_oChkSaveSettings.FlatStyle      = FlatStyle.System;
            this.PRI_oChkSaveSettings.Font           = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkSaveSettings.Location       = new Point(24, 46);
            this.PRI_oChkSaveSettings.Name           = "PRI_oChkSaveSettings";
            this.PRI_oChkSaveSettings.Size           = new Size(153, 21);
            this.PRI_oChkSaveSettings.TabIndex            = 1;
            this.PRI_oChkSaveSettings.Text                = "Save settings by default";
            this.PRI_oChkSaveSettings.CheckedChanged     += new EventHandler(this.ChkCheckedChanged);
            // 
            // TbpGenWindows
            // 
            this.PRI_oTbpGenWindows.AutoScroll = true;
            this.PRI_oTbpGenWindows.BackColor  = Color.White;
            this.PRI_oTbpGenWindows.Controls.Add(this.PRI_oGpPO);
            this.PRI_oTbpGenWindows.Controls.Add(this.PRI_oGpSearch);
            this.PRI_oTbpGenWindows.Controls.Add(this.PRI_oGpOpions);
            this.PRI_oTbpGenWindows.Controls.Add(this.PRI_oGpConfirmation);
            this.PRI_oTbpGenWindows.Controls.Add(this.PRI_oGpOB1);
            this.PRI_oTbpGenWindows.Controls.Add(this.PRI_oGpPA);
            this.PRI_oTbpGenWindows.Location = new Point(4, 22);
            this.PRI_oTbpGenWindows.Name     = "PRI_oTbpGenWindows";
            this.PRI_oTbpGenWindows.Size     = new Size(366, 591);
            this.PRI_oTbpGenWindows.TabIndex = 1;
            this.PRI_oTbpGenWindows.Text     = "Windows";
            this.PRI_oTbpGenWindows.Visible  = false;
            // 
            // PRI_oGpPO
            // 
            this.PRI_oGpPO.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpPO.Controls.Add(this.PRI_oChkAutoSetDefQty);
            this.PRI_oGpPO.Controls.Add(this.PRI_oChkCloseWhenDone);
            this.PRI_oGpPO.Controls.Add(this.PRI_oChkHideFocus);
            this.PRI_oGpPO.Location = new Point(8, 478);
            this.PRI_oGpPO.Name = "PRI_oGpPO";
            this.PRI_oGpPO.Size = new Size(352, 98);
            this.PRI_oGpPO.TabIndex = 30;
            this.PRI_oGpPO.TabStop = false;
            this.PRI_oGpPO.Text = "Placing Orders";
            // 
            // ChkAutoSetDefQty
            // 
            this.PRI_oChkAutoSetDefQty.AutoSize        = true;
            this.PRI_oChkAutoSetDefQty.Checked         = true;
            this.PRI_oChkAutoSetDefQty.CheckState      = CheckState.Checked;
            this.PRI_oChkAutoSetDefQty.FlatStyle       = FlatStyle.System;
            this.PRI_oChkAutoSetDefQty.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkAutoSetDefQty.Location        = new Point(23, 70);
            this.PRI_oChkAutoSetDefQty.Name            = "PRI_oChkAutoSetDefQty";
            this.PRI_oChkAutoSetDefQty.Size            = new Size(177, 21);
            this.PRI_oChkAutoSetDefQty.TabIndex        = 2;
            this.PRI_oChkAutoSetDefQty.Text            = "Automatically set default qty";
            this.PRI_oChkAutoSetDefQty.CheckStateChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkCloseWhenDone
            // 
            this.PRI_oChkCloseWhenDone.AutoSize        = true;
            this.PRI_oChkCloseWhenDone.Checked         = true;
            this.PRI_oChkCloseWhenDone.CheckState      = CheckState.Checked;
            this.PRI_oChkCloseWhenDone.FlatStyle       = FlatStyle.System;
            this.PRI_oChkCloseWhenDone.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkCloseWhenDone.Location        = new Point(24, 46);
            this.PRI_oChkCloseWhenDone.Name            = "PRI_oChkCloseWhenDone";
            this.PRI_oChkCloseWhenDone.Size            = new Size(279, 21);
            this.PRI_oChkCloseWhenDone.TabIndex        = 1;
            this.PRI_oChkCloseWhenDone.Text            = "Close Place Order window after the order is done";
            this.PRI_oChkCloseWhenDone.CheckStateChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkHideFocus
            // 
            this.PRI_oChkHideFocus.AutoSize        = true;
            this.PRI_oChkHideFocus.Checked         = true;
            this.PRI_oChkHideFocus.CheckState      = CheckState.Checked;
            this.PRI_oChkHideFocus.FlatStyle       = FlatStyle.System;
            this.PRI_oChkHideFocus.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkHideFocus.Location        = new Point(24, 22);
            this.PRI_oChkHideFocus.Name            = "PRI_oChkHideFocus";
            this.PRI_oChkHideFocus.Size            = new Size(318, 21);
            this.PRI_oChkHideFocus.TabIndex        = 0;
            this.PRI_oChkHideFocus.Text            = "Remove focus from the qty field when mouse is elsewhere";
            this.PRI_oChkHideFocus.CheckStateChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oGpSearch
            // 
            this.PRI_oGpSearch.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpSearch.Controls.Add(this.PRI_oLblSearch);
            this.PRI_oGpSearch.Controls.Add(this.PRI_oCbSearch);
            this.PRI_oGpSearch.Location = new Point(8, 412);
            this.PRI_oGpSearch.Name = "PRI_oGpSearch";
            this.PRI_oGpSearch.Size = new Size(352, 59);
            this.PRI_oGpSearch.TabIndex = 29;
            this.PRI_oGpSearch.TabStop = false;
            this.PRI_oGpSearch.Text = "Search Symbol";
            // 
            // PRI_oLblSearch
            // 
            this.PRI_oLblSearch.AutoSize  = true;
            this.PRI_oLblSearch.Font      = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblSearch.Location  = new Point(28, 26);
            this.PRI_oLblSearch.Name      = "PRI_oLblSearch";
            this.PRI_oLblSearch.Size      = new Size(113, 16);
            this.PRI_oLblSearch.TabIndex  = 4;
            this.PRI_oLblSearch.Text      = "Default search scope";
            // 
            // cbSearch
            // 
            this.PRI_oCbSearch.DropDownStyle         = ComboBoxStyle.DropDownList;
            this.PRI_oCbSearch.Location              = new Point(150, 21);
            this.PRI_oCbSearch.Name                  = "PRI_oCbSearch";
            this.PRI_oCbSearch.Size                  = new Size(172, 24);
            this.PRI_oCbSearch.TabIndex              = 1;
            this.PRI_oCbSearch.SelectedIndexChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oGpOpions
            // 
            this.PRI_oGpOpions.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpOpions.Controls.Add(this.PRI_oChkShowMarketModeOp);
            this.PRI_oGpOpions.Location = new Point(8, 354);
            this.PRI_oGpOpions.Name     = "PRI_oGpOpions";
            this.PRI_oGpOpions.Size     = new Size(352, 51);
            this.PRI_oGpOpions.TabIndex = 28;
            this.PRI_oGpOpions.TabStop  = false;
            this.PRI_oGpOpions.Text     = "Options";
            // 
            // PRI_oChkShowMarketModeOp
            // 
            this.PRI_oChkShowMarketModeOp.AutoSize        = true;
            this.PRI_oChkShowMarketModeOp.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowMarketModeOp.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkShowMarketModeOp.Location        = new Point(24, 22);
            this.PRI_oChkShowMarketModeOp.Name            = "PRI_oChkShowMarketModeOp";
            this.PRI_oChkShowMarketModeOp.Size            = new Size(223, 21);
            this.PRI_oChkShowMarketModeOp.TabIndex        = 0;
            this.PRI_oChkShowMarketModeOp.Text            = "Display market mode in the status bar";
            this.PRI_oChkShowMarketModeOp.CheckStateChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oGpConfirmation
            // 
            this.PRI_oGpConfirmation.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpConfirmation.Controls.Add(this.PRI_oChkModifyPriceOB);
            this.PRI_oGpConfirmation.Controls.Add(this.PRI_oChkDeleteContract);
            this.PRI_oGpConfirmation.Controls.Add(this.PRI_oChkPullOrder);
            this.PRI_oGpConfirmation.Controls.Add(this.PRI_oChkConfirmOrder);
            this.PRI_oGpConfirmation.Controls.Add(this.PRI_oChkPullOrderOB);
            this.PRI_oGpConfirmation.Location = new Point(8, 8);
            this.PRI_oGpConfirmation.Name = "PRI_oGpConfirmation";
            this.PRI_oGpConfirmation.Size = new Size(352, 52);
            this.PRI_oGpConfirmation.TabIndex = 2;
            this.PRI_oGpConfirmation.TabStop = false;
            this.PRI_oGpConfirmation.Text = "Recent Orders";
            // 
            // ChkModifyPriceOB
            // 
            this.PRI_oChkModifyPriceOB.Checked         = true;
            this.PRI_oChkModifyPriceOB.CheckState      = CheckState.Checked;
            this.PRI_oChkModifyPriceOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkModifyPriceOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkModifyPriceOB.Location        = new Point(268, 122);
            this.PRI_oChkModifyPriceOB.Name            = "PRI_oChkModifyPriceOB";
            this.PRI_oChkModifyPriceOB.Size            = new Size(212, 18);
            this.PRI_oChkModifyPriceOB.TabIndex        = 5;
            this.PRI_oChkModifyPriceOB.Text            = "Show Modify Price Popup in OrderBook";
            this.PRI_oChkModifyPriceOB.Visible         = false;
            this.PRI_oChkModifyPriceOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkDeleteContract
            // 
            this.PRI_oChkDeleteContract.Checked         = true;
            this.PRI_oChkDeleteContract.CheckState      = CheckState.Checked;
            this.PRI_oChkDeleteContract.FlatStyle       = FlatStyle.System;
            this.PRI_oChkDeleteContract.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkDeleteContract.Location        = new Point(300, 60);
            this.PRI_oChkDeleteContract.Name            = "PRI_oChkDeleteContract";
            this.PRI_oChkDeleteContract.Size            = new Size(202, 18);
            this.PRI_oChkDeleteContract.TabIndex        = 2;
            this.PRI_oChkDeleteContract.Text            = "Show Delete Contract Confirmation";
            this.PRI_oChkDeleteContract.Visible         = false;
            this.PRI_oChkDeleteContract.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkPullOrder
            // 
            this.PRI_oChkPullOrder.AutoSize        = true;
            this.PRI_oChkPullOrder.Checked         = true;
            this.PRI_oChkPullOrder.CheckState      = CheckState.Checked;
            this.PRI_oChkPullOrder.FlatStyle       = FlatStyle.System;
            this.PRI_oChkPullOrder.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkPullOrder.Location        = new Point(24, 24);
            this.PRI_oChkPullOrder.Name            = "PRI_oChkPullOrder";
            this.PRI_oChkPullOrder.Size            = new Size(127, 21);
            this.PRI_oChkPullOrder.TabIndex        = 0;
            this.PRI_oChkPullOrder.Text            = "Confirm pull orders";
            this.PRI_oChkPullOrder.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkConfirmOrder
            // 
            this.PRI_oChkConfirmOrder.Checked         = true;
            this.PRI_oChkConfirmOrder.CheckState      = CheckState.Checked;
            this.PRI_oChkConfirmOrder.FlatStyle       = FlatStyle.System;
            this.PRI_oChkConfirmOrder.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkConfirmOrder.Location        = new Point(300, 81);
            this.PRI_oChkConfirmOrder.Name            = "PRI_oChkConfirmOrder";
            this.PRI_oChkConfirmOrder.Size            = new Size(174, 18);
            this.PRI_oChkConfirmOrder.TabIndex        = 3;
            this.PRI_oChkConfirmOrder.Text            = "Show Confirm Order Popup";
            this.PRI_oChkConfirmOrder.Visible         = false;
            this.PRI_oChkConfirmOrder.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkPullOrderOB
            // 
            this.PRI_oChkPullOrderOB.Checked         = true;
            this.PRI_oChkPullOrderOB.CheckState      = CheckState.Checked;
            this.PRI_oChkPullOrderOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkPullOrderOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkPullOrderOB.Location        = new Point(268, 102);
            this.PRI_oChkPullOrderOB.Name            = "PRI_oChkPullOrderOB";
            this.PRI_oChkPullOrderOB.Size            = new Size(212, 18);
            this.PRI_oChkPullOrderOB.TabIndex        = 4;
            this.PRI_oChkPullOrderOB.Text            = "Show Pull Order Popup in OrderBook";
            this.PRI_oChkPullOrderOB.Visible         = false;
            this.PRI_oChkPullOrderOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oGpOB1
            // 
            this.PRI_oGpOB1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkShowVWAPOB);
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkShowLeanPriceOB);
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkShowSettlementOB);
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkHighlightBracket);
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkShowOrderStatusOB);
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkDisableTipsOB);
            this.PRI_oGpOB1.Controls.Add(this.PRI_oChkHideOBSize);
            this.PRI_oGpOB1.Location = new Point(8, 148);
            this.PRI_oGpOB1.Name = "PRI_oGpOB1";
            this.PRI_oGpOB1.Size = new Size(352, 199);
            this.PRI_oGpOB1.TabIndex = 27;
            this.PRI_oGpOB1.TabStop = false;
            this.PRI_oGpOB1.Text = "Order Book";
            // 
            // PRI_oChkShowVWAPOB
            // 
            this.PRI_oChkShowVWAPOB.AutoSize        = true;
            this.PRI_oChkShowVWAPOB.Checked         = true;
            this.PRI_oChkShowVWAPOB.CheckState      = CheckState.Checked;
            this.PRI_oChkShowVWAPOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowVWAPOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkShowVWAPOB.Location        = new Point(24, 170);
            this.PRI_oChkShowVWAPOB.Name            = "PRI_oChkShowVWAPOB";
            this.PRI_oChkShowVWAPOB.Size            = new Size(89, 21);
            this.PRI_oChkShowVWAPOB.TabIndex        = 17;
            this.PRI_oChkShowVWAPOB.Text            = "Show VWAP";
            this.PRI_oChkShowVWAPOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkShowLeanPriceOB
            // 
            this.PRI_oChkShowLeanPriceOB.AutoSize        = true;
            this.PRI_oChkShowLeanPriceOB.Checked         = true;
            this.PRI_oChkShowLeanPriceOB.CheckState      = CheckState.Checked;
            this.PRI_oChkShowLeanPriceOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowLeanPriceOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkShowLeanPriceOB.Location        = new Point(24, 145);
            this.PRI_oChkShowLeanPriceOB.Name            = "PRI_oChkShowLeanPriceOB";
            this.PRI_oChkShowLeanPriceOB.Size            = new Size(110, 21);
            this.PRI_oChkShowLeanPriceOB.TabIndex        = 16;
            this.PRI_oChkShowLeanPriceOB.Text            = "Show lean price";
            this.PRI_oChkShowLeanPriceOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkShowSettlementOB
            // 
            this.PRI_oChkShowSettlementOB.AutoSize        = true;
            this.PRI_oChkShowSettlementOB.Checked         = true;
            this.PRI_oChkShowSettlementOB.CheckState      = CheckState.Checked;
            this.PRI_oChkShowSettlementOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowSettlementOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkShowSettlementOB.Location        = new Point(24, 120);
            this.PRI_oChkShowSettlementOB.Name            = "PRI_oChkShowSettlementOB";
            this.PRI_oChkShowSettlementOB.Size            = new Size(144, 21);
            this.PRI_oChkShowSettlementOB.TabIndex        = 15;
            this.PRI_oChkShowSettlementOB.Text            = "Show settlement price";
            this.PRI_oChkShowSettlementOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkHighlightBracket
            // 
            this.PRI_oChkHighlightBracket.AutoSize        = true;
            this.PRI_oChkHighlightBracket.Checked         = true;
            this.PRI_oChkHighlightBracket.CheckState      = CheckState.Checked;
            this.PRI_oChkHighlightBracket.FlatStyle       = FlatStyle.System;
            this.PRI_oChkHighlightBracket.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkHighlightBracket.Location        = new Point(24, 94);
            this.PRI_oChkHighlightBracket.Name            = "PRI_oChkHighlightBracket";
            this.PRI_oChkHighlightBracket.Size            = new Size(156, 21);
            this.PRI_oChkHighlightBracket.TabIndex        = 14;
            this.PRI_oChkHighlightBracket.Text            = "Highlight Bracket orders";
            this.PRI_oChkHighlightBracket.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkShowOrderStatusOB
            // 
            this.PRI_oChkShowOrderStatusOB.AutoSize        = true;
            this.PRI_oChkShowOrderStatusOB.Checked         = true;
            this.PRI_oChkShowOrderStatusOB.CheckState      = CheckState.Checked;
            this.PRI_oChkShowOrderStatusOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowOrderStatusOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkShowOrderStatusOB.Location        = new Point(24, 70);
            this.PRI_oChkShowOrderStatusOB.Name            = "PRI_oChkShowOrderStatusOB";
            this.PRI_oChkShowOrderStatusOB.Size            = new Size(213, 21);
            this.PRI_oChkShowOrderStatusOB.TabIndex        = 13;
            this.PRI_oChkShowOrderStatusOB.Text            = "Show status of the last order placed";
            this.PRI_oChkShowOrderStatusOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkDisableTipsOB
            // 
            this.PRI_oChkDisableTipsOB.AutoSize        = true;
            this.PRI_oChkDisableTipsOB.Checked         = true;
            this.PRI_oChkDisableTipsOB.CheckState      = CheckState.Checked;
            this.PRI_oChkDisableTipsOB.FlatStyle       = FlatStyle.System;
            this.PRI_oChkDisableTipsOB.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkDisableTipsOB.Location        = new Point(24, 46);
            this.PRI_oChkDisableTipsOB.Name            = "PRI_oChkDisableTipsOB";
            this.PRI_oChkDisableTipsOB.Size            = new Size(109, 21);
            this.PRI_oChkDisableTipsOB.TabIndex        = 1;
            this.PRI_oChkDisableTipsOB.Text            = "Disable tooltips";
            this.PRI_oChkDisableTipsOB.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkHideOBSize
            // 
            this.PRI_oChkHideOBSize.AutoSize        = true;
            this.PRI_oChkHideOBSize.Checked         = true;
            this.PRI_oChkHideOBSize.CheckState      = CheckState.Checked;
            this.PRI_oChkHideOBSize.FlatStyle       = FlatStyle.System;
            this.PRI_oChkHideOBSize.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkHideOBSize.Location        = new Point(24, 22);
            this.PRI_oChkHideOBSize.Name            = "PRI_oChkHideOBSize";
            this.PRI_oChkHideOBSize.Size            = new Size(266, 21);
            this.PRI_oChkHideOBSize.TabIndex        = 0;
            this.PRI_oChkHideOBSize.Text            = "Pause auto-centering on mouse over bids/asks";
            this.PRI_oChkHideOBSize.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // GpPA
            // 
            this.PRI_oGpPA.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpPA.Controls.Add(this.PRI_oChkHideSpreadPos);
            this.PRI_oGpPA.Controls.Add(this.PRI_oChkExitPosition);
            this.PRI_oGpPA.Location   = new Point(8, 67);
            this.PRI_oGpPA.Name       = "PRI_oGpPA";
            this.PRI_oGpPA.Size       = new Size(352, 74);
            this.PRI_oGpPA.TabIndex   = 4;
            this.PRI_oGpPA.TabStop    = false;
            this.PRI_oGpPA.Text       = "Positions";
            // 
            // ChkHideSpreadPos
            // 
            this.PRI_oChkHideSpreadPos.AutoSize        = true;
            this.PRI_oChkHideSpreadPos.FlatStyle       = FlatStyle.System;
            this.PRI_oChkHideSpreadPos.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkHideSpreadPos.Location        = new Point(24, 24);
            this.PRI_oChkHideSpreadPos.Name            = "PRI_oChkHideSpreadPos";
            this.PRI_oChkHideSpreadPos.Size            = new Size(216, 21);
            this.PRI_oChkHideSpreadPos.TabIndex        = 0;
            this.PRI_oChkHideSpreadPos.Text            = "Hide positions of spread instruments";
            this.PRI_oChkHideSpreadPos.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // ChkExitPosition
            // 
            this.PRI_oChkExitPosition.AutoSize        = true;
            this.PRI_oChkExitPosition.Checked         = true;
            this.PRI_oChkExitPosition.CheckState      = CheckState.Checked;
            this.PRI_oChkExitPosition.FlatStyle       = FlatStyle.System;
            this.PRI_oChkExitPosition.Font            = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkExitPosition.Location        = new Point(24, 46);
            this.PRI_oChkExitPosition.Name            = "PRI_oChkExitPosition";
            this.PRI_oChkExitPosition.Size            = new Size(141, 21);
            this.PRI_oChkExitPosition.TabIndex        = 1;
            this.PRI_oChkExitPosition.Text            = "Confirm exit position ";
            this.PRI_oChkExitPosition.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // tbpPrivacy
            // 
            this.PRI_oTbpPrivacy.Controls.Add(this.PRI_oGpPrAll);
            this.PRI_oTbpPrivacy.Controls.Add(this.PRI_oGpPrMain);
            this.PRI_oTbpPrivacy.Controls.Add(this.PRI_oLblHideColumns);
            this.PRI_oTbpPrivacy.Location = new Point(4, 22);
            this.PRI_oTbpPrivacy.Name = "PRI_oTbpPrivacy";
            this.PRI_oTbpPrivacy.Size = new Size(366, 591);
            this.PRI_oTbpPrivacy.TabIndex = 4;
            this.PRI_oTbpPrivacy.Text = "Privacy";
            this.PRI_oTbpPrivacy.UseVisualStyleBackColor = true;
            // 
            // gpPrAll
            // 
            this.PRI_oGpPrAll.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpPrAll.Controls.Add(this.PRI_oChkShowIBSel);
            this.PRI_oGpPrAll.Controls.Add(this.PRI_oChkShowAccSel);
            this.PRI_oGpPrAll.Controls.Add(this.PRI_oChkShowSystemName);
            this.PRI_oGpPrAll.Location = new Point(8, 8);
            this.PRI_oGpPrAll.Name = "PRI_oGpPrAll";
            this.PRI_oGpPrAll.Size = new Size(352, 61);
            this.PRI_oGpPrAll.TabIndex = 0;
            this.PRI_oGpPrAll.TabStop = false;
            this.PRI_oGpPrAll.Text = "All Windows";
            // 
            // chkShowIBSel
            // 
            this.PRI_oChkShowIBSel.AutoSize        = true;
            this.PRI_oChkShowIBSel.Checked         = true;
            this.PRI_oChkShowIBSel.CheckState      = CheckState.Checked;
            this.PRI_oChkShowIBSel.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowIBSel.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkShowIBSel.Location        = new Point(19, 49);
            this.PRI_oChkShowIBSel.Name            = "PRI_oChkShowIBSel";
            this.PRI_oChkShowIBSel.Size            = new Size(119, 21);
            this.PRI_oChkShowIBSel.TabIndex        = 2;
            this.PRI_oChkShowIBSel.Text            = "Show IB selection";
            this.PRI_oChkShowIBSel.Visible         = false;
            this.PRI_oChkShowIBSel.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // chkShowAccSel
            // 
            this.PRI_oChkShowAccSel.AutoSize        = true;
            this.PRI_oChkShowAccSel.Checked         = true;
            this.PRI_oChkShowAccSel.CheckState      = CheckState.Checked;
            this.PRI_oChkShowAccSel.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowAccSel.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkShowAccSel.Location        = new Point(19, 49);
            this.PRI_oChkShowAccSel.Name            = "PRI_oChkShowAccSel";
            this.PRI_oChkShowAccSel.Size            = new Size(150, 21);
            this.PRI_oChkShowAccSel.TabIndex        = 1;
            this.PRI_oChkShowAccSel.Text            = "Show account selection";
            this.PRI_oChkShowAccSel.Visible         = false;
            this.PRI_oChkShowAccSel.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // chkShowSystemName
            // 
            this.PRI_oChkShowSystemName.AutoSize        = true;
            this.PRI_oChkShowSystemName.Checked         = true;
            this.PRI_oChkShowSystemName.CheckState      = CheckState.Checked;
            this.PRI_oChkShowSystemName.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowSystemName.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkShowSystemName.Location        = new Point(19, 24);
            this.PRI_oChkShowSystemName.Name            = "PRI_oChkShowSystemName";
            this.PRI_oChkShowSystemName.Size            = new Size(181, 21);
            this.PRI_oChkShowSystemName.TabIndex        = 0;
            this.PRI_oChkShowSystemName.Text            = "Show system name in the title";
            this.PRI_oChkShowSystemName.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // gpPrMain
            // 
            this.PRI_oGpPrMain.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpPrMain.Controls.Add(this.PRI_oChkShowUserInfoMain);
            this.PRI_oGpPrMain.Controls.Add(this.PRI_oChkShowSystemNameMain);
            this.PRI_oGpPrMain.Location = new Point(8, 90);
            this.PRI_oGpPrMain.Name = "PRI_oGpPrMain";
            this.PRI_oGpPrMain.Size = new Size(352, 90);
            this.PRI_oGpPrMain.TabIndex = 1;
            this.PRI_oGpPrMain.TabStop = false;
            this.PRI_oGpPrMain.Text = "Main Window";
            // 
            // chkShowUserInfoMain
            // 
            this.PRI_oChkShowUserInfoMain.AutoSize        = true;
            this.PRI_oChkShowUserInfoMain.Checked         = true;
            this.PRI_oChkShowUserInfoMain.CheckState      = CheckState.Checked;
            this.PRI_oChkShowUserInfoMain.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowUserInfoMain.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkShowUserInfoMain.Location        = new Point(19, 51);
            this.PRI_oChkShowUserInfoMain.Name            = "PRI_oChkShowUserInfoMain";
            this.PRI_oChkShowUserInfoMain.Size            = new Size(161, 21);
            this.PRI_oChkShowUserInfoMain.TabIndex        = 1;
            this.PRI_oChkShowUserInfoMain.Text            = "Show user info in the title";
            this.PRI_oChkShowUserInfoMain.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // chkShowSystemNameMain
            // 
            this.PRI_oChkShowSystemNameMain.AutoSize        = true;
            this.PRI_oChkShowSystemNameMain.Checked         = true;
            this.PRI_oChkShowSystemNameMain.CheckState      = CheckState.Checked;
            this.PRI_oChkShowSystemNameMain.FlatStyle       = FlatStyle.System;
            this.PRI_oChkShowSystemNameMain.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkShowSystemNameMain.Location        = new Point(19, 25);
            this.PRI_oChkShowSystemNameMain.Name            = "PRI_oChkShowSystemNameMain";
            this.PRI_oChkShowSystemNameMain.Size            = new Size(181, 21);
            this.PRI_oChkShowSystemNameMain.TabIndex        = 0;
            this.PRI_oChkShowSystemNameMain.Text            = "Show system name in the title";
            this.PRI_oChkShowSystemNameMain.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // lblHideColumns
            // 
            this.PRI_oLblHideColumns.Anchor          = AnchorStyles.Bottom | AnchorStyles.Left;
            this.PRI_oLblHideColumns.AutoSize        = true;
            this.PRI_oLblHideColumns.BackColor       = Color.Transparent;
            this.PRI_oLblHideColumns.Cursor          = Cursors.Hand;
            this.PRI_oLblHideColumns.LinkColor       = Color.FromArgb(0, 70, 213);
            this.PRI_oLblHideColumns.Location        = new Point(24, 563);
            this.PRI_oLblHideColumns.Name            = "PRI_oLblHideColumns";
            this.PRI_oLblHideColumns.ShowFocusRect   = true;
            this.PRI_oLblHideColumns.Size            = new Size(244, 16);
            this.PRI_oLblHideColumns.TabIndex        = 32;
            this.PRI_oLblHideColumns.TabStop         = true;
            this.PRI_oLblHideColumns.Tag2            = null;
            this.PRI_oLblHideColumns.Text            = "Hide Account, FCM, IB columns in open windows";
            this.PRI_oLblHideColumns.TextAlign       = ContentAlignment.MiddleLeft;
            this.PRI_oLblHideColumns.Visible         = false;
            this.PRI_oLblHideColumns.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            this.PRI_oLblHideColumns.OnEnterPressed += new MethodInvoker(this.LblHideColumnsEnterPressed);
            this.PRI_oLblHideColumns.Click           += new EventHandler(this.LblHideColumnsClick);
            // 
            // TbpUpdates
            // 
            this.PRI_oTbpUpdates.BackColor = Color.White;
            this.PRI_oTbpUpdates.Controls.Add(this.PRI_oLblDelSavedLogins);
            this.PRI_oTbpUpdates.Controls.Add(this.PRI_oGpUpdvailable);
            this.PRI_oTbpUpdates.Controls.Add(this.PRI_oRdUpSemiAuto);
            this.PRI_oTbpUpdates.Controls.Add(this.PRI_oGpUpdate);
            this.PRI_oTbpUpdates.Controls.Add(this.PRI_oRdUpAuto);
            this.PRI_oTbpUpdates.Controls.Add(this.PRI_oRdUpDisable);
            this.PRI_oTbpUpdates.Location = new Point(4, 22);
            this.PRI_oTbpUpdates.Name = "PRI_oTbpUpdates";
            this.PRI_oTbpUpdates.Size = new Size(366, 591);
            this.PRI_oTbpUpdates.TabIndex = 2;
            this.PRI_oTbpUpdates.Text = "Updates";
            // 
            // LblDelSavedLogins
            // 
            this.PRI_oLblDelSavedLogins.AutoSize = true;
            this.PRI_oLblDelSavedLogins.BackColor = Color.Transparent;
            this.PRI_oLblDelSavedLogins.Cursor = Cursors.Hand;
            this.PRI_oLblDelSavedLogins.LinkColor = Color.FromArgb(0, 70, 213);
            this.PRI_oLblDelSavedLogins.Location = new Point(15, 189);
            this.PRI_oLblDelSavedLogins.Name = "PRI_oLblDelSavedLogins";
            this.PRI_oLblDelSavedLogins.ShowFocusRect = true;
            this.PRI_oLblDelSavedLogins.Size = new Size(107, 16);
            this.PRI_oLblDelSavedLogins.TabIndex = 32;
            this.PRI_oLblDelSavedLogins.TabStop = true;
            this.PRI_oLblDelSavedLogins.Tag2 = null;
            this.PRI_oLblDelSavedLogins.Text = "Delete Saved Logins";
            this.PRI_oLblDelSavedLogins.TextAlign = ContentAlignment.MiddleLeft;
            this.PRI_oLblDelSavedLogins.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            this.PRI_oLblDelSavedLogins.Click += new EventHandler(this.LblDeleteSavedLoginsClicked);
            // 
            // GpUpdvailable
            // 
            this.PRI_oGpUpdvailable.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpUpdvailable.Controls.Add(this.PRI_oLblUpdRefresh);
            this.PRI_oGpUpdvailable.Controls.Add(this.PRI_oBnUpdDelete);
            this.PRI_oGpUpdvailable.Controls.Add(this.PRI_oCbUpdAvailable);
            this.PRI_oGpUpdvailable.Location = new Point(7, 94);
            this.PRI_oGpUpdvailable.Name = "PRI_oGpUpdvailable";
            this.PRI_oGpUpdvailable.Size = new Size(352, 71);
            this.PRI_oGpUpdvailable.TabIndex = 6;
            this.PRI_oGpUpdvailable.TabStop = false;
            this.PRI_oGpUpdvailable.Text = "Available Updates";
            // 
            // LblUpdRefresh
            // 
            this.PRI_oLblUpdRefresh.AutoSize = true;
            this.PRI_oLblUpdRefresh.BackColor = Color.Transparent;
            this.PRI_oLblUpdRefresh.Cursor = Cursors.Hand;
            this.PRI_oLblUpdRefresh.LinkColor = Color.FromArgb(0, 70, 213);
            this.PRI_oLblUpdRefresh.Location = new Point(282, 33);
            this.PRI_oLblUpdRefresh.Name = "PRI_oLblUpdRefresh";
            this.PRI_oLblUpdRefresh.ShowFocusRect = true;
            this.PRI_oLblUpdRefresh.Size = new Size(46, 16);
            this.PRI_oLblUpdRefresh.TabIndex = 31;
            this.PRI_oLblUpdRefresh.TabStop = true;
            this.PRI_oLblUpdRefresh.Tag2 = null;
            this.PRI_oLblUpdRefresh.Text = "Refresh";
            this.PRI_oLblUpdRefresh.TextAlign = ContentAlignment.MiddleLeft;
            this.PRI_oLblUpdRefresh.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            this.PRI_oLblUpdRefresh.Click += new EventHandler(this.LblUpdRefreshClicked);
            // 
            // BnUpdDelete
            // 
            this.PRI_oBnUpdDelete.FlatStyle = FlatStyle.System;
            this.PRI_oBnUpdDelete.Location = new Point(203, 28);
            this.PRI_oBnUpdDelete.Name = "PRI_oBnUpdDelete";
            this.PRI_oBnUpdDelete.Size = new Size(68, 26);
            this.PRI_oBnUpdDelete.TabIndex = 7;
            this.PRI_oBnUpdDelete.Text = "Delete";
            this.PRI_oBnUpdDelete.Click += new EventHandler(this.BnUpdDeleteClick);
            // 
            // cbUpdAvailable
            // 
            this.PRI_oCbUpdAvailable.DropDownStyle                = ComboBoxStyle.DropDownList;
            this.PRI_oCbUpdAvailable.Location                     = new Point(22, 29);
            this.PRI_oCbUpdAvailable.Name                         = "PRI_oCbUpdAvailable";
            this.PRI_oCbUpdAvailable.Size                         = new Size(167, 24);
            this.PRI_oCbUpdAvailable.TabIndex = 2;
            this.PRI_oCbUpdAvailable.SelectionChangeCommitted += new EventHandler(this.CbUpdAvailableCommitted);
            // 
            // RdUpSemiAuto
            // 
            this.PRI_oRdUpSemiAuto.AutoSize         = true;
            this.PRI_oRdUpSemiAuto.Location         = new Point(373, 227);
            this.PRI_oRdUpSemiAuto.Name             = "PRI_oRdUpSemiAuto";
            this.PRI_oRdUpSemiAuto.Size             = new Size(200, 20);
            this.PRI_oRdUpSemiAuto.TabIndex         = 1;
            this.PRI_oRdUpSemiAuto.Text             = "Download but do not apply updates";
            this.PRI_oRdUpSemiAuto.UseVisualStyleBackColor = true;
            this.PRI_oRdUpSemiAuto.Visible          = false;
            this.PRI_oRdUpSemiAuto.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // gpUpdate
            // 
            this.PRI_oGpUpdate.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpUpdate.Controls.Add(this.PRI_oChkAutoUpdate);
            this.PRI_oGpUpdate.Location = new Point(7, 9);
            this.PRI_oGpUpdate.Name = "PRI_oGpUpdate";
            this.PRI_oGpUpdate.Size = new Size(352, 66);
            this.PRI_oGpUpdate.TabIndex = 5;
            this.PRI_oGpUpdate.TabStop = false;
            this.PRI_oGpUpdate.Text = "New Updates";
            // 
            // ChkAutoUpdate
            // 
            this.PRI_oChkAutoUpdate.AutoSize        = true;
            this.PRI_oChkAutoUpdate.FlatStyle       = FlatStyle.System;
            this.PRI_oChkAutoUpdate.Font            = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkAutoUpdate.Location        = new Point(21, 27);
            this.PRI_oChkAutoUpdate.Name            = "PRI_oChkAutoUpdate";
            this.PRI_oChkAutoUpdate.Size            = new Size(271, 21);
            this.PRI_oChkAutoUpdate.TabIndex        = 30;
            this.PRI_oChkAutoUpdate.Text            = "Download and install new versions automatically";
            this.PRI_oChkAutoUpdate.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // RdUpAuto
            // 
            this.PRI_oRdUpAuto.AutoSize = true;
            this.PRI_oRdUpAuto.Checked                = true;
            this.PRI_oRdUpAuto.Location               = new Point(373, 204);
            this.PRI_oRdUpAuto.Name                   = "PRI_oRdUpAuto";
            this.PRI_oRdUpAuto.Size                   = new Size(236, 20);
            this.PRI_oRdUpAuto.TabIndex               = 0;
            this.PRI_oRdUpAuto.TabStop                = true;
            this.PRI_oRdUpAuto.Text                   = "Download and apply updates automatically";
            this.PRI_oRdUpAuto.UseVisualStyleBackColor = true;
            this.PRI_oRdUpAuto.Visible                = false;
            this.PRI_oRdUpAuto.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // RdUpDisable
            // 
            this.PRI_oRdUpDisable.AutoSize         = true;
            this.PRI_oRdUpDisable.Location         = new Point(373, 251);
            this.PRI_oRdUpDisable.Name             = "PRI_oRdUpDisable";
            this.PRI_oRdUpDisable.Size             = new Size(153, 20);
            this.PRI_oRdUpDisable.TabIndex         = 2;
            this.PRI_oRdUpDisable.Text             = "Do not check for updates";
            this.PRI_oRdUpDisable.UseVisualStyleBackColor = true;
            this.PRI_oRdUpDisable.Visible          = false;
            this.PRI_oRdUpDisable.CheckedChanged += new EventHandler(this.ChkCheckedChanged);
            // 
            // TbpLang
            // 
            this.PRI_oTbpLang.BackColor = Color.White;
            this.PRI_oTbpLang.Controls.Add(this.PRI_oBnKeyRef);
            this.PRI_oTbpLang.Controls.Add(this.PRI_oCbLanguages);
            this.PRI_oTbpLang.Location = new Point(4, 22);
            this.PRI_oTbpLang.Name = "PRI_oTbpLang";
            this.PRI_oTbpLang.Size = new Size(366, 591);
            this.PRI_oTbpLang.TabIndex = 3;
            this.PRI_oTbpLang.Text = "Languages";
            // 
            // BnKeyRef
            // 
            this.PRI_oBnKeyRef.FlatStyle      = FlatStyle.System;
            this.PRI_oBnKeyRef.Location       = new Point(22, 77);
            this.PRI_oBnKeyRef.Name           = "PRI_oBnKeyRef";
            this.PRI_oBnKeyRef.Size           = new Size(97, 26);
            this.PRI_oBnKeyRef.TabIndex       = 8;
            this.PRI_oBnKeyRef.Text           = "Key Reference";
            this.PRI_oBnKeyRef.Click         += new EventHandler(this.BnKeyRefClick);
            // 
            // cbLanguages
            // 
            this.PRI_oCbLanguages.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PRI_oCbLanguages.Location      = new Point(22, 34);
            this.PRI_oCbLanguages.Name          = "PRI_oCbLanguages";
            this.PRI_oCbLanguages.Size          = new Size(319, 24);
            this.PRI_oCbLanguages.Sorted        = true;
            this.PRI_oCbLanguages.TabIndex      = 3;
            this.PRI_oCbLanguages.SelectionChangeCommitted += new EventHandler(this.CbLanguageCommitted);
            // 
            // PRI_oGpOB
            // 
            this.PRI_oGpOB.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.PRI_oGpOB.Controls.Add(this.PRI_oLblAutoCenterOBSec);
            this.PRI_oGpOB.Controls.Add(this.PRI_oLblAutoCenterOB);
            this.PRI_oGpOB.Controls.Add(this.PRI_oNmAutoCenterOB);
            this.PRI_oGpOB.Controls.Add(this.PRI_oChkAutoCenterOB);
            this.PRI_oGpOB.FlatStyle = FlatStyle.System;
            this.PRI_oGpOB.Location  = new Point(16, 734);
            this.PRI_oGpOB.Name      = "PRI_oGpOB";
            this.PRI_oGpOB.Size      = new Size(350, 68);
            this.PRI_oGpOB.TabIndex  = 3;
            this.PRI_oGpOB.TabStop   = false;
            this.PRI_oGpOB.Text      = "Order Book";
            this.PRI_oGpOB.Visible   = false;
            // 
            // LblAutoCenterOBSec
            // 
            this.PRI_oLblAutoCenterOBSec.Font     = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblAutoCenterOBSec.Location = new Point(224, 42);
            this.PRI_oLblAutoCenterOBSec.Name     = "PRI_oLblAutoCenterOBSec";
            this.PRI_oLblAutoCenterOBSec.Size     = new Size(26, 16);
            this.PRI_oLblAutoCenterOBSec.TabIndex = 3;
            this.PRI_oLblAutoCenterOBSec.Text     = "sec.";
            // 
            // PRI_oLblAutoCenterOB
            // 
            this.PRI_oLblAutoCenterOB.Font        = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblAutoCenterOB.Location    = new Point(54, 42);
            this.PRI_oLblAutoCenterOB.Name        = "PRI_oLblAutoCenterOB";
            this.PRI_oLblAutoCenterOB.Size        = new Size(108, 16);
            this.PRI_oLblAutoCenterOB.TabIndex    = 1;
            this.PRI_oLblAutoCenterOB.Text        = "Auto-center Interval";
            // 
            // nmAutoCenterOB
            // 
            this.PRI_oNmAutoCenterOB.BackColor          = SystemColors.Control;
            this.PRI_oNmAutoCenterOB.DecimalPlaces      = 0;
            this.PRI_oNmAutoCenterOB.FocusOnUpDown      = false;
            this.PRI_oNmAutoCenterOB.Font               = new Font("Trebuchet MS", 8.25F);
            this.PRI_oNmAutoCenterOB.FormatString       = null;
            this.PRI_oNmAutoCenterOB.FormatText         = false;
            this.PRI_oNmAutoCenterOB.HandleMouseEnter   = false;
            this.PRI_oNmAutoCenterOB.ImeMode            = ImeMode.NoControl;
            this.PRI_oNmAutoCenterOB.Location           = new Point(170, 40);
            this.PRI_oNmAutoCenterOB.Name               = "PRI_oNmAutoCenterOB";
            this.PRI_oNmAutoCenterOB.ReadOnly           = false;
            this.PRI_oNmAutoCenterOB.RightToLeft        = RightToLeft.No;
            this.PRI_oNmAutoCenterOB.SelectAllOnEnter   = false;
            this.PRI_oNmAutoCenterOB.Size               = new Size(50, 20);
            this.PRI_oNmAutoCenterOB.TabIndex           = 2;
            this.PRI_oNmAutoCenterOB.Value              = new decimal(new int[4]);
            // 
            // ChkAutoCenterOB
            // 
            this.PRI_oChkAutoCenterOB.FlatStyle        = FlatStyle.System;
            this.PRI_oChkAutoCenterOB.Font             = new Font("Trebuchet MS", 8.25F);
            this.PRI_oChkAutoCenterOB.Location         = new Point(24, 20);
            this.PRI_oChkAutoCenterOB.Name             = "PRI_oChkAutoCenterOB";
            this.PRI_oChkAutoCenterOB.Size             = new Size(150, 22);
            this.PRI_oChkAutoCenterOB.TabIndex         = 0;
            this.PRI_oChkAutoCenterOB.Text             = "Auto-center last price";
            this.PRI_oChkAutoCenterOB.CheckedChanged  += new EventHandler(this.ChkCheckedChanged);
            // 
            // GpBinding
            // 
            this.PRI_oGpBinding.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.PRI_oGpBinding.Controls.Add(this.PRI_oChkBindPOtoQB);
            this.PRI_oGpBinding.FlatStyle = FlatStyle.System;
            this.PRI_oGpBinding.Location = new Point(14, 732);
            this.PRI_oGpBinding.Name = "PRI_oGpBinding";
            this.PRI_oGpBinding.Size = new Size(350, 46);
            this.PRI_oGpBinding.TabIndex = 5;
            this.PRI_oGpBinding.TabStop = false;
            this.PRI_oGpBinding.Text = "Quote Board";
            this.PRI_oGpBinding.Visible = false;
            // 
            // ChkBindPOtoQB
            // 
            this.PRI_oChkBindPOtoQB.FlatStyle        = FlatStyle.System;
            this.PRI_oChkBindPOtoQB.Font             = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.PRI_oChkBindPOtoQB.Location         = new Point(26, 20);
            this.PRI_oChkBindPOtoQB.Name             = "PRI_oChkBindPOtoQB";
            this.PRI_oChkBindPOtoQB.Size             = new Size(226, 16);
            this.PRI_oChkBindPOtoQB.TabIndex         = 0;
            this.PRI_oChkBindPOtoQB.Text             = "Bind Place Order to Quote Board";
            this.PRI_oChkBindPOtoQB.CheckedChanged  += new EventHandler(this.ChkCheckedChanged);
            // 
            // NmDefaultQty
            // 
            this.PRI_oNmDefaultQty.BackColor          = SystemColors.Control;
            this.PRI_oNmDefaultQty.DecimalPlaces      = 0;
            this.PRI_oNmDefaultQty.FocusOnUpDown      = false;
            this.PRI_oNmDefaultQty.Font               = new Font("Trebuchet MS", 8.25F);
            this.PRI_oNmDefaultQty.FormatString       = null;
            this.PRI_oNmDefaultQty.FormatText         = false;
            this.PRI_oNmDefaultQty.HandleMouseEnter   = false;
            this.PRI_oNmDefaultQty.ImeMode            = ImeMode.NoControl;
            this.PRI_oNmDefaultQty.Location           = new Point(200, 718);
            this.PRI_oNmDefaultQty.Name               = "PRI_oNmDefaultQty";
            this.PRI_oNmDefaultQty.ReadOnly           = false;
            this.PRI_oNmDefaultQty.RightToLeft        = RightToLeft.No;
            this.PRI_oNmDefaultQty.SelectAllOnEnter   = false;
            this.PRI_oNmDefaultQty.Size               = new Size(50, 20);
            this.PRI_oNmDefaultQty.TabIndex           = 25;
            this.PRI_oNmDefaultQty.Value              = new decimal(new int[4]);
            this.PRI_oNmDefaultQty.Visible            = false;
            // 
            // LblDefaultQty
            // 
            this.PRI_oLblDefaultQty.Font     = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblDefaultQty.Location = new Point(48, 722);
            this.PRI_oLblDefaultQty.Name     = "PRI_oLblDefaultQty";
            this.PRI_oLblDefaultQty.Size     = new Size(104, 16);
            this.PRI_oLblDefaultQty.TabIndex = 26;
            this.PRI_oLblDefaultQty.Text     = "Default Quantity";
            this.PRI_oLblDefaultQty.Visible  = false;
            // 
            // TbpPerf
            // 
            this.PRI_oTbpPerf.BackColor = Color.White;
            this.PRI_oTbpPerf.Controls.Add(this.PRI_oTbPerf);
            this.PRI_oTbpPerf.Location = new Point(4, 25);
            this.PRI_oTbpPerf.Name     = "PRI_oTbpPerf";
            this.PRI_oTbpPerf.Size     = new Size(374, 617);
            this.PRI_oTbpPerf.TabIndex = 6;
            this.PRI_oTbpPerf.Text     = "Performance";
            // 
            // TbPerf
            // 
            this.PRI_oTbPerf.Controls.Add(this.PRI_oTbpPerfGen);
            this.PRI_oTbPerf.Controls.Add(this.PRI_oTbpPerfChart);
            this.PRI_oTbPerf.Dock     = DockStyle.Fill;
            this.PRI_oTbPerf.Location = new Point(0, 0);
        }
    }
}
