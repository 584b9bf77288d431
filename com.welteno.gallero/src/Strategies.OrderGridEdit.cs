/*
 * Runs the order-entry part of the strategies form. Link labels stand in for their input controls:
 * a click or Enter swaps in the control, and leaving it swaps the link back with the control's
 * current text. The same code shows or hides the limit price, drives the repeat-scroll buttons of
 * PRI_oGdU, and sets up grids and their rows with the cell handlers they need. It also fills,
 * checks and applies edits in the Expiry, Strike, Ratio and Put Call Indicator cells of the order
 * grid PRI_oGdO. EnteringEdit handlers fill the combo editors first, LeavingEdit handlers then
 * read the combo selection and set PRI_bOValueChanged, and oCell_EditLeft reads and clears that
 * flag before applying the change.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Windows.Forms.Design;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;
using System.Linq;
using System.Threading;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region OG Autofill Event Handlers

        /// <summary>
        /// Looks up the input control paired with the clicked link in PRI_oLinkToControl and swaps
        /// it in. A sender that is not a key in that map throws KeyNotFoundException, which is
        /// logged and leaves the link as it was.
        /// </summary>
        private void oLnk_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                EnableControl(PRI_oLinkToControl[oSender as LinkLabelEx], oSender as LinkLabelEx);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Does the same swap as the mouse handler when the link is activated from the keyboard.
        /// </summary>
        private void oLnk_OnEnterKey(object oSender, EventArgs oArgs)
        {
            try
            {
                EnableControl(PRI_oLinkToControl[oSender as LinkLabelEx], oSender as LinkLabelEx);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// When the input control loses focus, its paired link from PRI_oControlToLink is refreshed
        /// from the control's value and shown again in its place.
        /// </summary>
        private void oControl_Leave(object oSender, EventArgs oArgs)
        {
            try
            {
                EnableLink(oSender as Control, PRI_oControlToLink[oSender as Control]);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Resolves the link for a control through PRI_oControlToLink. EnDisPrices uses this form
        /// because it holds only the control.
        /// </summary>
        private void EnableLink(Control oControl)
        {
            try
            {
                EnableLink(oControl, PRI_oControlToLink[oControl]);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Copies the control's display text into the link. Only a non-empty text makes the link
        /// visible and hides the control. With an empty value the control stays up, so the user can
        /// still type into it.
        /// </summary>
        private void EnableLink(Control oControl, LinkLabel oLink)
        {
            try
            {
                oLink.Text = GetText(oControl);
                if (oLink.Text.Length > 0)
                {
                    oLink.Visible = true;
                    oControl.Visible = false;

                    // "Account" is the placeholder GetText returns for the accounts combo when
                    // nothing is selected. It is drawn silver and regular so it reads as a hint.
                    // Any real value is drawn bold white.
                    if (oLink.Text == "Account")
                    {
                        oLink.LinkColor = Color.Silver;
                        oLink.Font = new System.Drawing.Font(oLink.Font, FontStyle.Regular);
                    }
                    else
                    {
                        oLink.LinkColor = Color.White;
                        oLink.Font = new System.Drawing.Font(oLink.Font, FontStyle.Bold);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Picks the text by the control's type, checking TimeControl, then Numeric, then Domain
        /// (the selected item of its Dm), then ComboBox, and finally plain Text. The first match
        /// wins. Domain is tested before ComboBox, so anything matching both is read through Dm. A
        /// selected item that is not a string yields null.
        /// </summary>
        private string GetText(Control oControl)
        {
            try
            {
                TimeControl oTime;
                if ((oTime = oControl as TimeControl) != null)
                {
                    return oTime.Text;
                }

                Numeric oNumeric;
                if ((oNumeric = oControl as Numeric) != null)
                {
                    return oNumeric.Text;
                }

                ComboBox oCombo;
                Domain oDomain;
                if((oDomain = oControl as Domain) != null)
                {
                    return oDomain.Dm.SelectedItem as string;
                }
                if ((oCombo = oControl as ComboBox) != null)
                {
                    // Only the accounts combo has a placeholder for an empty selection. Other
                    // combos return null when nothing is selected, so EnableLink leaves their
                    // control showing.
                    if (oCombo == PRI_oCbAccounts)
                    {
                        if (oCombo.SelectedItem != null)
                        {
                            return (oCombo.SelectedItem as string);
                        }
                        else
                        {
                            return "Account";
                        }
                    }

                    return (oCombo.SelectedItem as string);
                }

                return oControl.Text;
            }
            catch (Exception oException)
            {
                // If reading the typed value fails, the control's plain Text is used, so the link
                // still gets some value.
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return oControl.Text;
            }
        }

        /// <summary>
        /// Hides the link and shows the control. It then captures the mouse and selects the control
        /// so typing goes into it at once. The control stays up until oControl_Leave swaps the link
        /// back.
        /// </summary>
        private void EnableControl(Control oControl, LinkLabel oLink)
        {
            try
            {
                oLink.Visible = false;
                oControl.Visible = true;
                oControl.Capture = true;
                oControl.Select();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }



        #endregion Autofill

        /// <summary>
        /// Shows or hides the limit price input with its label. It also masks or unmasks the Price
        /// cell in every header row of PRI_oGdO and in PRI_oTRow when that row exists. On enable,
        /// EnableLink decides whether the link or the input shows, based on whether the input
        /// already has text.
        /// </summary>
        private void EnDisPrices(bool bEnable)
        {
            try
            {
                if (bEnable == false)
                {
                    PRI_oDuLimPrice.Visible = false;
                    // The link is hidden directly here. Calling EnableLink would show it again
                    // whenever the input holds a value.
                    PRI_oControlToLink[PRI_oDuLimPrice].Visible = false;
                    PRI_oLblPrice.Visible = false;
                }
                else
                {
                    PRI_oDuLimPrice.Visible = true;
                    EnableLink(PRI_oDuLimPrice);
                    PRI_oLblPrice.Visible = true;
                }

                CellRow oOptRow;
                for (int i = 0; i < PRI_oGdO.HeaderRows.Count; i++)
                {
                    // Each header row is assumed to be a CellRow with a "Price" cell. A row that
                    // is not one casts to null and throws, which ends the loop with the error
                    // logged.
                    oOptRow = PRI_oGdO.HeaderRows[i] as CellRow;

                    if (bEnable == true)
                    {
                        SetNoPrice(oOptRow.Cells["Price"], false);
                    }
                    else
                    {
                        SetNoPrice(oOptRow.Cells["Price"], true);
                    }
                }

                if (PRI_oTRow != null)
                {
                    if (bEnable == false)
                    {
                        SetNoPrice(PRI_oTRow.Cells["Price"], true);
                    }
                    else
                    {
                        SetNoPrice(PRI_oTRow.Cells["Price"], false);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// When bEnable is true, the price is hidden by painting the text transparent and making
        /// the cell read-only. The cell and its value remain in place. When bEnable is false, the
        /// inherited colour comes back and editing is allowed again.
        /// </summary>
        private void SetNoPrice(Cell oCell, bool bEnable)
        {
            try
            {
                if (bEnable == true)
                {
                    oCell.ForeColor = Color.Transparent;
                    oCell.ReadOnly = true;
                }
                else
                {
                    oCell.ResetForeColor();
                    oCell.ReadOnly = false;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Column width changes, column visibility changes and grid resizes all re-check whether
        /// the scroll buttons are needed.
        /// </summary>
        private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void PRI_oGdU_SizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Scroll buttons are needed only when PRI_oGdU is narrower than the full width of
        /// PRI_oRow. For example, a grid 600 wide with a row 850 wide shows them, while equal
        /// widths hide them.
        /// </summary>
        private void EnDisScrollBarGd()
        {
            try
            {
                if (PRI_oGdU.Width < PRI_oRow.Bounds.Width)
                {
                    EnDisScrollBarGd(true);
                    // The panel is repainted on every call where the row overflows, even if the
                    // buttons were already visible.
                    PRI_oPnlHzScrollGd.Invalidate();
                }
                else
                {
                    EnDisScrollBarGd(false);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void EnDisScrollBarGd(bool bVisible)
        {
            try
            {
                // The right button's visibility stands in for all three controls, so the three are
                // always switched together. If they ever diverged, this early return would stop
                // them being corrected.
                if (PRI_oBnSRight.Visible == bVisible)
                {
                    return;
                }

                PRI_oBnSRight.Visible = bVisible;
                PRI_oBnSLeft.Visible = bVisible;
                PRI_oPnlHzScrollGd.Visible = bVisible;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSLeftMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // The flag is set before the thread starts, so its loop runs at least once and the
                // first step happens straight away.
                PRI_bSMouseDown = true;
                ScrollGd(ScrollDirection.LineLeft);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSRightMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = true;
                ScrollGd(ScrollDirection.LineRight);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Clearing the flag stops the repeat loop of every scroll thread started by a
                // mouse down, at its next check.
                PRI_bSMouseDown = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Starts a new thread that scrolls the grid one line every 100 ms for as long as
        /// PRI_bSMouseDown stays true. Each step goes through Invoke, because the grid must be
        /// scrolled on the UI thread. Invoke waits until the step has run. A fresh thread is
        /// created on every mouse down.
        /// </summary>
        private void ScrollGd(ScrollDirection oDirection)
        {
            try
            {
                Thread oScrollThread = new Thread(() =>
                {
                    while (PRI_bSMouseDown)
                    {
                        Invoke(new MethodInvoker(() =>
                           {
                               PRI_oGdU.Scroll(oDirection);
                           }));
                        Thread.Sleep(100);
                    }
                });

                oScrollThread.Start();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// A click scrolls one line only when the repeat flag is false at click time. This stops a
        /// click from adding a step while the mouse-down loop is still running.
        /// </summary>
        private void BnSLeftClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bSMouseDown == false)
                {
                    PRI_oGdU.Scroll(ScrollDirection.LineLeft);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSRightClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bSMouseDown == false)
                {
                    PRI_oGdU.Scroll(ScrollDirection.LineRight);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Resets a grid to the form's black background with white text.
        /// </summary>
        private void SetDefaultColors(GridEx oGrid)
        {
            try
            {
                oGrid.BackColor = Color.Black;
                oGrid.ForeColor = Color.White;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Prepares a grid for display. It makes the grid read-only and fills its parent. Only the
        /// Strike column can be sorted, using CompareDecimalPNLNew, and every column's reorder
        /// event is hooked. A CustomDataRow template is installed, with mouse and drag handlers
        /// wired on each of its cells. Finally the grid's own Init, its read-only column reset and
        /// registration in the form's grid list run, in that order, after all template setup.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.ReadOnly = true;
                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Gray;
                oGrid.BorderStyle = BorderStyle.None;

                foreach (Column oCol in oGrid.Columns)
                {
                    string col = oCol.FieldName;
                    if (col == "Strike")
                    {
                        // STRIKE SORTING
                        oCol.CanBeSorted = true;
                        oCol.DataComparer = new CompareDecimalPNLNew();
                    }
                    else
                        oCol.CanBeSorted = false;
                    oCol.VisibleIndexChanged += oCol_VisibleIndexChanged;
                }

                // The existing first fixed header row gets black text before the custom manager
                // row is inserted at index 0 above it.
                if (oGrid.FixedHeaderRows.Count > 0)
                {
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
                }

                // The custom manager row receives PRI_iCallEnd and PRI_iPutStart as they stand at
                // this call. Later changes to those fields are not passed to the row here.
                oGrid.FixedHeaderRows.Insert(0, new CustomColumnManagerRow(PRI_iCallEnd, PRI_iPutStart));
                oGrid.ManagerRowLocation = ManagerRowLocation.HeadersPanel;

                oGrid.DataRowTemplate = new CustomDataRow();
                foreach (Cell oOptCell in ((CellRow)oGrid.DataRowTemplate).Cells)
                {
                    oOptCell.AllowDrop = true;
                    oOptCell.MouseDown += oOptCell_MouseDown;
                    oOptCell.MouseUp += oOptCell_MouseUp;
                    oOptCell.DragOver += oOptCell_DragOver;
                    oOptCell.MouseMove += oOptCell_MouseMove;
                }

                ((CellRow)oGrid.DataRowTemplate).Cells["Strike"].Paint += oStrikePrice_Paint;

                ((CellRow)oGrid.DataRowTemplate).Cells["Bid"].ForeColor = Color.Black;
                ((CellRow)oGrid.DataRowTemplate).Cells["Ask"].ForeColor = Color.Black;
                ((CellRow)oGrid.DataRowTemplate).Cells["Bid "].ForeColor = Color.Black;
                ((CellRow)oGrid.DataRowTemplate).Cells["Ask "].ForeColor = Color.Black;

                // The grid lines end up transparent, so no grid lines are drawn.
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;

                oGrid.DataRowTemplate.CanBeSelected = false;

                oGrid.BackColorChanged += new EventHandler(oGrid_BackColorChanged);

                SetGridBitmap();

                oGrid.Init();
                oGrid.ResetColumnSettingsForRO();
                AddToGrids(oGrid);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Styles an underlying row and wires mouse and drag-and-drop handlers on each of its
        /// cells. Every cell is made read-only and left-aligned. The fixed height of 20 and the
        /// Trebuchet font are applied only when PRI_bIsSvSDataExists is false; otherwise the row
        /// keeps its current font, made bold.
        /// </summary>
        private void ApplyUEvents(Row oRow)
        {
            try
            {
                // The row is used as a CellRow right away. Passing another row type throws at the
                // next line, and the exception is logged.
                CellRow oUnderRow = oRow as CellRow;
                oUnderRow.CanBeSelected = false;
                oUnderRow.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oUnderRow.BackColor = Color.Transparent;
                oUnderRow.ForeColor = Color.White;
                if (!PRI_bIsSvSDataExists)
                {
                    oUnderRow.Height = 20;
                    oUnderRow.Font = new System.Drawing.Font("Trebuchet MS", Phoenix.ProcessConstFontSize(8.25F), FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                }
                else
                {
                    oUnderRow.Font = new System.Drawing.Font(oUnderRow.Font, FontStyle.Bold);
                }

                if (oUnderRow != null)
                {
                    foreach (Cell oUnderCell in oUnderRow.Cells)
                    {
                        oUnderCell.ReadOnly = true;
                        oUnderCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                        oUnderCell.AllowDrop = true;
                        oUnderCell.MouseMove += oCell_MouseMove;
                        oUnderCell.MouseDown += oCell_MouseDown;
                        oUnderCell.MouseUp += oCell_MouseUp;

                        oUnderCell.DragOver += oCell_DragOver;
                        oUnderCell.DragLeave += oCell_DragLeave;
                        oUnderCell.DragDrop += oCell_DragDrop;
                        if(oUnderCell.FieldName == "Market Mode")
                        {
                            oUnderCell.Font = new System.Drawing.Font(oUnderCell.Font, FontStyle.Bold);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Styles an order row in one of two modes. With bNoEvents true, the row keeps its height
        /// and each cell's ReadOnly setting, and only the mouse, drag and paint handlers are
        /// attached. With bNoEvents false, the row gets height 22, and each cell gets its
        /// editability and edit handlers by field name plus the same mouse and drag handlers.
        /// </summary>
        private void ApplyOEvents(Row oRow, bool bNoEvents = false)
        {
            try
            {
                CellRow oOptRow = oRow as CellRow;
                oOptRow.CanBeSelected = false;
                oOptRow.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oOptRow.BackColor = Color.Transparent;
                oOptRow.ForeColor = Color.White;

                // The row selector paint handler is attached in both modes.
                oRow.RowSelector.Paint += RowSelector_Paint;

                if (!bNoEvents)
                {
                    oOptRow.Height = 22;                    
                }
                
                oOptRow.Font = new System.Drawing.Font("Trebuchet MS", Phoenix.ProcessConstFontSize(8.25F), FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

                if(bNoEvents)
                {
                    // In this mode every cell must be a ValueCell. A cell of another type makes
                    // the foreach cast throw, which is logged after the earlier cells were already
                    // wired.
                    foreach(ValueCell oOptCell in oOptRow.Cells)
                    {
                        oOptCell.MouseMove += oCell_MouseMove;
                        oOptCell.MouseDown += oOrderCell_MouseDown;
                        oOptCell.MouseUp += oCell_MouseUp;

                        oOptCell.DragOver += oCell_DragOver;
                        oOptCell.DragLeave += oCell_DragLeave;
                        oOptCell.DragDrop += oCell_DragDrop;
                        oOptCell.Paint += oCell_Paint;
                    }
                    return;
                }

                foreach (Cell oOptCell in oOptRow.Cells)
                {
                    // Only Ratio, Price, Expiry, Strike and Put Call Indicator become editable,
                    // and Image takes a click handler while staying read-only. Expiry, Strike and
                    // Put Call Indicator share oCell_EditLeft, which applies the change flagged by
                    // their LeavingEdit handlers. Ratio has its own EditLeft handler, and Price
                    // has none.
                    switch (oOptCell.FieldName)
                    {
                        case "Image":
                            oOptCell.ReadOnly = true;
                            oOptCell.AllowDrop = true;
                            oOptCell.Click += GdImageCellClick;
                            break;
                        case "Ratio":
                            oOptCell.ReadOnly = false;
                            oOptCell.Click += oCell_Click;
                            oOptCell.LeavingEdit += oRatioCell_LeavingEdit;
                            oOptCell.EditLeft += oRatioCell_EditLeft;
                            break;
                        case "Price":
                            oOptCell.ReadOnly = false;
                            oOptCell.Click += oCell_Click;
                            oOptCell.EnteringEdit += oPriceCell_EnteringEdit;
                            oOptCell.LeavingEdit += oPriceCell_LeavingEdit;
                            break;
                        case "Expiry":
                            oOptCell.ReadOnly = false;
                            oOptCell.Click += oCell_Click;
                            oOptCell.EnteringEdit += oExpiryCell_EnteringEdit;
                            oOptCell.LeavingEdit += oExpiryCell_LeavingEdit;
                            oOptCell.EditLeft += oCell_EditLeft;
                            break;
                        case "Strike":
                            oOptCell.ReadOnly = false;
                            oOptCell.Click += oCell_Click;
                            oOptCell.EnteringEdit += oStrikeCell_EnteringEdit;
                            oOptCell.LeavingEdit += oStrikeCell_LeavingEdit;
                            oOptCell.EditLeft += oCell_EditLeft;
                            break;
                        case "Put Call Indicator":
                            oOptCell.ReadOnly = false;
                            oOptCell.Click += oCell_Click;
                            oOptCell.LeavingEdit += oPutCallCell_LeavingEdit;
                            oOptCell.EditLeft += oCell_EditLeft;
                            break;
                        default:
                            oOptCell.ReadOnly = true;
                            break;
                    }

                    oOptCell.AllowDrop = true;
                    oOptCell.MouseMove += oCell_MouseMove;
                    oOptCell.MouseDown += oOrderCell_MouseDown;
                    oOptCell.MouseUp += oCell_MouseUp;

                    oOptCell.DragOver += oCell_DragOver;
                    oOptCell.DragLeave += oCell_DragLeave;
                    oOptCell.DragDrop += oCell_DragDrop;
                    oOptCell.Paint += oCell_Paint;
                    if(oOptCell.FieldName == "Market Mode")
                    {
                        oOptCell.Font = new System.Drawing.Font(oOptCell.Font, FontStyle.Bold);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Cancels the edit, so the cell keeps its old value, unless the new text parses as a
        /// non-zero int. For example, "3" and "-2" pass, while "", "0", "1.5" and any value that is
        /// not a string are rejected.
        /// </summary>
        private void oRatioCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                if (string.IsNullOrEmpty(oArgs.NewValue as string))
                {
                    oArgs.Cancel = true;
                    return;
                }
                int iVal;
                if(!int.TryParse(oArgs.NewValue as string, out iVal))
                {
                    oArgs.Cancel = true;
                    return;
                }
                
                if (iVal ==0)
                    oArgs.Cancel = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Fills the strike combo for the current row before its editor opens, so
        /// oStrikeCell_LeavingEdit can read a valid selection.
        /// </summary>
        private void oStrikeCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                PopulateStrikeO();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Fills the expiry combo for the current row before its editor opens.
        /// </summary>
        private void oExpiryCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                PopulateExpiryO();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Gets or creates the Strikes entry for a symbol and expiry in PRI_oUSymols. It returns
        /// false only for missing input. An entry that already exists is returned unchanged even
        /// when dStrikes differ, so the first call for a pair fixes its strikes. After a logged
        /// exception it still returns true, with oStrikes possibly null.
        /// </summary>
        bool AddToGlobalStrikes(string sUnderToken, string sExpiry, double[] dStrikes, SortedList<double, EquityOptData> oOptions, out Strikes oStrikes)
        {
            oStrikes = null;
            try
            {
                
                if (string.IsNullOrEmpty(sUnderToken) || string.IsNullOrEmpty(sExpiry) || dStrikes == null || oOptions == null)
                    return false;
                Expiries oSym;
                if (!PRI_oUSymols.TryGetValue(sUnderToken, out oSym))
                {
                    oSym = new Expiries();
                    PRI_oUSymols[sUnderToken] = oSym;
                }
                if (!oSym.oStrikes.TryGetValue(sExpiry, out oStrikes))
                {
                    oStrikes = new Strikes(dStrikes, oOptions);
                    oSym.oStrikes[sExpiry] = oStrikes;
                }

                if (oStrikes == null)
                    oSym.oStrikes[sExpiry] = new Strikes(dStrikes, oOptions);
                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// Resolves expiry and symbol from the current row's cell Tags, falling back to PRI_sExpiry
        /// and PRI_sUnderToken. A symbol with no expiry list is given PRI_oExpiries. The combo is
        /// refilled only when the pair changes.
        /// </summary>
        private void PopulateExpiryO()
        {
            try
            {
                CellRow oOptRow;
                if ((oOptRow = PRI_oGdO.CurrentRow as CellRow) == null)
                    return;

                string sExpiry;
                if ((sExpiry = ((GridElement)oOptRow.Cells["Expiry"]).Tag as string) == null)
                {
                    if (PRI_sExpiry != null)
                        sExpiry = PRI_sExpiry;
                    else
                        return;
                }

                string sSym;
                if ((sSym = ((GridElement)oOptRow.Cells["Symbol"]).Tag as string) == null)
                {
                    if (PRI_sExpiry != null)
                        sSym = PRI_sUnderToken;
                    else
                        return;
                }
                Expiries oSym;
                if (!PRI_oUSymols.TryGetValue(sSym, out oSym))
                {
                    oSym = new Expiries();
                    PRI_oUSymols[sSym] = oSym;
                }
                if (oSym.oExpiries == null)
                {
                    oSym.oExpiries = PRI_oExpiries;
                }

                // The combo Tag stores the symbol and expiry joined together, for example "S1" and
                // "E1" give "S1E1". Reopening the editor for the same pair keeps the items and the
                // current selection.
                if (PRI_oCbExpiry.Tag as string == sSym + sExpiry)
                    return;

                PRI_oCbExpiry.Tag = sSym + sExpiry;

                PRI_oCbExpiry.Items.Clear();

                // Items are added in the sorted list's index order, so combo index i is entry i.
                // oExpiryCell_LeavingEdit relies on this when it maps SelectedIndex back through
                // PRI_oExpiries.GetKey.
                for (int i = 0; i < (oSym).oExpiries.Count; i++)
                {
                    PRI_oCbExpiry.Items.Add((oSym).oExpiries.GetByIndex(i));
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Resolves symbol and expiry as PopulateExpiryO does. It then requires a selected product
        /// with option data, and fetches or creates the cached strikes for the pair. It refills the
        /// strike combo with each strike's display value at EquityOptPos.StrikeQ, while
        /// PRI_oStrikeAPI holds the matching numeric strikes.
        /// </summary>
        private void PopulateStrikeO()
        {
            try
            {
                EquityOptData oOptions;
                CellRow oOptRow;
                double dStrike;
                if ((oOptRow = PRI_oGdO.CurrentRow as CellRow) == null)
                    return;

                string sExpiry;
                if ((sExpiry = ((GridElement)oOptRow.Cells["Expiry"]).Tag as string) == null)
                {
                    if (PRI_sExpiry != null)
                        sExpiry = PRI_sExpiry;
                    else
                        return;
                }

                string sSym;
                if ((sSym = ((GridElement)oOptRow.Cells["Symbol"]).Tag as string) == null)
                {
                    if (PRI_sExpiry != null)
                        sSym = PRI_sUnderToken;
                    else
                        return;
                }
                if (string.IsNullOrEmpty(PRI_sSelProduct))
                    return;
                Strikes oStrikes;
                OptData oOptData;
                if (!PRI_oOptByProduct.TryGetValue(PRI_sSelProduct, out oOptData))
                    return;

                if (!AddToGlobalStrikes(sSym, sExpiry, PRI_dStrikes, oOptData.PRI_oOptions, out oStrikes))
                    return;

                // Same Tag key as for the expiry combo: the same symbol and expiry pair leaves the
                // items and PRI_oStrikeAPI untouched.
                if (PRI_oCbStrike.Tag as string == sSym + sExpiry)
                    return;

                PRI_oCbStrike.Tag = sSym + sExpiry;

                PRI_oStrikeAPI.Clear();
                PRI_oCbStrike.Items.Clear();
                // PRI_oStrikeAPI and the combo items are filled in lockstep, so index i in both
                // refers to the same strike.
                for (int i = 0; i < (oStrikes).dStrikes.Length; i++)
                {
                    dStrike = (oStrikes).dStrikes[i];
                    oOptions = (oStrikes).oOptions[dStrike];
                    PRI_oStrikeAPI.Add(dStrike);
                    PRI_oCbStrike.Items.Add(oOptions[EquityOptPos.StrikeQ]);
                }
                // When nothing is selected, the previous index is restored only if it still fits
                // the new list. For example, PRI_iLastIndex 5 with 4 items is skipped.
                if (PRI_oCbStrike.SelectedIndex == -1 && PRI_iLastIndex < PRI_oCbStrike.Items.Count)
                {
                    PRI_oCbStrike.SelectedIndex = PRI_iLastIndex;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// When the text changed and a combo item is selected, it flags the change and stores the
        /// expiry key for the selected index in the current cell's Tag. It also moves PRI_oTbExpiry
        /// to that index if the expiry differs from PRI_sExpiry. Otherwise it clears the flag, so
        /// oCell_EditLeft does nothing. Values that are not strings compare as null, and so count
        /// as unchanged.
        /// </summary>
        private void oExpiryCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oCell.Value as string != oArgs.NewValue as string && PRI_oCbExpiry.SelectedIndex != -1)
                {
                    PRI_bOValueChanged = true;
                    string sExpiry = PRI_oExpiries.GetKey(PRI_oCbExpiry.SelectedIndex) as string;

                    PRI_oGdO.CurrentCell.Tag = sExpiry;

                    if (PRI_sExpiry != sExpiry)
                    {
                        PRI_oTbExpiry.SelectedIndex = PRI_oCbExpiry.SelectedIndex;
                    }
                }
                else
                {
                    PRI_bOValueChanged = false;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// On a real change with a selection, it clears the strike highlight keyed by the row's
        /// Tag. The numeric strike is then stored in the cell Tag only while PRI_oStrikeAPI and the
        /// combo have the same count, so an index is never read from lists that are out of step.
        /// Otherwise the Tag is set to null.
        /// </summary>
        private void oStrikeCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oStrikeCell = oSender as Cell;
                if (oStrikeCell.Value as string != oArgs.NewValue as string && PRI_oCbStrike.SelectedIndex != -1)
                {
                    PRI_bOValueChanged = true;
                    if (((GridElement)oStrikeCell.ParentRow).Tag != null)
                    {
                        UpdateStrikeHighlight(((GridElement)oStrikeCell.ParentRow).Tag as string, null);
                    }
                    if (PRI_oStrikeAPI.Count == PRI_oCbStrike.Items.Count)
                    {
                        ((GridElement)oStrikeCell).Tag = PRI_oStrikeAPI[PRI_oCbStrike.SelectedIndex];
                    }
                    else
                    {
                        ((GridElement)oStrikeCell).Tag = null;
                    }
                }
                else
                {
                    PRI_bOValueChanged = false;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Only records whether the put/call text changed. The change is applied in oCell_EditLeft.
        /// </summary>
        private void oPutCallCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                if ((oSender as Cell).Value as string != oArgs.NewValue as string)
                {
                    PRI_bOValueChanged = true;
                }
                else
                {
                    PRI_bOValueChanged = false;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Runs after an edit closes and applies a change flagged by a LeavingEdit handler: it
        /// rebuilds the row's symbol, then refreshes the clickable colours. The flag is cleared
        /// first, so each flagged edit is applied once.
        /// </summary>
        private void oCell_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                if (PRI_bOValueChanged == true)
                {
                    PRI_bOValueChanged = false;
                    ChangeSymbol(((Cell)oSender).ParentRow);
                    UpdateClickableColors();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
