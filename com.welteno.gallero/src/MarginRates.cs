/*
 * Shows firm margin rates, one grid row per product and exchange with buy-long and sell-short
 * columns, and lets users of type "1" edit or add rates. Loading sends a read request whose
 * records fill data rows; when it ends, the form subscribes to pushed updates and fills the
 * product tree on a worker thread. Edits on data rows or on blank footer rows are validated, kept
 * in PRI_oModList by token and sent as set requests on Submit. Pushed records reach the UI thread
 * through a custom window message and clear a row's pending state. CSV templates save and load
 * rates.
 */
namespace com.welteno.gallero
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Xceed.Grid;
    using System.Collections.Generic;
    using Xceed.Utils.Collections;
    using System.IO;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Its two notify methods receive request replies and watch updates: GetRates and BnSubmitClick
    /// pass this form as the callback of putINTRequest, and ChangeSubCount passes it to
    /// SubscribeToInt.
    /// </summary>
    [Serializable]
    public class MarginRates : SavableForm, ISavable, IUpdateSettings, RqCb, WatchCb
    {
        /// <summary>
        /// The name also seeds the default file name that SaveTemplate offers.
        /// </summary>
        public override string GetWindowName()
        {
            return "Margin Rates";
        }

        private IContainer components;
        /// <summary>
        /// Created with the form, but it only gets its columns in InitGrid or from saved data.
        /// InitEvents then places it into PRI_oPnlGrid.
        /// </summary>
        private GridEx PRI_oGrid = new GridEx();
        private Panel PRI_oPnlGrid;
        private Panel PRI_oPnlBottom;
        private Panel PRI_oPnlMiddle;
        private LinkLabel PRI_oLblCancel;
        private Button PRI_oBnSubmit;
        private ToolTip PRI_oTool;
        private LabelEx PRI_oLblArrow;
        private Splitter PRI_oSprTreeView;
        private TreeView PRI_oTvProducts;
        private Panel PRI_oPnlRight;
        /// <summary>
        /// Request name for reading all rates. It is also passed as the request context, so notify
        /// can tell the replies to this request apart.
        /// </summary>
        private const string RQ_GET_RATES = "get_firm_margin_rates";
        /// <summary>
        /// Request name for changing one product's rates. BnSubmitClick sends one such request per
        /// pending row, and ChangeSubCount passes this name as a subscription value.
        /// </summary>
        private const string RQ_SET_RATES = "set_firm_margin_rates";
        /// <summary>
        /// Private window message that carries a pushed OMNM from the watch notify to WndProc; 1026
        /// lies in the WM_USER range of application-defined messages.
        /// </summary>
        private const int WM_RESP_ARRIVED = 1026;
        /// <summary>
        /// Rows with unsubmitted changes, keyed by the token from generateToken(exchange, product).
        /// Values are either data rows or footer rows. While the map is non-empty, Submit and
        /// Cancel stay enabled; HandleData removes an entry when the server pushes that token.
        /// </summary>
        private Dictionary<string, CellRow> PRI_oModList = new Dictionary<string, CellRow>();
        /// <summary>
        /// Maps the token of each server record to its data row, filled by UpdateRow.
        /// ProductAlreadyAdded and RetrieveTemplate use it to find existing rows.
        /// </summary>
        private Dictionary<string, CellRow> PRI_oTags = new Dictionary<string, CellRow>();
        /// <summary>
        /// Context strings that notify checks. BnSubmitClick sends every set request with ADD, so
        /// replies with result 0 show sMsg through the default branch.
        /// </summary>
        private const string ADD = "Add";
        private const string ADD_ON_DEL = "Add On Del";
        private const string DEL = "Delete";
        private const string DEL_ADD = "DeleteAndAdd";
        /// <summary>
        /// Row index restored from a reopened window; -1 means none. AfterPopulateList resets it to
        /// -1 after a single scroll attempt.
        /// </summary>
        private int PRI_iSvScrollPos = -1;
        /// <summary>
        /// Set by SetAccess. When false, rate cells are read-only, PopulateList adds no blank
        /// footer rows and AddContractToGrid does nothing.
        /// </summary>
        private bool PRI_bEditable;
        /// <summary>
        /// Subscription handle from SubscribeToInt. It is null while not subscribed, which makes
        /// the unsubscribe path of ChangeSubCount do nothing.
        /// </summary>
        private WatchInfo PRI_oWatch;
        private ToolBarButton PRI_oTbnSaveTemplate;
        private ToolBarButton PRI_oTbnRetrieveTemplate;
        private MenuItemEx PRI_oMnuSaveTemplate;
        private MenuItemEx PRI_oMnuRetrieveTemplate;
        private MenuItemEx PRI_oMnuSep5;
        /// <summary>
        /// Static, so all MarginRates windows share one dialog; AddTbButtons replaces it each time
        /// a form is built.
        /// </summary>
        private static OpenFileDialog PRI_oOpenFileDiag;

        /// <summary>
        /// Opens a new window. If a saved window model exists for this type, it is applied as not
        /// unclosed, so no scroll position is restored; otherwise InitGrid builds the four columns
        /// and SetDefaultParent places the window. Exceptions are logged and leave a partly built
        /// form.
        /// </summary>
        public MarginRates()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                SvWindowData oWindowModel = AppMain.GetWindowModel(GetType());
                if (oWindowModel != null)
                {
                    ApplyWindowData(oWindowModel, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                }
                SetWindowText();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Restores a window from saved data with bIsUnclosedWindow true, so the saved scroll
        /// position is kept for AfterPopulateList.
        /// </summary>
        public MarginRates(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                ApplyWindowData(oSvData, true);
                SetWindowText();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Like the restoring constructor, but passes the attached flag to the base setup and
        /// registers the window under sSaveKey.
        /// </summary>
        public MarginRates(SvWindowData oSvData ,bool? bAttached , string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
                SetWindowText();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Runs before any window data is applied. SetAccess sets the tree's visibility first, so a
        /// saved hidden-tree state in ApplyWindowData can still hide it for editable users.
        /// AddTbButtons then adds the template buttons and menu items.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                base.CommonConstructorItems(bAttached);
                SetBG();
                SetAccess();
                AddTbButtons();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Reads the extended data written by GetExtendedData, so the SvCommonWindowPos keys here
        /// must match that method. The grid is set up through PRI_oGrid.InitGrid from the saved
        /// grid data instead of InitGrid. Missing (null) entries leave the designer defaults in
        /// place.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData,bool bIsUnclosedWindow)
        {
            try
            {
                SvCommonWindowData  oSvCWD = (SvCommonWindowData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData , bIsUnclosedWindow);
                SvGridData oSvGD = (SvGridData)oSvCWD[SvCommonWindowPos.Grid];
                PRI_oGrid.InitGrid(oSvGD, oSvData);
                // The scroll position is kept only for windows reopened as unclosed; it is applied
                // later, once rows exist.
                if (bIsUnclosedWindow && oSvGD[SvGridDataPos.ScrollPos] != null)
                {
                    PRI_iSvScrollPos = (int)oSvGD[SvGridDataPos.ScrollPos];
                }
                // Only an explicit false hides the tree. The arrow text then reads >>> so that a
                // click reopens it.
                if (oSvCWD[SvCommonWindowPos.TvVisible] != null && !(bool)oSvCWD[SvCommonWindowPos.TvVisible])
                {
					PRI_oTvProducts.Visible = false;
					PRI_oLblArrow.Text = ">>>";
				}
                if (oSvCWD[SvCommonWindowPos.TvWidth] != null)
                {
                    PRI_oTvProducts.Width = (int)oSvCWD[SvCommonWindowPos.TvWidth];
                }
                SetWindowParams(oSvData);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// The header image and two toolbar icons come from embedded resources. The icons are
        /// appended after base.LoadIcons, and AddTbButtons refers to them as ImageIndex 8 and 9, so
        /// this order matters.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Margin_Rates.png"));
                base.LoadIcons();
                //For save template button
                this.PRI_oImTbButtons.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.save_data.ico")));

                //For retrieve template button
                this.PRI_oImTbButtons.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico")));
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Makes the saved row the first visible one only if that index exists and the row is
        /// visible. For example, with 40 rows and a saved index of 55, nothing happens.
        /// </summary>
        private void BestEffortScroll()
        {
            try
            {
                if (this.PRI_oGrid.DataRows.Count > this.PRI_iSvScrollPos && this.PRI_oGrid.DataRows[this.PRI_iSvScrollPos].Visible)
                {
                    this.PRI_oGrid.FirstVisibleRow = this.PRI_oGrid.DataRows[this.PRI_iSvScrollPos];
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Collects the grid layout, tree visibility and tree width for saving; ApplyWindowData
        /// reads the same keys back. Returns null if anything throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvCommonWindowData oSvCWD = new SvCommonWindowData();
                oSvCWD[SvCommonWindowPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
                oSvCWD[SvCommonWindowPos.TvVisible] = PRI_oTvProducts.Visible;
                oSvCWD[SvCommonWindowPos.TvWidth] = PRI_oTvProducts.Width;
                return oSvCWD;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Sends the read request without parameters. Replies come back through notify(OMRequest,
        /// ...) with the request name as context.
        /// </summary>
        private void GetRates()
        {
            try
            {
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = RQ_GET_RATES;
                object oContext = RQ_GET_RATES;
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, oContext,out PRI_oRequest);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Defines the four columns for a fresh window. The names double as cell keys in UpdateRow,
        /// InitCommonEvents and BnSubmitClick and as CSV header names in RetrieveTemplate.
        /// Positions matter too: index 0 is product, 1 is exchange, and 2 onward are rates. Rate
        /// columns use CompareDecimalPNL as their comparer.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                PRI_oGrid.FixedHeaderRows.Clear();
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
                ColumnEx col = new ColumnEx("Product");
                col.VerticalAlignment = VerticalAlignment.Bottom;
                col.Width = 100;
                PRI_oGrid.Columns.Add(col);

                col = new ColumnEx("Exchange");
                col.VerticalAlignment = VerticalAlignment.Bottom;
                col.Width = 100;
                PRI_oGrid.Columns.Add(col);

                col = new ColumnEx("Buy Long Margin Rate");
                col.VerticalAlignment = VerticalAlignment.Bottom;
                col.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                col.Width = 150;
                col.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(col);

                col = new ColumnEx("Sell Short Margin Rate");
                col.VerticalAlignment = VerticalAlignment.Bottom;
                col.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                col.Width = 150;
                col.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(col);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Handles two messages itself; all others, and the click case, go on to the base WndProc.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    // A left button press in a child control that does not land on a grid cell
                    // commits any open edit and clears the current cell and row. This way an edit
                    // ends when the user clicks elsewhere in the form.
                    case (int)Win32.WM.WM_PARENTNOTIFY:
                        if (oMsg.WParam.ToInt32() == (int)Win32.WM.WM_LBUTTONDOWN)
                        {
                            if (PRI_oGrid.CurrentCell != null && !(PRI_oGrid.GetVisualGridElementAtPoint(PRI_oGrid.PointToClient(Control.MousePosition)) is Cell))
                            {
                                if (PRI_oGrid.CurrentCell.IsBeingEdited)
                                {
                                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                                }
                                PRI_oGrid.CurrentCell = null;
                                PRI_oGrid.CurrentRow = null;
                            }
                        }
                        break;
                    // Sent by the watch notify. LParam is a GCHandle that keeps the OMNM alive
                    // across the thread hop. The handle is freed here once the object is taken
                    // out, and this message does not go to the base.
                    case WM_RESP_ARRIVED:
                        GCHandle gcHandle = (GCHandle)oMsg.LParam;
                        OMNM oNM = (OMNM)gcHandle.Target;
                        gcHandle.Free();
                        HandleData(oNM);
                        return;
                }
                base.WndProc(ref oMsg);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }

        }

        /// <summary>
        /// Applies the shared look and mouse handling. The default gold-on-black colours and line
        /// settings apply only when no saved settings exist (PRI_bIsSvSDataExists false).
        /// DataRowTemplate is replaced here, before InitEvents wires handlers to the template.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.RowSelectorPane.Visible = false;
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.BorderStyle = BorderStyle.None;
                oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);
                oGrid.DataRowTemplate = new CustomDataRow();

                if (!PRI_bIsSvSDataExists)
                {
                    oGrid.ForeColor = Color.Gold;
                    oGrid.BackColor = Color.Black;
                    oGrid.VtColor = Color.FromArgb(128, 0, 0);
                    oGrid.HzColor = Color.FromArgb(128, 0, 0);

                    oGrid.VtLine = false;
                    oGrid.HzLine = true;
                    oGrid.VtFreq = 1;
                    oGrid.HzFreq = 3;
                }
                // The header row keeps black text even when the grid text is gold.
                if (oGrid.FixedHeaderRows.Count > 0)
                {
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Ends the watch subscription before the base close logic runs. It then releases the
        /// tooltip and detaches the grid handlers added in InitCommonGrid and InitEvents.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                ChangeSubCount(WatchNature.UnSubscribe);
                base.UnSubscribeOnClose();
                PRI_oTool.Dispose();
                PRI_oGrid.MouseDown -= FrmMouseDown;
                PRI_oGrid.MouseMove -= oGrid_MouseMove;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Opens a non-modal window built by the default constructor.
        /// </summary>
        public static void ShowForm()
        {
            new MarginRates().Show();
        }
        /// <summary>
        /// The catch still calls base.Dispose, so a failure in components.Dispose does not skip the
        /// base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Designer layout. The middle panel docks the product tree on the left, then a splitter
        /// and the arrow label that toggles the tree. A right panel holds the grid panel above a
        /// bottom strip with Cancel Changes and Submit. Both of these start disabled and are
        /// enabled only while PRI_oModList has entries.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarginRates));
            this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
            this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
            this.PRI_oLblCancel = new System.Windows.Forms.LinkLabel();
            this.PRI_oBnSubmit = new System.Windows.Forms.Button();
            this.PRI_oPnlMiddle = new System.Windows.Forms.Panel();
            this.PRI_oPnlRight = new System.Windows.Forms.Panel();
            this.PRI_oLblArrow = new com.welteno.gallero.LabelEx();
            this.PRI_oSprTreeView = new System.Windows.Forms.Splitter();
            this.PRI_oTvProducts = new System.Windows.Forms.TreeView();
            this.PRI_oTool = new System.Windows.Forms.ToolTip(this.components);
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oPnlBottom.SuspendLayout();
            this.PRI_oPnlMiddle.SuspendLayout();
            this.PRI_oPnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.Size = new System.Drawing.Size(430, 34);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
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
            this.PRI_oPnlTop.Size = new System.Drawing.Size(710, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(216, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(494, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(216, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 672);
            this.PRI_oSbMain.Size = new System.Drawing.Size(710, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.Width = 476;
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Gainsboro;
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(531, 606);
            this.PRI_oPnlGrid.TabIndex = 28;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblCancel);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnSubmit);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 606);
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(531, 26);
            this.PRI_oPnlBottom.TabIndex = 29;
            // 
            // PRI_oLblCancel
            // 
            this.PRI_oLblCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblCancel.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblCancel.Enabled = false;
            this.PRI_oLblCancel.Location = new System.Drawing.Point(14, 6);
            this.PRI_oLblCancel.Name = "PRI_oLblCancel";
            this.PRI_oLblCancel.Size = new System.Drawing.Size(84, 14);
            this.PRI_oLblCancel.TabIndex = 3;
            this.PRI_oLblCancel.TabStop = true;
            this.PRI_oLblCancel.Text = "Cancel Changes";
            this.PRI_oLblCancel.VisitedLinkColor = System.Drawing.Color.Blue;
            this.PRI_oLblCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblCancelMouseUp);
            // 
            // PRI_oBnSubmit
            // 
            this.PRI_oBnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSubmit.Enabled = false;
            this.PRI_oBnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSubmit.Location = new System.Drawing.Point(463, 2);
            this.PRI_oBnSubmit.Name = "PRI_oBnSubmit";
            this.PRI_oBnSubmit.Size = new System.Drawing.Size(62, 20);
            this.PRI_oBnSubmit.TabIndex = 2;
            this.PRI_oBnSubmit.Text = "Submit";
            this.PRI_oBnSubmit.Click += new System.EventHandler(this.BnSubmitClick);
            // 
            // PRI_oPnlMiddle
            // 
            this.PRI_oPnlMiddle.Controls.Add(this.PRI_oPnlRight);
            this.PRI_oPnlMiddle.Controls.Add(this.PRI_oLblArrow);
            this.PRI_oPnlMiddle.Controls.Add(this.PRI_oSprTreeView);
            this.PRI_oPnlMiddle.Controls.Add(this.PRI_oTvProducts);
            this.PRI_oPnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlMiddle.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlMiddle.Name = "PRI_oPnlMiddle";
            this.PRI_oPnlMiddle.Size = new System.Drawing.Size(710, 632);
            this.PRI_oPnlMiddle.TabIndex = 30;
            // 
            // PRI_oPnlRight
            // 
            this.PRI_oPnlRight.Controls.Add(this.PRI_oPnlGrid);
            this.PRI_oPnlRight.Controls.Add(this.PRI_oPnlBottom);
            this.PRI_oPnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlRight.Location = new System.Drawing.Point(179, 0);
            this.PRI_oPnlRight.Name = "PRI_oPnlRight";
            this.PRI_oPnlRight.Size = new System.Drawing.Size(531, 632);
            this.PRI_oPnlRight.TabIndex = 32;
            // 
            // PRI_oLblArrow
            // 
            this.PRI_oLblArrow.Cursor = System.Windows.Forms.Cursors.PanWest;
            this.PRI_oLblArrow.Dock = System.Windows.Forms.DockStyle.Left;
            this.PRI_oLblArrow.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblArrow.Location = new System.Drawing.Point(174, 0);
            this.PRI_oLblArrow.Name = "PRI_oLblArrow";
            this.PRI_oLblArrow.Size = new System.Drawing.Size(5, 632);
            this.PRI_oLblArrow.TabIndex = 31;
            this.PRI_oLblArrow.Text = "<<<";
            this.PRI_oLblArrow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblArrow.Click += new System.EventHandler(this.LblArrowClick);
            // 
            // PRI_oSprTreeView
            // 
            this.PRI_oSprTreeView.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oSprTreeView.Location = new System.Drawing.Point(171, 0);
            this.PRI_oSprTreeView.Name = "PRI_oSprTreeView";
            this.PRI_oSprTreeView.Size = new System.Drawing.Size(3, 632);
            this.PRI_oSprTreeView.TabIndex = 30;
            this.PRI_oSprTreeView.TabStop = false;
            // 
            // PRI_oTvProducts
            // 
            this.PRI_oTvProducts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTvProducts.Dock = System.Windows.Forms.DockStyle.Left;
            this.PRI_oTvProducts.HideSelection = false;
            this.PRI_oTvProducts.Indent = 19;
            this.PRI_oTvProducts.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTvProducts.Name = "PRI_oTvProducts";
            this.PRI_oTvProducts.Size = new System.Drawing.Size(171, 632);
            this.PRI_oTvProducts.TabIndex = 29;
            this.PRI_oTvProducts.DoubleClick += new System.EventHandler(this.TvProductsDoubleClick);
            // 
            // MarginRates
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(710, 716);
            this.Controls.Add(this.PRI_oPnlMiddle);
            this.Header = true;
            this.Name = "MarginRates";
            this.Text = "Margin Rates";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlMiddle, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlMiddle.ResumeLayout(false);
            this.PRI_oPnlRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Reply callback for both the read and set requests, routed by the context given to
        /// putINTRequest. doInitialCheckMRV classifies the reply and fills sMsg. Results 0 and -1
        /// remove the request from the connection. Any other result for the read request is a rate
        /// record handed to PopulateList. A null context throws on ToString, and the exception is
        /// only logged.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                string sContext = oContext.ToString();
                int iResult = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sMsg);
                if (iResult == 0)
                {
                    switch (sContext)
                    {
                        // For the read request, both 0 and -1 lead to AfterPopulateList, so the
                        // subscription and the tree are set up whichever way the read ends.
                        case RQ_GET_RATES:
                            AfterPopulateList();
                            break;
                        case ADD_ON_DEL:
                            OMNM oNM = oOMReq.OMgetRqNM();
                            break;
                        // Replies to submitted set requests (context ADD) land here and show sMsg
                        // with a Hand icon.
                        default:
                            AppMain.pMessage(sMsg, MessageBoxIcon.Hand);
                            break;
                    }
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                }
                else if (iResult == -1)
                {
                    switch (sContext)
                    {
                        case DEL:
                            OMNM oNM = oOMReq.OMgetRqNM();
                            break;
                        case DEL_ADD:
                            oNM = oOMReq.OMgetRqNM();
                            break;
                        case RQ_GET_RATES:
                            AfterPopulateList();
                            break;
                    }
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                }
                else 
                {
                    // Other results do not remove the request; for the read request, each one
                    // carries a record for PopulateList.
                    if (sContext == RQ_GET_RATES)
                    {
                        PopulateList(oMnm);
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Runs on the UI thread using the blocking Invoke, so records are added in the order they
        /// arrive. A record without both a product (749) and an exchange (10101) field is ignored.
        /// Each record becomes a new data row. For editable users a blank footer row is ensured
        /// after it, and the current cell and row are cleared so no row looks selected.
        /// </summary>
        private void PopulateList(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke(new OmnmWrap(PopulateList), new object[] { oMnm });
                    return;
                }
                if (oMnm.OMgetFieldCount(10101) > 0 && oMnm.OMgetFieldCount(749) > 0)
                {
                    string sProduct = oMnm.OMgetDataString(749, 0);
                    string sExchange = oMnm.OMgetDataString(10101, 0);
                    string sToken = AppMain.generateToken(sExchange, sProduct);
                    DataRow oThisRow = PRI_oGrid.DataRows.AddNew();
                    ApplyEvents(oThisRow);
                    UpdateRow(oThisRow, oMnm, sProduct, sExchange, sToken);
                    if (PRI_bEditable)
                    {
                        AddABlankRow();
                    }
                    PRI_oGrid.CurrentCell = null;
                    PRI_oGrid.CurrentRow = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Writes one record into a row and registers it. Field 57003 goes to Buy Long and 57004 to
        /// Sell Short, and each is also stored in the cell Tag as the last server value;
        /// LblCancelMouseUp restores those tags and MarkRowForModification compares against them.
        /// The row Tag holds the token, which marks a server row for the LeavingEdit handlers. A
        /// second record with the same token overwrites the PRI_oTags entry.
        /// </summary>
        private void UpdateRow(DataRow oRow, OMNM oMnm, string sProduct, string sExchange, string sToken)
        {
            try
            {
                oRow.Cells["Product"].Value = sProduct;
                oRow.Cells["Exchange"].Value = sExchange;
                Cell oCell = oRow.Cells["Buy Long Margin Rate"];
                var oTag = oCell.Value = oMnm.OMgetDataString(57003, 0);
                oCell.Tag = oTag;
                oCell = oRow.Cells["Sell Short Margin Rate"];
                oTag = oCell.Value = oMnm.OMgetDataString(57004, 0);
                oCell.Tag = oTag;
                oRow.Tag = sToken;
                PRI_oTags[sToken] = oRow;
                oRow.EndEdit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Clears the row's own back colour so that it shows the grid default again.
        /// </summary>
        private void MarkInactiveRow(DataRow oRow)
        {
            try
            {
                oRow.ResetBackColor();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Returns the footer row that serves as the entry row for a new product. If the last
        /// footer row has an empty product cell it is reused, so repeated calls do not pile up
        /// blank rows. Otherwise a new CustomValueRow is added with the same handlers as data rows.
        /// For example, with one footer row holding a typed product, a call appends a second, empty
        /// one. Returns null on an exception, which AddContractToGrid checks.
        /// </summary>
        private CellRow AddABlankRow()
        {
            try
            {
                int iCount = PRI_oGrid.FooterRows.Count;
                if (iCount > 0)
                {
                    ValueRow oLastRow = PRI_oGrid.FooterRows[iCount - 1] as ValueRow;
                    if (MainFrame.IsEmpty(oLastRow.Cells[0].Value))
                    {
                        return oLastRow;
                    }
                }
                ValueRow oRow = new CustomValueRow();
                PRI_oGrid.FooterRows.Add(oRow);
                InitCommonEvents(oRow);
                oRow.EndEdit();
                return oRow;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }
        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Loads one background bitmap and shares that same Bitmap object across the top panel, the
        /// bottom panel and the grid, stretched on the grid.
        /// </summary>
        private void SetBG()
        {
            try
            {
                PRI_oPnlTop.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.jpg"));
                PRI_oPnlBottom.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                PRI_oGrid.BackgroundImage = PRI_oPnlTop.BackgroundImage;
                PRI_oGrid.BackgroundImageStyle = ImageStyle.Stretch;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Runs once from CommonInit, after the columns exist. It styles the grid and sets up the
        /// header, then wires handlers on DataRowTemplate so rows created by DataRows.AddNew get
        /// them. Only after that is the grid initialised, added to its panel and registered with
        /// AddToGrids.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                InitCommonGrid(PRI_oGrid);
                // Takes the column-manager header row that InitGrid puts at index 0 and sets its
                // height and cell alignment.
                ColumnManagerRow oCMR = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
                oCMR.Height = 22;

                foreach (ColumnManagerCell oCell in oCMR.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }
                PRI_oGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.oGrid_MouseMove);
                InitCommonEvents(PRI_oGrid.DataRowTemplate);

                foreach (Cell oCell in PRI_oGrid.DataRowTemplate.Cells)
                {
                    oCell.Paint += new GridPaintEventHandler(oCellZero_Paint);
                }
                PRI_oGrid.Init();
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
                AddToGrids(PRI_oGrid);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }

        }

        /// <summary>
        /// Shared setup for the data row template and each footer row. Rows cannot be selected, and
        /// every cell enters edit on a click or Return and re-checks the row in EditLeft. Each
        /// column also gets its own LeavingEdit check before a value is committed; both rate
        /// columns share oQty_LeavingEdit.
        /// </summary>
        private void InitCommonEvents(CellRow oRow)
        {
            try
            {
                oRow.CanBeSelected = false;
                oRow.Height = 20;
                oRow.VerticalAlignment = VerticalAlignment.Bottom;
                oRow.Cells["Product"].Paint += new GridPaintEventHandler(oCellZero_Paint);
                foreach (Cell oCell in oRow.Cells)
                {
                    oCell.MouseMove += new MouseEventHandler(this.oCell_MouseMove);
                    oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                    oCell.KeyDown += new KeyEventHandler(oCell_KeyDown);
                    oCell.EditLeft += new EditLeftEventHandler(oProduct_EditLeft);
                }
                oRow.Cells["Product"].LeavingEdit += new LeavingEditEventHandler(oProduct_LeavingEdit);
                oRow.Cells["Exchange"].LeavingEdit += new LeavingEditEventHandler(oExchange_LeavingEdit);
                oRow.Cells["Buy Long Margin Rate"].LeavingEdit += new LeavingEditEventHandler(oQty_LeavingEdit);
                oRow.Cells["Sell Short Margin Rate"].LeavingEdit += new LeavingEditEventHandler(oQty_LeavingEdit);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Only user type "1" may edit. For other users the submit strip, product tree, splitter
        /// and arrow label are hidden, and PRI_bEditable stays false, which ApplyEvents and
        /// PopulateList read.
        /// </summary>
        private void SetAccess()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType != "1")
                {
                    PRI_bEditable = false;
                    PRI_oPnlBottom.Visible = false;
                    PRI_oTvProducts.Visible = false;
                    PRI_oSprTreeView.Visible = false;
                    PRI_oLblArrow.Visible = false;
                }
                else
                {
                    PRI_bEditable = true;
                    PRI_oPnlBottom.Visible = true;
                    PRI_oTvProducts.Visible = true;
                    PRI_oSprTreeView.Visible = true;
                    PRI_oLblArrow.Visible = true;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Sets read-only state on a new data row. Product and exchange are never editable on
        /// server rows, and rate cells are locked for read-only users. Call it right after
        /// DataRows.AddNew, as PopulateList and HandleData do.
        /// </summary>
        private void ApplyEvents(DataRow oRow)
        {
            try
            {
                foreach (Cell oCell in oRow.Cells)
                {
                    switch (oCell.FieldName)
                    {
                        case "Product":
                        case "Exchange":
                            oCell.ReadOnly = true;
                            break;
                        case "Buy Long Margin Rate":
                        case "Sell Short Margin Rate":
                            if (!PRI_bEditable)
                            {
                                oCell.ReadOnly = true;
                            }
                            break;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }

        }
        /// <summary>
        /// Watch callback for pushed rate records. SendMessage blocks until WndProc has handled the
        /// message, so the OMNM pinned by GCHandle.Alloc is freed there and HandleData runs on the
        /// UI thread. If the window has no handle yet, the update is dropped.
        /// </summary>
        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
        {
            try
            {
                if (IsHandleCreated)
                {
                    User32Local.SendMessage(Handle, WM_RESP_ARRIVED, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Applies one pushed record to the grid. A pending row for the same token is taken out of
        /// PRI_oModList and uncoloured; if it was a footer entry row, a new data row replaces it
        /// and a blank footer row is ensured. Otherwise the existing data row from PRI_oTags is
        /// updated, or a new data row is added for an unknown token. Records lacking product or
        /// exchange are ignored.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                var sProduct = string.Empty;
                var sExchange = string.Empty;
                if (oMnm.OMgetFieldCount(749) > 0 && oMnm.OMgetFieldCount(10101) > 0)
                {
                    sProduct = oMnm.OMgetDataString(749, 0);
                    sExchange = oMnm.OMgetDataString(10101, 0);
                }
                else
                {
                    return;
                }
                string sToken = AppMain.generateToken(sExchange, sProduct);
                bool bIsAdded = false;
                CellRow oThisRow;
                DataRow oRow;
                if (PRI_oModList.TryGetValue(sToken, out oThisRow))
                {
                    PRI_oModList.Remove(sToken);
                    oThisRow.ResetBackColor();
                    // A pending entry is a DataRow when an existing rate was edited, and a footer
                    // row when a new product was entered. In the footer case, the values move into
                    // a real data row.
                    if ((oRow = oThisRow as DataRow) == null)
                    {
                        PRI_oGrid.FooterRows.Remove(oThisRow); 
                        oRow = PRI_oGrid.DataRows.AddNew();
                        ApplyEvents(oRow);
                    }
                    AddABlankRow();
                    bIsAdded = true;
                }
                else if (PRI_oTags.TryGetValue(sToken, out oThisRow))
                {
                    oRow = oThisRow as DataRow;
                }
                else 
                {
                    oRow = PRI_oGrid.DataRows.AddNew();
                    ApplyEvents(oRow);
                }

                // Submitted rows clear one push at a time, and the buttons turn off only when the
                // map is empty. For example, with three rows submitted, Submit and Cancel stay
                // enabled until the third push arrives.
                if (PRI_oModList.Count == 0)
                {
                    PRI_oBnSubmit.Enabled = false;
                    PRI_oLblCancel.Enabled = false;
                }
                UpdateRow(oRow, oMnm, sProduct, sExchange, sToken);
                // After a new product moves from the footer into the data rows, the footer is
                // scrolled back into view for the next entry.
                if (bIsAdded && PRI_oGrid.FooterRows.Count > 0)
                {
                    PRI_oGrid.FooterRows[0].BringIntoView();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Runs once the read request ends. BeginInvoke hands it to the UI thread without blocking
        /// the reply thread. It subscribes for pushed updates and applies the saved scroll position
        /// once. It then posts PopulateProduct, so the tree fills after pending messages.
        /// </summary>
        private void AfterPopulateList()
        {
            try
            {
                if (InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(AfterPopulateList));
                    return;
                }
                ChangeSubCount(WatchNature.Subscribe);
                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll();
                    PRI_iSvScrollPos = -1;
                }
                //Asynchronously populating tv.
                this.BeginInvoke(new MethodInvoker(PopulateProduct));
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Fills the tree only once. It returns if the tree is gone, already has nodes, or the main
        /// frame has not loaded products. Building the nodes runs on a thread-pool thread in
        /// GetClone.
        /// </summary>
        private void PopulateProduct()
        {
            try
            {
                if (PRI_oTvProducts == null || PRI_oTvProducts.Disposing || PRI_oTvProducts.IsDisposed)
                {
                    return;
                }
                if (PRI_oTvProducts.Nodes.Count > 0)
                {
                    return;
                }
                if (!AppMain.PUB_oMainFrame.IsProductsLoaded())
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetClone));
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Adds the top-level nodes of the given tree whose text passes
        /// EntitlementInfo.ValidateExchange, between BeginUpdate and EndUpdate so the tree redraws
        /// once. The checks repeat those in PopulateProduct because the window may close, or the
        /// tree fill, while the worker runs.
        /// </summary>
        private void PopulateProduct2(TreeNode oNode)
        {
            try
            {
                if (!IsHandleCreated)
                {
                    return;
                }
                if (PRI_oTvProducts == null || PRI_oTvProducts.Disposing || PRI_oTvProducts.IsDisposed)
                {
                    return;
                }
                if (PRI_oTvProducts.Nodes.Count > 0)
                {
                    return;
                }

                PRI_oTvProducts.BeginUpdate();
                for (int i = 0; i < oNode.Nodes.Count; i++)
                {
                    if (EntitlementInfo.ValidateExchange(oNode.Nodes[i].Text, true))
                    {
                        PRI_oTvProducts.Nodes.Add(oNode.Nodes[i]);
                    }
                }
                PRI_oTvProducts.EndUpdate();
            }
            catch (Exception oE)
            {
                PRI_oTvProducts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Worker-thread step: gets the product nodes from the main frame, then posts
        /// PopulateProduct2 to the UI thread with them.
        /// </summary>
        private void GetClone(object oObj)
        {
            try
            {
                TreeNode oNode = AppMain.PUB_oMainFrame.GetProductNodes();
                this.BeginInvoke(new PopulateProductDel(PopulateProduct2), new object[] { oNode });
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Subscribe registers the watch for keys 54013 and 54288 with sFCMID and RQ_SET_RATES as
        /// values, and stores the handle in PRI_oWatch. Any other value unsubscribes, but only if a
        /// handle exists.
        /// </summary>
        private void ChangeSubCount(WatchNature oWatch)
        {
            try
            {
                if (oWatch == WatchNature.Subscribe)
                {
                    AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { 54013, 54288 }, new string[] { AppMain.PUB_oLoginDetails.sFCMID, RQ_SET_RATES }, this, null, out PRI_oWatch);
                }
                else if (PRI_oWatch != null)
                {
                    AppMain.PUB_oOmneConn.UnSubscribeToInt(PRI_oWatch);
                    PRI_oWatch = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }

        }
        /// <summary>
        /// InitEvents wires the grid and adds it before the tooltip is bound to it, and the base
        /// init runs last.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                InitToolTip(PRI_oTool);
                base.CommonInit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Load sets up the grid first and only then sends the read request, so the replies find
        /// the columns and handlers ready.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                CommonInit();
                GetRates();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// A left click on the form or on the grid background ends the current edit and keeps the
        /// typed value (LeaveEdit(true)).
        /// </summary>
        private void FrmMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button != MouseButtons.Left)
                {
                    return;
                }
                if (PRI_oGrid.CurrentCell != null && PRI_oGrid.CurrentCell.IsBeingEdited)
                {
                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Checks a rate before it is committed. Non-empty text that does not parse as a double
        /// cancels the edit and keeps the user in the cell; empty text is allowed. For example,
        /// "1.5" passes and "1,5x" is refused. An unchanged value does nothing. A footer row (no
        /// row Tag) is re-evaluated from its cells, a server row is marked pending outright, and
        /// EditLeft re-checks it afterwards with the committed values.
        /// </summary>
        private void oQty_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                string sNewValue = oArgs.NewValue as string;
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow as CellRow;
                double dPrice = 0;
                try
                {
                    if (!MainFrame.IsEmpty(sNewValue) && !double.TryParse(sNewValue, out dPrice))
                    {
                        oArgs.Cancel = true;
                        return;
                    }
                }
                catch
                {
                    oArgs.Cancel = true;
                    return;
                }
                if (sNewValue == oCell.Value as string)
                {
                    return;
                }
                if (oRow.Tag == null)
                {
                    MarkRowForModification(oRow);
                }
                else 
                {
                    MarkRowForModification(oRow,true);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Central check that adds a row to PRI_oModList or removes it. Rows without both a product
        /// and an exchange are left alone. An unknown product, or one already in the grid, paints
        /// the first two cells dark red with the message as a tooltip. bMark forces the result;
        /// with null, the rate cells from index 2 onward decide.
        /// </summary>
        private void MarkRowForModification(CellRow oRow,bool? bMark = null)
        {
            try
            {
                string sProduct = oRow.Cells[0].Value as string;
                string sExchange = oRow.Cells[1].Value as string;
                if (MainFrame.IsEmpty(sProduct)) 
                {
                    return;
                }
                if (MainFrame.IsEmpty(sExchange))
                {
                    return;
                }
                string sToken = AppMain.generateToken(sExchange,sProduct);
                if (!ValidateProduct(ref sProduct, sExchange))
                {
                    MarkProductCell(oRow, "Invalid Product");
                    return;
                }
                if (ProductAlreadyAdded(sToken, sExchange, sProduct, oRow))
                {
                    MarkProductCell(oRow, "Product already added");
                    return;
                }
                else
                {
                    MarkProductCell(oRow, null);
                }

                // The first empty rate cell means not pending, and the first one that differs from
                // its Tag means pending. For example, tags 0.25 and 0.30 with values 0.25 and 0.35
                // give pending at the second cell; values 0.25 and empty give not pending. On a
                // footer row the tags are null, so any value in the first rate cell already counts
                // as a change.
                if (bMark == null)
                {
                    bMark = false;
                    Cell oCell;
                    for (int i = 2; i < oRow.Cells.Count; i++)
                    {
                        oCell = oRow.Cells[i];
                        if (MainFrame.IsEmpty(oCell.Value))
                        {
                            bMark = false;
                            break;
                        }
                        if (oCell.Value as string != oCell.Tag as string)
                        {
                            bMark = true;
                            break;
                        }
                    }
                }
                // The row is added only when its token is absent, which keeps one entry per token;
                // the row turns green and the buttons become available.
                if (bMark == true)
                {
                    if (!PRI_oModList.ContainsKey(sToken))
                    {
                        PRI_oModList.Add(sToken, oRow);
                        oRow.BackColor = Color.Green;
                        PRI_oBnSubmit.Enabled = true;
                        PRI_oLblCancel.Enabled = true;
                    }
                }
                else
                {
                    // Removing the last entry turns off Submit and Cancel; the row colour is reset
                    // in either case.
                    if (PRI_oModList.ContainsKey(sToken))
                    {
                        PRI_oModList.Remove(sToken);
                    }
                    if (PRI_oModList.Count == 0)
                    {
                        PRI_oBnSubmit.Enabled = false;
                        PRI_oLblCancel.Enabled = false;
                    }
                    oRow.ResetBackColor();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Validates a product typed into a footer row; server rows have a Tag and are skipped. The
        /// entry is normalised to the stored case through oArgs.NewValue. If Exchange is empty it
        /// is filled from the product store; otherwise the pair is checked. A failure unmarks the
        /// row instead of cancelling the edit, so the text stays for the user to correct.
        /// </summary>
        private void oProduct_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                string sNewValue = oArgs.NewValue as string;
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow as CellRow;
                if (sNewValue == oCell.Value as string)
                {
                    return;
                }
                if (oRow.Tag != null)
                {
                    return;
                }
                if (MainFrame.IsEmpty(sNewValue))
                {
                    MarkRowForModification(oRow, false);
                    return;
                }
                if (!ValidateProduct(ref sNewValue))
                {
                    MarkRowForModification(oRow, false);
                    return;
                }
                oArgs.NewValue = sNewValue;
                if (MainFrame.IsEmpty(oRow.Cells["Exchange"].Value))
                {
                    string sExchange;
                    if ((sExchange = GetExchange(sNewValue)).Length == 0)
                    {
                        MarkRowForModification(oRow, false);
                        return;
                    }
                    oRow.Cells["Exchange"].Value = sExchange;
                }
                else if (!ValidateProduct(ref sNewValue, oRow.Cells["Exchange"].Value as string))
                {
                    MarkRowForModification(oRow, false);
                    return;
                }
                MarkRowForModification(oRow);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Raised after any cell's edit ends. It re-evaluates the row from the committed values,
        /// which the LeavingEdit handlers could not yet see.
        /// </summary>
        private void oProduct_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                MarkRowForModification((oSender as Cell).ParentRow as CellRow);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE); 
            }
        }

        /// <summary>
        /// Checks an exchange typed into a footer row against the product already there. An empty
        /// exchange, or a pair the store does not know, unmarks the row. Without a product, nothing
        /// is checked yet.
        /// </summary>
        private void oExchange_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                string sNewValue = oArgs.NewValue as string;
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow as CellRow;
                if (sNewValue == oCell.Value as string)
                {
                    return;
                }
                if (oRow.Tag != null)
                {
                    return;
                }
                string sProduct = oRow.Cells["Product"].Value as string;
                if (MainFrame.IsEmpty(sProduct))
                {
                    return;
                }
                if (!MainFrame.IsEmpty(sNewValue))
                {
                    if (!ValidateProduct(ref sProduct, sNewValue))
                    {
                        MarkRowForModification(oRow, false);
                        return;
                    }
                }
                else
                {
                    MarkRowForModification(oRow, false);
                    return;
                }
                MarkRowForModification(oRow);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Looks up the default exchange for a product in PUB_oAllProducts, first as typed and then
        /// in upper case; for example, "abc" finds an entry stored as "ABC". Returns an empty
        /// string when neither exists.
        /// </summary>
        private string GetExchange(string sProduct)
        {
            try
            {
                if (AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct))
                {
                    return AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct] as string;
                }
                else if (AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct.ToUpper()))
                {
                    return AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct.ToUpper()] as string;
                }
                return string.Empty;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return string.Empty;
            }
        }

        /// <summary>
        /// A null message clears the error marking. Otherwise both the product and exchange cells
        /// turn dark red and carry the message in Tag, which oCell_MouseMove shows as a tooltip on
        /// footer cells.
        /// </summary>
        private void MarkProductCell(CellRow oRow , string sMessage)
        {
            try
            {
                if (sMessage == null)
                {
                    oRow.Cells[0].ResetBackColor();
                    oRow.Cells[1].ResetBackColor();
                    oRow.Cells[0].Tag = null;
                    oRow.Cells[1].Tag = null;
                }
                else
                {
                    oRow.Cells[0].BackColor = Color.DarkRed;
                    oRow.Cells[1].BackColor = Color.DarkRed;
                    oRow.Cells[0].Tag = sMessage;
                    oRow.Cells[1].Tag = sMessage;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// The product must be in PUB_oAllProducts, either as typed or in upper case; in the second
        /// case sProduct is changed to upper case for the caller. With no exchange, that is enough.
        /// With one, the pair passes if it is the product's default exchange or if the store holds
        /// the token for that exchange. Errors return false.
        /// </summary>
        private bool ValidateProduct(ref string sProduct, string sExchange = null)
        {
            try
            {
                if (!(AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct)))
                {
                    if (AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct.ToUpper()))
                    {
                        sProduct = sProduct.ToUpper();
                    }
                    else
                    {
                        return false;
                    }
                }
                if (sExchange == null)
                {
                    return true;
                }
                string sToken;
                if (!(AppMain.PUB_oProductStore.PUB_oAllProducts[sProduct] as string == sExchange))
                {
                    sToken = AppMain.generateToken(sExchange, sProduct);
                    if (!AppMain.PUB_oProductStore.Contains(sToken))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return false;
            }
        }
        /// <summary>
        /// Draws a one-pixel line in VtColor just left of cells in the first visible column, so the
        /// grid's left edge gets the vertical line colour.
        /// </summary>
        private void oCellZero_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                if ((oSender as Cell).ParentColumn.VisibleIndex == 0)
                {
                    oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oGrid.VtColor), -2, 0, 1, (oArgs.ClientRectangle.Height + 2));
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE); 
            }
        }
        /// <summary>
        /// Enters edit mode on a left click.
        /// </summary>
        private void oQty_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Left)
                {
                    (oSender as Cell).EnterEdit();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Discards pending edits. Each data row's rate cells get their Tag (the last server value)
        /// back and lose their colour. All footer rows are dropped together with the pending list,
        /// and one blank footer row is added again.
        /// </summary>
        private void LblCancelMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                foreach (DataRow oRow in PRI_oGrid.DataRows)
                {
                    for (int i = 2; i < oRow.Cells.Count; i++)
                    {
                        oRow.Cells[i].Value = oRow.Cells[i].Tag as string;
                    }
                    oRow.ResetBackColor();
                }
                PRI_oGrid.FooterRows.Clear();
                PRI_oModList.Clear();
                AddABlankRow();
                PRI_oLblCancel.Enabled = false;
                PRI_oBnSubmit.Enabled = false;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Sends one set request per pending token, using the current cell texts for product (749),
        /// exchange (10101), buy long (57003) and sell short (57004). The keys are copied to an
        /// array first, so the loop does not depend on later changes to PRI_oModList. Rows stay
        /// pending and green until HandleData receives the pushed record for their token.
        /// </summary>
        private void BnSubmitClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string[] sItems = new string[PRI_oModList.Keys.Count];
                PRI_oModList.Keys.CopyTo(sItems, 0);
                CellRow oRow;
                object oContext;
                for (int i = 0; i < sItems.Length; i++)
                {
                    oRow = PRI_oModList[sItems[i]];
                    OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                    oRequestInfo.PUB_sRequestName = RQ_SET_RATES;
                    OmneRequestParams oRequestParamss = new OmneRequestParams();
                    oRequestParamss.PUB_iMnmIdKey = 749;
                    oRequestParamss.PUB_sValue = oRow.Cells["Product"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oRequestParamss);

                    oRequestParamss = new OmneRequestParams();
                    oRequestParamss.PUB_iMnmIdKey = 10101;
                    oRequestParamss.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oRequestParamss);

                    oRequestParamss = new OmneRequestParams();
                    oRequestParamss.PUB_iMnmIdKey = 57003;
                    oRequestParamss.PUB_sValue = oRow.Cells["Buy Long Margin Rate"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oRequestParamss);

                    oRequestParamss = new OmneRequestParams();
                    oRequestParamss.PUB_iMnmIdKey = 57004;
                    oRequestParamss.PUB_sValue = oRow.Cells["Sell Short Margin Rate"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oRequestParamss);


                    // Every set request uses the ADD context, so notify handles them all alike;
                    // PRI_oRequest ends up holding only the last request sent.
                    oContext = ADD;
                    AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, oContext, out PRI_oRequest);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Maps "Yes" to "enabled" and anything else, including null, to "disabled".
        /// </summary>
        private string GetAPIBorrowable(string sValue)
        {
            try
            {
                if (sValue == "Yes")
                {
                    return "enabled";
                }
                else return "disabled";
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return "disabled";
            }
        }
        /// <summary>
        /// Turns null into an empty string and returns any other value unchanged.
        /// </summary>
        private string GetAPIAvailQty(string sValue)
        {
            try
            {
                if (sValue == null)
                {
                    return string.Empty;
                }
                return sValue;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return "disabled";
            }
        }

        /// <summary>
        /// For a footer row, clears the cell's tag and colour, and marks the row pending only when
        /// the product cell has no error tag and holds a value. A server row is marked pending
        /// outright.
        /// </summary>
        private void oBorrowable_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                string sNewValue = oArgs.NewValue as string;
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow as CellRow;
                if (sNewValue == oCell.Value as string)
                {
                    return;
                }
                if (oRow.Tag == null)
                {
                    oCell.Tag = null;
                    oCell.ResetBackColor();
                    if (MainFrame.IsEmpty(oRow.Cells[0].Tag) && !MainFrame.IsEmpty(oRow.Cells[0].Value))
                    {
                        MarkRowForModification(oRow, true);
                    }
                }
                else
                {
                    MarkRowForModification(oRow, true);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Sets the tooltip timing once. The tooltip is bound to the grid with blank text and left
        /// inactive; AppMain.ShowToolTip decides what is shown as the mouse moves.
        /// </summary>
        private void InitToolTip(ToolTip oTip)
        {
            try
            {
                oTip.AutoPopDelay = 10000;
                oTip.InitialDelay = 500;
                oTip.ReshowDelay = 100;
                oTip.ShowAlways = true;
                oTip.Active = true;
                oTip.SetToolTip(PRI_oGrid, " ");
                oTip.Active = false;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }

        }

        /// <summary>
        /// Data cells never show a tooltip. Footer cells show their Tag, which for product and
        /// exchange is the error text from MarkProductCell.
        /// </summary>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell;
                if (oSender is DataCell)
                {
                    AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, null);
                }
                else if ((oCell = oSender as Cell).Tag != null)
                {
                    AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, oCell.Tag as string);
                }
                else
                {
                    AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, null);
                }

            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Moving over grid areas outside any cell clears the tooltip.
        /// </summary>
        private void oGrid_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                AppMain.ShowToolTip(PRI_oTool, PRI_oGrid, null);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Clicking a writable cell starts editing at once, so a single click is enough to type a
        /// rate.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (!oCell.ReadOnly)
                {
                    oCell.EnterEdit();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Pressing Return starts editing on a writable cell.
        /// </summary>
        private void oCell_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oArgs.KeyCode == Keys.Return)
                {
                    if (!oCell.ReadOnly)
                    {
                        oCell.EnterEdit();
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// After a settings change, rows lose their own back colour so the new grid colours show;
        /// this also clears the green of pending rows. Footer rows exist only for editable users,
        /// so they are reset only in that case.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                PRI_oGrid.ResetBackColor();
                foreach (DataRow oRow in PRI_oGrid.DataRows)
                {
                    oRow.ResetBackColor();
                }
                if (PRI_bEditable)
                {
                    for (int i = 0; i < PRI_oGrid.FooterRows.Count; i++)
                    {
                        PRI_oGrid.FooterRows[i].ResetBackColor();
                    }
                }
                base.UpdateSettings();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

		/// <summary>
		/// Toggles the product tree. The arrow text shows the direction the next click will move
		/// it, and RepositionColumns runs after each change.
		/// </summary>
		private void LblArrowClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (!PRI_oTvProducts.Visible)
				{
					PRI_oTvProducts.Visible = true;
					PRI_oLblArrow.Text = "<<<";
					RepositionColumns();
				}
				else
				{
					PRI_oTvProducts.Visible = false;
					PRI_oLblArrow.Text = ">>>";
					RepositionColumns();
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
        /// <summary>
        /// Double-clicking a level-1 node other than "All Products", or a level-2 node, adds its
        /// contract when the node Tag holds a token. A matching node without a Tag prompts the user
        /// to select a token.
        /// </summary>
        private void TvProductsDoubleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTvProducts.SelectedNode != null)
                {
                    int iLevel = MainFrame.NodeLevel(PRI_oTvProducts.SelectedNode);
                    if ((iLevel == 1 && PRI_oTvProducts.SelectedNode.Text != "All Products") || iLevel == 2)
                    {
                        if (PRI_oTvProducts.SelectedNode.Tag != null)
                        {
                            AddContractToGrid(PRI_oTvProducts.SelectedNode.Tag.ToString());
                        }
                        else
                        {
                            AppMain.pMessage("Select a token");
                        }
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);	
			}
		}

        /// <summary>
        /// Puts a product picked in the tree into the blank footer row. The token must be in the
        /// product store, whose record gives the exchange at index 0 and the product at index 1.
        /// Duplicates are refused with a message. The row is not pending yet; it becomes pending
        /// once a rate is entered.
        /// </summary>
        private void AddContractToGrid(string sToken)
		{
			try
			{
				if (!PRI_bEditable)
				{
					return;
				}
                ProductRecord oProdRecord;
                if (!AppMain.PUB_oProductStore.Contains(sToken, out oProdRecord))
                    return;

                string sExchange = oProdRecord.Get(0);
                string sProduct = oProdRecord.Get(1);

				if (!ProductAlreadyAdded(sToken, sExchange, sProduct))
				{
					CellRow oRow;
					if ((oRow = AddABlankRow()) != null)
					{
						oRow.Cells[0].Value = sProduct;
						oRow.Cells[1].Value = sExchange;
						oRow.EndEdit();
					}
				}
				else
				{
					AppMain.pMessage("Product aleady added", MessageBoxIcon.Information);
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		/// <summary>
		/// Returns true when the product is already in the grid, not counting oRoww itself. Server
		/// rows are matched by token through PRI_oTags, footer rows by case-insensitive product and
		/// exchange text. For example, footer text "abc"/"x" matches a new "ABC"/"X".
		/// </summary>
		private bool ProductAlreadyAdded(string sToken, string sExchange, string sProduct, Row oRoww = null)
		{
			try
			{
				CellRow oRow;
				if (PRI_oTags.TryGetValue(sToken, out oRow))
				{
					if (oRoww != null && oRow == oRoww)
					{
						return false;
					}
					return true;
				}
				for (int i = 0; i < PRI_oGrid.FooterRows.Count; i++)
				{
					oRow = PRI_oGrid.FooterRows[i] as CellRow;
					if (oRow != oRoww && (string.Compare(oRow.Cells[0].Value as string, sProduct, true) == 0
						&& string.Compare(oRow.Cells[1].Value as string, sExchange, true) == 0))
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				return false;
			}
		}
        /// <summary>
        /// Adds the save and retrieve template buttons and menu items, and creates the shared open
        /// dialog. TbButtonClick later tells the buttons apart by ToolTipText. Exceptions here are
        /// swallowed without logging.
        /// </summary>
        private void AddTbButtons()
        {
            try
            {
                this.PRI_oTbnSaveTemplate = new System.Windows.Forms.ToolBarButton();
                this.PRI_oTbnRetrieveTemplate = new System.Windows.Forms.ToolBarButton();

                this.PRI_oMnuSaveTemplate = new MenuItemEx();
                this.PRI_oMnuRetrieveTemplate = new MenuItemEx();
                this.PRI_oMnuSep5 = new MenuItemEx();

                PRI_oOpenFileDiag = new System.Windows.Forms.OpenFileDialog();

                PRI_oTbnSaveTemplate.ImageIndex = 8;
                PRI_oTbnSaveTemplate.Name = "PRI_oTbnSaveTemplate";
                PRI_oTbnSaveTemplate.ToolTipText = "Save Template";

                PRI_oTbnRetrieveTemplate.ImageIndex = 9;
                PRI_oTbnRetrieveTemplate.Name = "PRI_oTbnRetrieveTemplate";
                PRI_oTbnRetrieveTemplate.ToolTipText = "Retrieve Template";

                PRI_oMnuSep5.AccessibleDescription = null;
                PRI_oMnuSep5.Index = 11;
                PRI_oMnuSep5.Text = "-";

                PRI_oMnuSaveTemplate.AccessibleDescription = null;
                PRI_oMnuSaveTemplate.Index = 12;
                PRI_oMnuSaveTemplate.Text = "&Save Template";
                PRI_oMnuSaveTemplate.Click += new EventHandler(MnuSaveRMSTemplateClick);

                this.PRI_oMnuRetrieveTemplate.AccessibleDescription = null;
                this.PRI_oMnuRetrieveTemplate.Index = 13;
                this.PRI_oMnuRetrieveTemplate.Text = "&Retrieve Template";
                this.PRI_oMnuRetrieveTemplate.Click += new EventHandler(MnuRetrieveTemplateClick);

                PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] { this.PRI_oTbnSaveTemplate, this.PRI_oTbnRetrieveTemplate  });

                PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
                PRI_oTbSettings.Size = new System.Drawing.Size(374, 42);
                PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.PRI_oMnuSep5, this.PRI_oMnuSaveTemplate, this.PRI_oMnuRetrieveTemplate});
            }
            catch
            {
            }
        }

        /// <summary>
        /// Dispatches on the button's ToolTipText, so the texts set in AddTbButtons must match
        /// these cases. All other buttons go to the base handler.
        /// </summary>
        protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
            try
            {
                switch (oArgs.Button.ToolTipText)
                {
                    case "Save Template":
                        SaveTemplate();
                        break;

                    case "Retrieve Template":
                        RetrieveTemplate();
                        break;

                    default:
                        base.TbButtonClick(oSender, oArgs);
                        break;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveTemplate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void MnuSaveRMSTemplateClick(object oSender, EventArgs oArgs)
        {
            try 
            {
                SaveTemplate();
            }
            catch (Exception oE) 
            {
                AppMain.PUB_oCommonFuns.addToLog(oE); 
            }
        }

        /// <summary>
        /// Writes only the data rows, with their current cell values, as CSV to a file picked in
        /// the shared save dialog; footer entry rows are not included. RetrieveTemplate expects the
        /// first line to begin with Product,Exchange.
        /// </summary>
        public void SaveTemplate()
        {
            try
            {
                Phoenix.PRI_oSaveFileDiag.Filter = "csv files (*.csv)|*.csv";
                Phoenix.PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName(GetWindowName());
                if (Phoenix.PRI_oSaveFileDiag.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                string sValue = PRI_oGrid.CopyAsCSV(PRI_oGrid.DataRows);

                StreamWriter oTW = new StreamWriter(Phoenix.PRI_oSaveFileDiag.FileName);
                oTW.Write(sValue);
                oTW.Flush();
                oTW.Close();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Loads rates from a CSV file into the grid as pending edits. The first non-empty line
        /// needs at least three columns starting with Product and Exchange; the other header names
        /// map to grid column indices, or -1 when the grid has no such column. Each later line is
        /// keyed by token: server rows ask before being overwritten, pending rows are updated
        /// silently, and new products take a footer row if the store knows them. Fields are split
        /// on plain commas, so they cannot contain commas.
        /// </summary>
        public void RetrieveTemplate()
        {
            try
            {
                ConfirmDialog oDlgCD = new ConfirmDialog();
                DialogResult oDRAllS = DialogResult.Cancel;
                string sLine;
                if(PRI_oOpenFileDiag.ShowDialog()!=DialogResult.OK)
                    return ;
                string[] sVals, sColumns;
                bool bIsFirstRow = false;
                int[] iArrColNumWRTGrid = null;
                string sToken;
                CellRow oRow;
                bool bModified;
                List<string> oProdList = new List<string>();
                using (StreamReader oSR = new StreamReader(PRI_oOpenFileDiag.FileName))
                {
                    while (oSR.Peek() >= 0)
                    {
                        sLine = oSR.ReadLine();
                        if (!string.IsNullOrEmpty(sLine))
                        {
                            if (!bIsFirstRow)
                            {
                                sColumns = sLine.Split(new char[] { ',' });
                                if (sColumns.Length < 3 || sColumns[0] != "Product" || sColumns[1] != "Exchange")
                                {
                                    AppMain.pMessage("Invalid template");
                                    return;
                                }
                                iArrColNumWRTGrid = new int[sColumns.Length];
                                for (int i = 2; i < sColumns.Length; i++)
                                {
                                    iArrColNumWRTGrid[i] = PRI_oGrid.Columns.IndexOf(sColumns[i]);
                                }
                                bIsFirstRow = true;
                                continue;
                            }

                            sVals = sLine.Split(new char[] { ',' });
                            if (sLine.Length < 3 || string.IsNullOrEmpty(sVals[0]) || string.IsNullOrEmpty(sVals[1]) )
                            {
                                continue;
                            }
                            sToken = AppMain.generateToken(sVals[1], sVals[0]);
                            bModified = false;
                            if (PRI_oTags.TryGetValue(sToken, out oRow))
                            {
                                // The question is asked until the user answers Yes or No, and that
                                // answer then applies to all later rows; Cancel skips only the
                                // current row. For example, answering Cancel and then Yes skips
                                // the first existing row and overwrites the second and every later
                                // one without asking again.
                                if (oDRAllS != DialogResult.No && oDRAllS != DialogResult.Yes)
                                {
                                    oDRAllS = oDlgCD.Show("Overwrite the settings for " + sVals[0] +"?");
                                }
                                if (oDRAllS == DialogResult.Cancel || oDRAllS == DialogResult.No)
                                {
                                    continue;
                                }
                            }
                            else if (!PRI_oModList.TryGetValue(sToken, out oRow))
                            {
                                // Unknown pairs are collected as product.exchange and reported
                                // together at the end.
                                if (!AppMain.PUB_oProductStore.Contains(sToken))
                                {
                                    oProdList.Add(sVals[0] + "." + sVals[1]);
                                    continue;
                                }
                                oRow = AddABlankRow();
                                oRow.Cells[0].Value = sVals[0];
                                oRow.Cells[1].Value = sVals[1];
                                bModified = true;
                            }

                            // Copies only values for columns that exist in the grid, are writable
                            // and differ from the current value. For example, a server row whose
                            // file rates equal the current ones is not marked. For read-only users
                            // the server rows' rate cells are read-only, so those rows stay
                            // unchanged.
                            for (int i = 2; i < sVals.Length; i++)
                            {
                                if (iArrColNumWRTGrid != null && i < iArrColNumWRTGrid.Length && iArrColNumWRTGrid[i] != -1
                                    && !oRow.Cells[iArrColNumWRTGrid[i]].ReadOnly
                                    && (oRow.Cells[iArrColNumWRTGrid[i]].Value as string) != sVals[i])
                                {
                                    oRow.Cells[iArrColNumWRTGrid[i]].Value = sVals[i];
                                    bModified = true;
                                }
                            }
                            // Changed rows go into PRI_oModList directly, without
                            // MarkRowForModification's validation. Submit and Cancel are enabled
                            // only after the whole file has been read.
                            if (bModified)
                            {
                                 oRow.BackColor = Color.Green;
                                 PRI_oModList[sToken] = oRow;
                                 oRow.EndEdit();
                            }
                        }
                    }
                }
                if (PRI_oModList.Count != 0)
                {
                    PRI_oBnSubmit.Enabled = true;
                    PRI_oLblCancel.Enabled = true;
                }
                if (oProdList.Count != 0)
                {
                    AppMain.pMessage("Ignored invalid product(s) found: \n" + string.Join(", ", oProdList.ToArray()), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }


        /// <summary>
        /// Signature that GetClone uses to post PopulateProduct2 to the UI thread with the product
        /// nodes.
        /// </summary>
        private delegate void PopulateProductDel(TreeNode oNode);
    }
}
