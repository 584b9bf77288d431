/*
 * Dialog for setting up trade copying between accounts. It runs in one of two modes. With a leader
 * account, the user picks follower rows in a two-column grid (Account, Account Name), and each row
 * that passes the TradeCopier's check is linked to the leader. With no leader, the user picks a
 * source account from a combo box instead. SetLF must run before the dialog is shown, because it
 * stores the leader, calls PopulateAccount on the TradeCopier given at construction and switches
 * the label, colours and visible combo to the mode. The form is reused: closing and deactivating
 * only hide it, until CloseConfirm sets the closable flag.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Xceed.Grid;
    using Row = Xceed.Grid.Row;

    /// <summary>
    /// Instances outlive each use, because FrmClosing turns every close into a hide while
    /// PRI_bClosable is false.
    /// </summary>
    public class TradeCopyTo : KeyForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private CustomButton PRI_oBnSave;
        private System.Windows.Forms.Label PRI_oLbl;
        private System.Windows.Forms.Label PRI_oLblMsg;
        public ComboBoxSearchable PRI_oCbCopyTo;
        public ComboBoxSearchable PRI_oCbCopyFrom;
        /// <summary>
        /// Null here puts SetLF into "copy from" mode; a non-null value becomes the window title.
        /// </summary>
        private string PRI_sLeaderAcc;
        /// <summary>
        /// BnSetClick branches on this key being null, not on PRI_sLeaderAcc, so SetLF should pass
        /// both as null or both as non-null.
        /// </summary>
        private string PRI_sLeaderKey;
        /// <summary>
        /// Built at field initialisation so that InitGrid can add its header row and columns before
        /// the constructor's other steps style the grid.
        /// </summary>
        public GridEx PRI_oGrid = new GridEx();
        private PanelWithBorder PRI_oPnlGrid;
        /// <summary>
        /// Returns the key from the last SetLF call; it is null before the first call.
        /// </summary>
        public string LeaderLey { get { return PRI_sLeaderKey; } }
        /// <summary>
        /// Only CloseConfirm sets this; while it is false, FrmClosing cancels every close and hides
        /// the form instead.
        /// </summary>
        public bool PRI_bClosable;
        public TradeCopier PRI_oTC;
        private List<string> PRI_oFollowers;

        /// <summary>
        /// The order matters: InitGrid must come before InitEvents, because StylizeGrid casts
        /// FixedHeaderRows[0] to MgrRow and the template needs the "Account" columns. Any exception
        /// is only logged, so a failure can leave the form partly built.
        /// </summary>
        public TradeCopyTo(TradeCopier oTC)
        {
            try
            {
                InitializeComponent();
                InitGrid();
                InitEvents();
                PRI_oTC = oTC;

                // Centres the save button horizontally in the client area, e.g. (443 / 2.0) - (107
                // / 2.0) = 168.
                PRI_oBnSave.Left = (int)((this.ClientSize.Width / 2.0) - (PRI_oBnSave.Width / 2.0));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitEvents()
        {
            try
            {
                InitCommonGrid(PRI_oGrid);
                PRI_oGrid.Init();

                // The new row template is set before StylizeGrid because StylizeGrid hooks paint
                // handlers onto this template's row selector and cells; a template replaced later
                // would not have them.
                PRI_oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oGrid.DataRowTemplate.CanBeSelected = true;
                PRI_oGrid.DataRowTemplate.MinHeight = 17;
                PRI_oGrid.DataRowTemplate.BackColor = Color.Transparent;
                PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                PRI_oGrid.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;

                StylizeGrid(PRI_oGrid);

                ((CellRow)PRI_oGrid.DataRowTemplate).Cells["Account"].ReadOnly = true;
                ((CellRow)PRI_oGrid.DataRowTemplate).Cells["Account Name"].ReadOnly = true;
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void RemoveAccountId(string sAccountId)
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Hides the dialog as soon as another window takes focus, so it behaves like a popup.
        /// </summary>
        protected override void OnDeactivate(EventArgs oArgs)
        {
            base.OnDeactivate(oArgs);
            Hide();
        }

        /// <summary>
        /// Sets up the dialog for one use: it stores the leader, has the copier fill accounts for
        /// that key, clears any old error, and then picks a mode from whether the account is null.
        /// </summary>
        public void SetLF(string sLeaderAcc, string sLeaderKey)
        {
            try
            {
                PRI_sLeaderAcc = sLeaderAcc;
                PRI_sLeaderKey = sLeaderKey;

                // This runs before the mode is chosen, so it gets the key even when the account is
                // null.
                PRI_oTC.PopulateAccount(sLeaderKey);
                PRI_oLblMsg.Visible = false;

                if (PRI_sLeaderAcc == null)
                {
                    // Copy-from mode shows the source-account combo in hot pink; the other branch
                    // shows the copy-to combo in sky blue. Focus goes to whichever combo is
                    // visible.
                    Text = "";
                    PRI_oBnSave.BackColor = Color.HotPink;
                    PRI_oLbl.ForeColor = Color.HotPink;
                    PRI_oLbl.Text = "Copy From Account";
                    PRI_oCbCopyFrom.Visible = true;
                    PRI_oCbCopyTo.Visible = false;
                    PRI_oCbCopyFrom.Select();
                    PRI_oCbCopyFrom.Focus();
                }
                else
                {
                    Text = PRI_sLeaderAcc;
                    PRI_oBnSave.BackColor = Color.DeepSkyBlue;
                    PRI_oLbl.ForeColor = Color.DeepSkyBlue;
                    PRI_oLbl.Text = "Copy To Account";
                    PRI_oCbCopyFrom.Visible = false;
                    PRI_oCbCopyTo.Visible = true;
                    PRI_oCbCopyTo.Select();
                    PRI_oCbCopyTo.Focus();
                }

                // Re-centres on every call, since the hidden form may be shown again after being
                // moved.
                CenterToScreen();                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitGrid()
        {
            try
            {
                // The header row must exist before StylizeGrid and UnstylizeGrid, which both read
                // FixedHeaderRows[0] as an MgrRow.
                this.PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oColumn = new ColumnEx("Account");
                oColumn.VerticalAlignment = VerticalAlignment.Center;
                // An ascending sort on Account sets the order that Init uses when it picks the
                // first row.
                oColumn.SortDirection = SortDirection.Ascending;
                oColumn.Width = 200;
                this.PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Account Name");
                oColumn.Width = 200;
                this.PRI_oGrid.Columns.Add(oColumn);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Makes the grid fill its host panel with no border and allows multi-row selection, which
        /// BnSetClick walks through. It also hooks the mouse-down handler that ends any open edit.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Dock = DockStyle.Fill;
                oGrid.BorderStyle = BorderStyle.None;
                // This sets the mode on PRI_oGrid, not on the oGrid parameter; it has the same
                // effect only while the two are the same grid.
                PRI_oGrid.SelectionMode = SelectionMode.MultiExtended;
 
                oGrid.MouseDown += this.FrmMouseDown;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// On a right click, makes the clicked cell and its row current before anything else reacts
        /// to the click.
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
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// On a left mouse-down anywhere on the grid, commits a cell that is being edited, so
        /// clicking away never leaves an edit open.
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
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets up the dark theme. It also hooks the custom painters, which must later be detached
        /// through UnstylizeGrid.
        /// </summary>
        private void StylizeGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Font = new Font(Font, FontStyle.Bold);
                oGrid.BackColor = Color.Black;
                oGrid.DataRowTemplate.ForeColor = Color.LightYellow;

                // The vertical and horizontal grid lines share one dark grey (51, 51, 51), which
                // oCell_Paint also reuses.
                oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
                
                oGrid.VtLine = true;
                oGrid.HzLine = true;
                
                oGrid.CustomRowThumb = true;
                oGrid.DataRowTemplate.CanBeSelected = true;

                // Gives the row selector strip the grid's black background, so only the painted
                // arrow stands out.
                oGrid.RowSelectorPane.BackColor = oGrid.BackColor;


                MgrRow mgrRow = oGrid.FixedHeaderRows[0] as MgrRow;
                mgrRow.MinHeight = 30;
                mgrRow.SetNewTheme(true);

                // Data rows and the header row get separate selector painters: data rows may show
                // a current-row arrow, while the header selector is only blanked.
                oGrid.DataRowTemplate.RowSelector.Paint += this.RowSelector_Paint;
                mgrRow.RowSelector.Paint += this.RowSelector_Paint2;

                foreach (ColumnManagerCell oMgrCell in mgrRow.Cells)
                {
                    oMgrCell.ForeColor = Color.SkyBlue;
                }

                // The loop covers the template's cells, so every data row created from the
                // template carries this paint handler.
                foreach (Xceed.Grid.Cell oCell in oGrid.DataRowTemplate.Cells)
                {
                    oCell.Paint += this.oCell_Paint;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// When vertical lines are on, draws a 1-pixel line in the grid-line colour down the left
        /// edge of each cell in the first visible column, over the cell's full height.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Xceed.Grid.Cell;
                if (PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0)
                {
                    using (SolidBrush oBrush = new SolidBrush(PRI_oGrid.VtColor))
                    {
                        oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Detaches only the two row-selector paint handlers that StylizeGrid added; Dispose calls
        /// this before the base dispose.
        /// </summary>
        private void UnstylizeGrid(GridEx oGrid)
        {
            try
            {
                MgrRow mgrRow = PRI_oGrid.FixedHeaderRows[0] as MgrRow;

                oGrid.DataRowTemplate.RowSelector.Paint -= RowSelector_Paint;
                mgrRow.RowSelector.Paint -= RowSelector_Paint2;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fills the header row's selector with the grid background. The rectangle runs from y = -2
        /// and is 4 pixels taller than the client area, so it covers the edges.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                System.Drawing.Rectangle oRect;
                var oBrush = new SolidBrush(PRI_oGrid.BackColor);

                oRect = new System.Drawing.Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// First clears the selector. For the current row only, it then draws a right-pointing
        /// triangle filled with a vertical gradient from yellow to the grid background, with a
        /// bell-shaped blend centred at the middle. For example, a 20×17 selector gives the points
        /// (2,2), (14,8) and (2,15).
        /// </summary>
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                RowSelector oRowSelector = oSender as RowSelector;
                DataRow oRow = oRowSelector.Row as DataRow;

                var oBrush = new SolidBrush(PRI_oGrid.BackColor);
                // Starts 2 pixels left of and above the client area and extends past it, so no
                // earlier drawing shows at the edges.
                System.Drawing.Rectangle oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);

                LinearGradientBrush oLinearBrush;

                if (oRow.IsCurrent)
                {
                    oRect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
                    oLinearBrush = new LinearGradientBrush(oRect, Color.Yellow, PRI_oGrid.BackColor, 90);
                    oLinearBrush.SetSigmaBellShape(0.5f, 0.5f);

                    oArgs.Graphics.FillPolygon(oLinearBrush,
                        new Point[] { new Point(2, 2), new Point(oArgs.ClientRectangle.Width - 6, (int)(oArgs.ClientRectangle.Height / 2.0)),
                            new Point(2, oArgs.ClientRectangle.Height - 2)});
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void RemoveFollowers()
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                PRI_oCbCopyTo.EndUpdate();
            }
        }

        public void RemoveFollower(string sFollowerAccId)
        {
            try
            {
            }
            catch ( Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddBackFollowers()
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                PRI_oCbCopyTo.EndUpdate();
            }
        }

        /// <summary>
        /// Detaches the selector painters and drops the copier and owner references before
        /// releasing the designer components and the base form.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                UnstylizeGrid(PRI_oGrid);
                PRI_oTC = null;
                Owner = null;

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

        private void InitializeComponent()
        {
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnSave = new com.welteno.gallero.CustomButton();
            this.PRI_oCbCopyTo = new com.welteno.gallero.ComboBoxSearchable();
            this.PRI_oLbl = new System.Windows.Forms.Label();
            this.PRI_oLblMsg = new System.Windows.Forms.Label();
            this.PRI_oCbCopyFrom = new com.welteno.gallero.ComboBoxSearchable();
            this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
            this.SuspendLayout();
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Location = new System.Drawing.Point(515, 477);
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
            this.PRI_oBnSave.Location = new System.Drawing.Point(164, 482);
            this.PRI_oBnSave.Name = "PRI_oBnSave";
            this.PRI_oBnSave.Operation = null;
            this.PRI_oBnSave.Size = new System.Drawing.Size(107, 25);
            this.PRI_oBnSave.TabIndex = 1;
            this.PRI_oBnSave.Text = "&Add Copy To";
            this.PRI_oBnSave.Click += new System.EventHandler(this.BnSetClick);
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
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(443, 472);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // TradeCopyTo
            // 
            this.AcceptButton = this.PRI_oBnSave;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(443, 516);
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
            this.Name = "TradeCopyTo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Copy To";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Close goes through FrmClosing, so this only hides the form unless CloseConfirm has run.
        /// </summary>
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// In leader mode, validates each selected grid row against the leader key and links only
        /// the accounts whose check returns null; rows that fail are skipped without a message. In
        /// copy-from mode, a failed check on the combo text shows the error and keeps the dialog
        /// open.
        /// </summary>
        private void BnSetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sError;

                if (PRI_sLeaderKey != null)
                {

                    foreach (CellRow row in PRI_oGrid.SelectedRows)
                    {
                        // Reads the account from the row's "Account" cell; a non-string value
                        // yields null, which is then passed to the validator.
                        string itemText = row.Cells["Account"].Value as string;
                        if ((sError = PRI_oTC.ValidateAccount(itemText, PRI_sLeaderKey)) == null)
                        {
                            PRI_oTC.SetCopyTrade(PRI_sLeaderAcc, itemText);
                        }
                    }
                }
                else
                {
                    if ((sError = PRI_oTC.ValidateAccount(PRI_oCbCopyFrom.Text, null)) != null)
                    {
                        PRI_oLblMsg.Text = sError;
                        PRI_oLblMsg.Visible = true;
                        PRI_oCbCopyFrom.Select();
                        PRI_oCbCopyFrom.Focus();

                        return;
                    }

                    PRI_oLblMsg.Visible = false;
                    // The source account is passed with a null follower, matching the null key
                    // used in its validation.
                    PRI_oTC.SetCopyTrade(PRI_oCbCopyFrom.Text, null);
                }

                // Reached after either mode succeeds; FrmClosing turns this into a hide unless the
                // closable flag is set.
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This is the only way to really close the form: it clears the copier and owner references
        /// and sets the flag before calling Close.
        /// </summary>
        public void CloseConfirm()
        {
            try
            {
                PRI_oTC = null;
                Owner = null;
                PRI_bClosable = true;
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancels user and code closes while the form is not closable, and hides it instead, so
        /// the instance and its grid can be shown again.
        /// </summary>
        private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
        {
            try
            {
                if (!PRI_bClosable)
                {
                    oArgs.Cancel = true;
                    Hide();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Gives focus to the grid and, if there are rows, scrolls to the first row in sorted
        /// order. It clears any earlier selection and makes that row current.
        /// </summary>
        public void Init()
        {
            try
            {
                PRI_oGrid.Select();
                PRI_oGrid.Focus();

                if (PRI_oGrid.DataRows.Count != 0)
                {
                    var oSorted = PRI_oGrid.GetSortedDataRows(false);

                    if (oSorted.Count != 0)
                    {
                        oSorted[0].BringIntoView();
                        PRI_oGrid.SelectedRows.Clear();
                        PRI_oGrid.CurrentRow = oSorted[0];
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {

        }
    }
}
