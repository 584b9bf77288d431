 /*
  * Sets up the account and product risk-parameter grids on this form. InitEvents rebuilds columns
  * if needed, adds an editable header row to each grid, attaches cell handlers and editors, then
  * puts the grids in their panels. The account row's "Set Auto Liquidate Criteria" column acts as
  * a painted button. It is shown only while "Auto Liquidate Criteria" holds "Multiple Simultaneous
  * Criteria": CheckALValue records this in that cell's Tag, and the paint, visibility and mouse
  * handlers read the Tag. The edit-left handlers check fields that must be filled together, color
  * offending cells Tomato, and keep PRI_oErrorTags keyed by the value in the row's first cell.
  * Each non-empty method catches and logs its own exceptions.
  */
 using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Net.Mail;
using System.Windows.Forms;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using System.Collections.Generic;
using Xceed.Grid;
using System.Linq.Expressions;

namespace com.welteno.gallero
{
    public partial class EditRiskParam : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
    {
        /// <summary>
        /// Order matters here. Columns must exist before the header row is created, the row must be
        /// in the grid before cells are looked up by field name, and Init runs only after both
        /// header rows are added. The grids go into their panels last.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                UpgradeColumns();

                // Clears the do-not-show marking on the auto liquidate time column of both grids
                // before they are built or rebuilt.
                MainFrame.UnMarkAsDoNotShow(PRI_oGdAccount, "Auto Liquidate Time (HH:mm:ss)", true);
                MainFrame.UnMarkAsDoNotShow(PRI_oGdProduct, "Auto Liquidate Time (HH:mm:ss)", true);

                InitNms();
                SetRowThumb(PRI_oGdAccount);
                SetRowThumb(PRI_oGdProduct);

                // If either grid has no columns, both grids are cleared and rebuilt by InitGrid,
                // even if only one of them was empty.
                if (PRI_oGdAccount.Columns.Count == 0 || PRI_oGdProduct.Columns.Count == 0)
                {
                    PRI_oGdAccount.FixedHeaderRows.Clear();
                    PRI_oGdAccount.Columns.Clear();

                    PRI_oGdProduct.FixedHeaderRows.Clear();
                    PRI_oGdProduct.Columns.Clear();

                    InitGrid();
                }

                // This is the account grid's entry row. The handlers below find it again as
                // HeaderRows[0], so they depend on it being the first header row.
                CellRow oRow = new CustomValueRow();
                oRow.VerticalAlignment = VerticalAlignment.Center;
                PRI_oGdAccount.HeaderRows.Add(oRow);
                ApplyEventsForAccount(oRow);

                // Fills the first cell with the account id when an account key is known. That
                // cell's value is also the key the validation handlers use in PRI_oErrorTags.
                if (!MainFrame.IsEmpty(PRI_sAccKey))
                {
                    oRow.Cells[0].Value = AppMain.GetAccountId(PRI_sAccKey);
                }

                // The "Set" cell takes no typed input. Paint draws its button face, and MouseUp
                // opens the multi-criteria window.
                Cell oCell = oRow.Cells["Set Auto Liquidate Criteria"];
                oCell.Paint += new Xceed.Grid.GridPaintEventHandler(oALSet_Paint);
                oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oALSet_Mousedown);
                oCell.ReadOnlyChanged += new System.EventHandler(oALSet_ReadOnlyChanged);
                oCell.ParentColumn.VisibleChanged += new System.EventHandler(oALSet_VisibleChanged);
                // Clearing both the title and the translated title leaves the button column with a
                // blank header.
                oCell.ParentColumn.Title = string.Empty;
                (oCell.ParentColumn as ColumnEx).TranslatedTitle = null;
                // Starts read-only; oALSet_ReadOnlyChanged puts it back to read-only whenever
                // something turns that off.
                oCell.ReadOnly = true;
                // Hidden until CheckALValue sets the Tag because multiple criteria were chosen.
                oCell.ParentColumn.Visible = false;

                // These two handlers keep the Set column in step with the criteria column's
                // visibility and with its value.
                PRI_oGdAccount.Columns["Auto Liquidate Criteria"].VisibleChanged += new System.EventHandler(oAL_VisibleChanged);
                oRow.Cells["Auto Liquidate Criteria"].ValueChanged += new System.EventHandler(oAL_ValueChanged);
                ApplyPrevilegebyAlgorithm();

