/*
 * Builds and styles the drip-orders grid, handles clicks outside the focused control, switches the
 * venue routing controls, and tears down event handlers and resources when the form closes.
 * InitGrid defines the column set in display order. InitCommonGrid applies shared look and
 * behaviour to a grid, adding a fixed dark theme when PRI_bIsSvSDataExists is false. WndProc
 * watches child mouse-down notifications so that clicking elsewhere takes focus from the active
 * control and ends any grid cell edit. Every method logs exceptions through
 * AppMain.PUB_oCommonFuns.addToLog and swallows them instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Xceed.Grid;
using Xceed.Grid.Editors;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class DripOrders : SavableForm, ISavable, IUpdateSettings
    {
        //initialize methods
        private void InitGrid()
        {
            // An exception here is logged and swallowed, so a failure part-way leaves the grid
            // with only the columns added before it.
            try
            {
                // Clearing first means repeated calls end with exactly one header row, the MgrRow
                // added next.
                PRI_oGrid.FixedHeaderRows.Clear();
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // Columns appear in the order they are added, and Drip Id is the initial sort key,
                // ascending.
                ColumnEx oCol = new ColumnEx("Drip Id");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                // The grid uses DataComparer when sorting this column; columns given no comparer
                // fall back to the grid's default comparison.
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.SortDirection = SortDirection.Ascending;
                oCol.Width = 60;
                // Tag is -1 for Drip Id through End At Order and for Price Field and Price Ticks;
                // every other column gets its own nonnegative value, kept exactly as set here.
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Status");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 100;
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Remarks");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 120;
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);
                
                oCol = new ColumnEx("Interval");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Width = 60;
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Start Time");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 110;
                // Start Time and End Time are sorted through CompareDate instead of by their text.
                oCol.DataComparer = new CompareDate();
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("End Time");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 110;
                oCol.DataComparer = new CompareDate();
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("End At Qty");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 60;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("End At Order");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 60;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange");
                // Exchange starts hidden, and DefaultVisibility false also records hidden as its
                // default state, separately from the current Visible flag.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 56;
                oCol.Tag = 7;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Symbol");
                oCol.Width = 110;
                oCol.Tag = 63;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Account");
                oCol.Width = 85;
                oCol.Tag = 2;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Buy/Sell");
                oCol.Width = 33;
                oCol.Tag = 19;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Qty To Fill");
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 45;
                oCol.Tag = 25;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Price Type");
                oCol.Width = 60;
                oCol.Tag = 30;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Price Field");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 80;
                oCol.Tag = -1;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Price Ticks");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 60;
                oCol.Tag = -1;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Cancel After");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = 113;
                oCol.DataComparer = new CompareDecimalPNL();
                // Cancel After and Market After are set up like Exchange: hidden now and hidden by
                // default.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Market After");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = 170;
                oCol.DataComparer = new CompareDecimalPNL();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("FCM Id");
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = 9;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("IB Id");
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = 12;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("User Id");
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 80;
                oCol.Tag = 45;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                // The Win32 message id decides whether this message gets the extra focus handling
                // below.
                Int32 iCmdID = oMsg.Msg;

                // 0x0210 is WM_PARENTNOTIFY, which a parent window receives when, among other
                // events, a mouse button is pressed over one of its child windows.
                if (iCmdID == 0x0210)
                {
                    Int32 iParmID = oMsg.WParam.ToInt32();

                    // 0x0201 is WM_LBUTTONDOWN, so only left-button presses are handled.
                    if (iParmID == 0x0201)
                    {
                        Control oControl = ActiveControl;

                        if (oControl != null)
                        {
                            // Control.MousePosition is in screen coordinates, so it is converted
                            // to the active control's client coordinates before testing whether
                            // the press landed outside that control.
                            if (!oControl.ClientRectangle.Contains(oControl.PointToClient(Control.MousePosition)))
                            {
                                // Clearing ActiveControl takes focus from the control, so an edit
                                // box or combo loses focus when the user clicks elsewhere on the
                                // form.
                                ActiveControl = null;

                                // A grid cell still in edit mode would otherwise stay open after
                                // focus moves; LeaveEdit(true) ends the edit and commits the typed
                                // value.
                                if (PRI_oGrid.CurrentCell != null && PRI_oGrid.CurrentCell.IsBeingEdited)
                                {
                                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                                }
                            }
                        }
                    }
                }

                // The message is always passed on to the base handler, so normal processing of the
                // click still happens; it is skipped only if an exception is thrown before this
                // point.
                base.WndProc(ref oMsg);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows the linked control for one of two venue combo boxes, or hides everything. bVisible
        /// false hides the label and both linked controls whatever the other flags say; when true,
        /// bVenue2 picks the second combo, otherwise the first is used.
        /// </summary>
        private void EnDisRouting(Boolean bVisible, Boolean bVenue1 = false, Boolean bVenue2 = false)
        {
            try
            {
                if (bVisible)
                {
                    if (bVenue2)
                    {
                        // The linked control of the other combo is hidden first, so only one venue
                        // selector is visible at a time.
                        PRI_oControlToLink[PRI_oCbVenue].Visible = false;
                        EnableLink(PRI_oCbVenue2, PRI_oControlToLink[PRI_oCbVenue2]);
                        // The venue label is shown only when the chosen combo has at least one
                        // item; with an empty list it is hidden.
                        if (PRI_oCbVenue2.Items.Count > 0)
                            PRI_oLblVenue.Visible = true;
                        else
                            PRI_oLblVenue.Visible = false;
                    }
                    else
                    {
                        PRI_oControlToLink[PRI_oCbVenue2].Visible = false;
                        EnableLink(PRI_oCbVenue, PRI_oControlToLink[PRI_oCbVenue]);
                        if (PRI_oCbVenue.Items.Count > 0)
                            PRI_oLblVenue.Visible = true;
                        else
                            PRI_oLblVenue.Visible = false;
                    }
                }
                else
                {
                    // Hiding both linked controls and the label leaves no routing controls on
                    // screen.
                    PRI_oLblVenue.Visible = false;
                    PRI_oControlToLink[PRI_oCbVenue2].Visible = false;
                    PRI_oControlToLink[PRI_oCbVenue].Visible = false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        /// <summary>
        /// Gives a grid shared settings: it fills its parent, hides the base grid lines, is
        /// read-only, and routes mouse-down to FrmMouseDown.
        /// </summary>
        private void InitCommonGrid(GridEx oGrid)
        {
            try
            {
                oGrid.RowSelectorPane.Visible = true;

                oGrid.Dock = DockStyle.Fill;
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;

                // Each call adds another handler, so this method is meant to run once per grid or
                // FrmMouseDown would fire several times per click.
                oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);

                oGrid.ReadOnly = true;
                oGrid.InterceptArrow = true;
                // New data rows are built from this template, so rows added later are
                // CustomDataRow instances.
                oGrid.DataRowTemplate = new CustomDataRow();

                // When PRI_bIsSvSDataExists is false, a fixed dark theme is applied: black
                // background, white text, and dark red horizontal lines with vertical lines off.
                if (!PRI_bIsSvSDataExists)
                {
                    oGrid.VtColor = Color.FromArgb(128, 0, 0);
                    oGrid.HzColor = Color.FromArgb(128, 0, 0);

                    oGrid.VtLine = false;
                    oGrid.HzLine = true;

                    oGrid.VtFreq = 1;
                    oGrid.HzFreq = 3;

                    oGrid.BackColor = Color.Black;
                    oGrid.ForeColor = Color.White;

                    // The header height is changed only if a header row already exists, such as
                    // the MgrRow that InitGrid adds.
                    if (oGrid.FixedHeaderRows.Count > 0)
                    {
                        oGrid.FixedHeaderRows[0].Height = 28;
                    }
                }

                if (oGrid.FixedHeaderRows.Count > 0)
                {
                    // Header text is black in both themes, including over the dark body.
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void UnSubscribeOnClose()
        {
            try
            {
                // The bracket and drip events are reached through their types, so these
                // subscriptions would outlive the form and keep calling it after close. Removing
                // with a new delegate works because delegate equality compares target and method.
                PRI_oSymFinder.OnSymbolSearch -= new com.welteno.gallero.SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
                MainFrame.OnBracketAdded -= new MainFrame.BracketHandler(OnBracketAdded);
                MainFrame.OnBracketRemoved -= new MainFrame.BracketHandler(OnBracketRemoved);
                DripOrder.OnDripAdded -= new DripOrder.DripHandler(OnDripAdded);
                DripOrder.OnDripRemoved -= new DripOrder.DripHandler(OnDripRemoved);
                DripOrder.OnDripModified -= new DripOrder.DripHandler(OnDripModified);
                DripOrder.OnDripStatusChanged -= new DripOrder.DripHandler(OnDripStatusChanged);
                // The base class then does its own unsubscribing before the tool object is
                // disposed and the grid's MouseMove handler is detached.
                base.UnSubscribeOnClose();

                PRI_oTool.Dispose();

                PRI_oGrid.MouseMove -= new MouseEventHandler(oGrid_MouseMove);
                
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void Dispose(Boolean bDisposing)
        {
            try
            {
                // components is the designer container; it is disposed only on an explicit
                // dispose, not when called from a finalizer.
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // If components.Dispose throws, the catch still runs base.Dispose so the base
                // cleanup is not skipped.
                base.Dispose(bDisposing);
            }
        }
    }
}
