/*
 * Finishes building the preferences form: hotkey fields, the sounds and colors tabs and form
 * settings, then resumes container layouts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Preferences Form. Lets user change the preferences, colors, etc.
    /// </summary>
    public partial class Preferences : KeyForm
    {
        /// <summary>
        /// The resume calls come last so layout is not recomputed while each property above is
        /// being set.
        /// </summary>
        private void InitializeComponentPart7()
        {
            this.PRI_oTxtHotCancelWOAndExit.KeyUp += new KeyEventHandler(this.TxtKeyUp);
            this.PRI_oTxtHotCancelWOAndExit.Validating += new CancelEventHandler(this.TxtValidating);
            this.PRI_oChkHotCancelWO.AutoSize = true;
            this.PRI_oChkHotCancelWO.Checked = true;
            this.PRI_oChkHotCancelWO.CheckState = CheckState.Checked;
            this.PRI_oChkHotCancelWO.FlatStyle = FlatStyle.System;
            this.PRI_oChkHotCancelWO.Font = new Font(
                "Trebuchet MS",
                8.25F
            );
            this.PRI_oChkHotCancelWO.Location = new Point(20, 22);
            this.PRI_oChkHotCancelWO.Name = "PRI_oChkHotCancelWO";
            this.PRI_oChkHotCancelWO.Size = new Size(78, 21);
            this.PRI_oChkHotCancelWO.TabIndex = 1;
            this.PRI_oChkHotCancelWO.Text = "Cancel All";
            this.PRI_oChkHotCancelWO.CheckedChanged += new EventHandler(
                this.ChkCheckedChanged
            );
            this.PRI_oChkHotCancelWO.Click += new EventHandler(
                this.ChkKeysClicked
            );
            this.PRI_oTxtHotCancelWO.Anchor =
                AnchorStyles.Top |
                AnchorStyles.Left |
                AnchorStyles.Right;
            this.PRI_oTxtHotCancelWO.BackColor = SystemColors.ControlLightLight;
            this.PRI_oTxtHotCancelWO.ContextMenu = this.PRI_oMnuDummy;
            this.PRI_oTxtHotCancelWO.Location = new Point(164, 18);
            this.PRI_oTxtHotCancelWO.Name = "PRI_oTxtHotCancelWO";
            this.PRI_oTxtHotCancelWO.ReadOnly = true;
            this.PRI_oTxtHotCancelWO.Size = new Size(176, 20);
            this.PRI_oTxtHotCancelWO.TabIndex = 2;
            this.PRI_oTxtHotCancelWO.KeyDown += new KeyEventHandler(
                this.TxtKeyDown
            );
            this.PRI_oTxtHotCancelWO.KeyUp += new KeyEventHandler(
                this.TxtKeyUp
            );
            this.PRI_oTxtHotCancelWO.Validating += new CancelEventHandler(
                this.TxtValidating
            );
            this.PRI_oChkHotBuyLim.AutoSize = true;
            this.PRI_oChkHotBuyLim.Checked = true;
            this.PRI_oChkHotBuyLim.CheckState = CheckState.Checked;
            this.PRI_oChkHotBuyLim.FlatStyle = FlatStyle.System;
            this.PRI_oChkHotBuyLim.Font = new Font(
                "Trebuchet MS",
                8.25F
            );
            this.PRI_oChkHotBuyLim.Location = new Point(20, 118);
            this.PRI_oChkHotBuyLim.Name = "PRI_oChkHotBuyLim";
            this.PRI_oChkHotBuyLim.Size = new Size(79, 21);
            this.PRI_oChkHotBuyLim.TabIndex = 9;
            this.PRI_oChkHotBuyLim.Text = "Buy Limit";
            this.PRI_oChkHotBuyLim.CheckedChanged += new EventHandler(
                this.ChkCheckedChanged
            );
            this.PRI_oChkHotBuyLim.Click += new EventHandler(
                this.ChkKeysClicked
            );
            this.PRI_oTxtHotBuyLim.Anchor =
                AnchorStyles.Top |
                AnchorStyles.Left |
                AnchorStyles.Right;
            this.PRI_oTxtHotBuyLim.BackColor = SystemColors.ControlLightLight;
            this.PRI_oTxtHotBuyLim.ContextMenu = this.PRI_oMnuDummy;
            this.PRI_oTxtHotBuyLim.Location = new Point(164, 114);
            this.PRI_oTxtHotBuyLim.Name = "PRI_oTxtHotBuyLim";
            this.PRI_oTxtHotBuyLim.ReadOnly = true;
            this.PRI_oTxtHotBuyLim.Size = new Size(176, 20);
            this.PRI_oTxtHotBuyLim.TabIndex = 10;
            this.PRI_oTxtHotBuyLim.KeyDown += new KeyEventHandler(
                this.TxtKeyDown
            );
            this.PRI_oTxtHotBuyLim.KeyUp += new KeyEventHandler(
                this.TxtKeyUp
            );
            this.PRI_oTxtHotBuyLim.Validating += new CancelEventHandler(
                this.TxtValidating
            );
            this.PRI_oChkModPlaceOrder.Checked = true;
            this.PRI_oChkModPlaceOrder.CheckState = CheckState.Checked;
            this.PRI_oChkModPlaceOrder.FlatStyle = FlatStyle.System;
            this.PRI_oChkModPlaceOrder.Font = new Font(
                "Trebuchet MS",
                8.25F
            );
            this.PRI_oChkModPlaceOrder.Location = new Point(18, 556);
            this.PRI_oChkModPlaceOrder.Name = "PRI_oChkModPlaceOrder";
            this.PRI_oChkModPlaceOrder.Size = new Size(138, 16);
            this.PRI_oChkModPlaceOrder.TabIndex = 0;
            this.PRI_oChkModPlaceOrder.Text = "Place Order Modifier";
            this.PRI_oChkModPlaceOrder.Visible = false;
            this.PRI_oChkModPlaceOrder.CheckedChanged += new EventHandler(
                this.ChkCheckedChanged
            );
            this.PRI_oTxtModPlaceOrder.Anchor =
                AnchorStyles.Top |
                AnchorStyles.Left |
                AnchorStyles.Right;
            this.PRI_oTxtModPlaceOrder.ContextMenu = this.PRI_oMnuDummy;
            this.PRI_oTxtModPlaceOrder.Font = new Font(
                "Trebuchet MS",
                8.25F
            );
            this.PRI_oTxtModPlaceOrder.Location = new Point(166, 556);
            this.PRI_oTxtModPlaceOrder.Name = "PRI_oTxtModPlaceOrder";
            this.PRI_oTxtModPlaceOrder.ReadOnly = true;
            this.PRI_oTxtModPlaceOrder.Size = new Size(176, 20);
            this.PRI_oTxtModPlaceOrder.TabIndex = 1;
            this.PRI_oTxtModPlaceOrder.Visible = false;
            this.PRI_oTxtModPlaceOrder.KeyDown += new KeyEventHandler(
                this.TxtModPlaceOrderKeyDown
            );
            this.PRI_oTbpSounds.BackColor = Color.White;
            this.PRI_oTbpSounds.Controls.Add(this.PRI_oPnlSounds);
            this.PRI_oTbpSounds.Controls.Add(this.PRI_oTvEvents);
            this.PRI_oTbpSounds.Location = new Point(4, 25);
            this.PRI_oTbpSounds.Name = "PRI_oTbpSounds";
            this.PRI_oTbpSounds.Size = new Size(374, 617);
            this.PRI_oTbpSounds.TabIndex = 3;
            this.PRI_oTbpSounds.Text = "Sounds";
            this.PRI_oPnlSounds.Controls.Add(this.PRI_oBnBrowse);
            this.PRI_oPnlSounds.Controls.Add(this.PRI_oBnPlay);
            this.PRI_oPnlSounds.Controls.Add(this.PRI_oCbSounds);
            this.PRI_oPnlSounds.Controls.Add(this.PRI_oLblSounds);
            this.PRI_oPnlSounds.Dock = DockStyle.Bottom;
            this.PRI_oPnlSounds.Location = new Point(0, 561);
            this.PRI_oPnlSounds.Name = "PRI_oPnlSounds";
            this.PRI_oPnlSounds.Size = new Size(374, 56);
            this.PRI_oPnlSounds.TabIndex = 1;
            this.PRI_oBnBrowse.FlatStyle = FlatStyle.System;
            this.PRI_oBnBrowse.Location = new Point(263, 18);
            this.PRI_oBnBrowse.Name = "PRI_oBnBrowse";
            this.PRI_oBnBrowse.Size = new Size(49, 26);
            this.PRI_oBnBrowse.TabIndex = 8;
            this.PRI_oBnBrowse.Text = "&Browse";
            this.PRI_oBnBrowse.Click += new EventHandler(this.BnBrowseClick);
            this.PRI_oBnPlay.FlatStyle = FlatStyle.System;
            this.PRI_oBnPlay.Location = new Point(212, 18);
            this.PRI_oBnPlay.Name = "PRI_oBnPlay";
            this.PRI_oBnPlay.Size = new Size(49, 26);
            this.PRI_oBnPlay.TabIndex = 7;
            this.PRI_oBnPlay.Text = "&Test";
            this.PRI_oBnPlay.Click += new EventHandler(this.BnPlayClick);
            this.PRI_oCbSounds.AutoDropDown = true;
            this.PRI_oCbSounds.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PRI_oCbSounds.IsNullable = false;
            this.PRI_oCbSounds.Location = new Point(6, 19);
            this.PRI_oCbSounds.MaxDropDownItems = 16;
            this.PRI_oCbSounds.Name = "PRI_oCbSounds";
            this.PRI_oCbSounds.Size = new Size(203, 24);
            this.PRI_oCbSounds.TabIndex = 6;
            this.PRI_oCbSounds.Tag2 = null;
            this.PRI_oCbSounds.SelectedIndexChanged += new EventHandler(
                this.CbSoundSelectedIndexChanged
            );
            this.PRI_oCbSounds.SelectionChangeCommitted += new EventHandler(
                this.CbSoundSelected
            );
            this.PRI_oLblSounds.Location = new Point(4, 4);
            this.PRI_oLblSounds.Name = "PRI_oLblSounds";
            this.PRI_oLblSounds.Size = new Size(48, 12);
            this.PRI_oLblSounds.TabIndex = 5;
            this.PRI_oLblSounds.Text = "Sounds";
            this.PRI_oTvEvents.Anchor =
                AnchorStyles.Top |
                AnchorStyles.Bottom |
                AnchorStyles.Left |
                AnchorStyles.Right;
            this.PRI_oTvEvents.BorderStyle = BorderStyle.None;
            this.PRI_oTvEvents.Font = new Font(
                "Trebuchet MS",
                8.25F,
                FontStyle.Bold,
                GraphicsUnit.Point,
                ((byte)(238))
            );
            this.PRI_oTvEvents.HideSelection = false;
            this.PRI_oTvEvents.ImageIndex = 0;
            this.PRI_oTvEvents.ImageList = this.PRI_oImTree;
            this.PRI_oTvEvents.Location = new Point(16, 11);
            this.PRI_oTvEvents.Name = "PRI_oTvEvents";
            this.PRI_oTvEvents.SelectedImageIndex = 0;
            this.PRI_oTvEvents.ShowLines = false;
            this.PRI_oTvEvents.ShowPlusMinus = false;
            this.PRI_oTvEvents.ShowRootLines = false;
            this.PRI_oTvEvents.Size = new Size(355, 546);
            this.PRI_oTvEvents.TabIndex = 0;
            this.PRI_oTvEvents.AfterSelect += new TreeViewEventHandler(
                this.TvAfterSelect
            );
            this.PRI_oTbpColors.BackColor = Color.White;
            this.PRI_oTbpColors.Controls.Add(this.PRI_oPdOptions);
            this.PRI_oTbpColors.Location = new Point(4, 25);
            this.PRI_oTbpColors.Name = "PRI_oTbpColors";
            this.PRI_oTbpColors.Size = new Size(374, 617);
            this.PRI_oTbpColors.TabIndex = 1;
            this.PRI_oTbpColors.Text = "Colors";
            this.PRI_oPdOptions.BackColor = Color.White;
            this.PRI_oPdOptions.CommandsBackColor = SystemColors.ControlLightLight;
            this.PRI_oPdOptions.Dock = DockStyle.Fill;
            this.PRI_oPdOptions.HelpVisible = false;
            this.PRI_oPdOptions.LineColor = SystemColors.ScrollBar;
            this.PRI_oPdOptions.Location = new Point(0, 0);
            this.PRI_oPdOptions.Name = "PRI_oPdOptions";
            this.PRI_oPdOptions.SelectedObject = this.PRI_oBnApply;
            this.PRI_oPdOptions.Size = new Size(374, 617);
            this.PRI_oPdOptions.TabIndex = 0;
            this.PRI_oPdOptions.ToolbarVisible = false;
            this.PRI_oPdOptions.PropertyValueChanged += new
                PropertyValueChangedEventHandler(
                    this.PdPropertyValueChanged
                );
            this.PRI_oChkALWarning.AutoSize = true;
            this.PRI_oChkALWarning.Checked = true;
            this.PRI_oChkALWarning.CheckState = CheckState.Checked;
            this.PRI_oChkALWarning.FlatStyle = FlatStyle.System;
            this.PRI_oChkALWarning.Font = new Font(
                "Trebuchet MS",
                8.25F
            );
            this.PRI_oChkALWarning.Location = new Point(24, 133);
            this.PRI_oChkALWarning.Name = "PRI_oChkALWarning";
            this.PRI_oChkALWarning.Size = new Size(220, 21);
            this.PRI_oChkALWarning.TabIndex = 5;
            this.PRI_oChkALWarning.Text = "Suppress auto liquidate early warning";
            this.PRI_oChkALWarning.CheckedChanged += new EventHandler(
                this.ChkCheckedChanged
            );
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new Size(392, 690);
            this.Controls.Add(this.PRI_oTbPreferences);
            this.Controls.Add(this.PRI_oPnlControls);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.Name = "Preferences";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Preferences";
            this.Closing += new CancelEventHandler(this.FrmClosing);
            this.Load += new EventHandler(this.FrmLoad);
            this.PRI_oPnlControls.ResumeLayout(false);
            this.PRI_oTbPreferences.ResumeLayout(false);
            this.PRI_oTbpGeneral.ResumeLayout(false);
            this.PRI_oTbGeneral.ResumeLayout(false);
            this.PRI_oTbpGenCommon.ResumeLayout(false);
            this.PRI_oGpSeparators.ResumeLayout(false);
            this.PRI_oGpSeparators.PerformLayout();
            this.PRI_oGpMainWindow.ResumeLayout(false);
            this.PRI_oGpMainWindow.PerformLayout();
            this.PRI_oGpSaveSettings.ResumeLayout(false);
            this.PRI_oGpSaveSettings.PerformLayout();
            this.PRI_oTbpGenWindows.ResumeLayout(false);
            this.PRI_oGpPO.ResumeLayout(false);
            this.PRI_oGpPO.PerformLayout();
            this.PRI_oGpSearch.ResumeLayout(false);
            this.PRI_oGpSearch.PerformLayout();
            this.PRI_oGpOpions.ResumeLayout(false);
            this.PRI_oGpOpions.PerformLayout();
            this.PRI_oGpConfirmation.ResumeLayout(false);
            this.PRI_oGpConfirmation.PerformLayout();
            this.PRI_oGpOB1.ResumeLayout(false);
            this.PRI_oGpOB1.PerformLayout();
            this.PRI_oGpPA.ResumeLayout(false);
            this.PRI_oGpPA.PerformLayout();
            this.PRI_oTbpPrivacy.ResumeLayout(false);
            this.PRI_oTbpPrivacy.PerformLayout();
            this.PRI_oGpPrAll.ResumeLayout(false);
            this.PRI_oGpPrAll.PerformLayout();
            this.PRI_oGpPrMain.ResumeLayout(false);
            this.PRI_oGpPrMain.PerformLayout();
            this.PRI_oTbpUpdates.ResumeLayout(false);
            this.PRI_oTbpUpdates.PerformLayout();
            this.PRI_oGpUpdvailable.ResumeLayout(false);
            this.PRI_oGpUpdvailable.PerformLayout();
            this.PRI_oGpUpdate.ResumeLayout(false);
            this.PRI_oGpUpdate.PerformLayout();
            this.PRI_oTbpLang.ResumeLayout(false);
            this.PRI_oGpOB.ResumeLayout(false);
            this.PRI_oGpBinding.ResumeLayout(false);
            this.PRI_oTbpPerf.ResumeLayout(false);
            this.PRI_oTbPerf.ResumeLayout(false);
            this.PRI_oTbpPerfGen.ResumeLayout(false);
            this.PRI_oGpMaxUpdates.ResumeLayout(false);
            this.PRI_oGpMaxUpdates.PerformLayout();
            ((ISupportInitialize)
                (this.PRI_oTbBarOB)).EndInit();
            ((ISupportInitialize)
                (this.PRI_oTbBar)).EndInit();
            this.PRI_oGpMaxUpdates1.ResumeLayout(false);
            this.PRI_oGpMaxUpdates1.PerformLayout();
            ((ISupportInitialize)
                (this.PRI_oTbBarOB1)).EndInit();
            ((ISupportInitialize)
                (this.PRI_oTbBar1)).EndInit();
            this.PRI_oGpPing.ResumeLayout(false);
            this.PRI_oGpPing.PerformLayout();
            this.PRI_oTbpPerfChart.ResumeLayout(false);
            this.PRI_oGpMaxUpdatesCH.ResumeLayout(false);
            this.PRI_oGpMaxUpdatesCH.PerformLayout();
            ((ISupportInitialize)
                (this.PRI_oTbBarCH)).EndInit();
            this.PRI_oGpMaxUpdatesCH1.ResumeLayout(false);
            this.PRI_oGpMaxUpdatesCH1.PerformLayout();
            ((ISupportInitialize)
                (this.PRI_oTbBarCH1)).EndInit();
            this.PRI_oTbpAlerts.ResumeLayout(false);
            this.PRI_oGpStacking.ResumeLayout(false);
            this.PRI_oGpAlerts.ResumeLayout(false);
            this.PRI_oGpAlerts.PerformLayout();
            this.PRI_oGpStayDelays.ResumeLayout(false);
            this.PRI_oTbpRMS.ResumeLayout(false);
            this.PRI_oTbpRMS.PerformLayout();
            this.PRI_oGpOPL.ResumeLayout(false);
            this.PRI_oGpOPL.PerformLayout();
            this.PRI_oGpPL.ResumeLayout(false);
            this.PRI_oGpPL.PerformLayout();
            this.PRI_oGpFrequency.ResumeLayout(false);
            this.PRI_oGpQL.ResumeLayout(false);
            this.PRI_oGpQL.PerformLayout();
            this.PRI_oGpAM.ResumeLayout(false);
            this.PRI_oGpAM.PerformLayout();
            this.PRI_oGpNOV.ResumeLayout(false);
            this.PRI_oGpNOV.PerformLayout();
            this.PRI_oGpAccBal.ResumeLayout(false);
            this.PRI_oGpAccBal.PerformLayout();
            this.PRI_oGpMaxAllLoss.ResumeLayout(false);
            this.PRI_oGpMaxAllLoss.PerformLayout();
            this.PRI_oGpSM.ResumeLayout(false);
            this.PRI_oGpSM.PerformLayout();
            this.PRI_oTbpShortcuts.ResumeLayout(false);
            this.PRI_oTbHot.ResumeLayout(false);
            this.PRI_oTbpCommon.ResumeLayout(false);
            this.PRI_oTbpCommon.PerformLayout();
            this.PRI_oGpPrice.ResumeLayout(false);
            this.PRI_oGpPrice.PerformLayout();
            this.PRI_oGpHotGeneral.ResumeLayout(false);
            this.PRI_oGpHotGeneral.PerformLayout();
            this.PRI_oGpGlobal.ResumeLayout(false);
            this.PRI_oGpGlobal.PerformLayout();
            this.PRI_oGpQty.ResumeLayout(false);
            this.PRI_oGpQty.PerformLayout();
            this.PRI_oGpGridCol.ResumeLayout(false);
            this.PRI_oGpGridCol.PerformLayout();
            this.PRI_oTbpWindows.ResumeLayout(false);
            this.PRI_oTbpWindows.PerformLayout();
            this.PRI_oGpHotOB.ResumeLayout(false);
            this.PRI_oGpHotOB.PerformLayout();
            this.PRI_oGpHotAO.ResumeLayout(false);
            this.PRI_oGpHotAO.PerformLayout();
            this.PRI_oGpHotPA.ResumeLayout(false);
            this.PRI_oGpHotPA.PerformLayout();
            this.PRI_oGpHotQB.ResumeLayout(false);
            this.PRI_oGpHotQB.PerformLayout();
            this.PRI_oTbpSounds.ResumeLayout(false);
            this.PRI_oPnlSounds.ResumeLayout(false);
            this.PRI_oTbpColors.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
