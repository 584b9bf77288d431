/*
 * Builds the shared order-entry area of a trading form: account, venue, route, user-tag, quantity,
 * price-type, duration, settings and max-show controls, plus a status-bar link that shows or hides
 * them. Choosing an account or an exchange derives an exchange key from the FCM ID, the IB id and
 * the exchange name. The duration, route and venue combos are refilled only when that key changes
 * or a refresh is forced, and max show is then rechecked. The accounts combo moves between the
 * account group in the full layout and the bottom bar when collapsed, and in the moved and
 * collapsed layouts a link label showing the account name takes its place. User tags are mirrored
 * from OrderStore through static events that are subscribed in the constructor and removed in
 * UnSubscribeOnClose. The PRI_bSv and PRI_sSv fields are read in FrmLoad and PopulateExchangeLevel
 * to restore layout and order defaults.
 */
namespace com.welteno.gallero
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Xceed.Grid;
    using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
    using static Phoenix;

    /// <summary>
    /// The toolbar, status bar, image list and status panels come from SavableForm.
    /// InitializeComponent configures those inherited controls alongside the ones declared here.
    /// </summary>
    public class TradableForm : SavableForm
    {
        /// <summary>
        /// Full-layout container for the account, venue, route and user-tag groups and for
        /// PRI_oPnlAccOther. It is hidden while the layout is collapsed or while order defaults are
        /// hidden.
        /// </summary>
        protected PanelWithBorder PRI_oPnlControls;
        /// <summary>
        /// Market starts checked. EnDisMaxShowQty passes "Limit" or "Market" to MainFrame depending
        /// on PRI_oRdLimit.Checked.
        /// </summary>
        protected RadioButton PRI_oRdMarket;
        protected RadioButton PRI_oRdLimit;
        /// <summary>
        /// Its Checked state gates PRI_oNmMaxShowQty. The checkbox itself is enabled only when
        /// EnDisMaxShowQty allows max show.
        /// </summary>
        protected CheckBox PRI_oChkMaxShowQty;
        protected CheckBox PRI_oChkOrderConfirm;
        /// <summary>
        /// Max-show size in whole numbers. It is enabled by ChkMaxShowClicked, EnDisMaxShowQty and
        /// PopulateExchangeLevel, and it is seeded at most once from PRI_mSvUseMaxShow.
        /// </summary>
        protected Numeric PRI_oNmMaxShowQty;
        /// <summary>
        /// Order quantity in whole numbers. Its HandleMouseEnter follows the global HideFocusOnQty
        /// option, which is read in the constructor and again in UpdateSettings.
        /// </summary>
        protected Numeric PRI_oNmQty;
        /// <summary>
        /// Drop-down list of durations, refilled for each exchange key. Its text feeds
        /// EnDisMaxShowQty, and committing a choice reruns that check.
        /// </summary>
        protected ComboBoxEx PRI_oCbDuration;
        /// <summary>
        /// Sorted, searchable account list. This single instance is reparented between
        /// PRI_oGpAccount and PRI_oPnlBottom, and Controls.Add removes it from its previous parent
        /// each time.
        /// </summary>
        protected ComboBoxSearchable PRI_oCbAccounts;

        /// <summary>
        /// This is a reference to AccountCombo for easy access
        /// </summary>
        protected AccountCombo PRI_oComboAcc = new AccountCombo();

        /// <summary>
        /// Disposed with the form when Dispose runs with bDisposing true and this field is
        /// non-null.
        /// </summary>
        private Container components;
        /// <summary>
        /// Sorted venue list. Its position is the anchor used when the accounts combo returns to
        /// the account group, and GetVenueFromToken returns its text.
        /// </summary>
        private ComboBoxEx PRI_oCbVenue2;
        /// <summary>
        /// Link that AddDefOrder moves into the owner-drawn status-bar panel. Releasing the mouse
        /// on it or pressing Enter calls ToggleParams.
        /// </summary>
        protected LinkLabelEx PRI_oLblMore3;
        /// <summary>
        /// Created by AddDefOrder. SbMain_DrawItem identifies its panel by comparing references
        /// against this field.
        /// </summary>
        private StatusBarPanel PRI_oSbpMore;
        /// <summary>
        /// Toolbar copy of the order-defaults link. Every method here sets its text together with
        /// PRI_oLblMore3's, and it toggles through the same handlers.
        /// </summary>
        protected LinkLabelEx PRI_oLblMore4;
        /// <summary>
        /// Brought to the front whenever order defaults are shown, including by ShowOrderDefaults
        /// and SetCollapsed.
        /// </summary>
        protected Panel PRI_oPnlGridCover;
        /// <summary>
        /// Route list for the current exchange key. PopulateVenue receives its text, and GetRoute
        /// returns it.
        /// </summary>
        protected ComboBoxEx PRI_oCbRoute;
        /// <summary>
        /// Bordered groups that each hold one setting's controls. The account group loses its only
        /// child when the layout collapses, and ToggleParams detects this through its control
        /// count.
        /// </summary>
        public PanelWithBorder PRI_oGpVenue;
        public PanelWithBorder PRI_oGpAccount;
        public PanelWithBorder PRI_oGpRoute;
        public PanelWithBorder PRI_oGpMaxShow;
        public PanelWithBorder PRI_oGpQty;
        public PanelWithBorder PRI_oGpSettings;
        public PanelWithBorder PRI_oGpDuration;
        public PanelWithBorder PRI_oGpPriceType;
        /// <summary>
        /// Captions for the groups. PRI_oLblRoute and PRI_oLblVenue are handed to the populate
        /// calls together with their groups.
        /// </summary>
        public Label PRI_oLblRoute;
        public Label PRI_oLblVenue;
        public Label PRI_oLblMaxShow;
        public Label PRI_oLblQty;
        public Label PRI_oLblSettings;
        public Label PRI_oLblDuration;
        public Label PRI_oLblPriceType;
        public Label PRI_oLblAccount;
        public Label PRI_oLblUserTag;
        /// <summary>
        /// Holds the user-tag combo, its Save/Delete link and its checkbox. It is repainted after
        /// the checkbox toggles.
        /// </summary>
        public PanelWithBorder PRI_oGpUserTag;
        /// <summary>
        /// Editable, sorted tag list. Typing and closing the drop-down both rerun
        /// EnDisUserTagSaveDel.
        /// </summary>
        public ComboBoxEx PRI_oCbUserTag;
        /// <summary>
        /// Its text is either "Save" or "Delete". EnDisUserTagSaveDel chooses the text and
        /// LblUserTagSaveDelEnterPressed acts on it.
        /// </summary>
        private LinkLabelEx PRI_oLblUserTagSaveDel;
        /// <summary>
        /// Shows or hides the tag combo.
        /// </summary>
        public CheckBox PRI_oChkUserTag;
        protected LinkLabelEx PRI_oLblCollapse;
        /// <summary>
        /// Collapse button for the full layout. It is kept 8 pixels in from the form's right edge
        /// and is hidden by MoveAccount.
        /// </summary>
        private Button PRI_oBnCollapse;
        /// <summary>
        /// Compact bar shown in place of PRI_oPnlControls while collapsed. It holds PRI_oLblAcc and
        /// receives the accounts combo on collapse.
        /// </summary>
        protected PanelWithBorder PRI_oPnlBottom;
        /// <summary>
        /// Position anchor for both the accounts combo and the account link on the bottom bar.
        /// </summary>
        public Label PRI_oLblAccount2;
        /// <summary>
        /// Expand button on the bottom bar. It is also hidden by MoveAccount.
        /// </summary>
        private Button PRI_oBnCollapse2;
        /// <summary>
        /// Shows the chosen account name as a link in place of the combo. The text turns a grey
        /// "Account" when no account is set, and clicking it brings the combo back.
        /// </summary>
        protected LinkLabelEx PRI_oLblAcc;

        /// <summary>
        /// This panel holds the quantity, price type, duration, settings and max-show groups, so
        /// MoveAccount can shift them together.
        /// </summary>
        protected Panel PRI_oPnlAccOther;

        // current account token
        protected string PRI_sAccKey;

        // current ibid
        protected string PRI_sIBId;

        // current exchange token
        protected string PRI_sExchKey;

        // current Exchange
        private string PRI_sExchange;

        // Duration
        protected string PRI_sSvDuration;

        // MaxShowSz
        protected bool PRI_bSvUseMaxShow;
        /// <summary>
        /// -1 means no saved max-show size is waiting to be applied.
        /// </summary>
        protected decimal PRI_mSvUseMaxShow;

        // Hide account ID?
        protected bool PRI_bSvHideAccId;

        // OrderDefaults Visible?
        protected bool PRI_bSvOrderParamsVisible;

        // Collapsed is visible
        protected bool PRI_bSvCollapsed;

        // Collapsed is visible
        protected bool PRI_bCollapsed;

        // Hide account ID?
        protected bool PRI_bHideAccId;

        /// <summary>
        /// Set only by MoveAccount and never cleared in this class.
        /// </summary>
        protected bool PRI_bMovedAccount;

        /// <summary>
        /// PRI_sAccKey still has its default null here, so the first IB id lookup receives null.
        /// The account-dependent state is filled in later by CbAccountCommitted.
        /// </summary>
        public TradableForm()
        {
            // Any exception in setup is swallowed without logging. A failure partway leaves the
            // later steps, including the subscriptions, undone.
            try
            {
                // Must run first, because every later step touches controls it creates.
                this.InitializeComponent();
                this.SetIBId(EZPlaceOrder.GetIBId(this.PRI_sAccKey));
                this.PRI_oNmQty.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;
                // Fills the tag list from OrderStore's current contents. Later additions and
                // deletions arrive through the two events subscribed next.
                this.PopulateUserTags();
                // These handlers are static OrderStore subscriptions, removed in
                // UnSubscribeOnClose. Any subscription added here needs a matching removal there.
                OrderStore.OnUserTagAdded += this.OnUserTagAdded;
                OrderStore.OnUserTagDeleted += this.OnUserTagDeleted;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Hides the account group, its caption and both collapse buttons. It then slides
        /// PRI_oPnlAccOther left over the freed space and widens it. Errors are logged rather than
        /// thrown.
        /// </summary>
        protected virtual void MoveAccount()
        {
            try
            {
                // Once set, this flag keeps ToggleParams from putting the combo back into the
                // account group. It also makes FrmLoad and CbAccLeave show the account as a link
                // label instead of the combo.
                this.PRI_bMovedAccount = true;

                this.PRI_oGpAccount.Visible = false;
                this.PRI_oLblAccount.Visible = false;
                this.PRI_oBnCollapse.Visible = false;
                this.PRI_oBnCollapse2.Visible = false;
                // A negative Left slides the remaining groups over the space the hidden account
                // group used. For example, an account group 200 wide gives Left = -210. Width
                // reaches 10 pixels past the max-show group's right edge.
                this.PRI_oPnlAccOther.Left = -(this.PRI_oGpAccount.Width + 10);
                this.PRI_oPnlAccOther.Width = this.PRI_oGpMaxShow.Right + 10;
                // Puts the shifted panel at the top of PRI_oPnlControls' z-order, so the siblings
                // it now overlaps do not cover it.
                this.PRI_oPnlAccOther.BringToFront();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Sets Exchange Key
        /// </summary>
        /// <returns>true if exchkey is changed</returns>
        protected bool SetExchKey(string sExchange)
        {
            // Example: with the FCM ID, IB id and exchange all set, two calls with the same
            // exchange return true and then false. On an exception the stored key is left as it
            // was and false is returned.
            try
            {
                // The IB id is refreshed on every call, so an account change made since the last
                // call is reflected in the key.
                this.SetIBId(EZPlaceOrder.GetIBId(this.PRI_sAccKey));
                // A null IB id or exchange yields a null key. Going from a real key to null counts
                // as a change and returns true. Null to null does not.
                string sExchKey = this.PRI_sIBId == null || sExchange == null
                    ? null
                    : AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, this.PRI_sIBId, sExchange);
                // Callers treat false as "nothing to reload" and skip repopulating the
                // exchange-level combos.
                if (this.PRI_sExchKey == sExchKey)
                {
                    return false;
                }
                // The key is stored only when it changes. PopulateExchangeLevel and
                // CbAccountCommitted rely on this for their early returns.
                this.PRI_sExchKey = sExchKey;
                return true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Computes the key that another exchange name would get under the current account. It
        /// returns null when no IB id can be found, when the exchange is null, or on an exception.
        /// </summary>
        protected string GetExchKey(string sExchange)
        {
            try
            {
                // Unlike SetExchKey, the IB id is refreshed only when none is cached. The key is
                // returned without being stored in PRI_sExchKey.
                if (this.PRI_sIBId == null)
                {
                    this.SetIBId(EZPlaceOrder.GetIBId(this.PRI_sAccKey));
                }

                string sExchKey = this.PRI_sIBId == null || sExchange == null
                    ? null
                    : AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, this.PRI_sIBId, sExchange);

                return sExchKey;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }


        /// <summary>
        /// Follows the standard Dispose(bool) pattern, so the component container is released only
        /// on an explicit dispose and not from a finalizer.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && this.components != null)
                {
                    this.components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                // In the catch, base disposal still runs when disposing the components throws.
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Creates every control and suspends layout on all containers, including the inherited
        /// status panels through ISupportInitialize. It then applies localized resources, nests the
        /// controls, wires the handlers and resumes layout. The event wiring here is the only link
        /// from these controls to the handlers in this class, so a renamed handler must be renamed
        /// here too.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TradableForm));
            PRI_oPnlControls = new PanelWithBorder();
            PRI_oPnlAccOther = new Panel();
            PRI_oLblQty = new Label();
            PRI_oLblPriceType = new Label();
            PRI_oLblDuration = new Label();
            PRI_oLblSettings = new Label();
            PRI_oGpPriceType = new PanelWithBorder();
            PRI_oRdMarket = new RadioButton();
            PRI_oRdLimit = new RadioButton();
            PRI_oGpSettings = new PanelWithBorder();
            PRI_oChkOrderConfirm = new CheckBox();
            PRI_oLblMaxShow = new Label();
            PRI_oGpDuration = new PanelWithBorder();
            PRI_oCbDuration = new ComboBoxEx();
            PRI_oGpQty = new PanelWithBorder();
            PRI_oNmQty = new Numeric();
            PRI_oGpMaxShow = new PanelWithBorder();
            PRI_oNmMaxShowQty = new Numeric();
            PRI_oChkMaxShowQty = new CheckBox();
            PRI_oLblRoute = new Label();
            PRI_oLblVenue = new Label();
            PRI_oBnCollapse = new Button();
            PRI_oLblCollapse = new LinkLabelEx();
            PRI_oLblAccount = new Label();
            PRI_oGpAccount = new PanelWithBorder();
            PRI_oCbAccounts = new ComboBoxSearchable();
            PRI_oGpVenue = new PanelWithBorder();
            PRI_oCbVenue2 = new ComboBoxEx();
            PRI_oLblUserTag = new Label();
            PRI_oGpUserTag = new PanelWithBorder();
            PRI_oCbUserTag = new ComboBoxEx();
            PRI_oLblUserTagSaveDel = new LinkLabelEx();
            PRI_oChkUserTag = new CheckBox();
            PRI_oGpRoute = new PanelWithBorder();
            PRI_oCbRoute = new ComboBoxEx();
            PRI_oPnlBottom = new PanelWithBorder();
            PRI_oBnCollapse2 = new Button();
            PRI_oLblAcc = new LinkLabelEx();
            PRI_oLblAccount2 = new Label();
            PRI_oLblMore3 = new LinkLabelEx();
            PRI_oLblMore4 = new LinkLabelEx();
            PRI_oPnlGridCover = new Panel();
            PRI_oPnlTop.SuspendLayout();
            PRI_oPnlToolbar.SuspendLayout();
            ((ISupportInitialize)this.PRI_oSbpINT).BeginInit();
            ((ISupportInitialize)this.PRI_oSbpBRD).BeginInit();
            ((ISupportInitialize)this.PRI_oSbpRMS).BeginInit();
            ((ISupportInitialize)this.PRI_oSbpText).BeginInit();
            ((ISupportInitialize)this.PRI_oSbpDiv).BeginInit();
            ((ISupportInitialize)this.PRI_oSbpHIS).BeginInit();
            this.PRI_oPnlControls.SuspendLayout();
            this.PRI_oPnlAccOther.SuspendLayout();
            this.PRI_oGpPriceType.SuspendLayout();
            this.PRI_oGpSettings.SuspendLayout();
            this.PRI_oGpDuration.SuspendLayout();
            this.PRI_oGpQty.SuspendLayout();
            this.PRI_oGpMaxShow.SuspendLayout();
            this.PRI_oGpAccount.SuspendLayout();
            this.PRI_oGpVenue.SuspendLayout();
            this.PRI_oGpUserTag.SuspendLayout();
            this.PRI_oGpRoute.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            resources.ApplyResources(this.PRI_oTbSettings, "PRI_oTbSettings");
            PRI_oTbSettings.ImageList = PRI_oImTbButtons;
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            this.PRI_oImTbButtons.Images.SetKeyName(3, "");
            this.PRI_oImTbButtons.Images.SetKeyName(4, "");
            this.PRI_oImTbButtons.Images.SetKeyName(5, "");
            this.PRI_oImTbButtons.Images.SetKeyName(6, "");
            // 
            // PRI_oPnlTop
            // 
            resources.ApplyResources(this.PRI_oPnlTop, "PRI_oPnlTop");
            // 
            // PRI_oPnlToolbar
            // 
            resources.ApplyResources(this.PRI_oPnlToolbar, "PRI_oPnlToolbar");
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblMore4);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oTbSettings, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblMore4, 0);
            // 
            // PRI_oPnlHeader
            // 
            resources.ApplyResources(this.PRI_oPnlHeader, "PRI_oPnlHeader");
            // 
            // PRI_oSbMain
            // 
            resources.ApplyResources(this.PRI_oSbMain, "PRI_oSbMain");
            // 
            // PRI_oSbpText
            // 
            resources.ApplyResources(this.PRI_oSbpText, "PRI_oSbpText");
            // 
            // PRI_oPnlControls
            // 
            this.PRI_oPnlControls.Angle = 90;
            resources.ApplyResources(this.PRI_oPnlControls, "PRI_oPnlControls");
            this.PRI_oPnlControls.BellShape = false;
            this.PRI_oPnlControls.BorderColor = Color.Empty;
            this.PRI_oPnlControls.Controls.Add(this.PRI_oPnlAccOther);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblRoute);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblVenue);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oBnCollapse);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblCollapse);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblAccount);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oGpAccount);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oGpVenue);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oLblUserTag);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oGpUserTag);
            this.PRI_oPnlControls.Controls.Add(this.PRI_oGpRoute);
            this.PRI_oPnlControls.GradientColor1 = Color.Empty;
            this.PRI_oPnlControls.GradientColor2 = Color.Empty;
            this.PRI_oPnlControls.ManualRepaint = true;
            this.PRI_oPnlControls.Name = "PRI_oPnlControls";
            // 
            // PRI_oPnlAccOther
            // 
            this.PRI_oPnlAccOther.BackColor = Color.Transparent;
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oLblQty);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oLblPriceType);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oLblDuration);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oLblSettings);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oGpPriceType);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oGpSettings);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oLblMaxShow);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oGpDuration);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oGpQty);
            this.PRI_oPnlAccOther.Controls.Add(this.PRI_oGpMaxShow);
            resources.ApplyResources(this.PRI_oPnlAccOther, "PRI_oPnlAccOther");
            this.PRI_oPnlAccOther.Name = "PRI_oPnlAccOther";
            // 
            // PRI_oLblQty
            // 
            resources.ApplyResources(this.PRI_oLblQty, "PRI_oLblQty");
            this.PRI_oLblQty.BackColor = Color.Transparent;
            this.PRI_oLblQty.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblQty.Name = "PRI_oLblQty";
            // 
            // PRI_oLblPriceType
            // 
            resources.ApplyResources(this.PRI_oLblPriceType, "PRI_oLblPriceType");
            this.PRI_oLblPriceType.BackColor = Color.Transparent;
            this.PRI_oLblPriceType.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblPriceType.Name = "PRI_oLblPriceType";
            // 
            // PRI_oLblDuration
            // 
            resources.ApplyResources(this.PRI_oLblDuration, "PRI_oLblDuration");
            this.PRI_oLblDuration.BackColor = Color.Transparent;
            this.PRI_oLblDuration.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblDuration.Name = "PRI_oLblDuration";
            // 
            // PRI_oLblSettings
            // 
            resources.ApplyResources(this.PRI_oLblSettings, "PRI_oLblSettings");
            this.PRI_oLblSettings.BackColor = Color.Transparent;
            this.PRI_oLblSettings.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblSettings.Name = "PRI_oLblSettings";
            // 
            // PRI_oGpPriceType
            // 
            this.PRI_oGpPriceType.Angle = 90;
            this.PRI_oGpPriceType.BackColor = Color.Transparent;
            this.PRI_oGpPriceType.BellShape = false;
            this.PRI_oGpPriceType.BorderColor = Color.Gray;
            this.PRI_oGpPriceType.Controls.Add(this.PRI_oRdMarket);
            this.PRI_oGpPriceType.Controls.Add(this.PRI_oRdLimit);
            this.PRI_oGpPriceType.ForeColor = Color.White;
            this.PRI_oGpPriceType.GradientColor1 = Color.Empty;
            this.PRI_oGpPriceType.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpPriceType, "PRI_oGpPriceType");
            this.PRI_oGpPriceType.ManualRepaint = false;
            this.PRI_oGpPriceType.Name = "PRI_oGpPriceType";
            // 
            // PRI_oRdMarket
            // 
            resources.ApplyResources(this.PRI_oRdMarket, "PRI_oRdMarket");
            this.PRI_oRdMarket.Checked = true;
            this.PRI_oRdMarket.ForeColor = Color.White;
            this.PRI_oRdMarket.Name = "PRI_oRdMarket";
            this.PRI_oRdMarket.TabStop = true;
            // 
            // PRI_oRdLimit
            // 
            resources.ApplyResources(this.PRI_oRdLimit, "PRI_oRdLimit");
            this.PRI_oRdLimit.ForeColor = Color.White;
            this.PRI_oRdLimit.Name = "PRI_oRdLimit";
            // 
            // PRI_oGpSettings
            // 
            this.PRI_oGpSettings.Angle = 90;
            this.PRI_oGpSettings.BackColor = Color.Transparent;
            this.PRI_oGpSettings.BellShape = false;
            this.PRI_oGpSettings.BorderColor = Color.Gray;
            this.PRI_oGpSettings.Controls.Add(this.PRI_oChkOrderConfirm);
            this.PRI_oGpSettings.GradientColor1 = Color.Empty;
            this.PRI_oGpSettings.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpSettings, "PRI_oGpSettings");
            this.PRI_oGpSettings.ManualRepaint = false;
            this.PRI_oGpSettings.Name = "PRI_oGpSettings";
            // 
            // PRI_oChkOrderConfirm
            // 
            resources.ApplyResources(this.PRI_oChkOrderConfirm, "PRI_oChkOrderConfirm");
            this.PRI_oChkOrderConfirm.Checked = true;
            this.PRI_oChkOrderConfirm.CheckState = CheckState.Checked;
            this.PRI_oChkOrderConfirm.ForeColor = Color.White;
            this.PRI_oChkOrderConfirm.Name = "PRI_oChkOrderConfirm";
            // 
            // PRI_oLblMaxShow
            // 
            resources.ApplyResources(this.PRI_oLblMaxShow, "PRI_oLblMaxShow");
            this.PRI_oLblMaxShow.BackColor = Color.Transparent;
            this.PRI_oLblMaxShow.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblMaxShow.Name = "PRI_oLblMaxShow";
            // 
            // PRI_oGpDuration
            // 
            this.PRI_oGpDuration.Angle = 90;
            this.PRI_oGpDuration.BackColor = Color.Transparent;
            this.PRI_oGpDuration.BellShape = false;
            this.PRI_oGpDuration.BorderColor = Color.Gray;
            this.PRI_oGpDuration.Controls.Add(this.PRI_oCbDuration);
            this.PRI_oGpDuration.GradientColor1 = Color.Empty;
            this.PRI_oGpDuration.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpDuration, "PRI_oGpDuration");
            this.PRI_oGpDuration.ManualRepaint = false;
            this.PRI_oGpDuration.Name = "PRI_oGpDuration";
            // 
            // PRI_oCbDuration
            // 
            this.PRI_oCbDuration.AutoDropDown = true;
            this.PRI_oCbDuration.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.PRI_oCbDuration, "PRI_oCbDuration");
            this.PRI_oCbDuration.IsNullable = false;
            this.PRI_oCbDuration.Name = "PRI_oCbDuration";
            this.PRI_oCbDuration.SelectionChangeCommitted += this.CbDurationCommitted;
            // 
            // PRI_oGpQty
            // 
            this.PRI_oGpQty.Angle = 90;
            this.PRI_oGpQty.BackColor = Color.Transparent;
            this.PRI_oGpQty.BellShape = false;
            this.PRI_oGpQty.BorderColor = Color.Gray;
            this.PRI_oGpQty.Controls.Add(this.PRI_oNmQty);
            this.PRI_oGpQty.GradientColor1 = Color.Empty;
            this.PRI_oGpQty.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpQty, "PRI_oGpQty");
            this.PRI_oGpQty.ManualRepaint = false;
            this.PRI_oGpQty.Name = "PRI_oGpQty";
            // 
            // PRI_oNmQty
            // 
            this.PRI_oNmQty.BackColor = SystemColors.Control;
            this.PRI_oNmQty.DecimalPlaces = 0;
            this.PRI_oNmQty.FocusOnUpDown = false;
            resources.ApplyResources(this.PRI_oNmQty, "PRI_oNmQty");
            this.PRI_oNmQty.FormatString = null;
            this.PRI_oNmQty.FormatText = false;
            this.PRI_oNmQty.HandleMouseEnter = false;
            this.PRI_oNmQty.Name = "PRI_oNmQty";
            this.PRI_oNmQty.ReadOnly = false;
            this.PRI_oNmQty.SelectAllOnEnter = false;
            this.PRI_oNmQty.Value = new decimal(new[] { 0, 0, 0, 0 });
            // 
            // PRI_oGpMaxShow
            // 
            this.PRI_oGpMaxShow.Angle = 90;
            this.PRI_oGpMaxShow.BackColor = Color.Transparent;
            this.PRI_oGpMaxShow.BellShape = false;
            this.PRI_oGpMaxShow.BorderColor = Color.Gray;
            this.PRI_oGpMaxShow.Controls.Add(this.PRI_oNmMaxShowQty);
            this.PRI_oGpMaxShow.Controls.Add(this.PRI_oChkMaxShowQty);
            this.PRI_oGpMaxShow.GradientColor1 = Color.Empty;
            this.PRI_oGpMaxShow.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpMaxShow, "PRI_oGpMaxShow");
            this.PRI_oGpMaxShow.ManualRepaint = false;
            this.PRI_oGpMaxShow.Name = "PRI_oGpMaxShow";
            // 
            // PRI_oNmMaxShowQty
            // 
            this.PRI_oNmMaxShowQty.BackColor = SystemColors.Control;
            this.PRI_oNmMaxShowQty.DecimalPlaces = 0;
            resources.ApplyResources(this.PRI_oNmMaxShowQty, "PRI_oNmMaxShowQty");
            this.PRI_oNmMaxShowQty.FocusOnUpDown = false;
            this.PRI_oNmMaxShowQty.FormatString = null;
            this.PRI_oNmMaxShowQty.FormatText = false;
            this.PRI_oNmMaxShowQty.HandleMouseEnter = false;
            this.PRI_oNmMaxShowQty.Name = "PRI_oNmMaxShowQty";
            this.PRI_oNmMaxShowQty.ReadOnly = false;
            this.PRI_oNmMaxShowQty.SelectAllOnEnter = false;
            this.PRI_oNmMaxShowQty.Value = new decimal(new[] { 0, 0, 0, 0 });
            // 
            // PRI_oChkMaxShowQty
            // 
            resources.ApplyResources(this.PRI_oChkMaxShowQty, "PRI_oChkMaxShowQty");
            this.PRI_oChkMaxShowQty.ForeColor = Color.White;
            this.PRI_oChkMaxShowQty.Name = "PRI_oChkMaxShowQty";
            this.PRI_oChkMaxShowQty.Click += this.ChkMaxShowClicked;
            // 
            // PRI_oLblRoute
            // 
            resources.ApplyResources(this.PRI_oLblRoute, "PRI_oLblRoute");
            this.PRI_oLblRoute.BackColor = Color.Transparent;
            this.PRI_oLblRoute.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblRoute.Name = "PRI_oLblRoute";
            // 
            // PRI_oLblVenue
            // 
            resources.ApplyResources(this.PRI_oLblVenue, "PRI_oLblVenue");
            this.PRI_oLblVenue.BackColor = Color.Transparent;
            this.PRI_oLblVenue.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblVenue.Name = "PRI_oLblVenue";
            // 
            // PRI_oBnCollapse
            // 
            resources.ApplyResources(this.PRI_oBnCollapse, "PRI_oBnCollapse");
            this.PRI_oBnCollapse.Name = "PRI_oBnCollapse";
            this.PRI_oBnCollapse.UseVisualStyleBackColor = true;
            this.PRI_oBnCollapse.Click += this.LblCollapseClicked;
            // 
            // PRI_oLblCollapse
            // 
            resources.ApplyResources(this.PRI_oLblCollapse, "PRI_oLblCollapse");
            this.PRI_oLblCollapse.BackColor = Color.Transparent;
            this.PRI_oLblCollapse.Cursor = Cursors.Hand;
            this.PRI_oLblCollapse.LinkColor = Color.RoyalBlue;
            this.PRI_oLblCollapse.Name = "PRI_oLblCollapse";
            this.PRI_oLblCollapse.ShowFocusRect = true;
            this.PRI_oLblCollapse.TabStop = true;
            this.PRI_oLblCollapse.UseCompatibleTextRendering = true;
            this.PRI_oLblCollapse.VisitedLinkColor = Color.RoyalBlue;
            // 
            // PRI_oLblAccount
            // 
            resources.ApplyResources(this.PRI_oLblAccount, "PRI_oLblAccount");
            this.PRI_oLblAccount.BackColor = Color.Transparent;
            this.PRI_oLblAccount.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblAccount.Name = "PRI_oLblAccount";
            this.PRI_oLblAccount.Click += this.LblCollapseClicked;
            // 
            // PRI_oGpAccount
            // 
            this.PRI_oGpAccount.Angle = 90;
            this.PRI_oGpAccount.BackColor = Color.Transparent;
            this.PRI_oGpAccount.BellShape = false;
            this.PRI_oGpAccount.BorderColor = Color.Gray;
            this.PRI_oGpAccount.Controls.Add(this.PRI_oCbAccounts);
            this.PRI_oGpAccount.GradientColor1 = Color.Empty;
            this.PRI_oGpAccount.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpAccount, "PRI_oGpAccount");
            this.PRI_oGpAccount.ManualRepaint = false;
            this.PRI_oGpAccount.Name = "PRI_oGpAccount";
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.AutoDropDown = true;
            this.PRI_oCbAccounts.IsNullable = false;
            resources.ApplyResources(this.PRI_oCbAccounts, "PRI_oCbAccounts");
            this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            this.PRI_oCbAccounts.Sorted = true;
            this.PRI_oCbAccounts.SelectionChangeCommitted += this.CbAccountCommitted;
            this.PRI_oCbAccounts.Leave += this.CbAccLeave;
            // 
            // PRI_oGpVenue
            // 
            this.PRI_oGpVenue.Angle = 90;
            this.PRI_oGpVenue.BackColor = Color.Transparent;
            this.PRI_oGpVenue.BellShape = false;
            this.PRI_oGpVenue.BorderColor = Color.Gray;
            this.PRI_oGpVenue.Controls.Add(this.PRI_oCbVenue2);
            this.PRI_oGpVenue.GradientColor1 = Color.Empty;
            this.PRI_oGpVenue.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpVenue, "PRI_oGpVenue");
            this.PRI_oGpVenue.ManualRepaint = false;
            this.PRI_oGpVenue.Name = "PRI_oGpVenue";
            // 
            // PRI_oCbVenue2
            // 
            resources.ApplyResources(this.PRI_oCbVenue2, "PRI_oCbVenue2");
            this.PRI_oCbVenue2.AutoDropDown = true;
            this.PRI_oCbVenue2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PRI_oCbVenue2.IsNullable = false;
            this.PRI_oCbVenue2.Name = "PRI_oCbVenue2";
            this.PRI_oCbVenue2.Sorted = true;
            // 
            // PRI_oLblUserTag
            // 
            resources.ApplyResources(this.PRI_oLblUserTag, "PRI_oLblUserTag");
            this.PRI_oLblUserTag.BackColor = Color.Transparent;
            this.PRI_oLblUserTag.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblUserTag.Name = "PRI_oLblUserTag";
            // 
            // PRI_oGpUserTag
            // 
            this.PRI_oGpUserTag.Angle = 90;
            this.PRI_oGpUserTag.BackColor = Color.Transparent;
            this.PRI_oGpUserTag.BellShape = false;
            this.PRI_oGpUserTag.BorderColor = Color.Gray;
            this.PRI_oGpUserTag.Controls.Add(this.PRI_oCbUserTag);
            this.PRI_oGpUserTag.Controls.Add(this.PRI_oLblUserTagSaveDel);
            this.PRI_oGpUserTag.Controls.Add(this.PRI_oChkUserTag);
            this.PRI_oGpUserTag.GradientColor1 = Color.Empty;
            this.PRI_oGpUserTag.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpUserTag, "PRI_oGpUserTag");
            this.PRI_oGpUserTag.ManualRepaint = false;
            this.PRI_oGpUserTag.Name = "PRI_oGpUserTag";
            // 
            // PRI_oCbUserTag
            // 
            this.PRI_oCbUserTag.AutoDropDown = false;
            this.PRI_oCbUserTag.BackColor = SystemColors.Window;
            resources.ApplyResources(this.PRI_oCbUserTag, "PRI_oCbUserTag");
            this.PRI_oCbUserTag.ForeColor = SystemColors.WindowText;
            this.PRI_oCbUserTag.IsNullable = false;
            this.PRI_oCbUserTag.Name = "PRI_oCbUserTag";
            this.PRI_oCbUserTag.Sorted = true;
            this.PRI_oCbUserTag.DropDownClosed += this.CbUserTagTextChanged;
            this.PRI_oCbUserTag.TextChanged += this.CbUserTagTextChanged;
            // 
            // PRI_oLblUserTagSaveDel
            // 
            resources.ApplyResources(this.PRI_oLblUserTagSaveDel, "PRI_oLblUserTagSaveDel");
            this.PRI_oLblUserTagSaveDel.BackColor = Color.Transparent;
            this.PRI_oLblUserTagSaveDel.LinkColor = Color.PaleTurquoise;
            this.PRI_oLblUserTagSaveDel.Name = "PRI_oLblUserTagSaveDel";
            this.PRI_oLblUserTagSaveDel.ShowFocusRect = false;
            this.PRI_oLblUserTagSaveDel.TabStop = true;
            this.PRI_oLblUserTagSaveDel.VisitedLinkColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblUserTagSaveDel.OnEnterPressed += this.LblUserTagSaveDelEnterPressed;
            this.PRI_oLblUserTagSaveDel.MouseUp += this.LblUserTagSaveDelMouseUp;
            // 
            // PRI_oChkUserTag
            // 
            resources.ApplyResources(this.PRI_oChkUserTag, "PRI_oChkUserTag");
            this.PRI_oChkUserTag.ForeColor = Color.White;
            this.PRI_oChkUserTag.Name = "PRI_oChkUserTag";
            this.PRI_oChkUserTag.CheckedChanged += this.ChkUserTagCheckedChanged;
            // 
            // PRI_oGpRoute
            // 
            this.PRI_oGpRoute.Angle = 90;
            this.PRI_oGpRoute.BackColor = Color.Transparent;
            this.PRI_oGpRoute.BellShape = false;
            this.PRI_oGpRoute.BorderColor = Color.Gray;
            this.PRI_oGpRoute.Controls.Add(this.PRI_oCbRoute);
            this.PRI_oGpRoute.GradientColor1 = Color.Empty;
            this.PRI_oGpRoute.GradientColor2 = Color.Empty;
            resources.ApplyResources(this.PRI_oGpRoute, "PRI_oGpRoute");
            this.PRI_oGpRoute.ManualRepaint = false;
            this.PRI_oGpRoute.Name = "PRI_oGpRoute";
            // 
            // PRI_oCbRoute
            // 
            this.PRI_oCbRoute.AutoDropDown = true;
            this.PRI_oCbRoute.BackColor = SystemColors.Window;
            this.PRI_oCbRoute.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.PRI_oCbRoute, "PRI_oCbRoute");
            this.PRI_oCbRoute.ForeColor = SystemColors.WindowText;
            this.PRI_oCbRoute.IsNullable = false;
            this.PRI_oCbRoute.Name = "PRI_oCbRoute";
            this.PRI_oCbRoute.Sorted = true;
            this.PRI_oCbRoute.SelectionChangeCommitted += this.CbRouteSelectionCommitted;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Angle = 90;
            this.PRI_oPnlBottom.BackColor = Color.Transparent;
            resources.ApplyResources(this.PRI_oPnlBottom, "PRI_oPnlBottom");
            this.PRI_oPnlBottom.BellShape = false;
            this.PRI_oPnlBottom.BorderColor = Color.Empty;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnCollapse2);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblAcc);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblAccount2);
            this.PRI_oPnlBottom.GradientColor1 = Color.Empty;
            this.PRI_oPnlBottom.GradientColor2 = Color.Empty;
            this.PRI_oPnlBottom.ManualRepaint = true;
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            // 
            // PRI_oBnCollapse2
            // 
            resources.ApplyResources(this.PRI_oBnCollapse2, "PRI_oBnCollapse2");
            this.PRI_oBnCollapse2.BackColor = SystemColors.Control;
            this.PRI_oBnCollapse2.Name = "PRI_oBnCollapse2";
            this.PRI_oBnCollapse2.UseVisualStyleBackColor = true;
            this.PRI_oBnCollapse2.Click += this.LblCollapseClicked;
            // 
            // PRI_oLblAcc
            // 
            resources.ApplyResources(this.PRI_oLblAcc, "PRI_oLblAcc");
            this.PRI_oLblAcc.BackColor = Color.Transparent;
            this.PRI_oLblAcc.Cursor = Cursors.Hand;
            this.PRI_oLblAcc.LinkBehavior = LinkBehavior.HoverUnderline;
            this.PRI_oLblAcc.LinkColor = Color.White;
            this.PRI_oLblAcc.Name = "PRI_oLblAcc";
            this.PRI_oLblAcc.ShowFocusRect = true;
            this.PRI_oLblAcc.TabStop = true;
            this.PRI_oLblAcc.UseCompatibleTextRendering = true;
            this.PRI_oLblAcc.VisitedLinkColor = Color.RoyalBlue;
            this.PRI_oLblAcc.Click += this.LblAccClick;
            // 
            // PRI_oLblAccount2
            // 
            resources.ApplyResources(this.PRI_oLblAccount2, "PRI_oLblAccount2");
            this.PRI_oLblAccount2.BackColor = Color.Transparent;
            this.PRI_oLblAccount2.ForeColor = Color.LightSkyBlue;
            this.PRI_oLblAccount2.Name = "PRI_oLblAccount2";
            // 
            // PRI_oLblMore3
            // 
            resources.ApplyResources(this.PRI_oLblMore3, "PRI_oLblMore3");
            this.PRI_oLblMore3.BackColor = Color.Transparent;
            this.PRI_oLblMore3.Cursor = Cursors.Hand;
            this.PRI_oLblMore3.LinkColor = Color.RoyalBlue;
            this.PRI_oLblMore3.Name = "PRI_oLblMore3";
            this.PRI_oLblMore3.ShowFocusRect = true;
            this.PRI_oLblMore3.TabStop = true;
            this.PRI_oLblMore3.UseCompatibleTextRendering = true;
            this.PRI_oLblMore3.VisitedLinkColor = Color.RoyalBlue;
            this.PRI_oLblMore3.OnEnterPressed += this.LblParamEnterPressed;
            this.PRI_oLblMore3.MouseUp += this.LblParamMouseUp;
            // 
            // PRI_oLblMore4
            // 
            resources.ApplyResources(this.PRI_oLblMore4, "PRI_oLblMore4");
            this.PRI_oLblMore4.BackColor = Color.Transparent;
            this.PRI_oLblMore4.Cursor = Cursors.Hand;
            this.PRI_oLblMore4.LinkColor = Color.LightSkyBlue;
            this.PRI_oLblMore4.Name = "PRI_oLblMore4";
            this.PRI_oLblMore4.ShowFocusRect = true;
            this.PRI_oLblMore4.TabStop = true;
            this.PRI_oLblMore4.UseCompatibleTextRendering = true;
            this.PRI_oLblMore4.VisitedLinkColor = Color.RoyalBlue;
            this.PRI_oLblMore4.OnEnterPressed += this.LblParamEnterPressed;
            this.PRI_oLblMore4.MouseUp += this.LblParamMouseUp;
            // 
            // PRI_oPnlGridCover
            // 
            resources.ApplyResources(this.PRI_oPnlGridCover, "PRI_oPnlGridCover");
            this.PRI_oPnlGridCover.Name = "PRI_oPnlGridCover";
            // 
            // TradableForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.PRI_oPnlGridCover);
            this.Controls.Add(this.PRI_oPnlControls);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.Controls.Add(this.PRI_oLblMore3);
            this.Header = true;
            this.Name = "TradableForm";
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oLblMore3, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlControls, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlGridCover, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((ISupportInitialize)this.PRI_oSbpINT).EndInit();
            ((ISupportInitialize)this.PRI_oSbpBRD).EndInit();
            ((ISupportInitialize)this.PRI_oSbpRMS).EndInit();
            ((ISupportInitialize)this.PRI_oSbpText).EndInit();
            ((ISupportInitialize)this.PRI_oSbpDiv).EndInit();
            ((ISupportInitialize)this.PRI_oSbpHIS).EndInit();
            this.PRI_oPnlControls.ResumeLayout(false);
            this.PRI_oPnlControls.PerformLayout();
            this.PRI_oPnlAccOther.ResumeLayout(false);
            this.PRI_oPnlAccOther.PerformLayout();
            this.PRI_oGpPriceType.ResumeLayout(false);
            this.PRI_oGpPriceType.PerformLayout();
            this.PRI_oGpSettings.ResumeLayout(false);
            this.PRI_oGpSettings.PerformLayout();
            this.PRI_oGpDuration.ResumeLayout(false);
            this.PRI_oGpQty.ResumeLayout(false);
            this.PRI_oGpMaxShow.ResumeLayout(false);
            this.PRI_oGpMaxShow.PerformLayout();
            this.PRI_oGpAccount.ResumeLayout(false);
            this.PRI_oGpVenue.ResumeLayout(false);
            this.PRI_oGpUserTag.ResumeLayout(false);
            this.PRI_oGpUserTag.PerformLayout();
            this.PRI_oGpRoute.ResumeLayout(false);
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs when the user commits an account choice. It resolves the account key, updates the
        /// account link, and reloads the exchange-level combos only when the exchange key changes.
        /// </summary>
        protected virtual void CbAccountCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                // An empty selection maps to a null key. Otherwise PRI_oComboAcc converts the
                // display string to a key.
                string accKey = MainFrame.IsEmpty(this.PRI_oCbAccounts.SelectedItem as string) ? null : this.PRI_oComboAcc.GetKey(this.PRI_oCbAccounts.SelectedItem as string);
                // Committing the same account again returns before any link or key work.
                if (accKey == this.PRI_sAccKey)
                {
                    return;
                }

                this.PRI_sAccKey = accKey;

                // The link mirrors the combo text, and a grey "Account" is shown when that text is
                // empty.
                if (!MainFrame.IsEmpty(this.PRI_oCbAccounts.Text))
                {
                    this.PRI_oLblAcc.Text = this.PRI_oCbAccounts.Text;
                    if (this.PRI_oLblAcc.LinkColor != Color.White)
                    {
                        this.PRI_oLblAcc.LinkColor = Color.White;
                    }
                }
                else
                {
                    this.PRI_oLblAcc.Text = "Account";
                    this.PRI_oLblAcc.LinkColor = Color.WhiteSmoke;
                }

                this.SetIBId(EZPlaceOrder.GetIBId(this.PRI_sAccKey));
                // The exchange key is built only from the FCM ID, the IB id and the exchange. So
                // switching to an account under the same IB id gives the same key and skips
                // reloading durations, routes and venue.
                if (!this.SetExchKey(this.PRI_sExchange))
                {
                    return;
                }

                // Unlike PopulateExchangeLevel, no saved duration or max-show state is reapplied
                // here. The selection left by PopulateDurations stands.
                EZPlaceOrder.PopulateDurations(this.PRI_sExchKey, this.PRI_oCbDuration, true);
                EZPlaceOrder.PopulateRoutes(this.PRI_sExchKey, this.PRI_oCbRoute, this.PRI_oGpRoute, this.PRI_oLblRoute, false);
                // PopulateVenue reads the route combo's text, so it has to run after
                // PopulateRoutes has refilled that combo.
                EZPlaceOrder.PopulateVenue(this.PRI_sExchange, this.PRI_oCbRoute.Text, this.PRI_oCbVenue2, this.PRI_oGpVenue, this.PRI_oLblVenue);
                // This runs last because it reads the duration text that PopulateDurations has
                // just set.
                this.EnDisMaxShowQty();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Holds the IB id used to build exchange keys. A null argument clears it, and SetExchKey
        /// and GetExchKey then produce null keys.
        /// </summary>
        protected void SetIBId(string sIBId)
        {
            try
            {
                // Assignment is skipped when the IB id is unchanged.
                if (sIBId == this.PRI_sIBId)
                {
                    return;
                }

                this.PRI_sIBId = sIBId;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Moves PRI_oLblMore3 onto a new owner-drawn status-bar panel inserted right after the
        /// divider panel. Calling it again would insert a second panel and add a second DrawItem
        /// subscription.
        /// </summary>
        protected virtual void AddDefOrder()
        {
            try
            {
                // Width is the link label's width plus 3 pixels, leaving room for the 2-pixel
                // offset applied while order defaults are shown.
                this.PRI_oSbpMore = new StatusBarPanel
                {
                    AutoSize = StatusBarPanelAutoSize.None,
                    Width = this.PRI_oLblMore3.Width + 3,
                    Alignment = HorizontalAlignment.Left,
                    MinWidth = 0,
                    BorderStyle = StatusBarPanelBorderStyle.None
                };

                // The panel goes directly after the divider panel. If PRI_oSbpDiv is not in the
                // collection, IndexOf gives -1 and the panel lands at index 0.
                this.PRI_oSbMain.Panels.Insert(
                    this.PRI_oSbMain.Panels.IndexOf(this.PRI_oSbpDiv) + 1,
                    this.PRI_oSbpMore);

                this.PRI_oSbpMore.AutoSize = StatusBarPanelAutoSize.None;
                // Owner draw makes the status bar raise DrawItem for this panel. SbMain_DrawItem
                // uses that event to place PRI_oLblMore3 inside it.
                this.PRI_oSbpMore.Style = StatusBarPanelStyle.OwnerDraw;
                this.AddDividerToPanel(this.PRI_oSbpMore);

                // Moves the link from the form into the status bar's own control collection, so it
                // can sit over the new panel.
                this.PRI_oSbMain.Controls.Add(this.PRI_oLblMore3);

                // From here on, every status-bar repaint repositions the link, so invalidating
                // PRI_oSbMain is how the link gets moved.
                this.PRI_oSbMain.DrawItem += this.SbMain_DrawItem;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void PositionOrderDefaults()
        {
        }

        /// <summary>
        /// Flips the order-defaults area between shown and hidden. It keeps both link texts, the
        /// Tag marker, the panel visibility and the collapse-button positions in step.
        /// </summary>
        protected virtual void ToggleParams()
        {
            try
            {
                // Shown or hidden state is not kept in a field. It is read from PRI_oLblMore3's
                // key text, so both link texts must stay exactly "Show Order Defaults" or "Hide
                // Order Defaults".
                if (GetKeyText(this.PRI_oLblMore3) == "Show Order Defaults")
                {
                    // we are showing
                    this.PRI_oLblMore3.Text = "Hide Order Defaults";
                    this.PRI_oLblMore4.Text = "Hide Order Defaults";
                    // The Tag marks the shown state: string.Empty when shown, null when hidden.
                    // SbMain_DrawItem uses it to pick the label's x offset.
                    this.PRI_oLblMore3.Tag = string.Empty;

                    this.PositionOrderDefaults();

                    // Showing restores whichever layout was active: the bottom bar if collapsed,
                    // otherwise the full controls panel.
                    if (this.PRI_bCollapsed)
                    {
                        this.PRI_oPnlBottom.Visible = true;
                    }
                    else
                    {
                        this.PRI_oPnlControls.Visible = true;
                    }

                    // The accounts combo goes back into the account group only when collapsing has
                    // taken it out and MoveAccount has not run. Position and width match the
                    // expand branch of ToggleCollapsed.
                    if (this.PRI_oGpAccount.Controls.Count == 0 && !this.PRI_bMovedAccount)
                    {
                        this.PRI_oGpAccount.Controls.Add(this.PRI_oCbAccounts);
                        this.PRI_oCbAccounts.Left = this.PRI_oCbVenue2.Left + 1;
                        this.PRI_oCbAccounts.Top = this.PRI_oCbVenue2.Top;
                        this.PRI_oCbAccounts.Width = 201;
                        this.PRI_oCbAccounts.Visible = true;
                    }

                    this.PRI_oPnlGridCover.BringToFront();

                }
                else
                {
                    // we are hiding
                    this.PRI_oLblMore3.Text = "Show Order Defaults";
                    this.PRI_oLblMore4.Text = "Show Order Defaults";
                    this.PRI_oLblMore3.Tag = null;
                    this.PRI_oPnlBottom.Visible = false;
                    this.PRI_oPnlControls.Visible = false;
                    // Hiding also clears the collapsed flag, so the next show uses the full
                    // controls panel rather than the bottom bar.
                    this.PRI_bCollapsed = false;
                }

                // The repaint reruns SbMain_DrawItem, which moves PRI_oLblMore3 according to the
                // Tag just set.
                this.PRI_oSbMain.Invalidate();
                // Button positions are recomputed from the current form width and bottom-bar
                // width.
                this.PositionCollapseButtons();
                LocalizeControl2(this.PRI_oLblMore3, false, true);
                LocalizeControl2(this.PRI_oLblMore4, false, true);
                // LinkArea is reset after localizing because the translated text can differ in
                // length from the text set above. A stale area would leave part of the label
                // unclickable.
                this.PRI_oLblMore3.LinkArea = new LinkArea(0, this.PRI_oLblMore3.Text.Length);
                this.PRI_oLblMore4.LinkArea = new LinkArea(0, this.PRI_oLblMore4.Text.Length);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Relocalizes both order-defaults links before the base form handles the language change.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                LocalizeControl2(this.PRI_oLblMore3, false, false);
                LocalizeControl2(this.PRI_oLblMore4, false, false);
                base.OnSelectLanguage();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Used by FrmLoad to show order defaults without toggling. Unlike the show branch of
        /// ToggleParams, it does not put the combo back into the account group, reposition the
        /// collapse buttons or reset the LinkArea values.
        /// </summary>
        private void ShowOrderDefaults()
        {
            try
            {
                this.PRI_oLblMore3.Text = "Hide Order Defaults";
                this.PRI_oLblMore4.Text = "Hide Order Defaults";
                this.PRI_oLblMore3.Tag = string.Empty;

                this.PositionOrderDefaults();

                if (this.PRI_bCollapsed)
                {
                    this.PRI_oPnlBottom.Visible = true;
                }
                else
                {
                    this.PRI_oPnlControls.Visible = true;
                }

                // The combo is made visible wherever it currently sits.
                this.PRI_oCbAccounts.Visible = true;
                this.PRI_oSbMain.Invalidate();
                LocalizeControl2(this.PRI_oLblMore3, false, false);
                LocalizeControl2(this.PRI_oLblMore4, false, false);
                this.PRI_oPnlGridCover.BringToFront();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void LblParamClick(object oSender, LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                this.ToggleParams();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Right-aligns each collapse button within its own container. The first is measured
        /// against the form's client width and the second against the bottom bar's width.
        /// </summary>
        private void PositionCollapseButtons()
        {
            try
            {
                // Both collapse buttons sit 8 pixels in from the right edge. For example, a client
                // width of 600 and a 24-wide button give Left = 568.
                this.PRI_oBnCollapse.Left = this.ClientSize.Width - 8 - this.PRI_oBnCollapse.Width;
                // Example: a bottom bar 500 wide and a button 24 wide give Left = 468.
                this.PRI_oBnCollapse2.Left = this.PRI_oPnlBottom.Width - 8 - this.PRI_oBnCollapse2.Width;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Restores the saved layout after the base load, in this order: order defaults, collapse,
        /// button positions, then the account link for the moved layout.
        /// </summary>
        public override void FrmLoad()
        {
            try
            {
                // Bottom panel then controls panel are brought to front, so the controls panel
                // ends above the bottom bar.
                base.FrmLoad();
                this.PRI_oPnlBottom.BringToFront();
                this.PRI_oPnlControls.BringToFront();

                if (this.PRI_bSvOrderParamsVisible)
                {
                    // Showing comes before collapsing. SetCollapsed then swaps the full panel for
                    // the bottom bar.
                    this.ShowOrderDefaults();
                }

                if (this.PRI_bSvCollapsed)
                {
                    this.SetCollapsed();
                }

                this.PositionCollapseButtons();

                // In the moved layout the combo is hidden and the account appears as a link. If
                // the saved settings say to hide the account id, the link is hidden as well.
                if (this.PRI_bMovedAccount)
                {
                    // The link text follows the same rule as CbAccLeave: the combo text, or a grey
                    // "Account" when that text is empty.
                    if (MainFrame.IsEmpty(this.PRI_oCbAccounts.Text))
                    {
                        this.PRI_oLblAcc.Text = "Account";
                        this.PRI_oLblAcc.LinkColor = Color.WhiteSmoke;
                    }
                    else
                    {
                        this.PRI_oLblAcc.Text = this.PRI_oCbAccounts.Text;
                        if (this.PRI_oLblAcc.LinkColor != Color.White)
                        {
                            this.PRI_oLblAcc.LinkColor = Color.White;
                        }
                    }
                    this.PRI_oCbAccounts.Visible = false;

                    if (!this.PRI_bSvHideAccId)
                    {
                        this.PRI_oLblAcc.Visible = true;
                    }
                    else
                    {
                        this.PRI_oLblAcc.Visible = false;
                    } 
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Gives both header panels the same tiled background before the base class loads its
        /// icons.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                this.PRI_oPnlBottom.ManualRepaint = true;
                this.PRI_oPnlControls.ManualRepaint = true;

                // Each panel gets its own Bitmap from a separate resource stream.
                this.PRI_oPnlBottom.BackgroundImage =
                    new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream(
                        "gallero.src.com.welteno.gallero.Images.General.PNG.Header_Tiled_Light2.png"));
                this.PRI_oPnlControls.BackgroundImage =
                    new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream(
                        "gallero.src.com.welteno.gallero.Images.General.PNG.Header_Tiled_Light2.png"));

                // If a resource stream is missing, building its Bitmap throws. The exception is
                // logged and this base call is skipped.
                base.LoadIcons();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Takes an exchange key and refills the route combo only when that key is the one this
        /// form is using.
        /// </summary>
        public void UpdateRoute(string sExchKey)
        {
            try
            {
                // Only refreshes for the exchange key this form currently uses. Notifications for
                // other keys, or any arriving before a key exists, are ignored.
                if (string.IsNullOrEmpty(this.PRI_sExchKey))
                {
                    return;
                }
                if (this.PRI_sExchKey != sExchKey)
                {
                    return;
                }

                // The commit handler is detached while the routes refill and re-attached
                // afterwards, so its venue reload does not run from this refresh.
                this.PRI_oCbRoute.SelectionChangeCommitted -= this.CbRouteSelectionCommitted;
                // Unlike the other route reloads, no label is passed and the venue combo is left
                // as it was.
                EZPlaceOrder.PopulateRoutes(this.PRI_sExchKey, this.PRI_oCbRoute, this.PRI_oGpRoute, null, true);
                this.PRI_oCbRoute.SelectionChangeCommitted += this.CbRouteSelectionCommitted;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Forces a full exchange-level refresh when the given key matches the current one. An
        /// empty current key makes it return without doing anything.
        /// </summary>
        public void UpdateExchange(string sExchKey)
        {
            try
            {
                if (MainFrame.IsEmpty(this.PRI_sExchKey))
                {
                    return;
                }

                if (this.PRI_sExchKey != sExchKey)
                {
                    return;
                }

                // bForce skips the SetExchKey change check, so the combos are refilled even though
                // the key is the same.
                this.PopulateExchangeLevel(true);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Ties the size box directly to the checkbox. A disabled checkbox raises no Click, so this
        /// runs only while EnDisMaxShowQty has left the checkbox enabled.
        /// </summary>
        private void ChkMaxShowClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oNmMaxShowQty.Enabled = this.PRI_oChkMaxShowQty.Checked;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Delegates to the base class and only adds logging of any exception.
        /// </summary>
        protected override void AddToGrids(GridEx oGrid)
        {
            try
            {
                base.AddToGrids(oGrid);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Delegates to the base class and only adds logging of any exception.
        /// </summary>
        protected override void ApplyBackColor(Control oControl, Color oColor)
        {
            try
            {
                base.ApplyBackColor(oControl, oColor);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A new duration can change whether max show is allowed, so the check reruns on every
        /// committed choice.
        /// </summary>
        protected void CbDurationCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                this.EnDisMaxShowQty();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Example: if MainFrame allows max show and the checkbox is unticked, the checkbox is
        /// enabled, the size box is disabled and true is returned. On an exception, false is
        /// returned after logging.
        /// </summary>
        protected bool EnDisMaxShowQty()
        {
            try
            {
                // The numeric box is enabled only when max show is allowed and its checkbox is
                // ticked. The return value lets PopulateExchangeLevel decide whether to restore
                // saved max-show settings.
                var enDisMaxShowQty = MainFrame.EnDisMaxShowQty(true, this.PRI_oCbDuration.Text, this.PRI_oRdLimit.Checked ? "Limit" : "Market");
                this.PRI_oChkMaxShowQty.Enabled = enDisMaxShowQty;
                this.PRI_oNmMaxShowQty.Enabled = enDisMaxShowQty && this.PRI_oChkMaxShowQty.Checked;
                return enDisMaxShowQty;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// Any mouse button released over the link toggles, because the button is never checked.
        /// </summary>
        private void LblParamMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.ToggleParams();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Keyboard path to the same toggle, raised by the link's OnEnterPressed event.
        /// </summary>
        private void LblParamEnterPressed()
        {
            try
            {
                this.ToggleParams();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Reapplies the global quantity-box option, which the constructor read only once, before
        /// the base class updates its own settings.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                this.PRI_oNmQty.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;
                base.UpdateSettings();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Returns the displayed route text directly, with no exception handling.
        /// </summary>
        protected string GetRoute()
        {
            return this.PRI_oCbRoute.Text;
        }

        /// <summary>
        /// Example: for a token whose first field is "BATS", the result is whatever PRI_oCbVenue2
        /// shows, not "BATS" itself.
        /// </summary>
        protected string GetVenueFromToken(string sToken)
        {
            try
            {
                string sVenue = MainFrame.getMarketField(sToken, 0);
                // A venue is returned only when the token's first market field is one of these
                // six. Otherwise, or on any exception, null is returned without logging.
                if (sVenue == "ARCA" || sVenue == "BATS" || sVenue == "BYX" || sVenue == "EDGX" || sVenue == "CBOE" || sVenue == "CBSX")
                {
                    sVenue = this.PRI_oCbVenue2.Text;
                }
                else
                {
                    sVenue = null;
                }

                return sVenue;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Refills durations, routes and venue for the current exchange key, then reapplies the
        /// saved duration and max-show settings. Without bForce it first recomputes the key and
        /// stops if the key has not changed.
        /// </summary>
        protected virtual void PopulateExchangeLevel(bool bForce = false)
        {
            try
            {
                if (!bForce && !this.SetExchKey(this.PRI_sExchange))
                {
                    return;
                }

                // The order matters: durations must be filled before the saved one is selected,
                // and routes must be filled before venue reads the route text.
                EZPlaceOrder.PopulateDurations(this.PRI_sExchKey, this.PRI_oCbDuration, false);
                EZPlaceOrder.PopulateRoutes(this.PRI_sExchKey, this.PRI_oCbRoute, this.PRI_oGpRoute, this.PRI_oLblRoute,
                    false);
                EZPlaceOrder.PopulateVenue(this.PRI_sExchange, this.PRI_oCbRoute.Text, this.PRI_oCbVenue2, this.PRI_oGpVenue,
                    this.PRI_oLblVenue);

                // A stored duration is applied, and the saved max-show state is restored only if
                // EnDisMaxShowQty allows max show for that duration and price type.
                // PRI_mSvUseMaxShow is reset to -1 after use, so the saved size is applied once. A
                // later exchange change keeps whatever size the user has typed since.
                if (!MainFrame.IsEmpty(this.PRI_sSvDuration))
                {
                    this.PRI_oCbDuration.SelectedItem = this.PRI_sSvDuration;
                    if (this.EnDisMaxShowQty())
                    {
                        // The saved checkbox state is applied even when it is false, so an
                        // unticked saved state clears a current tick.
                        this.PRI_oChkMaxShowQty.Checked = this.PRI_bSvUseMaxShow;
                        if (this.PRI_bSvUseMaxShow)
                        {
                            this.PRI_oNmMaxShowQty.Enabled = true;
                            if (this.PRI_mSvUseMaxShow != -1)
                            {
                                this.PRI_oNmMaxShowQty.Value = this.PRI_mSvUseMaxShow;
                                this.PRI_mSvUseMaxShow = -1;
                            }
                        }
                    }
                }

                // If nothing is selected (-1) the first duration is taken and max show is
                // rechecked against it. With no items the combo stays unselected.
                if (this.PRI_oCbDuration.SelectedIndex == -1 && this.PRI_oCbDuration.Items.Count > 0)
                {
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // EnDisMaxShowQty is called explicitly.
                    this.PRI_oCbDuration.SelectedIndex = 0;
                    this.EnDisMaxShowQty();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Example: calling with "X" and then "X" again does nothing the second time. Calling with
        /// "X" and then "Y" stores "Y" and refills the combos if "Y" yields a different key.
        /// </summary>
        protected virtual void AssignDuration(string sExchange)
        {
            try
            {
                // Only a change of exchange name triggers work. PopulateExchangeLevel(false) then
                // also returns early when the derived key has not changed.
                if (this.PRI_sExchange == sExchange)
                {
                    return;
                }

                this.PRI_sExchange = sExchange;

                this.PopulateExchangeLevel(false);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Owner-draw handler that paints nothing. For the order-defaults panel it only moves the
        /// link into the panel's bounds, so bounds at X 300, Y 2 place the shown link at (302, 3).
        /// </summary>
        private void SbMain_DrawItem(object oSender, StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
                if (oArgs.Panel == this.PRI_oSbpMore)
                {
                    // Shown state (Tag non-null) shifts the label 2 pixels right of the panel's
                    // left edge. Hidden state places it at the edge. Both sit 1 pixel below the
                    // top.
                    if (this.PRI_oLblMore3.Tag != null)
                    {
                        this.PRI_oLblMore3.Location = new Point(oArgs.Bounds.X + 2, oArgs.Bounds.Y + 1);
                    }
                    else
                    {
                        this.PRI_oLblMore3.Location = new Point(oArgs.Bounds.X, oArgs.Bounds.Y + 1);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A route chosen by the user reloads the venue list for the current exchange and that
        /// route.
        /// </summary>
        private void CbRouteSelectionCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                EZPlaceOrder.PopulateVenue(
                    this.PRI_sExchange,
                    this.PRI_oCbRoute.Text,
                    this.PRI_oCbVenue2,
                    this.PRI_oGpVenue,
                    this.PRI_oLblVenue);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Only the link's visibility is set here. Its Save or Delete text stays as
        /// EnDisUserTagSaveDel last left it.
        /// </summary>
        private void ChkUserTagCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oCbUserTag.Visible = this.PRI_oChkUserTag.Checked;
                // The link shows only while the tag combo is visible and holds text.
                if (!string.IsNullOrEmpty(this.PRI_oCbUserTag.Text) && this.PRI_oChkUserTag.Checked)
                {
                    this.PRI_oLblUserTagSaveDel.Visible = true;
                }
                else
                {
                    this.PRI_oLblUserTagSaveDel.Visible = false;
                }
                this.PRI_oGpUserTag.Invalidate();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Mouse path into the same save-or-delete action as Enter. Release of any mouse button
        /// triggers it.
        /// </summary>
        private void LblUserTagSaveDelMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.LblUserTagSaveDelEnterPressed();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void LblUserTagSaveDelEnterPressed()
        {
            try
            {
                // Any link text other than "Save" deletes. EnDisUserTagSaveDel keeps the text at
                // exactly "Save" or "Delete". The combo list itself is updated through the
                // OrderStore events, not here.
                if (this.PRI_oLblUserTagSaveDel.Text == "Save")
                {
                    OrderStore.AddUserTag(this.PRI_oCbUserTag.Text);
                }
                else
                {
                    OrderStore.DeleteUserTag(this.PRI_oCbUserTag.Text);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Adds a tag that OrderStore has announced. The combo is Sorted, so the new item lands in
        /// order. The link is then re-evaluated, so a tag that has just been saved flips from Save
        /// to Delete.
        /// </summary>
        private void OnUserTagAdded(string sItem)
        {
            try
            {
                PRI_oCbUserTag.Items.Add(sItem);
                this.EnDisUserTagSaveDel();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Removes both static handlers before base cleanup. While subscribed, the static events
        /// keep a reference to this form.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                OrderStore.OnUserTagAdded -= this.OnUserTagAdded;
                OrderStore.OnUserTagDeleted -= this.OnUserTagDeleted;

                base.UnSubscribeOnClose();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }


        /// <summary>
        /// Removes a tag that OrderStore reports deleted. Items.Remove ignores a tag that is not in
        /// the list.
        /// </summary>
        private void OnUserTagDeleted(string sItem)
        {
            try
            {
                // If the deleted tag is the current text, the text is cleared. EnDisUserTagSaveDel
                // then hides the link because the text is empty.
                PRI_oCbUserTag.Items.Remove(sItem);
                if (this.PRI_oCbUserTag.Text == sItem)
                {
                    this.PRI_oCbUserTag.Text = string.Empty;
                }
                this.EnDisUserTagSaveDel();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Replaces the list with the keys currently held in OrderStore.PUB_oOrderUserTags.
        /// </summary>
        private void PopulateUserTags()
        {
            try
            {
                // Clearing first means a repeated call does not duplicate entries.
                this.PRI_oCbUserTag.Items.Clear();
                // The array is sized from Count before the keys are copied into it. Sorted is set
                // after AddRange so the loaded tags are ordered.
                var strArr = new string[OrderStore.PUB_oOrderUserTags.Count];
                OrderStore.PUB_oOrderUserTags.Keys.CopyTo(strArr, 0);
                this.PRI_oCbUserTag.Items.AddRange(strArr);
                this.PRI_oCbUserTag.Sorted = true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Example: typing "abc" while OrderStore holds no "abc" shows Save. Once "abc" is among
        /// OrderStore's tags, the next call shows Delete.
        /// </summary>
        private void EnDisUserTagSaveDel()
        {
            try
            {
                // An empty tag text hides the link. Otherwise the link offers Save for a tag not
                // yet in OrderStore and Delete for one already stored.
                if (MainFrame.IsOriginallyEmpty(this.PRI_oCbUserTag.Text))
                {
                    this.PRI_oLblUserTagSaveDel.Visible = false;
                    return;
                }

                if (!OrderStore.PUB_oOrderUserTags.ContainsKey(this.PRI_oCbUserTag.Text))
                {
                    this.PRI_oLblUserTagSaveDel.Visible = true;
                    if (this.PRI_oLblUserTagSaveDel.Text != "Save")
                    {
                        this.PRI_oLblUserTagSaveDel.Text = "Save";
                    }
                }
                else
                {
                    this.PRI_oLblUserTagSaveDel.Visible = true;
                    if (this.PRI_oLblUserTagSaveDel.Text != "Delete")
                    {
                        this.PRI_oLblUserTagSaveDel.Text = "Delete";
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Shared by TextChanged and DropDownClosed, so both typing and picking from the list
        /// refresh the link.
        /// </summary>
        private void CbUserTagTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                this.EnDisUserTagSaveDel();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Wired to both collapse buttons and to the account caption label, so any of them flips
        /// the collapsed state.
        /// </summary>
        private void LblCollapseClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                this.ToggleCollapsed();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Unlike ToggleCollapsed this always collapses, and it also marks order defaults as shown.
        /// FrmLoad uses it to restore a saved collapsed layout.
        /// </summary>
        protected void SetCollapsed()
        {
            try
            {
                // Collapsing also marks order defaults as shown, so both links switch to their
                // hide text first.
                this.PRI_oLblMore3.Text = "Hide Order Defaults";
                this.PRI_oLblMore4.Text = "Hide Order Defaults";
                this.PRI_oLblMore3.Tag = string.Empty;

                this.PositionOrderDefaults();
                // Set unconditionally, so calling it while already collapsed only repeats the same
                // placement.
                this.PRI_bCollapsed = true;
                this.PRI_oPnlControls.Visible = false;
                this.PRI_oPnlBottom.Visible = true;

                // Taking the combo out of the account group is what later lets ToggleParams see
                // that group as empty.
                this.PRI_oPnlBottom.Controls.Add(this.PRI_oCbAccounts);
                this.PRI_oCbAccounts.Left = this.PRI_oLblAccount2.Left;
                // Three pixels up aligns the combo with the bottom-bar label it replaces. The link
                // label is then given the same place and a width of 250, so the two can swap in
                // place.
                this.PRI_oCbAccounts.Top = this.PRI_oLblAccount2.Top - 3;
                this.PRI_oCbAccounts.Width = 250;
                
                // This inner try stops a sizing failure from skipping the placement and visibility
                // steps below.
                try
                {
                    // Copying the combo's size gives the link the combo's height, and its width is
                    // then fixed at 250.
                    this.PRI_oLblAcc.Size = this.PRI_oCbAccounts.Size;
                    this.PRI_oLblAcc.Width = 250;
                }
                catch
                {
                    // ignored
                }

                this.PRI_oLblAcc.Left = this.PRI_oCbAccounts.Left;
                this.PRI_oLblAcc.Top = this.PRI_oCbAccounts.Top;

                // A null account key shows the grey "Account" placeholder link. A key whose combo
                // text is empty shows the combo itself so an account can be picked.
                if (this.PRI_sAccKey != null)
                {
                    // A set key shows the combo text in white. The link appears only when that
                    // text is non-empty.
                    this.PRI_oLblAcc.Text = this.PRI_oCbAccounts.Text;
                    if (this.PRI_oLblAcc.LinkColor != Color.White)
                    {
                        this.PRI_oLblAcc.LinkColor = Color.White;
                    }
                    if (!MainFrame.IsEmpty(this.PRI_oCbAccounts.Text))
                    {
                        this.PRI_oCbAccounts.Visible = false;
                        this.PRI_oLblAcc.Visible = true;
                    }
                    else
                    {
                        this.PRI_oCbAccounts.Visible = true;
                        this.PRI_oLblAcc.Visible = false;
                    }
                }
                else
                {
                    this.PRI_oLblAcc.Text = "Account";
                    this.PRI_oCbAccounts.Visible = false;
                    this.PRI_oLblAcc.Visible = true;
                    this.PRI_oLblAcc.LinkColor = Color.WhiteSmoke;
                }

                this.PRI_oSbMain.Invalidate();
                LocalizeControl2(this.PRI_oLblMore3, false, false);
                LocalizeControl2(this.PRI_oLblMore4, false, false);
                this.PRI_oPnlGridCover.BringToFront();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Flips between the full controls panel and the bottom bar and moves the accounts combo to
        /// match. Unlike SetCollapsed, it leaves the order-defaults links, their Tag and the status
        /// bar alone.
        /// </summary>
        protected void ToggleCollapsed()
        {
            try
            {
                if (!this.PRI_bCollapsed) // we need to collapse
                {
                    this.PRI_bCollapsed = true;
                    this.PRI_oPnlControls.Visible = false;
                    this.PRI_oPnlBottom.Visible = true;

                    // Uses the same placement as SetCollapsed: 3 pixels above the bottom-bar
                    // label, width 250.
                    this.PRI_oPnlBottom.Controls.Add(this.PRI_oCbAccounts);
                    this.PRI_oCbAccounts.Left = this.PRI_oLblAccount2.Left;
                    this.PRI_oCbAccounts.Top = this.PRI_oLblAccount2.Top - 3;
                    this.PRI_oCbAccounts.Width = 250;

                    try
                    {
                        this.PRI_oLblAcc.Size = this.PRI_oCbAccounts.Size;
                        this.PRI_oLblAcc.Width = 250;
                    }
                    catch
                    {// ignored
                    }

                    // LinkColor is set to White before the branch. The no-account branch below
                    // overrides it with WhiteSmoke.
                    this.PRI_oLblAcc.Location = this.PRI_oCbAccounts.Location;
                    if (this.PRI_oLblAcc.LinkColor != Color.White)
                    {
                        this.PRI_oLblAcc.LinkColor = Color.White;
                    }
                    if (this.PRI_sAccKey != null)
                    {
                        this.PRI_oLblAcc.Text = this.PRI_oCbAccounts.Text;
                        
                        if (!MainFrame.IsEmpty(this.PRI_oCbAccounts.Text))
                        {
                            this.PRI_oCbAccounts.Visible = false;
                            this.PRI_oLblAcc.Visible = true;
                        }
                        else
                        {
                            this.PRI_oCbAccounts.Visible = true;
                            this.PRI_oLblAcc.Visible = false;
                        }
                    }
                    else
                    {
                        this.PRI_oLblAcc.Text = "Account";
                        this.PRI_oCbAccounts.Visible = false;
                        this.PRI_oLblAcc.Visible = true;
                        this.PRI_oLblAcc.LinkColor = Color.WhiteSmoke;
                    }
                }
                else
                {
                    // Expanding always shows the combo, because the link lives on the bottom bar,
                    // which is now hidden.
                    this.PRI_bCollapsed = false;
                    this.PRI_oPnlControls.Visible = true;
                    this.PRI_oPnlBottom.Visible = false;

                    // Expanding moves the combo back into the account group, lined up with the
                    // venue combo at width 201. This is the same placement ToggleParams uses.
                    this.PRI_oGpAccount.Controls.Add(this.PRI_oCbAccounts);
                    this.PRI_oCbAccounts.Left = this.PRI_oCbVenue2.Left + 1;
                    this.PRI_oCbAccounts.Top = this.PRI_oCbVenue2.Top;
                    this.PRI_oCbAccounts.Width = 201;
                    this.PRI_oCbAccounts.Visible = true;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Puts the link back in place of the combo when focus leaves the combo, so a chosen
        /// account reads as a link again.
        /// </summary>
        private void CbAccLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                // Only the moved or collapsed layouts swap the combo for the link label when focus
                // leaves. In the full layout the combo stays visible.
                if (this.PRI_bMovedAccount || this.PRI_bCollapsed)
                {
                    if (MainFrame.IsEmpty(this.PRI_oCbAccounts.Text))
                    {
                        this.PRI_oLblAcc.Text = "Account";
                        this.PRI_oLblAcc.LinkColor = Color.WhiteSmoke;
                    }
                    else
                    {
                        this.PRI_oLblAcc.Text = this.PRI_oCbAccounts.Text;
                        if (this.PRI_oLblAcc.LinkColor != Color.White)
                        {
                            this.PRI_oLblAcc.LinkColor = Color.White;
                        }
                    }
                    // The combo is hidden even when empty, and the grey "Account" link then
                    // remains the way back to it.
                    this.PRI_oCbAccounts.Visible = false;
                    this.PRI_oLblAcc.Visible = true;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void LblAccClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // This is the reverse of CbAccLeave. It shows and focuses the combo so a different
                // account can be chosen.
                this.PRI_oLblAcc.Visible = false;
                this.PRI_oCbAccounts.Visible = true;
                // Focus moves to the combo, so leaving it later raises Leave and CbAccLeave swaps
                // back.
                this.PRI_oCbAccounts.Select();
                this.PRI_oCbAccounts.Focus();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Captures event *WM_PARENTNOTIFY* in order to un-focus a comboboxex when clicked outside
        /// </summary>
        /// <param name="oMsg">reference to object</param>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                //WM_PARENTNOTIFY = 528
                if (oMsg.Msg == 528)
                {
                    // only mouse clicks (WM_LBUTTONDOWN = 513)
                    if (oMsg.WParam.ToInt32() == 513)
                    {
                        // Example: for a control 100 wide, a click 5 pixels past its right edge
                        // maps to X = 105, which is outside ClientRectangle, so focus is cleared.
                        var oControl = this.ActiveControl;

                        // Do not unfocus if no control is focused or the mouse is in the control
                        if (oControl != null && !oControl.ClientRectangle.Contains(oControl.PointToClient(MousePosition)))
                        {
                            // Clearing ActiveControl takes focus away from the control, so Leave
                            // handlers such as CbAccLeave run.
                            ActiveControl = null;
                        }
                    }
                }
                // The message is always passed on to the base form after the focus check, so
                // normal handling is kept.
                base.WndProc(ref oMsg);
            }
            catch (Exception oExc)
            {
                // An exception anywhere in the try, including in the focus check, is logged here
                // and is not rethrown.
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
    }
}
