/*
 * Handles editing and styling in the quote board grid. A symbol cell is edited as symbol,
 * separator and exchange text, and when the edit ends that text is split into a token. The row is
 * then filled from the market store, marked with the "Invalid Symbol.." tag, or passed to
 * PRI_oSymbolFinder for a lookup. Each row's Tag holds its token, that marker or null, and
 * PUB_oTagList maps a token to the rows that show it, so retagging a row must first take it out of
 * that list and drop one subscription. Other handlers draw a red gradient on the dragged-over
 * element, commit text from a floating text box, sort rows in blocks divided by TextRows, open an
 * order book and apply fonts and colours. Every handler logs exceptions instead of letting them
 * escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
    public partial class QuoteBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
  {
    #region Event Handlers

    /// <summary>
    /// Paints only the element held in PRI_oSelectedElement, which oCell_DragLeave clears; all
    /// other cells and rows keep the grid's normal look. The fill fades from red to the element's
    /// background colour, or to the grid's selection colour when the row is selected and the grid
    /// has focus, and the text is redrawn in white on top.
    /// </summary>
    private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
    {
      try
      {
        if (oSender == PRI_oSelectedElement)
        {
          Color oBColor;
          Cell oCell;
          TextRow oTextRow;
          string sText;
          if ((oCell = oSender as Cell) != null)
          {
            sText = oCell.Value as string;
            if (oCell.ParentRow.IsSelected && PRI_oGrid.Focused)
              oBColor = PRI_oGrid.SelectionBackColor;
            else   
              oBColor = oCell.BackColor;
            // The rectangle starts one pixel left of the client area and is one pixel wider, so
            // its right edge still meets the client width.
            Rectangle oRect = new Rectangle(-1, 0, oArgs.ClientRectangle.Width + 1, oArgs.ClientRectangle.Height);
            // An angle of 0 runs the gradient left to right, with red at the left edge and the
            // background colour at the right.
            LinearGradientBrush o = new LinearGradientBrush(oRect, Color.Red, oBColor, 0, false);
            oArgs.Graphics.FillRectangle(o, oRect);
            // Null or empty text skips DrawString and leaves only the gradient.
            if (!(string.IsNullOrEmpty(sText)))
              oArgs.Graphics.DrawString(sText, oCell.Font, Brushes.White, oArgs.DisplayRectangle, oCell.GetStringFormatToPaint());
          }
          else if ((oTextRow = oSender as TextRow) != null)
          {
            // The TextRow branch works like the Cell branch but uses the row's own Text, Font and
            // string format.
            sText = oTextRow.Text;
            if (oTextRow.IsSelected && PRI_oGrid.Focused)
              oBColor = PRI_oGrid.SelectionBackColor;
            else
              oBColor = oTextRow.BackColor;

            Rectangle oRect = new Rectangle(-1, 0, oArgs.ClientRectangle.Width + 1, oArgs.ClientRectangle.Height);
            LinearGradientBrush o = new LinearGradientBrush(oRect, Color.Red, oBColor, 0, false);
            oArgs.Graphics.FillRectangle(o, oRect);
            if (!(string.IsNullOrEmpty(sText)))
              oArgs.Graphics.DrawString(sText, oTextRow.Font, Brushes.White, oArgs.DisplayRectangle, oTextRow.GetStringFormatToPaint());
          }
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    private void oCell_DragLeave(object oSender, EventArgs oArgs)
    {
      try
      {
        if (PRI_oSelectedElement != null)
        {
          // The field is cleared before Invalidate, so the repaint that follows fails
          // oCell_Paint's check and draws the element normally.
          VisualGridElement o = PRI_oSelectedElement;
          PRI_oSelectedElement = null;
          if (o != null)
            o.Invalidate();
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    /// <summary>
    /// Return writes the floating text box into the TextRow stored in its Tag and hides the box;
    /// other keys only edit the box.
    /// </summary>
    private void TxtGpKeyDown(object oSender, KeyEventArgs oArgs)
    {
      try
      {
        if (oArgs.KeyCode == Keys.Return)
        {
          if (PRI_oTxtGp.Tag is TextRow)
            ((TextRow)PRI_oTxtGp.Tag).Text = PRI_oTxtGp.Text;
          PRI_oTxtGp.Visible = false;
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    /// <summary>
    /// Leaving the box commits its text the same way Return does, so clicking away keeps what was
    /// typed.
    /// </summary>
    private void TxtGpLeave(object oSender, EventArgs oArgs)
    {
      try
      {
        if (PRI_oTxtGp.Tag is TextRow)
          ((TextRow)PRI_oTxtGp.Tag).Text = PRI_oTxtGp.Text;
        PRI_oTxtGp.Visible = false;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    /// <summary>
    /// Validated repeats the commit, so whichever of the three events fires, the TextRow ends up
    /// with the box's text.
    /// </summary>
    private void TxtGpValidated(object oSender, EventArgs oArgs)
    {
      try
      {
        if (PRI_oTxtGp.Tag is TextRow)
          ((TextRow)PRI_oTxtGp.Tag).Text = PRI_oTxtGp.Text;
        PRI_oTxtGp.Visible = false;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
        /// <summary>
        /// Before the edit starts, replaces the shown value with record field 1, the symbol
        /// separator and field 0. oCell_LeavingEdit splits this same form back into symbol and
        /// exchange. Rows with no tag, with the "Invalid Symbol.." tag, or with a token not in the
        /// market store keep their current text. For example, with "." as separator and fields 1
        /// and 0 set to "ABC" and "X", the cell shows "ABC.X".
        /// </summary>
        private void oCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow;
                if (oRow.Tag == null)
                {
                    return;
                }
                if ((string)oRow.Tag == "Invalid Symbol..")
                {
                    return;
                }
                MarketRecord oMarketRecord;
                if (!AppMain.PUB_oMarketStore.Contains(oRow.Tag as string, out oMarketRecord))
                {
                    return;
                }
                oCell.Value = oMarketRecord.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oMarketRecord.Get(0);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        /// <summary>
        /// Runs when the user leaves a symbol cell and decides what the row holds next. Input that
        /// changes nothing only ends the edit. Otherwise the text is split into symbol and exchange
        /// and the row's old token is released. The row is then cleared, marked invalid, searched
        /// across all exchanges, filled from the market store, or handed to PRI_oSymbolFinder for a
        /// lookup by row index.
        /// </summary>
        private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
    {
      try
      {
        string sSymbol = string.Empty;
        string sExchange = string.Empty;
        string sToken = string.Empty;
        bool bIV = false;
        bool bAllExchanges = false;

        CustomValueRow oRow = (CustomValueRow)((Cell)oSender).ParentRow;
                Cell o = (Cell)oSender;
        object oNewValue = oArgs.NewValue;
                string sExistingSymbol;
                // These early exits cover edits that change nothing, so the row keeps its token
                // and its subscription.
                if (o.Value != null && oNewValue != null)
                {
                    string sNV = oNewValue.ToString();
                    if (oRow.Tag != null && (string)oRow.Tag != "Invalid Symbol..")
                    {
                        MarketRecord oMarketRecord;
                        if (AppMain.PUB_oMarketStore.Contains(oRow.Tag as string, out oMarketRecord))
                        {
                            sExistingSymbol = oMarketRecord.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oMarketRecord.Get(0);

                            // If the user types back exactly the text oCell_EnteringEdit put in,
                            // the short value (field 1) is restored and the row is not processed
                            // again.
                            if (sNV == sExistingSymbol)
                            {
                                oArgs.NewValue = oMarketRecord.Get(1);
                                oRow.EndEdit();
                                return;
                            }
                        }
                    }
                    
                    // Text equal to the value before the edit, compared as strings, also counts as
                    // no change.
                    if (o.Value.ToString() == sNV)
                    {
                        oRow.EndEdit();
                        return;
                    }
                }
                else if (o.Value == null && oNewValue == null)
                {
                    oRow.EndEdit();
                    return;
                }

        // Editing the last header row adds a new CustomValueRow with the usual events wired to it,
        // so an empty row stays ready below it for the next entry.
        if (GetIndex(oRow) == PRI_oGrid.HeaderRows.Count - 1)
        {
          CustomValueRow oCustomValueRow = new CustomValueRow();
          PRI_oGrid.HeaderRows.Add(oCustomValueRow);
          ApplyEvents(oCustomValueRow);
        }
        
        // Valid input must split into exactly two non-empty parts, symbol first and exchange
        // second. If Split returns "ABC" and "X", those are used; one part, three parts or an
        // empty part sets bIV.
        if (!MainFrame.IsEmpty(oNewValue))
        {
          string[] sResult = MainFrame.Split(oNewValue.ToString());
          if (sResult.Length == 2)
          {
            sSymbol = sResult[0];
            sExchange = sResult[1];
            if (sSymbol.Length == 0 || sExchange.Length == 0)
              bIV = true;
          }
          else
            bIV = true;
        }
        // An exchange of "*" leaves sToken empty and sets bAllExchanges, so the row goes to
        // FindExchanges instead of a token lookup.
        if (!bIV && !MainFrame.IsEmpty(oNewValue))
        {
          if (sExchange == "*")
            bAllExchanges = true;
          else
            sToken = AppMain.generateToken(sExchange, sSymbol);
        }
               

        // Any earlier token is released before the row is reused. The row leaves that token's list
        // and one subscription is dropped, then ClearRow empties the row but keeps Contract Name.
        if (oRow.Tag != null)
        {
          if ((string)oRow.Tag != "Invalid Symbol..")
            RemoveFromTagList(oRow.Tag as string, oRow);
          ClearRow(oRow, false);
        }
        if (MainFrame.IsEmpty(oNewValue))
          ClearRow(oRow, false);
        else if (bIV)
        {
          ClearRow(oRow, false);
          oRow.Tag = "Invalid Symbol..";
        }
        else if (MainFrame.IsEmpty(sToken))
        {
          // If sToken is empty without the wildcard, the row stays cleared and no lookup starts.
          if (bAllExchanges)
            PRI_oSymbolFinder.FindExchanges(sSymbol, GetIndex(oRow), true, false);
        }
        else if (AppMain.PUB_oMarketStore.Contains(sToken))
        {
          // A token already in the market store fills the row at once. If Contract Name is
          // non-empty after PopulateRow, that value becomes the committed edit value in place of
          // the typed text, and the row joins the token's list.
          PopulateRow(sToken, oRow);
                    if (!MainFrame.IsEmpty(oRow.Cells["Contract Name"].Value))
                        oArgs.NewValue = oRow.Cells["Contract Name"].Value; 
          AddToTagList(sExchange, sSymbol, sToken, oRow);
        }
        else
          PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, GetIndex(oRow), true, false);
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    /// <summary>
    /// Runs the leave-edit logic on a row that is not being edited, taking its input from the
    /// Contract Name cell. A null value returns at once. Otherwise the row takes the same branches
    /// as in oCell_LeavingEdit, but with no exit for unchanged input and no empty row added, and a
    /// resolved Contract Name is written back into the cell.
    /// </summary>
    private void ReprocessSymbol(CellRow oRow)
    {
      try
      {
        object oNewValue;
        string sSymbol = string.Empty;
        string sExchange = string.Empty;
        string sToken = string.Empty;
        bool bIV = false;
        bool bAllExchanges = false;

                Cell o = oRow.Cells["Contract Name"];
                oNewValue = o.Value;
                string sExistingSymbol;
                if (oNewValue != null)
                {
                    string sNV = oNewValue.ToString();
                    if (oRow.Tag != null && oRow.Tag != null && (string)oRow.Tag != "Invalid Symbol..")
                    {
                        MarketRecord oMarketRecord;
                        if (AppMain.PUB_oMarketStore.Contains(oRow.Tag as string, out oMarketRecord))
                        {
                            sExistingSymbol = oMarketRecord.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oMarketRecord.Get(0);
                        }
                    }
                }
                else if (oNewValue == null)
                {
                    return;
                }

                if (!MainFrame.IsEmpty(oNewValue))
        {
          string[] sResult = MainFrame.Split(oNewValue.ToString());
          if (sResult.Length == 2)
          {
            sSymbol = sResult[0];
            sExchange = sResult[1];
            if (sSymbol.Length == 0 || sExchange.Length == 0)
              bIV = true;
          }
          else
            bIV = true;
        }
        if (!bIV && !MainFrame.IsEmpty(oNewValue))
        {
          if (sExchange == "*")
            bAllExchanges = true;
          else
            sToken = AppMain.generateToken(sExchange, sSymbol);
        }

        if (oRow.Tag != null)
        {
          if ((string)oRow.Tag != "Invalid Symbol..")
            RemoveFromTagList(oRow.Tag as string, oRow);
          // ClearRow is called with bClearAll false, so the Contract Name text being processed is
          // still there after the clear.
          ClearRow(oRow as CustomValueRow, false);
        }
        if (MainFrame.IsEmpty(oNewValue))
          ClearRow(oRow as CustomValueRow, false);
        else if (bIV)
        {
          ClearRow(oRow as CustomValueRow, false);
          oRow.Tag = "Invalid Symbol..";
        }
        else if (MainFrame.IsEmpty(sToken))
        {
          if (bAllExchanges)
            PRI_oSymbolFinder.FindExchanges(sSymbol, GetIndex(oRow), true, false);
        }
        else if (AppMain.PUB_oMarketStore.Contains(sToken))
        {
          PopulateRow(sToken, oRow);
                    if (!MainFrame.IsEmpty(oRow.Cells["Contract Name"].Value))
                        o.Value = oRow.Cells["Contract Name"].Value; 
          AddToTagList(sExchange, sSymbol, sToken, oRow);
        }
        else
          PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, GetIndex(oRow), true, false);
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    /// <summary>
    /// Applies a lookup result to a row. A null token does nothing. The "Invalid Symbol.." token
    /// marks the row and shows the text the user entered. A token found in the market store fills
    /// the row and adds it to the token's list. Any other token shows symbol, separator and
    /// exchange and starts a new PRI_oSymbolFinder search for the row's index.
    /// </summary>
    private void ProcessSymbol(CellRow oNewRow, string sSymbol, string sExchange, string sEnteredSym, string sToken)
    {
      try
      {     
        if (sToken == null)
          return;

        if (sToken == "Invalid Symbol..")
        {
          oNewRow.Tag = "Invalid Symbol..";
                    oNewRow.Cells["Contract Name"].Value = sEnteredSym;
        }
        else if (AppMain.PUB_oMarketStore.Contains(sToken))
        {
          PopulateRow(sToken, oNewRow);
          AddToTagList(sToken, oNewRow);
        }
        else
        {
          oNewRow.Cells["Contract Name"].Value = sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + sExchange;
          PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, GetIndex(oNewRow), true, false);
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    /// <summary>
    /// Empties each cell whose column is not a user-defined ColumnEx; Contract Name is emptied only
    /// when bClearAll is true. It then drops the row's market data, its token tag, the tag on cell
    /// index 2 and its update flag, and ends the edit. For example, with bClearAll false, a row
    /// keeps its Contract Name and any user-defined column values and loses everything else.
    /// </summary>
    private static void ClearRow(CustomValueRow oRow, bool bClearAll)
    {
      try
      {
        ColumnEx oColumnEx;

        foreach (Cell oCell in oRow.Cells)
          if ((oColumnEx = oCell.ParentColumn as ColumnEx) == null || !oColumnEx.UserDefined)
            if (oCell.FieldName != "Contract Name" | bClearAll)
              oCell.Value = string.Empty;

        oRow.PUB_oMktData = null;
        oRow.Tag = null;
        oRow.Cells[2].Tag = null;
                oRow.PUB_bUpdate = false;
                oRow.EndEdit();
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }

    }

    /// <summary>
    /// Looks up the token's record to pass exchange (field 0) and symbol (field 1) to the
    /// four-argument overload; a token not in the store is ignored.
    /// </summary>
    private void RemoveFromTagList(string sToken, CellRow oRow)
    {
      try
      {

        MarketRecord oMarketRecord;
        if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
          RemoveFromTagList(oMarketRecord.Get(0), oMarketRecord.Get(1), sToken, oRow);
      }
      catch (Exception oException)
      {
       AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    /// <summary>
    /// Takes the row out of the token's row list and unsubscribes once for that symbol and
    /// exchange. When no rows remain, the token is also removed from PRI_sTokens. A row that is not
    /// in the list changes nothing, so a repeated call does not unsubscribe twice.
    /// </summary>
    private void RemoveFromTagList(string sExchange, string sSymbol, string sToken, CellRow oRow)
    {
      try
      {
        if (PUB_oTagList.ContainsKey(sToken))
        {
          List<CellRow> oTagList = PUB_oTagList[sToken];
          if (oTagList.Contains(oRow))
          {
            oTagList.Remove(oRow);
            if (oTagList.Count == 0)            
              PRI_sTokens.Remove(sToken);

            ChangeSubCount(sSymbol, sExchange, WatchNature.UnSubscribe);
          }
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }

    }
    /// <summary>
    /// The insert-row and insert-label menu items differ only in the flag they pass to InsertRow.
    /// </summary>
    private void MnuInsertRowClick(object oSender, EventArgs oArgs)
    {
      try
      {
        InsertRow(true);
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    private void MnuDeleteRowClick(object oSender, EventArgs oArgs)
    {
      try
      {
        DeleteRow();
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    private void MnuInsertLabelClick(object oSender, EventArgs oArgs)
    {
      try
      {
        InsertRow(false);
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }  
        #region Sorting

        /// <summary>
        /// Sorts the header rows strictly between iStart and iEnd by column iIndex, using that
        /// column's DataComparer. Each position is compared with every later one, and a pair found
        /// out of order goes to ExchangeRows. The bounds themselves never move, so TextRows stay in
        /// place. For example, iStart 3 and iEnd 7 sort only rows 4, 5 and 6.
        /// </summary>
        private void Sort(int iStart, int iEnd, int iIndex, bool bAscending)
        {
            try
            {
                if (bAscending)
                {
                    for (int i = iStart + 1; i < iEnd; i++)
                        for (int j = i + 1; j < iEnd; j++)                        
                            if (PRI_oGrid.Columns[iIndex].DataComparer.Compare(((CellRow)PRI_oGrid.HeaderRows[i]).Cells[iIndex].Value,
                                ((CellRow)PRI_oGrid.HeaderRows[j]).Cells[iIndex].Value) > 0)
                                ExchangeRows(i, j);
                }
                else
                {
                    // Descending reverses the test and exchanges a pair when the earlier value
                    // compares lower.
                    for (int i = iStart + 1; i < iEnd; i++)
                        for (int j = i + 1; j < iEnd; j++)                        
                            if (PRI_oGrid.Columns[iIndex].DataComparer.Compare(((CellRow)PRI_oGrid.HeaderRows[i]).Cells[iIndex].Value,
                                ((CellRow)PRI_oGrid.HeaderRows[j]).Cells[iIndex].Value) < 0)                            
                                ExchangeRows(i, j);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    
    /// <summary>
    /// Sorts the header rows in blocks, with each TextRow as a fixed divider, and -1 and the row
    /// count marking the outer bounds. For example, 9 rows with TextRows at 3 and 7 give breakers
    /// -1, 3, 7, 9, so rows 0–2, 4–6 and 8 are sorted separately. The selection is saved before
    /// rows move and restored afterwards. A direction that is neither ascending nor descending
    /// leaves the order as it is.
    /// </summary>
    private void oColumn_SortDirectionChanged(object oSender, System.EventArgs oArgs)
    {
      try
      {
        Column oColumn = (Column) oSender;
        ArrayList oBreakers = new ArrayList();
        PRI_oGrid.SaveSelection();

        oBreakers.Add(-1);
        for (int i = 0; i < PRI_oGrid.HeaderRows.Count; i++)
          if (PRI_oGrid.HeaderRows[i] is TextRow)
            oBreakers.Add(i);
        oBreakers.Add(PRI_oGrid.HeaderRows.Count);
  
        if (oColumn.SortDirection == Xceed.Grid.SortDirection.Ascending)
        {        
          for (int i = 0; i < oBreakers.Count; i++)        
            if (i + 1 < oBreakers.Count)
              Sort((int) oBreakers[i], (int)oBreakers[i + 1], oColumn.Index, true);              
        }        
        else if (oColumn.SortDirection == Xceed.Grid.SortDirection.Descending)
        {
          for (int i = 0; i < oBreakers.Count; i++)
            if (i + 1 < oBreakers.Count)
              Sort((int) oBreakers[i], (int)oBreakers[i + 1], oColumn.Index, false);
        }

        PRI_oGrid.ReInstateSelection();
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    #endregion

    private void BnOrderBookClick(object oSender, System.EventArgs oArgs)
    {
      try
      {
                ShowOrderBook();
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

        /// <summary>
        /// Opens an order book for the current row. With no current row, no tag or the invalid
        /// marker, it opens one with null instrument arguments. A token found in the store passes
        /// fields 1, 3, 2 and 0 with the account key. A token not in the store returns false and
        /// opens nothing. After a logged exception it returns true.
        /// </summary>
        private bool ShowOrderBook()
        {
            try
            {
                string sToken;
                string sSymbol;
                string sExchange;
                MarketRecord oMarketRecord;
                if (PRI_oGrid.CurrentRow == null || PRI_oGrid.CurrentRow.Tag == null || (string)PRI_oGrid.CurrentRow.Tag == "Invalid Symbol..")
                {
                    NewNewOrderBook oOrderBookNew = new NewNewOrderBook(null, null, null, null, PRI_sAccKey, Attached);
                    oOrderBookNew.ShowContained();
                    return true;
                }

                sToken = PRI_oGrid.CurrentRow.Tag as string;
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                {
                    sSymbol = oMarketRecord.Get(0);
                    sExchange = oMarketRecord.Get(3);
                    NewNewOrderBook oOrderBookNew = new NewNewOrderBook(oMarketRecord.Get(1), sExchange, oMarketRecord.Get(2), sSymbol, PRI_sAccKey, Attached);
                    oOrderBookNew.ShowContained();
                    return true;
                }
                return false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }
    #region Font/Color Handlers

    private void PRI_oMnuFontClick(object oSender, System.EventArgs oArgs)
    {
      try
      {
        HandleFont();
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    /// <summary>
    /// Shows a font dialog for the current and selected rows; its Apply button previews through
    /// oFontDialogApply. OK sets the font on every selected row and on the current row. Cancel
    /// undoes the previews by restoring the fonts saved before the dialog opened. With no current
    /// row it returns before the dialog is shown.
    /// </summary>
    private void HandleFont()
    {
      try
      {
        FontDialog oFontDialog;
        ArrayList oFonts = new ArrayList();
        oFontDialog = new FontDialog();
        oFontDialog.Apply += new EventHandler(oFontDialogApply);
        oFontDialog.ShowApply = true;
        oFontDialog.AllowScriptChange = false;
        if (PRI_oGrid.CurrentRow == null)
          return;
        oFontDialog.Font = ((GridElement)PRI_oGrid.CurrentRow).Font;
        PRI_oGrid.HideSelection = false;

        Row oRow;
        Font oFont;

        for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
          oFonts.Add(((GridElement)PRI_oGrid.SelectedRows[i]).Font);

        if (oFontDialog.ShowDialog() == DialogResult.OK)
        {
          for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
          {
            ((GridElement)PRI_oGrid.SelectedRows[i]).Font = oFontDialog.Font;
            ApplyFontToMarketMode(PRI_oGrid.SelectedRows[i] as Row);
          }
          ((GridElement)PRI_oGrid.CurrentRow).Font = oFontDialog.Font;
          ApplyFontToMarketMode(PRI_oGrid.CurrentRow as Row);
        }
        else
        {
          // The saved fonts are matched to rows by index, so they are restored only when
          // SelectedRows still has the same count.
          if (PRI_oGrid.SelectedRows.Count == oFonts.Count)
          {
            for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
            {
              oRow = PRI_oGrid.SelectedRows[i];
              oFont = (Font)oFonts[i];

              if (((GridElement)oRow).Font != oFont)
              {
                // A saved font equal to the grid's font is restored through ResetFont instead of
                // being assigned.
                if (oFont == PRI_oGrid.Font)
                {
                  ((GridElement)oRow).ResetFont();
                  ApplyFontToMarketMode(oRow);
                }
                else
                {
                  ((GridElement)oRow).Font = oFont;
                  ApplyFontToMarketMode(oRow);
                }
              }
            }
          }
        }
        PRI_oGrid.HideSelection = true;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    /// <summary>
    /// Sets the Market Mode cell to a bold form of the row's current font; it is called after each
    /// row font change so that cell stays bold in the new face and size. Rows that are not CellRows
    /// are skipped.
    /// </summary>
    private void ApplyFontToMarketMode(Row oRow)
    {
      try
      {
        CellRow oCellRow;
        if ((oCellRow = oRow as CellRow) == null)
          return;
        oCellRow.Cells["Market Mode"].Font = new Font(oCellRow.Font, FontStyle.Bold);
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }

    }
    /// <summary>
    /// Returns false without doing anything when the grid lacks focus; otherwise it runs HandleFont
    /// and returns true, even after a logged exception. TryForeColor and TryBackColor follow the
    /// same return rule.
    /// </summary>
    private bool TryFont()
    {
      try
      {
        if (!PRI_oGrid.Focused)
          return false;
        HandleFont();
        return true;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
        return true;
      }
    }

    /// <summary>
    /// Called by the font dialog's Apply button: sets the font on the selected and current rows
    /// while the dialog stays open; HandleFont's cancel path puts the saved fonts back.
    /// </summary>
    private void oFontDialogApply(object oSender, EventArgs oArgs)
    {
      try
      {
        FontDialog oDlg = oSender as FontDialog;

        for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
        {
          ((GridElement)PRI_oGrid.SelectedRows[i]).Font = oDlg.Font;
          ApplyFontToMarketMode(PRI_oGrid.SelectedRows[i]);
        }
        if (PRI_oGrid.CurrentRow != null)
        {
          ((GridElement)PRI_oGrid.CurrentRow).Font = oDlg.Font;
          ApplyFontToMarketMode(PRI_oGrid.CurrentRow);
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    private bool TryForeColor()
    {
      try
      {
        if (!PRI_oGrid.Focused)
          return false;
        ColorPicker oPicker = new ColorPicker(false);
        oPicker.OnApply += new ColorPicker.Apply(ForeColorPickerApply);

        if (PRI_oGrid.CurrentRow != null)
        {
          oPicker.Color = ((GridElement)PRI_oGrid.CurrentRow).ForeColor;
          // HideSelection is off while the picker is open and set back on afterwards.
          PRI_oGrid.HideSelection = false;
          // Any result other than Cancel applies the colour to the current row and to every
          // selected row.
          if (oPicker.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
          {
            ((GridElement)PRI_oGrid.CurrentRow).ForeColor = oPicker.Color;
            for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
              ((GridElement)PRI_oGrid.SelectedRows[i]).ForeColor = oPicker.Color;
          }
          PRI_oGrid.HideSelection = true;
        }
        return true;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
        return true;
      }

    }

    /// <summary>
    /// Same steps as TryForeColor, but runs whether or not the grid has focus and returns nothing.
    /// </summary>
    private void MnuForeColorClick(object oSender, System.EventArgs oArgs)
    {
      try
      {
        ColorPicker oPicker = new ColorPicker(false);
        oPicker.OnApply += new ColorPicker.Apply(ForeColorPickerApply);

        if (PRI_oGrid.CurrentRow != null)
        {
          oPicker.Color = ((GridElement)PRI_oGrid.CurrentRow).ForeColor;
          PRI_oGrid.HideSelection = false;
          if (oPicker.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
          {
            ((GridElement)PRI_oGrid.CurrentRow).ForeColor = oPicker.Color;
            for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
              ((GridElement)PRI_oGrid.SelectedRows[i]).ForeColor = oPicker.Color;
          }
          PRI_oGrid.HideSelection = true;
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    /// <summary>
    /// Background version of the colour menu handler: seeds the picker from the current row and,
    /// unless cancelled, colours the selected rows and then the current row.
    /// </summary>
    private void MnuBackColorClick(object oSender, System.EventArgs oArgs)
    {
      try
      {
        ColorPicker oPicker = new ColorPicker(false);
        oPicker.OnApply += new ColorPicker.Apply(BackColorPickerApply);
        if (PRI_oGrid.CurrentRow != null)
        {
          oPicker.Color = ((GridElement)PRI_oGrid.CurrentRow).BackColor;
          PRI_oGrid.HideSelection = false;
          if (oPicker.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
          {
            for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
              ((GridElement)PRI_oGrid.SelectedRows[i]).BackColor = oPicker.Color;

            ((GridElement)PRI_oGrid.CurrentRow).BackColor = oPicker.Color;
          }
          PRI_oGrid.HideSelection = true;
        }
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }

    private bool TryBackColor()
    {
      try
      {
        if (!PRI_oGrid.Focused)
          return false;
        ColorPicker oPicker = new ColorPicker(false);
        oPicker.OnApply += new ColorPicker.Apply(BackColorPickerApply);
        if (PRI_oGrid.CurrentRow != null)
        {
          oPicker.Color = ((GridElement)PRI_oGrid.CurrentRow).BackColor;
          PRI_oGrid.HideSelection = false;
          if (oPicker.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
          {
            ((GridElement)PRI_oGrid.CurrentRow).BackColor = oPicker.Color;
            for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
              ((GridElement)PRI_oGrid.SelectedRows[i]).BackColor = oPicker.Color;
          }
          PRI_oGrid.HideSelection = true;
        }
        return true;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
        return true;
      }

    }
    /// <summary>
    /// Called by the picker's apply action: sets the foreground colour on the current and selected
    /// rows while the picker is still open.
    /// </summary>
    private void ForeColorPickerApply(object oSender, EventArgs oArgs)
    {
      try
      {
        ColorPicker oPicker = oSender as ColorPicker;
        if (PRI_oGrid.CurrentRow != null)
          ((GridElement)PRI_oGrid.CurrentRow).ForeColor = oPicker.Color;
        for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
          ((GridElement)PRI_oGrid.SelectedRows[i]).ForeColor = oPicker.Color;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    /// <summary>
    /// Background version of ForeColorPickerApply; it colours the selected rows first and then the
    /// current row if there is one.
    /// </summary>
    private void BackColorPickerApply(object oSender, EventArgs oArgs)
    {
      try
      {
        ColorPicker oPicker = oSender as ColorPicker;
        for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
          ((GridElement)PRI_oGrid.SelectedRows[i]).BackColor = oPicker.Color;
        if (PRI_oGrid.CurrentRow != null)
          ((GridElement)PRI_oGrid.CurrentRow).BackColor = oPicker.Color;
      }
      catch (Exception oException)
      {
        AppMain.PUB_oCommonFuns.addToLog(oException);
      }
    }
    #endregion
    #endregion
 }
}
