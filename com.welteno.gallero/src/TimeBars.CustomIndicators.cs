/*
 * Adds custom indicator series (VWAP, bid and ask volume, and the CI_DONCHI_HI and CI_DONCHI_LO
 * high/low channel pair) to the StockChartX chart and supplies their values when the chart raises
 * its need-data event. Values come from the bar list PRI_oData and are cached per series in
 * PRI_oProcessedTill, so each request only computes bars not yet sent. Incoming OMNM messages
 * arrive through WndProc as GCHandles and are sent to handlers. Those handlers merge bars into
 * lists through UpdateList before the chart is edited, react to end-of-bar markers, record session
 * times per key in PRI_oSSMInfo, and write indicator values to chart lines by record. Every
 * handler logs exceptions rather than letting them escape.
 */
using System;
using System.Drawing;
using System.Data;
using System.Management;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using com.prideren.omne;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren;
using AxSTOCKCHARTXLib;
using STOCKCHARTXLib;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        #region Custom Indicators

        /// <summary>
        /// Adds one ciCustom series on the price panel (panel 0) and stores its generated name in
        /// PRI_sLastCI. Integer property 2 is set to 20 here; the same property index is the one
        /// Ch_CustomIndicatorNeedData reads as the period for the channel series.
        /// </summary>
        private void AddCI_Donchi()
        {
            try
            {
                int iPanel = 0;
                // GetNextSeriesName is given the CI_DONCHI prefix, and the name it returns is what
                // the chart and the other methods use as the key for this series.
                PRI_sLastCI = GetNextSeriesName(CI_DONCHI);
                PRI_oChart.AddIndicatorSeries(Indicator.ciCustom, PRI_sLastCI, iPanel, true);

                PRI_oChart.set_IndPropInt(PRI_sLastCI, 2, 20);
                PRI_oChart.Update();
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Adds a volume series named from sName on the given panel and remembers it in PRI_oCIVol.
        /// Its values are filled later by Ch_CustomIndicatorNeedData, which picks the bid or ask
        /// getter by the name prefix.
        /// </summary>
        private void AddCI_Vol(string sName, int iPanel)
        {
            try
            {
                string sTemp = GetNextSeriesName(sName);
                PRI_oChart.AddIndicatorSeries(Indicator.ciCustomNoStretch, sTemp, iPanel, false);
                // String property 1 is set to the VOLUME constant; the series value getters do not
                // read it, so it only tags the series for other code.
                PRI_oChart.set_IndPropStr(sTemp, 1, VOLUME);
                // Clearing the whole cache makes the next need-data event recompute every custom
                // series from bar 0, not only the new one.
                PRI_oProcessedTill.Clear();
                PRI_oChart.Update();

                // Only the exact name "Bid Volume" gets the RGB (0, 128, 255) colour; any other
                // name keeps the chart default.
                if (sName == "Bid Volume")
                {
                    PRI_oChart.set_SeriesColor(sTemp, ColorTranslator.ToOle(Color.FromArgb(0, 128, 255)));
                }

                PRI_oCIVol.Add(sTemp);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Builds a high and a low channel series linked to an existing average series sCI_Avg.
        /// Both take their starting period from the average's integer property 2, and both store
        /// the average's name in string property 3. Ch_CustomIndicatorNeedData later follows that
        /// link to read the period again, so changing the average's period also changes the channel
        /// width.
        /// </summary>
        private void AddCI_Donchi2(string sCI_Avg)
        {
            try
            {
                int iPanel = 0;
                string sHigh = "", sLow = "";
                sHigh = GetNextSeriesName(CI_DONCHI_HI);
                sLow = GetNextSeriesName(CI_DONCHI_LO);

                // Integer property 2 of the average series is taken as its period; the same value
                // seeds the dialog period of both new series.
                short iValue = PRI_oChart.get_IndPropInt(sCI_Avg, 2);
                PRI_oChart.AddIndicatorSeries(Indicator.ciCustomNoStretch, sHigh, iPanel, false);
                PRI_oChart.AddCustomIndDlgIndPropInt(sHigh, ParamType.paramPeriod, iValue);
                PRI_oChart.AddCustomIndDlgIndPropStr(sHigh, ParamType.paramSeries, sCI_Avg);
                PRI_oChart.set_IndPropStr(sHigh, 1, HIGH);
                // Property 3 holds the source series name; the need-data handler calls
                // get_IndPropStr(name, 3) to find where to read the period.
                PRI_oChart.set_IndPropStr(sHigh, 3, sCI_Avg);

                PRI_oChart.AddIndicatorSeries(Indicator.ciCustomNoStretch, sLow, iPanel, false);
                PRI_oChart.AddCustomIndDlgIndPropInt(sLow, ParamType.paramPeriod, iValue);
                PRI_oChart.AddCustomIndDlgIndPropStr(sLow, ParamType.paramSeries, sCI_Avg);
                PRI_oChart.set_IndPropStr(sLow, 1, LOW);
                PRI_oChart.set_IndPropStr(sLow, 3, sCI_Avg);

                // The cache is cleared before Update so the two new series, and every other custom
                // series, get fully recomputed values on the next request.
                PRI_oProcessedTill.Clear();
                PRI_oChart.Update();
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Adds a VWAP series on panel 0 and records its name in PRI_oCIVWAP; its values are the
        /// per-bar VWAP figures stored in PRI_oData.
        /// </summary>
        private void AddCI_VWAP()
        {
            try
            {
                string sTemp;
                int iPanel = 0;
                sTemp = GetNextSeriesName(CI_VWAP);
                PRI_oChart.AddIndicatorSeries(Indicator.ciCustomNoStretch, sTemp, iPanel, false);
                // String property 1 is set to the TRADE constant; GetValueCI_VWAP does not read
                // it.
                PRI_oChart.set_IndPropStr(sTemp, 1, TRADE);
                PRI_oProcessedTill.Clear();
                PRI_oChart.Update();
                // The colour is set after Update, with ARGB alpha 255 and RGB (128, 128, 255).
                PRI_oChart.set_SeriesColor(sTemp, ColorTranslator.ToOle(Color.FromArgb(255, 128, 128, 255)));
                PRI_oCIVWAP.Add(sTemp);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Only raises PRI_bResetProcessedIndex; the PRI_oProcessedTill cache itself is left
        /// unchanged by this method.
        /// </summary>
        public void ResetProcessedTillIndex()
        {
            PRI_bResetProcessedIndex = true;
        }

        /// <summary>
        /// Chart callback that supplies data for one custom series, named by oArgs.indicatorName.
        /// PRI_oProcessedTill keeps, per series, the full array of values already handed to the
        /// chart. If that array already covers RecordCount it is sent again unchanged. Otherwise
        /// only the missing tail is computed and sent, then appended to the cache. For example,
        /// with 100 cached values and 103 records, indexes 100, 101 and 102 are computed and the
        /// cache grows to 103.
        /// </summary>
        private void Ch_CustomIndicatorNeedData(object oSender, _DStockChartXEvents_CustomIndicatorNeedDataEvent oArgs)
        {
            try
            {
                double[] dDatesTemp;
                double[] dValuesNew;
                int iRecordCount = 0;
                int iNewPoints;
                bool bShiftArray = true;
                int iPeriod = 0;
                int iTemp = 0;
                string sSeriesName = "";

                sSeriesName = oArgs.indicatorName;
                iRecordCount = PRI_oChart.RecordCount;

                // Values are read from PRI_oData by chart record index, so nothing is produced
                // until the bar list holds at least as many bars as the chart has records.
                if (PRI_oData.Count < iRecordCount)
                {
                    return;
                }

                // Get processed values
                bool bValuesFound = PRI_oProcessedTill.TryGetValue(sSeriesName, out dDatesTemp);
                // When no entry exists, iTemp stays 0 and every record is computed.
                if (bValuesFound == true)
                {
                    iTemp = dDatesTemp.Length;
                    // A cache at least as long as the chart is resent whole with shift false, so
                    // the chart gets a complete array without recomputation.
                    if (iTemp >= iRecordCount)
                    {
                        PRI_oChart.SetCustomIndicatorData(sSeriesName, dDatesTemp, false);
                        return;
                    }
                }

                // With no cached prefix the computed array covers every record, so it is sent with
                // shift false; a non-empty cache means only new points are passed, with shift
                // true.
                if (iTemp == 0)
                {
                    bShiftArray = false;
                }

                // iNewPoints is the count of records past the cached prefix, and loop index i maps
                // to record iTemp + i.
                iNewPoints = iRecordCount - iTemp;
                dValuesNew = new double[iNewPoints];
                if (sSeriesName.StartsWith(CI_VWAP))
                {
                    for (int i = 0; i < iNewPoints; i++)
                    {
                        dValuesNew[i] = GetValueCI_VWAP(iTemp + i);
                    }
                    PRI_oChart.SetCustomIndicatorData(sSeriesName, dValuesNew, bShiftArray);
                }
                else if (sSeriesName.StartsWith("Bid Volume"))
                {
                    for (int i = 0; i < iNewPoints; i++)
                    {
                        dValuesNew[i] = GetValueCI_BidVol(iTemp + i);
                    }
                    PRI_oChart.SetCustomIndicatorData(sSeriesName, dValuesNew, bShiftArray);
                }
                else if (sSeriesName.StartsWith("Ask Volume"))
                {
                    for (int i = 0; i < iNewPoints; i++)
                    {
                        dValuesNew[i] = GetValueCI_AskVol(iTemp + i);
                    }
                    PRI_oChart.SetCustomIndicatorData(sSeriesName, dValuesNew, bShiftArray);
                }
                else if (sSeriesName.StartsWith(CI_DONCHI_HI))
                {
                    // The period comes first from the linked average series (string property 3
                    // names it, integer property 2 of that series is its period). If that gives
                    // zero or less, the series' own property 2 is used.
                    iPeriod = PRI_oChart.get_IndPropInt(PRI_oChart.get_IndPropStr(sSeriesName, 3), 2);
                    if (iPeriod <= 0)
                    {
                        iPeriod = PRI_oChart.get_IndPropInt(sSeriesName, 2);
                    }
                    // A zero period returns before any data is sent and before the cache is
                    // touched, so the next request retries from the same point.
                    if (iPeriod == 0)
                    {
                        return;
                    }
                    for (int i = 0; i < iNewPoints; i++)
                    {
                        dValuesNew[i] = GetValueDonchiHi(iTemp + i, iPeriod);
                    }
                    PRI_oChart.SetCustomIndicatorData(sSeriesName, dValuesNew, bShiftArray);
                }
                else if (sSeriesName.StartsWith(CI_DONCHI_LO))
                {
                    iPeriod = PRI_oChart.get_IndPropInt(PRI_oChart.get_IndPropStr(sSeriesName, 3), 2);
                    if (iPeriod <= 0)
                    {
                        iPeriod = PRI_oChart.get_IndPropInt(sSeriesName, 2);
                    }
                    if (iPeriod == 0)
                    {
                        return;
                    }
                    for (int i = 0; i < iNewPoints; i++)
                    {
                        dValuesNew[i] = GetValueDonchiLo(iTemp + i, iPeriod);
                    }
                    PRI_oChart.SetCustomIndicatorData(sSeriesName, dValuesNew, bShiftArray);
                }

                // With a cached prefix the new values are appended to it: the array is enlarged by
                // the new count and the new values are copied into the freed tail. Without one,
                // the new array becomes the cache entry.
                if (bShiftArray)
                {
                    System.Array.Resize<double>(ref dDatesTemp, dDatesTemp.Length + dValuesNew.Length);
                    System.Array.Copy(dValuesNew, 0, dDatesTemp, dDatesTemp.Length - dValuesNew.Length, dValuesNew.Length);
                    PRI_oProcessedTill[sSeriesName] = dDatesTemp;
                }
                else
                {
                    PRI_oProcessedTill[sSeriesName] = dValuesNew;
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Computes both channel bounds in one pass over the same window that GetValueDonchiHi and
        /// GetValueDonchiLo use: the iPeriod bars just before iCurrIndex. Either bound is
        /// NULL_VALUE when the window would start before bar 0 or an exception occurs.
        /// </summary>
        private void GetValueDonchi(int iCurrIndex, int iPeriod, out double dHigh, out double dLow)
        {
            try
            {
                // For iCurrIndex 25 and iPeriod 20, iStart is 5 and bars 5 through 24 are scanned;
                // the bar at iCurrIndex itself is not included.
                int iStart = iCurrIndex - iPeriod;
                if (iStart < 0)
                {
                    dHigh = NULL_VALUE;
                    dLow = NULL_VALUE;
                    return;
                }

                dHigh = PRI_oData[iStart].HighPrice;
                dLow = PRI_oData[iStart].LowPrice;

                double dValHigh, dValLow;
                // The first window bar seeds both extremes, so the loop starts at i = 2 and reads
                // index iStart + i - 1, which is iStart + 1 up to iStart + iPeriod - 1.
                for (int i = 2; i <= iPeriod; i++)
                {
                    dValHigh = PRI_oData[iStart + i - 1].HighPrice;
                    dValLow = PRI_oData[iStart + i - 1].LowPrice;
                    if (dValHigh > dHigh)
                    {
                        dHigh = dValHigh;
                    }
                    if (dValLow < dLow)
                    {
                        dLow = dValLow;
                    }
                }
            }
            catch (Exception eX)
            {
                dHigh = NULL_VALUE;
                dLow = NULL_VALUE;
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Returns the stored VWAP of bar iCurrIndex, or NULL_VALUE when the index is outside
        /// PRI_oData.
        /// </summary>
        private double GetValueCI_VWAP(int iCurrIndex)
        {
            try
            {
                if (iCurrIndex < 0 || iCurrIndex >= PRI_oData.Count)
                {
                    return NULL_VALUE;
                }
                // A stored VWAP of exactly zero is treated as no value, so the chart shows a gap
                // instead of a drop to zero.
                if (PRI_oData[iCurrIndex].VWAP == 0)
                {
                    return NULL_VALUE;
                }
                else
                {
                    return PRI_oData[iCurrIndex].VWAP;
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return NULL_VALUE;
            }
        }

        /// <summary>
        /// Same scheme as GetValueCI_VWAP for BidVolume: an out-of-range index or a zero volume
        /// gives NULL_VALUE.
        /// </summary>
        private double GetValueCI_BidVol(int iCurrIndex)
        {
            try
            {
                if (iCurrIndex < 0 || iCurrIndex >= PRI_oData.Count)
                {
                    return NULL_VALUE;
                }
                if (PRI_oData[iCurrIndex].BidVolume == 0)
                {
                    return NULL_VALUE;
                }
                else
                {
                    return PRI_oData[iCurrIndex].BidVolume;
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return NULL_VALUE;
            }
        }

        /// <summary>
        /// Same scheme for AskVolume: an out-of-range index or a zero volume gives NULL_VALUE.
        /// </summary>
        private double GetValueCI_AskVol(int iCurrIndex)
        {
            try
            {
                if (iCurrIndex < 0 || iCurrIndex >= PRI_oData.Count)
                {
                    return NULL_VALUE;
                }
                if (PRI_oData[iCurrIndex].AskVolume == 0)
                {
                    return NULL_VALUE;
                }
                else
                {
                    return PRI_oData[iCurrIndex].AskVolume;
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return NULL_VALUE;
            }
        }

        /// <summary>
        /// Highest HighPrice over the iPeriod bars ending just before iCurrIndex. Bars whose window
        /// would start before index 0 get NULL_VALUE, so the first iPeriod bars of the series are
        /// blank.
        /// </summary>
        private double GetValueDonchiHi(int iCurrIndex, int iPeriod)
        {
            try
            {
                int iStart = iCurrIndex - iPeriod;
                if (iStart < 0)
                {
                    return NULL_VALUE;
                }
                double dHigh = PRI_oData[iStart].HighPrice;

                double dVal;
                // Worked case: iCurrIndex 3, iPeriod 3 gives iStart 0; bar 0 seeds dHigh and the
                // loop reads bars 1 and 2.
                for (int i = 2; i <= iPeriod; i++)
                {
                    dVal = PRI_oData[iStart + i - 1].HighPrice;
                    if (dVal > dHigh)
                    {
                        dHigh = dVal;
                    }
                }
                return dHigh;
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return NULL_VALUE;
            }
        }

        /// <summary>
        /// Lowest LowPrice over the same window as GetValueDonchiHi, with the same NULL_VALUE rule
        /// for the first iPeriod bars and for exceptions.
        /// </summary>
        private double GetValueDonchiLo(int iCurrIndex, int iPeriod)
        {
            try
            {
                int iStart = iCurrIndex - iPeriod;
                if (iStart < 0)
                {
                    return NULL_VALUE;
                }
                double dLow = PRI_oData[iStart].LowPrice;

                double dVal;
                for (int i = 2; i <= iPeriod; i++)
                {
                    dVal = PRI_oData[iStart + i - 1].LowPrice;
                    if (dVal < dLow)
                    {
                        dLow = dVal;
                    }
                }
                return dLow;
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return NULL_VALUE;
            }
        }

        /// <summary>
        /// Minimum of a chart series sSeries over iPeriod values read by PRI_oChart.GetValue, not
        /// from PRI_oData.
        /// </summary>
        private double GetValueLow(string sSeries, int iCurrIndex, int iPeriod)
        {
            try
            {
                int iStart = 0;
                double dVal;
                double dMin = double.MaxValue;
                // Unlike the channel getters, this window runs from iStart + 1 to iStart +
                // iPeriod, that is iCurrIndex - iPeriod + 1 through iCurrIndex, so it includes
                // iCurrIndex. For iCurrIndex 10 and iPeriod 3 it reads 8, 9 and 10.
                iStart = iCurrIndex - iPeriod;
                if (iStart < 0)
                {
                    return NULL_VALUE;
                }

                for (int i = 1; i <= iPeriod; i++)
                {
                    dVal = PRI_oChart.GetValue(sSeries, iStart + i);
                    if (dVal < dMin)
                    {
                        dMin = dVal;
                    }
                }

                // dMin stays at double.MaxValue only when no read value was smaller, for example
                // when iPeriod is 0 and the loop does not run; that case returns NULL_VALUE.
                if (dMin == double.MaxValue)
                {
                    return NULL_VALUE;
                }
                return dMin;
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return NULL_VALUE;
            }
        }

        /// <summary>
        /// Menu handler that creates a new chart panel holding a ciCustomNoStretch series,
        /// registers four dialog parameters for it and fills it with a fixed ten-value array.
        /// </summary>
        private void MnuCustomIndicatorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                int iPanel = 0;
                string sSeries = "";
                long lCount = 0;
                Indicator iType = Indicator.ciCustomNoStretch;

                iPanel = PRI_oChart.AddChartPanel();
                sSeries = "Custom indicator";
                // The name gets a number once one or more indicators of this type exist; with two
                // already present lCount is 3 and the series is "Custom indicator 3".
                lCount = PRI_oChart.GetIndicatorCountByType(iType) + 1;
                if (lCount > 1)
                {
                    sSeries = sSeries + " " + lCount;
                }
                PRI_oChart.AddIndicatorSeries(iType, sSeries, iPanel, true);
                // Dialog parameters registered: period 10, index 12, an empty source series name
                // and a gap of 16.
                PRI_oChart.AddCustomIndDlgIndPropInt(sSeries, ParamType.paramPeriod, 10);
                PRI_oChart.AddCustomIndDlgIndPropInt(sSeries, ParamType.paramIndex, 12);
                PRI_oChart.AddCustomIndDlgIndPropStr(sSeries, ParamType.paramSeries, "");
                PRI_oChart.AddCustomIndDlgIndPropDbl(sSeries, ParamType.paramGap, 16);

                // Fixed values, one per chart record from the first; the leading NULL_VALUE leaves
                // the first record empty.
                double[] dDates = { NULL_VALUE,
                            10.5,
                            2,
                            55.5,
                            2.5,
                            3,
                            3.9,
                            56.4,
                            42.5,
                            8.5
                        };

                // This inner catch turns a failure while setting data or redrawing into a user
                // message; failures earlier in the method reach the outer catch and are only
                // logged.
                try
                {
                    PRI_oChart.SetCustomIndicatorData(sSeries, dDates, false);
                    doUpdateChart(false);
                }
                catch
                {
                    AppMain.pMessage("Could not add indicator - may have been added already");
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        #endregion

        /// <summary>
        /// Runs when the user finishes a drawing. Channels and lines whose names end in " Solid"
        /// get a solid fill kept behind other objects, and retracements go to oRet_OnOKClick with
        /// PRI_oRetracement. In every case the drawing flag is cleared and the chart is refreshed.
        /// </summary>
        private void Ch_UserDrawingComplete(object oSender, _DStockChartXEvents_UserDrawingCompleteEvent oArgs)
        {
            try
            {
                string sExtn = " Solid";
                if (oArgs.studyType == StudyType.Channel || oArgs.studyType == StudyType.Line)
                {
                    if (oArgs.name.EndsWith(sExtn))
                    {
                        PRI_oChart.set_ObjectFillStyle(oArgs.name, ObjectType.objChannelInsideArea, FillStyle.fsSolidColor);
                        PRI_oChart.set_ObjectZOrder(oArgs.name, ObjectType.objChannelInsideArea, ZOrder.zAlwaysBack);
                    }
                }
                else if (oArgs.studyType == StudyType.Retracement)
                {
                    oRet_OnOKClick(oArgs.name, PRI_oRetracement);
                }
                // The flag is cleared for every study type, including types with no special
                // handling above.
                PRI_bUserDrawing = false;
                doUpdateChartAfterEditComplete();
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        #region Incoming Data Handlers

        /// <summary>
        /// Handles an end-of-bar marker message and starts a new bar only when the marker time
        /// lands on the chart interval. Two string comparisons drop repeats: one against the raw
        /// marker text and one against the formatted bar time in PRI_sLastBarMarker. HandleData
        /// also writes PRI_sLastBarMarker, so a time it has already stored does not start a bar
        /// here.
        /// </summary>
        private void EndOfTimeBarMarker(OMNM oMnm)
        {
            try
            {
                if (!IsValidBar(oMnm))
                {
                    return;
                }

                // Field 19100 carries the marker text; the same text arriving twice in a row
                // returns here without further work.
                string sNextMarker = oMnm.OMgetDataString(19100, 0);
                if (PRI_sLastEndMarker == sNextMarker)
                {
                    return;
                }
                PRI_sLastEndMarker = sNextMarker;

                bool bTreatAsNewPropBar;
                DateTime oTest = AppMain.GetPureDateTimeFromBOE(sNextMarker);
                // The time of day is taken in whole seconds or whole minutes, depending on
                // PRI_bSecond, and must be an exact multiple of PRI_iInterval. With 5-minute bars,
                // 10:35 gives 635 % 5 = 0 and starts a bar, while 10:37 gives 637 % 5 = 2 and is
                // ignored.
                if (PRI_bSecond == true)
                {
                    bTreatAsNewPropBar = ((int)oTest.TimeOfDay.TotalSeconds % PRI_iInterval) == 0;
                }
                else
                {
                    bTreatAsNewPropBar = ((int)oTest.TimeOfDay.TotalMinutes % PRI_iInterval) == 0;
                }

                string sMarkerTemp;
                if (bTreatAsNewPropBar == true)
                {
                    sMarkerTemp = oTest.ToString();
                    if (PRI_sLastBarMarker != sMarkerTemp)
                    {
                        PRI_sLastBarMarker = sMarkerTemp;
                        HandleEOTData(oTest);
                        // Counting in PRI_oPriceInfo restarts only after HandleEOTData has run for
                        // the new bar.
                        PRI_oPriceInfo.RestartCounting();
                    }
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Dispatches window messages. A left click in a child control can move focus away from the
        /// active control. Four custom message numbers each carry a GCHandle to an OMNM in LParam
        /// and go to their own handler without calling base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case 0x210: // WM_PARENTNOTIFY
                        if (oMsg.WParam.ToInt32() == 0x201) // WM_LBUTTONDOWN
                        {
                            DisableOneClick();

                            // If the click landed outside the focused control, focus moves to
                            // PRI_oLblDesc, so that control loses focus.
                            Control oActiveControl = ActiveControl;
                            if (oActiveControl != null)
                            {
                                if (!oActiveControl.ClientRectangle.Contains(oActiveControl.PointToClient(Control.MousePosition)))
                                {
                                    ActiveControl = PRI_oLblDesc;
                                }
                            }
                        }
                        break;
                    case 1040:
                        // The handle is converted back from LParam and its Target read before
                        // Free. Each handle is freed here exactly once, so the sender must
                        // allocate a new handle for every message.
                        GCHandle hOMNM = (GCHandle)oMsg.LParam;
                        OMNM omnm = (OMNM)hOMNM.Target;
                        hOMNM.Free();

                        HandleRRData(omnm);
                        // Returning skips base.WndProc for messages this class has consumed; every
                        // other message falls through to the base call below.
                        return;

                    case 1048:
                        GCHandle hhh = (GCHandle)oMsg.LParam;
                        OMNM oHhh = (OMNM)hhh.Target;
                        hhh.Free();

                        HandleIndRRData(oHhh);
                        return;

                    case 1049:
                        GCHandle rrdOrder = (GCHandle)oMsg.LParam;
                        OMNM omnmrrdOrder = (OMNM)rrdOrder.Target;
                        rrdOrder.Free();

                        HandleRRRData(omnmrrdOrder);
                        return;

                    case 1064:
                        GCHandle implieddata = (GCHandle)oMsg.LParam;
                        OMNM oMnmData = (OMNM)implieddata.Target;
                        implieddata.Free();

                        HandleRRRDataST(oMnmData);
                        return;

                }

                base.WndProc(ref oMsg);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Looks up a product record by key and, for records marked Popular, stores a session range
        /// in PRI_oSSMInfo. Fields 5 and 6 give start and end in minutes, and field 4 gives the
        /// time zone id. Any failed lookup or parse returns without adding anything.
        /// </summary>
        private void TryPopulateTimeZone(string sKey)
        {
            try
            {
                string sTemp;
                int iStartTemp, iEndTemp;
                string sTimeZone;
                TimeZoneInfo oTimeZone;
                SSMInfo oSSM;
                int iStart, iEnd;
                ProductRecord oRec;

                bool bFound = AppMain.PUB_oProductStore.Contains(sKey, out oRec);
                if (!bFound)
                {
                    return;
                }

                if (!oRec.Popular)
                {
                    return;
                }

                // A non-numeric start or end field stops here, so a record is stored only when
                // both values parse.
                sTemp = oRec.Get(5);
                if (!int.TryParse(sTemp, out iStartTemp))
                {
                    return;
                }

                sTemp = oRec.Get(6);
                if (!int.TryParse(sTemp, out iEndTemp))
                {
                    return;
                }

                sTimeZone = oRec.Get(4);
                // An unknown zone id makes FindSystemTimeZoneById throw, which lands in the catch
                // below: the error is logged and no entry is added.
                oTimeZone = TimeZoneInfo.FindSystemTimeZoneById(sTimeZone);
                if (oTimeZone == null)
                {
                    return;
                }

                // Minutes are turned into seconds before GetSecondsFromMidnight is called with the
                // zone; a start field of 570 is passed as 34200.
                iStart = GetSecondsFromMidnight(iStartTemp * 60, oTimeZone);
                iEnd = GetSecondsFromMidnight(iEndTemp * 60, oTimeZone);

                // An entry that already exists for the key is kept, so the first range stored for
                // a key wins.
                if (!PRI_oSSMInfo.Contains(sKey))
                {
                    oSSM = new SSMInfo();
                    oSSM.sKey = sKey;
                    oSSM.sTimeZone = sTimeZone;
                    oSSM.iStartSSM = iStart;
                    oSSM.iEndSSM = iEnd;
                    PRI_oSSMInfo.Add(oSSM);
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Reads session start and end minutes and a time zone id from message fields 54680, 54681
        /// and 54682. It stores them under a key built from fields 10101 and 749 in the same way as
        /// TryPopulateTimeZone. It may then apply them once as the chart's time filter, depending
        /// on the override, once-only and disable flags.
        /// </summary>
        private void HandleTimeZone(OMNM oMnm)
        {
            try
            {
                string sTemp;
                int iStartTemp, iEndTemp;

                sTemp = oMnm.OMgetDataString(54680, 0);
                if (!int.TryParse(sTemp, out iStartTemp))
                {
                    return;
                }

                sTemp = oMnm.OMgetDataString(54681, 0);
                if (!int.TryParse(sTemp, out iEndTemp))
                {
                    return;
                }

                string sTimeZone = oMnm.OMgetDataString(54682, 0);
                TimeZoneInfo oTimeZone;
                oTimeZone = TimeZoneInfo.FindSystemTimeZoneById(sTimeZone);
                if (oTimeZone == null)
                {
                    return;
                }

                int iStart = GetSecondsFromMidnight(iStartTemp * 60, oTimeZone);
                int iEnd = GetSecondsFromMidnight(iEndTemp * 60, oTimeZone);
                string sKey;

                // The key is produced by AppMain.generateToken from the two message fields, so
                // lookups elsewhere must build it the same way.
                sKey = AppMain.generateToken(oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(749, 0));

                if (!PRI_oSSMInfo.Contains(sKey))
                {
                    SSMInfo oSSM;
                    oSSM = new SSMInfo();
                    oSSM.sKey = sKey;
                    oSSM.sTimeZone = sTimeZone;
                    oSSM.iStartSSM = iStart;
                    oSSM.iEndSSM = iEnd;
                    PRI_oSSMInfo.Add(oSSM);
                }

                // The override flag skips a single application and clears itself. It returns
                // before PRI_bResetTimeOnce is set, so the next message can still apply its range.
                if (PRI_bOverrideTimeFilter == true)
                {
                    PRI_bOverrideTimeFilter = false;
                    return;
                }

                // Only the first message that reaches this point applies its range; every later
                // one returns here.
                if (!PRI_bResetTimeOnce)
                {
                    PRI_bResetTimeOnce = true;
                }
                else
                {
                    return;
                }

                // Even when disabled, the session has already been recorded in PRI_oSSMInfo and
                // the once-only flag is already used up.
                if (PRI_bDisableResetTime)
                {
                    return;
                }

                PRI_iSecondsFrom = iStart;
                PRI_iSecondsTo = iEnd;

                // The filter checkbox is turned on only for TimeFrame charts that are not already
                // filtering; other chart types get the new range without the checkbox changing.
                if (!PRI_bFilterTime && PRI_oChartType == ChartType.TimeFrame)
                {
                    PRI_oTmFilter.PRI_oChkFilter.Checked = true;
                    PRI_bFilterTime = true;
                }
                // InitValidation runs before ApplyTimeFilter, so the filter is applied using
                // PRI_iSecondsFrom and PRI_iSecondsTo as just set.
                InitValidation();
                ApplyTimeFilter();
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Merges oData into oList by Ticks and reports the result: null means nothing was stored,
        /// false means a bar was appended or the trailing provisional bar was replaced, and true
        /// means an existing bar with equal Ticks was overwritten. With bPropBarPresent the last
        /// item is a provisional bar, so comparisons use the item before it and stores replace the
        /// last slot instead of appending.
        /// </summary>
        private bool? UpdateList(ref List<BarData> oList, ref BarData oData, bool bDoNotCheckTime = false, bool bPropBarPresent = false)
        {
            long iTicks;
            int iIndex;
            bool? boRet = null;

            try
            {
                // Null inputs give null, so callers treat them like a rejected bar.
                if (oList == null || oData == null)
                {
                    return boRet;
                }

                // The first bar is always accepted, whatever the flags.
                if (oList.Count == 0)
                {
                    oList.Add(oData);
                    return false;
                }

                if (bPropBarPresent == false)
                {
                    iIndex = oList.Count - 1;
                    iTicks = oList[iIndex].Ticks;
                }
                else
                {
                    // Compare against the last real bar, which sits just before the provisional
                    // one.
                    iIndex = oList.Count - 2;
                    if (iIndex >= 0 && iIndex < oList.Count)
                    {
                        iTicks = oList[iIndex].Ticks;
                    }
                    else
                    {
                        // A list holding only the provisional bar has nothing to compare with, so
                        // the new bar simply replaces it.
                        oList[oList.Count - 1] = oData;
                        return false;
                    }
                }

                // If delayed, just add or overwrite, do no checks
                if (PRI_bDelayed)
                {
                    // Either way the result is false: nothing counts as an overwrite while
                    // delayed.
                    if (bPropBarPresent == false)
                    {
                        oList.Add(oData);
                    }
                    else
                    {
                        oList[oList.Count - 1] = oData;
                    }
                    return false;
                }

                // Without time checks, a bar with equal or later Ticks is accepted as new or as a
                // provisional replacement, even on equal Ticks, and an earlier bar gives null.
                if (bDoNotCheckTime)
                {
                    if (iTicks <= oData.Ticks)
                    {
                        if (bPropBarPresent == false)
                        {
                            oList.Add(oData);
                        }
                        else
                        {
                            oList[oList.Count - 1] = oData;
                        }
                        return false;
                    }
                    return boRet;
                }

                // Equal Ticks overwrite the compared bar at iIndex. With a provisional bar present
                // this is the second-to-last slot, and the provisional bar stays at the end.
                if (iTicks == oData.Ticks)
                {
                    // overwrite
                    oList[iIndex] = oData;
                    return true;
                }
                else if (iTicks < oData.Ticks)
                {
                    // A later bar is appended, or replaces the provisional bar when one is
                    // present.
                    if (bPropBarPresent == false)
                    {
                        oList.Add(oData);
                    }
                    else
                    {
                        oList[oList.Count - 1] = oData;
                    }
                    return false;
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return false;
            }
            // Reached when oData is older than the compared bar: e.g. last Ticks 100 and new Ticks
            // 90 give null and the list is unchanged.
            return boRet;
        }

        /// <summary>
        /// Steps the iRecSim field through records 1 to RecordCount and wraps to 1; with 3 records
        /// successive calls return 1, 2, 3, 1. With no records it stores 1 and returns 0.
        /// </summary>
        private int GetSimRec()
        {
            iRecSim++;
            if (iRecSim > PRI_oChart.RecordCount)
            {
                iRecSim = 1;
            }

            if (iRecSim <= PRI_oChart.RecordCount)
            {
                return iRecSim;
            }
            return 0;
        }

        #endregion

        #region Indicator Related

        /// <summary>
        /// Builds or updates the value set for one indicator message, keyed by a minute marker
        /// taken from field 50100. Existing data for that marker is updated in place and
        /// bAlreadyExists is set; otherwise a new set is created. Only fields present in the
        /// message overwrite values, so partial updates keep earlier values. Returns null when
        /// field 50100 is missing or any step throws.
        /// </summary>
        Data<double, IndDataPos> ProcessIndData(Indicator3 oInd, OMNM oMnm, out bool bAlreadyExists)
        {
            bAlreadyExists = false;
            try
            {
                string sMarker;
                int iField;
                Data<double, IndDataPos> oData;

                if (oMnm.OMgetFieldCount(50100) > 0)
                {
                    sMarker = oMnm.OMgetDataString(50100, 0);
                    DateTime oTemp = AppMain.GetPureDateTimeFromBOE(sMarker);
                    // Seconds are dropped and one minute is added, so 10:34:27 becomes 10:35:00;
                    // the marker string must match those used by PRI_oRecordByMarker for chart
                    // edits to find a bar.
                    oTemp = oTemp.AddSeconds(-oTemp.Second);
                    oTemp = oTemp.AddMinutes(1);
                    sMarker = oTemp.ToString();
                }
                else
                {
                    return null;
                }

                if (oInd.IndHash.ContainsKey(sMarker))
                {
                    bAlreadyExists = true;
                    oData = oInd.IndHash[sMarker];
                }

                else
                {
                    oData = new Data<double, IndDataPos>();
                    oData.sMarker = sMarker;
                }

                // Position i in TRIND_FIELDS is the value slot i in oData; a field number of -1
                // leaves that slot untouched.
                for (int i = 0; i < TRIND_FIELDS.Length; i++)
                {
                    iField = TRIND_FIELDS[i];
                    if (iField != -1 && oMnm.OMgetFieldCount(iField) > 0)
                    {
                        oData[i] = GetField(oMnm, iField);
                    }
                }

                return oData;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the first value of a field with MainFrame.GetParsedDouble; any failure yields 0,
        /// not an exception.
        /// </summary>
        private double GetField(OMNM oMnm, int iField)
        {
            try
            {
                return MainFrame.GetParsedDouble(oMnm.OMgetDataString(iField, 0));
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// Entry for indicator messages. The symbol in field 10100 selects an Indicator3 that must
        /// already be added to the chart. The processed values are written onto the chart bar for
        /// their marker, kept in the indicator's list and hash, and then the chart and price panel
        /// are refreshed.
        /// </summary>
        private void HandleIndicator(OMNM oMnm)
        {
            try
            {

                if (oMnm.OMgetFieldCount(10100) == 0)
                {
                    return;
                }

                string sSymbol = oMnm.OMgetDataString(10100, 0);
                if (!PRI_oIndBySymbol.ContainsKey(sSymbol))
                {
                    return;
                }

                Indicator3 oInd = PRI_oIndBySymbol[sSymbol];
                if (oInd.IsAdded == false)
                {
                    return;
                }

                Data<double, IndDataPos> oData;
                bool bAlreadyExists;
                oData = ProcessIndData(oInd, oMnm, out bAlreadyExists);
                if (oData == null)
                {
                    return;
                }

                // The chart is edited before storage; when no bar yet exists for the marker, the
                // edit returns false and the values are only stored.
                EditIndicatorValueByRecord(oInd, oData);

                // The list gets each marker once, while the hash is always reassigned so it points
                // at the latest set.
                if (bAlreadyExists == false)
                {
                    oInd.IndData.Add(oData);
                }
                oInd.IndHash[oData.sMarker] = oData;

                doUpdateChart(true);
                UpdatePriceInfoForInd();
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Refreshes the FIRST and LAST price panels from records 1 and RecordCount. CURR is
        /// refreshed only when the current bar is the last real bar. While a provisional bar is on
        /// the chart, that last real bar is at RecordCount - 1, not RecordCount.
        /// </summary>
        private void UpdatePriceInfoForInd()
        {
            try
            {
                if (PRI_oChart.RecordCount > 0)
                {
                    PRI_oPriceInfo.PopulateValues(1, PRI_oPriceInfo.FIRST);
                    PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);

                    if (PRI_bPropAdded)
                    {
                        if (PRI_iCurrBar == PRI_oChart.RecordCount - 1)
                        {
                            PRI_oPriceInfo.PopulateValues(PRI_iCurrBar, PRI_oPriceInfo.CURR);
                        }
                    }
                    else
                    {
                        if (PRI_iCurrBar == PRI_oChart.RecordCount)
                        {
                            PRI_oPriceInfo.PopulateValues(PRI_iCurrBar, PRI_oPriceInfo.CURR);
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Reapplies stored indicator values for one marker across every added indicator that holds
        /// data for it; a null marker does nothing.
        /// </summary>
        void EditIndicatorValueByRecord(string sMarker)
        {
            try
            {
                if (sMarker == null)
                {
                    return;
                }

                Indicator3 oInf;
                for (int i = 0; i < PRI_oIndBySymbol.Count; i++)
                {
                    oInf = PRI_oIndBySymbol.Values[i];
                    if (oInf.IsAdded && oInf.IndHash.ContainsKey(sMarker))
                    {
                        EditIndicatorValueByRecord(oInf, oInf.IndHash[sMarker]);
                    }
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Finds the chart record for the data's marker and writes each value slot to its lines.
        /// TRIND_LINES and TRIND_FIELDS must be in the same order, since slot i of oData was filled
        /// from TRIND_FIELDS[i]. Returns false when no record exists for the marker.
        /// </summary>
        private bool EditIndicatorValueByRecord(Indicator3 oInd, Data<double, IndDataPos> oData)
        {
            try
            {
                if (!PRI_oRecordByMarker.ContainsKey(oData.sMarker))
                {
                    return false;
                }

                int iRecord = PRI_oRecordByMarker[oData.sMarker];
                string iIndex;
                for (int i = 0; i < TRIND_LINES.Length; i++)
                {
                    // Each TRIND_LINES entry is a key into oInd that returns the list of chart
                    // series names for that value; a null list is skipped by the callee.
                    iIndex = TRIND_LINES[i];
                    EditIndicatorValueByRecord(oInd[iIndex], iRecord, oData[i]);
                }
                return true;
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return true;
            }
        }

        /// <summary>
        /// Writes dValue at record iRecord into each named line. Lines listed in PRI_oInvLines
        /// receive the negated value, so 2.5 is stored as -2.5.
        /// </summary>
        private void EditIndicatorValueByRecord(List<string> oLines, int iRecord, double dValue)
        {
            try
            {
                if (oLines == null)
                {
                    return;
                }

                for (int i = 0; i < oLines.Count; i++)
                {
                    if (PRI_oInvLines.ContainsKey(oLines[i]))
                    {
                        PRI_oChart.EditValueByRecord(oLines[i], iRecord, -dValue);
                    }
                    else
                    {
                        PRI_oChart.EditValueByRecord(oLines[i], iRecord, dValue);
                    }
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        /// <summary>
        /// Same sign rule as the record editor, but appends a new point at dDate instead of editing
        /// an existing record.
        /// </summary>
        private void AppendIndicatorValue(List<string> oLines, double dDate, double dValue)
        {
            try
            {
                if (oLines == null)
                {
                    return;
                }

                for (int i = 0; i < oLines.Count; i++)
                {
                    if (PRI_oInvLines.ContainsKey(oLines[i]))
                    {
                        PRI_oChart.AppendValue(oLines[i], dDate, -dValue);
                    }
                    else
                    {
                        PRI_oChart.AppendValue(oLines[i], dDate, dValue);
                    }
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        #endregion

        /// <summary>
        /// Decides whether a bar message matches the chart's bar size. Daily charts accept all
        /// messages. Otherwise field 19200, when present, must equal SEC_BAR in second mode or
        /// MIN_BAR in minute mode. Messages without the field, and any exception, count as valid.
        /// </summary>
        private bool IsValidBar(OMNM oMnm)
        {
            try
            {
                if (PRI_bDaily)
                {
                    return true;
                }

                if (oMnm.OMgetFieldCount(19200) > 0)
                {
                    if (PRI_bSecond == true)
                    {
                        if (oMnm.OMgetDataString(19200, 0) == SEC_BAR)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (oMnm.OMgetDataString(19200, 0) == MIN_BAR)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return true;
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
                return true;
            }
        }

        /// <summary>
        /// Main handler for bar messages. Before the chart has loaded, bars are only collected in
        /// PRI_oCache. Afterwards each bar is first merged into PRI_oDataCpy, checked with
        /// CanAddToChart, and diverted to PRI_oBarCache in edit mode. Otherwise it is merged into
        /// PRI_oData and the chart is edited or extended to match, and the price panel is updated.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                if (!IsValidBar(oMnm))
                {
                    return;
                }

                BarData oData;
                if (PRI_bChartLoaded == false)
                {
                    oData = ProcessData(oMnm, false);
                    if (oData != null)
                    {
                        PRI_sLastBarMarker = oData.sTimebarMarker;
                        // The result is not checked here, so a bar that UpdateList rejects is
                        // dropped without notice.
                        UpdateList(ref PRI_oCache, ref oData);
                    }
                    return;
                }

                oData = ProcessData(oMnm, false);
                if (oData != null)
                {
                    PRI_sLastBarMarker = oData.sTimebarMarker;

                    bool bBarIsCurrent;
                    bool? bRet;
                    bRet = UpdateList(ref PRI_oDataCpy, ref oData);
                    // A null result means the bar is older than the copy list's last bar, and it
                    // is not passed any further.
                    if (bRet == null)
                    {
                        return;
                    }

                    if (CanAddToChart(oData) == false)
                    {
                        return;
                    }

                    PRI_bPropStart = true;

                    PRI_bEditPropBar = false;
                    PRI_bFakePropBar = false;
                    PRI_bNewPropBar = false;
                    // In edit mode bars are parked in PRI_oBarCache and the chart is left
                    // unchanged.
                    if (IsInEditMode())
                    {
                        UpdateList(ref PRI_oBarCache, ref oData);
                        return;
                    }

                    // Captured before the chart changes, so CURR is refreshed below only if the
                    // user was on the last record.
                    bBarIsCurrent = PRI_iCurrBar == PRI_oChart.RecordCount;
                    if (PRI_bPropAdded == true)
                    {
                        // With a provisional bar on the chart, true means the bar before it was
                        // overwritten and EditChart gets 1; false means the provisional bar was
                        // replaced and EditChart gets 0.
                        bRet = UpdateList(ref PRI_oData, ref oData, false, true);
                        if (bRet == true)
                        {
                            EditChart(oData, 1, true, true);
                        }
                        else if (bRet == false)
                        {
                            EditChart(oData, 0, true, true);
                        }
                        else
                        {
                            return;
                        }
                        // After this merge the provisional slot holds real data, so the flag is
                        // cleared and the next bar is merged normally.
                        PRI_bPropAdded = false;
                    }
                    else
                    {
                        bRet = UpdateList(ref PRI_oData, ref oData);
                        // Without a provisional bar, true edits the bar in place and false appends
                        // a new chart record via PopulateChart.
                        if (bRet == true)
                        {
                            EditChart(oData, 0, true, true);
                        }
                        else if (bRet == false)
                        {
                            PopulateChart(oData);
                        }
                        else
                        {
                            return;
                        }
                    }
                    // LAST always moves to the final record, and RLT is refreshed with -1.
                    PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
                    PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.RLT);
                    if (bBarIsCurrent)
                    {
                        PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.CURR);
                    }
                }
                else
                {
                    // A message without bar data that carries field 19111 only restarts the price
                    // counting.
                    if (oMnm.OMgetFieldCount(19111) > 0)
                    {
                        PRI_oPriceInfo.RestartCounting();
                    }
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }
    }
}
