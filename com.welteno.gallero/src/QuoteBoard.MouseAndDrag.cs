/*
 * Handles mouse and drag-and-drop on the quote board grid. A left press on a cell or text row
 * stores the press point in PRI_oMouseLocation. A later move of more than 3 pixels with the left
 * button held packs every selected header row into a DragDropData and starts a drag. On drop, the
 * window handle carried in that data decides the result: rows from another window are rebuilt as
 * new rows, and rows from this window are moved. Mouse moves over the Offer or Bid Price cells of
 * a selected row show the tick price box when order entry settings allow it, and right clicks
 * select the row and open the grid menu, whose items depend on the current row's token.
 */
using com.prideren.omne;
using com.prideren.omne.ose;
using com.welteno.gallero;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.UI;
using Xceed.Utils.Collections;
using USER_TYPES = com.welteno.gallero.LoginDetails.USER_TYPE;

namespace com.welteno.gallero
{
    #region QuoteBoard

    public partial class QuoteBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {

        #region Functional methods


        #region Public methods

        #region IsUpdatableField()
        /// <summary>
        /// Every path through the try block returns true, so the three listed features get the same
        /// answer as any other position; false comes only from the catch, after the exception is
        /// logged.
        /// </summary>
        public static bool IsUpdatableField(int iPosition)
        {
           try
           {
               if(iPosition == (int)(Features.absoluteFeatures.DP_LOW_PRICE) || 
                  iPosition == (int)(Features.absoluteFeatures.DP_HIGH_PRICE) ||
                  iPosition == (int)(Features.absoluteFeatures.VWAP_VOLUME))
                  return true;

               return true;//By default we must update the non-updatable fields.
           }
           catch (Exception _oEx)
           {
               AppMain.PUB_oCommonFuns.addToLog(_oEx);
               return false;
           }

        }

        #endregion

        #endregion

        #region Private methods

        #region HandleDragMouseMove
        /// <summary>
        /// Called from oCell_MouseMove once the pointer has moved far enough. It returns false
        /// without dragging when GetDragData finds nothing selected, and true after DoDragDrop,
        /// which runs its own message loop until the drop or cancel. The caller then returns before
        /// any tick box handling.
        /// </summary>
        private bool HandleDragMouseMove(object oElement)
        {
            try
            {

                DragDropData _oData = GetDragData();
                if (_oData == null)
                {
                    return false;
                }
                // Clearing the stored press point stops the next mouse moves from starting a
                // second drag until a new left press stores a fresh point; hiding the text row
                // edit box keeps it from floating over rows that may be moved.
                PRI_oMouseLocation = Point.Empty;
                this.PRI_oTxtGp.Visible = false;
                this.PRI_oGrid.DoDragDrop(_oData, DragDropEffects.Move);
                return true;
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
                return false;
            }

        }

        #endregion

        #region GetDragData
        /// <summary>
        /// Builds one DragDropData for the first selected header row in grid order and adds one
        /// more DragDropData to its AdditionalRows for each later selected header row. Returns null
        /// when nothing is selected, when no selected row is a header row, or on an exception.
        /// </summary>
        private DragDropData GetDragData()
        {
            try
            {

                Row _oRow;
                CellRow _oCr;
                TextRow _oTr;
                int iIndex;
                string _sSym = null, _sEnteredSym = null, _sExch = null;
                DragDropData _oDrData = null;

                // if you do not check for this you will catch an exception when PRI_oGrid.CurrentRow is called.
                if (PRI_oGrid.SelectedRows.Count == 0)
                {
                    return null;
                }

                object _oToken;
                // True when the row being packed is a text row; the drop side uses it to decide
                // whether to rebuild a text row or a value row.
                bool _bTrowFlag = false;

                // Iterate all the header rows which are selected.
                for (int i = 0; i < PRI_oGrid.HeaderRows.Count; i++)
                {
                    // Walking HeaderRows by index rather than SelectedRows keeps the packed rows
                    // in display order, whatever order the user selected them in.
                    _oRow = PRI_oGrid.HeaderRows[i];
                    if (_oRow.IsSelected)
                    {
                        // This header row position is what oCell_DragDrop uses to find the same
                        // row again when the drop lands in this window.
                        iIndex = this.GetIndex(_oRow);
                        // Reset for each row so a row with no token does not carry the previous
                        // row's symbol, exchange or entered text.
                        _sSym = null; _sEnteredSym = null; _sExch = null;
                        if ((_oCr = _oRow as CellRow) != null)
                        {
                            _oToken = _oCr.Tag;
                            if (_oToken != null)
                            {
                                if ((string)_oToken != "Invalid Symbol..")
                                {
                                    MarketRecord _oMkt;
                                    // Only a token found in the market store fills all three
                                    // fields; for symbol "ABC", exchange "X" and a separator "."
                                    // the entered symbol would be "ABC.X". A token missing from
                                    // the store leaves all three null.
                                    if (AppMain.PUB_oMarketStore.Contains(_oToken as String, out _oMkt))
                                    {
                                        _sSym = _oMkt.Get(Features.absoluteFeatures.SYMBOL);
                                        _sExch = _oMkt.Get(Features.absoluteFeatures.EXCHANGE);
                                        _sEnteredSym = _sSym + AppMain.PUB_oGlobalOptions.SymbolSeparator + _sExch;
                                    }
                                }
                                else
                                {
                                    // May be an invalid symbol!
                                    _sEnteredSym = (_oCr.Cells["Contract Name"].Value as string);
                                }
                            }

                            // A cell row whose token is the invalid marker keeps only the Contract
                            // Name text as the entered symbol, with symbol and exchange left null.
                            _bTrowFlag = false;
                        }
                        else if ((_oTr = _oRow as TextRow) != null)
                        {
                            _bTrowFlag = true;
                            // A text row has no token lookup; its caption travels as the entered
                            // symbol.
                            _sEnteredSym = _oTr.Text;
                        }

                        #region Update DragData object

                        if (_oDrData == null)
                        {
                            // The window handle stored here lets oCell_DragDrop tell a drop back
                            // into this window from a drop into another one.
                            _oDrData = new DragDropData(_sSym, _sExch, _sEnteredSym, _oRow.Tag, iIndex, this.Handle.ToInt32());
                            _oDrData.TextRow = _bTrowFlag;
                            // Colours and font are copied only where the row differs from the
                            // grid's own style; the drop side applies a colour only when it is not
                            // Color.Empty and a font only when IsFontPresent.
                            if (_oRow.BackColor != PRI_oGrid.BackColor)
                            {
                                _oDrData.BackColor = _oRow.BackColor;
                            }
                            if (_oRow.Font != PRI_oGrid.Font)
                            {
                                _oDrData.SetFont(_oRow.Font);
                            }
                            if (_oRow.ForeColor != PRI_oGrid.ForeColor)
                            {
                                _oDrData.ForeColor = _oRow.ForeColor;
                            }
                        }
                        else
                        {
                            // Later rows get the same fields and style handling as the first one,
                            // but are attached to it rather than becoming separate drag objects.
                            DragDropData _oAddRowData = new DragDropData(_sSym, _sExch, _sEnteredSym, _oRow.Tag, iIndex, this.Handle.ToInt32());
                            _oAddRowData.TextRow = _bTrowFlag;
                            if (_oRow.BackColor != PRI_oGrid.BackColor)
                            {
                                _oAddRowData.BackColor = _oRow.BackColor;
                            }
                            if (_oRow.Font != PRI_oGrid.Font)
                            {
                                _oAddRowData.SetFont(_oRow.Font);
                            }
                            if (_oRow.ForeColor != PRI_oGrid.ForeColor)
                            {
                                _oAddRowData.ForeColor = _oRow.ForeColor;
                            }

                            _oDrData.AdditionalRows.Add(_oAddRowData);
                        }

                        #endregion
                    }
                }
                // Stays null when the selection held no header rows.
                return _oDrData;
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
                return null;
            }
        }
        #endregion


