/*
 * Hosts a dark-styled Xceed grid with fixed "Account" and "Account Name" columns inside a form
 * that hides itself instead of closing. The constructor first builds the designer controls, then
 * InitGrid adds the header row and columns, then InitEvents swaps in the row template, styles it
 * and docks the grid into its panel; later steps look up what earlier ones created, so this order
 * must hold. Paint handlers draw the column separator and a gradient arrow on the current row's
 * selector. The form really closes only through CloseConfirm, and Dispose detaches the selector
 * paint handlers before base disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

namespace com.welteno.gallero {
    public class CompareMDBase : KeyForm {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private CustomButton PRI_oBnSave;
        private Label PRI_oLbl;
        private Label PRI_oLblMsg;
        public ComboBoxSearchable PRI_oCbCopyTo;
        public ComboBoxSearchable PRI_oCbCopyFrom;
        private string PRI_sLeaderAcc;
        private string PRI_sLeaderKey;
        private PanelWithBorder PRI_oPnlGrid;
        /// <summary>
        /// Set to true only by CloseConfirm, just before Close, so that FrmClosing lets the close
        /// go through instead of cancelling it.
        /// </summary>
        public bool PRI_bClosable; // messy. this is to ignore FrmClosing method.
        public GridEx PRI_oGrid = new GridEx();

        public CompareMDBase() {
            try {
                InitializeComponent();

                InitGrid();
                InitEvents();

                // Centres the save button horizontally, e.g. a client width of 605 and a button
                // width of 107 give 302.5 - 53.5 = 249.
                PRI_oBnSave.Left = (int)(ClientSize.Width / 2.0 - PRI_oBnSave.Width / 2.0);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Must run after InitGrid, because StylizeGrid reads FixedHeaderRows[0] and the template
        /// cells are looked up by the column names InitGrid created.
        /// </summary>
        private void InitEvents() {
            try {
                InitCommonGrid(PRI_oGrid);
                PRI_oGrid.Init();

                // custom datarow style
                PRI_oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oGrid.DataRowTemplate.CanBeSelected = true;
                PRI_oGrid.DataRowTemplate.MinHeight = 17;
                PRI_oGrid.DataRowTemplate.BackColor = Color.Transparent;
                PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                PRI_oGrid.DataRowTemplate.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;

                StylizeGrid(PRI_oGrid);

                // Only the columns of this grid are made read-only here; lookups by name fail if
                // the columns were renamed in InitGrid.
                PRI_oGrid.DataRowTemplate.Cells["Account"].ReadOnly = true;
                PRI_oGrid.DataRowTemplate.Cells["Account Name"].ReadOnly = true;

                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Hides the form every time it loses activation, so clicking elsewhere dismisses it
        /// without closing it.
        /// </summary>
        protected override void OnDeactivate(EventArgs oArgs) {
            base.OnDeactivate(oArgs);
            Hide();
        }

        private void InitGrid() {
            try {
                // This header row becomes index 0, which StylizeGrid and UnstylizeGrid cast to
                // MgrRow.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                var oCol = new ColumnEx("Account");
                oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                // Rows are kept in ascending Account order, so the first sorted row that Init
                // selects is the lowest account.
                oCol.SortDirection = Xceed.Grid.SortDirection.Ascending;
                oCol.Width = 200;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Account Name");
                oCol.Width = 200;
                PRI_oGrid.Columns.Add(oCol);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitCommonGrid(GridEx oGrid) {
            try {
                oGrid.Dock = DockStyle.Fill;
                oGrid.BorderStyle = BorderStyle.None;
                PRI_oGrid.SelectionMode = SelectionMode.MultiExtended;

                // Every mouse press on the grid routes through FrmMouseDown, which commits any
                // open edit.
                oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs) {
            try {
                if(oArgs.Button == MouseButtons.Right) {
                    var oCell = oSender as Cell;
                    var oGrid = oCell.GridControl as GridEx;

                    oGrid.CurrentRow = oCell.ParentRow;
                    oGrid.CurrentCell = oCell;
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Ignores all but the left button; a left click ends an edit in progress on the current
        /// cell through LeaveEdit(true) before the grid handles the click.
        /// </summary>
        private void FrmMouseDown(object oSender, MouseEventArgs oArgs) {
            try {
                if(oArgs.Button != MouseButtons.Left) {
                    return;
                }

                if(PRI_oGrid.CurrentCell != null) {
                    if(PRI_oGrid.CurrentCell.IsBeingEdited) {
                        PRI_oGrid.CurrentCell.LeaveEdit(true);
                    }
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void StylizeGrid(GridEx oGrid) {
            try {
                oGrid.Font = new Font(this.Font, FontStyle.Bold);
                oGrid.BackColor = Color.Black;
                oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                // The chained assignments give vertical and horizontal lines the same dark grey
                // and turn both on; oCell_Paint checks VtLine before drawing.
                oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
                oGrid.VtLine = oGrid.HzLine = true;
                oGrid.CustomRowThumb = true;
                oGrid.DataRowTemplate.CanBeSelected = true;
                // The row selector pane matches the grid background so the selector painting below
                // blends in.
                oGrid.RowSelectorPane.BackColor = oGrid.BackColor;

                var oColMgr = oGrid.FixedHeaderRows[0] as MgrRow;
                oColMgr.MinHeight = 30;
                oColMgr.SetNewTheme(true);

                // The data row template selector draws the current-row arrow, while the header row
                // selector is only blanked.
                oGrid.DataRowTemplate.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
                oColMgr.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);

                // paint vertical line between columns
                foreach(ColumnManagerCell oMgrCell in oColMgr.Cells) {
                    oMgrCell.ForeColor = Color.SkyBlue;
                }
                // Attaches oCell_Paint to each template cell so the left border of the first
                // visible column gets drawn.
                foreach(Cell oDataCell in oGrid.DataRowTemplate.Cells) {
                    oDataCell.Paint += new GridPaintEventHandler(oCell_Paint);
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Draws a one-pixel strip at x = 0 over the full cell height, only for cells of the first
        /// visible column and only while VtLine is on.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                var oCell = oSender as Cell;
                if(PRI_oGrid.VtLine) {
                    if(oCell.ParentColumn.VisibleIndex == 0) {
                        using(SolidBrush oBrush = new SolidBrush(PRI_oGrid.VtColor)) {
                            oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height);
                        }
                    }
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Detaches the same two selector handlers that StylizeGrid attached; it is called from
        /// Dispose.
        /// </summary>
        private void UnstylizeGrid(GridEx oGrid) {
            try {
                MgrRow oColMgr = PRI_oGrid.FixedHeaderRows[0] as MgrRow;

                oGrid.DataRowTemplate.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint);
                oColMgr.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint2);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs) {
            try {
                Brush oBrush = new SolidBrush(PRI_oGrid.BackColor);
                // The rectangle starts 2 pixels above the selector and is 4 pixels taller than it,
                // so its top and bottom edges are covered with the background colour too.
                Rectangle oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                var oSelector = oSender as RowSelector;
                DataRow oRow = oSelector.Row as DataRow;

                Brush oBrush = new SolidBrush(PRI_oGrid.BackColor);
                // The background fill again reaches 2 pixels past the top and left edges so no
                // default selector border remains visible.
                Rectangle oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);

                // Only the current row gets an arrow; other selectors stay plain background.
                if(oRow.IsCurrent) {
                    // The gradient runs vertically at 90 degrees, with a bell-shaped blend centred
                    // at half the height between yellow and the grid background.
                    oRect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
                    LinearGradientBrush oGradient = new LinearGradientBrush(oRect, Color.Yellow, PRI_oGrid.BackColor, 90f);
                    oGradient.SetSigmaBellShape(0.5f, 0.5f);

                    // Triangle pointing right: with width 20 and height 17 the points are (2,2),
                    // (14,8) and (2,15).
                    oArgs.Graphics.FillPolygon(oGradient, new Point[] {
                                            new Point(2, 2),
                                            new Point(oArgs.ClientRectangle.Width - 6,oArgs.ClientRectangle.Height/2),
                                            new Point(2, oArgs.ClientRectangle.Height - 2),
                                            });
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The selector handlers are detached and Owner is cleared before components and the base
        /// form are disposed.
        /// </summary>
        protected override void Dispose(bool bDisposing) {
            try {
                UnstylizeGrid(PRI_oGrid);
                Owner = null;

                if(bDisposing && (this.components != null)) {
                    this.components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Designer-generated layout; the form's internal name is "CompareApp" and its Load and
        /// FormClosing events are wired here.
        /// </summary>
        void InitializeComponent() {
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnSave = new com.welteno.gallero.CustomButton();
            this.PRI_oCbCopyTo = new ComboBoxSearchable();
            this.PRI_oLbl = new System.Windows.Forms.Label();
            this.PRI_oLblMsg = new System.Windows.Forms.Label();
            this.PRI_oCbCopyFrom = new ComboBoxSearchable();
            this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
            this.SuspendLayout();
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Location = new System.Drawing.Point(677, 347);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(74, 24);
            this.PRI_oBnCancel.TabIndex = 3;
            this.PRI_oBnCancel.Text = "&Close";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnSave
            // 
            this.PRI_oBnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oBnSave.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oBnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnSave.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnSave.Location = new System.Drawing.Point(245, 352);
            this.PRI_oBnSave.Name = "PRI_oBnSave";
            this.PRI_oBnSave.Operation = null;
            this.PRI_oBnSave.Size = new System.Drawing.Size(107, 25);
            this.PRI_oBnSave.TabIndex = 1;
            this.PRI_oBnSave.Text = "&Close";
            this.PRI_oBnSave.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oCbCopyTo
            // 
            this.PRI_oCbCopyTo.AutoDropDown = false;
            this.PRI_oCbCopyTo.FormattingEnabled = true;
            this.PRI_oCbCopyTo.IsNullable = false;
            this.PRI_oCbCopyTo.Location = new System.Drawing.Point(33, 36);
            this.PRI_oCbCopyTo.MaxDropDownItems = 12;
            this.PRI_oCbCopyTo.Name = "PRI_oCbCopyTo";
            this.PRI_oCbCopyTo.Size = new System.Drawing.Size(265, 24);
            this.PRI_oCbCopyTo.TabIndex = 0;
            this.PRI_oCbCopyTo.TabStop = false;
            this.PRI_oCbCopyTo.Tag2 = null;
            this.PRI_oCbCopyTo.Visible = false;
            // 
            // PRI_oLbl
            // 
            this.PRI_oLbl.AutoSize = true;
            this.PRI_oLbl.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLbl.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oLbl.Location = new System.Drawing.Point(31, 17);
            this.PRI_oLbl.Name = "PRI_oLbl";
            this.PRI_oLbl.Size = new System.Drawing.Size(90, 16);
            this.PRI_oLbl.TabIndex = 7;
            this.PRI_oLbl.Text = "Copy To Account";
            // 
            // PRI_oLblMsg
            // 
            this.PRI_oLblMsg.AutoSize = true;
            this.PRI_oLblMsg.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMsg.ForeColor = System.Drawing.Color.Red;
            this.PRI_oLblMsg.Location = new System.Drawing.Point(10, 73);
            this.PRI_oLblMsg.Name = "PRI_oLblMsg";
            this.PRI_oLblMsg.Size = new System.Drawing.Size(97, 16);
            this.PRI_oLblMsg.TabIndex = 8;
            this.PRI_oLblMsg.Text = "Select an account";
            this.PRI_oLblMsg.Visible = false;
            // 
            // PRI_oCbCopyFrom
            // 
            this.PRI_oCbCopyFrom.AutoDropDown = false;
            this.PRI_oCbCopyFrom.FormattingEnabled = true;
            this.PRI_oCbCopyFrom.IsNullable = false;
            this.PRI_oCbCopyFrom.Location = new System.Drawing.Point(32, 35);
            this.PRI_oCbCopyFrom.MaxDropDownItems = 12;
            this.PRI_oCbCopyFrom.Name = "PRI_oCbCopyFrom";
            this.PRI_oCbCopyFrom.Size = new System.Drawing.Size(265, 24);
            this.PRI_oCbCopyFrom.TabIndex = 1;
            this.PRI_oCbCopyFrom.TabStop = false;
            this.PRI_oCbCopyFrom.Tag2 = null;
            this.PRI_oCbCopyFrom.Visible = false;
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlGrid.Angle = 90;
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlGrid.BellShape = false;
            this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 1);
            this.PRI_oPnlGrid.ManualRepaint = false;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(605, 342);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // CompareApp
            // 
            this.AcceptButton = this.PRI_oBnSave;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(605, 386);
            this.Controls.Add(this.PRI_oPnlGrid);
            this.Controls.Add(this.PRI_oCbCopyFrom);
            this.Controls.Add(this.PRI_oLblMsg);
            this.Controls.Add(this.PRI_oLbl);
            this.Controls.Add(this.PRI_oCbCopyTo);
            this.Controls.Add(this.PRI_oBnSave);
            this.Controls.Add(this.PRI_oBnCancel);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompareApp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Compare Market Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Close raises FormClosing, so unless PRI_bClosable is set the form is only hidden.
        /// </summary>
        private void BnCancelClick(object oSender, EventArgs oArgs) {
            try {
                Close();
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The only path here that really closes the form: Owner is cleared and the flag is set
        /// before Close, so FrmClosing does not cancel it.
        /// </summary>
        public void CloseConfirm() {
            try {
                Owner = null;
                PRI_bClosable = true;
                Close();
            } catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // dont close. only hide
        private void FrmClosing(object oSender, FormClosingEventArgs oArgs) {
            try {
                // Cancelling the close keeps the form and its grid alive for reuse; it is hidden
                // instead.
                if(!PRI_bClosable) {
                    oArgs.Cancel = true;
                    Hide();
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Gives the grid focus and makes the first row in sorted order current, after clearing any
        /// selection; with no rows it only sets focus.
        /// </summary>
        public void Init() {
            try {
                PRI_oGrid.Select();
                PRI_oGrid.Focus();

                // select 1st account
                if(PRI_oGrid.DataRows.Count != 0) {
                    ReadOnlyDataRowList oList = PRI_oGrid.GetSortedDataRows(false);
                    if(oList.Count != 0) {
                        // The row is scrolled into view before it becomes current, so the selector
                        // arrow is visible.
                        oList[0].BringIntoView();
                        PRI_oGrid.SelectedRows.Clear();
                        PRI_oGrid.CurrentRow = oList[0];
                    }
                }
            }
            catch(Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs) {

        }

        /// <summary>
        /// Both buttons are labelled "&amp;Close", and this one also goes through FrmClosing, so it
        /// hides the form rather than closing it.
        /// </summary>
        void BnCloseClick(object oSender, EventArgs oArgs) {
            Close();
        }
    }
}
