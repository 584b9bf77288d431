/*
 * Shows a single window listing market data entitlements per exchange in a grid. The firm's
 * exchanges make one row each, and the user's entitlements then mark those rows as enabled, with
 * or without market depth. The static ShowProfile, CloseForm and IsOn methods work through one
 * shared instance, which Dispose clears. Building the grid is split in two: the constructor
 * creates the grid and its columns, and the Load event styles it, fills it and subscribes to the
 * static firm and user entitlement events. Those events keep the rows current, and Dispose
 * unsubscribes from them.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Timers;
using System.Drawing.Drawing2D;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// Form behind the entitlements panel, reached only through its static members; PRI_oTags maps
    /// each exchange key to its grid row so that events can find rows by name.
    /// </summary>
    [System.Serializable]
    public class Entitlements : Phoenix
    {
        #region INITIALISATION
        /// <summary>
        /// Builds the shared time format once for every instance: a 12-hour clock with lowercase
        /// am/pm, so 14:05:09 shows as "02:05:09 pm".
        /// </summary>
        static Entitlements()
        {
            try
            {
                PRI_oTimeFormatInfo = new System.Globalization.DateTimeFormatInfo();
                PRI_oTimeFormatInfo.AMDesignator = "am";
                PRI_oTimeFormatInfo.PMDesignator = "pm";
                // The trailing space separates the formatted time from the zone text that SetTime
                // appends.
                PRI_sTimeFormat = "ddd, MMM dd, yyyy hh:mm:ss tt ";
            }
            catch (System.Exception e)
            {
                // A failure here is only logged, leaving the format fields null for SetTime.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region PUBLIC INTERFACE
        /// <summary>
        /// Reveals the entitlements panel to user
        /// </summary>
        public static void ShowProfile()
        {
            try
            {
                // The form is created lazily; once Dispose has nulled PRI_oInstance, the next call
                // builds a fresh form.
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new Entitlements();
                }
                // Show, Select and Focus together bring an existing but hidden or background
                // window to the front as well as a new one.
                PRI_oInstance.Show();
                PRI_oInstance.Select();
                PRI_oInstance.Focus();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Closes the entitlements panel
        /// </summary>
        public static void CloseForm()
        {
            try
            {
                // Nothing is created when no panel exists; Close on a modeless form disposes it,
                // which in turn clears PRI_oInstance.
                if (PRI_oInstance != null)
                {
                    PRI_oInstance.Close();
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        ///  Returns whether the panel is on
        /// </summary>
        public static bool IsOn()
        {
            try
            {
                // Reports false both when no form exists and when the existing form is hidden.
                if (PRI_oInstance != null)
                {
                    return PRI_oInstance.Visible;
                }
                return false;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Errors count as "not on", so callers always get a boolean.
                return false;
            }
        }
        #endregion

        #region PRIVATE GENERIC METHODS
        /// <summary>
        /// C'tor, initializes components and the grid
        /// </summary>
        protected Entitlements()
        {
            try
            {
                // Order matters: InitializeComponent creates PRI_oPnlGrid, which InitCommonGrid
                // adds the grid to, and InitGrid needs that grid. Styling and data loading wait
                // for the Load event in FrmLoad.
                this.InitializeComponent();
                IconForm.SetIcon(this);
                this.InitCommonGrid();
                this.InitGrid();
                this.Text = "Market Data Entitlements";
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Creates the entitlements data grid
        /// </summary>
        private void InitCommonGrid()
        {
            try
            {
                // The row selector pane is hidden here, but StylizeGrid turns it back on when the
                // form loads.
                this.PRI_oGrid = new GridEx();
                this.PRI_oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
                this.PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.PRI_oGrid.RowSelectorPane.Visible = false;
                this.PRI_oPnlGrid.Controls.Add(this.PRI_oGrid);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Adds the header row and the three columns. The column names "Exchange", "Entitlement"
        /// and "Market Depth" are the keys that the populate and event methods use to index cells,
        /// so renaming one means changing every lookup. Each column is 150 wide, 450 in total
        /// within the 499-wide client area.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                this.PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx column = new ColumnEx("Exchange");
                column.VerticalAlignment = VerticalAlignment.Center;
                column.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                column.Width = 150;
                this.PRI_oGrid.Columns.Add(column);

                column = new ColumnEx("Entitlement");
                // Only the header text changes; code still addresses this column as "Entitlement".
                column.Title = "Market Data Access";
                column.VerticalAlignment = VerticalAlignment.Center;
                column.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                column.Width = 150;
                this.PRI_oGrid.Columns.Add(column);

                column = new ColumnEx("Market Depth");
                column.VerticalAlignment = VerticalAlignment.Center;
                column.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                column.Width = 150;
                this.PRI_oGrid.Columns.Add(column);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);

            }
        }

        /// <summary>
        /// Initializes event handlers
        /// </summary>
        private void InitEvents()
        {
            // Runs from FrmLoad, after the constructor has built the grid and its columns.
            try
            {
                System.Drawing.Image image = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.jpg"));

                this.PRI_oGrid.BackColor = System.Drawing.Color.Black;
                this.PRI_oGrid.ReadOnly = true;

                // The data row template is replaced before any rows exist, so every row that
                // PopulateFirmExch and OnExchAdded add takes this template, and StylizeGrid later
                // hooks its cells' Paint events.
                this.PRI_oGrid.DataRowTemplate = new CustomDataRow();
                this.PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                this.PRI_oGrid.DataRowTemplate.MinHeight = 20;
                this.PRI_oGrid.DataRowTemplate.CanBeSelected = false;

                this.PRI_oGrid.Columns["Exchange"].ReadOnly = true;

                // Clicking the grid clears the current row and cell, so no row stays highlighted;
                // see Gd_MouseDown.
                this.PRI_oGrid.MouseDown += new MouseEventHandler(Gd_MouseDown);

                this.PRI_oGrid.SortedColumns.Clear();
                // Exchange becomes the grid's only sort column.
                this.PRI_oGrid.SortedColumns.Add(this.PRI_oGrid.Columns["Exchange"], true);

                this.PRI_oGrid.Init();

                // The header row is the MgrRow that InitGrid added as the first fixed header row.
                // StylizeGrid and UnstylizeGrid rely on the same index 0.
                object oHeaderRow = this.PRI_oGrid.FixedHeaderRows[0];
                
                (oHeaderRow as ColumnManagerRow).Font = new System.Drawing.Font((oHeaderRow as ColumnManagerRow).Font, FontStyle.Bold);

                // Header cells are bottom-aligned and centred whatever alignment the column gives
                // its data, so the right-aligned Exchange column still has a centred title.
                for (int j = 0; j < (oHeaderRow as ColumnManagerRow).Cells.Count; j++)
                {
                    object oHeaderCell = (oHeaderRow as CellRow).Cells[j];
                    (oHeaderCell as ColumnManagerCell).VerticalAlignment = VerticalAlignment.Bottom;
                    (oHeaderCell as ColumnManagerCell).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }
                // STYLE: COMMON
                this.StylizeGrid(this.PRI_oGrid);

                // READ AND POPULATE FIRM EXCHANGES
                PopulateFirmExch();

                // READ AND POPULATE USER EXCHANGES
                PopulateUsrExch();

                // These are static events, so the subscription holds this form alive until Dispose
                // removes it. Firm rows must exist before user entitlements are applied, which is
                // why both populate calls come first.
                EntitlementFirmInfo.OnFirmEntitlementAdded += new EntitlementFirmInfo.EntitlementHandler(OnExchAdded);
                EntitlementFirmInfo.OnFirmEntitlementRemoved += new EntitlementFirmInfo.EntitlementHandler(OnExchRemoved);

                EntitlementInfo.OnEntitlementAdded += new EntitlementInfo.EntitlementHandler(OnUserExchAdded);
                EntitlementInfo.OnEntitlementRemoved += new EntitlementInfo.EntitlementHandler(OnUserExchRemoved);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Undoes the two row-selector Paint hooks that StylizeGrid adds. Removing a newly created
        /// delegate works because C# matches on target and method.
        /// </summary>
        private void UnstylizeGrid(GridEx oGrid)
        {
            try
            {
                MgrRow oHeaderRow = this.PRI_oGrid.FixedHeaderRows[0] as MgrRow;
                oGrid.DataRowTemplate.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint);
                oHeaderRow.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint2);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies the dark theme, attaches the custom painters and turns the row selector pane on.
        /// It must run after the template and header row exist, because it hooks their Paint
        /// events.
        /// </summary>
        private void StylizeGrid(GridEx oGrid)
        {
            try
            {
                oGrid.Font = new System.Drawing.Font(Font, FontStyle.Bold);
                oGrid.BackColor = System.Drawing.Color.FromArgb(17, 17, 17);
                oGrid.DataRowTemplate.ForeColor = Color.LightYellow;

                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                // Vertical and horizontal line colour share one value, and oCell_Paint reads
                // VtColor to draw the left edge.
                oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
                oGrid.VtLine = true;
                oGrid.HzLine = true;
                this.PRI_oGrid.VtFreq = 3;
                this.PRI_oGrid.HzFreq = 3;

                oGrid.CustomRowThumb = true;
                oGrid.DataRowTemplate.CanBeSelected = false;
                // The pane matches the grid background, and the two RowSelector painters fill it
                // with that colour too.
                oGrid.RowSelectorPane.BackColor = oGrid.BackColor;
                oGrid.RowSelectorPane.Visible = true;

                MgrRow oHeaderRow = oGrid.FixedHeaderRows[0] as MgrRow;
                oHeaderRow.Height = 20;
                oHeaderRow.SetNewTheme(true);

                oGrid.DataRowTemplate.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
                oHeaderRow.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);

                foreach (ColumnManagerCell oCell in oHeaderRow.Cells)
                {
                    oCell.ForeColor = Color.SkyBlue;
                }

                // Only cells in the template get the handler. Rows made later from this template
                // are expected to carry it, which is why the template is set in InitEvents before
                // any rows are added.
                foreach (CustomDataCell oCell in oGrid.DataRowTemplate.Cells)
                {
                    oCell.Paint += new GridPaintEventHandler(oCell_Paint);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Draws a 1-pixel vertical line in VtColor down the left edge of cells in the first
        /// visible column, only when vertical lines are on. This gives that column the outer border
        /// the other columns get from their neighbours.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;
                if (PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0)
                {
                    using (SolidBrush oSolid = new SolidBrush(PRI_oGrid.VtColor))
                    {
                        oArgs.Graphics.FillRectangle(oSolid, 0, 0, 1, oCell.Bounds.Height);
                    }
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Paints the header row's selector slot in the grid background colour. The rectangle runs
        /// 2 pixels above and below the client area, so a 20-high slot is filled from y = -2 with
        /// height 24, covering edges the default painting would leave.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                System.Drawing.Brush oBgBrush = new SolidBrush(this.PRI_oGrid.BackColor);
                System.Drawing.Rectangle oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBgBrush, oRect);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Fills a data row's selector with the background colour, then draws a right-pointing
        /// arrow only for the current row.
        /// </summary>
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                Xceed.Grid.RowSelector oSelector = oSender as Xceed.Grid.RowSelector;
                Xceed.Grid.DataRow oRow = oSelector.Row as Xceed.Grid.DataRow;

                System.Drawing.Brush oBgBrush = new SolidBrush(this.PRI_oGrid.BackColor);
                // Extends the fill 2 pixels beyond the top, bottom and left edges for the same
                // reason as RowSelector_Paint2.
                System.Drawing.Rectangle oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBgBrush, oRect);

                if (oRow.IsCurrent)
                {
                    // For a 20 by 20 slot the gradient rectangle is 10 wide and 20 tall. The
                    // triangle has corners at (2,2), (14,10) and (2,18), pointing right at half
                    // height.
                    oRect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
                    var gb = new LinearGradientBrush(oRect, Color.Yellow, this.PRI_oGrid.BackColor, 90);
                    // The bell shape puts the yellow peak in the middle of the gradient and fades
                    // it to the background at both ends.
                    gb.SetSigmaBellShape(0.5f, 0.5f);

                    oArgs.Graphics.FillPolygon(gb,
                        new System.Drawing.Point[] {
                            new System.Drawing.Point(2, 2),
                            new System.Drawing.Point(oArgs.ClientRectangle.Width - 6, (int)(oArgs.ClientRectangle.Height / 2.0)),
                            new System.Drawing.Point(2, oArgs.ClientRectangle.Height - 2),        
                        });
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Clears the shared instance first, so ShowProfile never returns a disposed form. Then it
        /// detaches the paint, mouse and static entitlement handlers before the base class disposes
        /// the controls.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                PRI_oInstance = null;
                this.UnstylizeGrid(this.PRI_oGrid);

                this.PRI_oGrid.MouseDown -= new MouseEventHandler(Gd_MouseDown);

                // Without these removals the static events would keep calling the handlers of a
                // closed form and touching its disposed grid.
                EntitlementFirmInfo.OnFirmEntitlementAdded -= new EntitlementFirmInfo.EntitlementHandler(OnExchAdded);
                EntitlementFirmInfo.OnFirmEntitlementRemoved -= new EntitlementFirmInfo.EntitlementHandler(OnExchRemoved);

                EntitlementInfo.OnEntitlementAdded -= new EntitlementInfo.EntitlementHandler(OnUserExchAdded);
                EntitlementInfo.OnEntitlementRemoved -= new EntitlementInfo.EntitlementHandler(OnUserExchRemoved);

                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region PRIVATE CONTROL METHODS
        /// <summary>
        /// Designer code, sets up the components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager oMgr = new System.ComponentModel.ComponentResourceManager(typeof(Entitlements));
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oPnlBottom = new PanelWithBorder();
            this.PRI_oPnlDiv = new PanelWithBorder();
            this.PRI_oLblTime = new System.Windows.Forms.Label();
            this.PRI_oPnlGrid = new PanelWithBorder();
            this.PRI_oPnlTop = new PanelWithBorder();
            this.PRI_oPnlBottom.SuspendLayout();
            this.PRI_oPnlTop.SuspendLayout();
            this.SuspendLayout();
            // PRI_oBnClose
            this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Location = new System.Drawing.Point(429, 5);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(64, 24);
            this.PRI_oBnClose.TabIndex = 2;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Visible = false;
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // PRI_oPnlBottom
            this.PRI_oPnlBottom.Angle = 90;
            this.PRI_oPnlBottom.BackColor = Color.Transparent;
            this.PRI_oPnlBottom.BackgroundImage = ((System.Drawing.Image)(oMgr.GetObject("PRI_oPnlBottom.BackgroundImage")));
            this.PRI_oPnlBottom.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlBottom.BellShape = false;
            this.PRI_oPnlBottom.BorderColor = Color.Empty;
            this.PRI_oPnlBottom.Controls.Add(PRI_oPnlDiv);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnClose);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlBottom.GradientColor1 = Color.FromArgb(17, 17, 17);
            this.PRI_oPnlBottom.GradientColor2 = Color.FromArgb(17, 17, 17);
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 528);
            this.PRI_oPnlBottom.ManualRepaint = false;
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(499, 34);
            this.PRI_oPnlBottom.TabIndex = 2;
            // PRI_oPnlDiv
            this.PRI_oPnlDiv.Angle = 180;
            this.PRI_oPnlDiv.BackColor = Color.Transparent;
            this.PRI_oPnlDiv.BackgroundImage = ((System.Drawing.Image)(oMgr.GetObject("PRI_oPnlDiv.BackgroundImage")));
            this.PRI_oPnlDiv.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlDiv.BellShape = true;
            this.PRI_oPnlDiv.BorderColor = Color.Empty;
            this.PRI_oPnlDiv.GradientColor1 = Color.Transparent;
            this.PRI_oPnlDiv.GradientColor2 = Color.FromArgb(192, 192, 0);
            this.PRI_oPnlDiv.Location = new System.Drawing.Point(0, 3);
            this.PRI_oPnlDiv.ManualRepaint = false;
            this.PRI_oPnlDiv.Name = "PRI_oPnlDiv";
            this.PRI_oPnlDiv.Size = new System.Drawing.Size(351, 1);
            this.PRI_oPnlDiv.TabIndex = 2;
            this.PRI_oPnlDiv.Visible = false;
            // PRI_oLblTime
            this.PRI_oLblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblTime.BackColor = Color.Transparent;
            this.PRI_oLblTime.ForeColor = Color.DimGray;
            this.PRI_oLblTime.Location = new System.Drawing.Point(255, 6);
            this.PRI_oLblTime.Name = "PRI_oLblTime";
            this.PRI_oLblTime.Size = new System.Drawing.Size(236, 16);
            this.PRI_oLblTime.TabIndex = 1;
            this.PRI_oLblTime.TextAlign = ContentAlignment.MiddleRight;
            this.PRI_oLblTime.Visible = false;
            // PRI_oPnlGrid
            this.PRI_oPnlGrid.Angle = 90;
            this.PRI_oPnlGrid.BackColor = Color.Transparent;
            this.PRI_oPnlGrid.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlGrid.BellShape = false;
            this.PRI_oPnlGrid.BorderColor = Color.Empty;
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.GradientColor1 = Color.Empty;
            this.PRI_oPnlGrid.GradientColor2 = Color.Empty;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 32);
            this.PRI_oPnlGrid.ManualRepaint = false;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(499, 496);
            this.PRI_oPnlGrid.TabIndex = 1;
            // PRI_oPnlTop
            this.PRI_oPnlTop.Angle = 90;
            this.PRI_oPnlTop.BackColor = Color.Transparent;
            this.PRI_oPnlTop.BackgroundImage = ((System.Drawing.Image)(oMgr.GetObject("PRI_oPnlTop.BackgroundImage")));
            this.PRI_oPnlTop.BackgroundImageLayout = ImageLayout.Stretch;
            this.PRI_oPnlTop.BellShape = false;
            this.PRI_oPnlTop.BorderColor = Color.Empty;
            this.PRI_oPnlTop.Controls.Add(this.PRI_oLblTime);
            this.PRI_oPnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlTop.GradientColor1 = Color.FromArgb(64, 64, 64);
            this.PRI_oPnlTop.GradientColor2 = Color.FromArgb(17, 17, 17);
            this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlTop.ManualRepaint = false;
            this.PRI_oPnlTop.Name = "PRI_oPnlTop";
            this.PRI_oPnlTop.Size = new System.Drawing.Size(499, 32);
            this.PRI_oPnlTop.TabIndex = 0;
            // 
            // Entitlements
            // 
            this.ClientSize = new System.Drawing.Size(499, 562);
            this.Controls.Add(this.PRI_oPnlGrid);
            this.Controls.Add(this.PRI_oPnlTop);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.ForeColor = Color.White;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Entitlements";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Initializes event handlers, sets time
        /// </summary>
        private void FrmLoad(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Styling, data loading and event subscription happen here rather than in the
                // constructor, so they run when the form first loads.
                this.InitEvents();
                this.SetTime();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Populates Firm Exchanges
        /// </summary>
        private void PopulateFirmExch()
        {
            try
            {
                Xceed.Grid.DataRow xRow;
                string sKey;
                // The firm list defines the rows. SortedList reads its keys in sorted order, and
                // keys are unique, so each exchange gets exactly one row.
                System.Collections.SortedList oExchanges = EntitlementFirmInfo.PUB_oFirmExchanges;

                for (int j = 0, jlen = oExchanges.Count; j < jlen; j++)
                {
                    xRow = PRI_oGrid.DataRows.AddNew();
                    sKey = oExchanges.GetKey(j) as string;
                    xRow.Cells["Exchange"].Value = sKey;
                    // The new row's edit is committed before it is tagged and indexed in
                    // PRI_oTags.
                    xRow.EndEdit();
                    xRow.Tag = sKey;
                    PRI_oTags[sKey] = xRow;
                }
                // Leaves no row current after filling, so RowSelector_Paint draws no arrow at
                // startup.
                PRI_oGrid.CurrentRow = null;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);

            }
        }

        /// <summary>
        /// Populates User Exchanges
        /// </summary>
        private void PopulateUsrExch()
        {
            try
            {
                // Marks rows for the exchanges the user is entitled to. A user exchange with no
                // firm row in PRI_oTags is skipped, so a row is marked only when both lists
                // contain it.
                System.Collections.SortedList oUsrExchanges = EntitlementInfo.PUB_oExchanges;

                for (int j = 0, jlen = oUsrExchanges.Count; j < jlen; j++)
                {
                    string sKey = oUsrExchanges.GetKey(j) as string;
                    if (PRI_oTags.ContainsKey(sKey))
                    {
                        Xceed.Grid.DataRow oRow = PRI_oTags[sKey] as Xceed.Grid.DataRow;
                        // Opaque light green sets entitled rows apart from the LightYellow default
                        // that OnUserExchRemoved restores.
                        oRow.ForeColor = System.Drawing.Color.FromArgb(255,128,255, 128);
                        oRow.Cells["Entitlement"].Value = "Enabled";
                        // The stored value decides market depth. Convert.ToBoolean yields false
                        // for a null value, so depth is then blank while access still shows
                        // "Enabled".
                        if (System.Convert.ToBoolean(oUsrExchanges[sKey]))
                        {
                            oRow.Cells["Market Depth"].Value = "Enabled";
                        }
                        else
                        {
                            // Clearing the value matters when this runs again from OnExchAdded
                            // over rows that are already marked.
                            oRow.Cells["Market Depth"].Value = null;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Adds Entitlement
        /// </summary>
        private void OnUserExchAdded(string sExchange)
        {
            // Does for one exchange what PopulateUsrExch does for all, reading the depth flag from
            // the same shared list. An exchange without a firm row is ignored.
            try
            {

                System.Collections.SortedList oUsrExchanges = EntitlementInfo.PUB_oExchanges;
                if (PRI_oTags.ContainsKey(sExchange))
                {
                    Xceed.Grid.DataRow oRow = PRI_oTags[sExchange] as Xceed.Grid.DataRow;
                    oRow.ForeColor = System.Drawing.Color.FromArgb(255, 128, 255, 128);
                    oRow.Cells["Entitlement"].Value = "Enabled";
                    if (System.Convert.ToBoolean(oUsrExchanges[sExchange]))
                    {
                        oRow.Cells["Market Depth"].Value = "Enabled";
                    }
                    else
                    {
                        oRow.Cells["Market Depth"].Value = null;
                    }
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Remove Entitlement
        /// </summary>
        private void OnUserExchRemoved(string sExchange)
        {

            try
            {
                // Resets the row to the unentitled look but keeps it, because the firm still lists
                // the exchange; only OnExchRemoved deletes rows.
                if (PRI_oTags.ContainsKey(sExchange))
                {
                    Xceed.Grid.DataRow oRow = PRI_oTags[sExchange] as Xceed.Grid.DataRow;
                    oRow.ForeColor = System.Drawing.Color.LightYellow;
                    oRow.Cells["Entitlement"].Value = null;
                    oRow.Cells["Market Depth"].Value = null;
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Resets current row on mouse down
        /// </summary>
        private void Gd_MouseDown(object oSender, MouseEventArgs oArgs)
        {

            try
            {
                // Clearing both the row and the cell stops a click from leaving a current row,
                // which would otherwise get the arrow in RowSelector_Paint.
                PRI_oGrid.CurrentRow = null;
                PRI_oGrid.CurrentCell = null;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Closes form
        /// </summary>
        private void BnCloseClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Close disposes the form, and Dispose then clears PRI_oInstance.
                Close();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Refreshes the time label through SetTime.
        /// </summary>
        private void TmTick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                this.SetTime();
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void SetTime()
        {
            try
            {
                // Formats the current local time with the shared format, then appends the zone
                // text from StringTable.
                PRI_oLblTime.Text = System.DateTime.Now.ToString(PRI_sTimeFormat, PRI_oTimeFormatInfo) + StringTable.TIMEZONEPURE;
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        /// <summary>
        /// Adds a row for a firm exchange that has none yet and ignores duplicates. It then reruns
        /// PopulateUsrExch, so any user entitlement recorded before the firm added the exchange
        /// shows at once.
        /// </summary>
        private void OnExchAdded(string sExchange)
        {
            try
            {
                if (!PRI_oTags.ContainsKey(sExchange))
                {
                    Xceed.Grid.DataRow xRow = PRI_oGrid.DataRows.AddNew();
                    xRow.Cells["Exchange"].Value = sExchange;
                    xRow.EndEdit();
                    xRow.Tag = sExchange;
                    PRI_oTags[sExchange] = xRow;
                    PopulateUsrExch();
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);

            }
        }

        /// <summary>
        /// Removes the grid row and its PRI_oTags entry together, so later user events for this
        /// exchange find no row and do nothing.
        /// </summary>
        private void OnExchRemoved(string sExchange)
        {
            try
            {
                if (PRI_oTags.ContainsKey(sExchange))
                {
                    Xceed.Grid.DataRow xRow = PRI_oTags[sExchange] as Xceed.Grid.DataRow;
                    xRow.Remove();
                    PRI_oTags.Remove(sExchange);
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        #region PRIVATE OBJECTS
        /// <summary>
        /// Designer container, disposed in Dispose only when disposing is true and it is non-null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Created in InitCommonGrid and used by every grid method; it is null only if that method
        /// failed.
        /// </summary>
        private GridEx PRI_oGrid;
        private System.Windows.Forms.Button PRI_oBnClose;
        private PanelWithBorder PRI_oPnlBottom;
        private System.Windows.Forms.Label PRI_oLblTime;
        private PanelWithBorder PRI_oPnlGrid;
        private PanelWithBorder PRI_oPnlTop;

        /// <summary>
        /// Shared by all instances and set once in the static constructor.
        /// </summary>
        private static System.Globalization.DateTimeFormatInfo PRI_oTimeFormatInfo;
        /// <summary>
        /// Exchange key to its DataRow. Entries are added only with firm rows and removed only with
        /// them, which lets user events find rows without scanning the grid.
        /// </summary>
        private System.Collections.Hashtable PRI_oTags = new System.Collections.Hashtable();
        private PanelWithBorder PRI_oPnlDiv;
        private static string PRI_sTimeFormat;
        /// <summary>
        /// The one live panel, or null when none is open; set by ShowProfile and cleared by
        /// Dispose.
        /// </summary>
        private static Entitlements PRI_oInstance;

        #endregion
    }
}
