/*
 * Keeps the quote board's grid cells in step with incoming market data, account and routing
 * notifications. OnGenNotify receives each message and, for market data, finds every row bound to
 * the message key and passes it to UpdateRow. UpdateRow walks the row's columns, compares each
 * field's raw text with the text last written, colors the cell by direction and writes the
 * formatted text from GetColumnData. Per-row state lives in cell tags: a Deltas object on column 2
 * holds previous values and the net-change sign, and a DeltaTag on the delta column holds timing
 * samples. UpdateDelta adds those samples and UpdateDeltaAvg turns them into the shown value
 * before resetting them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using com.prideren.omne;
using com.prideren.omne.priceformat;
using com.prideren.omne.ose;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class QuoteBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        #region Variabless
        /// <summary>
        /// Is used to tell whether cell as price field or not
        /// </summary>
        /// <param name="iPosition"></param>
        /// <returns>Returns true if the field is a price field</returns>
        private static bool IsPriceField(int iPosition)
        {
            // Returns true only for the field ids listed below. GetColumnData checks this before
            // IsVolumeField, so a price id is never volume-formatted. The two sets shown do not
            // overlap: for example, 4 and 6 are here while 5 and 7 are volume ids.
            try
            {
                switch (iPosition)
                {
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 15:
                    case 50:
                    case 64:
                    case 77:
                    case 79:
                    case 80:
                    case 89:
                    case 90:
                    case 93:
                    case 94:
                    case 95:
                    case 96:
                    case 97:
                    case 100:
                    case 110:
                    case 115:
                    case 117:
                    case 118:
                    case 120:
                    case 121:
                    case 137:
                    case 139:
                    case 140:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Is used to tell whether cell as volume field or not
        /// </summary>
        /// <param name="iPosition"></param>
        /// <returns>Returns true if the field is a volume field</returns>
        private static bool IsVolumeField(int iPosition)
        {
            // Same pattern as IsPriceField, for volume ids. A true result sends a non-empty value
            // to MarketDataStore.GetDisplayVolume with the board's separator setting instead of
            // through CalTick.
            try
            {
                switch (iPosition)
                {
                    case 5:
                    case 7:
                    case 9:
                    case 14:
                    case 49:
                    case 86:
                    case 87:
                    case 88:
                    case 102:
                    case 104:
                    case 135:
                    case 138:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Used to generate the notification to the quote board.
        /// </summary>
        /// <param name="oMsg">NotifyMsg</param>
        /// <remarks></remarks>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            // Dispatches on the message code. 109 and 110 go to the account combo, 104 and 113
            // refresh market data rows, 129 refreshes the route and 128 the exchange. Any other
            // code does nothing. Exceptions are logged here and not rethrown, so the caller sees
            // no failure.
            try
            {
                var sKey = oMsg.sKey;
                int imsg = oMsg.iMessage;
                List<CellRow> oRowRef;
                switch (imsg)
                {
                    case 109:
                        // Both account cases pass the board's current account key along with the
                        // message key; the modify case also hands over the whole message.
                        PRI_oComboAcc.AddAccount(sKey, PRI_sAccKey);
                        break;
                    case 110:
                        PRI_oComboAcc.ModifyAccount(sKey, PRI_sAccKey, oMsg);
                        break;
                    case 104:
                    case 113:
                        // Row updates write to grid cells, so they are skipped until the grid's
                        // window handle exists. A message arriving earlier is dropped, not queued.
                        if (!PRI_oGrid.IsHandleCreated)
                        {
                            return;
                        }
                        // The record carried in the message is preferred. The market store is
                        // consulted only when the message has no MarketRecord, and if the store
                        // has no entry for the key either, the message is dropped.
                        var oMktData = oMsg.oRec as MarketRecord;
                        if ((oMktData == null) && (!AppMain.PUB_oMarketStore.Contains(sKey, out oMktData)))
                        {
                            return;
                        }
                        // PUB_oTagList maps one key to every row showing it, so an instrument
                        // listed twice is refreshed in both rows. The foreach casts each entry to
                        // CustomValueRow; an entry of another type throws and ends the loop
                        // through the outer catch.
                        if (PUB_oTagList.TryGetValue(sKey, out oRowRef))
                        {
                            foreach (CustomValueRow oRowGen in oRowRef)
                            {
                                UpdateRow(sKey, oMktData, oRowGen);
                                // The row keeps the first record it was updated with. Later
                                // messages update cells from their own record but do not replace
                                // this reference. RotateDelta tests this field to pick which
                                // header rows to clear.
                                if (oRowGen.PUB_oMktData == null)
                                {
                                    oRowGen.PUB_oMktData = oMktData;
                                }
                            }
                        }

                        break;
                    case 129:
                        UpdateRoute(sKey);
                        break;
                    case 128:
                        UpdateExchange(sKey);
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To setting the cell color(Net Change).
        /// </summary>
        /// <param name="dDeltas">Deltas</param>
        /// <param name="oRow">CellRow</param>
        /// <param name="iIndex">Column Index</param>
        /// <remarks></remarks>
        private void SetCellColorNC(Deltas oDeltas, CellRow oRow, int iIndex)
        {
            try
            {
                // A negative column index returns without touching any cell.
                if (iIndex < 0)
                {
                    return;
                }
                var oCell = oRow.Cells[iIndex];
                // Only a leading '-' counts as down; any other first character, such as '+' or a
                // digit, gets the positive color. The tag records the direction as a MarketPrice
                // value next to the color.
                if (oDeltas.cLastNetChange == '-')
                {
                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    oCell.Tag = MarketPrice.NetChangeDown;
                }
                else
                {
                    oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    oCell.Tag = MarketPrice.NetChangeUp;
                }
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



        /// <summary>
        /// To update the quote board row.
        /// </summary>
        /// <param name="sToken">Token</param>
        /// <param name="oMktData">MarketRecord</param>
        /// <param name="oRow">CellRow</param>
        /// <remarks></remarks>
        private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                // Read once before the loop. With streaming on, every cell is updated; with it
                // off, only visible cells are, so a hidden column keeps its old text until it is
                // refreshed again.
                bool gridStreamingOn = PRI_oGrid.StreamingOn;

                // Column 2's tag holds the row's Deltas: the previous values and net-change sign
                // that decide up or down colors. It is created on the row's first update and
                // reused afterwards.
                Deltas dDeltas = oRow.Cells[2].Tag as Deltas;
                if (dDeltas == null)
                {
                    dDeltas = new Deltas();
                    oRow.Cells[2].Tag = dDeltas;
                }

                // Only the first character is compared. A change from "+0.5" to "+1.25" repaints
                // nothing, while "+0.5" to "-0.25" recolors all six listed columns at once. An
                // empty value leaves the stored sign and the colors as they are.
                var strNetChange = oMktData.Get(15);
                if (strNetChange.Length > 0 && (dDeltas.cLastNetChange != strNetChange[0]))
                {
                    dDeltas.cLastNetChange = strNetChange[0];
                    SetCellColorNC(dDeltas, oRow, GDHLASTPRICE);
                    SetCellColorNC(dDeltas, oRow, GDHLASTSIZE);
                    SetCellColorNC(dDeltas, oRow, GDHNETCHANGE);
                    SetCellColorNC(dDeltas, oRow, GDHPCCHANGE);
                    SetCellColorNC(dDeltas, oRow, GDHTICKCHANGE);
                    SetCellColorNC(dDeltas, oRow, GDHTOTALVOL);
                }

                CustomValueCell oCell;
                int iField;

                // Columns 0 to 2 are skipped. Every row must have at least as many cells as the
                // grid has columns, and each cell from index 3 on must be a CustomValueCell;
                // otherwise the as-cast yields null and the next line throws.
                for (int c = 3, cnt = PRI_oGrid.Columns.Count; c < cnt; c++)
                {
                    oCell = oRow.Cells[c] as CustomValueCell;
                    if (gridStreamingOn || oCell.Visible)
                    {
                        // The column's PUB_iTag gives the market record field id. -1 marks a
                        // column with no field, which is left untouched.
                        iField = ((ColumnEx)oCell.ParentColumn).PUB_iTag;
                        if (iField == -1)
                        {
                            continue;
                        }
                        var sResult = oMktData.Get(iField);
                        // Change detection is a plain string comparison with the raw text last
                        // written. Only changed fields are recolored and reformatted. For example,
                        // "101.5" after "101.50" counts as a change even though the number is
                        // equal.
                        if (sResult != oCell.PUB_sPrevValue)
                        {
                            switch (iField)
                            {
                                // Field 24 and fields 4 to 7 are each compared against their own
                                // slot in Deltas. SetCellColor overwrites that slot through ref,
                                // so the next update compares against this value.
                                case 24:
                                    SetCellColor(sResult, ref dDeltas.sTick, oCell, oRow);
                                    break;
                                case 6:
                                    SetCellColor(sResult, ref dDeltas.dAskPrice, oCell, oRow);
                                    break;
                                case 7:
                                    SetCellColor(sResult, ref dDeltas.iAskSize, oCell, oRow);
                                    break;
                                case 4:
                                    SetCellColor(sResult, ref dDeltas.dBidPrice, oCell, oRow);
                                    break;
                                case 5:
                                    SetCellColor(sResult, ref dDeltas.iBidSize, oCell, oRow);
                                    break;
                                case 29:
                                case 77:
                                    // This continue applies to the for loop, so fields 29 and 77
                                    // never get a PUB_sPrevValue or a cell value from this method.
                                    continue;
                                case 62:

                                    // The market mode color comes from field 62's text, the same
                                    // value as sResult here. The color is only assigned when it
                                    // actually differs.
                                    var oColor = GetMarketModeColor(oMktData.Get(62));

                                    if (oCell.ForeColor != oColor)
                                    {
                                        oCell.ForeColor = oColor;
                                    }
                                    break;
                            }
                            // The raw string is stored before formatting, so the next comparison
                            // is against the unformatted text and not the displayed value.
                            oCell.PUB_sPrevValue = sResult;
                            oCell.Value = GetColumnData(sToken, oMktData, sResult, iField);
                        }
                        else
                        {
                            // When a bid or ask field is unchanged, any up or down color is
                            // cleared back to the row color. A highlight therefore lasts only
                            // until the next update in which that field did not change.
                            switch (iField)
                            {
                                case 4:
                                case 5:
                                case 6:
                                case 7:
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
                // The delta column is sampled only when its cell is visible. This runs after the
                // field loop, whether or not any field changed.
                if (oRow.Cells[GDHUIDELTA].Visible)
                {
                    UpdateDelta(oMktData, oRow);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void RotateDelta()
        {
            try
            {
                // Cycles the delta mode. From Screen it wraps to the enum's zero value; from any
                // other mode it moves to the next value.
                PRI_oDeltaType = (DeltaType)((PRI_oDeltaType == DeltaType.Screen) ? 0 : PRI_oDeltaType + 1);
                ColumnEx oCol = PRI_oGrid.Columns[GDHUIDELTA] as ColumnEx;
                oCol.TranslatedTitle = null;
                switch (PRI_oDeltaType)
                {
                    case DeltaType.Latency:
                        oCol.Title = "Latency (ms)";
                        break;
                    case DeltaType.Screen:
                        oCol.Title = "Screen Delta (ms)";
                        break;
                    case DeltaType.Offset:
                        oCol.Title = "Offset (ms)";
                        break;
                }
                CustomValueRow oRows;
                // Only header rows that have both a delta tag and a market record are cleared.
                // Their cells stay empty until UpdateDeltaAvg writes a value in the new mode. The
                // accumulated sums in the tags are not reset here.
                for (int i = 0; i < PRI_oGrid.HeaderRows.Count; i++)
                {
                    oRows = PRI_oGrid.HeaderRows[i] as CustomValueRow;
                    if ((oRows != null) && (oRows.Cells[GDHUIDELTA].Tag != null) && oRows.PUB_oMktData != null)
                    {
                        oRows.Cells[GDHUIDELTA].Value = string.Empty;
                    }
                }
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void UpdateDelta(MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                DeltaTag oDeltaTag;
                // The DeltaTag is created on first use and then reused, so samples for this row
                // accumulate across updates until UpdateDeltaAvg reads and resets them.
                if (oRow.Cells[GDHUIDELTA].Tag == null)
                {
                    oDeltaTag = new DeltaTag();
                    oRow.Cells[GDHUIDELTA].Tag = oDeltaTag;
                }
                else
                {
                    oDeltaTag = (DeltaTag)oRow.Cells[GDHUIDELTA].Tag;
                }
                UpdateDelta(oMktData, oDeltaTag);
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void UpdateDeltaAvg(Cell oCell, ElseCountWatcher oEcw)
        {
            try
            {
                // A cell that has never received a delta sample has no DeltaTag and keeps its
                // value.
                var oDeltaTag = oCell.Tag as DeltaTag;
                if (oDeltaTag == null)
                {
                    return;
                }
                switch (PRI_oDeltaType)
                {
                    case DeltaType.Latency:
                        // Latency mode uses the ElseCountWatcher instead of the row's samples.
                        // With no messages the cell is blank; otherwise PUB_dLatency is multiplied
                        // by 1000 and shown with no decimals, so 0.0123 shows as "12".
                        if (oEcw.PUB_iMessages == 0)
                        {
                            oCell.Value = "";
                        }
                        else
                        {
                            oCell.Value = (oEcw.PUB_dLatency * 1000).ToString("F0");
                        }
                        break;
                    case DeltaType.Screen:
                        // Screen mode shows the mean of the samples since the last reset,
                        // truncated toward zero: a sum of 250.7 over 3 samples gives 83. A zero
                        // sum blanks the cell and returns before the reset below.
                        if (oDeltaTag.PRI_dDelta == 0)
                        {
                            oCell.Value = string.Empty;
                            return;
                        }
                        oCell.Value = ((int)(oDeltaTag.PRI_dDelta / oDeltaTag.PRI_iCount)).ToString();
                        break;
                    case DeltaType.Offset:
                        // Offset mode ignores the row and shows the connection offset times 1000,
                        // rounded to a whole number: 0.0456 becomes 46.
                        double d = OmneConnDetails.GetOffset();
                        d = Math.Round(d * 1000);
                        oCell.Value = ((int)d).ToString();
                        break;
                }
                // The count is reset to 0. A zero sum is caught above, so the division is never by zero.
                oDeltaTag.PRI_dDelta = 0;
                oDeltaTag.PRI_iCount = 0;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void UpdateDelta(MarketRecord oMktData, DeltaTag oTag)
        {
            try
            {
                // No sample is taken unless both field 18 and field 119 are non-empty. The count
                // rises only when a sample is actually added to the sum.
                if (oMktData.Get(18).Length == 0 || oMktData.Get(119).Length == 0)
                {
                    return;
                }

                double offset;
                // Field 18 is turned into a DateTime. If field 119 is numeric, it is divided by
                // 1000 and added as milliseconds, so 2500 adds 2.5 ms. If it does not parse, the
                // time from field 18 is used alone.
                DateTime dtSrc = AppMain.GetPureDateTimeFromBOE_QB(oMktData.Get(18));
                if (double.TryParse(oMktData.Get(119), out offset))
                {
                    dtSrc = dtSrc.AddMilliseconds(offset / 1000);
                }
                // The sample is local time minus that source time, in milliseconds. It is negative
                // when the source time is ahead of the local clock.
                offset = (DateTime.Now - dtSrc).TotalMilliseconds;
                oTag.PRI_dDelta += offset;
                oTag.PRI_iCount++;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Updating the cell
        /// </summary>
        /// <param name="sToken">Token</param>
        /// <param name="oRow">CellRow</param>
        /// <param name="oCell">CustomValueCell</param>
        /// <param name="oMktData">Use to pass the market data</param>
        /// <param name="bForce">Use to pass weather you need to update forcefully or not.If forcefully want to update pass value as true.Default value is false</param>
        /// <remarks></remarks>
        private void UpdateCell(string sToken, CellRow oRow, CustomValueCell oCell, MarketRecord oMktData = null, bool bForce = false)
        {
            try
            {
                // Unlike UpdateRow, this updates a single cell and does not check visibility or
                // streaming. bForce makes it rewrite the cell even when the raw text is unchanged.
                Deltas dDeltas = null;
                bool bhasData = false;
                Color oColor;

                // When no record is passed, the record for this token is taken from the market
                // store.
                if (oMktData == null)
                {
                    AppMain.PUB_oMarketStore.Contains(sToken, out oMktData);
                }

                // Shares the row's Deltas with UpdateRow, so the previous bid and ask values and
                // the net-change sign are the same whichever method updates the cell.
                dDeltas = oRow.Cells[2].Tag as Deltas;
                if (dDeltas == null)
                {
                    dDeltas = new Deltas();
                    oRow.Cells[2].Tag = dDeltas;
                }
                bhasData = true;

                var iField = ((ColumnEx)oCell.ParentColumn).PUB_iTag;
                if (iField == -1)
                {
                    return;
                }
                string sResult = oMktData.Get(iField);
                // With bForce set, an unchanged value still goes through the color switch and is
                // reformatted. For fields 4 to 7, SetCellColor then sees an equal value and resets
                // the cell to the row color.
                if (sResult != oCell.PUB_sPrevValue || bForce)
                {
                    switch (iField)
                    {
                        case 4:
                            SetCellColor(sResult, ref dDeltas.dBidPrice, oCell, oRow);
                            break;
                        case 5:
                            SetCellColor(sResult, ref dDeltas.iBidSize, oCell, oRow);
                            break;
                        case 6:
                            SetCellColor(sResult, ref dDeltas.dAskPrice, oCell, oRow);
                            break;
                        case 7:
                            SetCellColor(sResult, ref dDeltas.iAskSize, oCell, oRow);
                            break;
                        // These fields take the color of the stored net-change sign without
                        // reading their own value. The sign is only updated by UpdateRow, so until
                        // that method stores a '-' these cells get the positive color.
                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 61:
                        case 100:
                            {
                                if (bhasData)
                                {
                                    Color oClr;
                                    if (dDeltas.cLastNetChange == '-')
                                    {
                                        oClr = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                                        if (oCell.ForeColor != oClr)
                                        {
                                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                                            oCell.Tag = MarketPrice.NetChangeDown;
                                        }
                                    }
                                    else
                                    {
                                        oClr = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                                        if (oCell.ForeColor != oClr)
                                        {
                                            oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                                            oCell.Tag = MarketPrice.NetChangeUp;
                                        }
                                    }
                                }
                                break;
                            }
                        case 62:
                            oColor = GetMarketModeColor(oMktData.Get(62));

                            if (oCell.ForeColor != oColor)
                            {
                                oCell.ForeColor = oColor;
                            }
                            break;
                        // Fields 77 and 29 return before either the stored text or the displayed
                        // value is touched, matching the skip in UpdateRow.
                        case 77:
                            return;
                        case 29:
                            return;
                    }

                    oCell.PUB_sPrevValue = sResult;
                    oCell.Value = GetColumnData(sToken, oMktData, sResult, iField);
                }
                else
                {
                    // Same clearing as in UpdateRow: an unchanged bid or ask field loses its
                    // highlight and goes back to the row color.
                    switch (iField)
                    {
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            if (oCell.ForeColor != oRow.ForeColor)
                            {
                                oCell.ResetForeColor();
                                oCell.Tag = MarketPrice.Static;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



        /// <summary>
        /// Is used to set the priceformat on cells
        /// </summary>
        /// <param name="oMktData">MarketDataRecord</param>
        /// <param name="iPosition">A int value will be pass as field id</param>
        /// <param name="oCellColor">Cell Color to set</param>
        /// <param name="oMktPrice">Returns a MarketPrice enum value</param>
        public void GetCellColor(MarketRecord oMktData, int iPosition, out Color oCellColor, out MarketPrice oMktPrice)
        {
            // The outputs start as Color.Empty and Static. Any field not listed, or a listed field
            // whose companion value is neither "1" nor "-1", comes back with no color.
            oCellColor = Color.Empty;
            oMktPrice = MarketPrice.Static;
            try
            {
                string sResult;
                const string HIGHVALUE = "1";
                const string LOWVALUE = "-1";
                // Each listed field is paired with a companion field: 4 reads 34, 5 reads 35, 6
                // reads 36, 7 reads 37, 8 reads 38 and 9 reads 39. "-1" gives the low color and
                // "1" the high color. For field 62 the color comes from GetMarketModeColor and the
                // MarketPrice stays Static.
                switch (iPosition)
                {
                    case 6:
                        sResult = oMktData.Get(36);
                        if (sResult == LOWVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.LowColor;
                            oMktPrice = MarketPrice.Low;
                        }
                        else if (sResult == HIGHVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.HighColor;
                            oMktPrice = MarketPrice.High;
                        }
                        break;
                    case 7:
                        sResult = oMktData.Get(37);
                        if (sResult == LOWVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.LowColor;
                            oMktPrice = MarketPrice.Low;
                        }
                        else if (sResult == HIGHVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.HighColor;
                            oMktPrice = MarketPrice.High;
                        }
                        break;
                    case 4:
                        sResult = oMktData.Get(34);
                        if (sResult == LOWVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.LowColor;
                            oMktPrice = MarketPrice.Low;
                        }
                        else if (sResult == HIGHVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.HighColor;
                            oMktPrice = MarketPrice.High;
                        }
                        break;
                    case 5:
                        sResult = oMktData.Get(35);
                        if (sResult == LOWVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.LowColor;
                            oMktPrice = MarketPrice.Low;
                        }
                        else if (sResult == HIGHVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.HighColor;
                            oMktPrice = MarketPrice.High;
                        }
                        break;
                    case 8:
                        sResult = oMktData.Get(38);
                        if (sResult == LOWVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.LowColor;
                            oMktPrice = MarketPrice.Low;
                        }
                        else if (sResult == HIGHVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.HighColor;
                            oMktPrice = MarketPrice.High;
                        }
                        break;
                    case 9:
                        sResult = oMktData.Get(39);
                        if (sResult == LOWVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.LowColor;
                            oMktPrice = MarketPrice.Low;
                        }
                        else if (sResult == HIGHVALUE)
                        {
                            oCellColor = AppMain.PUB_oGlobalOptions.HighColor;
                            oMktPrice = MarketPrice.High;
                        }
                        break;
                    case 62:
                        oCellColor = GetMarketModeColor(oMktData.Get(62));
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #region SETTING COLOR IN EXTERNCNT COLUMNS
        /// <summary>
        /// To set cell color for Color Level fields.
        /// </summary>
        /// <param name="sField">ExternCnt value</param>
        /// <remarks></remarks>
        public void SetCellColor(string sField, Cell oCell, CellRow oRow)
        {
            try
            {
                Color oColor;
                MarketPrice oMarketPrice;

                // Only the exact strings "-1" and "1" pick a color. Anything else, including "",
                // "+1" or "-1.0", returns the cell to the row color. The color and tag are written
                // only when the color actually changes.
                if (sField == "-1")
                {
                    oColor = AppMain.PUB_oGlobalOptions.LowColor;
                    oMarketPrice = MarketPrice.Low;

                    if (oCell.ForeColor != oColor)
                    {
                        oCell.ForeColor = oColor;
                        oCell.Tag = oMarketPrice;
                    }

                }
                else if (sField == "1")
                {
                    oColor = AppMain.PUB_oGlobalOptions.HighColor;
                    oMarketPrice = MarketPrice.High;

                    if (oCell.ForeColor != oColor)
                    {
                        oCell.ForeColor = oColor;
                        oCell.Tag = oMarketPrice;
                    }
                }
                else
                {
                    if (oCell.ForeColor != oRow.ForeColor)
                    {
                        oCell.ResetForeColor();
                        oCell.Tag = MarketPrice.Static;
                    }
                }
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Setting the cell color for Bid,Ask,BidSize,AskSize Fields


        /// <summary>
        /// To set cell color for the Bid,Ask,BidSize,AskSize fields.
        /// </summary>
        /// <param name="sValue">Field Value</param>
        /// <param name="iPrevValue">Previous field value</param>
        public void SetCellColor(string sValue, ref int? iPrevValue, Cell oCell, CellRow oRow)
        {
            try
            {
                Color oColor;
                MarketPrice oMarketPrice;
                int iCurrentValue;
                // A value that does not parse as an int, such as "101.25", leaves both the stored
                // previous value and the cell untouched. While iPrevValue is null, the lifted <
                // and > both return false. The first value is therefore stored and the cell reset
                // to the row color, not highlighted.
                if (int.TryParse(sValue, out iCurrentValue))
                {
                    // For example, with 100 stored, a new 95 is stored and gets the low color, 105
                    // gets the high color, and 100 clears any highlight.
                    if (iCurrentValue < iPrevValue)
                    {
                        iPrevValue = iCurrentValue;
                        oColor = AppMain.PUB_oGlobalOptions.LowColor;
                        oMarketPrice = MarketPrice.Low;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor;
                            oCell.Tag = oMarketPrice;
                        }
                    }
                    else if (iCurrentValue > iPrevValue)
                    {
                        iPrevValue = iCurrentValue;
                        oColor = AppMain.PUB_oGlobalOptions.HighColor;
                        oMarketPrice = MarketPrice.High;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor;
                            oCell.Tag = oMarketPrice;
                        }
                    }
                    else
                    {
                        iPrevValue = iCurrentValue;
                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To set cell color for the Bid,Ask,BidSize,AskSize fields.
        /// </summary>
        /// <param name="sValue">Field Values</param>
        /// <param name="dPrevValue">Previous field value</param>
        /// <remarks></remarks>
        public void SetCellColor(string sValue, ref double? dPrevValue, Cell oCell, CellRow oRow)
        {
            try
            {
                Color oColor;
                MarketPrice oMarketPrice;
                double dCurrentValue;
                // Same rules as the int overload, with double parsing under the current culture.
                // Which overload runs is fixed by the type of the Deltas slot passed by ref.
                if (double.TryParse(sValue, out dCurrentValue))
                {
                    if (dCurrentValue < dPrevValue)
                    {
                        dPrevValue = dCurrentValue;
                        oColor = AppMain.PUB_oGlobalOptions.LowColor;
                        oMarketPrice = MarketPrice.Low;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor;
                            oCell.Tag = oMarketPrice;
                        }
                    }
                    else if (dCurrentValue > dPrevValue)
                    {
                        dPrevValue = dCurrentValue;
                        oColor = AppMain.PUB_oGlobalOptions.HighColor;
                        oMarketPrice = MarketPrice.High;
                        if (oCell.ForeColor != oColor)
                        {
                            oCell.ForeColor = oColor;
                            oCell.Tag = oMarketPrice;
                        }
                    }
                    else
                    {
                        dPrevValue = dCurrentValue;
                        if (oCell.ForeColor != oRow.ForeColor)
                        {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Setting market mode color
        /// <summary>
        /// Used to return the color for market mode
        /// </summary>
        /// <param name="sText">Market mode value as a string</param>
        /// <returns>Returns a color</returns>
        /// <remarks></remarks>
        private Color GetMarketModeColor(string sText)
        {
            try
            {
                // The match is case-insensitive through ToUpper, against exact spellings. The
                // listed states map to orange, green or red. Every other text, including the last
                // listed group, gives dark gray (64, 64, 64). A null text throws, is caught and
                // also gives dark gray.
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
                        return Color.Orange;
                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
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
        #endregion


        /// <summary>
        /// To field the formatted data.Perform operations accordingly.
        /// </summary>
        /// <param name="sToken">Token</param>
        /// <param name="oMktData">Market Record</param>
        /// <param name="sResult">Value</param>
        /// <param name="iPosition">Field</param>
        /// <returns>Return the processed data</returns>
        /// <remarks></remarks>
        public string GetColumnData(string sToken, MarketRecord oMktData, string sResult, int iPosition)
        {
            try
            {
                var sReturnValue = string.Empty;
                // An empty value always yields an empty string, whatever the field, so a cleared
                // field blanks its cell.
                if (sResult.Length != 0)
                {
                    if (IsPriceField(iPosition))
                    {
                        try
                        {
                            // Field 77 goes through FormatStrikePrice, and 6, 100 and 15 through
                            // their own CalTick methods. Field 50 gets the text of field 51
                            // appended, 110 and 115 use GetInLFormat, and any other price field
                            // uses GetInTickFormat. If formatting throws, the raw value is shown
                            // instead.
                            switch (iPosition)
                            {
                                case 77:
                                    sReturnValue = FormatStrikePrice(sToken, oMktData, sResult);
                                    break;
                                case 6:
                                    sReturnValue = CalTick.GetInTickFormat(sToken, true, sResult);
                                    break;
                                case 100:
                                    sReturnValue = CalTick.GetPriceInTicks(sToken, sResult);
                                    break;
                                case 15:
                                    sReturnValue = CalTick.GetInTickFormatForNetChange(sToken, sResult);
                                    break;
                                case 50:
                                    sReturnValue = CalTick.GetInTickFormat(sToken, sResult);
                                    sReturnValue += oMktData.Get(51);
                                    break;
                                case 110:
                                case 115:
                                    sReturnValue = CalTick.GetInLFormat(sToken, sResult);
                                    break;
                                default:
                                    sReturnValue = CalTick.GetInTickFormat(sToken, sResult);
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            sReturnValue = sResult;
                        }
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        sReturnValue = MarketDataStore.GetDisplayVolume(oMktData, sResult, PRI_bSeparators);
                    }
                    else if (iPosition == 18)
                    {
                        sReturnValue = AppMain.GetDateTimeFromBOE(sResult);
                    }
                    else
                    {
                        sReturnValue = sResult;
                    }
                }
                return sReturnValue;
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the underlying's tick rules when field 81 names an underlying that is in the market
        /// store. When field 81 is empty or the underlying is not found, the option's own token is
        /// formatted with GetInTickFormatOp. Any exception returns the price unchanged.
        /// </summary>
        private static string FormatStrikePrice(string sToken, MarketRecord oOptData, string sAPIPrice)
        {
            try
            {
                string sTokn = oOptData.Get(81);
                string sOCType = oOptData.Get(66);
                if (sTokn.Length > 0)
                {
                    string t;
                    // The underlying's lookup token is built by AppMain.generateToken from the
                    // option's field 0 and field 81.
                    t = AppMain.generateToken(oOptData.Get(0), sTokn);
                    MarketRecord oUnderlying;
                    if (AppMain.PUB_oMarketStore.Contains(t, out oUnderlying))
                    {
                        // The first call runs only when both QDigits values are set and the
                        // underlying's is larger, for example 4 against 2. Equal values, a smaller
                        // underlying value, or either value null all go to the second call, which
                        // also passes the option's field 58.
                        if (oUnderlying.QDigits.GetValueOrDefault() > oOptData.QDigits.GetValueOrDefault() && oUnderlying.QDigits != null && oOptData.QDigits != null)
                        {
                            return CalTick.GetInTickFormatStrike(t, sAPIPrice, sOCType);
                        }
                        else
                        {
                            return CalTick.GetInTickFormatStrike(t, sAPIPrice, sOCType, oOptData.Get(58));
                        }
                    }
                }
                return CalTick.GetInTickFormatOp(sToken, sAPIPrice);
            }
            catch (Exception)
            {
                return sAPIPrice;
            }
        }
        /// <summary>
        /// To set anchor for the Token column in QB.
        /// </summary>
        private void SetAnchor(string sFieldName)
        {
            try
            {
                // Subscribes the first-visible-column handler and moves the named column to the
                // current first visible position. Each call subscribes the handler once more. The
                // handler itself always moves column 0, not the column named here.
                ColumnEx oToken = PRI_oGrid.Columns[sFieldName] as ColumnEx;
                PRI_oGrid.FirstVisibleColumnChanged += Gd_FirstVisibleColumnChanged;
                if (PRI_oGrid.FirstVisibleColumn != null)
                {
                    // With no visible column yet, the handler is still attached but no column is
                    // moved.
                    oToken.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }
        private void Gd_FirstVisibleColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                int iIndex;
                Column oCol = PRI_oGrid.Columns[0];
                // Keeps column 0 at the grid's first visible position whenever that position
                // changes. When column 0 is hidden, or no column is visible, nothing moves.
                if (PRI_oGrid.FirstVisibleColumn == null)
                {
                    return;
                }

                if (oCol.Visible)
                {
                    iIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
                    oCol.VisibleIndex = iIndex;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


        #endregion
    }
}
