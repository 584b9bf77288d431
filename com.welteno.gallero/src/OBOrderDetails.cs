/*
 * Shows a list of orders in a grid and lets the user pull or modify them one at a time, change
 * quantities, or return the whole set to the caller. The argument constructor takes a map from
 * order key to order type, plus records for unconfirmed OCO orders. On Load the grid's row
 * template is wired up, one row is built per resolvable order, and the form registers with the
 * order store for notifications, which it drops again when closing. Store notifications find a row
 * through the key-to-row table and refresh it. Pull All copies the listed orders into
 * SelectedOrders and closes with OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

#nullable disable
namespace com.welteno.gallero;

/// <summary>
/// Dialog form that also takes order-store notifications (INotification) and colour changes
/// (IUpdateSettings).
/// </summary>
public class OBOrderDetails : KeyForm, INotification, IUpdateSettings
{
  private Button PRI_oBnPullAll;
  private Button PRI_oBnCancel;
  private Panel PRI_oPnlControls;
  private GridEx PRI_oGrid;
  private Panel PRI_oPnlGrid;
  private IContainer components;
  /// <summary>
  /// Order key to order type, supplied by the caller. Populate reads it to decide how each row is
  /// built, and Pull All reads it to choose what it returns.
  /// </summary>
  private SortedList<string, OBOrderType> PRI_oOrders;
  /// <summary>
  /// Records for unconfirmed OCO orders, looked up by the same keys as PRI_oOrders. These orders
  /// are taken from here instead of from the order store.
  /// </summary>
  private SortedList<string, OrderRecord> PRI_oOCO;
  private Button PRI_oBnModify;
  private ImageList PRI_oIm;
  /// <summary>
  /// Filled only by the pull handlers just before the form closes, and read by the caller through
  /// SelectedOrders.
  /// </summary>
  private SortedList<string, OBOrderType> PRI_oSelected = new SortedList<string, OBOrderType>();
  private string PRI_sWindowName = "Orders Details";
  /// <summary>
  /// Maps a row key (the order number, or the basket number for a bracket exit) to its grid row, so
  /// a notification can find its row without a scan. A later row with the same key replaces the
  /// earlier entry.
  /// </summary>
  private Hashtable PRI_oTags = new Hashtable();

  public SortedList<string, OBOrderType> SelectedOrders => this.PRI_oSelected;

  /// <summary>
  /// Builds the controls, icons and columns only. Row template events and data are set up later in
  /// FrmLoad, once the form is shown.
  /// </summary>
  public OBOrderDetails()
  {
    try
    {
      this.InitializeComponent();
      this.LoadIcons();
      this.InitGrid();
      IconForm.SetIcon((Form) this);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Runs the parameterless constructor first, so the grid already exists when the order lists are
  /// stored; rows are not built until Load.
  /// </summary>
  public OBOrderDetails(
    SortedList<string, OBOrderType> oOrders,
    SortedList<string, OrderRecord> oOCO,
    string sWindowName)
    : this()
  {
    try
    {
      this.PRI_oOrders = oOrders;
      this.PRI_oOCO = oOCO;
      // The caller's name is prefixed to the default, e.g. "Book" gives "Book, Orders Details".
      // This text is passed as the window name to pull, modify and the modify window.
      this.PRI_sWindowName = sWindowName + ", " + this.PRI_sWindowName;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  private void InitGrid()
  {
    try
    {
      this.PRI_oGrid.FixedHeaderRows.Add((Xceed.Grid.Row) new MgrRow());
      // The two image columns have names that differ only by a trailing space, which keeps their
      // field names distinct for the switch in InitEvents. Min and max width are both 17, which
      // fixes the width around the 16x16 icons.
      ColumnEx column1 = new ColumnEx("Image");
      column1.CanBeSorted = false;
      column1.Title = string.Empty;
      column1.MaxWidth = 17;
      column1.MinWidth = 17;
      column1.Tag = (object) -1;
      column1.CanBeGrouped = false;
      this.PRI_oGrid.Columns.Add((Column) column1);
      ColumnEx column2 = new ColumnEx("Image ");
      column2.CanBeSorted = false;
      column2.Title = string.Empty;
      column2.MaxWidth = 17;
      column2.MinWidth = 17;
      column2.Tag = (object) -1;
      column2.CanBeGrouped = false;
      this.PRI_oGrid.Columns.Add((Column) column2);
      // Sorted descending with CompareDecimal. CompareDecimal is also set on Buy/Sell and Price
      // Type.
      ColumnEx column3 = new ColumnEx("Order Number");
      column3.Width = 100;
      column3.VerticalAlignment = VerticalAlignment.Center;
      column3.DataComparer = (IComparer) new CompareDecimal();
      column3.SortDirection = SortDirection.Descending;
      this.PRI_oGrid.Columns.Add((Column) column3);
      ColumnEx column4 = new ColumnEx("Buy/Sell");
      column4.Width = 63;
      column4.VerticalAlignment = VerticalAlignment.Center;
      column4.DataComparer = (IComparer) new CompareDecimal();
      this.PRI_oGrid.Columns.Add((Column) column4);
      ColumnEx column5 = new ColumnEx("Price Type");
      column5.Width = 75;
      column5.VerticalAlignment = VerticalAlignment.Center;
      column5.DataComparer = (IComparer) new CompareDecimal();
      this.PRI_oGrid.Columns.Add((Column) column5);
      ColumnEx column6 = new ColumnEx("Qty To Fill");
      column6.Width = 72;
      column6.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
      column6.VerticalAlignment = VerticalAlignment.Center;
      column6.DataComparer = (IComparer) new CompareDecimal();
      this.PRI_oGrid.Columns.Add((Column) column6);
      ColumnEx column7 = new ColumnEx("Limit Price");
      column7.Width = 76;
      column7.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
      column7.VerticalAlignment = VerticalAlignment.Center;
      column7.DataComparer = (IComparer) new CompareDecimal();
      this.PRI_oGrid.Columns.Add((Column) column7);
      ColumnEx column8 = new ColumnEx("Stop Price");
      column8.Width = 75;
      column8.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
      column8.VerticalAlignment = VerticalAlignment.Center;
      column8.DataComparer = (IComparer) new CompareDecimal();
      this.PRI_oGrid.Columns.Add((Column) column8);
      ColumnEx column9 = new ColumnEx("Status");
      column9.Width = 145;
      column9.VerticalAlignment = VerticalAlignment.Center;
      this.PRI_oGrid.Columns.Add((Column) column9);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Called from FrmLoad before Populate, so rows added afterwards come from this template with its
  /// handlers and read-only flags.
  /// </summary>
  private void InitEvents()
  {
    try
    {
      ((Xceed.Grid.Row) this.PRI_oGrid.DataRowTemplate).MinHeight = 20;
      ((Xceed.Grid.Row) this.PRI_oGrid.DataRowTemplate).CanBeSelected = false;
      // Qty To Fill gets a Numeric control as its editor, and it is the only column left writable
      // in the template.
      this.PRI_oGrid.Columns["Qty To Fill"].CellEditor = new CustomEditor((Control) new Numeric(decimal.One), "Text", true);
      // Cells are matched by field name. Image cells fire pull or modify on click. Every other
      // cell enters edit on a left mouse-down, but oCellMouseDown ignores read-only cells.
      foreach (Xceed.Grid.DataCell cell in (IEnumerable) ((CellRow) this.PRI_oGrid.DataRowTemplate).Cells)
      {
        switch (((Xceed.Grid.Cell) cell).FieldName)
        {
          case "Image":
            ((VisualGridElement) cell).Click += new EventHandler(this.GdImageCellClick);
            ((GridElement) cell).ReadOnly = true;
            continue;
          case "Image ":
            ((VisualGridElement) cell).Click += new EventHandler(this.GdImage2CellClick);
            ((GridElement) cell).ReadOnly = true;
            continue;
          case "Qty To Fill":
            ((VisualGridElement) cell).MouseDown += new MouseEventHandler(this.oCellMouseDown);
            ((Xceed.Grid.Cell) cell).LeavingEdit += new LeavingEditEventHandler(this.oCell_LeavingEdit);
            ((GridElement) cell).ReadOnly = false;
            continue;
          default:
            ((VisualGridElement) cell).MouseDown += new MouseEventHandler(this.oCellMouseDown);
            ((GridElement) cell).ReadOnly = true;
            continue;
        }
      }
      // The grid is initialised and added to its panel only after the template is configured.
      this.PRI_oGrid.Init();
      this.PRI_oPnlGrid.Controls.Add((Control) this.PRI_oGrid);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Records that a quantity was edited. The cell's Tag keeps the value from before the edit; for
  /// example, "5" changed to "7" stores "5" and enables Modify. ModifyOrders later treats a
  /// non-null Tag as "changed".
  /// </summary>
  private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
  {
    try
    {
      Xceed.Grid.Cell cell = oSender as Xceed.Grid.Cell;
      string str;
      // If the new value equals the current one, nothing changes and Modify stays as it was.
      if ((str = cell.Value as string) == oArgs.NewValue as string)
        return;
      this.PRI_oBnModify.Enabled = true;
      ((GridElement) cell).Tag = (object) str;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// The order of the Add calls fixes the image indexes used elsewhere. Indexes 0 and 1 are the
  /// pull icon and its disabled form, and 2 and 3 are the modify icon and its disabled form.
  /// </summary>
  private void LoadIcons()
  {
    try
    {
      this.PRI_oIm.Images.Clear();
      this.PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.samplepullfinal.ico")));
      this.PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.samplepulldisabledfinal.ico")));
      this.PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.samplemodifyfinal.ico")));
      this.PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.samplemodifydisabledfinal.ico")));
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// base.Dispose is also called from the catch, so the base form still disposes if disposing the
  /// components throws.
  /// </summary>
  protected override void Dispose(bool bDisposing)
  {
    try
    {
      if (bDisposing && this.components != null)
        this.components.Dispose();
      base.Dispose(bDisposing);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      base.Dispose(bDisposing);
    }
  }

  /// <summary>
  /// Builds the form: a fill-docked grid panel above a bottom button strip with Modify, Pull All
  /// and Cancel. Cancel doubles as the form's CancelButton. Modify starts disabled until a quantity
  /// edit enables it.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = (IContainer) new System.ComponentModel.Container();
    this.PRI_oBnPullAll = new Button();
    this.PRI_oBnCancel = new Button();
    this.PRI_oPnlGrid = new Panel();
    this.PRI_oIm = new ImageList(this.components);
    this.PRI_oPnlControls = new Panel();
    this.PRI_oBnModify = new Button();
    this.PRI_oGrid = new GridEx();
    this.PRI_oPnlControls.SuspendLayout();
    ((ISupportInitialize) this.PRI_oGrid).BeginInit();
    this.SuspendLayout();
    this.PRI_oBnPullAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.PRI_oBnPullAll.FlatStyle = FlatStyle.System;
    this.PRI_oBnPullAll.Location = new Point(547, 2);
    this.PRI_oBnPullAll.Name = "PRI_oBnPullAll";
    this.PRI_oBnPullAll.Size = new Size(58, 20);
    this.PRI_oBnPullAll.TabIndex = 1;
    this.PRI_oBnPullAll.Text = "Pull &All";
    this.PRI_oBnPullAll.Click += new EventHandler(this.BnPullAllClick);
    this.PRI_oBnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.PRI_oBnCancel.DialogResult = DialogResult.Cancel;
    this.PRI_oBnCancel.FlatStyle = FlatStyle.System;
    this.PRI_oBnCancel.Location = new Point(607, 2);
    this.PRI_oBnCancel.Name = "PRI_oBnCancel";
    this.PRI_oBnCancel.Size = new Size(58, 20);
    this.PRI_oBnCancel.TabIndex = 2;
    this.PRI_oBnCancel.Text = "&Cancel";
    this.PRI_oBnCancel.Click += new EventHandler(this.BnCancelClick);
    this.PRI_oPnlGrid.Dock = DockStyle.Fill;
    this.PRI_oPnlGrid.Location = new Point(0, 0);
    this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
    this.PRI_oPnlGrid.Size = new Size(667, 190);
    this.PRI_oPnlGrid.TabIndex = 4;
    this.PRI_oIm.ColorDepth = ColorDepth.Depth24Bit;
    this.PRI_oIm.ImageSize = new Size(16, 16);
    this.PRI_oIm.TransparentColor = Color.Transparent;
    this.PRI_oPnlControls.Controls.Add((Control) this.PRI_oBnModify);
    this.PRI_oPnlControls.Controls.Add((Control) this.PRI_oBnCancel);
    this.PRI_oPnlControls.Controls.Add((Control) this.PRI_oBnPullAll);
    this.PRI_oPnlControls.Dock = DockStyle.Bottom;
    this.PRI_oPnlControls.Location = new Point(0, 190);
    this.PRI_oPnlControls.Name = "PRI_oPnlControls";
    this.PRI_oPnlControls.Size = new Size(667, 24);
    this.PRI_oPnlControls.TabIndex = 5;
    this.PRI_oBnModify.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.PRI_oBnModify.Enabled = false;
    this.PRI_oBnModify.FlatStyle = FlatStyle.System;
    this.PRI_oBnModify.Location = new Point(487, 2);
    this.PRI_oBnModify.Name = "PRI_oBnModify";
    this.PRI_oBnModify.Size = new Size(58, 20);
    this.PRI_oBnModify.TabIndex = 3;
    this.PRI_oBnModify.Text = "&Modify";
    this.PRI_oBnModify.Click += new EventHandler(this.BnModifyClick);
    this.PRI_oGrid.AttachToData = true;
    this.PRI_oGrid.BorderStyle = BorderStyle.None;
    this.PRI_oGrid.ColumnMax = 0;
    this.PRI_oGrid.ColumnZero = 1;
    this.PRI_oGrid.DisableSortIndication = false;
    this.PRI_oGrid.Dock = DockStyle.Fill;
    this.PRI_oGrid.Font = new Font("Trebuchet MS", 8.25f);
    this.PRI_oGrid.ForceSort = false;
    this.PRI_oGrid.FriendlyName = (string) null;
    this.PRI_oGrid.GridLineBackColor = Color.Transparent;
    this.PRI_oGrid.GridLineColor = Color.WhiteSmoke;
    this.PRI_oGrid.GridLineStyle = DashStyle.Solid;
    this.PRI_oGrid.HzColor = Color.Gainsboro;
    this.PRI_oGrid.HzFreq = 1;
    this.PRI_oGrid.HzLine = false;
    this.PRI_oGrid.HzLineOffset = 0;
    this.PRI_oGrid.ImageColumn = false;
    this.PRI_oGrid.InterceptArrow = false;
    this.PRI_oGrid.IsColumnEditable = false;
    this.PRI_oGrid.IsValueRow = false;
    this.PRI_oGrid.Location = new Point(112, 17);
    this.PRI_oGrid.ManagerRowLocation = 0;
    this.PRI_oGrid.Name = "PRI_oGrid";
    this.PRI_oGrid.ReadOnly = false;
    this.PRI_oGrid.RestrictColumns = false;
    this.PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
    this.PRI_oGrid.TabIndex = 0;
    this.PRI_oGrid.VtColor = Color.Gainsboro;
    this.PRI_oGrid.VtFreq = 1;
    this.PRI_oGrid.VtLine = false;
    this.PRI_oGrid.VtLineOffset = 0;
    this.AutoScaleBaseSize = new Size(5, 13);
    this.CancelButton = (IButtonControl) this.PRI_oBnCancel;
    this.ClientSize = new Size(667, 214);
    this.Controls.Add((Control) this.PRI_oPnlGrid);
    this.Controls.Add((Control) this.PRI_oPnlControls);
    this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
    this.Name = nameof (OBOrderDetails);
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Order Details";
    this.FormClosing += new FormClosingEventHandler(this.FrmClosing);
    this.Load += new EventHandler(this.FrmLoad);
    this.PRI_oPnlControls.ResumeLayout(false);
    ((ISupportInitialize) this.PRI_oGrid).EndInit();
    this.ResumeLayout(false);
  }

  /// <summary>
  /// Recolours every row with the current buy or sell colour. A row counts as buy only when its
  /// Buy/Sell cell is exactly "B"; any other value gets the sell colour.
  /// </summary>
  public void UpdateSettings()
  {
    try
    {
      for (int index = 0; index < ((ListBase) this.PRI_oGrid.DataRows).Count; ++index)
      {
        if (((CellRow) this.PRI_oGrid.DataRows[index]).Cells["Buy/Sell"].Value as string == "B")
          ((GridElement) this.PRI_oGrid.DataRows[index]).BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
        else
          ((GridElement) this.PRI_oGrid.DataRows[index]).BackColor = AppMain.PUB_oGlobalOptions.SellColor;
      }
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  private void BnPullSelectedClick(object oSender, EventArgs oArgs)
  {
    try
    {
      this.PRI_oSelected.Clear();
      for (int index = 0; index < ((ListBase) this.PRI_oGrid.DataRows).Count; ++index)
      {
        if (((GridElement) this.PRI_oGrid.DataRows[index]).Tag is string tag)
        {
          if ((bool) ((GridElement) ((CellRow) this.PRI_oGrid.DataRows[index]).Cells[0]).Tag && this.PRI_oOrders.ContainsKey(tag))
            this.PRI_oSelected[tag] = this.PRI_oOrders[tag];
        }
      }
      this.Close();
      this.DialogResult = DialogResult.OK;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  private void BnCancelClick(object oSender, EventArgs oArgs)
  {
    try
    {
      this.Close();
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Collects every listed row into PRI_oSelected and closes with OK. The row Tag is the key looked
  /// up in PRI_oOrders.
  /// </summary>
  private void BnPullAllClick(object oSender, EventArgs oArgs)
  {
    try
    {
      this.PRI_oSelected.Clear();
      for (int index = 0; index < ((ListBase) this.PRI_oGrid.DataRows).Count; ++index)
      {
        string tag;
        if ((tag = ((GridElement) this.PRI_oGrid.DataRows[index]).Tag as string) != null)
        {
          // Bracket-exit rows carry the basket number as their Tag, which is not a key of
          // PRI_oOrders. For those, the original bracket key kept on the Order Number cell is used
          // instead.
          if (this.PRI_oOrders.ContainsKey(tag))
            this.PRI_oSelected[tag] = this.PRI_oOrders[tag];
          else if (((GridElement) ((CellRow) this.PRI_oGrid.DataRows[index]).Cells["Order Number"]).Tag is string str && this.PRI_oOrders.ContainsKey(str))
            this.PRI_oSelected[str] = this.PRI_oOrders[str];
        }
      }
      this.Close();
      this.DialogResult = DialogResult.OK;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// True only for a key present in PRI_oOrders whose type is one of the four bracket-exit target
  /// or stop kinds. Any exception also yields false.
  /// </summary>
  private bool IsBrExit(string sKey)
  {
    try
    {
      OBOrderType obOrderType;
      if (!this.PRI_oOrders.TryGetValue(sKey, out obOrderType))
        return false;
      switch (this.PRI_oOrders[sKey])
      {
        case OBOrderType.BracketExitTargetBuy:
        case OBOrderType.BracketExitTargetSell:
        case OBOrderType.BracketExitStopBuy:
        case OBOrderType.BracketExitStopSell:
          return true;
        default:
          return false;
      }
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return false;
    }
  }

  /// <summary>
  /// Builds one row per order key, taking the record from one of three sources by type.
  /// UnConfirmedOCO uses PRI_oOCO and gives a disabled row. Bracket exits are resolved to their
  /// basket's record in the order store. Normal orders are read from the store by their own key.
  /// Keys of any other type, or with no record found, get no row.
  /// </summary>
  private void Populate()
  {
    try
    {
      for (int index = 0; index < this.PRI_oOrders.Count; ++index)
      {
        OrderRecord oDoc = (OrderRecord) null;
        string str1 = this.PRI_oOrders.Keys[index];
        string sBrKey = (string) null;
        bool flag;
        if (this.PRI_oOrders[str1] == OBOrderType.UnConfirmedOCO)
        {
          if (!this.PRI_oOCO.ContainsKey(str1))
            continue;
          oDoc = this.PRI_oOCO[str1];
          flag = true;
        }
        else if (this.IsBrExit(str1))
        {
          bool bTgt;
          switch (this.PRI_oOrders[str1])
          {
            case OBOrderType.BracketExitTargetBuy:
            case OBOrderType.BracketExitTargetSell:
              bTgt = true;
              break;
            case OBOrderType.BracketExitStopBuy:
            case OBOrderType.BracketExitStopSell:
              bTgt = false;
              break;
            default:
              continue;
          }
          string sBasketNo;
          string str2;
          if (!NewNewOrderBook.ExtractBasketFromBrExit(str1, bTgt, out sBasketNo, out str2) || !AppMain.PUB_oOrderStore.Contains(sBasketNo, out oDoc))
            continue;
          flag = false;
          sBrKey = str1;
          str1 = sBasketNo;
        }
        else
        {
          if (this.PRI_oOrders[str1] != OBOrderType.Normal || !AppMain.PUB_oOrderStore.Contains(str1, out oDoc))
            continue;
          flag = false;
        }
        if (oDoc != null)
        {
          string s = oDoc.Get((short) 40);
          string str3 = oDoc.Get((short) 25);
          string str4 = oDoc.Get((short) 19);
          string str5 = oDoc.Get((short) 27);
          CellRow dataRow = (CellRow) this.PRI_oGrid.DataRows.AddNew();
          this.PRI_oTags[(object) str1] = (object) dataRow;
          // OCO rows get both disabled icons and a Tag of false, and their quantity is locked. The
          // click handlers act only when the cell Tag is null, so these icons do nothing.
          if (flag)
          {
            dataRow.Cells[0].BackgroundImage = this.PRI_oIm.Images[1];
            dataRow.Cells[0].Tag = (object) false;
            dataRow.Cells[1].BackgroundImage = this.PRI_oIm.Images[3];
            dataRow.Cells[1].Tag = (object) false;
            dataRow.Cells["Qty To Fill"].ReadOnly = true;
          }
          else
          {
            dataRow.Cells[0].BackgroundImage = this.PRI_oIm.Images[0];
            dataRow.Cells[0].Tag = (object) null;
            dataRow.Cells[1].BackgroundImage = this.PRI_oIm.Images[2];
            dataRow.Cells[1].Tag = (object) null;
          }
          // OCO rows leave Order Number empty. Bracket rows show the basket number and keep the
          // bracket key in the cell's Tag for Pull All.
          if (!flag)
            dataRow.Cells["Order Number"].Value = (object) str1;
          if (sBrKey != null)
            dataRow.Cells["Order Number"].Tag = (object) sBrKey;
          // Field 40 is passed to GetDisplayVolume and GetInTickFormat along with the value being
          // formatted.
          dataRow.Cells["Qty To Fill"].Value = (object) MarketDataStore.GetDisplayVolume(s, str3, false);
          dataRow.Cells["Status"].Value = (object) str5;
          dataRow.Cells["Buy/Sell"].Value = (object) str4;
          dataRow.Cells["Price Type"].Value = (object) oDoc.Get((short) 30);
          string in_str1 = oDoc.Get((short) 23);
          if (!MainFrame.IsEmpty(in_str1))
            dataRow.Cells["Limit Price"].Value = (object) CalTick.GetInTickFormat(s, in_str1);
          string in_str2 = oDoc.Get((short) 64);
          string in_str3 = oDoc.Get((short) 91);
          // When field 91 is non-empty, it replaces field 40 for formatting the stop price only;
          // the limit price above has already been formatted with field 40.
          if (!MainFrame.IsEmpty(in_str3))
            s = in_str3;
          if (!MainFrame.IsEmpty(in_str2))
            dataRow.Cells["Stop Price"].Value = (object) CalTick.GetInTickFormat(s, in_str2);
          if (string.Compare(str4, "B", true) == 0)
            ((GridElement) dataRow).BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
          else
            ((GridElement) dataRow).BackColor = AppMain.PUB_oGlobalOptions.SellColor;
          ((GridElement) dataRow).Tag = (object) str1;
          // The row Tag is set to the row key just before EndEdit commits the new row.
          dataRow.EndEdit();
        }
      }
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Order matters here: the template must be wired before Populate adds rows. Registering
  /// afterwards means notifications only arrive once rows and PRI_oTags exist.
  /// </summary>
  private void FrmLoad(object oSender, EventArgs oArgs)
  {
    try
    {
      this.InitEvents();
      this.Populate();
      AppMain.PUB_oOrderStore.AddToNotifyList((INotification) this);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  private void ChangeCellImage(Xceed.Grid.Cell oCell)
  {
    try
    {
      if (!((bool?) ((GridElement) oCell).Tag).GetValueOrDefault())
      {
        ((VisualGridElement) oCell).BackgroundImage = this.PRI_oIm.Images[1];
        ((GridElement) oCell).Tag = (object) true;
      }
      else
      {
        ((VisualGridElement) oCell).BackgroundImage = this.PRI_oIm.Images[0];
        ((GridElement) oCell).Tag = (object) false;
      }
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  private void oCellImageMouseDown(object oSender, MouseEventArgs oArgs)
  {
  }

  /// <summary>
  /// When this particular message arrives and the mouse lies outside the active control, focus is
  /// cleared and any grid edit is committed. Clicking elsewhere on the form therefore finishes a
  /// pending quantity edit, which fires LeavingEdit.
  /// </summary>
  protected override void WndProc(ref Message oMsg)
  {
    try
    {
      if (oMsg.Msg == 528 && oMsg.WParam.ToInt32() == 513)
      {
        Control activeControl = this.ActiveControl;
        if (activeControl != null)
        {
          if (!activeControl.ClientRectangle.Contains(activeControl.PointToClient(Control.MousePosition)))
          {
            this.ActiveControl = (Control) null;
            this.GridLeaveEdit((GridControl) this.PRI_oGrid);
          }
        }
      }
      base.WndProc(ref oMsg);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Commits the current cell's edit (LeaveEdit(true)) only if one is in progress; otherwise it
  /// does nothing.
  /// </summary>
  private void GridLeaveEdit(GridControl oGd)
  {
    try
    {
      if (oGd.CurrentCell == null || !oGd.CurrentCell.IsBeingEdited)
        return;
      oGd.CurrentCell.LeaveEdit(true);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Starts editing on a single left click, instead of needing a second click. Read-only cells and
  /// cells already in edit are ignored.
  /// </summary>
  private void oCellMouseDown(object oSender, MouseEventArgs oArgs)
  {
    try
    {
      if (!(oSender is Xceed.Grid.Cell cell) || oArgs.Button != System.Windows.Forms.MouseButtons.Left || ((GridElement) cell).ReadOnly || cell.IsBeingEdited)
        return;
      cell.EnterEdit();
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  public string GetToken() => (string) null;

  /// <summary>
  /// Only message code 100 for a key that has a row leads to a refresh. Every other notification is
  /// ignored.
  /// </summary>
  public void OnGenNotify(NotifyMsg oMsg)
  {
    try
    {
      string sKey = oMsg.sKey;
      if (oMsg.iMessage != 100 || !this.PRI_oTags.ContainsKey((object) sKey))
        return;
      this.UpdateOrder(sKey);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Refreshes a row from the store's current record. Keys the store no longer holds are left as
  /// they are.
  /// </summary>
  private void UpdateOrder(string sKey)
  {
    try
    {
      CellRow cellRow = this.PRI_oTags[(object) sKey] as Xceed.Grid.DataRow;
      OrderRecord orderRecord;
      if (!AppMain.PUB_oOrderStore.Contains(sKey, out orderRecord))
        return;
      // A row whose order has stopped working is switched to the disabled icons with a false Tag,
      // so both clicks become no-ops. Any quantity edit in progress is abandoned without
      // committing, and the quantity is locked.
      if (!AppMain.PUB_oOrderStore.IsWorking(sKey))
      {
        cellRow.Cells[0].BackgroundImage = this.PRI_oIm.Images[1];
        cellRow.Cells[0].Tag = (object) false;
        cellRow.Cells[1].BackgroundImage = this.PRI_oIm.Images[3];
        cellRow.Cells[1].Tag = (object) false;
        if (cellRow.Cells["Qty To Fill"].IsBeingEdited)
          cellRow.Cells["Qty To Fill"].LeaveEdit(false);
        cellRow.Cells["Qty To Fill"].ReadOnly = true;
      }
      // Updates the quantity, prices and status the same way Populate does, including field 91
      // overriding the stop price format. Buy/Sell and Price Type are not refreshed.
      string s = orderRecord.Get((short) 40);
      cellRow.Cells["Qty To Fill"].Value = (object) MarketDataStore.GetDisplayVolume(s, orderRecord.Get((short) 25), false);
      string in_str1 = orderRecord.Get((short) 23);
      if (!MainFrame.IsEmpty(in_str1))
        cellRow.Cells["Limit Price"].Value = (object) CalTick.GetInTickFormat(s, in_str1);
      string in_str2 = orderRecord.Get((short) 64);
      string in_str3 = orderRecord.Get((short) 91);
      if (!MainFrame.IsEmpty(in_str3))
        s = in_str3;
      if (!MainFrame.IsEmpty(in_str2))
        cellRow.Cells["Stop Price"].Value = (object) CalTick.GetInTickFormat(s, in_str2);
      cellRow.Cells["Status"].Value = (object) orderRecord.Get((short) 27);
      cellRow.EndEdit();
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Unregisters from the order store, pairing with the registration in FrmLoad.
  /// </summary>
  private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
  {
    try
    {
      AppMain.PUB_oOrderStore.RemoveFromNotifyList((INotification) this);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Pulls the row's order, but only while the cell Tag is null; Populate and UpdateOrder set it to
  /// false for disabled rows.
  /// </summary>
  public void GdImageCellClick(object oSender, EventArgs oArgs)
  {
    try
    {
      if (!(oSender is Xceed.Grid.Cell cell) || ((GridElement) cell).Tag != null)
        return;
      this.PullOrder(cell.ParentRow);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Opens the modify window for the row's key under the same null-Tag rule as the pull icon.
  /// </summary>
  public void GdImage2CellClick(object oSender, EventArgs oArgs)
  {
    try
    {
      if (!(oSender is Xceed.Grid.Cell cell) || ((GridElement) cell).Tag != null)
        return;
      this.ShowModifyOrder(((GridElement) cell.ParentRow).Tag as string);
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  /// <summary>
  /// Fills a modify-order window from the stored record. An empty key shows a message and returns
  /// false. Otherwise it returns true, including when an exception is logged.
  /// </summary>
  public bool ShowModifyOrder(string sKey)
  {
    try
    {
      if (MainFrame.IsEmpty(sKey))
      {
        AppMain.pMessage("Key is null");
        return false;
      }
      // The window is created and shown before the record lookup; if the key is not found the
      // method returns false with the window already open.
      EZPlaceOrder ezPlaceOrder = EZPlaceOrder.GetNewModifyOrderWindow();
      ((Form) ezPlaceOrder).Show();
      OrderRecord oDoc;
      if (!AppMain.PUB_oOrderStore.Contains(sKey, out oDoc))
        return false;
      bool bBuy = oDoc.Get((short) 19) == "B";
      ezPlaceOrder.SetOrderId(sKey);
      decimal iQtyToFill = new Decimal();
      try
      {
        string in_str1 = oDoc.Get((short) 56);
        if (!MainFrame.IsEmpty(in_str1))
          iQtyToFill = Decimal.Parse(MarketDataStore.GetDisplayVolume(oDoc.Get((short) 40), in_str1, false));
      }
      catch
      {
      }
      string sLimitPrice = "";
      try
      {
        string in_str = oDoc.Get((short) 23);
        if (!MainFrame.IsEmpty(in_str))
          sLimitPrice = Convert.ToDouble(in_str).ToString();
      }
      catch
      {
      }
      string sStopPrice = "";
      try
      {
        string in_str = oDoc.Get((short) 29);
        if (!MainFrame.IsEmpty(in_str))
          sStopPrice = Convert.ToDouble(in_str).ToString();
      }
      catch
      {
      }
      string iTrailingByStr = (string) null;
      try
      {
        string in_str = oDoc.Get((short) 28);
        if (!MainFrame.IsEmpty(in_str))
          iTrailingByStr = in_str;
      }
      catch
      {
      }
      string str1 = oDoc.Get((short) 69);
      // Field 69 is both the account passed to Initialize and the one account the window is
      // limited to. A non-empty field 138 sets the flag passed before it.
      ezPlaceOrder.Initialize(str1, oDoc.Get((short) 30), oDoc.Get((short) 40), iQtyToFill, Decimal.MinusOne, Decimal.MinusOne, false, sLimitPrice, sStopPrice, iTrailingByStr, oDoc.Get((short) 35), bBuy, false, oDoc.Get((short) 138).Length != 0, oDoc.Get((short) 138), oDoc.Get((short) 139), oDoc.Get((short) 88), oDoc.Get((short) 87), oDoc.Get((short) 89), oDoc.Get((short) 90), (string) null, this.PRI_sWindowName, this.TopMost);
      ezPlaceOrder.SetOneAccountOnly(str1, AppMain.GetFormattedAccountId(str1), true);
      ezPlaceOrder.UpdateModifyOrderTitle();
      return true;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return true;
    }
  }

  /// <summary>
  /// Pulls the order keyed by the row Tag, asking for confirmation first when the global option is
  /// set. It returns false only for an empty key, and true otherwise, including after a logged
  /// exception.
  /// </summary>
  private bool PullOrder(CellRow oRow)
  {
    try
    {
      string sKey = ((GridElement) oRow).Tag as string;
      if (MainFrame.IsEmpty(sKey))
      {
        AppMain.pMessage("Key is null");
        return false;
      }
      string getOrderField = MainFrame.getOrderField(sKey, (short) 15);
      if (AppMain.PUB_oGlobalOptions.PullOrderConfirmation)
      {
        // Selection is kept visible while the prompt is open, then hidden again, and focus goes
        // back to the grid.
        this.PRI_oGrid.HideSelection = false;
        if (AppMain.pMessage("Pull order " + getOrderField + "?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
          CommonRRStub.PullSingleOrder(sKey, this.PRI_sWindowName);
        this.PRI_oGrid.HideSelection = true;
        this.PRI_oGrid.Select();
        this.PRI_oGrid.Focus();
      }
      else
        CommonRRStub.PullSingleOrder(sKey, this.PRI_sWindowName);
      return true;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
      return true;
    }
  }

  /// <summary>
  /// Sends a quantity change for each row whose quantity cell Tag is non-null, is not an OCO row,
  /// and whose order the store holds and reports as working. The Modify button is disabled
  /// afterwards either way.
  /// </summary>
  private void ModifyOrders()
  {
    try
    {
      for (int index = 0; index < ((ListBase) this.PRI_oGrid.DataRows).Count; ++index)
      {
        CellRow dataRow = (CellRow) this.PRI_oGrid.DataRows[index];
        Xceed.Grid.Cell cell = dataRow.Cells["Qty To Fill"];
        string tag = ((GridElement) dataRow).Tag as string;
        OrderRecord oDoc;
        if (!this.PRI_oOCO.ContainsKey(tag) && AppMain.PUB_oOrderStore.IsWorking(tag) && AppMain.PUB_oOrderStore.Contains(tag, out oDoc) && ((GridElement) cell).Tag != null)
        {
          // The edited value is captured to send, and the cell shows the pre-edit value again
          // until a store update rewrites it. Clearing the Tag stops the same change being sent
          // again on the next Modify.
          string str = cell.Value as string;
          cell.Value = (object) (((GridElement) cell).Tag as string);
          ((GridElement) cell).Tag = (object) null;
          AppMain.PUB_oOmneConn.ModifyOrderQty(oDoc, str, this.PRI_sWindowName);
        }
      }
      this.PRI_oBnModify.Enabled = false;
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }

  private void BnModifyClick(object oSender, EventArgs oArgs)
  {
    try
    {
      this.ModifyOrders();
    }
    catch (Exception ex)
    {
      AppMain.PUB_oCommonFuns.addToLog(ex);
    }
  }
}
