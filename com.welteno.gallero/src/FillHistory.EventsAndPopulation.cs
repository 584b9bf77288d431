/*
 * Builds and styles the fill-history form's two grids, the main account grid and a one-row IB
 * grid, and fills them from the application's account and IB stores. InitEvents creates both
 * grids, hooks their column, cell and row events, applies header defaults and adds the single IB
 * row that doPopulateIB later overwrites. Filter lists built by InitiateFilter or GetInitialFilter
 * are passed to the account store, and every key it returns goes through AddNewAccount. The
 * populate methods share PRI_oGrid, PRI_oTagList, PRI_oTagListFill, PRI_oAccounts and
 * PRI_sSvAccKey, which they clear or consume in a fixed order. Every method catches its own
 * exceptions and sends them to the common log, so a failure stops only the rest of that method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


using System.Xml.Xsl;
using System.Management;
//Omne Stuff
using com.prideren.omne.ose;

using Xceed.Grid;
using System.Configuration.Install;
using com.prideren.omne.priceformat;

namespace com.welteno.gallero
{
    public partial class FillHistory :SavableForm, RqCb,IUpdateSettings,INotification, ISavable
    {
        #region form constructor
        private void InitEvents()
        {
            try
            {
                // Columns are upgraded first, and the row template is replaced before Init() is
                // called on the main grid.
                UpgradeColumns();
                this.PRI_oGrid.DataRowTemplate = new CustomDataRow();
                this.PRI_oGrid.FirstVisibleRowChanged += new EventHandler(this.GdFirstVisibleRowChanged);
                this.PRI_oGrid.Init();

                // Each main-grid column reports width, visible-index, visibility and
                // sort-direction changes to this form, so user layout changes reach the column
                // handlers.
                foreach (Xceed.Grid.Column oColumn in PRI_oGrid.Columns)
                {
                    oColumn.WidthChanged += new EventHandler(this.oColumn_WidthChanged);
                    oColumn.VisibleIndexChanged += new EventHandler(this.oColumn_VisibleIndexChanged);
                    oColumn.VisibleChanged += new EventHandler(this.oColumn_VisibleChanged);
                    oColumn.SortDirectionChanged += new EventHandler(this.oColumn_SortDirectionChanged);
                }
                this.PRI_oGrid.FirstVisibleColumnChanged += new EventHandler(this.Gd_FirstVisibleColumnChanged);
                this.PRI_oGrid.Click += new EventHandler(this.Gd_Click);
                this.PRI_oGrid.CurrentRowChanged += new EventHandler(this.GdCurrentRowChanged);
                // The grid is placed in its panel before StylizeGrid runs, and the grid lines are
                // then made transparent on top of the styling.
                PRI_oPnlGrid.Controls.Add(this.PRI_oGrid);
                StylizeGrid(this.PRI_oGrid);
                this.PRI_oGrid.GridLineBackColor = Color.Transparent;
                this.PRI_oGrid.GridLineColor = Color.Transparent;

                // The IB grid is set up the same way but its rows are fixed at 17 pixels and
                // cannot be selected, which matches the 17-pixel width MarkAsImageColumn gives the
                // "Pull All" icon column.
                this.PRI_oGdIB.Init();
                PRI_oPnlIB.Controls.Add(this.PRI_oGdIB);
                this.PRI_oGdIB.DataRowTemplate.CanBeSelected = false;
                this.PRI_oGdIB.DataRowTemplate.MinHeight = 17;
                MarkAsImageColumn(this.PRI_oGdIB, "Pull All");
                foreach (Column oColumn in PRI_oGdIB.Columns)
                    oColumn.CanBeSorted = false;
                // Only template cells are changed here, so every IB row created later through
                // AddIBRow inherits centring and the MouseDown hook.
                foreach (Xceed.Grid.DataCell oCell in PRI_oGdIB.DataRowTemplate.Cells)
                {
                    oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oCellIB_MouseDown);
                }

                // The order matters: headers are set up first, then the single IB row that
                // doPopulateIB writes into is added, and then the "Account" column is moved to the
                // front.
                ChangeDefaults();
                AssignDataPos();
                AddIBRow();
                SetAnchor("Account");
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }

        }

        /// <summary>
        /// Sets the picker to midnight of today; iAddHours plays no part in the value.
        /// </summary>
        private void InitDtp(TimeControlDate oDtp, int iAddHours = 0)
        {
            try
            {
                oDtp.Dtp.Value = DateTime.Now.Date;

            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }

        }
        /// <summary>
        /// Switches the picker to a fixed yyyy-MM-dd display, hooks its wheel handler and sets
        /// today's date, then sends two window messages, in that order, straight to the picker's
        /// handle.
        /// </summary>
        private void InitDtp2(TimeControlDate oDtp)
        {
            try
            {
                oDtp.Dtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                oDtp.Dtp.CustomFormat = "yyyy-MM-dd";
                oDtp.Dtp.MouseWheel += new MouseEventHandler(DtMouseWheel);

                oDtp.Dtp.Value = DateTime.Now.Date;

                SendMessage(oDtp.Dtp.Handle, 0x201, 0, "");
                SendMessage(oDtp.Dtp.Handle, 0x202, 0, "");
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        /// <summary>
        /// Sends two Right-arrow keystrokes to whichever control has focus; on a date picker each
        /// one moves the highlighted part one place along, so from the year of yyyy-MM-dd it would
        /// reach the day.
        /// </summary>
        private void DtGotFocus(Object oSender, EventArgs oArgs)
        {
            try
            {
                SendKeys.Send("{RIGHT}");
                SendKeys.Send("{RIGHT}");
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }

        }

        private void DtMouseWheel(object oSender, MouseEventArgs oArgs)
        {
        }
        /// <summary>
        /// Any click on the main grid drops every selection, so selection only comes from code such
        /// as the saved-row restore in the populate methods.
        /// </summary>
        private void Gd_Click(Object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oGrid.ClearAllSelection();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        /// <summary>
        /// Paints the summary row selector with the same 37,37,37 colour that StylizeGrid gives the
        /// data cells, so the selector blends with the rows.
        /// </summary>
        private void RowSelectorSummary_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(37, 37, 37)), oArgs.ClientRectangle);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #region oMcell_paint
        /// <summary>
        /// The header cell's Tag is the hover flag: MouseEnter sets it to true, MouseLeave clears
        /// it to null, and oMCell_Paint tests only whether it is non-null.
        /// </summary>
        private void oMCell_MouseLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                ((oSender as ColumnManagerCell).Tag) = null;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        private void oMCell_MouseEnter(Object oSender, EventArgs oArgs)
        {
            try
            {
                ((oSender as ColumnManagerCell).Tag) = true;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Draws a header cell as a vertical red gradient, then its own text with its own font,
        /// colour and string format; while the mouse is over it, thin yellow edges are added.
        /// </summary>
        private void oMCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                ColumnManagerCell oMCell = oSender as ColumnManagerCell;

                LinearGradientBrush oBrush = new LinearGradientBrush(oArgs.ClientRectangle, Color.FromArgb(255, 202, 0, 0), Color.FromArgb(255, 51, 0, 0), 90f, false);
                oArgs.Graphics.FillRectangle(oBrush, oArgs.ClientRectangle);
                System.Drawing.Pen oPen = new Pen(Color.FromArgb(255, 101, 0, 0));

                oArgs.Graphics.DrawString(oMCell.GetTextToPaint(), oMCell.Font, new SolidBrush(oMCell.ForeColor), oArgs.ClientRectangle, oMCell.GetStringFormatToPaint());
                if ((oSender as ColumnManagerCell).Tag != null)
                {
                    // The edge stripes start one third of the way down; for a cell 30 pixels high
                    // that is y = 10, and each stripe is 1 pixel wide, fading from transparent at
                    // the top to yellow.
                    int iTopBtmHeight = (int)(oArgs.ClientRectangle.Height / 3.0);
                    Rectangle oTopLeft = new Rectangle(0, iTopBtmHeight, 1, oArgs.ClientRectangle.Height);
                    LinearGradientBrush oBrush2 = new LinearGradientBrush(oTopLeft, Color.Transparent, Color.Yellow, 90f, false);
                    oArgs.Graphics.FillRectangle(oBrush2, oTopLeft);
                    // The right stripe sits in the last pixel column (Width - 1), so a 100-pixel
                    // cell gets stripes at x = 0 and x = 99.
                    Rectangle oTopRight = new Rectangle(oArgs.ClientRectangle.Width - 1,
                        iTopBtmHeight, 1, oArgs.ClientRectangle.Height);

                    oBrush2 = new LinearGradientBrush(oTopRight, Color.Transparent, Color.Yellow, 90f, false);
                    oArgs.Graphics.FillRectangle(oBrush2, oTopRight);
                }

            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        /// <summary>
        /// Styles a GridEx: black background, white text, 22-pixel rows that cannot be selected,
        /// both drawn line flags off, and every template cell given the dark cell colour plus the
        /// oCell_Paint and oCell_MouseDown hooks.
        /// </summary>
        private void StylizeGrid(GridEx oGd)
        {
            try
            {
                oGd.BackColor = Color.Black;
                oGd.DataRowTemplate.ForeColor = Color.White;
                oGd.VtLine = false;
                oGd.HzLine = false;

                oGd.DataRowTemplate.MinHeight = 22;
                oGd.DataRowTemplate.ForeColor = Color.White;
                oGd.DataRowTemplate.CanBeSelected = false;
                foreach (DataCell oCell in oGd.DataRowTemplate.Cells)
                {
                    oCell.BackColor = System.Drawing.Color.FromArgb(37, 37, 37);
                    oCell.Paint += new Xceed.Grid.GridPaintEventHandler(this.oCell_Paint);

                    oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oCell_MouseDown);
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        /// <summary>
        /// Overload for detail grids, with no custom cell painting; the first header row is made 29
        /// pixels high and aligned bottom-centre, but only when the detail has a header row and it
        /// is a ColumnManagerRow.
        /// </summary>
        private void StylizeGrid(DetailEx oGd)
        {
            try
            {
                oGd.BackColor = Color.Black;
                oGd.DataRowTemplate.ForeColor = Color.White;


                oGd.DataRowTemplate.MinHeight = 22;
                oGd.DataRowTemplate.ForeColor = Color.White;
                oGd.DataRowTemplate.CanBeSelected = false;

                if (oGd.HeaderRows.Count > 0)
                {
                    Xceed.Grid.ColumnManagerRow oRow = oGd.HeaderRows[0] as Xceed.Grid.ColumnManagerRow;
                    oRow.MinHeight = 29;
                    foreach (ColumnManagerCell oCell in oRow.Cells)
                    {
                        oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                        oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    }
                }

                foreach (DataCell oCell in oGd.DataRowTemplate.Cells)
                {
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oCell_MouseDown);
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #region oCell_paint
        /// <summary>
        /// Draws grid lines only in the cell of the first visible column, using the owning GridEx's
        /// HzLine/VtLine flags and colours; StylizeGrid turns both flags off, so nothing is drawn
        /// unless they are turned on again.
        /// </summary>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;
                GridEx oGrid = (oCell.GridControl as GridEx);
                if (oCell.ParentColumn.VisibleIndex == 0)
                {
                    // The horizontal line is a 1-pixel band at the bottom edge; for a 22-pixel row
                    // it starts at y = 21.
                    if (oGrid.HzLine == true)
                    {
                        SolidBrush oBrush = new SolidBrush(oGrid.HzColor);
                        oArgs.Graphics.FillRectangle(oBrush, 0, oArgs.ClientRectangle.Height - 1,
                            oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height);
                    }
                }

                // Every column other than the first visible one stops here, so the vertical line
                // is only ever drawn on the left edge of the first column.
                if (oCell.ParentColumn.VisibleIndex != 0) return;
                if (oGrid.VtLine == true)
                {
                    SolidBrush oBrush = new SolidBrush(oGrid.VtColor);
                    oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height + 4);
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion
        #region paint row selector
        /// <summary>
        /// Fills the whole selector with the grid background, drawing 2 pixels past every edge so
        /// no border shows, and draws a marker only for the current row.
        /// </summary>
        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                RowSelector oRS = oSender as RowSelector;
                Xceed.Grid.CellRow oRow = oRS.Row as CellRow;
                Brush oBrush = new SolidBrush(PRI_oGrid.BackColor);
                Rectangle oRect = new Rectangle(-2, -2, oArgs.ClientRectangle.Width + 2, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);

                if (oRow.IsCurrent)
                {
                    // The gradient brush covers the left half of the selector, and
                    // SetSigmaBellShape reshapes its yellow-to-background blend into a bell curve
                    // centred halfway down.
                    oRect = new System.Drawing.Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
                    LinearGradientBrush oBrush2 = new LinearGradientBrush(oRect, Color.Yellow, PRI_oGrid.BackColor, 90f);
                    oBrush2.SetSigmaBellShape(0.5f, 0.5f);

                    // The marker is a right-pointing triangle; for a 20 by 22 selector its points
                    // are (2,2), (14,11) and (2,20).
                    oArgs.Graphics.FillPolygon(oBrush2, new Point[] { new Point(2, 2), 
                        new Point(oArgs.ClientRectangle.Width- 6, (int)oArgs.ClientRectangle.Height/2),
                         new Point(2, oArgs.ClientRectangle.Height- 2)});
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Covers the selector with its own grid's background colour, and draws no current-row
        /// marker, so the selector column looks empty.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                RowSelector oRS = oSender as RowSelector;
                GridControl oGrid = oRS.GridControl;
                Brush oBrush = new SolidBrush(oGrid.BackColor);

                Rectangle oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);

            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        #endregion
        private void oRow_BackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Xceed.Grid.CellRow oRow = oSender as Xceed.Grid.CellRow;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Moves the named column to the visible index of the grid's current first visible column,
        /// putting it leftmost; nothing moves when no column is visible.
        /// </summary>
        private void SetAnchor(string sFieldName)
        {
            try
            {
                ColumnEx oPrev = (PRI_oGrid.Columns[sFieldName] as ColumnEx);
                if (PRI_oGrid.FirstVisibleColumn != null) oPrev.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        /// <summary>
        /// Whenever the first visible column changes, the column at index 0 of the Columns
        /// collection is moved back to the front, but only while it is visible.
        /// </summary>
        private void Gd_FirstVisibleColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Column oAnchor = PRI_oGrid.Columns[0];
                if (PRI_oGrid.FirstVisibleColumn == null) return;
                if (oAnchor.Visible == true)
                {
                    oAnchor.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        /// <summary>
        /// Adds the one IB data row and commits it; doPopulateIB always writes into DataRows[0], so
        /// this row must exist before it runs.
        /// </summary>
        private void AddIBRow()
        {
            try
            {
                Xceed.Grid.DataRow oRow = PRI_oGdIB.DataRows.AddNew();
                oRow.EndEdit();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #region MarkAsImageColumn
        /// <summary>
        /// Turns a column into a fixed 17-pixel icon column with no title, sorting or grouping; the
        /// template cell shows the first image of PRI_oIm and a click on it runs BnPullIBClick.
        /// </summary>
        private void MarkAsImageColumn(GridEx oGd, string sFieldName)
        {
            try
            {
                Xceed.Grid.Column oColumn = oGd.Columns[sFieldName];
                oColumn.CanBeSorted = false;
                oColumn.Title = string.Empty;
                oColumn.MaxWidth = 17;
                oColumn.MinWidth = 17;
                oColumn.CanBeGrouped = false;
                oGd.DataRowTemplate.Cells[sFieldName].BackgroundImage = PRI_oIm.Images[0];
                oGd.DataRowTemplate.Cells[sFieldName].Click += new EventHandler(BnPullIBClick);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        private void ChangeDefaults()
        {
            try
            {
                // Header height is forced to 32 only when no saved settings exist, so a saved
                // layout keeps its own height.
                if (PRI_bIsSvSDataExists == false)
                {
                    (PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow).Height = 32;
                }
                // Only when the Fill Time rename works are the base text and the time-zone suffix
                // stored apart on the ColumnEx.
                if (MainFrame.ChangeColumnName(PRI_oGrid, "Fill Time", "Fill Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColumn = (PRI_oGrid.Columns["Fill Time"] as ColumnEx);
                    oColumn.BaseText = "Fill Time";
                    oColumn.AdditionalText = StringTable.TIMEZONE;
                }


                // Header cells of both the main and IB grids are aligned bottom-centre; this
                // assumes each grid's first fixed header row is a ColumnManagerRow, and otherwise
                // the loop throws and the rest is logged.
                ColumnManagerRow oRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;

                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }

                oRow = PRI_oGdIB.FixedHeaderRows[0] as ColumnManagerRow;
                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }

            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        #endregion

        #region create Data Row
        /// <summary>
        /// Only centres the row vertically; it hooks no events.
        /// </summary>
        private void ApplyEvents(Xceed.Grid.CellRow oRow)
        {
            try
            {

                oRow.VerticalAlignment = VerticalAlignment.Center;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
        /// <summary>
        /// Centres the row vertically and hooks oCell_MouseDown on each cell; with bFill the cells
        /// are also centred horizontally.
        /// </summary>
        private void ApplyEventsDetail(Xceed.Grid.CellRow oRow, bool bFill = false)
        {
            try
            {

                oRow.VerticalAlignment = VerticalAlignment.Center;
                foreach (Cell oCell in oRow.Cells)
                {
                    oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oCell_MouseDown);
                    if (bFill == true)
                    {
                        oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }


        #endregion
        #region store action
        private void SetDefaultAlgorithm()
        {
            try
            {

                // The combo text and PRI_oRiskAlgorithm are set together so the displayed choice
                // and the stored algorithm agree.
                PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
                PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
            }
            catch (Exception exp)
            {

                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }



        #endregion

        #region Filter
        /// <summary>
        /// Rebuilds PRI_oFilter in place with exactly two string filters: the login's FCM id at
        /// position 4 and PRI_sIBID at position 6, each with both compare values set to that same
        /// id.
        /// </summary>
        private void InitiateFilter()
        {
            try
            {
                PRI_oFilter.Clear();
                StringFilter oTempFilter = new StringFilter();
                StringFilter oTempFilter2 = new StringFilter();


                CompareValues oValue = new CompareValues();
                oValue.PUB_oValue1 = AppMain.PUB_oLoginDetails.sFCMID;
                oValue.PUB_oValue2 = AppMain.PUB_oLoginDetails.sFCMID;
                oTempFilter.Add(oValue);
                oTempFilter.setPosition(4);
                PRI_oFilter.Add(oTempFilter);

                oValue = new CompareValues();
                oValue.PUB_oValue1 = PRI_sIBID;
                oValue.PUB_oValue2 = PRI_sIBID;
                oTempFilter2.Add(oValue);
                oTempFilter2.setPosition(6);
                PRI_oFilter.Add(oTempFilter2);


            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Builds the same two filters as InitiateFilter into a new list and leaves PRI_oFilter
        /// alone; on an exception it logs and returns null.
        /// </summary>
        private ArrayList GetInitialFilter()
        {
            try
            {
                ArrayList ofilter = new ArrayList();
                StringFilter oTempFilter = new StringFilter();
                StringFilter oTempFilter2 = new StringFilter();

                CompareValues oValue = new CompareValues();
                oValue.PUB_oValue1 = AppMain.PUB_oLoginDetails.sFCMID;
                oValue.PUB_oValue2 = AppMain.PUB_oLoginDetails.sFCMID;
                oTempFilter.Add(oValue);
                oTempFilter.setPosition(4);
                ofilter.Add(oTempFilter);

                oValue = new CompareValues();
                oValue.PUB_oValue1 = PRI_sIBID;
                oValue.PUB_oValue2 = PRI_sIBID;
                oTempFilter2.Add(oValue);
                oTempFilter2.setPosition(6);
                ofilter.Add(oTempFilter2);

                return ofilter;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
                return null;
            }
        }
        #endregion
        #region populate With Filter

        /// <summary>
        /// Refreshes the single IB row from the IB store; it returns without change when the grid
        /// has no handle yet, no IB key is set, or the store has no record for the key.
        /// </summary>
        private void doPopulateIB()
        {
            try
            {
                if (PRI_oGdIB.IsHandleCreated == false)
                    return;
                if (PRI_sIBKey == null)
                    return;
                IBRecord oIB;
                if (AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIB) == false)
                    return;

                string sKey = PRI_sIBKey;
                Xceed.Grid.DataRow oRow = PRI_oGdIB.DataRows[0];
                PopulateRowIB(sKey, oIB, oRow, true);
                // After the cells are written the row is tagged with the IB key and EndEdit
                // commits the edit.
                oRow.Tag = sKey;
                oRow.EndEdit();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Each IB-grid column's Tag holds an int data position: -1 columns are skipped, and when
        /// bNew is false positions 0 and 1 are skipped too, so those two are filled only on a first
        /// fill.
        /// </summary>
        private void PopulateRowIB(string sKey, IBRecord oIB, Xceed.Grid.CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGdIB.IsDisposed == true) return;
                int iPosition;
                string sFieldName;
                string sPrevData;
                for (int x = 0; x < PRI_oGdIB.Columns.Count; x++)
                {
                    iPosition = (int)PRI_oGdIB.Columns[x].Tag;
                    if (iPosition == -1) continue;
                    if (bNew == false && (iPosition == 0 || iPosition == 1))
                        continue;
                    Cell oCell = oRow.Cells[x];
                    sFieldName = oCell.FieldName;
                    sPrevData = GetColumnDataIB(oIB, sFieldName, sKey, iPosition);
                    // A cell is written only when its text differs from the new text, so unchanged
                    // values cause no cell update.
                    if (sPrevData != (string)oCell.Value)
                    {
                        oCell.Value = sPrevData;
                    }
                }

            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Returns the record's value at iPosition, or an empty string when the position is -1 or
        /// the value is empty; position 4 is shown through GetDisplayLimitsFlag instead of as
        /// stored.
        /// </summary>
        private string GetColumnDataIB(IBRecord oIB, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sData = string.Empty;
                string sPrint = string.Empty;
                if (iPosition != -1)
                {
                    sData = oIB.Get(iPosition);
                    if (sData.Length != 0)
                    {
                        if (iPosition == 4)
                        {
                            sPrint = GetDisplayLimitsFlag(sData);
                        }
                        else
                        {
                            sPrint = sData;
                        }
                    }
                }

                return sPrint;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
                return string.Empty;
            }
        }


        /// <summary>
        /// Unlike doPopulate it clears nothing: it runs PRI_oFilter through the store and calls
        /// AddNewAccount only for keys not already in PRI_oTagList.
        /// </summary>
        private void doPopulateInactive()
        {

            try
            {
                if (PRI_oFilter.Count == 0 || PRI_sIBID == null) return;
                List<string> oStoreKey;
                AppMain.PUB_oAccountStore.FilterData(PRI_oFilter, out oStoreKey, PRI_oFilterKw);
                for (int x = 0; x < oStoreKey.Count; x++)
                {
                    if (PRI_oTagList.ContainsKey(oStoreKey[x]) == false)
                    {
                        AddNewAccount(oStoreKey[x]);
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }


        /// <summary>
        /// Full rebuild: rows, both tag lists, the account list and the text boxes are cleared
        /// first, so returning early for an empty filter or missing IB id leaves an empty grid.
        /// </summary>
        private void doPopulate()
        {

            try
            {
                PRI_oGrid.DataRows.Clear();
                PRI_oTagList.Clear();
                PRI_oTagListFill.Clear();
                PRI_oAccounts.Clear();
                ResetAllTextBoxes();

                Xceed.Grid.DataRow oRow;
                if (PRI_oFilter.Count == 0 || PRI_sIBID == null) return;
                List<string> oStoreKey;

                System.Collections.ArrayList ar;
                // A trader with no account filter gets the two-entry initial filter; every other
                // case uses PRI_oFilter as it stands.
                if (PRI_bTrader)
                {
                    if (!IsAccountFilterSet())
                    {
                        PRI_oLblFilterAcc.Text = "Showing all accounts";
                        ar = GetInitialFilter();
                    }
                    else
                    {
                        PRI_oLblFilterAcc.Text = "Showing specified accounts";
                        ar = PRI_oFilter;
                    }

                }
                else
                {
                    ar = PRI_oFilter;
                }

                // The main frame decides whether only active accounts are asked for.
                if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                {
                    AppMain.PUB_oAccountStore.FilterDataActive(ar, out oStoreKey, PRI_oFilterKw);
                }
                else
                {
                    AppMain.PUB_oAccountStore.FilterData(ar, out oStoreKey, PRI_oFilterKw);
                }
                // Keys are listed only when at least three filters are set or the user type is
                // "3"; the two-entry initial filter alone, for example, lists nothing for any
                // other user type.
                if (ar.Count >= 3 || AppMain.PUB_oLoginDetails.sUserType == "3")
                {
                    for (int x = 0; x < oStoreKey.Count; x++)
                    {
                        AddNewAccount(oStoreKey[x]);
                    }
                }


                // Restores a saved selection once: when its row is found it becomes current,
                // selected and scrolled to the top, and PRI_sSvAccKey is cleared so later rebuilds
                // do not select it again.
                if ((object)PRI_sSvAccKey != null)
                {
                    if (PRI_oTagList.ContainsKey(PRI_sSvAccKey))
                    {
                        if ((oRow = PRI_oTagList[PRI_sSvAccKey]) != null)
                        {
                            PRI_sSvAccKey = null;
                            PRI_oGrid.CurrentRow = oRow;
                            PRI_oGrid.SelectedRows.Clear();
                            PRI_oGrid.SelectedRows.Add(oRow);
                            oRow.BringIntoView();
                            PRI_oGrid.FirstVisibleRow = oRow;
                        }
                    }
                }
                // An exception from HandleBringIntoView is dropped here without logging, so the
                // rebuilt rows stay as they are.
                try
                {
                    HandleBringIntoView();
                }
                catch { }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Same rebuild as doPopulate but it always uses PRI_oFilter, takes the hide-inactive
        /// choice from the global options and leaves the text boxes alone.
        /// </summary>
        private void doPopulateFilter()
        {

            try
            {
                PRI_oGrid.DataRows.Clear();
                PRI_oTagList.Clear();
                PRI_oTagListFill.Clear();
                PRI_oAccounts.Clear();

                Xceed.Grid.DataRow oRow;
                if (PRI_oFilter.Count == 0 || PRI_sIBID == null) return;
                List<string> oStoreKey;



                if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                {
                    AppMain.PUB_oAccountStore.FilterDataActive(PRI_oFilter, out oStoreKey, PRI_oFilterKw);
                }
                else
                {
                    AppMain.PUB_oAccountStore.FilterData(PRI_oFilter, out oStoreKey, PRI_oFilterKw);
                }
                // As in doPopulate, accounts are listed only when at least three filters are set,
                // with no user-type exception here.
                if (PRI_oFilter.Count >= 3)
                {
                    for (int x = 0; x < oStoreKey.Count; x++)
                    {
                        AddNewAccount(oStoreKey[x]);
                    }
                }




                if ((object)PRI_sSvAccKey != null)
                {
                    if (PRI_oTagList.ContainsKey(PRI_sSvAccKey))
                    {
                        if ((oRow = PRI_oTagList[PRI_sSvAccKey]) != null)
                        {
                            PRI_sSvAccKey = null;
                            PRI_oGrid.CurrentRow = oRow;
                            PRI_oGrid.SelectedRows.Clear();
                            PRI_oGrid.SelectedRows.Add(oRow);
                            oRow.BringIntoView();
                            PRI_oGrid.FirstVisibleRow = oRow;
                        }
                    }
                }
                try
                {
                    HandleBringIntoView();
                }
                catch { }
            }

            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the store's RMS-active keys, ignoring PRI_oFilter and the IB id;
        /// unlike the other rebuilds, an exception from HandleBringIntoView here goes to the log.
        /// </summary>
        private void doPopulateRMSActive()
        {
            try
            {
                PRI_oGrid.DataRows.Clear();
                PRI_oTagList.Clear();
                PRI_oTagListFill.Clear();
                PRI_oAccounts.Clear();
                ResetAllTextBoxes();

                Xceed.Grid.DataRow oRow;
                string[] oRMSKeys = AppMain.PUB_oAccountStore.GetRMSActiveKeys();
                for (int x = 0; x < oRMSKeys.Length; x++)
                {
                    AddNewAccount(oRMSKeys[x]);
                }
                if ((object)PRI_sSvAccKey != null)
                {
                    if (PRI_oTagList.ContainsKey(PRI_sSvAccKey))
                    {
                        if ((oRow = PRI_oTagList[PRI_sSvAccKey]) != null)
                        {
                            PRI_sSvAccKey = null;
                            PRI_oGrid.CurrentRow = oRow;
                            PRI_oGrid.SelectedRows.Clear();
                            PRI_oGrid.SelectedRows.Add(oRow);
                            oRow.BringIntoView();
                            PRI_oGrid.FirstVisibleRow = oRow;
                        }
                    }
                }
                HandleBringIntoView();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Calls from other threads are re-run on the grid's UI thread through Invoke, then the
        /// account key and its field 24 value are added to PRI_oAccounts as a KV pair.
        /// </summary>
        private void AddNewAccount(string sAccKey)
        {
            try
            {
                if (PRI_oGrid.InvokeRequired == true)
                { PRI_oGrid.Invoke(new FunctionWrapSArg(AddNewAccount), new Object[] { sAccKey }); return; }
                if (PRI_oGrid.IsHandleCreated == false) return;
                AccountRecord oAc;
                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAc);
                PRI_oAccounts.Add(new KV(sAccKey, oAc.Get(24)));
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }


        }

        #endregion

        /// <summary>
        /// Stores the account data position as the column's Tag, the same int-in-Tag rule
        /// PopulateRowIB reads on the IB grid; iPosPos is not stored.
        /// </summary>
        private void AssignDataPos(string sField, int iAccPos, int iPosPos = -1)
        {
            try
            {
                PRI_oGrid.Columns[sField].Tag = iAccPos;

            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        private void AssignDataPos()
        {
        }
    }

}
