/*
 * Keeps one grid row, PRI_oRow, in step with market data for the underlying token and draws the
 * board's market-mode indicators. The nested notifier receives market messages for the current
 * underlying and hands them to UpdateUnderlying. UpdateUnderlying writes every column for the
 * first record and, after that, only changed columns through UpdateRow; HandleTimer applies a
 * record flagged on the row. Price and size cells are coloured up or down by comparing against a
 * per-row Deltas object kept in the offer-price cell's Tag, and GetColumnDataU turns raw fields
 * into display text. SetMarketMode reduces the modes of several tokens to one status text, which
 * OnTime blinks for some modes.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class OptionsBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        #region STRUCT

        /// <summary>
        /// Tells oStrikePrice_Paint what to draw on the row at PRI_iLastIndex: None draws nothing,
        /// Top and Bottom draw a one-pixel gradient strip on that edge, and Full fills the whole
        /// cell and then redraws its text.
        /// </summary>
        enum LastLoc
        {
            None,
            Top,
            Bottom,
            Full
        }
        #endregion
        #region PRIVATE_MEMBERS

        /// <summary>
        /// Notification target for the parent's underlying token. GetToken reads the parent's
        /// PRI_sUnderToken on every call, so it reports whatever underlying the parent holds now,
        /// not a token fixed at construction.
        /// </summary>
        private class UnderlyingNotifier : INotification
        {
            OptionsBoard PRI_oParent;
            public UnderlyingNotifier(OptionsBoard oWindow)
            {
                this.PRI_oParent = oWindow;
            }
            public string GetToken()
            {
                return PRI_oParent.PRI_sUnderToken;
            }
            /// <summary>
            /// Notification raised to the notifier, when the Token placed as notifier is updated and 
            /// has some price change in any of the ticker fields subscribed by this notifier.
            /// </summary>
            /// <param name="oMsg">Updated record of the security currently subscribed by this notifier window</param>
            public void OnGenNotify(NotifyMsg oMsg)
            {
                try
                {
                    // Only market info and market image messages are handled; any other message
                    // type falls through the switch and is ignored.
                    switch (oMsg.iMessage)
                    {
                        case NotifyMsg.MRKT_INFO:
                        case NotifyMsg.MRKT_IMG:
                            {
                                // Drops a message whose key is not the parent's current underlying
                                // token, so an update for a token that was replaced is not written
                                // into the row.
                                if (PRI_oParent.PRI_sUnderToken != oMsg.sKey)
                                    return;
                                PRI_oParent.UpdateUnderlying(oMsg);
                                break;
                            }
                    }
                }
                catch (Exception e)
                {
                    // A failure while handling the message is logged here and does not reach the
                    // code that raised the notification.
                    AppMain.PUB_oCommonFuns.addToLog(e);
                }
            }
        }

        private enum DropInsert
        {
            Up,
            Down,
            NA
        }

        #endregion

        #region PRIVATE_METHODS


        /// <summary>
        /// Fills every grid column of oRow from the stored record of sToken and updates the symbol
        /// text box and description label. It returns without changes when the market store has no
        /// record for the token. Unlike UpdateRow, it writes every column whatever PUB_sPrevValue
        /// holds, and it sets oRow.Tag to the token only after the whole loop has run.
        /// </summary>
        private void PopulateRow(string sToken, CellRow oRow)
        {
            try
            {
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oRec))
                {
                    return;
                }
                // The description label, symbol label and symbol panel are shown only while
                // PRI_bMovedAccount is false; otherwise their visibility is left as it is.
                if (!PRI_bMovedAccount)
                {
                    PRI_oLblDesc.Visible = true;
                    PRI_oLblUSymbol.Visible = true;
                    PRI_oPnlSymbol.Visible = true;
                }
                // Builds the text box as symbol, then the global SymbolSeparator, then exchange;
                // with separator "." and fields "ABC" and "X" it reads "ABC.X".
                PRI_oTxtSymbol.Text = oRec.Get(MarketDataPositions.SYMBOL) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oRec.Get(MarketDataPositions.EXCHANGE);
                PRI_oLblDesc.Text = AorB(oRec.Get(MarketDataPositions.SYMBOL_NAME), oRec.Get(MarketDataPositions.TOKEN));
                SetTextBox();
                string sValue = oRec.Get(MarketDataPositions.NET_CHANGE);
                // The offer-price cell's Tag holds the row's Deltas: the last seen tick, bid and
                // ask values and the first character of the net change. It is created on first use
                // and reused by later calls, so up/down comparisons carry over from one update to
                // the next.
                Deltas oData = oRow.Cells[GDHOFFERPRICE].Tag as Deltas;
                if (oData == null)
                {
                    oData = new Deltas();
                    oRow.Cells[GDHOFFERPRICE].Tag = oData;
                }
                bool bColored = false;
                sValue = oRec.Get(MarketDataPositions.NET_CHANGE);
                // Only the first character of the net change is kept. bColored records that a net
                // change was present, so the net-change-driven columns below are recoloured; an
                // empty net change leaves their colours as they are.
                if (sValue.Length > 0)
                {
                    oData.cLastNetChange = sValue[0];
                    bColored = true;
                }
                for (int iColumnNum = 0; iColumnNum < PRI_oGdU.Columns.Count; iColumnNum++)
                {
                    CustomValueCell oCell = oRow.Cells[iColumnNum] as CustomValueCell;
                    // Each column's Tag holds the market-record field position it displays; -1
                    // marks a column with no direct field, which this loop skips entirely.
                    int iPosition = (int)((GridElement)oCell.ParentColumn).Tag;
                    if (iPosition == -1)
                    {
                        continue;
                    }
                    string sField = oRec.Get(iPosition);

                    // Positions LAST_TRADE_PRICE, LAST_TRADE_SIZE, 14, NET_CHANGE, 61 and 100 take
                    // their colour from the net change through SetCellColorNC. Tick, bid and ask
                    // fields are compared with the Deltas values. MARKET_MODE gets the colour for
                    // its mode text. Any other position keeps its current colour.
                    switch (iPosition)
                    {
                        case MarketDataPositions.LAST_TRADE_PRICE:
                        case MarketDataPositions.LAST_TRADE_SIZE:
                        case 14:
                        case MarketDataPositions.NET_CHANGE:
                        case 61:
                        case 100:
                            {
                                if (bColored)
                                {
                                    EquityOptions.SetCellColorNC(oData, oRow, iColumnNum);
                                }
                                break;
                            }
                        case MarketDataPositions.TRADE_TICK:
                            {
                                EquityOptions.SetCellColor(sField, ref oData.sTick, oCell, oRow);
                                break;
                            }
                        case MarketDataPositions.ASK_PRICE:
                            {
                                EquityOptions.SetCellColor(sField, ref oData.dAskPrice, oCell, oRow);
                                break;
                            }
                        case MarketDataPositions.ASK_SIZE:
                            {
                                EquityOptions.SetCellColor(sField, ref oData.iAskSize, oCell, oRow);
                                break;
                            }
                        case MarketDataPositions.BID_PRICE:
                            {
                                EquityOptions.SetCellColor(sField, ref oData.dBidPrice, oCell, oRow);
                                break;
                            }
                        case MarketDataPositions.BID_SIZE:
                            {
                                EquityOptions.SetCellColor(sField, ref oData.iBidSize, oCell, oRow);
                                break;
                            }
                        case MarketDataPositions.MARKET_MODE:
                            {
                                Color oColor = EquityOptions.GetMarketModeColor(oRec.Get(MarketDataPositions.MARKET_MODE));
                                // The colour is assigned only when it differs, so an unchanged
                                // mode leaves the cell's ForeColor untouched.
                                if (oCell.ForeColor != oColor)
                                {
                                    oCell.ForeColor = oColor;
                                }
                                break;
                            }
                    }

                    // PUB_sPrevValue keeps the raw field rather than the formatted text, because
                    // UpdateRow compares incoming raw fields against it to decide whether a column
                    // changed.
                    oCell.PUB_sPrevValue = sField;
                    oCell.Value = GetColumnDataU(sToken, oRec, sField, iPosition);
                }
                // The token is stored on the row only after all columns are written; an exception
                // above skips this, and the previous Tag stays.
                oRow.Tag = sToken;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies oMktData to oRow. With bNew true, every column with a field position is
        /// rewritten. Otherwise, only columns whose raw field differs from PUB_sPrevValue are
        /// rewritten, and bid/ask columns that did not change lose their up/down colour.
        /// UpdateUnderlying and HandleTimer call it with the underlying token and PRI_oRow.
        /// </summary>
        private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow, bool bNew)
        {
            try
            {
                // Same lazily created per-row Deltas as in PopulateRow, so both methods share one
                // set of previous values for the row.
                Deltas oData = oRow.Cells[GDHOFFERPRICE].Tag as Deltas;
                if (oData == null)
                {
                    oData = new Deltas();
                    oRow.Cells[GDHOFFERPRICE].Tag = oData;
                }
                string sValue = oMktData.Get(MarketDataPositions.NET_CHANGE);
                // The six net-change columns are recoloured only when the first character of the
                // net change changes. "-0.25" to "-0.50" leaves them alone, "-0.25" to "0.10"
                // recolours them, and an empty net change skips the step.
                if (sValue.Length > 0 && oData.cLastNetChange != sValue[0])
                {
                    oData.cLastNetChange = sValue[0];
                    EquityOptions.SetCellColorNC(oData, oRow, GDHLASTPRICE);
                    EquityOptions.SetCellColorNC(oData, oRow, GDHLASTSIZE);
                    EquityOptions.SetCellColorNC(oData, oRow, GDHNETCHANGE);
                    EquityOptions.SetCellColorNC(oData, oRow, GDHPCCHANGE);
                    EquityOptions.SetCellColorNC(oData, oRow, GDHTICKCHANGE);
                    EquityOptions.SetCellColorNC(oData, oRow, GDHTOTALVOL);
                }
                for (int iColumnNum = 0, iColumnCount = PRI_oGdU.Columns.Count; iColumnNum < iColumnCount; iColumnNum++)
                {
                    CustomValueCell oCell = oRow.Cells[iColumnNum] as CustomValueCell;
                    int iPosition = (int)((GridElement)oCell.ParentColumn).Tag;
                    // IsUpdatableField returns true for every position, so in practice only
                    // columns tagged -1 are skipped here.
                    if (iPosition == -1 || !IsUpdatableField(iPosition))
                    {
                        continue;
                    }

                    string sField = oMktData.Get(iPosition);
                    // A column is rewritten when this is a new record or when its raw text differs
                    // from the text stored at the last write; equal text goes to the else branch
                    // below.
                    if (bNew || sField != oCell.PUB_sPrevValue)
                    {
                        switch (iPosition)
                        {
                            case MarketDataPositions.LAST_TRADE_PRICE:
                                // A changed underlying last trade moves the trade marker only
                                // while strikes are loaded, the price is non-empty and it differs
                                // from PRI_sLastPrice. The cell itself is written by the common
                                // code after the switch.
                                if (PRI_dStrikes != null)
                                {
                                    string sLast = oMktData.Get(MarketDataPositions.LAST_TRADE_PRICE);
                                    if (sLast.Length != 0)
                                    {
                                        if (sLast != PRI_sLastPrice)
                                        {
                                            SetUTradePrice(sLast);
                                        }
                                    }
                                }
                                break;
                            case MarketDataPositions.TRADE_TICK:
                                EquityOptions.SetCellColor(sField, ref oData.sTick, oCell, oRow);
                                break;
                            case MarketDataPositions.ASK_PRICE:
                                EquityOptions.SetCellColor(sField, ref oData.dAskPrice, oCell, oRow);
                                break;
                            case MarketDataPositions.ASK_SIZE:
                                EquityOptions.SetCellColor(sField, ref oData.iAskSize, oCell, oRow);
                                break;
                            case MarketDataPositions.BID_PRICE:
                                EquityOptions.SetCellColor(sField, ref oData.dBidPrice, oCell, oRow);
                                break;
                            case MarketDataPositions.BID_SIZE:
                                EquityOptions.SetCellColor(sField, ref oData.iBidSize, oCell, oRow);
                                break;
                            case MarketDataPositions.MARKET_MODE:
                                Color oColor = EquityOptions.GetMarketModeColor(oMktData.Get(MarketDataPositions.MARKET_MODE));
                                if (oCell.ForeColor != oColor)
                                {
                                    oCell.ForeColor = oColor;
                                }
                                break;
                        }
                        // Keeps the raw value for the next comparison, then formats it for display
                        // through GetColumnDataU.
                        oCell.PUB_sPrevValue = sField;
                        oCell.Value = GetColumnDataU(sToken, oMktData, sField, iPosition);
                    }
                    else
                    {
                        // A bid or ask that did not change on this update has its colour reset to
                        // the row's colour and is tagged Static. A colour set when the value last
                        // changed therefore lasts only until the next update that leaves the value
                        // the same.
                        switch (iPosition)
                        {
                            case MarketDataPositions.BID_PRICE:
                            case MarketDataPositions.BID_SIZE:
                            case MarketDataPositions.ASK_PRICE:
                            case MarketDataPositions.ASK_SIZE:
                                {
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
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Compares the parsed sValue with the previous value held by reference in the caller's
        /// Deltas, stores the new value and colours the cell. A lower value gets LowColor and tag
        /// Low, a higher value gets HighColor and tag High, and an equal value resets the cell to
        /// the row colour with tag Static. Text that does not parse as an int leaves both the
        /// stored value and the cell unchanged.
        /// </summary>
        public void SetCellColor(string sValue, ref int? iPrevValue, Xceed.Grid.Cell oCell, Xceed.Grid.CellRow oRow)
        {
            try
            {
                if (int.TryParse(sValue, out int iCurrValue))
                {
                    // In C#, comparing with a null nullable is false, so the first parsed value
                    // always reaches the final else. For example, with a null previous value and
                    // "12", 12 is stored and the cell is reset to Static, not coloured.
                    if (iCurrValue < iPrevValue)
                    {
                        iPrevValue = iCurrValue;
                        Color oTmpcolor = AppMain.PUB_oGlobalOptions.LowColor;
                        MarketPrice oTag = MarketPrice.Low;
                        // Colour and tag are written together only when the colour differs, so a
                        // cell that already shows LowColor keeps the tag it already had.
                        if (oCell.ForeColor != oTmpcolor)
                        {
                            oCell.ForeColor = oTmpcolor;
                            oCell.Tag = oTag;
                        }
                    }
                    else if (iCurrValue > iPrevValue)
                    {
                        iPrevValue = iCurrValue;
                        Color oTmpcolor = AppMain.PUB_oGlobalOptions.HighColor;
                        MarketPrice oTag = MarketPrice.High;
                        if (oCell.ForeColor != oTmpcolor)
                        {
                            oCell.ForeColor = oTmpcolor;
                            oCell.Tag = oTag;
                        }
                    }
                    else
                    {
                        // The stored value is rewritten even when equal, which is what turns a
                        // null previous value into the first real value.
                        iPrevValue = iCurrValue;
                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Same rules as the integer overload, applied to prices parsed as double. double.TryParse
        /// uses the current culture, so the decimal separator in sValue must match it or the update
        /// is ignored.
        /// </summary>
        public void SetCellColor(string sValue, ref double? dPrevValue, Xceed.Grid.Cell oCell, Xceed.Grid.CellRow oRow)
        {
            try
            {
                if (double.TryParse(sValue, out double dCurrValue))
                {
                    if (dCurrValue < dPrevValue)
                    {
                        dPrevValue = dCurrValue;
                        Color oTmpcolor = AppMain.PUB_oGlobalOptions.LowColor;
                        MarketPrice oTag = MarketPrice.Low;
                        if (oCell.ForeColor != oTmpcolor)
                        {
                            oCell.ForeColor = oTmpcolor;
                            oCell.Tag = oTag;
                        }
                    }
                    else if (dCurrValue > dPrevValue)
                    {
                        dPrevValue = dCurrValue;
                        Color oTmpcolor = AppMain.PUB_oGlobalOptions.HighColor;
                        MarketPrice oTag = MarketPrice.High;
                        if (oCell.ForeColor != oTmpcolor)
                        {
                            oCell.ForeColor = oTmpcolor;
                            oCell.Tag = oTag;
                        }
                    }
                    else
                    {
                        dPrevValue = dCurrValue;
                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Formats a raw field for the underlying row. Empty input gives an empty string. Price
        /// fields are formatted by CalTick according to position, volume fields go through
        /// GetDisplayVolume using PRI_bSeparators, TIMESTAMP goes through GetDateTimeFromBOE, and
        /// any other field is returned unchanged.
        /// </summary>
        public string GetColumnDataU(string sToken, MarketRecord oMktData, string sResult, int iPosition)
        {
            try
            {
                string sData = string.Empty;
                if (sResult.Length != 0)
                {
                    if (IsPriceField(iPosition))
                    {
                        try
                        {
                            // ASK_PRICE uses the GetInTickFormat overload that takes an extra true
                            // argument. SETTLEMENT_PRICE appends the record's settlement price
                            // type field to the formatted price. LEAN_PRICE and VWAP_LONG use
                            // GetInLFormat, position 100 uses GetPriceInTicks, and every other
                            // price field uses the plain tick format.
                            switch (iPosition)
                            {
                                case MarketDataPositions.STRIKE_PRICE:
                                    sData = CalTick.GetInTickFormatOp(sToken, sResult, null);
                                    break;
                                case MarketDataPositions.ASK_PRICE:
                                    sData = CalTick.GetInTickFormat(sToken, true, sResult);
                                    break;
                                case 100:
                                    sData = CalTick.GetPriceInTicks(sToken, sResult);
                                    break;
                                case MarketDataPositions.NET_CHANGE:
                                    sData = CalTick.GetInTickFormatForNetChange(sToken, sResult);
                                    break;
                                case MarketDataPositions.SETTLEMENT_PRICE:
                                    sData = CalTick.GetInTickFormat(sToken, sResult);
                                    sData += oMktData.Get(MarketDataPositions.SETTLEMENT_PRC_TYPE);
                                    break;
                                case MarketDataPositions.LEAN_PRICE:
                                case MarketDataPositions.VWAP_LONG:
                                    sData = CalTick.GetInLFormat(sToken, sResult);
                                    break;
                                default:
                                    sData = CalTick.GetInTickFormat(sToken, sResult);
                                    break;
                            }
                        }
                        catch
                        {
                            // When tick formatting throws, the cell shows the raw text instead of
                            // going blank, and the failure is not logged.
                            sData = sResult;
                        }
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        // Volume text depends on PRI_bSeparators, which is why SetSeparators
                        // reformats the volume columns through this method.
                        sData = MarketDataStore.GetDisplayVolume(oMktData, sResult, PRI_bSeparators);
                    }
                    else if (iPosition == MarketDataPositions.TIMESTAMP)
                    {
                        sData = AppMain.GetDateTimeFromBOE(sResult);
                    }
                    else if (iPosition == MarketDataPositions.TOKEN)
                    {
                        sData = sResult;
                    }
                    else
                    {
                        sData = sResult;
                    }
                }
                return sData;
            }
            catch (Exception e)
            {
                // Any other failure is logged and gives an empty string, so the cell is cleared
                // rather than left with stale text.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true for every position, so UpdateRow's filter passes every column that has a
        /// field position.
        /// </summary>
        public static bool IsUpdatableField(int iPosition)
        {
            try
            {
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Colours a cell from a direction flag. "-1" uses LowColor and "1" uses HighColor, each
        /// adjusted by RGBHSL.SetBrightness with PRI_iLightFactor and tagged Low or High. Any other
        /// text resets a cell whose colour differs from the row's and tags it Static.
        /// </summary>
        public void SetCellColor(string sField, Xceed.Grid.Cell oCell, Xceed.Grid.CellRow oRow)
        {
            try
            {
                if (sField == "-1")
                {
                    Color oTmpcolor = AppMain.PUB_oGlobalOptions.LowColor;
                    MarketPrice oTag = MarketPrice.Low;
                    if (oCell.ForeColor != oTmpcolor)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(oTmpcolor, PRI_iLightFactor);
                        oCell.Tag = oTag;
                    }
                }
                else if (sField == "1")
                {
                    Color oTmpcolor = AppMain.PUB_oGlobalOptions.HighColor;
                    MarketPrice oTag = MarketPrice.High;
                    if (oCell.ForeColor != oTmpcolor)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(oTmpcolor, PRI_iLightFactor);
                        oCell.Tag = oTag;
                    }
                }
                else if (oCell.ForeColor != oRow.ForeColor)
                {
                    oCell.ResetForeColor();
                    oCell.Tag = MarketPrice.Static;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Static counterpart of GetColumnDataU that reads the field from oMktData itself.
        /// Emptiness is tested with MainFrame.IsEmpty rather than by length. Volumes are shown
        /// without separators, and LEAN_PRICE is the only field that uses GetInLFormat here.
        /// </summary>
        private static string GetColumnData(string sToken, MarketRecord oMktData, string sFieldName, int iPosition)
        {
            try
            {
                string sResult;
                string sData = string.Empty;
                // A column with no field position produces text only when its name is "Mid" or
                // "Mid " with a trailing space. That text is EquityOptions.GetTheo computed from
                // the bid and ask fields; every other such column gets an empty string.
                if (iPosition == -1)
                {
                    if (sFieldName == "Mid" || sFieldName == "Mid ")
                    {
                        return EquityOptions.GetTheo(sToken, oMktData.Get(MarketDataPositions.BID_PRICE), oMktData.Get(MarketDataPositions.ASK_PRICE));
                    }
                    return sData;
                }
                // Position 100 has no case of its own here, so if it counts as a price field it
                // uses the default tick format.
                sResult = oMktData.Get(iPosition);
                if (!MainFrame.IsEmpty(sResult))
                {
                    if (IsPriceField(iPosition))
                    {
                        try
                        {
                            switch (iPosition)
                            {
                                case MarketDataPositions.STRIKE_PRICE:
                                    sData = CalTick.GetInTickFormatOp(sToken, sResult, null);
                                    break;
                                case MarketDataPositions.ASK_PRICE:
                                    sData = CalTick.GetInTickFormat(sToken, true, sResult);
                                    break;
                                case MarketDataPositions.NET_CHANGE:
                                    sData = CalTick.GetInTickFormatForNetChange(sToken, sResult);
                                    break;
                                case MarketDataPositions.SETTLEMENT_PRICE:
                                    sData = CalTick.GetInTickFormat(sToken, sResult);
                                    sData += oMktData.Get(MarketDataPositions.SETTLEMENT_PRC_TYPE);
                                    break;
                                case MarketDataPositions.LEAN_PRICE:
                                    sData = CalTick.GetInLFormat(sToken, sResult);
                                    break;
                                default:
                                    sData = CalTick.GetInTickFormat(sToken, sResult);
                                    break;
                            }
                        }
                        catch
                        {
                            sData = sResult;
                        }
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        sData = MarketDataStore.GetDisplayVolume(oMktData, sResult, false);
                    }
                    else if (iPosition == MarketDataPositions.TIMESTAMP)
                    {
                        sData = AppMain.GetDateTimeFromBOE(sResult);
                    }
                    else if (iPosition == MarketDataPositions.TOKEN)
                    {
                        sData = sResult;
                    }
                    else
                    {
                        sData = sResult;
                    }
                }
                return sData;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Owner-draws the market-mode status panel in bold, using the brush chosen for its current
        /// text; every other panel is drawn by the base class. The text rectangle starts 4 pixels
        /// left of the panel bounds and 3 pixels down from the top.
        /// </summary>
        protected override void SbDrawItem(object oSender, StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
                if (oArgs.Panel == PRI_oSbpMode)
                {
                    Brush oBrush = GetMarketModeBrush(oArgs.Panel.Text);
                    oArgs.Graphics.DrawString(oArgs.Panel.Text, new Font(oArgs.Font, FontStyle.Bold),
                        oBrush, new Rectangle(oArgs.Bounds.X - 4, 3, oArgs.Panel.Width,
                        oArgs.Bounds.Height - 2), PRI_oTxtFormat);
                }
                else
                {
                    base.SbDrawItem(oSender, oArgs);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private Color GetMarketModeColor(string sText)
        {
            try
            {
                // Mode text is upper-cased before matching, so "Open" and "OPEN" give the same
                // colour. A null text throws inside the try and falls to the catch.
                switch (sText.ToUpper())
                {
                    case "SOC":
                    case "PREOPEN":
                    case "PRE-OPEN":
                    case "TRANSIENT":
                    case "IBO":
                    case "IAO":
                    case "EOC":
                    case "PRICE_LMIT_ENABLED":
                    case "PRICE_LIMIT_ENABLED":
                    case "PRECLOSE":
                    case "RESTRICTED_OPEN":
                    case "QSM_MODE1":
                    case "QSM_MODE2":
                    case "QSM_MODE3":
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        // Opening, pre-open and other transitional modes are orange.
                        return Color.Orange;
                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
                        // Trading modes are green, and closed or settled modes below are red.
                        return Color.Green;
                    case "EOD":
                    case "END OF DAY":
                    case "CLOSED":
                    case "SETTLED":
                        return Color.Red;
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "CROSS":
                    case "UNDEFINED":
                    case "SUSPENDED":
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN":
                    case "EXPIT_EXTENDED_OPEN":
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                        // Blocked, halted and unknown modes share dark grey (64, 64, 64) with the
                        // default and catch branches, so any text not listed also ends up dark
                        // grey.
                        return Color.FromArgb(64, 64, 64);
                    default:
                        return Color.FromArgb(64, 64, 64);
                }
            }
            catch
            {
                return Color.FromArgb(64, 64, 64);
            }
        }
        /// <summary>
        /// Callback for a symbol search. It fills the underlying row from the market store for the
        /// returned token and adds the symbol and exchange to the tag list.
        /// </summary>
        void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                // The pending-request flag is cleared before any early return, so a new search can
                // be sent even when this result is then dropped for a missing handle, a disposed
                // form, a null token or a token the store does not hold.
                PRI_bSymRqSent = false;
                if (PRI_oGdU.IsHandleCreated == false || IsDisposed || Disposing)
                {
                    return;
                }
                if (sToken == null)
                {
                    return;
                }
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oRec))
                {
                    return;
                }
                string sExch = oRec.Get(MarketDataPositions.SYMBOL);
                string sSymbol = oRec.Get(MarketDataPositions.EXCHANGE);
                // sExch and sSymbol are passed to AddToTagList exactly as read above, after the
                // row has been populated.
                PopulateRow(sToken, PRI_oRow);
                AddToTagList(sExch, sSymbol, sToken);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Moves the trade marker from the underlying's last trade price read through MainFrame. It
        /// uses the same non-empty and changed-from-PRI_sLastPrice test as the LAST_TRADE_PRICE
        /// branch of UpdateRow, but reads the price itself instead of waiting for an update.
        /// </summary>
        private void UpdateTradeLoc()
        {
            try
            {
                // Without loaded strikes there is nothing to place the marker on, and without an
                // underlying token there is no price to read, so both cases return.
                if (PRI_dStrikes == null || PRI_dStrikes.Length == 0)
                {
                    return;
                }

                if (PRI_sUnderToken == null)
                {
                    return;
                }
                string sLast = MainFrame.getMarketField(PRI_sUnderToken, MarketDataPositions.LAST_TRADE_PRICE);
                if (sLast.Length != 0)
                {
                    if (sLast != PRI_sLastPrice)
                    {
                        SetUTradePrice(sLast);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies the record held on PRI_oRow when its PUB_bUpdate flag is set, with bNew false so
        /// only changed columns are rewritten.
        /// </summary>
        public void HandleTimer()
        {
            try
            {
                if (!PRI_oRow.PUB_bUpdate)
                {
                    return;
                }

                UpdateRow(PRI_sUnderToken, PRI_oRow.PUB_oMktData, PRI_oRow, false);
                // The flag is cleared after the update; UpdateRow logs its own failures, so the
                // flag is cleared even then and the same record is not reapplied on the next tick.
                PRI_oRow.PUB_bUpdate = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Stores whether quotes are tied to the timer. Repeating the current state does nothing.
        /// </summary>
        private void OnQuoteTimerChanged(bool bTiedToTimer)
        {
            try
            {
                if (PRI_bTiedToTimer != bTiedToTimer)
                {
                    PRI_bTiedToTimer = bTiedToTimer;
                    // On the switch from tied to untied, HandleTimer runs once so a record already
                    // flagged on the row is applied now rather than left waiting.
                    if (!PRI_bTiedToTimer)
                    {
                        HandleTimer();
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies a market message to the underlying row. It returns quietly while the grid has no
        /// window handle, because the cells should not be written before the grid exists.
        /// </summary>
        public void UpdateUnderlying(NotifyMsg oMsg)
        {
            try
            {
                if (!PRI_oGdU.IsHandleCreated)
                {
                    return;
                }
                // Uses the record carried by the message and falls back to the market store under
                // PRI_sUnderToken; when neither is available the message is ignored.
                MarketRecord oRec = oMsg.oRec as MarketRecord;
                if (oRec == null)
                {
                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out oRec))
                    {
                        return;
                    }
                }
                // The first record goes through UpdateRow with bNew true, so every column is
                // written, and it is then kept as PUB_oMktData. Later records rewrite only changed
                // columns, and this method does not replace PUB_oMktData after the first one.
                if (PRI_oRow.PUB_oMktData == null)
                {
                    UpdateRow(PRI_sUnderToken, oRec, PRI_oRow, true);
                    PRI_oRow.PUB_oMktData = oRec;
                }
                else
                {
                    UpdateRow(PRI_sUnderToken, oRec, PRI_oRow, false);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Brush version of the mode mapping, used by SbDrawItem. The groups match
        /// GetMarketModeColor, except that the fallback is black and "PRE CLOSE" and "PRE-CLOSE"
        /// are listed explicitly. The returned Brushes are shared system brushes, so callers must
        /// not dispose them.
        /// </summary>
        private Brush GetMarketModeBrush(string sText)
        {
            try
            {
                switch (sText.ToUpper())
                {
                    case "SOC":
                    case "PREOPEN":
                    case "PRE-OPEN":
                    case "TRANSIENT":
                    case "IBO":
                    case "IAO":
                    case "EOC":
                    case "PRICE_LMIT_ENABLED":
                    case "PRICE_LIMIT_ENABLED":
                    case "PRECLOSE":
                    case "RESTRICTED_OPEN":
                    case "QSM_MODE1":
                    case "QSM_MODE2":
                    case "QSM_MODE3":
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        return Brushes.Orange;
                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
                        return Brushes.Green;
                    case "EOD":
                    case "END OF DAY":
                    case "CLOSED":
                    case "SETTLED":
                        return Brushes.Red;
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "PRE CLOSE":
                    case "PRE-CLOSE":
                    case "CROSS":
                    case "UNDEFINED":
                    case "SUSPENDED":
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN":
                    case "EXPIT_EXTENDED_OPEN":
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                        return Brushes.Black;
                    default:
                        return Brushes.Black;
                }
            }
            catch
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// Reduces the market modes of the tokens in PRI_oModeOptions to one text. The first
        /// non-empty mode is taken; any later token whose mode differs clears the result. For
        /// example, "", "OPEN" gives "OPEN"; "OPEN", "OPEN" gives "OPEN"; "OPEN", "HALTED" gives
        /// empty; "OPEN", "" also gives empty.
        /// </summary>
        private void SetMarketMode()
        {
            try
            {
                string sMarketMode = string.Empty;
                int iLength = PRI_oModeOptions.Count;
                for (int iIndex = 0; iIndex < iLength; iIndex++)
                {
                    if (sMarketMode.Length == 0)
                    {
                        sMarketMode = MainFrame.getMarketField(PRI_oModeOptions[iIndex], MarketDataPositions.MARKET_MODE);
                    }
                    else if (sMarketMode != MainFrame.getMarketField(PRI_oModeOptions[iIndex], MarketDataPositions.MARKET_MODE))
                    {
                        sMarketMode = string.Empty;
                        break;
                    }
                }
                // An unchanged mode returns early, so the status texts, colour and blink state are
                // left as they are, and a blink in progress is not restarted.
                if (PRI_sMode == sMarketMode)
                {
                    return;
                }
                // The result is shown in both the status bar panel and the tool strip label; an
                // empty string clears them.
                PRI_sMode = sMarketMode;
                PRI_oSbpMode.Text = sMarketMode;
                PRI_oTsMode.Text = sMarketMode;
                PRI_oTsMode.ForeColor = GetMarketModeColorColor(sMarketMode);
                // Forbidden, interrupted, undefined and suspended modes start blinking with the
                // text visible. Any other mode stops the blinking and leaves the text shown.
                switch (sMarketMode.ToUpper())
                {
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "UNDEFINED":
                    case "SUSPENDED":
                        PRI_bBlink = true;
                        PRI_bBlinkOnOff = true;
                        break;
                    default:
                        PRI_bBlink = false;
                        PRI_bBlinkOnOff = false;
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Called on each clock tick. After the base handling, a blinking mode alternates between
        /// showing PRI_sMode and an empty string in both status controls.
        /// </summary>
        protected override void OnTime(string sTime, int iLastSecond)
        {
            try
            {
                // Returns before touching any controls while the form has no handle or is being
                // disposed.
                if (!this.IsHandleCreated)
                {
                    return;
                }
                if (Disposing)
                {
                    return;
                }
                base.OnTime(sTime, iLastSecond);
                if (PRI_bBlink)
                {
                    if (PRI_bBlinkOnOff)
                    {
                        PRI_oSbpMode.Text = PRI_sMode;
                        PRI_oTsMode.Text = PRI_sMode;
                    }
                    else
                    {
                        PRI_oSbpMode.Text = string.Empty;
                        PRI_oTsMode.Text = string.Empty;
                    }
                    // The state is flipped after each tick, so the text appears on one tick and is
                    // hidden on the next, starting visible because SetMarketMode sets
                    // PRI_bBlinkOnOff to true.
                    PRI_bBlinkOnOff = !PRI_bBlinkOnOff;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region EVENT_HANDLERS

        /// <summary>
        /// Paints a highlight on the strike cell of the row at PRI_iLastIndex, placed according to
        /// PRI_oLastLoc. Every other row is left to its normal painting.
        /// </summary>
        private void oStrikePrice_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oTmpCell = oSender as Xceed.Grid.Cell;
                DataRow oRow = oTmpCell.ParentRow as DataRow;
                if (oRow.Index == PRI_iLastIndex)
                {
                    Rectangle oRcBlend;
                    LinearGradientBrush oBrush;
                    switch (PRI_oLastLoc)
                    {
                        case LastLoc.Top:
                            {
                                // One-pixel strip across the top edge. With angle 0 the gradient
                                // runs left to right, and SetSigmaBellShape(0.5f, 1) puts
                                // PRI_oLastCol1 at the middle, fading to the cell's back colour at
                                // both ends.
                                oRcBlend = new Rectangle(0, 0, oArgs.DisplayRectangle.Width, 1);
                                oBrush = new LinearGradientBrush(oRcBlend, oTmpCell.BackColor, PRI_oLastCol1, 0f);
                                oBrush.SetSigmaBellShape(0.5f, 1);
                                oArgs.Graphics.FillRectangle(oBrush, oRcBlend);
                            }
                            break;
                        case LastLoc.Bottom:
                            {
                                // Same strip, placed on the last pixel row of the cell for the
                                // Bottom case.
                                oRcBlend = new Rectangle(0, oArgs.DisplayRectangle.Height - 1, oArgs.DisplayRectangle.Width, 1);
                                oBrush = new LinearGradientBrush(oRcBlend, oTmpCell.BackColor, PRI_oLastCol1, 0f);
                                oBrush.SetSigmaBellShape(0.5f, 1);
                                oArgs.Graphics.FillRectangle(oBrush, oRcBlend);
                            }
                            break;
                        case LastLoc.Full:
                            {
                                // The Full case covers the whole cell, including the text already
                                // painted there, so the value is drawn again on top with the
                                // cell's font and fore colour.
                                oRcBlend = oArgs.DisplayRectangle;
                                oBrush = new LinearGradientBrush(oRcBlend, oTmpCell.BackColor, PRI_oLastCol1, 0f);
                                oBrush.SetSigmaBellShape(0.5f, 1);
                                oArgs.Graphics.FillRectangle(oBrush, oRcBlend);
                                oArgs.Graphics.DrawString(oTmpCell.Value as string, oTmpCell.Font, new SolidBrush(oTmpCell.ForeColor),
                                    oArgs.DisplayRectangle, PRI_oTxtFormat);
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Menu handler that toggles volume separators through SetSeparators.
        /// </summary>
        private void MnuSepVolClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetSeparators();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Runs the base separator handling first, then flips the menu check mark, then reformats
        /// the volume columns of the underlying row.
        /// </summary>
        protected override void SetSeparators()
        {
            try
            {
                base.SetSeparators();
                // The check mark flips on every call, even when there is no underlying row to
                // refresh, so it follows each toggle.
                PRI_oMnuShowSepVol.Checked = !PRI_oMnuShowSepVol.Checked;
                if (PRI_sUnderToken == null || PRI_oRow == null)
                {
                    return;
                }
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out MarketRecord oMktData))
                {
                    return;
                }
                // Columns before index 3 are never refreshed here; from index 3 on, only columns
                // with a field position that is a volume field are rewritten.
                for (int iColumnNum = 3, iColumnCount = PRI_oGdU.Columns.Count; iColumnNum < iColumnCount; iColumnNum++)
                {
                    int iPosition = (int)((GridElement)PRI_oGdU.Columns[iColumnNum]).Tag;
                    CustomValueCell oCell = (CustomValueCell)PRI_oRow.Cells[iColumnNum];
                    if (iPosition == -1 || !IsVolumeField(iPosition))
                    {
                        continue;
                    }
                    string sResult = oMktData.Get(iPosition);
                    // The value is reformatted through GetColumnDataU, which reads
                    // PRI_bSeparators. PUB_sPrevValue is left untouched because the raw field did
                    // not change.
                    oCell.Value = GetColumnDataU(PRI_sUnderToken, oMktData, sResult, iPosition);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #endregion
    }
}
