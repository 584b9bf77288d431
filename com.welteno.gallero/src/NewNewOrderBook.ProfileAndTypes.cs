/*
 * Builds profile columns in the order book grid. Each price row's cell in a column holds an MPData
 * that collects traded volume and one period letter for every period in which that price traded.
 * HandleMP folds in a whole profile message of per-price fields. HandleMPRealtime adds single
 * trades, and when a trade's date is not PRI_iToday it opens a new column through HandleNewMP.
 * After each cell change both handlers recompute the vPOC, widen the column's row range and
 * midpoint, append the period letter, move the POC (with FindAltPOC as midpoint tie-break), and
 * then refresh the value area and cell text. Column state lives in an MP object and per-cell state
 * in each grid cell's Tag; PRI_iTopMP is the smallest row index in use and PRI_iBottomMP the
 * largest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Folds one profile message into oMP's column. Field 19202 gives the message time, and
        /// fields 19216, 19217, 19218 and 19219 give, index by index, price, total, bid and ask
        /// volume. When bRR is true, cell text, repaints and value area updates are skipped here,
        /// and the column is added first if it has none yet.
        /// </summary>
        private void HandleMP(MP oMP, OMNM oMnm, bool bRR = false)
        {
            try
            {
                if (PRI_iRows < 0 || oMP == null) { return; }
                // Re-enters itself on the UI thread through Invoke, since grid cells are touched
                // below; the caller waits until that run ends.
                if (InvokeRequired) { Invoke(new Action<MP, OMNM, bool>(HandleMP), oMP, oMnm, bRR); return; }
                if (IsHandleCreated == false) { return; }

                double dMPPrice = double.MinValue;
                double dPrice, dBidVol, dAskVol, dVolRep, dTotVol;
                int iCt, iRow, iPeriod, iSSM;
                char chPeriod;
                Cell oCell;
                bool bBool;
                MPData oData;

                // Both the time field and at least one price are required; iCt prices drive the
                // loop below.
                if (oMnm.OMgetFieldCount(19202) == 0) { return; }
                if ((iCt = oMnm.OMgetFieldCount(19216)) == 0) { return; }
                DateTime oDt = AppMain.GetPureDateTimeFromBOE(oMnm.OMgetDataString(19202, 0));
                // Seconds since midnight of the message time, e.g. 09:30:15 gives 34215; GetPeriod
                // returning -1 drops the whole message.
                iSSM = (int)oDt.TimeOfDay.TotalSeconds;
                if ((iPeriod = GetPeriod(iSSM)) == -1) { return; }
                // bBool marks the first message seen for oMP in this period; only then can a price
                // be flagged as open below.
                if (oMP.PRI_iLastPeriod != iPeriod)
                { oMP.PRI_iLastPeriod = iPeriod; bBool = true; }
                else { bBool = false; }
                // With PRI_bFixTPO the letter comes from the integer division of the seconds by
                // MP_INVL rather than from the period number.
                if (PRI_bFixTPO == false)
                { chPeriod = GetChar(iPeriod); }
                else { chPeriod = GetChar(iSSM / MP_INVL); }

                if (bRR && oMP.PRI_iCol == -1) { AddMPColumn(oMP); }

                // Field 19201 is read only for a new period. If it is missing, dMPPrice stays
                // double.MinValue and no price matches it; if it fails to parse, no open is
                // flagged.
                if (bBool && oMnm.OMgetFieldCount(19201) > 0)
                {
                    string sData = oMnm.OMgetDataString(19201, 0);
                    if (double.TryParse(sData, out dMPPrice) == false) { bBool = false; }
                }

                // Entries whose price does not parse are skipped entirely, while volumes that do
                // not parse count as 0.
                for (int i = 0; i < iCt; ++i)
                {
                    string sData = oMnm.OMgetDataString(19216, i);
                    if (double.TryParse(sData, out dPrice))
                    {
                        sData = oMnm.OMgetDataString(19218, i);
                        if (double.TryParse(sData, out dBidVol) == false) { dBidVol = 0; }
                        sData = oMnm.OMgetDataString(19219, i);
                        if (double.TryParse(sData, out dAskVol) == false) { dAskVol = 0; }
                        iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
                        sData = oMnm.OMgetDataString(19217, i);
                        if (double.TryParse(sData, out dTotVol) == false) { dTotVol = 0; }
                        // The row volume is the total field.
                        dVolRep = dTotVol;
                        // The column total includes volume at prices whose row lies outside the
                        // grid.
                        oMP.PRI_dMPVol += dVolRep;

                        // Prices whose row is off the grid keep no per-cell data.
                        if (iRow >= 0 && iRow < PRI_iRows)
                        {
                            oCell = ((CellRow)PRI_oGrid.DataRows[iRow]).Cells[oMP.PRI_iCol];

                            if (oCell.Tag == null)
                            {
                                oData = new MPData();
                                oData.dPrice = dPrice;
                                oData.dVol = dVolRep;
                                oData.dBidVol = dBidVol;
                                oData.dAskVol = dAskVol;
                                oCell.Tag = oData;
                            }
                            else
                            {
                                oData = (MPData)oCell.Tag;
                                // Realtime volume held in the cell is dropped here and the message
                                // volume is added to dVol, so the cell's total becomes the
                                // message-based sum.
                                oData.dVolRealTime = 0;
                                oData.dVol += dVolRep;
                                oData.dBidVol += dBidVol;
                                oData.dAskVol += dAskVol;
                            }

                            // FindvPOC runs before UpdateMPHighLow, so its tie-break midpoint
                            // comes from the range before this row is counted.
                            FindvPOC(oMP, oCell, iRow, oData, bRR);
                            if (bRR == false && PRI_bTPOBasedVA == false) { UpdateValueArea(oMP); }

                            // A price gets at most one letter per period, and the high/low and POC
                            // only need work when a letter is added.
                            if (oData.iLastPeriod != iPeriod)
                            {
                                bool bMIDOut = UpdateMPHighLow(oMP, iRow, bRR);

                                // The letter is filed as open only on the period's first message
                                // and only at the exact price read from field 19201.
                                if (oData.AppendPeriod(iPeriod, chPeriod, iSSM, bBool && dPrice == dMPPrice))
                                {
                                    ++oMP.PRI_iTPOCount;
                                    FindPOC(oMP, bMIDOut, iRow, oData, bRR);
                                    if (bRR == false && PRI_bTPOBasedVA) { UpdateValueArea(oMP); }
                                }
                            }
                            if (bRR == false) { oCell.Value = GetMPCellValue(oData); }
                        }
                    }
                }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Builds the cell text from the settings: the TPO string (spaced BarData with PRI_bMPBars,
        /// packed Data otherwise), optionally followed by a space and dVol plus dVolRealTime. With
        /// neither shown it returns null, and an empty string on an exception. E.g. Data "ACD" with
        /// volumes 40 and 5 gives "ACD 45".
        /// </summary>
        private string GetMPCellValue(MPData oData)
        {
            try
            {
                if (PRI_bShowTPO)
                {
                    if (PRI_bMPBars)
                    {
                        if (PRI_bShowVolNum) { return oData.BarData + " " + (oData.dVol + oData.dVolRealTime).ToString(); }
                        else { return oData.BarData; }
                    }
                    else
                    {
                        if (PRI_bShowVolNum) { return oData.Data + " " + (oData.dVol + oData.dVolRealTime).ToString(); }
                        else { return oData.Data; }
                    }
                }
                else if (PRI_bShowVolNum) { return (oData.dVol + oData.dVolRealTime).ToString(); }
                else { return null; }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return string.Empty; }
        }

        /// <summary>
        /// Appends a timestamp and price unless the last entry has the same timestamp string. Only
        /// the first price of each run of equal timestamps is kept, but an equal timestamp after a
        /// different one is stored again.
        /// </summary>
        private void AddSsboeOpen(string sSsboe, double dPrice)
        {
            try
            {
                if (PRI_oSsboeOpen.Count == 0) { PRI_oSsboeOpen.Add(new SsboePrice(sSsboe, dPrice)); return; }
                if (PRI_oSsboeOpen[PRI_oSsboeOpen.Count - 1].sSsboe == sSsboe) { return; }
                PRI_oSsboeOpen.Add(new SsboePrice(sSsboe, dPrice));
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        // all trade progress data updates come here
        private void HandleMPTrade(OMNM oMnm, double dPrice, long iQty)
        {
            // Trades without field 50100 are dropped. PRI_oTradesInPeriodMP groups trades by exact
            // price: the first trade at a price creates its MPRealTime, and later ones are added
            // to it together with field 12003.
            try
            {
                string sSsboe;
                if ((sSsboe = oMnm.OMgetDataString(50100, 0)) == null) { return; }

                AddSsboeOpen(sSsboe, dPrice);

                MPRealTime oData;
                if (PRI_oTradesInPeriodMP.TryGetValue(dPrice, out oData) == false)
                { oData = new MPRealTime(sSsboe, iQty, oMnm.OMgetDataString(12003, 0)); PRI_oTradesInPeriodMP.Add(dPrice, oData); }
                else { oData.Add(sSsboe, iQty, oMnm.OMgetDataString(12003, 0)); }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Opens a new column for oDt through AddMPColumnNewBar and, only if that succeeds, books
        /// the trade into the new column.
        /// </summary>
        private void HandleNewMP(MP oMPOld, DateTime oDt, string sSsboe, double dPrice, long iQty, long iBidQty, bool bOpen, bool bNoCache, long iAskQty)
        {
            try
            {
                MP oMP;
                if (AddMPColumnNewBar(out oMP, oDt))
                { HandleMPRealtime(oMP, sSsboe, dPrice, iQty, iBidQty, bOpen, bNoCache, iAskQty); }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Tells whether a recorded timestamp starts a new period for oMP and records that period
        /// as oMP's last. It returns false past PRI_iTo, outside any period, within the last
        /// period, or on an exception. A day other than PRI_iToday returns true without updating
        /// the last period.
        /// </summary>
        private bool HandleSsboeOpen(MP oMP, SsboePrice oSsboeOpen)
        {
            try
            {
                DateTime oDateTime;
                int iPeriod, iSSM;
                long iSsboe;

                oDateTime = AppMain.GetPureDateTimeFromBOE(oSsboeOpen.sSsboe, out iSsboe);
                if (iSsboe > oMP.PRI_iTo) { return false; }
                iSSM = (int)oDateTime.TimeOfDay.TotalSeconds;
                if ((iPeriod = GetPeriod(iSSM)) == -1) { return false; }
                if (oDateTime.Day != PRI_iToday) { return true; }
                if (oMP.PRI_iLastPeriod != iPeriod)
                    { oMP.PRI_iLastPeriod = iPeriod; return true; }
                return false;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
        }

        /// <summary>
        /// Books one trade into oMP's column: the timestamp picks the period, the price picks the
        /// row, and iQty, iBidQty and iAskQty add to the cell's realtime volumes. Unlike HandleMP
        /// it always repaints and updates the value area, and bOpen decides whether an appended
        /// letter is filed as open.
        /// </summary>
        private void HandleMPRealtime(MP oMP, string sSsboe, double dPrice, long iQty, long iBidQty = 0, bool bOpen = false, bool bNoCache = false, long iAskQty = 0)
        {
            try
            {
                if (sSsboe == null) { return; }

                DateTime oDateTime;
                MPData oData;
                int iPeriod, iRow, iSSM;
                Cell oCell;
                long iSsboe;
                
                oDateTime = AppMain.GetPureDateTimeFromBOE(sSsboe, out iSsboe);
                // Trades timed after the column's PRI_iTo bound are ignored.
                if (iSsboe > oMP.PRI_iTo) { return; }
                iSSM = (int)oDateTime.TimeOfDay.TotalSeconds;
                if ((iPeriod = GetPeriod(iSSM)) == -1) { return; }

                // A trade from a day other than PRI_iToday goes to a fresh column through
                // HandleNewMP instead of this one.
                if (oDateTime.Day != PRI_iToday)
                {
                    HandleNewMP(oMP, oDateTime, sSsboe, dPrice, iQty, iBidQty, bOpen, bNoCache, iAskQty);
                    return;
                }

                // With bNoCache the passed bOpen is replaced: the first trade seen in a new period
                // is the open and later ones are not.
                if (bNoCache)
                {
                    if (oMP.PRI_iLastPeriod != iPeriod)
                    { oMP.PRI_iLastPeriod = iPeriod; bOpen = true; }
                    else { bOpen = false; }
                }

                iRow = BookToDisplay(PRI_oBookKeeper.row(dPrice));
                // Counted before the row check, as in HandleMP, so off-grid prices still add to
                // the total.
                oMP.PRI_dMPVol += iQty;

                if (iRow >= 0 && iRow < PRI_iRows)
                {
                    bool bMIDOut;
                    char chPeriod;
                    string sValue;

                    oCell = ((CellRow)PRI_oGrid.DataRows[iRow]).Cells[oMP.PRI_iCol];
                    
                    if (oCell.Tag == null)
                    {
                        // A new cell starts with realtime volume only; dVol stays 0 until a
                        // profile message adds to it.
                        oData = new MPData();
                        oData.dVolRealTime = iQty;
                        oData.dBidVolRealTime = iBidQty;
                        oData.dAskVolRealTime = iAskQty;
                        oData.dPrice = dPrice;
                        oCell.Tag = oData;
                    }
                    else
                    {
                        oData = (MPData)oCell.Tag;
                        oData.dVolRealTime += iQty;
                        oData.dBidVolRealTime += iBidQty;
                        oData.dAskVolRealTime += iAskQty;
                    }

                    FindvPOC(oMP, oCell, iRow, oData);

                    // With PRI_bShowVolHst set and this row being the vPOC, every row from
                    // PRI_iTopMP to PRI_iBottomMP is repainted through RefreshMP.
                    if (PRI_bShowVolHst && oMP.PRI_ivPOC == iRow) { RefreshMP(oMP); }
                    if (PRI_bTPOBasedVA == false) { UpdateValueArea(oMP); }

                    if (oData.iLastPeriod != iPeriod)
                    {
                        bMIDOut = UpdateMPHighLow(oMP, iRow);
                        if (PRI_bFixTPO == false)
                        { chPeriod = GetChar(iPeriod); }
                        else { chPeriod = GetChar(iSSM / MP_INVL); }

                        if (oData.AppendPeriod(iPeriod, chPeriod, iSSM, bOpen))
                        {
                            ++oMP.PRI_iTPOCount;
                            FindPOC(oMP, bMIDOut, iRow, oData);
                            if (PRI_bTPOBasedVA) { UpdateValueArea(oMP); }
                        }
                    }

                    sValue = GetMPCellValue(oData);
                    // The cell is rewritten only when its text changes. With PRI_bShowVolHst it is
                    // repainted anyway, since the volume just added need not appear in the text.
                    if ((oCell.Value as string) != sValue)
                    {
                        oCell.Value = sValue;
                        oCell.Invalidate();
                    }
                    else if (PRI_bShowVolHst) { oCell.Invalidate(); }
                }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Repaints the one or two midpoint rows of oMP. It is called before and after the midpoint
        /// fields change, so both the old and the new rows get redrawn.
        /// </summary>
        private void InvalidateMidpoint(MP oMP)
        {
            try
            {
                // Only -1 marks an unset row, and indexes at or past PRI_iRows are skipped.
                if (oMP.PRI_iMidMP != -1 && oMP.PRI_iMidMP < PRI_iRows) { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iMidMP]).Cells[oMP.PRI_iCol].Invalidate(); }
                if (oMP.PRI_iMidMPNext != -1 && oMP.PRI_iMidMPNext < PRI_iRows) { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iMidMPNext]).Cells[oMP.PRI_iCol].Invalidate(); }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Widens oMP's row range to include iIndex and recomputes the midpoint, returning true
        /// only when the midpoint moves. A whole midpoint is one row and a half one spans two: rows
        /// 10 to 15 give 12.5, so PRI_iMidMP 12 and PRI_iMidMPNext 13, while rows 10 to 14 give row
        /// 12 alone. The first call sets both ends to iIndex and returns true, since PRI_dMidMP
        /// starts at -1.
        /// </summary>
        private bool UpdateMPHighLow(MP oMP, int iIndex, bool bRR = false)
        {
            try
            {
                bool bNewMid = false;
                if (oMP.PRI_iBottomMP == -1 || iIndex > oMP.PRI_iBottomMP) { oMP.PRI_iBottomMP = iIndex; bNewMid = true; }
                if (oMP.PRI_iTopMP == -1 || iIndex < oMP.PRI_iTopMP) { oMP.PRI_iTopMP = iIndex; bNewMid = true; }
                if (bNewMid)
                {
                    // Adding a row can move one end without changing the average, in which case
                    // nothing is repainted and false is returned.
                    double dMid = (oMP.PRI_iBottomMP + oMP.PRI_iTopMP) * 0.5;
                    if (oMP.PRI_dMidMP != dMid)
                    {
                        oMP.PRI_dMidMP = dMid;
                        if (dMid - (int)dMid == 0)
                        {
                            // Old midpoint rows are invalidated before the fields change and the
                            // new ones after.
                            if (bRR == false) { InvalidateMidpoint(oMP); }
                            oMP.PRI_iMidMP = (int)dMid;
                            oMP.PRI_iMidMPNext = -1;
                            if (bRR == false) { InvalidateMidpoint(oMP); }
                        }
                        else
                        {
                            if (bRR == false) { InvalidateMidpoint(oMP); }
                            oMP.PRI_iMidMP = (int)dMid;
                            oMP.PRI_iMidMPNext = oMP.PRI_iMidMP + 1;
                            if (bRR == false) { InvalidateMidpoint(oMP); }
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
        }

        /// <summary>
        /// Repaints every row of oMP's column between its top and bottom rows that lies in the
        /// grid. It does nothing while PRI_bMP is off or the column has no rows.
        /// </summary>
        private void RefreshMP(MP oMP)
        {
            try
            {
                if (PRI_bMP == false) { return; }
                if (oMP.PRI_iBottomMP == -1 || oMP.PRI_iTopMP == -1) { return; }
                for (int i = oMP.PRI_iTopMP; i <= oMP.PRI_iBottomMP; ++i)
                {
                    if (i >= 0 && i < PRI_iRows)
                    { ((CellRow)PRI_oGrid.DataRows[i]).Cells[oMP.PRI_iCol].Invalidate(); }
                }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Among rows whose TPO string has iLen letters, picks the one nearest the midpoint. The
        /// search runs from the POC toward the midpoint, over 2.5 times their distance, clipped to
        /// the column's range. E.g. POC 10 and midpoint 12 scan rows 10 to 15; POC 20 and midpoint
        /// 18.5 scan 17 to 20, since 3.75 truncates to 3. Equal distances keep the row scanned
        /// first, and the current POC is returned when nothing matches.
        /// </summary>
        private int FindAltPOC(MP oMP, int iLen)
        {
            try
            {
                double dDiff;
                MPData oData;
                int iFrom, iTo;
                int iPOC = oMP.PRI_iPOC;
                double dMinDiff = double.MaxValue;

                // A POC already at the midpoint cannot be bettered.
                if (oMP.PRI_dMidMP == oMP.PRI_iPOC) { return oMP.PRI_iPOC; }

                if (oMP.PRI_dMidMP > oMP.PRI_iPOC)
                {
                    iFrom = oMP.PRI_iPOC;

                    iTo = oMP.PRI_iPOC + (int)(Math.Abs(oMP.PRI_iPOC - oMP.PRI_dMidMP) * 2.5);
                    if (iTo > oMP.PRI_iBottomMP) { iTo = oMP.PRI_iBottomMP; }

                    for (int i = iFrom; i <= iTo; ++i)
                    {
                        oData = ((CellRow)PRI_oGrid.DataRows[i]).Cells[oMP.PRI_iCol].Tag as MPData; // cell would not be null
                        if (oData == null || oData.Length != iLen) { continue; }
                        dDiff = Math.Abs(oMP.PRI_dMidMP - i);
                        if (dDiff < dMinDiff) { dMinDiff = dDiff; iPOC = i; }
                    }
                }
                else
                {
                    iFrom = oMP.PRI_iPOC - (int)(Math.Abs(oMP.PRI_iPOC - oMP.PRI_dMidMP) * 2.5);
                    if (iFrom < oMP.PRI_iTopMP) { iFrom = oMP.PRI_iTopMP; }

                    iTo = oMP.PRI_iPOC;

                    for (int i = iFrom; i <= iTo; ++i)
                    {
                        oData = ((CellRow)PRI_oGrid.DataRows[i]).Cells[oMP.PRI_iCol].Tag as MPData; // cell would not be null
                        if (oData == null || oData.Length != iLen) { continue; }
                        dDiff = Math.Abs(oMP.PRI_dMidMP - i);
                        if (dDiff < dMinDiff) { dMinDiff = dDiff; iPOC = i; }
                    }
                }

                return iPOC;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return oMP.PRI_iPOC; }
        }

        /// <summary>
        /// Keeps the POC on the row with the longest TPO string. On a tie in length, or when
        /// bNewMid says the midpoint moved, it calls FindAltPOC to move the POC to the row of that
        /// length nearest the midpoint. Returns true when the POC is assigned. When bRR is false
        /// the old and new POC cells are repainted around each move.
        /// </summary>
        private bool FindPOC(MP oMP, bool bNewMid, int iPOC, MPData oData, bool bRR = false)
        {
            try
            {
                // With no usable POC (unset, past the grid, or its cell empty) the given row
                // simply becomes the POC.
                if (oMP.PRI_iPOC == -1 || oMP.PRI_iPOC >= PRI_iRows || ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iPOC]).Cells[oMP.PRI_iCol].Tag == null)
                {
                    AssignPOC(oMP, iPOC);
                    return true;
                }

                MPData oCurrData;
                int iLen;
                // oCell stays the POC cell as found on entry, and the repaints of old cells below
                // use it.
                Cell oCell = ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iPOC]).Cells[oMP.PRI_iCol];

                oCurrData = (MPData)oCell.Tag;
                // Even when the new row is shorter, a moved midpoint can shift the POC among the
                // rows that share the current length.
                if (oCurrData.Length == oData.Length || bNewMid)
                {
                    if (oCurrData.Length < oData.Length)
                    {
                        if (bRR == false)
                        {
                            if (PRI_bTPOBasedVA == false) { ClearValueArea(oMP); }
                            oCell.Invalidate();
                        }
                        AssignPOC(oMP, iPOC);
                        if (bRR == false)
                        { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iPOC]).Cells[oMP.PRI_iCol].Invalidate(); }
                        iLen = oData.Length;
                    }
                    else { iLen = oCurrData.Length; }

                    iPOC = FindAltPOC(oMP, iLen);
                    if (iPOC != oMP.PRI_iPOC)
                    {
                        if (bRR == false)
                        {
                            if (PRI_bTPOBasedVA == false) { ClearValueArea(oMP); }
                            oCell.Invalidate();
                        }
                        AssignPOC(oMP, iPOC);
                        if (bRR == false)
                        { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iPOC]).Cells[oMP.PRI_iCol].Invalidate(); }
                        return true;
                    }
                }
                else if (oCurrData.Length < oData.Length)
                {
                    if (bRR == false)
                    {
                        if (PRI_bTPOBasedVA == false) { ClearValueArea(oMP); }
                        oCell.Invalidate();
                    }
                    AssignPOC(oMP, iPOC);
                    if (bRR == false)
                    { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_iPOC]).Cells[oMP.PRI_iCol].Invalidate(); }
                    return true;
                }
                return false;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
        }

        /// <summary>
        /// Keeps the vPOC on the row with the highest dVol plus dVolRealTime. On equal volume the
        /// row nearer the midpoint of PRI_iTopMP and PRI_iBottomMP wins, and an equal distance
        /// keeps the current row. Returns true when the vPOC is assigned. E.g. range 10 to 16
        /// (midpoint 13) with vPOC 10 and row 14 both at 50: row 14 is 1 away against 3, so it
        /// becomes the vPOC.
        /// </summary>
        private bool FindvPOC(MP oMP, Cell oCell, int ivPOC, MPData oData, bool bRR = false)
        {
            try
            {
                if (oMP.PRI_ivPOC == -1 || oMP.PRI_ivPOC >= PRI_iRows || ((CellRow)PRI_oGrid.DataRows[oMP.PRI_ivPOC]).Cells[oMP.PRI_iCol].Tag == null)
                { AssignvPOC(oMP, ivPOC); return true; }

                MPData oCurrData;
                Cell oCell2 = ((CellRow)PRI_oGrid.DataRows[oMP.PRI_ivPOC]).Cells[oMP.PRI_iCol];
                
                oCurrData = (MPData)oCell2.Tag;

                double dCurrVol = oCurrData.dVol + oCurrData.dVolRealTime;
                double dVol = oData.dVol + oData.dVolRealTime;
                if (dCurrVol == dVol)
                {
                    double dMidPoint;
                    double dDiff1, dDiff2;

                    // Taken from the current range rather than PRI_dMidMP, and can be x.5.
                    dMidPoint = (oMP.PRI_iTopMP + oMP.PRI_iBottomMP) * 0.5;

                    dDiff1 = Math.Abs(dMidPoint - ivPOC);
                    dDiff2 = Math.Abs(dMidPoint - oMP.PRI_ivPOC);

                    if (dDiff1 < dDiff2)
                    {
                        if (bRR == false)
                        {
                            if (PRI_bTPOBasedVA) { ClearValueArea(oMP); }
                            oCell2.Invalidate();
                        }
                        AssignvPOC(oMP, ivPOC);
                        if (bRR == false)
                        { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_ivPOC]).Cells[oMP.PRI_iCol].Invalidate(); }
                        return true;
                    }
                }
                else if (dCurrVol < dVol)
                {
                    if (bRR == false)
                    {
                        if (PRI_bTPOBasedVA) { ClearValueArea(oMP); }
                        oCell2.Invalidate();
                    }
                    AssignvPOC(oMP, ivPOC);
                    if (bRR == false)
                    { ((CellRow)PRI_oGrid.DataRows[oMP.PRI_ivPOC]).Cells[oMP.PRI_iCol].Invalidate(); }
                    return true;
                }
                return false;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
        }

        private void AssignPOC(MP oMP, int iPOC)
        {
            try
            {
                oMP.PRI_iPOC = iPOC;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        private void AssignvPOC(MP oMP, int ivPOC)
        {
            try
            {
                oMP.PRI_ivPOC = ivPOC;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        #region MENU

        /// <summary>
        /// Opens a TradeHistory window built from fields 1 and 0 of the market record for
        /// PRI_sToken. Nothing happens without a token or a matching record.
        /// </summary>
        private void MnuTradeHistoryClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_sToken == null) { return; }
                TradeHistory oFilter;
                MarketRecord oRecord;
                if (AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oRecord))
                {
                    oFilter = new TradeHistory(oRecord.Get(1), oRecord.Get(0), null, Attached);
                    oFilter.Show();
                }
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// Calls ToggleStatistics at the mouse position with false; MnuTPOClick below calls it with
        /// true.
        /// </summary>
        private void MnuAnalyticsClick(object oSender, EventArgs oArgs)
        {
            try { ToggleStatistics(false, Control.MousePosition); }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        private void MnuTPOClick(object oSender, EventArgs oArgs)
        {
            try { ToggleStatistics(true, Control.MousePosition); }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        private void MnuLegendClick(object oSender, EventArgs oArgs)
        {
            try { ToggleLegend(Control.MousePosition); }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        private void MnuOrderFlowClick(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// A timestamp string paired with a trade price, as stored by AddSsboeOpen; HandleSsboeOpen
        /// reads its timestamp.
        /// </summary>
        public class SsboePrice
        {
            public string sSsboe;
            public double dPrice;

            public SsboePrice(string sSsboe, double dPrice) { this.sSsboe = sSsboe; this.dPrice = dPrice; }
        }

        #endregion MENU

        public class BidAskVol
        {
            public long iBidVol;
            public long iAskVol;
            public long iTotVol;
        }

        public class BidAskVolHold
        {
            public double dPrice;
            public long iBidVol;
            public long iAskVol;
            public long iTotVol;
        }

        /// <summary>
        /// Per-column state of one profile. Its row index fields start at -1 for not set, and the
        /// handlers above read and update them in place.
        /// </summary>
        public class MP
        {
            public OMRequest PRI_oRqMP = null;
            public WatchInfo PRI_oMPWatch = null;
            /// <summary>
            /// Grid column of the profile; HandleMP adds the column when this is -1 during a bRR
            /// run.
            /// </summary>
            public int PRI_iCol;
            /// <summary>
            /// Period of the last message or trade seen for this column, used to spot the first one
            /// in a new period.
            /// </summary>
            public int PRI_iLastPeriod = -1;
            public long PRI_iFrom;
            /// <summary>
            /// Upper bound on the integer timestamp from GetPureDateTimeFromBOE; later data is
            /// ignored.
            /// </summary>
            public long PRI_iTo;
            public int PRI_iPOC = -1;
            public int PRI_ivPOC = -1;
            public int PRI_iTopMP = -1;
            public int PRI_iBottomMP = -1;
            /// <summary>
            /// Average of the top and bottom rows, so it may end in .5.
            /// </summary>
            public double PRI_dMidMP = -1;
            public int PRI_iMidMP = -1;
            public int PRI_iMidMPNext = -1;
            /// <summary>
            /// Counts letters appended to any cell of the column.
            /// </summary>
            public int PRI_iTPOCount;
            /// <summary>
            /// Total volume booked to the column, including prices whose row is off the grid.
            /// </summary>
            public double PRI_dMPVol;

            public MP(int iCol) { PRI_iCol = iCol; }
        }

        /// <summary>
        /// Profile data of one grid cell, i.e. one price in one column. Data holds one letter per
        /// period in which the price traded, so Length is its letter count. BarData holds the same
        /// letters in two-character slots, with blank slots for periods without trades. OpenData
        /// and ExOpenData use the same slots, with open letters in the first and all others in the
        /// second. Volumes from profile messages and from realtime trades are kept in separate
        /// fields.
        /// </summary>
        public class MPData
        {
            private string sData;
            private string sBarData;
            private string sExOpenData;
            private string sOpenData;
            public Color oColor;
            public int iLastPeriod = -1;
            /// <summary>
            /// ASCII codes of 'A', 'Z', 'a' and 'z'.
            /// </summary>
            const int CHAR_A = 65;
            const int CHAR_Z = 90;
            const int CHAR_a = 97;
            const int CHAR_z = 122;

            /// <summary>
            /// Seconds since midnight of each appended period, in append order.
            /// </summary>
            public List<int> oSSMs = new List<int>();
            /// <summary>
            /// Start positions in OpenData of the open slots. Clear leaves them, so a rebuild with
            /// bOpen null restores the marks.
            /// </summary>
            public List<int> oOpens = new List<int>();
            
            public double dPrice;
            public double dVol;
            public double dBidVol;
            public double dAskVol;

            public double dVolRealTime;
            public double dBidVolRealTime;
            public double dAskVolRealTime;

            public string Data { get { return sData; } }
            public int Length
            {
                get
                {
                    if (sData == null) { return 0; }
                    return sData.Length;
                }
            }
            public string BarData { get { return sBarData; } }
            public string OpenData { get { return sOpenData; } }
            public string ExOpenData { get { return sExOpenData; } }

            /// <summary>
            /// Maps periods 0 to 25 to 'A' to 'Z' and 26 to 51 to 'a' to 'z'. E.g. 26 gives code
            /// 91, which is shifted to 'a', and 32 gives 97 plus 6, which is 'g'.
            /// </summary>
            public static char GetCharDN(int iPeriod)
            {
                try
                {
                    int iCode = CHAR_A + iPeriod;
                    if (iCode >= CHAR_a) { return (char)(iCode + 6); }
                    else { return iCode > CHAR_Z ? (char)(CHAR_a + iCode - CHAR_Z - 1) : (char)iCode; }
                }
                catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return '?'; }
            }

            /// <summary>
            /// Upper-case letters only, starting again at 'A' after 'Z': 25 gives 'Z', 26 'A' and
            /// 27 'B'.
            /// </summary>
            public static char GetCharD(int iPeriod)
            {
                try
                {
                    int iCode = CHAR_A + iPeriod;
                    return iCode > CHAR_Z ? (char)(CHAR_A + iCode - CHAR_Z - 1) : (char)iCode;
                }
                catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return '?'; }
            }

            /// <summary>
            /// Lower-case letters only, starting again at 'a' after 'z': 0 gives 'a' and 26 gives
            /// 'a' again.
            /// </summary>
            public static char GetCharN(int iPeriod)
            {
                try
                {
                    int iCode = CHAR_a + iPeriod;
                    return iCode > CHAR_z ? (char)(CHAR_a + iCode - CHAR_z - 1) : (char)iCode;
                }
                catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return '?'; }
            }

            /// <summary>
            /// Resets the letters and the last period for a rebuild; volumes, oSSMs and oOpens are
            /// kept.
            /// </summary>
            public void Clear()
            {
                sData = null; sBarData = null; sOpenData = null; sExOpenData = null;
                iLastPeriod = -1;
            }

            /// <summary>
            /// Appends iCt blank two-character slots, one per skipped period.
            /// </summary>
            private string GetDoublePaddedString(string sTxt, int iCt)
            {
                try
                {
                    StringBuilder oSb = new StringBuilder(sTxt);
                    for (int i = 0; i < iCt; ++i) { oSb.Append("  "); }
                    return oSb.ToString();
                }
                catch { return sTxt; }
            }

            /// <summary>
            /// Adds oChar for iPeriod unless this period already has one, returning whether it did.
            /// bOpen true files the letter as open and false as not open; null looks the slot
            /// position up in oOpens.
            /// </summary>
            public bool AppendPeriod(int iPeriod, char oChar, int iSSM = -1, bool? bOpen = false)
            {
                try
                {
                    if (iLastPeriod == iPeriod) { return false; }
                    int iMissed;
                    // Skipped periods get blank slots so each letter sits at its own period's
                    // slot. Starting from iLastPeriod -1, period 3 pads three slots and lands at
                    // positions 6 and 7. A period earlier than the last gets no padding.
                    if ((iMissed = iPeriod - iLastPeriod) > 1)
                    {
                        sBarData = GetDoublePaddedString(sBarData, iMissed - 1);
                        sOpenData = GetDoublePaddedString(sOpenData, iMissed - 1);
                        sExOpenData = GetDoublePaddedString(sExOpenData, iMissed - 1);
                    }

                    iLastPeriod = iPeriod;
                    if (iSSM != -1) { oSSMs.Add(iSSM); }

                    sBarData += oChar; sBarData += " ";
                    // Data gets no padding; its length is the letter count FindPOC compares.
                    sData += oChar;
                    if (bOpen == null)
                    {
                        // The slot about to be written starts at the current OpenData length,
                        // which is what oOpens recorded; e.g. OpenData of two blanks gives 2.
                        int iCurCount = sOpenData == null ? 0 : sOpenData.Length;
                        foreach (int iCnt in oOpens)
                        {
                            if (iCurCount == iCnt)
                            { bOpen = true; break; }
                        }
                    }
                    if (bOpen == true)
                    {
                        sOpenData += oChar; sOpenData += " ";
                        sExOpenData += "  ";
                        // Length minus 2 is where this letter's slot starts, e.g. 2 after OpenData
                        // grows from two blanks to four characters.
                        oOpens.Add(sOpenData.Length - 2);
                    }
                    else { sExOpenData += oChar; sExOpenData += " "; sOpenData += "  "; }

                    return true;
                }
                catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
            }
        }

        #region MBO

        /// <summary>
        /// Raw string fields of one market by order update, of the kind MBOPrice collects in
        /// oCachedMsgs.
        /// </summary>
        public class MBOCache
        {
            public string sUpdateType;
            public string sKey;
            public string sPosition;
            public string sSize;
            public string sSide;
            public string sSeqNo;

            public MBOCache(string sUpdateType, string sKey, string sPosition, string sSize, string sSide, string sSeqNo)
            {
                this.sUpdateType = sUpdateType;
                this.sKey = sKey;
                this.sPosition = sPosition;
                this.sSize = sSize;
                this.sSide = sSide;
                this.sSeqNo = sSeqNo;
            }
        }

        /// <summary>
        /// A price level the user has orders at, with the market by order queue there: the orders
        /// ahead of and behind the user's first order (the interested order). -1 means not known.
        /// </summary>
        public class MBOPrice
        {
            public string sPriceAPI;
            public double dPriceAPI;
            /// <summary>
            /// "B" or "S".
            /// </summary>
            public string sSide;
            /// <summary>
            /// Exchange order id of each of the user's orders at this price, to its basket id.
            /// </summary>
            public Dictionary<string, string> oExchOrderIds = new Dictionary<string, string>();
            /// <summary>
            /// Orders at this price, looked up by their sKey.
            /// </summary>
            public KeyedCollectionEx<string, MBOOrder> oMBOOrders = new KeyedCollectionEx<string, MBOOrder>(oOrder => oOrder.sKey);
            public List<MBOCache> oCachedMsgs = new List<MBOCache>();
            public WatchInfo oWatch1;
            public WatchInfo oWatch2;
            public DateTime oRqTime;
            public string sLastRRSeqNo;
            public bool bRRGot;
            public bool bOneRRGot;
            public bool bRemoved;

            public string sInterestedKey;
            public int iInterestedIndex = -1;
            public int iInterestedPos;
            public int iQty;
            public int iTotalQty;
            public int iImpQty;
            public int iQtyAhead = -1;
            public int iQtyBack;
            public int iOrdersAhead = -1;
            public int iOrdersBack = -1;

            /// <summary>
            /// Quantity ahead of the interested order, empty while it is not known.
            /// </summary>
            public string GetQtyAhead()
            {
                return iQtyAhead < 0 ? String.Empty : iQtyAhead.ToString();
            }

            /// <summary>
            /// Orders ahead of the interested order, empty while it is not known.
            /// </summary>
            public string GetOrdersAhead()
            {
                return iOrdersAhead < 0 ? String.Empty : iOrdersAhead.ToString();
            }
        }

        /// <summary>
        /// One order resting at a price level of the market by order feed: its exchange order id,
        /// queue position, size and side.
        /// </summary>
        public class MBOOrder
        {
            public string sKey;
            public int iSize;
            public string sSide;

            private string PRI_sPosition;
            private int PRI_iQueuePosition;
            private bool PRI_bHasPosition;

            /// <summary>
            /// The queue position as the feed gives it.
            /// </summary>
            public string Position
            {
                get { return PRI_sPosition; }
                set
                {
                    PRI_sPosition = value;
                    // A non-numeric position leaves PRI_bHasPosition false and the number at 0,
                    // since int.TryParse sets its output to 0 on failure.
                    PRI_bHasPosition = int.TryParse(value, out PRI_iQueuePosition);
                }
            }

            /// <summary>
            /// The queue position as a number (the orders are sorted on it).
            /// </summary>
            public int QueuePosition
            {
                get { return PRI_iQueuePosition; }
            }

            /// <summary>
            /// True when the order's queue position is known.
            /// </summary>
            public static bool GetPosition(MBOOrder oOrder)
            {
                // A null order counts as having no position.
                return oOrder != null && oOrder.PRI_bHasPosition;
            }
        }

        #endregion MBO
    }
}
