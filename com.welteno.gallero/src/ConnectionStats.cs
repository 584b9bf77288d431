/*
 * Shows a live table of telemetry samples (CPU, memory, latency, message and byte counts) in an
 * Xceed grid inside a Windows Forms window. The constructor builds the controls and the grid
 * columns. The Load handler registers the window with AppMain, styles the grid, fills it from
 * Telemetry.PUB_oMeters, subscribes to Telemetry.OnMetered and starts a one-second clock timer.
 * Each later sample arrives through OnMetered, is moved onto the UI thread and becomes one row
 * through AddRow. Dispose undoes the subscriptions, closing unregisters the window when Removable
 * is true, and most methods log exceptions through AppMain.PUB_oCommonFuns.addToLog instead of
 * rethrowing.
 */
namespace com.welteno.gallero
{
	using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
	using System.Reflection;
	using System.Windows.Forms;

	using Xceed.Grid;
	using Xceed.Utils.Collections;
    using Xceed.Grid.Collections;

	/// <summary>
	/// Window class deriving from Phoenix and implementing IAppWindow, so AppMain.AddWindow and
	/// AppMain.RemoveWindow can track it.
	/// </summary>
	[Serializable()]
	public class ConnectionStats : Phoenix, IAppWindow
	{
		#region Variables
		private IContainer components;
		/// <summary>
		/// Created in InitCommonGrid rather than in InitializeComponent, so it exists only after
		/// the constructor's second step has run.
		/// </summary>
		private GridEx PRI_oGrid;
		private ContextMenu PRI_oMnu;
		private MenuItem PRI_oMnuAssign;
		private MenuItem PRI_oMnuRemove;
		private Button PRI_oBnClose;
		private PanelWithBorder PRI_oPnlBottom;
        private System.Windows.Forms.Label PRI_oLblTime;
        /// <summary>
        /// Owned by the components container and ticking every 1000 ms into TmTick; it is started
        /// in FrmLoad and stopped in Dispose.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTm;
        private PanelWithBorder PRI_oPnlGrid;
        private PanelWithBorder PRI_oPnlTop;
        private System.Collections.Hashtable PRI_oTags = new System.Collections.Hashtable();
		/// <summary>
		/// Shared by every instance and set once in the static constructor; SetTime reads both
		/// fields on each tick.
		/// </summary>
		private static DateTimeFormatInfo PRI_oTimeFormatInfo;
		private static string PRI_sTimeFormat;
		/// <summary>
		/// Defaults to true; FrmClosed unregisters the window from AppMain only while this flag is
		/// set.
		/// </summary>
		private bool PRI_bRemovable = true;
		#endregion

