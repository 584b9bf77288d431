/*
 * Holds a borderless form whose hidden panel collects default order settings for one exchange:
 * trailing stops, route and venue, max show quantity, confirmation, duration, if-touched and stop
 * types, bracket, peg to NBBO, a user tag and convert to market. PopulateExchangeLevel is the
 * entry point. It records the exchange key and name, calls EZPlaceOrder to fill the duration,
 * route and venue combos, restores saved choices, then runs SetExchangeRelatedData to show or hide
 * the venue and peg groups. SetOrderParamWidth runs after most visibility changes and resizes the
 * panel to fit whatever is showing. The public Get methods read the choices back, using null or -1
 * for an option that is not in use. The user tag list follows OrderStore through static events
 * that are subscribed in the constructor and removed in Dispose.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Nothing in this class sets PRI_oPnlOrderParams visible; InitializeComponent creates it
    /// hidden. Callers read the settings through the public fields and Get methods.
    /// </summary>
    public class OrderDefault : KeyForm
    {
        /// <summary>
        /// Outer panel holding every group. SetOrderParamWidth derives its width and height from
        /// the edges of the groups inside it.
        /// </summary>
        public System.Windows.Forms.Panel PRI_oPnlOrderParams;

        public System.Windows.Forms.Label PRI_oLblTr;
        public PanelWithBorder PRI_oGpTr;
        /// <summary>
        /// Shown only while PRI_oChkTrSell is checked.
        /// </summary>
        public System.Windows.Forms.Panel PRI_oPnlTrSell;
        public Numeric PRI_oNmTrTicksSell;
        public ComboBoxEx PRI_oCbTrFieldSell;
        /// <summary>
        /// Shown only while PRI_oChkTrBuy is checked. It also holds the "Price Field" and "Ticks"
        /// column labels, and its Left and Right edges set the width of PRI_oGpTr.
        /// </summary>
        public System.Windows.Forms.Panel PRI_oPnlTrBuy;
        public Numeric PRI_oNmTrTicksBuy;
        public ComboBoxEx PRI_oCbTrFieldBuy;
        public System.Windows.Forms.Label PRI_oLblTrField;
        public System.Windows.Forms.Label PRI_oLblTrTicks;
        public System.Windows.Forms.CheckBox PRI_oChkTrSell;
        public System.Windows.Forms.CheckBox PRI_oChkTrBuy;

        public System.Windows.Forms.Label PRI_oLblRoutingInstr;
        public PanelWithBorder PRI_oGpVenue;
        /// <summary>
        /// Main venue list. GetVenue returns it for ARCA, and for BATS, EDGX and BYX when peg is
        /// off. Its Enabled state also feeds the height rule in SetOrderParamWidth.
        /// </summary>
        public ComboBoxEx PRI_oCbVenue;
        /// <summary>
        /// Alternate venue list, filled by EZPlaceOrder.SetVenuePeg. It replaces PRI_oCbVenue when
        /// peg is checked and has items, and it is always the one shown for CBOE and CBSX.
        /// </summary>
        public ComboBoxEx PRI_oCbVenue2;

        public System.Windows.Forms.Label PRI_oLblMaxShowQty;
        public PanelWithBorder PRI_oGpMaxShow;
        public Numeric PRI_oNmMaxShowQty;
        public System.Windows.Forms.CheckBox PRI_oChkMaxShowQty;

        public System.Windows.Forms.Label PRI_oLblAllActions;
        public PanelWithBorder PRI_oGpSettings;
        public System.Windows.Forms.CheckBox PRI_oChkOrderConfirm;

        public System.Windows.Forms.Label PRI_oLblDuration;
        public PanelWithBorder PRI_oGpDuration;
        public ComboBoxEx PRI_oCbDuration;

        public System.Windows.Forms.Label PRI_oLblIfTouchedDef;
        public PanelWithBorder PRI_oGpTouchType;
        public System.Windows.Forms.RadioButton PRI_oRdTouchMarket;
        public System.Windows.Forms.RadioButton PRI_oRdTouchLimit;

        public System.Windows.Forms.Label PRI_oLblStopDef;
        public PanelWithBorder PRI_oGpStopType;
        public System.Windows.Forms.RadioButton PRI_oRdStopMarket;
        public System.Windows.Forms.RadioButton PRI_oRdStopLimit;

        public PanelWithBorder PRI_oPnlPegOrders;
        public System.Windows.Forms.CheckBox PRI_oChkPeg;
        public PanelWithBorder PRI_oGpPegOrderType;
        public System.Windows.Forms.RadioButton PRI_oRdPegAltMid;
        public System.Windows.Forms.RadioButton PRI_oRdPegMid;
        public System.Windows.Forms.RadioButton PRI_oRdPegInside;
        public System.Windows.Forms.RadioButton PRI_oRdPegMkt;

        public System.Windows.Forms.Label PRI_oLblRoute;
        public PanelWithBorder PRI_oPnlRoute;
        public ComboBoxEx PRI_oCbRoute;

        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.Label PRI_oLblBracket;
        public PanelWithBorder PRI_oGpBracket;
        public System.Windows.Forms.RadioButton PRI_oRdBracketDynamic;
        public System.Windows.Forms.RadioButton PRI_oRdBracketStatic;

        public System.Windows.Forms.Label PRI_oLblUserTag;
        public PanelWithBorder PRI_oGpUserTag;
        public ComboBoxEx PRI_oCbUserTag;
        /// <summary>
        /// Link whose text switches between "Save" and "Delete". LblUserTagSaveDelEnterPressed
        /// reads that text to decide which OrderStore call to make.
        /// </summary>
        LinkLabelEx PRI_oLblUserTagSaveDel;
        public System.Windows.Forms.CheckBox PRI_oChkUserTag;

        public System.Windows.Forms.Label PRI_oLblMktAfter;
        public PanelWithBorder PRI_oGpMktAfter;
        public Numeric PRI_oNmMktAfter;
        public System.Windows.Forms.CheckBox PRI_oChkMktAfter;
        public System.Windows.Forms.Label PRI_oChkMktAfterDesc;
        public System.Windows.Forms.CheckBox PRI_oChkMktOnReject;

        /// <summary>
        /// Key of the exchange currently loaded. PopulateExchangeLevel skips a reload when the same
        /// key comes in unless bForce is set, and UpdateRoute ignores any other key. It stays null
        /// until the first load, so UpdateRoute does nothing before then.
        /// </summary>
        string PRI_sExchKey;
        /// <summary>
        /// Exchange name used by the switch statements in SetOrderParamWidth, EnDisAltMid and
        /// CbRouteSelectionCommitted.
        /// </summary>
        string PRI_sExchange;
        const int BOTTOM = 8;
        /// <summary>
        /// Set to true while the route drop-down is open and back to false when it closes.
        /// DoNotClose exposes it.
        /// </summary>
        bool PRI_bDoNotClose;

        public bool DoNotClose
        {
            get { return PRI_bDoNotClose; }
        }

        /// <summary>
        /// Builds the controls, runs Phoenix.ProcessChildrenAppLevel on the form, loads the tag
        /// list, then subscribes to OrderStore. Any exception is only logged, so a failure partway
        /// leaves the later steps undone.
        /// </summary>
        public OrderDefault()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                Phoenix.ProcessChildrenAppLevel(this);

                this.PopulateUserTags();
                // OrderStore's events are static, so these subscriptions keep this form reachable
                // until Dispose removes them.
                OrderStore.OnUserTagAdded += OnUserTagAdded;
                OrderStore.OnUserTagDeleted += this.OnUserTagDeleted;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Copies the keys of OrderStore.PUB_oOrderUserTags into an array sized to its Count and
        /// adds them in one AddRange after clearing. Sorted puts them in alphabetical order
        /// whatever order the dictionary gives.
        /// </summary>
        private void PopulateUserTags()
        {
            try
            {
                this.PRI_oCbUserTag.Items.Clear();
                string[] tags = new string[OrderStore.PUB_oOrderUserTags.Count];
                OrderStore.PUB_oOrderUserTags.Keys.CopyTo(tags, 0);
                this.PRI_oCbUserTag.Items.AddRange(tags);
                this.PRI_oCbUserTag.Sorted = true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Unsubscribes from the static OrderStore events before disposing, so later tag changes no
        /// longer reach this form's handlers. Errors are logged and not rethrown.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                OrderStore.OnUserTagAdded -= OnUserTagAdded;
                OrderStore.OnUserTagDeleted -= this.OnUserTagDeleted;

                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Lays out and wires the controls. The sizes set here are what SetOrderParamWidth
        /// measures. PRI_oGpVenue sits at y 285 with height 50, so its Bottom + 8 is 343.
        /// PRI_oGpMktAfter sits at y 185 with height 73, so it gives 266. The checkboxes for max
        /// show and convert to market use Click rather than CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oPnlOrderParams = new System.Windows.Forms.Panel();
            this.PRI_oLblMktAfter = new System.Windows.Forms.Label();
            this.PRI_oGpMktAfter = new PanelWithBorder();
            this.PRI_oChkMktOnReject = new System.Windows.Forms.CheckBox();
            this.PRI_oChkMktAfterDesc = new System.Windows.Forms.Label();
            this.PRI_oNmMktAfter = new Numeric();
            this.PRI_oChkMktAfter = new System.Windows.Forms.CheckBox();
            this.PRI_oLblUserTag = new System.Windows.Forms.Label();
            this.PRI_oGpUserTag = new PanelWithBorder();
            this.PRI_oCbUserTag = new ComboBoxEx();
            this.PRI_oLblUserTagSaveDel = new LinkLabelEx();
            this.PRI_oChkUserTag = new System.Windows.Forms.CheckBox();
            this.PRI_oLblRoutingInstr = new System.Windows.Forms.Label();
            this.PRI_oLblRoute = new System.Windows.Forms.Label();
            this.PRI_oLblBracket = new System.Windows.Forms.Label();
            this.PRI_oGpBracket = new PanelWithBorder();
            this.PRI_oRdBracketDynamic = new System.Windows.Forms.RadioButton();
            this.PRI_oRdBracketStatic = new System.Windows.Forms.RadioButton();
            this.PRI_oPnlRoute = new PanelWithBorder();
            this.PRI_oCbRoute = new ComboBoxEx();
            this.PRI_oLblTr = new System.Windows.Forms.Label();
            this.PRI_oGpTr = new PanelWithBorder();
            this.PRI_oPnlTrSell = new System.Windows.Forms.Panel();
            this.PRI_oNmTrTicksSell = new Numeric();
            this.PRI_oCbTrFieldSell = new ComboBoxEx();
            this.PRI_oPnlTrBuy = new System.Windows.Forms.Panel();
            this.PRI_oNmTrTicksBuy = new Numeric();
            this.PRI_oCbTrFieldBuy = new ComboBoxEx();
            this.PRI_oLblTrField = new System.Windows.Forms.Label();
            this.PRI_oLblTrTicks = new System.Windows.Forms.Label();
            this.PRI_oChkTrSell = new System.Windows.Forms.CheckBox();
            this.PRI_oChkTrBuy = new System.Windows.Forms.CheckBox();
            this.PRI_oGpVenue = new PanelWithBorder();
            this.PRI_oCbVenue = new ComboBoxEx();
            this.PRI_oCbVenue2 = new ComboBoxEx();
            this.PRI_oLblMaxShowQty = new System.Windows.Forms.Label();
            this.PRI_oGpMaxShow = new PanelWithBorder();
            this.PRI_oNmMaxShowQty = new Numeric();
            this.PRI_oChkMaxShowQty = new System.Windows.Forms.CheckBox();
            this.PRI_oLblAllActions = new System.Windows.Forms.Label();
            this.PRI_oGpSettings = new PanelWithBorder();
            this.PRI_oChkOrderConfirm = new System.Windows.Forms.CheckBox();
            this.PRI_oLblDuration = new System.Windows.Forms.Label();
            this.PRI_oGpDuration = new PanelWithBorder();
            this.PRI_oCbDuration = new ComboBoxEx();
            this.PRI_oLblIfTouchedDef = new System.Windows.Forms.Label();
            this.PRI_oGpTouchType = new PanelWithBorder();
            this.PRI_oRdTouchMarket = new System.Windows.Forms.RadioButton();
            this.PRI_oRdTouchLimit = new System.Windows.Forms.RadioButton();
            this.PRI_oLblStopDef = new System.Windows.Forms.Label();
            this.PRI_oGpStopType = new PanelWithBorder();
            this.PRI_oRdStopMarket = new System.Windows.Forms.RadioButton();
            this.PRI_oRdStopLimit = new System.Windows.Forms.RadioButton();
            this.PRI_oPnlPegOrders = new PanelWithBorder();
            this.PRI_oChkPeg = new System.Windows.Forms.CheckBox();
            this.PRI_oGpPegOrderType = new PanelWithBorder();
            this.PRI_oRdPegAltMid = new System.Windows.Forms.RadioButton();
            this.PRI_oRdPegMid = new System.Windows.Forms.RadioButton();
            this.PRI_oRdPegInside = new System.Windows.Forms.RadioButton();
            this.PRI_oRdPegMkt = new System.Windows.Forms.RadioButton();
            this.PRI_oPnlOrderParams.SuspendLayout();
            this.PRI_oGpMktAfter.SuspendLayout();
            this.PRI_oGpUserTag.SuspendLayout();
            this.PRI_oGpBracket.SuspendLayout();
            this.PRI_oPnlRoute.SuspendLayout();
            this.PRI_oGpTr.SuspendLayout();
            this.PRI_oPnlTrSell.SuspendLayout();
            this.PRI_oPnlTrBuy.SuspendLayout();
            this.PRI_oGpVenue.SuspendLayout();
            this.PRI_oGpMaxShow.SuspendLayout();
            this.PRI_oGpSettings.SuspendLayout();
            this.PRI_oGpDuration.SuspendLayout();
            this.PRI_oGpTouchType.SuspendLayout();
            this.PRI_oGpStopType.SuspendLayout();
            this.PRI_oPnlPegOrders.SuspendLayout();
            this.PRI_oGpPegOrderType.SuspendLayout();
            this.SuspendLayout();
            //
            // PRI_oPnlOrderParams
            //
            this.PRI_oPnlOrderParams.BackColor = System.Drawing.Color.DimGray;
            this.PRI_oPnlOrderParams.BackgroundImage = global::gallero.Properties.Resources.Header_Tiled2;
            this.PRI_oPnlOrderParams.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblMktAfter);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpMktAfter);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblUserTag);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpUserTag);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblRoutingInstr);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblRoute);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblBracket);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpBracket);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oPnlRoute);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblTr);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpTr);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpVenue);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblMaxShowQty);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpMaxShow);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblAllActions);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpSettings);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblDuration);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpDuration);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblIfTouchedDef);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpTouchType);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oLblStopDef);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oGpStopType);
            this.PRI_oPnlOrderParams.Controls.Add(this.PRI_oPnlPegOrders);
            this.PRI_oPnlOrderParams.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlOrderParams.Name = "PRI_oPnlOrderParams";
            this.PRI_oPnlOrderParams.Size = new System.Drawing.Size(699, 349);
            this.PRI_oPnlOrderParams.TabIndex = 111;
            this.PRI_oPnlOrderParams.Visible = false;
            //
            // PRI_oLblMktAfter
            //
            this.PRI_oLblMktAfter.AutoSize = true;
            this.PRI_oLblMktAfter.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblMktAfter.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblMktAfter.Location = new System.Drawing.Point(13, 175);
            this.PRI_oLblMktAfter.Name = "PRI_oLblMktAfter";
            this.PRI_oLblMktAfter.Size = new System.Drawing.Size(105, 16);
            this.PRI_oLblMktAfter.TabIndex = 122;
            this.PRI_oLblMktAfter.Text = "Convert to Market";
            this.PRI_oLblMktAfter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpMktAfter
            //
            this.PRI_oGpMktAfter.Angle = 90;
            this.PRI_oGpMktAfter.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpMktAfter.BellShape = false;
            this.PRI_oGpMktAfter.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpMktAfter.Controls.Add(this.PRI_oChkMktOnReject);
            this.PRI_oGpMktAfter.Controls.Add(this.PRI_oChkMktAfterDesc);
            this.PRI_oGpMktAfter.Controls.Add(this.PRI_oNmMktAfter);
            this.PRI_oGpMktAfter.Controls.Add(this.PRI_oChkMktAfter);
            this.PRI_oGpMktAfter.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpMktAfter.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpMktAfter.Location = new System.Drawing.Point(6, 185);
            this.PRI_oGpMktAfter.ManualRepaint = false;
            this.PRI_oGpMktAfter.Name = "PRI_oGpMktAfter";
            this.PRI_oGpMktAfter.Size = new System.Drawing.Size(315, 73);
            this.PRI_oGpMktAfter.TabIndex = 121;
            //
            // PRI_oChkMktOnReject
            //
            this.PRI_oChkMktOnReject.AutoSize = true;
            this.PRI_oChkMktOnReject.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkMktOnReject.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkMktOnReject.Location = new System.Drawing.Point(11, 45);
            this.PRI_oChkMktOnReject.Name = "PRI_oChkMktOnReject";
            this.PRI_oChkMktOnReject.Size = new System.Drawing.Size(77, 20);
            this.PRI_oChkMktOnReject.TabIndex = 70;
            this.PRI_oChkMktOnReject.Text = "On Reject";
            this.PRI_oChkMktOnReject.UseVisualStyleBackColor = false;
            //
            // PRI_oChkMktAfterDesc
            //
            this.PRI_oChkMktAfterDesc.AutoSize = true;
            this.PRI_oChkMktAfterDesc.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkMktAfterDesc.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkMktAfterDesc.Location = new System.Drawing.Point(126, 18);
            this.PRI_oChkMktAfterDesc.Name = "PRI_oChkMktAfterDesc";
            this.PRI_oChkMktAfterDesc.Size = new System.Drawing.Size(145, 16);
            this.PRI_oChkMktAfterDesc.TabIndex = 69;
            this.PRI_oChkMktAfterDesc.Text = "seconds once partially filled";
            //
            // PRI_oNmMktAfter
            //
            this.PRI_oNmMktAfter.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmMktAfter.DecimalPlaces = 0;
            this.PRI_oNmMktAfter.Enabled = false;
            this.PRI_oNmMktAfter.FocusOnUpDown = false;
            this.PRI_oNmMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmMktAfter.FormatString = null;
            this.PRI_oNmMktAfter.FormatText = false;
            this.PRI_oNmMktAfter.HandleMouseEnter = false;
            this.PRI_oNmMktAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmMktAfter.Location = new System.Drawing.Point(66, 14);
            this.PRI_oNmMktAfter.Name = "PRI_oNmMktAfter";
            this.PRI_oNmMktAfter.ReadOnly = false;
            this.PRI_oNmMktAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmMktAfter.SelectAllOnEnter = false;
            this.PRI_oNmMktAfter.Size = new System.Drawing.Size(55, 22);
            this.PRI_oNmMktAfter.TabIndex = 1;
            this.PRI_oNmMktAfter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            //
            // PRI_oChkMktAfter
            //
            this.PRI_oChkMktAfter.AutoSize = true;
            this.PRI_oChkMktAfter.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkMktAfter.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkMktAfter.Location = new System.Drawing.Point(11, 17);
            this.PRI_oChkMktAfter.Name = "PRI_oChkMktAfter";
            this.PRI_oChkMktAfter.Size = new System.Drawing.Size(53, 20);
            this.PRI_oChkMktAfter.TabIndex = 0;
            this.PRI_oChkMktAfter.Text = "After";
            this.PRI_oChkMktAfter.UseVisualStyleBackColor = false;
            this.PRI_oChkMktAfter.Click += new System.EventHandler(this.ChkMktAfterClicked);
            //
            // PRI_oLblUserTag
            //
            this.PRI_oLblUserTag.AutoSize = true;
            this.PRI_oLblUserTag.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblUserTag.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblUserTag.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblUserTag.Location = new System.Drawing.Point(385, 100);
            this.PRI_oLblUserTag.Name = "PRI_oLblUserTag";
            this.PRI_oLblUserTag.Size = new System.Drawing.Size(26, 16);
            this.PRI_oLblUserTag.TabIndex = 120;
            this.PRI_oLblUserTag.Text = "Tag";
            this.PRI_oLblUserTag.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpUserTag
            //
            this.PRI_oGpUserTag.Angle = 90;
            this.PRI_oGpUserTag.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpUserTag.BellShape = false;
            this.PRI_oGpUserTag.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpUserTag.Controls.Add(this.PRI_oCbUserTag);
            this.PRI_oGpUserTag.Controls.Add(this.PRI_oLblUserTagSaveDel);
            this.PRI_oGpUserTag.Controls.Add(this.PRI_oChkUserTag);
            this.PRI_oGpUserTag.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpUserTag.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpUserTag.Location = new System.Drawing.Point(378, 110);
            this.PRI_oGpUserTag.ManualRepaint = false;
            this.PRI_oGpUserTag.Name = "PRI_oGpUserTag";
            this.PRI_oGpUserTag.Size = new System.Drawing.Size(314, 48);
            this.PRI_oGpUserTag.TabIndex = 1;
            //
            // PRI_oCbUserTag
            //
            this.PRI_oCbUserTag.AutoDropDown = false;
            this.PRI_oCbUserTag.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbUserTag.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbUserTag.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PRI_oCbUserTag.IsNullable = false;
            this.PRI_oCbUserTag.Location = new System.Drawing.Point(112, 11);
            this.PRI_oCbUserTag.MaxDropDownItems = 16;
            this.PRI_oCbUserTag.Name = "PRI_oCbUserTag";
            this.PRI_oCbUserTag.Size = new System.Drawing.Size(153, 24);
            this.PRI_oCbUserTag.Sorted = true;
            this.PRI_oCbUserTag.TabIndex = 1;
            this.PRI_oCbUserTag.Visible = false;
            this.PRI_oCbUserTag.DropDownClosed += new System.EventHandler(this.CbUserTagTextChanged);
            this.PRI_oCbUserTag.TextChanged += new System.EventHandler(this.CbUserTagTextChanged);
            //
            // PRI_oLblUserTagSaveDel
            //
            this.PRI_oLblUserTagSaveDel.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblUserTagSaveDel.LinkColor = System.Drawing.Color.PaleTurquoise;
            this.PRI_oLblUserTagSaveDel.Location = new System.Drawing.Point(270, 16);
            this.PRI_oLblUserTagSaveDel.Name = "PRI_oLblUserTagSaveDel";
            this.PRI_oLblUserTagSaveDel.ShowFocusRect = false;
            this.PRI_oLblUserTagSaveDel.Size = new System.Drawing.Size(57, 16);
            this.PRI_oLblUserTagSaveDel.TabIndex = 2;
            this.PRI_oLblUserTagSaveDel.TabStop = true;
            this.PRI_oLblUserTagSaveDel.Text = "Save";
            this.PRI_oLblUserTagSaveDel.Visible = false;
            this.PRI_oLblUserTagSaveDel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblUserTagSaveDel.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblUserTagSaveDelEnterPressed);
            this.PRI_oLblUserTagSaveDel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblUserTagSaveDelMouseUp);
            //
            // PRI_oChkUserTag
            //
            this.PRI_oChkUserTag.AutoSize = true;
            this.PRI_oChkUserTag.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkUserTag.Location = new System.Drawing.Point(13, 14);
            this.PRI_oChkUserTag.Name = "PRI_oChkUserTag";
            this.PRI_oChkUserTag.Size = new System.Drawing.Size(97, 20);
            this.PRI_oChkUserTag.TabIndex = 0;
            this.PRI_oChkUserTag.Text = "Tag this order";
            this.PRI_oChkUserTag.CheckedChanged += new System.EventHandler(this.ChkUserTagCheckedChanged);
            //
            // PRI_oLblRoutingInstr
            //
            this.PRI_oLblRoutingInstr.AutoSize = true;
            this.PRI_oLblRoutingInstr.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblRoutingInstr.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblRoutingInstr.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblRoutingInstr.Location = new System.Drawing.Point(133, 277);
            this.PRI_oLblRoutingInstr.Name = "PRI_oLblRoutingInstr";
            this.PRI_oLblRoutingInstr.Size = new System.Drawing.Size(116, 16);
            this.PRI_oLblRoutingInstr.TabIndex = 41;
            this.PRI_oLblRoutingInstr.Text = "Routing Instructions";
            this.PRI_oLblRoutingInstr.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oLblRoute
            //
            this.PRI_oLblRoute.AutoSize = true;
            this.PRI_oLblRoute.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblRoute.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblRoute.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblRoute.Location = new System.Drawing.Point(13, 277);
            this.PRI_oLblRoute.Name = "PRI_oLblRoute";
            this.PRI_oLblRoute.Size = new System.Drawing.Size(74, 16);
            this.PRI_oLblRoute.TabIndex = 113;
            this.PRI_oLblRoute.Text = "Trade Route";
            this.PRI_oLblRoute.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oLblBracket
            //
            this.PRI_oLblBracket.AutoSize = true;
            this.PRI_oLblBracket.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBracket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblBracket.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblBracket.Location = new System.Drawing.Point(283, 6);
            this.PRI_oLblBracket.Name = "PRI_oLblBracket";
            this.PRI_oLblBracket.Size = new System.Drawing.Size(51, 16);
            this.PRI_oLblBracket.TabIndex = 115;
            this.PRI_oLblBracket.Text = "Bracket";
            this.PRI_oLblBracket.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpBracket
            //
            this.PRI_oGpBracket.Angle = 90;
            this.PRI_oGpBracket.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpBracket.BellShape = false;
            this.PRI_oGpBracket.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpBracket.Controls.Add(this.PRI_oRdBracketDynamic);
            this.PRI_oGpBracket.Controls.Add(this.PRI_oRdBracketStatic);
            this.PRI_oGpBracket.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpBracket.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpBracket.Location = new System.Drawing.Point(279, 16);
            this.PRI_oGpBracket.ManualRepaint = false;
            this.PRI_oGpBracket.Name = "PRI_oGpBracket";
            this.PRI_oGpBracket.Size = new System.Drawing.Size(88, 48);
            this.PRI_oGpBracket.TabIndex = 114;
            //
            // PRI_oRdBracketDynamic
            //
            this.PRI_oRdBracketDynamic.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdBracketDynamic.Checked = true;
            this.PRI_oRdBracketDynamic.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdBracketDynamic.Location = new System.Drawing.Point(15, 25);
            this.PRI_oRdBracketDynamic.Name = "PRI_oRdBracketDynamic";
            this.PRI_oRdBracketDynamic.Size = new System.Drawing.Size(71, 20);
            this.PRI_oRdBracketDynamic.TabIndex = 1;
            this.PRI_oRdBracketDynamic.TabStop = true;
            this.PRI_oRdBracketDynamic.Text = "Dynamic";
            this.PRI_oRdBracketDynamic.UseVisualStyleBackColor = false;
            //
            // PRI_oRdBracketStatic
            //
            this.PRI_oRdBracketStatic.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdBracketStatic.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdBracketStatic.Location = new System.Drawing.Point(15, 6);
            this.PRI_oRdBracketStatic.Name = "PRI_oRdBracketStatic";
            this.PRI_oRdBracketStatic.Size = new System.Drawing.Size(62, 20);
            this.PRI_oRdBracketStatic.TabIndex = 0;
            this.PRI_oRdBracketStatic.Text = "Static";
            this.PRI_oRdBracketStatic.UseVisualStyleBackColor = false;
            //
            // PRI_oPnlRoute
            //
            this.PRI_oPnlRoute.Angle = 90;
            this.PRI_oPnlRoute.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlRoute.BellShape = false;
            this.PRI_oPnlRoute.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oPnlRoute.Controls.Add(this.PRI_oCbRoute);
            this.PRI_oPnlRoute.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlRoute.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlRoute.Location = new System.Drawing.Point(6, 285);
            this.PRI_oPnlRoute.ManualRepaint = false;
            this.PRI_oPnlRoute.Name = "PRI_oPnlRoute";
            this.PRI_oPnlRoute.Size = new System.Drawing.Size(110, 50);
            this.PRI_oPnlRoute.TabIndex = 112;
            //
            // PRI_oCbRoute
            //
            this.PRI_oCbRoute.AutoDropDown = true;
            this.PRI_oCbRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbRoute.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbRoute.IsNullable = false;
            this.PRI_oCbRoute.ItemHeight = 16;
            this.PRI_oCbRoute.Location = new System.Drawing.Point(10, 14);
            this.PRI_oCbRoute.MaxDropDownItems = 16;
            this.PRI_oCbRoute.Name = "PRI_oCbRoute";
            this.PRI_oCbRoute.Size = new System.Drawing.Size(90, 24);
            this.PRI_oCbRoute.TabIndex = 0;
            this.PRI_oCbRoute.DropDown += new System.EventHandler(this.CbRouteDropDown);
            this.PRI_oCbRoute.SelectionChangeCommitted += new System.EventHandler(this.CbRouteSelectionCommitted);
            this.PRI_oCbRoute.DropDownClosed += new System.EventHandler(this.CbRouteDropDownClosed);
            //
            // PRI_oLblTr
            //
            this.PRI_oLblTr.AutoSize = true;
            this.PRI_oLblTr.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTr.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblTr.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblTr.Location = new System.Drawing.Point(385, 6);
            this.PRI_oLblTr.Name = "PRI_oLblTr";
            this.PRI_oLblTr.Size = new System.Drawing.Size(79, 16);
            this.PRI_oLblTr.TabIndex = 111;
            this.PRI_oLblTr.Text = "Trailing Stops";
            this.PRI_oLblTr.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpTr
            //
            this.PRI_oGpTr.Angle = 90;
            this.PRI_oGpTr.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpTr.BellShape = false;
            this.PRI_oGpTr.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpTr.Controls.Add(this.PRI_oPnlTrSell);
            this.PRI_oGpTr.Controls.Add(this.PRI_oPnlTrBuy);
            this.PRI_oGpTr.Controls.Add(this.PRI_oChkTrSell);
            this.PRI_oGpTr.Controls.Add(this.PRI_oChkTrBuy);
            this.PRI_oGpTr.ForeColor = System.Drawing.Color.White;
            this.PRI_oGpTr.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpTr.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpTr.Location = new System.Drawing.Point(378, 16);
            this.PRI_oGpTr.ManualRepaint = false;
            this.PRI_oGpTr.Name = "PRI_oGpTr";
            this.PRI_oGpTr.Size = new System.Drawing.Size(286, 81);
            this.PRI_oGpTr.TabIndex = 108;
            this.PRI_oGpTr.Text = "      Make Stops Trail By";
            //
            // PRI_oPnlTrSell
            //
            this.PRI_oPnlTrSell.Controls.Add(this.PRI_oNmTrTicksSell);
            this.PRI_oPnlTrSell.Controls.Add(this.PRI_oCbTrFieldSell);
            this.PRI_oPnlTrSell.Location = new System.Drawing.Point(131, 45);
            this.PRI_oPnlTrSell.Name = "PRI_oPnlTrSell";
            this.PRI_oPnlTrSell.Size = new System.Drawing.Size(156, 26);
            this.PRI_oPnlTrSell.TabIndex = 68;
            this.PRI_oPnlTrSell.Visible = false;
            //
            // PRI_oNmTrTicksSell
            //
            this.PRI_oNmTrTicksSell.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmTrTicksSell.DecimalPlaces = 0;
            this.PRI_oNmTrTicksSell.FocusOnUpDown = false;
            this.PRI_oNmTrTicksSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmTrTicksSell.FormatString = null;
            this.PRI_oNmTrTicksSell.FormatText = false;
            this.PRI_oNmTrTicksSell.HandleMouseEnter = false;
            this.PRI_oNmTrTicksSell.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmTrTicksSell.Location = new System.Drawing.Point(96, 2);
            this.PRI_oNmTrTicksSell.Name = "PRI_oNmTrTicksSell";
            this.PRI_oNmTrTicksSell.ReadOnly = false;
            this.PRI_oNmTrTicksSell.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmTrTicksSell.SelectAllOnEnter = false;
            this.PRI_oNmTrTicksSell.Size = new System.Drawing.Size(55, 23);
            this.PRI_oNmTrTicksSell.TabIndex = 69;
            this.PRI_oNmTrTicksSell.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            //
            // PRI_oCbTrFieldSell
            //
            this.PRI_oCbTrFieldSell.AutoDropDown = true;
            this.PRI_oCbTrFieldSell.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbTrFieldSell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbTrFieldSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbTrFieldSell.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PRI_oCbTrFieldSell.IsNullable = false;
            this.PRI_oCbTrFieldSell.Location = new System.Drawing.Point(5, 2);
            this.PRI_oCbTrFieldSell.MaxDropDownItems = 16;
            this.PRI_oCbTrFieldSell.Name = "PRI_oCbTrFieldSell";
            this.PRI_oCbTrFieldSell.Size = new System.Drawing.Size(83, 24);
            this.PRI_oCbTrFieldSell.Sorted = true;
            this.PRI_oCbTrFieldSell.TabIndex = 67;
            //
            // PRI_oPnlTrBuy
            //
            this.PRI_oPnlTrBuy.Controls.Add(this.PRI_oNmTrTicksBuy);
            this.PRI_oPnlTrBuy.Controls.Add(this.PRI_oCbTrFieldBuy);
            this.PRI_oPnlTrBuy.Controls.Add(this.PRI_oLblTrField);
            this.PRI_oPnlTrBuy.Controls.Add(this.PRI_oLblTrTicks);
            this.PRI_oPnlTrBuy.Location = new System.Drawing.Point(133, 4);
            this.PRI_oPnlTrBuy.Name = "PRI_oPnlTrBuy";
            this.PRI_oPnlTrBuy.Size = new System.Drawing.Size(153, 40);
            this.PRI_oPnlTrBuy.TabIndex = 67;
            this.PRI_oPnlTrBuy.Visible = false;
            //
            // PRI_oNmTrTicksBuy
            //
            this.PRI_oNmTrTicksBuy.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmTrTicksBuy.DecimalPlaces = 0;
            this.PRI_oNmTrTicksBuy.FocusOnUpDown = false;
            this.PRI_oNmTrTicksBuy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmTrTicksBuy.FormatString = null;
            this.PRI_oNmTrTicksBuy.FormatText = false;
            this.PRI_oNmTrTicksBuy.HandleMouseEnter = false;
            this.PRI_oNmTrTicksBuy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmTrTicksBuy.Location = new System.Drawing.Point(94, 14);
            this.PRI_oNmTrTicksBuy.Name = "PRI_oNmTrTicksBuy";
            this.PRI_oNmTrTicksBuy.ReadOnly = false;
            this.PRI_oNmTrTicksBuy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmTrTicksBuy.SelectAllOnEnter = false;
            this.PRI_oNmTrTicksBuy.Size = new System.Drawing.Size(55, 23);
            this.PRI_oNmTrTicksBuy.TabIndex = 69;
            this.PRI_oNmTrTicksBuy.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            //
            // PRI_oCbTrFieldBuy
            //
            this.PRI_oCbTrFieldBuy.AutoDropDown = true;
            this.PRI_oCbTrFieldBuy.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbTrFieldBuy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbTrFieldBuy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbTrFieldBuy.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PRI_oCbTrFieldBuy.IsNullable = false;
            this.PRI_oCbTrFieldBuy.Location = new System.Drawing.Point(3, 14);
            this.PRI_oCbTrFieldBuy.MaxDropDownItems = 16;
            this.PRI_oCbTrFieldBuy.Name = "PRI_oCbTrFieldBuy";
            this.PRI_oCbTrFieldBuy.Size = new System.Drawing.Size(83, 24);
            this.PRI_oCbTrFieldBuy.Sorted = true;
            this.PRI_oCbTrFieldBuy.TabIndex = 67;
            //
            // PRI_oLblTrField
            //
            this.PRI_oLblTrField.AutoSize = true;
            this.PRI_oLblTrField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblTrField.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTrField.Location = new System.Drawing.Point(0, -1);
            this.PRI_oLblTrField.Name = "PRI_oLblTrField";
            this.PRI_oLblTrField.Size = new System.Drawing.Size(59, 16);
            this.PRI_oLblTrField.TabIndex = 68;
            this.PRI_oLblTrField.Text = "Price Field";
            //
            // PRI_oLblTrTicks
            //
            this.PRI_oLblTrTicks.AutoSize = true;
            this.PRI_oLblTrTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblTrTicks.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTrTicks.Location = new System.Drawing.Point(91, -1);
            this.PRI_oLblTrTicks.Name = "PRI_oLblTrTicks";
            this.PRI_oLblTrTicks.Size = new System.Drawing.Size(34, 16);
            this.PRI_oLblTrTicks.TabIndex = 71;
            this.PRI_oLblTrTicks.Text = "Ticks";
            //
            // PRI_oChkTrSell
            //
            this.PRI_oChkTrSell.AutoSize = true;
            this.PRI_oChkTrSell.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkTrSell.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkTrSell.Location = new System.Drawing.Point(13, 51);
            this.PRI_oChkTrSell.Name = "PRI_oChkTrSell";
            this.PRI_oChkTrSell.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oChkTrSell.Size = new System.Drawing.Size(111, 20);
            this.PRI_oChkTrSell.TabIndex = 110;
            this.PRI_oChkTrSell.Text = "Sell Stops Trail By";
            this.PRI_oChkTrSell.UseVisualStyleBackColor = false;
            this.PRI_oChkTrSell.CheckedChanged += new System.EventHandler(this.ChkTrSellCheckedChanged);
            //
            // PRI_oChkTrBuy
            //
            this.PRI_oChkTrBuy.AutoSize = true;
            this.PRI_oChkTrBuy.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkTrBuy.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkTrBuy.Location = new System.Drawing.Point(13, 21);
            this.PRI_oChkTrBuy.Name = "PRI_oChkTrBuy";
            this.PRI_oChkTrBuy.Size = new System.Drawing.Size(114, 20);
            this.PRI_oChkTrBuy.TabIndex = 109;
            this.PRI_oChkTrBuy.Text = "Buy Stops Trail By";
            this.PRI_oChkTrBuy.UseVisualStyleBackColor = false;
            this.PRI_oChkTrBuy.CheckedChanged += new System.EventHandler(this.ChkTrBuyCheckedChanged);
            //
            // PRI_oGpVenue
            //
            this.PRI_oGpVenue.Angle = 90;
            this.PRI_oGpVenue.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpVenue.BellShape = false;
            this.PRI_oGpVenue.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpVenue.Controls.Add(this.PRI_oCbVenue);
            this.PRI_oGpVenue.Controls.Add(this.PRI_oCbVenue2);
            this.PRI_oGpVenue.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpVenue.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpVenue.Location = new System.Drawing.Point(126, 285);
            this.PRI_oGpVenue.ManualRepaint = false;
            this.PRI_oGpVenue.Name = "PRI_oGpVenue";
            this.PRI_oGpVenue.Size = new System.Drawing.Size(195, 50);
            this.PRI_oGpVenue.TabIndex = 40;
            //
            // PRI_oCbVenue
            //
            this.PRI_oCbVenue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oCbVenue.AutoDropDown = true;
            this.PRI_oCbVenue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbVenue.Enabled = false;
            this.PRI_oCbVenue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbVenue.IsNullable = false;
            this.PRI_oCbVenue.ItemHeight = 16;
            this.PRI_oCbVenue.Location = new System.Drawing.Point(11, 15);
            this.PRI_oCbVenue.MaxDropDownItems = 16;
            this.PRI_oCbVenue.Name = "PRI_oCbVenue";
            this.PRI_oCbVenue.Size = new System.Drawing.Size(179, 24);
            this.PRI_oCbVenue.Sorted = true;
            this.PRI_oCbVenue.TabIndex = 0;
            //
            // PRI_oCbVenue2
            //
            this.PRI_oCbVenue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oCbVenue2.AutoDropDown = true;
            this.PRI_oCbVenue2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbVenue2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbVenue2.IsNullable = false;
            this.PRI_oCbVenue2.ItemHeight = 16;
            this.PRI_oCbVenue2.Location = new System.Drawing.Point(11, 14);
            this.PRI_oCbVenue2.MaxDropDownItems = 16;
            this.PRI_oCbVenue2.Name = "PRI_oCbVenue2";
            this.PRI_oCbVenue2.Size = new System.Drawing.Size(179, 24);
            this.PRI_oCbVenue2.Sorted = true;
            this.PRI_oCbVenue2.TabIndex = 1;
            this.PRI_oCbVenue2.Visible = false;
            //
            // PRI_oLblMaxShowQty
            //
            this.PRI_oLblMaxShowQty.AutoSize = true;
            this.PRI_oLblMaxShowQty.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMaxShowQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblMaxShowQty.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblMaxShowQty.Location = new System.Drawing.Point(109, 100);
            this.PRI_oLblMaxShowQty.Name = "PRI_oLblMaxShowQty";
            this.PRI_oLblMaxShowQty.Size = new System.Drawing.Size(84, 16);
            this.PRI_oLblMaxShowQty.TabIndex = 39;
            this.PRI_oLblMaxShowQty.Text = "Max Show Qty";
            this.PRI_oLblMaxShowQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpMaxShow
            //
            this.PRI_oGpMaxShow.Angle = 90;
            this.PRI_oGpMaxShow.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpMaxShow.BellShape = false;
            this.PRI_oGpMaxShow.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpMaxShow.Controls.Add(this.PRI_oNmMaxShowQty);
            this.PRI_oGpMaxShow.Controls.Add(this.PRI_oChkMaxShowQty);
            this.PRI_oGpMaxShow.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpMaxShow.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpMaxShow.Location = new System.Drawing.Point(102, 110);
            this.PRI_oGpMaxShow.ManualRepaint = false;
            this.PRI_oGpMaxShow.Name = "PRI_oGpMaxShow";
            this.PRI_oGpMaxShow.Size = new System.Drawing.Size(122, 48);
            this.PRI_oGpMaxShow.TabIndex = 0;
            //
            // PRI_oNmMaxShowQty
            //
            this.PRI_oNmMaxShowQty.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmMaxShowQty.DecimalPlaces = 0;
            this.PRI_oNmMaxShowQty.Enabled = false;
            this.PRI_oNmMaxShowQty.FocusOnUpDown = false;
            this.PRI_oNmMaxShowQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmMaxShowQty.FormatString = null;
            this.PRI_oNmMaxShowQty.FormatText = false;
            this.PRI_oNmMaxShowQty.HandleMouseEnter = false;
            this.PRI_oNmMaxShowQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmMaxShowQty.Location = new System.Drawing.Point(58, 14);
            this.PRI_oNmMaxShowQty.Name = "PRI_oNmMaxShowQty";
            this.PRI_oNmMaxShowQty.ReadOnly = false;
            this.PRI_oNmMaxShowQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmMaxShowQty.SelectAllOnEnter = false;
            this.PRI_oNmMaxShowQty.Size = new System.Drawing.Size(55, 22);
            this.PRI_oNmMaxShowQty.TabIndex = 1;
            this.PRI_oNmMaxShowQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            //
            // PRI_oChkMaxShowQty
            //
            this.PRI_oChkMaxShowQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oChkMaxShowQty.AutoSize = true;
            this.PRI_oChkMaxShowQty.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkMaxShowQty.Enabled = false;
            this.PRI_oChkMaxShowQty.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkMaxShowQty.Location = new System.Drawing.Point(16, 17);
            this.PRI_oChkMaxShowQty.Name = "PRI_oChkMaxShowQty";
            this.PRI_oChkMaxShowQty.Size = new System.Drawing.Size(45, 20);
            this.PRI_oChkMaxShowQty.TabIndex = 0;
            this.PRI_oChkMaxShowQty.Text = "Use";
            this.PRI_oChkMaxShowQty.UseVisualStyleBackColor = false;
            this.PRI_oChkMaxShowQty.Click += new System.EventHandler(this.ChkMaxShowClicked);
            //
            // PRI_oLblAllActions
            //
            this.PRI_oLblAllActions.AutoSize = true;
            this.PRI_oLblAllActions.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAllActions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblAllActions.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblAllActions.Location = new System.Drawing.Point(12, 6);
            this.PRI_oLblAllActions.Name = "PRI_oLblAllActions";
            this.PRI_oLblAllActions.Size = new System.Drawing.Size(65, 16);
            this.PRI_oLblAllActions.TabIndex = 37;
            this.PRI_oLblAllActions.Text = "All Actions";
            this.PRI_oLblAllActions.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpSettings
            //
            this.PRI_oGpSettings.Angle = 90;
            this.PRI_oGpSettings.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpSettings.BellShape = false;
            this.PRI_oGpSettings.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpSettings.Controls.Add(this.PRI_oChkOrderConfirm);
            this.PRI_oGpSettings.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpSettings.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpSettings.Location = new System.Drawing.Point(6, 16);
            this.PRI_oGpSettings.ManualRepaint = false;
            this.PRI_oGpSettings.Name = "PRI_oGpSettings";
            this.PRI_oGpSettings.Size = new System.Drawing.Size(85, 48);
            this.PRI_oGpSettings.TabIndex = 36;
            //
            // PRI_oChkOrderConfirm
            //
            this.PRI_oChkOrderConfirm.AutoSize = true;
            this.PRI_oChkOrderConfirm.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkOrderConfirm.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oChkOrderConfirm.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkOrderConfirm.Location = new System.Drawing.Point(11, 14);
            this.PRI_oChkOrderConfirm.Name = "PRI_oChkOrderConfirm";
            this.PRI_oChkOrderConfirm.Size = new System.Drawing.Size(66, 20);
            this.PRI_oChkOrderConfirm.TabIndex = 0;
            this.PRI_oChkOrderConfirm.Text = "Confirm";
            this.PRI_oChkOrderConfirm.UseVisualStyleBackColor = false;
            //
            // PRI_oLblDuration
            //
            this.PRI_oLblDuration.AutoSize = true;
            this.PRI_oLblDuration.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblDuration.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblDuration.Location = new System.Drawing.Point(13, 100);
            this.PRI_oLblDuration.Name = "PRI_oLblDuration";
            this.PRI_oLblDuration.Size = new System.Drawing.Size(54, 16);
            this.PRI_oLblDuration.TabIndex = 35;
            this.PRI_oLblDuration.Text = "Duration";
            this.PRI_oLblDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpDuration
            //
            this.PRI_oGpDuration.Angle = 90;
            this.PRI_oGpDuration.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpDuration.BellShape = false;
            this.PRI_oGpDuration.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpDuration.Controls.Add(this.PRI_oCbDuration);
            this.PRI_oGpDuration.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpDuration.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpDuration.Location = new System.Drawing.Point(6, 110);
            this.PRI_oGpDuration.ManualRepaint = false;
            this.PRI_oGpDuration.Name = "PRI_oGpDuration";
            this.PRI_oGpDuration.Size = new System.Drawing.Size(85, 48);
            this.PRI_oGpDuration.TabIndex = 34;
            //
            // PRI_oCbDuration
            //
            this.PRI_oCbDuration.AutoDropDown = true;
            this.PRI_oCbDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbDuration.IsNullable = false;
            this.PRI_oCbDuration.ItemHeight = 16;
            this.PRI_oCbDuration.Location = new System.Drawing.Point(12, 12);
            this.PRI_oCbDuration.MaxDropDownItems = 16;
            this.PRI_oCbDuration.Name = "PRI_oCbDuration";
            this.PRI_oCbDuration.Size = new System.Drawing.Size(58, 24);
            this.PRI_oCbDuration.TabIndex = 0;
            //
            // PRI_oLblIfTouchedDef
            //
            this.PRI_oLblIfTouchedDef.AutoSize = true;
            this.PRI_oLblIfTouchedDef.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblIfTouchedDef.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblIfTouchedDef.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblIfTouchedDef.Location = new System.Drawing.Point(105, 6);
            this.PRI_oLblIfTouchedDef.Name = "PRI_oLblIfTouchedDef";
            this.PRI_oLblIfTouchedDef.Size = new System.Drawing.Size(66, 16);
            this.PRI_oLblIfTouchedDef.TabIndex = 33;
            this.PRI_oLblIfTouchedDef.Text = "If Touched";
            this.PRI_oLblIfTouchedDef.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpTouchType
            //
            this.PRI_oGpTouchType.Angle = 90;
            this.PRI_oGpTouchType.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpTouchType.BellShape = false;
            this.PRI_oGpTouchType.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpTouchType.Controls.Add(this.PRI_oRdTouchMarket);
            this.PRI_oGpTouchType.Controls.Add(this.PRI_oRdTouchLimit);
            this.PRI_oGpTouchType.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpTouchType.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpTouchType.Location = new System.Drawing.Point(101, 16);
            this.PRI_oGpTouchType.ManualRepaint = false;
            this.PRI_oGpTouchType.Name = "PRI_oGpTouchType";
            this.PRI_oGpTouchType.Size = new System.Drawing.Size(80, 48);
            this.PRI_oGpTouchType.TabIndex = 32;
            //
            // PRI_oRdTouchMarket
            //
            this.PRI_oRdTouchMarket.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdTouchMarket.Checked = true;
            this.PRI_oRdTouchMarket.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdTouchMarket.Location = new System.Drawing.Point(17, 25);
            this.PRI_oRdTouchMarket.Name = "PRI_oRdTouchMarket";
            this.PRI_oRdTouchMarket.Size = new System.Drawing.Size(62, 20);
            this.PRI_oRdTouchMarket.TabIndex = 1;
            this.PRI_oRdTouchMarket.TabStop = true;
            this.PRI_oRdTouchMarket.Text = "Market";
            this.PRI_oRdTouchMarket.UseVisualStyleBackColor = false;
            //
            // PRI_oRdTouchLimit
            //
            this.PRI_oRdTouchLimit.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdTouchLimit.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdTouchLimit.Location = new System.Drawing.Point(17, 6);
            this.PRI_oRdTouchLimit.Name = "PRI_oRdTouchLimit";
            this.PRI_oRdTouchLimit.Size = new System.Drawing.Size(51, 20);
            this.PRI_oRdTouchLimit.TabIndex = 0;
            this.PRI_oRdTouchLimit.Text = "Limit";
            this.PRI_oRdTouchLimit.UseVisualStyleBackColor = false;
            //
            // PRI_oLblStopDef
            //
            this.PRI_oLblStopDef.AutoSize = true;
            this.PRI_oLblStopDef.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblStopDef.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oLblStopDef.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblStopDef.Location = new System.Drawing.Point(194, 6);
            this.PRI_oLblStopDef.Name = "PRI_oLblStopDef";
            this.PRI_oLblStopDef.Size = new System.Drawing.Size(32, 16);
            this.PRI_oLblStopDef.TabIndex = 31;
            this.PRI_oLblStopDef.Text = "Stop";
            this.PRI_oLblStopDef.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // PRI_oGpStopType
            //
            this.PRI_oGpStopType.Angle = 90;
            this.PRI_oGpStopType.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpStopType.BellShape = false;
            this.PRI_oGpStopType.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpStopType.Controls.Add(this.PRI_oRdStopMarket);
            this.PRI_oGpStopType.Controls.Add(this.PRI_oRdStopLimit);
            this.PRI_oGpStopType.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpStopType.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpStopType.Location = new System.Drawing.Point(190, 16);
            this.PRI_oGpStopType.ManualRepaint = false;
            this.PRI_oGpStopType.Name = "PRI_oGpStopType";
            this.PRI_oGpStopType.Size = new System.Drawing.Size(79, 48);
            this.PRI_oGpStopType.TabIndex = 17;
            //
            // PRI_oRdStopMarket
            //
            this.PRI_oRdStopMarket.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdStopMarket.Checked = true;
            this.PRI_oRdStopMarket.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdStopMarket.Location = new System.Drawing.Point(15, 25);
            this.PRI_oRdStopMarket.Name = "PRI_oRdStopMarket";
            this.PRI_oRdStopMarket.Size = new System.Drawing.Size(62, 20);
            this.PRI_oRdStopMarket.TabIndex = 1;
            this.PRI_oRdStopMarket.TabStop = true;
            this.PRI_oRdStopMarket.Text = "Market";
            this.PRI_oRdStopMarket.UseVisualStyleBackColor = false;
            //
            // PRI_oRdStopLimit
            //
            this.PRI_oRdStopLimit.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdStopLimit.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdStopLimit.Location = new System.Drawing.Point(15, 6);
            this.PRI_oRdStopLimit.Name = "PRI_oRdStopLimit";
            this.PRI_oRdStopLimit.Size = new System.Drawing.Size(51, 20);
            this.PRI_oRdStopLimit.TabIndex = 0;
            this.PRI_oRdStopLimit.Text = "Limit";
            this.PRI_oRdStopLimit.UseVisualStyleBackColor = false;
            //
            // PRI_oPnlPegOrders
            //
            this.PRI_oPnlPegOrders.Angle = 90;
            this.PRI_oPnlPegOrders.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlPegOrders.BellShape = false;
            this.PRI_oPnlPegOrders.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlPegOrders.Controls.Add(this.PRI_oChkPeg);
            this.PRI_oPnlPegOrders.Controls.Add(this.PRI_oGpPegOrderType);
            this.PRI_oPnlPegOrders.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlPegOrders.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlPegOrders.Location = new System.Drawing.Point(324, 275);
            this.PRI_oPnlPegOrders.ManualRepaint = false;
            this.PRI_oPnlPegOrders.Name = "PRI_oPnlPegOrders";
            this.PRI_oPnlPegOrders.Size = new System.Drawing.Size(234, 60);
            this.PRI_oPnlPegOrders.TabIndex = 106;
            this.PRI_oPnlPegOrders.Visible = false;
            //
            // PRI_oChkPeg
            //
            this.PRI_oChkPeg.AutoSize = true;
            this.PRI_oChkPeg.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkPeg.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oChkPeg.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oChkPeg.Location = new System.Drawing.Point(11, -2);
            this.PRI_oChkPeg.Name = "PRI_oChkPeg";
            this.PRI_oChkPeg.Size = new System.Drawing.Size(91, 20);
            this.PRI_oChkPeg.TabIndex = 0;
            this.PRI_oChkPeg.Text = "Peg to NBBO";
            this.PRI_oChkPeg.UseVisualStyleBackColor = false;
            this.PRI_oChkPeg.CheckedChanged += new System.EventHandler(this.ChkPegCheckedChanged);
            //
            // PRI_oGpPegOrderType
            //
            this.PRI_oGpPegOrderType.Angle = 90;
            this.PRI_oGpPegOrderType.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpPegOrderType.BellShape = false;
            this.PRI_oGpPegOrderType.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpPegOrderType.Controls.Add(this.PRI_oRdPegAltMid);
            this.PRI_oGpPegOrderType.Controls.Add(this.PRI_oRdPegMid);
            this.PRI_oGpPegOrderType.Controls.Add(this.PRI_oRdPegInside);
            this.PRI_oGpPegOrderType.Controls.Add(this.PRI_oRdPegMkt);
            this.PRI_oGpPegOrderType.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpPegOrderType.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpPegOrderType.Location = new System.Drawing.Point(5, 10);
            this.PRI_oGpPegOrderType.ManualRepaint = false;
            this.PRI_oGpPegOrderType.Name = "PRI_oGpPegOrderType";
            this.PRI_oGpPegOrderType.Size = new System.Drawing.Size(226, 50);
            this.PRI_oGpPegOrderType.TabIndex = 16;
            //
            // PRI_oRdPegAltMid
            //
            this.PRI_oRdPegAltMid.AutoSize = true;
            this.PRI_oRdPegAltMid.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdPegAltMid.Enabled = false;
            this.PRI_oRdPegAltMid.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdPegAltMid.Location = new System.Drawing.Point(97, 27);
            this.PRI_oRdPegAltMid.Name = "PRI_oRdPegAltMid";
            this.PRI_oRdPegAltMid.Size = new System.Drawing.Size(119, 20);
            this.PRI_oRdPegAltMid.TabIndex = 4;
            this.PRI_oRdPegAltMid.Text = "Alternate Midpoint";
            this.PRI_oRdPegAltMid.UseVisualStyleBackColor = false;
            //
            // PRI_oRdPegMid
            //
            this.PRI_oRdPegMid.AutoSize = true;
            this.PRI_oRdPegMid.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdPegMid.Enabled = false;
            this.PRI_oRdPegMid.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdPegMid.Location = new System.Drawing.Point(97, 8);
            this.PRI_oRdPegMid.Name = "PRI_oRdPegMid";
            this.PRI_oRdPegMid.Size = new System.Drawing.Size(69, 20);
            this.PRI_oRdPegMid.TabIndex = 3;
            this.PRI_oRdPegMid.Text = "Midpoint";
            this.PRI_oRdPegMid.UseVisualStyleBackColor = false;
            //
            // PRI_oRdPegInside
            //
            this.PRI_oRdPegInside.AutoSize = true;
            this.PRI_oRdPegInside.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdPegInside.Enabled = false;
            this.PRI_oRdPegInside.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdPegInside.Location = new System.Drawing.Point(26, 27);
            this.PRI_oRdPegInside.Name = "PRI_oRdPegInside";
            this.PRI_oRdPegInside.Size = new System.Drawing.Size(56, 20);
            this.PRI_oRdPegInside.TabIndex = 1;
            this.PRI_oRdPegInside.Text = "Inside";
            this.PRI_oRdPegInside.UseVisualStyleBackColor = false;
            //
            // PRI_oRdPegMkt
            //
            this.PRI_oRdPegMkt.AutoSize = true;
            this.PRI_oRdPegMkt.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdPegMkt.Checked = true;
            this.PRI_oRdPegMkt.Enabled = false;
            this.PRI_oRdPegMkt.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdPegMkt.Location = new System.Drawing.Point(26, 8);
            this.PRI_oRdPegMkt.Name = "PRI_oRdPegMkt";
            this.PRI_oRdPegMkt.Size = new System.Drawing.Size(62, 20);
            this.PRI_oRdPegMkt.TabIndex = 2;
            this.PRI_oRdPegMkt.TabStop = true;
            this.PRI_oRdPegMkt.Text = "Market";
            this.PRI_oRdPegMkt.UseVisualStyleBackColor = false;
            //
            // OrderDefault
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(699, 347);
            this.Controls.Add(this.PRI_oPnlOrderParams);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrderDefault";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oPnlOrderParams.ResumeLayout(false);
            this.PRI_oPnlOrderParams.PerformLayout();
            this.PRI_oGpMktAfter.ResumeLayout(false);
            this.PRI_oGpMktAfter.PerformLayout();
            this.PRI_oGpUserTag.ResumeLayout(false);
            this.PRI_oGpUserTag.PerformLayout();
            this.PRI_oGpBracket.ResumeLayout(false);
            this.PRI_oPnlRoute.ResumeLayout(false);
            this.PRI_oGpTr.ResumeLayout(false);
            this.PRI_oGpTr.PerformLayout();
            this.PRI_oPnlTrSell.ResumeLayout(false);
            this.PRI_oPnlTrBuy.ResumeLayout(false);
            this.PRI_oPnlTrBuy.PerformLayout();
            this.PRI_oGpVenue.ResumeLayout(false);
            this.PRI_oGpMaxShow.ResumeLayout(false);
            this.PRI_oGpMaxShow.PerformLayout();
            this.PRI_oGpSettings.ResumeLayout(false);
            this.PRI_oGpSettings.PerformLayout();
            this.PRI_oGpDuration.ResumeLayout(false);
            this.PRI_oGpTouchType.ResumeLayout(false);
            this.PRI_oGpStopType.ResumeLayout(false);
            this.PRI_oPnlPegOrders.ResumeLayout(false);
            this.PRI_oPnlPegOrders.PerformLayout();
            this.PRI_oGpPegOrderType.ResumeLayout(false);
            this.PRI_oGpPegOrderType.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Load does no work; setup is done by the constructor and PopulateExchangeLevel.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Computes the panel size from what is currently visible and checked. The height comes
        /// from either the venue row or the convert-to-market row. The width is the larger right
        /// edge of the trailing-stop and user-tag groups, plus 6.
        /// </summary>
        public void SetOrderParamWidth()
        {
            try
            {
                int nWidth = 0;
                int nHeight;

                // Uses the venue row height (343) when the venue combo is enabled, or when more
                // than one route exists and the route combo is enabled. Otherwise it stops below
                // the convert-to-market group (266).
                if (PRI_oCbVenue.Enabled || (PRI_oCbRoute.Items.Count > 1 && PRI_oCbRoute.Enabled))
                    nHeight = PRI_oGpVenue.Bottom + 8;
                else
                    nHeight = PRI_oGpMktAfter.Bottom + 8;

                // Both checkboxes clear collapses the group to PRI_oPnlTrBuy.Left (133), which
                // hides the field and tick columns. Either one checked widens it to 133 + 153 + 8
                // = 294. With the group at x 378, its Right becomes 511 or 672.
                if (PRI_oChkTrBuy.Checked || PRI_oChkTrSell.Checked)
                    PRI_oGpTr.Width = PRI_oPnlTrBuy.Right + 8;
                else
                    PRI_oGpTr.Width = PRI_oPnlTrBuy.Left;

                // Checked gives 270 + 57 - 5 = 322, reaching past the Save/Delete link; unchecked
                // gives 112 + 21 = 133. Its Right is 700 or 511.
                if (PRI_oChkUserTag.Checked)
                    PRI_oGpUserTag.Width = PRI_oLblUserTagSaveDel.Right - 5;
                else
                    PRI_oGpUserTag.Width = PRI_oCbUserTag.Left + 21;

                nWidth = PRI_oGpTr.Right;
                if (nWidth < PRI_oGpUserTag.Right)
                    nWidth = PRI_oGpUserTag.Right;

                // These are the only exchanges where SetExchangeRelatedData shows the peg panel.
                // Its right edge (324 + 234 = 558) and the venue row height are therefore enforced
                // for them.
                switch (PRI_sExchange)
                {
                    case "BATS":
                    case "BYX":
                    case "ARCA":
                    case "EDGX":
                        if (nWidth < PRI_oPnlPegOrders.Right)
                            nWidth = PRI_oPnlPegOrders.Right;
                        if (nHeight < PRI_oGpVenue.Bottom + 8)
                            nHeight = PRI_oGpVenue.Bottom + 8;
                        break;
                }

                // Example: with no trailing stop and no tag, 511 + 6 = 517. For ARCA, the peg edge
                // 558 wins instead, giving 564.
                nWidth = nWidth + 6;

                // Assigns only when the size differs, so an unchanged size causes no resize.
                if (nWidth != PRI_oPnlOrderParams.Width)
                    PRI_oPnlOrderParams.Width = nWidth;

                if (PRI_oPnlOrderParams.Height != nHeight)
                    PRI_oPnlOrderParams.Height = nHeight;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Shows the buy fields, recomputes the panel size, and repaints the group because its
        /// width may have changed.
        /// </summary>
        private void ChkTrBuyCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oPnlTrBuy.Visible = PRI_oChkTrBuy.Checked;
                SetOrderParamWidth();
                PRI_oGpTr.Invalidate();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Same as the buy handler, for the sell row.
        /// </summary>
        private void ChkTrSellCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oPnlTrSell.Visible = PRI_oChkTrSell.Checked;
                SetOrderParamWidth();
                PRI_oGpTr.Invalidate();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// For ARCA with route "gs", the alternate midpoint choice is disabled, and a selection on
        /// it falls back to Market. Elsewhere it is enabled exactly when peg is checked.
        /// </summary>
        private void EnDisAltMid()
        {
            try
            {
                if (PRI_sExchange == "ARCA" && PRI_oCbRoute.Text == "gs")
                {
                    PRI_oRdPegAltMid.Enabled = false;
                    if (PRI_oRdPegAltMid.Checked)
                        PRI_oRdPegMkt.Checked = true;
                }
                else
                    PRI_oRdPegAltMid.Enabled = PRI_oChkPeg.Checked;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs EnDisAltMid first, because that method decides the alternate midpoint state, which
        /// this method does not set. The other three peg choices simply follow the checkbox.
        /// </summary>
        private void ChkPegCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisAltMid();

                PRI_oRdPegMkt.Enabled = PRI_oChkPeg.Checked;
                PRI_oRdPegMid.Enabled = PRI_oChkPeg.Checked;
                PRI_oRdPegInside.Enabled = PRI_oChkPeg.Checked;

                // Swaps the venue combos only when the peg list has items, so an exchange with no
                // peg venues keeps showing PRI_oCbVenue.
                if (PRI_oCbVenue2.Items.Count > 0)
                {
                    PRI_oCbVenue2.Visible = PRI_oChkPeg.Checked;
                    PRI_oCbVenue.Visible = !PRI_oChkPeg.Checked;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Flips the peg checkbox, which in turn raises ChkPegCheckedChanged.
        /// </summary>
        private void LblGpPegMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oChkPeg.Checked = !PRI_oChkPeg.Checked;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Wired to Click, so only a user click re-enables the quantity. Code that sets Checked
        /// must also set the numeric's Enabled itself, as PopulateExchangeLevel does.
        /// </summary>
        private void ChkMaxShowClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmMaxShowQty.Enabled = PRI_oChkMaxShowQty.Checked;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Wired to Click like the max show handler. The seconds field follows the checkbox only on
        /// user clicks.
        /// </summary>
        private void ChkMktAfterClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmMktAfter.Enabled = PRI_oChkMktAfter.Checked;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Turns the displayed field name into the value EZPlaceOrder.GetFieldAPI returns for it.
        /// Returns null if that throws.
        /// </summary>
        public string GetTrFieldAPI(bool bIsBuy)
        {
            try
            {
                return EZPlaceOrder.GetFieldAPI(GetTrField(bIsBuy));
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        /// <summary>
        /// Sets up the trailing-stop fields for both sides and the lower bounds of the other
        /// numerics. Both field combos are Sorted, so they list Bid, Last, Offer. "Last Price" is
        /// picked by value, so the order does not matter.
        /// </summary>
        public void PopulateTrailFields()
        {
            try
            {
                // Buy.
                PRI_oCbTrFieldBuy.Items.Clear();
                PRI_oCbTrFieldBuy.Items.Add("Bid Price");
                PRI_oCbTrFieldBuy.Items.Add("Offer Price");
                PRI_oCbTrFieldBuy.Items.Add("Last Price");
                PRI_oCbTrFieldBuy.SelectedItem = "Last Price";

                // Trailing distance is limited to 1 through 9999 ticks on each side.
                PRI_oNmTrTicksBuy.Nm.Minimum = 1;
                PRI_oNmTrTicksBuy.Nm.Maximum = 9999;

                // Sell.
                PRI_oCbTrFieldSell.Items.Clear();
                PRI_oCbTrFieldSell.Items.Add("Bid Price");
                PRI_oCbTrFieldSell.Items.Add("Offer Price");
                PRI_oCbTrFieldSell.Items.Add("Last Price");
                PRI_oCbTrFieldSell.SelectedItem = "Last Price";

                PRI_oNmTrTicksSell.Nm.Minimum = 1;
                PRI_oNmTrTicksSell.Nm.Maximum = 9999;

                // Others.
                PRI_oNmMaxShowQty.Nm.Minimum = 1;
                PRI_oNmMktAfter.Nm.Minimum = 1;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Applies per-exchange visibility for the venue group, routing label and peg panel. Most
        /// cases first set the panel height to the venue row (343). SetOrderParamWidth then
        /// recomputes it and may shrink it.
        /// </summary>
        private void SetExchangeRelatedData(string sExchKey, string sExchange)
        {
            try
            {
                switch (sExchange)
                {
                    case "ARCA":
                        // On ARCA, the venue group is shown only for route "gs", and then the
                        // first venue is selected. The venue combo is enabled in both branches, so
                        // the height rule still takes the venue row.
                        if (PRI_oCbRoute.Text != "gs")
                        {
                            PRI_oGpVenue.Visible = false;
                            PRI_oLblRoutingInstr.Visible = false;
                            PRI_oCbVenue.Enabled = true;
                        }
                        else
                        {
                            PRI_oGpVenue.Visible = true;
                            PRI_oLblRoutingInstr.Visible = true;
                            PRI_oCbVenue.Enabled = true;
                            PRI_oCbVenue.SelectedIndex = 0;
                        }
                        PRI_oPnlPegOrders.Visible = true;
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        SetOrderParamWidth();
                        break;
                    case "BATS":
                        PRI_oGpVenue.Visible = true;
                        PRI_oLblRoutingInstr.Visible = true;
                        PRI_oPnlPegOrders.Visible = true;
                        PRI_oCbVenue.Enabled = true;
                        PRI_oCbVenue.SelectedItem = "BATS, then All";
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        SetOrderParamWidth();

                        // Fills the alternate venue list for peg orders and selects its first
                        // entry when there is one.
                        EZPlaceOrder.SetVenuePeg(PostExchange.BATS, PRI_oCbVenue2);
                        if (PRI_oCbVenue2.Items.Count > 0)
                            PRI_oCbVenue2.SelectedIndex = 0;
                        break;
                    case "EDGX":
                        PRI_oGpVenue.Visible = true;
                        PRI_oLblRoutingInstr.Visible = true;
                        PRI_oPnlPegOrders.Visible = true;
                        PRI_oCbVenue.Enabled = true;
                        PRI_oCbVenue.SelectedItem = "EDGX, then All";
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        SetOrderParamWidth();

                        EZPlaceOrder.SetVenuePeg(PostExchange.EDGX, PRI_oCbVenue2);
                        if (PRI_oCbVenue2.Items.Count > 0)
                            PRI_oCbVenue2.SelectedIndex = 0;
                        break;
                    // This branch does not call SetOrderParamWidth. PopulateExchangeLevel
                    // recomputes the size after it returns.
                    case "BYX":
                        PRI_oGpVenue.Visible = true;
                        PRI_oLblRoutingInstr.Visible = true;
                        PRI_oPnlPegOrders.Visible = true;
                        PRI_oCbVenue.Enabled = true;
                        PRI_oCbVenue.SelectedItem = "BYX, then All";
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        EZPlaceOrder.SetVenuePeg(PostExchange.BYX, PRI_oCbVenue2);
                        if (PRI_oCbVenue2.Items.Count > 0)
                            PRI_oCbVenue2.SelectedIndex = 0;
                        break;
                    // CBOE and CBSX show no peg panel and always present venues through
                    // PRI_oCbVenue2.
                    case "CBOE":
                        PRI_oGpVenue.Visible = true;
                        PRI_oLblRoutingInstr.Visible = true;
                        PRI_oPnlPegOrders.Visible = false;
                        PRI_oCbVenue.Enabled = true;
                        PRI_oCbVenue.Visible = false;
                        PRI_oCbVenue2.Visible = true;
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        SetOrderParamWidth();

                        EZPlaceOrder.SetVenuePeg(PostExchange.CBOE, PRI_oCbVenue2);
                        if (PRI_oCbVenue2.Items.Count > 0)
                            PRI_oCbVenue2.SelectedIndex = 0;
                        break;
                    case "CBSX":
                        PRI_oGpVenue.Visible = true;
                        PRI_oLblRoutingInstr.Visible = true;
                        PRI_oPnlPegOrders.Visible = false;
                        PRI_oCbVenue.Enabled = true;
                        PRI_oCbVenue.Visible = false;
                        PRI_oCbVenue2.Visible = true;
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        SetOrderParamWidth();

                        EZPlaceOrder.SetVenuePeg(PostExchange.CBSX, PRI_oCbVenue2);
                        if (PRI_oCbVenue2.Items.Count > 0)
                            PRI_oCbVenue2.SelectedIndex = 0;
                        break;
                    // Any other exchange clears and disables the venue choice and hides its group
                    // and the peg panel. GetVenue then returns null.
                    default:
                        PRI_oCbVenue.SelectedItem = null;
                        PRI_oCbVenue.Enabled = false;
                        PRI_oLblRoutingInstr.Visible = false;
                        PRI_oGpVenue.Visible = false;
                        PRI_oPnlPegOrders.Visible = false;
                        PRI_oPnlOrderParams.Height = PRI_oGpVenue.Bottom + 8;
                        SetOrderParamWidth();
                        break;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Maps the checked peg choice to an order type code; without peg it returns the caller's
        /// default. If peg is on and no choice is checked, it shows a message and returns null, so
        /// callers must handle null. Any exception returns the default.
        /// </summary>
        public string GetOrderType(string sDefault)
        {
            try
            {
                if (PRI_oChkPeg.Checked)
                    if (PRI_oRdPegAltMid.Checked)
                        return "PegNBBOAltMid";
                    else if (PRI_oRdPegMid.Checked)
                        return "PegNBBOMid";
                    else if (PRI_oRdPegInside.Checked)
                        return "PegNBBOInside";
                    else if (PRI_oRdPegMkt.Checked)
                        return "PegNBBOMkt";
                    else
                    {
                        AppMain.pMessage("Select peg order type");
                        return null;
                    }
                else
                    return sDefault;
            }
            catch
            {
                return sDefault;
            }
        }

        /// <summary>
        /// Same mapping as GetOrderType, with readable names. A missing peg choice gives an empty
        /// string, and no message is shown.
        /// </summary>
        public string GetOrderTypeForDisplay(string sDefault)
        {
            try
            {
                if (PRI_oChkPeg.Checked)
                    if (PRI_oRdPegAltMid.Checked)
                        return "Peg to NBBO Alternate Midpoint";
                    else if (PRI_oRdPegMid.Checked)
                        return "Peg to NBBO Midpoint";
                    else if (PRI_oRdPegInside.Checked)
                        return "Peg to NBBO Inside";
                    else if (PRI_oRdPegMkt.Checked)
                        return "Peg to NBBO Market";
                    else
                        return string.Empty;
                else
                    return sDefault;
            }
            catch
            {
                return sDefault;
            }
        }

        public string GetRoute()
        {
            return PRI_oCbRoute.Text;
        }

        /// <summary>
        /// Picks the venue combo by exchange. For BATS, EDGX and BYX, a disabled venue combo means
        /// no venue (null), and peg switches the answer to the alternate list. Unknown exchanges
        /// and exceptions return null.
        /// </summary>
        public string GetVenue(string sExchange)
        {
            try
            {
                switch (sExchange)
                {
                    case "ARCA":
                        return PRI_oCbVenue.Text;
                    case "CBOE":
                    case "CBSX":
                        return PRI_oCbVenue2.Text;
                    case "EDGX":
                    case "BATS":
                    case "BYX":
                        if (!PRI_oCbVenue.Enabled)
                            return null;
                        else if (PRI_oChkPeg.Checked)
                            return PRI_oCbVenue2.Text;
                        else
                            return PRI_oCbVenue.Text;
                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns -1 when max show is unused. This covers a checked box that EnDisMaxShowQty has
        /// since disabled: for example, a duration change that disables it makes this return -1
        /// even though the box stays checked.
        /// </summary>
        public decimal GetMaxQty()
        {
            try
            {
                if (PRI_oChkMaxShowQty.Enabled && PRI_oChkMaxShowQty.Checked)
                    return PRI_oNmMaxShowQty.Value;
                else
                    return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns -1 when unused. Unlike GetMaxQty, it does not check whether the checkbox is
        /// enabled.
        /// </summary>
        public decimal GetMarketAfter()
        {
            try
            {
                if (PRI_oChkMktAfter.Checked)
                    return PRI_oNmMktAfter.Value;
                else
                    return -1;
            }
            catch
            {
                return -1;
            }
        }

        public bool GetMktOnReject()
        {
            try
            {
                return PRI_oChkMktOnReject.Checked;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// MainFrame.EnDisMaxShowQty decides, from the selected duration and order type "Limit",
        /// whether max show applies. The quantity field is enabled only when that answer is true
        /// and the box is checked. The decision is returned.
        /// </summary>
        public bool EnDisMaxShowQty()
        {
            try
            {
                bool bEnable = MainFrame.EnDisMaxShowQty(true, PRI_oCbDuration.Text, "Limit");
                PRI_oChkMaxShowQty.Enabled = bEnable;
                PRI_oNmMaxShowQty.Enabled = bEnable && PRI_oChkMaxShowQty.Checked;
                return bEnable;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Returns the displayed field name, not the value from GetTrFieldAPI.
        /// </summary>
        public string GetTrField(bool bIsBuy)
        {
            try
            {
                if (bIsBuy)
                    return PRI_oCbTrFieldBuy.Text;
                else
                    return PRI_oCbTrFieldSell.Text;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        /// <summary>
        /// Returns 0 if reading fails. The range set in PopulateTrailFields starts at 1.
        /// </summary>
        public decimal GetTrTicks(bool bIsBuy)
        {
            try
            {
                if (bIsBuy)
                    return PRI_oNmTrTicksBuy.Value;
                else
                    return PRI_oNmTrTicksSell.Value;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return 0;
            }
        }

        public bool GetTrChecked(bool bIsBuy)
        {
            try
            {
                if (bIsBuy)
                    return PRI_oChkTrBuy.Checked;
                else
                    return PRI_oChkTrSell.Checked;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Reloads routes only for the exchange currently loaded. The commit handler is detached
        /// during the refill and reattached after it, and the panel size is then recomputed.
        /// </summary>
        public void UpdateRoute(string sExchKey)
        {
            try
            {
                if (string.IsNullOrEmpty(PRI_sExchKey))
                    return;
                if (PRI_sExchKey != sExchKey)
                    return;

                PRI_oCbRoute.SelectionChangeCommitted -= CbRouteSelectionCommitted;

                EZPlaceOrder.PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oPnlRoute, PRI_oLblRoute, true);
                SetOrderParamWidth();

                PRI_oCbRoute.SelectionChangeCommitted += CbRouteSelectionCommitted;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Loads everything for one exchange. The ref saved values are applied once and then set to
        /// null, so a later call does not reapply them. The order matters: the route must be
        /// selected before PopulateVenue, because the venue list takes the route text. The duration
        /// must be set before EnDisMaxShowQty.
        /// </summary>
        public void PopulateExchangeLevel(string sExchKey, string sExchange, ref string sSvDuration, ref string sSvRoute, ref string sSvVenue, bool bSvMaxShow, decimal mSvUseMaxShow, bool bForce = false)
        {
            try
            {
                if (!bForce)
                {
                    if (PRI_sExchKey == sExchKey)
                        return;
                }

                // Stored before the populate calls, because they and later handlers read these
                // fields.
                PRI_sExchKey = sExchKey;
                PRI_sExchange = sExchange;

                EZPlaceOrder.PopulateDurations(PRI_sExchKey, PRI_oCbDuration, false);

                EZPlaceOrder.PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oPnlRoute, PRI_oLblRoute, false);
                // Falls back to the first route if the saved one is not selected.
                TrySelectAnItem(PRI_oCbRoute, sSvRoute);
                sSvRoute = null;

                EZPlaceOrder.PopulateVenue(PRI_sExchange, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, false);

                EnDisAltMid();

                if (!MainFrame.IsEmpty(sSvDuration))
                {
                    PRI_oCbDuration.SelectedItem = sSvDuration;
                    sSvDuration = null;
                    if (EnDisMaxShowQty())
                    {
                        // This is an assignment, not a comparison: it sets Checked to the saved
                        // flag, then tests it. With true, the quantity is enabled and restored.
                        // With false, the box is cleared and the numeric keeps the state
                        // EnDisMaxShowQty gave it.
                        if (PRI_oChkMaxShowQty.Checked = bSvMaxShow)
                        {
                            PRI_oNmMaxShowQty.Enabled = true;
                            PRI_oNmMaxShowQty.Value = mSvUseMaxShow;
                        }
                    }
                }

                // With no saved duration, or a saved one not in the list, the first duration is
                // chosen. The max show state is then re-evaluated for the final duration.
                if (PRI_oCbDuration.Items.Count > 0)
                {
                    if (PRI_oCbDuration.SelectedItem == null)
                        PRI_oCbDuration.SelectedIndex = 0;
                    EnDisMaxShowQty();
                }

                SetExchangeRelatedData(sExchKey, sExchange);

                // The same saved venue is tried on both combos. Each one independently falls back
                // to its first item.
                TrySelectAnItem(PRI_oCbVenue, sSvVenue);
                TrySelectAnItem(PRI_oCbVenue2, sSvVenue);
                SetOrderParamWidth();

                sSvVenue = null;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Tries the given item, then selects index 0 if nothing ends up selected and the list has
        /// items. A null item skips straight to the fallback, and an empty list stays unselected.
        /// </summary>
        public static void TrySelectAnItem(ComboBox oCombo, string sTrySelectThis)
        {
            try
            {
                if (sTrySelectThis != null)
                    oCombo.SelectedItem = sTrySelectThis;
                if (oCombo.SelectedItem == null && (oCombo.Items.Count > 0))
                    oCombo.SelectedIndex = 0;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A route change refills the venue lists, rechecks alternate midpoint, and reruns the
        /// exchange data for ARCA and EDGX. On ARCA, the venue group's visibility depends on
        /// whether the route is "gs".
        /// </summary>
        private void CbRouteSelectionCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                EZPlaceOrder.PopulateVenue(PRI_sExchange, PRI_oCbRoute.Text, PRI_oCbVenue, PRI_oCbVenue2, true);

                EnDisAltMid();

                switch (PRI_sExchange)
                {
                    case "ARCA":
                    case "EDGX":
                        SetExchangeRelatedData(PRI_sExchKey, PRI_sExchange);
                        break;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void ChkUserTagCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The tag combo appears with the checkbox. The Save/Delete link appears only while
                // the box is checked and the text is not empty.
                this.PRI_oCbUserTag.Visible = this.PRI_oChkUserTag.Checked;

                if (!string.IsNullOrEmpty(this.PRI_oCbUserTag.Text) && this.PRI_oChkUserTag.Checked)
                    this.PRI_oLblUserTagSaveDel.Visible = true;
                else
                    this.PRI_oLblUserTagSaveDel.Visible = false;

                // The group width changes with the checkbox, so the panel is resized and the group
                // repainted.
                this.SetOrderParamWidth();
                this.PRI_oGpUserTag.Invalidate();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblUserTagSaveDelMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.LblUserTagSaveDelEnterPressed();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Uses the link's current text to choose between adding and deleting the typed tag. The
        /// combo list itself is updated in OnUserTagAdded and OnUserTagDeleted, not here.
        /// </summary>
        private void LblUserTagSaveDelEnterPressed()
        {
            try
            {
                if (this.PRI_oLblUserTagSaveDel.Text == "Save")
                    OrderStore.AddUserTag(this.PRI_oCbUserTag.Text);
                else
                    OrderStore.DeleteUserTag(this.PRI_oCbUserTag.Text);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Hides the link when MainFrame.IsOriginallyEmpty reports the text as empty. Otherwise the
        /// link reads "Save" for a tag not yet in OrderStore and "Delete" for one that is. Example:
        /// typing a new tag shows "Save", and once it has been added, the same text shows "Delete".
        /// The text is assigned only when it differs.
        /// </summary>
        private void EnDisUserTagSaveDel()
        {
            try
            {
                if (MainFrame.IsOriginallyEmpty(this.PRI_oCbUserTag.Text))
                {
                    this.PRI_oLblUserTagSaveDel.Visible = false;
                    return;
                }

                if (!OrderStore.PUB_oOrderUserTags.ContainsKey(this.PRI_oCbUserTag.Text))
                {
                    this.PRI_oLblUserTagSaveDel.Visible = true;
                    if (this.PRI_oLblUserTagSaveDel.Text != "Save")
                        this.PRI_oLblUserTagSaveDel.Text = "Save";
                }
                else
                {
                    this.PRI_oLblUserTagSaveDel.Visible = true;
                    if (this.PRI_oLblUserTagSaveDel.Text != "Delete")
                        this.PRI_oLblUserTagSaveDel.Text = "Delete";
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void CbUserTagTextChanged(object sender, EventArgs e)
        {
            try
            {
                this.EnDisUserTagSaveDel();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Adds the tag to the list; Sorted places it in order. The link is then refreshed, since
        /// the current text may now be a stored tag.
        /// </summary>
        private void OnUserTagAdded(string sItem)
        {
            try
            {
                this.PRI_oCbUserTag.Items.Add(sItem);
                this.EnDisUserTagSaveDel();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Removes the tag, and clears the text if it was the one shown. Then it refreshes the
        /// link, which hides it if the text is now empty.
        /// </summary>
        private void OnUserTagDeleted(string sItem)
        {
            try
            {
                this.PRI_oCbUserTag.Items.Remove(sItem);
                if (this.PRI_oCbUserTag.Text == sItem)
                    this.PRI_oCbUserTag.Text = string.Empty;
                this.EnDisUserTagSaveDel();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To mark that the popup must not be closed while the route list is dropped down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbRouteDropDown(object sender, EventArgs e)
        {
            PRI_bDoNotClose = true;
        }

        /// <summary>
        /// To mark that combobox can be closed when mouse is clicked outside popup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbRouteDropDownClosed(object sender, EventArgs e)
        {
            PRI_bDoNotClose = false;
        }
    }
}
