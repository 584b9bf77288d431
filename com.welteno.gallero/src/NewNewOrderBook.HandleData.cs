/*
 * Applies incoming OMNM market-data messages to the order book and its grid, one field at a time.
 * Each field is found with OMgetFieldCount and read as the first string value. HandleData updates
 * PRI_oBookKeeper and the display straight away. HandleDataTest updates PRI_oBookKeeper the same
 * way but leaves display-side values in PRI_*Hold fields and flags. SetClearOBHold, SetSettHold,
 * SetSplitHold, SetDescHold, SetMMHold and the indicator and high/low Set*Hold methods later apply
 * those values and reset them to null or false. IsSettDateLessThanCurTradeDate and SetCurTradeDate
 * share PRI_sLastSettPrice and PRI_sLastSettDate to hold back a Sett price until the trade date
 * moves past its date.
 */
using System;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        private void HandleDataTest(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                // A message that arrives while PRI_sToken is null is dropped whole, so nothing
                // reaches the book until a token is set.
                if (PRI_sToken == null)
                {
                    return;
                }

                if (oMnm.OMgetFieldCount(10121) > 0)
                {
                    // A clear order book message only raises PRI_bClearOBHold and ends processing.
                    // Any other fields in the same message are ignored, and SetClearOBHold
                    // performs the clear later.
                    if (oMnm.OMgetDataString(10121, 0) == "clear order book")
                    {
                        PRI_bClearOBHold = true;
                        return;
                    }
                }

                string sField;
                string sField2;
                string sField3;
                string sField4;
                double dTemp;

                if (oMnm.OMgetFieldCount(19) > 0)
                {
                    sField = oMnm.OMgetDataString(19, 0);
                    try
                    {
                        if (sField.Length == 0)
                        {
                            PRI_oBookKeeper.clearOpen();
                        }
                        else
                        {
                            dTemp = Convert.ToDouble(sField);
                            PRI_oBookKeeper.updateOpen(dTemp);
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(21) > 0)
                {
                    sField = oMnm.OMgetDataString(21, 0);
                    try
                    {
                        if (sField.Length == 0)
                        {
                            // The empty-string rule is the same as for field 19, applied to the
                            // close value through clearClose and updateClose.
                            PRI_oBookKeeper.clearClose();
                        }
                        else
                        {
                            dTemp = Convert.ToDouble(sField);
                            PRI_oBookKeeper.updateClose(dTemp);
                        }

                        // For equities the close string itself, even when empty, becomes the
                        // pending Sett price. It is skipped when the parse above throws, because
                        // the throw reaches the catch first.
                        if (PRI_bIsEquity)
                        {
                            PRI_sSettHold = sField;
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(70) > 0)
                {
                    // Field 70 is used only for non-equities, and only when
                    // IsSettDateLessThanCurTradeDate accepts it. When that method refuses it, it
                    // keeps the price in PRI_sLastSettPrice so SetCurTradeDate can apply it once
                    // the trade date moves on.
                    if (!PRI_bIsEquity)
                    {
                        if (IsSettDateLessThanCurTradeDate(oMnm))
                        {
                            sField = oMnm.OMgetDataString(70, 0);
                            PRI_sSettHold = sField;
                        }
                    }
                }

                if (oMnm.OMgetFieldCount(6) > 0)
                {
                    sField = oMnm.OMgetDataString(6, 0);
                    // Field 178 supplies the second argument that goes to updateTrade and to the
                    // split and MP handlers along with the trade price.
                    sField2 = oMnm.OMgetDataString(178, 0);
                    try
                    {
                        // An empty field 6 clears the book's trade value and skips the volume,
                        // split and MP steps below.
                        if (sField.Length == 0)
                        {
                            PRI_oBookKeeper.clearTrade();
                        }
                        else
                        {
                            dTemp = Convert.ToDouble(sField);
                            long lTotalVol;
                            // A missing or non-numeric field 178 becomes a volume of 0 rather than
                            // dropping the trade, so the trade price still reaches the book.
                            if (!Int64.TryParse(sField2, out lTotalVol))
                            {
                                lTotalVol = 0;
                            }
                            PRI_oBookKeeper.updateTrade(dTemp, lTotalVol);
                            // PRI_oTradesInPeriod is used as a set keyed by trade price: repeated
                            // trades at one price leave a single entry, and the value written is
                            // null.
                            PRI_oTradesInPeriod[dTemp] = null;

                            // Split and MP handling run only when their flags are on. In this path
                            // HandleSplitTrade collects the trade into a bucket, and SetSplitHold
                            // draws it later.
                            if (PRI_bSplit)
                            {
                                HandleSplitTrade(oMnm, dTemp, lTotalVol);
                            }
                            if (PRI_bMP)
                            {
                                HandleMPTrade(oMnm, dTemp, lTotalVol);
                            }
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(54284) > 0)
                {
                    sField = oMnm.OMgetDataString(54284, 0);
                    sField2 = oMnm.OMgetDataString(54285, 0);
                    try
                    {
                        dTemp = Convert.ToDouble(sField);
                        long lSize;
                        if (!Int64.TryParse(sField2, out lSize))
                        {
                            lSize = 0;
                        }
                        // The updateAsk overload depends on which count fields are present. With
                        // 54402 and 54415 both counts are passed. With only 54402 the iCountBD
                        // slot gets -1. With neither, only price and size are passed. A count that
                        // fails to parse becomes 0, so a present but unreadable 54415 gives 0
                        // while an absent one gives -1.
                        if (oMnm.OMgetFieldCount(54402) > 0)
                        {
                            sField4 = oMnm.OMgetDataString(54402, 0);
                            int iCount;
                            if (!Int32.TryParse(sField4, out iCount))
                            {
                                iCount = 0;
                            }
                            if (oMnm.OMgetFieldCount(54415) > 0)
                            {
                                sField3 = oMnm.OMgetDataString(54415, 0);
                                int iCountBD;
                                if (!Int32.TryParse(sField3, out iCountBD))
                                {
                                    iCountBD = 0;
                                }
                                PRI_oBookKeeper.updateAsk(dTemp, lSize, iCountBD, iCount);
                            }
                            else
                            {
                                PRI_oBookKeeper.updateAsk(dTemp, lSize, -1, iCount);
                            }
                        }
                        else
                        {
                            PRI_oBookKeeper.updateAsk(dTemp, lSize);
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(54282) > 0)
                {
                    // The bid side mirrors the ask block above: fields 54282 and 54283 give price
                    // and size, 54401 and 54412 give the counts, and updateBid receives the same
                    // overload choice and the same -1 and 0 rules.
                    sField = oMnm.OMgetDataString(54282, 0);
                    sField2 = oMnm.OMgetDataString(54283, 0);
                    try
                    {
                        dTemp = Convert.ToDouble(sField);
                        long lSize;
                        if (!Int64.TryParse(sField2, out lSize))
                        {
                            lSize = 0;
                        }
                        if (oMnm.OMgetFieldCount(54401) > 0)
                        {
                            sField4 = oMnm.OMgetDataString(54401, 0);
                            int iCount;
                            if (!Int32.TryParse(sField4, out iCount))
                            {
                                iCount = 0;
                            }
                            if (oMnm.OMgetFieldCount(54412) > 0)
                            {
                                sField3 = oMnm.OMgetDataString(54412, 0);
                                int iCountBD;
                                if (!Int32.TryParse(sField3, out iCountBD))
                                {
                                    iCountBD = 0;
                                }
                                PRI_oBookKeeper.updateBid(dTemp, lSize, iCountBD, iCount);
                            }
                            else
                            {
                                PRI_oBookKeeper.updateBid(dTemp, lSize, -1, iCount);
                            }
                        }
                        else
                        {
                            PRI_oBookKeeper.updateBid(dTemp, lSize);
                        }
                    }
                    catch { }
                }

                // These four size and count strings go unchanged to the matching setter, and both
                // HandleDataTest and HandleData handle them the same way.
                if (oMnm.OMgetFieldCount(53615) > 0)
                {
                    sField = oMnm.OMgetDataString(53615, 0);
                    SetBidSizeHold(sField);
                }
                if (oMnm.OMgetFieldCount(53617) > 0)
                {
                    sField = oMnm.OMgetDataString(53617, 0);
                    SetAskSizeHold(sField);
                }
                if (oMnm.OMgetFieldCount(53616) > 0)
                {
                    sField = oMnm.OMgetDataString(53616, 0);
                    SetBidCountHold(sField);
                }
                if (oMnm.OMgetFieldCount(53618) > 0)
                {
                    sField = oMnm.OMgetDataString(53618, 0);
                    SetAskCountHold(sField);
                }


                // Net change, total volume, Vwap and lean price are also passed as raw strings to
                // their setters, exactly as in HandleData.
                if (oMnm.OMgetFieldCount(11) > 0)
                {
                    SetNetChangeHold(oMnm.OMgetDataString(11, 0));
                }

                if (oMnm.OMgetFieldCount(3) > 0)
                {
                    // Stored only. SetDescHold passes it to UpdateSymbolDesc later, and null there
                    // means no new description.
                    PRI_sDescHold = oMnm.OMgetDataString(3, 0);
                }

                if (oMnm.OMgetFieldCount(32) > 0)
                {
                    SetTotVolumeHold(oMnm.OMgetDataString(32, 0));
                }

                if (oMnm.OMgetFieldCount(1379) > 0)
                {
                    SetVwapHold(oMnm.OMgetDataString(1379, 0));
                }

                if (oMnm.OMgetFieldCount(54909) > 0)
                {
                    SetLeanPriceHold(oMnm.OMgetDataString(54909, 0));
                }

                if (oMnm.OMgetFieldCount(54106) > 0)
                {
                    // The mode string is always held for SetMMHold. It is also compared here so a
                    // volume clear can be requested in the same message.
                    PRI_sMMHold = oMnm.OMgetDataString(54106, 0);
                    string sMM = PRI_sMMHold;
                    // When the new mode is PREOPEN or PRE-OPEN and the same message has a field 6
                    // for which HasData is false, book volumes are cleared now. PRI_bClearVolHold
                    // then tells SetMMHold to clear the grid volumes and stop blinking.
                    if (sMM == "PREOPEN" || sMM == "PRE-OPEN")
                    {
                        if (oMnm.OMgetFieldCount(6) > 0)
                        {
                            if (!HasData(oMnm, 6))
                            {
                                PRI_oBookKeeper.clearVol();
                                PRI_bClearVolHold = true;
                            }
                        }
                    }
                }
                if (oMnm.OMgetFieldCount(16) > 0)
                {
                    // Field 16 is handled after field 70, so a Sett date in the same message is
                    // checked against the trade date from earlier messages. If that check refused
                    // it, this call can release it when the new date is later. The true argument
                    // sends a released price to PRI_sSettHold instead of UpdateSettPrice.
                    SetCurTradeDate(oMnm, true);
                }
                if (oMnm.OMgetFieldCount(54522) > 0 || oMnm.OMgetFieldCount(19) > 0)
                {
                    // The open indicator is recomputed whenever field 54522 or field 19 arrives.
                    // An empty result from GetOpenInd makes SetOpenIndHold clear a visible
                    // indicator.
                    PRI_sOpenIndHold = GetOpenInd(oMnm);
                }
                if (oMnm.OMgetFieldCount(54064) > 0)
                {
                    PRI_sCloseIndHold = GetCloseInd(oMnm);
                }
                if (oMnm.OMgetFieldCount(12) > 0)
                {
                    // High and low are held as raw strings. An empty string is meaningful, because
                    // SetHighHold and SetLowHold turn it into a NoHighLow call.
                    PRI_sHighHold = oMnm.OMgetDataString(12, 0);
                }
                if (oMnm.OMgetFieldCount(13) > 0)
                {
                    PRI_sLowHold = oMnm.OMgetDataString(13, 0);
                }
            }
            catch (Exception oE)
            {
                // Anything that escapes the per-field catches, including a parse failure in
                // GetOpenInd or a setter, stops the remaining fields and is logged.
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Collects split trades in PRI_oSplitHold as one BidAskVolHold per run of equal
        /// consecutive prices. A trade at the last entry's price adds to that entry; any other
        /// price appends a new one, so prices 5, 5, 6, 5 give three entries (5, 6, 5). Every trade
        /// adds to iTotVol. A field 12003 of B adds to iBidVol, any other non-empty value adds to
        /// iAskVol, and a null or empty side adds to neither, so iBidVol plus iAskVol can be less
        /// than iTotVol.
        /// </summary>
        private void HandleSplitTrade(com.prideren.omne.om.OMNM oMnm, double dPrice, long iQty)
        {
            try
            {
                BidAskVolHold oVolHold;
                // Only the last entry is compared, using exact double equality, so earlier entries
                // at the same price are never merged into.
                if (PRI_oSplitHold.Count > 0 && PRI_oSplitHold[PRI_oSplitHold.Count - 1].dPrice == dPrice)
                {
                    oVolHold = PRI_oSplitHold[PRI_oSplitHold.Count - 1];
                }
                else
                {
                    oVolHold = new BidAskVolHold();
                    PRI_oSplitHold.Add(oVolHold);
                    oVolHold.dPrice = dPrice;
                }
                string sField3 = oMnm.OMgetDataString(12003, 0);
                oVolHold.iTotVol += iQty;
                if (!String.IsNullOrEmpty(sField3))
                {
                    if (sField3 == "B")
                    {
                        oVolHold.iBidVol += iQty;
                    }
                    else
                    {
                        oVolHold.iAskVol += iQty;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Carries out a clear order book request left by HandleDataTest and returns true only when
        /// ClearOB ran. The flag is reset before ClearOB, so if ClearOB throws, the error is
        /// logged, false is returned and the clear is not retried.
        /// </summary>
        private bool SetClearOBHold()
        {
            try
            {
                if (PRI_bClearOBHold)
                {
                    PRI_bClearOBHold = false;
                    ClearOB();
                    return true;
                }
                return false;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return false;
            }
        }

        /// <summary>
        /// Pushes a pending Sett price to UpdateSettPrice once. Null means nothing is pending,
        /// while an empty string is a real pending value and is passed on. The hold is cleared only
        /// after UpdateSettPrice returns, so a throw leaves the value for the next call.
        /// </summary>
        private void SetSettHold()
        {
            try
            {
                if (PRI_sSettHold != null)
                {
                    UpdateSettPrice(PRI_sSettHold);
                    PRI_sSettHold = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Replays buffered split entries in arrival order. Whenever an entry's price differs from
        /// PRI_dLastSplit, it calls UpdateSplitView; it then calls UpdateSplit with the entry. This
        /// is the same order HandleData uses per trade. When splitting is off, the buffer is just
        /// emptied, so trades collected before the switch are dropped rather than drawn.
        /// </summary>
        private void SetSplitHold()
        {
            try
            {
                if (!PRI_bSplit)
                {
                    if (PRI_oSplitHold.Count > 0)
                    {
                        PRI_oSplitHold.Clear();
                    }
                    return;
                }
                for (int iCtr = 0; iCtr < PRI_oSplitHold.Count; iCtr++)
                {
                    if (PRI_oSplitHold[iCtr].dPrice != PRI_dLastSplit)
                    {
                        PRI_dLastSplit = PRI_oSplitHold[iCtr].dPrice;
                        UpdateSplitView();
                    }
                    UpdateSplit(PRI_oSplitHold[iCtr]);
                }
                // The list is cleared only after the loop. An exception part way through therefore
                // leaves every entry, including those already drawn, to be replayed on the next
                // call.
                PRI_oSplitHold.Clear();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Applies and clears PRI_sDescHold. Unlike HandleData, the bool returned by
        /// UpdateSymbolDesc is not used here, so nothing else is skipped.
        /// </summary>
        private void SetDescHold()
        {
            try
            {
                if (PRI_sDescHold != null)
                {
                    UpdateSymbolDesc(PRI_sDescHold);
                    PRI_sDescHold = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Applies a pending market mode through the one-argument SetMarketMode. The volume clear
        /// requested by HandleDataTest runs only inside this branch, together with the mode that
        /// raised it. After the clear, blinking is switched off and both blink flags are reset.
        /// </summary>
        private void SetMMHold()
        {
            try
            {
                if (PRI_sMMHold != null)
                {
                    SetMarketMode(PRI_sMMHold);
                    PRI_sMMHold = null;
                    if (PRI_bClearVolHold)
                    {
                        ClearVols2();
                        PRI_bBlink = false;
                        PRI_bBlinkOnOff = false;
                        PRI_bClearVolHold = false;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void SetOpenIndHold()
        {
            try
            {
                if (PRI_sOpenIndHold != null)
                {
                    if (PRI_sOpenIndHold.Length != 0)
                    {
                        double dTemp = Convert.ToDouble(PRI_sOpenIndHold);
                        int iOpenRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iOpenRow != PRI_iOpenInd)
                        {
                            // ClearOpenInd runs while PRI_iOpenInd still holds the old row;
                            // UpdateOpenInd runs after the new row is stored.
                            PRI_sOpenInd = PRI_sOpenIndHold;
                            ClearOpenInd();
                            PRI_iOpenInd = iOpenRow;
                            UpdateOpenInd();
                        }
                    }
                    else if (PRI_iOpenInd != -1)
                    {
                        ClearOpenInd();
                    }
                    PRI_sOpenIndHold = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Follows the same steps as SetOpenIndHold for the close indicator, using PRI_sCloseInd,
        /// PRI_iCloseInd, ClearCloseInd and UpdateCloseInd, with the same rule that the hold is
        /// reset only after success.
        /// </summary>
        private void SetCloseIndHold()
        {
            try
            {
                if (PRI_sCloseIndHold != null)
                {
                    if (PRI_sCloseIndHold.Length != 0)
                    {
                        double dTemp = Convert.ToDouble(PRI_sCloseIndHold);
                        int iCloseRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iCloseRow != PRI_iCloseInd)
                        {
                            PRI_sCloseInd = PRI_sCloseIndHold;
                            ClearCloseInd();
                            PRI_iCloseInd = iCloseRow;
                            UpdateCloseInd();
                        }
                    }
                    else if (PRI_iCloseInd != -1)
                    {
                        ClearCloseInd();
                    }
                    PRI_sCloseIndHold = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Sets the high row PRI_iTop and PRI_sTopPrice from the held price and calls UpdateHighLow
        /// only if the row moved. An empty high calls NoHighLow. ClearLastManual later uses
        /// PRI_iTop and PRI_iBottom as the range that decides the price cell color.
        /// </summary>
        private void SetHighHold()
        {
            try
            {
                if (PRI_sHighHold != null)
                {
                    if (PRI_sHighHold.Length != 0)
                    {
                        double dTemp = Convert.ToDouble(PRI_sHighHold);
                        int iHighRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iHighRow != PRI_iTop)
                        {
                            PRI_sTopPrice = PRI_sHighHold;
                            PRI_iTop = iHighRow;
                            UpdateHighLow();
                        }
                    }
                    else
                    {
                        NoHighLow();
                    }
                    PRI_sHighHold = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Mirrors SetHighHold for the low, setting PRI_sBotPrice and PRI_iBottom. An empty low
        /// also calls NoHighLow, so an empty value on either side leads to that call.
        /// </summary>
        private void SetLowHold()
        {
            try
            {
                if (PRI_sLowHold != null)
                {
                    if (PRI_sLowHold.Length != 0)
                    {
                        double dTemp = Convert.ToDouble(PRI_sLowHold);
                        int iLowRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iLowRow != PRI_iBottom)
                        {
                            PRI_sBotPrice = PRI_sLowHold;
                            PRI_iBottom = iLowRow;
                            UpdateHighLow();
                        }
                    }
                    else
                    {
                        NoHighLow();
                    }
                    PRI_sLowHold = null;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Direct path. Every field is applied to PRI_oBookKeeper and the grid as it is read, in
        /// the same order and with the same per-field catches as HandleDataTest. It differs in
        /// using int sizes, calling CheckAlertHit for each trade price, passing the price and
        /// iCountBD to HandleMBOImpData, and clearing the open and close indicators after a
        /// market-mode change.
        /// </summary>
        private void HandleData(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                if (PRI_sToken == null)
                {
                    return;
                }

                if (oMnm.OMgetFieldCount(10121) > 0)
                {
                    if (oMnm.OMgetDataString(10121, 0) == "clear order book")
                    {
                        // The clear happens at once, and the rest of the message is ignored.
                        ClearOB();
                        return;
                    }
                }

                string sField;
                string sField2;
                string sField3;
                string sField4;
                double dTemp;

                if (oMnm.OMgetFieldCount(19) > 0)
                {
                    sField = oMnm.OMgetDataString(19, 0);
                    try
                    {
                        if (sField.Length == 0)
                        {
                            PRI_oBookKeeper.clearOpen();
                        }
                        else
                        {
                            dTemp = Convert.ToDouble(sField);
                            PRI_oBookKeeper.updateOpen(dTemp);
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(21) > 0)
                {
                    sField = oMnm.OMgetDataString(21, 0);
                    try
                    {
                        if (sField.Length == 0)
                        {
                            PRI_oBookKeeper.clearClose();
                        }
                        else
                        {
                            dTemp = Convert.ToDouble(sField);
                            PRI_oBookKeeper.updateClose(dTemp);
                        }

                        // For equities the close string, even when empty, goes straight to
                        // UpdateSettPrice. It is skipped if the parse above throws.
                        if (PRI_bIsEquity)
                        {
                            UpdateSettPrice(sField);
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(70) > 0)
                {
                    if (!PRI_bIsEquity)
                    {
                        if (IsSettDateLessThanCurTradeDate(oMnm))
                        {
                            sField = oMnm.OMgetDataString(70, 0);
                            UpdateSettPrice(sField);
                        }
                    }
                }

                if (oMnm.OMgetFieldCount(6) > 0)
                {
                    sField = oMnm.OMgetDataString(6, 0);
                    sField2 = oMnm.OMgetDataString(178, 0);
                    try
                    {
                        if (sField.Length == 0)
                        {
                            PRI_oBookKeeper.clearTrade();
                        }
                        else
                        {
                            dTemp = Convert.ToDouble(sField);
                            int iSize;
                            // Int32 parsing here means a size beyond int range, for example
                            // 3000000000, fails TryParse and is treated as 0.
                            if (!Int32.TryParse(sField2, out iSize))
                            {
                                iSize = 0;
                            }
                            PRI_oBookKeeper.updateTrade(dTemp, iSize);
                            PRI_oTradesInPeriod[dTemp] = null;

                            if (PRI_bSplit)
                            {
                                // The split view is refreshed only when the trade price changes
                                // from PRI_dLastSplit. UpdateSplit then receives the message and
                                // size. SetSplitHold reproduces this order for buffered trades.
                                if (dTemp != PRI_dLastSplit)
                                {
                                    PRI_dLastSplit = dTemp;
                                    UpdateSplitView();
                                }
                                UpdateSplit(oMnm, iSize);
                            }

                            // Alerts are checked for every non-empty, parsed trade price, after
                            // the book and split view are updated and before MP handling.
                            CheckAlertHit(dTemp);

                            if (PRI_bMP)
                            {
                                HandleMPTrade(oMnm, dTemp, iSize);
                            }
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(54284) > 0)
                {
                    sField = oMnm.OMgetDataString(54284, 0);
                    sField2 = oMnm.OMgetDataString(54285, 0);
                    try
                    {
                        dTemp = Convert.ToDouble(sField);
                        int iSize;
                        if (!Int32.TryParse(sField2, out iSize))
                        {
                            iSize = 0;
                        }
                        if (oMnm.OMgetFieldCount(54402) > 0)
                        {
                            sField4 = oMnm.OMgetDataString(54402, 0);
                            int iCount;
                            if (!Int32.TryParse(sField4, out iCount))
                            {
                                iCount = 0;
                            }
                            if (oMnm.OMgetFieldCount(54415) > 0)
                            {
                                sField3 = oMnm.OMgetDataString(54415, 0);
                                int iCountBD;
                                if (!Int32.TryParse(sField3, out iCountBD))
                                {
                                    iCountBD = 0;
                                }
                                PRI_oBookKeeper.updateAsk(dTemp, iSize, iCountBD, iCount);
                                // HandleMBOImpData runs only when both count fields are present,
                                // and it receives the raw price string rather than the parsed
                                // double.
                                HandleMBOImpData(sField, iCountBD);
                            }
                            else
                            {
                                PRI_oBookKeeper.updateAsk(dTemp, iSize, -1, iCount);
                            }
                        }
                        else
                        {
                            PRI_oBookKeeper.updateAsk(dTemp, iSize);
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(54282) > 0)
                {
                    sField = oMnm.OMgetDataString(54282, 0);
                    sField2 = oMnm.OMgetDataString(54283, 0);
                    try
                    {
                        dTemp = Convert.ToDouble(sField);
                        int iSize;
                        if (!Int32.TryParse(sField2, out iSize))
                        {
                            iSize = 0;
                        }
                        if (oMnm.OMgetFieldCount(54401) > 0)
                        {
                            sField4 = oMnm.OMgetDataString(54401, 0);
                            int iCount;
                            if (!Int32.TryParse(sField4, out iCount))
                            {
                                iCount = 0;
                            }
                            if (oMnm.OMgetFieldCount(54412) > 0)
                            {
                                sField3 = oMnm.OMgetDataString(54412, 0);
                                int iCountBD;
                                if (!Int32.TryParse(sField3, out iCountBD))
                                {
                                    iCountBD = 0;
                                }
                                PRI_oBookKeeper.updateBid(dTemp, iSize, iCountBD, iCount);
                                HandleMBOImpData(sField, iCountBD);
                            }
                            else
                            {
                                PRI_oBookKeeper.updateBid(dTemp, iSize, -1, iCount);
                            }
                        }
                        else
                        {
                            PRI_oBookKeeper.updateBid(dTemp, iSize);
                        }
                    }
                    catch { }
                }

                if (oMnm.OMgetFieldCount(53615) > 0)
                {
                    sField = oMnm.OMgetDataString(53615, 0);
                    SetBidSizeHold(sField);
                }
                if (oMnm.OMgetFieldCount(53617) > 0)
                {
                    sField = oMnm.OMgetDataString(53617, 0);
                    SetAskSizeHold(sField);
                }
                if (oMnm.OMgetFieldCount(53616) > 0)
                {
                    sField = oMnm.OMgetDataString(53616, 0);
                    SetBidCountHold(sField);
                }
                if (oMnm.OMgetFieldCount(53618) > 0)
                {
                    sField = oMnm.OMgetDataString(53618, 0);
                    SetAskCountHold(sField);
                }


                if (oMnm.OMgetFieldCount(11) > 0)
                {
                    SetNetChangeHold(oMnm.OMgetDataString(11, 0));
                }

                if (oMnm.OMgetFieldCount(3) > 0)
                {
                    // If UpdateSymbolDesc returns true, processing stops here. Total volume, Vwap,
                    // lean price, market mode, trade date, indicators, high and low in the same
                    // message are then not applied.
                    if (UpdateSymbolDesc(oMnm.OMgetDataString(3, 0)))
                    {
                        return;
                    }
                }

                if (oMnm.OMgetFieldCount(32) > 0)
                {
                    SetTotVolumeHold(oMnm.OMgetDataString(32, 0));
                }

                if (oMnm.OMgetFieldCount(1379) > 0)
                {
                    SetVwapHold(oMnm.OMgetDataString(1379, 0));
                }

                if (oMnm.OMgetFieldCount(54909) > 0)
                {
                    SetLeanPriceHold(oMnm.OMgetDataString(54909, 0));
                }

                if (oMnm.OMgetFieldCount(54106) > 0)
                {
                    // The two-argument SetMarketMode receives the whole message. Afterwards each
                    // visible indicator is cleared only when its CanClear check allows it.
                    SetMarketMode(oMnm.OMgetDataString(54106, 0), oMnm);
                    if (PRI_iOpenInd != -1 && CanClearOpenInd())
                    {
                        ClearOpenInd();
                    }
                    if (PRI_iCloseInd != -1 && CanClearCloseInd())
                    {
                        ClearCloseInd();
                    }
                }
                if (oMnm.OMgetFieldCount(16) > 0)
                {
                    // Without the hold flag, a Sett price released by a new trade date goes
                    // straight to UpdateSettPrice.
                    SetCurTradeDate(oMnm);
                }
                int iOpenRow;
                // Uses the same row-change test as SetOpenIndHold, applied directly to the
                // GetOpenInd result. A parse failure here is caught only by the outer catch.
                if (oMnm.OMgetFieldCount(54522) > 0 || oMnm.OMgetFieldCount(19) > 0)
                {
                    sField = GetOpenInd(oMnm);
                    if (sField.Length != 0)
                    {
                        dTemp = Convert.ToDouble(sField);
                        iOpenRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iOpenRow != PRI_iOpenInd)
                        {
                            PRI_sOpenInd = sField;
                            ClearOpenInd();
                            PRI_iOpenInd = iOpenRow;
                            UpdateOpenInd();
                        }
                    }
                    else if (PRI_iOpenInd != -1)
                    {
                        ClearOpenInd();
                    }
                }
                int iCloseRow;
                if (oMnm.OMgetFieldCount(54064) > 0)
                {
                    sField = GetCloseInd(oMnm);
                    if (sField.Length != 0)
                    {
                        dTemp = Convert.ToDouble(sField);
                        iCloseRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iCloseRow != PRI_iCloseInd)
                        {
                            PRI_sCloseInd = sField;
                            ClearCloseInd();
                            PRI_iCloseInd = iCloseRow;
                            UpdateCloseInd();
                        }
                    }
                    else if (PRI_iCloseInd != -1)
                    {
                        ClearCloseInd();
                    }
                }

                // High and low use the same row-change test as SetHighHold and SetLowHold, with no
                // hold in between.
                if (oMnm.OMgetFieldCount(12) > 0)
                {
                    sField = oMnm.OMgetDataString(12, 0);
                    if (sField.Length != 0)
                    {
                        dTemp = Convert.ToDouble(sField);
                        int iHighRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iHighRow != PRI_iTop)
                        {
                            PRI_sTopPrice = sField;
                            PRI_iTop = iHighRow;
                            UpdateHighLow();
                        }
                    }
                    else
                    {
                        NoHighLow();
                    }

                }
                if (oMnm.OMgetFieldCount(13) > 0)
                {
                    sField = oMnm.OMgetDataString(13, 0);
                    if (sField.Length != 0)
                    {
                        dTemp = Convert.ToDouble(sField);
                        int iLowRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                        if (iLowRow != PRI_iBottom)
                        {
                            PRI_sBotPrice = sField;
                            PRI_iBottom = iLowRow;
                            UpdateHighLow();
                        }
                    }
                    else
                    {
                        NoHighLow();
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Decides whether the field 70 price in this message may be shown now. It returns true
        /// when the current trade date is unknown (-1) or field 54132 is absent; in those cases the
        /// remembered values are left as they are. If the date is earlier than the trade date, it
        /// drops any remembered price and returns true. Otherwise it remembers field 70 and the
        /// date and returns false. Example: trade date 21 and date 21 give false and store both; a
        /// later trade date of 22 lets SetCurTradeDate release the price.
        /// </summary>
        private bool IsSettDateLessThanCurTradeDate(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                if (PRI_iCurrTrdDate == -1)
                {
                    return true;
                }
                if (oMnm.OMgetFieldCount(54132) == 0)
                {
                    return true;
                }
                string sSettDate = oMnm.OMgetDataString(54132, 0);
                if (!IsSettDateLessThanCurTradeDate(sSettDate))
                {
                    PRI_sLastSettPrice = oMnm.OMgetDataString(70, 0);
                    PRI_sLastSettDate = sSettDate;

                    return false;
                }
                PRI_sLastSettPrice = null;
                PRI_sLastSettDate = null;

                return true;
            }
            catch (Exception oE)
            {
                // On any error the price is accepted, so an exception never hides a Sett price.
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return true;
            }
        }

        /// <summary>
        /// Compares the date string with PRI_iCurrTrdDate as integers. It returns true when no
        /// trade date is known yet, when the string is empty or not an Int32, or when the value is
        /// strictly smaller. An equal or larger value gives false. Example: with PRI_iCurrTrdDate
        /// 21, 20 gives true and 21 gives false.
        /// </summary>
        private bool IsSettDateLessThanCurTradeDate(string sSettDate)
        {
            try
            {
                if (PRI_iCurrTrdDate == -1)
                {
                    return true;
                }
                int iSettDate;
                if (!String.IsNullOrEmpty(sSettDate) && Int32.TryParse(sSettDate, out iSettDate))
                {
                    if (iSettDate < PRI_iCurrTrdDate)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return true;
            }
        }

        /// <summary>
        /// Updates PRI_iCurrTrdDate from field 16 only when the value parses and differs from the
        /// current one, so a repeated date does nothing. After a change, a remembered Sett price
        /// whose date is now earlier is released and then forgotten. It goes to PRI_sSettHold when
        /// bSetHold is true, or straight to UpdateSettPrice otherwise. A remembered price whose
        /// date is still not earlier stays for a later change.
        /// </summary>
        private void SetCurTradeDate(com.prideren.omne.om.OMNM oMnm, bool bSetHold = false)
        {
            try
            {
                string sTrdDt = oMnm.OMgetDataString(16, 0);
                int iTrdDt;
                if (!String.IsNullOrEmpty(sTrdDt) && Int32.TryParse(sTrdDt, out iTrdDt) && (PRI_iCurrTrdDate != iTrdDt))
                {
                    PRI_iCurrTrdDate = iTrdDt;

                    if (!String.IsNullOrEmpty(PRI_sLastSettDate) &&
                        !String.IsNullOrEmpty(PRI_sLastSettPrice) &&
                        IsSettDateLessThanCurTradeDate(PRI_sLastSettDate))
                    {
                        if (bSetHold)
                        {
                            PRI_sSettHold = PRI_sLastSettPrice;
                        }
                        else
                        {
                            UpdateSettPrice(PRI_sLastSettPrice);
                        }
                        PRI_sLastSettDate = null;
                        PRI_sLastSettPrice = null;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Stand-alone form of the open-indicator step in HandleData, reading the price from
        /// GetOpenInd. An empty string clears a visible indicator, and a parse failure is logged.
        /// </summary>
        private void HandleOpenInd(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                string sField;
                double dTemp;
                sField = GetOpenInd(oMnm);
                if (sField.Length != 0)
                {
                    dTemp = Convert.ToDouble(sField);
                    int iOpenRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                    if (iOpenRow != PRI_iOpenInd)
                    {
                        PRI_sOpenInd = sField;
                        ClearOpenInd();
                        PRI_iOpenInd = iOpenRow;
                        UpdateOpenInd();
                    }
                }
                else if (PRI_iOpenInd != -1)
                {
                    ClearOpenInd();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Close-indicator counterpart of HandleOpenInd, keeping PRI_sCloseInd and PRI_iCloseInd in
        /// step.
        /// </summary>
        private void HandleCloseInd(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                string sField;
                double dTemp;
                sField = GetCloseInd(oMnm);
                if (sField.Length != 0)
                {
                    dTemp = Convert.ToDouble(sField);
                    int iCloseRow = BookToDisplay(PRI_oBookKeeper.row(dTemp));
                    if (iCloseRow != PRI_iCloseInd)
                    {
                        PRI_sCloseInd = sField;
                        ClearCloseInd();
                        PRI_iCloseInd = iCloseRow;
                        UpdateCloseInd();
                    }
                }
                else if (PRI_iCloseInd != -1)
                {
                    ClearCloseInd();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Removes the last-trade highlight from the price cell of row PRI_iLast. The selected row
        /// is left alone, and so is an index outside 0 to PRI_iRows - 1. A row with an index below
        /// PRI_iTop or above PRI_iBottom gets InactivePriceColor; a row between them gets the
        /// default back color. Example: with PRI_iTop 10, PRI_iBottom 30 and PRI_iLast 35, the cell
        /// becomes InactivePriceColor.
        /// </summary>
        private void ClearLastManual()
        {
            try
            {
                if (PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast)
                {
                    return;
                }
                if (PRI_iLast < 0 || PRI_iLast >= PRI_iRows)
                {
                    return;
                }
                if (PRI_iLast < PRI_iTop || PRI_iLast > PRI_iBottom)
                {
                    PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                }
                else
                {
                    PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].ResetBackColor();
                }
            }
            catch (Exception oE)
            {
                // An out-of-range index from the grid makes the grid grow instead of being logged.
                // Other errors are logged.
                if (oE is System.ArgumentOutOfRangeException)
                {
                    Grow();
                }
                else
                {
                    AppMain.PUB_oCommonFuns.addToLog(oE);
                }
            }
        }

        /// <summary>
        /// Same as ClearLastManual, but it addresses the column by the name Price, and every
        /// exception, out-of-range ones included, is only logged with no Grow.
        /// </summary>
        private void ClearLastManualAgg()
        {
            try
            {
                if (PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast)
                {
                    return;
                }
                if (PRI_iLast < 0 || PRI_iLast >= PRI_iRows)
                {
                    return;
                }
                if (PRI_iLast < PRI_iTop || PRI_iLast > PRI_iBottom)
                {
                    PRI_oGrid.DataRows[PRI_iLast].Cells["Price"].BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                }
                else
                {
                    PRI_oGrid.DataRows[PRI_iLast].Cells["Price"].ResetBackColor();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Paints row PRI_iLast as the last trade. If the row is below ROW_LIM, or at or beyond
        /// PRI_iRows_W_LIM, it paints nothing and sets bGrow so the caller can enlarge the grid
        /// first. Otherwise DisplayToBook maps the row to a book index, price gives that index's
        /// price, and volAtPrice gives the volume there.
        /// </summary>
        private void SetLastManual(out bool bGrow)
        {
            bGrow = false;
            try
            {
                if (PRI_iLast < ROW_LIM || PRI_iLast >= PRI_iRows_W_LIM)
                {
                    bGrow = true;
                    return;
                }
                long iVol = PRI_oBookKeeper.volAtPrice(PRI_oBookKeeper.price(DisplayToBook(PRI_iLast)));
                // A non-zero volume is stored in the total-volume cell's Tag, and Invalidate makes
                // the cell repaint. A zero volume leaves the cell as it was.
                if (iVol != 0)
                {
                    Cell oCell = PRI_oGrid.DataRows[PRI_iLast].Cells[GDHTOTALVOL];
                    oCell.Tag = iVol;
                    oCell.Invalidate();
                }
                // The selected row keeps its colors, but its volume cell above has already been
                // updated.
                if (PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast)
                {
                    return;
                }
                PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
            }
            catch (Exception oE)
            {
                if (oE is System.ArgumentOutOfRangeException)
                {
                    Grow();
                }
                else
                {
                    AppMain.PUB_oCommonFuns.addToLog(oE);
                }
            }
        }

        /// <summary>
        /// Same steps as SetLastManual on the GDHPRICE and GDHTOTALVOL columns, including the bGrow
        /// signal. Exceptions are only logged, with no Grow.
        /// </summary>
        private void SetLastManualAgg(out bool bGrow)
        {
            bGrow = false;
            try
            {
                if (PRI_iLast < ROW_LIM || PRI_iLast >= PRI_iRows_W_LIM)
                {
                    bGrow = true;
                    return;
                }
                long iVol = PRI_oBookKeeper.volAtPrice(PRI_oBookKeeper.price(DisplayToBook(PRI_iLast)));
                if (iVol != 0)
                {
                    Cell oCell = PRI_oGrid.DataRows[PRI_iLast].Cells[GDHTOTALVOL];
                    oCell.Tag = iVol;
                    oCell.Invalidate();
                }
                if (PRI_iSelRow != -1 && PRI_iSelRow == PRI_iLast)
                {
                    return;
                }
                PRI_oGrid.DataRows[PRI_iLast].Cells[GDHPRICE].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void UpdateBookCell(Cell oCell, int iQty, int iImplicitQty)
        {
        }
    }
}
