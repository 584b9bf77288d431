/*
 * Handles the order book's analytics controls: level limiting, book and volume type, split
 * columns, and a market profile column driven by a time filter. The checkbox and combo handlers
 * return early while the statistics panel is hidden. Toggles compare the control state with stored
 * flags such as PRI_bMaxLevels, PRI_bSplit and PRI_bMP before they act. Showing or hiding columns
 * first resizes the form through ChangeWidth, and then sets Visible and DoNotShow. For the
 * profile, GetMP sends one get_min_bars history request per day back, HandleMPRR routes each
 * reply, and HandleMPFinish paints the value area and refreshes the cells on the UI thread.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Syncs PRI_bMaxLevels with the levels checkbox. An unchanged state returns at once; a
        /// real change always redraws with reset so the volume cells repaint under the new mode.
        /// </summary>
        private void ToggleLevels()
        {
            try
            {
                if (PRI_oAnalytics.PRI_oChkLevels.Checked == PRI_bMaxLevels)
                    return;

                PRI_bMaxLevels = PRI_oAnalytics.PRI_oChkLevels.Checked;

                doSetLevels(true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void SetLevels()
        {
            try
            {
                // The numeric control holds a decimal, so the stored int is compared as a decimal,
                // and the cast below truncates any fraction.
                if (PRI_oAnalytics.PRI_oNmLevels.Nm.Value == (Decimal)PRI_iMaxLevels)
                    return;

                PRI_iMaxLevels = (int)PRI_oAnalytics.PRI_oNmLevels.Nm.Value;

                // A new level count only takes effect while max-level mode is on. Reset runs only
                // when the count drops to zero, so the volume cells repaint without the limit.
                if (PRI_bMaxLevels)
                    doSetLevels(PRI_iMaxLevels == 0);

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Recomputes the max bid and ask levels with null arguments while the mode is on. When
        /// bReset is set it also invalidates the bid and ask volume cells of every grid row, so
        /// their drawing is redone.
        /// </summary>
        private void doSetLevels(bool bReset = false)
        {
            try
            {
                if (PRI_bMaxLevels)
                {
                    SetMaxAsks(null);
                    SetMaxBids(null);
                }

                // Invalidate Max Levels if reset required
                if (bReset)
                {
                    for (int i = 0; i < PRI_iRows; i++)
                    {
                        PRI_oGrid.DataRows[i].Cells[GDHBIDVOLUME].Invalidate();
                        PRI_oGrid.DataRows[i].Cells[GDHASKVOLUME].Invalidate();
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
            
        }

        private void ChkAccumulatedVolClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oStatisticsDp.Visible)
                    return;

                ToggleTotal();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void CbImpExpIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oStatisticsDp.Visible)
                    return;

                // A SelectedIndex of -1 means nothing is selected, and it must not be cast to the
                // enum.
                if (PRI_oAnalytics.PRI_oCbImpExp.SelectedIndex < 0)
                    return;

                // The index is cast straight to BookType, so the combo items must stay in the same
                // order as the enum values.
                ToggleBookType((BookType)PRI_oAnalytics.PRI_oCbImpExp.SelectedIndex);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private void CbTvIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oStatisticsDp.Visible)
                    return;

                if (PRI_oAnalytics.PRI_oCbTV.SelectedIndex < 0)
                    return;

                // As with the book type, the combo item order must match the VolType enum order.
                ApplyVolType((VolType)PRI_oAnalytics.PRI_oCbTV.SelectedIndex);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private void ChkSplitClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oStatisticsDp.Visible)
                    return;

                EnDisSplit(PRI_oAnalytics.PRI_oChkSplit.Checked);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ChkFilterClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oStatisticsDp.Visible)
                    return;

                doApplyTimeFilter();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region TimeFilters
        private void CtTimeEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                // Saves the time of day each picker shows on entry in the picker's Tag, without
                // the date part.
                PRI_oAnalytics.PRI_oTmFilter.PRI_oDtpFrom.Tag = PRI_oAnalytics.PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay;
                PRI_oAnalytics.PRI_oTmFilter.PRI_oDtpTo.Tag = PRI_oAnalytics.PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Leaving a time control reapplies the filter, which rereads both times through EnDisMP.
        /// </summary>
        private void CtTimeLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                doApplyTimeFilter();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void doApplyTimeFilter()
        {
            try
            {
                // The filter checkbox decides whether the market profile column is shown.
                EnDisMP(PRI_oAnalytics.PRI_oTmFilter.PRI_oChkFilter.Checked);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private void EnDisMP(bool bEnabled)
        {
            try
            {
                // SetFilterTimes runs first on every call because && evaluates it before the flag
                // test. The method returns only when that call reports false and the column is
                // already in the requested state. A change of times with the profile on therefore
                // still falls through and reloads it.
                if (!PRI_oAnalytics.SetFilterTimes() && PRI_bMP == bEnabled)
                    return;

                ColumnEx column = PRI_oGrid.Columns[GDHMP] as ColumnEx;

                if (bEnabled)
                {
                    // The form widens only on a real hidden-to-shown change. ChangeWidth runs
                    // while the column is still hidden, so its total leaves out the column being
                    // added.
                    if (!PRI_bMP && !column.Visible)
                        ChangeWidth(column.Width);

                    PRI_bMP = true;
                    column.Visible = true;
                    column.DoNotShow = false;

                    // Every enable, including a reload after a time change, clears all profiles
                    // and requests them again.
                    GetMP();

                }
                else
                {
                    // The form shrinks before the column is hidden, so the total in ChangeWidth
                    // still includes it.
                    if (PRI_bMP && column.Visible)
                        ChangeWidth(-column.Width);

                    PRI_bMP = false;
                    column.Visible = false;
                    column.DoNotShow = true;

                    ClearMPs(true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion TimeFilters

        /// <summary>
        /// Resizes the form by iNewWidth only in the Normal window state. It sums the row selector
        /// and every visible column. A negative change shrinks the form only if the content would
        /// then be narrower than the grid. A positive change grows it only if the content would
        /// overflow the grid. Example: grid 500, content 450, adding 80 gives 530 &gt; 500, so the
        /// client area grows by the full 80.
        /// </summary>
        private void ChangeWidth(int iNewWidth)
        {
            try
            {
                if (ContainerForm.WindowState != FormWindowState.Normal)
                    return;

                int iTotalWidth = PRI_oGrid.RowSelectorPane.Width;

                for (int i = 0, j = PRI_oGrid.Columns.Count; i < j; i++)
                {
                    if (PRI_oGrid.Columns[i].Visible)
                        iTotalWidth += PRI_oGrid.Columns[i].Width;
                }

                if (iNewWidth < 0)
                {
                    if (iTotalWidth + iNewWidth < PRI_oGrid.Width)
                        ContainerForm.ClientSize = new Size(ContainerForm.ClientSize.Width + iNewWidth, ContainerForm.ClientSize.Height);
                }
                else
                {
                    if (iTotalWidth + iNewWidth > PRI_oGrid.Width)
                        ContainerForm.ClientSize = new Size(ContainerForm.ClientSize.Width + iNewWidth, ContainerForm.ClientSize.Height);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void EnDisSplit(bool bEnabled)
        {
            try
            {
                // Repeated clicks with the same state do nothing, so widths are never added or
                // removed twice.
                if (PRI_bSplit == bEnabled)
                    return;

                PRI_bSplit = bEnabled;

                ColumnEx askColumn = PRI_oGrid.Columns[GDHASKSPLIT] as ColumnEx;
                ColumnEx bidColumn = PRI_oGrid.Columns[GDHBIDSPLIT] as ColumnEx;
                ColumnEx totColumn = PRI_oGrid.Columns[GDHTOTSPLIT] as ColumnEx;

                // The widths of the columns that actually change visibility are summed so the form
                // is resized once, before the columns are shown or hidden.
                int iAddWidth = 0;

                if (bEnabled)
                {
                    if (!askColumn.Visible)
                        iAddWidth += askColumn.Width;

                    if (!bidColumn.Visible)
                        iAddWidth += bidColumn.Width;

                    if (!totColumn.Visible)
                        iAddWidth += totColumn.Width;
                    if (iAddWidth > 0)
                        ChangeWidth(iAddWidth);

                    askColumn.Visible = true;
                    askColumn.DoNotShow = false;

                    bidColumn.Visible = true;
                    bidColumn.DoNotShow = false;

                    totColumn.Visible = true;
                    totColumn.DoNotShow = false;

                    // Shown split columns start with PRI_dLastSplit reset.
                    EnableSplit();
                }
                else
                {
                    if (askColumn.Visible)
                        iAddWidth += askColumn.Width;

                    if (bidColumn.Visible)
                        iAddWidth += bidColumn.Width;

                    if (totColumn.Visible)
                        iAddWidth += totColumn.Width;

                    if (iAddWidth > 0)
                        ChangeWidth(-iAddWidth);

                    askColumn.Visible = false;
                    askColumn.DoNotShow = true;

                    bidColumn.Visible = false;
                    bidColumn.DoNotShow = true;

                    totColumn.Visible = false;
                    totColumn.DoNotShow = true;

                    // Hidden split columns also clear their split prices from the grid.
                    ClearSplit();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void EnableSplit()
        {
            try
            {
                // Resets the last split value to the lowest double.
                PRI_dLastSplit = double.MinValue;
                return;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ClearSplit()
        {
            try
            {
                // Move split bottom one down and clear the split cells
                PRI_iSplitBottom++;
                if (PRI_iSplitBottom >= PRI_iRows)
                    PRI_iSplitBottom = PRI_iRows - 1;

                RemoveSplitPricesTop(PRI_iSplitTop, PRI_iSplitBottom);

                // After removal the split range goes back to its start values: top SPLIT_TOP and
                // bottom 0.
                PRI_iSplitTop = SPLIT_TOP;

                PRI_iSplitBottom = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region MP Related Functions
        /// <summary>
        /// Builds the formatted time iSSM seconds after local midnight, iDaysBack days ago. For
        /// example, iSSM 34200 gives 09:30:00 on that day. (char)7 picks the OMMisc format, and the
        /// method returns an empty string on failure.
        /// </summary>
        private string GetTime(int iSSM, int iDaysBack = 0)
        {
            try
            {
                string sRet;
                DateTime dtBOD = DateTime.Today;
                dtBOD = dtBOD.AddDays(-iDaysBack);

                DateTime dt = dtBOD.AddSeconds(iSSM);
                sRet = OMMisc.OMgetFmtTime(dt, (char)7);

                return sRet;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same time on the date of oDate, returned as a number. It is 0 when the formatted text is
        /// not numeric or an exception occurs.
        /// </summary>
        private long GetTime(DateTime oDate, int iSSM)
        {
            try
            {
                oDate = oDate.Date.AddSeconds(iSSM);
 
                string s = OMMisc.OMgetFmtTime(oDate, (char)7);
                if (long.TryParse(s, out long lTime))
                    return lTime;
                else
                    return 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0L;
            }
        }

        private void GetMP()
        {
            try
            {
                // Old profiles are cleared first so reloaded data never mixes with the previous
                // set.
                ClearMPs(true);

                if (string.IsNullOrEmpty(PRI_sToken))
                    return;

                // The bound is inclusive: a lookback of 2 sends three requests, for today,
                // yesterday and the day before.
                for (int i = 0; i <= PRI_iLookback; i++)
                    GetMP(i);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void UpdateTodayTitle()
        {
            try
            {
                // The title is the current local date: abbreviated weekday, two-digit day,
                // abbreviated month and four-digit year. TranslateColumn then applies it to the
                // column.
                PRI_oGrid.Columns[GDHMP].Title = DateTime.Now.ToString("ddd dd MMM yyyy");
                PRI_oGrid.TranslateColumn(PRI_oGrid.Columns[GDHMP] as ColumnEx);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void SetSecondsFromAdj()
        {
            try
            {
                // Rounds the filter start down to a multiple of MP_INVL. For an interval of 1800,
                // a start of 34500 becomes 34200. GetPeriod(int) counts periods from this value.
                PRI_oAnalytics.PRI_iSecondsFromAdj = PRI_oAnalytics.PRI_iSecondsFrom - (PRI_oAnalytics.PRI_iSecondsFrom % MP_INVL);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void GetMP(int iDaysBack)
        {
            try
            {
                if (string.IsNullOrEmpty(PRI_sToken))
                    return;

                MP oMP;

                // Only today's profile is tied to the GDHMP column, kept as PRI_oToday, stored in
                // the column Tag and added to PRI_oMPs. Earlier days get column -1, which
                // HandleMPFinish skips.
                if (iDaysBack == 0)
                {
                    oMP = new MP(GDHMP);
                    PRI_oToday = oMP;
                    PRI_iToday = DateTime.Now.Day;
                    PRI_oGrid.Columns[GDHMP].Tag = oMP;
                    UpdateTodayTitle();
                    PRI_oMPs.Add(oMP);

                    // The adjusted start must be set before any reply is split into periods.
                    SetSecondsFromAdj();
                }
                else
                    oMP = new MP(-1);

                OmneRequestInfo oData = new OmneRequestInfo();

                oData.PUB_sRequestName = "get_min_bars";

                OmneRequestParams oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 10100;
                // The request carries the displayed symbol and exchange, a fixed value, the bar
                // interval MP_INVL_RR, and then the start and end times, both under the same key,
                // start first.
                oParam.PUB_sValue = PRI_sSymbolDisplay;
                oData.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 10101;
                oParam.PUB_sValue = PRI_sExchangeDisplay;
                oData.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54020;
                oParam.PUB_sValue = "1500";
                oData.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 19215;
                oParam.PUB_sValue = MP_INVL_RR.ToString();
                oData.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 50100;
                // A start at or after the end means the window wraps midnight, so the start is
                // taken one more day back. For example, from 64800 to 61200 with iDaysBack 0 gives
                // yesterday at 18:00:00 to today at 17:00:00.
                oParam.PUB_sValue = GetTime(PRI_oAnalytics.PRI_iSecondsFrom, PRI_oAnalytics.PRI_iSecondsFrom >= PRI_oAnalytics.PRI_iSecondsTo ? 1 + iDaysBack : iDaysBack);
                // The same text is parsed into the profile's PRI_iFrom and PRI_iTo. A non-numeric
                // text leaves them at 0.
                long.TryParse(oParam.PUB_sValue, out oMP.PRI_iFrom);
                oData.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 50100;
                oParam.PUB_sValue = GetTime(PRI_oAnalytics.PRI_iSecondsTo, iDaysBack);
                long.TryParse(oParam.PUB_sValue, out oMP.PRI_iTo);
                oData.PUB_oRequestParams.Add(oParam);
                                                                     
                // The MP is passed as the request context, so HandleMPRR gets it back with each
                // reply. The request handle is stored in PRI_oRqMP.
                AppMain.PUB_oOmneConn.putHISRequest(oData, PRI_oMPHandler, oMP, out oMP.PRI_oRqMP);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void HandleMPFinish(MP oMP)
        {
            try
            {
                // Replies can arrive off the UI thread, so the call is reposted to the form thread
                // before any grid access.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<MP>(HandleMPFinish), oMP);
                    return;
                }

                if (!IsHandleCreated)
                    return;

                // Column -1 marks an earlier-day profile, which has no grid column to paint here.
                if (oMP.PRI_iCol == -1)
                    return;

                // The value area is painted before the cell values are refreshed.
                UpdateValueArea(oMP);
                UpdateMP(oMP, true);                
                
                if (PRI_bShowTPO)
                {
                    // In TPO display the column only grows, to its fitted width plus 2 pixels, and
                    // never shrinks. Otherwise it copies the width of today's column.
                    int iTempHolder = PRI_oGrid.Columns[oMP.PRI_iCol].GetFittedWidth() + 2;
                    if (PRI_oGrid.Columns[oMP.PRI_iCol].Width < iTempHolder)
                        PRI_oGrid.Columns[oMP.PRI_iCol].Width = iTempHolder;
                }
                else
                    PRI_oGrid.Columns[oMP.PRI_iCol].Width = PRI_oGrid.Columns[GDHMP].Width;
                 

                // Only today's profile sets PRI_bMPFilled.
                if (oMP.PRI_iCol == GDHMP)
                    PRI_bMPFilled = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Resets the back colour outward from two start rows, stopping at the first cell that
        /// already has the ambient colour. The high side walks down the grid (rising index) and the
        /// low side walks up. Without starts, the high side begins at the POC row and the low side
        /// one row above it. A start of -1 skips that side.
        /// </summary>
        private void ClearValueArea(MP oMP, int? iLowStart = null, int? iHighStart = null)
        {
            try
            {
                int iPOCRow;
                // The POC row follows the same volume or TPO choice as the value-area calculation.
                if (!PRI_bTPOBasedVA)
                    iPOCRow = oMP.PRI_ivPOC;
                else
                    iPOCRow = oMP.PRI_iPOC;

                if (iPOCRow == -1 || iPOCRow >= PRI_iRows)
                    return;

                if (iLowStart == null)
                    iLowStart = iPOCRow - 1;

                if (iHighStart == null)
                    iHighStart = iPOCRow;

                if (iHighStart != -1)
                {
                    for (int i = iHighStart.GetValueOrDefault(); i < PRI_iRows; i++)
                    {
                        if (PRI_oGrid.DataRows[i].Cells[oMP.PRI_iCol].IsBackColorAmbient)
                            break;
                        PRI_oGrid.DataRows[i].Cells[oMP.PRI_iCol].ResetBackColor();
                    }
                }

                if (iLowStart != -1)
                {
                    for (int i = iLowStart.GetValueOrDefault(); i >= 0; i--)
                    {
                        if (PRI_oGrid.DataRows[i].Cells[oMP.PRI_iCol].IsBackColorAmbient)
                            break;
                        PRI_oGrid.DataRows[i].Cells[oMP.PRI_iCol].ResetBackColor();
                    }
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private double GetVAValue(MPData oData)
        {
            // Weight of a row in the value area: Length of the MPData in TPO mode, otherwise
            // historic plus real-time volume.
            if (PRI_bTPOBasedVA)
                return oData.Length;

            return oData.dVol + oData.dVolRealTime;
        }

        private void UpdateValueArea(MP oMP)
        {
            try
            {
                if (!PRI_bShowVA)
                    return;

                int iPOCRow;
                double dMPsToAdd;
                if (!PRI_bTPOBasedVA)
                {
                    iPOCRow = oMP.PRI_ivPOC;
                    dMPsToAdd = oMP.PRI_dMPVol;
                }
                else
                {
                    iPOCRow = oMP.PRI_iPOC;
                    dMPsToAdd = oMP.PRI_iTPOCount;
                }

                if (iPOCRow == -1 || iPOCRow >= PRI_iRows)
                    return;

                // Target is the profile total times PRI_dVA, rounded. For example, a volume of
                // 1000 with 0.7 gives 700.
                dMPsToAdd = dMPsToAdd * PRI_dVA;
                dMPsToAdd = Math.Round(dMPsToAdd);

                Cell oPOCCell = PRI_oGrid.DataRows[iPOCRow].Cells[oMP.PRI_iCol];
                if (oPOCCell == null)
                    return;

                double dVACount = GetVAValue(oPOCCell.Tag as MPData);
                // The POC row is always painted, even when it alone reaches the target and the
                // method returns at once.
                oPOCCell.BackColor = PRI_oVAColor;

                if (dVACount >= dMPsToAdd)
                    return;

                // iInc and iIncLower are the offsets of the next unused row above and below the
                // POC. Each pass looks at up to two rows on each side and takes the heavier pair.
                // dAboveLowerMP holds the pair above and dAboveHigherMP the pair below, with -1
                // meaning that side has no data left.
                int iInc = 1;
                int iIncLower = 1;
                int iaboveLowerPosition = -1;   // Top positions for VA
                int iBelowHigherPosition = -1;  // Bottom positions for VA
                for (int i = 0; i < PRI_iRows; i++)
                {

                    int iAboveLower = iPOCRow - (iInc + 1);
                    int iAboveHigher = iPOCRow - iInc;
                    int iBelowLower = iPOCRow + iIncLower;
                    int iBelowHigher = iPOCRow + (iIncLower + 1);

                    double dAboveLowerMP = -1;
                    double dAboveHigherMP = -1;

                    Cell oAboveLowerCell = null;
                    Cell oAboveHigherCell = null;
                    Cell oBelowLowerCell = null;
                    Cell oBelowHigherCell = null;

                    if (iAboveHigher >= 0)
                    {
                        // Next to the top edge only one row remains above, so only it is counted.
                        if (iAboveLower < 0)
                        {
                            oAboveLowerCell = PRI_oGrid.DataRows[iAboveHigher].Cells[oMP.PRI_iCol];

                            if (oAboveLowerCell.Tag != null)
                                dAboveLowerMP = GetVAValue(oAboveLowerCell.Tag as MPData);
                            else
                                oAboveLowerCell = null;
                        }
                        else
                        {
                            oAboveLowerCell = PRI_oGrid.DataRows[iAboveHigher].Cells[oMP.PRI_iCol];
                            oAboveHigherCell = PRI_oGrid.DataRows[iAboveLower].Cells[oMP.PRI_iCol];

                            if (oAboveLowerCell.Tag != null)
                            {
                                // If the farther row has no data only the nearer row counts. If
                                // the nearer row has none, that side ends.
                                if (oAboveHigherCell.Tag != null)
                                    dAboveLowerMP = GetVAValue(oAboveHigherCell.Tag as MPData);
                                else
                                    oAboveHigherCell = null;

                                if (dAboveLowerMP == -1)
                                    dAboveLowerMP = GetVAValue(oAboveLowerCell.Tag as MPData);
                                else
                                    dAboveLowerMP += GetVAValue(oAboveLowerCell.Tag as MPData);
                            }
                            else
                                oAboveLowerCell = null;
                        }
                    }

                    if (iBelowLower < PRI_iRows)
                    {
                        // Next to the bottom edge only the one remaining row below is counted.
                        if (iBelowHigher >= PRI_iRows)
                        {
                            oBelowLowerCell = PRI_oGrid.DataRows[iBelowLower].Cells[oMP.PRI_iCol];

                            if (oBelowLowerCell.Tag != null)
                                dAboveHigherMP = GetVAValue(oBelowLowerCell.Tag as MPData);
                            else
                                oBelowLowerCell = null;
                        }
                        else
                        {
                            oBelowLowerCell = PRI_oGrid.DataRows[iBelowLower].Cells[oMP.PRI_iCol];
                            oBelowHigherCell = PRI_oGrid.DataRows[iBelowHigher].Cells[oMP.PRI_iCol];

                            if (oBelowLowerCell.Tag != null)
                            {
                                if (oBelowHigherCell.Tag != null)
                                    dAboveHigherMP = GetVAValue(oBelowHigherCell.Tag as MPData);
                                else
                                    oBelowHigherCell = null;

                                if (dAboveHigherMP == -1)
                                    dAboveHigherMP = GetVAValue(oBelowLowerCell.Tag as MPData);
                                else
                                    dAboveHigherMP += GetVAValue(oBelowLowerCell.Tag as MPData);
                            }
                            else
                                oBelowLowerCell = null;
                        }
                    }

                    // Neither side has data left, so the area stays short of the target.
                    if (dAboveLowerMP == -1 && dAboveHigherMP == -1)
                        break;

                    // The above side wins ties and also runs when the below side is empty. On a
                    // tie that does not reach the target, the below branch runs too, so both pairs
                    // are added in one pass.
                    if (dAboveHigherMP == -1 || dAboveLowerMP >= dAboveHigherMP)
                    {
                        iInc += 2;
                        dVACount += dAboveLowerMP;
                        if (oAboveHigherCell != null)
                            iaboveLowerPosition = iAboveLower;
                        else
                            iaboveLowerPosition = iAboveHigher;

                        // Only cells still in the ambient colour are repainted.
                        if (oAboveLowerCell != null && oAboveLowerCell.IsBackColorAmbient)
                            oAboveLowerCell.BackColor = PRI_oVAColor;
                        if (oAboveHigherCell != null && oAboveHigherCell.IsBackColorAmbient)
                            oAboveHigherCell.BackColor = PRI_oVAColor;

                        // Once the target is met, colour left over beyond the new band is cleared.
                        // The low side starts one row above the top of the band. The high side
                        // starts one row past its bottom, or is skipped with -1 if the band never
                        // grew downward.
                        if (dVACount >= dMPsToAdd)
                        {
                            if (iBelowHigherPosition == -1)
                                ClearValueArea(oMP, iaboveLowerPosition - 1, iBelowHigherPosition);
                            else
                                ClearValueArea(oMP, iaboveLowerPosition - 1, iBelowHigherPosition + 1);
                            break;
                        }
                    }

                    // Example: POC row 10 holds 300 of a 700 target. Rows 9 and 8 hold 150, and
                    // rows 11 and 12 hold 200. The below pair wins, the count becomes 500, and the
                    // next pass compares rows 9 and 8 with rows 13 and 14.
                    if (dAboveLowerMP == -1 || dAboveHigherMP >= dAboveLowerMP)
                    {
                        iIncLower += 2;
                        dVACount += dAboveHigherMP;
                        if (oBelowHigherCell != null)
                            iBelowHigherPosition = iBelowHigher;
                        else
                            iBelowHigherPosition = iBelowLower;

                        if (oBelowLowerCell != null && oBelowLowerCell.IsBackColorAmbient)
                            oBelowLowerCell.BackColor = PRI_oVAColor;
                        if (oBelowHigherCell != null && oBelowHigherCell.IsBackColorAmbient)
                            oBelowHigherCell.BackColor = PRI_oVAColor;

                        if (dVACount >= dMPsToAdd)
                        {
                            // If the band never grew upward, the -1 position is passed through so
                            // the low side is skipped.
                            if (iaboveLowerPosition == -1)
                                ClearValueArea(oMP, iaboveLowerPosition, iBelowHigherPosition + 1);
                            else
                                ClearValueArea(oMP, iaboveLowerPosition - 1, iBelowHigherPosition + 1);

                            break;
                        }
                    }
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private void ClearMPDrawing(MP oMP)
        {
            try
            {
                if (!IsHandleCreated)
                    return;

                // A -1 bound means the profile has no rows drawn.
                if (oMP.PRI_iBottomMP == -1 || oMP.PRI_iTopMP == -1)
                    return;

                Cell cell;
                // Clears data, text and colour over the profile's row range, skipping indexes
                // outside the grid.
                for (int i = oMP.PRI_iTopMP; i <= oMP.PRI_iBottomMP; i++)
                {
                    if (i >= 0 && i < PRI_iRows)
                    {
                        cell = PRI_oGrid.DataRows[i].Cells[oMP.PRI_iCol];
                        cell.Tag = null;
                        cell.Value = null;
                        cell.ResetBackColor();
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Rewrites the text of every row in the range that holds MPData and invalidates it.
        /// Nothing happens while the profile column is off.
        /// </summary>
        private void UpdateMP(MP oMP, bool bRR = false)
        {
            try
            {
                if (!IsHandleCreated)
                    return;

                if (!PRI_bMP)
                    return;

                if (oMP.PRI_iBottomMP == -1 || oMP.PRI_iTopMP == -1)
                    return;

                Cell cell;
                for (int i = oMP.PRI_iTopMP; i <= oMP.PRI_iBottomMP; i++)
                {
                    if (i >= 0 && i < PRI_iRows)
                    {
                        cell = PRI_oGrid.DataRows[i].Cells[oMP.PRI_iCol];
                        MPData oData = cell.Tag as MPData;
                        if (oData != null)
                        {
                            cell.Value = GetMPCellValue(oData);
                            (cell as VisualGridElement).Invalidate();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void HandleMPRR(OMRequest oOMReq, OMNM oMnm)
        {
            try
            {
               	string sError;
                // The initial check runs before the context test. Only MP contexts are handled.
                int iResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);

                if (!(oOMReq.OMgetContext() is MP oMP))
                    return;

                // A result of 0 drops the request without drawing. For today's profile it is still
                // marked as filled.
                if (iResult == 0)
                {
                    AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
                    oMP.PRI_oRqMP = null;

                    if (oMP.PRI_iCol == GDHMP)
                        PRI_bMPFilled = true;

                    return;
                }

                // A result of -1 drops the request and then draws whatever has been collected.
                if (iResult == -1)
                {
                    AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
                    oMP.PRI_oRqMP = null;
                    HandleMPFinish(oMP);
                    return;
                }

                // Any other result is passed on to HandleMP as bar data.
                HandleMP(oMP, oMnm, true);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private char GetChar(int iPeriod)
        {
            try
            {
                // Fixed TPO mode takes its letters from the analytics panel; otherwise one shared
                // day-and-night set is used.
                if (PRI_bFixTPO)
                    return PRI_oAnalytics.GetFixedChar(iPeriod);
                else
                    return MPData.GetCharDN(iPeriod);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return '?'; }
        }

        private char GetChar(int iSSM, int iPeriod)
        {
            try
            {
                if (PRI_bFixTPO)
                {
                    // A day start no later than night start means the day span sits inside one
                    // calendar day. Otherwise the day span is the one that wraps midnight.
                    if (PRI_oAnalytics.PRI_iSSMDay <= PRI_oAnalytics.PRI_iSSMNight)
                    {
                        // Both ends are inclusive, so a time equal to the night start still gets a
                        // day letter.
                        if (iSSM >= PRI_oAnalytics.PRI_iSSMDay && iSSM <= PRI_oAnalytics.PRI_iSSMNight)
                            return MPData.GetCharD(iPeriod);
                        else
                            return MPData.GetCharN(iPeriod);
                    }
                    else
                    {
                        // In the wrapping case night runs from the night start up to, but not
                        // including, the day start.
                        if (iSSM >= PRI_oAnalytics.PRI_iSSMNight && iSSM < PRI_oAnalytics.PRI_iSSMDay)
                            return MPData.GetCharN(iPeriod);
                        else
                            return MPData.GetCharD(iPeriod);
                    }
                }
                else
                    return MPData.GetCharDN(iPeriod);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return '?'; }
        }

        /// <summary>
        /// Maps a timestamp to a period index from the unadjusted filter start, or -1 outside the
        /// window. In a wrapping window the excluded range is [to, from). In a normal window the
        /// end time itself is still accepted.
        /// </summary>
        private int GetPeriod(string sSsboe)
        {
            try
            {
                DateTime dt = AppMain.GetPureDateTimeFromBOE(sSsboe);
                int iSSM = (int)dt.TimeOfDay.TotalSeconds;

                if (PRI_oAnalytics.PRI_iSecondsFrom >= PRI_oAnalytics.PRI_iSecondsTo)
                {
                    if (iSSM < PRI_oAnalytics.PRI_iSecondsFrom && iSSM >= PRI_oAnalytics.PRI_iSecondsTo)
                        return -1;
                }
                else if (iSSM < PRI_oAnalytics.PRI_iSecondsFrom || iSSM > PRI_oAnalytics.PRI_iSecondsTo)
                    return -1;

                // Times after midnight in a wrapping window add the rest of the previous day. If
                // MP_SEC_DAY is 86400 and MP_INVL is 1800, then from 64800 with iSSM 3600 gives
                // (86400 - 64800 + 3600) / 1800 = 14.
                if (iSSM < PRI_oAnalytics.PRI_iSecondsFrom)
                    return (MP_SEC_DAY - PRI_oAnalytics.PRI_iSecondsFrom + iSSM) / MP_INVL;
                else
                    return (iSSM - PRI_oAnalytics.PRI_iSecondsFrom) / MP_INVL;
            }
            catch (Exception e)
            {
                // Fail
                AppMain.PUB_oCommonFuns.addToLog(e);
                return -1;
            }
        }

        /// <summary>
        /// Same window test as the string overload, but periods count from the adjusted start.
        /// </summary>
        private int GetPeriod(int iSSM)
        {
            try
            {
                if (PRI_oAnalytics.PRI_iSecondsFrom >= PRI_oAnalytics.PRI_iSecondsTo)
                {
                    if (iSSM < PRI_oAnalytics.PRI_iSecondsFrom && iSSM >= PRI_oAnalytics.PRI_iSecondsTo)
                        return -1;
                }
                else if (iSSM < PRI_oAnalytics.PRI_iSecondsFrom || iSSM > PRI_oAnalytics.PRI_iSecondsTo)
                    return -1;

                // Counting from the rounded-down start keeps periods on interval boundaries. With
                // a start of 34500 adjusted to 34200 and an interval of 1800, time 36000 gives
                // period 1 here but 0 in the string overload.
                if (iSSM < PRI_oAnalytics.PRI_iSecondsFromAdj)
                    return (MP_SEC_DAY - PRI_oAnalytics.PRI_iSecondsFromAdj + iSSM) / MP_INVL;
                else
                    return (iSSM - PRI_oAnalytics.PRI_iSecondsFromAdj) / MP_INVL;
            }
            catch (Exception e)
            {
                // Fail
                AppMain.PUB_oCommonFuns.addToLog(e);
                return -1;
            }
        }
        #endregion
    }
}
