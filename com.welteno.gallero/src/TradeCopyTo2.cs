/*
 * Provides a form for building named account templates, in which each chosen account carries a
 * quantity ratio, and keeps them in step with the server through asynchronous OMNE requests whose
 * replies come back through notify. The grid lists active accounts, PRI_oTags maps each account
 * key to its row, and PRI_oCurrTemplate holds the key-to-quantity pairs being edited.
 * RqGetTemplates asks the server for the stored templates under the KOI context, and
 * PopulateLevels adds them to AppMain.PUB_oAccountTemplates; picking a name then fills the grid
 * from that store. Saving a new name sends one set_info request per account (ADD). Saving an
 * existing name first deletes it (DEL_ADD), and only the delete reply sends the set_info requests
 * (ADD_ON_DEL). One shared form lives in a static field that Dispose clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using Action = System.Action;

namespace com.welteno.gallero
{
    /// <summary>
    /// Besides being the editor window, the form is the RqCb callback object handed to
    /// putINTRequest, so replies to the requests it sends are delivered to its notify method.
    /// </summary>
    [Serializable]
    public class TradeCopyTo2 : KeyForm, com.prideren.omne.ose.RqCb
    {
        #region Controls
        private System.Windows.Forms.Button PRI_oBnSave;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label PRI_oLblBracket;
        private System.Windows.Forms.Button PRI_oBnDelete;
        /// <summary>
        /// Context menu that oCell_MouseDown shows at the mouse position on a right click over a
        /// cell.
        /// </summary>
        private System.Windows.Forms.ContextMenu PRI_oMnuLevel;
        private PanelWithBorder PRI_oPnlTop;
        private PanelWithBorder PRI_oPnlGrid;
        private System.Windows.Forms.ComboBox PRI_oCbTemplate;
        private System.Windows.Forms.Label PRI_oLblIB;
        /// <summary>
        /// Hidden IB list, refilled by PopulateIB from the display strings in PRI_oIBData.
        /// </summary>
        private ComboBoxEx PRI_oCbIB;
        private System.Windows.Forms.LinkLabel PRI_oLblResetAll;
        /// <summary>
        /// When unchecked, only rows whose account is in PRI_oCurrTemplate stay visible (see
        /// ChkCheckedChanged and ClearWindow).
        /// </summary>
        private System.Windows.Forms.CheckBox PRI_oChkView;
        /// <summary>
        /// Hidden text box that InitEvents installs as the editor for the Qty column, bound through
        /// its Text property.
        /// </summary>
        private AlphaText PRI_oTxtField;
        private System.Windows.Forms.Button PRI_oBnClose;
        private PanelWithBorder PRI_oPnlBottom;
        #endregion
        #region constants
        /// <summary>
        /// Context for set_info requests sent when saving under a name the local store does not yet
        /// hold.
        /// </summary>
        private const string ADD = "Add";
        /// <summary>
        /// Context for set_info requests sent after a DEL_ADD delete has succeeded; a failure reply
        /// makes notify remove the template through MainFrame instead of showing an error.
        /// </summary>
        private const string ADD_ON_DEL = "Add On Del";
        /// <summary>
        /// Context of the initial template load sent by RqGetTemplates; its error replies are not
        /// shown to the user.
        /// </summary>
        private const string KOI = "KOI";
        /// <summary>
        /// Context of a plain delete from the Delete button; its success reply calls Deleted.
        /// </summary>
        private const string DEL = "Delete";
        /// <summary>
        /// Context of the delete that Save issues for an existing name; its success reply calls Add
        /// with the template name.
        /// </summary>
        private const string DEL_ADD = "DeleteAndAdd";
        #endregion
        #region Vars

        #region Private Members
        /// <summary>
        /// Receives the request handle from the one putINTRequest overload with an out parameter,
        /// used by GetIBData.
        /// </summary>
        private com.prideren.omne.om.OMRequest PRI_oRequest;
        /// <summary>
        /// Template name that SetTemplate parks while the grid still has no rows; FrmLoad selects
        /// it after PopulateAccounts and then clears it.
        /// </summary>
        private string PRI_sSvTemplate;
        #endregion
        #region Protected Members
        /// <summary>
        /// Column 0 is the account, column 1 the account name and column 2 the editable quantity
        /// ratio; InitEvents and the row code address cells by these indexes.
        /// </summary>
        private GridEx PRI_oGrid = new GridEx();
        /// <summary>
        /// Account store key to grid DataRow; PopulateAccounts and AddAnAccount add to it together
        /// with the grid rows, and its count is compared with the active account count.
        /// </summary>
        private System.Collections.Hashtable PRI_oTags = new System.Collections.Hashtable();
        /// <summary>
        /// IB id to display text "name (id)", kept sorted by id, which fixes the order of the IB
        /// list.
        /// </summary>
        private System.Collections.SortedList PRI_oIBData = new System.Collections.SortedList();
        /// <summary>
        /// Account key to quantity string for the template on screen; Save sends one request per
        /// entry, and ValidateTemplate demands at least two entries.
        /// </summary>
        private System.Collections.SortedList PRI_oCurrTemplate = new System.Collections.SortedList();
        #endregion
        #region Private Static Members
        /// <summary>
        /// Shared form; Instance creates it on demand, RqGetTemplates replaces it, and Dispose
        /// resets it to null.
        /// </summary>
        private static TradeCopyTo2 PRI_oInstance;
        /// <summary>
        /// Proxies the checkbox, so assigning a different value raises CheckedChanged and reshows
        /// or hides rows through ChkCheckedChanged.
        /// </summary>
        public bool ShowAllAccounts { get => PRI_oChkView.Checked; set => PRI_oChkView.Checked = value; }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Order matters: InitGrid must add the header row and three columns before InitEvents,
        /// which indexes Columns[2] and Cells[0..2], and StylizeGrid reads FixedHeaderRows[0].
        /// doPopulate then fills the template list from the shared store. The constructor is
        /// protected, so forms come from Instance or RqGetTemplates, and any failure is only
        /// logged, leaving the form partly built.
        /// </summary>
        protected TradeCopyTo2()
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Empties grid rows and the key-to-row map together, so that PRI_oTags keeps matching the
        /// rows that PopulateAccounts and SelectTemplate look up.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                PRI_oGrid.DataRows.Clear();
                PRI_oTags.Clear();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion
        
        #region Public Methods
        /// <summary>
        /// Builds the form on the first call and again after Dispose has cleared the field;
        /// otherwise returns the same form every time.
        /// </summary>
        public static TradeCopyTo2 Instance()
        {
            try
            {
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new TradeCopyTo2();
                }
                return PRI_oInstance;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return PRI_oInstance;
            }
        }

        /// <summary>
        /// Does nothing when no shared form exists; when the closed form is disposed, Dispose
        /// clears the shared field.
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// For user type "1" the IB list comes from the server: the request carries the FCM id
        /// (54013) and user type (54036) with context "gui_get_ib", and notify adds each returned
        /// IB to PRI_oIBData before a final reply calls PopulateIB. Any other user type gets only
        /// the login's own IB, added directly. SortedList.Add throws on a duplicate id, which is
        /// caught and logged.
        /// </summary>
        private void GetIBData()
        {
            try
            {
                // The user type is held as a string, so it is compared with the text "1".
                if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                {
                    OmneRequestInfo oReqInfo = new OmneRequestInfo();
                    oReqInfo.PUB_sRequestName = ClientRequests.CLNT_GET_IB;

                    OmneRequestParams oReqParams = new OmneRequestParams();
                    oReqParams.PUB_iMnmIdKey = 54013; oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                    oReqParams = new OmneRequestParams();
                    oReqParams.PUB_iMnmIdKey = 54036; oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                    oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                    object oContext = "gui_get_ib";
                    if (AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, (com.prideren.omne.ose.RqCb)this, oContext, out PRI_oRequest) == 1)
                    {

                    }
                }
                else
                {
                    PRI_oIBData.Add(AppMain.PUB_oLoginDetails.sIBID, AppMain.PUB_oLoginDetails.sIbName + " (" + AppMain.PUB_oLoginDetails.sIBID + ")");
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sets up the header row and the three columns whose positions the rest of the form relies
        /// on.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                //Add Header
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                //Add Columns
                ColumnEx oColumn = new ColumnEx("Account");
                oColumn.VerticalAlignment = VerticalAlignment.Center;
                // Rows are kept in ascending account order; HandleBringIntoView scrolls to the
                // first row of this order.
                oColumn.SortDirection = SortDirection.Ascending;
                oColumn.Width = 150;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Account Name");
                oColumn.Width = 200;
                PRI_oGrid.Columns.Add(oColumn);

                // The column key stays "Qty", which SelectTemplate uses through Cells["Qty"],
                // while the header shows "Qty Ratio"; sorting goes through the CompareDecimalPNL
                // comparer.
                oColumn = new ColumnEx("Qty");
                oColumn.Title = "Qty Ratio";
                oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Width = 80;
                oColumn.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oColumn);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Fills the host panel, and routes grid mouse-downs to FrmMouseDown so that a left click
        /// anywhere on the grid commits an open edit.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
                oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
                oGrid.MouseDown += FrmMouseDown;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        
        /// <summary>
        /// Applies the dark theme. It assumes FixedHeaderRows[0] is the MgrRow added by InitGrid,
        /// and it attaches its paint handlers to the DataRowTemplate in place at call time, so
        /// InitEvents replaces the template first. UnstylizeGrid removes the row-selector handlers
        /// again.
        /// </summary>
        private void StylizeGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
                oGrid.BackColor = Color.Black;
                oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                // Grid lines share one dark grey, which oCell_Paint reuses for the left border of
                // the first column.
                oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
                oGrid.VtLine = true;
                oGrid.HzLine = true;
                oGrid.CustomRowThumb = true;

                oGrid.DataRowTemplate.CanBeSelected = false;
                oGrid.RowSelectorPane.BackColor = oGrid.BackColor;

                MgrRow oHeader = oGrid.FixedHeaderRows[0] as MgrRow;
                oHeader.Height = 20;
                oHeader.SetNewTheme(true);

                oGrid.DataRowTemplate.RowSelector.Paint += RowSelector_Paint;
                oHeader.RowSelector.Paint += RowSelector_Paint2;

                foreach (ColumnManagerCell oCell in oHeader.Cells)
                {
                    oCell.ForeColor = Color.SkyBlue;
                }

                foreach (Cell oCell in oGrid.DataRowTemplate.Cells)
                {
                    oCell.Paint += oCell_Paint; 
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Draws a 1-pixel strip in the grid-line colour down the left edge of cells in the first
        /// visible column, only while vertical lines are on, so the leftmost column also gets a
        /// left border.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0)
                {
                    using (SolidBrush b = new SolidBrush(PRI_oGrid.VtColor))
                    {
                        oArgs.Graphics.FillRectangle(b, 0, 0, 1, oArgs.ClientRectangle.Height);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Undoes the two row-selector paint subscriptions made in StylizeGrid; Dispose calls it
        /// before the form is released.
        /// </summary>
        private void UnstylizeGrid(GridEx oGrid)
        {
            try
            {
                MgrRow oHeader = PRI_oGrid.FixedHeaderRows[0] as MgrRow;
                oGrid.DataRowTemplate.RowSelector.Paint -= RowSelector_Paint;
                oHeader.RowSelector.Paint -= RowSelector_Paint2;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Paints the header row selector in the grid background colour over a rectangle stretched
        /// 2 pixels above and below, e.g. a 20x20 area gives (0, -2, 20, 24), so no edge shows.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Rectangle oRect;
                Brush b = new SolidBrush(PRI_oGrid.BackColor);
                oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(b, oRect);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clears a data row's selector to the background, then marks the current row with a
        /// triangle pointing right. For a 20x17 selector the points are (2,2), (14,8) and (2,15),
        /// since 17/2.0 = 8.5 is truncated to 8. The fill is a vertical yellow-to-background
        /// gradient over the left half, shaped by a bell curve centred on its middle.
        /// </summary>
        void RowSelector_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                Xceed.Grid.RowSelector oSelector = oSender as Xceed.Grid.RowSelector;
                DataRow oRow = oSelector.Row as DataRow;

                Brush b = new SolidBrush(PRI_oGrid.BackColor);
                Rectangle oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(b, oRect);

                if (oRow.IsCurrent)
                {
                    oRect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
                    LinearGradientBrush oLightGradient = new LinearGradientBrush(oRect, Color.Yellow, PRI_oGrid.BackColor, 90);
                    oLightGradient.SetSigmaBellShape(.5f, .5f);

                    oArgs.Graphics.FillPolygon(oLightGradient, new Point[]{new Point(2, 2), 
                        new Point(oArgs.ClientRectangle.Width - 6, (int)(oArgs.ClientRectangle.Height / 2.0)),
                        new Point(2, oArgs.ClientRectangle.Height - 2), });
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        
        /// <summary>
        /// Detaches paint handlers and clears the shared field, so the next Instance call builds a
        /// fresh form; base.Dispose also runs when a step fails.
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountTemplate));
            this.PRI_oBnSave = new System.Windows.Forms.Button();
            this.PRI_oCbTemplate = new System.Windows.Forms.ComboBox();
            this.PRI_oLblBracket = new System.Windows.Forms.Label();
            this.PRI_oBnDelete = new System.Windows.Forms.Button();
            this.PRI_oMnuLevel = new System.Windows.Forms.ContextMenu();
            this.PRI_oPnlTop = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oCbIB = new com.welteno.gallero.ComboBoxEx();
            this.PRI_oLblIB = new System.Windows.Forms.Label();
            this.PRI_oChkView = new System.Windows.Forms.CheckBox();
            this.PRI_oLblResetAll = new System.Windows.Forms.LinkLabel();
            this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlBottom = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oTxtField = new com.welteno.gallero.AlphaText();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oBnSave
            // 
            this.PRI_oBnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.PRI_oCbTemplate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.PRI_oPnlTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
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
            this.PRI_oCbIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.PRI_oLblResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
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
            this.PRI_oLblResetAll.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblClearAllMouseUp);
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
            this.PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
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
            this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.PRI_oTxtField.BackAlpha = 255;
            this.PRI_oTxtField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oTxtField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMouseDown);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlTop.PerformLayout();
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Populate the template combobox
        /// </summary>
        private void doPopulate()
        {
            try
            {
                // Replies and other callers may arrive off the UI thread, so the call is re-run
                // synchronously on the form's thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(doPopulate));
                    return;
                }

                // Rebuilds the list from the names in the shared template store; the combo is
                // Sorted, so its order is its own.
                PRI_oCbTemplate.Items.Clear();
                for(int i = 0; i < AppMain.PUB_oAccountTemplates.Count; i++)
                {
                    PRI_oCbTemplate.Items.Add(AppMain.PUB_oAccountTemplates.GetKey(i));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Omne Event Methods
        /// <summary>
        /// Omne request callbacks for the account templates
        /// </summary>
        /// <param name="oOMReq">This OrderMonitor request object</param>
        /// <param name="oMnm">This callback's returned Omne Message</param>
        /// <param name="oContext">The request context</param>
        public void notify(com.prideren.omne.om.OMRequest oOMReq,
                            com.prideren.omne.om.OMNM oMnm,
                            object oContext)
        {
            try
            {
                string sError ;
                // The context is the object given to putINTRequest, always one of this form's
                // strings, and it selects what happens below.
                string sContext = oContext.ToString();
                // doInitialCheckMRV classifies the reply and gives the error text; 0 and -1 are
                // handled as cases of their own, and any other value falls to the data branch at
                // the end.
                int iRetVal = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sError);
                // A result of 0 is treated as an error.
                if (iRetVal == 0)
                {
                    // KOI and ADD_ON_DEL errors are not shown to the user.
                    if ((sContext != KOI) && (sContext != ADD_ON_DEL))
                    {
                        AppMain.pMessage(sError, MessageBoxIcon.Error);
                    }
                    else if(sContext == ADD_ON_DEL)
                    {
                        com.prideren.omne.om.OMNM m_oRespNM = oOMReq.OMgetRqNM();
                        AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.RemoveTemplate),m_oRespNM.OMgetDataString(54467, 0));
                    }
                    return;
                }
                // The template name for DEL, DEL_ADD, ADD and ADD_ON_DEL is read from field 54467
                // of the message returned by OMgetRqNM on the request, which holds the name this
                // form put there.
                if (iRetVal == -1)
                {
                    switch (sContext)
                    {
                        case "gui_get_ib":
                            PopulateIB();
                            break;
                        case DEL:
                            com.prideren.omne.om.OMNM m_oRsp = oOMReq.OMgetRqNM();
                            Deleted(m_oRsp.OMgetDataString(54467, 0));
                            break;
                        // The old copy is gone, so Add now sends the edited rows under ADD_ON_DEL.
                        case DEL_ADD:
                            com.prideren.omne.om.OMNM m_oResp = oOMReq.OMgetRqNM();
                            Add(m_oResp.OMgetDataString(54467, 0));
                            break;
                        // Add sends one request per account, so this case runs once per account,
                        // and each pass adds that one level to the local store before SetTemplate
                        // reselects the template.
                        case ADD:
                        case ADD_ON_DEL:
                            com.prideren.omne.om.OMNM m_oRspNM = oOMReq.OMgetRqNM();
                            PopulateLevels(m_oRspNM, sContext);
                            SetTemplate(m_oRspNM.OMgetDataString(54467, 0));
                            break;
                        case KOI:
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // Data replies: KOI messages carry template levels, and "gui_get_ib" messages
                    // carry IB ids (54014) with names (54275) at matching indexes.
                    switch (sContext)
                    {
                        case KOI:
                            PopulateLevels(oMnm, sContext);
                            break;
                        case "gui_get_ib":
                            if (oMnm.OMgetFieldCount(54014) > 0)
                            {
                                for (int f = 0; f < oMnm.OMgetFieldCount(54014); f++)
                                {
                                    string sIBID = oMnm.OMgetDataString(54014, f);
                                    // An id "7" with name "North" is stored as "North (7)"; a
                                    // repeated id throws, and the outer catch ends the loop.
                                    PRI_oIBData.Add(sIBID, oMnm.OMgetDataString(54275, f) + " (" + sIBID + ")");
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        /// <summary>
        /// Populate the IB in IB combobox
        /// </summary>
        private void PopulateIB()
        {
            try
            {
                // The combo is filled on the thread that owns it.
                if (PRI_oCbIB.InvokeRequired)
                {
                    PRI_oCbIB.Invoke(new MethodInvoker(PopulateIB));
                    return;
                }

                // Before the grid has a window handle the list is left unfilled.
                if (!PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                // Items follow PRI_oIBData's id order and show only the display text.
                PRI_oCbIB.Items.Clear();
                for (int i = 0; i < PRI_oIBData.Count; i++)
                {
                    PRI_oCbIB.Items.Add((string)PRI_oIBData.GetByIndex(i));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// IB selection change committed
        /// </summary>
        private void CbIBSelectionComitted(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Populates requested templates.
        /// </summary>
        /// <param name="oMnm">Omne Message</param>
        /// <param name="sContext">Request Context</param>
        private void PopulateLevels(com.prideren.omne.om.OMNM oMnm, string sContext)
        {
            try
            {
                // Replies arrive on the connection's thread, so the call is re-run synchronously
                // on the UI thread, where the combo and buttons can be changed.
                if (this.InvokeRequired)
                {
                    this.Invoke(new OmnmWrapS(PopulateLevels), new object[] { oMnm, sContext });
                    return;
                }
                // Every template name in the message (field 54467) receives all level entries in
                // the message; levels are indexed j across fields 54244, 12004, 54013, 54014 and
                // 54008, and the optional fields are read only when present.
                int iHeaderCount = oMnm.OMgetFieldCount(54467);
                for (int i = 0; i < iHeaderCount; i++)
                {
                    string sTemplateName = oMnm.OMgetDataString(54467, i);
                    SortedList oAccTemplate;
                    int iDataCount = oMnm.OMgetFieldCount(54244);

                    // A name not yet in the store gets a new level list and a combo entry; only
                    // ADD and KOI also announce it to MainFrame, and Delete is enabled when the
                    // typed name matches it.
                    if (!AppMain.PUB_oAccountTemplates.ContainsKey(sTemplateName))
                    {
                        oAccTemplate = new SortedList();
                        AppMain.PUB_oAccountTemplates.Add(sTemplateName, oAccTemplate);
                        PRI_oCbTemplate.Items.Add(sTemplateName);
                        if ((sContext == ADD) || (sContext == KOI))
                        {
                            AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.AddTemplate), sTemplateName);
                        }

                        if (PRI_oCbTemplate.Text == sTemplateName)
                        {
                            PRI_oBnDelete.Enabled = true;
                        }
                    }
                    else
                    {
                        oAccTemplate = AppMain.PUB_oAccountTemplates[sTemplateName] as SortedList;
                    }
                    
                    for (int j = 0; j < iDataCount; j++)
                    {
                        string sAccountLevel = oMnm.OMgetDataString(54244, j);
                        // A non-numeric level throws; the exception is logged and the rest of the
                        // message is skipped.
                        int iLevel = Convert.ToInt32(sAccountLevel);

                        // A level sent again replaces the stored entry instead of making
                        // SortedList.Add throw.
                        if (oAccTemplate.ContainsKey(iLevel))
                        {
                            oAccTemplate.Remove(iLevel);
                        }

                        AccountTemplateData oAccountInfo = new AccountTemplateData();
                        if (oMnm.OMgetFieldCount(12004) > 0)
                        {
                            oAccountInfo[AccountTemplatePos.Quantity] = oMnm.OMgetDataString(12004, j);
                        }

                        if (oMnm.OMgetFieldCount(54013) > 0)
                        {
                            oAccountInfo[AccountTemplatePos.FCMId] = oMnm.OMgetDataString(54013, j);
                        }

                        if (oMnm.OMgetFieldCount(54014) > 0)
                        {
                            oAccountInfo[AccountTemplatePos.IBId] = oMnm.OMgetDataString(54014, j);
                        }

                        if (oMnm.OMgetFieldCount(54008) > 0)
                        {
                            oAccountInfo[AccountTemplatePos.AccountId] = oMnm.OMgetDataString(54008, j);
                        }

                        // SelectTemplate finds grid rows by this key in PRI_oTags, so rows appear
                        // only when GenerateAccKey produces the same key as the account store.
                        oAccountInfo[AccountTemplatePos.AccountKey] = AppMain.GenerateAccKey(oAccountInfo[AccountTemplatePos.IBId], oAccountInfo[AccountTemplatePos.AccountId]);
                        oAccTemplate.Add(iLevel, oAccountInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns 1 when at least two accounts have a quantity; otherwise it tells the user and
        /// returns 0, e.g. a single filled row gives 0.
        /// </summary>
        private int ValidateTemplate()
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// A name already in the store goes through delete-then-add, with Add sent from the DEL_ADD
        /// reply; a new name is added straight away with the combo text as its name. Save stays
        /// disabled until the next edit.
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
                    Delete(PRI_oCbTemplate.Text, DEL_ADD);
                }
                else
                {
                    Add(null);
                }

                PRI_oBnSave.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sends a delete for the named template along with the user type; the caller's context
        /// (DEL or DEL_ADD) decides what notify does once it succeeds.
        /// </summary>
        private void Delete(string sTemplate, string sContext)
        {
            try
            {
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "mrv_account_allocation_templates_delete_recursively";

                OmneRequestParams oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54036; oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54467; oReqParams.PUB_sValue = sTemplate;
                oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, (com.prideren.omne.ose.RqCb)this, (object)sContext);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread; a null name is ignored. Otherwise the template leaves the store,
        /// the combo and MainFrame, and the editor is reset.
        /// </summary>
        private void Deleted(string sTemplateToRemove)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new FunctionWrapSArg(Deleted), sTemplateToRemove);
                    return;
                }

                if (sTemplateToRemove != null)
                {
                    AppMain.PUB_oAccountTemplates.Remove(sTemplateToRemove);
                    PRI_oCbTemplate.Items.Remove(sTemplateToRemove);
                    AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.RemoveTemplate), sTemplateToRemove);
                    ClearWindow();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The handler is detached so that setting the text in code does not enable Save and
        /// disable Delete the way typing does.
        /// </summary>
        private void SetTemplateText(string sTemplate)
        {
            try
            {
                PRI_oCbTemplate.TextChanged -= CbTemplateTextChanged;
                PRI_oCbTemplate.Text = sTemplate;
                PRI_oCbTemplate.TextChanged += CbTemplateTextChanged;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// With a name (the DEL_ADD follow-up) the local copy is dropped, since PopulateLevels
        /// rebuilds it from the replies, and the context becomes ADD_ON_DEL; with null the context
        /// is ADD. The requests read the name from the combo text, so it is set back after the item
        /// is removed.
        /// </summary>
        private void Add(string sTemplateToRemove)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new FunctionWrapSArg(Add), sTemplateToRemove);
                    return;
                }

                string sContext;
                OmneRequestInfo oReqInfo;
                OmneRequestParams oReqParams;
                if (sTemplateToRemove != null)
                {
                    AppMain.PUB_oAccountTemplates.Remove(sTemplateToRemove);
                    PRI_oCbTemplate.Items.Remove(sTemplateToRemove);
                    SetTemplateText(sTemplateToRemove);
                    sContext = ADD_ON_DEL;
                }
                else
                {
                    sContext = ADD;
                }
                // One set_info request per account found in the account store; the level is the
                // index in the key-sorted list, so keys "A", "B", "C" become levels 0, 1, 2, and
                // an account not found leaves its index unused.
                for (int i = 0; i < PRI_oCurrTemplate.Count; i++)
                {
                    string sAccount = PRI_oCurrTemplate.GetKey(i) as string;
                    AccountRecord oAccounts;
                    if (AppMain.PUB_oAccountStore.Contains(sAccount, out oAccounts))
                    {
                        oReqInfo = new OmneRequestInfo();
                        oReqInfo.PUB_sRequestName = "mrv_account_allocation_templates_set_info";

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = 54036; oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = 54467; oReqParams.PUB_sValue = PRI_oCbTemplate.Text;
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = 54244; oReqParams.PUB_sValue = i.ToString();
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        oReqParams = new OmneRequestParams();
                        // Record field 24 supplies the account id and field 6 the IB id, matching
                        // what PopulateLevels reads back from 54008 and 54014.
                        oReqParams.PUB_iMnmIdKey = 54008; oReqParams.PUB_sValue = oAccounts.Get(24);
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = 54013; oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = 54014; oReqParams.PUB_sValue = oAccounts.Get(6);
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        oReqParams = new OmneRequestParams();
                        oReqParams.PUB_iMnmIdKey = 12004; oReqParams.PUB_sValue = PRI_oCurrTemplate[sAccount] as string;
                        oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                        AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, (com.prideren.omne.ose.RqCb)this, (object)sContext);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Close form
        /// </summary>
        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Init all events
        /// </summary>
        private void InitEvents()
        {
            try
            {
                // The common setup runs before GridEx.Init.
                InitCommonGrid(PRI_oGrid);
                PRI_oGrid.Init();

                // The template must be replaced before StylizeGrid, which hooks the template's row
                // selector and cells.
                PRI_oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oGrid.DataRowTemplate.CanBeSelected = false;
                PRI_oGrid.DataRowTemplate.MinHeight = 17;
                PRI_oGrid.DataRowTemplate.BackColor = System.Drawing.Color.Transparent;
                PRI_oGrid.DataRowTemplate.ForeColor = System.Drawing.Color.LightYellow;
                PRI_oGrid.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                StylizeGrid(PRI_oGrid);
                // The Qty column is edited through the hidden PRI_oTxtField, bound on its Text
                // property.
                PRI_oGrid.Columns[2].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oTxtField, "Text", true);
                PRI_oGrid.DataRowTemplate.Cells[0].ReadOnly = true;
                PRI_oGrid.DataRowTemplate.Cells[1].ReadOnly = true;
                // Only the quantity cell is editable; leaving it validates the value, and a left
                // click starts editing at once.
                PRI_oGrid.DataRowTemplate.Cells[2].ReadOnly = false;
                PRI_oGrid.DataRowTemplate.Cells[2].LeavingEdit += oQty_LeavingEdit;
                PRI_oGrid.DataRowTemplate.Cells[2].MouseDown += oQty_MouseDown;
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Form load event
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            // Rows are filled first, because a template held back by SetTemplate can only be
            // applied once rows exist.
            try
            {
                PopulateAccounts();
                if(!string.IsNullOrEmpty(PRI_sSvTemplate))
                {
                    PRI_oCbTemplate.SelectedItem = PRI_sSvTemplate;
                    SelectTemplate();
                    PRI_sSvTemplate = null;
                }
                // Save starts disabled, since a freshly loaded template has no unsaved edits.
                PRI_oBnSave.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns false when the number of active accounts equals the number of rows already
        /// mapped, without comparing keys; otherwise adds a row for each active key not yet in
        /// PRI_oTags, e.g. 5 active keys and 3 rows add 2 rows, and returns true.
        /// </summary>
        private bool PopulateAccounts()
        {
            try
            {
                string[] sAccounts = AppMain.PUB_oAccountStore.GetKeysActive();
                if (sAccounts.Length == PRI_oTags.Count)
                {
                    return false;
                }

                for (int i = 0; i < sAccounts.Length; i++)
                {
                    if (!PRI_oTags.ContainsKey(sAccounts[i]))
                    {
                        AccountRecord oAccRec;
                        AppMain.PUB_oAccountStore.Contains(sAccounts[i], out oAccRec);

                        DataRow oRow = PRI_oGrid.DataRows.AddNew();
                        // Record field 24 is shown as the account and field 1 as its name; the
                        // quantity starts empty.
                        oRow.Cells[0].Value = oAccRec.Get(24); //Account
                        oRow.Cells[1].Value = oAccRec.Get(1); //Account name
                        oRow.Cells[2].Value = string.Empty;
                        // The store key in Tag is what oQty_LeavingEdit uses as the
                        // PRI_oCurrTemplate key.
                        oRow.Tag = sAccounts[i];
                        oRow.EndEdit();
                        PRI_oTags.Add(sAccounts[i], oRow);
                    }
                }
                // Scrolls to the first row in account order after rows are added.
                HandleBringIntoView();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Adds a row for a template account that PopulateAccounts did not list, returning false
        /// when the store has no such key; a key already in PRI_oTags throws in Hashtable.Add and
        /// also gives false.
        /// </summary>
        private bool AddAnAccount(string sKey)
        {
            try
            {
                AccountRecord oAccRec;
                if (!AppMain.PUB_oAccountStore.Contains(sKey, out oAccRec))
                {
                    return false;
                }
                DataRow oRow = PRI_oGrid.DataRows.AddNew();
                oRow.Cells[0].Value = oAccRec.Get(24); //Account
                oRow.Cells[1].Value = oAccRec.Get(1); //Account name
                oRow.Cells[2].Value = string.Empty;
                oRow.Tag = sKey;
                oRow.EndEdit();
                PRI_oTags.Add(sKey, oRow);
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Only names already in the store are sent for deletion; the reply is handled under DEL.
        /// </summary>
        private void BnDeleteClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (AppMain.PUB_oAccountTemplates.ContainsKey(PRI_oCbTemplate.Text))
                {
                    Delete(PRI_oCbTemplate.Text, DEL);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clears the window
        /// </summary>
        private void ClearWindow()
        {
            // Resets the editor: empties the current template, blanks the name without the
            // TextChanged effects, clears every quantity, restores the default colour and, with
            // "show all" off, hides every row, since no account is selected any more.
            try
            {
                PRI_oCurrTemplate.Clear();
                SetTemplateText(string.Empty);
                for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                {
                    PRI_oGrid.DataRows[i].Cells[2].Value = string.Empty; //Order Qty
                    PRI_oGrid.DataRows[i].ForeColor = Color.LightYellow;
                    if (!PRI_oChkView.Checked)
                    {
                        PRI_oGrid.DataRows[i].Visible = false;
                    }
                }
                PRI_oBnSave.Enabled = false;
                PRI_oBnDelete.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clear all settings
        /// </summary>
        private void BnClearClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ClearWindow();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// On a right click, makes the clicked cell current and shows the level menu at the mouse
        /// position, converted to grid coordinates.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Right)
                {
                    Cell oCell = oSender as Cell;
                    GridEx oGrid = oCell.GridControl as GridEx;
                    oGrid.CurrentRow = oCell.ParentRow;
                    oGrid.CurrentCell = oCell;
                    PRI_oMnuLevel.Show(oGrid, oGrid.PointToClient(System.Windows.Forms.Control.MousePosition));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A left click on the form or grid ends any edit in progress; passing true keeps the typed
        /// value, which runs oQty_LeavingEdit.
        /// </summary>
        private void FrmMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button != MouseButtons.Left)
                {
                    return;
                }

                if ((PRI_oGrid.CurrentCell != null) && PRI_oGrid.CurrentCell.IsBeingEdited)
                {
                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Template combobox selection committed
        /// </summary>
        private void CbTemplateCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                SelectTemplate();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clears the current template first, so a missing selection or a name not in the store
        /// leaves it empty. Otherwise it resets the window and shows each level that has a
        /// quantity: the row is found or added, shown in red and made visible. A key is recorded
        /// even when no row could be added, so it still counts for Save. Two levels naming the same
        /// account throw in SortedList.Add, and the exception is logged.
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
                SortedList oAccTemplate;
                if (AppMain.PUB_oAccountTemplates.ContainsKey(PRI_oCbTemplate.SelectedItem))
                {
                    oAccTemplate = AppMain.PUB_oAccountTemplates[PRI_oCbTemplate.SelectedItem] as SortedList;
                }
                else
                {
                    return;
                }
                // ClearWindow blanks the combo text, so the name is set again right after it.
                ClearWindow();
                SetTemplateText(PRI_oCbTemplate.SelectedItem as string);
                PRI_oBnDelete.Enabled = true; 
                int oAccTemplateCount = oAccTemplate.Count;
                for (int k = 0; k < oAccTemplateCount; k++)
                {
                    AccountTemplateData oAccTemplData = oAccTemplate.GetByIndex(k) as AccountTemplateData;
                    string sAccountKey = oAccTemplData[AccountTemplatePos.AccountKey];
                    string sQty = oAccTemplData[AccountTemplatePos.Quantity];
                    if (!MainFrame.IsEmpty(sQty)) 
                    {
                        if ((PRI_oTags.ContainsKey(sAccountKey)) || (AddAnAccount(sAccountKey)))
                        {
                            DataRow oRow = PRI_oTags[sAccountKey] as DataRow;
                            oRow.Cells["Qty"].Value = sQty;
                            oRow.ForeColor = Color.Red;
                            oRow.Visible = true;
                            oRow.EndEdit();
                        }
                        PRI_oCurrTemplate.Add(sAccountKey, sQty);
                    }
                }
                // A template just loaded has no edits, so Save stays off.
                PRI_oBnSave.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Replaces the shared form with a new one, empties the global template store, and asks the
        /// server for the template tree under KOI. The data replies reach the new form's notify,
        /// where PopulateLevels rebuilds the store and announces each name to MainFrame.
        /// </summary>
        public static void RqGetTemplates()
        {
            try
            {
                PRI_oInstance = new TradeCopyTo2();
                AppMain.PUB_oAccountTemplates.Clear();
                OmneRequestInfo oReqInfo = new OmneRequestInfo();
                oReqInfo.PUB_sRequestName = "mrv_account_allocation_templates_show_tree_koi";

                OmneRequestParams oReqParams = new OmneRequestParams();
                oReqParams.PUB_iMnmIdKey = 54036; oReqParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReqInfo.PUB_oRequestParams.Add((object)oReqParams);

                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, (com.prideren.omne.ose.RqCb)PRI_oInstance, (object)KOI);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Typing a name marks it as new: Save becomes available and Delete is disabled until a
        /// stored template is selected or PopulateLevels sees the typed name.
        /// </summary>
        private void CbTemplateTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oBnSave.Enabled = true;
                PRI_oBnDelete.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// If Digit added, then set order qty. Else clear order qty
        /// </summary>
        private void oQty_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            // Commits a quantity edit into PRI_oCurrTemplate. Text that int.Parse rejects, such as
            // "2.5" or "abc", cancels leaving the edit. An unchanged value does nothing. A
            // positive whole number such as "3" is stored and the row turns green, while empty,
            // "0" or negative input removes the account and restores the default colour. Save is
            // enabled only when a template name has been typed.
            try
            {
                string sQty;
                Cell oCell;
                DataRow oDataRow;
                string sKey;
                int iQty = 0;
                oCell = oSender as Cell;
                oDataRow = oCell.ParentRow as DataRow;
                sQty = oArgs.NewValue as string;
                sKey = oDataRow.Tag as string;
                try
                {
                    if (!MainFrame.IsEmpty(sQty))
                    {
                        iQty = int.Parse(sQty);
                    }
                }
                catch
                {
                    oArgs.Cancel = true;
                    return;
                }

                if (sQty == (oCell.Value as string))
                {
                    return;
                }

                if (!MainFrame.IsEmpty(sQty) && (iQty > 0))
                {
                    oDataRow.ForeColor = Color.LimeGreen;
                    PRI_oCurrTemplate[sKey] = sQty;
                }
                else
                {
                    oDataRow.ForeColor = Color.LightYellow;
                    PRI_oCurrTemplate.Remove(sKey);
                }

                if (PRI_oCbTemplate.Text.Length != 0)
                {
                    PRI_oBnSave.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Called from notify on the connection's thread after ADD replies. Without a window handle
        /// the call is dropped, and otherwise it is queued to the UI thread with BeginInvoke. While
        /// the grid has no rows the name is parked for FrmLoad; otherwise it is selected and
        /// loaded.
        /// </summary>
        public void SetTemplate(string sTemplate)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (!this.IsHandleCreated)
                    {
                        return;
                    }
                    this.BeginInvoke(new Action<string>(SetTemplate), sTemplate);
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Draws a 1-pixel Gainsboro line down the left edge, 2 pixels taller than the client area.
        /// </summary>
        private void oAccount_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.FillRectangle(Brushes.Gainsboro, 0, 0, 1, oArgs.ClientRectangle.Height + 2);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A left click on the quantity cell opens its editor at once, so no second click is
        /// needed.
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Closes the form on mouse-up.
        /// </summary>
        private void LblCloseMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The Clear link resets the editor through ClearWindow on mouse-up.
        /// </summary>
        private void LblClearAllMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ClearWindow();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Checked shows every row. Unchecked hides all rows and then shows again those whose
        /// account is in the current template; a key without a row yields null from the Hashtable
        /// indexer and is skipped.
        /// </summary>
        private void ChkCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oChkView.Checked)
                {
                    for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                    {
                        PRI_oGrid.DataRows[i].Visible = true;
                    }
                }
                else
                {
                    for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                    {
                        PRI_oGrid.DataRows[i].Visible = false;
                    }
                    for (int i = 0; i < PRI_oCurrTemplate.Count; i++)
                    {
                        DataRow oRow = PRI_oTags[PRI_oCurrTemplate.GetKey(i)] as DataRow;
                        if (oRow != null)
                        {
                            oRow.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Scrolls the first row in sorted order (accounts ascending) into view; any error here is
        /// dropped without logging.
        /// </summary>
        private void HandleBringIntoView()
        {
            try
            {
                ReadOnlyDataRowList oSortedRows = PRI_oGrid.GetSortedDataRows(true);
                if (oSortedRows.Count > 0)
                {
                    oSortedRows[0].BringIntoView();
                }
            }
            catch
            {
            }
        }

        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
        }
        #endregion

        private void PRI_oLblResetAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }
    }
}