                // Must run after the row is added, because it looks up cells of this row by field
                // name.
                SetCellEditors(oRow);

                // Lets GdAccountColumnChanged record the first visible column while the account
                // grid scrolls horizontally.
                PRI_oGdAccount.FirstVisibleColumnChanged += new System.EventHandler(GdAccountColumnChanged);

                PRI_oGdProduct.KeyDown += new KeyEventHandler(Grid_KeyDown);
                
                // The product grid gets an empty entry row only for non-trader users when the grid
                // is writable. ShowHideNewRow later toggles the last header row, which is this
                // one.
                if (!PRI_bTrader && !PRI_oGdProduct.ReadOnly)
                {
                    oRow = new CustomValueRow();
                    PRI_oGdProduct.HeaderRows.Add(oRow);
                    ApplyEventsForProduct(oRow, true);
                    oRow.EndEdit();
                }

                // Turns off horizontal and vertical grid lines on both grids before they are
                // initialised.
                PRI_oGdAccount.HzLine = false;
                PRI_oGdAccount.VtLine = false;
                PRI_oGdProduct.HzLine = false;
                PRI_oGdProduct.VtLine = false;

                PRI_oGdAccount.Init();
                PRI_oGdProduct.Init();

                ChangeDefaults();

                PRI_oPnlAccount.Controls.Add(PRI_oGdAccount);
                PRI_oGdAccount.BringToFront();

