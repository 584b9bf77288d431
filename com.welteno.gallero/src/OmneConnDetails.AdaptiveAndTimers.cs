/*
 * Runs the connection's once-a-second housekeeping: it watches the price and order queue backlogs,
 * adapts polling and transport when prices fall behind, blinks status indicators, and keeps a
 * server-time offset. TmTimeTick drives most of it, calling CheckBRDQueue and CheckRMSQueue, which
 * escalate through SetBRDPollAdaptive, SetAdaptiveLevel2 and SetAdaptiveLevel3, and calling
 * TimedOffset until an offset is marked. The static time fields set by TimedOffset are read by the
 * offset and server-time getters. WndProc routes custom window messages to the timer handlers of
 * registered listeners, and the nested Counters class samples CPU and memory performance counters.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace com.welteno.gallero
{
   public partial class OmneConnDetails: Phoenix, WatchCb, RqCb, IUpdateSettings
   {
      #region -= Private variables =-
      /// <summary>
      /// Blink phase for each status indicator; TimerTick flips one each tick while that
      /// indicator's status is not 2.
      /// </summary>
      private static bool PRI_bINTShow = true;
      private static bool PRI_bBRDShow = true;
      private static bool PRI_bRMSShow = true;
      private static bool PRI_bHISShow = true;
      public static int PUB_iScrollLines = 120;
      /// <summary>
      /// -1 means not yet set; CheckBRDQueue fills it on first use and UpdateSettings overwrites it
      /// whenever settings change.
      /// </summary>
      private static int PRI_iMaxWait = -1;

      /// <summary>
      /// Listeners whose HandleTimer is called by WndProc when the matching message arrives.
      /// </summary>
      private static List<IOBNotify> PRI_oOBNotify = new List<IOBNotify>();
      private static List<ICHNotify> PRI_oCHNotify = new List<ICHNotify>();
      private static List<IQBNotify> PRI_oQBNotify = new List<IQBNotify>();

      /// <summary>
      /// Both collections are keyed by each entry's sMarker, so two entries with the same marker
      /// cannot both be held.
      /// </summary>
      public static KeyedCollectionEx<string, Data<string, RecentLogins>> PUB_oRecentLogins =
         new KeyedCollectionEx<string, Data<string, RecentLogins>>(oData => oData.sMarker);

      public static KeyedCollectionEx<string, Data<string, RecentLogins>> PUB_oRecentLoginsInd =
         new KeyedCollectionEx<string, Data<string, RecentLogins>>(oData => oData.sMarker);

      /// <summary>
      /// Server UTC captured when the offset was marked; DateTime.MaxValue means no offset yet, and
      /// the getters below test for that.
      /// </summary>
      private static DateTime PRI_oSrvrUtc = DateTime.MaxValue;
      private static DateTime PRI_oLocalUtc = DateTime.MaxValue;
      /// <summary>
      /// Last computed local-minus-server gap in seconds; decimal.MaxValue until CalcOffsetString
      /// first runs with a marked server time.
      /// </summary>
      private static decimal PRI_dLastOffsetS = decimal.MaxValue;
      private static string PRI_sLastOffset = " +/-secs";
      public static long iMark = -1;
      /// <summary>
      /// Restarted at the moment PRI_oSrvrUtc is captured, so baseline plus elapsed time gives the
      /// current server time.
      /// </summary>
      public static Stopwatch PRI_oSWatch = new Stopwatch();

      #endregion


      #region -= Public methods =-

      /// <summary>
      /// Switches the price feed between its adaptive and base poll settings. It first swaps the
      /// global options, then pushes any changed poll mode or frequency down to the engine. bForce
      /// reapplies the mode and frequency even when they match the cached values. Aggregated mode
      /// and a request for the state already in force both return at once. Only OMException is
      /// caught here.
      /// </summary>
      public void SetBRDPollAdaptive(bool bTurnOn, bool bForce = false)
      {
         try
         {
            if (ConfiguationSettings.IS_AGGREGATED) return;
            if (PRI_bAdaptiveOn == bTurnOn) return;
            PRI_bAdaptiveOn = bTurnOn;

            GlobalOptions oOpt = AppMain.PUB_oGlobalOptions;
            if (PRI_bAdaptiveOn) GlobalOptionsToAdaptive(oOpt);
            else GlobalOptionsToBase(oOpt, true);

            // Captured before SetOBPoll and SetCHPoll run, so it reflects the difference as it
            // stood right after the options swap.
            bool bPolledPrev = false;
            if (PRI_bOBPolled != AppMain.PUB_oGlobalOptions.PolledOB || PRI_bCHPolled != AppMain.PUB_oGlobalOptions.PolledCH)
               bPolledPrev = true;

            SetOBPoll(bForce);
            SetCHPoll(bForce);

            // Moves every subscribed watch to polled or async delivery so all of them match the
            // new option, skipping watches already in that mode.
            if (PRI_bBRDPolled != AppMain.PUB_oGlobalOptions.Polled || bForce)
            {
               PRI_bBRDPolled = AppMain.PUB_oGlobalOptions.Polled;
               ICollection oValues = AppMain.PUB_oSubs.Values;
               if (PRI_bBRDPolled)
                  foreach (Watch oWatch in oValues)
                  {
                     if (!oWatch.RealWatch.isPolled())
                        PRI_oBrdOStreamEngine.setPolled(oWatch.RealWatch);
                  }
               else
                  foreach (Watch oWatch in oValues)
                  {
                     if (oWatch.RealWatch.isPolled())
                        PRI_oBrdOStreamEngine.setAsync(oWatch.RealWatch);
                  }

               AppMain.PUB_oMarketStore.SetOptionBRDPoll();
            }
            if (PRI_iBRDPollFreq != AppMain.PUB_oGlobalOptions.PollFrequency || bForce)
            {
               PRI_iBRDPollFreq = AppMain.PUB_oGlobalOptions.PollFrequency;
               PRI_oBrdOStreamEngine.setPollFreq(PRI_iBRDPollFreq);
            }
            // Raised only after both the book and chart poll settings are applied, so handlers see
            // the final state.
            if (bPolledPrev && OnPolledChanged != null) OnPolledChanged();
            UpdateTmQuotes(PRI_bAdaptiveOn);
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
      #endregion
      #region -= Adaptive window methods =-

      /// <summary>
      /// Runs on its own thread, started by SetAdaptiveLevel3. Setting PRI_bSwitchTxp records that
      /// the alternate connect point is in use, so the next ToggleTransport2 goes back to the
      /// primary.
      /// </summary>
      private void Restart()
      {
         try
         {
            PRI_bSwitching = true;
            PRI_oBrdOStreamEngine.switchTransport(ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA_ALT);
            PRI_bSwitchTxp = true;
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// A switch is refused while hosting or acting as a client, while a switch is already under
      /// way, in aggregated mode, or when no distinct alternate connect point is configured.
      /// </summary>
      private bool CanSwitch()
      {
         try
         {
            if (PRI_bHost || PRI_bClient || PRI_bSwitching) return false;
            if (ConfiguationSettings.IS_AGGREGATED) return false;
            if (string.IsNullOrEmpty(ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA_ALT)) return false;
            if (ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA ==
                ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA_ALT) return false;
            return true;
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return false;
         }
      }

      /// <summary>
      /// Sets PRI_bSwitching before the worker thread starts, so a second call made before the
      /// worker runs is turned away by CanSwitch.
      /// </summary>
      public void ToggleTransport()
      {
         try
         {
            if (CanSwitch())
            {
               PRI_bSwitching = true;
               Thread oTmToggleTxp = new Thread(ToggleTransport2);
               oTmToggleTxp.Start();
            }
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Alternates between the two connect points using PRI_bSwitchTxp. If it is true the primary
      /// is used and the flag is cleared; otherwise the alternate is used and the flag is set.
      /// </summary>
      private void ToggleTransport2()
      {
         try
         {
            string sConnectString;
            if (PRI_bSwitchTxp)
            {
               sConnectString = ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA;
               PRI_oBrdOStreamEngine.switchTransport(sConnectString);
               PRI_bSwitchTxp = false;
            }
            else
            {
               sConnectString = ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA_ALT;
               PRI_oBrdOStreamEngine.switchTransport(sConnectString);
               PRI_bSwitchTxp = true;
            }
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Second escalation step, applied only while adaptive mode is on. The quote-timer interval
      /// check makes repeated calls from CheckBRDQueue do nothing once this level is in force. The
      /// engine poll frequency is set to the fixed value 3000 here, not to the global option.
      /// </summary>
      private void SetAdaptiveLevel2()
      {
         try
         {
            if (!PRI_bAdaptiveOn) return;
            if (PRI_oTmQuotes.Interval == ADAPTIVE_FREQ2) return;
            SetTimerFreq(PRI_sOBTimer, ADAPTIVE_FREQ2);
            SetTimerFreq(PRI_sCHTimer, ADAPTIVE_FREQ2);
            PRI_oBrdOStreamEngine.setPollFreq(3000);
            PRI_oTmQuotes.Interval = ADAPTIVE_FREQ2;
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Third escalation step. Unlike CanSwitch, it also requires PRI_bSwitchTxp to be false, so
      /// it only moves off the primary connect point, never back.
      /// </summary>
      private void SetAdaptiveLevel3()
      {
         try
         {
            // Executed too fast, restart connection
            if (!PRI_bHost && !PRI_bClient && !PRI_bSwitchTxp && !PRI_bSwitching &&
                !string.IsNullOrEmpty(ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA_ALT) &&
                ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA !=
                ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA_ALT)
            {
               LogIfEnabled("**Switching connection...");
               new Thread(Restart).Start();
            }
         }
         catch (OMException oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      #endregion
      #region -= Private methods =-

      /// <summary>
      /// Called once per second from TmTimeTick, so each counter here counts seconds. The backlog
      /// is queued minus consumed messages. Example with a steady backlog of 1200: on the 4th
      /// second adaptive polling turns on, from the 10th second level 2 applies, and on the 31st
      /// second level 3 fires. The level-3 check takes precedence over the others; its counter then
      /// resets, so level 3 can fire again only after another 31 such seconds.
      /// </summary>
      private static void CheckBRDQueue()
      {
         try
         {
            if (PRI_oBRDDevice == null) return;
            OMQueueMeters oMeters = PRI_oBRDDevice.OMgetQueueMeters();
            if (oMeters == null) return;
            PRI_iBuffered = oMeters.OMgetQueued() - oMeters.OMgetConsumed();
            // More than 500msgs in queue for over 3 seconds, scale down poll rate
            if (PRI_iBuffered > 500)
            {
               PRI_iA_BRDQueuedSecs++;
               // More than 1000msgs in queue, extra check
               if (PRI_iBuffered > 1000) PRI_iA_BRDQueuedSecs2++;
               else PRI_iA_BRDQueuedSecs2 = 0;

               // Takes precedence over the lower levels, so on the second level 3 fires, levels 2
               // and 1 are not reapplied.
               if (PRI_iA_BRDQueuedSecs2 > 30)
               {
                  PRI_iA_BRDQueuedSecs2 = 0;
                  // 30 secs consistently over 1000msgs in queue, switch connections
                  if (!ConfiguationSettings.IS_AGGREGATED &&
                      AppMain.PUB_oGlobalOptions.AdaptivePerformance)
                     AppMain.PUB_oOmneConn.SetAdaptiveLevel3();
               }
               else if (PRI_iA_BRDQueuedSecs > 9)
               {
                  // 10 secs consistently over 500msgs in queue, scale upto max wait
                  if (!ConfiguationSettings.IS_AGGREGATED &&
                      AppMain.PUB_oGlobalOptions.AdaptivePerformance)
                     AppMain.PUB_oOmneConn.SetAdaptiveLevel2();
               }
               else if (PRI_iA_BRDQueuedSecs > 3)
               {
                  // 4 secs consistently over 500msgs in queue, scale up 1 period
                  if (!ConfiguationSettings.IS_AGGREGATED &&
                      AppMain.PUB_oGlobalOptions.AdaptivePerformance)
                     AppMain.PUB_oOmneConn.SetBRDPollAdaptive(true);
               }
            }
            else
            {
               // A single second at or below 500 resets both escalation counters and asks for the
               // base poll rate, which returns at once if adaptive mode is already off.
               PRI_iA_BRDQueuedSecs = 0;
               PRI_iA_BRDQueuedSecs2 = 0;
               // Queued messages cleared, revert back to global poll rate
               if (!ConfiguationSettings.IS_AGGREGATED &&
                   AppMain.PUB_oGlobalOptions.AdaptivePerformance)
                  AppMain.PUB_oOmneConn.SetBRDPollAdaptive(false);
            }

            // More than 200msgs in queue for over n seconds, stop updating screen
            if (PRI_iBuffered > 200)
            {
               PRI_iBRDQueuedSecs++;
               // Lazy default for the case where UpdateSettings has not yet run; it depends on
               // whether global options exist.
               if (PRI_iMaxWait == -1)
               {
                  if (AppMain.PUB_oGlobalOptions != null && AppMain.PUB_oGlobalOptions.AdaptivePerformance)
                     PRI_iMaxWait = QUEUE_MAX_TIME_RMS;
                  else
                     PRI_iMaxWait = 5;
               }
               if (PRI_iBRDQueuedSecs > PRI_iMaxWait)
               {
                  // Holds the counter at PRI_iMaxWait + 1 so it cannot grow without bound while
                  // the backlog stays high.
                  PRI_iBRDQueuedSecs--;
                  // Only the change from status 2 to 1 fires the event, sound and log message, so
                  // a long backlog reports once rather than every second.
                  if (PRI_iMarketStatus == 2)
                  {
                     PRI_iMarketStatus = 1;
                     if (!AppMain.PUB_oOmneConn.DenyData && OnStatusChange != null)
                        OnStatusChange(PRI_iMarketStatus, 0, PRI_iBuffered.ToString());
                     MainFrame.doPlaySound("Yellow LED indicating slow computer");
                     CommonImpls.SendLogMessage("Yellow LED: Price (" + PRI_iBuffered + " in queue) " + Counters.GetFormattedUsage());
                     PRI_bYellowLED = true;
                     Telemetry.SetYellowLED();
                  }
               }
            }
            else
            {
               PRI_iBRDQueuedSecs = 0;
               // Queued messages cleared, clear yellow LED
               if (PRI_iMarketStatus == 1)
               {
                  PRI_iMarketStatus = 2;
                  if (!AppMain.PUB_oOmneConn.DenyData && OnStatusChange != null)
                     OnStatusChange(PRI_iMarketStatus, 0, null);
               }
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Same backlog figure as CheckBRDQueue, returned as text for display; null when the device
      /// or its meters are not available.
      /// </summary>
      public static string GetBRDQueue()
      {
         try
         {
            if (PRI_oBRDDevice == null) return null;
            OMQueueMeters oMeters = PRI_oBRDDevice.OMgetQueueMeters();
            if (oMeters == null) return null;
            long iBuffered = oMeters.OMgetQueued() - oMeters.OMgetConsumed();
            return iBuffered.ToString();
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return null;
         }
      }

      /// <summary>
      /// Order-side version of the price check above, with one threshold of 200 messages held for
      /// more than QUEUE_MAX_TIME_RMS seconds. The counter is held at one above the limit, and only
      /// the changes between status 2 and 1 are reported. While DenyOrder is set, the status still
      /// changes but no event, sound or log message goes out.
      /// </summary>
      private static void CheckRMSQueue()
      {
         try
         {
            if (PRI_oRMSDevice == null) return;
            OMQueueMeters oMeters = PRI_oRMSDevice.OMgetQueueMeters();
            if (oMeters == null) return;
            long lBuffered = oMeters.OMgetQueued() - oMeters.OMgetConsumed();
            if (lBuffered > 200)
            {
               // More than 200msgs in queue for over n seconds, update status
               PRI_iRMSQueuedSecs++;
               if (PRI_iRMSQueuedSecs > QUEUE_MAX_TIME_RMS)
               {
                  PRI_iRMSQueuedSecs--;
                  if (PRI_iRMSStatus == 2)
                  {
                     PRI_iRMSStatus = 1;
                     if (!AppMain.PUB_oOmneConn.DenyOrder)
                     {
                        if (OnStatusChange != null)
                           OnStatusChange(PRI_iRMSStatus, 2, lBuffered + " in queue");
                        MainFrame.doPlaySound("Yellow LED indicating slow computer");
                        CommonImpls.SendLogMessage("Yellow LED: RMS (" + lBuffered + " in queue)");
                     }
                  }
               }
            }
            else
            {
               PRI_iRMSQueuedSecs = 0;
               // Queued messages cleared, clear yellow LED
               if (PRI_iRMSStatus == 1)
               {
                  PRI_iRMSStatus = 2;
                  if (!AppMain.PUB_oOmneConn.DenyOrder)
                  {
                     if (OnStatusChange != null)
                        OnStatusChange(PRI_iRMSStatus, 2, null);
                     CommonImpls.SendLogMessage("Green LED: RMS");
                  }
               }
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// One-shot handler: it disables its own timer before showing the still-working notice, so
      /// the notice is raised only once per enable.
      /// </summary>
      private static void TmLoginTick(object oSender, EventArgs oArgs)
      {
         try
         {
            PRI_oLoginTimer.Enabled = false;
            SplashScreen.EnDisStillWorking(true);
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      // Flash buttons if there is a problem
      private static void TimerTick(object oSender, EventArgs oArgs)
      {
         try
         {
            if (OnStatusChange == null) return;
            // Each non-2 indicator alternates between its real status and 101, or 105 when the
            // status is 4. The second argument picks the indicator: 1 INT, 2 RMS, 0 market, 4
            // history. A return on a deny flag ends the whole tick, so indicators checked after it
            // are not updated that tick, although this indicator's phase has already flipped.
            if (PRI_iINTStatus != 2)
            {
               PRI_bINTShow = !PRI_bINTShow;
               if (AppMain.PUB_oOmneConn.DenyOrder) return;
               if (!PRI_bINTShow)
               {
                  if (PRI_iINTStatus != 4) OnStatusChange(101, 1, null);
                  else OnStatusChange(105, 1, null);
               }
               else OnStatusChange(PRI_iINTStatus, 1, null);
            }
            if (PRI_iRMSStatus != 2)
            {
               PRI_bRMSShow = !PRI_bRMSShow;
               if (AppMain.PUB_oOmneConn.DenyOrder) return;
               if (!PRI_bRMSShow)
               {
                  if (PRI_iRMSStatus != 4) OnStatusChange(101, 2, null);
                  else OnStatusChange(105, 2, null);
               }
               else OnStatusChange(PRI_iRMSStatus, 2, null);
            }
            if (PRI_iMarketStatus != 2)
            {
               PRI_bBRDShow = !PRI_bBRDShow;
               if (AppMain.PUB_oOmneConn.DenyData) return;
               if (!PRI_bBRDShow)
               {
                  if (PRI_iMarketStatus != 4) OnStatusChange(101, 0, null);
                  else OnStatusChange(105, 0, null);
               }
               else OnStatusChange(PRI_iMarketStatus, 0, null);
            }
            if (PRI_iHisStatus != 2)
            {
               PRI_bHISShow = !PRI_bHISShow;
               if (AppMain.PUB_oOmneConn.DenyData) return;
               if (!PRI_bHISShow)
               {
                  if (PRI_iHisStatus != 4) OnStatusChange(101, 4, null);
                  else OnStatusChange(105, 4, null);
               }
               else OnStatusChange(PRI_iHisStatus, 4, null);
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
      #endregion
      #region -= Overridden WatchCb methods =-
      /// <summary>
      /// Required by WatchCb; notifications received here are ignored.
      /// </summary>
      public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
      {
      }
      #endregion
      #region -= IUpdateSettings =-
      /// <summary>
      /// Rate display starts only if at least one period is shown, but the periods are always
      /// updated. While adaptive mode is on, the base poll and quote timer are left alone, because
      /// changing them would override the adaptive values. Turning adaptive performance off also
      /// drops adaptive mode, and PRI_iMaxWait is set so the yellow-light delay in CheckBRDQueue
      /// follows the option.
      /// </summary>
      public void UpdateSettings()
      {
         try
         {
            if (AppMain.PUB_oGlobalOptions.DisplayRatePeriod1 || AppMain.PUB_oGlobalOptions.DisplayRatePeriod2 ||
               AppMain.PUB_oGlobalOptions.DisplayRatePeriod3) DataRates.Start();
            DataRates.SetPeriods(AppMain.PUB_oGlobalOptions.RatePeriod1, AppMain.PUB_oGlobalOptions.RatePeriod2,
                 AppMain.PUB_oGlobalOptions.RatePeriod3);
            if (!PRI_bAdaptiveOn)
            {
               SetBRDPoll();
               UpdateTmQuotes();
            }

            GlobalOptionsToCache(AppMain.PUB_oGlobalOptions);
            if (!AppMain.PUB_oGlobalOptions.AdaptivePerformance)
            {
               PRI_iMaxWait = 5;
               if (PRI_bAdaptiveOn) SetBRDPollAdaptive(false);
            }
            else PRI_iMaxWait = QUEUE_MAX_TIME_RMS;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
      #endregion
      #region -= Timer methods =-

      /// <summary>
      /// Uses the cached offset text rather than recomputing it, so the result matches what the
      /// last TmTimeTick showed.
      /// </summary>
      public string GetTime()
      {
         try
         {
            DateTime oCurTime = DateTime.Now;
            string sResult = oCurTime.ToString(PRI_sTimeFormat, PRI_oTimeFormatInfo) +
                                   StringTable.TIMEZONEPURE + GetOffsetString();
            return sResult;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return string.Empty;
         }
      }

      // Handle timer events
      protected override void WndProc(ref Message oMsg)
      {
         try
         {
            // Custom message ids: one raises the elapsed-time event, one is consumed with no
            // action, and two fan out to the book and chart listeners. All other messages go to
            // the base form handler.
            switch (oMsg.Msg)
            {
               case 1036:
                  HandleElapsedTime();
                  break;
               case 1034:
                  break;
               case 1033:
                  // The count is read once before the loop, so listeners added during the loop are
                  // not called until the next message.
                  for (int iCount = 0, iSize = PRI_oOBNotify.Count; iCount < iSize; iCount++)
                     PRI_oOBNotify[iCount].HandleTimer();
                  break;
               case 1046:
                  for (int iCount = 0, iSize = PRI_oCHNotify.Count; iCount < iSize; iCount++)
                     PRI_oCHNotify[iCount].HandleTimer();
                  break;
               default:
                  base.WndProc(ref oMsg);
                  break;
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      public static OMNEVerse GetOmneVerse()
      {
         return PRI_oOVerse;
      }

      /// <summary>
      /// Any exception from subscribers is swallowed, so a failing handler cannot break message
      /// processing.
      /// </summary>
      public void HandleElapsedTime()
      {
         try
         {
            if (OnElapsedTimeInternal != null) OnElapsedTimeInternal();
         }
         catch
         {
         }
      }

      /// <summary>
      /// Exceptions are swallowed so the timer keeps firing after a failed refresh.
      /// </summary>
      private void TmQuotesTick(object oSender, EventArgs oArgs)
      {
         try
         {
            AppMain.PUB_oMarketStore.HandleTimer();
         }
         catch
         {
         }
      }

      // Repeatedly called to establish offset of Omne Unix epoch
      private void TimedOffset()
      {
         // Once the reporting channel has marked an offset, the same value is copied to the four
         // other engines and the heartbeat is restarted at 2000. The server time is then fixed as
         // now plus the offset, and the stopwatch restarts. Setting PRI_bSetOffset stops
         // TmTimeTick calling this until the 30-second clear resets it.
         try
         {
            if (PRI_oRepOStreamEngine.getOmneChannel().offsetMarked())
            {
               double dOffset = PRI_oRepOStreamEngine.getOmneChannel().timeOffset();
               PRI_oIntOStreamEngine.getOmneChannel().setOffset(dOffset);
               PRI_oHisOStreamEngine.getOmneChannel().setOffset(dOffset);
               PRI_oRMSOStreamEngine.getOmneChannel().setOffset(dOffset);
               PRI_oBrdOStreamEngine.getOmneChannel().setOffset(dOffset);
               PRI_oRepOStreamEngine.getOmneChannel().disableHeartbeat();
               PRI_oRepOStreamEngine.getOmneChannel().enableHeartbeat(2000);

               PRI_oSrvrUtc = DateTime.UtcNow.AddSeconds(dOffset);
               PRI_oSWatch.Reset();
               PRI_oSWatch.Start();
               PRI_bSetOffset = true;
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// The timer can fire several times within one second, and only the first tick of each new
      /// second does the work, so everything below runs about once per second. The comparison uses
      /// only the seconds field, so a gap of exactly a whole number of minutes between ticks would
      /// be missed.
      /// </summary>
      private void TmTimeTick(object oSender, EventArgs oArgs)
      {
         try
         {
            if (PRI_iLastSecond != DateTime.Now.Second)
            {
               PRI_iLastSecond = DateTime.Now.Second;
               PRI_iSetOffset++;
               // Whatever PRI_bSetOffset holds, reaching 30 clears the offsets and restarts the
               // count at 1, so TimedOffset will look for a fresh offset.
               if ((PRI_iSetOffset >= 30 && PRI_bSetOffset) || (PRI_iSetOffset >= 30))
               {
                  // Every 30 secs we clear the offsets
                  PRI_oRepOStreamEngine.getOmneChannel().clearOffsets();
                  PRI_iSetOffset = 1;
                  PRI_bSetOffset = false;
               }
            }
            else
               return; // Return if called in the "middle of a second"
            
            // Runs only on seconds that are multiples of QUEUE_MAX_TIME_RMS within the minute,
            // unless auto-liquidation warnings are suppressed.
            if (!AppMain.PUB_oGlobalOptions.SuppressAutoLiqWarning && PRI_iLastSecond % QUEUE_MAX_TIME_RMS == 0) AppMain.PUB_oAccountStore.IsMatchThenShowAlerts();
            // Data rates
            DataRates.CalcRates();
            // The queue checks count seconds, so they must stay inside the once-per-second path.
            CheckBRDQueue();
            CheckRMSQueue();
            // Handle suggestions
            if (MarketDataStore.PUB_bProcessSugg) MarketDataStore.ProcessSuggestions();

            if (!PRI_bSetOffset) TimedOffset();
            if (OnTime != null)
            {
               // The second argument is the same seconds value used to gate this tick.
               OnTime.Invoke(DateTime.Now.ToString(PRI_sTimeFormat,
                  PRI_oTimeFormatInfo) + StringTable.TIMEZONEPURE + CalcOffsetString(), PRI_iLastSecond);
            }
         }
         catch
         {
         }
      }
      #endregion
      #region -= Tree methods =-

      // Deletes a field if it exists
      public static void DeleteField(OMNM oMnm, int iField)
      {
         try
         {
            // Checking the count first means a missing field is skipped rather than passed to
            // OMdeleteField.
            if (oMnm.OMgetFieldCount(iField) > 0)
               oMnm.OMdeleteField(iField);
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
         }
      }

      #endregion
      #region -= Get Time Offset methods =-

      /// <summary>
      /// False when the reporting engine has not been created yet or has no marked offset.
      /// </summary>
      public static bool CanGetOffset()
      {
         try
         {
            if (PRI_oRepOStreamEngine != null) return PRI_oRepOStreamEngine.getOmneChannel().offsetMarked();
            else return false;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return false;
         }
      }

      /// <summary>
      /// Returns the negated channel offset and keeps the last nonzero value, so a reading of 0
      /// does not overwrite a good earlier one. Unlike CanGetOffset, it has no null check on the
      /// engine; failures are logged and 0 is returned.
      /// </summary>
      public static double GetOffset()
      {
         try
         {
            if (PRI_oRepOStreamEngine.getOmneChannel().offsetMarked())
            {
               double dOffset = -PRI_oRepOStreamEngine.getOmneChannel().timeOffset();
               if (dOffset != 0) PRI_dLastOffset = dOffset;
            }
            return PRI_dLastOffset;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return 0;
         }
      }

      /// <summary>
      /// Returns the value cached by CalcOffsetString without recomputing it.
      /// </summary>
      public static decimal GetOffsetS()
      {
         try
         {
            return PRI_dLastOffsetS;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return decimal.MaxValue;
         }
      }

      /// <summary>
      /// Returns false with DateTime.MaxValue until TimedOffset has marked an offset. After that,
      /// the server time is the baseline plus the stopwatch time; for example, a baseline of
      /// 10:00:00.000 with 2500 ms elapsed gives 10:00:02.500.
      /// </summary>
      public static bool GetSrvrTime(out DateTime oDt)
      {
         try
         {
            if (PRI_oSrvrUtc == DateTime.MaxValue)
            {
               oDt = PRI_oSrvrUtc;
               return false;
            }
            oDt = PRI_oSrvrUtc.AddMilliseconds(PRI_oSWatch.ElapsedMilliseconds);
            return true;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            oDt = DateTime.MaxValue;
            return false;
         }
      }

      /// <summary>
      /// The gap is local UTC minus the estimated server UTC. Example: an offset of 1.5 s marked,
      /// then 10 s later with no drift, gives -1.5, shown as " −1.500s" with a Unicode minus sign;
      /// the trailing s in the format is copied literally. Until a server time exists, it returns
      /// the cached text, " +/-secs" at first.
      /// </summary>
      public static string CalcOffsetString()
      {
         try
         {
            if (PRI_oSrvrUtc == DateTime.MaxValue) return PRI_sLastOffset;
            PRI_dLastOffsetS = (decimal)(DateTime.UtcNow - PRI_oSrvrUtc.AddMilliseconds(PRI_oSWatch.ElapsedMilliseconds)).TotalSeconds;
            if (PRI_dLastOffsetS >= 0) PRI_sLastOffset = " +" + PRI_dLastOffsetS.ToString("0.000s");
            else PRI_sLastOffset = " −" + (-PRI_dLastOffsetS).ToString("0.000s");
            return PRI_sLastOffset;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return " +0.000s";
         }
      }

      /// <summary>
      /// Returns the cached text without recomputing, so callers see the value from the last
      /// CalcOffsetString call.
      /// </summary>
      public static string GetOffsetString()
      {
         try
         {
            return PRI_sLastOffset;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return " +/-secs";
         }
      }
      #endregion
      #region PlugIn Methods

      /// <summary>
      /// Only one of host or client may be active; if either is already set, the call does nothing.
      /// If starting fails, PRI_bHosting is cleared but PRI_bHost stays set.
      /// </summary>
      public void StartPlugin()
      {
         try
         {
            if (!PRI_bHost && !PRI_bClient)
            {
               LogIfEnabled("Allow Plug-ins [On]");
               PRI_bHost = true;
               PRI_bHosting = true;
               PRI_sUsedInfo = null;
               StartMktPlugin();
               StartHisPlugin();
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            PRI_bHosting = false;
         }
      }

      /// <summary>
      /// Checks every active TCP listener on the machine, not only this process's, so another
      /// program listening on port 3010 or 3012 also yields true.
      /// </summary>
      public static bool IsPluginEnabled()
      {
         try
         {
            IPGlobalProperties oGProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] oEndPoints = oGProperties.GetActiveTcpListeners();
            for (int iCount = 0; iCount < oEndPoints.Length; iCount++)
            {
               if (oEndPoints[iCount].Port == 3010 || oEndPoints[iCount].Port == 3012) return true;
            }
            return false;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return false;
         }
      }

      /// <summary>
      /// Same machine-wide listener check as IsPluginEnabled, limited to port 3010.
      /// </summary>
      public static bool IsMktPluginEnabled()
      {
         try
         {
            IPGlobalProperties oGProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] oEndPoints = oGProperties.GetActiveTcpListeners();
            foreach (IPEndPoint oEndPoint in oEndPoints)
            {
               if (oEndPoint.Port == 3010) return true;
            }
            return false;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            return false;
         }
      }

      #endregion

      #region -= Performance Counter Class =-

      public static partial class Counters
      {
         #region -= Private variables =-

         /// <summary>
         /// Each counter has a flag set only after it has been created and primed; the sampling
         /// methods test the flag, not the counter.
         /// </summary>
         private static PerformanceCounter PRI_oCPUCounter;
         private static bool PRI_bCPUCounter = false;
         private static PerformanceCounter PRI_oProcCounter;
         private static bool PRI_bProcCounter = false;
         private static PerformanceCounter PRI_oMemCounter;
         private static bool PRI_bMemCounter = false;

         #endregion
         #region -= Private methods =-

         /// <summary>
         /// Runs on a worker thread started by InitCounters. Each counter is created only if its
         /// flag is still false, so a repeat run fills in only the ones that failed before. The
         /// process instance name is looked up once and reused for the memory counter.
         /// </summary>
         private static void doInitCounters()
         {
            try
            {
               PerformanceCounter oCounter;
               string sInstance = null;
               if (!PRI_bCPUCounter && PerformanceCounterCategory.Exists("Processor"))
               {
                  PRI_oCPUCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                  PRI_oCPUCounter.NextValue(); // First value is always zero
                  PRI_bCPUCounter = true;
               }
               if (!PRI_bProcCounter)
               {
                  if ((oCounter = Telemetry.GetSingleInstanceCounter("Process", "% Processor Time")) != null)
                  {
                     sInstance = Telemetry.GetProcessInstanceName();
                     PRI_oProcCounter = oCounter;
                     PRI_oProcCounter.InstanceName = sInstance;
                     PRI_oProcCounter.NextValue(); // First value is always zero
                     PRI_bProcCounter = true;
                  }
               }
               if (!PRI_bMemCounter)
               {
                  if ((oCounter = Telemetry.GetSingleInstanceCounter("Process", "Working Set - Private")) != null)
                  {
                     if (sInstance == null)
                        sInstance = Telemetry.GetProcessInstanceName();
                     PRI_oMemCounter = oCounter;
                     PRI_oMemCounter.InstanceName = sInstance;
                     PRI_oMemCounter.NextValue(); // First value is always zero
                     PRI_bMemCounter = true;
                  }
               }
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            }
         }
         #endregion
         #region -= Public methods =-
         /// <summary>
         /// Rebinds the process CPU and memory counters to a new instance name, for use when the
         /// old name stops resolving. The old counters are disposed first, and replacements are
         /// made only for counters whose flag is set.
         /// </summary>
         public static void UpdateCounters(string sProcName)
         {
            try
            {
               if (PRI_oProcCounter != null) PRI_oProcCounter.Dispose();
               if (PRI_oMemCounter != null) PRI_oMemCounter.Dispose();
               PerformanceCounter oCounter;
               if (PRI_bProcCounter)
               {
                  if ((oCounter = Telemetry.GetSingleInstanceCounter("Process", "% Processor Time")) != null)
                  {
                     PRI_oProcCounter = oCounter;
                     PRI_oProcCounter.InstanceName = sProcName;
                  }
               }
               if (PRI_bMemCounter)
               {
                  if ((oCounter = Telemetry.GetSingleInstanceCounter("Process", "Working Set - Private")) != null)
                  {
                     PRI_oMemCounter = oCounter;
                     PRI_oMemCounter.InstanceName = sProcName;
                  }
               }
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            }
         }

         /// <summary>
         /// Starts a worker only if the CPU or process counter is still missing; the memory counter
         /// alone does not trigger a retry.
         /// </summary>
         public static void InitCounters()
         {
            try
            {
               if (!PRI_bCPUCounter || !PRI_bProcCounter)
               {
                  Thread oTmCounters = new Thread(doInitCounters);
                  oTmCounters.Start();
               }
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            }
         }

         private static string GetCPUUsage()
         {
            try
            {
               if (PRI_bCPUCounter)
               {
                  float fValue = PRI_oCPUCounter.NextValue();
                  return fValue.ToString("0.#");
               }
               return null;
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
               return null;
            }
         }

         /// <summary>
         /// Working Set - Private is in bytes and is divided by 1 MiB; for example, 157286400 bytes
         /// gives "150".
         /// </summary>
         private static string GetRAMUsage()
         {
            try
            {
               if (PRI_bMemCounter)
               {
                  const float UNIT = 1024f * 1024f;
                  float fValue = PRI_oMemCounter.NextValue() / UNIT;
                  return fValue.ToString("0.#");
               }
               return null;
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
               return null;
            }
         }

         /// <summary>
         /// Stores the latest samples in shared fields instead of returning them. If the process
         /// counters throw InvalidOperationException, the current instance name is looked up; if it
         /// changed, the counters are rebound with UpdateCounters and then sampled again.
         /// </summary>
         public static void SetUsage()
         {
            try
            {
               const float UNIT = 1024f * 1024f;
               if (PRI_bCPUCounter)
                  PRI_dCurCPUUsage = PRI_oCPUCounter.NextValue();

               try
               {
                  if (PRI_bProcCounter)
                     PRI_dCurProcUsage = PRI_oProcCounter.NextValue() / PRI_iCPUCount;
                  if (PRI_bMemCounter)
                     PRI_dCurMemUsage = PRI_oMemCounter.NextValue() / UNIT;
               }
               catch (InvalidOperationException)
               {
                  string sProcName = Telemetry.GetProcessInstanceName();
                  if (PRI_oProcCounter.InstanceName != sProcName)
                  {
                     OmneConnDetails.LogIfEnabled("** Updating counters **");
                     UpdateCounters(sProcName);
                  }
                  if (PRI_bProcCounter)
                     PRI_dCurProcUsage = PRI_oProcCounter.NextValue() / PRI_iCPUCount;
                  if (PRI_bMemCounter)
                     PRI_dCurMemUsage = PRI_oMemCounter.NextValue() / UNIT;
               }
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
            }
         }

         /// <summary>
         /// Same per-core scaling as SetUsage, formatted to at most one decimal place; null when
         /// the counter was never created.
         /// </summary>
         private static string GetProcessUsage()
         {
            try
            {
               if (PRI_bProcCounter)
               {
                  float fValue = PRI_oProcCounter.NextValue() / PRI_iCPUCount;
                  return fValue.ToString("0.#");
               }
               return null;
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLogSilent(oEx);
               return null;
            }
         }
         #endregion
      }
      #endregion
   }
}
