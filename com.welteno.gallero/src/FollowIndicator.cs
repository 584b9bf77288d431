/*
 * Lets the user either enable one account to lead (trade) a chosen indicator, or enable several
 * accounts to follow it with a quantity multiplier, a rounding mode and an optional delay before
 * converting to market. The constructor fills the indicator choices from the owning
 * ManageIndicators data. It fills accounts into a single-select combo or a multi-select list,
 * depending on bFollower, and shrinks the form in trade mode. Clicking the main button runs
 * ValidateInput, then calls SourceHandler.EnableFollowing once per account or EnableLeading once.
 * The form registers for account notifications on load and unregisters on dispose. Closing only
 * hides it until Closable is set, so one instance can be reshown through SetData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero
{
    public class FollowIndicator : KeyForm, INotification
    {
        private System.ComponentModel.IContainer components;
        private Label PRI_oLblIndicator;
        /// <summary>
        /// While false, FrmClosing cancels the close and hides the form instead.
        /// </summary>
        private bool PRI_bClosable;
        private CustomButton PRI_oBnFollow;
        /// <summary>
        /// Used only in trade mode, for the single-select PRI_oCbAccount; PRI_oComboLBAcc below
        /// serves the multi-select list in follower mode.
        /// </summary>
        public AccountCombo PRI_oComboAcc = new AccountCombo();
        public AccountLB PRI_oComboLBAcc = new AccountLB();
        private Numeric PRI_oNmQtyMul;
        private ComboBoxSearchable PRI_oCbIndicator;
        private Label PRI_oLblMul;
        private Label PRI_oLblRounding;
        private PanelWithBorder PRI_oPnlControl;
        private CustomButton PRI_oBnCancel;
        private ComboBoxEx PRI_oCbQtyRound;
        private Label PRI_oLblMsg;
        private ComboBoxSearchable PRI_oCbAccount;
        private Label PRI_oLblAccount;
        private Numeric PRI_oNmMarketAfter;
        private CheckBox PRI_oChkMarketAfter;
        private Panel PRI_oPnlBottom;
        private ListBox PRI_oLbAccount;
        /// <summary>
        /// Fixed at construction; true means follow mode with many accounts and quantity options,
        /// false means trade mode with one account.
        /// </summary>
        private bool PRI_bFollower;
        /// <summary>
        /// Supplies indicator data, the source name and the rounding mapping; dropped once the form
        /// becomes closable.
        /// </summary>
        private ManageIndicators PRI_oInd;

        public bool Closable
        {
            get
            {
                return PRI_bClosable;
            }
            set
            {
                PRI_bClosable = value;
                // Releasing the manager and Owner here means a later close really closes, instead
                // of hiding and refocusing the manager.
                if (value == true)
                {
                    PRI_oInd = null;
                    Owner = null;
                }
            }
        }

        public string GetToken()
        {
            return string.Empty;
        }
        
        public FollowIndicator(ManageIndicators oInd, string sIndId, bool bFollower)
        {
            try
            {
                InitializeComponent();

                PRI_oInd = oInd;
                // Assigned after PRI_oInd, because setting true would null it; false keeps closes
                // as hides so the dialog can be reused.
                Closable = false;
                PRI_bFollower = bFollower;

                // The selected text, not the index, is what BnFollowClick passes to
                // GetQtyRoundAPI.
                PRI_oCbQtyRound.Items.Clear();
                PRI_oCbQtyRound.Items.Add("Round Down");
                PRI_oCbQtyRound.Items.Add("Round Up");
                PRI_oCbQtyRound.SelectedIndex = 0;

                // The market-after delay is whole, non-negative seconds.
                PRI_oNmMarketAfter.Nm.Minimum = 0;
                PRI_oNmMarketAfter.Nm.DecimalPlaces = 0;

                // Needs PRI_oInd set above, since it reads the indicator list from it.
                PopulateIndicators(sIndId);

                // Only the account control this mode shows is filled.
                if (PRI_bFollower)
                {
                    PRI_oComboLBAcc.PopulateAccounts(PRI_oLbAccount, null, null, null);
                }
                else
                {
                    PRI_oComboAcc.PopulateAccounts(PRI_oCbAccount, null, null, null);
                }

                if (PRI_bFollower == false)
                {
                    PRI_oBnFollow.BackColor = Color.DeepPink;
                    PRI_oBnFollow.Text = "&Trade";

                    PRI_oPnlBottom.Visible = false;
                    PRI_oLbAccount.Visible = false;
                    // With the designer sizes, the form shrinks by 119 - 10 + 208 = 317 pixels,
                    // the height of the hidden panel and list less 10.
                    Height = Height - (PRI_oPnlBottom.Height - 10 + PRI_oLbAccount.Height);

                    Text = "Trade Indicator";
                }
                else
                {
                    PRI_oCbAccount.Visible = false;
                    Text = "Follow Indicator";
                }

                // Centers the button in the panel: with widths 390 and 197, Math.Round(195 - 98.5)
                // = Math.Round(96.5) = 96, since midpoints round to even.
                PRI_oBnFollow.Left = (int)Math.Round(PRI_oPnlControl.Width / 2.0 - PRI_oBnFollow.Width / 2.0);
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reuse entry point: clears the last message and preselects sIndId when known, otherwise
        /// keeping the previous selection, then recenters.
        /// </summary>
        public void SetData(string sIndId)
        {
            try
            {
                PRI_oLblMsg.Text = "";

                if(PRI_oInd.PRI_oData.Indicators.ContainsKey(sIndId))
                {
                    PRI_oCbIndicator.SelectedItem = PRI_oInd.PRI_oData.Indicators[sIndId].IndicatorDisplay;
                }

                CenterToScreen();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateIndicators(string sIndId)
        {
            try
            {
                SortedList<string, SourceIndData> oData = PRI_oInd.PRI_oData.Indicators;
                
                // A blank first entry allows "no indicator"; GetIndicatorId maps it to null, so
                // ValidateInput rejects it.
                PRI_oCbIndicator.Items.Add("");

                // Items follow the SortedList's key order.
                for(int iInd = 0; iInd < oData.Count; iInd++)
                {
                    PRI_oCbIndicator.Items.Add(oData.Values[iInd].IndicatorDisplay);
                }

                if (PRI_oInd.PRI_oData.Indicators.ContainsKey(sIndId))
                {
                    PRI_oCbIndicator.SelectedItem = PRI_oInd.PRI_oData.Indicators[sIndId].IndicatorDisplay;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reverse lookup by display text with a linear scan; the first match wins if two
        /// indicators share a display text, and null is returned for empty or unknown text or on
        /// error.
        /// </summary>
        private string GetIndicatorId(string sIndicatorDisplay)
        {
            try
            {
				if (string.IsNullOrEmpty(sIndicatorDisplay))
                {
                    return null;
                }

                SortedList<string, SourceIndData> oData = PRI_oInd.PRI_oData.Indicators;
                
                for (int iInd = 0; iInd < oData.Count; iInd++)
                {
                    if(oData.Values[iInd].IndicatorDisplay == sIndicatorDisplay)
                    {
                        return oData.Values[iInd].IndicatorId;
                    }
                }

                return null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Unregistering before disposal keeps the account store from notifying a disposed
                // form.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);

                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// PRI_oBnFollow and PRI_oBnCancel both carry DialogResult.Cancel; their click handlers set
        /// the actual result. PnlClick is wired to the panels and labels.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FollowIndicator));
            this.PRI_oLblIndicator = new System.Windows.Forms.Label();
            this.PRI_oBnFollow = new com.welteno.gallero.CustomButton();
            this.PRI_oNmQtyMul = new com.welteno.gallero.Numeric();
            this.PRI_oCbIndicator = new com.welteno.gallero.ComboBoxSearchable();
            this.PRI_oLblMul = new System.Windows.Forms.Label();
            this.PRI_oLblRounding = new System.Windows.Forms.Label();
            this.PRI_oPnlControl = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oLbAccount = new System.Windows.Forms.ListBox();
            this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
            this.PRI_oChkMarketAfter = new System.Windows.Forms.CheckBox();
            this.PRI_oNmMarketAfter = new com.welteno.gallero.Numeric();
            this.PRI_oCbQtyRound = new com.welteno.gallero.ComboBoxEx();
            this.PRI_oCbAccount = new com.welteno.gallero.ComboBoxSearchable();
            this.PRI_oLblAccount = new System.Windows.Forms.Label();
            this.PRI_oLblMsg = new System.Windows.Forms.Label();
            this.PRI_oBnCancel = new com.welteno.gallero.CustomButton();
            this.PRI_oPnlControl.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oLblIndicator
            // 
            this.PRI_oLblIndicator.AutoSize = true;
            this.PRI_oLblIndicator.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblIndicator.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblIndicator.Location = new System.Drawing.Point(31, 24);
            this.PRI_oLblIndicator.Name = "PRI_oLblIndicator";
            this.PRI_oLblIndicator.Size = new System.Drawing.Size(55, 16);
            this.PRI_oLblIndicator.TabIndex = 2;
            this.PRI_oLblIndicator.Text = "Indicator";
            this.PRI_oLblIndicator.Click += new System.EventHandler(this.PnlClick);
            // 
            // PRI_oBnFollow
            // 
            this.PRI_oBnFollow.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oBnFollow.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oBnFollow.CornerRadius = 20;
            this.PRI_oBnFollow.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnFollow.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnFollow.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnFollow.Location = new System.Drawing.Point(92, 476);
            this.PRI_oBnFollow.Name = "PRI_oBnFollow";
            this.PRI_oBnFollow.Operation = null;
            this.PRI_oBnFollow.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnFollow.Size = new System.Drawing.Size(197, 52);
            this.PRI_oBnFollow.TabIndex = 4;
            this.PRI_oBnFollow.Text = "&Follow";
            this.PRI_oBnFollow.Click += new System.EventHandler(this.BnFollowClick);
			// 
            // PRI_oNmQtyMul
            // 
            this.PRI_oNmQtyMul.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmQtyMul.DecimalPlaces = 2;
            this.PRI_oNmQtyMul.FocusOnUpDown = false;
            this.PRI_oNmQtyMul.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmQtyMul.FormatString = null;
            this.PRI_oNmQtyMul.FormatText = false;
            this.PRI_oNmQtyMul.HandleMouseEnter = false;
            this.PRI_oNmQtyMul.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmQtyMul.Location = new System.Drawing.Point(6, 22);
            this.PRI_oNmQtyMul.Name = "PRI_oNmQtyMul";
            this.PRI_oNmQtyMul.ReadOnly = false;
            this.PRI_oNmQtyMul.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmQtyMul.SelectAllOnEnter = false;
            this.PRI_oNmQtyMul.Size = new System.Drawing.Size(120, 24);
            this.PRI_oNmQtyMul.TabIndex = 0;
            this.PRI_oNmQtyMul.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // PRI_oCbIndicator
            // 
            this.PRI_oCbIndicator.AutoDropDown = true;
            this.PRI_oCbIndicator.IsNullable = false;
            this.PRI_oCbIndicator.Location = new System.Drawing.Point(34, 43);
            this.PRI_oCbIndicator.MaxDropDownItems = 16;
            this.PRI_oCbIndicator.Name = "PRI_oCbIndicator";
            this.PRI_oCbIndicator.Size = new System.Drawing.Size(316, 24);
            this.PRI_oCbIndicator.TabIndex = 0;
            this.PRI_oCbIndicator.Tag2 = null;
            // 
            // PRI_oLblMul
            // 
            this.PRI_oLblMul.AutoSize = true;
            this.PRI_oLblMul.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMul.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblMul.Location = new System.Drawing.Point(5, 3);
            this.PRI_oLblMul.Name = "PRI_oLblMul";
            this.PRI_oLblMul.Size = new System.Drawing.Size(76, 16);
            this.PRI_oLblMul.TabIndex = 89;
            this.PRI_oLblMul.Text = "Qty Multiplier";
            this.PRI_oLblMul.Click += new System.EventHandler(this.PnlClick);
            // 
            // PRI_oLblRounding
            // 
            this.PRI_oLblRounding.AutoSize = true;
            this.PRI_oLblRounding.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblRounding.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblRounding.Location = new System.Drawing.Point(198, 3);
            this.PRI_oLblRounding.Name = "PRI_oLblRounding";
            this.PRI_oLblRounding.Size = new System.Drawing.Size(129, 16);
            this.PRI_oLblRounding.TabIndex = 90;
            this.PRI_oLblRounding.Text = "Fractional Qty Rounding";
            this.PRI_oLblRounding.Click += new System.EventHandler(this.PnlClick);
            // 
            // PRI_oPnlControl
            // 
            this.PRI_oPnlControl.Angle = 90;
            this.PRI_oPnlControl.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlControl.BackgroundImage")));
            this.PRI_oPnlControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlControl.BellShape = false;
            this.PRI_oPnlControl.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLbAccount);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oPnlBottom);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oCbAccount);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLblAccount);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLblMsg);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oBnCancel);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oCbIndicator);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLblIndicator);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oBnFollow);
            this.PRI_oPnlControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlControl.GradientColor1 = System.Drawing.Color.Black;
            this.PRI_oPnlControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oPnlControl.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlControl.ManualRepaint = false;
            this.PRI_oPnlControl.Name = "PRI_oPnlControl";
            this.PRI_oPnlControl.Size = new System.Drawing.Size(390, 564);
            this.PRI_oPnlControl.TabIndex = 0;
            this.PRI_oPnlControl.Click += new System.EventHandler(this.PnlClick);
            // 
            // PRI_oLbAccount
            // 
            this.PRI_oLbAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.PRI_oLbAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oLbAccount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLbAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.PRI_oLbAccount.FormattingEnabled = true;
            this.PRI_oLbAccount.ItemHeight = 16;
            this.PRI_oLbAccount.Location = new System.Drawing.Point(34, 99);
            this.PRI_oLbAccount.Name = "PRI_oLbAccount";
            this.PRI_oLbAccount.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oLbAccount.Size = new System.Drawing.Size(316, 208);
            this.PRI_oLbAccount.TabIndex = 2;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oChkMarketAfter);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oNmMarketAfter);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oCbQtyRound);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblMul);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oNmQtyMul);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblRounding);
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(28, 340);
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(331, 119);
            this.PRI_oPnlBottom.TabIndex = 3;
            this.PRI_oPnlBottom.Click += new System.EventHandler(this.PnlClick);
            // 
            // PRI_oChkMarketAfter
            // 
            this.PRI_oChkMarketAfter.AutoSize = true;
            this.PRI_oChkMarketAfter.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkMarketAfter.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkMarketAfter.Location = new System.Drawing.Point(23, 69);
            this.PRI_oChkMarketAfter.Name = "PRI_oChkMarketAfter";
            this.PRI_oChkMarketAfter.Size = new System.Drawing.Size(296, 20);
            this.PRI_oChkMarketAfter.TabIndex = 2;
            this.PRI_oChkMarketAfter.Text = "Convert to Market After Original Order is Filled (Secs)";
            this.PRI_oChkMarketAfter.UseVisualStyleBackColor = false;
            this.PRI_oChkMarketAfter.CheckedChanged += new System.EventHandler(this.ChkMktAfterCheckedChanged);
            // 
            // PRI_oNmMarketAfter
            // 
            this.PRI_oNmMarketAfter.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmMarketAfter.DecimalPlaces = 0;
            this.PRI_oNmMarketAfter.FocusOnUpDown = false;
            this.PRI_oNmMarketAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmMarketAfter.FormatString = null;
            this.PRI_oNmMarketAfter.FormatText = false;
            this.PRI_oNmMarketAfter.HandleMouseEnter = false;
            this.PRI_oNmMarketAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmMarketAfter.Location = new System.Drawing.Point(98, 91);
            this.PRI_oNmMarketAfter.Name = "PRI_oNmMarketAfter";
            this.PRI_oNmMarketAfter.ReadOnly = false;
            this.PRI_oNmMarketAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmMarketAfter.SelectAllOnEnter = false;
            this.PRI_oNmMarketAfter.Size = new System.Drawing.Size(120, 20);
            this.PRI_oNmMarketAfter.TabIndex = 3;
            this.PRI_oNmMarketAfter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PRI_oNmMarketAfter.Visible = false;
            // 
            // PRI_oCbQtyRound
            // 
            this.PRI_oCbQtyRound.AutoDropDown = true;
            this.PRI_oCbQtyRound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbQtyRound.IsNullable = false;
            this.PRI_oCbQtyRound.Location = new System.Drawing.Point(201, 22);
            this.PRI_oCbQtyRound.MaxDropDownItems = 16;
            this.PRI_oCbQtyRound.Name = "PRI_oCbQtyRound";
            this.PRI_oCbQtyRound.Size = new System.Drawing.Size(121, 24);
            this.PRI_oCbQtyRound.TabIndex = 1;
            this.PRI_oCbQtyRound.Tag2 = null;
            // 
            // PRI_oCbAccount
            // 
            this.PRI_oCbAccount.AutoDropDown = true;
            this.PRI_oCbAccount.IsNullable = false;
            this.PRI_oCbAccount.Location = new System.Drawing.Point(34, 99);
            this.PRI_oCbAccount.MaxDropDownItems = 16;
            this.PRI_oCbAccount.Name = "PRI_oCbAccount";
            this.PRI_oCbAccount.Size = new System.Drawing.Size(316, 24);
            this.PRI_oCbAccount.TabIndex = 1;
            this.PRI_oCbAccount.Tag2 = null;
            // 
            // PRI_oLblAccount
            // 
            this.PRI_oLblAccount.AutoSize = true;
            this.PRI_oLblAccount.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAccount.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblAccount.Location = new System.Drawing.Point(31, 80);
            this.PRI_oLblAccount.Name = "PRI_oLblAccount";
            this.PRI_oLblAccount.Size = new System.Drawing.Size(49, 16);
            this.PRI_oLblAccount.TabIndex = 97;
            this.PRI_oLblAccount.Text = "Account";
            this.PRI_oLblAccount.Click += new System.EventHandler(this.PnlClick);
            // 
            // PRI_oLblMsg
            // 
            this.PRI_oLblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblMsg.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMsg.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblMsg.ForeColor = System.Drawing.Color.Tomato;
            this.PRI_oLblMsg.Location = new System.Drawing.Point(3, 539);
            this.PRI_oLblMsg.Name = "PRI_oLblMsg";
            this.PRI_oLblMsg.Size = new System.Drawing.Size(384, 16);
            this.PRI_oLblMsg.TabIndex = 95;
            this.PRI_oLblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oBnCancel.BackColor = System.Drawing.Color.DarkGray;
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnCancel.Location = new System.Drawing.Point(409, 509);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Operation = null;
            this.PRI_oBnCancel.Size = new System.Drawing.Size(85, 28);
            this.PRI_oBnCancel.TabIndex = 93;
            this.PRI_oBnCancel.TabStop = false;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // FollowIndicator
            // 
            this.AcceptButton = this.PRI_oBnFollow;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(390, 564);
            this.Controls.Add(this.PRI_oPnlControl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FollowIndicator";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Follow Indicator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oPnlControl.ResumeLayout(false);
            this.PRI_oPnlControl.PerformLayout();
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // Notifications start only once the form has loaded, so OnGenNotify never runs
                // before the account controls are filled.
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtTextChanged(object oSender, EventArgs oArgs)
        {
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                // Goes through FrmClosing, which hides rather than closes while not closable.
                Close();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: indicator, account(s), availability, duplicate enablement,
        /// multiplier. Each failure focuses the offending control, shows a message and returns
        /// false. On success sIndKey is set, sAccKey only in trade mode and oAccKeys only in
        /// follower mode.
        /// </summary>
        private bool ValidateInput(out string sIndKey, out string sAccKey, out List<string> oAccKeys)
        {
            sIndKey = null;
            sAccKey = null;
            oAccKeys = null;

            try
            {
                SortedList<string, SourceIndData> oData = PRI_oInd.PRI_oData.Indicators;

                // A null or non-string selection counts as no indicator.
                sIndKey = PRI_oCbIndicator.SelectedItem is string ? GetIndicatorId(PRI_oCbIndicator.SelectedItem as string) : null;
                if (sIndKey ==null)
                {
                    PRI_oCbIndicator.Select();
                    PRI_oCbIndicator.Focus();

                    PRI_oLblMsg.Text = "Select an indicator to follow";
                    return false;
                }

                if (PRI_bFollower)
                {
                    if (PRI_oLbAccount.SelectedItems.Count == 0)
                    {
                        PRI_oLbAccount.Select();
                        PRI_oLbAccount.Focus();

                        PRI_oLblMsg.Text = "Select an account";
                        return false;
                    }
                }
                else
                {
                    sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccount.SelectedItem as string);
                    if (string.IsNullOrEmpty(sAccKey))
                    {
                        PRI_oCbAccount.Select();
                        PRI_oCbAccount.Focus();

                        PRI_oLblMsg.Text = "Select an account";
                        return false;
                    }
                }

                // An indicator is usable only when SourceLF is exactly "enabled"; the lookup
                // cannot miss because sIndKey came from this same list.
                if ( oData[sIndKey].SourceLF != "enabled" )
                {
                    PRI_oCbIndicator.Select();
                    PRI_oCbIndicator.Focus();

                    PRI_oLblMsg.Text = "Indicator is unavailable";
                    return false;
                }

                if(!PRI_bFollower)
                {
                    // A leading account is refused if it appears in any indicator's enabled list,
                    // not just the chosen one.
                    if (IsAlreadyEnabled(sAccKey))
                    {
                        PRI_oCbAccount.Select();
                        PRI_oCbAccount.Focus();

                        PRI_oLblMsg.Text = "Account already enabled for an indicator";
                        return false;
                    }
                }
                else 
                {
                    // In follower mode, accounts already enabled for this indicator are filtered
                    // out, and the user may cancel the whole attempt.
                    if(!ValidateFollowerAcc(oData[sIndKey].PRI_oEnabled, out oAccKeys))
                    {
                        return false;
                    }

                    // Reached when every selected account was skipped as already enabled.
                    if((oAccKeys == null) || (oAccKeys.Count == 0))
                    {
                        PRI_oLblMsg.Text = "No valid account selected";
                        return false;
                    }
                }

                // Only a zero multiplier is rejected here, and only when following.
                if (PRI_bFollower && PRI_oNmQtyMul.Value == 0.0m)
                {
                    PRI_oNmQtyMul.Select();
                    PRI_oNmQtyMul.Focus();

                    PRI_oLblMsg.Text = "Invalid Qty Multiplier";
                    return false;
                }

                PRI_oLblMsg.Text = "";
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Builds the keys of selected accounts not in oEnabled. The first duplicate prompts:
        /// Cancel aborts, OK skips it and every later duplicate silently. Example: A, B and C
        /// selected with A and C enabled gives one prompt for A, then [B] on OK.
        /// </summary>
        private bool ValidateFollowerAcc(System.Collections.SortedList oEnabled, out List<string> oAccKeys)
        {
            oAccKeys = null;

            try
            {
                string sAcc;
                bool bSkipMsg = false;

                oAccKeys = new List<string>();
                for( int iAcc = 0; iAcc < PRI_oLbAccount.SelectedItems.Count; iAcc++ )
                {
                    sAcc = PRI_oComboLBAcc.GetKey(PRI_oLbAccount.SelectedItems[iAcc] as string);
                 
                    if( oEnabled.ContainsKey(sAcc) )
                    {
                        if (!bSkipMsg)
                        {
                            if (AppMain.pMessage("Account " + MainFrame.getAccountField(sAcc, 24) + " is already enabled for an indicator.\nPress OK to skip all.", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                Select();
                                Focus();
                                return false;
                            }
                            // Returns focus to the dialog after the message box.
                            Select();
                            Focus();
                            bSkipMsg = true;
                        }
                    }
                    else
                    {
                        oAccKeys.Add(sAcc);
                    }
                }

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

         /// <summary>
         /// Scans every indicator's enabled list for the account; false when none has it or on
         /// error.
         /// </summary>
         private bool IsAlreadyEnabled(string sAccKey)
        {
            try
            {
                SortedList<string, SourceIndData> oData = PRI_oInd.PRI_oData.Indicators;
                
                for (int iInd = 0; iInd < oData.Count; iInd++)
                {
                    if(oData.Values[iInd].PRI_oEnabled.ContainsKey(sAccKey))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Key of the trade-mode combo selection; null or empty when nothing usable is selected.
        /// </summary>
        public string GetAccKey()
        {
            return PRI_oComboAcc.GetKey(PRI_oCbAccount.SelectedItem as string);
        }

        private void BnFollowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oLblMsg.Text = string.Empty;

                string sIndKey, sAccKey;
                List<string> oAccKeys;
                if (!ValidateInput(out sIndKey, out sAccKey, out oAccKeys))
                {
                    return;
                }

                if (PRI_bFollower)
                {
                    // One EnableFollowing call per account, all with the same multiplier, rounding
                    // and delay; the delay is sent as an empty string when the checkbox is
                    // unticked.
                    for (int iAcc = 0; iAcc < oAccKeys.Count; iAcc++)
                    {
                        SourceHandler.EnableFollowing(PRI_oInd.PRI_sSource, sIndKey, oAccKeys[iAcc], PRI_oNmQtyMul.Value.ToString(), PRI_oInd.GetQtyRoundAPI(PRI_oCbQtyRound.Text), PRI_oChkMarketAfter.Checked ? PRI_oNmMarketAfter.Value.ToString() : "");
                    }
                }
                else
                {
                    SourceHandler.EnableLeading(PRI_oInd.PRI_sSource, sIndKey, sAccKey);
                }

                // OK is set only if every call returned without throwing. An exception mid-loop is
                // logged and leaves the dialog open, with earlier accounts already enabled.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
        {
            try
            {
                // Cancelling the close keeps the instance alive. Follower selections are cleared
                // so the next showing starts empty, and focus returns to the manager if it is
                // still held.
                if (!PRI_bClosable)
                {
                    Hide();
                    oArgs.Cancel = true;

                    if (PRI_bFollower)
                    {
                        PRI_oLbAccount.SelectedItems.Clear();    
                    }

                    if (PRI_oInd != null)
                    {
                        PRI_oInd.Select();
                        PRI_oInd.Focus();
                    }

                    return;
                }

                // A real close drops both references so the manager is no longer held.
                PRI_oInd = null;
                Owner = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChkMktAfterCheckedChanged(object oSender, EventArgs oArgs)
        {
            // The delay box is shown only while ticked, matching when BnFollowClick sends its
            // value.
            PRI_oNmMarketAfter.Visible = PRI_oChkMarketAfter.Checked;
        } 

        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                // 109 adds and 110 modifies an account in whichever account control this mode
                // uses; other codes are ignored.
                switch (oMsg.iMessage)
                {
                    case 109:
                        if (!PRI_bFollower)
                        {
                            PRI_oComboAcc.AddAccount(oMsg.sKey, null, false, null);
                        }
                        else
                        {
                            PRI_oComboLBAcc.AddAccount(oMsg.sKey, null, false, null);
                        }
                        break;
                    case 110:
                        if (!PRI_bFollower)
                        {
                            PRI_oComboAcc.ModifyAccount(oMsg.sKey, null, oMsg);
                        }
                        else
                        {
                            PRI_oComboLBAcc.ModifyAccount(oMsg.sKey, null, oMsg); 
                        }
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PnlClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Clearing ActiveControl takes focus off the inputs when the background or a label
                // is clicked.
                ActiveControl = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
