/*
 * A singleton WinForms dialog for editing account allocation templates. Its grid lists every
 * active account from AppMain.PUB_oAccountStore, and the user gives a whole-number quantity ratio
 * to each account that belongs to the template named in the combo box. Edits collect in
 * PRI_oCurrTemplate. Save sends one set_info request per account; for a name that already exists
 * it first sends a delete request, and re-adds the levels only once that delete succeeds. Each
 * request goes through AppMain.PUB_oOmneConn with a context string, and notify uses that string to
 * choose what to do with the reply. Template data from replies is merged into the shared
 * AppMain.PUB_oAccountTemplates table, MainFrame is told about added or removed templates, and
 * work that arrives off the UI thread is marshalled back before any control is touched.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// The form is also the request callback (RqCb), so the same instance that sent a request
    /// receives its reply in notify.
    /// </summary>
    [Serializable]
    public class AccountTemplate : KeyForm, com.prideren.omne.ose.RqCb
    {
        #region Obj Decl

        private Button PRI_oBnSave;
        private IContainer components;
        private Label PRI_oLblBracket;
        private Button PRI_oBnDelete;
        /// <summary>
        /// The next five constants are the context strings passed with each request. notify
        /// switches on them: ADD is a fresh save, DEL_ADD deletes before an overwrite, ADD_ON_DEL
        /// re-adds after that delete, DEL is a plain delete, and KOI is the initial template
        /// download.
        /// </summary>
        private const string ADD = "Add";
        private const string ADD_ON_DEL = "Add On Del";
        private const string KOI = "KOI";
        private const string DEL = "Delete";
        private const string DEL_ADD = "DeleteAndAdd";
        /// <summary>
        /// Filled only by the IB request in GetIBData through the out parameter of putINTRequest;
        /// other requests use the overload without it.
        /// </summary>
        private OMRequest PRI_oRequest = null;
        private ContextMenu PRI_oMnuLevel;
        private PanelWithBorder PRI_oPnlTop;
        private PanelWithBorder PRI_oPnlGrid;
        /// <summary>
        /// A template name held back by SetTemplate while the grid has no rows yet; FrmLoad applies
        /// it once PopulateAccounts has filled the grid, then clears it.
        /// </summary>
        private string PRI_sSvTemplate = null;
        private ComboBox PRI_oCbTemplate;
        /// <summary>
        /// Maps an account key to its grid DataRow, so a template entry can find its row directly.
        /// It must stay in step with PRI_oGrid.DataRows, because PopulateAccounts compares the two
        /// counts.
        /// </summary>
        private Hashtable PRI_oTags = new Hashtable();
        private Label PRI_oLblIB;
        private ComboBoxEx PRI_oCbIB;
        /// <summary>
        /// IB id mapped to the display text "name (id)". As a SortedList it throws on a repeated
        /// id, and PopulateIB lists the entries in id order.
        /// </summary>
        private SortedList PRI_oIBData = new SortedList();
        private LinkLabel PRI_oLblResetAll;
        private GridEx PRI_oGrid = new GridEx();
        private CheckBox PRI_oChkView;
        /// <summary>
        /// The shared form behind Instance(). Dispose resets it to null, and RqGetTemplates
        /// replaces it.
        /// </summary>
        private static AccountTemplate PRI_oInstance = null;
        /// <summary>
        /// A hidden text box that CustomEditor shows over a Qty cell while that cell is being
        /// edited.
        /// </summary>
        private AlphaText PRI_oTxtField;
        private Button PRI_oBnClose;
        private PanelWithBorder PRI_oPnlBottom;
        /// <summary>
        /// The template being edited: account key mapped to the quantity string. Only entries
        /// parsed as positive by oQty_LeavingEdit, or loaded by SelectTemplate, are held here. Its
        /// Count is what ValidateTemplate checks.
        /// </summary>
        SortedList PRI_oCurrTemplate = new SortedList();

        /// <summary>
        /// Mirrors the "Show all accounts" check box. Setting a different value raises
        /// CheckedChanged, so ChkCheckedChanged re-applies row visibility.
        /// </summary>
        public bool ShowAllAccounts
        {
            get { return PRI_oChkView.Checked; }
            set { PRI_oChkView.Checked = value; }
        }

        #endregion Obj Decl

        /// <summary>
        /// Protected, so callers obtain the form through Instance() or RqGetTemplates. The order
        /// matters: controls must exist before InitGrid adds the header row and columns, and
        /// InitEvents then needs those columns and the header row to install the row template,
        /// styling and Qty editor. The combo box is filled last from templates already held in
        /// AppMain.PUB_oAccountTemplates.
        /// </summary>
        protected AccountTemplate()
        {
            try
            {
                InitializeComponent();
                InitGrid();
                InitEvents();
                ClearAll();
                doPopulate();
                IconForm.SetIcon(this);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Empties the grid rows and the key-to-row map together, so PopulateAccounts starts from
        /// matching counts of zero.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                PRI_oGrid.DataRows.Clear();
                PRI_oTags.Clear();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Lazily creates the single form. Exceptions in the constructor are logged there, so a
        /// form object is normally returned even if part of its setup failed.
        /// </summary>
        public static AccountTemplate Instance()
        {
            try
            {
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new AccountTemplate();
                }
                return PRI_oInstance;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return PRI_oInstance;
            }
        }

        /// <summary>
        /// Closes the shared form if there is one; Dispose then clears PRI_oInstance so the next
        /// Instance() call builds a new form.
        /// </summary>
        public static void CloseForm()
        {
            try
            {
                if (PRI_oInstance != null)
                {
                    PRI_oInstance.Close();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// FCM admin users ask the server for their IB list, keyed by the FCM id and user type; the
        /// reply rows arrive in notify under "gui_get_ib". Any other user type just records its own
        /// IB from the login details, for example id "7" and name "North" gives the entry "North
        /// (7)".
        /// </summary>
        private void GetIBData()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)UserTypes.FCMADMIN).ToString())
                {
                    OmneRequestInfo oReq = new OmneRequestInfo();
                    oReq.PUB_sRequestName = ClientRequests.CLNT_GET_IB;

                    OmneRequestParams oReqParams = new OmneRequestParams();
                    oReqParams.PUB_iMnmIdKey = (int)MNMFields._AcctFCMIDField;
                    oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;

                    oReq.PUB_oRequestParams.Add(oReqParams);
                    oReqParams = new OmneRequestParams();
                    oReqParams.PUB_iMnmIdKey = (int)MNMFields._U_KeyUser1Id;
                    oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;

                    oReq.PUB_oRequestParams.Add(oReqParams);

                    string sContext = "gui_get_ib";

                    if (AppMain.PUB_oOmneConn.putINTRequest(oReq, this, sContext, out PRI_oRequest) != (int)ConnRetCode.SUCCESS)
                    {
                    }
                }
                else
                {
                    PRI_oIBData.Add(AppMain.PUB_oLoginDetails.sIBID, AppMain.PUB_oLoginDetails.sIbName + " (" + AppMain.PUB_oLoginDetails.sIBID + ")");
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The header row has to be added here, before StylizeGrid reads FixedHeaderRows[0].
        /// Columns are added in the order Account, Account Name, Qty, and later code relies on that
        /// order through cell indexes 0, 1 and 2. Qty sorts with CompareDecimalPNL instead of text
        /// order.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx column1 = new ColumnEx("Account");
                column1.VerticalAlignment = VerticalAlignment.Center;
                column1.SortDirection = SortDirection.Ascending;
                column1.Width = 150;
                PRI_oGrid.Columns.Add(column1);

                column1 = new ColumnEx("Account Name");
                column1.Width = 200;
                PRI_oGrid.Columns.Add(column1);

                column1 = new ColumnEx("Qty");
                column1.Title = "Qty Ratio";
                column1.VerticalAlignment = VerticalAlignment.Center;
                column1.Width = 80;
                column1.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(column1);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Adds the grid's mouse-down to FrmMouseDown, so a left click on the grid outside an open
        /// edit ends that edit, just as a click on the form does.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Dock = DockStyle.Fill;
                oGrid.BorderStyle = BorderStyle.None;
                oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Must run after InitEvents installs CustomDataRow as DataRowTemplate; Paint handlers
        /// attached here go onto that template's cells and row selector. A handler attached to an
        /// earlier template would not reach the new rows.
        /// </summary>
        private void StylizeGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Font = new Font(this.Font, FontStyle.Bold);
                oGrid.BackColor = Color.Black;
                oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
                oGrid.VtLine = true;
                oGrid.HzLine = true;
                oGrid.CustomRowThumb = true;
                oGrid.DataRowTemplate.CanBeSelected = false;
                oGrid.RowSelectorPane.BackColor = oGrid.BackColor;
                MgrRow mrow = oGrid.FixedHeaderRows[0] as MgrRow;
                mrow.Height = 20;

                mrow.SetNewTheme(true);

                oGrid.DataRowTemplate.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
                mrow.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);

                foreach (ColumnManagerCell ccell in mrow.Cells)
                {
                    ccell.ForeColor = Color.SkyBlue;
                }
                foreach (Cell ccell in oGrid.DataRowTemplate.Cells)
                {
                    ccell.Paint += new GridPaintEventHandler(oCell_Paint);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Draws a 1-pixel vertical line in the grid's line colour down the left edge of the first
        /// visible column, when vertical lines are on.
        /// </summary>
        void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell poCell = oSender as Cell;
                if (PRI_oGrid.VtLine && poCell.ParentColumn.VisibleIndex == 0)
                {
                    using (SolidBrush solidBrush = new SolidBrush(PRI_oGrid.VtColor))
                    {
                        oArgs.Graphics.FillRectangle(solidBrush, 0, 0, 1, oArgs.ClientRectangle.Height);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal when target and
        /// method match. This undoes the row selector handlers added in StylizeGrid, but not the
        /// cell Paint handlers.
        /// </summary>
        private void UnstylizeGrid(GridEx oGrid)
        {
            try
            {
                MgrRow mrow = PRI_oGrid.FixedHeaderRows[0] as MgrRow;

                oGrid.DataRowTemplate.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint);
                mrow.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint2);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Paints the header row's selector in the grid background colour. The rectangle reaches 2
        /// pixels above and below the client area so no border shows.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Brush bkGrndColor = new SolidBrush(PRI_oGrid.BackColor);
                Rectangle rect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(bkGrndColor, rect);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Paints every data row's selector in the background colour, then draws a triangle on the
        /// current row only. For a selector 20 wide and 17 high, the gradient rectangle is (-1, 0,
        /// 10, 17), and the triangle points are (2,2), (14,8) and (2,15), since 17/2 = 8.5
        /// truncates to 8.
        /// </summary>
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                RowSelector c = oSender as RowSelector;
                DataRow dr = c.Row as DataRow;
                Brush bkGrndColor = new SolidBrush(PRI_oGrid.BackColor);
                Rectangle rect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(bkGrndColor, rect);

                if (dr.IsCurrent)
                {
                    rect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2d), oArgs.ClientRectangle.Height);
                    LinearGradientBrush lgb = new LinearGradientBrush(rect, Color.Yellow, PRI_oGrid.BackColor, 90);
                    lgb.SetSigmaBellShape((float)0.5, 0.5f);
                    oArgs.Graphics.FillPolygon(lgb, new Point[]
                    {
                        new Point(2,2),
                        new Point(oArgs.ClientRectangle.Width - 6, (int) (oArgs.ClientRectangle.Height / 2d)),
                        new Point(2,oArgs.ClientRectangle.Height-2)
                    });
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Clears the shared instance, so Instance() later builds a new form instead of returning a
        /// disposed one. base.Dispose is also called from the catch, so disposal still finishes if
        /// unhooking the grid throws.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                UnstylizeGrid(PRI_oGrid);
                PRI_oInstance = null;
                if (bDisposing && (components != null))
                {
                    components.Dispose();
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
        /// Designer-style layout. Save and Delete start disabled, the IB label and combo start
        /// hidden, and "Show all accounts" starts checked so every row shows. The Clear link does
        /// its work on MouseUp, since the LinkClicked handler is empty.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountTemplate));
            this.PRI_oBnSave = new System.Windows.Forms.Button();
            this.PRI_oCbTemplate = new System.Windows.Forms.ComboBox();
            this.PRI_oLblBracket = new System.Windows.Forms.Label();
            this.PRI_oBnDelete = new System.Windows.Forms.Button();
            this.PRI_oMnuLevel = new System.Windows.Forms.ContextMenu();
            this.PRI_oPnlTop = new PanelWithBorder();
            this.PRI_oCbIB = new ComboBoxEx();
            this.PRI_oLblIB = new System.Windows.Forms.Label();
            this.PRI_oChkView = new System.Windows.Forms.CheckBox();
            this.PRI_oLblResetAll = new System.Windows.Forms.LinkLabel();
            this.PRI_oPnlGrid = new PanelWithBorder();
            this.PRI_oPnlBottom = new PanelWithBorder();
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oTxtField = new AlphaText();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // PRI_oBnSave
            // 
            this.PRI_oBnSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.PRI_oBnSave.Enabled = false;
            this.PRI_oBnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnSave.Location = new System.Drawing.Point(302, 5);
            this.PRI_oBnSave.Name = "PRI_oBnSave";
            this.PRI_oBnSave.Size = new System.Drawing.Size(71, 26);
            this.PRI_oBnSave.TabIndex = 4;
            this.PRI_oBnSave.Text = "&Save";
            this.PRI_oBnSave.Click += new System.EventHandler(this.BnSaveClick);
            // 
            // PRI_oCbTemplate
            // 
            this.PRI_oCbTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbTemplate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oCbTemplate.Location = new System.Drawing.Point(74, 14);
            this.PRI_oCbTemplate.MaxDropDownItems = 16;
            this.PRI_oCbTemplate.Name = "PRI_oCbTemplate";
            this.PRI_oCbTemplate.Size = new System.Drawing.Size(168, 24);
            this.PRI_oCbTemplate.Sorted = true;
            this.PRI_oCbTemplate.TabIndex = 0;
            this.PRI_oCbTemplate.SelectionChangeCommitted += new System.EventHandler(this.CbTemplateCommitted);
            this.PRI_oCbTemplate.TextChanged += new System.EventHandler(this.CbTemplateTextChanged);
            // 
            // PRI_oLblBracket
            // 
            this.PRI_oLblBracket.AutoSize = true;
            this.PRI_oLblBracket.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBracket.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblBracket.Location = new System.Drawing.Point(15, 19);
            this.PRI_oLblBracket.Name = "PRI_oLblBracket";
            this.PRI_oLblBracket.Size = new System.Drawing.Size(53, 16);
            this.PRI_oLblBracket.TabIndex = 26;
            this.PRI_oLblBracket.Text = "Template";
            // 
            // PRI_oBnDelete
            // 
            this.PRI_oBnDelete.Enabled = false;
            this.PRI_oBnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnDelete.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnDelete.Location = new System.Drawing.Point(253, 13);
            this.PRI_oBnDelete.Name = "PRI_oBnDelete";
            this.PRI_oBnDelete.Size = new System.Drawing.Size(71, 26);
            this.PRI_oBnDelete.TabIndex = 1;
            this.PRI_oBnDelete.Text = "&Delete";
            this.PRI_oBnDelete.Click += new System.EventHandler(this.BnDeleteClick);
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Angle = 90;
            this.PRI_oPnlTop.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlTop.BackgroundImage")));
            this.PRI_oPnlTop.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlTop.BellShape = false;
            this.PRI_oPnlTop.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlTop.Controls.Add(this.PRI_oCbIB);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oLblIB);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oCbTemplate);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oLblBracket);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oBnDelete);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oChkView);
            this.PRI_oPnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlTop.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPnlTop.GradientColor2 = System.Drawing.Color.Black;
            this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlTop.ManualRepaint = false;
            this.PRI_oPnlTop.Name = "PRI_oPnlTop";
            this.PRI_oPnlTop.Size = new System.Drawing.Size(471, 51);
            this.PRI_oPnlTop.TabIndex = 27;
            // 
            // PRI_oCbIB
            // 
            this.PRI_oCbIB.AutoDropDown = true;
            this.PRI_oCbIB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oCbIB.IsNullable = false;
            this.PRI_oCbIB.Location = new System.Drawing.Point(79, 112);
            this.PRI_oCbIB.MaxDropDownItems = 16;
            this.PRI_oCbIB.Name = "PRI_oCbIB";
            this.PRI_oCbIB.Size = new System.Drawing.Size(204, 24);
            this.PRI_oCbIB.TabIndex = 27;
            this.PRI_oCbIB.Visible = false;
            this.PRI_oCbIB.SelectionChangeCommitted += new System.EventHandler(this.CbIBSelectionComitted);
            // 
            // PRI_oLblIB
            // 
            this.PRI_oLblIB.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblIB.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblIB.Location = new System.Drawing.Point(51, 118);
            this.PRI_oLblIB.Name = "PRI_oLblIB";
            this.PRI_oLblIB.Size = new System.Drawing.Size(18, 14);
            this.PRI_oLblIB.TabIndex = 28;
            this.PRI_oLblIB.Text = "IB";
            this.PRI_oLblIB.Visible = false;
            // 
            // PRI_oChkView
            // 
            this.PRI_oChkView.AutoSize = true;
            this.PRI_oChkView.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkView.Checked = true;
            this.PRI_oChkView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkView.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oChkView.Location = new System.Drawing.Point(336, 17);
            this.PRI_oChkView.Name = "PRI_oChkView";
            this.PRI_oChkView.Size = new System.Drawing.Size(114, 20);
            this.PRI_oChkView.TabIndex = 29;
            this.PRI_oChkView.Text = "Show all accounts";
            this.PRI_oChkView.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.PRI_oChkView.UseVisualStyleBackColor = false;
            this.PRI_oChkView.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oLblResetAll
            // 
            this.PRI_oLblResetAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.PRI_oLblResetAll.AutoSize = true;
            this.PRI_oLblResetAll.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblResetAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblResetAll.LinkColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblResetAll.Location = new System.Drawing.Point(14, 11);
            this.PRI_oLblResetAll.Name = "PRI_oLblResetAll";
            this.PRI_oLblResetAll.Size = new System.Drawing.Size(34, 16);
            this.PRI_oLblResetAll.TabIndex = 0;
            this.PRI_oLblResetAll.TabStop = true;
            this.PRI_oLblResetAll.Text = "Clear";
            this.PRI_oLblResetAll.VisitedLinkColor = System.Drawing.Color.Blue;
            this.PRI_oLblResetAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.PRI_oLblResetAll_LinkClicked);
            this.PRI_oLblResetAll.MouseUp += new MouseEventHandler(this.LblClearAllMouseUp);
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Angle = 90;
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlGrid.BellShape = false;
            this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 51);
            this.PRI_oPnlGrid.ManualRepaint = false;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(471, 516);
            this.PRI_oPnlGrid.TabIndex = 28;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Angle = 90;
            this.PRI_oPnlBottom.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlBottom.BackgroundImage")));
            this.PRI_oPnlBottom.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlBottom.BellShape = false;
            this.PRI_oPnlBottom.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnClose);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnSave);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblResetAll);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlBottom.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.PRI_oPnlBottom.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 567);
            this.PRI_oPnlBottom.ManualRepaint = false;
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(471, 34);
            this.PRI_oPnlBottom.TabIndex = 30;
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnClose.Location = new System.Drawing.Point(377, 5);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(71, 26);
            this.PRI_oBnClose.TabIndex = 29;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oTxtField
            // 
            this.PRI_oTxtField.BackAlpha = ((byte)(255));
            this.PRI_oTxtField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oTxtField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtField.ForeColor = System.Drawing.Color.White;
            this.PRI_oTxtField.Location = new System.Drawing.Point(135, 255);
            this.PRI_oTxtField.Multiline = true;
            this.PRI_oTxtField.Name = "PRI_oTxtField";
            this.PRI_oTxtField.SelectAllOnEnter = false;
            this.PRI_oTxtField.Size = new System.Drawing.Size(132, 20);
            this.PRI_oTxtField.TabIndex = 31;
            this.PRI_oTxtField.TabStop = false;
            this.PRI_oTxtField.Visible = false;
            // 
            // AccountTemplate
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(471, 601);
            this.Controls.Add(this.PRI_oPnlGrid);
            this.Controls.Add(this.PRI_oTxtField);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.Controls.Add(this.PRI_oPnlTop);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "AccountTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure Account Templates";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
            this.MouseDown += new MouseEventHandler(this.FrmMouseDown);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlTop.PerformLayout();
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Marshals to the UI thread when needed, then rebuilds the template combo from the keys of
        /// the shared table. The combo box is Sorted, so items appear alphabetically whatever order
        /// the keys come in.
        /// </summary>
        void doPopulate()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(doPopulate));
                    return;
                }

                PRI_oCbTemplate.Items.Clear();

                for (int i = 0; i < AppMain.PUB_oAccountTemplates.Count; i++)
                {
                    PRI_oCbTemplate.Items.Add(AppMain.PUB_oAccountTemplates.GetKey(i));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Callback for every request this form sends. doInitialCheckMRV returning 0 is treated as
        /// an error and -1 as success. Any other value falls through to the last switch, which
        /// reads the reply rows in oMnm. Success cases use the request message (OMgetRqNM), so the
        /// template id and levels come from what was sent.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
        {
            try
            {
                string sErrorCode;
                String sContext = oContext.ToString();

                int iRetMRV = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sErrorCode);

                if (iRetMRV == 0) //Error
                {
                    // Errors on the initial KOI download are not shown to the user. A failed
                    // ADD_ON_DEL means the old template is already deleted on the server and was
                    // removed locally by Add, so MainFrame is told to drop it as well.
                    if (sContext != AccountTemplate.KOI)
                    {
                        if (sContext == ADD_ON_DEL)
                        {
                            OMNM oMNM = oOMReq.OMgetRqNM();
                            AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.RemoveTemplate), new object[] { oMNM.OMgetDataString((int)MNMFields._TemplateidField, 0) });
                        }
                        else
                        {
                            AppMain.pMessage(sErrorCode, MessageBoxIcon.Error);
                        }
                    }
                    return;
                }
                else if (iRetMRV == -1) // Success
                {
                    switch (sContext)
                    {
                        // IB rows were already collected by the data branch below; success only
                        // triggers the refresh of the IB combo.
                        case "gui_get_ib":
                            PopulateIB();
                            break;

                        case AccountTemplate.DEL:
                            {
                                OMNM oMNM = oOMReq.OMgetRqNM();
                                Deleted(oMNM.OMgetDataString((int)MNMFields._TemplateidField, 0));
                                break;
                            }
                        // The overwrite's delete succeeded, so the template's levels are now
                        // re-sent, with the template name as the entry to remove locally first.
                        case AccountTemplate.DEL_ADD:
                            {
                                OMNM oMNM = oOMReq.OMgetRqNM();
                                Add(oMNM.OMgetDataString((int)MNMFields._TemplateidField, 0));
                                break;
                            }
                        // Each level request gets its own success reply, so with three accounts
                        // this records one level and reselects the template three times.
                        case AccountTemplate.ADD:
                        case AccountTemplate.ADD_ON_DEL:
                            {
                                OMNM oMNM = oOMReq.OMgetRqNM();

                                PopulateLevels(oMNM, sContext);
                                SetTemplate(oMNM.OMgetDataString((int)MNMFields._TemplateidField, 0));
                            }
                            break;
                    }

                    return;
                }

                // Data-carrying replies: KOI rows become templates in the shared table, and IB
                // rows fill PRI_oIBData. A repeated IB id makes SortedList.Add throw, which ends
                // the loop in the catch.
                switch (sContext)
                {
                    case AccountTemplate.KOI:
                        PopulateLevels(oMnm, sContext);
                        break;

                    case "gui_get_ib":
                        if (oMnm.OMgetFieldCount((int)MNMFields._AcctIbIDField) > 0)
                        {
                            for (int i = 0; i < oMnm.OMgetFieldCount((int)MNMFields._AcctIbIDField); i++)
                            {
                                string sIBId = oMnm.OMgetDataString((int)MNMFields._AcctIbIDField, i);
                                PRI_oIBData.Add(sIBId, oMnm.OMgetDataString((int)MNMFields._AcctIbNameField, i) + " (" + sIBId + ")");
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Runs on the combo's thread, and returns early while the grid has no window handle.
        /// Otherwise the IB combo is refilled with the display strings in IB id order.
        /// </summary>
        private void PopulateIB()
        {
            try
            {
                if (PRI_oCbIB.InvokeRequired)
                {
                    PRI_oCbIB.Invoke(new MethodInvoker(PopulateIB));
                    return;
                }

                if (!PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                PRI_oCbIB.Items.Clear();

                for (int i = 0; i < PRI_oIBData.Count; i++)
                {
                    PRI_oCbIB.Items.Add((string)PRI_oIBData.GetByIndex(i));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        void CbIBSelectionComitted(Object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Merges template levels from a message into AppMain.PUB_oAccountTemplates. For every
        /// template id in the message, each level entry j in the same message is written into that
        /// template's list. An existing level is replaced, not duplicated. A new template is also
        /// added to the combo, and MainFrame is told only for ADD and KOI; ADD_ON_DEL skips it
        /// because the name was already known there.
        /// </summary>
        private void PopulateLevels(OMNM oMnm, string sContext)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new OmnmWrapS(PopulateLevels), new object[] { oMnm, sContext });
                    return;
                }

                int iNumTemplates = oMnm.OMgetFieldCount((int)MNMFields._TemplateidField);
                for (int i = 0; i < iNumTemplates; i++)
                {
                    string sTemplate = oMnm.OMgetDataString((int)MNMFields._TemplateidField, i);
                    int iNumTempLevels = oMnm.OMgetFieldCount((int)MNMFields._BexbookAllocLevelField);

                    SortedList aAccountLevelsTemp = null;

                    if (!AppMain.PUB_oAccountTemplates.ContainsKey(sTemplate))
                    {
                        aAccountLevelsTemp = new SortedList();
                        AppMain.PUB_oAccountTemplates.Add(sTemplate, aAccountLevelsTemp);
                        PRI_oCbTemplate.Items.Add(sTemplate);
                        if (sContext == AccountTemplate.ADD || sContext == AccountTemplate.KOI)
                        {
                            AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.AddTemplate), new object[] { sTemplate });
                        }
                        // Delete is enabled only when the newly arrived template is the one whose
                        // name is already typed in the combo.
                        if (PRI_oCbTemplate.Text == sTemplate)
                        {
                            PRI_oBnDelete.Enabled = true;
                        }
                    }
                    else
                    {
                        aAccountLevelsTemp = AppMain.PUB_oAccountTemplates[sTemplate] as SortedList;
                    }
                    for (int j = 0; j < iNumTempLevels; j++)
                    {
                        string sLevel = oMnm.OMgetDataString((int)MNMFields._BexbookAllocLevelField, j);

                        // Levels are stored under integer keys, so "10" sorts after "2". A level
                        // that is not a number makes Convert.ToInt32 throw, and the rest of the
                        // message is skipped.
                        int iLevel = Convert.ToInt32(sLevel);

                        if (aAccountLevelsTemp.ContainsKey(iLevel))
                        {
                            aAccountLevelsTemp.Remove(iLevel);
                        }

                        AccountTemplateData oLevelData = new AccountTemplateData();
                        // Each optional field is read at index j only when the message carries
                        // that field at all. The account key is then built from the IB id and
                        // account id, which is the key PRI_oTags and SelectTemplate use.
                        if (oMnm.OMgetFieldCount((int)MNMFields._QtyField) > 0)
                        {
                            oLevelData[AccountTemplatePos.Quantity] = oMnm.OMgetDataString((int)MNMFields._QtyField, j);
                        }
                        if (oMnm.OMgetFieldCount((int)MNMFields._AcctFCMIDField) > 0)
                        {
                            oLevelData[AccountTemplatePos.FCMId] = oMnm.OMgetDataString((int)MNMFields._AcctFCMIDField, j);
                        }
                        if (oMnm.OMgetFieldCount((int)MNMFields._AcctIbIDField) > 0)
                        {
                            oLevelData[AccountTemplatePos.IBId] = oMnm.OMgetDataString((int)MNMFields._AcctIbIDField, j);
                        }
                        if (oMnm.OMgetFieldCount((int)MNMFields._AcctAccountIDField) > 0)
                        {
                            oLevelData[AccountTemplatePos.AccountId] = oMnm.OMgetDataString((int)MNMFields._AcctAccountIDField, j);
                        }
                        oLevelData[AccountTemplatePos.AccountKey] = AppMain.GenerateAccKey(oLevelData[AccountTemplatePos.IBId], oLevelData[AccountTemplatePos.AccountId]);

                        aAccountLevelsTemp.Add(iLevel, oLevelData);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns 1 when at least two accounts have a quantity, otherwise shows a message and
        /// returns 0. For example, one account with ratio 3 is rejected.
        /// </summary>
        int ValidateTemplate()
        {
            try
            {
                if (PRI_oCurrTemplate.Count < 2)
                {
                    AppMain.pMessage("Select at least two accounts ");
                    return 0;
                }

                return 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// An existing name takes the delete-then-add path (DEL_ADD), and the levels are re-sent
        /// from notify after the delete succeeds. A new name is added straight away. Save is
        /// disabled at once, so a second click cannot send the requests again before the replies
        /// arrive.
        /// </summary>
        private void BnSaveClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (ValidateTemplate() != 1)
                {
                    return;
                }
                if (AppMain.PUB_oAccountTemplates.ContainsKey(PRI_oCbTemplate.Text))
                {
                    Delete(PRI_oCbTemplate.Text, AccountTemplate.DEL_ADD);
                }
                else
                {
                    Add(null);
                }
                PRI_oBnSave.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Sends the recursive delete for one template with the given context string; notify then
        /// decides between Deleted (DEL) and Add (DEL_ADD).
        /// </summary>
        private void Delete(string sTemplate, string sContext)
        {
            try
            {
                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = "mrv_account_allocation_templates_delete_recursively";

                OmneRequestParams oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = (int)MNMFields._U_KeyUser1Id;
                oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReq.PUB_oRequestParams.Add(oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = (int)MNMFields._TemplateidField;
                oReqParams.PUB_sValue = sTemplate;
                oReq.PUB_oRequestParams.Add(oReqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oReq, this, sContext);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applied after the server confirms a delete. The template leaves the shared table, the
        /// combo box and MainFrame, and the editor is reset.
        /// </summary>
        private void Deleted(string sTemplateToRemove)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new FunctionWrapSArg(Deleted), new object[] { sTemplateToRemove });
                    return;
                }

                if (sTemplateToRemove != null)
                {
                    AppMain.PUB_oAccountTemplates.Remove(sTemplateToRemove);
                    PRI_oCbTemplate.Items.Remove(sTemplateToRemove);
                    AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.RemoveTemplate), new object[] { sTemplateToRemove });
                    ClearWindow();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Sets the combo text with CbTemplateTextChanged detached, so changing it in code does not
        /// enable Save or disable Delete the way typing does.
        /// </summary>
        private void SetTemplateText(string sTemplate)
        {
            try
            {
                PRI_oCbTemplate.TextChanged -= CbTemplateTextChanged;
                PRI_oCbTemplate.Text = sTemplate;
                PRI_oCbTemplate.TextChanged += CbTemplateTextChanged;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// With a name, it removes the old local copy and sends under ADD_ON_DEL; with null it
        /// sends under ADD. One set_info request is built per entry of PRI_oCurrTemplate. The level
        /// number is the entry's index in key order, so accounts "A", "B", "C" become levels 0, 1
        /// and 2. An entry whose account key is no longer in the store is skipped, but its index is
        /// still used up.
        /// </summary>
        private void Add(string sTemplateToRemove)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new FunctionWrapSArg(Add), new object[] { sTemplateToRemove });
                    return;
                }

                string sContext;

                if (sTemplateToRemove != null)
                {
                    AppMain.PUB_oAccountTemplates.Remove(sTemplateToRemove);
                    PRI_oCbTemplate.Items.Remove(sTemplateToRemove);
                    // Restores the name in the combo text after its item is removed, because every
                    // request below reads the template id from PRI_oCbTemplate.Text.
                    SetTemplateText(sTemplateToRemove);
                    sContext = AccountTemplate.ADD_ON_DEL;
                }
                else
                    sContext = AccountTemplate.ADD;

                OmneRequestInfo oReq;
                OmneRequestParams oReqParams;

                for (int i = 0; i < PRI_oCurrTemplate.Count; i++)
                {
                    // Despite its name, sLevel holds the account key; it is used both to find the
                    // account record and to read that account's quantity.
                    string sLevel = PRI_oCurrTemplate.GetKey(i) as string;
                    AccountRecord oRec;
                    if (AppMain.PUB_oAccountStore.Contains(sLevel, out oRec))
                    {
                        oReq = new OmneRequestInfo();
                        oReq.PUB_sRequestName = "mrv_account_allocation_templates_set_info";

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._U_KeyUser1Id;
                        oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._TemplateidField;
                        oReqParams.PUB_sValue = PRI_oCbTemplate.Text;
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._BexbookAllocLevelField;
                        oReqParams.PUB_sValue = i.ToString();
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._AcctAccountIDField;
                        oReqParams.PUB_sValue = oRec.Get(AccountField.AccountId);
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._AcctFCMIDField;
                        oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._AcctIbIDField;
                        oReqParams.PUB_sValue = oRec.Get(AccountField.AccountIb);
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = (int)MNMFields._QtyField;
                        oReqParams.PUB_sValue = PRI_oCurrTemplate[sLevel] as string;
                        oReq.PUB_oRequestParams.Add(oReqParams);

                        AppMain.PUB_oOmneConn.putINTRequest(oReq, this, sContext);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Builds the grid behaviour after InitGrid. The grid is docked first, then CustomDataRow
        /// becomes the row template; styling comes after that so its handlers land on this
        /// template. Column 2 (Qty) gets the text box editor. Only its cell is editable, validated
        /// by oQty_LeavingEdit and opened by a left click in oQty_MouseDown.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                InitCommonGrid(PRI_oGrid);
                PRI_oGrid.Init();
                PRI_oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oGrid.DataRowTemplate.CanBeSelected = false;
                PRI_oGrid.DataRowTemplate.MinHeight = 17;
                PRI_oGrid.DataRowTemplate.BackColor = Color.Transparent;
                PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                PRI_oGrid.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;

                StylizeGrid(PRI_oGrid);
                PRI_oGrid.Columns[2].CellEditor = new CustomEditor(PRI_oTxtField, "Text", true);

                PRI_oGrid.DataRowTemplate.Cells[0].ReadOnly = true;
                PRI_oGrid.DataRowTemplate.Cells[1].ReadOnly = true;
                PRI_oGrid.DataRowTemplate.Cells[2].ReadOnly = false;
                PRI_oGrid.DataRowTemplate.Cells[2].LeavingEdit += new LeavingEditEventHandler(oQty_LeavingEdit);
                PRI_oGrid.DataRowTemplate.Cells[2].MouseDown += new MouseEventHandler(oQty_MouseDown);

                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Accounts are loaded only once the form loads. A template requested earlier by
        /// SetTemplate, when the grid was still empty, is selected now. Save is disabled last,
        /// because selecting an item can raise TextChanged, which would enable it.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                PopulateAccounts();
                if (!string.IsNullOrEmpty(PRI_sSvTemplate))
                {
                    PRI_oCbTemplate.SelectedItem = PRI_sSvTemplate;
                    SelectTemplate();
                    PRI_sSvTemplate = null;
                }
                PRI_oBnSave.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Adds a row for each active account not yet in PRI_oTags, with an empty Qty, and returns
        /// false when nothing was done. The check is count-based: if the number of active keys
        /// equals the number of rows already mapped, the list is taken as unchanged and nothing is
        /// added.
        /// </summary>
        private bool PopulateAccounts()
        {
            try
            {
                string[] sAllKeys = AppMain.PUB_oAccountStore.GetKeysActive();
                if (sAllKeys.Length == PRI_oTags.Count)
                {
                    return false;
                }

                for (int i = 0; i < sAllKeys.Length; i++)
                {
                    if (PRI_oTags.ContainsKey(sAllKeys[i]) == false)
                    {
                        AccountRecord oRec;
                        AppMain.PUB_oAccountStore.Contains(sAllKeys[i], out oRec);
                        DataRow drCur = PRI_oGrid.DataRows.AddNew();
                        drCur.Cells[0].Value = oRec.Get(AccountField.AccountId);
                        drCur.Cells[1].Value = oRec.Get(AccountField.Name);
                        drCur.Cells[2].Value = string.Empty;

                        drCur.Tag = sAllKeys[i];
                        drCur.EndEdit();
                        PRI_oTags.Add(sAllKeys[i], drCur);
                    }
                }
                HandleBringIntoView();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds one row for an account key found in the store, and returns false if the key is
        /// unknown. A key already in PRI_oTags makes Hashtable.Add throw, which is logged and also
        /// returns false.
        /// </summary>
        private bool AddAnAccount(string sKey)
        {
            try
            {
                AccountRecord oRec;
                if (AppMain.PUB_oAccountStore.Contains(sKey, out oRec))
                {
                    DataRow drCur = PRI_oGrid.DataRows.AddNew();
                    drCur.Cells[0].Value = oRec.Get(AccountField.AccountId);
                    drCur.Cells[1].Value = oRec.Get(AccountField.Name);
                    drCur.Cells[2].Value = string.Empty;

                    drCur.Tag = sKey;
                    drCur.EndEdit();
                    PRI_oTags.Add(sKey, drCur);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes only a name that exists in the shared table; the local removal waits for the DEL
        /// reply in notify.
        /// </summary>
        private void BnDeleteClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (AppMain.PUB_oAccountTemplates.ContainsKey(PRI_oCbTemplate.Text))
                {
                    Delete(PRI_oCbTemplate.Text, AccountTemplate.DEL);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Resets the editor without touching the stored templates. The current entries and the
        /// name are cleared, every Qty is emptied and its colour reset, and rows are hidden when
        /// "Show all accounts" is off. Both buttons end up disabled.
        /// </summary>
        void ClearWindow()
        {
            try
            {
                PRI_oCurrTemplate.Clear();
                SetTemplateText(string.Empty);

                for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                {
                    PRI_oGrid.DataRows[i].Cells[2].Value = string.Empty;
                    PRI_oGrid.DataRows[i].ForeColor = Color.LightYellow;
                    if (PRI_oChkView.Checked == false)
                        PRI_oGrid.DataRows[i].Visible = false;
                }
                PRI_oBnSave.Enabled = false;
                PRI_oBnDelete.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void BnClearClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ClearWindow();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Right click makes the clicked cell current, then opens PRI_oMnuLevel at the mouse
        /// position, converted to grid coordinates.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Right)
                {
                    Cell pCell = oSender as Cell;
                    GridEx poGrid = pCell.GridControl as GridEx;

                    poGrid.CurrentRow = pCell.ParentRow as Xceed.Grid.Row;
                    poGrid.CurrentCell = pCell;

                    PRI_oMnuLevel.Show(poGrid,
                        poGrid.PointToClient(Control.MousePosition));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// A left click outside the cell being edited ends that edit with LeaveEdit(true), so the
        /// Qty value goes through its LeavingEdit handler.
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

            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void CbTemplateCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                SelectTemplate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Loads the selected template into the grid. ClearWindow runs before the name is written
        /// back with SetTemplateText, because ClearWindow empties the text. Accounts with an empty
        /// quantity are skipped. Any other account gets a row if it has none, shows its quantity in
        /// red and is made visible. A repeated account key makes PRI_oCurrTemplate.Add throw, which
        /// ends the loop in the catch.
        /// </summary>
        private void SelectTemplate()
        {
            try
            {
                PRI_oCurrTemplate.Clear();
                if (PRI_oCbTemplate.SelectedItem == null)
                {
                    return;
                }
                SortedList slTemplates;
                if (AppMain.PUB_oAccountTemplates.ContainsKey(PRI_oCbTemplate.SelectedItem))
                    slTemplates = AppMain.PUB_oAccountTemplates[PRI_oCbTemplate.SelectedItem] as SortedList;
                else
                    return;

                ClearWindow();

                SetTemplateText(PRI_oCbTemplate.SelectedItem as string);
                PRI_oBnDelete.Enabled = true;

                for (int i = 0; i < slTemplates.Count; i++)
                {
                    AccountTemplateData accts = slTemplates.GetByIndex(i) as AccountTemplateData;
                    string sAccKey = accts[AccountTemplatePos.AccountKey];

                    string sQty;
                    if (!MainFrame.IsEmpty(sQty = accts[AccountTemplatePos.Quantity]))
                    {
                        if (PRI_oTags.ContainsKey(sAccKey) || AddAnAccount(sAccKey) == true)
                        {
                            DataRow poRow = PRI_oTags[sAccKey] as DataRow;
                            poRow.Cells["Qty"].Value = sQty;
                            poRow.ForeColor = Color.Red;
                            poRow.Visible = true;
                            poRow.EndEdit();
                        }
                        // The entry is recorded even when no row could be found or added for the
                        // account, so it still counts toward ValidateTemplate and is still sent on
                        // Save.
                        PRI_oCurrTemplate.Add(sAccKey, sQty);
                    }
                }
                // Loading a template is not a change, so Save stays disabled until the user edits
                // a quantity or the name.
                PRI_oBnSave.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Starts the template download. A new form is made the shared instance and the shared
        /// table is emptied. The KOI request is then sent with that form as callback, so its
        /// replies rebuild the table through PopulateLevels and notify MainFrame of each template.
        /// </summary>
        public static void RqGetTemplates()
        {
            try
            {
                PRI_oInstance = new AccountTemplate();

                AppMain.PUB_oAccountTemplates.Clear();

                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = "mrv_account_allocation_templates_show_tree_koi";

                OmneRequestParams oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = (int)MNMFields._U_KeyUser1Id;
                oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReq.PUB_oRequestParams.Add(oReqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oReq, PRI_oInstance, AccountTemplate.KOI);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Typing a name means the text may no longer match a stored template: Save becomes
        /// possible and Delete is turned off until a template is selected again.
        /// </summary>
        private void CbTemplateTextChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oBnSave.Enabled = true;
                PRI_oBnDelete.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Validates a Qty edit. Text that does not parse as an int cancels leaving, so the cell
        /// stays in edit. Empty text counts as 0. An unchanged value is ignored. A positive value,
        /// for example "3", turns the row green and sets PRI_oCurrTemplate[key] = "3". Zero, a
        /// negative value such as "-2", or empty text turns it back to yellow and removes the key.
        /// Save is enabled only when a template name is present.
        /// </summary>
        private void oQty_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                string sNewString;
                int iValue = 0;
                Cell poCell = oSender as Cell;
                DataRow poRow = poCell.ParentRow as DataRow;
                sNewString = oArgs.NewValue as string;
                string sRef = poRow.Tag as string;
                try
                {
                    if (!MainFrame.IsEmpty(sNewString))
                    {
                        iValue = int.Parse(sNewString);
                    }
                }
                catch
                {
                    oArgs.Cancel = true;
                    return;
                }

                if (sNewString == poCell.Value as string)
                    return; //Not modified

                if (!MainFrame.IsEmpty(sNewString) && iValue > 0)
                {
                    poRow.ForeColor = Color.LimeGreen;
                    PRI_oCurrTemplate[sRef] = sNewString;
                }
                else
                {
                    poRow.ForeColor = Color.LightYellow;
                    PRI_oCurrTemplate.Remove(sRef);
                }

                if (PRI_oCbTemplate.Text.Length != 0)
                    PRI_oBnSave.Enabled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Selects a template by name from any thread. Off the UI thread, the call is queued with
        /// BeginInvoke, or dropped if the form has no handle yet, since BeginInvoke needs one.
        /// While the grid is still empty the name is kept in PRI_sSvTemplate for FrmLoad to apply.
        /// </summary>
        public void SetTemplate(string sTemplate)
        {
            try
            {
                if (InvokeRequired)
                {
                    if (!IsHandleCreated)
                    {
                        return;
                    }
                    BeginInvoke(new Action<string>(SetTemplate), sTemplate);
                    return;
                }

                if (PRI_oGrid.DataRows.Count == 0)
                {
                    PRI_sSvTemplate = sTemplate;
                    return;
                }

                PRI_sSvTemplate = null;
                PRI_oCbTemplate.SelectedItem = sTemplate;
                SelectTemplate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Draws a 1-pixel Gainsboro line along the left edge, 2 pixels taller than the client
        /// area.
        /// </summary>
        void oAccount_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.FillRectangle(Brushes.Gainsboro, 0, 0, 1, oArgs.ClientRectangle.Height + 2);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// A left click puts the Qty cell straight into edit mode, without waiting for a second
        /// click.
        /// </summary>
        void oQty_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Left)
                {
                    ((Cell)oSender).EnterEdit();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblCloseMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblClearAllMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ClearWindow();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Checked shows every row. Unchecked hides all rows, then shows only those whose account
        /// key is in PRI_oCurrTemplate, found through PRI_oTags.
        /// </summary>
        private void ChkCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oChkView.Checked == true)
                {
                    for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                        PRI_oGrid.DataRows[i].Visible = true;
                }
                else
                {
                    for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                        PRI_oGrid.DataRows[i].Visible = false;

                    for (int i = 0; i < PRI_oCurrTemplate.Count; i++)
                    {
                        DataRow oTmp = PRI_oTags[PRI_oCurrTemplate.GetKey(i)] as DataRow;
                        oTmp.Visible = true;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Scrolls to the first row in the current sort order. Any failure here is ignored, since
        /// scrolling is cosmetic.
        /// </summary>
        void HandleBringIntoView()
        {
            try
            {
                ReadOnlyDataRowList poRows;
                poRows = PRI_oGrid.GetSortedDataRows(true);
                if (poRows.Count > 0)
                    poRows[0].BringIntoView();

            }
            catch { }
        }

        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
        }

        private void PRI_oLblResetAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }


    }
}
