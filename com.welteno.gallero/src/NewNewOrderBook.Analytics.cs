/*
 * Handles the option controls on the analytics drop-down (PRI_oAnalytics) and a set of menu,
 * label, timer and drop-down events for the order book form. Most setting handlers follow one
 * pattern: they compare the control with a cached field, and only on a change they store the new
 * value and redraw or recompute each MP in PRI_oMPs. The value-area handlers clear each MP under
 * the old setting before storing the new one and rebuilding. The lookback controls only reveal an
 * Apply button, and UpdateMPLookback then adds or removes MP columns day by day. Every method
 * catches its own exceptions and sends them to AppMain.PUB_oCommonFuns.addToLog, so a failure is
 * logged instead of reaching the Windows Forms message loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        #region event handlers

        /// <summary>
        /// Reacts to the bid/ask depth check box. The cached PRI_bBidAskDom is stored before
        /// RefreshMP runs for every MP, so each refresh sees the new value.
        /// </summary>
        void ChkBidAskDomClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                // A click that leaves the check box equal to the cached flag does nothing, which
                // skips a full redraw of every MP.
                if (PRI_oAnalytics.PRI_oChkBidAskDom.Checked != PRI_bBidAskDom)
                {
                    PRI_bBidAskDom = PRI_oAnalytics.PRI_oChkBidAskDom.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        RefreshMP(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Unlike the bid/ask toggle, only one grid cell per MP is repainted here: the cell at row
        /// PRI_ivPOC in that MP's column PRI_iCol.
        /// </summary>
        void ChkShowVPOCClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oChkShowVPOC.Checked != PRI_bShowVPOC)
                {
                    PRI_bShowVPOC = PRI_oAnalytics.PRI_oChkShowVPOC.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        // Row indexes outside 0 to PRI_iRows-1 are skipped so DataRows is never
                        // indexed out of range. For example, with PRI_iRows at 40, a PRI_ivPOC of
                        // -1 or 40 causes no repaint.
                        if (oMP.PRI_ivPOC >= 0 && oMP.PRI_ivPOC < PRI_iRows)
                        {
                            (PRI_oGrid.DataRows[oMP.PRI_ivPOC] as CellRow).Cells[oMP.PRI_iCol].Invalidate();
                        }
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Mirrors the VPOC handler but uses PRI_iPOC. Only the single cell at that row and the
        /// MP's column is invalidated.
        /// </summary>
        void ChkShowPOCClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oChkShowPOC.Checked != PRI_bShowPOC)
                {
                    PRI_bShowPOC = PRI_oAnalytics.PRI_oChkShowPOC.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        // The same bounds guard applies: a negative index or one at or above
                        // PRI_iRows is skipped.
                        if (oMP.PRI_iPOC >= 0 && oMP.PRI_iPOC < PRI_iRows)
                        {
                            (PRI_oGrid.DataRows[oMP.PRI_iPOC] as CellRow).Cells[oMP.PRI_iCol].Invalidate();
                        }
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// The flag is stored first, then InvalidateMidpoint runs for every MP so the repaint uses
        /// the new visibility.
        /// </summary>
        void ChkShowMidClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oChkShowMid.Checked != PRI_bShowMidPoint)
                {
                    PRI_bShowMidPoint = PRI_oAnalytics.PRI_oChkShowMid.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        InvalidateMidpoint(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// SetDayNightTimes on the analytics panel decides whether the picker values are usable.
        /// Only when it returns true are the day and night values copied to the form and UpdateTPO
        /// run for every MP.
        /// </summary>
        void DtpTPODayValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.SetDayNightTimes())
                {
                    // Both values are copied, not just the day one, so the form's pair always
                    // matches the pair the panel last accepted.
                    PRI_iSSMDay = PRI_oAnalytics.PRI_iSSMDay;
                    PRI_iSSMNight = PRI_oAnalytics.PRI_iSSMNight;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateTPO(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Same logic as the day picker. Either picker re-reads and copies both times before
        /// recomputing every MP.
        /// </summary>
        void DtpTPONightValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.SetDayNightTimes())
                {
                    PRI_iSSMDay = PRI_oAnalytics.PRI_iSSMDay;
                    PRI_iSSMNight = PRI_oAnalytics.PRI_iSSMNight;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateTPO(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Reacts to the fix-TPO check box. New day/night times are read only when the option is
        /// being turned on and SetDayNightTimes succeeds.
        /// </summary>
        void ChkFixTPOClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oChkFixTPO.Checked != PRI_bFixTPO)
                {
                    PRI_bFixTPO = PRI_oAnalytics.PRI_oChkFixTPO.Checked;

                    // When the option is turned off, PRI_iSSMDay and PRI_iSSMNight keep their
                    // previous values. UpdateTPO still runs for every MP so each one picks up the
                    // changed flag.
                    if (PRI_bFixTPO && PRI_oAnalytics.SetDayNightTimes())
                    {
                        PRI_iSSMDay = PRI_oAnalytics.PRI_iSSMDay;
                        PRI_iSSMNight = PRI_oAnalytics.PRI_iSSMNight;
                    }

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateTPO(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Order matters here: every MP's value area is cleared while PRI_bShowVA still holds the
        /// old setting, then the flag changes, then each value area is rebuilt. Storing the flag
        /// first would make the clear run under the new setting.
        /// </summary>
        void ChkShowValueAreaClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oChkShowVA.Checked != PRI_bShowVA)
                {
                    foreach (MP oMP in PRI_oMPs)
                    {
                        ClearValueArea(oMP);
                    }

                    // Stored between the clear loop and the rebuild loop on purpose; see the order
                    // described above.
                    PRI_bShowVA = PRI_oAnalytics.PRI_oChkShowVA.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateValueArea(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Switches the value area between the TPO-based mode and the other radio choice. It uses
        /// the same clear-under-old, set, rebuild-under-new order as the show-value-area handler.
        /// </summary>
        void RdValueAreaClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oRdShowVATPO.Checked != PRI_bTPOBasedVA)
                {
                    foreach (MP oMP in PRI_oMPs)
                    {
                        ClearValueArea(oMP);
                    }

                    PRI_bTPOBasedVA = PRI_oAnalytics.PRI_oRdShowVATPO.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateValueArea(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Auto spacing disables the manual spacing number box, and manual spacing enables it.
        /// UpdateSpacing then applies the chosen mode to the grid.
        /// </summary>
        void RdSpacingClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oRdAutoSpacing.Checked != PRI_bSpacingAuto)
                {
                    PRI_bSpacingAuto = PRI_oAnalytics.PRI_oRdAutoSpacing.Checked;
                    PRI_oAnalytics.PRI_oNmManualSpacing.Enabled = !PRI_bSpacingAuto;

                    UpdateSpacing();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
        #endregion

        /// <summary>
        /// Reads the value-area percentage and converts it to a fraction. For example, 70 becomes
        /// 0.70. The int cast drops any decimal part, so 70.5 also gives 0.70.
        /// </summary>
        void UpdateVAPc()
        {
            try
            {
                double dNew = (int)PRI_oAnalytics.PRI_oNmShowVAPc.Value / 100.0;

                // An unchanged percentage gives the same quotient, so no value area is cleared or
                // rebuilt. On a change, the clear, store, rebuild order matches
                // ChkShowValueAreaClicked.
                if (dNew != PRI_dVA)
                {
                    foreach (MP oMP in PRI_oMPs)
                    {
                        ClearValueArea(oMP);
                    }

                    PRI_dVA = dNew;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateValueArea(oMP);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Applies row spacing to both the row template and every existing data row. The template
        /// covers rows created later, and the loop covers rows already in the grid.
        /// </summary>
        void UpdateSpacing()
        {
            try
            {
                if (PRI_bSpacingAuto)
                {
                    // Auto mode restores a minimum height of 16 and lets each row reset to its
                    // natural height. PRI_iSpacingCustom is ignored here but kept for when manual
                    // mode returns.
                    PRI_oGrid.DataRowTemplate.MinHeight = 16;
                    PRI_oGrid.DataRowTemplate.ResetHeight();

                    foreach (DataRow oDataRow in PRI_oGrid.DataRows)
                    {
                        oDataRow.MinHeight = 16;
                        oDataRow.ResetHeight();
                    }
                }
                else
                {
                    // Manual mode first drops the minimum height to 0, so it never sits above the
                    // custom height, and then sets the exact height from PRI_iSpacingCustom.
                    PRI_oGrid.DataRowTemplate.MinHeight = 0;
                    PRI_oGrid.DataRowTemplate.Height = PRI_iSpacingCustom;

                    foreach (DataRow oDataRow in PRI_oGrid.DataRows)
                    {
                        oDataRow.MinHeight = 0;
                        oDataRow.Height = PRI_iSpacingCustom;
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        #region MP lookback

        /// <summary>
        /// Works out how many whole days back the first MP in PRI_oMPs ends. PRI_iTo is turned into
        /// a date with GetPureDateTimeFromBOE and subtracted from today. For example, a to-date two
        /// days before today gives 2.
        /// </summary>
        int GetCurrentLookback()
        {
            try
            {
                // An empty PRI_oMPs gives 0, the same value returned when any step throws.
                if (PRI_oMPs.Count > 0)
                {
                    DateTime toDate = AppMain.GetPureDateTimeFromBOE(PRI_oMPs[0].PRI_iTo.ToString());
                    TimeSpan TotalDays = DateTime.Today - toDate.Date;

                    // Both operands are dates at midnight, so TotalDays is a whole number and the
                    // int cast loses nothing.
                    return (int)TotalDays.TotalDays;
                }

                return 0;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
                return 0;
            }
        }

        /// <summary>
        /// Applies the lookback typed in the analytics panel. Text that is not an integer leaves
        /// everything unchanged.
        /// </summary>
        void UpdateMPLookback()
        {
            try
            {
                int iDay;

                if (!int.TryParse(PRI_oAnalytics.PRI_oNmLookback.Text, out iDay))
                {
                    return;
                }

                // When PRI_bMP is off, only the number is stored and no columns are fetched or
                // removed.
                if (!PRI_bMP)
                {
                    PRI_iLookback = iDay;
                    return;
                }

                // The current lookback is measured from the first MP's to-date, not from
                // PRI_iLookback.
                int iCurrent = GetCurrentLookback();

                if (iCurrent != iDay)
                {
                    // Growing fetches each missing day in turn. For example, current 2 and target
                    // 5 call GetMP(3), GetMP(4) and GetMP(5).
                    if (iCurrent < iDay)
                    {
                        for (int i = iCurrent + 1; i <= iDay; i++)
                        {
                            GetMP(i);
                        }
                    }
                    else
                    {
                        // Shrinking walks from the current day down to target+1. For example,
                        // current 5 and target 2 remove days 5, 4 and 3, one MP per day.
                        for (int i = iCurrent; i >= iDay + 1; i--)
                        {
                            for (int j = 0; j < PRI_oMPs.Count; j++)
                            {
                                // RemoveDay has already removed the grid column when it returns
                                // true. This line drops the matching list entry.
                                if (RemoveDay(i, PRI_oMPs[j]))
                                {
                                    PRI_oMPs.RemoveAt(j);
                                    // The break is needed because RemoveAt shifts the later
                                    // entries down. It also limits removal to one MP per day.
                                    break;
                                }
                            }
                        }
                    }

                    PRI_iLookback = iDay;
                }

                // The typed number is stored even when it already matched the current lookback.
                PRI_iLookback = iDay;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Removes an MP's grid column when its to-date lies exactly iDay days before today, and
        /// returns true so the caller can drop it from PRI_oMPs.
        /// </summary>
        bool RemoveDay(int iDay, MP oMP)
        {
            try
            {
                // The column equal to GDHMP is never removed, whatever its date.
                if (oMP.PRI_iCol == GDHMP)
                {
                    return false;
                }

                DateTime toDate = AppMain.GetPureDateTimeFromBOE(oMP.PRI_iTo.ToString());

                // For example, with iDay 3, an MP whose to-date was three days ago matches, and
                // FindMPColumn locates its column for RemoveMPColumn.
                if ((DateTime.Now.Date - toDate.Date).TotalDays == iDay)
                {
                    RemoveMPColumn(FindMPColumn(oMP));

                    return true;
                }

                return false;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
                return false;
            }
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Applies the lookback and then hides the Apply button. ProcessMPLookbak shows it again
        /// once the lookback box holds a valid integer.
        /// </summary>
        void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateMPLookback();

                PRI_oAnalytics.PRI_oBnApply.Visible = false;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// A key press in the lookback box applies nothing. It only offers the Apply button.
        /// </summary>
        void NmLookbackKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                ProcessMPLookbak();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Parses the lookback text only to check it. Text that is not an integer leaves the Apply
        /// button as it was, and a valid integer makes it visible.
        /// </summary>
        void ProcessMPLookbak()
        {
            try
            {
                int iDay;

                if (!int.TryParse(PRI_oAnalytics.PRI_oNmLookback.Text, out iDay))
                {
                    return;
                }

                PRI_oAnalytics.PRI_oBnApply.Visible = true;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
        #endregion

        /// <summary>
        /// Changing the lookback value goes through the same check as typing, so the change waits
        /// for Apply.
        /// </summary>
        void NmLookbackValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                ProcessMPLookbak();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
        #region event handlers

        /// <summary>
        /// The key press and the value change both call UpdateVAPc. Because UpdateVAPc ignores an
        /// unchanged percentage, firing both costs only a comparison.
        /// </summary>
        void NmValueAreaPcKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                UpdateVAPc();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Same entry point as the key press handler; see UpdateVAPc for the conversion and change
        /// check.
        /// </summary>
        void NmValueAreaPcValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateVAPc();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// The decimal box value is compared with the int field, and only a change is stored and
        /// applied. In auto mode UpdateSpacing ignores the stored value, so it is kept for manual
        /// mode.
        /// </summary>
        void NmSpacingKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oNmManualSpacing.Value != PRI_iSpacingCustom)
                {
                    PRI_iSpacingCustom = (int)PRI_oAnalytics.PRI_oNmManualSpacing.Value;

                    UpdateSpacing();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Identical to the key press version, so either a typed value or a spinner change updates
        /// the custom spacing once.
        /// </summary>
        void NmSpacingValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oNmManualSpacing.Value != PRI_iSpacingCustom)
                {
                    PRI_iSpacingCustom = (int)PRI_oAnalytics.PRI_oNmManualSpacing.Value;

                    UpdateSpacing();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Stores the new split tick count and returns early if it is unchanged.
        /// </summary>
        void NmTicksValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oNmTicks.Value == PRI_iSplitTicks)
                {
                    return;
                }

                PRI_iSplitTicks = (int)PRI_oAnalytics.PRI_oNmTicks.Value;

                // The split view is rebuilt only when PRI_bSplit is set and PRI_dLastSplit holds a
                // value other than -1. Otherwise the new tick count is only remembered.
                if (PRI_bSplit && PRI_dLastSplit != -1d)
                {
                    UpdateSplitView();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Same steps as NmTicksValueChanged, so typing and spinning behave alike.
        /// </summary>
        void NmTicksKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.PRI_oNmTicks.Value == PRI_iSplitTicks)
                {
                    return;
                }

                PRI_iSplitTicks = (int)PRI_oAnalytics.PRI_oNmTicks.Value;

                if (PRI_bSplit && PRI_dLastSplit != -1d)
                {
                    UpdateSplitView();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Stores the bars option and then calls UpdateMP with false for every MP, so each one is
        /// redrawn under the new setting.
        /// </summary>
        void ChkBarsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bMPBars != PRI_oAnalytics.PRI_oChkBars.Checked)
                {
                    PRI_bMPBars = PRI_oAnalytics.PRI_oChkBars.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateMP(oMP, false);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Same pattern as the bars option, but for the show-open check box.
        /// </summary>
        void ChkOpenClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bMPOpen != PRI_oAnalytics.PRI_oChkShowOpen.Checked)
                {
                    PRI_bMPOpen = PRI_oAnalytics.PRI_oChkShowOpen.Checked;

                    foreach (MP oMP in PRI_oMPs)
                    {
                        UpdateMP(oMP, false);
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
        #endregion

        /// <summary>
        /// Editing on the time filter control is switched off first, then doApplyTimeFilter runs.
        /// </summary>
        void TmBnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oAnalytics.PRI_oTmFilter.ToggleEditing(false);
                doApplyTimeFilter();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Closing is cancelled whenever Def.DoNotClose is set, so the order drop-down stays open.
        /// </summary>
        void OrderDpClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                if (Def.DoNotClose)
                {
                    oArgs.Cancel = true;
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Any close except one caused by the keyboard applies pending order changes through
        /// ModifyAnyOrders.
        /// </summary>
        void OrderModifyDpClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                if (oArgs.CloseReason != ToolStripDropDownCloseReason.Keyboard)
                {
                    PRI_oOBOrder.ModifyAnyOrders();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Every close of the frozen-settings drop-down applies the freeze settings, whatever the
        /// close reason.
        /// </summary>
        void FrozenDpClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                ApplyFreezeSettings();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Closing the statistics drop-down commits its settings, unless PRI_oAnalytics.DoNotClose
        /// is set. In that case the close is cancelled and nothing is applied.
        /// </summary>
        void StatisticsDpClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                if (PRI_oAnalytics.DoNotClose)
                {
                    oArgs.Cancel = true;
                    return;
                }

                // The frozen state is read back from the panel's Tag, which must hold a boxed bool
                // or the cast throws and is logged.
                PRI_bFrozen = (bool)PRI_oAnalytics.Tag;

                ShowHideDepth(true);

                doApplyTimeFilter();

                // The price-level count is compared as a decimal. Only a change resizes the book.
                if ((decimal)ROWS != PRI_oAnalytics.PRI_oNmPriceLvl.Value)
                {
                    ROWS = (int)PRI_oAnalytics.PRI_oNmPriceLvl.Value;
                    SPLIT_TOP = ROWS;
                    // Integer halving. For example, 25 price levels give an INCREMENT and
                    // PRI_iOffSet of 12, while ROWS and SPLIT_TOP both become 25.
                    INCREMENT = ROWS / 2;
                    PRI_iOffSet = INCREMENT;
                    PRI_iSplitTop = SPLIT_TOP;

                    // GrowBook is queued with BeginInvoke, so it runs after this closing event
                    // returns instead of inside it.
                    this.BeginInvoke(new MethodInvoker(GrowBook));
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
        #region event handlers

        /// <summary>
        /// Toggles the rearrange menu check. Turning it on focuses the bottom panel and starts the
        /// vibrato effect, and turning it off stops it.
        /// </summary>
        void MnuRearrangeClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuRearrange.Checked = !PRI_oMnuRearrange.Checked;

                if (PRI_oMnuRearrange.Checked)
                {
                    // The bottom panel must hold focus so that its Leave event, handled by
                    // PnlDownLeave, can end rearranging later.
                    PRI_oPnlDown.Select();
                    PRI_oPnlDown.Focus();
                    PRI_oVibrato.StartVibe();
                }
                else
                {
                    PRI_oVibrato.StopVibe();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// When focus leaves the bottom panel during rearranging, the effect is stopped and the
        /// menu check cleared, keeping both in step.
        /// </summary>
        void PnlDownLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oVibrato.InVibe)
                {
                    PRI_oVibrato.StopVibe();
                    PRI_oMnuRearrange.Checked = false;
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Sets up the grid context menu each time it opens. All trading items are enabled only
        /// when PRI_sToken is not null.
        /// </summary>
        void MnuGridOpening(object oSender, System.ComponentModel.CancelEventArgs oArgs)
        {
            try
            {
                bool bPossible = PRI_sToken != null;

                PRI_oMnuCancelAll.Enabled = bPossible;
                PRI_oMnuCanClose.Enabled = bPossible;
                PRI_oMnuReversePos.Enabled = bPossible;
                PRI_oMnuBuyMarket.Enabled = bPossible;
                PRI_oMnuSellMarket.Enabled = bPossible;
                PRI_oMnuJoinBid.Enabled = bPossible;
                PRI_oMnuJoinAsk.Enabled = bPossible;
                PRI_oMnuJoinAskBid.Enabled = bPossible;
                PRI_oMnuBuyAtAsk.Enabled = bPossible;
                PRI_oMnuSellAtBid.Enabled = bPossible;
                // The market-maker item starts hidden on every opening and can only be shown by
                // the modifier check further down.
                PRI_oMnuMktMaker.Visible = false;
                PRI_oMnuPriceAlert.Visible = PRI_bFilled;
                PRI_oMnuSep38.Visible = PRI_bFilled;

                string sPrice = null;

                // IsAlertHere sets the check mark and hands back the price text.
                PRI_oMnuPriceAlert.Checked = IsAlertHere(out sPrice);

                // A null or empty price hides the alert item and its separator, even when
                // PRI_bFilled had made them visible.
                if (!string.IsNullOrEmpty(sPrice))
                {
                    PRI_oMnuPriceAlert.Text = "Set a Price Alert at " + sPrice;
                }
                else
                {
                    PRI_oMnuPriceAlert.Visible = false;
                    PRI_oMnuSep38.Visible = false;
                }

                // The market-maker item appears only when Console.Authored is true and exactly
                // Shift+Ctrl or Shift+Ctrl+Alt is held while the menu opens. Any other key mix
                // leaves it hidden.
                if (Console.Authored)
                {
                    if (Control.ModifierKeys == (Keys.Shift | Keys.Control)
                        || Control.ModifierKeys == (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        PRI_oMnuMktMaker.Visible = true;
                    }
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
        #endregion

        void OnOrderBarButtonClick(OrderBarType oType, bool bIsBuy, string sPrice = null)
        {

        }

        /// <summary>
        /// A mouse release on the tradebar label and the Enter key both lead to EnDisHideButtons.
        /// </summary>
        void LblTradebarMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                EnDisHideButtons();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        void LblTradebarEnterPressed()
        {
            try
            {
                EnDisHideButtons();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Flips PRI_bHideButtons and keeps three things in step with it: the bottom panel's
        /// visibility, the label text and the menu check mark.
        /// </summary>
        void EnDisHideButtons()
        {
            try
            {
                PRI_bHideButtons = !PRI_bHideButtons;

                if (!PRI_bHideButtons)
                {
                    PRI_oPnlBottom.Visible = true;
                    PRI_oLblHideButtons.Text = "Hide Buttons";
                    PRI_oMnuHideButtons.Checked = false;
                }
                else
                {
                    PRI_oPnlBottom.Visible = false;
                    PRI_oLblHideButtons.Text = "Show Buttons";
                    PRI_oMnuHideButtons.Checked = true;
                }

                // The English label text is set first and then passed to LocalizeControl2, so
                // localization always works on the current text.
                Phoenix.LocalizeControl2(PRI_oLblHideButtons, false, true);
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// A mouse release on the legend label and the Enter key both call ToggleLegend with no
        /// point, so the default position is used.
        /// </summary>
        void LblLegendMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleLegend();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        void LblLegendEnterPressed()
        {
            try
            {
                ToggleLegend();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Shows the legend drop-down when it is hidden and closes it when it is visible. A
        /// supplied point is taken as screen coordinates and turned into client coordinates.
        /// </summary>
        void ToggleLegend(Point? oPoint = null)
        {
            try
            {
                if (!PRI_oTrackerDp.Visible)
                {
                    Point oOrigin;

                    if (oPoint != null)
                    {
                        oOrigin = this.PointToClient((Point)oPoint);
                    }
                    else
                    {
                        // Without a point, the drop-down opens 2 px to the right and
                        // PRI_oLblFrozen.Height+1 px down from the legend label's top-left corner,
                        // converted from screen to form coordinates.
                        oOrigin = this.PointToClient(PRI_oLblLegend.PointToScreen(new Point(2, PRI_oLblFrozen.Height + 1)));
                    }

                    PRI_oTrackerDp.Show(this, oOrigin);
                    PRI_oPnlLegendTracker.Visible = true;
                }
                else
                {
                    PRI_oTrackerDp.Close();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Flips PRI_bHideTop, keeping the quote bar's visibility and the menu check mark in step
        /// with it.
        /// </summary>
        void EnDisHideTop()
        {
            try
            {
                PRI_bHideTop = !PRI_bHideTop;

                if (!PRI_bHideTop)
                {
                    PRI_oPnlQuoteBar.Visible = true;
                    PRI_oMnuHideTop.Checked = false;
                }
                else
                {
                    PRI_oPnlQuoteBar.Visible = false;
                    PRI_oMnuHideTop.Checked = true;
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Each call opens a new TradebarNew bound to this book through SetOB. Making this form its
        /// Owner keeps the tradebar above the book and closes it along with the book.
        /// </summary>
        void EnDisMoreButtons(object oSender, EventArgs oArgs)
        {
            try
            {
                TradebarNew oForm = new TradebarNew();
                oForm.Show();
                oForm.SetOB(this);
                oForm.Focus();
                oForm.Owner = this;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }



        /// <summary>
        /// Unlike EnDisMoreButtons, this reuses the window returned by TradebarNew.Instance()
        /// instead of creating a new one, and sets no owner.
        /// </summary>
        void EnDisTradebar_Old()
        {
            try
            {
                TradebarNew oForm = TradebarNew.Instance();
                oForm.Show();
                oForm.SetOB(this);
                oForm.Focus();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Opens a new market-maker window for this book's symbol, exchange, account key and
        /// Attached value, with one new window per click.
        /// </summary>
        void MnuMktMakerClick(object oSender, EventArgs oArgs)
        {
            try
            {
                MarketMaker oForm = new MarketMaker(PRI_sSymbol, PRI_sExchange, PRI_sAccKey, Attached);
                oForm.Show();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Only a right-button release acts. The size box is filled from the button's base
        /// quantity, and the button is kept in the menu's Tag so later menu actions know which
        /// button they configure.
        /// </summary>
        void BnQtyMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button != MouseButtons.Right)
                {
                    return;
                }

                Button oButton = oSender as Button;
                PRI_oNmSetSize.Value = GetButtonBase(oButton);
                PRI_oMnuCxtButton.Tag = oButton;

                // For equities the quantity is labelled in hundreds; any other instrument uses the
                // plain label.
                if (PRI_bIsEquity)
                {
                    PRI_oMnuSetSize.Text = "Configure Qty (Hundreds)";
                }
                else
                {
                    PRI_oMnuSetSize.Text = "Configure Qty";
                }

                // The context menu opens just below the button's left edge, one pixel inside its
                // bottom.
                PRI_oMnuCxtButton.Show(oButton, new Point(1, oButton.Height - 1));
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        #region event handlers

        void MnuDrawLinksClick(object oSender, EventArgs oArgs)
        {
        }
        #endregion

        /// <summary>
        /// Every click flips classic mode with the default bSetWidth of true, so the column widths
        /// are reset as well.
        /// </summary>
        void MnuClassicClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleClassic();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Flips classic mode. The If Touched and Stops columns are shown only in classic mode, and
        /// DoNotShow always holds the opposite of the flag.
        /// </summary>
        void ToggleClassic(bool bSetWidth = true)
        {
            try
            {
                PRI_bClassic = !PRI_bClassic;

                PRI_oMnuClassic.Checked = PRI_bClassic;

                ColumnEx oIf_Touched = (ColumnEx)this.PRI_oGrid.Columns["If Touched"];
                oIf_Touched.DefaultVisibility = PRI_bClassic;
                oIf_Touched.Visible = PRI_bClassic;
                oIf_Touched.DoNotShow = !PRI_bClassic;

                // Widths change only when bSetWidth is true. A false value changes visibility and
                // titles but keeps the widths the columns already have.
                if (bSetWidth)
                {
                    oIf_Touched.Width = 60;
                }

                ColumnEx oStops = (ColumnEx)this.PRI_oGrid.Columns["Stops"];
                oStops.DefaultVisibility = PRI_bClassic;
                oStops.Visible = PRI_bClassic;
                oStops.DoNotShow = !PRI_bClassic;

                if (bSetWidth)
                {
                    oStops.Width = 45;
                }

                ColumnEx oOpenOrLimit = (ColumnEx)this.PRI_oGrid.Columns["Orders"];

                // The Orders column title depends on the mode: "Open Orders" outside classic mode,
                // with width 80 plus AddlW(), and "Limit Orders" in classic mode, with width 50.
                // Each title is set before TranslateColumn so the new text is the one translated.
                if (!PRI_bClassic)
                {
                    oOpenOrLimit.Title = "Open Orders";
                    PRI_oGrid.TranslateColumn(oOpenOrLimit);

                    if (bSetWidth)
                    {
                        oOpenOrLimit.Width = 80 + AddlW();
                    }
                }
                else
                {
                    oOpenOrLimit.Title = "Limit Orders";
                    PRI_oGrid.TranslateColumn(oOpenOrLimit);

                    if (bSetWidth)
                    {
                        oOpenOrLimit.Width = 50;
                    }
                }

                // When widths were set and the Orders column is shown, it is hidden and shown
                // again at once. It ends up visible, as it was.
                if (bSetWidth && oOpenOrLimit.Visible)
                {
                    oOpenOrLimit.Visible = false;
                    oOpenOrLimit.Visible = true;
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Passes the current book type from GetBookType to ToggleBookType, which decides the
        /// result.
        /// </summary>
        void MnuImplicitClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleBookType(GetBookType());
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// With bRotate false, the current mode is kept and only the label and value are refreshed.
        /// With true, the mode flips between Explicit and Implicit. The position is then shown
        /// again under the chosen mode.
        /// </summary>
        void SetPosDisplay(bool bRotate)
        {
            try
            {
                string sId;
                PositionRecord oPosition;
                string sLocal = string.Empty;

                switch (PRI_oPosDisplay)
                {
                    case PosDisplay.Explicit:
                        if (!bRotate)
                        {
                            PRI_oPosDisplay = PosDisplay.Explicit;
                            sLocal = "Position";
                            break;
                        }

                        PRI_oPosDisplay = PosDisplay.Implicit;
                        sLocal = "Position (Implied)";
                        break;
                    case PosDisplay.Implicit:
                        if (!bRotate)
                        {
                            PRI_oPosDisplay = PosDisplay.Implicit;
                            sLocal = "Position (Implied)";
                            break;
                        }

                        PRI_oPosDisplay = PosDisplay.Explicit;
                        sLocal = "Position";
                        break;
                }

                // sLocal is set by both switch branches. A PRI_oPosDisplay outside those two
                // values would leave it empty before localization.
                PRI_oLblPositionC.Text = Localized.GetValue(sLocal);

                if (!MainFrame.IsEmpty(PRI_sAccKey)
                    && !MainFrame.IsEmpty(PRI_sToken))
                {
                    // The store key is the account key followed by the token. For example, "A1"
                    // and "T9" give "A1T9".
                    sId = PRI_sAccKey + PRI_sToken;

                    if (AppMain.PUB_oPositionStore.Contains(sId, out oPosition))
                    {
                        SetPosition(oPosition);
                    }
                    else
                    {
                        // An empty account key or token, or a key missing from the position store,
                        // shows the not-available state.
                        SetPositionNotAvailable();
                    }
                }
                else
                {
                    SetPositionNotAvailable();
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// A click on the position label rotates between explicit and implied display.
        /// </summary>
        void LblPosClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                SetPosDisplay(true);
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Removes one origin id from the pending set. The timer is turned off only when that id
        /// was present and the set is now empty; an unknown id leaves the timer alone.
        /// </summary>
        void ResetRevPos(string sOrigin)
        {
            try
            {
                if (PRI_sLastRevPosId.Remove(sOrigin)
                  && PRI_sLastRevPosId.Count == 0)
                {
                    PRI_oTmRevPos.Enabled = false;
                }
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Drops every pending id and stops the timer, whatever the set held.
        /// </summary>
        void ResetRevPos()
        {
            try
            {
                PRI_sLastRevPosId.Clear();
                PRI_oTmRevPos.Enabled = false;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Each tick clears all pending ids at once, so any id not removed earlier is dropped after
        /// one timer interval.
        /// </summary>
        void TmRevPosTick(object oSender, EventArgs oArgs)
        {
            try
            {
                ResetRevPos();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Each tick of the semi-static timer calls FluctuateLadder.
        /// </summary>
        void TmSemiStaticTick(object oSender, EventArgs oArgs)
        {
            try
            {
                FluctuateLadder();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        #region save buttons

        /// <summary>
        /// Returns a new list copied from PRI_oBnOperations, so a caller changing it leaves the
        /// form's buttons untouched. On an error it logs and returns null, so callers must allow
        /// for null.
        /// </summary>
        public List<string> GetButtons()
        {
            try
            {
                List<string> Buttons = new List<string>();

                for (int i = 0; i < PRI_oBnOperations.Count; i++)
                {
                    Buttons.Add(PRI_oBnOperations[i]);
                }

                return Buttons;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
                return null;
            }
        }

        /// <summary>
        /// Copies the same entries into a non-generic ArrayList. Like GetButtons, it returns null
        /// on an error.
        /// </summary>
        public System.Collections.ArrayList GetSvButtons()
        {
            try
            {
                System.Collections.ArrayList Buttons = new System.Collections.ArrayList();

                for (int i = 0; i < PRI_oBnOperations.Count; i++)
                {
                    Buttons.Add(PRI_oBnOperations[i]);
                }

                return Buttons;
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
                return null;
            }
        }
        #endregion

        void EnDisMoreButtons()
        {

        }

        /// <summary>
        /// The menu item and EnDisHideTop flip the same flag, and the check mark is set inside that
        /// method.
        /// </summary>
        void MnuHideTopClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisHideTop();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }

        /// <summary>
        /// Shares EnDisHideButtons with the tradebar label, so the menu and the label stay in step.
        /// </summary>
        void MnuHideButtonsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisHideButtons();
            }
            catch (Exception Ex_Err)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex_Err);
            }
        }
    }
}
