/*
 * Loads historical bars and indicator data into the chart control and keeps its visible window,
 * scroll bar and horizontal price lines in step with them. notify is the response callback. It
 * sorts each reply by the code doInitialCheck returns: 0 reports no data, -1 finishes the request
 * and triggers PopulateChart or PopulateIndicator, and any other code forwards the data message to
 * the form's window with SendMessage. PopulateChart appends PRI_oData and then the usable part of
 * PRI_oCache through AppendValue, which writes every price series and indicator value for a bar.
 * UpdateRecords then picks the visible range, and trend lines are redrawn from their start record
 * out to CalculateDeltaRec.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using STOCKCHARTXLib;
namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
	{
		/// <summary>
		/// Returns true unless the time filter is on, the chart is intraday, and the chart type is
		/// not range, tick or volume; in that case ValidateTime decides. On an exception it logs
		/// and returns true, so an error keeps the bar rather than dropping it.
		/// </summary>
		private bool CanAddToChartFake(int iSSBODay)
		{
			try
			{
				if (!PRI_bFilterTime)
				{
					return true;
				}
				if (PRI_bDaily)
				{
					return true;
				}
				switch (PRI_oChartType)
				{
				case ChartType.RangeBar:
				case ChartType.TickBar:
				case ChartType.VolumeBar:
					return true;
				default:
					return ValidateTime(iSSBODay);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Tests a seconds-since-midnight value against [PRI_iSecondsFrom, PRI_iSecondsTo], with
		/// both ends inclusive. When From is greater than To, the window wraps past midnight. For
		/// example, with From 79200 and To 7200, the value 3600 passes and 43200 fails.
		/// </summary>
		private bool ValidateTime2(int iSSBODay)
		{
			try
			{
				if (PRI_iSecondsFrom > PRI_iSecondsTo)
				{
					if (iSSBODay >= PRI_iSecondsFrom || iSSBODay <= PRI_iSecondsTo)
					{
						return true;
					}
				}
				else if (iSSBODay >= PRI_iSecondsFrom && iSSBODay <= PRI_iSecondsTo)
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		private void UpdateRecords(double dJDate = -1.0, int iNth = -1, bool bForceUpdate = false)
		{
			try
			{
				// Grows the scroll range by one on each call, whether or not a record was actually
				// added.
				if (PRI_oHzScroll.Visible)
				{
					PRI_oHzScroll.Maximum++;
				}
				UpdateWholeCount(false);
				// With the box unchecked, the whole series is shown and no scroll adjustment is
				// made.
				if (!PRI_oChkMax.Checked)
				{
					PRI_oChart.FirstVisibleRecord = 1;
					PRI_oChart.LastVisibleRecord = PRI_oChart.RecordCount;
					doUpdateChart(bForceUpdate);
					return;
				}
				// Places the record dated dJDate iNth records after the first visible one and
				// shows PRI_iVisibleRecords records from there. For example, with that record at
				// 500, iNth 20, 100 visible and 550 records, the first visible is 480 and the last
				// is 580, which overflows. The window is then pinned to 450..550.
				if (dJDate != -1.0 && iNth != -1)
				{
					int num = PRI_oChart.GetRecordByJDate(dJDate) - iNth;
					int num2 = num + PRI_iVisibleRecords;
					if (num2 > PRI_oChart.RecordCount)
					{
						num2 = PRI_oChart.RecordCount;
						PRI_oChart.LastVisibleRecord = PRI_oChart.RecordCount;
						num = PRI_oChart.RecordCount - PRI_iVisibleRecords;
						if (num <= 0)
						{
							num = 1;
						}
						PRI_oChart.FirstVisibleRecord = num;
					}
					else if (num < 1)
					{
						num = 1;
						if (PRI_iVisibleRecords < PRI_oChart.RecordCount)
						{
							num2 = PRI_iVisibleRecords;
						}
						else
						{
							num2 = PRI_oChart.RecordCount;
						}
					}
					PRI_oChart.FirstVisibleRecord = num;
					PRI_oChart.LastVisibleRecord = num2;
					doUpdateChart(bForceUpdate);
					ApplyScroll();
					return;
				}
				// With no anchor, the window shows the newest records. With 50 records and 100
				// visible, the first record clamps to 1.
				PRI_oChart.LastVisibleRecord = PRI_oChart.RecordCount;
				int num3 = PRI_oChart.RecordCount - PRI_iVisibleRecords;
				if (num3 <= 0)
				{
					num3 = 1;
				}
				PRI_oChart.FirstVisibleRecord = num3;
				doUpdateChart(bForceUpdate);
				ApplyScroll();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Restores a window captured before a redraw. If that window ended on what is now the
		/// second-to-last record (one bar was just appended), the window shifts right by one so the
		/// newest bar stays in view. For example, 401..500 becomes 402..501 once RecordCount is
		/// 501.
		/// </summary>
		private void UpdateRecords(int iPrevFirst, int iPrevLast, bool bForceUpdate = false)
		{
			try
			{
				bool flag = false;
				UpdateWholeCount(false);
				// A short series or an unchecked box shows every record, and the previous window
				// is discarded.
				if (!PRI_oChkMax.Checked || PRI_oChart.RecordCount <= PRI_iVisibleRecords)
				{
					PRI_oChart.FirstVisibleRecord = 1;
					PRI_oChart.LastVisibleRecord = PRI_oChart.RecordCount;
					doUpdateChart(bForceUpdate);
					return;
				}
				doUpdateChart(bForceUpdate);
				if (iPrevLast == PRI_oChart.RecordCount - 1)
				{
					iPrevLast++;
					iPrevFirst++;
					flag = true;
					if (iPrevFirst <= 0)
					{
						iPrevFirst = 1;
					}
				}
				PRI_oChart.FirstVisibleRecord = iPrevFirst;
				PRI_oChart.LastVisibleRecord = iPrevLast;
				ApplyScroll();
				// Moves the scroll bar one step to follow the shift, but only while Value stays
				// below Maximum - 1 - LargeChange.
				if (flag && PRI_oHzScroll.Value + 1 <= PRI_oHzScroll.Maximum - 1 - PRI_oHzScroll.LargeChange)
				{
					PRI_oHzScroll.Value++;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				// Blocks the calling thread until the form handle is set, because the SendMessage
				// calls below need a valid target window.
				while (PRO_iHandle == IntPtr.Zero)
				{
					Thread.Sleep(100);
				}
				string rqType;
				int num = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out rqType);
				string text = oOMReq.OMgetRequest();
				// A result of 0 means the request returned nothing: the request is removed from
				// its matching tracking list and a "no data" message is shown.
				if (num == 0)
				{
					if (PRI_bDebugMode)
					{
						UpdateDebugText(GetInText(oMnm));
					}
					switch (text)
					{
					default:
						AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
						// In debug mode, the info text is cleared for other requests, except
						// subscribe, publish and unpublish traffic.
						if (PRI_bDebugMode && !text.StartsWith("subscribe") && !text.StartsWith("publish") && !text.StartsWith("unpublish"))
						{
							UpdateInfoText("");
						}
						break;
					case "update_target_bracket_level":
					case "update_stop_bracket_level":
					case "show_brackets":
					case "show_bracket_stops":
						AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
						break;
					case GET_INDICATOR:
						AppMain.PUB_oOmneConn.removeINDRequest(oOMReq);
						UpdateInfoText("No indicator data.");
						break;
					case GET_TIME_BARS:
					case GET_SEC_BARS:
					case GET_AGG_SEC_BARS:
					case GET_AGG_TIME_BARS:
					case GET_DAILY_BARS:
					case GET_WEEKLY_BARS:
					case GET_RANGE_BARS:
					case GET_CRANGE_BARS:
					case GET_TICK_BARS:
					case GET_CTICK_BARS:
					case GET_VOL_BARS:
					case GET_CVOL_BARS:
					case GET_SINGLE_TICKS:
						AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
						UpdateInfoText("No bar data.");
						break;
					}
					return;
				}
				// A result of -1 ends a request: it is untracked, and the loading text is set
				// synchronously before population is queued.
				if (num == -1)
				{
					if (PRI_bDebugMode)
					{
						UpdateDebugText(GetInText(oMnm));
					}
					switch (text)
					{
					default:
						AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
						break;
					case "update_target_bracket_level":
					case "update_stop_bracket_level":
						AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
						break;
					case "show_brackets":
						AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
						HandleBracketTargetRRFinish();
						break;
					case "show_bracket_stops":
						AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
						HandleBracketStopRRFinish();
						break;
					case GET_INDICATOR:
						AppMain.PUB_oOmneConn.removeINDRequest(oOMReq);
						BeforePopulateIndicator();
						// The indicator key is read from field 10100 of the request's own message,
						// not from the reply.
						PopulateIndicator(oOMReq.OMgetRqNM().OMgetDataString(10100, 0));
						break;
					case GET_TIME_BARS:
					case GET_SEC_BARS:
					case GET_AGG_SEC_BARS:
					case GET_AGG_TIME_BARS:
					case GET_DAILY_BARS:
					case GET_WEEKLY_BARS:
					case GET_RANGE_BARS:
					case GET_CRANGE_BARS:
					case GET_TICK_BARS:
					case GET_CTICK_BARS:
					case GET_VOL_BARS:
					case GET_CVOL_BARS:
						AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
						BeforePopulateChart();
						PopulateChart();
						break;
					case GET_SINGLE_TICKS:
						AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
						BeforePopulateChart();
						// Single-tick data is populated with bReverse set, so PRI_oData is flipped
						// before it is appended.
						PopulateChart(bReverse: true);
						break;
					}
					return;
				}
				// Any other result carries data. Each type is sent to the form window under its
				// own message id, with a GCHandle that keeps oMnm alive while only its pointer
				// travels. Bracket level updates are consumed without any action.
				switch (text)
				{
				default:
					return;
				case "update_target_bracket_level":
				case "update_stop_bracket_level":
					break;
				case "show_brackets":
					HandleBracketTarget(oMnm, bRR: true);
					break;
				case "show_bracket_stops":
					HandleBracketStop(oMnm, bRR: true);
					break;
				case GET_INDICATOR:
					User32Local.SendMessage(PRO_iHandle, 1048, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
					break;
				case GET_TIME_BARS:
				case GET_SEC_BARS:
				case GET_AGG_SEC_BARS:
				case GET_AGG_TIME_BARS:
				case GET_DAILY_BARS:
				case GET_WEEKLY_BARS:
					// Time-based bar messages whose field 19109 equals "0" are not forwarded.
					if (!(oMnm.OMgetDataString(19109, 0) == "0"))
					{
						User32Local.SendMessage(PRO_iHandle, 1040, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
					}
					break;
				case GET_RANGE_BARS:
				case GET_CRANGE_BARS:
				case GET_TICK_BARS:
				case GET_CTICK_BARS:
				case GET_VOL_BARS:
				case GET_CVOL_BARS:
					User32Local.SendMessage(PRO_iHandle, 1049, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
					break;
				case GET_SINGLE_TICKS:
					User32Local.SendMessage(PRO_iHandle, 1064, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
					break;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Applies a loaded indicator on the UI thread. It is skipped if the form has no handle,
		/// the chart is not yet loaded, or the symbol has no registered indicator.
		/// </summary>
		private void PopulateIndicator(string sSymbol)
		{
			try
			{
				// BeginInvoke returns at once, so the notify thread is not held while records are
				// edited.
				if (base.InvokeRequired)
				{
					BeginInvoke(new Action<string>(PopulateIndicator), sSymbol);
				}
				else if (!base.IsHandleCreated)
				{
					ClearInfoText();
				}
				else if (!PRI_bChartLoaded)
				{
					ClearInfoText();
				}
				else if (!PRI_oIndBySymbol.ContainsKey(sSymbol))
				{
					ClearInfoText();
				}
				else
				{
					Indicator3 indicator = PRI_oIndBySymbol[sSymbol];
					for (int i = 0; i < indicator.IndData.Count; i++)
					{
						EditIndicatorValueByRecord(indicator, indicator.IndData[i]);
					}
					// Updates cached while the indicator was loading are applied after the bulk
					// data, so later values overwrite earlier ones. The cache is then cleared so
					// these updates are not replayed.
					for (int j = 0; j < indicator.IndCache.Count; j++)
					{
						EditIndicatorValueByRecord(indicator, indicator.IndCache[j]);
					}
					indicator.IndCache.Clear();
					ClearInfoText();
					doUpdateChart(bForeUpdate: true);
					UpdatePriceInfoForInd();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				ClearInfoText();
			}
		}

		private void BeforePopulateChart()
		{
			try
			{
				// Uses Invoke rather than BeginInvoke so the loading text is in place before
				// PopulateChart is queued. DoNotResetInfo keeps that text from being replaced in
				// the meantime.
				if (base.InvokeRequired)
				{
					Invoke(new Action(BeforePopulateChart));
					return;
				}
				if (PRI_oData.Count > 0)
				{
					InfoText = "Loading " + PRI_oData.Count + " bars...";
				}
				else
				{
					InfoText = "Loading...";
				}
				DoNotResetInfo = true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void BeforePopulateIndicator()
		{
			try
			{
				if (base.InvokeRequired)
				{
					Invoke(new Action(BeforePopulateIndicator));
					return;
				}
				InfoText = "Loading indicator data...";
				DoNotResetInfo = true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void UpdateInfoText(string sText)
		{
			try
			{
				if (base.InvokeRequired)
				{
					Invoke(new Action<string>(UpdateInfoText), sText);
				}
				else
				{
					InfoText = sText;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Builds a placeholder bar at oDt whose prices and volumes are NULL_VALUE, so no candle is
		/// drawn for it. Returns null on error, which stops the gap filling in GetEmpties.
		/// </summary>
		private BarData GetEmptyBar(DateTime oDt)
		{
			try
			{
				BarData barData = new BarData();
				if (PRI_bDaily)
				{
					// Daily bars are dated at midnight plus 2 seconds instead of the actual time
					// of day.
					barData.jDate = ToJulianDate(oDt.Year, oDt.Month, oDt.Day, 0, 0, 2);
				}
				else
				{
					barData.jDate = ToJulianDate(oDt.Year, oDt.Month, oDt.Day, oDt.Hour, oDt.Minute, oDt.Second);
				}
				barData.Dt = oDt;
				if (!PRI_bSecond)
				{
					// For minute bars, the marker drops the seconds so it matches the markers of
					// live bars in the same minute.
					barData.sTimebarMarker = oDt.AddSeconds(0.0 - (double)oDt.Second).ToString();
				}
				else
				{
					barData.sTimebarMarker = oDt.ToString();
				}
				barData.Ticks = oDt.Ticks;
				barData.SSBODay = (int)oDt.TimeOfDay.TotalSeconds;
				if (!PRI_bDaily)
				{
					barData.Date = oDt.ToString(PRI_sDateFormat, PUB_oDtFormat);
					barData.Time = oDt.ToString(PRI_sTimeFormat, PRI_oTmFormat);
					barData.DisplayDate = barData.Date + " " + StringTable.TIMEZONEPURE;
				}
				else
				{
					barData.Date = oDt.ToString(PRI_sDateFormatDaily);
					barData.Time = oDt.ToString(PRI_sTimeFormatDaily);
					barData.DisplayDate = barData.Date;
				}
				barData.NumTrades = 0.0;
				barData.Volume = NULL_VALUE;
				barData.ConVolume = NULL_VALUE;
				barData.HighPrice = NULL_VALUE;
				barData.LowPrice = NULL_VALUE;
				barData.OpenPrice = NULL_VALUE;
				barData.ClosePrice = NULL_VALUE;
				barData.Color = Color.Red;
				return barData;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return null;
			}
		}

		/// <summary>
		/// Creates placeholder bars every PRI_iInterval seconds or minutes strictly between oPrev
		/// and oCur, up to MAX_EMPTIES of them. For example, 5-minute bars from 10:00 to 10:20 give
		/// 10:05, 10:10 and 10:15. It returns false when nothing was created, including a gap of
		/// exactly one interval.
		/// </summary>
		private bool GetEmpties(DateTime oCur, DateTime oPrev, out List<BarData> oList)
		{
			oList = null;
			try
			{
				int num = 0;
				TimeSpan timeSpan = oCur - oPrev;
				if (PRI_bSecond)
				{
					if (timeSpan.TotalSeconds <= 1.0)
					{
						return false;
					}
					// The (int) cast truncates, so a gap of 5.9 minutes on a 5-minute chart counts
					// as exactly one interval and produces no empty bars.
					if ((int)timeSpan.TotalSeconds == PRI_iInterval)
					{
						return false;
					}
					oList = new List<BarData>();
					DateTime dateTime;
					while ((dateTime = oPrev.AddSeconds(PRI_iInterval)) < oCur && num < MAX_EMPTIES)
					{
						num++;
						BarData emptyBar = GetEmptyBar(dateTime);
						if (emptyBar == null)
						{
							break;
						}
						oList.Add(emptyBar);
						oPrev = dateTime;
					}
				}
				else
				{
					if (timeSpan.TotalMinutes <= 0.0)
					{
						return false;
					}
					if ((int)timeSpan.TotalMinutes == PRI_iInterval)
					{
						return false;
					}
					oList = new List<BarData>();
					DateTime dateTime2;
					while ((dateTime2 = oPrev.AddMinutes(PRI_iInterval)) < oCur && num < MAX_EMPTIES)
					{
						num++;
						BarData emptyBar2 = GetEmptyBar(dateTime2);
						if (emptyBar2 == null)
						{
							break;
						}
						oList.Add(emptyBar2);
						oPrev = dateTime2;
					}
				}
				if (oList.Count > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return false;
			}
		}

		/// <summary>
		/// Fills the gap between the last loaded bar and the first cached live bar, or the current
		/// time when nothing is cached. If no bars loaded, the gap starts at PRI_oStart, but only
		/// when PRI_oStart is set and the lookback is not custom.
		/// </summary>
		private void PopulateLastEmpties()
		{
			try
			{
				DateTime oPrev;
				if (PRI_oData.Count > 0)
				{
					oPrev = PRI_oData[PRI_oData.Count - 1].Dt;
				}
				else
				{
					if (!(PRI_oStart != DateTime.MaxValue) || PRI_bCustomLB)
					{
						return;
					}
					oPrev = PRI_oStart;
				}
				DateTime oCur;
				if (PRI_oCache.Count > 0)
				{
					oCur = PRI_oCache[0].Dt;
				}
				else
				{
					oCur = DateTime.Now;
					// The current time is truncated to the minute for minute bars so the last
					// placeholder lines up with bar boundaries.
					if (!PRI_bSecond)
					{
						oCur = oCur.AddSeconds(0.0 - (double)oCur.Second);
					}
				}
				if (GetEmpties(oCur, oPrev, out var oList))
				{
					for (int i = 0; i < oList.Count; i++)
					{
						BarData barData = oList[i];
						// Bars rejected by the time filter are left off the chart but are still
						// added to PRI_oDataCpy, which keeps every bar.
						if (CanAddToChart(barData))
						{
							PRI_oData.Add(barData);
						}
						PRI_oDataCpy.Add(barData);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Loads the chart only once: PRI_bChartLoaded is set before appending, and later calls
		/// just clear the info text. The method runs on the UI thread through BeginInvoke.
		/// </summary>
		private void PopulateChart(bool bReverse = false)
		{
			try
			{
				if (base.InvokeRequired)
				{
					BeginInvoke(new Action<bool>(PopulateChart), bReverse);
				}
				else if (!base.IsHandleCreated)
				{
					ClearInfoText();
				}
				else if (PRI_bChartLoaded)
				{
					ClearInfoText();
				}
				else
				{
					BarData barData = null;
					if (PRI_oChartType == ChartType.TimeBar && !PRI_bCustomLB)
					{
						PopulateLastEmpties();
					}
					// With no cached live bars, the last historical marker becomes
					// PRI_sLastBarMarker.
					if (PRI_oCache.Count == 0 && PRI_oDataCpy.Count > 0)
					{
						PRI_sLastBarMarker = PRI_oDataCpy[PRI_oDataCpy.Count - 1].sTimebarMarker;
					}
					PRI_bChartLoaded = true;
					if (bReverse)
					{
						PRI_oData.Reverse();
					}
					// Bars are appended with trend updates suppressed, and the trend lines are
					// redrawn once after the loop.
					for (int i = 0; i < PRI_oData.Count; i++)
					{
						barData = PRI_oData[i];
						AppendValue(barData, bDoNotTouchCache: false, bUpdateTrend: false);
					}
					for (int j = 0; j < PRI_oCache.Count; j++)
					{
						BarData barData2 = PRI_oCache[j];
						// Cached bars older than the last historical bar, or sharing its marker,
						// are dropped because history already covers them. If PRI_oData was empty,
						// barData is null and every cached bar is kept.
						if (barData != null && barData2.jDate < barData.jDate)
						{
							continue;
						}
						if (barData != null && barData2.sTimebarMarker == barData.sTimebarMarker)
						{
							continue;
						}
						PRI_oDataCpy.Add(barData2);
						if (CanAddToChart(barData2))
						{
							PRI_oData.Add(barData2);
							AppendValue(barData2, bDoNotTouchCache: false, bUpdateTrend: false);
						}
					}
					PRI_oCache.Clear();
					// Index of the bar that subsequent live updates refer to.
					PRI_iCurrentBar = PRI_oData.Count;
					UpdateRecords(-1.0, -1, bForceUpdate: true);
					if (PRI_oChart.RecordCount > 0)
					{
						if (PRI_bShowPriceInfo)
						{
							ShowPriceInfo(bShow: true);
						}
						// Fills the price panel with the first and last records.
						PRI_oPriceInfo.PopulateValues(1, PRI_oPriceInfo.FIRST);
						PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
						if (PRI_bDaily)
						{
							// Daily charts turn off real-time x-axis labels, while intraday charts
							// turn them on.
							PRI_oChart.RealTimeXLabels = false;
						}
						else
						{
							PRI_oChart.RealTimeXLabels = true;
						}
					}
					if (PRI_bFilterTime)
					{
						PRI_oTmFilter.PRI_oChkFilter.Checked = true;
					}
					ClearInfoText();
					if (PRI_bShowAsk)
					{
						EnDisAskTrendLine(bEnable: true, bForce: true);
					}
					if (PRI_bShowBid)
					{
						EnDisBidTrendLine(bEnable: true, bForce: true);
					}
					if (PRI_bShowTrd)
					{
						EnDisTrdTrendLine(bEnable: true, bForce: true);
					}
					if (PRI_bShowAOFP)
					{
						EnDisAOFPTrendLine(bEnable: true, bForce: true);
					}
					// Redraws lines that were created before the load, then recomputes the visible
					// range once more.
					if (PRI_oTrendLines.Count > 0)
					{
						UpdateTrendLines();
						UpdateRecords(-1.0, -1, bForceUpdate: true);
					}
					if (!string.IsNullOrEmpty(PRI_sAccKey))
					{
						FilterAndPopulateOrdersAndFills();
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				ClearInfoText();
			}
		}

		private void FilterAndPopulateOrdersAndFills()
		{
			try
			{
				GetBrackets();
				FilterAndPopulateFills();
				FilterAndPopulateOrders();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Draws a label holding the current tick count above the high of every 10th record, in
		/// pink when the record is a multiple of 20 and sky blue otherwise.
		/// </summary>
		private void AddSampleObjects(int iRecord)
		{
			try
			{
				int xPixel = PRI_oChart.GetXPixel(iRecord);
				double value = PRI_oChart.GetValue(HIGH, iRecord);
				int yPixel = PRI_oChart.GetYPixel(0, value);
				string text = DateTime.Now.Ticks.ToString();
				if (iRecord % 20 == 0)
				{
					PRI_oChart.AddStaticText(0, "s1", text, (uint)ColorTranslator.ToOle(Color.Pink), bDisplayBeforeData: false, xPixel, yPixel);
				}
				else if (iRecord % 10 == 0)
				{
					PRI_oChart.AddStaticText(0, "b1", text, (uint)ColorTranslator.ToOle(Color.SkyBlue), bDisplayBeforeData: false, xPixel, yPixel);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Writes one bar into every chart series at its Julian date, so a new record is created
		/// that RecordCount then points to.
		/// </summary>
		private void AppendValue(BarData oBar, bool bDoNotTouchCache = false, bool bUpdateTrend = true)
		{
			try
			{
				PRI_oChart.AppendValue(OPEN, oBar.jDate, oBar.OpenPrice);
				PRI_oChart.AppendValue(HIGH, oBar.jDate, oBar.HighPrice);
				PRI_oChart.AppendValue(LOW, oBar.jDate, oBar.LowPrice);
				if (PRI_iDTicks != 0)
				{
					// The HIGH2/LOW2 bands sit PRI_iDTicks ticks outside the bar. For example, 4
					// ticks times a tick value of 0.25 gives bands at high + 1.0 and low - 1.0.
					double num = (double)PRI_iDTicks * (double)PRI_mQValue;
					PRI_oChart.AppendValue(HIGH2, oBar.jDate, oBar.HighPrice + num);
					PRI_oChart.AppendValue(LOW2, oBar.jDate, oBar.LowPrice - num);
				}
				PRI_oChart.AppendValue(CLOSE, oBar.jDate, oBar.ClosePrice);
				PRI_oChart.AppendValue(TRADE, oBar.jDate, oBar.ClosePrice);
				if (PRI_bVolTypeCon)
				{
					PRI_oChart.AppendValue(VOLUME, oBar.jDate, oBar.ConVolume);
				}
				else
				{
					PRI_oChart.AppendValue(VOLUME, oBar.jDate, oBar.Volume);
				}
				if (oBar.IsEmpty)
				{
					// The colour is set after the append, so RecordCount addresses the new record.
					PRI_oChart.set_BarColor(PRI_oChart.RecordCount, CLOSE, ColorTranslator.ToOle(Color.LightSkyBlue));
				}
				if (oBar.sTimebarMarker != null)
				{
					// Maps the marker to its 1-based record number; a repeated marker overwrites
					// the earlier entry.
					PRI_oRecordByMarker[oBar.sTimebarMarker] = PRI_oChart.RecordCount;
				}
				if (PRI_oIndBySymbol.Count > 0)
				{
					AppendIndicatorValues(oBar);
				}
				if (bUpdateTrend && PRI_oTrendLines.Count > 0)
				{
					UpdateTrendLines();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Draws each linked pair as a vertical line at its record, spanning from its high price to
		/// its low price; pairs without a key are skipped.
		/// </summary>
		private void UpdateLO()
		{
			try
			{
				foreach (LO value in PRI_oOCOLinks.Values)
				{
					if (value.sKey != null)
					{
						PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, value.sKey, value.iRec, value.dHightPrice, value.iRec, value.dLowPrice);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Redraws each stored horizontal line at its price, from its start record (or 0) to
		/// CalculateDeltaRec. It then updates the linked lines and whichever bid, ask, trade and
		/// AOFP lines are enabled.
		/// </summary>
		private void UpdateTrendLines()
		{
			try
			{
				PRI_iUpdateTrend = 0;
				int iRight = CalculateDeltaRec();
				for (int i = 0; i < PRI_oTrendLines.Count; i++)
				{
					string text = PRI_oTrendLines.Keys[i];
					double num = PRI_oTrendLines[text];
					int iLeft;
					if (PRI_oTrendLinesW.ContainsKey(text))
					{
						iLeft = PRI_oTrendLinesW[text].iStartRec;
					}
					else
					{
						iLeft = 0;
					}
					PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, text, iLeft, num, iRight, num);
				}
				UpdateLO();
				if (PRI_bShowBid)
				{
					UpdateBid();
				}
				if (PRI_bShowAsk)
				{
					UpdateAsk();
				}
				if (PRI_bShowTrd)
				{
					UpdateTrd();
				}
				if (PRI_bShowAOFP)
				{
					UpdateAOFP();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Same as the first half of UpdateTrendLines, leaving the linked lines and quote lines
		/// untouched.
		/// </summary>
		private void UpdateTrendLinesOnly()
		{
			try
			{
				PRI_iUpdateTrend = 0;
				int iRight = CalculateDeltaRec();
				for (int i = 0; i < PRI_oTrendLines.Count; i++)
				{
					string text = PRI_oTrendLines.Keys[i];
					double num = PRI_oTrendLines[text];
					int iLeft;
					if (PRI_oTrendLinesW.ContainsKey(text))
					{
						iLeft = PRI_oTrendLinesW[text].iStartRec;
					}
					else
					{
						iLeft = 0;
					}
					PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, text, iLeft, num, iRight, num);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Computes how far right the horizontal lines should reach. It divides the last visible
		/// record's x pixel by its index to get pixels per record, then adds the right margin in
		/// records plus 100. For example, record 200 at x 800 gives 4 pixels per record, so a
		/// 40-pixel margin yields 200 + 10 + 100 = 310.
		/// </summary>
		private int CalculateDeltaRec()
		{
			try
			{
				int lastVisibleRecord = PRI_oChart.LastVisibleRecord;
				if (lastVisibleRecord <= 0)
				{
					return 100;
				}
				double num = (double)PRI_oChart.GetXPixel(lastVisibleRecord) / (double)lastVisibleRecord;
				switch (PRI_iPriceStyle)
				{
				case 1:
				case 2:
				case 3:
				case 4:
					// Price styles 1 to 4 end the lines at the second-to-last record instead.
					return PRI_oChart.RecordCount - 1;
				default:
					if (num != 0.0)
					{
						return lastVisibleRecord + (int)((double)PRI_oChart.RightDrawingSpacePixels / num + 100.0);
					}
					return lastVisibleRecord + 100;
				}
			}
			catch
			{
				// On error, the lines end one past the last record.
				return PRI_oChart.RecordCount + 1;
			}
		}

		private void UpdateAsk()
		{
			try
			{
				// Draws the ask line across the chart and records the price it now shows.
				PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, ASK_TREND, 0, PRI_dAsk, CalculateDeltaRec(), PRI_dAsk);
				PRI_dAskDisplay = PRI_dAsk;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void UpdateTrd()
		{
			try
			{
				PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, TRD_TREND, 0, PRI_dTrade, CalculateDeltaRec(), PRI_dTrade);
				PRI_dTradeDisplayTrend = PRI_dTrade;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void UpdateAOFP()
		{
			try
			{
				PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, AOFP_TREND, 0, PRI_dAOFP, CalculateDeltaRec(), PRI_dAOFP);
				// AOFP uses the alternate colour while PRI_bUpdateAOFPHide is set.
				if (PRI_bUpdateAOFPHide)
				{
					PRI_oChart.set_ObjectColor(ObjectType.RayOrLine, AOFP_TREND, (uint)ColorTranslator.ToOle(PRI_oAOFPColorH));
				}
				else
				{
					PRI_oChart.set_ObjectColor(ObjectType.RayOrLine, AOFP_TREND, (uint)ColorTranslator.ToOle(PRI_oAOFPColor));
				}
				PRI_dAOFPDisplay = PRI_dAOFP;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void UpdateBid()
		{
			try
			{
				PRI_oChart.SetObjectPosition(ObjectType.RayOrLine, BID_TREND, 0, PRI_dBid, CalculateDeltaRec(), PRI_dBid);
				PRI_dBidDisplay = PRI_dBid;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void ShowIndicatorLastTick()
		{
			try
			{
				// When PRI_bPropAdded is set, the last record is excluded and the value is read
				// from the one before it.
				int num = ((!PRI_bPropAdded) ? PRI_oChart.RecordCount : (PRI_oChart.RecordCount - 1));
				foreach (Indicator3 value in PRI_oIndBySymbol.Values)
				{
					for (int i = 0; i < TRIND_LINES.Length; i++)
					{
						// Line group index 1 of TRIND_LINES gets no last-tick label.
						if (i != 1)
						{
							List<string> list = value[TRIND_LINES[i]];
							if (list == null)
							{
								continue;
							}
							for (int j = 0; j < list.Count; j++)
							{
								PRI_oChart.ShowLastTick(list[j], PRI_oChart.GetValue(list[j], num));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Each indicator without data for this bar receives null values, so every indicator series
		/// stays the same length as the price series.
		/// </summary>
		private void AppendIndicatorValues(BarData oBar)
		{
			try
			{
				foreach (Indicator3 value in PRI_oIndBySymbol.Values)
				{
					if (!AppendIndicatorValues(value, oBar))
					{
						AppendIndicatorValuesAsNull(value, oBar);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Matches the bar to indicator data by its timebar marker and returns false when there is
		/// no match. The data slots are positional and follow the order of TRIND_LINES.
		/// </summary>
		private bool AppendIndicatorValues(Indicator3 oInd, BarData oBar)
		{
			try
			{
				if (oBar.sTimebarMarker == null)
				{
					return false;
				}
				if (!oInd.IndHash.ContainsKey(oBar.sTimebarMarker))
				{
					return false;
				}
				Data<double, IndDataPos> data = oInd.IndHash[oBar.sTimebarMarker];
				for (int i = 0; i < TRIND_LINES.Length; i++)
				{
					AppendIndicatorValue(oInd[TRIND_LINES[i]], oBar.jDate, data[i]);
				}
				return true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return false;
			}
		}
	}
}
