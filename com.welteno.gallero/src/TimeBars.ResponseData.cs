/*
 * Turns incoming OMNM response messages into BarData bars and feeds them to the time-bar chart.
 * The Handle* methods call one of three parsers (ProcessData, ProcessRRRData or ProcessRRRDataST),
 * then add each bar to PRI_oDataCpy and, if CanAddToChart allows it, to PRI_oData. Both
 * ProcessRRR* parsers share PRI_iLastTicks and PRI_dInc, so repeated timestamps across them get
 * growing offsets. EditChart rewrites an existing chart record in place, and indicator points are
 * kept in IndHash keyed by the same timebar marker the bars carry. notify passes each new message
 * to the form's window through SendMessage, and the quantity box handlers log how the order
 * quantity was changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Reflection;

using System.Runtime.InteropServices;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

using Excel = Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// For each requested field, appends one point at the bar's jDate to that field's line
        /// list. It returns true only when the indicator has a data point for the bar's marker.
        /// Otherwise it appends placeholders and returns false. Every value in oFields must be a
        /// key of oLinesByField. A missing key throws, which is logged and returns false, possibly
        /// after earlier fields were already appended.
        /// </summary>
        private bool AppendIndicatorValues(Indicator3 oInd, BarData oBar, List<int> oFields, Dictionary<int, List<string>> oLinesByField)
        {
            try
            {
                int iField;

                if (oBar.sTimebarMarker == null || !oInd.IndHash.ContainsKey(oBar.sTimebarMarker))
                {
                    for (int i = 0; i < oFields.Count; i++)
                    {
                        AppendIndicatorValue(oLinesByField[oFields[i]], oBar.jDate, oFields[i] < 4 ? 0.0 : NULL_VALUE);
                    }

                    return false;
                }
                else
                {
                    var oDataPoint = oInd.IndHash[oBar.sTimebarMarker];
                        
                    for (int i = 0; i < oFields.Count; i++)
                    {
                        iField = oFields[i];

                        AppendIndicatorValue(oLinesByField[iField], oBar.jDate, oDataPoint[iField]);
                    }

                    return true;
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return false; }
        }

        /// <summary>
        /// Writes placeholder points for every line in TRIND_LINES at the bar's date. This fills
        /// the indicator series when the bar has no matching data.
        /// </summary>
        private void AppendIndicatorValuesAsNull(Indicator3 oInd, BarData oBar)
        {
            try
            {
                for (int i = 0; i < TRIND_LINES.Length; i++)
                {
                    // Here the 0.0 versus NULL_VALUE choice uses the position i in TRIND_LINES,
                    // not a field number, so the first four lines listed get 0.0.
                    AppendIndicatorValue(oInd[TRIND_LINES[i]], oBar.jDate, i < 4 ? 0.0 : NULL_VALUE);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        private void PopulateChart(BarData oBar)
        {
            try
            {
                // The visible range is read before AppendValue, so UpdateRecords receives the
                // range as it was before the new bar was added.
                int FirstVisibleRecord = PRI_oChart.FirstVisibleRecord;
                int LastVisibleRecord = PRI_oChart.LastVisibleRecord;

                AppendValue(oBar);

                // PRI_iCurrentBar becomes the count of chart-eligible bars after the append, which
                // is the one-based position of the bar just added.
                PRI_iCurrentBar = PRI_oData.Count;

                // With nothing visible, the -1 pair is passed instead of a real range.
                if (PRI_oChart.VisibleRecordCount > 0)
                    UpdateRecords(FirstVisibleRecord, LastVisibleRecord);
                else
                    UpdateRecords(-1.0, -1);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Overwrites the values of an existing chart record instead of appending one. Set
        /// bUpdateAfter to false to batch several edits and refresh once afterwards.
        /// </summary>
        private void EditChart(BarData oBar, int iRecordDelta = 0, bool bNewMessage = false, bool bUpdateAfter = true)
        {
            try
            {
                // Records count from the end. Delta 0 edits the last record and delta 1 the one
                // before it. For example, RecordCount 50 with delta 2 edits record 48. Records are
                // one-based here, so any result of 0 or less is ignored.
                int i = PRI_oChart.RecordCount - iRecordDelta;

                if (i <= 0) return;

                PRI_oChart.EditValueByRecord(OPEN, i, oBar.OpenPrice);
                PRI_oChart.EditValueByRecord(HIGH, i, oBar.HighPrice);

                // The HIGH2 and LOW2 series form a band PRI_iDTicks ticks outside the bar. For
                // example, 3 ticks with PRI_mQValue 0.25 put HIGH2 at high + 0.75 and LOW2 at low
                // - 0.75. When PRI_iDTicks is 0 those series are left untouched.
                if (PRI_iDTicks != 0)
                {
                    double dDTicks = PRI_iDTicks * (double)PRI_mQValue;

                    PRI_oChart.EditValueByRecord(HIGH2, i, oBar.HighPrice + dDTicks);
                    PRI_oChart.EditValueByRecord(LOW2, i, oBar.LowPrice - dDTicks);
                }

                PRI_oChart.EditValueByRecord(LOW, i, oBar.LowPrice);
                PRI_oChart.EditValueByRecord(CLOSE, i, oBar.ClosePrice);

                if (PRI_bVolTypeCon)
                    PRI_oChart.EditValueByRecord(VOLUME, i, oBar.ConVolume);
                else
                    PRI_oChart.EditValueByRecord(VOLUME, i, oBar.Volume);

                // Only the first VWAP series is compared with the bar. When it already holds the
                // bar's VWAP, no VWAP series is rewritten, so all of them are expected to carry
                // the same value.
                if (PRI_oCIVWAP.Count > 0 && PRI_oChart.GetValue(PRI_oCIVWAP[0], i) != oBar.VWAP)
                {
                    for (int j = 0; j < PRI_oCIVWAP.Count; j++)
                    {
                        PRI_oChart.EditValueByRecord(PRI_oCIVWAP[j], i, oBar.VWAP);
                    }
                }
                
                // Each volume series name starting with "Bid" takes BidVolume and every other name
                // takes AskVolume. The value goes into that series' PRI_oProcessedTill array at
                // slot i - 1. Series without an array, or whose array is shorter than i, are
                // skipped. For example, record 48 writes slot 47 only if the array has at least 48
                // entries.
                if (PRI_oCIVol.Count > 0)
                {
                    double[] daProcessedTill;

                    for (int j = 0; j < PRI_oCIVol.Count; j++)
                    {
                        if (PRI_oCIVol[j].StartsWith("Bid"))
                        {
                            if (PRI_oProcessedTill.TryGetValue(PRI_oCIVol[j], out daProcessedTill))
                            {
                                if (i <= daProcessedTill.Length)
                                    daProcessedTill[i - 1] = oBar.BidVolume;
                            }
                        }
                        else
                        {
                            if (PRI_oProcessedTill.TryGetValue(PRI_oCIVol[j], out daProcessedTill))
                            {
                                if (i <= daProcessedTill.Length)
                                    daProcessedTill[i - 1] = oBar.AskVolume;
                            }
                        }
                    }
                }

                // Empty bars are recolored light sky blue. Nothing here resets the color when a
                // bar is not empty.
                if (oBar.IsEmpty)
                {
                    PRI_oChart.set_BarColor(i, CLOSE, ColorTranslator.ToOle(Color.LightSkyBlue));
                }

                // Only the first record index seen for a marker is stored; later edits with the
                // same marker keep it. Indicator values are then refreshed by that marker, but
                // only when indicators exist.
                if (oBar.sTimebarMarker != null)
                {
                    if (!PRI_oRecordByMarker.ContainsKey(oBar.sTimebarMarker))
                        PRI_oRecordByMarker[oBar.sTimebarMarker] = i;

                    if (PRI_oIndBySymbol.Count > 0)
                        EditIndicatorValueByRecord(oBar.sTimebarMarker);
                }

                if (bUpdateAfter)
                    doUpdateChart(PRI_bFakePropBar);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Stores one indicator data point from a message, provided it carries both field 57703 and
        /// field 10100. The first value of field 10100 selects the indicator in PRI_oIndBySymbol,
        /// and unknown keys are ignored.
        /// </summary>
        private void HandleIndRRData(OMNM oMnm)
        {
            try
            {
                if (oMnm.OMgetFieldCount(57703) == 0 || oMnm.OMgetFieldCount(10100) == 0) return;
                
                string s = oMnm.OMgetDataString(10100, 0);

                if (!PRI_oIndBySymbol.ContainsKey(s)) return;

                var oInd = PRI_oIndBySymbol[s];
                bool bIsModified;

                // ProcessIndData reports through bIsModified whether it updated an existing point.
                // Only new points are appended to IndData, while IndHash is always set, so the
                // latest point for a marker wins.
                Data<double, IndDataPos> oDataPoint = ProcessIndData(oInd, oMnm, out bIsModified);

                if (oDataPoint != null)
                {
                    if (!bIsModified) oInd.IndData.Add(oDataPoint);

                    oInd.IndHash[oDataPoint.sMarker] = oDataPoint;
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Handles a response that carries field 19100. The bar goes into PRI_oDataCpy
        /// unconditionally and into PRI_oData only when CanAddToChart accepts it.
        /// </summary>
        private void HandleRRData(OMNM oMnm)
        {
            try
            {
                if (oMnm.OMgetFieldCount(19100) == 0)
                    return;

                BarData oData = ProcessData(oMnm, true);

                if (oData != null)
                {
                    // In plain time-bar mode without PRI_bCustomLB, filler bars from GetEmpties
                    // cover the gap between the new bar's time and the previous stored bar, or
                    // PRI_oStart when none exists yet. They are added before the new bar, so both
                    // lists stay in time order.
                    if ((int)PRI_oChartType == (int)ChartType.TimeBars && !PRI_bCustomLB)
                    {
                        List<BarData> oDataToAdd;

                        if (GetEmpties(oData.Dt, PRI_oDataCpy.Count > 0 ? PRI_oDataCpy[PRI_oDataCpy.Count - 1].Dt : PRI_oStart, out oDataToAdd))
                        {
                            for (int i = 0; i < oDataToAdd.Count; i++)
                            {
                                BarData oBar = oDataToAdd[i];
                                if (CanAddToChart(oBar)) PRI_oData.Add(oBar);

                                PRI_oDataCpy.Add(oBar);
                            }
                        }
                    }

                    if (CanAddToChart(oData)) PRI_oData.Add(oData);

                    PRI_oDataCpy.Add(oData);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Same storage rule as HandleRRData, using ProcessRRRDataST and without gap filling.
        /// </summary>
        private void HandleRRRDataST(OMNM oMnm)
        {
            try
            {
                BarData oData = ProcessRRRDataST(oMnm, true);

                if (oData != null)
                {
                    if (CanAddToChart(oData)) PRI_oData.Add(oData);

                    PRI_oDataCpy.Add(oData);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Same storage rule as HandleRRData, using ProcessRRRData and without gap filling.
        /// </summary>
        private void HandleRRRData(OMNM oMnm)
        {
            try
            {
                BarData oData = ProcessRRRData(oMnm, true);

                if (oData != null)
                {
                    if (CanAddToChart(oData)) PRI_oData.Add(oData);

                    PRI_oDataCpy.Add(oData);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Builds one time bar from a response. It returns null when field 19111 is present, when
        /// field 19109 reads "0" or parses to zero, when a live update is flagged "modified", or
        /// when an exception occurs. The bRR flag exempts request responses from the "modified"
        /// check.
        /// </summary>
        private BarData ProcessData(OMNM oMnm, bool bRR = false)
        {
            try
            {
                if (oMnm.OMgetFieldCount(19111) > 0) return null;

                if (oMnm.OMgetDataString(19109, 0) == "0") return null;

                string sResponse;
                DateTime dtTimestampRec;
                BarData oData = new BarData();

                sResponse = oMnm.OMgetDataString(19100, 0);

                // Daily bars try the yyyyMMdd form first and fall back to the BOE parser. Their
                // jDate is always set to the day at 00:00:02, whatever time was received.
                if (PRI_bDaily)
                {
                    if (!AppMain.FormatDate(sResponse, "yyyyMMdd", out dtTimestampRec))
                        dtTimestampRec = AppMain.GetPureDateTimeFromBOE(sResponse);

                    oData.jDate = ToJulianDate(dtTimestampRec.Year, dtTimestampRec.Month, dtTimestampRec.Day, 0, 0, 2);
                }
                else
                {
                    dtTimestampRec = AppMain.GetPureDateTimeFromBOE(sResponse);

                    oData.jDate = ToJulianDate(
                        dtTimestampRec.Year,
                        dtTimestampRec.Month,
                        dtTimestampRec.Day,
                        dtTimestampRec.Hour,
                        dtTimestampRec.Minute,
                        dtTimestampRec.Second);
                }

                oData.Dt = dtTimestampRec;

                // Unless PRI_bSecond is set, the marker drops the seconds, so 10:15:42 and
                // 10:15:07 share the marker built from 10:15:00. That is the key EditChart and
                // IndHash match on.
                if (!PRI_bSecond)
                    oData.sTimebarMarker = dtTimestampRec.AddSeconds(-dtTimestampRec.Second).ToString();
                else
                    oData.sTimebarMarker = dtTimestampRec.ToString();
                oData.Ticks = dtTimestampRec.Ticks;
                // SSBODay is seconds since midnight; for example, 10:15:42 gives 36000 + 900 + 42
                // = 36942.
                oData.SSBODay = (int)dtTimestampRec.TimeOfDay.TotalSeconds;

                // Intraday bars use the configured formats plus a time zone label. Daily bars use
                // the daily formats and no label.
                if (!PRI_bDaily)
                {
                    oData.Date = dtTimestampRec.ToString(PRI_sDateFormat, PUB_oDtFormat);
                    oData.Time = dtTimestampRec.ToString(PRI_sTimeFormat, PRI_oTmFormat);
                    oData.DisplayDate = oData.Date + " " + StringTable.TIMEZONEPURE;
                }
                else
                {
                    oData.Date = dtTimestampRec.ToString(PRI_sDateFormatDaily);
                    oData.Time = dtTimestampRec.ToString(PRI_sTimeFormatDaily);
                    oData.DisplayDate = oData.Date;
                }

                // A failed parse also leaves NumTrades at 0, so an unreadable trade count drops
                // the bar just as a real zero does.
                if (oMnm.OMgetFieldCount(19109) > 0)
                {
                    sResponse = oMnm.OMgetDataString(19109, 0);
                    Double.TryParse(sResponse, out oData.NumTrades);

                    if (oData.NumTrades == 0) return null;
                }

                // A volume that reads as zero is replaced by ALT_ZERO. A missing or empty field
                // leaves the member as BarData set it. The same rule applies to ConVolume,
                // BidVolume, AskVolume and VWAP below.
                sResponse = oMnm.OMgetDataString(19110, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.Volume);

                    if (oData.Volume == 0) oData.Volume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(19121, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.ConVolume);

                    if (oData.ConVolume == 0) oData.ConVolume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(19117, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.BidVolume);

                    if (oData.BidVolume == 0) oData.BidVolume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(19118, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.AskVolume);

                    if (oData.AskVolume == 0) oData.AskVolume = ALT_ZERO;
                }

                // Prices and VWAP are multiplied by PRI_dF2Q. ParseDouble yields 0 for unreadable
                // text, so a malformed price becomes 0 after scaling.
                sResponse = oMnm.OMgetDataString(1379, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.VWAP = ParseDouble(sResponse) * PRI_dF2Q;

                    if (oData.VWAP == 0) oData.VWAP = ALT_ZERO;
                }

                // Field 19101 holds the four prices by index: 0 is open, 1 is close, 2 is high and
                // 3 is low.
                sResponse = oMnm.OMgetDataString(19101, 2);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.HighPrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                sResponse = oMnm.OMgetDataString(19101, 3);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.LowPrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                sResponse = oMnm.OMgetDataString(19101, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.OpenPrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                sResponse = oMnm.OMgetDataString(19101, 1);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.ClosePrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                //for daily rt chart
                if (PRI_bDaily && oMnm.OMgetFieldCount(70) > 0)
                {
                    sResponse = oMnm.OMgetDataString(70, 0);
                    if (!string.IsNullOrEmpty(sResponse))
                    {
                        // When present, this value replaces the close from field 19101.
                        oData.ClosePrice = ParseDouble(sResponse) * PRI_dF2Q;
                    }
                }

                // An unchanged bar, where open equals close, counts as rising and is drawn green.
                if (oData.OpenPrice <= oData.ClosePrice)
                    oData.Color = Color.LimeGreen;
                else
                    oData.Color = Color.Red;

                //liveupdate time bar data modified
                if (!bRR && oMnm.OMgetFieldCount(19115) > 0 && string.Compare(oMnm.OMgetDataString(19115, 0), "modified", true) == 0)
                    return null;

                // The sanity check runs only with logging enabled. In debug mode the raw message
                // dump is kept on the bar.
                if (AppMain.PUB_bEnableLogging) LogOnInvalidData(oData, oMnm);
                if (PRI_bDebugMode) oData.sMessage = GetInText(oMnm);

                return oData;
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
        }

        /// <summary>
        /// Double.TryParse sets the out value to 0 on failure, so null or unparsable text returns
        /// 0. It parses using the current culture.
        /// </summary>
        public static double ParseDouble(string sVal)
        {
            Double.TryParse(sVal, out Double dValue);
            return dValue;
        }

        /// <summary>
        /// Returns the message dump as text, or null for a null message or a failed dump.
        /// </summary>
        private string GetInText(OMNM oMnm)
        {
            try
            {
                if (oMnm == null) return null;

                StringBuilder oBuilder = new StringBuilder();
                oMnm.OMdump(oBuilder);
                return oBuilder.ToString();
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
        }

        /// <summary>
        /// Builds a bar from the 192xx fields. Field 19202 needs at least two values, and the
        /// second one gives the timestamp. The second value of field 19203 becomes the marker
        /// suffix, so bars in the same second stay apart when their suffixes differ.
        /// </summary>
        private BarData ProcessRRRData(OMNM oMnm, bool bRR = false)
        {
            try
            {
                string sResponse;
                DateTime dtTimestampRec;
                BarData oData = new BarData();

                if (oMnm.OMgetFieldCount(19202) < 2)
                    return null;

                sResponse = oMnm.OMgetDataString(19202, 1);
                string sTimeOffsetZ = oMnm.OMgetDataString(19203, 1);

                dtTimestampRec = AppMain.GetPureDateTimeFromBOE(sResponse);
                oData.Dt = dtTimestampRec;
                oData.sTimebarMarker = dtTimestampRec.ToString() + "." + sTimeOffsetZ;
                oData.Ticks = dtTimestampRec.Ticks;
                oData.SSBODay = (int)dtTimestampRec.TimeOfDay.TotalSeconds;
                oData.Date = dtTimestampRec.ToString(PRI_sDateFormat, PUB_oDtFormat);
                oData.Time = dtTimestampRec.ToString(PRI_sTimeFormat, PRI_oTmFormat);
                oData.DisplayDate = oData.Date + " " + StringTable.TIMEZONEPURE;

                // Consecutive bars with identical Ticks add ALT_ZERO to PRI_dInc each time, and
                // that growing offset is passed to ToJulianDate. For example, three bars at one
                // timestamp get offsets 0, ALT_ZERO and 2 × ALT_ZERO. A new timestamp resets the
                // offset. This state is shared with ProcessRRRDataST.
                if (PRI_iLastTicks == oData.Ticks)
                {
                    PRI_dInc += ALT_ZERO;
                    oData.jDate = ToJulianDate(dtTimestampRec.Year, dtTimestampRec.Month, dtTimestampRec.Day, dtTimestampRec.Hour, dtTimestampRec.Minute, dtTimestampRec.Second, PRI_dInc);
                }
                else
                {
                    PRI_iLastTicks = oData.Ticks;
                    PRI_dInc = 0;
                    oData.jDate = ToJulianDate(dtTimestampRec.Year, dtTimestampRec.Month, dtTimestampRec.Day, dtTimestampRec.Hour, dtTimestampRec.Minute, dtTimestampRec.Second);
                }

                // Unlike ProcessData, zero trades do not drop the bar. It is flagged IsEmpty,
                // except on range bar charts, and EditChart later colors it.
                if (oMnm.OMgetFieldCount(19204) > 0)
                {
                    sResponse = oMnm.OMgetDataString(19204, 0);
                    Double.TryParse(sResponse, out oData.NumTrades);

                    if (oData.NumTrades == 0 && PRI_oChartType != ChartType.RangeBar)
                        oData.IsEmpty = true;
                }

                sResponse = oMnm.OMgetDataString(19205, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.Volume);

                    if (oData.Volume == 0) oData.Volume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(19223, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.ConVolume);

                    if (oData.ConVolume == 0) oData.ConVolume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(19213, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.BidVolume);

                    if (oData.BidVolume == 0) oData.BidVolume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(19214, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.AskVolume);

                    if (oData.AskVolume == 0) oData.AskVolume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(1379, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.VWAP = ParseDouble(sResponse) * PRI_dF2Q;

                    if (oData.VWAP == 0) oData.VWAP = ALT_ZERO;
                }

                // Field 19201 uses the same index layout as field 19101: 0 open, 1 close, 2 high,
                // 3 low.
                sResponse = oMnm.OMgetDataString(19201, 2);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.HighPrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                sResponse = oMnm.OMgetDataString(19201, 3);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.LowPrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                sResponse = oMnm.OMgetDataString(19201, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.OpenPrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                sResponse = oMnm.OMgetDataString(19201, 1);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.ClosePrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                if (oData.OpenPrice <= oData.ClosePrice)
                    oData.Color = Color.LimeGreen;
                else
                    oData.Color = Color.Red;

                //liveupdate time bar data modified
                if (!bRR && oMnm.OMgetFieldCount(19115) > 0 && string.Compare(oMnm.OMgetDataString(19115, 0), "modified", true) == 0)
                    return null;

                // Same logging and debug capture as in ProcessData.
                if (AppMain.PUB_bEnableLogging) LogOnInvalidData(oData, oMnm);
                if (PRI_bDebugMode) oData.sMessage = GetInText(oMnm);

                return oData;
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
        }

        /// <summary>
        /// Builds a one-trade bar from a single message. Field 50100 is required and gives the
        /// timestamp, and field 50101 gives the marker suffix. NumTrades is fixed at 1, and there
        /// is no "modified" rejection here.
        /// </summary>
        private BarData ProcessRRRDataST(OMNM oMnm, bool bRR = false)
        {
            try
            {
                string sResponse;
                DateTime dtTimestampRec;
                BarData oData = new BarData();

                if (oMnm.OMgetFieldCount(50100) == 0)
                    return null;

                sResponse = oMnm.OMgetDataString(50100, 0);
                string sTimeOffsetZ = oMnm.OMgetDataString(50101, 0);

                dtTimestampRec = AppMain.GetPureDateTimeFromBOE(sResponse);
                oData.Dt = dtTimestampRec;
                oData.sTimebarMarker = dtTimestampRec.ToString() + "." + sTimeOffsetZ;
                oData.Ticks = dtTimestampRec.Ticks;
                oData.SSBODay = (int)dtTimestampRec.TimeOfDay.TotalSeconds;
                oData.Date = dtTimestampRec.ToString(PRI_sDateFormat, PUB_oDtFormat);
                oData.Time = dtTimestampRec.ToString(PRI_sTimeFormat, PRI_oTmFormat);
                oData.DisplayDate = oData.Date + " " + StringTable.TIMEZONEPURE;

                if (PRI_iLastTicks == oData.Ticks)
                {
                    PRI_dInc += ALT_ZERO;
                    oData.jDate = ToJulianDate(dtTimestampRec.Year, dtTimestampRec.Month, dtTimestampRec.Day, dtTimestampRec.Hour, dtTimestampRec.Minute, dtTimestampRec.Second, PRI_dInc);
                }
                else
                {
                    PRI_iLastTicks = oData.Ticks;
                    PRI_dInc = 0;
                    oData.jDate = ToJulianDate(dtTimestampRec.Year, dtTimestampRec.Month, dtTimestampRec.Day, dtTimestampRec.Hour, dtTimestampRec.Minute, dtTimestampRec.Second);
                }

                oData.NumTrades = 1d;

                sResponse = oMnm.OMgetDataString(178, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.Volume);

                    if (oData.Volume == 0) oData.Volume = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(57178, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    Double.TryParse(sResponse, out oData.ConVolume);

                    if (oData.ConVolume == 0) oData.ConVolume = ALT_ZERO;
                }

                // The trade side is read after the zero substitution, so a zero-volume trade
                // copies ALT_ZERO. Any side value other than "B" counts as ask.
                if (oMnm.OMgetFieldCount(12003) > 0)
                {
                    if (oMnm.OMgetDataString(12003, 0) == "B")
                        oData.BidVolume = oData.Volume;
                    else
                        oData.AskVolume = oData.Volume;
                }

                sResponse = oMnm.OMgetDataString(1379, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    oData.VWAP = ParseDouble(sResponse) * PRI_dF2Q;

                    if (oData.VWAP == 0) oData.VWAP = ALT_ZERO;
                }

                sResponse = oMnm.OMgetDataString(6, 0);
                if (!string.IsNullOrEmpty(sResponse))
                {
                    // A single trade price fills open, high, low and close alike, and the bar is
                    // always colored green.
                    oData.HighPrice = oData.LowPrice = oData.OpenPrice = oData.ClosePrice = ParseDouble(sResponse) * PRI_dF2Q;
                }

                oData.Color = Color.LimeGreen;

                if (AppMain.PUB_bEnableLogging) LogOnInvalidData(oData, oMnm);
                if (PRI_bDebugMode) oData.sMessage = GetInText(oMnm);

                return oData;
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
        }

        /// <summary>
        /// Flags a bar when any of its four prices is at least the bar's average away from that
        /// average. For example, open, high and close of 100 with a low of 0 give an average of 75
        /// and a low deviation of 75, so the message is logged. An all-zero bar, with average 0 and
        /// deviation 0, is always logged.
        /// </summary>
        private void LogOnInvalidData(BarData oData, OMNM oMnm)
        {
            try
            {
                double dAverage = (oData.HighPrice + oData.LowPrice + oData.OpenPrice + oData.ClosePrice) / 4.0;

                if (Math.Abs(dAverage - oData.HighPrice) >= dAverage
                    || Math.Abs(dAverage - oData.LowPrice) >= dAverage
                    || Math.Abs(dAverage - oData.OpenPrice) >= dAverage
                    || Math.Abs(dAverage - oData.ClosePrice) >= dAverage)
                {
                    OmneConnDetails.Log("Check Chart Data -> ");
                    OmneConnDetails.LogIfEnabled(oMnm);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
        {
            try
            {
                // Only the first notification per history stream sequence number is forwarded. A
                // repeat of the last number seen returns at once.
                long lSeqNo = AppMain.PUB_oOmneConn.GetHisStreamSequenceNo();

                if (PRI_iSeqNo == lSeqNo) return;
                else PRI_iSeqNo = lSeqNo;

                // SendMessage waits until the form's window procedure has run for message 1026.
                // The OMNM travels as a GCHandle in lParam. Nothing is sent before the window
                // handle exists.
                if (IsHandleCreated)
                    User32Local.SendMessage(Handle, 1026, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        //load and display appropriate icons
        protected override void LoadIcons()
        {
            try
            {
                // Resources are looked up by manifest name. If one is missing, the exception skips
                // the remaining images and base.LoadIcons, and it is only logged.
                PRI_oPnlHeader.BackgroundImage = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Time_Chart.png"));
                PRI_oPBO = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pbo_grey.png"));
                PRI_oTouch = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.hand1.png"));
                PRI_oStop = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.stop1.png"));
                PRI_oBnSLeft.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.left.png"));
                PRI_oBnSRight.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.right.png"));
                

                base.LoadIcons();

                // Menu icons have their own try block, so a failure here is logged without
                // affecting the images already loaded.
                try
                {
                    MainFrame.SetMenuIcon("Positions", PRI_oMnuPositions);
                    MainFrame.SetMenuIcon("Order Book", PRI_oMnuOB);
                    MainFrame.SetMenuIcon("Quote Board", PRI_oMnuQB);
                    MainFrame.SetMenuIcon("Recent Orders", PRI_oMnuAO);

                    // User type "3" gets the Trader Dashboard icon on the dashboard menu; every
                    // other type gets the IB Dashboard icon.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                        MainFrame.SetMenuIcon("Trader Dashboard", PRI_oMnuIBDash);
                    else
                        MainFrame.SetMenuIcon("IB Dashboard", PRI_oMnuIBDash);

                }
                catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        // event subscription
        private void InitEvents()
        {
            try
            {
                this.DoubleBuffered = true;

                // The grid is upgraded, initialized, placed in the panel and registered before its
                // header row and columns are styled, so these steps must keep this order.
                PRI_oGdU.ShowContextMenu = false;
                UpgradeColumns();
                UpgradeColumnsU();
                InitUGrid(PRI_oGdU);
                PRI_oPnlGrid.Controls.Add(PRI_oGdU);
                AddToGrids(PRI_oGdU);
                SetFxGrid(PRI_oGdU);

                // If the first fixed header row is not an MgrRow, the cast gives null and the loop
                // throws. Every later step, including the event subscriptions, is then skipped and
                // the error is logged.
                MgrRow ofpRow = PRI_oGdU.FixedHeaderRows[0] as MgrRow;

                foreach (Xceed.Grid.ColumnManagerCell oColumnManagerCell in ofpRow.Cells)
                {
                    oColumnManagerCell.BackColor = Color.FromArgb(96, 96, 96);
                    oColumnManagerCell.ForeColor = Color.WhiteSmoke;
                    oColumnManagerCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    oColumnManagerCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }

                // Each column reports width and visibility changes, and all columns are
                // left-aligned.
                foreach (Xceed.Grid.Column oColumn in PRI_oGdU.Columns)
                {
                    oColumn.VisibleChanged += new EventHandler(oColumn_VisibleChanged);
                    oColumn.WidthChanged += new EventHandler(oColumn_WidthChanged);
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }

                ofpRow.SetTransparent(true);

                ChangeDefaults();
                AdjustScrollLocation();          

                EnDisScrollBarGd();
                PRI_oGdU.SizeChanged += PRI_oGdU_SizeChanged;
                PRI_oNuQty.Nm.MouseWheel += Nm_MouseWheel;
                PRI_oNuQty.OnUpDownClick += OnUpDownClick;

                // The first child control, when present, gets a click handler so spin clicks are
                // logged.
                if (PRI_oNuQty.Nm.Controls.Count > 0)
                {
                    PRI_oNuQty.Nm.Controls[0].MouseClick += Nm_MouseClick;
                }
                // KeyDown saves the text and KeyUp compares against it, so these two handlers work
                // as a pair.
                PRI_oNuQty.Nm.KeyDown += Nm_KeyDown;
                PRI_oNuQty.Nm.KeyUp += Nm_KeyUp;
                PRI_oNuQty.Nm.ValueChanged += Nm_ValueChanged;

                if(PRI_bDebugMode) ShowDisabledInDebugMode();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Computes and logs the quantity a wheel turn is expected to produce; it does not set the
        /// value. Integer division by 120 counts whole notches. For example, 3 lines per notch,
        /// delta 120, increment 5 and value 10 log 25. Results below zero are logged as 0. A
        /// partial delta such as 60 counts as no change.
        /// </summary>
        private void Nm_MouseWheel(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                int iNoOfLines = SystemInformation.MouseWheelScrollLines;
                int iNoOfRotations = oArgs.Delta / 120; // typically +1 or -1
                int iQtyChange = iNoOfLines * iNoOfRotations;
                decimal dRes = PRI_oNuQty.Value + PRI_oNuQty.Nm.Increment * iQtyChange;

                LogQtyChange(dRes < 0m ? 0m : dRes, "Mouse Wheel");
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void Nm_KeyUp(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Acts only when a key press recorded the earlier text and the text has since
                // changed. Clearing PRI_sPrevVal afterwards means further key-ups without a new
                // key press do nothing.
                if (PRI_sPrevVal != null && PRI_sPrevVal != PRI_oNuQty.Nm.Text)
                {
                    // Keyboard
                    if (Decimal.TryParse(PRI_oNuQty.Nm.Text, out PRI_oPrevVal))
                    {
                        // Negative typed quantities are turned positive before the default is
                        // updated and the change is logged.
                        PRI_oPrevVal = Math.Abs(PRI_oPrevVal);
                        if (AppMain.PUB_oGlobalOptions.AutoSetDefaultQty)
                            SetDefaultQty(PRI_oPrevVal, false, true, "Auto");
                        // The cast needs the default button's Tag to hold a decimal; otherwise it
                        // throws and the error is logged.
                        SetQtyLabel(PRI_oPrevVal, (decimal)PRI_oBnDefault.Tag);
                        LogQtyChange(PRI_oPrevVal, "Keyboard");
                    }
                    
                    PRI_sPrevVal = null;
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void Nm_ValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // The default quantity is auto-updated only when a default exists and differs from
                // the new value. The label is refreshed either way.
                if (AppMain.PUB_oGlobalOptions.AutoSetDefaultQty && PRI_oBnDefault.Tag != null && (decimal)PRI_oBnDefault.Tag != PRI_oNuQty.Value)
                    SetDefaultQty(PRI_oNuQty.Value, false, true, "Auto");
                SetQtyLabel(PRI_oNuQty.Value, (decimal)PRI_oBnDefault.Tag);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void Nm_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Saves the text before the key takes effect, for the comparison in Nm_KeyUp.
                PRI_sPrevVal = PRI_oNuQty.Nm.Text;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void Nm_MouseClick(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Clicks on the spin part are logged under "Updown", the same source OnUpDownClick
                // uses.
                LogQtyChange("Updown");
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void OnUpDownClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Logs the change through the overload that takes only a source label, without a
                // computed quantity.
                LogQtyChange("Updown");
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }
    }
}
