/*
 * Builds and sends the chart's history requests and draws pending bracket stop legs. Time, daily
 * or weekly, tick or range, time-filtered and indicator requests each fill an OmneRequestInfo with
 * a request name and a list of key/value params, then hand it to AppMain.PUB_oOmneConn. The start
 * and end values come from helper methods, and the start helpers also set PRI_oStart to match the
 * start they return. Where a subscription is opened, it is opened before the history request is
 * sent. Bracket messages become synthetic OrderRecords, stored in PRI_oBracketLegs and linked to
 * their parent basket in PRI_oBracketLinks. Every method logs exceptions through addToLog instead
 * of rethrowing them.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm
    {
        /// <summary>
        /// Entry point for time-based charts. iInterval counts seconds when PRI_bSecond is set and
        /// minutes otherwise. iDaysBack is -1 for an explicit From/To range, a positive day count
        /// for a rolling window, or a value above FIVE_YR that second bars send as a count. Zero or
        /// any other negative value gives an empty start and sets PRI_oStart to MaxValue.
        /// </summary>
        private void GetTimeBars(string sSymbol, string sExchange,
            int iInterval, int iDaysBack)
        {
            try
            {
                // The message is set before the daily branch, so daily and weekly requests show it
                // too, even though GetDailyBars never sets InfoText itself.
                this.InfoText = "Getting bars...";
                this.DoNotResetInfo = true;

                // Daily and weekly charts use date-only fields and skip the intraday time formats
                // set below.
                if (this.PRI_bDaily)
                {
                    this.GetDailyBars(sSymbol, sExchange, iInterval, iDaysBack);
                    return;
                }

                if (this.PRI_bSecond == false)
                {
                    // PRI_sTimeFormat and PRI_sDateFormat are accessed through the type name, so
                    // they are static and shared by every TimeBars window. The chart that
                    // requested bars last decides the formats for all of them.
                    TimeBars.PRI_sTimeFormat = "hh:mmtt";
                    TimeBars.PRI_sDateFormat = "ddd dd MMM yyyy hh:mmtt";
                }
                else
                {
                    TimeBars.PRI_sTimeFormat = "hh:mm:sstt";
                    TimeBars.PRI_sDateFormat = "ddd dd MMM yyyy hh:mm:sstt";
                }

                // These run after the formats are assigned and before the request is sent, so any
                // of them that reads the shared formats sees the new values.
                this.AdjustLabelVt();
                this.UpdateLabel();
                this.SetMenuText();

                this.PRI_oPriceInfo.SetInterval(iInterval, this.PRI_bSecond);

                OmneRequestInfo oInfo = new OmneRequestInfo();

                // Request name by mode: second bars with interval 1 use GET_SEC_BARS, any other
                // second interval uses GET_AGG_SEC_BARS, one-minute bars use GET_TIME_BARS, and
                // any other minute interval uses GET_AGG_TIME_BARS. For example, a 5-minute chart
                // is aggregated and therefore also subscribes below.
                if (this.PRI_bSecond)
                {
                    if (iInterval == 1)
                    {
                        oInfo.PUB_sRequestName = TimeBars.GET_SEC_BARS;
                    }
                    else
                    {
                        oInfo.PUB_sRequestName = TimeBars.GET_AGG_SEC_BARS;
                    }
                }
                else if (iInterval == 1)
                {
                    oInfo.PUB_sRequestName = TimeBars.GET_TIME_BARS;
                }
                else
                {
                    oInfo.PUB_sRequestName = TimeBars.GET_AGG_TIME_BARS;
                }

                // Aggregated intervals also open a live subscription, started before the history
                // request is sent.
                if (oInfo.PUB_sRequestName == TimeBars.GET_AGG_TIME_BARS ||
                    oInfo.PUB_sRequestName == TimeBars.GET_AGG_SEC_BARS)
                {
                    // A one-minute or one-second chart opens no subscription here, only the
                    // history request.
                    this.GetSubTimeBars(sSymbol, sExchange, iInterval);
                }

                OmneRequestParams oParams = new OmneRequestParams();
                // Symbol under 10100 and exchange under 10101 open every bar request in this file.
                // The indicator request keeps 10100 but sends a source under 10999 instead of an
                // exchange.
                oParams.PUB_iMnmIdKey = 10100;
                oParams.PUB_sValue = sSymbol;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10101;
                oParams.PUB_sValue = sExchange;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 19112;
                // The interval field is always in seconds. A 5-minute chart sends 300, and a
                // 5-second chart sends 5.
                oParams.PUB_sValue = this.PRI_bSecond ? iInterval.ToString() : (iInterval * 60).ToString();
                oInfo.PUB_oRequestParams.Add(oParams);

                // For second bars, a look-back above FIVE_YR is sent under 54020 with empty start
                // and end fields. PRI_oStart is then MaxValue because no start date is known.
                if (this.PRI_bSecond && iDaysBack > TimeBars.FIVE_YR)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 54020;
                    oParams.PUB_sValue = iDaysBack.ToString();
                    oInfo.PUB_oRequestParams.Add(oParams);

                    // The start and end keys are still added, with empty values, so this branch
                    // sends the same keys as the dated branch.
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 53002;
                    oParams.PUB_sValue = string.Empty;
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 53003;
                    oParams.PUB_sValue = string.Empty;
                    oInfo.PUB_oRequestParams.Add(oParams);

                    this.PRI_oStart = DateTime.MaxValue;
                }
                else
                {
                    // GetStartTime sets PRI_oStart as a side effect. GetEndTimeOrEmpty runs after
                    // it and changes PRI_oStart only when it fails, setting it to MaxValue and so
                    // overwriting the start just recorded.
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 53002;
                    oParams.PUB_sValue =
                    this.GetStartTime(iDaysBack, this.PRI_bSecond);
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 53003;
                    oParams.PUB_sValue = this.GetEndTimeOrEmpty(iDaysBack,
                        this.PRI_bSecond);
                    oInfo.PUB_oRequestParams.Add(oParams);
                }

                // Added to every time-bar request, in both the look-back and the explicit-range
                // cases, and GetDailyBars adds it as well.
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 20001;
                oParams.PUB_sValue = "suppress_empty_bars";
                oInfo.PUB_oRequestParams.Add(oParams);

                // Sent for second bars only when the window is not an explicit From/To range.
                if (this.PRI_bSecond && iDaysBack != -1)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 49253;
                    oParams.PUB_sValue = "last";
                    oInfo.PUB_oRequestParams.Add(oParams);
                }

                // PRI_oRequest receives the handle of this request and replaces any earlier one.
                AppMain.PUB_oOmneConn.putHISRequest(oInfo, this, null, out this.PRI_oRequest);
            }
            catch (Exception oExc)
            {
                // If an exception is thrown after GetSubTimeBars, that subscription stays open but
                // no history request is sent, and PRI_oRequest keeps its earlier handle.
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Converts a local time to seconds since the epoch using format 7 of OMgetFmtTime. Returns
        /// -1 if the text does not parse as an int.
        /// </summary>
        public static int GetSsboe(DateTime oDt)
        {
            try
            {
                // Int32.Parse also throws on text outside the int range. That case is logged as
                // well and returns -1.
                return Int32.Parse(OMMisc.OMgetFmtTime(oDt, 7));
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return -1;
            }
        }

        /// <summary>
        /// Returns the end field for intraday history requests and for indicator requests. Only the
        /// explicit-range case produces a value; every other look-back returns an empty string.
        /// </summary>
        private string GetEndTimeOrEmpty(int iDaysBack, bool bSecond)
        {
            try
            {
                // -1 means an explicit From/To range held in PRI_iSsboeFrom/PRI_iSsboeTo. Any
                // other look-back returns an empty end, which leaves the end open.
                if (iDaysBack == -1)
                {
                    int iInterval;
                    if (this.PRI_oChartType == ChartType.TIME)
                    {
                        iInterval = this.PRI_iInterval;
                    }
                    else
                    {
                        iInterval = 1;
                    }
                    int iEnd;
                    // A minute chart with interval 5 rounds the end down to a 300-second boundary:
                    // 1000 % 300 = 100, so 1000 becomes 900. Second charts and non-time charts
                    // keep the exact end.
                    iEnd = this.PRI_iSsboeTo;
                    if (this.PRI_oChartType == ChartType.TIME && !this.PRI_bSecond)
                    {
                        iEnd -= (iEnd % (iInterval * 60));
                    }
                    return iEnd.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                // Reaching here discards any start that GetStartTime recorded in PRI_oStart for
                // the same request.
                this.PRI_oStart = DateTime.MaxValue;
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the start as seconds-since-epoch text in format 7 and records the matching
        /// DateTime in PRI_oStart. Both must stay in step, because PRI_oStart is set from the same
        /// text that is returned. Cases: -1 for an explicit range, a positive value for a rolling
        /// window, and anything else for no start.
        /// </summary>
        private string GetStartTime(int iDaysBack, bool bSecond)
        {
            try
            {
                // Look-backs above FIVE_YR are sent elsewhere as a bar count under 54020. If one
                // reaches here, it falls back to a one-day window.
                if (iDaysBack > TimeBars.FIVE_YR)
                {
                    iDaysBack = 1;
                }

                if (iDaysBack == -1)
                {
                    int iInterval;
                    if (this.PRI_oChartType == ChartType.TIME)
                    {
                        iInterval = this.PRI_iInterval;
                    }
                    else
                    {
                        iInterval = 1;
                    }
                    int iStart;
                    // Explicit starts are rounded only for minute TIME charts, judged here by the
                    // bSecond argument. A 2-minute chart with From at 1000 gives 1000 % 120 = 40,
                    // so the start becomes 960.
                    iStart = this.PRI_iSsboeFrom;
                    if (this.PRI_oChartType == ChartType.TIME && !bSecond)
                    {
                        iStart -= (iStart % (iInterval * 60));
                    }
                    string sStart = iStart.ToString();

                    // PRI_oStart is built from the rounded value, so it matches the start that is
                    // sent and not the raw From time.
                    this.PRI_oStart = AppMain.GetPureDateTimeFromBOE(sStart);

                    return sStart;
                }
                else if (iDaysBack > 0)
                {
                    // The rolling window is measured back from the current local time.
                    DateTime oDt = DateTime.Now;
                    // Drops the seconds so the start lies on a whole minute before it is rounded
                    // to the interval.
                    oDt = oDt.AddSeconds(-oDt.Second);
                    int iInterval;
                    if (this.PRI_oChartType == ChartType.TIME)
                    {
                        iInterval = this.PRI_iInterval;
                    }
                    else
                    {
                        iInterval = 1;
                    }
                    // The current time is formatted in format 7, then parsed back to an int so
                    // days can be subtracted as seconds.
                    string sDt = OMMisc.OMgetFmtTime(oDt, 7);
                    try
                    {
                        // Going back 3 days subtracts 3 * 86400 = 259200 seconds. The result is
                        // then rounded down to the interval: with 5-minute bars, a start of 1000
                        // becomes 900.
                        int iStart = Int32.Parse(sDt) - (1 * 86400 * iDaysBack);
                        // Unlike the explicit-range branch, this rounding is not skipped for
                        // second or non-TIME charts. A non-TIME chart rounds to 60 seconds, and
                        // PRI_iInterval 5 rounds to 300 seconds whether the chart counts seconds
                        // or minutes.
                        iStart -= (iStart % (iInterval * 60));
                        string sStart = iStart.ToString();

                        this.PRI_oStart = AppMain.GetPureDateTimeFromBOE(sStart);

                        return sStart;
                    }
                    catch
                    {
                        // If the formatted text does not parse, the start falls back to midnight
                        // today without rounding, and PRI_oStart records that midnight.
                        this.PRI_oStart = DateTime.Today;
                        string sStart = OMMisc.OMgetFmtTime(this.PRI_oStart, 7);

                        return sStart;
                    }
                }
                else
                {
                    // Zero, and any negative value other than -1, sends no start at all and marks
                    // PRI_oStart as unknown with MaxValue.
                    this.PRI_oStart = DateTime.MaxValue;
                    return string.Empty;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                this.PRI_oStart = DateTime.MaxValue;
                return string.Empty;
            }
        }

        /// <summary>
        /// The daily counterpart of GetEndTimeOrEmpty. An explicit range gives the To date in
        /// format 2, and any other look-back leaves the end empty.
        /// </summary>
        private string GetEndTimeOrEmptyDaily(int iDaysBack)
        {
            try
            {
                if (iDaysBack == -1)
                {
                    // An explicit range is cut to its calendar date and sent in format 2, the
                    // date-only form used for daily and weekly bars.
                    DateTime oDt = AppMain.GetPureDateTimeFromBOE(this.PRI_iSsboeTo.ToString());
                    // Dropping the time of day makes the end the calendar date of PRI_iSsboeTo,
                    // whatever hour it fell on.
                    oDt = oDt.Date;
                    return OMMisc.OMgetFmtTime(oDt, 2);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                this.PRI_oStart = DateTime.MaxValue;
                return string.Empty;
            }
        }

        /// <summary>
        /// The daily counterpart of GetStartTime. It returns format-2 dates instead of second
        /// counts, applies no interval rounding, and sets PRI_oStart to midnight of the start date.
        /// </summary>
        private string GetStartTimeDaily(int iDaysBack)
        {
            try
            {
                // Daily requests send no 54020 count, so a look-back above FIVE_YR is cut to one
                // day.
                if (iDaysBack > TimeBars.FIVE_YR)
                {
                    iDaysBack = 1;
                }

                if (iDaysBack == -1)
                {
                    // PRI_oStart becomes midnight of the From date, the same value that is
                    // formatted and returned.
                    this.PRI_oStart = AppMain.GetPureDateTimeFromBOE(this.PRI_iSsboeFrom.ToString());
                    this.PRI_oStart = this.PRI_oStart.Date;
                    return OMMisc.OMgetFmtTime(this.PRI_oStart, 2);
                }
                else if (iDaysBack > 0)
                {
                    // Counts whole calendar days back from midnight today. With 10 days back, the
                    // start is today's date minus 10.
                    this.PRI_oStart = DateTime.Today.Subtract(TimeSpan.FromDays(iDaysBack));
                    return OMMisc.OMgetFmtTime(this.PRI_oStart, 2);
                }
                else
                {
                    // Zero, or any negative value other than -1, gives an empty start and sets
                    // PRI_oStart to MaxValue, as in the intraday version.
                    this.PRI_oStart = DateTime.MaxValue;
                    return string.Empty;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                this.PRI_oStart = DateTime.MaxValue;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives the end for tick and range requests. Unlike GetEndTimeOrEmpty, a rolling window
        /// gets a concrete end time instead of an empty field.
        /// </summary>
        private string GetEndTimeNow(int iLookBack)
        {
            try
            {
                if (iLookBack == -1)
                {
                    // The explicit To time is returned exactly as stored, with no interval
                    // rounding.
                    return this.PRI_iSsboeTo.ToString();
                }
                else
                {
                    // An open-ended request ends five minutes past now, so bars stamped slightly
                    // ahead of the local clock are still included.
                    return OMMisc.OMgetFmtTime(DateTime.Now.AddMinutes(5), 7);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                this.PRI_oStart = DateTime.MaxValue;
                return string.Empty;
            }
        }
        /// <summary>
        /// Entry point for non-time charts such as tick and range bars. The selected BarType
        /// supplies the request names and value fields. If no bar type is selected, nothing is
        /// requested and the labels are left unchanged.
        /// </summary>
        private void GetNonTimeBars(string sSymbol, string sExchange, int iDaysBack)
        {
            try
            {
                BarType oBarType = this.GetSelectedBarType();
                if (oBarType == null)
                {
                    return;
                }

                // Tick and range bars can close several times within a minute, so labels always
                // show seconds.
                TimeBars.PRI_sTimeFormat = "hh:mm:sstt";
                TimeBars.PRI_sDateFormat = "ddd dd MMM yyyy hh:mm:sstt";

                this.AdjustLabelVt();

                // A time-of-day filter uses the custom request name and the custom subscription
                // instead of the plain ones.
                if (this.PRI_bFilterTime)
                {
                    // GetCustomBars sets the info text, label and menu itself, so the filtered
                    // path returns before the lines below.
                    this.GetCustomBars(sSymbol, sExchange, oBarType, iDaysBack,
                        this.PRI_iSecondsFrom, this.PRI_iSecondsTo);
                    return;
                }

                this.InfoText = "Getting bars...";
                this.DoNotResetInfo = true;
                this.UpdateLabel();
                this.SetMenuText();

                // The plain subscription is opened before the history request is built and sent.
                this.GetSubRangeBars(sSymbol, sExchange, oBarType);

                this.GetNonCustomBars(oBarType, sSymbol, sExchange, iDaysBack);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Builds the unfiltered history request named by the bar type's sR_Get. The single-tick
        /// branch is chosen by comparing sR_Custom_Get, not sR_Get, with GET_SINGLE_TICKS.
        /// </summary>
        private void GetNonCustomBars(BarType oBarType, string sSymbol, string sExchange, int iDaysBack)
        {
            try
            {
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = oBarType.sR_Get;

                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10100;
                oParams.PUB_sValue = sSymbol;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10101;
                oParams.PUB_sValue = sExchange;
                oInfo.PUB_oRequestParams.Add(oParams);

                // Single ticks use the backward-ordered request and skip the bar-type value field
                // sent for other bar types.
                if (oBarType.sR_Custom_Get == TimeBars.GET_SINGLE_TICKS)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 49307;
                    oParams.PUB_sValue = "backwards";
                    oInfo.PUB_oRequestParams.Add(oParams);

                    // Past FIVE_YR the look-back goes as a count under 54020, with both time
                    // fields left empty, and PRI_oStart is set to MaxValue because no start date
                    // is known.
                    if (iDaysBack > TimeBars.FIVE_YR)
                    {
                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 54020;
                        oParams.PUB_sValue = iDaysBack.ToString();
                        oInfo.PUB_oRequestParams.Add(oParams);

                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue = string.Empty;
                        oInfo.PUB_oRequestParams.Add(oParams);

                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue = string.Empty;
                        oInfo.PUB_oRequestParams.Add(oParams);

                        this.PRI_oStart = DateTime.MaxValue;
                    }
                    else
                    {
                        // Start and end are both sent under key 50100, start first. Only their
                        // order in the list tells them apart, so the two additions must stay in
                        // this order.
                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue =
                        this.GetStartTime(iDaysBack, false);
                        oInfo.PUB_oRequestParams.Add(oParams);

                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue = this.GetEndTimeNow(
                            iDaysBack);
                        oInfo.PUB_oRequestParams.Add(oParams);
                    }

                    // The single-tick request is sent and the method returns, so the bar-type
                    // value field below is never added for ticks.
                    AppMain.PUB_oOmneConn.putHISRequest(oInfo, this, null,
                        out this.PRI_oRequest);
                    return;
                }

                // The bar type supplies both the field key and its value, for example a range
                // size.
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = oBarType.iMnm;
                oParams.PUB_sValue = oBarType.oValue.ToString();
                oInfo.PUB_oRequestParams.Add(oParams);

                // Beyond FIVE_YR this branch also adds 49253 "last", which the single-tick branch
                // above does not send.
                if (iDaysBack > TimeBars.FIVE_YR)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 54020;
                    oParams.PUB_sValue = iDaysBack.ToString();
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = string.Empty;
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = string.Empty;
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 49253;
                    oParams.PUB_sValue = "last";
                    oInfo.PUB_oRequestParams.Add(oParams);

                    this.PRI_oStart = DateTime.MaxValue;
                }
                else
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = 
                        this.GetStartTime(iDaysBack, false);
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = this.GetEndTimeNow(
                        iDaysBack);
                    oInfo.PUB_oRequestParams.Add(oParams);
                }

                AppMain.PUB_oOmneConn.putHISRequest(oInfo, this, null,
                    out this.PRI_oRequest);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Time-filtered version of GetNonCustomBars. It opens the custom subscription, names the
        /// request by sR_Custom_Get, and sends iStartSSM and iEndSSM, which are seconds since
        /// midnight, either as filter fields or, for long single-tick look-backs, as absolute
        /// times.
        /// </summary>
        private void GetCustomBars(string sSymbol, string sExchange, BarType oBarType,
            int iDaysBack, int iStartSSM, int iEndSSM)
        {
            try
            {
                this.InfoText = "Getting bars...";
                this.DoNotResetInfo = true;
                this.UpdateLabel();
                this.SetMenuText();

                // The custom subscription is opened first and receives the same filter bounds as
                // the history request.
                this.GetSubCRangeBars(sSymbol, sExchange, oBarType, iStartSSM, iEndSSM);

                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = oBarType.sR_Custom_Get;

                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10100;
                oParams.PUB_sValue = sSymbol;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10101;
                oParams.PUB_sValue = sExchange;
                oInfo.PUB_oRequestParams.Add(oParams);

                if (oBarType.sR_Custom_Get == TimeBars.GET_SINGLE_TICKS)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 49307;
                    oParams.PUB_sValue = "backwards";
                    oInfo.PUB_oRequestParams.Add(oParams);

                    if (iDaysBack > TimeBars.FIVE_YR)
                    {
                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 54020;
                        oParams.PUB_sValue = iDaysBack.ToString();
                        oInfo.PUB_oRequestParams.Add(oParams);

                        // For single ticks past FIVE_YR, the filter's start and end are sent as
                        // absolute times derived from the seconds-since-midnight bounds, not as
                        // empty fields.
                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue = GetSSBOEFromSSM(iStartSSM).ToString();
                        oInfo.PUB_oRequestParams.Add(oParams);

                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue = GetSSBOEFromSSM(iEndSSM).ToString();
                        oInfo.PUB_oRequestParams.Add(oParams);

                        this.PRI_oStart = DateTime.MaxValue;
                    }
                    else
                    {
                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue =
                        this.GetStartTime(iDaysBack, false);
                        oInfo.PUB_oRequestParams.Add(oParams);

                        oParams = new OmneRequestParams();
                        oParams.PUB_iMnmIdKey = 50100;
                        oParams.PUB_sValue = this.GetEndTimeNow(
                            iDaysBack);
                        oInfo.PUB_oRequestParams.Add(oParams);
                    }

                    AppMain.PUB_oOmneConn.putHISRequest(oInfo, this, null,
                        out this.PRI_oRequest);
                    
                    // Single-tick requests return here, so they never carry the 19209/19210 filter
                    // fields added further down.
                    return;
                }

                // Reached only for bar types other than single ticks. This is the only path that
                // also adds the time-of-day filter fields.
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = oBarType.iMnm;
                oParams.PUB_sValue = oBarType.oValue.ToString();
                oInfo.PUB_oRequestParams.Add(oParams);

                if (iDaysBack > TimeBars.FIVE_YR)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 54020;
                    oParams.PUB_sValue = iDaysBack.ToString();
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = string.Empty;
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = string.Empty;
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 49253;
                    oParams.PUB_sValue = "last";
                    oInfo.PUB_oRequestParams.Add(oParams);

                    this.PRI_oStart = DateTime.MaxValue;
                }
                else
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue =
                    this.GetStartTime(iDaysBack, false);
                    oInfo.PUB_oRequestParams.Add(oParams);

                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 50100;
                    oParams.PUB_sValue = this.GetEndTimeNow(
                        iDaysBack);
                    oInfo.PUB_oRequestParams.Add(oParams);
                }

                // Converted to GMT before sending. The filter bounds are seconds since midnight.
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 19209;
                oParams.PUB_sValue = GetSSMInGMT(iStartSSM).ToString();
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 19210;
                oParams.PUB_sValue = GetSSMInGMT(iEndSSM).ToString();
                oInfo.PUB_oRequestParams.Add(oParams);

                AppMain.PUB_oOmneConn.putHISRequest(oInfo, this, null,
                    out this.PRI_oRequest);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Requests history for every validated indicator in PRI_oIndBySymbol and, when bSubscribe
        /// is true, also subscribes to it. Indicators that fail validation are left untouched,
        /// including their IsAdded flag.
        /// </summary>
        public void GetIndicator(int iMinute, int iDaysBack, bool bSubscribe = false)
        {
            try
            {
                // Indicators whose source has not been validated are skipped, and are neither
                // requested nor subscribed.
                for (int iIndex = 0; iIndex < this.PRI_oIndBySymbol.Count; ++iIndex)
                {
                    Indicator3 oIndicator = this.PRI_oIndBySymbol.Values[iIndex];

                    if (!SourceHandler.IsValidated(oIndicator.Source))
                    {
                        continue;
                    }

                    // Each validated indicator is marked as added before its request is sent, and
                    // nothing here ever clears the flag.
                    if (!oIndicator.IsAdded)
                    {
                        oIndicator.IsAdded = true;
                    }

                    this.GetIndicator(oIndicator.Symbol, oIndicator.Source, oIndicator.IndicatorId,
                        iMinute, iDaysBack);

                    if (bSubscribe)
                    {
                        // The subscription gets the caller's iMinute, while the history request is
                        // always made for one minute.
                        this.SubTimeBarsSource(oIndicator.Symbol, oIndicator.Source,
                            oIndicator.IndicatorId, iMinute, oIndicator.IndWatches);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Builds and sends one indicator history request. If the symbol, source or indicator id is
        /// null, it returns before changing the info text.
        /// </summary>
        private void GetIndicator(string sSymbol, string sSource, string sIndicator,
            int iMinute, int iDaysBack)
        {
            try
            {
                // Indicators are always requested as one-minute data, whatever the caller passes.
                // The else branch below is therefore never reached.
                iMinute = 1;

                if (sSymbol == null || sSource == null || sIndicator == null)
                {
                    return;
                }

                OmneRequestInfo oInfo = new OmneRequestInfo();
                if (iMinute == 1)
                {
                    oInfo.PUB_sRequestName = TimeBars.GET_INDICATOR;
                }
                else
                {
                    return;
                }

                this.InfoText = "Getting indicator data...";
                this.DoNotResetInfo = true;

                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10100;
                oParams.PUB_sValue = sSymbol;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10999;
                oParams.PUB_sValue = sSource;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 57703;
                oParams.PUB_sValue = sIndicator;
                oInfo.PUB_oRequestParams.Add(oParams);

                string sStart;
                // Start rules match GetStartTime, with rounding to a whole minute, but this method
                // never sets PRI_oStart, so indicator requests leave the bar start unchanged.
                if (iDaysBack == -1)
                {
                    int iStart;
                    iStart = this.PRI_iSsboeFrom;
                    // With iMinute at 1, this rounds the start down to a whole minute: 1000
                    // becomes 960.
                    iStart -= (iStart % (iMinute * 60));
                    sStart = iStart.ToString();
                }
                else if (iDaysBack > 0)
                {
                    // A new DateTime built from the parts of now keeps the minute and drops both
                    // seconds and milliseconds.
                    sStart = OMMisc.OMgetFmtTime(new DateTime(DateTime.Now.Year,
                        DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour,
                        DateTime.Now.Minute, 0), 7);
                    try
                    {
                        int iStart = Int32.Parse(sStart) - (1 * 86400 * iDaysBack);
                        iStart -= (iStart % (iMinute * 60));
                        sStart = iStart.ToString();
                    }
                    catch
                    {
                        // If the text does not parse, the start falls back to midnight today.
                        sStart = OMMisc.OMgetFmtTime(DateTime.Today, 7);
                    }
                }
                else
                {
                    // Zero, or any negative value other than -1, sends an empty start.
                    sStart = string.Empty;
                }

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 53002;
                oParams.PUB_sValue = sStart;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 53003;
                // The end uses the same rule as for bars, so an explicit range ends at
                // PRI_iSsboeTo.
                oParams.PUB_sValue = this.GetEndTimeOrEmpty(iDaysBack, this.PRI_bSecond);
                oInfo.PUB_oRequestParams.Add(oParams);

                // Indicator requests go through putINDRequest and return no handle, so
                // PRI_oRequest still refers to the last bar request.
                AppMain.PUB_oOmneConn.putINDRequest(oInfo, this, null);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Builds the daily or weekly history request. Here 19112 carries "daily" or "weekly"
        /// instead of a seconds interval, and the start and end are format-2 dates from the daily
        /// helpers, which also set PRI_oStart.
        /// </summary>
        private void GetDailyBars(string sSymbol, string sExchange,
            int iInterval, int iDaysBack)
        {
            try
            {
                this.UpdateLabel();
                this.SetMenuText();

                // The interval is passed on as given. Daily requests send no numeric interval
                // field.
                this.PRI_oPriceInfo.SetInterval(iInterval, this.PRI_bSecond);

                OmneRequestInfo oInfo = new OmneRequestInfo();
                // Any ChartType2 other than DAILY is requested as weekly bars.
                if (this.PRI_oChartType2 == ChartType2.DAILY)
                {
                    oInfo.PUB_sRequestName = TimeBars.GET_DAILY_BARS;

                    OmneRequestParams oPmParams = new OmneRequestParams();
                    oPmParams.PUB_iMnmIdKey = 19112;
                    oPmParams.PUB_sValue = "daily";
                    oInfo.PUB_oRequestParams.Add(oPmParams);
                }
                else
                {
                    oInfo.PUB_sRequestName = TimeBars.GET_WEEKLY_BARS;

                    OmneRequestParams oPmParams = new OmneRequestParams();
                    oPmParams.PUB_iMnmIdKey = 19112;
                    oPmParams.PUB_sValue = "weekly";
                    oInfo.PUB_oRequestParams.Add(oPmParams);
                }

                OmneRequestParams oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10100;
                oParams.PUB_sValue = sSymbol;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10101;
                oParams.PUB_sValue = sExchange;
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 53002;
                oParams.PUB_sValue =
                this.GetStartTimeDaily(iDaysBack);
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 53003;
                oParams.PUB_sValue = this.GetEndTimeOrEmptyDaily(iDaysBack);
                oInfo.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 20001;
                oParams.PUB_sValue = "suppress_empty_bars";
                oInfo.PUB_oRequestParams.Add(oParams);

                AppMain.PUB_oOmneConn.putHISRequest(oInfo, this, null, out this.PRI_oRequest);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Handles a bracket message for a basket order. It reads the basket id, a tick level and
        /// the stop and target quantities, then draws, redraws or removes the matching stop leg
        /// through CreateFakeBracket.
        /// </summary>
        private void HandleBracketStop(OMNM oMnm, bool bRR = false)
        {
            try
            {
                // Marshals to the UI thread first, because bracket data can arrive on a connection
                // thread.
                if (this.InvokeRequired)
                {
                    // Control.Invoke blocks until the UI thread has run the call, and the same
                    // message and flag are passed through unchanged.
                    this.Invoke((Action<OMNM, bool>)this.HandleBracketStop, oMnm, bRR);
                    return;
                }
                // Returns if the window handle is not created yet or has been destroyed, so
                // nothing is drawn.
                if (!this.IsHandleCreated)
                {
                    return;
                }

                // All four fields must be present. A message missing any of them is ignored.
                if (oMnm.OMgetFieldCount(10300) == 0 ||
                    oMnm.OMgetFieldCount(54458) == 0 ||
                    oMnm.OMgetFieldCount(54459) == 0 ||
                    oMnm.OMgetFieldCount(54466) == 0)
                {
                    return;
                }

                // Field 10300 is the basket id, which must match an order in PUB_oOrderStore for
                // GetFakeOrder to build a leg.
                string sBasketId = oMnm.OMgetDataString(10300, 0);
                string sBasketPrice = oMnm.OMgetDataString(54458, 0);

                int iStopQty, iTargetQty;
                // A quantity that does not parse as an int drops the whole message, leaving any
                // leg already drawn as it is.
                if (!int.TryParse(oMnm.OMgetDataString(54459, 0), out iStopQty))
                {
                    return;
                }

                if (!int.TryParse(oMnm.OMgetDataString(54466, 0), out iTargetQty))
                {
                    return;
                }

                bool bDelete;
                // When the target quantity covers the stop quantity, no stop remains pending and
                // the drawn leg is removed. Stop 2 and target 2 deletes; stop 3 and target 1 draws
                // a leg of quantity 2.
                if (iStopQty <= iTargetQty)
                {
                    bDelete = true;
                }
                else
                {
                    bDelete = false;
                }

                int iLevel;
                // The basket price field is read as an integer tick level, not as a price.
                if (!int.TryParse(sBasketPrice, out iLevel))
                {
                    return;
                }

                // Only stop legs are handled here, since the last argument is false.
                this.CreateFakeBracket(sBasketId, iLevel, iStopQty - iTargetQty, bDelete, false);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// PRI_oBracketLinks maps a parent order id to the ids of its drawn legs. A leg is listed
        /// once per parent. Removal leaves the list in place even when it becomes empty.
        /// </summary>
        private void UpdateBracketLinks(Operation oOperation, string sOrderId, string sLeg = null)
        {
            try
            {
                List<string> oLiLegs;
                switch (oOperation)
                {
                    case Operation.Add:
                    case Operation.Modify:
                        // Add or Modify with a null leg changes nothing, and no empty list is
                        // created for the order.
                        if (sLeg != null)
                        {
                            if (this.PRI_oBracketLinks.TryGetValue(sOrderId, out oLiLegs))
                            {
                                if (!oLiLegs.Contains(sLeg))
                                {
                                    oLiLegs.Add(sLeg);
                                }
                            }
                            else
                            {
                                // The first leg for a parent creates that parent's list.
                                oLiLegs = new List<string>();
                                oLiLegs.Add(sLeg);
                                this.PRI_oBracketLinks.Add(sOrderId, oLiLegs);
                            }
                        }
                        break;

                    case Operation.Remove:
                        if (this.PRI_oBracketLinks.TryGetValue(sOrderId, out oLiLegs))
                        {
                            // Removing from an unknown parent, or removing a leg that is not in
                            // the list, changes nothing.
                            oLiLegs.Remove(sLeg);
                        }
                        break;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// A leg id combines the basket id, "t" or "s", and the level. Each level and side per
        /// basket therefore holds exactly one drawn leg.
        /// </summary>
        private void CreateFakeBracket(string sOrderId, int iLevel, int iQty,
            bool bDelete, bool bTarget)
        {
            try
            {
                // The id is fixed by basket, side and level, so later messages for the same level
                // find the same entry.
                string sFakeOrderId = this.GetFakeOrderId(sOrderId, iLevel, bTarget);

                // Deleting a leg that was never stored does nothing.
                if (bDelete)
                {
                    if (this.PRI_oBracketLegs.ContainsKey(sFakeOrderId))
                    {
                        // While orders are hidden, a leg due for deletion stays in
                        // PRI_oBracketLegs, so it is still found and removed once orders are shown
                        // again.
                        if (this.PRI_bHideOrders)
                        {
                            return;
                        }

                        // The drawn order is removed first, then the link, and last the stored
                        // record.
                        this.UpdateOrders(sFakeOrderId, TimeBars.Operation.Remove, true, null);
                        this.UpdateBracketLinks(Operation.Remove, sOrderId, sFakeOrderId);

                        this.PRI_oBracketLegs.Remove(sFakeOrderId);
                    }
                    return;
                }

                // If the parent basket is not in the order store or no price can be computed,
                // nothing is stored or drawn.
                OrderRecord oFakeOrder = this.GetFakeOrder(sOrderId, iQty, iLevel, bTarget);
                if (oFakeOrder == null)
                {
                    return;
                }

                // A new leg is stored even while orders are hidden, but it is drawn and linked
                // only when they are shown.
                if (!this.PRI_oBracketLegs.ContainsKey(sFakeOrderId))
                {
                    this.PRI_oBracketLegs.Add(sFakeOrderId, oFakeOrder);

                    if (this.PRI_bHideOrders)
                    {
                        return;
                    }

                    // The new leg is drawn first and then linked to its parent basket.
                    this.UpdateOrders(sFakeOrderId, Operation.Add, true, oFakeOrder);
                    this.UpdateBracketLinks(Operation.Add, sOrderId, sFakeOrderId);
                    return;
                }

                // An existing leg is replaced, so a later message with a new quantity redraws it.
                this.PRI_oBracketLegs[sFakeOrderId] = oFakeOrder;

                if (this.PRI_bHideOrders)
                {
                    return;
                }

                this.UpdateOrders(sFakeOrderId, Operation.Modify, true, oFakeOrder);
                this.UpdateBracketLinks(Operation.Modify, sOrderId, sFakeOrderId);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Builds a synthetic OrderRecord for a target or stop leg placed iLevel ticks from the
        /// parent's price. Returns null when the parent is missing or the tick calculation yields
        /// no usable price.
        /// </summary>
        private OrderRecord GetFakeOrder(string sBasketId, int iQty, int iLevel,
            bool bTarget)
        {
            try
            {
                OrderRecord oOrder;
                // Returns null if the parent order is not in the order store, and then no leg is
                // created.
                if (!AppMain.PUB_oOrderStore.Contains(sBasketId, out oOrder))
                {
                    return null;
                }

                OrderRecord oFakeOrder = new OrderRecord();
                // Field 15 carries the same id that GetFakeOrderId builds, so the record and its
                // PRI_oBracketLegs key agree.
                oFakeOrder.Set(15, sBasketId + (bTarget ? "t" : "s") + iLevel);

                bool bIsBuy;
                // A leg always takes the side opposite the parent. bIsBuy sets which way
                // GetTicksFromTick counts from the parent price: for a buy parent, the target
                // counts one way and the stop the other.
                if (oOrder.Get(19) == "B")
                {
                    oFakeOrder.Set(19, "S");
                    if (bTarget)
                    {
                        bIsBuy = true;
                    }
                    else
                    {
                        bIsBuy = false;
                    }
                }
                else
                {
                    oFakeOrder.Set(19, "B");
                    if (bTarget)
                    {
                        bIsBuy = false;
                    }
                    else
                    {
                        bIsBuy = true;
                    }
                }

                // As called from HandleBracketStop, this branch is reached only when the stop
                // quantity exceeds the target quantity, so the value is at least 1.
                oFakeOrder.Set(56, iQty.ToString());

                // The parent's field 29 price is used when present, otherwise field 23.
                string sPrice = oOrder.Get(29);
                if (sPrice.Length == 0)
                {
                    sPrice = oOrder.Get(23);
                }
                // The price is converted to tick format for counting levels and converted back
                // with GetInAPIFormat before it is stored in field 23.
                sPrice = CalTick.GetInTickFormat(this.PRI_sToken, sPrice);
                List<string> liPrices;
                // GetTicksFromTick must return 1 and produce at least one non-empty price. The
                // last price in the list is used as the leg price.
                if (CalTick.GetTicksFromTick(this.PRI_sToken, iLevel, sPrice, bIsBuy, out liPrices, null) != 1)
                {
                    return null;
                }

                if (liPrices.Count == 0)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(liPrices[liPrices.Count - 1]))
                {
                    return null;
                }
                oFakeOrder.Set(23, MainFrame.GetInAPIFormat(
                    this.PRI_sToken, liPrices[liPrices.Count - 1]));

                // The level is kept in field 190 so UpdateFakeOrder can recompute the price later.
                oFakeOrder.Set(190, iLevel.ToString());

                if (bTarget)
                {
                    // Targets get type "L" and stops get "STP". UpdateFakeOrder treats only "L" as
                    // a target when it recomputes a leg.
                    oFakeOrder.Set(30, "L");
                }
                else
                {
                    oFakeOrder.Set(30, "STP");
                }

                oFakeOrder.Set(147, sBasketId);
                // Field 128 is copied from the parent so the leg carries the parent's value for
                // it.
                oFakeOrder.Set(128, oOrder.Get(128));
                // This status marks the record as a drawn pending leg rather than a working order.
                oFakeOrder.Set(27, "bracket pending");

                return oFakeOrder;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        /// <summary>
        /// Recomputes an existing leg's price from its parent and returns the same record after
        /// changing it in place. Returns null if the parent is missing or the tick calculation
        /// fails, and field 19 may already have been changed by then.
        /// </summary>
        private OrderRecord UpdateFakeOrder(string sBasketId, OrderRecord oOrder)
        {
            try
            {
                OrderRecord oParentOrder;
                if (!AppMain.PUB_oOrderStore.Contains(sBasketId, out oParentOrder))
                {
                    return null;
                }

                string sPrice;
                bool bTarget, bIsBuy;

                // A leg is treated as a target only when its order type is "L". Any other type is
                // recomputed as a stop.
                if (oOrder.Get(30) == "L")
                {
                    bTarget = true;
                }
                else
                {
                    bTarget = false;
                }

                // Only the sell-parent branch writes field 19, setting it to "B". For a buy
                // parent, the leg's stored side is left as it is.
                if (oParentOrder.Get(19) == "B")
                {
                    if (bTarget)
                    {
                        bIsBuy = true;
                    }
                    else
                    {
                        bIsBuy = false;
                    }
                }
                else
                {
                    oOrder.Set(19, "B");
                    if (bTarget)
                    {
                        bIsBuy = false;
                    }
                    else
                    {
                        bIsBuy = true;
                    }
                }

                int iLevel;
                // If field 190 does not parse, the level defaults to 0.
                int.TryParse(oOrder.Get(190), out iLevel);

                // Recomputes the leg price from the parent's field 64, falling back to field 23
                // when it is empty.
                sPrice = oParentOrder.Get(64);
                // GetFakeOrder reads field 29 first instead, so a leg's first price and its
                // recomputed price may start from different parent fields.
                if (sPrice.Length == 0)
                {
                    sPrice = oParentOrder.Get(23);
                }
                sPrice = CalTick.GetInTickFormat(this.PRI_sToken, sPrice);
                List<string> liPrices;
                if (CalTick.GetTicksFromTick(this.PRI_sToken, iLevel, sPrice, bIsBuy, out liPrices, null) != 1)
                {
                    return null;
                }

                if (liPrices.Count == 0)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(liPrices[liPrices.Count - 1]))
                {
                    return null;
                }
                oOrder.Set(23, MainFrame.GetInAPIFormat(
                    this.PRI_sToken, liPrices[liPrices.Count - 1]));

                // Field 128 is copied again, so the leg follows any change to this value on the
                // parent.
                oOrder.Set(128, oParentOrder.Get(128));

                return oOrder;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        /// <summary>
        /// Must build the same id as field 15 in GetFakeOrder, so lookups in PRI_oBracketLegs match
        /// the stored legs.
        /// </summary>
        private string GetFakeOrderId(string sBasketId, int iLevel, bool bTarget)
        {
            try
            {
                // For example, basket "42" at level 3 gives "42s3" for a stop and "42t3" for a
                // target at the same level.
                return sBasketId + (bTarget ? "t" : "s") + iLevel;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }
    }
}