        #region static constructor
        /// <summary>
        /// Runs once, before the first instance is created, so SetTime can rely on both static
        /// fields being set.
        /// </summary>
        static ConnectionStats()
        {
            try { 
                // A DateTimeFormatInfo built with new is culture-independent, so ddd and MMM give
                // English abbreviations on any machine. The designators change the tt output to
                // lowercase, so 14:15:00 renders as 02:15:00 pm.
                PRI_oTimeFormatInfo = new DateTimeFormatInfo();
                PRI_oTimeFormatInfo.AMDesignator = "am";
                PRI_oTimeFormatInfo.PMDesignator = "pm";
                // The trailing space separates the formatted time from the time zone text that
                // SetTime appends.
                PRI_sTimeFormat = "ddd, MMM dd, yyyy hh:mm:ss tt ";
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		// ------------------------------------------------------------------ //
		public static void ShowInfo()
		{
			// Each call creates a new instance. Show is modeless and returns at once, and the
			// remaining setup runs in FrmLoad once the window's handle exists.
			try {
				ConnectionStats frm;
				frm = new ConnectionStats();
				frm.Show();
				frm.BringToFront();
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// ------------------------------------------------------------------ //
		public ConnectionStats()
		{
			// The order matters. InitializeComponent creates PRI_oPnlGrid, which InitCommonGrid
			// adds the grid to, and InitGrid needs that grid. If an earlier step throws, the later
			// steps are skipped and the failure is only logged.
			try {
				InitializeComponent();
				InitCommonGrid();
				InitGrid();
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		// ------------------------------------------------------------------ //
		private void InitCommonGrid()
		{
			try {
                // The grid fills the panel placed between the top and bottom bars. The row
                // selector pane is hidden here, but StylizeGrid shows it again so the current-row
                // arrow can be painted.
                PRI_oGrid = new GridEx();
                PRI_oGrid.Dock = DockStyle.Fill;
                PRI_oGrid.BorderStyle = BorderStyle.None;
                PRI_oGrid.RowSelectorPane.Visible = false;
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        // ------------------------------------------------------------------ //
        private void InitGrid()
        {
            try {
                ColumnEx oColumn;
                // InitEvents, StylizeGrid and UnstylizeGrid all read FixedHeaderRows[0], so this
                // header row must be the first fixed header row added.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // Column captions also act as the keys for AddRow's Cells["..."] lookups, so
                // renaming a column means changing both places. Time must stay the first column
                // because InitEvents sorts on Columns[0] and left-aligns header cell 0.
                oColumn = new ColumnEx("Time");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.DataComparer = new CompareDate();
                oColumn.SortDirection = Xceed.Grid.SortDirection.Descending;
                oColumn.Width = 120;
                PRI_oGrid.Columns.Add(oColumn);

                // AddRow stores many of these values as formatted strings such as 1,234.5, so
                // their sort order depends on how CompareDecimal reads such text.
                oColumn = new ColumnEx("CPU Total (%)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 65;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("CPU Process (%)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Memory Process (MB)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Memory Free (GB)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Max Latency (µs)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Min Latency (µs)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Avg Latency (µs)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Time Offset (µs)");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Total Msgs");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Msg Rate");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Total Bytes");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 90;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Byte Rate");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Yellow LEDs");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 60;
                PRI_oGrid.Columns.Add(oColumn);

                // The three Msgs/SecN and SecN pairs are filled from indexes 0, 1 and 2 of the
                // sYRates and sYSecs arrays in AddRow.
                oColumn = new ColumnEx("Msgs/Sec1");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Sec1");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 30;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Msgs/Sec2");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Sec2");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 30;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Msgs/Sec3");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Sec3");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 30;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Msgs Buffered");
                oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.DataComparer = new CompareDecimal();
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // ------------------------------------------------------------------ //
        private void InitEvents()
		{
			// Called from FrmLoad after the handle exists, not from the constructor, and runs once
			// per window.
			try {
                // If the named resource stream is not found, the Bitmap constructor throws and the
                // rest of this method is skipped into the catch.
                Image oImage = new Bitmap(this.GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.jpg"));

                PRI_oGrid.BackColor = Color.Black;
                PRI_oGrid.ReadOnly = true;

				// The template is replaced before any handlers are attached, because the loop
				// below and StylizeGrid hook events on this template's cells.
				PRI_oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
				PRI_oGrid.DataRowTemplate.MinHeight = 20;
				PRI_oGrid.DataRowTemplate.CanBeSelected = false;
				PRI_oGrid.ReadOnly = true;
				foreach (Xceed.Grid.Cell oCell in PRI_oGrid.DataRowTemplate.Cells) {
					oCell.MouseEnter += new System.EventHandler(oCell_MouseEnter);
					oCell.MouseLeave += new System.EventHandler(oCell_MouseLeave);
				}
				// Columns[0] is Time because InitGrid added it first, so rows are ordered by time
				// from the start.
				PRI_oGrid.SortedColumns.Clear();
				PRI_oGrid.SortedColumns.Add(PRI_oGrid.Columns[0], false);
				// The header cells are adjusted only after Init; the loop below then aligns header
				// cell 0 to the left and the rest to the right, matching the alignment of their
				// data columns.
				PRI_oGrid.Init();
				ColumnManagerRow oMgrRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
				oMgrRow.Font = new Font(oMgrRow.Font, FontStyle.Bold);
				for (int i = 0; i < oMgrRow.Cells.Count; i++) {
					ColumnManagerCell oMgrCell = oMgrRow.Cells[i] as ColumnManagerCell;
					oMgrCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
					if (i == 0) {
						oMgrCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
					} else {
						oMgrCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					}
				}
				// Runs last so its colours and fonts override the earlier settings.
				StylizeGrid(PRI_oGrid);
			}
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		// ------------------------------------------------------------------ //
		private void oCell_MouseLeave(object oSender, EventArgs oArgs)
		{
		}
		
		// ------------------------------------------------------------------ //
		private void oCell_MouseEnter(object oSender, EventArgs oArgs)
		{
		}
		
		// ------------------------------------------------------------------ //
		private void UnstylizeGrid(GridEx oGrid)
		{
			// Detaches the two row-selector paint handlers that StylizeGrid attached. Removing
			// with a new delegate works because delegates compare equal when target and method
			// match. It is called from Dispose with PRI_oGrid, which is the grid the header row is
			// read from.
			try { 
				MgrRow oMgrRow = PRI_oGrid.FixedHeaderRows[0] as MgrRow;
				oGrid.DataRowTemplate.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint);
				oMgrRow.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint2);
			}
			catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		// ------------------------------------------------------------------ //
		private void StylizeGrid(GridEx oGrid)
		{
			// Sets the dark look: a bold font, a black background, light-yellow data text, grey
			// 51,51,51 grid lines, and sky-blue header text.
			try {
                oGrid.Font = new Font(this.Font, FontStyle.Bold);
                oGrid.BackColor = Color.Black;
                oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
                oGrid.VtLine = true;
                oGrid.HzLine = true;
                PRI_oGrid.VtFreq = 1;
                PRI_oGrid.HzFreq = 1;
                oGrid.CustomRowThumb = true;
                oGrid.DataRowTemplate.CanBeSelected = false;
                oGrid.RowSelectorPane.BackColor = oGrid.BackColor;
                // Shows the pane again after InitCommonGrid hid it, so RowSelector_Paint has space
                // to draw the current-row arrow.
                oGrid.RowSelectorPane.Visible = true;

				MgrRow oMgrRow = oGrid.FixedHeaderRows[0] as MgrRow;
				oMgrRow.Height = 30;
				oMgrRow.SetNewTheme(true);
				
				// The same two handlers are removed in UnstylizeGrid during Dispose, and the pair
				// must stay in step.
				oGrid.DataRowTemplate.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
				oMgrRow.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);
				foreach (ColumnManagerCell oMgrCell in oMgrRow.Cells) {
					oMgrCell.ForeColor = Color.SkyBlue;
				}
				// The foreach casts each template cell to CustomDataCell; a cell of any other type
				// throws, and the catch then skips attaching handlers to the remaining cells.
				foreach (CustomDataCell oDataCell in oGrid.DataRowTemplate.Cells) {
					oDataCell.Paint += new GridPaintEventHandler(oCell_Paint);
				}
			}
			catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        // ------------------------------------------------------------------ //
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            // Draws a 1-pixel vertical line at the left edge of each cell in the first visible
            // column, in VtColor, so the leftmost column also gets a border line.
            try {
                Cell oCell = oSender as Cell;

                // If the sender is not a Cell, oCell is null, and the resulting exception is
                // caught and logged.
                if (PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0) {
                    using (SolidBrush dtBrs = new SolidBrush(PRI_oGrid.VtColor)) {
                        oArgs.Graphics.FillRectangle(dtBrs, 0, 0, 1, oCell.Bounds.Height);
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		// ------------------------------------------------------------------ //
		private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
		{
			// Paints the header row's selector area in the grid's back colour. The rectangle
			// starts at y = -2 and is 4 pixels taller than the client area, so it covers both
			// edges.
			try {
                System.Drawing.Rectangle oArea;
				using (Brush oBrush = new SolidBrush(PRI_oGrid.BackColor)) {
				oArea = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
				oArgs.Graphics.FillRectangle(oBrush, oArea);
				}
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// ------------------------------------------------------------------ //
		private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			// Clears the selector area of a data row and, for the current row only, draws a
			// gradient arrow pointing right.
			try {
                oArgs.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                System.Drawing.Rectangle oArea;
				RowSelector oRowSelector = oSender as RowSelector;
				DataRow oRow = oRowSelector.Row as DataRow;
				using (Brush oBrush1 = new SolidBrush(PRI_oGrid.BackColor)) {
				// The rectangle is widened to the left and padded 2 pixels above and below, so no
				// edge of the default selector shows.
				oArea = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
				oArgs.Graphics.FillRectangle(oBrush1, oArea);
				}
				if (oRow.IsCurrent) {
					// For a 20 by 20 selector, this gives a gradient box at (-1, 0) that is 10
					// wide and 20 high. The triangle below then has its points at (2,2), (14,10)
					// and (2,18).
					oArea = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
					using (LinearGradientBrush oGradient = new LinearGradientBrush(oArea, Color.Yellow, PRI_oGrid.BackColor, 90f)) {
					// Shapes the vertical yellow-to-background blend as a bell centred halfway
					// down the arrow.
					oGradient.SetSigmaBellShape(0.5f, 0.5f);
					oArgs.Graphics.FillPolygon(oGradient, new Point[] { new Point(2, 2), new Point(oArgs.ClientRectangle.Width - 6, (int)(oArgs.ClientRectangle.Height / 2.0)), new Point(2, oArgs.ClientRectangle.Height - 2)});
					}
				}
			}
			catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		// ------------------------------------------------------------------ //
		private void OnMetered(Telemetry.Meters oMeters)
		{
			// Handler for the static Telemetry.OnMetered event, subscribed in FrmLoad and removed
			// in Dispose.
			try
			{
				// When raised off the UI thread, it posts itself back with BeginInvoke and returns
				// without waiting. On the UI thread, InvokeRequired is false and the sample goes
				// to AddRow.
				if (InvokeRequired) { BeginInvoke(new Action<Telemetry.Meters>(OnMetered), oMeters); return; };
				
				AddRow(oMeters);
			}
			catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// ------------------------------------------------------------------ //
		protected override void Dispose( bool bDisposing )
		{
			// Stops the timer before the controls go away, so TmTick no longer writes to the
			// label.
			try {
                PRI_oTm.Stop();
                UnstylizeGrid(PRI_oGrid);
                // The event is static, so without this removal it would keep the window reachable
                // and keep delivering samples to it after disposal.
                Telemetry.OnMetered -= OnMetered;

                if (bDisposing && components != null) {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		// ------------------------------------------------------------------ //
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionStats));
            this.PRI_oMnu = new System.Windows.Forms.ContextMenu();
            this.PRI_oMnuAssign = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuRemove = new System.Windows.Forms.MenuItem();
            this.PRI_oTm = new System.Windows.Forms.Timer(this.components);
            this.PRI_oPnlGrid = new gallero.PanelWithBorder();
            this.PRI_oPnlTop = new gallero.PanelWithBorder();
            this.PRI_oLblTime = new System.Windows.Forms.Label();
            this.PRI_oPnlBottom = new gallero.PanelWithBorder();
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oMnu
            // 
            this.PRI_oMnu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuAssign,
            this.PRI_oMnuRemove});
            // 
            // PRI_oMnuAssign
            // 
            this.PRI_oMnuAssign.Index = 0;
            this.PRI_oMnuAssign.Text = "Enable Entitlement";
            // 
            // PRI_oMnuRemove
            // 
            this.PRI_oMnuRemove.Index = 1;
            this.PRI_oMnuRemove.Text = "Remove Entitlement";
            // 
            // PRI_oTm
            // 
            this.PRI_oTm.Interval = 1000;
            this.PRI_oTm.Tick += new System.EventHandler(this.TmTick);
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Angle = 90;
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlGrid.BellShape = false;
            this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 32);
            this.PRI_oPnlGrid.ManualRepaint = false;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(1521, 468);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Angle = 90;
            this.PRI_oPnlTop.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlTop.BackgroundImage")));
            this.PRI_oPnlTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlTop.BellShape = false;
            this.PRI_oPnlTop.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlTop.Controls.Add(this.PRI_oLblTime);
            this.PRI_oPnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlTop.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPnlTop.GradientColor2 = System.Drawing.Color.Black;
            this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlTop.ManualRepaint = false;
            this.PRI_oPnlTop.Name = "PRI_oPnlTop";
            this.PRI_oPnlTop.Size = new System.Drawing.Size(1521, 32);
            this.PRI_oPnlTop.TabIndex = 1;
            // 
            // PRI_oLblTime
            // 
            this.PRI_oLblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblTime.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTime.ForeColor = System.Drawing.Color.DimGray;
            this.PRI_oLblTime.Location = new System.Drawing.Point(1277, 6);
            this.PRI_oLblTime.Name = "PRI_oLblTime";
            this.PRI_oLblTime.Size = new System.Drawing.Size(236, 16);
            this.PRI_oLblTime.TabIndex = 1;
            this.PRI_oLblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Angle = 90;
            this.PRI_oPnlBottom.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlBottom.BackgroundImage")));
            this.PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlBottom.BellShape = false;
            this.PRI_oPnlBottom.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnClose);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlBottom.GradientColor1 = System.Drawing.Color.Black;
            this.PRI_oPnlBottom.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 500);
            this.PRI_oPnlBottom.ManualRepaint = false;
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(1521, 34);
            this.PRI_oPnlBottom.TabIndex = 2;
            this.PRI_oPnlBottom.Visible = false;
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Location = new System.Drawing.Point(1451, 5);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(64, 24);
            this.PRI_oBnClose.TabIndex = 2;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // ConnectionStats
            // 
            this.ClientSize = new System.Drawing.Size(1521, 534);
            this.Controls.Add(this.PRI_oPnlGrid);
            this.Controls.Add(this.PRI_oPnlTop);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionStats";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection Stats";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmClosed);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #region public boolean Removable
        /// <summary>
        /// Read only by FrmClosed; setting it to false keeps the window registered with AppMain
        /// after it closes.
        /// </summary>
        public bool Removable
		{
			get { return PRI_bRemovable; }
			set { PRI_bRemovable = value; }
		}
		#endregion
			
		// ------------------------------------------------------------------ //
		private void FrmLoad(object oSender, System.EventArgs oArgs)
		{
			// Registers with AppMain, styles the grid and shows the clock at once instead of after
			// the first 1000 ms tick. It then loads the stored history and only then subscribes to
			// live samples and starts the timer.
			try
			{
				AppMain.AddWindow(this);
				InitEvents();
				SetTime();
				doPopulate();
				Telemetry.OnMetered += OnMetered;
				PRI_oTm.Start();
			}
			catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		// ------------------------------------------------------------------ //
		private void AddRow(Telemetry.Meters oData)
		{
			try
			{
				// Remembers whether the most recently added row in DataRows is the first visible
				// row, which needs at least two rows. Only in that case is the new row scrolled
				// into view. Any failure in this check is swallowed and leaves the flag false.
				bool bScrolling = false;
				try
				{
					if (PRI_oGrid.DataRows.Count >= 2 && PRI_oGrid.FirstVisibleRow == PRI_oGrid.DataRows[PRI_oGrid.DataRows.Count - 1]) {
						bScrolling = true;
					}
				}
				catch
				{
				}

				// The row stays in edit mode until EndEdit below.
				DataRow oNewRow = PRI_oGrid.DataRows.AddNew();

				// The time comes from AppMain.GetDateTimeFromBOE. The CPU values, Memory Free and
				// Yellow LEDs are stored as the raw strings from the sample.
				oNewRow.Cells["Time"].Value                         = AppMain.GetDateTimeFromBOE(oData.sSboe);
				oNewRow.Cells["CPU Total (%)"].Value                = oData.sCPU_Tot;
				oNewRow.Cells["CPU Process (%)"].Value              = oData.sCPU_Proc;
				// double.Parse uses the current culture, and N1 adds group separators, so 1234.56
				// becomes 1,234.6 under an English culture. A null or malformed string throws,
				// which skips the remaining cells and EndEdit and goes to the catch.
				oNewRow.Cells["Memory Process (MB)"].Value         = double.Parse(oData.sRAM_Proc).ToString("N1");
				oNewRow.Cells["Memory Free (GB)"].Value             = oData.sRAM_Avbl;
				oNewRow.Cells["Max Latency (µs)"].Value             = double.Parse(oData.sMaxLatency).ToString("N0");
				oNewRow.Cells["Min Latency (µs)"].Value             = double.Parse(oData.sMinLatency).ToString("N0");
				oNewRow.Cells["Avg Latency (µs)"].Value             = double.Parse(oData.sLatency).ToString("N0");
				oNewRow.Cells["Time Offset (µs)"].Value             = double.Parse(oData.sOffset).ToString("N0");
				oNewRow.Cells["Total Msgs"].Value                   = double.Parse(oData.sLatencyMsgs).ToString("N0");
				oNewRow.Cells["Msg Rate"].Value                     = double.Parse(oData.sMsgRate).ToString("N1");
				oNewRow.Cells["Total Bytes"].Value                  = double.Parse(oData.sBytes).ToString("N0");
				oNewRow.Cells["Byte Rate"].Value                    = double.Parse(oData.sByteRate).ToString("N1");
				oNewRow.Cells["Yellow LEDs"].Value                  = oData.sYCount;
				oNewRow.Cells["Msgs Buffered"].Value                = double.Parse(oData.sYBuffered).ToString("N0");

                // When either array is null, the six Msgs/Sec and Sec cells stay empty. Each array
                // needs at least three elements, or the index throws.
                if (oData.sYRates != null && oData.sYSecs != null)
                {
                    oNewRow.Cells["Msgs/Sec1"].Value = double.Parse(oData.sYRates[0]).ToString("N0");
                    oNewRow.Cells["Sec1"].Value = oData.sYSecs[0];

                    oNewRow.Cells["Msgs/Sec2"].Value = double.Parse(oData.sYRates[1]).ToString("N0");
                    oNewRow.Cells["Sec2"].Value = oData.sYSecs[1];

                    oNewRow.Cells["Msgs/Sec3"].Value = double.Parse(oData.sYRates[2]).ToString("N0");
                    oNewRow.Cells["Sec3"].Value = oData.sYSecs[2];
                }
				oNewRow.EndEdit();
				// Scrolls only after EndEdit, so the committed row is the one brought into view.
				if (bScrolling) {
					oNewRow.BringIntoView();
				}
			}
			catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        // ------------------------------------------------------------------ //
        private void doPopulate()
        {
            // Reloads all stored samples from Telemetry.PUB_oMeters in one batch. Unlike
            // OnMetered, it uses the blocking Invoke when called off the UI thread.
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new Action(doPopulate));
                    return;
                }

                // Without a window handle the method returns and leaves the grid empty; FrmLoad
                // calls it from the Load event.
                if (!this.IsHandleCreated) {
                    return;
                }

                // BeginInit batches the additions, and clearing the sort keeps each AddRow from
                // re-sorting. The Time sort is restored after EndInit.
                PRI_oGrid.BeginInit();
                PRI_oGrid.SortedColumns.Clear();

                for (int i = 0; i < Telemetry.PUB_oMeters.Count; i++) {
                    AddRow(Telemetry.PUB_oMeters[i]);
                }
                PRI_oGrid.EndInit();
                PRI_oGrid.SortedColumns.Add("Time", false);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Ends the batch on failure as well, so the grid is not left in initialization
                // mode.
                PRI_oGrid.EndInit();
            }
        }

		// ------------------------------------------------------------------ //
		private void BnCloseClick(object oSender, EventArgs oArgs)
		{
			// The Close button sits on PRI_oPnlBottom, which InitializeComponent creates hidden.
			try {
                Close();
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// ------------------------------------------------------------------ //
		private void TmTick(object oSender, EventArgs oArgs)
		{
			// A Windows Forms timer ticks on the UI thread, so SetTime can update the label
			// directly every 1000 ms.
			try {
                SetTime();
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// ------------------------------------------------------------------ //
		private void SetTime()
		{
			try {
				// Local time in the shared format, followed by StringTable.TIMEZONEPURE, which
				// goes after the format's trailing space.
				PRI_oLblTime.Text = DateTime.Now.ToString(PRI_sTimeFormat, PRI_oTimeFormatInfo) + StringTable.TIMEZONEPURE;
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		// ------------------------------------------------------------------ //
		private void FrmClosed(object oSender, FormClosedEventArgs oArgs)
		{
			// Pairs with AppMain.AddWindow in FrmLoad; when Removable is false, the window stays
			// in AppMain's list.
			try {
				if (PRI_bRemovable) {
					AppMain.RemoveWindow(this);
				}
			} catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// ------------------------------------------------------------------ //
		public void RemoveBeforeCloseHandler()
		{
		}
	}
}
