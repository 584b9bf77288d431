/*
 * Keeps one resizable window that lists fills in a read-only grid, one row per fill looked up in
 * the fill store. Static methods open, close and feed the shared instance. ShowFillAlertTrap
 * creates it on first use, UpdateFillAltert appends a row colored by buy or sell, and Dispose
 * clears the shared reference so the next show builds a fresh window. Grid columns and handlers
 * are set up on the form's Load, not in the constructor. Each row keeps its side in Tag so
 * UpdateSettings can recolor it later, and the context menu, Delete and F5 remove rows or clear
 * the selection.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Xceed.Grid;

    /// <summary>
    /// This class will act as a fill alert trapper
    /// </summary>
    [Serializable()]
    public class FillAlertTrap : ResizableForm, IUpdateSettings
    {

        #region -Attributes
        #endregion

        #region -Declarations
        /// <summary>
        /// Grid to display the records
        /// </summary>
        private GridEx PRI_oGrid;
        private System.ComponentModel.IContainer components;
        private MenuItemEx PRI_oMnuClear;
        private MenuItemEx PRI_oMnuDelete;
        private ContextMenu PRI_oMnu;
        /// <summary>
        /// Shared single instance used by all static methods; it is null until the first
        /// ShowFillAlertTrap and again after Dispose.
        /// </summary>
        static FillAlertTrap PRI_oInstance;

        /// <summary>
        /// Protected, so outside code gets the window only through ShowFillAlertTrap, which keeps
        /// at most one instance in PRI_oInstance.
        /// </summary>
        protected FillAlertTrap()
        {
            // Only the designer part is built here; columns, grid styling and mouse handlers are
            // added later by FrmLoad, so they are absent until the form is first shown.
            try
            {
                //Initialise Component
                InitializeComponent();
                IconForm.SetIcon(this);
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }
        #endregion

        #region -Static Method
        public static void ShowFillAlertTrap()
        {
            try
            {
                // A new window is built only when none exists, so repeated calls show the same
                // window with its rows intact.
                if (PRI_oInstance == null)
                    PRI_oInstance = new FillAlertTrap();
                PRI_oInstance.Show();

            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        public static void CloseForm()
        {
            try
            {
                // For a window opened with Show, Close disposes it, and Dispose then resets
                // PRI_oInstance to null.
                if (PRI_oInstance != null)
                    PRI_oInstance.Close();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        public static bool IsAlertAlive()
        {
            // True from the first ShowFillAlertTrap until the window is disposed, because Dispose
            // clears the reference.
            return (PRI_oInstance != null);
        }

        public static void UpdateFillAltert(string sFillId, string sPrice)
        {
            try
            {
                // If the window was never opened, PRI_oInstance is null; the resulting exception
                // is caught and logged, and the fill is not recorded anywhere.
                PRI_oInstance.UpdateAltert(sFillId, sPrice);
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }
        #endregion

        #region -Methods
        private void UpdateAltert(string sFillId, string sPrice)
        {
            try
            {
                // I only Need the fill to be added
                FillRecord oFillRecord;
                // A fill id missing from the fill store adds no row, so unknown or duplicate-free
                // lookups fail silently rather than producing a blank line.
                if (!AppMain.PUB_oFillStore.Contains(sFillId, out oFillRecord))
                    return;

                // Add datarow
                DataRow oRow = PRI_oGrid.DataRows.AddNew();
                // Cell 0 is the first column InitGrid adds, whose name carries the time-zone
                // suffix, so it is addressed by position rather than by name.
                oRow.Cells[0].Value = oFillRecord.Get(48);
                // The indexes passed to Get for Fill Id and Order Number match the Tag values
                // InitGrid stores on those columns.
                oRow.Cells["Fill Id"].Value = oFillRecord.Get(28);
                oRow.Cells["Order Number"].Value = oFillRecord.Get(16);
                oRow.Cells["Fill Size"].Value = oFillRecord.Get(12);
                oRow.Cells["Contract Name"].Value = oFillRecord.Get(44);

                oRow.Cells["Exchange"].Value = oFillRecord.Get(8);
                // The price comes from the caller, not from the stored record.
                oRow.Cells["Fill Price"].Value = sPrice;
                // Any side value other than "B" is shown as Sell.
                if (oFillRecord.Get(31) == "B")
                {
                    oRow.Cells["Buy/Sell"].Value = "Buy";
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                    // The bool kept in Tag is what UpdateSettings reads to pick the row color
                    // again after the colors change.
                    oRow.Tag = true;
                }
                else
                {
                    oRow.Cells["Buy/Sell"].Value = "Sell";
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                    oRow.Tag = false;
                }
                // The new row is committed first and then left unselected, so arriving fills do
                // not disturb the user's selection.
                oRow.EndEdit();
                oRow.IsSelected = false;
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        public static void UpdateSettingsS()
        {
            try
            {
                // Same null case as UpdateFillAltert: with no open window the call throws and is
                // only logged.
                PRI_oInstance.UpdateSettings();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        public void UpdateSettings()
        {
            try
            {
                for (int iLoop = 0; iLoop < PRI_oGrid.DataRows.Count; iLoop++)
                {
                    // The cast relies on every row having been added by UpdateAltert, which always
                    // sets Tag to true or false.
                    if ((bool)PRI_oGrid.DataRows[iLoop].Tag)
                    {
                        PRI_oGrid.DataRows[iLoop].ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                    }
                    else
                    {
                        PRI_oGrid.DataRows[iLoop].ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                    }
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        #endregion

        #region -Initialisation


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Clearing the shared reference first lets IsAlertAlive report false and lets the
                // next ShowFillAlertTrap build a new window.
                PRI_oInstance = null;
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
                // Base disposal still runs when the cleanup above throws.
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oGrid = new GridEx();
            this.PRI_oMnu = new ContextMenu();
            this.PRI_oMnuDelete = new MenuItemEx();
            this.PRI_oMnuClear = new MenuItemEx();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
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
            this.PRI_oGrid.HzLineOffset = 0;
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
            this.PRI_oGrid.VtLineOffset = 0;
            this.PRI_oMnu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.PRI_oMnuDelete,
                                                                                     this.PRI_oMnuClear});
            this.PRI_oMnuDelete.Index = 0;
            this.PRI_oMnuDelete.Text = "Delete";
            this.PRI_oMnuDelete.Click += new EventHandler(this.MnuDeleteClick);
            this.PRI_oMnuClear.Index = 1;
            this.PRI_oMnuClear.Text = "Clear All";
            this.PRI_oMnuClear.Click += new EventHandler(this.MnuClearClick);
            //
            // FillAlertTrap
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(766, 241);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.Name = "FillAlertTrap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fill Alert Trapper";
            this.Load += new System.EventHandler(this.FrmLoad);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();
        }

        #endregion

        #endregion

        #region Xceed Initialisation
        private void InitEvents()
        {
            try
            {
                #region Grid
                // These settings replace the single-select mode set by the designer, so several
                // rows can be selected and deleted at once.
                PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
                PRI_oGrid.DataRowTemplate.MinHeight = 18;
                // FixedHeaderRows[0] and the template cells used below exist only after InitGrid
                // has added its header row and columns, which is why CommonInit calls InitGrid
                // first.
                PRI_oGrid.FixedHeaderRows[0].Height = 18;
                PRI_oGrid.RowSelectorPane.Visible = false;
                PRI_oGrid.GridLineBackColor = Color.Transparent;
                PRI_oGrid.GridLineColor = Color.DimGray;
                PRI_oGrid.ReadOnly = true;
                PRI_oGrid.HideSelection = true;

                // Handlers are attached to the template cells, so every data row created later
                // from the template gets the right-click behavior.
                foreach (Cell oCell in PRI_oGrid.DataRowTemplate.Cells)
                    oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oCell_MouseDown);

                PRI_oGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Gd_MouseDown);

                // Two separate bitmaps are loaded from the same embedded resource, one for the
                // grid background and one for the row template.
                PRI_oGrid.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.png"));
                PRI_oGrid.DataRowTemplate.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.png"));
                PRI_oGrid.BackgroundImageStyle = ImageStyle.Fill;
                PRI_oGrid.DataRowTemplate.BackgroundImageStyle = ImageStyle.Fill;

                // If the first header row is not a CellRow, the cast yields null and the loop
                // throws; the catch then skips Init and adding the grid to Controls.
                CellRow oManagerRow = PRI_oGrid.FixedHeaderRows[0] as CellRow;
                foreach (Cell oCell in oManagerRow.Cells)
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;

                PRI_oGrid.Init();
                Controls.Add(PRI_oGrid);
                #endregion
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        private void InitGrid()
        {
            try
            {
                #region Header and MgrRow
                // The header row is added before the columns are defined.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // The column name includes the time-zone text while BaseText and AdditionalText
                // keep its two parts apart.
                ColumnEx oCol = new ColumnEx("Date/Time" + StringTable.TIMEZONE);
                oCol.BaseText = "Date/Time";
                oCol.AdditionalText = StringTable.TIMEZONE;
                oCol.Width = 125;
                oCol.DataComparer = new CompareDatePNL();
                // The date column sorts newest first using its own date comparer.
                oCol.SortDirection = SortDirection.Descending;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Id");
                oCol.Width = 194;
                // The Tag holds the same record index that UpdateAltert reads for this column.
                oCol.Tag = 28;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Order Number");
                oCol.Width = 91;
                oCol.Tag = 16;
                // The numeric comparers make Order Number, Fill Size and Fill Price sort by value
                // instead of as text.
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Buy/Sell");
                oCol.Width = 56;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Size");
                oCol.Width = 48;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Contract Name");
                oCol.Width = 110;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange");
                oCol.Width = 56;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Price");
                oCol.Width = 66;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oCol);

                #endregion
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }
        #endregion

        #region -Events
        private void FrmLoad(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Runs on the first Load of each window instance, so the columns are built only
                // once per instance.
                CommonInit();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }
        #endregion

        #region -Methods
        /// <summary>
        /// This function do the common initialisation part of form like grid layout
        /// </summary>
        private void CommonInit()
        {
            try
            {
                InitGrid();
                InitEvents();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Clear all the fills
        /// </summary>
        public void Clear()
        {
            try
            {
                // Removes every data row, whether or not it is selected.
                PRI_oGrid.DataRows.Clear();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        public void ClearSelected()
        {
            try
            {
                // The decrement and increment cancel out, so iLoop stays 0 and each pass removes
                // SelectedRows[0]; the loop ends only when the selected count reaches zero, and an
                // empty selection removes nothing.
                for (int iLoop = 0; iLoop < PRI_oGrid.SelectedRows.Count; iLoop--, iLoop++)
                    PRI_oGrid.SelectedRows[iLoop].Remove();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Clear all the fills
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuClearClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                Clear();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        private void MnuDeleteClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                ClearSelected();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// The context menu text is localized before the base class applies the rest of the
        /// language change.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeMenu(PRI_oMnu);
                base.OnSelectLanguage();
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // remove the contents of the grid cell caught on the delete key
                if (oKeyData == Keys.Delete)
                {
                    // Delete is handled only while the grid has focus; otherwise it falls through
                    // to the base processing.
                    if (PRI_oGrid.Focused == true)
                    {
                        ClearSelected();
                        return true;
                    }
                }
                else if (oKeyData == Keys.F5)
                {
                    // F5 always reports the key as handled, since TryClearSelection returns true
                    // even when it fails.
                    return TryClearSelection();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
                // On an exception the key is treated as handled, so it is not passed on to the
                // base class.
                return true;
            }
        }

        #endregion

        #region -Events

        /// <summary>
        /// Right-clicking a data cell offers both Delete and Clear All for the clicked row.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // let us take care of right click
                if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Right)
                {
                    Cell oCell = oSender as Cell;
                    Row oRow = oCell.ParentRow;
                    PRI_oMnuDelete.Visible = true;


                    // An unselected row replaces the whole selection, so Delete acts on the row
                    // that was clicked; a row that is already selected keeps the existing
                    // multi-row selection.
                    if (oRow.IsSelected == false)
                    {
                        PRI_oGrid.SelectedRows.Clear();
                        PRI_oGrid.SelectedRows.Add(oRow);
                        PRI_oGrid.CurrentRow = oRow;
                    }

                    PRI_oMnu.Show(PRI_oGrid, PRI_oGrid.PointToClient(MousePosition));
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        /// <summary>
        /// Clicks on the grid surface hide Delete, leaving only Clear All, because there may be no
        /// row under the pointer.
        /// </summary>
        private void Gd_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // let us take care of left and right clicks
                if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Right)
                {
                    PRI_oMnuDelete.Visible = false;
                    PRI_oMnu.Show(PRI_oGrid, PRI_oGrid.PointToClient(MousePosition));
                }
                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left && PRI_oGrid.SelectedRows.Count > 0)
                {
                    // A single left click while rows are selected drops the selection.
                    TryClearSelection();
                }
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
            }
        }

        private bool TryClearSelection()
        {
            try
            {
                // The selection, current cell and current row are all cleared and the grid is
                // redrawn so that no highlight remains.
                PRI_oGrid.SelectedRows.Clear();
                PRI_oGrid.CurrentCell = null;
                PRI_oGrid.CurrentRow = null;
                PRI_oGrid.Update();
                PRI_oGrid.UpdateRectangles();
                return true;
            }
            catch (Exception oException_p)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException_p);
                // Returns true even on failure, which ProcessCmdKey passes back as the F5 result.
                return true;
            }
        }

        #endregion
    }
}