        #endregion

        #region Event handlers

        #region oCell_MouseMove

        /// <summary>
        /// Does two things on each move over a cell: it may start a drag, and otherwise it decides
        /// whether the order tick box is shown next to the cell under the pointer.
        /// </summary>
        private void oCell_MouseMove(Object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                // A drag is considered only after a left press has stored a point and while the
                // left button is still held. With a press at (10,10), a move to (14,11) starts a
                // drag because 4 > 3, while a move to (12,12) does not.
                if (PRI_oMouseLocation != Point.Empty && oArgs.Button == MouseButtons.Left)
                {
                    // Compare if the mouse has been moved a little distance from the left mouse button press. 
                    if (((Math.Abs(this.PRI_oMouseLocation.X - oArgs.X) > 3) || (Math.Abs(this.PRI_oMouseLocation.Y - oArgs.Y) > 3)))
                    {
                        // Handle a mouse move when the left mouse button is also pressed.
                        // i.e. Start a drag.
                        if (this.HandleDragMouseMove(oSender))
                        {
                            //Cancel drag & do not show the Tick Box :: URS 2151
                            return;
                        }
                    }
                }

                Cell _oCell;
                // Past the drag test, only cells matter; any other sender leaves the tick box as
                // it is.
                if ((_oCell = oSender as Cell) == null)
                {
                    return;
                }

                // Skipping the rest for the same cell while the box is shown keeps the box from
                // being rebuilt and moved on every pixel of movement inside one cell.
                if ((object)PRI_oPrevCell == (object)_oCell && PUB_oTickPrice.Visible)
                {
                    return;
                }
                // The cell is remembered before the guards below, so a hidden box is re-evaluated
                // only after the pointer enters a different cell.
                PRI_oPrevCell = _oCell;

                //Fix for 14-May-2015 - BuySell Tickbox should not show to IB viewer
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)USER_TYPES.IB_VIEWER).ToString())
                {
                    // The user type is held as the enum's number in text form, so the comparison
                    // uses the integer value turned into a string.
                    PUB_oTickPrice.Hide();
                    return;
                }

                //Fix for 02-Feb-2016 - If Qty is zero then no need to show tick box.
                if (this.PRI_oNmQty.Value == 0)
                {
                    // The guards that follow also hide the box when the quantity is zero, when no
                    // account key is set, and when the limit option is not checked, so each of
                    // them must pass before the box can appear.
                    PUB_oTickPrice.Hide();
                    return;
                }

                //Fix for 20-Feb-2017 - When no account is chosen orderprice tool tip should not show.
                if (this.PRI_sAccKey == null)
                {
                    PUB_oTickPrice.Hide();
                    return;
                }

                if (!PRI_oRdLimit.Checked)
                {
                    PUB_oTickPrice.Hide();
                    return;
                }

                if (_oCell.FieldName == "Offer Price" && _oCell.ParentRow.IsSelected)
                {
                    // The Offer box is placed with its left edge one pixel inside the cell's right
                    // edge and its top raised by InvisibleHeight. For a cell with Right 200 and
                    // Top 40 and an InvisibleHeight of 10, the grid point is (199, 30), which is
                    // converted to screen coordinates for Show.
                    PRI_oPoint.X = _oCell.Bounds.Right - 1;
                    PRI_oPoint.Y = _oCell.Bounds.Top - this.PUB_oTickPrice.InvisibleHeight;

                    String _sToken = _oCell.ParentRow.Tag as String;

                    // Maximum show quantity is passed as -1 unless its checkbox is both visible
                    // and checked, and the user tag is passed as null unless its checkbox is
                    // checked.
                    this.PUB_oTickPrice.Show(PRI_sAccKey, _sToken, PRI_oGrid.PointToScreen(PRI_oPoint), PRI_oNmQty.Value,
                        PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked ? PRI_oNmMaxShowQty.Value : -1, PRI_oCbDuration.Text,
                        Tick.AskPrice, PRI_oChkOrderConfirm.Checked, GetVenueFromToken(_sToken), GetRoute(), PRI_oChkUserTag.Checked ? PRI_oCbUserTag.Text : null, GetWindowName());
                    return;
                }

                else if (_oCell.FieldName == "Bid Price" && _oCell.ParentRow.IsSelected)
                {
                    // The Bid box sits to the left of the cell: X = Left - Width + 1, and Y =
                    // Bottom - (Height - InvisibleHeight) + 1. For Left 100, Width 80, Bottom 60,
                    // Height 50 and InvisibleHeight 10, this gives (21, 21).
                    PRI_oPoint.X = _oCell.Bounds.Left - this.PUB_oTickPrice.Width + 1;
                    PRI_oPoint.Y = _oCell.Bounds.Bottom - (this.PUB_oTickPrice.Height - this.PUB_oTickPrice.InvisibleHeight) + 1;

                    String _sToken = _oCell.ParentRow.Tag as String;

                    this.PUB_oTickPrice.Show(PRI_sAccKey, _sToken, PRI_oGrid.PointToScreen(PRI_oPoint), PRI_oNmQty.Value,
                        PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked ? PRI_oNmMaxShowQty.Value : -1, PRI_oCbDuration.Text,
                        Tick.BidPrice, PRI_oChkOrderConfirm.Checked, GetVenueFromToken(_sToken), GetRoute(), PRI_oChkUserTag.Checked ? PRI_oCbUserTag.Text : null, GetWindowName());
                    return;
                }
                //Else hide
                PUB_oTickPrice.Hide();
            }
            catch (Exception _oEx)
            {
                // Any failure hides the box so it does not stay on screen with stale prices.
                PUB_oTickPrice.Hide();
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        #endregion

        #region InsertRow

        /// <summary>
        /// Inserts blank rows, as many as there are selected rows, above the topmost selected row;
        /// with nothing selected, one row is appended at the end. Returns false without changes
        /// when the grid lacks focus, when the text row edit box is open, or when the current cell
        /// row is being edited.
        /// </summary>
        private bool InsertRow(bool bIsValueRow)
        {
            try
            {
                if (!this.PRI_oGrid.Focused)
                {
                    return false;
                }

                Row _oRow;
                CellRow _oCrInsRow = this.PRI_oGrid.CurrentRow as CellRow;
                int iRowCount;
                int iIndex;
                int iCurrIndex;

                if (PRI_oTxtGp.Visible)
                {
                    return false;
                }

                if (_oCrInsRow != null && _oCrInsRow.IsBeingEdited)
                {
                    return false;
                }

                PRI_oTxtGp.Visible = false;

                // Check how many rows are selected by the user
                if ((iRowCount = this.PRI_oGrid.SelectedRows.Count) == 0)
                {
                    // There no rows so next insertion is 1 and at the very end.
                    iRowCount = 1;
                    // -1 marks the append case for the insert loop below.
                    iIndex = -1;
                }
                else
                {
                    // Starts from the last header index and keeps the smallest selected index.
                    // With rows 5, 2 and 7 selected, iIndex ends as 2, three rows are inserted at
                    // 2, and the old row 2 moves down to 5.
                    iIndex = this.PRI_oGrid.HeaderRows.Count - 1;
                    for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
                    {
                        // Get the minimum index of the selected rows from the grid.
                        iCurrIndex = this.PRI_oGrid.HeaderRows.IndexOf(PRI_oGrid.SelectedRows[i]);
                        if (iIndex > iCurrIndex)
                        {
                            iIndex = iCurrIndex;
                        }
                    }
                }

                // For the number of rows which are inserted
                for (int i = 0; i < iRowCount; i++)
                {
                    if (bIsValueRow)
                    {
                        // Add a custom value row
                        _oRow = new CustomValueRow();
                    }
                    else
                    {
                        // Add a custom text row.
                        _oRow = new CustomTextRow(true);
                        // Text rows get a fixed white-on-steel-blue style; value rows keep the
                        // grid's defaults.
                        _oRow.BackColor = Color.SteelBlue;
                        _oRow.ForeColor = Color.White;
                    }

                    // If no rows in the grid or rows not selected - Add new rows.
                    if (iIndex == -1)
                    {
                        this.PRI_oGrid.HeaderRows.Add(_oRow);
                    }
                    else
                    {
                        this.PRI_oGrid.HeaderRows.Insert(iIndex, _oRow);
                    }

                    // Finally apply event handlers if any.
                    this.ApplyEvents(_oRow);
                }
                return true;
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
                return false;
            }
        }

        #endregion

        #region PositionTextBox
        /// <summary>
        /// Opens the in-place editor for a text row by laying PRI_oTxtGp over it with the row's
        /// colours, font and text. The Validating handler elsewhere finds the edited row through
        /// the box's Tag.
        /// </summary>
        private void PositionTextBox(TextRow oRow)
        {
            try
            {
                PRI_oTxtGp.BackColor = oRow.BackColor;
                PRI_oTxtGp.ForeColor = oRow.ForeColor;
                PRI_oTxtGp.Font = oRow.Font;
                PRI_oTxtGp.Text = oRow.Text;

                // The box is inset 2 pixels from the row's left edge and narrowed by the same
                // amount.
                Rectangle oClientBounds = new Rectangle(oRow.ClientRectangle.X + 2, oRow.ClientRectangle.Y,
                    oRow.ClientRectangle.Width - 2, oRow.ClientRectangle.Height);

                // Setting Bounds fixes the box size; its location is overwritten below with grid
                // coordinates.
                PRI_oTxtGp.Bounds = oClientBounds;

                // Translate those bounds to grid coordinates.
                oClientBounds = oRow.ClientRectangleToGrid(oClientBounds);

                // Position the text box at the left of the text row, centred vertically.
                Point oPoint;
                // Centres the box vertically: for a row 20 pixels high and a box 16 pixels high,
                // the offset is 20/2 - 16/2 = 2.
                double dTemp = ((double)oClientBounds.Height) / 2 - ((double)PRI_oTxtGp.Height / 2);
                oPoint = new Point(oClientBounds.X, oClientBounds.Y + (int)dTemp);

                //Move the text box to the given point on the grid.
                PRI_oTxtGp.Location = oPoint;

                // This is used in the validating event handler.
                PRI_oTxtGp.Tag = oRow;

                // Finally make the text box visible, bring it to the front, and select the text.
                PRI_oTxtGp.Visible = true;
                PRI_oTxtGp.BringToFront();
                // Puts the caret after the existing text rather than selecting it, so typing
                // appends.
                PRI_oTxtGp.SelectionStart = PRI_oTxtGp.Text.Length;
                PRI_oTxtGp.Select();
                PRI_oTxtGp.Focus();
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }
        #endregion

        #region oCell_KeyDown

        /// <summary>
        /// Takes no action for any key.
        /// </summary>
        private void oCell_KeyDown(Object oSender, KeyEventArgs oArgs)
        {
        }

        #endregion

        #region oCell_MouseDown

        /// <summary>
        /// Handles presses on value cells. A single left click either enters edit mode or stores a
        /// possible drag start, and may load a volume into the order entry. A right click opens the
        /// grid menu, and a double click may open the order book.
        /// </summary>
        private void oCell_MouseDown(Object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                // Set when the row has no usable token, when the user is an IB viewer, when the
                // quantity is zero or when no account key is set. It blocks only the single-click
                // order actions; the menu and the order book still open.
                bool _bIsNoAction = false;

                Cell _oCell = oSender as Cell;
                Row _oRow = null;

                if (_oCell == null)
                {
                    return;
                }

                string sFlName = _oCell.FieldName;

                // If left button is clicked
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    // For some columns the control should be editable - comments, fourth mktval row
                    if (sFlName == "Contract Name" || (_oCell.ParentColumn as ColumnEx).UserDefined)
                    {
                        // Contract Name and user-defined columns go straight into edit mode and
                        // return, so no drag start point is stored for them and no order action
                        // follows.
                        _oCell.EnterEdit();
                        return;
                    }
                    else
                    {
                        // Store the current mouse location - incase we want to drag, if mouse has moved.
                        PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                    }
                }

                #region check for noaction

                _oRow = _oCell.ParentRow;
                // A null Tag and the invalid symbol marker both mean the row has no tradable
                // contract.
                if (_oRow.Tag == null || ((string)_oRow.Tag) == "Invalid Symbol.." || AppMain.PUB_oLoginDetails.sUserType == ((int)USER_TYPES.IB_VIEWER).ToString())
                {
                    _bIsNoAction = true;
                }
                //Fix for 02-Feb-2016 - If Qty is zero then no need to allow right click actions
                if (PRI_oNmQty.Value == 0 || String.IsNullOrEmpty(PRI_sAccKey))
                {
                    _bIsNoAction = true;
                }

                #endregion

                #region do right click

                // If right click show grid menu.
                if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {
                    // The Add Contract item and its separator are shown for value rows;
                    // oTextRow_MouseDown hides them for text rows.
                    PRI_oMnuAddContract.Visible = true;
                    PRI_oMnuSep22.Visible = true;

                    // Check if a row is selected
                    if (!_oRow.IsSelected)
                    {
                        // A right click on an unselected row replaces the selection with that row,
                        // so the menu acts on it; a right click inside an existing selection keeps
                        // a multi-row selection.
                        this.PRI_oGrid.SelectedRows.Clear();
                        this.PRI_oGrid.SelectedRows.Add(_oRow);
                        this.PRI_oGrid.CurrentRow = _oRow;
                        this.PRI_oGrid.CurrentCell = _oCell;
                    }
                    // The menu is placed at the current pointer position, converted to grid client
                    // coordinates.
                    this.ShowGridMenu(PRI_oGrid.PointToClient(Control.MousePosition));
                }
                #endregion

                #region double click on some cells

                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    // A double click opens the order book when the row is a no-action row or the
                    // field is not one of the three editable or volume fields. A double click on
                    // Bid Volume of a tradable row opens nothing, since the order code below runs
                    // only on single clicks.
                    if (_bIsNoAction || (sFlName != "Contract Name" && sFlName != "Bid Volume" && sFlName != "Offer Volume"))
                    {
                        ShowOrderBook();
                        return;
                    }
                }

                #endregion

                // Check for noaction after the above if block since we want to have push events.
                if (_bIsNoAction)
                {
                    return;
                }

                // Single-click order actions run only for rows that passed the no-action checks.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    // With this option on, the clicked row's token is handed to the order entry
                    // window.
                    if (AppMain.PUB_oGlobalOptions.BindPlaceOrderToQB)
                    {
                        //Set Token for opening new order entry window
                        PlaceOrder.SetToken(_oCell.ParentRow.Tag as string);
                    }

                    if (sFlName == "Offer Volume" || sFlName == "Bid Volume")
                    {
                        // Volume clicks also need an item chosen in the accounts box; otherwise
                        // the user is prompted and focus moves to that box.
                        if (this.PRI_oCbAccounts.SelectedItem == null || this.PRI_sAccKey == null)
                        {
                            AppMain.pMessage("Select an account");
                            this.PRI_oCbAccounts.Select();
                            this.PRI_oCbAccounts.Focus();
                            return;
                        }
                    }

                    #region if offer/bid volume, write to the place order window

                    // Handle the offer and bid. 
                    if (sFlName == "Offer Volume")
                    {
                        // The second argument is true for the offer side and false for the bid
                        // side.
                        this.HandleBidAskSizeClick(_oCell.ParentRow.Tag as string, true);
                    }
                    else if (sFlName == "Bid Volume")
                    {
                        HandleBidAskSizeClick(_oCell.ParentRow.Tag as string, false);
                    }

                    #endregion
                }
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        #endregion

        #region GetRealToken

        /// <summary>
        /// Returns the real token from the given market record when one is passed, then from the
        /// market store's record for the token, and otherwise the token unchanged. Any exception
        /// also returns the input token.
        /// </summary>
        public static string GetRealToken(string sToken, MarketRecord oMktData = null)
        {
            try
            {
                if (oMktData != null)
                    return oMktData.RealToken;

                MarketRecord _oMktData;
                if (AppMain.PUB_oMarketStore.Contains(sToken, out _oMktData))
                {
                    return _oMktData.RealToken;
                }
                return sToken;
            }
            catch
            {
                return sToken;
            }
        }

        #endregion

        #region oTextRow_MouseDown

        /// <summary>
        /// Handles presses on text rows: a single left click stores a drag start point, a right
        /// click opens the grid menu without the Add Contract item, and a double click opens the
        /// in-place text editor.
        /// </summary>
        private void oTextRow_MouseDown(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                TextRow _oRow = oSender as TextRow;

                #region LeftClick
                // The press point is stored before the null check, so a left press on any sender
                // can arm a drag.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    // Store the current mouse location for drag - if mouse has moved.
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
                #endregion
                if (_oRow == null)
                {
                    return;
                }

                #region RightClick
                if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {
                    PRI_oMnuAddContract.Visible = false;
                    PRI_oMnuSep22.Visible = false;

                    // Check if a row is selected.
                    if (!_oRow.IsSelected)
                    {
                        this.PRI_oGrid.SelectedRows.Clear();
                        this.PRI_oGrid.SelectedRows.Add(_oRow);
                        // Only the current row is set here, since text rows have no cells to make
                        // current.
                        this.PRI_oGrid.CurrentRow = _oRow;
                    }

                    // Show the grid's context menu.
                    this.ShowGridMenu(PRI_oGrid.PointToClient(Control.MousePosition));
                }
                #endregion

                #region DoubleClick

                // Double Left Clicked - Let the use edit the text.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    this.PositionTextBox(_oRow);
                }
                #endregion
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        #endregion

        #region ShowGridMenu
        /// <summary>
        /// Shows the grid context menu at the given grid point. The order items are enabled only
        /// for a row with a valid token, and the extra items are chosen by the modifier keys and
        /// the current row.
        /// </summary>
        private void ShowGridMenu(Point oPoint)
        {
            try
            {
                bool bDisable = false;

                // These four items start hidden on every showing, so each branch below only needs
                // to turn on what it wants.
                PRI_oMnuSep50.Available = false;
                PRI_oMnuAdditionalInfo.Available = false;
                PRI_oMnuMRV.Available = false;
                PRI_oMnuTradingSch.Available = false;

                // Check if current row is invalid token row or there is no roww
                if (PRI_oGrid.CurrentRow == null || PRI_oGrid.CurrentRow.Tag == null || (string)PRI_oGrid.CurrentRow.Tag == "Invalid Symbol..")
                {
                    // No current row, no token, or the invalid symbol marker all count as a row
                    // that cannot be traded.
                    bDisable = true;
                }

                this.PRI_oMnuBuyLimit.Enabled = !bDisable;
                this.PRI_oMnuBuyMarket.Enabled = !bDisable;
                this.PRI_oMnuSellLimit.Enabled = !bDisable;
                this.PRI_oMnuSellMarket.Enabled = !bDisable;

                // Show additional information if Shift Control Mod key is pressed and the user has clicked right mouse button.
                if (ModifierKeys == (Keys.Shift | Keys.Control))
                {
                    if (!bDisable)
                    {

                        PRI_oMnuSep50.Available = true;
                        PRI_oMnuAdditionalInfo.Text = "Additional Info";
                        PRI_oMnuAdditionalInfo.Available = true;
                        PRI_oMnuMRV.Available = true;
                    }
                    else
                    {
                        if (PRI_oGrid.CurrentRow != null)
                        {
                            CellRow _oCr;
                            if ((_oCr = PRI_oGrid.CurrentRow as CellRow) != null)
                            {

                                // For a row with no valid token, the entered Contract Name text is
                                // parsed as a symbol and exchange pair, and the extra items are
                                // offered only when ProcessSymbolExchangePair returns false for
                                // it.
                                string sFinalSd = _oCr.Cells["Contract Name"].Value as string;
                                string sSymbol, sExchange;
                                if (!String.IsNullOrEmpty(sFinalSd))
                                {
                                    if (!ProcessSymbolExchangePair(sFinalSd, out sSymbol, out sExchange))
                                    {
                                        // Enable just like any other token row.
                                        PRI_oMnuSep50.Available = true;
                                        PRI_oMnuMRV.Available = true;
                                        PRI_oMnuTradingSch.Available = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    //Fix for 26.11.2015 Push Scan request when value rows are right clicked.
                    if (GetCurrentToken() != null)
                    {
                        PRI_oMnuSep50.Available = true;
                        PRI_oMnuTradingSch.Available = true;
                    }
                }

                // Show the grid context menu
                this.PRI_oMnuGd.Show(PRI_oGrid, oPoint);
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        #endregion

        #region GetCurrentToken
        /// <summary>
        /// Returns the current row's token only when it is a string known to the market store. It
        /// returns null for no current row, a null Tag, the invalid symbol marker, an unknown
        /// token, or an exception.
        /// </summary>
        private string GetCurrentToken()
        {
            try
            {
                Row oCurrenRow;
                if ((oCurrenRow = this.PRI_oGrid.CurrentRow) == null)
                {
                    return null;
                }
                if (oCurrenRow.Tag == null)
                {
                    return null;
                }
                if (((string)oCurrenRow.Tag) == "Invalid Symbol..")
                {
                    return null;
                }
                if (AppMain.PUB_oMarketStore.Contains(oCurrenRow.Tag as string))
                {
                    return oCurrenRow.Tag as string;
                }
                return null;
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
                return null;
            }
        }
        #endregion


        #region oCell_MouseUp
        /// <summary>
        /// Clearing the press point on release means a later move with the left button held cannot
        /// start a drag from an old press.
        /// </summary>
        private void oCell_MouseUp(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }
        #endregion


        #region GetIndex

        /// <summary>
        /// Returns the row's position among the header rows, or -1 for a null row or an exception.
        /// </summary>
        private int GetIndex(Row oRow)
        {
            try
            {
                if (oRow != null)
                {
                    return this.PRI_oGrid.HeaderRows.IndexOf(oRow);
                }
                return -1;
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
                return -1;
            }
        }

        #endregion

        #region ExchangeRows
        /// <summary>
        /// Swaps two header rows with two remove and insert pairs, which works in either order of
        /// the indices. With A at 1 and B at 4: removing A puts B at 3, inserting A at 4 gives [..,
        /// B, A, ..], removing B puts A at 3, and inserting B at 1 leaves B at 1 and A at 4.
        /// </summary>
        private void ExchangeRows(int iSource, int iTarget)
        {
            try
            {
                Row _oSrcRow = this.PRI_oGrid.HeaderRows[iSource];
                Row _oTarRow = this.PRI_oGrid.HeaderRows[iTarget];

                _oSrcRow.Remove();
                this.PRI_oGrid.HeaderRows.Insert(iTarget, _oSrcRow);
                _oTarRow.Remove();
                this.PRI_oGrid.HeaderRows.Insert(iSource, _oTarRow);
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }
        #endregion

        #region MoveRows
        /// <summary>
        /// Moves one header row to iTarget. When it lands at the last position, a fresh value row
        /// with its events applied is appended after it, so a blank value row follows the moved
        /// row.
        /// </summary>
        private void MoveRows(int iSource, ref int iTarget)
        {

            try
            {
                Row _oSrcRow = this.PRI_oGrid.HeaderRows[iSource];
                _oSrcRow.Remove();
                this.PRI_oGrid.HeaderRows.Insert(iTarget, _oSrcRow);

                if (iTarget == this.PRI_oGrid.HeaderRows.Count - 1)
                {
                    _oSrcRow = new CustomValueRow();
                    this.PRI_oGrid.HeaderRows.Add(_oSrcRow);
                    this.ApplyEvents(_oSrcRow);
                }
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }
        #endregion

        #region oCell_DragOver
        /// <summary>
        /// Runs while something is dragged over a cell. It sets the allowed effect, records the
        /// hovered target in PRI_oSelectedElement for oCell_DragDrop, and scrolls the grid as the
        /// pointer nears the edges.
        /// </summary>
        private void oCell_DragOver(Object oSender, DragEventArgs oArgs)
        {
            try
            {

                // Check if the DragEventArgs dont have the data in the right format.
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    // Foreign data is accepted only as a file list, and only as a copy, while this
                    // board is attached and a user is logged in.
                    Array _aFiles = oArgs.Data.GetData(DataFormats.FileDrop) as Array;

                    // If its a file then check if its attached.
                    if (_aFiles != null && this.Attached)
                    {
                        if (AppMain.PUB_bLoggedIn)
                        {
                            // Yes the quote board is attached
                            oArgs.Effect = DragDropEffects.Copy;
                            return;
                        }
                        oArgs.Effect = DragDropEffects.None;
                        return;
                    }
                    else
                    {
                        oArgs.Effect = DragDropEffects.None;
                        return;
                    }
                }

                // Extract the drag data.
                DragDropData _oDData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                this.PRI_oTxtGp.Visible = false;

                // Change effect to move.
                oArgs.Effect = DragDropEffects.Move;
                // DragEventArgs gives screen coordinates, so they are converted to grid client
                // coordinates before hit testing.
                Point oPoint = this.PRI_oGrid.PointToClient(new Point(oArgs.X, oArgs.Y));

                // Get the element at the relative X,Y of the grid.
                VisualGridElement _oElement = PRI_oGrid.GetVisualGridElementAtPoint(oPoint);

                Row _oNewRow;
                if (_oElement is Cell)
                {
                    _oNewRow = ((Cell)_oElement).ParentRow;
                    // For a cell, the target is the row's cell in the first visible column; for a
                    // text row, it is the row itself. Any other element returns with the target
                    // unchanged.
                    this.PRI_oSelectedElement = ((CellRow)_oNewRow).Cells[this.PRI_oGrid.FirstVisibleColumn.Index];
                }
                else if (_oElement is TextRow)
                {
                    _oNewRow = (TextRow)_oElement;
                    this.PRI_oSelectedElement = _oNewRow;
                }
                else
                {
                    return;
                }

                // Hovering the first visible row brings the row above it into view, so dragging
                // upward scrolls. If row 5 is the first visible row, row 4 is scrolled in; row 0
                // has nothing above it.
                if (_oNewRow == this.PRI_oGrid.FirstVisibleRow)
                {
                    int iTmp = this.GetIndex(_oNewRow);
                    if (iTmp > 0)
                    {
                        //Scroll Up... So that the above row which is not visible becomes visible.
                        this.PRI_oGrid.HeaderRows[iTmp - 1].BringIntoView();
                    }
                }
                else
                {
                    // Any other hovered row is brought fully into view, which scrolls downward
                    // when the pointer sits on a partly visible bottom row.
                    _oNewRow.BringIntoView();
                }

                if (_oDData.Handle != Handle.ToInt32())
                {
                    // data came from somewhere else
                    int iIndex = this.GetIndex(_oNewRow);
                    if (PRI_oSelectedElement != null)
                    {
                        // The target is invalidated so the grid repaints it during the drag.
                        this.PRI_oSelectedElement.Invalidate();
                    }
                }
                else
                {
                    //data came from this very list

                    if (PRI_oSelectedElement != null)
                    {
                        this.PRI_oSelectedElement.Invalidate();
                    }
                }
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        #endregion

        #region oCell_DragDrop
        /// <summary>
        /// Completes a drop on the grid. File lists go to the main frame. Rows dragged from another
        /// window are rebuilt as new rows at the target, and rows dragged from this window are
        /// moved there; either way the placed rows become the selection.
        /// </summary>
        private void oCell_DragDrop(Object oSender, DragEventArgs oArgs)
        {
            try
            {
                Point _oPoint;
                Row oNewRow;
                int iNewRowIndex;
                VisualGridElement _oElement;
                DragDropData _oDData;
                Row _oRow;
                Array _aFiles;

                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    _aFiles = oArgs.Data.GetData(DataFormats.FileDrop) as Array;
                    if (_aFiles != null && this.Attached)
                    {
                        // BeginInvoke queues the file handling on the main frame's thread so it
                        // runs after this drop event returns; the frame is then activated.
                        AppMain.PUB_oMainFrame.BeginInvoke(new MainFrame.DoFileDrop(AppMain.PUB_oMainFrame.DoDragFileInto), new object[] { _aFiles });
                        AppMain.PUB_oMainFrame.Activate();
                        return;
                    }
                    else
                    {
                        oArgs.Effect = DragDropEffects.None;
                        return;
                    }
                }

                _oDData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                // The target stored by DragOver is cleared and repainted first, so no stale target
                // remains even if the drop lands on no row.
                _oElement = this.PRI_oSelectedElement;
                this.PRI_oSelectedElement = null;
                if (_oElement != null)
                {
                    _oElement.Invalidate();
                }

                this.PRI_oTxtGp.Visible = false;

                // Change effect from none to move, when drop occurred.
                oArgs.Effect = DragDropEffects.Move;

                // Get relative (to grid) co-ordinates.
                _oPoint = this.PRI_oGrid.PointToClient(new Point(oArgs.X, oArgs.Y));

                // Get the element at the mouse's relative location.
                _oElement = this.PRI_oGrid.GetVisualGridElementAtPoint(_oPoint);

                // Check if the element is a cell or text row.
                if (_oElement is Cell)
                {
                    oNewRow = ((Cell)_oElement).ParentRow;
                }
                else if (_oElement is TextRow)
                {
                    oNewRow = (TextRow)_oElement;
                }
                else
                {
                    return;
                }

                ArrayList _oTmpRows = new ArrayList();
                // The target index is taken before any rows are inserted or removed.
                iNewRowIndex = this.GetIndex(oNewRow);
                // A different source handle means the rows came from another window. They are
                // inserted one after another starting at the target index, so a target at 3
                // receives three dropped rows at 3, 4 and 5 and itself moves to 6.
                if (_oDData.Handle != Handle.ToInt32())
                {
                    this.PRI_oGrid.SelectedRows.Clear();

                    _oTmpRows.Add(_oDData);
                    ArrayList _oAdditionalRows = _oDData.AdditionalRows;
                    if (_oAdditionalRows != null)
                    {
                        for (int i = 0; i < _oAdditionalRows.Count; i++)
                        {
                            _oTmpRows.Add(_oAdditionalRows[i]);
                        }
                    }

                    // data came from somewhere else , so you need to add it as a new row.
                    for (int i = 0; i < _oTmpRows.Count; i++)
                    {
                        _oDData = _oTmpRows[i] as DragDropData;
                        if (!_oDData.TextRow)
                        {
                            _oRow = new CustomValueRow();
                        }
                        else
                        {
                            _oRow = new CustomTextRow(true);
                        }
                        this.PRI_oGrid.HeaderRows.Insert(iNewRowIndex++, _oRow);
                        // Events are attached before styling and content are applied to the new
                        // row.
                        this.ApplyEvents(_oRow);

                        if (_oDData.BackColor != Color.Empty)
                        {
                            _oRow.BackColor = _oDData.BackColor;
                        }
                        if (_oDData.ForeColor != Color.Empty)
                        {
                            _oRow.ForeColor = _oDData.ForeColor;
                        }
                        if (_oDData.IsFontPresent)
                        {
                            // When a font was carried, ApplyFontToMarketMode is called on the row
                            // after the font is set.
                            _oRow.Font = _oDData.GetFont();

                            // Fix for Orename by 3rd party case issue to give respective hihlights.
                            ApplyFontToMarketMode(_oRow);
                        }

                        if (_oDData.TextRow)
                        {
                            ((TextRow)_oRow).Text = _oDData.EnteredSym;
                        }
                        else
                        {
                            // Value rows are rebuilt from the carried symbol, exchange, entered
                            // text and token; text rows only get their caption back.
                            ProcessSymbol(_oRow as CellRow, _oDData.Symbol, _oDData.Exchange, _oDData.EnteredSym, _oDData.Token as string);
                        }
                        this.PRI_oGrid.SelectedRows.Add(_oRow);
                    }
                }
                else
                {
                    // data came from this list, so you need to move the row

                    // Create a list of all the selected rows - including the current source row.
                    _oTmpRows.Add(this.PRI_oGrid.HeaderRows[_oDData.Index]);
                    // The rows are found by the header indices captured in GetDragData, so those
                    // indices must still point at the same rows when the drop happens.
                    ArrayList _oAdditionalRows = _oDData.AdditionalRows;
                    if (_oAdditionalRows != null)
                    {
                        for (int i = 0; i < _oAdditionalRows.Count; i++)
                        {
                            DragDropData _odData = _oAdditionalRows[i] as DragDropData;
                            _oTmpRows.Add(this.PRI_oGrid.HeaderRows[_odData.Index]);
                        }
                    }

                    // 2. Now that you have all the rows to be moved, remove all of them.
                    for (int i = 0; i < _oTmpRows.Count; i++)
                    {
                        // All rows are collected before any are removed, so removals cannot shift
                        // the indices still being looked up.
                        _oRow = _oTmpRows[i] as Row;
                        this.PRI_oGrid.HeaderRows.Remove(_oRow);
                    }

                    // Get the new row index - in case the row is moved back into the same grid.
                    if (GetIndex(oNewRow) != -1)
                    {
                        // After removal, the target's index is read again; it is -1 when the
                        // target was itself one of the moved rows, and then the index taken before
                        // removal is kept.
                        iNewRowIndex = GetIndex(oNewRow);
                    }

                    // When moving rows from a lower index to a higher one, insert them after the target row.
                    if (_oDData.Index <= iNewRowIndex)
                    {
                        // Moving down places the rows below the target. Dragging row 2 onto row 5
                        // leaves the target at 4 after removal, and since 2 <= 4, insertion starts
                        // at 5. Dragging row 5 onto row 2 keeps 2 and inserts above the target.
                        iNewRowIndex++;
                    }

                    // Clear the previous selection - all the rows removed will not be automatically removed from the selection list.
                    this.PRI_oGrid.SelectedRows.Clear();

                    // insert the rows based on the index of the new row.
                    _oRow = null;
                    for (int i = 0; i < _oTmpRows.Count; i++)
                    {
                        _oRow = _oTmpRows[i] as Row;
                        // An index past the end, which is possible after removals, falls back to
                        // appending.
                        if (iNewRowIndex <= this.PRI_oGrid.HeaderRows.Count)
                        {
                            this.PRI_oGrid.HeaderRows.Insert(iNewRowIndex, _oRow);
                        }
                        else
                        {
                            this.PRI_oGrid.HeaderRows.Add(_oRow);
                        }
                        iNewRowIndex++;
                        this.PRI_oGrid.SelectedRows.Add(_oRow);
                    }

                    // Take the index of the last moved row.
                    if (_oRow != null)
                    {
                        // The current cell is moved to the same column in the last moved row, so
                        // the grid highlights where the rows landed.
                        iNewRowIndex = this.GetIndex(_oRow);
                    }
                    else
                    {
                        iNewRowIndex = 0;
                    }
                    if (this.PRI_oGrid.HeaderRows[iNewRowIndex] is CellRow && this.PRI_oGrid.CurrentCell != null)
                    {
                        // Insert current and highlight it then. In order to see it just set the current cell property.
                        this.PRI_oGrid.CurrentCell = ((CellRow)this.PRI_oGrid.HeaderRows[iNewRowIndex]).Cells[this.PRI_oGrid.CurrentCell.ParentColumn.Index];
                    }
                }
            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        #endregion

        #endregion

        #endregion
    }
    #endregion
}
