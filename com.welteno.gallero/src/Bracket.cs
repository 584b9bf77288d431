/*
 * Provides a dialog for creating, editing and deleting named bracket templates. Each template is a
 * list of levels with target and stop tick offsets and quantities, plus bracket-wide options such
 * as trailing, break-even, stop-limit and convert-to-market settings. Levels are edited in two
 * Xceed grids whose header rows hold the data, and the handlers keep one blank row at the bottom
 * of each grid. SelectBracket loads a template from the shared AppMain.PUB_oBracketTemplates cache
 * into the controls; Save validates, sorts by ticks and sends one set request per level, first
 * sending a delete with context DEL_ADD when the name already exists. Every request passes this
 * form and a context string to putINTRequest, and notify dispatches on that context to update the
 * cache, the name list and the main frame. Closing only hides and clears the form, so one instance
 * is reused.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	/// <summary>
	/// Implements RqCb so that each request it sends can name this form as the callback that
	/// receives notify along with the context string it passed.
	/// </summary>
	[Serializable]
	public class Bracket : KeyForm, RqCb
	{
		private System.Windows.Forms.Button	PRI_oBnClose;
		private System.Windows.Forms.Button	PRI_oBnSave;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The two level grids are built here rather than in InitializeComponent. InitGrid adds
		/// their columns and InitEvents places them inside PRI_oPnlTarget and PRI_oPnlStop.
		/// </summary>
		private GridEx		PRI_oGdTarget = new GridEx();
		private GridEx    	PRI_oGdStop = new GridEx();
		private PanelWithBorder	PRI_oPnlTarget;
		private PanelWithBorder	PRI_oPnlStop;
		private ComboBox PRI_oCbBracket;
		private Label PRI_oLblBracket;
		private Button PRI_oBnDelete;
		/// <summary>
		/// True while OnActivated is subscribed to Activated. OnActivated clears it when it
		/// unsubscribes itself, and Dispose reads it to decide whether to unsubscribe.
		/// </summary>
		private bool PRI_bActivateAdded;

		private Button PRI_oBnClear;
		private ContextMenu PRI_oMnuLevel;
		private MenuItemEx	PRI_oMnuDelete;
		private MenuItemEx	PRI_oMnuInsert;
		private MenuItemEx PRI_oMnuSep1;
		private Numeric PRI_oNmQty;
		private Numeric PRI_oNmTicks;
		private Label PRI_oLblTargetQty;
		private Label PRI_oLblStopQty;
		private Label PRI_oLblTargetTcks;
		private Label PRI_oLblStopTcks;
		private CheckBox PRI_oChkTr;
		private ComboBoxEx PRI_oCbTrField;
		private PanelWithBorder PRI_oPnlBG;
		/// <summary>
		/// Context strings passed to putINTRequest and handed back to notify as oContext, where
		/// they choose what to do with the reply. ADD is a new template, ADD_ON_DEL the re-add
		/// after a delete, DEL_ADD the delete that starts an overwrite, DEL a plain delete, and KOI
		/// the template fetch sent by RqGetTemplates.
		/// </summary>
		private const string ADD 			= "Add";
		private const string ADD_ON_DEL		= "Add On Del";
		private const string KOI 			= "KOI";
		private const string DEL			= "Delete";
		private const string DEL_ADD		= "DeleteAndAdd";

		/// <summary>
		/// Field ids used as PUB_iMnmIdKey in outgoing requests, and to read values back from OMNM
		/// messages in PopulateLevels and PopulateLevelZero.
		/// </summary>
		private const int FLD_USER_TYPE					= 54036;
		private const int FLD_BRACKET_TEMPLATE_NAME		= 54467;
		private const int FLD_LEVEL						= 54244;
		private const int FLD_TARGET_TICKS				= 54456;
		private const int FLD_TARGET_QTY				= 54457;
		private const int FLD_STOP_TICKS				= 54458;
		private const int FLD_STOP_QTY					= 54459;
		private const int FLD_TRAILING_FIELD			= 57062;
		private const int FLD_TRAIL_STOP_TRIGGER_TICKS	= 57124;
		private const int FLD_BREAKEVEN_FIELD			= 57173;
		private const int FLD_BREAKEVEN_TICKS			= 57170;
		private const int FLD_BREAKEVEN_TRIGGER_TICKS	= 57172;
		private const int FLD_STOP_TO_REVERSE_FIELD		= 53392;
		private const int FLD_BRACKET_TYPE				= 57087;
		private const int FLD_MARKET_AFTER_TIME_SEC		= 57149;
		private const int FLD_STOP_LIM_ENABLED			= 57176;
		private const int FLD_TARGET_TO_MARKET			= 57151;
		private const int FLD_STOP_TO_MARKET_ON_REJECT	= 54857;
		private const int FLD_TARGET_MARKET_SSM			= 57145;
		private const int FLD_TARGET_MARKET_USECS		= 57146;
		private const int FLD_STOP_MARKET_SSM			= 57147;
		private const int FLD_STOP_MARKET_USECS			= 57148;

		private RadioButton PRI_oChkTypeBoth;
		private RadioButton PRI_oChkTypeStop;
		private RadioButton PRI_oChkTypeTarget;
		private Label PRI_oLblType;
		/// <summary>
		/// Bracket type values sent as FLD_BRACKET_TYPE by GetBracketType and matched by
		/// SetBracketType. SetBracketType treats any other value, including null, as BT_BOTH.
		/// </summary>
		public const string BT_BOTH 		= "target and stop";
		public const string BT_TARGET 		= "target only";
		public const string BT_STOP 		= "stop only";
		private PanelWithBorder PRI_oPnl2;
		private PanelWithBorder PRI_oPnl1;

		private LinkLabelEx	PRI_oLblClear;
		private CheckBox PRI_oChkStpTrigTks;
		private Numeric PRI_oNmStpTrigTks;
		private Label PRI_oLblStpTrigTks2;
		private TimeControl		PRI_oDtTargetMktAt;
		private Label PRI_oLblTargetMktAt;
		private Numeric PRI_oNmTargetMktAtMsec;
		private CheckBox PRI_oChkTargetMktAt;
		private Numeric PRI_oNmMktAfter;
		private CheckBox PRI_oChkMktAfter;
		private Label PRI_oLblMktAfter;
		private CheckBox PRI_oChkTargetToMkt;
		private TimeControl		PRI_oDtStopMktAt;
		private Label PRI_oLblStopMktAt;
		private Numeric PRI_oNmStopMktAtMsec;
		private CheckBox PRI_oChkStopMktAt;
		private LinkLabelEx PRI_oLblMore;
		private PanelWithBorder PRI_oPnlMore;
		private Label PRI_oLblToMkt;
		private Label PRI_oLblTrailingStops;
		private CheckBox PRI_oChkStopToMktOnRej;

		private Label PRI_oLblBrTrig;
		private CheckBox PRI_oChkBr;
		private Numeric PRI_oNmBrTrigTicks;
		private Label PRI_oLblBr;
		private Numeric PRI_oNmBrTicks;
		private Label PRI_oLblBr2;
		private Label PRI_oLblBrNote;
		public PanelWithBorder PRI_oPnlStops;
		public PanelWithBorder PRI_oPnlTargets;
		/// <summary>
		/// Starts true so that the constructor's call to ToggleMoreOptions collapses the extra
		/// options panel when the form is created.
		/// </summary>
		private bool PRI_bMoreVisible = true;
		private CheckBox PRI_oChkStopRev;
		public PanelWithBorder PRI_oPnlButtons;
		private PanelWithBorder PRI_oPnl7;
		private RadioButton PRI_oRdStpM;
		private RadioButton PRI_oRdStpL;
		private Label PRI_oLblStpType;

		/// <summary>
		/// Construction order matters. InitializeComponent creates the editor controls that
		/// InitEvents hands to the grid columns, and InitGrid must add the Ticks and Qty columns
		/// before InitEvents looks them up by name. ToggleMoreOptions runs last to narrow the form.
		/// Any exception is logged and leaves the form partly set up.
		/// </summary>
		public Bracket()
		{
			try
			{
				InitializeComponent();
				InitGrid();
				
				InitEvents();
				PopulateTrailFields();
				PopulateDtps();
				InitStpTks();
				ToggleMoreOptions();
				this.DoubleBuffered = true;
				IconForm.SetIcon(this);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		protected override void Dispose( bool bDisposing )
		{
			try
			{
				try
				{
					// This will crach when the form is closed and ActivateAdded=False
					// but this problem only occurs for this form, all other forms work fine
					if(PRI_bActivateAdded) this.Activated -= new System.EventHandler(OnActivated);
				}
				catch{}
				
				// The designer components are released only on an explicit dispose.
				if(bDisposing)
					if(components != null)
						components.Dispose();
					
				base.Dispose(bDisposing);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				// base.Dispose is repeated here so the base class still cleans up when the earlier
				// steps threw.
				base.Dispose(bDisposing);
			}
		}

		/// <summary>
		/// Each grid gets the same two columns, Ticks first and Qty second. Code elsewhere reads
		/// Cells[0] as ticks and Cells[1] as qty, so that order must hold.
		/// </summary>
		private void InitGrid()
		{
			try
			{
				ColumnEx oCol = new ColumnEx("Ticks");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				// Only the Ticks columns get an Ascending SortDirection, which Sort(GridControl,
				// Column) reads to choose the direction of its manual sort.
				oCol.SortDirection = SortDirection.Ascending;
				oCol.DataComparer = new CompareDecimal(); //to sort as number

				this.PRI_oGdTarget.Columns.Add(oCol);
				oCol = new ColumnEx("Qty");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				this.PRI_oGdTarget.Columns.Add(oCol);

				oCol = new ColumnEx("Ticks");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.SortDirection = SortDirection.Ascending;
				oCol.DataComparer = new CompareDecimal();
				this.PRI_oGdStop.Columns.Add(oCol);
				oCol = new ColumnEx("Qty");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				this.PRI_oGdStop.Columns.Add(oCol);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Paints a bitmap the size of the panel with the panel's vertical gradient from
		/// GradientColor1 to GradientColor2, so that a child region can be cut from it. Returns
		/// null if any step throws, for instance when the width or height is zero.
		/// </summary>
		public static Bitmap GetTopBitmap(PanelWithBorder oPnl)
		{
			try
			{
				Bitmap bmp = new Bitmap(oPnl.Width, oPnl.Height);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
						oPnl.ClientRectangle,
						oPnl.GradientColor1,
						oPnl.GradientColor2,
						System.Drawing.Drawing2D.LinearGradientMode.Vertical
						);

					// Fill entire background
					g.FillRectangle(brush, oPnl.ClientRectangle);
				}
				return bmp;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Makes a grid look see-through by cropping, from oPnlToCopy's gradient, the rectangle
		/// that oPnlGrid covers and using it as both the grid's and the grid panel's background.
		/// oPnlGrid.Location is relative to its parent, so the crop only lines up when oPnlToCopy
		/// is that parent, as PRI_oPnlBG is for both grid panels.
		/// </summary>
		public static void SetGridBitmap(GridEx oGd, PanelWithBorder oPnlGrid, PanelWithBorder oPnlToCopy)
		{
			try
			{
				// A zero-sized grid panel would give an empty crop rectangle, so the method
				// returns without touching the backgrounds.
				if(oPnlGrid.Size.Width == 0 || oPnlGrid.Size.Height == 0) return;
				Bitmap bmp;	
				if((bmp = GetTopBitmap(oPnlToCopy)) == null) return;
				Bitmap subPic = bmp.Clone(new Rectangle(oPnlGrid.Location,oPnlGrid.Size),bmp.PixelFormat);
				oGd.BackgroundImage = subPic;
				oGd.BackgroundImageStyle = ImageStyle.Centered;

				oPnlGrid.BackgroundImage = subPic;
			}
			catch{}
		}

		/// <summary>
		/// Applies the shared look and behaviour to one level grid and gives it its first blank
		/// row. It must run after InitGrid, since it walks the existing columns and looks up Ticks
		/// and Qty by name.
		/// </summary>
		private void InitCommonGrid(GridEx oGrid)
		{
			try
			{
				oGrid.Dock = DockStyle.Fill;
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.FromArgb(124,124,124);
				oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
				oGrid.BackColor = Color.Black;
				oGrid.ForeColor = Color.White;
				oGrid.IsValueRow = true;
				oGrid.BackColor = Color.Black;
				oGrid.RowSelectorPane.Visible = false;
				
				oGrid.KeyDown  +=new KeyEventHandler(Grid_KeyDown);
				oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);
				oGrid.ScrollBars = GridScrollBars.ForcedVertical;
				

				// Fixed 76-pixel widths, no header sorting and a handler that puts any moved
				// column back together keep the column order that the rest of the code indexes by
				// position.
				foreach(Column oCol in oGrid.Columns)
				{
					oCol.MaxWidth = 76;
					oCol.MinWidth = 76;
					oCol.CanBeSorted = false;
					oCol.VisibleIndexChanged += new EventHandler(oCol_VisibleIndexChanged);
				}

				if(oGrid.FixedHeaderRows.Count > 0)
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black; //for column header
				// Editing goes through the hidden Numeric controls: the Ticks column through
				// PRI_oNmQty and the Qty column through PRI_oNmTicks. Both are set in the designer
				// to no decimal places and get Nm.Minimum 1 in InitEvents.
				oGrid.Columns["Ticks"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oNmQty, "Text", true);
			
				oGrid.Columns["Qty"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oNmTicks, "Text", true);

				// Every grid starts with one blank row, which oCell_ValueChanged extends with a
				// new blank row once it is filled.
				AddARow(oGrid);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lets other code open a named template. SelectBracket loads it only when the selected
		/// item is a key of the template cache; otherwise the form is left unchanged.
		/// </summary>
		public void SetBracket(string sBracket)
		{
			try
			{
				PRI_oCbBracket.SelectedItem = sBracket;
				SelectBracket();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Localizes the context menu and the two link labels before the base class runs its own
		/// localization.
		/// </summary>
		protected override void OnSelectLanguage()
		{
			try
			{
				Phoenix.LocalizeMenu(PRI_oMnuLevel);
				Phoenix.LocalizeControl2(PRI_oLblMore, false, false);
				Phoenix.LocalizeControl2(PRI_oLblClear, false, false);
				base.OnSelectLanguage();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer-built layout and event wiring. The two grids are not created here but in the
		/// field initializers, and they are attached in InitEvents.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bracket));
			this.PRI_oBnClose = new System.Windows.Forms.Button();
			this.PRI_oBnSave = new System.Windows.Forms.Button();
			this.PRI_oPnlTarget = new PanelWithBorder();
			this.PRI_oPnlStop = new PanelWithBorder();
			this.PRI_oLblTargetQty = new System.Windows.Forms.Label();
			this.PRI_oLblStopQty = new System.Windows.Forms.Label();
			this.PRI_oCbBracket = new System.Windows.Forms.ComboBox();
			this.PRI_oLblBracket = new System.Windows.Forms.Label();
			this.PRI_oBnDelete = new System.Windows.Forms.Button();
			this.PRI_oNmQty = new Numeric();
			this.PRI_oNmTicks = new Numeric();
			this.PRI_oBnClear = new System.Windows.Forms.Button();
			this.PRI_oMnuLevel = new System.Windows.Forms.ContextMenu();
			this.PRI_oMnuInsert = new MenuItemEx();
			this.PRI_oMnuSep1 = new MenuItemEx();
			this.PRI_oMnuDelete = new MenuItemEx();
			this.PRI_oLblTargetTcks = new System.Windows.Forms.Label();
			this.PRI_oLblStopTcks = new System.Windows.Forms.Label();
			this.PRI_oChkTr = new System.Windows.Forms.CheckBox();
			this.PRI_oCbTrField = new ComboBoxEx();
			this.PRI_oPnlBG = new PanelWithBorder();
			this.PRI_oPnlButtons = new PanelWithBorder();
			this.PRI_oPnl7 = new PanelWithBorder();
			this.PRI_oLblMore = new LinkLabelEx();
			this.PRI_oLblClear = new LinkLabelEx();
			this.PRI_oPnl2 = new PanelWithBorder();
			this.PRI_oPnl1 = new PanelWithBorder();
			this.PRI_oLblType = new System.Windows.Forms.Label();
			this.PRI_oChkTypeBoth = new System.Windows.Forms.RadioButton();
			this.PRI_oChkTypeStop = new System.Windows.Forms.RadioButton();
			this.PRI_oChkTypeTarget = new System.Windows.Forms.RadioButton();
			this.PRI_oPnlMore = new PanelWithBorder();
			this.PRI_oLblToMkt = new System.Windows.Forms.Label();
			this.PRI_oLblTrailingStops = new System.Windows.Forms.Label();
			this.PRI_oRdStpM = new System.Windows.Forms.RadioButton();
			this.PRI_oRdStpL = new System.Windows.Forms.RadioButton();
			this.PRI_oLblStpType = new System.Windows.Forms.Label();
			this.PRI_oChkStopRev = new System.Windows.Forms.CheckBox();
			this.PRI_oChkStopToMktOnRej = new System.Windows.Forms.CheckBox();
			this.PRI_oLblMktAfter = new System.Windows.Forms.Label();
			this.PRI_oChkMktAfter = new System.Windows.Forms.CheckBox();
			this.PRI_oNmMktAfter = new Numeric();
			this.PRI_oChkTargetMktAt = new System.Windows.Forms.CheckBox();
			this.PRI_oNmTargetMktAtMsec = new Numeric();
			this.PRI_oChkTargetToMkt = new System.Windows.Forms.CheckBox();
			this.PRI_oLblTargetMktAt = new System.Windows.Forms.Label();
			this.PRI_oDtStopMktAt = new TimeControl();
			this.PRI_oDtTargetMktAt = new TimeControl();
			this.PRI_oLblStopMktAt = new System.Windows.Forms.Label();
			this.PRI_oChkStopMktAt = new System.Windows.Forms.CheckBox();
			this.PRI_oNmStopMktAtMsec = new Numeric();
			this.PRI_oLblBrNote = new System.Windows.Forms.Label();
			this.PRI_oLblBr2 = new System.Windows.Forms.Label();
			this.PRI_oLblBr = new System.Windows.Forms.Label();
			this.PRI_oNmBrTicks = new Numeric();
			this.PRI_oLblBrTrig = new System.Windows.Forms.Label();
			this.PRI_oChkBr = new System.Windows.Forms.CheckBox();
			this.PRI_oNmBrTrigTicks = new Numeric();
			this.PRI_oLblStpTrigTks2 = new System.Windows.Forms.Label();
			this.PRI_oChkStpTrigTks = new System.Windows.Forms.CheckBox();
			this.PRI_oNmStpTrigTks = new Numeric();
			this.PRI_oPnlStops = new PanelWithBorder();
			this.PRI_oPnlTargets = new PanelWithBorder();

			
			this.PRI_oPnlBG.SuspendLayout();
			this.PRI_oPnlButtons.SuspendLayout();
			this.PRI_oPnlMore.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oBnClose
			// 
			this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnClose.Location = new System.Drawing.Point(87, 4);
			this.PRI_oBnClose.Name = "PRI_oBnClose";
			this.PRI_oBnClose.Size = new System.Drawing.Size(71, 26);
			this.PRI_oBnClose.TabIndex = 12;
			this.PRI_oBnClose.Text = "&Close";
			this.PRI_oBnClose.Click += new EventHandler(BnCloseClick);
			// 
			// PRI_oBnSave
			// 
			this.PRI_oBnSave.Enabled = false;
			this.PRI_oBnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnSave.Location = new System.Drawing.Point(11, 4);
			this.PRI_oBnSave.Name = "PRI_oBnSave";
			this.PRI_oBnSave.Size = new System.Drawing.Size(71, 26);
			this.PRI_oBnSave.TabIndex = 11;
			this.PRI_oBnSave.Text = "&Save";
			this.PRI_oBnSave.Click += new EventHandler(BnSaveClick);
			// 
			// PRI_oPnlTarget
			// 
			this.PRI_oPnlTarget.Angle = 90;
			this.PRI_oPnlTarget.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlTarget.BellShape = false;
			this.PRI_oPnlTarget.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlTarget.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlTarget.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlTarget.Location = new System.Drawing.Point(13, 171);
			this.PRI_oPnlTarget.ManualRepaint = false;
			this.PRI_oPnlTarget.Name = "PRI_oPnlTarget";
			this.PRI_oPnlTarget.Size = new System.Drawing.Size(170, 252);
			this.PRI_oPnlTarget.TabIndex = 8;
			// 
			// PRI_oPnlStop
			// 
			this.PRI_oPnlStop.Angle = 90;
			this.PRI_oPnlStop.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlStop.BellShape = false;
			this.PRI_oPnlStop.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlStop.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlStop.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlStop.Location = new System.Drawing.Point(249, 171);
			this.PRI_oPnlStop.ManualRepaint = false;
			this.PRI_oPnlStop.Name = "PRI_oPnlStop";
			this.PRI_oPnlStop.Size = new System.Drawing.Size(170, 252);
			this.PRI_oPnlStop.TabIndex = 9;
			// 
			// PRI_oLblTargetQty
			// 
			this.PRI_oLblTargetQty.AutoSize = true;
			this.PRI_oLblTargetQty.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblTargetQty.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oLblTargetQty.Location = new System.Drawing.Point(85, 153);
			this.PRI_oLblTargetQty.Name = "PRI_oLblTargetQty";
			this.PRI_oLblTargetQty.Size = new System.Drawing.Size(63, 16);
			this.PRI_oLblTargetQty.TabIndex = 20;
			this.PRI_oLblTargetQty.Text = "Target Qty";
			// 
			// PRI_oLblStopQty
			// 
			this.PRI_oLblStopQty.AutoSize = true;
			this.PRI_oLblStopQty.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStopQty.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblStopQty.Location = new System.Drawing.Point(321, 153);
			this.PRI_oLblStopQty.Name = "PRI_oLblStopQty";
			this.PRI_oLblStopQty.Size = new System.Drawing.Size(52, 16);
			this.PRI_oLblStopQty.TabIndex = 22;
			this.PRI_oLblStopQty.Text = "Stop Qty";
			// 
			// PRI_oCbBracket
			// 
			this.PRI_oCbBracket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oCbBracket.Location = new System.Drawing.Point(121, 15);
			this.PRI_oCbBracket.MaxDropDownItems = 16;
			this.PRI_oCbBracket.Name = "PRI_oCbBracket";
			this.PRI_oCbBracket.Size = new System.Drawing.Size(195, 24);
			this.PRI_oCbBracket.Sorted = true;
			this.PRI_oCbBracket.TabIndex = 1;
			this.PRI_oCbBracket.SelectionChangeCommitted += new EventHandler(CbBracketCommitted);
			this.PRI_oCbBracket.TextChanged += new EventHandler(CbBracketTextChanged);
			// 
			// PRI_oLblBracket
			// 
			this.PRI_oLblBracket.AutoSize = true;
			this.PRI_oLblBracket.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBracket.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblBracket.Location = new System.Drawing.Point(11, 20);
			this.PRI_oLblBracket.Name = "PRI_oLblBracket";
			this.PRI_oLblBracket.Size = new System.Drawing.Size(78, 16);
			this.PRI_oLblBracket.TabIndex = 18;
			this.PRI_oLblBracket.Text = "Bracket Name";
			// 
			// PRI_oBnDelete
			// 
			this.PRI_oBnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnDelete.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnDelete.Location = new System.Drawing.Point(330, 14);
			this.PRI_oBnDelete.Name = "PRI_oBnDelete";
			this.PRI_oBnDelete.Size = new System.Drawing.Size(71, 26);
			this.PRI_oBnDelete.TabIndex = 2;
			this.PRI_oBnDelete.Text = "&Delete";
			this.PRI_oBnDelete.Visible = false;
			this.PRI_oBnDelete.Click += new EventHandler(BnDeleteClick);
			// 
			// PRI_oNmQty
			// 
			this.PRI_oNmQty.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmQty.DecimalPlaces = 0;
			this.PRI_oNmQty.FocusOnUpDown = false;
			this.PRI_oNmQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmQty.HandleMouseEnter = false;
			this.PRI_oNmQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmQty.Location = new System.Drawing.Point(554, 389);
			this.PRI_oNmQty.Name = "PRI_oNmQty";
			this.PRI_oNmQty.ReadOnly = false;
			this.PRI_oNmQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmQty.SelectAllOnEnter = false;
			this.PRI_oNmQty.Size = new System.Drawing.Size(71, 20);
			this.PRI_oNmQty.TabIndex = 23;
			this.PRI_oNmQty.Value = new System.Decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 0});
			this.PRI_oNmQty.Visible = false;
			this.PRI_oNmQty.FormatString = null;
			this.PRI_oNmQty.FormatText = false;
			// 
			// PRI_oNmTicks
			// 
			this.PRI_oNmTicks.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmTicks.DecimalPlaces = 0;

			this.PRI_oNmTicks.FocusOnUpDown = false;
			this.PRI_oNmTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmTicks.HandleMouseEnter = false;
			this.PRI_oNmTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmTicks.Location = new System.Drawing.Point(856, 387);
			this.PRI_oNmTicks.Name = "PRI_oNmTicks";
			this.PRI_oNmTicks.ReadOnly = false;
			this.PRI_oNmTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmTicks.SelectAllOnEnter = false;
			this.PRI_oNmTicks.Size = new System.Drawing.Size(68, 20);
			this.PRI_oNmTicks.TabIndex = 24;
			this.PRI_oNmTicks.Value = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.PRI_oNmTicks.Visible = false;
			this.PRI_oNmTicks.FormatString = null;
			this.PRI_oNmTicks.FormatText = false;
			// 
			// PRI_oBnClear
			// 
			this.PRI_oBnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.PRI_oBnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnClear.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnClear.Location = new System.Drawing.Point(7, 473);
			this.PRI_oBnClear.Name = "PRI_oBnClear";
			this.PRI_oBnClear.Size = new System.Drawing.Size(71, 26);
			this.PRI_oBnClear.TabIndex = 6;
			this.PRI_oBnClear.Text = "&Clear";
			this.PRI_oBnClear.Click += new EventHandler(BnClearClick);
			// 
			// PRI_oMnuLevel
			// 
			this.PRI_oMnuLevel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.PRI_oMnuInsert,
																						  this.PRI_oMnuSep1,
																						  this.PRI_oMnuDelete});
			// 
			// PRI_oMnuInsert
			// 
			this.PRI_oMnuInsert.AccessibleDescription = null;
			this.PRI_oMnuInsert.Index = 0;
			this.PRI_oMnuInsert.Text = "Insert";
			this.PRI_oMnuInsert.Visible = false;
			this.PRI_oMnuInsert.Click += new EventHandler(MnuInsertLevelClick);
			// 
			// PRI_oMnuSep1
			// 
			this.PRI_oMnuSep1.AccessibleDescription = null;
			this.PRI_oMnuSep1.Index = 1;
			this.PRI_oMnuSep1.Text = "-";
			this.PRI_oMnuSep1.Visible = false;
			// 
			// PRI_oMnuDelete
			// 
			this.PRI_oMnuDelete.AccessibleDescription = null;
			this.PRI_oMnuDelete.Index = 2;
			this.PRI_oMnuDelete.Text = DEL;
			this.PRI_oMnuDelete.Click += new EventHandler(MnuDeleteLevelClick);
			// 
			// PRI_oLblTargetTcks
			// 
			this.PRI_oLblTargetTcks.AutoSize = true;
			this.PRI_oLblTargetTcks.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblTargetTcks.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oLblTargetTcks.Location = new System.Drawing.Point(11, 153);
			this.PRI_oLblTargetTcks.Name = "PRI_oLblTargetTcks";
			this.PRI_oLblTargetTcks.Size = new System.Drawing.Size(70, 16);
			this.PRI_oLblTargetTcks.TabIndex = 19;
			this.PRI_oLblTargetTcks.Text = "Target Ticks";
			// 
			// PRI_oLblStopTcks
			// 
			this.PRI_oLblStopTcks.AutoSize = true;
			this.PRI_oLblStopTcks.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStopTcks.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblStopTcks.Location = new System.Drawing.Point(247, 153);
			this.PRI_oLblStopTcks.Name = "PRI_oLblStopTcks";
			this.PRI_oLblStopTcks.Size = new System.Drawing.Size(59, 16);
			this.PRI_oLblStopTcks.TabIndex = 21;
			this.PRI_oLblStopTcks.Text = "Stop Ticks";
			// 
			// PRI_oChkTr
			// 
			this.PRI_oChkTr.AutoSize = true;
			this.PRI_oChkTr.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkTr.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkTr.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkTr.Location = new System.Drawing.Point(23, 149);
			this.PRI_oChkTr.Name = "PRI_oChkTr";
			this.PRI_oChkTr.Size = new System.Drawing.Size(173, 20);
			this.PRI_oChkTr.TabIndex = 0;
			this.PRI_oChkTr.Text = "Make trail by last trade price";
			this.PRI_oChkTr.UseVisualStyleBackColor = false;
			this.PRI_oChkTr.CheckedChanged += new EventHandler(ChkTrCheckedChanged);
			this.PRI_oChkTr.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oCbTrField
			// 
			this.PRI_oCbTrField.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oCbTrField.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbTrField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbTrField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbTrField.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbTrField.IsNullable = false;
			this.PRI_oCbTrField.Items.AddRange(new object[] {
																"CBOT",
																"CME",
																"LIFFE"});
			this.PRI_oCbTrField.Location = new System.Drawing.Point(864, 474);
			this.PRI_oCbTrField.MaxDropDownItems = 16;
			this.PRI_oCbTrField.Name = "PRI_oCbTrField";
			this.PRI_oCbTrField.Size = new System.Drawing.Size(82, 24);
			this.PRI_oCbTrField.Sorted = true;
			this.PRI_oCbTrField.TabIndex = 69;
			this.PRI_oCbTrField.Visible = false;
			this.PRI_oCbTrField.SelectionChangeCommitted += new EventHandler(CbTrCommitted);
			this.PRI_oCbTrField.AutoDropDown = true;
			// 
			// PRI_oPnlBG
			// 
			this.PRI_oPnlBG.Angle = 90;
			this.PRI_oPnlBG.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlBG.BackgroundImage")));
			this.PRI_oPnlBG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlBG.BellShape = false;
			this.PRI_oPnlBG.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnlButtons);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnl7);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblMore);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblStopTcks);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnlTarget);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblTargetTcks);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnlStop);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblTargetQty);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblStopQty);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblClear);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnl2);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnl1);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblType);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oChkTypeBoth);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oChkTypeStop);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oChkTypeTarget);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oCbTrField);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oBnClear);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oCbBracket);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oBnDelete);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oLblBracket);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oPnlMore);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oNmQty);
			this.PRI_oPnlBG.Controls.Add(this.PRI_oNmTicks);
			this.PRI_oPnlBG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlBG.GradientColor1 = System.Drawing.Color.FromArgb(84, 84, 84);
			this.PRI_oPnlBG.GradientColor2 = System.Drawing.Color.FromArgb(24, 24, 24);
			this.PRI_oPnlBG.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlBG.ManualRepaint = false;
			this.PRI_oPnlBG.Name = "PRI_oPnlBG";
			this.PRI_oPnlBG.Size = new System.Drawing.Size(951, 465);
			this.PRI_oPnlBG.TabIndex = 0;
			// 
			// PRI_oPnlButtons
			// 
			this.PRI_oPnlButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.PRI_oPnlButtons.Angle = 90;
			this.PRI_oPnlButtons.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlButtons.BellShape = false;
			this.PRI_oPnlButtons.BorderColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlButtons.Controls.Add(this.PRI_oBnClose);
			this.PRI_oPnlButtons.Controls.Add(this.PRI_oBnSave);
			this.PRI_oPnlButtons.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlButtons.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlButtons.Location = new System.Drawing.Point(783, 429);
			this.PRI_oPnlButtons.ManualRepaint = false;
			this.PRI_oPnlButtons.Name = "PRI_oPnlButtons";
			this.PRI_oPnlButtons.Size = new System.Drawing.Size(159, 33);
			this.PRI_oPnlButtons.TabIndex = 122;
			// 
			// PRI_oPnl7
			// 
			this.PRI_oPnl7.Angle = 180;
			this.PRI_oPnl7.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnl7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnl7.BackgroundImage")));
			this.PRI_oPnl7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnl7.BellShape = true;
			this.PRI_oPnl7.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnl7.GradientColor1 = System.Drawing.Color.Transparent;
			this.PRI_oPnl7.GradientColor2 = System.Drawing.Color.Khaki;
			this.PRI_oPnl7.Location = new System.Drawing.Point(-18, 138);
			this.PRI_oPnl7.ManualRepaint = false;
			this.PRI_oPnl7.Name = "PRI_oPnl7";
			this.PRI_oPnl7.Size = new System.Drawing.Size(444, 1);
			this.PRI_oPnl7.TabIndex = 100;
			// 
			// PRI_oLblMore
			// 
			this.PRI_oLblMore.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMore.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblMore.LinkColor = System.Drawing.Color.LightSkyBlue;
			this.PRI_oLblMore.Location = new System.Drawing.Point(11, 108);
			this.PRI_oLblMore.Name = "PRI_oLblMore";
			this.PRI_oLblMore.ShowFocusRect = true;
			this.PRI_oLblMore.Size = new System.Drawing.Size(150, 16);
			this.PRI_oLblMore.TabIndex = 6;
			this.PRI_oLblMore.TabStop = true;
			this.PRI_oLblMore.Text = "Show more options";
			this.PRI_oLblMore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblMore.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblMore.OnEnterPressed += new System.Windows.Forms.MethodInvoker(LblMoreEnterPressed);
			this.PRI_oLblMore.MouseUp += new MouseEventHandler(LblMoreMouseUp);
			// 
			// PRI_oLblClear
			// 
			this.PRI_oLblClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.PRI_oLblClear.AutoSize = true;
			this.PRI_oLblClear.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblClear.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PRI_oLblClear.LinkColor = System.Drawing.Color.LightSkyBlue;
			this.PRI_oLblClear.Location = new System.Drawing.Point(10, 439);
			this.PRI_oLblClear.Name = "PRI_oLblClear";
			this.PRI_oLblClear.ShowFocusRect = true;
			this.PRI_oLblClear.Size = new System.Drawing.Size(34, 16);
			this.PRI_oLblClear.TabIndex = 13;
			this.PRI_oLblClear.TabStop = true;
			this.PRI_oLblClear.Text = "Clear";
			this.PRI_oLblClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblClear.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
			this.PRI_oLblClear.OnEnterPressed += new System.Windows.Forms.MethodInvoker(LblClearEnterPressed);
			this.PRI_oLblClear.MouseUp += new MouseEventHandler(LblClearMouseUp);
			// 
			// PRI_oPnl2
			// 
			this.PRI_oPnl2.Angle = 180;
			this.PRI_oPnl2.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnl2.BackgroundImage")));
			this.PRI_oPnl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnl2.BellShape = true;
			this.PRI_oPnl2.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnl2.GradientColor1 = System.Drawing.Color.Transparent;
			this.PRI_oPnl2.GradientColor2 = System.Drawing.Color.Khaki;
			this.PRI_oPnl2.Location = new System.Drawing.Point(-18, 97);
			this.PRI_oPnl2.ManualRepaint = false;
			this.PRI_oPnl2.Name = "PRI_oPnl2";
			this.PRI_oPnl2.Size = new System.Drawing.Size(444, 1);
			this.PRI_oPnl2.TabIndex = 15;
			// 
			// PRI_oPnl1
			// 
			this.PRI_oPnl1.Angle = 180;
			this.PRI_oPnl1.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnl1.BackgroundImage")));
			this.PRI_oPnl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnl1.BellShape = true;
			this.PRI_oPnl1.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnl1.GradientColor1 = System.Drawing.Color.Transparent;
			this.PRI_oPnl1.GradientColor2 = System.Drawing.Color.Khaki;
			this.PRI_oPnl1.Location = new System.Drawing.Point(-18, 54);
			this.PRI_oPnl1.ManualRepaint = false;
			this.PRI_oPnl1.Name = "PRI_oPnl1";
			this.PRI_oPnl1.Size = new System.Drawing.Size(444, 1);
			this.PRI_oPnl1.TabIndex = 16;
			// 
			// PRI_oLblType
			// 
			this.PRI_oLblType.AutoSize = true;
			this.PRI_oLblType.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblType.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblType.Location = new System.Drawing.Point(11, 68);
			this.PRI_oLblType.Name = "PRI_oLblType";
			this.PRI_oLblType.Size = new System.Drawing.Size(74, 16);
			this.PRI_oLblType.TabIndex = 17;
			this.PRI_oLblType.Text = "Bracket Type";
			// 
			// PRI_oChkTypeBoth
			// 
			this.PRI_oChkTypeBoth.AutoSize = true;
			this.PRI_oChkTypeBoth.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkTypeBoth.Checked = true;
			this.PRI_oChkTypeBoth.ForeColor = System.Drawing.Color.White;
			this.PRI_oChkTypeBoth.Location = new System.Drawing.Point(335, 66);
			this.PRI_oChkTypeBoth.Name = "PRI_oChkTypeBoth";
			this.PRI_oChkTypeBoth.Size = new System.Drawing.Size(49, 20);
			this.PRI_oChkTypeBoth.TabIndex = 5;
			this.PRI_oChkTypeBoth.TabStop = true;
			this.PRI_oChkTypeBoth.Text = "Both";
			this.PRI_oChkTypeBoth.UseVisualStyleBackColor = false;
			this.PRI_oChkTypeBoth.CheckedChanged += new EventHandler(ChkBrTypeCheckedChanged);
			this.PRI_oChkTypeBoth.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oChkTypeStop
			// 
			this.PRI_oChkTypeStop.AutoSize = true;
			this.PRI_oChkTypeStop.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkTypeStop.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkTypeStop.Location = new System.Drawing.Point(229, 66);
			this.PRI_oChkTypeStop.Name = "PRI_oChkTypeStop";
			this.PRI_oChkTypeStop.Size = new System.Drawing.Size(73, 20);
			this.PRI_oChkTypeStop.TabIndex = 4;
			this.PRI_oChkTypeStop.Text = "Stop Only";
			this.PRI_oChkTypeStop.UseVisualStyleBackColor = false;
			this.PRI_oChkTypeStop.CheckedChanged += new EventHandler(ChkBrTypeCheckedChanged);
			this.PRI_oChkTypeStop.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oChkTypeTarget
			// 
			this.PRI_oChkTypeTarget.AutoSize = true;
			this.PRI_oChkTypeTarget.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkTypeTarget.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oChkTypeTarget.Location = new System.Drawing.Point(120, 66);
			this.PRI_oChkTypeTarget.Name = "PRI_oChkTypeTarget";
			this.PRI_oChkTypeTarget.Size = new System.Drawing.Size(84, 20);
			this.PRI_oChkTypeTarget.TabIndex = 3;
			this.PRI_oChkTypeTarget.Text = "Target Only";
			this.PRI_oChkTypeTarget.UseVisualStyleBackColor = false;
			this.PRI_oChkTypeTarget.CheckedChanged += new EventHandler(ChkBrTypeCheckedChanged);
			this.PRI_oChkTypeTarget.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oPnlMore
			// 
			this.PRI_oPnlMore.Angle = 90;
			this.PRI_oPnlMore.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlMore.BellShape = false;
			this.PRI_oPnlMore.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblToMkt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblTrailingStops);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oRdStpM);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oRdStpL);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblStpType);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkStopRev);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkStopToMktOnRej);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblMktAfter);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkMktAfter);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oNmMktAfter);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkTargetMktAt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oNmTargetMktAtMsec);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkTargetToMkt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblTargetMktAt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oDtStopMktAt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oDtTargetMktAt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblStopMktAt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkStopMktAt);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oNmStopMktAtMsec);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblBrNote);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblBr2);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblBr);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oNmBrTicks);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblBrTrig);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkBr);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oNmBrTrigTicks);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oLblStpTrigTks2);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkTr);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oChkStpTrigTks);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oNmStpTrigTks);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oPnlStops);
			this.PRI_oPnlMore.Controls.Add(this.PRI_oPnlTargets);
			this.PRI_oPnlMore.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlMore.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlMore.Location = new System.Drawing.Point(432, 8);
			this.PRI_oPnlMore.ManualRepaint = false;
			this.PRI_oPnlMore.Name = "PRI_oPnlMore";
			this.PRI_oPnlMore.Size = new System.Drawing.Size(510, 417);
			this.PRI_oPnlMore.TabIndex = 7;
			this.PRI_oPnlMore.Paint += new PaintEventHandler(PRI_oPnlMore_Paint);
			// 
			// PRI_oLblToMkt
			// 
			this.PRI_oLblToMkt.AutoSize = true;
			this.PRI_oLblToMkt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblToMkt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblToMkt.ForeColor = System.Drawing.Color.LightSkyBlue;
			this.PRI_oLblToMkt.Location = new System.Drawing.Point(18, 293);
			this.PRI_oLblToMkt.Name = "PRI_oLblToMkt";
			this.PRI_oLblToMkt.Size = new System.Drawing.Size(47, 16);
			this.PRI_oLblToMkt.TabIndex = 11;
			this.PRI_oLblToMkt.Text = "Targets";
			// 
			// PRI_oLblTrailingStops
			// 
			this.PRI_oLblTrailingStops.AutoSize = true;
			this.PRI_oLblTrailingStops.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblTrailingStops.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblTrailingStops.ForeColor = System.Drawing.Color.LightSkyBlue;
			this.PRI_oLblTrailingStops.Location = new System.Drawing.Point(19, 10);
			this.PRI_oLblTrailingStops.Name = "PRI_oLblTrailingStops";
			this.PRI_oLblTrailingStops.Size = new System.Drawing.Size(37, 16);
			this.PRI_oLblTrailingStops.TabIndex = 97;
			this.PRI_oLblTrailingStops.Text = "Stops";
			// 
			// PRI_oRdStpM
			// 
			this.PRI_oRdStpM.AutoSize = true;
			this.PRI_oRdStpM.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oRdStpM.Checked = true;
			this.PRI_oRdStpM.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oRdStpM.Location = new System.Drawing.Point(163, 31);
			this.PRI_oRdStpM.Name = "PRI_oRdStpM";
			this.PRI_oRdStpM.Size = new System.Drawing.Size(87, 20);
			this.PRI_oRdStpM.TabIndex = 106;
			this.PRI_oRdStpM.TabStop = true;
			this.PRI_oRdStpM.Text = "Stop Market";
			this.PRI_oRdStpM.UseVisualStyleBackColor = false;
			this.PRI_oRdStpM.Click+=new EventHandler(ChkTrClicked);
			// 
			// PRI_oRdStpL
			// 
			this.PRI_oRdStpL.AutoSize = true;
			this.PRI_oRdStpL.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oRdStpL.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oRdStpL.Location = new System.Drawing.Point(275, 31);
			this.PRI_oRdStpL.Name = "PRI_oRdStpL";
			this.PRI_oRdStpL.Size = new System.Drawing.Size(76, 20);
			this.PRI_oRdStpL.TabIndex = 105;
			this.PRI_oRdStpL.Text = "Stop Limit";
			this.PRI_oRdStpL.UseVisualStyleBackColor = false;
			this.PRI_oRdStpL.Click+=new EventHandler(ChkTrClicked);
			// 
			// PRI_oLblStpType
			// 
			this.PRI_oLblStpType.AutoSize = true;
			this.PRI_oLblStpType.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStpType.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblStpType.Location = new System.Drawing.Point(113, 33);
			this.PRI_oLblStpType.Name = "PRI_oLblStpType";
			this.PRI_oLblStpType.Size = new System.Drawing.Size(31, 16);
			this.PRI_oLblStpType.TabIndex = 104;
			this.PRI_oLblStpType.Text = "Type";
			// 
			// PRI_oChkStopRev
			// 
			this.PRI_oChkStopRev.AutoSize = true;
			this.PRI_oChkStopRev.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkStopRev.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkStopRev.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkStopRev.Location = new System.Drawing.Point(23, 119);
			this.PRI_oChkStopRev.Name = "PRI_oChkStopRev";
			this.PRI_oChkStopRev.Size = new System.Drawing.Size(128, 20);
			this.PRI_oChkStopRev.TabIndex = 101;
			this.PRI_oChkStopRev.Text = "Enable stop reversal";
			this.PRI_oChkStopRev.UseVisualStyleBackColor = false;
			this.PRI_oChkStopRev.Visible = false;
			this.PRI_oChkStopRev.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oChkStopToMktOnRej
			// 
			this.PRI_oChkStopToMktOnRej.AutoSize = true;
			this.PRI_oChkStopToMktOnRej.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkStopToMktOnRej.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkStopToMktOnRej.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkStopToMktOnRej.Location = new System.Drawing.Point(23, 60);
			this.PRI_oChkStopToMktOnRej.Name = "PRI_oChkStopToMktOnRej";
			this.PRI_oChkStopToMktOnRej.Size = new System.Drawing.Size(171, 20);
			this.PRI_oChkStopToMktOnRej.TabIndex = 13;
			this.PRI_oChkStopToMktOnRej.Text = "Convert to market on reject";
			this.PRI_oChkStopToMktOnRej.UseVisualStyleBackColor = false;
			this.PRI_oChkStopToMktOnRej.Click+=new EventHandler(ChkTrClicked);
			// 
			// PRI_oLblMktAfter
			// 
			this.PRI_oLblMktAfter.AutoSize = true;
			this.PRI_oLblMktAfter.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblMktAfter.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oLblMktAfter.Location = new System.Drawing.Point(323, 383);
			this.PRI_oLblMktAfter.Name = "PRI_oLblMktAfter";
			this.PRI_oLblMktAfter.Size = new System.Drawing.Size(145, 16);
			this.PRI_oLblMktAfter.TabIndex = 24;
			this.PRI_oLblMktAfter.Text = "seconds once partially filled";
			this.PRI_oLblMktAfter.Visible = false;
			// 
			// PRI_oChkMktAfter
			// 
			this.PRI_oChkMktAfter.AutoSize = true;
			this.PRI_oChkMktAfter.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkMktAfter.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oChkMktAfter.Location = new System.Drawing.Point(23, 382);
			this.PRI_oChkMktAfter.Name = "PRI_oChkMktAfter";
			this.PRI_oChkMktAfter.Size = new System.Drawing.Size(150, 20);
			this.PRI_oChkMktAfter.TabIndex = 22;
			this.PRI_oChkMktAfter.Text = "Convert to market after";
			this.PRI_oChkMktAfter.UseVisualStyleBackColor = false;
			this.PRI_oChkMktAfter.CheckedChanged += new EventHandler(ChkMktAfterCheckedChanged);
			this.PRI_oChkMktAfter.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oNmMktAfter
			// 
			this.PRI_oNmMktAfter.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmMktAfter.DecimalPlaces = 0;
			this.PRI_oNmMktAfter.FocusOnUpDown = false;
			this.PRI_oNmMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmMktAfter.HandleMouseEnter = false;
			this.PRI_oNmMktAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmMktAfter.Location = new System.Drawing.Point(262, 378);
			this.PRI_oNmMktAfter.Name = "PRI_oNmMktAfter";
			this.PRI_oNmMktAfter.ReadOnly = false;
			this.PRI_oNmMktAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmMktAfter.SelectAllOnEnter = false;
			this.PRI_oNmMktAfter.Size = new System.Drawing.Size(58, 24);
			this.PRI_oNmMktAfter.TabIndex = 23;
			this.PRI_oNmMktAfter.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.PRI_oNmMktAfter.Visible = false;
			this.PRI_oNmMktAfter.FormatString = null;
			this.PRI_oNmMktAfter.FormatText = false;
			// 
			// PRI_oChkTargetMktAt
			// 
			this.PRI_oChkTargetMktAt.AutoSize = true;
			this.PRI_oChkTargetMktAt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkTargetMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkTargetMktAt.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oChkTargetMktAt.Location = new System.Drawing.Point(23, 351);
			this.PRI_oChkTargetMktAt.Name = "PRI_oChkTargetMktAt";
			this.PRI_oChkTargetMktAt.Size = new System.Drawing.Size(135, 20);
			this.PRI_oChkTargetMktAt.TabIndex = 14;
			this.PRI_oChkTargetMktAt.Text = "Convert to market at";
			this.PRI_oChkTargetMktAt.UseVisualStyleBackColor = false;
			this.PRI_oChkTargetMktAt.CheckedChanged += new EventHandler(ChkTargetMktAtCheckedChanged);
			this.PRI_oChkTargetMktAt.Click+=new EventHandler(ChkTrClicked);
			// 
			// PRI_oNmTargetMktAtMsec
			// 
			this.PRI_oNmTargetMktAtMsec.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmTargetMktAtMsec.DecimalPlaces = 0;
			this.PRI_oNmTargetMktAtMsec.FocusOnUpDown = false;
			this.PRI_oNmTargetMktAtMsec.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
			this.PRI_oNmTargetMktAtMsec.HandleMouseEnter = false;
			this.PRI_oNmTargetMktAtMsec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmTargetMktAtMsec.Location = new System.Drawing.Point(338, 347);
			this.PRI_oNmTargetMktAtMsec.Name = "PRI_oNmTargetMktAtMsec";
			this.PRI_oNmTargetMktAtMsec.ReadOnly = false;
			this.PRI_oNmTargetMktAtMsec.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmTargetMktAtMsec.SelectAllOnEnter = false;
			this.PRI_oNmTargetMktAtMsec.Size = new System.Drawing.Size(64, 24);
			this.PRI_oNmTargetMktAtMsec.TabIndex = 16;
			this.PRI_oNmTargetMktAtMsec.Value = new System.Decimal(new int[] {
																				 500000,
																				 0,
																				 0,
																				 0});
			this.PRI_oNmTargetMktAtMsec.Visible = false;
			this.PRI_oNmTargetMktAtMsec.FormatString = null;
			this.PRI_oNmTargetMktAtMsec.FormatText = false;
			// 
			// PRI_oChkTargetToMkt
			// 
			this.PRI_oChkTargetToMkt.AutoSize = true;
			this.PRI_oChkTargetToMkt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkTargetToMkt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkTargetToMkt.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oChkTargetToMkt.Location = new System.Drawing.Point(23, 320);
			this.PRI_oChkTargetToMkt.Name = "PRI_oChkTargetToMkt";
			this.PRI_oChkTargetToMkt.Size = new System.Drawing.Size(241, 20);
			this.PRI_oChkTargetToMkt.TabIndex = 12;
			this.PRI_oChkTargetToMkt.Text = "Convert to market when target is touched";
			this.PRI_oChkTargetToMkt.UseVisualStyleBackColor = false;
			this.PRI_oChkTargetToMkt.Click+=new EventHandler(ChkTrClicked);
			// 
			// PRI_oLblTargetMktAt
			// 
			this.PRI_oLblTargetMktAt.AutoSize = true;
			this.PRI_oLblTargetMktAt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblTargetMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTargetMktAt.ForeColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.PRI_oLblTargetMktAt.Location = new System.Drawing.Point(402, 350);
			this.PRI_oLblTargetMktAt.Name = "PRI_oLblTargetMktAt";
			this.PRI_oLblTargetMktAt.Size = new System.Drawing.Size(19, 16);
			this.PRI_oLblTargetMktAt.TabIndex = 17;
			this.PRI_oLblTargetMktAt.Text = "µs";
			this.PRI_oLblTargetMktAt.Visible = false;
			// 
			// PRI_oDtStopMktAt
			// 
			this.PRI_oDtStopMktAt.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDtStopMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDtStopMktAt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDtStopMktAt.Location = new System.Drawing.Point(262, 84);
			this.PRI_oDtStopMktAt.Name = "PRI_oDtStopMktAt";
			this.PRI_oDtStopMktAt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDtStopMktAt.Size = new System.Drawing.Size(71, 24);
			this.PRI_oDtStopMktAt.TabIndex = 19;
			this.PRI_oDtStopMktAt.Visible = false;
			// 
			// PRI_oDtTargetMktAt
			// 
			this.PRI_oDtTargetMktAt.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDtTargetMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDtTargetMktAt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDtTargetMktAt.Location = new System.Drawing.Point(262, 347);
			this.PRI_oDtTargetMktAt.Name = "PRI_oDtTargetMktAt";
			this.PRI_oDtTargetMktAt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDtTargetMktAt.Size = new System.Drawing.Size(71, 24);
			this.PRI_oDtTargetMktAt.TabIndex = 15;
			this.PRI_oDtTargetMktAt.Visible = false;
			// 
			// PRI_oLblStopMktAt
			// 
			this.PRI_oLblStopMktAt.AutoSize = true;
			this.PRI_oLblStopMktAt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStopMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblStopMktAt.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblStopMktAt.Location = new System.Drawing.Point(402, 88);
			this.PRI_oLblStopMktAt.Name = "PRI_oLblStopMktAt";
			this.PRI_oLblStopMktAt.Size = new System.Drawing.Size(19, 16);
			this.PRI_oLblStopMktAt.TabIndex = 21;
			this.PRI_oLblStopMktAt.Text = "µs";
			this.PRI_oLblStopMktAt.Visible = false;
			// 
			// PRI_oChkStopMktAt
			// 
			this.PRI_oChkStopMktAt.AutoSize = true;
			this.PRI_oChkStopMktAt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkStopMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkStopMktAt.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkStopMktAt.Location = new System.Drawing.Point(23, 88);
			this.PRI_oChkStopMktAt.Name = "PRI_oChkStopMktAt";
			this.PRI_oChkStopMktAt.Size = new System.Drawing.Size(135, 20);
			this.PRI_oChkStopMktAt.TabIndex = 18;
			this.PRI_oChkStopMktAt.Text = "Convert to market at";
			this.PRI_oChkStopMktAt.UseVisualStyleBackColor = false;
			this.PRI_oChkStopMktAt.CheckedChanged += new EventHandler(ChkStopMktAtCheckedChanged);
			this.PRI_oChkStopMktAt.Click+=new EventHandler(ChkTrClicked);
			// 
			// PRI_oNmStopMktAtMsec
			// 
			this.PRI_oNmStopMktAtMsec.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmStopMktAtMsec.DecimalPlaces = 0;
			this.PRI_oNmStopMktAtMsec.FocusOnUpDown = false;
			this.PRI_oNmStopMktAtMsec.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
			this.PRI_oNmStopMktAtMsec.HandleMouseEnter = false;
			this.PRI_oNmStopMktAtMsec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmStopMktAtMsec.Location = new System.Drawing.Point(338, 84);
			this.PRI_oNmStopMktAtMsec.Name = "PRI_oNmStopMktAtMsec";
			this.PRI_oNmStopMktAtMsec.ReadOnly = false;
			this.PRI_oNmStopMktAtMsec.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmStopMktAtMsec.SelectAllOnEnter = false;
			this.PRI_oNmStopMktAtMsec.Size = new System.Drawing.Size(64, 24);
			this.PRI_oNmStopMktAtMsec.TabIndex = 20;
			this.PRI_oNmStopMktAtMsec.Value = new System.Decimal(new int[] {
																			   500000,
																			   0,
																			   0,
																			   0});
			this.PRI_oNmStopMktAtMsec.Visible = false;
			this.PRI_oNmStopMktAtMsec.FormatString = null;
			this.PRI_oNmStopMktAtMsec.FormatText = false;
			// 
			// PRI_oLblBrNote
			// 
			this.PRI_oLblBrNote.AutoSize = true;
			this.PRI_oLblBrNote.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBrNote.ForeColor = System.Drawing.Color.Tomato;
			this.PRI_oLblBrNote.Location = new System.Drawing.Point(49, 257);
			this.PRI_oLblBrNote.Name = "PRI_oLblBrNote";
			this.PRI_oLblBrNote.Size = new System.Drawing.Size(416, 16);
			this.PRI_oLblBrNote.TabIndex = 99;
			this.PRI_oLblBrNote.Text = "Note: Stop orders rejected by the exchange will be resubmitted as market orders";
			this.PRI_oLblBrNote.Visible = false;
			// 
			// PRI_oLblBr2
			// 
			this.PRI_oLblBr2.AutoSize = true;
			this.PRI_oLblBr2.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBr2.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblBr2.Location = new System.Drawing.Point(39, 232);
			this.PRI_oLblBr2.Name = "PRI_oLblBr2";
			this.PRI_oLblBr2.Size = new System.Drawing.Size(170, 16);
			this.PRI_oLblBr2.TabIndex = 98;
			this.PRI_oLblBr2.Text = "when last trade price has moved";
			this.PRI_oLblBr2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblBr2.Visible = false;
			// 
			// PRI_oLblBr
			// 
			this.PRI_oLblBr.AutoSize = true;
			this.PRI_oLblBr.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBr.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblBr.Location = new System.Drawing.Point(280, 206);
			this.PRI_oLblBr.Name = "PRI_oLblBr";
			this.PRI_oLblBr.Size = new System.Drawing.Size(78, 16);
			this.PRI_oLblBr.TabIndex = 7;
			this.PRI_oLblBr.Text = "ticks of profit";
			this.PRI_oLblBr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblBr.Visible = false;
			// 
			// PRI_oNmBrTicks
			// 
			this.PRI_oNmBrTicks.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmBrTicks.DecimalPlaces = 0;
			this.PRI_oNmBrTicks.FocusOnUpDown = false;
			this.PRI_oNmBrTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmBrTicks.HandleMouseEnter = false;
			this.PRI_oNmBrTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmBrTicks.Location = new System.Drawing.Point(219, 202);
			this.PRI_oNmBrTicks.Name = "PRI_oNmBrTicks";
			this.PRI_oNmBrTicks.ReadOnly = false;
			this.PRI_oNmBrTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmBrTicks.SelectAllOnEnter = false;
			this.PRI_oNmBrTicks.Size = new System.Drawing.Size(58, 24);
			this.PRI_oNmBrTicks.TabIndex = 6;
			this.PRI_oNmBrTicks.Value = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.PRI_oNmBrTicks.Visible = false;
			this.PRI_oNmBrTicks.FormatString = null;
			this.PRI_oNmBrTicks.FormatText = false;
			// 
			// PRI_oLblBrTrig
			// 
			this.PRI_oLblBrTrig.AutoSize = true;
			this.PRI_oLblBrTrig.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBrTrig.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblBrTrig.Location = new System.Drawing.Point(280, 232);
			this.PRI_oLblBrTrig.Name = "PRI_oLblBrTrig";
			this.PRI_oLblBrTrig.Size = new System.Drawing.Size(88, 16);
			this.PRI_oLblBrTrig.TabIndex = 10;
			this.PRI_oLblBrTrig.Text = "ticks into profit";
			this.PRI_oLblBrTrig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oLblBrTrig.Visible = false;
			// 
			// PRI_oChkBr
			// 
			this.PRI_oChkBr.AutoSize = true;
			this.PRI_oChkBr.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkBr.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkBr.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkBr.Location = new System.Drawing.Point(23, 205);
			this.PRI_oChkBr.Name = "PRI_oChkBr";
			this.PRI_oChkBr.Size = new System.Drawing.Size(129, 20);
			this.PRI_oChkBr.TabIndex = 5;
			this.PRI_oChkBr.Text = "Move to break even ";
			this.PRI_oChkBr.UseVisualStyleBackColor = false;
			this.PRI_oChkBr.CheckedChanged += new EventHandler(ChkBrCheckedChanged);
			this.PRI_oChkBr.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oNmBrTrigTicks
			// 
			this.PRI_oNmBrTrigTicks.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmBrTrigTicks.DecimalPlaces = 0;
			this.PRI_oNmBrTrigTicks.FocusOnUpDown = false;
			this.PRI_oNmBrTrigTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmBrTrigTicks.HandleMouseEnter = false;
			this.PRI_oNmBrTrigTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmBrTrigTicks.Location = new System.Drawing.Point(219, 228);
			this.PRI_oNmBrTrigTicks.Name = "PRI_oNmBrTrigTicks";
			this.PRI_oNmBrTrigTicks.ReadOnly = false;
			this.PRI_oNmBrTrigTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmBrTrigTicks.SelectAllOnEnter = false;
			this.PRI_oNmBrTrigTicks.Size = new System.Drawing.Size(58, 24);
			this.PRI_oNmBrTrigTicks.TabIndex = 9;
			this.PRI_oNmBrTrigTicks.Value = new System.Decimal(new int[] {
																			 0,
																			 0,
																			 0,
																			 0});
			this.PRI_oNmBrTrigTicks.Visible = false;
			this.PRI_oNmBrTrigTicks.FormatString = null;
			this.PRI_oNmBrTrigTicks.FormatText = false;
			// 
			// PRI_oLblStpTrigTks2
			// 
			this.PRI_oLblStpTrigTks2.AutoSize = true;
			this.PRI_oLblStpTrigTks2.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblStpTrigTks2.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oLblStpTrigTks2.Location = new System.Drawing.Point(360, 176);
			this.PRI_oLblStpTrigTks2.Name = "PRI_oLblStpTrigTks2";
			this.PRI_oLblStpTrigTks2.Size = new System.Drawing.Size(88, 16);
			this.PRI_oLblStpTrigTks2.TabIndex = 3;
			this.PRI_oLblStpTrigTks2.Text = "ticks into profit";
			this.PRI_oLblStpTrigTks2.Visible = false;
			// 
			// PRI_oChkStpTrigTks
			// 
			this.PRI_oChkStpTrigTks.AutoSize = true;
			this.PRI_oChkStpTrigTks.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkStpTrigTks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oChkStpTrigTks.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
			this.PRI_oChkStpTrigTks.Location = new System.Drawing.Point(42, 175);
			this.PRI_oChkStpTrigTks.Name = "PRI_oChkStpTrigTks";
			this.PRI_oChkStpTrigTks.Size = new System.Drawing.Size(256, 20);
			this.PRI_oChkStpTrigTks.TabIndex = 1;
			this.PRI_oChkStpTrigTks.Text = "Start trailing when the last trade price moves";
			this.PRI_oChkStpTrigTks.UseVisualStyleBackColor = false;
			this.PRI_oChkStpTrigTks.Visible = false;
			this.PRI_oChkStpTrigTks.Click += new EventHandler(ChkTrClicked);
			// 
			// PRI_oNmStpTrigTks
			// 
			this.PRI_oNmStpTrigTks.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmStpTrigTks.DecimalPlaces = 0;
			this.PRI_oNmStpTrigTks.FocusOnUpDown = false;
			this.PRI_oNmStpTrigTks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmStpTrigTks.HandleMouseEnter = false;
			this.PRI_oNmStpTrigTks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmStpTrigTks.Location = new System.Drawing.Point(299, 171);
			this.PRI_oNmStpTrigTks.Name = "PRI_oNmStpTrigTks";
			this.PRI_oNmStpTrigTks.ReadOnly = false;
			this.PRI_oNmStpTrigTks.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmStpTrigTks.SelectAllOnEnter = false;
			this.PRI_oNmStpTrigTks.Size = new System.Drawing.Size(58, 24);
			this.PRI_oNmStpTrigTks.TabIndex = 2;
			this.PRI_oNmStpTrigTks.Value = new System.Decimal(new int[] {
																			0,
																			0,
																			0,
																			0});
			this.PRI_oNmStpTrigTks.Visible = false;
			this.PRI_oNmStpTrigTks.FormatString = null;
			this.PRI_oNmStpTrigTks.FormatText = false;
			// 
			// PRI_oPnlStops
			// 
			this.PRI_oPnlStops.Angle = 90;
			this.PRI_oPnlStops.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlStops.BellShape = false;
			this.PRI_oPnlStops.BorderColor = System.Drawing.Color.Gray;
			this.PRI_oPnlStops.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlStops.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlStops.Location = new System.Drawing.Point(11, 18);
			this.PRI_oPnlStops.ManualRepaint = false;
			this.PRI_oPnlStops.Name = "PRI_oPnlStops";
			this.PRI_oPnlStops.Size = new System.Drawing.Size(497, 261);
			this.PRI_oPnlStops.TabIndex = 107;
			// 
			// PRI_oPnlTargets
			// 
			this.PRI_oPnlTargets.Angle = 90;
			this.PRI_oPnlTargets.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlTargets.BellShape = false;
			this.PRI_oPnlTargets.BorderColor = System.Drawing.Color.Gray;
			this.PRI_oPnlTargets.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlTargets.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlTargets.Location = new System.Drawing.Point(11, 301);
			this.PRI_oPnlTargets.ManualRepaint = false;
			this.PRI_oPnlTargets.Name = "PRI_oPnlTargets";
			this.PRI_oPnlTargets.Size = new System.Drawing.Size(497, 115);
			this.PRI_oPnlTargets.TabIndex = 108;
			// 
			// Bracket
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CancelButton = this.PRI_oBnClose;
			this.ClientSize = new System.Drawing.Size(951, 465);
			this.Controls.Add(this.PRI_oPnlBG);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Bracket";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure Brackets";
			this.Closing += new System.ComponentModel.CancelEventHandler(FrmClosing);
			this.Load += new EventHandler(FrmLoad);
			this.MouseDown += new MouseEventHandler(FrmMouseDown);
			this.Resize += new EventHandler(FrmResize);
			this.PRI_oPnlBG.ResumeLayout(false);
			this.PRI_oPnlBG.PerformLayout();
			this.PRI_oPnlButtons.ResumeLayout(false);
			this.PRI_oPnlMore.ResumeLayout(false);
			this.PRI_oPnlMore.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Appends a new data row at the end of the grid's HeaderRows, the collection this form
		/// uses to hold levels, and wires its cell handlers. Returns null if that fails.
		/// </summary>
		private CellRow AddARow(GridEx oGrid)
		{
			try
			{
				ValueRow oRow = new ValueRow();
				oGrid.HeaderRows.Add(oRow);
				ApplyEvents(oRow);
				return oRow;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}
		}

		/// <summary>
		/// Prepares a new row: not selectable, 22 pixels high and transparent, with each cell set
		/// to an empty string. The empty strings matter because validateInput, oCell_ValueChanged
		/// and the leaving-edit handlers read Value as string and check its Length or compare it.
		/// </summary>
		private void ApplyEvents(CellRow oRow)
		{
			try
			{
				oRow.CanBeSelected = false;
				oRow.Height = 22;
				((Xceed.Grid.GridElement)oRow).BackColor = Color.Transparent;
				foreach(Cell oCell in oRow.Cells)
				{
					oCell.Value = string.Empty;
					oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
					oCell.ValueChanged += new EventHandler(oCell_ValueChanged);
					// Only the Ticks column (index 0) gets the duplicate-value check; a change in
					// the Qty column only enables Save.
					if(oCell.ParentColumn.Index == 0)
						oCell.LeavingEdit += new LeavingEditEventHandler(oCell_LeavingEdit);
					else
						oCell.LeavingEdit += new LeavingEditEventHandler(oCell_GenLeavingEdit);
					oCell.Paint += new GridPaintEventHandler(oCell_Paint);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public void PopulateBrackets()
		{
			try
			{
				doPopulate();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Rebuilds the combo box items from the keys of AppMain.PUB_oBracketTemplates in key index
		/// order. When called from another thread, for example through notify, it re-invokes itself
		/// on the UI thread first.
		/// </summary>
		private void doPopulate()
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new MethodInvoker(doPopulate));
					return;
				}
				PRI_oCbBracket.Items.Clear();
				for (int i=0;i< AppMain.PUB_oBracketTemplates.Count;i++)
					PRI_oCbBracket.Items.Add(AppMain.PUB_oBracketTemplates.GetKey(i));
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Same as AddARow, but puts the row at iIndex. SelectBracket passes Count - 1 so that
		/// loaded levels go in front of the trailing blank row, and the Insert menu passes the
		/// current row's index.
		/// </summary>
		private CellRow InsertARow(GridEx oGrid, int iIndex)
		{
			try
			{
				ValueRow oRow = new ValueRow();
				oGrid.HeaderRows.Insert(iIndex, oRow);
				ApplyEvents(oRow);
				return oRow;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}
		}

		/// <summary>
		/// Stop Only takes precedence over Target Only. With neither checked, or on error, the type
		/// is BT_BOTH.
		/// </summary>
		private string GetBracketType()
		{
			try
			{
				if(PRI_oChkTypeStop.Checked)
					return BT_STOP;
				if(PRI_oChkTypeTarget.Checked)
					return BT_TARGET;
				return BT_BOTH;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return BT_BOTH;
			}
		}

		private void SetBracketType(string sBT)
		{
			try
			{
				switch(sBT)
				{
					case BT_STOP:
						PRI_oChkTypeStop.Checked = true;
						break;
					case BT_TARGET:
						PRI_oChkTypeTarget.Checked = true;
						break;
					default:
						PRI_oChkTypeBoth.Checked = true;
						break;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns 1 when the form can be saved and 0 otherwise, after showing a message and
		/// putting the offending cell into edit. It checks that the name is not empty, then checks
		/// every target row and every stop row: both cells must be filled and neither may equal the
		/// text "0". A fully blank row is skipped only when it is the last row. A grid whose only
		/// row is blank passes only for the matching one-sided type: Stop Only for the target grid,
		/// Target Only for the stop grid.
		/// </summary>
		private int validateInput()
		{
			try
			{
				CellRow oRow;
				string sCellValueH;      //ticks value
				string sCellValueV;      //qty value
				int iTotStopClicks =0;

				if(PRI_oCbBracket.Text.Length == 0)
				{
					AppMain.pMessage("Bracket name is empty");
					PRI_oCbBracket.Focus();
					return 0;
				}
				// Under the empty-row rule below, a blank row in the middle of the grid is not
				// skipped. It falls through to the "cannot be empty" message for its Ticks cell.
				for (int i=0; i<PRI_oGdTarget.HeaderRows.Count;i++)    //Index by 0
				{
					oRow = PRI_oGdTarget.HeaderRows[i] as CellRow;
					sCellValueH = oRow.Cells[0].Value as string;
					sCellValueV = oRow.Cells[1].Value as string;

					// ignore the last row of grid if it's empty on both fields
					if(sCellValueH.Length==0 && sCellValueV.Length==0)
					{
						// special rule: if there's only one row in target, and it's empty, 
						// it means the bracket is stop only, 
						// skip the check, if it's not the stop only bracket, pop message
						if(PRI_oGdTarget.HeaderRows.Count==1)
						{
							if(PRI_oChkTypeStop.Checked) break;
							PRI_oGdTarget.CurrentRow = oRow;
							PRI_oGdTarget.CurrentCell = oRow.Cells[0];
							AppMain.pMessage("Target is empty");
							oRow.Cells[0].EnterEdit();
							return 0;
						}
						// when target is not stop only, skip the last row (which is always empty)
						else
						{
							if(i == PRI_oGdTarget.HeaderRows.Count - 1) break;
						}
					}
					if(sCellValueH.Length==0)
					{
						PRI_oGdTarget.CurrentRow = oRow;
						PRI_oGdTarget.CurrentCell = oRow.Cells[0];
						AppMain.pMessage("Target "+oRow.Cells[0].FieldName+" cannot be empty");
						oRow.Cells[0].EnterEdit();
						return 0;
					}
					if(sCellValueV.Length==0)
					{
						PRI_oGdTarget.CurrentRow = oRow;
						PRI_oGdTarget.CurrentCell = oRow.Cells[1];
						AppMain.pMessage("Target "+oRow.Cells[1].FieldName+" cannot be empty");
						oRow.Cells[1].EnterEdit();
						return 0;
					}
					// The zero test is an exact text comparison with "0".
					if(sCellValueH == "0")
					{
						PRI_oGdTarget.CurrentRow = oRow;
						PRI_oGdTarget.CurrentCell = oRow.Cells[0];
						AppMain.pMessage("Target "+oRow.Cells[0].FieldName+" cannot be zero");
						oRow.Cells[0].EnterEdit();
						return 0;
					}
					if(sCellValueV == "0")
					{
						PRI_oGdTarget.CurrentRow = oRow;
						PRI_oGdTarget.CurrentCell = oRow.Cells[1];
						AppMain.pMessage("Target "+oRow.Cells[1].FieldName+" cannot be zero");
						oRow.Cells[1].EnterEdit();
						return 0;
					}
				}
				// The stop grid gets the same checks as the target grid, plus a numeric parse of
				// Qty and the stop reversal total.
				for (int i=0; i<PRI_oGdStop.HeaderRows.Count;i++)
				{
					oRow = PRI_oGdStop.HeaderRows[i] as CellRow;
					sCellValueH = oRow.Cells[0].Value as string;
					sCellValueV = oRow.Cells[1].Value as string;
					if(sCellValueH.Length==0 && sCellValueV.Length==0)
					{
						// special rule: if there's only one row in target, and it's empty, 
						// it means the bracket is target only, 
						// skip the check, if it's not the target only bracket, pop message
						if(PRI_oGdStop.HeaderRows.Count==1)
						{
							if(PRI_oChkTypeTarget.Checked) break;
							PRI_oGdStop.CurrentRow = oRow;
							PRI_oGdStop.CurrentCell = oRow.Cells[0];
							AppMain.pMessage("Stop is empty");
							oRow.Cells[0].EnterEdit();
							return 0;
						}
							// when target is not target only, skip the last row (which is always empty)
						else if(i == PRI_oGdStop.HeaderRows.Count - 1) break;

					}
					if(sCellValueH.Length==0)
					{
						PRI_oGdStop.CurrentRow = oRow;
						PRI_oGdStop.CurrentCell = oRow.Cells[0];
						AppMain.pMessage("Stop "+oRow.Cells[0].FieldName+" cannot be empty");
						oRow.Cells[0].EnterEdit();
						return 0;
					}
					if(sCellValueV.Length==0)
					{
						PRI_oGdStop.CurrentRow = oRow;
						PRI_oGdStop.CurrentCell = oRow.Cells[1];
						AppMain.pMessage("Stop "+oRow.Cells[1].FieldName+" cannot be empty");
						oRow.Cells[1].EnterEdit();
						return 0;
					}
					if(sCellValueH == "0")
					{
						PRI_oGdStop.CurrentRow = oRow;
						PRI_oGdStop.CurrentCell = oRow.Cells[0];
						AppMain.pMessage("Stop "+oRow.Cells[0].FieldName+" cannot be zero");
						oRow.Cells[0].EnterEdit();
						return 0;
					}
					if(sCellValueV == "0")
					{
						PRI_oGdStop.CurrentRow = oRow;
						PRI_oGdStop.CurrentCell = oRow.Cells[1];
						AppMain.pMessage("Stop "+oRow.Cells[1].FieldName+" cannot be zero");
						oRow.Cells[1].EnterEdit();
						return 0;
					}
					// Each stop row's Qty text must parse as an Int32; any other text fails with
					// an "is invalid" message.
					int iTotStopTicks =0;
					try
					{
						iTotStopTicks = System.Convert.ToInt32(sCellValueV);
					}
					catch
					{
						PRI_oGdStop.CurrentRow = oRow;
						PRI_oGdStop.CurrentCell = oRow.Cells[1];
						AppMain.pMessage("Stop "+oRow.Cells[1].FieldName+" is invalid");
						oRow.Cells[1].EnterEdit();
						return 0;
					}
					// The running total is the sum of stop quantities. With Stop Only and stop
					// reversal both checked, the check fires at index Count - 2, the last row
					// before the blank one. For a stop row with Qty 1 followed by the blank row,
					// Count is 2, so at i = 0 the total of 1 is below 2 and saving is refused.
					iTotStopClicks += iTotStopTicks;
					// for stop reversal, exclude the last line (which is always empty)
					if(i == PRI_oGdStop.HeaderRows.Count - 2 && PRI_oChkTypeStop.Checked && PRI_oChkStopRev.Checked && iTotStopClicks < 2)
					{
						PRI_oGdStop.CurrentRow = oRow;
						PRI_oGdStop.CurrentCell = oRow.Cells[1];
						AppMain.pMessage("Total Stop "+oRow.Cells[1].FieldName+" should be at least 2 when the stop reversal is enabled");
						oRow.Cells[1].EnterEdit();
						return 0;
					}
				}
				return 1;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		/// <summary>
		/// Sets up the two convert-to-market-at time pickers and their microsecond fields, and
		/// hooks the market-after field so that editing any of them enables Save.
		/// </summary>
		private void PopulateDtps()
		{
			try
			{
				// Target and stop market-at times
				this.InitDtp(this.PRI_oDtStopMktAt);
				this.InitDtp(this.PRI_oDtTargetMktAt);
				this.InitNm(this.PRI_oNmTargetMktAtMsec);
				this.InitNm(this.PRI_oNmStopMktAtMsec);

				PRI_oNmMktAfter.Nm.ValueChanged += new EventHandler(this.NmStpTrigTks_ValueChanged);
				PRI_oNmMktAfter.Nm.KeyPress += new KeyPressEventHandler(this.NmStpTrigTks_KeyPress);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Limits a microsecond field to 0..999999 with format string "000000", which pads 500 to
		/// 000500. It resets the value to 0, replacing the 500000 set in the designer, and hooks
		/// its value and key-press events to enable Save.
		/// </summary>
		private void InitNm(Numeric oNm)
		{
			try
			{
				oNm.Nm.Minimum = 0;
				oNm.Nm.Maximum = 999999;
				oNm.Nm.FormatText = true;
				oNm.Nm.FormatString = "000000";
				oNm.Value = 0;
				oNm.Nm.ValueChanged += new EventHandler(this.NmStpTrigTks_ValueChanged);
				oNm.Nm.KeyPress += new KeyPressEventHandler(this.NmStpTrigTks_KeyPress);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Shows only hours, minutes and seconds. The picker starts at the current local time, plus
		/// iAddHours when that is positive, and its wheel, value and key events are attached here.
		/// </summary>
		private void InitDtp(TimeControl oDtp, int iAddHours = 0)
		{
			try
			{
				oDtp.Dtp.Format = DateTimePickerFormat.Custom;
				oDtp.Dtp.CustomFormat = "HH:mm:ss";
				oDtp.MouseWheel += new MouseEventHandler(this.DtMouseWheel);
				if(iAddHours > 0)
					oDtp.Dtp.Value = System.DateTime.Now.AddHours(iAddHours);
				else
					oDtp.Dtp.Value = System.DateTime.Now;

				oDtp.Dtp.ValueChanged += new EventHandler(this.NmStpTrigTks_ValueChanged);
				oDtp.Dtp.KeyPress += new KeyPressEventHandler(this.NmStpTrigTks_KeyPress);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Turns wheel movement into Up or Down key presses sent to the focused control, so
		/// wheeling over a time picker steps its selected part. A positive Delta sends Up.
		/// </summary>
		private void DtMouseWheel(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if(oArgs.Delta > 0)
					SendKeys.Send("{UP}");
				else
					SendKeys.Send("{DOWN}");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Callback for every request this form sends; oContext is the context string given to
		/// putINTRequest. The result of doInitialCheckMRV chooses the branch. 0 is handled as a
		/// failure, -1 dispatches on the context, and any other value is used only for KOI, where
		/// the reply message itself carries template levels.
		/// </summary>
		public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
		{
			try
			{
				string sError;
				int iInitialCheckRt;
				string sContext = oContext.ToString();
				iInitialCheckRt = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sError);

				if(iInitialCheckRt == 0)
				{
					// On failure the user sees the error unless this was the KOI fetch. ADD_ON_DEL
					// is handled differently: it is only sent after its DEL_ADD delete completed,
					// so the template is removed from the main frame instead of showing the error.
					if(sContext != KOI)
					{
						if(sContext == ADD_ON_DEL)
						{
							OMNM oRqNM = oOMReq.OMgetRqNM();
							AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.RemoveBracket), new object[] {
								oRqNM.OMgetDataString(FLD_BRACKET_TEMPLATE_NAME, 0)});
						}
						else
							AppMain.pMessage(sError, MessageBoxIcon.Error);
					}
					return;
				}

				if(iInitialCheckRt == -1)
				{
					switch(sContext)
					{
						// A completed DEL removes the template locally. A completed DEL_ADD, the
						// first half of an overwrite, goes on to send the new levels through Add
						// under ADD_ON_DEL.
						case DEL:
							OMNM oRqNM = oOMReq.OMgetRqNM();
							this.Deleted(oRqNM.OMgetDataString(FLD_BRACKET_TEMPLATE_NAME, 0));
							break;
						case DEL_ADD:
							oRqNM = oOMReq.OMgetRqNM();
							this.Add(oRqNM.OMgetDataString(FLD_BRACKET_TEMPLATE_NAME, 0));
							break;
						// For ADD and ADD_ON_DEL, the cache is updated from the request that was
						// sent, not from the reply, so the stored levels match what the form
						// submitted.
						case ADD:
						case ADD_ON_DEL:
							oRqNM = oOMReq.OMgetRqNM();
							this.PopulateLevels(oRqNM, sContext);
							break;
						// For KOI, -1 refills the name list from the cache that the KOI replies
						// handled in the else branch have filled.
						case KOI:
							this.doPopulate();
							break;
					}
				}
				else
				{
					if(sContext == KOI)
						this.PopulateLevels(oMnm, sContext);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Copies the bracket-wide settings, each read at index 0, into oData, but only for fields
		/// the message actually carries; absent fields are left unset.
		/// </summary>
		private void PopulateLevelZero(BracketData oData, OMNM oMnm)
		{
			try
			{
				if(oMnm.OMgetFieldCount(FLD_TRAILING_FIELD) > 0) oData[BracketPos.TrailingField] = oMnm.OMgetDataString(FLD_TRAILING_FIELD, 0);
				if(oMnm.OMgetFieldCount(FLD_TRAIL_STOP_TRIGGER_TICKS) > 0) oData[BracketPos.TrStpTrigTicks] = oMnm.OMgetDataString(FLD_TRAIL_STOP_TRIGGER_TICKS, 0);
				if(oMnm.OMgetFieldCount(FLD_BREAKEVEN_FIELD) > 0) oData[BracketPos.BrField] = oMnm.OMgetDataString(FLD_BREAKEVEN_FIELD, 0);
				if(oMnm.OMgetFieldCount(FLD_BREAKEVEN_TICKS) > 0) oData[BracketPos.BrTicks] = oMnm.OMgetDataString(FLD_BREAKEVEN_TICKS, 0);
				if(oMnm.OMgetFieldCount(FLD_BREAKEVEN_TRIGGER_TICKS) > 0) oData[BracketPos.BrTrigTicks] = oMnm.OMgetDataString(FLD_BREAKEVEN_TRIGGER_TICKS, 0);
				if(oMnm.OMgetFieldCount(FLD_STOP_TO_REVERSE_FIELD) > 0) oData[BracketPos.StopReversal] = oMnm.OMgetDataString(FLD_STOP_TO_REVERSE_FIELD, 0);
				if(oMnm.OMgetFieldCount(FLD_BRACKET_TYPE) > 0) oData[BracketPos.Type] = oMnm.OMgetDataString(FLD_BRACKET_TYPE, 0);
				if(oMnm.OMgetFieldCount(FLD_MARKET_AFTER_TIME_SEC) > 0) oData[BracketPos.TargetMktAfter] = oMnm.OMgetDataString(FLD_MARKET_AFTER_TIME_SEC, 0);
				if(oMnm.OMgetFieldCount(FLD_STOP_LIM_ENABLED) > 0) oData[BracketPos.StopLimEnabled] = oMnm.OMgetDataString(FLD_STOP_LIM_ENABLED, 0);
				if(oMnm.OMgetFieldCount(FLD_TARGET_TO_MARKET) > 0) oData[BracketPos.TargetToMkt] = oMnm.OMgetDataString(FLD_TARGET_TO_MARKET, 0);
				if(oMnm.OMgetFieldCount(FLD_STOP_TO_MARKET_ON_REJECT) > 0) oData[BracketPos.StopToMktOnRej] = oMnm.OMgetDataString(FLD_STOP_TO_MARKET_ON_REJECT, 0);
				if(oMnm.OMgetFieldCount(FLD_TARGET_MARKET_SSM) > 0) oData[BracketPos.TargetMktSSM] = oMnm.OMgetDataString(FLD_TARGET_MARKET_SSM, 0);
				if(oMnm.OMgetFieldCount(FLD_TARGET_MARKET_USECS) > 0) oData[BracketPos.TargetMktUsecs] = oMnm.OMgetDataString(FLD_TARGET_MARKET_USECS, 0);
				if(oMnm.OMgetFieldCount(FLD_STOP_MARKET_SSM) > 0) oData[BracketPos.StopMktSSM] = oMnm.OMgetDataString(FLD_STOP_MARKET_SSM, 0);
				if(oMnm.OMgetFieldCount(FLD_STOP_MARKET_USECS) > 0) oData[BracketPos.StopMktUsecs] = oMnm.OMgetDataString(FLD_STOP_MARKET_USECS, 0);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Merges template levels from a message into the shared cache, marshalling to the UI
		/// thread first because it also changes the combo box. A name that is not yet cached gets
		/// an empty SortedList keyed by level number and is added to the combo. Only for ADD or KOI
		/// is it also announced to the main frame; under ADD_ON_DEL, Add removed the name only from
		/// the cache and the combo, not from the main frame.
		/// </summary>
		private void PopulateLevels(OMNM oMnm, string sContext)
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new OmnmWrapS(PopulateLevels), new object[] {oMnm, sContext});
					return;
				}
				int iCntBracketTypes = oMnm.OMgetFieldCount(FLD_BRACKET_TEMPLATE_NAME);
				string sBracketKey;
				int iLevels, iLevel;
				string sLevel;
				BracketData oData;
				SortedList oBracketLevels;
				for (int i = 0; i<iCntBracketTypes;i++)
				{
					sBracketKey = oMnm.OMgetDataString(FLD_BRACKET_TEMPLATE_NAME, i);
					// The level count is the number of FLD_LEVEL values in the whole message, and
					// each level is read at index j.
					iLevels = oMnm.OMgetFieldCount(FLD_LEVEL);
					if(!AppMain.PUB_oBracketTemplates.ContainsKey(sBracketKey))
					{
						oBracketLevels = new SortedList();
						AppMain.PUB_oBracketTemplates.Add(sBracketKey, oBracketLevels);
						PRI_oCbBracket.Items.Add(sBracketKey);
						if(sContext == ADD || sContext == KOI)
							AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.AddBracket), new object[] {
								sBracketKey});
						if(PRI_oCbBracket.Text == sBracketKey)  //it's my creation.
							PRI_oBnDelete.Visible = true;
					}		
					else
						oBracketLevels = AppMain.PUB_oBracketTemplates[sBracketKey] as SortedList;
					for (int j=0;j<iLevels;j++)
					{
						sLevel = oMnm.OMgetDataString(FLD_LEVEL, j);
						iLevel = System.Convert.ToInt32(sLevel);
						// An existing entry for the same level number is replaced, so saving again
						// overwrites levels. SortedList.Add would throw on a duplicate key.
						if(oBracketLevels.ContainsKey(iLevel))
							oBracketLevels.Remove(iLevel);
						oData = new BracketData();
						// Bracket-wide fields are taken only with the first level of a message.
						// Add sends one level per request, so under ADD and ADD_ON_DEL every
						// stored level gets them; SelectBracket reads them only from the lowest
						// level.
						if(j == 0) PopulateLevelZero(oData, oMnm);
						// Per-level values are read at index j whenever the field is present at
						// all.
						if(oMnm.OMgetFieldCount(FLD_TARGET_QTY) > 0) oData[BracketPos.TargetQty] = oMnm.OMgetDataString(FLD_TARGET_QTY, j);
						if(oMnm.OMgetFieldCount(FLD_TARGET_TICKS) > 0) oData[BracketPos.TargetTks] = oMnm.OMgetDataString(FLD_TARGET_TICKS, j);
						if(oMnm.OMgetFieldCount(FLD_STOP_QTY) > 0) oData[BracketPos.StopQty] = oMnm.OMgetDataString(FLD_STOP_QTY, j);
						if(oMnm.OMgetFieldCount(FLD_STOP_TICKS) > 0) oData[BracketPos.StopTks] = oMnm.OMgetDataString(FLD_STOP_TICKS, j);
						oBracketLevels.Add(iLevel, oData);
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}


		/// <summary>
		/// Replaces the designer's items with three price fields, selects Last Price, and keeps the
		/// combo disabled and hidden. Add sends the Last Price field whenever trailing is checked,
		/// whatever this combo shows.
		/// </summary>
		private void PopulateTrailFields()
		{
			try
			{
				PRI_oCbTrField.Items.Clear();
				PRI_oCbTrField.Items.Add("Bid Price");
				PRI_oCbTrField.Items.Add("Offer Price");
				PRI_oCbTrField.Items.Add("Last Price");
				// default
				PRI_oCbTrField.SelectedItem = "Last Price";
				PRI_oCbTrField.Enabled = false;
				PRI_oCbTrField.Visible = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lays out the three label-number-label rows of the options panel and gives their numbers
		/// a range of -9999..9999. AlignLabelsOnce repeats the layout after the form is first
		/// activated.
		/// </summary>
		private void InitStpTks()
		{
			try
			{
				InitStpTks(this.PRI_oChkStpTrigTks, this.PRI_oNmStpTrigTks, this.PRI_oLblStpTrigTks2);
				InitStpTks(this.PRI_oChkBr, this.PRI_oNmBrTicks, this.PRI_oLblBr);
				InitStpTks(this.PRI_oLblBr2, this.PRI_oNmBrTrigTicks, this.PRI_oLblBrTrig);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		private void InitStpTks(Control oLeft, Numeric oCenter, Control oRight)
		{
			try
			{
				PositionCenterControl(oLeft, oCenter, oRight);
				oCenter.Nm.Minimum = -9999;
				oCenter.Nm.Maximum = 9999;
				oCenter.Nm.ValueChanged += new EventHandler(this.NmStpTrigTks_ValueChanged);
				oCenter.Nm.KeyPress += new KeyPressEventHandler(this.NmStpTrigTks_KeyPress);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Places oCenter right after oLeft, with a 6-pixel gap after a Label and none after other
		/// controls, and places oRight 4 pixels after oCenter. For example, the trail-trigger check
		/// box ends at 42 + 256 = 298, so the number box starts at 298 and ends at 356 with its
		/// width of 58, and the label starts at 360.
		/// </summary>
		private void PositionCenterControl(Control oLeft, Control oCenter, Control oRight)
		{
			try
			{
				if(oLeft is Label)
					oCenter.Left = oLeft.Right + 6;
				else
					oCenter.Left = oLeft.Right;
				
				oRight.Left = oCenter.Right + 4;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Any key press in a hooked numeric or time field counts as an edit and enables Save.
		/// </summary>
		private void NmStpTrigTks_KeyPress(object oSender, KeyPressEventArgs oArgs)
		{
			try
			{
				PRI_oBnSave.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		private void NmStpTrigTks_ValueChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnSave.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sorts both grids by ticks so that levels are numbered in tick order. It then either
		/// overwrites an existing name through Delete with DEL_ADD, whose reply leads notify into
		/// Add, or sends a new template with Add(null) under ADD. Save is disabled right away,
		/// without waiting for the server's reply.
		/// </summary>
		private void BnSaveClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if(validateInput().Equals(0))
					return;
				Sort(PRI_oGdTarget, PRI_oGdTarget.Columns["Ticks"]);
				Sort(PRI_oGdStop, PRI_oGdStop.Columns["Ticks"]);

				if(AppMain.PUB_oBracketTemplates.ContainsKey(PRI_oCbBracket.Text))
					Delete(PRI_oCbBracket.Text, DEL_ADD);
				else
					Add(null);
				PRI_oBnSave.Enabled = false;

			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sends a delete request for sTemplate, keyed by the login's user type. The cache and
		/// combo change only in notify when the reply arrives, where sContext tells it whether to
		/// just remove (DEL) or to re-add (DEL_ADD).
		/// </summary>
		private void Delete(string sTemplate, string sContext)
		{
			try
			{
				OmneRequestInfo oOmneReqInfo = new OmneRequestInfo();
				oOmneReqInfo.PUB_sRequestName = ClientRequests.MRV_DELETE_BRACKET_TEMPLATE;
				OmneRequestParams oOmneReqParam = new OmneRequestParams();
				oOmneReqParam.PUB_iMnmIdKey = FLD_USER_TYPE;
				oOmneReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

				oOmneReqParam = new OmneRequestParams();
				oOmneReqParam.PUB_iMnmIdKey = FLD_BRACKET_TEMPLATE_NAME;
				oOmneReqParam.PUB_sValue = sTemplate;
				oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

				AppMain.PUB_oOmneConn.putINTRequest(oOmneReqInfo, this, sContext);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Runs on the UI thread for a completed DEL: drops the name from the cache, the combo and
		/// the main frame, then clears the form.
		/// </summary>
		private void Deleted(string sTemplateToRemove)
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new FunctionWrapSArg(Deleted), new object[] {sTemplateToRemove});
					return;
				}
				if(sTemplateToRemove != null)
				{
					AppMain.PUB_oBracketTemplates.Remove(sTemplateToRemove);
					PRI_oCbBracket.Items.Remove(sTemplateToRemove);
					AppMain.PUB_oOmneConn.BeginInvoke(new FunctionWrapSArg(MainFrame.RemoveBracket),
						new object[] {sTemplateToRemove});
					ClearWindow();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sets the name text with CbBracketTextChanged detached, so changes made by code neither
		/// enable Save nor toggle the Delete button.
		/// </summary>
		private void SetBracketText(string sBracket)
		{
			try
			{
				PRI_oCbBracket.TextChanged -= new EventHandler(CbBracketTextChanged);
				PRI_oCbBracket.Text = sBracket;
				PRI_oCbBracket.TextChanged += new EventHandler(CbBracketTextChanged);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//Add or Modify to remote database
		// or called in Deleted() because delete seems overwrite and does't have remove mode
		// sTemplateToRemove are for callback from delete
		private void Add(string sTemplateToRemove)
		{
			try
			{
				// kind of obsolete "remove mode" but this has been working for some time so leave it
				if(this.InvokeRequired)
				{
					this.Invoke(new FunctionWrapSArg(Add), new object[] {sTemplateToRemove});
					return;
				}
				// With a name, this is the second half of an overwrite. The old entry leaves the
				// cache and combo, and the name is put back into the text box because the outgoing
				// requests read it from there; the context is ADD_ON_DEL. With null, it is a new
				// template saved under ADD.
				string sContext = String.Empty;
				if(sTemplateToRemove != null)
				{
					AppMain.PUB_oBracketTemplates.Remove(sTemplateToRemove);
					PRI_oCbBracket.Items.Remove(sTemplateToRemove);
					SetBracketText(sTemplateToRemove);
					sContext = ADD_ON_DEL;
				}
				else
					sContext = ADD;

				ArrayList aryLevels = new ArrayList();
				ArrayList aryTargetTks = new ArrayList();
				ArrayList aryTargetQty = new ArrayList();
				ArrayList aryStopTks = new ArrayList();
				ArrayList aryStopQty = new ArrayList();
				int iTgtCnt = PRI_oGdTarget.HeaderRows.Count-1; // subtract one for the empty last row of grid
				int iStopCnt = PRI_oGdStop.HeaderRows.Count-1;
 
				// Convert-at times are turned into seconds from midnight once, before the loop,
				// and are sent in every level's request.
				string ssmTarget = "";
				if (PRI_oChkTargetMktAt.Checked)
				{
					ssmTarget = DripOrders.GetSecondsFromMidnightUTC(PRI_oDtTargetMktAt.Dtp.Value).ToString();						
				}
				string ssmStop = "";
				if (PRI_oChkStopMktAt.Checked)
				{
					ssmStop = DripOrders.GetSecondsFromMidnightUTC(PRI_oDtStopMktAt.Dtp.Value).ToString();						
				}
				
				// Rows are read in the order the grid holds them, which BnSaveClick has just
				// sorted by ticks.
				for(int i=0;i<iTgtCnt;i++)
				{
					CellRow oRow = PRI_oGdTarget.HeaderRows[i] as CellRow;
					aryTargetQty.Add(oRow.Cells["Qty"].Value);
					aryTargetTks.Add(oRow.Cells["Ticks"].Value);
				}
				for(int i=0;i<iStopCnt;i++)
				{
					CellRow oRow = PRI_oGdStop.HeaderRows[i] as CellRow;
					aryStopQty.Add(oRow.Cells["Qty"].Value);
					aryStopTks.Add(oRow.Cells["Ticks"].Value);
				}

				// The shorter side is padded with empty strings so that both sides have one entry
				// per level. For 3 target rows and 1 stop row, iMax is 3, the stop lists get two
				// empty entries, and levels "1", "2" and "3" are sent, the last two with empty
				// stop fields. SelectBracket later skips such empty halves.
				int iMax;
				if(iTgtCnt > iStopCnt)
				{
					iMax = iTgtCnt;
					int iLeft = iTgtCnt - iStopCnt;
					for(int i=0;i<iLeft;i++)
					{
						aryStopQty.Add(String.Empty);
						aryStopTks.Add(String.Empty);
					}
				}
				else if (iTgtCnt < iStopCnt)
				{
					iMax = iStopCnt;
					int iLeft = iStopCnt - iTgtCnt;
					for(int i=0;i<iLeft;i++)
					{
						aryTargetQty.Add(String.Empty);
						aryTargetTks.Add(String.Empty);
					}
				}
				else
					iMax = iTgtCnt;
				for(int i=1;i<=iMax;i++)
					aryLevels.Add(i.ToString());

		
				// Each level is its own request, carrying the name, every bracket-wide option and
				// that level's ticks and qty. notify gets one reply per level under the same
				// context.
				for (int i=0;i<aryLevels.Count;i++)
				{
					OmneRequestInfo oOmneReqInfo = new OmneRequestInfo();
					oOmneReqInfo.PUB_sRequestName = ClientRequests.MRV_SET_BRACKET_TEMPLATE;

					OmneRequestParams oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_USER_TYPE;
					oOmneReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_BRACKET_TEMPLATE_NAME;
					oOmneReqParam.PUB_sValue = PRI_oCbBracket.Text;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TRAILING_FIELD;
					// Options that are off are sent as empty strings rather than left out of the
					// request.
					if(PRI_oChkTr.Checked)
						oOmneReqParam.PUB_sValue = EZPlaceOrder.GetFieldAPI("Last Price");
					else
						oOmneReqParam.PUB_sValue = string.Empty;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TRAIL_STOP_TRIGGER_TICKS;
					if(PRI_oChkTr.Checked && PRI_oChkStpTrigTks.Checked)
						oOmneReqParam.PUB_sValue = ((int)PRI_oNmStpTrigTks.Value).ToString();
					else
						oOmneReqParam.PUB_sValue = string.Empty;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_BREAKEVEN_FIELD;
					if(PRI_oChkBr.Checked)
						oOmneReqParam.PUB_sValue = EZPlaceOrder.GetFieldAPI("Last Price");
					else
						oOmneReqParam.PUB_sValue = string.Empty;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);


					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_BREAKEVEN_TICKS;
					if(PRI_oChkBr.Checked)
						oOmneReqParam.PUB_sValue = ((int)PRI_oNmBrTicks.Value).ToString();
					else
						oOmneReqParam.PUB_sValue = string.Empty;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_BREAKEVEN_TRIGGER_TICKS;
					if(PRI_oChkBr.Checked)
						oOmneReqParam.PUB_sValue = ((int)PRI_oNmBrTrigTicks.Value).ToString();
					else
						oOmneReqParam.PUB_sValue = string.Empty;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					// default enable on Stop only bracket
					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_TO_REVERSE_FIELD;
					// Stop reversal is sent as "2" only for a Stop Only bracket with the reversal
					// box checked.
					if(PRI_oChkTypeStop.Checked && PRI_oChkStopRev.Checked)
						oOmneReqParam.PUB_sValue = "2";
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_MARKET_AFTER_TIME_SEC;
					if(PRI_oChkMktAfter.Checked)
						oOmneReqParam.PUB_sValue = ((int)PRI_oNmMktAfter.Value).ToString();
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_LIM_ENABLED;
					if(PRI_oRdStpL.Checked)
						oOmneReqParam.PUB_sValue = "enabled";
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TARGET_TO_MARKET;
					if(PRI_oChkTargetToMkt.Checked)
						oOmneReqParam.PUB_sValue = "yes";
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_TO_MARKET_ON_REJECT;
					// Convert-on-reject is sent only while break-even is unchecked, which matches
					// ChkBrCheckedChanged hiding that box.
					if(PRI_oChkStopToMktOnRej.Checked && !PRI_oChkBr.Checked)
						oOmneReqParam.PUB_sValue = "yes";
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);


					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TARGET_MARKET_SSM;
					if(PRI_oChkTargetMktAt.Checked)
						oOmneReqParam.PUB_sValue = ssmTarget;
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TARGET_MARKET_USECS;
					if(PRI_oChkTargetMktAt.Checked)
						oOmneReqParam.PUB_sValue = ((int)PRI_oNmTargetMktAtMsec.Value).ToString();
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);


					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_MARKET_SSM;
					if(PRI_oChkStopMktAt.Checked)
						oOmneReqParam.PUB_sValue = ssmStop;
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_MARKET_USECS;
					if(PRI_oChkStopMktAt.Checked)
						oOmneReqParam.PUB_sValue = ((int)PRI_oNmStopMktAtMsec.Value).ToString();
					else
						oOmneReqParam.PUB_sValue = string.Empty;

					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);


					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_BRACKET_TYPE;
					oOmneReqParam.PUB_sValue = GetBracketType();
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_LEVEL;
					oOmneReqParam.PUB_sValue = aryLevels[i] as string;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TARGET_TICKS;
					oOmneReqParam.PUB_sValue = aryTargetTks[i] as string;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_TARGET_QTY;
					oOmneReqParam.PUB_sValue = aryTargetQty[i] as string;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_TICKS;
					oOmneReqParam.PUB_sValue = aryStopTks[i] as string;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					oOmneReqParam = new OmneRequestParams();
					oOmneReqParam.PUB_iMnmIdKey = FLD_STOP_QTY;
					oOmneReqParam.PUB_sValue = aryStopQty[i] as string;
					oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

					AppMain.PUB_oOmneConn.putINTRequest(oOmneReqInfo, this, sContext);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnCloseClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.Close();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Puts a column back at its own index whenever its visible position changes, so the Ticks
		/// and Qty order cannot be changed.
		/// </summary>
		private void oCol_VisibleIndexChanged(object oSender, System.EventArgs oArgs)
		{
			try
			{
				Column oCol = oSender as Column;
				oCol.VisibleIndex = oCol.Index;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Finishes grid setup after InitGrid: shared look, text colors taken from the matching
		/// labels, a minimum of 1 for both editors, the grids placed inside their panels, and a
		/// one-time Activated handler.
		/// </summary>
		private void InitEvents()
		{
			try
			{
				InitCommonGrid(PRI_oGdTarget);
				InitCommonGrid(PRI_oGdStop);
				PRI_oGdTarget.ForeColor = this.PRI_oLblTargetTcks.ForeColor;
				PRI_oGdStop.ForeColor = this.PRI_oLblStopTcks.ForeColor;
				PRI_oNmTicks.Nm.Minimum = 1;
				PRI_oNmQty.Nm.Minimum = 1;

				PRI_oPnlTarget.Controls.Add(PRI_oGdTarget);
				PRI_oPnlStop.Controls.Add(PRI_oGdStop);

				this.Activated += new EventHandler(OnActivated);
				PRI_bActivateAdded = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Runs once: it unsubscribes itself and posts AlignLabelsOnce with BeginInvoke, so the
		/// repositioning runs after the activation has been handled.
		/// </summary>
		private void OnActivated(object oSender, EventArgs oArgs)
		{
			try
			{
				this.Activated -= new EventHandler(OnActivated);
				PRI_bActivateAdded = false;
				this.BeginInvoke(new System.Action(AlignLabelsOnce));
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Repeats the InitStpTks layout once the form has been shown, and raises the minimum of
		/// the two break-even numbers from -9999 to 0. The trail-trigger number keeps its minimum
		/// of -9999.
		/// </summary>
		private void AlignLabelsOnce()
		{
			try
			{
				PositionCenterControl(this.PRI_oChkStpTrigTks, this.PRI_oNmStpTrigTks, this.PRI_oLblStpTrigTks2);
				PositionCenterControl(this.PRI_oChkBr, this.PRI_oNmBrTicks, this.PRI_oLblBr);
				PositionCenterControl(this.PRI_oLblBr2, this.PRI_oNmBrTrigTicks, this.PRI_oLblBrTrig);
				PRI_oNmBrTicks.Nm.Minimum = 0;
				PRI_oNmBrTrigTicks.Nm.Minimum = 0;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Builds the see-through grid backgrounds once sizes are known, and starts with Save
		/// disabled.
		/// </summary>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				SetGridBitmap(PRI_oGdTarget, PRI_oPnlTarget, PRI_oPnlBG);
				SetGridBitmap(PRI_oGdStop, PRI_oPnlStop, PRI_oPnlBG);
				PRI_oBnSave.Enabled = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Re-centers the form on oScreen, hides Delete when no name is entered, and moves focus to
		/// Close.
		/// </summary>
		public void FocusOnClose(Screen oScreen)
		{
			try
			{
				AppMain.CenterScreen(oScreen, this);
				if(String.IsNullOrEmpty(PRI_oCbBracket.Text))
					PRI_oBnDelete.Visible = false;
				PRI_oBnClose.Focus();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Closing becomes hiding: the form is cleared, the close is canceled and the window
		/// hidden, so the same instance can be shown again.
		/// </summary>
		private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs)
		{
			try
			{
				ClearWindow();
				oArgs.Cancel = true;
				this.Visible = false;

			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Only a cached name is deleted; the form updates when notify receives the DEL reply.
		/// </summary>
		private void BnDeleteClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if(AppMain.PUB_oBracketTemplates.ContainsKey(PRI_oCbBracket.Text))
					Delete(PRI_oCbBracket.Text, DEL);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Frames the table by drawing, in the grid line color, a left line on each Ticks cell and
		/// a top line on each cell of the first row.
		/// </summary>
		private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				Cell oCell = oSender as Cell;
				GridControl oGrid = ((Xceed.Grid.GridElement)oCell).GridControl;
				if(oCell.ParentColumn.Index == 0)
					oArgs.Graphics.DrawLine(new Pen(oGrid.GridLineColor),
						new Point(0, 0), new Point(0, ((Xceed.Grid.VisualGridElement)oCell).ClientRectangle.Height));

				if(oGrid.HeaderRows.IndexOf(oCell.ParentRow) == 0)
					oArgs.Graphics.DrawLine(new Pen(oGrid.GridLineColor),
						new Point(0, 0), new Point(((Xceed.Grid.VisualGridElement)oCell).ClientRectangle.Width, 0));
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Resets the name, empties both grids and puts one blank row back in each. It also turns
		/// off the trailing, break-even, reversal, stop-limit and convert-to-market options. The
		/// bracket type and the two market-at times and microsecond values keep their current
		/// values.
		/// </summary>
		private void ClearWindow()
		{
			try
			{
				SetBracketText(string.Empty);

				PRI_oGdTarget.HeaderRows.Clear();
				PRI_oGdStop.HeaderRows.Clear();
				PRI_oChkTr.Checked = false;
				PRI_oCbTrField.Visible = false;
				PRI_oCbTrField.SelectedItem = null;
				PRI_oChkBr.Checked = false;
				PRI_oNmBrTicks.Value = 0;
				PRI_oNmBrTrigTicks.Value = 0;
				PRI_oChkStopRev.Checked = false;
				PRI_oChkStpTrigTks.Checked = false;
				PRI_oNmStpTrigTks.Value = 0;
				PRI_oRdStpM.Checked = true;
				PRI_oChkTargetToMkt.Checked = false;
				PRI_oChkStopToMktOnRej.Checked = false;
				PRI_oChkMktAfter.Checked = false;
				PRI_oChkTargetMktAt.Checked = false;
				PRI_oChkStopMktAt.Checked = false;
				PRI_oNmMktAfter.Value = 0;

				AddARow(PRI_oGdTarget);
				AddARow(PRI_oGdStop);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnClearClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ClearWindow();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Deletes the right-clicked level of whichever grid opened the menu. The last row is only
		/// emptied, never removed, so each grid keeps its trailing blank row.
		/// </summary>
		private void MnuDeleteLevelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				GridEx oGrid;
				if((oGrid = PRI_oMnuLevel.SourceControl as GridEx) == null)
					return;

				if(oGrid.CurrentRow != null)
				{
					CellRow oRow = oGrid.CurrentRow as CellRow;
					// last row should always be empty
					if(oGrid.HeaderRows.IndexOf(oRow) == oGrid.HeaderRows.Count-1)
					{
						oRow.Cells[0].Value = string.Empty;
						oRow.Cells[1].Value = string.Empty;
					}
					else
						oGrid.CurrentRow.Remove();
					PRI_oBnSave.Enabled = true;
				}

			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Inserts a blank row above the current row of the grid that opened the menu.
		/// </summary>
		private void MnuInsertLevelClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				GridEx oGrid;
				if((oGrid = PRI_oMnuLevel.SourceControl as GridEx) == null)
					return;
				if(oGrid.CurrentRow != null)
				{
					InsertARow(oGrid, oGrid.HeaderRows.IndexOf(oGrid.CurrentRow));
					PRI_oBnSave.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Right-click makes the clicked cell current, so the menu handlers act on that row, then
		/// opens the level menu at the mouse position.
		/// </summary>
		private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if(oArgs.Button == MouseButtons.Right)
				{
					GridEx oGrid;
					Cell oCell = oSender as Cell;
					oGrid = ((Xceed.Grid.GridElement)oCell).GridControl as GridEx;
					oGrid.CurrentRow = oCell.ParentRow;
					oGrid.CurrentCell = oCell;
					PRI_oMnuLevel.Show(oGrid, oGrid.PointToClient(System.Windows.Forms.Control.MousePosition));
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Keeps a blank row at the bottom. A change matters only on the last row: once both its
		/// Ticks and Qty are non-empty, a new blank row is appended. Edits to earlier rows never
		/// add rows.
		/// </summary>
		private void oCell_ValueChanged(object oSender, System.EventArgs oArgs)
		{
			try
			{
				CellRow oRow;
				Cell oCell = oSender as Cell;
				oRow = oCell.ParentRow;
				string sCellValueH;      //ticks value
				string sCellValueV;      //qty value
				GridEx oGrid = ((Xceed.Grid.GridElement)oCell).GridControl as GridEx;
				sCellValueH = oRow.Cells[0].Value as string;
				if(oGrid.HeaderRows.IndexOf(oRow) != oGrid.HeaderRows.Count - 1)
					return;

				sCellValueH = oRow.Cells[0].Value as string;
				sCellValueV = oRow.Cells[1].Value as string;
				if(sCellValueH.Length != 0 && sCellValueV.Length !=0)
					AddARow(oGrid);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Gives the grids spreadsheet-like keys while a cell is being edited. Tab moves to the
		/// next editable cell to the right, then to the first editable cell of the next row;
		/// Shift+Tab moves the opposite way. Outside edit mode, Enter starts editing the current
		/// cell unless it is read-only.
		/// </summary>
		private void Grid_KeyDown(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
		{
			try
			{
				GridEx oGrid = (GridEx)oSender;
				GridEx oNextGrid = null;
				Control oNextControl = null;
				ValueRow oRow; Cell oCell;
				int iRow; int iCol;
				if(oGrid.CurrentCell == null) return;
				if(oGrid.CurrentCell.IsBeingEdited == true)
				{
					if(oArgs.KeyData == Keys.Tab)    //to other cell
					{

						oRow = oGrid.CurrentRow as ValueRow;
						iRow = oGrid.HeaderRows.IndexOf(oRow);
						iCol = oGrid.CurrentColumn.VisibleIndex;
						oArgs.Handled = true;
						if(iCol < oGrid.Columns.Count-1)
						{
							for (int i=1; i<oGrid.Columns.Count-iCol; i++)
							{
								oCell = oRow.Cells[oGrid.Columns.GetColumnAtVisibleIndex(iCol + i).Index];
								if(oCell.ReadOnly) continue;
								else
								{
									oGrid.CurrentCell = oCell;
									oGrid.CurrentCell.EnterEdit();  //apply validation rules
									return;
								}
							}
						}
						// At the end of a row, focus moves into the next row; from the last row it
						// does not wrap back to the first.
						if(iRow < oGrid.HeaderRows.Count-1)
						{
							//move to next available row, no tab loop.
							for(int i=0; i<oGrid.HeaderRows.Count; i++)
							{
								oCell = ((CellRow)oGrid.HeaderRows[iRow +1]).Cells[oGrid.Columns.GetColumnAtVisibleIndex(i).Index];
								if(oCell.ReadOnly) continue;
								else
								{
									oGrid.CurrentCell = oCell;
									oGrid.CurrentCell.EnterEdit();
									return;
								}
							}
						}
						//goto to another grid or next control
						if(oNextGrid == null)
						{
							if(oNextControl != null)
							{
								oNextControl.Focus();
							}
							return;
						}
						//move to another grid
						for(int i=0; i<oNextGrid.Columns.Count; i++)
						{
							oRow = oGrid.CurrentRow as ValueRow;
							if(oRow != null)
							{
								if(oRow.IsBeingEdited)
									oRow.EndEdit();
							}
							oCell = ((CellRow)oNextGrid.HeaderRows[0]).Cells[oNextGrid.Columns.GetColumnAtVisibleIndex(i).Index];
							if(oCell.ReadOnly) continue;
							else
							{
								oNextGrid.CurrentCell = oCell;
								oNextGrid.CurrentCell.EnterEdit();
								return;
							}
						}

					}
					else if(oArgs.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))   // to pre one
					{
						// The key test above compares with LButton | Back | Shift. LButton (1) |
						// Back (8) is the value of Tab (9), so the test matches Shift+Tab.
						oRow = oGrid.CurrentRow as ValueRow;
						iRow = oGrid.HeaderRows.IndexOf(oRow);
						iCol = oGrid.CurrentColumn.VisibleIndex;
						oArgs.Handled = true;
						if(iCol > 0)
						{
							for (int i=1; i<=iCol; i++)
							{
								oCell = oRow.Cells[oGrid.Columns.GetColumnAtVisibleIndex(iCol - i).Index];
								if(oCell.ReadOnly) continue;
								else
								{
									oGrid.CurrentCell = oCell;
									oGrid.CurrentCell.EnterEdit();
									return;
								}
							}
						}
						// At the start of a row, focus moves to the last editable cell of the
						// previous row.
						if(iRow > 0)
						{
							for (int i=1; i<=oGrid.Columns.Count; i++)
							{
								oCell = ((CellRow)oGrid.HeaderRows[iRow-1]).Cells[oGrid.Columns.GetColumnAtVisibleIndex(oGrid.Columns.Count - i).Index];
								if(oCell.ReadOnly) continue;
								else
								{
									oGrid.CurrentCell = oCell;
									oGrid.CurrentCell.EnterEdit();
									return;
								}
							}
						}
						//goto to another grid or control
						if(oNextGrid == null)
						{
							if(oNextControl != null)
							{
								oNextControl.Focus();
							}
							return;
						}
						//move to another grid
						for(int i=1; i<=oNextGrid.Columns.Count; i++)
						{
							oRow = oGrid.CurrentRow as ValueRow;
							if(oRow != null)
							{
								if(oRow.IsBeingEdited)
									oRow.EndEdit();
							}
							oCell = ((CellRow)oNextGrid.HeaderRows[oNextGrid.HeaderRows.Count-1]).Cells[oNextGrid.Columns.GetColumnAtVisibleIndex(oNextGrid.Columns.Count - i).Index];
							if(oCell.ReadOnly) continue;
							else
							{
								oNextGrid.CurrentCell = oCell;
								oNextGrid.CurrentCell.EnterEdit();
								return;
							}
						}
					}
				}
				else
				{
					if(oArgs.KeyData == Keys.Enter)
					{
						if(oGrid.CurrentCell.ReadOnly == false)
							oGrid.CurrentCell.EnterEdit();
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A left click on the form or on a grid ends any cell edit in progress, checking the
		/// target grid first, then returns.
		/// </summary>
		private void FrmMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if(oArgs.Button != MouseButtons.Left)
					return;
				if (PRI_oGdTarget.CurrentCell != null && PRI_oGdTarget.CurrentCell.IsBeingEdited)
				{
					PRI_oGdTarget.CurrentCell.LeaveEdit(true);
					return;
				}
				if (PRI_oGdStop.CurrentCell != null && PRI_oGdStop.CurrentCell.IsBeingEdited)
				{
					PRI_oGdStop.CurrentCell.LeaveEdit(true);
					return;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		private void CbBracketCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				SelectBracket();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Loads the selected cached template into the form. It clears the form, sets the name,
		/// then walks the levels in ascending level order, since the SortedList is keyed by level
		/// number. Bracket-wide options come only from the first level. Each level's target and
		/// stop halves become grid rows unless their qty or ticks are empty.
		/// </summary>
		private void SelectBracket()
		{
			try
			{
				if(PRI_oCbBracket.SelectedItem == null)
					return;
				SortedList oBracketTemplate;
				if(AppMain.PUB_oBracketTemplates.ContainsKey(PRI_oCbBracket.SelectedItem))
					oBracketTemplate = AppMain.PUB_oBracketTemplates[PRI_oCbBracket.SelectedItem] as SortedList;
				else
					return;
				ClearWindow();
				SetBracketText(PRI_oCbBracket.SelectedItem as string);
				PRI_oBnDelete.Visible = true;
				//each bracket may have multiple levels
				for (int i=0; i< oBracketTemplate.Count; i++)
				{
					BracketData oBracket = oBracketTemplate.GetByIndex(i) as BracketData;
					CellRow oGridRow;
					int iTime;
					if(i==0)   //level 1
					{
						if(!String.IsNullOrEmpty(oBracket[BracketPos.TrailingField]))
						{
							PRI_oChkTr.Checked = true;
							PRI_oCbTrField.SelectedItem = EZPlaceOrder.GetFieldDisplay(oBracket[BracketPos.TrailingField]);
						}
						else
						{
							PRI_oChkTr.Checked = false;
							PRI_oCbTrField.Visible = false;
							PRI_oCbTrField.SelectedItem = null;
						}

						if(String.IsNullOrEmpty(oBracket[BracketPos.TrStpTrigTicks]) ==  false)
						{
							PRI_oChkStpTrigTks.Checked = true;
							try
							{
								PRI_oNmStpTrigTks.Value = Decimal.Parse(oBracket[BracketPos.TrStpTrigTicks]);
							}
							catch{}
						}
						else
							PRI_oChkStpTrigTks.Checked = false;

						if(!String.IsNullOrEmpty(oBracket[BracketPos.BrField]))
							PRI_oChkBr.Checked = true;
						else
							PRI_oChkBr.Checked = false;
						if(String.IsNullOrEmpty(oBracket[BracketPos.BrTicks]) ==  false)
						{
							try
							{
								PRI_oNmBrTicks.Value = Decimal.Parse(oBracket[BracketPos.BrTicks]);
							}
							catch{}
						}
						if (String.IsNullOrEmpty(oBracket[BracketPos.BrTrigTicks]) == false)
						{
							try
							{
								PRI_oNmBrTrigTicks.Value = Decimal.Parse(oBracket[BracketPos.BrTrigTicks]);
							}
							catch{}
						}
						else
							PRI_oNmBrTrigTicks.Value = 0;

						if (!String.IsNullOrEmpty(oBracket[BracketPos.StopReversal]))
							PRI_oChkStopRev.Checked = true;
						else
							PRI_oChkStopRev.Checked = false;

						SetBracketType(oBracket[BracketPos.Type]);

						if(String.IsNullOrEmpty(oBracket[BracketPos.TargetMktAfter]) ==  false)
						{
							PRI_oChkMktAfter.Checked = true;
							try
							{
								PRI_oNmMktAfter.Value = Decimal.Parse(oBracket[BracketPos.TargetMktAfter]);
							}
							catch{}
						}

						// A stored stop-limit value is compared with "enabled" ignoring case; any
						// other value selects Stop Market. With no stored value, the Stop Market
						// choice set by ClearWindow stays.
						if(String.IsNullOrEmpty(oBracket[BracketPos.StopLimEnabled]) ==  false)
						{
							if (String.Compare(oBracket[BracketPos.StopLimEnabled], "enabled", true) == 0)
								PRI_oRdStpL.Checked = true;
							else
								PRI_oRdStpM.Checked = true;
						}

						if(String.IsNullOrEmpty(oBracket[BracketPos.TargetToMkt]) ==  false
							&& String.Compare(oBracket[BracketPos.TargetToMkt], "yes", true) == 0)
							PRI_oChkTargetToMkt.Checked = true;

						if(String.IsNullOrEmpty(oBracket[BracketPos.StopToMktOnRej]) ==  false
							&& String.Compare(oBracket[BracketPos.StopToMktOnRej], "yes", true) == 0)
							PRI_oChkStopToMktOnRej.Checked = true;

						if(String.IsNullOrEmpty(oBracket[BracketPos.TargetMktSSM]) ==  false)
						{
							PRI_oChkTargetMktAt.Checked = true;
							try
							{								
								// Convert server time to local time
								iTime = Int32.Parse(oBracket[BracketPos.TargetMktSSM]);
								// Stored times are seconds from midnight as sent by Add.
								// AppMain.ConvertSSMToLocal maps them to local seconds before they
								// are added to today's date for the picker.
								iTime = AppMain.ConvertSSMToLocal(iTime);
								PRI_oDtTargetMktAt.Dtp.Value = System.DateTime.Today.Add(TimeSpan.FromSeconds(iTime));

							}
							catch{}
						}

						if(String.IsNullOrEmpty(oBracket[BracketPos.TargetMktUsecs]) ==  false)
						{
							try
							{								
								PRI_oNmTargetMktAtMsec.Value = Int32.Parse(oBracket[BracketPos.TargetMktUsecs]);
							}
							catch{}
						}
						if(String.IsNullOrEmpty(oBracket[BracketPos.StopMktSSM]) ==  false)
						{
							PRI_oChkStopMktAt.Checked = true;
							try
							{								
								// Convert server time to local time
								iTime = Int32.Parse(oBracket[BracketPos.StopMktSSM]);
								iTime = AppMain.ConvertSSMToLocal(iTime);
								PRI_oDtStopMktAt.Dtp.Value = System.DateTime.Today.Add(TimeSpan.FromSeconds(iTime));
							}
							catch{}
						}

						if(String.IsNullOrEmpty(oBracket[BracketPos.StopMktUsecs]) ==  false)
						{
							try
							{								
								PRI_oNmStopMktAtMsec.Value = Int32.Parse(oBracket[BracketPos.StopMktUsecs]);
							}
							catch{}
						}
					}
					// Empty halves come from the padding in Add, so a level that has only a stop
					// adds nothing to the target grid.
					if(!MainFrame.IsEmpty(oBracket[BracketPos.TargetQty]) &&  //ignore empty
						!MainFrame.IsEmpty(oBracket[BracketPos.TargetTks]))
					{
						oGridRow = InsertARow(PRI_oGdTarget, PRI_oGdTarget.HeaderRows.Count - 1);
						oGridRow.Cells["Qty"].Value = oBracket[BracketPos.TargetQty];
						oGridRow.Cells["Ticks"].Value = oBracket[BracketPos.TargetTks];
						// need to update readonly state of the cells, 
						// for the bracket without target, should lock all the cells in target grid
						oGridRow.EndEdit();    //for validation rules
					}
					if(!MainFrame.IsEmpty(oBracket[BracketPos.StopQty]) &&  //ignore empty
						!MainFrame.IsEmpty(oBracket[BracketPos.StopTks]))
					{
						oGridRow = InsertARow(PRI_oGdStop, PRI_oGdStop.HeaderRows.Count - 1);
						oGridRow.Cells["Qty"].Value = oBracket[BracketPos.StopQty];
						oGridRow.Cells["Ticks"].Value = oBracket[BracketPos.StopTks];
						// need to update readonly state of the cells, 
						// for the bracket without stop, should lock all the cells in stop grid
						oGridRow.EndEdit();    //for validation rules
					}
				}
				// Rows were added in level order and are then sorted by ticks.
				Sort(PRI_oGdTarget, PRI_oGdTarget.Columns["Ticks"]);
				Sort(PRI_oGdStop, PRI_oGdStop.Columns["Ticks"]);

				// Save is disabled last because filling the numeric and time fields raises their
				// ValueChanged handlers, which enable it.
				PRI_oBnSave.Enabled = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Empties the shared template cache and requests all templates for the login's user type
		/// under KOI. notify rebuilds the cache and the name list from the replies.
		/// </summary>
		public void RqGetTemplates()
		{
			try
			{
				AppMain.PUB_oBracketTemplates.Clear();
				OmneRequestInfo oOmneReqInfo = new OmneRequestInfo();
				oOmneReqInfo.PUB_sRequestName = ClientRequests.MRV_GET_BRACKET_TEMPLATE_KOI;
				OmneRequestParams oOmneReqParam = new OmneRequestParams();
				oOmneReqParam.PUB_iMnmIdKey = FLD_USER_TYPE;
				oOmneReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oOmneReqInfo.PUB_oRequestParams.Add(oOmneReqParam);

				AppMain.PUB_oOmneConn.putINTRequest(oOmneReqInfo, this, KOI);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Typing a name that matches a cached template shows Delete, and any typed change enables
		/// Save.
		/// </summary>
		private void CbBracketTextChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (AppMain.PUB_oBracketTemplates.ContainsKey(PRI_oCbBracket.Text))
					PRI_oBnDelete.Visible = true;
				else
					PRI_oBnDelete.Visible = false;
				
				PRI_oBnSave.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Checks a changed Ticks value against every other row of the same grid. When another row
		/// already holds the same text, it cancels leaving the edit; otherwise it enables Save. The
		/// comparison is on exact strings, and an unchanged value skips the check.
		/// </summary>
		private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
		{
			try
			{
				string sCellValue;      //ticks value
				Cell oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;
				GridControl oGrid = ((Xceed.Grid.GridElement)oCell).GridControl;
				sCellValue = oArgs.NewValue as string;

				if(sCellValue != oCell.Value as string)   //tick changed
				{
					// validate duplicate level
					foreach(CellRow oRowItr in oGrid.HeaderRows)
					{
						if(oRowItr == oRow) continue;

						if(oRowItr.Cells[0].Value as string == sCellValue)
						{
							AppMain.pMessage("Duplicate tick value not allowed");
							oArgs.Cancel = true;
							return;
						}

					}
					PRI_oBnSave.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Used for Qty cells: it only enables Save when the new text differs from the current
		/// value.
		/// </summary>
		private void oCell_GenLeavingEdit(object oSender, LeavingEditEventArgs oArgs)
		{
			try
			{
				string sCellValue;      //ticks value
				Cell oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;
				GridControl oGrid = ((Xceed.Grid.GridElement)oCell).GridControl;
				sCellValue = oArgs.NewValue as string;

				if(sCellValue != oCell.Value as string)   //tick changed
				{
					PRI_oBnSave.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Shows the trail-trigger row only while trailing is checked.
		/// </summary>
		private void ChkTrCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oChkStpTrigTks.Visible = PRI_oChkTr.Checked;
				PRI_oNmStpTrigTks.Visible = PRI_oChkTr.Checked;
				PRI_oLblStpTrigTks2.Visible = PRI_oChkTr.Checked;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Adds "+" to the break-even text when checked and lays the row out again, since the
		/// AutoSize check box changes width with its text. It shows the break-even inputs and note,
		/// and hides convert-on-reject, which Add does not send while break-even is on.
		/// </summary>
		private void ChkBrCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if(PRI_oChkBr.Checked)
					PRI_oChkBr.Text = "Move stop orders to break even +";
				else
				PRI_oChkBr.Text = "Move stop orders to break even ";
				PositionCenterControl(this.PRI_oChkBr, this.PRI_oNmBrTicks, this.PRI_oLblBr);
				PRI_oNmBrTicks.Visible = PRI_oChkBr.Checked;
				PRI_oLblBr.Visible = PRI_oChkBr.Checked;
				PRI_oLblBr2.Visible = PRI_oChkBr.Checked;
				PRI_oNmBrTrigTicks.Visible = PRI_oChkBr.Checked;
				PRI_oLblBrTrig.Visible = PRI_oChkBr.Checked;
				PRI_oLblBrNote.Visible = PRI_oChkBr.Checked;
				PRI_oChkStopToMktOnRej.Visible = !PRI_oChkBr.Checked;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Shared Click handler for most option controls. Trailing and break-even exclude each
		/// other, so clicking one unchecks the other. Click comes from the user, not from code
		/// setting Checked, so loading a template does not enable Save here.
		/// </summary>
		private void ChkTrClicked(object oSender, EventArgs oArgs)
		{
			try
			{
				if (oSender == this.PRI_oChkBr)
					PRI_oChkTr.Checked = false;
				else if (oSender == this.PRI_oChkTr)
					PRI_oChkBr.Checked = false;

				PRI_oBnSave.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbTrCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnSave.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Rebuilds the see-through grid backgrounds, since the gradient is painted at the
		/// background panel's current size.
		/// </summary>
		private void FrmResize(object oSender, EventArgs oArgs)
		{
			try
			{
				SetGridBitmap(PRI_oGdTarget, PRI_oPnlTarget, PRI_oPnlBG);
				SetGridBitmap(PRI_oGdStop, PRI_oPnlStop, PRI_oPnlBG);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// The Clear link resets the form on Enter as well as on mouse release.
		/// </summary>
		private void LblClearEnterPressed()
		{
			ClearWindow();
		}

		private void LblClearMouseUp(object oSender, MouseEventArgs oArgs)
		{
			ClearWindow();
		}

		/// <summary>
		/// Shows the target time, microseconds and unit label only while convert-to-market-at is
		/// checked.
		/// </summary>
		private void ChkTargetMktAtCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oDtTargetMktAt.Visible = PRI_oChkTargetMktAt.Checked;
				PRI_oNmTargetMktAtMsec.Visible = PRI_oChkTargetMktAt.Checked;
				PRI_oLblTargetMktAt.Visible = PRI_oChkTargetMktAt.Checked;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Shows the stop time, microseconds and unit label only while the stop's
		/// convert-to-market-at is checked.
		/// </summary>
		private void ChkStopMktAtCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oDtStopMktAt.Visible = PRI_oChkStopMktAt.Checked;
				PRI_oNmStopMktAtMsec.Visible = PRI_oChkStopMktAt.Checked;
				PRI_oLblStopMktAt.Visible = PRI_oChkStopMktAt.Checked;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Shows the seconds field and its label only while convert-to-market-after is checked.
		/// </summary>
		private void ChkMktAfterCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oNmMktAfter.Visible = PRI_oChkMktAfter.Checked;
				PRI_oLblMktAfter.Visible = PRI_oChkMktAfter.Checked;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void LblMoreMouseUp(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				ToggleMoreOptions();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void LblMoreEnterPressed()
		{
			try
			{
				ToggleMoreOptions();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Shows or hides the options panel and resizes the form width to match. Hiding sets the
		/// width to the right edge of PRI_oPnl7, -18 + 444 = 426. Showing keeps the button panel's
		/// right margin: in the designer the buttons end at 783 + 159 = 942 in a width of 951, a
		/// margin of 9, so the width becomes PRI_oPnlMore.Right 942 + 9 = 951.
		/// </summary>
		private void ToggleMoreOptions()
		{
			try
			{
				EnDisAnchor(false);
				if (!PRI_bMoreVisible)
				{
					PRI_bMoreVisible = true;
					PRI_oPnlMore.Visible = true;
					PRI_oLblMore.Text = "Hide more options";
					PRI_oLblMore.Refresh();
					this.ClientSize = new Size(PRI_oPnlMore.Right + (this.ClientSize.Width - PRI_oPnlButtons.Right), this.ClientSize.Height);
				}
				else
				{
					PRI_bMoreVisible = false;
					PRI_oPnlMore.Visible = false;
					PRI_oLblMore.Text = "Show more options";
					PRI_oLblMore.Refresh();
					this.ClientSize = new Size(PRI_oPnl7.Right, this.ClientSize.Height);
				}
				// Localizes the link after its text has changed.
				Phoenix.LocalizeControl2(PRI_oLblMore, false, true);
				EnDisAnchor(true);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		private void EnDisAnchor(bool bEnable)
		{
		}
		
		/// <summary>
		/// Sorts all header rows, including the blank last one, by the given column in the
		/// direction of its SortDirection. The range is passed as the exclusive bounds -1 and
		/// Count, and a column with no direction is left unsorted.
		/// </summary>
		private void Sort(GridControl oGd, Column oColumn)
		{
			try
			{
				ArrayList aryIndex = new ArrayList();
				aryIndex.Add(-1);
				aryIndex.Add(oGd.HeaderRows.Count);
				if(oColumn.SortDirection == SortDirection.Ascending) //only exact match is enough
				{
					for(int i=0; i < aryIndex.Count; i++)
					{
						if(i+1 < aryIndex.Count)
						{
							Sort(oGd,(int)aryIndex[i], (int)aryIndex[i+1], oColumn.Index, true);
						}
					}
				}
				else if (oColumn.SortDirection == SortDirection.Descending)
				{
					for(int i=0; i < aryIndex.Count; i++)
					{
						if(i+1 < aryIndex.Count)
							Sort(oGd,(int)aryIndex[i], (int)aryIndex[i+1], oColumn.Index, false);
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		// Right now, we are not doing this through a quick sort algorithm,
		// but directly swapping all sets
		private void Sort(GridControl oGd, int iStart, int iEnd, int iIndex, bool bAscending)
		{
			// Exchange sort over rows iStart+1 to iEnd-1. Each position i is compared with every
			// later row and swapped whenever the pair is out of order, so after pass i it holds
			// the smallest remaining value, or the largest when descending. For ticks 5, 2, 8: at
			// i = 0 the swap with 2 gives 2, 5, 8, and no later pair is out of order.
			try
			{
				if (bAscending)
				{ 
					for (int i = iStart+1; i < iEnd; i++)
					{
						for (int j=i+1; j < iEnd; j++)
						{
							if(oGd.Columns[iIndex].DataComparer.Compare((oGd.HeaderRows[i] as ValueRow).Cells[iIndex].Value ,
							   (oGd.HeaderRows[j] as ValueRow).Cells[iIndex].Value) > 0)
							ExchangeRows(oGd, i,j);
						}
					}
				}
				else // Descending 
				{
					for (int i = iStart+1; i < iEnd; i++)
					{
						for (int j=i+1; j < iEnd; j++)
						{
							if(oGd.Columns[iIndex].DataComparer.Compare((oGd.HeaderRows[i] as ValueRow).Cells[iIndex].Value ,
								(oGd.HeaderRows[j] as ValueRow).Cells[iIndex].Value) < 0)
							ExchangeRows(oGd, i,j);
						}
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Swaps two rows by removing and inserting them; Sort always passes iSource below iTarget.
		/// For rows A, B, C and indexes 0 and 2: removing A gives B, C; inserting A at 2 gives B,
		/// C, A; removing C gives B, A; inserting C at 0 gives C, B, A.
		/// </summary>
		private void ExchangeRows(GridControl oGd, int iSource, int iTarget)
		{
			try
			{
				Xceed.Grid.Row oSource = oGd.HeaderRows[iSource];
				Xceed.Grid.Row oTarget = oGd.HeaderRows[iTarget];
				oSource.Remove();
				oGd.HeaderRows.Insert(iTarget, oSource);
				oTarget.Remove();
				oGd.HeaderRows.Insert(iSource, oTarget);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The stop reversal box is offered only for Stop Only brackets.
		/// </summary>
		private void ChkBrTypeCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oChkStopRev.Visible = PRI_oChkTypeStop.Checked;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void PRI_oPnlMore_Paint(object sender, PaintEventArgs e)
		{
	
		}
	}
}
