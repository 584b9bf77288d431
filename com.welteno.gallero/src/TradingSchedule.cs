/*
 * Shows a trading schedule for one market record in a dark-styled grid, with a clock label that
 * updates every second. When the form loads, FrmLoad registers the window, styles the grid, starts
 * the clock and sends a request that names this form as its callback. Each reply goes to notify:
 * HandleData buffers data messages in PRI_oSch. When doInitialCheck returns -1, HandleDataFinish
 * moves to the UI thread, fills and sorts the grid, and greys out repeated day labels. Dispose
 * stops the clock, detaches the row-selector paint handlers and withdraws any outstanding request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Collections;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero
{
	[Serializable()]
	public class TradingSchedule : Phoenix, IAppWindow, RqCb
	{
		private System.ComponentModel.IContainer components;
		private GridEx PRI_oGrid;
		private ContextMenu PRI_oMnu;
		private MenuItem PRI_oMnuAssign;
		private MenuItem PRI_oMnuRemove;
		private CustomButton PRI_oBnClose;
		private PanelWithBorder PRI_oPnlBottom;
		private Label PRI_oLblTime;
		private Timer PRI_oTm;
		private PanelWithBorder PRI_oPnlGrid;
		private PanelWithBorder PRI_oPnlTop;
		/// <summary>
		/// Shared by every instance, so SetTime and the Scheduled Day column both show lowercase
		/// am/pm designators.
		/// </summary>
		private static System.Globalization.DateTimeFormatInfo PRI_oTimeFormatInfo;
		private static string PRI_sTimeFormat;

		/// <summary>
		/// If a step here throws, the exception is logged and the remaining static fields stay
		/// unset.
		/// </summary>
		static TradingSchedule()
		{
			try
			{
				PRI_oTimeFormatInfo = new System.Globalization.DateTimeFormatInfo();
				PRI_oTimeFormatInfo.AMDesignator = "am";
				PRI_oTimeFormatInfo.PMDesignator = "pm";
				PRI_sTimeFormat = "ddd, MMM dd, yyyy hh:mm:ss tt ";
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private System.Collections.Hashtable PRI_oTags = new System.Collections.Hashtable();
		/// <summary>
		/// FrmClosed unregisters the window from AppMain only while this is true.
		/// </summary>
		private bool PRI_bRemovable = true;
		public bool Removable
		{
			get { return PRI_bRemovable; }
			set { PRI_bRemovable = value; }
		}
		
		/// <summary>
		/// HandleData adds to this buffer across several notify calls, and HandleDataFinish reads
		/// it to build the grid.
		/// </summary>
		private List<Schedule> PRI_oSch = new List<Schedule>();
		
		public TradingSchedule()
		{
			try
			{
				this.InitializeComponent();
				InitCommonGrid();
				InitGrid();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private string PRI_sToken;
		private com.prideren.omne.om.OMRequest PRI_oRequest;

		/// <summary>
		/// The token is the key looked up in AppMain.PUB_oMarketStore; the parameterless
		/// constructor leaves it null, so GetData sends no request.
		/// </summary>
		public TradingSchedule(string sToken)
		{
			try
			{
				this.InitializeComponent();
				InitCommonGrid();
				InitGrid();

				PRI_sToken = sToken;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns quietly when the token is missing or not in the store. Otherwise it sets the
		/// title from field 75 and sends a request whose two parameters are the value of field 75
		/// under key 54050 and the text "55126" under key 20103. The request handle is kept in
		/// PRI_oRequest so Dispose can withdraw it.
		/// </summary>
		private void GetData()
		{
			try
			{
				MarketRecord oRec;
				if (PRI_sToken == null || !AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oRec))
					return;
				this.Text = "Trading Schedule for " + oRec.Get(75);

				OmneRequestInfo oOmneReq;
				OmneRequestParams oParam;

				oOmneReq = new OmneRequestInfo();
				oOmneReq.PUB_sRequestName = "mrv_mtsmm_show_tree_koi";

				oParam = new OmneRequestParams();
				oParam.PUB_iMnmIdKey = 54050;
				oParam.PUB_sValue = oRec.Get(75);
				oOmneReq.PUB_oRequestParams.Add(oParam);

				oParam = new OmneRequestParams();
				oParam.PUB_iMnmIdKey = 20103;
				oParam.PUB_sValue = 55126.ToString();
				oOmneReq.PUB_oRequestParams.Add(oParam);

				AppMain.PUB_oOmneConn.putBRDRequest(oOmneReq, this, null, out PRI_oRequest);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Called once per reply message. A check result of 0 withdraws the request and builds
		/// nothing, -1 withdraws it and builds the grid from the buffered rows, and any other value
		/// is treated as a data row. No thread switch happens here because HandleDataFinish does
		/// its own marshalling.
		/// </summary>
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				string sMessage;
				int iReturn = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMessage);

				if (iReturn == 0)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					return;
				}
				else if (iReturn == -1)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					HandleDataFinish();
					return;
				}

				HandleData(oMnm);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A message is skipped silently unless fields 16, 55127 and 55126 are all present; only
		/// the first occurrence of each field is read.
		/// </summary>
		private void HandleData(OMNM oMnm)
		{
			try
			{
				if (oMnm.OMgetFieldCount(16) == 0 ||
						oMnm.OMgetFieldCount(55127) == 0 ||
						oMnm.OMgetFieldCount(55126) == 0)
				{
					return;
				}

				Schedule oData = new Schedule();
				oData.sMarketMode = oMnm.OMgetDataString(55127, 0);
				oData.sTradeDate = oMnm.OMgetDataString(16, 0);
				oData.sSsboe = oMnm.OMgetDataString(55126, 0);
				
				PRI_oSch.Add(oData);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void HandleDataFinish()
		{
			try
			{
				// If called off the UI thread, it reposts itself with BeginInvoke and returns; the
				// grid work then runs on the UI thread.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new Action(HandleDataFinish));
					return;
				}

				// Without a window handle the buffered rows are left in PRI_oSch and nothing is
				// shown.
				if (!this.IsHandleCreated)
				{
					return;
				}

				// Sorting is cleared before the rows are added inside BeginInit/EndInit. The grid
				// is then sorted on the hidden Trade Date column, with the hidden Scheduled Time
				// column as a tiebreaker; both use CompareDate.
				this.PRI_oGrid.SortedColumns.Clear();
				PRI_oGrid.BeginInit();
				for (int i = 0; i < PRI_oSch.Count; i++)
				{
					AddRow(PRI_oSch[i]);
				}

				PRI_oGrid.SortedColumns.Add("Trade Date", false);
				PRI_oGrid.SortedColumns.Add("Scheduled Time", false);

				PRI_oGrid.EndInit();
				
				// Walks the rows in sorted order and greys every Trade Day label that equals the
				// label just before it. With labels A, A, B, only the second row turns grey.
				// Because sMark starts null, a first row whose label stayed null also turns grey.
				ReadOnlyDataRowList oList = PRI_oGrid.GetSortedDataRows(true);
				string sMark = null;
				string sDay = null;
				foreach (Xceed.Grid.DataRow oRow in oList)
				{
					sDay = oRow.Cells["Trade Day"].Value as string;
					if (sDay == sMark)
					{
						oRow.Cells["Trade Day"].ForeColor = Color.DimGray;
					}
					else
					{
						sMark = sDay;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				// Closes the BeginInit batch that an exception inside the loop may have left open.
				PRI_oGrid.EndInit();
			}
		}

		/// <summary>
		/// Must run after InitializeComponent, because it adds the grid to PRI_oPnlGrid, which that
		/// method creates.
		/// </summary>
		private void InitCommonGrid()
		{
			try
			{
				PRI_oGrid = new GridEx();
				PRI_oGrid.Dock = DockStyle.Fill;
				PRI_oGrid.BorderStyle = BorderStyle.None;
				PRI_oGrid.RowSelectorPane.Visible = false;
				PRI_oPnlGrid.Controls.Add(PRI_oGrid);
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
				// The header row is added first so that InitEvents and StylizeGrid find it at
				// FixedHeaderRows[0].
				PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

				// The visible "Trade Day" column, titled "Trade Date", shows the formatted label.
				// The hidden "Trade Date" column holds the raw yyyyMMdd text and serves as the
				// sort key.
				ColumnEx oColDay = new ColumnEx("Trade Day");
				oColDay.Title = "Trade Date";
				oColDay.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				oColDay.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColDay.Width = 100;
				PRI_oGrid.Columns.Add(oColDay);

				oColDay = new ColumnEx("Trade Date");
				oColDay.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				oColDay.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				oColDay.DataComparer = new CompareDate();
				oColDay.SortDirection = Xceed.Grid.SortDirection.Descending;
				oColDay.Visible = false;
				oColDay.DefaultVisibility = false;
				oColDay.Width = 100;
				PRI_oGrid.Columns.Add(oColDay);

				// Hidden column holding the value from GetDateTimeFromBOE; it is used only as the
				// second sort key.
				oColDay = new ColumnEx("Scheduled Time");
				oColDay.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				oColDay.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				oColDay.DataComparer = new CompareDate();
				oColDay.SortDirection = Xceed.Grid.SortDirection.Descending;
				oColDay.Visible = false;
				oColDay.DefaultVisibility = false;
				oColDay.Width = 150;
				PRI_oGrid.Columns.Add(oColDay);

				oColDay = new ColumnEx("Scheduled Day");
				oColDay.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				oColDay.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColDay.Width = 150;
				PRI_oGrid.Columns.Add(oColDay);

				oColDay = new ColumnEx("Market Mode");
				oColDay.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				oColDay.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				oColDay.Width = 120;
				PRI_oGrid.Columns.Add(oColDay);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Run from FrmLoad. The data row template and its cell mouse handlers must be set before
		/// PRI_oGrid.Init. After that the header cells are aligned, first cell left and the rest
		/// right, but StylizeGrid then centres them all.
		/// </summary>
		private void InitEvents()
		{
			try
			{
				System.Drawing.Image tempImage = new Bitmap(this.GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.jpg"));
				PRI_oGrid.BackColor = Color.Black;
				PRI_oGrid.ReadOnly = true;

				PRI_oGrid.DataRowTemplate = new CustomDataRow();
				PRI_oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
				PRI_oGrid.DataRowTemplate.MinHeight = 22;
				PRI_oGrid.DataRowTemplate.CanBeSelected = false;

				PRI_oGrid.ReadOnly = true;
				foreach (Xceed.Grid.Cell cell in PRI_oGrid.DataRowTemplate.Cells)
				{
					cell.MouseEnter += new EventHandler(oCell_MouseEnter);
					cell.MouseLeave += new EventHandler(oCell_MouseLeave);
				}

				PRI_oGrid.Init();

				ColumnManagerRow mgrRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
				mgrRow.Font = new Font(mgrRow.Font, FontStyle.Bold);
				for (int i = 0; i < mgrRow.Cells.Count; i++)
				{
					ColumnManagerCell cell = mgrRow.Cells[i] as ColumnManagerCell;
					cell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;

					if (i == 0)
						cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
					else
						cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				}
				StylizeGrid(PRI_oGrid);

				ColumnEx oCol = PRI_oGrid.Columns["Scheduled Time"] as ColumnEx;
				if (oCol != null)
				{
					oCol.Title = "Scheduled Time" + StringTable.TIMEZONE;
					oCol.BaseText = "Scheduled Time";
					oCol.AdditionalText = StringTable.TIMEZONE;
				}

				// The visible Scheduled Day column gets the same "Scheduled Time" title and time
				// zone text as the hidden column it displays.
				oCol = PRI_oGrid.Columns["Scheduled Day"] as ColumnEx;
				if (oCol != null)
				{
					oCol.Title = "Scheduled Time" + StringTable.TIMEZONE;
					oCol.BaseText = "Scheduled Time";
					oCol.AdditionalText = StringTable.TIMEZONE;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		void oCell_MouseLeave(object oSender, EventArgs oArgs)
		{
		}

		void oCell_MouseEnter(object oSender, EventArgs oArgs)
		{
		}

		/// <summary>
		/// Detaches the two row-selector paint handlers that StylizeGrid attached, but only when
		/// the header row is an MgrRow.
		/// </summary>
		private void UnstylizeGrid(GridEx oGrid)
		{
			try
			{
				MgrRow oRow = PRI_oGrid.FixedHeaderRows[0] as MgrRow;
				if (oRow != null)
				{
					oGrid.DataRowTemplate.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint);
					oRow.RowSelector.Paint -= new GridPaintEventHandler(RowSelector_Paint2);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lines are drawn after every row and column in grey (51, 51, 51). The row selector pane,
		/// hidden in InitCommonGrid, is shown again so that RowSelector_Paint can draw the
		/// current-row marker.
		/// </summary>
		private void StylizeGrid(GridEx oGrid)
		{
			try
			{
				oGrid.Font = new Font(this.Font, FontStyle.Bold);
				oGrid.BackColor = Color.Black;
				oGrid.DataRowTemplate.ForeColor = Color.LightYellow;
				
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Transparent;
				oGrid.VtColor = oGrid.HzColor = Color.FromArgb(51, 51, 51);
				oGrid.VtLine = true;
				oGrid.HzLine = true;
				PRI_oGrid.VtFreq = PRI_oGrid.HzFreq = 1;

				oGrid.CustomRowThumb = true;
				oGrid.DataRowTemplate.CanBeSelected = false;

				oGrid.RowSelectorPane.BackColor = oGrid.BackColor;
				oGrid.RowSelectorPane.Visible = true;

				MgrRow oRow = oGrid.FixedHeaderRows[0] as MgrRow;
				oRow.Height = 30;
				oRow.SetNewTheme(true);

				oGrid.DataRowTemplate.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
				oRow.RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint2);

				foreach (Xceed.Grid.ColumnManagerCell c in oRow.Cells)
				{
					c.ForeColor = Color.SkyBlue;
					c.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				}

				foreach (CustomDataCell oCell in oGrid.DataRowTemplate.Cells)
				{
					oCell.Paint += new GridPaintEventHandler(oCell_Paint);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// When vertical lines are on, paints a 1-pixel line in VtColor down the left edge of each
		/// cell in the first visible column.
		/// </summary>
		void oCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
		{
			try
			{
				Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;

				if (PRI_oGrid.VtLine && oCell.ParentColumn.VisibleIndex == 0)
				{
					using (SolidBrush myBrush = new SolidBrush(PRI_oGrid.VtColor))
					{
						oArgs.Graphics.FillRectangle(myBrush, 0, 0, 1, oCell.Bounds.Height);
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Fills the header's row selector with the grid background. The rectangle starts 2 pixels
		/// above and ends 2 pixels below the client area, so the edges are covered too.
		/// </summary>
		void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				System.Drawing.Rectangle myRectangle;
				System.Drawing.Brush myBrush = new SolidBrush(PRI_oGrid.BackColor);
				myRectangle = new Rectangle(0, -2,
						oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);

				oArgs.Graphics.FillRectangle(myBrush, myRectangle);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Clears the selector area with the background colour, then draws a right-pointing
		/// triangle on the current row only. For a 20×22 selector, the triangle points are (2,2),
		/// (14,11) and (2,20). It is filled with a vertical gradient from yellow to the background
		/// over a 10-pixel-wide rectangle, with a bell shape peaking halfway along.
		/// </summary>
		void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias; 
				Xceed.Grid.RowSelector oSel = oSender as Xceed.Grid.RowSelector;
				Xceed.Grid.DataRow oRow = oSel.Row as Xceed.Grid.DataRow;

				System.Drawing.Brush myBrush = new SolidBrush(PRI_oGrid.BackColor);
				System.Drawing.Rectangle myRectangle = new Rectangle(-2, -2,
						oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
				oArgs.Graphics.FillRectangle(myBrush, myRectangle);
				
				if (oRow.IsCurrent)
				{
					myRectangle = new Rectangle(-1, 0,
						(int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);

					LinearGradientBrush myGradient = new System.Drawing.Drawing2D.LinearGradientBrush(myRectangle,
						Color.Yellow, PRI_oGrid.BackColor, 90);
					myGradient.SetSigmaBellShape((float)0.5, (float)0.5);
					oArgs.Graphics.FillPolygon(myGradient, new Point[] {
                    new Point(2, 2), new Point(oArgs.ClientRectangle.Width - 6, (int)(oArgs.ClientRectangle.Height / 2.0)),
                    new Point(2, oArgs.ClientRectangle.Height - 2)});
				}
            }
            catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				PRI_oTm.Stop();
				UnstylizeGrid(PRI_oGrid);
				// Withdraws the outstanding request so that no further replies reach notify after
				// disposal.
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
				}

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradingSchedule));
			this.PRI_oMnu = new System.Windows.Forms.ContextMenu();
			this.PRI_oMnuAssign = new System.Windows.Forms.MenuItem();
			this.PRI_oMnuRemove = new System.Windows.Forms.MenuItem();
			this.PRI_oTm = new System.Windows.Forms.Timer(this.components);
			this.PRI_oPnlGrid = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oPnlTop = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oLblTime = new System.Windows.Forms.Label();
			this.PRI_oPnlBottom = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oBnClose = new com.welteno.gallero.CustomButton();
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
			this.PRI_oPnlGrid.Size = new System.Drawing.Size(414, 474);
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
			this.PRI_oPnlTop.Size = new System.Drawing.Size(414, 32);
			this.PRI_oPnlTop.TabIndex = 1;
			// 
			// PRI_oLblTime
			// 
			this.PRI_oLblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oLblTime.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblTime.ForeColor = System.Drawing.Color.DimGray;
			this.PRI_oLblTime.Location = new System.Drawing.Point(170, 6);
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
			this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 506);
			this.PRI_oPnlBottom.ManualRepaint = false;
			this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
			this.PRI_oPnlBottom.Size = new System.Drawing.Size(414, 38);
			this.PRI_oPnlBottom.TabIndex = 2;
			// 
			// PRI_oBnClose
			// 
			this.PRI_oBnClose.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.PRI_oBnClose.BackColor = System.Drawing.Color.DodgerBlue;
			this.PRI_oBnClose.FlatStyle = false;
			this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oBnClose.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnClose.Location = new System.Drawing.Point(176, 7);
			this.PRI_oBnClose.Name = "PRI_oBnClose";
			this.PRI_oBnClose.Operation = null;
			this.PRI_oBnClose.RoundCorners = com.welteno.gallero.Corners.All;
			this.PRI_oBnClose.Size = new System.Drawing.Size(64, 24);
			this.PRI_oBnClose.TabIndex = 2;
			this.PRI_oBnClose.Text = "&Close";
			this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
			// 
			// TradingSchedule
			// 
			this.ClientSize = new System.Drawing.Size(414, 544);
			this.Controls.Add(this.PRI_oPnlGrid);
			this.Controls.Add(this.PRI_oPnlTop);
			this.Controls.Add(this.PRI_oPnlBottom);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TradingSchedule";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Trading Schedule";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmClosed);
			this.Load += new System.EventHandler(this.FrmLoad);
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Order matters. SetTime fills the label before the first timer tick, and GetData runs
		/// last so the grid is already styled before any rows arrive.
		/// </summary>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				AppMain.AddWindow(this);
				InitEvents();
				SetTime();
				PRI_oTm.Start();

				GetData();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Adds one grid row per buffered record. If the trade date does not parse as yyyyMMdd,
		/// Trade Day stays empty but the row is still added.
		/// </summary>
		private void AddRow(Schedule oData)
		{
			try
			{
				Xceed.Grid.DataRow oRow = PRI_oGrid.DataRows.AddNew();
				oRow.Cells["Trade Date"].Value = oData.sTradeDate;

				DateTime oTime;
				if (DateTime.TryParseExact(oData.sTradeDate, "yyyyMMdd", null,
						System.Globalization.DateTimeStyles.None, out oTime))
				{
					oRow.Cells["Trade Day"].Value = oTime.ToString("ddd dd MMM");
				}

				oRow.Cells["Market Mode"].Value = oData.sMarketMode;
				// The colour comes from EquityOptions.GetMarketModeColor, keyed on the mode text.
				oRow.Cells["Market Mode"].ForeColor = EquityOptions.GetMarketModeColor(oData.sMarketMode);

				oRow.Cells["Scheduled Time"].Value = AppMain.GetDateTimeFromBOE(oData.sSsboe);
				// Displayed with PRI_oTimeFormatInfo so the am/pm marker is lowercase.
				oRow.Cells["Scheduled Day"].Value = AppMain.GetPureDateTimeFromBOE(oData.sSsboe).ToString("ddd dd MMM hh:mmtt", PRI_oTimeFormatInfo);

				// Commits the row that AddNew started.
				oRow.EndEdit();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnCloseClick(object oSender, EventArgs oArgs)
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

		private void TmTick(object oSender, EventArgs oArgs)
		{
			try
			{
				SetTime();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Called once on load and then on every 1000 ms timer tick; it shows the local time
		/// followed by StringTable.TIMEZONEPURE.
		/// </summary>
		private void SetTime()
		{
			try
			{
				PRI_oLblTime.Text = DateTime.Now.ToString(PRI_sTimeFormat, PRI_oTimeFormatInfo) + StringTable.TIMEZONEPURE;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void FrmClosed(object oSender, System.Windows.Forms.FormClosedEventArgs oArgs)
		{
			try
			{
				if (PRI_bRemovable)
				{
					AppMain.RemoveWindow(this);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public void RemoveBeforeCloseHandler()
		{
		}

		/// <summary>
		/// Holds the raw text of fields 16, 55126 and 55127 from one reply message until the grid
		/// is built.
		/// </summary>
		public class Schedule
		{
			public string sTradeDate;
			public string sSsboe;
			public string sMarketMode;
		}
	}
}
