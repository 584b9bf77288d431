/*
 * A single shared Windows Forms popup that edits the position filters of a PerformanceAnalysis.
 * Instance loads the caller's filter list into a symbol box and four min/max boxes. ApplyChanges
 * swaps that list's filters on the symbol, net quantity and three profit/loss columns for ones
 * built from the boxes, then passes the list to ApplyFilter, and Cancel re-applies the snapshot
 * taken on the first apply. The Apply button tracks edits not yet applied: edits and the checkbox
 * enable it, while Apply and Load disable it. Each method except InitializeComponent logs
 * exceptions through addToLog instead of letting them propagate.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace com.welteno.gallero
{
	/// <summary>
	/// Popup window for filter on Positions
	/// </summary>
	[Serializable]
	public class PositionFilter : Popup
	{

		#region Control variables declaration

		private System.Windows.Forms.Button PRI_oBnOk;
		private System.Windows.Forms.Button PRI_oBnCancel;
		private System.Windows.Forms.Button PRI_oBnApply;
		/// <summary>
		/// Holds the four numeric ranges, each a min and max TextBoxEx pair split by a "-" label;
		/// these boxes accept negative real numbers.
		/// </summary>
		private GroupBoxEx PRI_oGpOrderFilter;
		private TextBoxEx PRI_oTxtOpenPLMax;
		private TextBoxEx PRI_oTxtOpenPLMin;
		private TextBoxEx PRI_oTxtNetQuantityMax;
		private System.Windows.Forms.Label PRI_oLblOpenPL;
		private TextBoxEx PRI_oTxtNetQuantityMin;
		private System.Windows.Forms.Label PRI_oLblNetQuantity;
		private TextBoxEx PRI_oTxtClosedPLMax;
		private TextBoxEx PRI_oTxtClosedPLMin;
		private System.Windows.Forms.Label PRI_oLblClosedPL;
		private System.Windows.Forms.Label PRI_oLblNetQuantityTo;
		private System.Windows.Forms.Label PRI_oLblOpenPLTo;
		private System.Windows.Forms.Label PRI_oLblClosedPLTo;
		private System.Windows.Forms.Label PRI_oLblTotalPLTo;
		private TextBoxEx PRI_oTxtTotalPLMax;
		private TextBoxEx PRI_oTxtTotalPLMin;
		private System.Windows.Forms.Label PRI_oLblTotalPL;
		/// <summary>
		/// Receives every ApplyFilter call from this dialog. Instance replaces it on each call, and
		/// the dialog never disposes it.
		/// </summary>
		private PerformanceAnalysis PRI_oPerfAnalysis;
		private System.ComponentModel.IContainer components;
		private GroupBoxEx PRI_oGpSymbol;
		private TextBoxEx PRI_oTxtSymbol;
		private System.Windows.Forms.Label PRI_oLblSymbol;
		/// <summary>
		/// Its state goes to ApplyFilter as the hide-flat argument on apply, while Cancel always
		/// passes false in that place.
		/// </summary>
		private System.Windows.Forms.CheckBox PRI_oChkHideFlat;

		#endregion

		#region Private Vars
		/// <summary>
		/// The caller's list itself, not a copy, so the removals and additions in ApplyChanges are
		/// visible to whoever passed it in; entries are cast to BaseFilter.
		/// </summary>
		private System.Collections.ArrayList PRI_oFilter;
		/// <summary>
		/// Null until the first ApplyChanges after Instance; a shallow clone, so it holds the same
		/// filter objects, including those later removed from the live list.
		/// </summary>
		private System.Collections.ArrayList PRI_oFilterOrg;
		/// <summary>
		/// The one dialog handed out by Instance; Dispose sets it back to null.
		/// </summary>
		private static PositionFilter PRI_oInstance;

		/// <summary>
		/// Column indexes of the position grid. The filter positions are matched against these, so
		/// they must follow the grid's column order.
		/// </summary>
		private const int PRI_iSymbolColumn = 0;
		/// <summary>
		/// Columns 1 to 8 and any above 12 are not edited here, and ApplyChanges keeps filters on
		/// them unchanged.
		/// </summary>
		private const int PRI_iNetQuantityColumn = 9;
		private const int PRI_iOpenPLColumn = 10;
		private const int PRI_iClosedPLColumn = 11;
		private const int PRI_iTotalPLColumn = 12;
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Creates new instance of <see cref="PositionFilter"/> 
		/// </summary>
		protected PositionFilter()
		{
			// The constructor is protected, so callers must go through Instance. If setup throws,
			// the error is only logged and the form may be partly built.
			try
			{
				this.InitializeComponent();

				IconForm.SetIcon(this);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Creates new instance of <see cref="PositionFilter"/>
		/// </summary>
		public static PositionFilter Instance(System.Collections.ArrayList oFilter, bool bHideFlat, PerformanceAnalysis oPerfAnalysis)
		{
			try
			{
				// There is one shared dialog. On reuse it is hidden and refilled from the new
				// filter list instead of being recreated.
				if (PRI_oInstance == null)
				{
					PRI_oInstance = new PositionFilter();
				}
				else
				{
					// Instance never shows the form itself, so the caller must display the
					// returned dialog.
					PRI_oInstance.Visible = false;
				}
				PRI_oInstance.PRI_oPerfAnalysis = oPerfAnalysis;
				PRI_oInstance.PRI_oChkHideFlat.Checked = bHideFlat;
				// Must be assigned before InitiateFilter, which reads it next; a null list makes
				// the loop there throw after the boxes are cleared, and the error is only logged.
				PRI_oInstance.PRI_oFilter = oFilter;
				// Clearing the snapshot makes the next ApplyChanges capture this call's filter as
				// the state Cancel restores.
				PRI_oInstance.PRI_oFilterOrg = null;
				// Filling the boxes raises TextChanged, which enables Apply; FrmLoad turns it off
				// again on first display.
				PRI_oInstance.InitiateFilter();
				return PRI_oInstance;
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
				// Callers get null if setup fails.
				return null;
			}
		}

		/// <summary>
		/// Disposes object
		/// </summary>
		/// <param name="bDisposing">flag indicating whether dispose has been already called</param>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// Owned components are disposed only on explicit disposal, not during
				// finalization.
				if (bDisposing && this.components != null)
				{
					this.components.Dispose();
				}

				// Clearing the shared reference makes the next Instance call build a new form
				// instead of returning a disposed one.
				PRI_oInstance = null;
				base.Dispose(bDisposing);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
				// base.Dispose still runs when the code above fails, so the form's own resources
				// are released.
				base.Dispose(bDisposing);
			}
		}

		#endregion

		#region Initialize Component
		/// <summary>
		/// Method to intialize the component.
		/// </summary>
		private void InitializeComponent() {
			this.PRI_oGpOrderFilter = new com.welteno.gallero.GroupBoxEx();
			this.PRI_oLblTotalPLTo = new System.Windows.Forms.Label();
			this.PRI_oTxtTotalPLMax = new com.welteno.gallero.TextBoxEx();
			this.PRI_oTxtTotalPLMin = new com.welteno.gallero.TextBoxEx();
			this.PRI_oLblTotalPL = new System.Windows.Forms.Label();
			this.PRI_oLblClosedPLTo = new System.Windows.Forms.Label();
			this.PRI_oLblOpenPLTo = new System.Windows.Forms.Label();
			this.PRI_oTxtClosedPLMax = new com.welteno.gallero.TextBoxEx();
			this.PRI_oTxtClosedPLMin = new com.welteno.gallero.TextBoxEx();
			this.PRI_oLblClosedPL = new System.Windows.Forms.Label();
			this.PRI_oTxtOpenPLMax = new com.welteno.gallero.TextBoxEx();
			this.PRI_oTxtOpenPLMin = new com.welteno.gallero.TextBoxEx();
			this.PRI_oTxtNetQuantityMax = new com.welteno.gallero.TextBoxEx();
			this.PRI_oLblOpenPL = new System.Windows.Forms.Label();
			this.PRI_oTxtNetQuantityMin = new com.welteno.gallero.TextBoxEx();
			this.PRI_oLblNetQuantity = new System.Windows.Forms.Label();
			this.PRI_oLblNetQuantityTo = new System.Windows.Forms.Label();
			this.PRI_oBnOk = new System.Windows.Forms.Button();
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oBnApply = new System.Windows.Forms.Button();
			this.PRI_oGpSymbol = new com.welteno.gallero.GroupBoxEx();
			this.PRI_oTxtSymbol = new com.welteno.gallero.TextBoxEx();
			this.PRI_oLblSymbol = new System.Windows.Forms.Label();
			this.PRI_oChkHideFlat = new System.Windows.Forms.CheckBox();
			this.PRI_oGpOrderFilter.SuspendLayout();
			this.PRI_oGpSymbol.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oGpOrderFilter
			// 
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblTotalPLTo);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtTotalPLMax);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtTotalPLMin);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblTotalPL);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblClosedPLTo);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblOpenPLTo);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtClosedPLMax);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtClosedPLMin);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblClosedPL);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtOpenPLMax);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtOpenPLMin);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtNetQuantityMax);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblOpenPL);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtNetQuantityMin);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblNetQuantity);
			this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblNetQuantityTo);
			this.PRI_oGpOrderFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oGpOrderFilter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGpOrderFilter.Location = new System.Drawing.Point(6, 54);
			this.PRI_oGpOrderFilter.Name = "PRI_oGpOrderFilter";
			this.PRI_oGpOrderFilter.Size = new System.Drawing.Size(254, 114);
			this.PRI_oGpOrderFilter.TabIndex = 1;
			this.PRI_oGpOrderFilter.TabStop = false;
			// 
			// PRI_oLblTotalPLTo
			// 
			this.PRI_oLblTotalPLTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTotalPLTo.Location = new System.Drawing.Point(172, 86);
			this.PRI_oLblTotalPLTo.Name = "PRI_oLblTotalPLTo";
			this.PRI_oLblTotalPLTo.Size = new System.Drawing.Size(11, 14);
			this.PRI_oLblTotalPLTo.TabIndex = 32;
			this.PRI_oLblTotalPLTo.Text = "-";
			// 
			// PRI_oTxtTotalPLMax
			// 
			this.PRI_oTxtTotalPLMax.AntiAlias = false;
			this.PRI_oTxtTotalPLMax.DoubleFormat = null;
			this.PRI_oTxtTotalPLMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtTotalPLMax.IsNegative = true;
			this.PRI_oTxtTotalPLMax.IsNumber = true;
			this.PRI_oTxtTotalPLMax.IsReal = true;
			this.PRI_oTxtTotalPLMax.Location = new System.Drawing.Point(186, 84);
			this.PRI_oTxtTotalPLMax.MaxLength = 10;
			this.PRI_oTxtTotalPLMax.Name = "PRI_oTxtTotalPLMax";
			this.PRI_oTxtTotalPLMax.SelectAllOnEnter = true;
			this.PRI_oTxtTotalPLMax.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtTotalPLMax.TabIndex = 30;
			this.PRI_oTxtTotalPLMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtTotalPLMax.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oTxtTotalPLMin
			// 
			this.PRI_oTxtTotalPLMin.AntiAlias = false;
			this.PRI_oTxtTotalPLMin.DoubleFormat = null;
			this.PRI_oTxtTotalPLMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtTotalPLMin.IsNegative = true;
			this.PRI_oTxtTotalPLMin.IsNumber = true;
			this.PRI_oTxtTotalPLMin.IsReal = true;
			this.PRI_oTxtTotalPLMin.Location = new System.Drawing.Point(110, 84);
			this.PRI_oTxtTotalPLMin.MaxLength = 10;
			this.PRI_oTxtTotalPLMin.Name = "PRI_oTxtTotalPLMin";
			this.PRI_oTxtTotalPLMin.SelectAllOnEnter = true;
			this.PRI_oTxtTotalPLMin.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtTotalPLMin.TabIndex = 29;
			this.PRI_oTxtTotalPLMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtTotalPLMin.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oLblTotalPL
			// 
			this.PRI_oLblTotalPL.AutoSize = true;
			this.PRI_oLblTotalPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTotalPL.Location = new System.Drawing.Point(10, 90);
			this.PRI_oLblTotalPL.Name = "PRI_oLblTotalPL";
			this.PRI_oLblTotalPL.Size = new System.Drawing.Size(91, 16);
			this.PRI_oLblTotalPL.TabIndex = 31;
			this.PRI_oLblTotalPL.Text = "Total Profit/Loss";
			// 
			// PRI_oLblClosedPLTo
			// 
			this.PRI_oLblClosedPLTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblClosedPLTo.Location = new System.Drawing.Point(172, 64);
			this.PRI_oLblClosedPLTo.Name = "PRI_oLblClosedPLTo";
			this.PRI_oLblClosedPLTo.Size = new System.Drawing.Size(11, 14);
			this.PRI_oLblClosedPLTo.TabIndex = 28;
			this.PRI_oLblClosedPLTo.Text = "-";
			// 
			// PRI_oLblOpenPLTo
			// 
			this.PRI_oLblOpenPLTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOpenPLTo.Location = new System.Drawing.Point(172, 44);
			this.PRI_oLblOpenPLTo.Name = "PRI_oLblOpenPLTo";
			this.PRI_oLblOpenPLTo.Size = new System.Drawing.Size(11, 14);
			this.PRI_oLblOpenPLTo.TabIndex = 27;
			this.PRI_oLblOpenPLTo.Text = "-";
			// 
			// PRI_oTxtClosedPLMax
			// 
			this.PRI_oTxtClosedPLMax.AntiAlias = false;
			this.PRI_oTxtClosedPLMax.DoubleFormat = null;
			this.PRI_oTxtClosedPLMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtClosedPLMax.IsNegative = true;
			this.PRI_oTxtClosedPLMax.IsNumber = true;
			this.PRI_oTxtClosedPLMax.IsReal = true;
			this.PRI_oTxtClosedPLMax.Location = new System.Drawing.Point(186, 62);
			this.PRI_oTxtClosedPLMax.MaxLength = 10;
			this.PRI_oTxtClosedPLMax.Name = "PRI_oTxtClosedPLMax";
			this.PRI_oTxtClosedPLMax.SelectAllOnEnter = true;
			this.PRI_oTxtClosedPLMax.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtClosedPLMax.TabIndex = 20;
			this.PRI_oTxtClosedPLMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtClosedPLMax.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oTxtClosedPLMin
			// 
			this.PRI_oTxtClosedPLMin.AntiAlias = false;
			this.PRI_oTxtClosedPLMin.DoubleFormat = null;
			this.PRI_oTxtClosedPLMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtClosedPLMin.IsNegative = true;
			this.PRI_oTxtClosedPLMin.IsNumber = true;
			this.PRI_oTxtClosedPLMin.IsReal = true;
			this.PRI_oTxtClosedPLMin.Location = new System.Drawing.Point(110, 62);
			this.PRI_oTxtClosedPLMin.MaxLength = 10;
			this.PRI_oTxtClosedPLMin.Name = "PRI_oTxtClosedPLMin";
			this.PRI_oTxtClosedPLMin.SelectAllOnEnter = true;
			this.PRI_oTxtClosedPLMin.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtClosedPLMin.TabIndex = 19;
			this.PRI_oTxtClosedPLMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtClosedPLMin.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oLblClosedPL
			// 
			this.PRI_oLblClosedPL.AutoSize = true;
			this.PRI_oLblClosedPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblClosedPL.Location = new System.Drawing.Point(4, 66);
			this.PRI_oLblClosedPL.Name = "PRI_oLblClosedPL";
			this.PRI_oLblClosedPL.Size = new System.Drawing.Size(99, 16);
			this.PRI_oLblClosedPL.TabIndex = 21;
			this.PRI_oLblClosedPL.Text = "Closed Profit/Loss";
			// 
			// PRI_oTxtOpenPLMax
			// 
			this.PRI_oTxtOpenPLMax.AntiAlias = false;
			this.PRI_oTxtOpenPLMax.DoubleFormat = null;
			this.PRI_oTxtOpenPLMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtOpenPLMax.IsNegative = true;
			this.PRI_oTxtOpenPLMax.IsNumber = true;
			this.PRI_oTxtOpenPLMax.IsReal = true;
			this.PRI_oTxtOpenPLMax.Location = new System.Drawing.Point(186, 40);
			this.PRI_oTxtOpenPLMax.MaxLength = 10;
			this.PRI_oTxtOpenPLMax.Name = "PRI_oTxtOpenPLMax";
			this.PRI_oTxtOpenPLMax.SelectAllOnEnter = true;
			this.PRI_oTxtOpenPLMax.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtOpenPLMax.TabIndex = 4;
			this.PRI_oTxtOpenPLMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtOpenPLMax.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oTxtOpenPLMin
			// 
			this.PRI_oTxtOpenPLMin.AntiAlias = false;
			this.PRI_oTxtOpenPLMin.DoubleFormat = null;
			this.PRI_oTxtOpenPLMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtOpenPLMin.IsNegative = true;
			this.PRI_oTxtOpenPLMin.IsNumber = true;
			this.PRI_oTxtOpenPLMin.IsReal = true;
			this.PRI_oTxtOpenPLMin.Location = new System.Drawing.Point(110, 40);
			this.PRI_oTxtOpenPLMin.MaxLength = 10;
			this.PRI_oTxtOpenPLMin.Name = "PRI_oTxtOpenPLMin";
			this.PRI_oTxtOpenPLMin.SelectAllOnEnter = true;
			this.PRI_oTxtOpenPLMin.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtOpenPLMin.TabIndex = 3;
			this.PRI_oTxtOpenPLMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtOpenPLMin.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oTxtNetQuantityMax
			// 
			this.PRI_oTxtNetQuantityMax.AntiAlias = false;
			this.PRI_oTxtNetQuantityMax.DoubleFormat = null;
			this.PRI_oTxtNetQuantityMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtNetQuantityMax.IsNegative = true;
			this.PRI_oTxtNetQuantityMax.IsNumber = true;
			this.PRI_oTxtNetQuantityMax.IsReal = true;
			this.PRI_oTxtNetQuantityMax.Location = new System.Drawing.Point(186, 18);
			this.PRI_oTxtNetQuantityMax.MaxLength = 10;
			this.PRI_oTxtNetQuantityMax.Name = "PRI_oTxtNetQuantityMax";
			this.PRI_oTxtNetQuantityMax.SelectAllOnEnter = true;
			this.PRI_oTxtNetQuantityMax.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtNetQuantityMax.TabIndex = 2;
			this.PRI_oTxtNetQuantityMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtNetQuantityMax.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oLblOpenPL
			// 
			this.PRI_oLblOpenPL.AutoSize = true;
			this.PRI_oLblOpenPL.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOpenPL.Location = new System.Drawing.Point(10, 42);
			this.PRI_oLblOpenPL.Name = "PRI_oLblOpenPL";
			this.PRI_oLblOpenPL.Size = new System.Drawing.Size(93, 16);
			this.PRI_oLblOpenPL.TabIndex = 18;
			this.PRI_oLblOpenPL.Text = "Open Profit/Loss";
			// 
			// PRI_oTxtNetQuantityMin
			// 
			this.PRI_oTxtNetQuantityMin.AntiAlias = false;
			this.PRI_oTxtNetQuantityMin.DoubleFormat = null;
			this.PRI_oTxtNetQuantityMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtNetQuantityMin.IsNegative = true;
			this.PRI_oTxtNetQuantityMin.IsNumber = true;
			this.PRI_oTxtNetQuantityMin.IsReal = true;
			this.PRI_oTxtNetQuantityMin.Location = new System.Drawing.Point(110, 18);
			this.PRI_oTxtNetQuantityMin.MaxLength = 10;
			this.PRI_oTxtNetQuantityMin.Name = "PRI_oTxtNetQuantityMin";
			this.PRI_oTxtNetQuantityMin.SelectAllOnEnter = true;
			this.PRI_oTxtNetQuantityMin.Size = new System.Drawing.Size(59, 20);
			this.PRI_oTxtNetQuantityMin.TabIndex = 1;
			this.PRI_oTxtNetQuantityMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.PRI_oTxtNetQuantityMin.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oLblNetQuantity
			// 
			this.PRI_oLblNetQuantity.AutoSize = true;
			this.PRI_oLblNetQuantity.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblNetQuantity.Location = new System.Drawing.Point(32, 20);
			this.PRI_oLblNetQuantity.Name = "PRI_oLblNetQuantity";
			this.PRI_oLblNetQuantity.Size = new System.Drawing.Size(74, 16);
			this.PRI_oLblNetQuantity.TabIndex = 4;
			this.PRI_oLblNetQuantity.Text = "Net Quantity";
			// 
			// PRI_oLblNetQuantityTo
			// 
			this.PRI_oLblNetQuantityTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblNetQuantityTo.Location = new System.Drawing.Point(172, 22);
			this.PRI_oLblNetQuantityTo.Name = "PRI_oLblNetQuantityTo";
			this.PRI_oLblNetQuantityTo.Size = new System.Drawing.Size(11, 14);
			this.PRI_oLblNetQuantityTo.TabIndex = 26;
			this.PRI_oLblNetQuantityTo.Text = "-";
			// 
			// PRI_oBnOk
			// 
			this.PRI_oBnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnOk.Location = new System.Drawing.Point(95, 205);
			this.PRI_oBnOk.Name = "PRI_oBnOk";
			this.PRI_oBnOk.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnOk.TabIndex = 2;
			this.PRI_oBnOk.Text = "&OK";
			this.PRI_oBnOk.Click += new System.EventHandler(this.BnOkClick);
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnCancel.Location = new System.Drawing.Point(151, 205);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnCancel.TabIndex = 3;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			// 
			// PRI_oBnApply
			// 
			this.PRI_oBnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnApply.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnApply.Location = new System.Drawing.Point(207, 205);
			this.PRI_oBnApply.Name = "PRI_oBnApply";
			this.PRI_oBnApply.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnApply.TabIndex = 4;
			this.PRI_oBnApply.Text = "&Apply";
			this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
			// 
			// PRI_oGpSymbol
			// 
			this.PRI_oGpSymbol.Controls.Add(this.PRI_oTxtSymbol);
			this.PRI_oGpSymbol.Controls.Add(this.PRI_oLblSymbol);
			this.PRI_oGpSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oGpSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGpSymbol.Location = new System.Drawing.Point(5, -4);
			this.PRI_oGpSymbol.Name = "PRI_oGpSymbol";
			this.PRI_oGpSymbol.Size = new System.Drawing.Size(255, 52);
			this.PRI_oGpSymbol.TabIndex = 0;
			this.PRI_oGpSymbol.TabStop = false;
			// 
			// PRI_oTxtSymbol
			// 
			this.PRI_oTxtSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oTxtSymbol.AntiAlias = false;
			this.PRI_oTxtSymbol.DoubleFormat = null;
			this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtSymbol.IsNegative = false;
			this.PRI_oTxtSymbol.IsNumber = false;
			this.PRI_oTxtSymbol.IsReal = false;
			this.PRI_oTxtSymbol.Location = new System.Drawing.Point(94, 19);
			this.PRI_oTxtSymbol.MaxLength = 10;
			this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
			this.PRI_oTxtSymbol.SelectAllOnEnter = true;
			this.PRI_oTxtSymbol.Size = new System.Drawing.Size(153, 20);
			this.PRI_oTxtSymbol.TabIndex = 0;
			this.PRI_oTxtSymbol.TextChanged += new System.EventHandler(this.TxtChanged);
			// 
			// PRI_oLblSymbol
			// 
			this.PRI_oLblSymbol.AutoSize = true;
			this.PRI_oLblSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblSymbol.Location = new System.Drawing.Point(45, 20);
			this.PRI_oLblSymbol.Name = "PRI_oLblSymbol";
			this.PRI_oLblSymbol.Size = new System.Drawing.Size(41, 16);
			this.PRI_oLblSymbol.TabIndex = 28;
			this.PRI_oLblSymbol.Text = "Symbol";
			this.PRI_oLblSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oChkHideFlat
			// 
			this.PRI_oChkHideFlat.AutoSize = true;
			this.PRI_oChkHideFlat.Location = new System.Drawing.Point(10, 176);
			this.PRI_oChkHideFlat.Name = "PRI_oChkHideFlat";
			this.PRI_oChkHideFlat.Size = new System.Drawing.Size(117, 20);
			this.PRI_oChkHideFlat.TabIndex = 5;
			this.PRI_oChkHideFlat.Text = "Hide flat positions";
			this.PRI_oChkHideFlat.UseVisualStyleBackColor = true;
			this.PRI_oChkHideFlat.Click += new System.EventHandler(this.ChkHideFlatClick);
			// 
			// PositionFilter
			// 
			this.AcceptButton = this.PRI_oBnOk;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(265, 227);
			this.Controls.Add(this.PRI_oChkHideFlat);
			this.Controls.Add(this.PRI_oGpSymbol);
			this.Controls.Add(this.PRI_oBnOk);
			this.Controls.Add(this.PRI_oBnCancel);
			this.Controls.Add(this.PRI_oBnApply);
			this.Controls.Add(this.PRI_oGpOrderFilter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.Name = "PositionFilter";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Position Filter";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.PRI_oGpOrderFilter.ResumeLayout(false);
			this.PRI_oGpOrderFilter.PerformLayout();
			this.PRI_oGpSymbol.ResumeLayout(false);
			this.PRI_oGpSymbol.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region PRIVATE METHODS
		/// <summary>
		/// Initiate the data to filter
		/// </summary>
		private void InitiateFilter()
		{
			try
			{
				// Only columns present in the filter are refilled below, so the text boxes are
				// emptied first.
				PRI_oTxtSymbol.Text = String.Empty;
				PRI_oTxtNetQuantityMin.Text = String.Empty;
				PRI_oTxtNetQuantityMax.Text = String.Empty;
				PRI_oTxtOpenPLMin.Text = String.Empty;
				PRI_oTxtOpenPLMax.Text = String.Empty;
				PRI_oTxtClosedPLMin.Text = String.Empty;
				PRI_oTxtClosedPLMax.Text = String.Empty;
				PRI_oTxtTotalPLMin.Text = String.Empty;
				PRI_oTxtTotalPLMax.Text = String.Empty;

				System.Collections.ArrayList oValues;
				int iPosition;

				// A filter on a column outside the five listed here leaves every box unchanged.
				for (int iIndex = 0; iIndex < PRI_oFilter.Count; iIndex++)
				{
					// A filter whose compare list is empty throws on oValues[0], ending the loop;
					// boxes for later filters stay empty.
					oValues = ((BaseFilter)PRI_oFilter[iIndex]).getCompareParams();
					iPosition = ((BaseFilter)PRI_oFilter[iIndex]).getPosition();

					if (iPosition == PRI_iSymbolColumn)
					{
						// Only the first CompareValues of each filter is read.
						PRI_oTxtSymbol.Text = ((CompareValues)oValues[0]).PUB_oValue1.ToString();
					}
					else if (iPosition == PRI_iNetQuantityColumn)
					{
						// FormatCv turns open bounds back into blanks. For example, Value1 "5"
						// with Value2 set to the float.MaxValue string shows "5" in the min box
						// and leaves the max box empty.
						PRI_oTxtNetQuantityMin.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue1);
						PRI_oTxtNetQuantityMax.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue2);
					}
					else if (iPosition == PRI_iOpenPLColumn)
					{
						PRI_oTxtOpenPLMin.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue1);
						PRI_oTxtOpenPLMax.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue2);
					}
					else if (iPosition == PRI_iClosedPLColumn)
					{
						PRI_oTxtClosedPLMin.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue1);
						PRI_oTxtClosedPLMax.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue2);
					}
					else if (iPosition == PRI_iTotalPLColumn)
					{
						PRI_oTxtTotalPLMin.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue1);
						PRI_oTxtTotalPLMax.Text = this.FormatCv(((CompareValues)oValues[0]).PUB_oValue2);
					}
				}
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Applies the changes to Performance analysis
		/// </summary>
		private void ApplyChanges()
		{
			try
			{
				if (PRI_oFilterOrg == null)
				{
					// The snapshot is taken only on the first apply after Instance resets it to
					// null, so Cancel restores the filter as it was when the dialog opened. The
					// shallow clone must be made before the removals below, because they change
					// the caller's list in place.
					PRI_oFilterOrg = (System.Collections.ArrayList)PRI_oFilter.Clone();
				}

				int iPartyColumn;
				// Removing every matching filter before adding new ones keeps at most one filter
				// per edited column in the list, even when the user applies more than once.
				for (int iIndex = 0; iIndex < PRI_oFilter.Count; iIndex++)
				{
					iPartyColumn = ((BaseFilter)PRI_oFilter[iIndex]).getPosition();
					if (iPartyColumn == PRI_iNetQuantityColumn || iPartyColumn == PRI_iSymbolColumn || iPartyColumn == PRI_iOpenPLColumn || iPartyColumn == PRI_iClosedPLColumn || iPartyColumn == PRI_iTotalPLColumn)
					{
						PRI_oFilter.RemoveAt(iIndex);
						// Step back after RemoveAt so the element that shifted into this slot is
						// not skipped. Filters on columns other than these five are kept.
						iIndex--;
						continue;
					}
				}

				// The symbol text is used untrimmed as a partial match, with the same text as both
				// values.
				if (PRI_oTxtSymbol.Text.Length != 0)
				{
					// Set only when the box has text, so clearing the symbol box drops the symbol
					// filter altogether.
					StringFilter oStringFilter = new StringFilter();
					oStringFilter.setPosition(PRI_iSymbolColumn);
					CompareValues oCv = new CompareValues();
					oCv.PUB_oValue1 = PRI_oTxtSymbol.Text;
					oCv.PUB_oValue2 = PRI_oTxtSymbol.Text;
					oCv.PUB_bPartialMatch = true;
					oStringFilter.Add(oCv);
					PRI_oFilter.Add(oStringFilter);
				}

				// A range filter is built when either bound is filled in. The missing side is left
				// open by GetCv.
				if (PRI_oTxtNetQuantityMin.Text.Trim().Length != 0 || PRI_oTxtNetQuantityMax.Text.Trim().Length != 0)
				{
					// Each range filter holds one CompareValues with its bounds stored as strings.
					// For example, min " -20 " and an empty max become Value1 "-20" and Value2 as
					// the float.MaxValue string.
					FloatFilter oFloatFilter = new FloatFilter();
					oFloatFilter.Add(this.GetCv(PRI_oTxtNetQuantityMin.Text.Trim(), PRI_oTxtNetQuantityMax.Text.Trim()));
					oFloatFilter.setPosition(PRI_iNetQuantityColumn);
					PRI_oFilter.Add(oFloatFilter);
				}

				if (PRI_oTxtOpenPLMin.Text.Trim().Length != 0 || PRI_oTxtOpenPLMax.Text.Trim().Length != 0)
				{
					FloatFilter oFloatFilter = new FloatFilter();
					oFloatFilter.Add(this.GetCv(PRI_oTxtOpenPLMin.Text.Trim(), PRI_oTxtOpenPLMax.Text.Trim()));
					oFloatFilter.setPosition(PRI_iOpenPLColumn);
					PRI_oFilter.Add(oFloatFilter);
				}

				if (PRI_oTxtClosedPLMin.Text.Trim().Length != 0 || PRI_oTxtClosedPLMax.Text.Trim().Length != 0)
				{
					FloatFilter oFloatFilter = new FloatFilter();
					oFloatFilter.Add(this.GetCv(PRI_oTxtClosedPLMin.Text.Trim(), PRI_oTxtClosedPLMax.Text.Trim()));
					oFloatFilter.setPosition(PRI_iClosedPLColumn);
					PRI_oFilter.Add(oFloatFilter);
				}

				if (PRI_oTxtTotalPLMin.Text.Trim().Length != 0 || PRI_oTxtTotalPLMax.Text.Trim().Length != 0)
				{
					FloatFilter oFloatFilter = new FloatFilter();
					oFloatFilter.Add(this.GetCv(PRI_oTxtTotalPLMin.Text.Trim(), PRI_oTxtTotalPLMax.Text.Trim()));
					oFloatFilter.setPosition(PRI_iTotalPLColumn);
					PRI_oFilter.Add(oFloatFilter);
				}

				// The whole list goes to the analysis, including the filters on other columns that
				// were kept.
				PRI_oPerfAnalysis.ApplyFilter(PRI_oFilter, FilterTypes.Positions, PRI_oChkHideFlat.Checked, false);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Converts object into string representation for CompareValues
		/// </summary>
		/// <param name="oValue">Value of the object</param>
		/// <returns>String value of object</returns>
		private string FormatCv(object oValue)
		{
			try
			{
				// A null value throws here, and the catch then returns an empty string.
				string sValue = oValue.ToString();
				// GetCv stores an empty bound as the float.MinValue or float.MaxValue string, so
				// those strings are shown as an empty box again. The match depends on both strings
				// being formatted in the same culture.
				if (sValue == float.MaxValue.ToString() || sValue == float.MinValue.ToString())
				{
					return String.Empty;
				}
				else
				{
					return sValue;
				}
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
				return String.Empty;
			}
		}

		/// <summary>
		/// Method to Get the Compare Values
		/// </summary>
		/// <param name="sMin">Min text</param>
		/// <param name="sMax">Max text</param>
		/// <returns>Compare value</returns>
		private CompareValues GetCv(string sMin, string sMax)
		{
			try
			{
				// Callers pass trimmed text, so a box holding only spaces counts as blank here.
				CompareValues oCv = new CompareValues();
				if (sMin.Length != 0)
				{
					oCv.PUB_oValue1 = sMin;
				}
				else
				{
					// A blank bound becomes the float extreme, so the range stays open on that
					// side. For example, min "5" with max empty gives Value1 "5" and Value2
					// float.MaxValue.ToString().
					oCv.PUB_oValue1 = float.MinValue.ToString();
				}

				if (sMax.Length != 0)
				{
					oCv.PUB_oValue2 = sMax;
				}
				else
				{
					oCv.PUB_oValue2 = float.MaxValue.ToString();
				}

				return oCv;
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
				// On failure, a fresh CompareValues is returned without the bounds this method
				// would have set.
				return new CompareValues();
			}
		}

		/// <summary>
		/// Handles the Click event of OK button.
		/// </summary>
		/// <param name="oSender">Sender of the event</param>
		/// <param name="oArgs">Arguments for event</param>
		private void BnOkClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// An enabled Apply means there are edits that have not been applied yet. OK
				// applies them before closing.
				if (PRI_oBnApply.Enabled)
				{
					// The AcceptButton setting makes Enter run this handler too.
					this.ApplyChanges();
				}

				// With Apply disabled, nothing is re-applied; any earlier Apply results stay in
				// the analysis.
				this.Close();
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Handles the Click event of Cancel button.
		/// </summary>
		/// <param name="oSender">Sender of the event</param>
		/// <param name="oArgs">Arguments for event</param>
		private void BnCancelClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// The snapshot exists only if Apply ran at least once. Otherwise nothing was
				// pushed to the analysis and closing is enough.
				if (PRI_oFilterOrg != null)
				{
					// Escape also reaches this handler, since this button is the form's
					// CancelButton. The snapshot goes out with hide-flat false and true as the
					// last argument, unlike ApplyChanges, while PRI_oFilter itself keeps the
					// edited entries.
					PRI_oPerfAnalysis.ApplyFilter(PRI_oFilterOrg, FilterTypes.Positions, false, true);
				}

				this.Close();
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Handles the Click event of Apply button.
		/// </summary>
		/// <param name="oSender">Sender of the event</param>
		/// <param name="oArgs">Arguments for event</param>
		private void BnApplyClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// ApplyChanges logs its own errors, so Apply is disabled here even when the apply
				// failed.
				this.ApplyChanges();
				// Apply stays disabled until a text box or the checkbox changes again.
				PRI_oBnApply.Enabled = false;
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Handles the Value Changed events of controls.
		/// </summary>
		/// <param name="oSender">Sender of the event</param>
		/// <param name="oArgs">Arguments for event</param>
		private void TxtChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				// All nine text boxes share this handler, so any keystroke in any box marks the
				// dialog as having unapplied edits.
				if (!PRI_oBnApply.Enabled)
				{
					PRI_oBnApply.Enabled = true;
				}
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Handles the Load event of the form.
		/// </summary>
		/// <param name="oSender">Sender of the event</param>
		/// <param name="oArgs">Arguments for event</param>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				// Setting the text boxes in InitiateFilter raises TxtChanged and enables Apply.
				// Clearing it here means Apply is enabled only by user edits when the form is
				// first shown.
				if (PRI_oBnApply.Enabled)
				{
					// Load fires before the form is first shown, after Instance has already filled
					// the boxes.
					PRI_oBnApply.Enabled = false;
				}
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Handles the hide flat positions checkbox click event
		/// </summary>
		/// <param name="oSender">Sender of the event</param>
		/// <param name="oArgs">Arguments for event</param>
		private void ChkHideFlatClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// This handler is on Click, not CheckedChanged, so setting Checked in Instance
				// does not enable Apply.
				PRI_oBnApply.Enabled = true;
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}
				
		#endregion
	}
}
