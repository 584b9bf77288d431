/*
 * Edits a list of order filters through a tool-window dialog, for either working or completed
 * orders. Instance keeps one cached form per filter type. Each call binds the form to the caller's
 * filter list and an IFilter target, then calls InitiateFilter, which resets every control and
 * copies each filter's compare values into the control that owns its position. Any edit enables
 * Apply, and Apply, or OK while Apply is enabled, runs ApplyChanges. ApplyChanges drops the
 * filters at the positions this form owns, rebuilds them from the controls, and passes the list to
 * IFilter.ApplyFilter; the first apply in a session keeps a shallow copy that Cancel sends back
 * with the restore flag set. The hidden status group marks the working-orders form and decides
 * which filter type is sent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for OrderFilter.
    /// </summary>
    [Serializable]
    public class OrderFilter : Popup
    {
        private System.Windows.Forms.Label PRI_oLblOrderSize;
        /// <summary>
        /// ApplyChanges reads only the selected index from this box, 0 to 4. It maps 1 to 4 to a
        /// side code at position 19, and InitiateFilter maps those codes back to the same indices.
        /// </summary>
        private ComboBoxEx PRI_oCbBuyOrSell;
        /// <summary>
        /// This is set as the form's AcceptButton, so pressing Enter also reaches BnOkClick.
        /// </summary>
        private System.Windows.Forms.Button PRI_oBnOk;
        private System.Windows.Forms.Button PRI_oBnCancel;
        /// <summary>
        /// Its Enabled state records edits not yet applied. The change handlers turn it on,
        /// BnApplyClick and FrmLoad turn it off, and BnOkClick reads it to decide whether to apply
        /// before closing.
        /// </summary>
        private System.Windows.Forms.Button PRI_oBnApply;
        /// <summary>
        /// This is the lower order size bound. A size filter at position 25 is written only when
        /// this box and the upper bound both hold text.
        /// </summary>
        private TextBoxEx PRI_oTxtOrderSizeMin;
        private TextBoxEx PRI_oTxtOrderSizeMax;
        /// <summary>
        /// Holds the side, order number and order size controls, placed below the symbol group.
        /// </summary>
        private GroupBoxEx PRI_oGpOrderFilter;
        private System.Windows.Forms.Panel PRI_oPnlOrderStatus;
        private System.Windows.Forms.CheckBox PRI_oChkRejected;
        private System.Windows.Forms.Label PRI_oLblOrderStatus;
        private System.Windows.Forms.Panel PRI_oPnlOrderType;
        private System.Windows.Forms.CheckBox PRI_oChkLimit;

        private System.Windows.Forms.CheckBox PRI_oChkMarket;
        private System.Windows.Forms.Label PRI_oLblOrderType;
        private System.Windows.Forms.Label PRI_oLblOrderSizeTo;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and the check in
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label PRI_oLblBuyOrSell;
        private System.Windows.Forms.CheckBox PRI_oChkFilled;
        private System.Windows.Forms.CheckBox PRI_oChkCancelled;
        private System.Windows.Forms.CheckBox PRI_oChkFailed;
        private System.Windows.Forms.CheckBox PRI_oChkStopLossLmt;
        private System.Windows.Forms.CheckBox PRI_oChkStopLossMkt;
        private System.Windows.Forms.CheckBox PRI_oChkManualFill;
        private System.Windows.Forms.Label PRI_oLblOrderNumTo;
        /// <summary>
        /// This is the upper order number bound. When only one of the two number boxes holds text,
        /// ApplyChanges uses that value for both ends.
        /// </summary>
        private TextBoxEx PRI_oTxtOrderNumMax;
        private TextBoxEx PRI_oTxtOrderNumMin;
        private System.Windows.Forms.CheckBox PRI_oChkPFBF;
        private System.Windows.Forms.CheckBox PRI_oChkPFBR;
        private System.Windows.Forms.CheckBox PRI_oChkPFBC;
        private System.Windows.Forms.Label PRI_oLblOrderNumber;
        private GroupBoxEx PRI_oGpOrderType;
        /// <summary>
        /// Holds the eight status boxes. ApplyChanges and BnCancelClick check only its Visible flag
        /// to tell the working-orders form from the completed-orders one.
        /// </summary>
        private GroupBoxEx PRI_oGpStatus;
        private System.Windows.Forms.CheckBox PRI_oChkTUI;
        private GroupBoxEx PRI_oGpSymbol;
        /// <summary>
        /// Text here becomes a partial-match filter at position 155, used without trimming.
        /// </summary>
        private TextBoxEx PRI_oTxtUserTag;
        private System.Windows.Forms.Label PRI_oLblUserTag;
        /// <summary>
        /// Text here becomes a partial-match filter at position 63, used without trimming.
        /// </summary>
        private TextBoxEx PRI_oTxtSymbol;
        private System.Windows.Forms.Label PRI_oLblSymbol;
		
        /// <summary>
        /// This is the caller's own list, edited in place by ApplyChanges. If ApplyChanges fails
        /// partway, the list stays partly rebuilt. PRI_oFilterOrg holds the snapshot that Cancel
        /// restores.
        /// </summary>
        private ArrayList PRI_oFilter = null;
        /// <summary>
        /// Stays null until the first ApplyChanges after Instance. Instance sets it back to null on
        /// every call, so a snapshot never carries over from an earlier opening.
        /// </summary>
        private ArrayList PRI_oFilterOrg = null;
        /// <summary>
        /// This is the object whose ApplyFilter receives either the rebuilt list or the snapshot.
        /// Instance replaces it on every call.
        /// </summary>
        private IFilter PRI_oFilterSource = null; 
        /// <summary>
        /// There is one cached form per filter type. Dispose clears the matching slot.
        /// </summary>
        private static OrderFilter PRI_oWOInstance = null;
        /// <summary>
        /// This is the cache slot for the completed-orders form, filled the first time Instance is
        /// called with that type.
        /// </summary>
        private static OrderFilter PRI_oCOInstance = null;
        /// <summary>
        /// Instance sets this after construction. InitiateFilter reads it to decide whether status
        /// filters are loaded, and Dispose reads it to choose which cache slot to clear.
        /// </summary>
        private FilterTypes PRI_oType;


        /// <summary>
        /// Protected constructor for the OrderFilter class
        /// </summary>
        protected OrderFilter()
        {
            // Construction goes through Instance, which caches one form per filter type. A failure
            // here is logged, and the form may be left partly built.
            try
            {
                // The controls must exist before the following steps, since each of them reads or
                // changes controls created here.
                InitializeComponent();
                IconForm.SetIcon(this);
                // This runs before Instance calls InitiateFilter, which selects index 0 and may
                // then select 1 to 4 from a saved side filter.
                PopulateTxnTypes();
                // The label widths used here are the ones set in InitializeComponent.
                PositionLabels();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Populates the buy or sell combo box
        /// </summary>
        private void PopulateTxnTypes()
        {
            try
            {
                // Clearing drops the designer's ALL/BUY/SELL items. The combo box is Sorted, so
                // items land in alphabetical order, and this list is already alphabetical. That
                // gives indices 0 to 4 as All, Buy, Sell, Sell Short, Sell Short Exempt, which
                // InitiateFilter and ApplyChanges rely on. A new entry would be sorted in and
                // could shift those indices.
                PRI_oCbBuyOrSell.Items.Clear();
                PRI_oCbBuyOrSell.Items.Add("All");
                PRI_oCbBuyOrSell.Items.Add("Buy");
                PRI_oCbBuyOrSell.Items.Add("Sell");
                PRI_oCbBuyOrSell.Items.Add("Sell Short");
                PRI_oCbBuyOrSell.Items.Add("Sell Short Exempt");
            }
            catch (Exception e)
            {
                // If an Add fails partway, the box holds fewer than five items. The count checks
                // in InitiateFilter then keep each index assignment within the list.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Aligns the label
        /// </summary>
        private void PositionLabels()
        {
            try
            {
                // Each label's right edge is lined up with the Buy/Sell label's right edge. For
                // example, Buy/Sell at left 39 with width 47 ends at 86, so Order Number, with
                // width 79, is placed at left 7. The groups share the same x offset of 5, so this
                // also lines up the labels in the symbol group.
                PRI_oLblOrderNumber.Left = PRI_oLblBuyOrSell.Right - PRI_oLblOrderNumber.Width;
                // Order Size has width 61, so its left becomes 86 minus 61, which is 25.
                PRI_oLblOrderSize.Left = PRI_oLblBuyOrSell.Right - PRI_oLblOrderSize.Width;
                // Symbol has width 41, which gives a left of 45. The Buy/Sell label sits in a
                // different group box, so this uses its coordinates within that group.
                PRI_oLblSymbol.Left = PRI_oLblBuyOrSell.Right - PRI_oLblSymbol.Width;
                // User Tag has width 51, which gives a left of 35.
                PRI_oLblUserTag.Left = PRI_oLblBuyOrSell.Right - PRI_oLblUserTag.Width;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Static method Instance allows only one unique instance of this form
        /// </summary>
        /// <returns></returns>
        public static OrderFilter Instance(FilterTypes oType, ArrayList oFilter, IFilter oIFilter)
        {
            // Any failure in this method is logged and null is returned, so a caller cannot assume
            // a form comes back.
            try
            {
                if (oType == FilterTypes.WorkingOrder)
                {
                    // Only the first call for each type constructs a form. Later calls reuse the
                    // cached one until Dispose clears the slot.
                    if (PRI_oWOInstance == null)
                    {
                        PRI_oWOInstance = new OrderFilter();
                        // The working-orders form has no status section. The form shrinks by the
                        // status group's height plus a 4-pixel gap, and the group is hidden.
                        // ApplyChanges and BnCancelClick tell the two dialogs apart by that
                        // visibility.
                        PRI_oWOInstance.Height -= PRI_oWOInstance.PRI_oGpStatus.Height + 4;
                        // These steps run only when the form is built, so a reused form is not
                        // shrunk a second time. With the status group at 147, the height drops by
                        // 151.
                        PRI_oWOInstance.Text = "Working Orders Filter";
                        PRI_oWOInstance.PRI_oGpStatus.Visible = false;
                    }
                    else
                        PRI_oWOInstance.Visible = false;

                    // The type, target and list are rebound on every call, even for a reused form.
                    // The form therefore always edits the list passed by its latest caller.
                    PRI_oWOInstance.PRI_oType = oType;
                    PRI_oWOInstance.PRI_oFilterSource = oIFilter;
                    // The list must not be null. InitiateFilter walks it, and a null list ends in
                    // the logged exception with every control left at its default.
                    PRI_oWOInstance.PRI_oFilter = oFilter;
                    // Nothing is applied yet in this session, so Cancel will not restore anything
                    // until ApplyChanges takes a snapshot.
                    PRI_oWOInstance.PRI_oFilterOrg = null;
                    // InitiateFilter runs last because it reads the list bound just above and
                    // fills the controls from it.
                    PRI_oWOInstance.InitiateFilter();
                    // Instance never shows the form, so showing the returned instance is left to
                    // the caller.
                    return PRI_oWOInstance;
                }
                else if (oType == FilterTypes.CompletedOrder)
                {
                    // The completed-orders form keeps the status group visible and keeps its full
                    // designer height.
                    if (PRI_oCOInstance == null)
                    {
                        PRI_oCOInstance = new OrderFilter();
                        PRI_oCOInstance.Text = "Completed Orders Filter";
                    }
                    else
                        PRI_oCOInstance.Visible = false;

                    PRI_oCOInstance.PRI_oFilterSource = oIFilter;
                    PRI_oCOInstance.PRI_oType = oType;
                    PRI_oCOInstance.PRI_oFilter = oFilter;
                    PRI_oCOInstance.PRI_oFilterOrg = null;
                    // This follows the same sequence as the working-orders branch: bind, drop any
                    // old snapshot, then load the controls.
                    PRI_oCOInstance.InitiateFilter();
                    return PRI_oCOInstance;
                }
                // Any other filter type gets no form.
                return null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // As with an unsupported type, null here tells the caller that no form is
                // available.
                return null;
            }
        }

        /// <summary>
        /// Overrides Dispose Method
        /// </summary>
        /// <param name="bDisposing"></param>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // The component container is disposed only on an explicit dispose, not on a
                // finalizer call.
                if (bDisposing)
                {
                    if (components != null)
                        components.Dispose();
                }

                // Clearing the static slot makes the next Instance call build a new form instead
                // of returning this disposed one.
                if (PRI_oType == FilterTypes.WorkingOrder)
                    PRI_oWOInstance = null;
                else if (PRI_oType == FilterTypes.CompletedOrder)
                    PRI_oCOInstance = null;

                // The cache slot is cleared before the base dispose runs, so the slot no longer
                // points at this form once its handle is released.
                base.Dispose(bDisposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // The base dispose still runs after a logged failure, so the form's handle and
                // controls are released either way.
                base.Dispose(bDisposing);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oGpOrderFilter = new GroupBoxEx();
            this.PRI_oLblOrderSizeTo = new System.Windows.Forms.Label();
            this.PRI_oTxtOrderSizeMax = new TextBoxEx();
            this.PRI_oCbBuyOrSell = new ComboBoxEx();
            this.PRI_oTxtOrderSizeMin = new TextBoxEx();
            this.PRI_oLblOrderSize = new System.Windows.Forms.Label();
            this.PRI_oLblBuyOrSell = new System.Windows.Forms.Label();
            this.PRI_oTxtOrderNumMin = new TextBoxEx();
            this.PRI_oLblOrderNumTo = new System.Windows.Forms.Label();
            this.PRI_oTxtOrderNumMax = new TextBoxEx();
            this.PRI_oLblOrderNumber = new System.Windows.Forms.Label();
            this.PRI_oPnlOrderStatus = new System.Windows.Forms.Panel();
            this.PRI_oLblOrderStatus = new System.Windows.Forms.Label();
            this.PRI_oChkPFBF = new System.Windows.Forms.CheckBox();
            this.PRI_oChkPFBR = new System.Windows.Forms.CheckBox();
            this.PRI_oChkPFBC = new System.Windows.Forms.CheckBox();
            this.PRI_oChkRejected = new System.Windows.Forms.CheckBox();
            this.PRI_oChkFailed = new System.Windows.Forms.CheckBox();
            this.PRI_oChkCancelled = new System.Windows.Forms.CheckBox();
            this.PRI_oChkFilled = new System.Windows.Forms.CheckBox();
            this.PRI_oPnlOrderType = new System.Windows.Forms.Panel();
            this.PRI_oChkManualFill = new System.Windows.Forms.CheckBox();
            this.PRI_oChkStopLossMkt = new System.Windows.Forms.CheckBox();
            this.PRI_oChkStopLossLmt = new System.Windows.Forms.CheckBox();
            this.PRI_oChkLimit = new System.Windows.Forms.CheckBox();
            this.PRI_oChkMarket = new System.Windows.Forms.CheckBox();
            this.PRI_oLblOrderType = new System.Windows.Forms.Label();
            this.PRI_oBnOk = new System.Windows.Forms.Button();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnApply = new System.Windows.Forms.Button();
            this.PRI_oGpOrderType = new GroupBoxEx();
            this.PRI_oGpStatus = new GroupBoxEx();
            this.PRI_oChkTUI = new System.Windows.Forms.CheckBox();
            this.PRI_oGpSymbol = new GroupBoxEx();
            this.PRI_oTxtUserTag = new TextBoxEx();
            this.PRI_oLblUserTag = new System.Windows.Forms.Label();
            this.PRI_oTxtSymbol = new TextBoxEx();
            this.PRI_oLblSymbol = new System.Windows.Forms.Label();
            this.PRI_oGpOrderFilter.SuspendLayout();
            this.PRI_oPnlOrderStatus.SuspendLayout();
            this.PRI_oGpOrderType.SuspendLayout();
            this.PRI_oGpStatus.SuspendLayout();
            this.PRI_oGpSymbol.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oGpOrderFilter
            // 
            this.PRI_oGpOrderFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpOrderFilter.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                             this.PRI_oLblOrderSizeTo,
                                                                                             this.PRI_oTxtOrderSizeMax,
                                                                                             this.PRI_oCbBuyOrSell,
                                                                                             this.PRI_oTxtOrderSizeMin,
                                                                                             this.PRI_oLblOrderSize,
                                                                                             this.PRI_oLblBuyOrSell,
                                                                                             this.PRI_oTxtOrderNumMin,
                                                                                             this.PRI_oLblOrderNumTo,
                                                                                             this.PRI_oTxtOrderNumMax,
                                                                                             this.PRI_oLblOrderNumber});
            this.PRI_oGpOrderFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpOrderFilter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGpOrderFilter.Location = new System.Drawing.Point(5, 69);
            this.PRI_oGpOrderFilter.Name = "PRI_oGpOrderFilter";
            this.PRI_oGpOrderFilter.Size = new System.Drawing.Size(255, 94);
            this.PRI_oGpOrderFilter.TabIndex = 1;
            this.PRI_oGpOrderFilter.TabStop = false;
            // 
            // PRI_oLblOrderSizeTo
            // 
            this.PRI_oLblOrderSizeTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderSizeTo.Location = new System.Drawing.Point(149, 67);
            this.PRI_oLblOrderSizeTo.Name = "PRI_oLblOrderSizeTo";
            this.PRI_oLblOrderSizeTo.Size = new System.Drawing.Size(6, 14);
            this.PRI_oLblOrderSizeTo.TabIndex = 25;
            this.PRI_oLblOrderSizeTo.Text = "-";
            this.PRI_oLblOrderSizeTo.Visible = false;
            // 
            // PRI_oTxtOrderSizeMax
            // 
            this.PRI_oTxtOrderSizeMax.AntiAlias = false;
            this.PRI_oTxtOrderSizeMax.DoubleFormat = null;
            this.PRI_oTxtOrderSizeMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderSizeMax.IsNegative = false;
            this.PRI_oTxtOrderSizeMax.IsNumber = true;
            this.PRI_oTxtOrderSizeMax.IsReal = false;
            this.PRI_oTxtOrderSizeMax.Location = new System.Drawing.Point(172, 65);
            this.PRI_oTxtOrderSizeMax.MaxLength = 10;
            this.PRI_oTxtOrderSizeMax.Name = "PRI_oTxtOrderSizeMax";
            this.PRI_oTxtOrderSizeMax.SelectAllOnEnter = true;
            this.PRI_oTxtOrderSizeMax.Size = new System.Drawing.Size(74, 20);
            this.PRI_oTxtOrderSizeMax.TabIndex = 4;
            this.PRI_oTxtOrderSizeMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oTxtOrderSizeMax.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oCbBuyOrSell
            // 
            this.PRI_oCbBuyOrSell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oCbBuyOrSell.AutoDropDown = true;
            this.PRI_oCbBuyOrSell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbBuyOrSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbBuyOrSell.IsNullable = false;
            this.PRI_oCbBuyOrSell.Items.AddRange(new object[] {
                                                                  "ALL",
                                                                  "BUY",
                                                                  "SELL"});
            this.PRI_oCbBuyOrSell.Location = new System.Drawing.Point(94, 16);
            this.PRI_oCbBuyOrSell.MaxDropDownItems = 16;
            this.PRI_oCbBuyOrSell.Name = "PRI_oCbBuyOrSell";
            this.PRI_oCbBuyOrSell.Size = new System.Drawing.Size(152, 24);
            this.PRI_oCbBuyOrSell.Sorted = true;
            this.PRI_oCbBuyOrSell.TabIndex = 0;
            this.PRI_oCbBuyOrSell.SelectedIndexChanged += new System.EventHandler(this.CbBuyOrSellIndexChanged);
            // 
            // PRI_oTxtOrderSizeMin
            // 
            this.PRI_oTxtOrderSizeMin.AntiAlias = false;
            this.PRI_oTxtOrderSizeMin.DoubleFormat = null;
            this.PRI_oTxtOrderSizeMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderSizeMin.IsNegative = false;
            this.PRI_oTxtOrderSizeMin.IsNumber = true;
            this.PRI_oTxtOrderSizeMin.IsReal = false;
            this.PRI_oTxtOrderSizeMin.Location = new System.Drawing.Point(94, 65);
            this.PRI_oTxtOrderSizeMin.MaxLength = 10;
            this.PRI_oTxtOrderSizeMin.Name = "PRI_oTxtOrderSizeMin";
            this.PRI_oTxtOrderSizeMin.SelectAllOnEnter = true;
            this.PRI_oTxtOrderSizeMin.Size = new System.Drawing.Size(74, 20);
            this.PRI_oTxtOrderSizeMin.TabIndex = 3;
            this.PRI_oTxtOrderSizeMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oTxtOrderSizeMin.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oLblOrderSize
            // 
            this.PRI_oLblOrderSize.AutoSize = true;
            this.PRI_oLblOrderSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderSize.Location = new System.Drawing.Point(25, 68);
            this.PRI_oLblOrderSize.Name = "PRI_oLblOrderSize";
            this.PRI_oLblOrderSize.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblOrderSize.TabIndex = 4;
            this.PRI_oLblOrderSize.Text = "Order Size";
            this.PRI_oLblOrderSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblBuyOrSell
            // 
            this.PRI_oLblBuyOrSell.AutoSize = true;
            this.PRI_oLblBuyOrSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblBuyOrSell.Location = new System.Drawing.Point(39, 20);
            this.PRI_oLblBuyOrSell.Name = "PRI_oLblBuyOrSell";
            this.PRI_oLblBuyOrSell.Size = new System.Drawing.Size(47, 16);
            this.PRI_oLblBuyOrSell.TabIndex = 0;
            this.PRI_oLblBuyOrSell.Text = "Buy/Sell";
            this.PRI_oLblBuyOrSell.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oTxtOrderNumMin
            // 
            this.PRI_oTxtOrderNumMin.AntiAlias = false;
            this.PRI_oTxtOrderNumMin.DoubleFormat = null;
            this.PRI_oTxtOrderNumMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderNumMin.IsNegative = false;
            this.PRI_oTxtOrderNumMin.IsNumber = true;
            this.PRI_oTxtOrderNumMin.IsReal = false;
            this.PRI_oTxtOrderNumMin.Location = new System.Drawing.Point(94, 43);
            this.PRI_oTxtOrderNumMin.MaxLength = 10;
            this.PRI_oTxtOrderNumMin.Name = "PRI_oTxtOrderNumMin";
            this.PRI_oTxtOrderNumMin.SelectAllOnEnter = true;
            this.PRI_oTxtOrderNumMin.Size = new System.Drawing.Size(74, 20);
            this.PRI_oTxtOrderNumMin.TabIndex = 1;
            this.PRI_oTxtOrderNumMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oTxtOrderNumMin.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oLblOrderNumTo
            // 
            this.PRI_oLblOrderNumTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderNumTo.Location = new System.Drawing.Point(149, 45);
            this.PRI_oLblOrderNumTo.Name = "PRI_oLblOrderNumTo";
            this.PRI_oLblOrderNumTo.Size = new System.Drawing.Size(6, 14);
            this.PRI_oLblOrderNumTo.TabIndex = 3;
            this.PRI_oLblOrderNumTo.Text = "-";
            // 
            // PRI_oTxtOrderNumMax
            // 
            this.PRI_oTxtOrderNumMax.AntiAlias = false;
            this.PRI_oTxtOrderNumMax.DoubleFormat = null;
            this.PRI_oTxtOrderNumMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderNumMax.IsNegative = false;
            this.PRI_oTxtOrderNumMax.IsNumber = true;
            this.PRI_oTxtOrderNumMax.IsReal = false;
            this.PRI_oTxtOrderNumMax.Location = new System.Drawing.Point(172, 43);
            this.PRI_oTxtOrderNumMax.MaxLength = 10;
            this.PRI_oTxtOrderNumMax.Name = "PRI_oTxtOrderNumMax";
            this.PRI_oTxtOrderNumMax.SelectAllOnEnter = true;
            this.PRI_oTxtOrderNumMax.Size = new System.Drawing.Size(74, 20);
            this.PRI_oTxtOrderNumMax.TabIndex = 2;
            this.PRI_oTxtOrderNumMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PRI_oTxtOrderNumMax.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oLblOrderNumber
            // 
            this.PRI_oLblOrderNumber.AutoSize = true;
            this.PRI_oLblOrderNumber.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderNumber.Location = new System.Drawing.Point(7, 44);
            this.PRI_oLblOrderNumber.Name = "PRI_oLblOrderNumber";
            this.PRI_oLblOrderNumber.Size = new System.Drawing.Size(79, 16);
            this.PRI_oLblOrderNumber.TabIndex = 28;
            this.PRI_oLblOrderNumber.Text = "Order Number";
            this.PRI_oLblOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oPnlOrderStatus
            // 
            this.PRI_oPnlOrderStatus.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.PRI_oLblOrderStatus});
            this.PRI_oPnlOrderStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlOrderStatus.Location = new System.Drawing.Point(8, 268);
            this.PRI_oPnlOrderStatus.Name = "PRI_oPnlOrderStatus";
            this.PRI_oPnlOrderStatus.Size = new System.Drawing.Size(212, 32);
            this.PRI_oPnlOrderStatus.TabIndex = 24;
            // 
            // PRI_oLblOrderStatus
            // 
            this.PRI_oLblOrderStatus.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(70)), ((System.Byte)(213)));
            this.PRI_oLblOrderStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderStatus.Location = new System.Drawing.Point(2, 4);
            this.PRI_oLblOrderStatus.Name = "PRI_oLblOrderStatus";
            this.PRI_oLblOrderStatus.Size = new System.Drawing.Size(46, 15);
            this.PRI_oLblOrderStatus.TabIndex = 31;
            this.PRI_oLblOrderStatus.Text = "Status";
            this.PRI_oLblOrderStatus.Visible = false;
            // 
            // PRI_oChkPFBF
            // 
            this.PRI_oChkPFBF.Checked = true;
            this.PRI_oChkPFBF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkPFBF.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkPFBF.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkPFBF.Location = new System.Drawing.Point(20, 103);
            this.PRI_oChkPFBF.Name = "PRI_oChkPFBF";
            this.PRI_oChkPFBF.Size = new System.Drawing.Size(174, 16);
            this.PRI_oChkPFBF.TabIndex = 6;
            this.PRI_oChkPFBF.Text = "Partially Filled, Balance Failed";
            this.PRI_oChkPFBF.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkPFBR
            // 
            this.PRI_oChkPFBR.Checked = true;
            this.PRI_oChkPFBR.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkPFBR.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkPFBR.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkPFBR.Location = new System.Drawing.Point(20, 83);
            this.PRI_oChkPFBR.Name = "PRI_oChkPFBR";
            this.PRI_oChkPFBR.Size = new System.Drawing.Size(184, 16);
            this.PRI_oChkPFBR.TabIndex = 5;
            this.PRI_oChkPFBR.Text = "Partially Filled, Balance Rejected";
            this.PRI_oChkPFBR.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkPFBC
            // 
            this.PRI_oChkPFBC.Checked = true;
            this.PRI_oChkPFBC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkPFBC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkPFBC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkPFBC.Location = new System.Drawing.Point(20, 63);
            this.PRI_oChkPFBC.Name = "PRI_oChkPFBC";
            this.PRI_oChkPFBC.Size = new System.Drawing.Size(186, 16);
            this.PRI_oChkPFBC.TabIndex = 4;
            this.PRI_oChkPFBC.Text = "Partially Filled, Balance Cancelled";
            this.PRI_oChkPFBC.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkRejected
            // 
            this.PRI_oChkRejected.Checked = true;
            this.PRI_oChkRejected.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkRejected.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkRejected.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkRejected.Location = new System.Drawing.Point(120, 43);
            this.PRI_oChkRejected.Name = "PRI_oChkRejected";
            this.PRI_oChkRejected.Size = new System.Drawing.Size(70, 16);
            this.PRI_oChkRejected.TabIndex = 3;
            this.PRI_oChkRejected.Text = "Rejected";
            this.PRI_oChkRejected.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkFailed
            // 
            this.PRI_oChkFailed.Checked = true;
            this.PRI_oChkFailed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkFailed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkFailed.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkFailed.Location = new System.Drawing.Point(20, 43);
            this.PRI_oChkFailed.Name = "PRI_oChkFailed";
            this.PRI_oChkFailed.Size = new System.Drawing.Size(54, 16);
            this.PRI_oChkFailed.TabIndex = 2;
            this.PRI_oChkFailed.Text = "Failed";
            this.PRI_oChkFailed.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkCancelled
            // 
            this.PRI_oChkCancelled.Checked = true;
            this.PRI_oChkCancelled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkCancelled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkCancelled.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkCancelled.Location = new System.Drawing.Point(120, 23);
            this.PRI_oChkCancelled.Name = "PRI_oChkCancelled";
            this.PRI_oChkCancelled.Size = new System.Drawing.Size(70, 16);
            this.PRI_oChkCancelled.TabIndex = 1;
            this.PRI_oChkCancelled.Text = "Cancelled";
            this.PRI_oChkCancelled.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkFilled
            // 
            this.PRI_oChkFilled.Checked = true;
            this.PRI_oChkFilled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkFilled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkFilled.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkFilled.Location = new System.Drawing.Point(20, 23);
            this.PRI_oChkFilled.Name = "PRI_oChkFilled";
            this.PRI_oChkFilled.Size = new System.Drawing.Size(52, 16);
            this.PRI_oChkFilled.TabIndex = 0;
            this.PRI_oChkFilled.Text = "Filled";
            this.PRI_oChkFilled.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oPnlOrderType
            // 
            this.PRI_oPnlOrderType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlOrderType.Location = new System.Drawing.Point(4, 192);
            this.PRI_oPnlOrderType.Name = "PRI_oPnlOrderType";
            this.PRI_oPnlOrderType.Size = new System.Drawing.Size(212, 22);
            this.PRI_oPnlOrderType.TabIndex = 23;
            // 
            // PRI_oChkManualFill
            // 
            this.PRI_oChkManualFill.Checked = true;
            this.PRI_oChkManualFill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkManualFill.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkManualFill.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkManualFill.Location = new System.Drawing.Point(22, 61);
            this.PRI_oChkManualFill.Name = "PRI_oChkManualFill";
            this.PRI_oChkManualFill.Size = new System.Drawing.Size(78, 18);
            this.PRI_oChkManualFill.TabIndex = 4;
            this.PRI_oChkManualFill.Text = "Manual Fill";
            this.PRI_oChkManualFill.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkStopLossMkt
            // 
            this.PRI_oChkStopLossMkt.Checked = true;
            this.PRI_oChkStopLossMkt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkStopLossMkt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkStopLossMkt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkStopLossMkt.Location = new System.Drawing.Point(122, 40);
            this.PRI_oChkStopLossMkt.Name = "PRI_oChkStopLossMkt";
            this.PRI_oChkStopLossMkt.Size = new System.Drawing.Size(84, 18);
            this.PRI_oChkStopLossMkt.TabIndex = 3;
            this.PRI_oChkStopLossMkt.Text = "Stop Market";
            this.PRI_oChkStopLossMkt.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkStopLossLmt
            // 
            this.PRI_oChkStopLossLmt.Checked = true;
            this.PRI_oChkStopLossLmt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkStopLossLmt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkStopLossLmt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkStopLossLmt.Location = new System.Drawing.Point(22, 42);
            this.PRI_oChkStopLossLmt.Name = "PRI_oChkStopLossLmt";
            this.PRI_oChkStopLossLmt.Size = new System.Drawing.Size(74, 18);
            this.PRI_oChkStopLossLmt.TabIndex = 2;
            this.PRI_oChkStopLossLmt.Text = "Stop Limit";
            this.PRI_oChkStopLossLmt.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkLimit
            // 
            this.PRI_oChkLimit.Checked = true;
            this.PRI_oChkLimit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkLimit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkLimit.Location = new System.Drawing.Point(122, 23);
            this.PRI_oChkLimit.Name = "PRI_oChkLimit";
            this.PRI_oChkLimit.Size = new System.Drawing.Size(50, 18);
            this.PRI_oChkLimit.TabIndex = 1;
            this.PRI_oChkLimit.Text = "Limit";
            this.PRI_oChkLimit.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oChkMarket
            // 
            this.PRI_oChkMarket.Checked = true;
            this.PRI_oChkMarket.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkMarket.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkMarket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkMarket.Location = new System.Drawing.Point(22, 23);
            this.PRI_oChkMarket.Name = "PRI_oChkMarket";
            this.PRI_oChkMarket.Size = new System.Drawing.Size(62, 18);
            this.PRI_oChkMarket.TabIndex = 0;
            this.PRI_oChkMarket.Text = "Market";
            this.PRI_oChkMarket.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oLblOrderType
            // 
            this.PRI_oLblOrderType.ForeColor = System.Drawing.Color.DodgerBlue;
            this.PRI_oLblOrderType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderType.Location = new System.Drawing.Point(32, 192);
            this.PRI_oLblOrderType.Name = "PRI_oLblOrderType";
            this.PRI_oLblOrderType.Size = new System.Drawing.Size(88, 15);
            this.PRI_oLblOrderType.TabIndex = 28;
            this.PRI_oLblOrderType.Tag = System.Drawing.Color.Blue;
            this.PRI_oLblOrderType.Text = "Order Type";
            this.PRI_oLblOrderType.Visible = false;
            // 
            // PRI_oBnOk
            // 
            this.PRI_oBnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnOk.Location = new System.Drawing.Point(95, 419);
            this.PRI_oBnOk.Name = "PRI_oBnOk";
            this.PRI_oBnOk.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnOk.TabIndex = 4;
            this.PRI_oBnOk.Text = "&OK";
            this.PRI_oBnOk.Click += new System.EventHandler(this.BnOkClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnCancel.Location = new System.Drawing.Point(151, 419);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnCancel.TabIndex = 5;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnApply
            // 
            this.PRI_oBnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnApply.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnApply.Location = new System.Drawing.Point(207, 419);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(54, 20);
            this.PRI_oBnApply.TabIndex = 6;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            // 
            // PRI_oGpOrderType
            // 
            this.PRI_oGpOrderType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpOrderType.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this.PRI_oChkStopLossMkt,
                                                                                           this.PRI_oChkManualFill,
                                                                                           this.PRI_oChkLimit,
                                                                                           this.PRI_oChkStopLossLmt,
                                                                                           this.PRI_oChkMarket});
            this.PRI_oGpOrderType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpOrderType.Text = "Order Type";
            this.PRI_oGpOrderType.Location = new System.Drawing.Point(5, 171);
            this.PRI_oGpOrderType.Name = "PRI_oGpOrderType";
            this.PRI_oGpOrderType.Size = new System.Drawing.Size(255, 87);
            this.PRI_oGpOrderType.TabIndex = 2;
            this.PRI_oGpOrderType.TabStop = false;
            // 
            // PRI_oGpStatus
            // 
            this.PRI_oGpStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpStatus.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.PRI_oChkTUI,
                                                                                        this.PRI_oChkFailed,
                                                                                        this.PRI_oChkPFBR,
                                                                                        this.PRI_oChkPFBF,
                                                                                        this.PRI_oChkCancelled,
                                                                                        this.PRI_oChkPFBC,
                                                                                        this.PRI_oChkFilled,
                                                                                        this.PRI_oChkRejected});
            this.PRI_oGpStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpStatus.Text = "Status";
            this.PRI_oGpStatus.Location = new System.Drawing.Point(5, 265);
            this.PRI_oGpStatus.Name = "PRI_oGpStatus";
            this.PRI_oGpStatus.Size = new System.Drawing.Size(255, 147);
            this.PRI_oGpStatus.TabIndex = 3;
            this.PRI_oGpStatus.TabStop = false;
            // 
            // PRI_oChkTUI
            // 
            this.PRI_oChkTUI.Checked = true;
            this.PRI_oChkTUI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkTUI.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkTUI.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oChkTUI.Location = new System.Drawing.Point(20, 123);
            this.PRI_oChkTUI.Name = "PRI_oChkTUI";
            this.PRI_oChkTUI.Size = new System.Drawing.Size(154, 16);
            this.PRI_oChkTUI.TabIndex = 7;
            this.PRI_oChkTUI.Text = "Trade Under Investigation";
            this.PRI_oChkTUI.CheckedChanged += new System.EventHandler(this.ChkCheckedChanged);
            // 
            // PRI_oGpSymbol
            // 
            this.PRI_oGpSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpSymbol.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.PRI_oTxtUserTag,
                                                                                        this.PRI_oLblUserTag,
                                                                                        this.PRI_oTxtSymbol,
                                                                                        this.PRI_oLblSymbol});
            this.PRI_oGpSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGpSymbol.Location = new System.Drawing.Point(5, -4);
            this.PRI_oGpSymbol.Name = "PRI_oGpSymbol";
            this.PRI_oGpSymbol.Size = new System.Drawing.Size(255, 71);
            this.PRI_oGpSymbol.TabIndex = 0;
            this.PRI_oGpSymbol.TabStop = false;
            // 
            // PRI_oTxtUserTag
            // 
            this.PRI_oTxtUserTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oTxtUserTag.AntiAlias = false;
            this.PRI_oTxtUserTag.DoubleFormat = null;
            this.PRI_oTxtUserTag.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtUserTag.IsNegative = false;
            this.PRI_oTxtUserTag.IsNumber = false;
            this.PRI_oTxtUserTag.IsReal = false;
            this.PRI_oTxtUserTag.Location = new System.Drawing.Point(94, 41);
            this.PRI_oTxtUserTag.MaxLength = 10;
            this.PRI_oTxtUserTag.Name = "PRI_oTxtUserTag";
            this.PRI_oTxtUserTag.SelectAllOnEnter = true;
            this.PRI_oTxtUserTag.Size = new System.Drawing.Size(153, 20);
            this.PRI_oTxtUserTag.TabIndex = 1;
            this.PRI_oTxtUserTag.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oLblUserTag
            // 
            this.PRI_oLblUserTag.AutoSize = true;
            this.PRI_oLblUserTag.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblUserTag.Location = new System.Drawing.Point(35, 44);
            this.PRI_oLblUserTag.Name = "PRI_oLblUserTag";
            this.PRI_oLblUserTag.Size = new System.Drawing.Size(51, 16);
            this.PRI_oLblUserTag.TabIndex = 4;
            this.PRI_oLblUserTag.Text = "User Tag";
            this.PRI_oLblUserTag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oTxtSymbol
            // 
            this.PRI_oTxtSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // OrderFilter
            // 
            this.AcceptButton = this.PRI_oBnOk;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(265, 441);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.PRI_oGpSymbol,
                                                                          this.PRI_oGpStatus,
                                                                          this.PRI_oGpOrderType,
                                                                          this.PRI_oGpOrderFilter,
                                                                          this.PRI_oBnOk,
                                                                          this.PRI_oBnCancel,
                                                                          this.PRI_oBnApply,
                                                                          this.PRI_oPnlOrderStatus,
                                                                          this.PRI_oLblOrderType,
                                                                          this.PRI_oPnlOrderType});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "OrderFilter";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Order Filter";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpOrderFilter.ResumeLayout(false);
            this.PRI_oGpOrderFilter.PerformLayout();
            this.PRI_oPnlOrderStatus.ResumeLayout(false);
            this.PRI_oGpOrderType.ResumeLayout(false);
            this.PRI_oGpStatus.ResumeLayout(false);
            this.PRI_oGpSymbol.ResumeLayout(false);
            this.PRI_oGpSymbol.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Custom methods


        /// <summary>
        /// Initiates the filter based on the current active filter for trades or orders
        /// </summary>
        private void InitiateFilter()
        {
            // Controls are first set to the no-restriction state, so any position missing from the
            // list shows as unrestricted. The loop then overrides only what the list holds.
            try
            {
                // The count check guards against a box left empty by a failed PopulateTxnTypes.
                if (PRI_oCbBuyOrSell.Items.Count > 0)
                    PRI_oCbBuyOrSell.SelectedIndex = 0;

                // Setting these values fires the change handlers, which enable Apply. FrmLoad
                // turns Apply off again when the form first loads.
                PRI_oTxtOrderSizeMin.Text = System.String.Empty;
                PRI_oTxtOrderSizeMax.Text = System.String.Empty;
                PRI_oTxtOrderNumMin.Text = System.String.Empty;
                PRI_oTxtOrderNumMax.Text = System.String.Empty;
                // All boxes checked matches the rule in ApplyChanges that a fully checked group
                // writes no filter. A list with no position 30 or 67 entry therefore reopens with
                // every box ticked.
                PRI_oChkMarket.Checked = true;
                PRI_oChkLimit.Checked = true;
                PRI_oChkStopLossLmt.Checked = true;
                PRI_oChkStopLossMkt.Checked = true;
                PRI_oChkManualFill.Checked = true;
                PRI_oChkFilled.Checked = true;
                PRI_oChkCancelled.Checked = true;
                PRI_oChkRejected.Checked = true;
                PRI_oChkPFBC.Checked = true;
                PRI_oChkPFBR.Checked = true;
                PRI_oChkPFBF.Checked = true;
                PRI_oChkFailed.Checked = true;
                PRI_oChkTUI.Checked = true;
                // An empty symbol or tag box writes no filter in ApplyChanges.
                PRI_oTxtUserTag.Text = "";
                PRI_oTxtSymbol.Text = "";

                ArrayList oTmpArr;
                int iPos;

                // Each filter gives its compare values and a position. Single-value filters read
                // only the first compare value.
                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    // Each item is cast to BaseFilter. An item of another type throws, and the
                    // catch then leaves the remaining filters unread.
                    oTmpArr = ((BaseFilter) PRI_oFilter[i]).getCompareParams();
                    iPos = ((BaseFilter) PRI_oFilter[i]).getPosition();
                    // Each position is the one ApplyChanges uses when it writes that control's
                    // filter. Changing one number here means changing it there too.
                    if (iPos == 19)
                    {
                        // The codes map to the combo box indices set in ApplyChanges. The count
                        // checks keep an index inside the item list, and an unknown code leaves
                        // All selected.
                        switch (((CompareValues) oTmpArr[0]).PUB_oValue1.ToString())
                        {
                            // Setting SelectedIndex raises CbBuyOrSellIndexChanged, which enables
                            // Apply just like a user edit.
                            case "B":
                                if (PRI_oCbBuyOrSell.Items.Count > 1)
                                    PRI_oCbBuyOrSell.SelectedIndex = 1;
                                
                                break;
                            case "S":
                                if (PRI_oCbBuyOrSell.Items.Count > 2)
                                    PRI_oCbBuyOrSell.SelectedIndex = 2;
                                
                                break;
                            case "SS":
                                if (PRI_oCbBuyOrSell.Items.Count > 3)
                                    PRI_oCbBuyOrSell.SelectedIndex = 3;
                                
                                break;
                            case "SSE":
                                if (PRI_oCbBuyOrSell.Items.Count > 4)
                                    PRI_oCbBuyOrSell.SelectedIndex = 4;
                                
                                break;
                        }
                    }
                    else if (iPos == 25)
                    {
                        // Both ends of the range are shown. The size filter is only ever written
                        // with both bounds present.
                        PRI_oTxtOrderSizeMin.Text = ((CompareValues) oTmpArr[0]).PUB_oValue1.ToString();
                        // Both ends come from the same CompareValues entry, at index 0.
                        PRI_oTxtOrderSizeMax.Text = ((CompareValues) oTmpArr[0]).PUB_oValue2.ToString();
                    }
                    else if (iPos == 15)
                    {
                        // A single bound entered earlier was stored in both ends, so it reopens in
                        // both boxes. For example, a min of 100 with an empty max reopens as 100
                        // and 100.
                        PRI_oTxtOrderNumMin.Text = ((CompareValues) oTmpArr[0]).PUB_oValue1.ToString();
                        PRI_oTxtOrderNumMax.Text = ((CompareValues) oTmpArr[0]).PUB_oValue2.ToString();
                    }
                    else if (iPos == 30)
                    {
                        // A position 30 filter only exists when at least one type was unchecked.
                        // So all five boxes start unchecked, and only the types listed in the
                        // filter are checked again. With no such filter, all stay checked.
                        PRI_oChkMarket.Checked = false;
                        PRI_oChkLimit.Checked = false;
                        PRI_oChkStopLossLmt.Checked = false;
                        PRI_oChkStopLossMkt.Checked = false;
                        PRI_oChkManualFill.Checked = false;

                        // Codes outside the five cases are ignored. A filter with no values leaves
                        // all five boxes unchecked, matching the empty filter ApplyChanges writes
                        // when none is checked.
                        for (int j = 0; j < oTmpArr.Count; j++)
                        {
                            switch (((CompareValues) oTmpArr[j]).PUB_oValue1.ToString())
                            {
                                case "M":
                                    PRI_oChkMarket.Checked = true;
                                    break;
                                case "L":
                                    PRI_oChkLimit.Checked = true;
                                    break;
                                case "SLMT":
                                    PRI_oChkStopLossLmt.Checked = true;
                                    break;
                                case "STP":
                                    PRI_oChkStopLossMkt.Checked = true;
                                    break;
                                case "E":
                                    PRI_oChkManualFill.Checked = true;
                                    break;
                            }
                        }
                    }
                    else if (iPos == 63)
                    {
                        // The text is shown as stored, and ApplyChanges stores it untrimmed.
                        PRI_oTxtSymbol.Text = ((CompareValues)oTmpArr[0]).PUB_oValue1.ToString();
                    }
                    else if (iPos == 155)
                    {
                        PRI_oTxtUserTag.Text = ((CompareValues)oTmpArr[0]).PUB_oValue1.ToString();
                    }
                    else if (PRI_oType == FilterTypes.CompletedOrder && iPos == 67)
                    {
                        // This follows the same rule as order type: clear all boxes, then check
                        // only the statuses listed in the filter.
                        PRI_oChkFilled.Checked = false;
                        PRI_oChkCancelled.Checked = false;
                        PRI_oChkRejected.Checked = false;
                        PRI_oChkPFBC.Checked = false;
                        PRI_oChkPFBR.Checked = false;
                        PRI_oChkPFBF.Checked = false;
                        PRI_oChkFailed.Checked = false;
                        PRI_oChkTUI.Checked = false;

                        // Unknown status codes are skipped, as in the order type loop.
                        for (int j = 0; j < oTmpArr.Count; j++)
                        {
                            switch (((CompareValues) oTmpArr[j]).PUB_oValue1.ToString())
                            {
                                case "F":
                                    PRI_oChkFilled.Checked = true;
                                    break;
                                case "C":
                                    PRI_oChkCancelled.Checked = true;
                                    break;
                                case "R":
                                    PRI_oChkRejected.Checked = true;
                                    break;
                                case "PFBC":
                                    PRI_oChkPFBC.Checked = true;
                                    break;
                                case "PFBR":
                                    PRI_oChkPFBR.Checked = true;
                                    break;
                                case "PFBF":
                                    PRI_oChkPFBF.Checked = true;
                                    break;
                                case "FA":
                                    PRI_oChkFailed.Checked = true;
                                    break;
                                case "TUI":
                                    PRI_oChkTUI.Checked = true;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure stops the loop, so controls already set keep their values and the rest
                // keep the reset defaults.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Apply changes for the filter based on the current settings in the form
        /// </summary>
        private void ApplyChanges()
        {
            try
            {
                // This stays empty unless the combo box index is 1 to 4.
                String oBuySellOrder = System.String.Empty;

                // The snapshot is taken only on the first apply after Instance, so Cancel returns
                // to the filter as it was when the dialog opened, not to the last apply.
                // ArrayList.Clone is shallow, but filters are only removed and added here, never
                // edited, so the snapshot keeps the original filter objects.
                if(PRI_oFilterOrg == null)
                    PRI_oFilterOrg = (ArrayList) PRI_oFilter.Clone();

                int iTmp;

                // Only this form's positions are removed. Other filters in the caller's list stay
                // in their original order, ahead of the ones rebuilt below.
                for(int i=0; i<PRI_oFilter.Count; i++)
                {
                    iTmp = ((BaseFilter) PRI_oFilter[i]).getPosition();
                    // These positions must match the ones InitiateFilter reads and the ones this
                    // method writes below. Any other position in the list, including 67, is left
                    // untouched by this loop.
                    if(iTmp == 19 ||
                        iTmp == 25 ||
                        iTmp == 30 ||
                        iTmp == 15 ||
                        iTmp == 63 ||
                        iTmp == 155)
                    {
                        PRI_oFilter.RemoveAt(i);
                        // RemoveAt shifts later items down one slot, so the index steps back to
                        // recheck the same slot. For example, removing index 2 moves the old index
                        // 3 to 2, and without the decrement it would be skipped.
                        i--;
                    }
                }

                // All, at index 0, adds no side filter. An index outside 1 to 4 also adds nothing,
                // because no code is chosen.
                if (PRI_oCbBuyOrSell.SelectedIndex != 0)
                {
                    CompareValues oCompValues = new CompareValues();
                    if (PRI_oCbBuyOrSell.SelectedIndex == 1)
                        oBuySellOrder = "B";
                    else if (PRI_oCbBuyOrSell.SelectedIndex == 2)
                        oBuySellOrder = "S";
                    else if (PRI_oCbBuyOrSell.SelectedIndex == 3)
                        oBuySellOrder = "SS";
                    else if (PRI_oCbBuyOrSell.SelectedIndex == 4)
                        oBuySellOrder = "SSE";

                    if (PRI_oCbBuyOrSell.SelectedIndex == 1 || PRI_oCbBuyOrSell.SelectedIndex == 2 || PRI_oCbBuyOrSell.SelectedIndex == 3 || PRI_oCbBuyOrSell.SelectedIndex == 4)
                    {
                        // Both values hold the same code, as for every single-value string filter
                        // built here.
                        oCompValues.PUB_oValue1 = oBuySellOrder;
                        oCompValues.PUB_oValue2 = oBuySellOrder;
                        // Position 19 is where InitiateFilter looks for the side code.
                        StringFilter oStrFilter = new StringFilter();
                        oStrFilter.Add(oCompValues);
                        oStrFilter.setPosition(19);
                        // New filters are appended, so after an apply the rebuilt filters sit at
                        // the end of the list.
                        PRI_oFilter.Add(oStrFilter);
                    }
                }

                //process order type
                StringFilter oOrderTypeStrFilter = new StringFilter();
                // The filter is built even when it will not be added, and its values are collected
                // from the checked boxes.
                oOrderTypeStrFilter.setPosition(30);
                // Each checked box adds one code. For example, Market and Limit checked with the
                // rest unchecked gives a filter holding M and L.
                if (PRI_oChkMarket.Checked)
                {
                    CompareValues oMarketCompVal = new CompareValues();
                    oMarketCompVal.PUB_oValue1 = "M";
                    oMarketCompVal.PUB_oValue2 = "M";
                    oOrderTypeStrFilter.Add(oMarketCompVal);
                }
                if (PRI_oChkLimit.Checked)
                {
                    CompareValues oLimitCompVal = new CompareValues();
                    oLimitCompVal.PUB_oValue1 = "L";
                    oLimitCompVal.PUB_oValue2 = "L";
                    oOrderTypeStrFilter.Add(oLimitCompVal);
                }
                if (PRI_oChkStopLossLmt.Checked)
                {
                    CompareValues oStopLossLmtCompVal = new CompareValues();
                    oStopLossLmtCompVal.PUB_oValue1 = "SLMT";
                    oStopLossLmtCompVal.PUB_oValue2 = "SLMT";
                    oOrderTypeStrFilter.Add(oStopLossLmtCompVal);
                }
                if (PRI_oChkStopLossMkt.Checked)
                {
                    CompareValues oStopLossMktCompVal = new CompareValues();
                    oStopLossMktCompVal.PUB_oValue1 = "STP";
                    oStopLossMktCompVal.PUB_oValue2 = "STP";
                    oOrderTypeStrFilter.Add(oStopLossMktCompVal);
                }
                if (PRI_oChkManualFill.Checked)
                {
                    CompareValues oManualFillCompVal = new CompareValues();
                    oManualFillCompVal.PUB_oValue1 = "E";
                    oManualFillCompVal.PUB_oValue2 = "E";
                    oOrderTypeStrFilter.Add(oManualFillCompVal);
                }
                // The order type filter is added only when at least one box is unchecked, because
                // all checked means no restriction. With none checked, it is added with no values.
                if (!PRI_oChkMarket.Checked || !PRI_oChkLimit.Checked ||
                    !PRI_oChkStopLossLmt.Checked || !PRI_oChkStopLossMkt.Checked ||
                    !PRI_oChkManualFill.Checked)
                {
                    // The whole filter object goes in as one list entry at position 30, however
                    // many codes it holds.
                    PRI_oFilter.Add(oOrderTypeStrFilter);
                }

                //process order quantity
                if (PRI_oTxtOrderSizeMin.Text.Trim().Length != 0 &&
                    PRI_oTxtOrderSizeMax.Text.Trim().Length != 0)
                {
                    CompareValues oCompValue = new CompareValues();
                    // The bounds are stored as trimmed text, in the order entered, and nothing
                    // here converts them to numbers.
                    oCompValue.PUB_oValue1 = PRI_oTxtOrderSizeMin.Text.Trim();
                    oCompValue.PUB_oValue2 = PRI_oTxtOrderSizeMax.Text.Trim();
                    // A FloatFilter at position 25 holds the range, which InitiateFilter reads
                    // back into the two size boxes.
                    FloatFilter oOrderQtyFloatFilter = new FloatFilter();
                    oOrderQtyFloatFilter.Add(oCompValue);
                    oOrderQtyFloatFilter.setPosition(25);
                    PRI_oFilter.Add(oOrderQtyFloatFilter);
                }

                //process order id
                if (PRI_oTxtOrderNumMin.Text.Trim().Length != 0 ||
                    PRI_oTxtOrderNumMax.Text.Trim().Length != 0)
                {
                    // Unlike order size, either bound alone is enough to write an order number
                    // filter.
                    CompareValues oCompValues = new CompareValues();
                    // A single order number bound fills both ends. For example, a min of 100 and
                    // an empty max gives the range 100 to 100.
                    if (PRI_oTxtOrderNumMin.Text.Trim().Length != 0)
                        oCompValues.PUB_oValue1 = PRI_oTxtOrderNumMin.Text.Trim();
                    else
                        oCompValues.PUB_oValue1 = PRI_oTxtOrderNumMax.Text.Trim();

                    // The upper bound falls back to the lower one, mirroring the lower bound's
                    // fallback just above.
                    if (PRI_oTxtOrderNumMax.Text.Trim().Length != 0)
                        oCompValues.PUB_oValue2 = PRI_oTxtOrderNumMax.Text.Trim();
                    else
                        oCompValues.PUB_oValue2 = PRI_oTxtOrderNumMin.Text.Trim();

                    // Position 15 is the one InitiateFilter reads back into the two order number
                    // boxes.
                    FloatFilter oOrderNumbFloatFilter = new FloatFilter();
                    oOrderNumbFloatFilter.Add(oCompValues);
                    oOrderNumbFloatFilter.setPosition(15);
                    PRI_oFilter.Add(oOrderNumbFloatFilter);
                }

                //process symbol
                if (PRI_oTxtSymbol.Text.Length != 0)
                {
                    // The symbol text is used untrimmed, unlike the numeric fields, and is marked
                    // for a partial match.
                    StringFilter oSymbolFilter = new StringFilter();
                    // Position 63 is the one InitiateFilter reads back into the symbol box.
                    oSymbolFilter.setPosition(63);
                    CompareValues oSymbolCompVal = new CompareValues();
                    // Both values hold the symbol text. Unlike the numeric bounds, it is not
                    // trimmed, so any spaces typed around it are kept.
                    oSymbolCompVal.PUB_oValue1 = PRI_oTxtSymbol.Text;
                    oSymbolCompVal.PUB_oValue2 = PRI_oTxtSymbol.Text;
                    oSymbolCompVal.PUB_bPartialMatch = true;
                    oSymbolFilter.Add(oSymbolCompVal);
                    PRI_oFilter.Add(oSymbolFilter);
                }

                //process user tag
                if (PRI_oTxtUserTag.Text.Length != 0)
                {
                    StringFilter oUserTagFilter = new StringFilter();
                    oUserTagFilter.setPosition(155);
                    CompareValues oUserTagCompVal = new CompareValues();
                    // The user tag works like the symbol: untrimmed text in both values, with
                    // partial matching, at position 155.
                    oUserTagCompVal.PUB_oValue1 = PRI_oTxtUserTag.Text;
                    oUserTagCompVal.PUB_oValue2 = PRI_oTxtUserTag.Text;
                    oUserTagCompVal.PUB_bPartialMatch = true;
                    oUserTagFilter.Add(oUserTagCompVal);
                    PRI_oFilter.Add(oUserTagFilter);
                }

                //check if completed orders filter or working orders filter is visible
                if (!PRI_oGpStatus.Visible)
                {
                    // The working and completed paths pass false here, while BnCancelClick passes
                    // true when restoring the snapshot.
                    PRI_oFilterSource.ApplyFilter(PRI_oFilter, FilterTypes.WorkingOrder, false);
                }
                else
                {
                    //removed the filter from earlier if there was already a filter
                    for(int i=0; i<PRI_oFilter.Count; i++)
                    {
                        // Position 67 is cleared only in the completed-orders branch. For working
                        // orders, any status filter already in the list is passed through
                        // unchanged.
                        if(((BaseFilter) PRI_oFilter[i]).getPosition() == 67)
                        {
                            // As in the first loop, the index steps back after RemoveAt so the
                            // item shifted into this slot is checked too.
                            PRI_oFilter.RemoveAt(i);
                            i--;
                        }
                    }

                    // This is built like the order type filter, with each checked status box
                    // adding its code.
                    StringFilter oOrderStatusStrFilter = new StringFilter();
                    oOrderStatusStrFilter.setPosition(67);
                    // For example, with only Filled and Cancelled checked, the filter holds F and
                    // C and is added, because other boxes are unchecked.
                    if (PRI_oChkFilled.Checked)
                    {
                        CompareValues oFilledCompVal = new CompareValues();
                        oFilledCompVal.PUB_oValue1 = "F";
                        oFilledCompVal.PUB_oValue2 = "F";
                        oOrderStatusStrFilter.Add(oFilledCompVal);
                    }
                    if (PRI_oChkCancelled.Checked)
                    {
                        CompareValues oCancelledCompVal = new CompareValues();
                        oCancelledCompVal.PUB_oValue1 = "C";
                        oCancelledCompVal.PUB_oValue2 = "C";
                        oOrderStatusStrFilter.Add(oCancelledCompVal);
                    }
                    if (PRI_oChkRejected.Checked)
                    {
                        CompareValues oRejectedCompVal = new CompareValues();
                        oRejectedCompVal.PUB_oValue1 = "R";
                        oRejectedCompVal.PUB_oValue2 = "R";
                        oOrderStatusStrFilter.Add(oRejectedCompVal);
                    }
                    if (PRI_oChkPFBC.Checked)
                    {
                        CompareValues oPFBCCompVal = new CompareValues();
                        oPFBCCompVal.PUB_oValue1 = "PFBC";
                        oPFBCCompVal.PUB_oValue2 = "PFBC";
                        oOrderStatusStrFilter.Add(oPFBCCompVal);
                    }
                    if (PRI_oChkPFBR.Checked)
                    {
                        CompareValues oPFBRCompVal = new CompareValues();
                        oPFBRCompVal.PUB_oValue1 = "PFBR";
                        oPFBRCompVal.PUB_oValue2 = "PFBR";
                        oOrderStatusStrFilter.Add(oPFBRCompVal);
                    }
                    if (PRI_oChkPFBF.Checked)
                    {
                        CompareValues oPFBFCompVal = new CompareValues();
                        oPFBFCompVal.PUB_oValue1 = "PFBF";
                        oPFBFCompVal.PUB_oValue2 = "PFBF";
                        oOrderStatusStrFilter.Add(oPFBFCompVal);
                    }
                    if (PRI_oChkFailed.Checked)
                    {
                        CompareValues oFailedCompVal = new CompareValues();
                        oFailedCompVal.PUB_oValue1 = "FA";
                        oFailedCompVal.PUB_oValue2 = "FA";
                        oOrderStatusStrFilter.Add(oFailedCompVal);
                    }
                    if (PRI_oChkTUI.Checked)
                    {
                        CompareValues oTUICompVal = new CompareValues();
                        oTUICompVal.PUB_oValue1 = "TUI";
                        oTUICompVal.PUB_oValue2 = "TUI";
                        oOrderStatusStrFilter.Add(oTUICompVal);
                    }
                    // Same rule as order type: the status filter is added only if some status is
                    // unchecked, and it is empty if none are checked.
                    if (!PRI_oChkFilled.Checked || !PRI_oChkCancelled.Checked || 
                        !PRI_oChkRejected.Checked || !PRI_oChkPFBC.Checked ||
                        !PRI_oChkPFBR.Checked || !PRI_oChkPFBF.Checked ||
                        !PRI_oChkFailed.Checked || !PRI_oChkTUI.Checked)
                    {
                        PRI_oFilter.Add(oOrderStatusStrFilter);
                    }

                    // The completed-orders list, now including any status filter, goes to the same
                    // target with the restore flag false.
                    PRI_oFilterSource.ApplyFilter(PRI_oFilter, FilterTypes.CompletedOrder, false);
                }
            }
            catch (Exception e)
            {
                // Because the exception is caught here, BnApplyClick still disables Apply after a
                // failed rebuild.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// OK click event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnOkClick(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // An enabled Apply button means there are edits not yet applied. Otherwise the
                // current settings were already applied or never changed, so OK only closes.
                if(PRI_oBnApply.Enabled)
                    ApplyChanges();

                // Close runs whether or not an apply took place.
                this.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Cancel click event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnCancelClick(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // The snapshot exists only if something was applied in this session. Otherwise the
                // caller's list was never edited and nothing needs restoring. Esc also reaches
                // this handler, since this is the form's CancelButton.
                if(PRI_oFilterOrg != null)
                {
                    // The status group's visibility picks the filter type, as in ApplyChanges. The
                    // snapshot is passed with the restore flag true, while PRI_oFilter itself is
                    // left as it was edited.
                    if (!PRI_oGpStatus.Visible)
                        PRI_oFilterSource.ApplyFilter(PRI_oFilterOrg, FilterTypes.WorkingOrder, true);
                    else
                        PRI_oFilterSource.ApplyFilter(PRI_oFilterOrg, FilterTypes.CompletedOrder, true);
                }
                // The form closes whether or not a snapshot was sent.
                this.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Apply click event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnApplyClick(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // ApplyChanges logs its own failures, so this call returns normally even when the
                // rebuild fails.
                this.ApplyChanges();
                // Apply stays disabled until the next edit re-enables it, so OK will not apply the
                // same settings twice.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Checkbox checked change event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void ChkCheckedChanged(System.Object oSender, System.EventArgs oArgs)
        {
            // The resets in InitiateFilter also raise this handler whenever they change a box's
            // checked state.
            try
            {
                // Any edit re-enables Apply, which is also the signal that makes OK apply before
                // closing.
                if(!PRI_oBnApply.Enabled)
                    PRI_oBnApply.Enabled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Filter text changed event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void TxtChanged(System.Object oSender, System.EventArgs oArgs)
        {
            // This handles all six text boxes: the two size bounds, the two number bounds, the
            // symbol and the user tag. The assignments in InitiateFilter raise it whenever they
            // change a box's text.
            try
            {
                if(!PRI_oBnApply.Enabled)
                    PRI_oBnApply.Enabled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// buy/sell combobox selected index changed event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void CbBuyOrSellIndexChanged(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // This is raised both by a user's pick and by InitiateFilter setting
                // SelectedIndex, whenever the index actually changes.
                if(!PRI_oBnApply.Enabled)
                    PRI_oBnApply.Enabled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Form load event handler
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void FrmLoad(System.Object oSender, System.EventArgs oArgs)
        {
            // Load runs before the form is first shown, which is after Instance has already called
            // InitiateFilter.
            try
            {
                // Apply starts disabled because the control resets in InitiateFilter have already
                // enabled it through the change handlers.
                if(PRI_oBnApply.Enabled)
                    PRI_oBnApply.Enabled = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        

        #endregion
    }
}