                PRI_oPnlProduct.Controls.Add(PRI_oGdProduct);
                PRI_oGdProduct.BringToFront();
            }
            catch (Exception ex)
            {
                // Any exception ends the rest of the setup, so later steps, including adding the
                // grids to their panels, do not run.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Keeps the Set cell read-only. When ReadOnly becomes false it is set back to true. That
        /// raises this event once more with true, and the check then does nothing.
        /// </summary>
        private void oALSet_ReadOnlyChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (!oCell.ReadOnly)
                {
                    oCell.ReadOnly = true;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Makes the Set column's visibility follow the criteria column, but only while the Set
        /// cell's Tag is set. Without the Tag the Set column stays hidden whatever the criteria
        /// column does. Nothing happens while the account grid has no header row.
        /// </summary>
        private void oAL_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Column oColumn = oSender as Column;
                if (PRI_oGdAccount.HeaderRows.Count == 0)
                {
                    return;
                }

                Cell oCell = (PRI_oGdAccount.HeaderRows[0] as CellRow).Cells["Set Auto Liquidate Criteria"];
                if (oCell.Tag == null)
                {
                    return;
                }

                oCell.ParentColumn.Visible = oColumn.Visible;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oALSet_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Column oColumn = oSender as Column;
                if (PRI_oGdAccount.HeaderRows.Count == 0)
                {
                    return;
                }

                Cell oCell = null;
                if (oColumn.Visible)
                {
                    oCell = (PRI_oGdAccount.HeaderRows[0] as CellRow).Cells["Set Auto Liquidate Criteria"];
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Re-evaluates the Set column from the criteria cell's new stored value.
        /// </summary>
        private void oAL_ValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                CheckALValue();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reads the criteria from the account entry row. For "Multiple Simultaneous Criteria" it
        /// sets the Set cell's Tag to true and shows its column; for anything else it clears the
        /// Tag and hides the column. For example, choosing "Loss Limit" clears the Tag, so the
        /// paint and mouse handlers then do nothing.
        /// </summary>
        private void CheckALValue()
        {
            try
            {
                if (PRI_oGdAccount.HeaderRows.Count == 0)
                {
                    return;
                }

                Cell oCell, oSetCell;
                CellRow oRow = PRI_oGdAccount.HeaderRows[0] as CellRow;
                oCell = oRow.Cells["Auto Liquidate Criteria"];
                oSetCell = oRow.Cells["Set Auto Liquidate Criteria"];
                // A null or non-string value gives null here and takes the hide branch.
                if (oCell.Value as string == "Multiple Simultaneous Criteria")
                {
                    oSetCell.Tag = true;
                    oSetCell.ParentColumn.Visible = true;
                }
                else
                {
                    oSetCell.Tag = null;
                    oSetCell.ParentColumn.Visible = false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Applies the same Tag and visibility rule to a given row, using a value passed in rather
        /// than the one stored in the criteria cell. The column's Visible setting covers the whole
        /// grid, so this shows or hides the Set column for every row.
        /// </summary>
        private void CheckALValue(CellRow oRow, string sNewVal)
        {
            try
            {
                Cell oCell = oRow.Cells["Auto Liquidate Criteria"];
                Cell oSetCell = oRow.Cells["Set Auto Liquidate Criteria"];
                if (sNewVal == "Multiple Simultaneous Criteria")
                {
                    oSetCell.Tag = true;
                    oSetCell.ParentColumn.Visible = true;
                }
                else
                {
                    oSetCell.Tag = null;
                    oSetCell.ParentColumn.Visible = false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Does nothing unless the Tag marks multiple criteria. A template window is reused if one
        /// exists; otherwise GetMultiCriteria supplies the window, and criteria are loaded only if
        /// it is not already visible, so an open window keeps its current contents.
        /// </summary>
        private void oALSet_Mousedown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oCell.Tag == null)
                {
                    return;
                }

                ALCriteria oMultiCriteria;
                if (PRI_oMultiCriteriaTemplate != null)
                {
                    oMultiCriteria = PRI_oMultiCriteriaTemplate;
                }
                else
                {
                    oMultiCriteria = GetMultiCriteria();
                    if (!oMultiCriteria.Visible)
                    {
                        oMultiCriteria.GetCriteria();
                    }
                }

                // Opens the window centred and owned by this form, without blocking, and gives it
                // focus.
                oMultiCriteria.CenterForm();
                oMultiCriteria.Owner = this;
                oMultiCriteria.Show();
                oMultiCriteria.Select();
                oMultiCriteria.Focus();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oMultiCriteriaLastClosed(object oSender, FormClosedEventArgs oArgs)
        {
        }

        /// <summary>
        /// If the Tag is missing, this hides the column and skips drawing, so a repaint also hides
        /// a Set column that was left visible. Otherwise it fills a vertical gradient whose bell
        /// shape puts the second blue at the middle, fading to the first blue at the top and bottom
        /// edges.
        /// </summary>
        private void oALSet_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oCell.Tag == null)
                {
                    oCell.ParentColumn.Visible = false;
                    return;
                }
                System.Drawing.Drawing2D.LinearGradientBrush oBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oArgs.ClientRectangle, Color.FromArgb(91, 164, 246), Color.FromArgb(31, 131, 243), 90f, true);
                oBrush.SetSigmaBellShape(0.5f, 1f);
                oArgs.Graphics.FillRectangle(oBrush, oArgs.ClientRectangle);
                // Traders see "View" while any tab other than the trader tab is selected. Every
                // other case shows "Set". The text area is 2 pixels shorter than the cell.
                if (PRI_bTrader && PRI_oTbParams.SelectedTab != PRI_oTbpTrader)
                {
                    oArgs.Graphics.DrawString("View", new System.Drawing.Font(oCell.Font, System.Drawing.FontStyle.Bold), Brushes.White, new Rectangle(0, 0, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height - 2),
                         oCell.GetStringFormatToPaint());
                }
                else
                {
                    oArgs.Graphics.DrawString("Set", new System.Drawing.Font(oCell.Font, System.Drawing.FontStyle.Bold), Brushes.White, new Rectangle(0, 0, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height - 2),
                         oCell.GetStringFormatToPaint());
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Centres the disclaimer panel in the client area unless the do-not-show flag is set. For
        /// example, a width of 801 and a panel width of 300 give 400.5 - 150 = 250.5, which the
        /// cast truncates to 250.
        /// </summary>
        private void ShowDisclaimer()
        {
            try
            {
                if (PRI_bDoNotShowDisclaimer)
                {
                    return;
                }

                int iX = (int)(ClientRectangle.Width / 2.0 - PRI_oPnlDisclaimer.Width / 2.0);
                int iY = (int)(ClientRectangle.Height / 2.0 - PRI_oPnlDisclaimer.Height / 2.0);
                PRI_oPnlDisclaimer.Location = new Point(iX, iY);
                PRI_oPnlDisclaimer.Visible = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oForm_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Records the field name of the first visible account column, but only while the FCM admin
        /// tab is selected.
        /// </summary>
        private void GdAccountColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGdAccount.FirstVisibleColumn != null && PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
                {
                    PRI_sLastFirstCol = PRI_oGdAccount.FirstVisibleColumn.FieldName;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it queues itself with BeginInvoke and
        /// returns at once. On the UI thread it hides the product entry row for non-traders on the
        /// trader tab.
        /// </summary>
        private void HideNewRow()
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(HideNewRow));
                    return;
                }

                if (!PRI_bTrader && PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
                {
                    ShowHideNewRow(false);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Acts only on the product grid's last header row, and only when that row has no Tag; a
        /// tagged last row is left as it is. With no header rows this does nothing.
        /// </summary>
        private void ShowHideNewRow(bool bShow)
        {
            try
            {
                if (PRI_oGdProduct.HeaderRows.Count > 0)
                {
                    Row oRow = PRI_oGdProduct.HeaderRows[PRI_oGdProduct.HeaderRows.Count - 1];
                    if (oRow.Tag == null)
                    {
                        oRow.Visible = bShow;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The leading empty item lets the user clear a value. The editor is set on the column and
        /// bound to the control's Text property, so every cell in that column uses these choices.
        /// </summary>
        public static void SetComboEditor(Column oColumn, string[] oValues)
        {
            try
            {
                ComboBoxEx oCb = new ComboBoxEx();
                oCb.DropDownStyle = ComboBoxStyle.DropDownList;
                oCb.Items.Add(String.Empty);
                oCb.Items.AddRange(oValues);

                oColumn.CellEditor = new Xceed.Grid.Editors.CustomEditor(oCb, "Text", true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Several fields share one editor control; PRI_oNmQty, for example, serves Buy Limit, Sell
        /// Limit, Max Order Qty and Cumulative Position Limit. Any setting made on that control
        /// applies to all of them.
        /// </summary>
        private void SetCellEditors(CellRow oRow)
        {
            try
            {
                SetEditor(oRow.Cells["Account"], PRI_oCbAccount.GetCellEditor());
                SetEditor(oRow.Cells["Buy Limit"], PRI_oNmQty);
                SetEditor(oRow.Cells["Sell Limit"], PRI_oNmQty);
                SetEditor(oRow.Cells["Loss Limit"], PRI_oNmLimit);
                SetEditor(oRow.Cells["Max Order Qty"], PRI_oNmQty);
                SetEditor(oRow.Cells["Min Account Balance"], PRI_oNmAccBal);
                SetEditor(oRow.Cells["Net Open Value Limit"], PRI_oNmAccBal);
                SetEditor(oRow.Cells["Min Margin Balance"], PRI_oNmAccBal);
                SetEditor(oRow.Cells["Buying Power Multiplier"], PRI_oNmMul);
                SetEditor(oRow.Cells["Pattern Day Trader Threshold"], PRI_oNmThreshold);
                SetEditor(oRow.Cells["Buy Long Factor"], PRI_oNmMul);
                SetEditor(oRow.Cells["Sell Short Factor"], PRI_oNmMul);
                SetEditor(oRow.Cells["Cumulative Position Limit"], PRI_oNmQty);
                SetEditor(oRow.Cells["Total Exposure"], PRI_oNmMul);
               

                // These combo editors go on the account columns, not the entry cell, so they apply
                // to every row of the account grid.
                SetComboEditor(oRow.Cells["Pattern Day Trader Instant Buying Power Update"].ParentColumn, new string[] { "Yes", "No" });
                SetComboEditor(oRow.Cells["Ignore Product Qty Limits"].ParentColumn, new string[] { "Yes", "No" });
                SetComboEditor(oRow.Cells["Auto Liquidate"].ParentColumn, new string[] { "Enabled", "Disabled" });
                SetComboEditor(oRow.Cells["Use Min Account Balance"].ParentColumn, new string[] { "Enabled", "Disabled" });
                SetComboEditor(oRow.Cells["Use Account Loss Limit"].ParentColumn, new string[] { "Enabled", "Disabled" });
                SetComboEditor(oRow.Cells["Use Product Loss Limit"].ParentColumn, new string[] { "Enabled", "Disabled" });
                // "Multiple Simultaneous Criteria" is the value that CheckALValue and the Set
                // button react to.
                SetComboEditor(oRow.Cells["Auto Liquidate Criteria"].ParentColumn, new string[] {
                "Minimum Account Balance",
                "Percentage of Cash on Hand Lost",
                "Percentage of Margin Reserved Lost",
                "Loss Limit",
                "Trailing Minimum Account Balance",
                "Limited Trailing Minimum Account Balance",
                "Multiple Simultaneous Criteria"});
                SetComboEditor(oRow.Cells["Disable On Auto Liquidate Flag"].ParentColumn, new string[] { "Enabled", "Disabled" });
                SetComboEditor(oRow.Cells["Ignore Open P&L When Trailing"].ParentColumn, new string[] { "Enabled", "Disabled" });
                SetComboEditor(oRow.Cells["Liquidate Only On Auto Liquidate"].ParentColumn, new string[] { "Enabled", "Disabled" });
                SetComboEditor(oRow.Cells["Lock On Auto Liquidate"].ParentColumn, new string[] { "Enabled", "Disabled" });

                // Product editors are set per column, so the entry row and every product row share
                // them.
                SetEditor(PRI_oGdProduct.Columns["Buy Limit"], PRI_oNmQty);
                SetEditor(PRI_oGdProduct.Columns["Sell Limit"], PRI_oNmQty);
                SetEditor(PRI_oGdProduct.Columns["Loss Limit"], PRI_oNmLimit);
                SetEditor(PRI_oGdProduct.Columns["Max Order Qty"], PRI_oNmQty);
                SetEditor(PRI_oGdProduct.Columns["Commission Fill Rate"], PRI_oNmFillRate);
                SetEditor(PRI_oGdProduct.Columns["Buy Long Margin Rate"], PRI_oNmFillRate);
                SetEditor(PRI_oGdProduct.Columns["Sell Short Margin Rate"], PRI_oNmFillRate);

                SetEditor(PRI_oGdProduct.Columns["Buy Margin Percentage"], PRI_oNmPc);
                SetEditor(PRI_oGdProduct.Columns["Sell Margin Percentage"], PRI_oNmPc);

                SetEditor(PRI_oGdProduct.Columns["Total Product Exposure"], PRI_oNmMul);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sets the editor on a column; the Cell overload below sets it on a single cell. Both wrap
        /// the control through its Text property.
        /// </summary>
        private void SetEditor(Column oColumn, Control oEditor)
        {
            try
            {
                oColumn.CellEditor = new Xceed.Grid.Editors.CustomEditor(oEditor, "Text", true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetEditor(Cell oCell, Control oEditor)
        {
            try
            {
                oCell.CellEditor = new Xceed.Grid.Editors.CustomEditor(oEditor, "Text", true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Makes both grids read-only and keeps the margin percentage columns from being shown. The
        /// account entry row's first cell is then made editable again, so an account can still be
        /// chosen.
        /// </summary>
        private void SetGridsForTrader()
        {
            try
            {
                CellRow oRow = null;

                PRI_oGdAccount.ReadOnly = true;
                PRI_oGdProduct.ReadOnly = true;
                if (PRI_oGdAccount.HeaderRows.Count > 0)
                {
                    oRow = PRI_oGdAccount.HeaderRows[0] as CellRow;
                }
                ((ColumnEx)PRI_oGdProduct.Columns["Buy Margin Percentage"]).DoNotShow = true;
                ((ColumnEx)PRI_oGdProduct.Columns["Sell Margin Percentage"]).DoNotShow = true;
                if (oRow != null) oRow.Cells[0].ReadOnly = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Gives the account entry row its height, its colour and focus on its first cell. The auto
        /// liquidate cells are tinted Honeydew, and handlers are attached by field name. Each of
        /// the first two steps has its own empty catch, so a missing column there does not stop the
        /// handler wiring.
        /// </summary>
        private void ApplyEventsForAccount(CellRow oRow)
        {
            try
            {
                oRow.MinHeight = 25;
                oRow.BackColor = AppMain.PUB_oGlobalOptions.AccountColor;

                try
                {
                    if (oRow.Cells[0].Visible)
                    {
                        PRI_oGdAccount.CurrentCell = oRow.Cells[0];
                    }
                }
                catch { }

                try
                {
                    // Honeydew is also the colour oALCri_EditLeft restores when it clears a Tomato
                    // flag.
                    oRow.Cells["Auto Liquidate"].BackColor = Color.Honeydew;
                    oRow.Cells["Auto Liquidate Criteria"].BackColor = Color.Honeydew;
                    oRow.Cells["Auto Liquidate Threshold"].BackColor = Color.Honeydew;
                    oRow.Cells["Auto Liquidate Max Min Account Balance"].BackColor = Color.Honeydew;
                    oRow.Cells["Disable On Auto Liquidate Flag"].BackColor = Color.Honeydew;
                    oRow.Cells["Ignore Open P&L When Trailing"].BackColor = Color.Honeydew;
                    oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].BackColor = Color.Honeydew;
                    oRow.Cells["Liquidate Only On Auto Liquidate"].BackColor = Color.Honeydew;
                    oRow.Cells["Lock On Auto Liquidate"].BackColor = Color.Honeydew;
                }
                catch { }

                foreach (Cell oCell in oRow.Cells)
                {
                    // The first column is skipped. Every other cell gets oLimit_LeavingEdit, plus
                    // the handler for its field below.
                    if (oCell.ParentColumn.Index > 0)
                    {
                        oCell.LeavingEdit += new LeavingEditEventHandler(oLimit_LeavingEdit);
                        // Case labels with no body fall through to the next handler, so "Auto
                        // Liquidate Criteria" and "Auto Liquidate Threshold" both get
                        // oALCri_EditLeft.
                        switch (oCell.FieldName)
                        {
                            case "Auto Liquidate Criteria":

                            case "Auto Liquidate Threshold":
                                oCell.EditLeft += new EditLeftEventHandler(oALCri_EditLeft);
                                break;
                            case "No Trading From (HH:mm:ss)":

                            case "No Trading To (HH:mm:ss)":
                                oCell.EditLeft += new EditLeftEventHandler(oNoTrading_EditLeft);
                                break;
                            case "Cumulative Position Limit":

                            case "Total Exposure":
                                oCell.EnteringEdit += new EnteringEditEventHandler(oNCell_EnteringEdit);
                                break;

                            case "Sell Limit":

                            case "Max Order Qty":
                            case "Commission Fill Rate":
                                oCell.EnteringEdit += new EnteringEditEventHandler(oCell_EnteringEdit);
                                break;
                            case "Buying Power Multiplier":

                            case "Pattern Day Trader Threshold":

                            case "Buy Long Factor":

                            case "Sell Short Factor":
                                oCell.EnteringEdit += new EnteringEditEventHandler(oCellMul_EnteringEdit);
                                break;

                            case "Use Min Account Balance":
                            case "Use Account Loss Limit":
                            case "Use Product Loss Limit":
                                oCell.EditLeft += new EditLeftEventHandler(oUseLimit_EditLeft);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A threshold is required when the criteria cell is non-empty and is neither "Always
        /// Liquidate" nor "Multiple Simultaneous Criteria". For example, criteria "Loss Limit" with
        /// an empty threshold turns the threshold Tomato and records the row key. Filling it later
        /// restores Honeydew and removes the key. When the first cell is empty only the colour
        /// changes.
        /// </summary>
        private void oALCri_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow;
                Cell oCri = oRow.Cells["Auto Liquidate Criteria"];
                Cell oTh = oRow.Cells["Auto Liquidate Threshold"];
                string checkString = oRow.Cells[0].Value as string;
                if (!string.IsNullOrEmpty(oCri.Value as string) &&
                   !(oCri.Value as string == "Always Liquidate" ||

                    oCri.Value as string == "Multiple Simultaneous Criteria"))
                {
                    if (string.IsNullOrEmpty(oTh.Value as string))
                    {
                        oTh.BackColor = Color.Tomato;
                        // Checking first keeps Add from meeting a key that is already present.
                        if (!string.IsNullOrEmpty(checkString) && !PRI_oErrorTags.ContainsKey(checkString))
                        {
                            PRI_oErrorTags.Add(checkString, null);
                        }
                    }
                    else
                    {
                        // Only a cell this handler flagged is reset, so a threshold cell with
                        // another colour keeps it.
                        if (oTh.BackColor == Color.Tomato)
                        {
                            oTh.BackColor = Color.Honeydew;
                            if (!string.IsNullOrEmpty(checkString))
                            {
                                PRI_oErrorTags.Remove(checkString);
                            }
                        }
                        
                    }
                }
                else
                {
                    if (oTh.BackColor == Color.Tomato)
                    {
                        oTh.BackColor = Color.Honeydew;
                        if (!string.IsNullOrEmpty(checkString))
                        {
                            PRI_oErrorTags.Remove(checkString);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The start and end of a no-trading window must be given together. Only the empty side is
        /// flagged. Once both sides are set or both are empty, both cells are reset and the row key
        /// is cleared unless another cell in the row is still flagged.
        /// </summary>
        private void oNoTrading_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow;
                Cell oFrom = oRow.Cells["No Trading From (HH:mm:ss)"];
                Cell oTo = oRow.Cells["No Trading To (HH:mm:ss)"];
                string checkString = oRow.Cells[0].Value as string;
                if (!string.IsNullOrEmpty(oFrom.Value as string) &&
                   string.IsNullOrEmpty(oTo.Value as string))
                {
                    oTo.BackColor = Color.Tomato;
                    // The key is added only once, even when both window sides are flagged on
                    // different edits.
                    if (!string.IsNullOrEmpty(checkString) && !PRI_oErrorTags.ContainsKey(checkString))
                    {
                        PRI_oErrorTags.Add(checkString, null);
                    }
                }
                else if (string.IsNullOrEmpty(oFrom.Value as string) &&
                   !string.IsNullOrEmpty(oTo.Value as string))
                {
                    oFrom.BackColor = Color.Tomato;
                    if (!string.IsNullOrEmpty(checkString) && !PRI_oErrorTags.ContainsKey(checkString))
                    {
                        PRI_oErrorTags.Add(checkString, null);
                    }
                }
                else
                {
                    // ResetBackColor drops any explicit colour, including Honeydew, so these cells
                    // go back to the colour they inherit.
                    oFrom.ResetBackColor();
                    oTo.ResetBackColor();
                    // Another Tomato cell in the row keeps the key. For example, a threshold still
                    // flagged by oALCri_EditLeft keeps the row in PRI_oErrorTags after the window
                    // is fixed.
                    if (!string.IsNullOrEmpty(checkString) && !oRow.Cells.Cast<Cell>().Any(c => c.BackColor == Color.Tomato))
                    {
                        PRI_oErrorTags.Remove(checkString);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows a message and stops while auto liquidate is not enabled for the account.
        /// </summary>
        private void oATLCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oSet = oSender as Cell;
                if (!PRI_bALEnabled)
                {
                    AppMain.pMessage("Account needs to be enabled for Auto Liquidate to set time");
                    return;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// When the editor is a Numeric and the cell's value is empty, clears the inner text so the
        /// edit starts blank. Any other editor type is left alone.
        /// </summary>
        private void oNCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                Numeric oNm;
                if ((oNm = oArgs.CellEditor.Control as Numeric) == null) return;
                switch (oCell.FieldName)
                {
                    case "Cumulative Position Limit":

                    case "Total Exposure":
                    case "Total Product Exposure":
                        if (MainFrame.IsEmpty(oCell.Value)) oNm.Nm.Text = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sets up a product row. The first cell, the product, gets the product leave handlers;
        /// every other cell gets oLimit_LeavingEdit and the handler for its field. bIsEmpty is
        /// passed to ApplyProductPrivilege, and InitEvents passes true for the empty entry row.
        /// </summary>
        private void ApplyEventsForProduct(CellRow oRow, bool bIsEmpty)
        {
            try
            {
                oRow.MinHeight = 21;

                try
                {
                    oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].BackColor = Color.Honeydew;
                }
                catch { }

                // Applies the privilege rules after the time cell is tinted and before any handler
                // is attached.
                ApplyProductPrivilege(oRow, bIsEmpty);

                foreach (Cell oCell in oRow.Cells)
                {
                    if (oCell.ParentColumn.Index == 0)
                    {
                        oCell.LeavingEdit += new LeavingEditEventHandler(oProduct_LeavingEdit);
                        oCell.EditLeft += new EditLeftEventHandler(oProduct_EditLeft);
                    }
                    else
                    {
                        oCell.LeavingEdit += new LeavingEditEventHandler(oLimit_LeavingEdit);
                        switch (oCell.FieldName)
                        {
                            case "No Trading From (HH:mm:ss)":

                            case "No Trading To (HH:mm:ss)":
                                oCell.EditLeft += new EditLeftEventHandler(oNoTrading_EditLeft);
                                break;

                            case "Total Product Exposure":
                                oCell.EnteringEdit += new EnteringEditEventHandler(oNCell_EnteringEdit);
                                break;
                            case "Sell Limit":
                            case "Max Order Qty":
                            case "Commission Fill Rate":
                                oCell.EnteringEdit += new EnteringEditEventHandler(oCell_EnteringEdit);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
