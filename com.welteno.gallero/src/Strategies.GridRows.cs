/*
 * Drives an options-chain grid with one row per strike, each row holding cells for a call token
 * ("Symbol") and a put token ("Symbol "), plus a separate grid for the underlying. PopulateRow
 * fills the underlying row in full and UpdateRow applies later market updates to it. Both keep a
 * Deltas object in cell 8's Tag and the raw value in each cell's PUB_sPrevValue, so that price
 * moves can be coloured and unchanged values skipped. GetColumnDataU turns raw market strings into
 * display text, with IsPriceField and IsVolumeField choosing the format. The mouse handlers share
 * PRI_oMouseLocation: MouseDown records it, MouseMove uses it to start a drag, and MouseUp clears
 * it. A single click routes through TryAddToOGrid to add a leg to the order grid, and ClearOrders
 * and ClearOptGrid reset the shared state.
 */
#region imports

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using com.prideren.omne.cache;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;

#endregion

namespace com.welteno.gallero
{
    #region class Strategies

    public partial class Strategies : TradableForm, RqCb, INotification, ISavable,
        IUpdateSettings, IGridColumnResizable
    {
        #region previously options functions

        /// <summary>
        /// Adds the two colours channel by channel and caps each sum at 220, so the result never
        /// reaches full white. For example, (200,100,30) mixed with (50,50,50) gives (220,150,80).
        /// The alpha values of the inputs are not used, and the three-argument FromArgb returns an
        /// opaque colour.
        /// </summary>
        public System.Drawing.Color colorMixer(System.Drawing.Color c1, System.Drawing.Color c2)
        {
            int red, green, blue;

            red = Math.Min(c1.R + c2.R, 220);
            green = Math.Min(c1.G + c2.G, 220);
            blue = Math.Min(c1.B + c2.B, 220);

            // Each sum is non-negative and at most 220, so Convert.ToByte stays within byte range
            // here.
            return Color.FromArgb((int)Convert.ToByte(red), (int)Convert.ToByte(green), (int)Convert.ToByte(blue));
        }

        /// <summary>
        /// Invalidates the Cell from given index
        /// </summary>
        /// <param name="iIndex"></param>
        private void InvalidateCell(Int32 iIndex)
        {
            try
            {
                // The bound is the strike array length, which assumes one data row per strike in
                // the same order. With 10 strikes, index 9 repaints the last row, while -1 or 10
                // does nothing.
                if (iIndex >= 0 && iIndex < PRI_dStrikes.Length)
                {
                    var oRow = PRI_oGrid.DataRows[iIndex] as CellRow;
                    Cell oCell = oRow.Cells["Strike"];
                    // Only the Strike cell is repainted, so its custom drawing can refresh without
                    // redrawing the rest of the row.
                    oCell.Invalidate();
                }
            }
            catch (Exception oEx)
            {
                // Failures such as a row that is not a CellRow are logged and swallowed, so a
                // repaint request never throws to the caller.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Invalidates the Previous Cell and resets the LastLocation enum to "None"
        /// </summary>
        /// <param name="iIndex"></param>
        /// <param name="oLoc"></param>
        private void InvalidatePreviousCell(ref Int32 iIndex, ref LastLoc oLoc)
        {
            try
            {
                // The old index is copied before the caller's variables are reset. The reset
                // therefore happens even if the old index is out of range or the repaint throws.
                // For example, iIndex 3 comes back as -1 with LastLoc.None, and row 3's Strike
                // cell is repainted.
                Int32 iTempIndex = iIndex;
                iIndex = -1;
                oLoc = LastLoc.None;
                // -1 is the "no previous cell" value that ClearOptGrid also uses, so calling this
                // twice in a row repaints only once.
                if (iTempIndex >= 0 && iTempIndex < PRI_dStrikes.Length)
                {
                    var oRow = PRI_oGrid.DataRows[iTempIndex] as CellRow;
                    Cell oCell = oRow.Cells["Strike"];
                    oCell.Invalidate();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as the overload above, but it leaves any LastLoc tracking untouched and only clears
        /// the index.
        /// </summary>
        private void InvalidatePreviousCell(ref Int32 iIndex)
        {
            try
            {
                Int32 iTempIndex = iIndex;
                iIndex = -1;
                if (iTempIndex >= 0 && iTempIndex < PRI_dStrikes.Length)
                {
                    var oRow = PRI_oGrid.DataRows[iTempIndex] as CellRow;
                    Cell oCell = oRow.Cells["Strike"];
                    oCell.Invalidate();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// populates rows of datagrid of options graph using the tok as key and the fields in the grid to query to the table.
        /// </summary>
        /// <param name="sToken">token/symbol id</param>
        private void PopulateRow(string sToken, CellRow oRow)
        {
            // Fills every mapped cell of the underlying row from the market store. It also sets
            // PUB_sPrevValue on each of those cells, which UpdateRow later compares against to
            // skip unchanged fields.
            try
            {
                MarketRecord hash;
                Deltas deltas;
                CustomValueCell oCell;
                int iColumnNo;
                String sCellValue;
                Boolean bIsQuoteSignificant = false;
                // The expiry tab control is hidden and emptied on every call, even when the token
                // turns out to be unknown below.
                PRI_oTbExpiry.Visible = false;
                PRI_oTbExpiry.TabPages.Clear();
                // An unknown token returns early, leaving the row's cells, Tag and the description
                // label as they were.
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out hash))
                    return;
                PRI_oLblDesc.Text = AorB(hash.Get(MarketDataPositions.SYMBOL_NAME), hash.Get(MarketDataPositions.SYMBOL));


                //Update Net Change status
                String sTempVal = hash.Get(MarketDataPositions.NET_CHANGE);
                // Cell 8's Tag holds the row's Deltas, which keep the previous tick, bid/ask
                // prices and sizes, and last net-change character. Both PopulateRow and UpdateRow
                // create it on first use, so neither one depends on the other running first.
                deltas = oRow.Cells[8].Tag as Deltas;
                if (deltas == null) // Not yet set
                {
                    deltas = new Deltas();
                    oRow.Cells[8].Tag = deltas;
                }

                sTempVal = hash.Get(MarketDataPositions.NET_CHANGE);
                // Only the first character of the net change is kept. For example, "-0.25" stores
                // '-'. An empty net change leaves the previous character and disables net-change
                // colouring in the loop below.
                if (sTempVal.Length > 0)
                {
                    deltas.cLastNetChange = sTempVal[0];
                    bIsQuoteSignificant = true;
                }

                for (Int32 j = 0; j < PRI_oGdU.Columns.Count; j++)
                {
                    oCell = oRow.Cells[j] as CustomValueCell;
                    // Each column's Tag is the market record position it shows, and it must be a
                    // boxed int for this cast. Columns tagged -1 have no market field and are left
                    // alone.
                    iColumnNo = (int)oCell.ParentColumn.Tag;
                    if (iColumnNo != -1)
                    {
                        sCellValue = hash.Get(iColumnNo);
                        switch (iColumnNo)
                        {
                            // The trade-related columns take their colour from the stored
                            // net-change sign, and only when this update carried a net change.
                            case MarketDataPositions.TOTAL_TRADED_VOLUME:
                            case MarketDataPositions.LAST_TRADE_PRICE:
                            case MarketDataPositions.LAST_TRADE_SIZE:
                            case MarketDataPositions.NET_CHANGE:
                            case 61:
                            case MarketDataPositions.TICK_CHANGE:
                                if (bIsQuoteSignificant)
                                    EquityOptions.SetCellColorNC(deltas, oRow, j);
                                break;

                            // The bid, ask and tick fields are coloured by comparing the value
                            // with the previous one in Deltas. That value is passed by ref, so it
                            // is updated as a side effect.
                            case MarketDataPositions.TRADE_TICK:
                                EquityOptions.SetCellColor(sCellValue, ref deltas.sTick, oCell, oRow);
                                break;
                            case MarketDataPositions.ASK_PRICE:
                                EquityOptions.SetCellColor(sCellValue, ref deltas.dAskPrice, oCell, oRow);
                                break;
                            case MarketDataPositions.ASK_SIZE:
                                EquityOptions.SetCellColor(sCellValue, ref deltas.iAskSize, oCell, oRow);
                                break;
                            case MarketDataPositions.BID_PRICE:
                                EquityOptions.SetCellColor(sCellValue, ref deltas.dBidPrice, oCell, oRow);
                                break;
                            case MarketDataPositions.BID_SIZE:
                                EquityOptions.SetCellColor(sCellValue, ref deltas.iBidSize, oCell, oRow);
                                break;
                            // The market-mode colour is written only when it differs, which avoids
                            // needless repaint requests.
                            case MarketDataPositions.MARKET_MODE:
                                var oColor = EquityOptions.GetMarketModeColor(hash.Get(MarketDataPositions.MARKET_MODE));
                                if (oCell.ForeColor != oColor)
                                    oCell.ForeColor = oColor;
                                break;
                        }
                        // The raw string is stored, not the formatted text, so UpdateRow's change
                        // check compares like with like.
                        oCell.PUB_sPrevValue = sCellValue;
                        oCell.Value = GetColumnDataU(sToken, hash, sCellValue, iColumnNo);
                    }
                }
                // A string Tag marks this as the underlying row. GetTokens relies on this, because
                // strike rows carry a double in their Tag instead.
                oRow.Tag = sToken;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// updates rows of datagrid of options graph using the tok as key and the fields in the grid to query to the table.
        /// </summary>
        /// <param name="sToken">token/symbol id</param>
        private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            // Applies an incremental market update to the underlying row. It only touches columns
            // whose field IsUpdatableField accepts, and it only reformats cells whose raw value
            // changed since PopulateRow or the last update.
            try
            {
                CustomValueCell oCell;
                int iColumnNo;
                String sCellValue;
                Deltas deltas;

                //Update Net Change status. If it is modified, recalculate all columns which are not updated.
                String sTempVal = oMktData.Get(MarketDataPositions.NET_CHANGE);
                deltas = oRow.Cells[8].Tag as Deltas;
                if (deltas == null) // Not yet set
                {
                    deltas = new Deltas();
                    oRow.Cells[8].Tag = deltas;
                }

                // The six trade columns are recoloured only when the sign character actually
                // changes. For example, a stored '+' followed by "-0.10" recolours them all. A
                // second "-0.05" recolours nothing, and an empty net change is ignored.
                if (sTempVal.Length > 0 && deltas.cLastNetChange != sTempVal[0])
                {
                    deltas.cLastNetChange = sTempVal[0];
                    //And in this loop recalculate colors. 
                    EquityOptions.SetCellColorNC(deltas, oRow, GDHLASTPRICE);
                    EquityOptions.SetCellColorNC(deltas, oRow, GDHLASTSIZE);
                    EquityOptions.SetCellColorNC(deltas, oRow, GDHNETCHANGE);
                    EquityOptions.SetCellColorNC(deltas, oRow, GDHPCCHANGE);
                    EquityOptions.SetCellColorNC(deltas, oRow, GDHTICKCHANGE);
                    EquityOptions.SetCellColorNC(deltas, oRow, GDHTOTALVOL);
                }

                // The loop runs to the column count of PRI_oGdU and indexes the row's cells by
                // position, so the row must have at least that many cells.
                int j, k = PRI_oGdU.Columns.Count;
                for (j = 0; j < k; j++)
                {
                    oCell = oRow.Cells[j] as CustomValueCell;
                    iColumnNo = (int)oCell.ParentColumn.Tag;
                    if ((iColumnNo != -1) && IsUpdatableField(iColumnNo))
                    {
                        sCellValue = oMktData.Get(iColumnNo);
                        // Values are compared as raw strings. For example, "10.50" and "10.5"
                        // count as a change even though they are numerically equal.
                        if (sCellValue != oCell.PUB_sPrevValue)
                        {
                            switch (iColumnNo)
                            {

                                // A new last trade price moves the strike grid's reference price,
                                // but only once strikes are loaded and only for a non-empty price
                                // that differs from PRI_sLastPrice. ClearOptGrid nulls
                                // PRI_sLastPrice, so the first price after a clear always passes
                                // this check.
                                case MarketDataPositions.LAST_TRADE_PRICE:
                                    //Update Underlying Trade price
                                    if (PRI_dStrikes != null)
                                    {
                                        var sTradePrice = oMktData.Get(iColumnNo); 
                                        if (sTradePrice.Length > 0 && sTradePrice != PRI_sLastPrice)
                                            SetUTradePrice(sTradePrice);
                                    }
                                    break;
                                case MarketDataPositions.TRADE_TICK:
                                    EquityOptions.SetCellColor(sCellValue, ref deltas.sTick, oCell, oRow);
                                    break;
                                case MarketDataPositions.ASK_PRICE:
                                    EquityOptions.SetCellColor(sCellValue, ref deltas.dAskPrice, oCell, oRow);
                                    break;
                                case MarketDataPositions.ASK_SIZE:
                                    EquityOptions.SetCellColor(sCellValue, ref deltas.iAskSize, oCell, oRow);
                                    break;
                                case MarketDataPositions.BID_PRICE:
                                    EquityOptions.SetCellColor(sCellValue, ref deltas.dBidPrice, oCell, oRow);
                                    break;
                                case MarketDataPositions.BID_SIZE:
                                    EquityOptions.SetCellColor(sCellValue, ref deltas.iBidSize, oCell, oRow);
                                    break;
                                case MarketDataPositions.MARKET_MODE:
                                    var oColor = EquityOptions.GetMarketModeColor(oMktData.Get(MarketDataPositions.MARKET_MODE));
                                    if (oCell.ForeColor != oColor)
                                        oCell.ForeColor = oColor;
                                    break;
                            }
                            oCell.PUB_sPrevValue = sCellValue;
                            oCell.Value = GetColumnDataU(sToken, oMktData, sCellValue, iColumnNo);
                        }
                        else
                        {
                            // When bid or ask data arrives unchanged, its high or low colour is
                            // reset to the row colour and its Tag set to Static. A highlight
                            // therefore lasts only one update. For example, a bid moving 10.5 to
                            // 10.6 turns high, and a following 10.6 turns it back.
                            switch (iColumnNo)
                            {
                                //Reset To Original Forecolor
                                case MarketDataPositions.BID_PRICE:
                                case MarketDataPositions.BID_SIZE:
                                case MarketDataPositions.ASK_PRICE:
                                case MarketDataPositions.ASK_SIZE:
                                    if (oCell.ForeColor != oRow.ForeColor)
                                    {
                                        oCell.ResetForeColor();
                                        oCell.Tag = MarketPrice.Static;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// Sets the colors in the options graph to indicate the market price direction of the option when bid/ask is taken.
        /// </summary>
        /// <param name="sValue">sValue received for the field from the quote server or bid/ask ordering</param>
        public void SetCellColor(string sValue, ref Nullable<Int32> iPrevValue,
                                Xceed.Grid.Cell oCell, Xceed.Grid.CellRow oRow)
        {
            try
            {
                Color oColor;
                MarketPrice enumPrice;
                Int32 iNumVal;
                // Non-numeric input is ignored entirely, and both the stored previous value and
                // the colour stay as they were.
                if (Int32.TryParse(sValue, out iNumVal))
                {
                    // The comparison is the lifted nullable one. When iPrevValue is null, both <
                    // and > are false, so the first numeric value falls to the last branch. For
                    // example, a null previous with "5" stores 5 as static, then "7" gives
                    // HighColor and High, then "3" gives LowColor and Low.
                    if (iNumVal < iPrevValue)
                    {
                        iPrevValue = iNumVal;
                        oColor = AppMain.PUB_oGlobalOptions.LowColor;
                        enumPrice = MarketPrice.Low;
                        // The Tag is written together with the colour, so when the cell already
                        // has the colour, its Tag is left as it was.
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor; //for optchain
                            oCell.Tag = enumPrice;
                        }
                    }
                    else if (iNumVal > iPrevValue)
                    {
                        iPrevValue = iNumVal;
                        oColor = AppMain.PUB_oGlobalOptions.HighColor;
                        enumPrice = MarketPrice.High;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor;
                            oCell.Tag = enumPrice;  //used for updating order grid
                        }
                    }
                    else
                    {
                        // An equal value still resets the colour, so a cell that was high or low
                        // becomes static on the next identical tick.
                        iPrevValue = iNumVal;
                        if (oCell.ForeColor != oRow.ForeColor)      //This is mandatory for Sell rows which would get flushed by Buy rows (since Grid rows are shared)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as the Int32 overload, but for decimal values, parsed with double.TryParse under
        /// the current culture. For example, a previous 1.25 with "1.20" gives LowColor, and a
        /// later "1.20" resets the colour.
        /// </summary>
        public void SetCellColor(string sValue, ref Nullable<double> dPrevValue,
                                Xceed.Grid.Cell oCell, Xceed.Grid.CellRow oRow)
        {
            try
            {
                Color oColor;
                MarketPrice enumPrice;
                Double dNumVal;
                if (double.TryParse(sValue, out dNumVal))
                {
                    // A null dPrevValue makes both comparisons false, so the first parsed value is
                    // only stored and the cell shown in its row colour.
                    if (dNumVal < dPrevValue)
                    {
                        dPrevValue = dNumVal;
                        oColor = AppMain.PUB_oGlobalOptions.LowColor;
                        enumPrice = MarketPrice.Low;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor; //for optchain
                            oCell.Tag = enumPrice;
                        }
                    }
                    else if (dNumVal > dPrevValue)
                    {
                        dPrevValue = dNumVal;
                        oColor = AppMain.PUB_oGlobalOptions.HighColor;
                        enumPrice = MarketPrice.High;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor;
                            oCell.Tag = enumPrice;  //used for updating order grid
                        }
                    }
                    else
                    {
                        dPrevValue = dNumVal;
                        if (oCell.ForeColor != oRow.ForeColor)      //This is mandatory for Sell rows which would get flushed by Buy rows (since Grid rows are shared)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This method is called only when underlying availability or change in quotes of underlying component has been initiated.
        /// </summary>
        /// <param name="sResult"></param>
        /// <param name="iPosition"></param>
        /// <returns></returns>
        public string GetColumnDataU(string sToken, MarketRecord oMktData, string sResult, int iPosition)
        {
            // Returns display text for a raw market field. An empty raw value gives an empty
            // string, and so does any unexpected failure, after it is logged.
            try
            {
                String sReturn = String.Empty;
                if (sResult.Length > 0)
                {
                    // The price check comes before the volume check, so a position listed as both
                    // would be formatted as a price.
                    if (IsPriceField(iPosition))
                    {
                        //Convert To Tick Format
                        try
                        {
                            // Strike, ask, tick change, net change and VWAP_LONG each use their
                            // own CalTick routine, and every other price position uses the default
                            // tick format.
                            switch (iPosition)
                            {
                                case MarketDataPositions.STRIKE_PRICE:
                                    sReturn = CalTick.GetInTickFormatOp(sToken, sResult);
                                    break;

                                case MarketDataPositions.ASK_PRICE:
                                    sReturn = CalTick.GetInTickFormat(sToken, true, sResult);
                                    break;

                                case MarketDataPositions.TICK_CHANGE:
                                    sReturn = CalTick.GetPriceInTicks(sToken, sResult);
                                    break;

                                case MarketDataPositions.NET_CHANGE:
                                    sReturn = CalTick.GetInTickFormatForNetChange(sToken, sResult);
                                    break;

                                // Position 50 is tick-formatted, then the raw value at position 51
                                // of the same record is appended as text.
                                case 50:

                                    sReturn = CalTick.GetInTickFormat(sToken, sResult);
                                    sReturn += oMktData.Get(51);
                                    break;
                                case MarketDataPositions.VWAP_LONG:
                                    sReturn = CalTick.GetInLFormat(sToken, sResult);
                                    break;

                                default:
                                    sReturn = CalTick.GetInTickFormat(sToken, sResult);
                                    break;

                            }
                        }
                        catch
                        {
                            // If tick formatting throws, the raw value is shown instead of an
                            // empty cell.
                            sReturn = sResult;
                        }
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        // Volume text depends on the record and on PRI_bSeparators, so changing
                        // the separator setting changes how every volume cell is shown on its next
                        // update.
                        sReturn = MarketDataStore.GetDisplayVolume(oMktData, sResult, PRI_bSeparators);
                    }
                    else if (iPosition == MarketDataPositions.TIMESTAMP)
                    {
                        // Timestamps are converted through AppMain.GetDateTimeFromBOE rather than
                        // shown raw.
                        sReturn = AppMain.GetDateTimeFromBOE(sResult);

                    }
                    else if (iPosition == MarketDataPositions.SYMBOL)
                    {
                        sReturn = sResult;
                    }
                    else
                    {
                        sReturn = sResult;
                    }
                }


                return sReturn;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true, if the Given position represents any volume field.
        /// </summary>
        /// <param name="iPosition"></param>
        /// <returns></returns>
        private static bool IsVolumeField(int iPosition)
        {
            try
            {
                // The positions listed here are shown as volumes by GetColumnDataU, and any other
                // position returns false.
                switch (iPosition)
                {
                    case MarketDataPositions.BID_SIZE: //5
                    case MarketDataPositions.ASK_SIZE://7
                    case MarketDataPositions.LAST_TRADE_SIZE://9
                    case MarketDataPositions.TOTAL_TRADED_VOLUME://14
                    case MarketDataPositions.OPEN_VOLUME://49
                    case MarketDataPositions.PREV_VOL:
                    case MarketDataPositions.TOTAL_VOL_BID:
                    case MarketDataPositions.TOTAL_VOL_ASK:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Returns true, if the Given position represents any price field.
        /// </summary>
        /// <param name="iPosition"></param>
        /// <returns></returns>
        private static bool IsPriceField(int iPosition)
        {
            try
            {
                // Every position listed here is shown in tick format by GetColumnDataU. Strike,
                // tick change, net change, ask and VWAP_LONG get special handling there, and the
                // rest use the default tick format.
                switch (iPosition)
                {
                    case MarketDataPositions.BID_PRICE:
                    case MarketDataPositions.ASK_PRICE:
                    case MarketDataPositions.LAST_TRADE_PRICE:
                    case MarketDataPositions.HIGH_PRICE://10
                    case MarketDataPositions.LOW_PRICE://11
                    case MarketDataPositions.CLOSE_PRICE://12
                    case MarketDataPositions.OPEN_PRICE:
                    case MarketDataPositions.NET_CHANGE://15
                    case MarketDataPositions.SETTLEMENT_PRICE:
                    case MarketDataPositions.VWAP://64
            
                    case MarketDataPositions.STRIKE_PRICE:
                    case MarketDataPositions.MID_LAST_PRICE:
                    case MarketDataPositions.MID_OPEN_PRICE:
                    case MarketDataPositions.MID_HIGH_PRICE:
                    case MarketDataPositions.MID_LOW_PRICE:
                    case MarketDataPositions.MID_CLOSE_PRICE:


                    case MarketDataPositions.TICK_CHANGE:
                    case MarketDataPositions.VWAP_LONG:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        #endregion EquityOptions codes

        #region Private Functions

        private void ClearOrders(Boolean bClearAll = false)
        {
            try
            {
                // Each leg is unsubscribed and its strike highlight removed before PRI_oLegs is
                // cleared, because both steps need the leg keys.
                for (int i = 0; i < PRI_oLegs.Count; i++)
                {
                    ChangeOSubCount(PRI_oLegs.Keys[i], WatchNature.UnSubscribe);
                    UpdateStrikeHighlight(PRI_oLegs.Keys[i], null);
                }
                PRI_oLegs.Clear();
                PRI_oGdO.HeaderRows.Clear();
                PRI_oGdO.FooterRows.Clear();
                // A full clear also empties the expiry and strike choices and PRI_oStrikeAPI. It
                // nulls the strike combo's Tag, which holds the last updated strikes.
                if (bClearAll)
                {
                    PRI_oCbExpiry.Items.Clear();
                    PRI_oCbStrike.Items.Clear();
                    PRI_oStrikeAPI.Clear();
                    PRI_oCbStrike.Tag = null; //Last updated strikes.
                    PRI_oCbStrike.SelectedItem = null;
                    PRI_oCbExpiry.SelectedItem = null;
                }
                // A fresh total row is added after clearing, so the order grid is never left
                // without its total row, and the strategy symbol is then rebuilt from the
                // now-empty legs.
                PRI_oTRow = AddAnORowTotal();
                UpdateStrategySymbol();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clears all rows in the options grid.
        /// </summary>
        /// <param name="bFromCache">if cache is being updated, call with 'true'</param>
        private void ClearOptGrid(Boolean bFromCache = false, Boolean bClearOrders = true, Boolean bRemoveWatch = true)
        {
            try
            {

                // The broadcast watch is dropped only when asked for and present. Nulling it means
                // a second call does not unsubscribe again.
                if (bRemoveWatch && (PRI_oWatch != null))
                {
                    AppMain.PUB_oOmneConn.UnSubscribeToBrd(PRI_oWatch);
                    PRI_oWatch = null;
                }

                // A non-empty duration is remembered before the grid is reset, so an empty combo
                // never overwrites a saved duration.
                if (PRI_oCbDuration.Text.Length > 0)
                    PRI_sSvDuration = PRI_oCbDuration.Text;

                #region Indexed Properties

                // The indices go back to -1 and the location to None, the same "nothing selected"
                // values that InvalidatePreviousCell sets.
                PRI_iNextIndex = -1;
                PRI_iLastIndex = -1;
                PRI_sLastPrice = null;
                PRI_oLastLoc = LastLoc.None;

                #endregion

                // Product and exercise-style settings are reset to the American defaults only when
                // not refreshing from cache. A cache refresh keeps the user's product choice.
                if (bFromCache == false)
                {
                    PRI_oRdAmerican.Checked = true;
                    PRI_bEuropean = false;
                    PRI_bAmericanExists = false;
                    PRI_bEuropeanExists = false;
                    PRI_sSelProduct = null;
                    PRI_oLblProductList.Visible = false;
                    PRI_oLblProductList.Text = string.Empty;
                    PRI_oMnuProduct.Items.Clear();
                    PRI_oOptByProduct.Clear();
                }

                // While PRI_dStrikes is null, UpdateRow skips trade-price updates until strikes
                // are loaded again.
                PRI_dStrikes = null;
                PRI_oSubs.Clear();
                PRI_oPutTags.Clear();
                PRI_oModeOptions.Clear();
                PRI_oCallTags.Clear();

                // The data rows go at the same time as their tag and leg-ratio maps, so no map
                // keeps entries for rows that no longer exist.
                PRI_oGrid.DataRows.Clear();
                PRI_oTags.Clear();
                PRI_oLegRatios.Clear();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oOptCell_DragOver(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                // Only drags that carry a DragDropData object are accepted over option cells, and
                // anything else shows the no-drop cursor.
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
                    return;
                }

                // otherwise show that we are going to do a "move" drag and drop!
                DragDropData ddd = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                oArgs.Effect = System.Windows.Forms.DragDropEffects.Move;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oOptCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Releasing the button cancels any pending drag, because MouseMove ignores an
                // empty start point.
                PRI_oMouseLocation = System.Drawing.Point.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oOptCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // The sender must be a grid Cell, and its parent row is the strike row that was
                // clicked.
                Cell curCell = oSender as Cell;
                CellRow oRow = curCell.ParentRow;
                // A right-click first makes the clicked cell and row current, so the context
                // menu's commands act on them. It hides two menu items and shows the menu at the
                // cursor in grid client coordinates.
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    PRI_oGrid.CurrentCell = curCell;
                    PRI_oGrid.CurrentRow = oRow;
                    PRI_oGdSel = PRI_oGrid;
                    PRI_oMnuSep51.Visible = false;
                    PRI_oMnuShowSepVol.Visible = false;
                    PRI_oMnuGrid.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
                    return;

                }
                // A left double-click on the Strike column centres the grid. On any other column
                // it opens TryOB for the current grid. The first click of the pair arrives earlier
                // with Clicks 1, so it has already gone through the single-click path below.
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Left && oArgs.Clicks == 2)
                {
                    if (curCell.FieldName == "Strike") //Handle Strike Button related changes
                    {
                        PositionCenter();
                        return;
                    }
                    PRI_oGdSel = PRI_oGrid;
                    TryOB();
                    return;
                }
                // Any other button, or three or more clicks, is ignored.
                if (oArgs.Button != System.Windows.Forms.MouseButtons.Left || oArgs.Clicks > 1)
                    return;
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Left && oArgs.Clicks == 1)
                {
                    // The press point is recorded so MouseMove can tell a drag from a click.
                    PRI_oMouseLocation = new System.Drawing.Point(oArgs.X, oArgs.Y);
                }
                // Every plain left click tries to add the clicked side's option to the order grid.
                TryAddToOGrid(oRow, curCell.FieldName);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private bool GetTokens(out ArrayList oList)
        {
            // oList is always a new list, even when false is returned, so callers never receive
            // null.
            oList = new ArrayList();
            try
            {
                if (PRI_oGdSel == null)
                    return false;
                CellRow oCellRow = null;
                Cell selectedCell;
                // The current cell is preferred. Without one, the current row is used, and without
                // either there is nothing to act on.
                if ((selectedCell = PRI_oGdSel.CurrentCell) != null)
                    oCellRow = selectedCell.ParentRow;
                else if (PRI_oGdSel.CurrentRow != null)
                    oCellRow = PRI_oGdSel.CurrentRow as CellRow;
                else
                    return false;

                if (oCellRow == null || oCellRow.Tag == null)
                    return false;
                // A string Tag marks the underlying row, whose token is returned alone.
                if (oCellRow.Tag is string)  //That is Underlying Component
                {
                    oList.Add(oCellRow.Tag);
                    return true;
                }
                else
                {
                    // Any other row must be a strike row with a double Tag. A different Tag type
                    // makes this cast throw, and the method then returns false after logging.
                    var stValue = (double)oCellRow.Tag;
                    // Columns up to and including Strike give the call token from "Symbol", and
                    // columns from Strike onward give the put token from "Symbol " (with a
                    // trailing space). Selecting the Strike cell itself returns both.
                    if (selectedCell.ParentColumn.Index <= PRI_oGrid.Columns["Strike"].Index)
                    {
                        if (oCellRow.Cells["Symbol"].Tag != null)
                            oList.Add(oCellRow.Cells["Symbol"].Tag);
                    }
                    if (selectedCell.ParentColumn.Index >= PRI_oGrid.Columns["Strike"].Index)
                    {
                        if (oCellRow.Cells["Symbol "].Tag != null)
                            oList.Add(oCellRow.Cells["Symbol "].Tag);
                    }
                }
                if (oList.Count == 0)
                    return false;
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        private void oOptCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                string sToken = null, sSymbol = null;
                DragDropData ddd;
                Cell oCell = oSender as Cell;
                CellRow oRow;
                double dStike;
                // A drag needs a recorded press point and the left button still held.
                if (PRI_oMouseLocation == System.Drawing.Point.Empty ||
                    oArgs.Button != MouseButtons.Left)
                    return;
                // A drag starts only after the pointer moves at least 4 pixels on either axis. For
                // example, a press at (10,10) then a move to (13,12) is ignored, while a move to
                // (14,10) starts the drag.
                if (Math.Abs(PRI_oMouseLocation.X - oArgs.X) < 4 && Math.Abs(PRI_oMouseLocation.Y - oArgs.Y) < 4)
                    return;
                // The start point is cleared before dragging, so one press starts at most one
                // drag.
                PRI_oMouseLocation = System.Drawing.Point.Empty;

                oRow = oCell.ParentRow;
                dStike = (double)oRow.Tag;
                // Field names without a trailing space are call-side columns and draw from
                // "Symbol". Names with a trailing space are put-side columns and draw from "Symbol
                // ". Any other column, such as Strike, starts no drag.
                switch (oCell.FieldName)
                {
                    case "Symbol":
                    case "Bid":
                    case "Bid Qty":
                    case "Ask":
                    case "Ask Qty":
                    case "Last":
                    case "Net Change":
                    case "Volume":
                    case "Open Interest":
                        if (oRow.Cells["Symbol"].Tag != null)
                        {
                            sToken = (oRow.Cells["Symbol"].Tag) as String;
                            sSymbol = oRow.Cells["Symbol"].Value as String;
                        }
                        break;
                    case "Symbol ":
                    case "Bid ":
                    case "Bid Qty ":
                    case "Ask ":
                    case "Ask Qty ":
                    case "Last ":
                    case "Net Change ":
                    case "Volume ":
                        if (oRow.Cells["Symbol "].Tag != null)
                        {
                            sToken = oRow.Cells["Symbol "].Tag as String;
                            sSymbol = oRow.Cells["Symbol "].Value as String;
                        }
                        break;
                    default: return;
                }

                if (sToken == null || sSymbol == null)
                    return;

                // The drag payload carries the symbol, the option exchange, their
                // "symbol.exchange" form, the token and this form's window handle, so a drop
                // target can identify both the instrument and its source.
                ddd = new DragDropData(sSymbol, PRI_sOptExchange, sSymbol + "." + PRI_sOptExchange,
                    sToken, 0, this.Handle.ToInt32());

                PRI_oGrid.DoDragDrop(ddd, System.Windows.Forms.DragDropEffects.Move);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }



        private string GetSuitablePrice(MarketRecord oMktRec, bool bIsBuy)
        {
            try
            {
                // A missing record gives an empty price rather than throwing.
                if (oMktRec == null)
                    return string.Empty;
                // A sell is priced at the bid and a buy at the ask.
                if (!bIsBuy)
                    return oMktRec.Get(MarketDataPositions.BID_PRICE);
                else
                    return oMktRec.Get(MarketDataPositions.ASK_PRICE);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        private void TryAddToOGrid(CellRow oRow, string sFieldName)
        {
            try
            {
                MarketRecord oMktRec;
                string sPrice = string.Empty;
                String sToken = null;
                Int32 iRatio = 1;
                // Nothing is added while the order panel is hidden.
                if (!PRI_oPnlO.Visible)
                    return;

                // A zero order size is refused with a message, and focus moves to the quantity box
                // so it can be corrected.
                if (PRI_oNmQty.Value == 0)
                {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    PRI_oNmQty.Select();
                    PRI_oNmQty.Focus();
                    return;
                }
                //Identify Token
                bool bIsBuy;
                // In a custom strategy, the clicked column picks both the side and the token. Bid
                // means sell and Ask means buy, and the trailing-space names select the put token.
                if (PRI_oStrategyType == StrategyType.Custom)
                {
                    switch (sFieldName)
                    {
                        case "Bid":
                            sToken = oRow.Cells["Symbol"].Tag as string;
                            bIsBuy = false;
                            break;
                        case "Ask":
                            sToken = oRow.Cells["Symbol"].Tag as string;
                            bIsBuy = true;
                            break;
                        case "Bid ":
                            sToken = oRow.Cells["Symbol "].Tag as string;
                            bIsBuy = false;
                            break;
                        case "Ask ":
                            sToken = oRow.Cells["Symbol "].Tag as string;
                            bIsBuy = true;
                            break;
                        default:
                            // For any other column, its position against PRI_iCallEnd decides
                            // between the call and put token, and the order defaults to a buy.
                            if (PRI_oGrid.Columns[sFieldName].Index < PRI_iCallEnd)
                                sToken = oRow.Cells["Symbol"].Tag as string;
                            else
                                sToken = oRow.Cells["Symbol "].Tag as string;
                            bIsBuy = true;
                            break;
                    }
                }
                else {
                    //This is pre-defined strategy
                    CellRow oDefRow;
                    // A predefined strategy takes its leg definition from the current order-grid
                    // row and stops if there is none.
                    if ((oDefRow = PRI_oGdO.CurrentRow as CellRow) == null) //By now, a Row would have been added. 
                        return;
                    // The ratio defaults to 1 when it is empty or not a whole number.
                    var sRatio = oDefRow.Cells["Ratio"].Value as String;
                    if (!String.IsNullOrEmpty(sRatio))
                    {
                        if (!Int32.TryParse(sRatio, out iRatio))
                            iRatio = 1;
                    }
                    String sPutCall = oDefRow.Cells["Put Call Indicator"].Value as String;
                    // The leg's put or call indicator chooses the token column, and any other
                    // indicator value ends the method.
                    if (sPutCall == PUT)
                        sToken = oRow.Cells["Symbol "].Tag as string;
                    else if (sPutCall == CALL)
                        sToken = oRow.Cells["Symbol"].Tag as string;
                    else
                        return;
                    // The sign of the ratio sets the side. For example, "2" buys, "-2" sells, "0"
                    // also sells, and "abc" falls back to 1 and buys.
                    if (iRatio > 0)
                    {
                        bIsBuy = true;
                    }
                    else
                    {
                        bIsBuy = false;
                    }
                }
                if (sToken == null)
                    return;
                // The token must have a market record, otherwise no price can be chosen and
                // nothing is added.
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktRec))
                    return;
                sPrice = GetSuitablePrice(oMktRec, bIsBuy);
                // The leg is added with the current expiry, the underlying token, the order size
                // and the side's price.
                AddToOGrid(sToken, PRI_sExpiry, PRI_sUnderToken, (int)PRI_oNmQty.Value, sPrice, bIsBuy);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

    }
    #endregion

}
