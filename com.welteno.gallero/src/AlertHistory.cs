/*
 * Shows the alert records held in AppMain.PUB_oAlertStore in a read-only grid on a form that hides
 * instead of closing. Nothing is built until the Load event. CommonInit then creates the columns,
 * styles the grid and adds it to the form, and copies every stored alert into a row. Only after
 * that does it subscribe to the store's OnItemAdded, so later alerts arrive one row at a time
 * through the same PopulateRow path. Each row is tinted by looking its order up in the order
 * store, and the buy/sell kind found is kept in the row tag so UpdateSettings can recolor later. A
 * flag set from the grid's scroll position decides whether new rows pull the view back to the
 * first sorted row.
 */
using System;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable]
    public class AlertHistory : ResizableForm, IUpdateSettings
    {
        /// <summary>
        /// The grid is created in InitializeComponent but is added to Controls only in InitEvents,
        /// so it appears once the Load event has run.
        /// </summary>
        private GridEx PRI_oGrid;

        //
        // Required designer variable.
        //
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Hooks the base form's column-resize notification, which Dispose detaches again. Any
        /// exception here is logged and the form is still returned, possibly without its designer
        /// setup.
        /// </summary>
        public AlertHistory()
        {
            try
            {
                InitializeComponent();
                OnColumnResize += this.FrmOnColumnResize;
                IconForm.SetIcon(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //
        // Clean up any resources being used.
        //
        protected override void Dispose(bool bDisposing)
        {
            // Both handlers are detached before base disposal, so the alert store's OnItemAdded
            // list no longer refers to this form.
            try
            {
                OnColumnResize -= this.FrmOnColumnResize;
                AppMain.PUB_oAlertStore.OnItemAdded -= this.AlertStoreOnItemAdded;

                if (bDisposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                // If detaching or component disposal throws, the base form is still disposed here.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        //
        // Required method for Designer support - do not modify the contents of this method with the code editor.
        //
        private void InitializeComponent()
        {
            this.PRI_oGrid = new GridEx();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
            // 
            // PRI_oGrid
            // 
            this.PRI_oGrid.AttachToData = true;
            this.PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGrid.ColumnMax = 0;
            this.PRI_oGrid.ColumnZero = 0;
            this.PRI_oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGrid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGrid.ForceSort = false;
            this.PRI_oGrid.FriendlyName = null;
            this.PRI_oGrid.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGrid.HzFreq = 1;
            this.PRI_oGrid.HzLine = false;
            this.PRI_oGrid.HzLineOffset = ((byte)(0));
            this.PRI_oGrid.ImageColumn = false;
            this.PRI_oGrid.InterceptArrow = false;
            this.PRI_oGrid.IsColumnEditable = false;
            this.PRI_oGrid.IsValueRow = false;
            this.PRI_oGrid.Location = new System.Drawing.Point(17, 17);
            this.PRI_oGrid.ManagerRowLocation = 0;
            this.PRI_oGrid.Name = "PRI_oGrid";
            this.PRI_oGrid.ReadOnly = true;
            this.PRI_oGrid.RestrictColumns = false;
            this.PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.PRI_oGrid.TabIndex = 0;
            this.PRI_oGrid.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGrid.VtFreq = 1;
            this.PRI_oGrid.VtLine = false;
            this.PRI_oGrid.VtLineOffset = ((byte)(0));
            this.PRI_oGrid.FirstVisibleRowChanged += new System.EventHandler(this.GdFirstVisibleRowChanged);
            // 
            // AlertHistory
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(710, 162);
            this.Name = "AlertHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Order Alert History";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();

        }

        /// <summary>
        /// Runs after InitGrid, which adds the header row read here as FixedHeaderRows[0] and the
        /// columns whose header cells are centered below.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                // Replaces the designer's single selection with extended multi-row selection;
                // ReadOnly is set again here as well.
                PRI_oGrid.SelectionMode = SelectionMode.MultiExtended;
                PRI_oGrid.DataRowTemplate.MinHeight = 18;
                PRI_oGrid.FixedHeaderRows[0].Height = 18;
                PRI_oGrid.RowSelectorPane.Visible = false;
                PRI_oGrid.GridLineBackColor = System.Drawing.Color.Transparent;
                PRI_oGrid.GridLineColor = System.Drawing.Color.DimGray;
                PRI_oGrid.ReadOnly = true;
                PRI_oGrid.HideSelection = true;
                // The grid and the row template each load the same embedded image as a separate
                // bitmap, and both are tiled.
                PRI_oGrid.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream(
                    "gallero.src.com.welteno.gallero.Resources.background.png"));
                PRI_oGrid.DataRowTemplate.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream(
                    "gallero.src.com.welteno.gallero.Resources.background.png"));
                PRI_oGrid.BackgroundImageStyle = Xceed.Grid.ImageStyle.Tile;
                PRI_oGrid.DataRowTemplate.BackgroundImageStyle = Xceed.Grid.ImageStyle.Tile;
                CellRow oRow = PRI_oGrid.FixedHeaderRows[0] as CellRow;
                foreach (Cell oCell in oRow.Cells)
                {
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }

                // GridEx.Init is called after all styling and before the grid is placed on the
                // form.
                PRI_oGrid.Init();
                this.Controls.Add(PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Each column's Tag holds the index of the AlertRecord field it shows, and GetColumnData
        /// reads it back. The tags run 0, 2, 3, 4, 5, 6, so field 1 is not shown and the screen
        /// order is set only by the order of Columns.Add.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
                ColumnEx oColumnEx;

                // The header text joins the base text with StringTable.TIMEZONE, and both parts
                // are also kept separately. This is the only column given a sort direction:
                // descending, compared by CompareDatePNL.
                oColumnEx = new ColumnEx("Date/Time" + StringTable.TIMEZONE);
                oColumnEx.BaseText = "Date/Time";
                oColumnEx.AdditionalText = StringTable.TIMEZONE;
                oColumnEx.Width = 115;
                oColumnEx.Tag = 0;
                oColumnEx.DataComparer = new CompareDatePNL();
                oColumnEx.SortDirection = SortDirection.Descending;
                PRI_oGrid.Columns.Add(oColumnEx);

                oColumnEx = new ColumnEx("Order Number");
                oColumnEx.Width = 100;
                oColumnEx.Tag = 2;
                // Order numbers compare through CompareDecimalPNL. Field 2 is also the key
                // ApplyRowColor uses to find the order. The Status column keeps the default width.
                oColumnEx.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oColumnEx);

                oColumnEx = new ColumnEx("User Id");
                oColumnEx.Width = 100;
                oColumnEx.Tag = 3;
                PRI_oGrid.Columns.Add(oColumnEx);

                oColumnEx = new ColumnEx("Account");
                oColumnEx.Width = 110;
                oColumnEx.Tag = 4;
                PRI_oGrid.Columns.Add(oColumnEx);

                oColumnEx = new ColumnEx("Status");
                oColumnEx.Tag = 5;
                PRI_oGrid.Columns.Add(oColumnEx);

                oColumnEx = new ColumnEx("Alert");
                oColumnEx.Width = 160;
                oColumnEx.Tag = 6;
                PRI_oGrid.Columns.Add(oColumnEx);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancelling the close and hiding keeps the form, its rows and its store subscription
        /// alive, so it can be shown again without reloading.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                oArgs.Cancel = true;
                this.Hide();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //Called on load event
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                CommonInit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //to be called on load
        private void CommonInit()
        {
            try
            {
                InitGrid();
                InitEvents();

                DoPopulate();

                // The handler is attached only after the initial copy, so from here on each newly
                // stored alert adds its row through AlertStoreOnItemAdded.
                AppMain.PUB_oAlertStore.OnItemAdded += this.AlertStoreOnItemAdded;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Copies alerts by position, 0 to Count-1, reading the count once before the loop, and
        /// passes that position as the row key. Each row is committed with EndEdit after its cells
        /// are filled. On an empty store no row is added and HandleBringIntoView finds nothing to
        /// scroll to.
        /// </summary>
        private void DoPopulate()
        {
            try
            {
                int iDataStoreCount = AppMain.PUB_oAlertStore.Count;

                AlertRecord oAlert;
                CellRow oRow;

                for (int iKey = 0; iKey < iDataStoreCount; iKey++)
                {
                    oAlert = (AlertRecord)AppMain.PUB_oAlertStore.Get(iKey);
                    oRow = PRI_oGrid.DataRows.AddNew();
                    PopulateRow(iKey, oAlert, oRow);
                    oRow.EndEdit();
                }

                // PRI_bCanBringIntoView starts false, so this scrolls only if
                // GdFirstVisibleRowChanged has already set it.
                HandleBringIntoView(PRI_oGrid, PRI_bCanBringIntoView);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cell i gets the field named by column i's Tag, so cells and columns line up by position.
        /// The order type from ApplyRowColor and the store index are then kept in a TagValue on the
        /// row, which UpdateSettings reads back.
        /// </summary>
        private void PopulateRow(int iKey, AlertRecord oAlert, CellRow oRow)
        {
            try
            {
                int iColCount = PRI_oGrid.Columns.Count;

                for (int i = 0; i < iColCount; i++)
                {
                    oRow.Cells[i].Value = GetColumnData(oAlert, i);
                }

                OrderType oOrderType = ApplyRowColor(oAlert.Get(2), oRow);
                oRow.Tag = new TagValue(iKey, oOrderType, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Finds the order by id in the order store and reads its field 19. "B" in any letter case
        /// tints the row with BuyColor and returns Buy; any other non-empty value tints it with
        /// SellColor and returns Sell. An unknown order, an empty field or an exception returns
        /// None without setting a color. For example "b" gives Buy, "S" gives Sell and "" gives
        /// None.
        /// </summary>
        private OrderType ApplyRowColor(string sOrderId, CellRow oRow)
        {
            try
            {
                //Determine the buy/sell of the order by lookp in the Store containing all Order records
                string sBuySell = string.Empty;
                OrderRecord oOrder;

                if (AppMain.PUB_oOrderStore.Contains(sOrderId, out oOrder))
                {
                    sBuySell = oOrder.Get(19);
                }
                else
                {
                    return OrderType.None;
                }

                if (!String.Empty.Equals(sBuySell))
                {
                    if (string.Compare(sBuySell, "B", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    else
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                        return OrderType.Sell;
                    }
                }
                else
                    return OrderType.None;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return OrderType.None;
            }
        }

        private string GetColumnData(AlertRecord oAlert, int iColumn)
        {
            try
            {
                string sVal = null;

                string sOut = string.Empty;
                // The Tag is cast straight to int, so every column added in InitGrid needs an
                // integer Tag; otherwise the cast throws and the cell gets the empty string from
                // the catch.
                int iCol = (int)PRI_oGrid.Columns[iColumn].Tag;
                sVal = oAlert.Get(iCol);

                if (!MainFrame.IsEmpty(sVal))
                    sOut = sVal;

                return sOut;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// iIndex is taken as the new alert's position in the store; it is read back with Get and
        /// stored as the row key, just as DoPopulate does.
        /// </summary>
        private void AlertStoreOnItemAdded(int iIndex)
        {
            try
            {
                AlertRecord oAlert = (AlertRecord)AppMain.PUB_oAlertStore.Get(iIndex);
                CellRow oRow = PRI_oGrid.DataRows.AddNew();
                PopulateRow(iIndex, oAlert, oRow);
                oRow.EndEdit();

                HandleBringIntoView(PRI_oGrid, PRI_bCanBringIntoView);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private bool PRI_bCanBringIntoView;
        /// <summary>
        /// Sets the auto-scroll flag: true when the grid's first visible row is among the first
        /// five rows in sorted order, false otherwise. For example, if the user scrolls so the
        /// seventh sorted row is at the top, the flag becomes false and new alerts no longer pull
        /// the view back.
        /// </summary>
        private void GdFirstVisibleRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ReadOnlyDataRowList oRows = PRI_oGrid.GetSortedDataRows(true);

                // If the new first row is any visible row from top 5 rows, bring it into the view
                for (int i = 0; i < oRows.Count && i < 5; i++)
                {
                    if (oRows[i] == PRI_oGrid.FirstVisibleRow)
                    {
                        PRI_bCanBringIntoView = true;
                        return;
                    }
                }
                PRI_bCanBringIntoView = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes grid rows only; the alert store is not touched here, and the handler stays
        /// attached, so alerts added later still get rows.
        /// </summary>
        public void Clear()
        {
            try
            {
                PRI_oGrid.DataRows.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //Get component values from common control settings
        public void UpdateSettings()
        {
            //Update grid colors
            try
            {
                // Rows whose TagValue holds None keep their current color. Every row's Tag must be
                // a TagValue; otherwise the cast throws, the loop ends at that row and the
                // exception is logged.
                for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                {
                    if (((TagValue)(PRI_oGrid.DataRows[i].Tag)).PUB_oOrderType == OrderType.Buy)
                        PRI_oGrid.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                    else if (((TagValue)(PRI_oGrid.DataRows[i].Tag)).PUB_oOrderType == OrderType.Sell)
                        PRI_oGrid.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Scrolls to the first row of the sorted list, not to the row just added; with the date
        /// column sorted descending, that is whichever row CompareDatePNL places first.
        /// </summary>
        private void HandleBringIntoView(GridEx oGrid, bool bCanBringIntoView)
        {
            try
            {
                ReadOnlyDataRowList oRows = oGrid.GetSortedDataRows(true);

                if (bCanBringIntoView && oRows.Count > 0)
                    oRows[0].BringIntoView();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void RepositionColumns()
        {
            try
            {
                PRI_oGrid.RepositionColumns();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Forwards the form's column-resize notification through RepositionColumns to
        /// GridEx.RepositionColumns.
        /// </summary>
        private void FrmOnColumnResize()
        {
            try
            {
                RepositionColumns();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

    }
}
