/*
 * Runs the local plugin host endpoints for history and price data, and the login sequence that
 * starts the stream engines. The Start/Stop methods hand their work to the thread pool. The worker
 * methods check PRI_bHost, then either create a plugin on first use or re-open and close its
 * endpoints on the existing object. Device, encoder and local-address lookups read the shared
 * verse object into fields. SetARGS decides which credentials serve orders and which serve market
 * data. DoLogin then reads and applies configuration and starts environment setup on a new thread,
 * and AddLoginWatch builds the login request sent for each context.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using com.prideren.omne.ose;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
using com.prideren.welteno.plugin;
using System.Linq;

namespace com.welteno.gallero
{
    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
    {
        #region Private Data
        private int PRI_iBRDPollFreq = 100;
        private int PRI_iOBPollFreq = 100;
        private int PRI_iCHPollFreq = 100;
        private bool bchannel = true;
        #endregion

        #region Plugin
        /**
         *
         * Method InitHisPlugin
         *
         * desc: start history plugin for use
         */
        private void InitHisPlugin()
        {
            // Any failure while creating or wiring the plugin is only logged silently; the user
            // sees a message box only when an endpoint fails to start.
            try
            {
                LoginHandler oLoginHandler;
                // Holds one message per endpoint that failed to start; only its count is used
                // below, to choose the log line and whether to warn the user.
                List<string> oErrors = new List<string>();

                // Storing the plugin in the field is what lets StartHisPlugin2 re-open it later
                // instead of building it again.
                PRI_oHisPlugin = new ElneVo(PRI_oOVerse, HISTORY);

                // One handler object serves as both the login callback and the disconnect callback
                // for the plugin.
                oLoginHandler = new LoginHandler();
                PRI_oHisPlugin.setLoginHandler((com.prideren.welteno.plugin.PluginLoginCb)oLoginHandler, null);
                PRI_oHisPlugin.setDisconnectHandler((com.prideren.welteno.plugin.PluginDisconnectCb)oLoginHandler, null);

                // Both endpoints are registered on the same history stream engine before either is
                // started. Each endpoint string is passed three times, and only the last argument
                // differs between the two calls.
                PRI_oHisPlugin.setEngine(PRI_oHisOStreamEngine, "127.0.0.1:3012", "127.0.0.1:3012", "127.0.0.1:3012", null, 2);
                PRI_oHisPlugin.setEngine(PRI_oHisOStreamEngine, "127.0.0.1:3013", "127.0.0.1:3013", "127.0.0.1:3013", null, 1);

                // Each endpoint is started in its own try, so a failure on the compressed endpoint
                // still lets the plain-text endpoint start.
                try
                {
                    PRI_oHisPlugin.startEngine("127.0.0.1:3012");
                }
                catch (Exception e)
                {
                    // The snapshot of used TCP ports is taken only on the first failure. Because
                    // it is kept in a field and never cleared here, later failures, in this call
                    // or a later one, reuse that same snapshot.
                    if (PRI_sUsedInfo == null)
                    {
                        PRI_sUsedInfo = GetUsedTCPPorts();
                    }
                    oErrors.Add("Plug-in connect point for Historical data (compressed) [127.0.0.1:3012] failed to start.\nMake sure the port is not in use (" + e.Message + ").");
                    AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                }

                try
                {
                    PRI_oHisPlugin.startEngine("127.0.0.1:3013");
                }
                catch (Exception e)
                {
                    if (PRI_sUsedInfo == null)
                    {
                        PRI_sUsedInfo = GetUsedTCPPorts();
                    }
                    oErrors.Add("Plug-in connect point for Historical data (plain text) [127.0.0.1:3013] failed to start.\nMake sure the port is not in use (" + e.Message + ").");
                    AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                }

                // With no errors only a plain log line is written. With one or both endpoints
                // failing, the port snapshot is appended to the log and a message box is shown.
                if (oErrors.Count == 0)
                {
                    LogIfEnabled("Started history plugin [" + PRI_oHisPlugin + "\n]");
                }
                else
                {
                    LogIfEnabled("Started history plugin with errors [" + PRI_oHisPlugin + "\n]" + PRI_sUsedInfo);
                    AppMain.pMessage("Unable to start plugin host for history data. \nA plugin host (R | Trader Pro) is already running.");
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        /// <summary>
        /// Joins the messages, each followed by a blank line. For example, ["a", "b"] gives
        /// "a\n\nb\n\n" and an empty list gives an empty string. A null list throws in the foreach,
        /// which is logged, and the method returns null.
        /// </summary>
        public string GetError(List<string> oError)
        {
            try
            {
                string retMsg = string.Empty;
                foreach (string msg in oError)
                {
                    retMsg += msg + "\n\n";
                }
                return retMsg;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return null;
            }
        }

        /// <summary>
        /// Queues the stop on the thread pool and returns at once, so the endpoints may still be
        /// open when the caller continues. This catch covers only the queueing; StopHisPlugin2 has
        /// its own.
        /// </summary>
        public void StopHisPlugin()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    StopHisPlugin2();
                });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        private void StopHisPlugin2()
        {
            try
            {
                // Acts only when this instance is the host and the plugin already exists. Closing
                // disables both endpoints but keeps the plugin object, so StartHisPlugin2 takes
                // its re-open branch next time.
                if (PRI_bHost && PRI_oHisPlugin != null)
                {
                    LogIfEnabled("** Stopping Plugin: History **");
                    PRI_oHisPlugin.closeAndDisableEngine("127.0.0.1:3012");
                    PRI_oHisPlugin.closeAndDisableEngine("127.0.0.1:3013");

                    LogIfEnabled("** Stopped Plugin: History **");
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        public void StartHisPlugin()
        {
            try
            {
                // Like StopHisPlugin, the start runs on a pool thread, so callers cannot rely on
                // the endpoints being open when this returns.
                ThreadPool.QueueUserWorkItem(s =>
                {
                    StartHisPlugin2();
                });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        private void StartHisPlugin2()
        {
            try
            {
                // Does nothing unless this instance hosts plugins. The first start builds
                // everything through InitHisPlugin; later starts only re-open the two endpoints
                // that StopHisPlugin2 closed.
                if (PRI_bHost)
                {
                    LogIfEnabled("** Starting Plugin: History **");
                    if (PRI_oHisPlugin == null)
                    {
                        this.InitHisPlugin();
                        // Logged even when InitHisPlugin hit endpoint errors, because
                        // InitHisPlugin catches and reports those itself.
                        LogIfEnabled("** Started Plugin: History **");
                    }
                    else
                    {
                        PRI_oHisPlugin.openAndEnableEngine("127.0.0.1:3012");
                        PRI_oHisPlugin.openAndEnableEngine("127.0.0.1:3013");

                        LogIfEnabled("** Restarted Plugin: History **");
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        public void StopMktPlugin()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    StopMktPlugin2();
                });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        /// <summary>
        /// The price-data counterpart of StopHisPlugin2. It closes both price endpoints and keeps
        /// the plugin object for a later re-open.
        /// </summary>
        public void StopMktPlugin2()
        {
            try
            {
                if (PRI_bHost && PRI_oMktPlugin != null)
                {
                    LogIfEnabled("** Stopping Plugin: Price **");
                    PRI_oMktPlugin.closeAndDisableEngine("127.0.0.1:3010");
                    PRI_oMktPlugin.closeAndDisableEngine("127.0.0.1:3011");

                    bool isMarketPluginEnbled = IsMktPluginEnabled();
                    LogIfEnabled("** Stopped Plugin: Price **");
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        public void StartMktPlugin()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    StartMktPlugin2();
                });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                // If queueing fails, StartMktPlugin2 never runs, so its finally block cannot clear
                // the flag; it is cleared here instead.
                PRI_bHosting = false;
            }
        }

        public void StartMktPlugin2()
        {
            try
            {
                // Mirrors StartHisPlugin2 for price data: InitMktPlugin on first use, otherwise
                // re-open both price endpoints.
                if (PRI_bHost)
                {
                    LogIfEnabled("** Starting Plugin: Price **");
                    if (PRI_oMktPlugin == null)
                    {
                        this.InitMktPlugin();
                        LogIfEnabled("** Started Plugin: Price **");
                    }
                    else
                    {
                        PRI_oMktPlugin.openAndEnableEngine("127.0.0.1:3010");
                        PRI_oMktPlugin.openAndEnableEngine("127.0.0.1:3011");

                        LogIfEnabled("** Restarted Plugin: Price **");
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
            finally
            {
                // PRI_bHosting is cleared whether the start succeeded, threw, or was skipped
                // because this instance is not the host.
                PRI_bHosting = false;
            }
        }

        /// <summary>
        /// Static, so it can be called without an instance. It only queues ClearMktQueue2 on the
        /// thread pool and returns at once.
        /// </summary>
        public static void ClearMktQueue()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    ClearMktQueue2();
                });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        public static void ClearMktQueue2()
        {
            try
            {
                // The queue is only dropped when the broadcast engine exists and its connection
                // status is anything other than 1. Status 1 takes the else branch and only logs.
                if (PRI_oBrdOStreamEngine != null && PRI_oBrdOStreamEngine.getConnectionStatus() != 1)
                {
                    OMQueueMeters oMeters = null;
                    // Without the broadcast device or its meters, the size of the backlog cannot
                    // be measured, so the method stops without dropping anything.
                    if (PRI_oBRDDevice == null)
                    {
                        LogIfEnabled("** Clearing Brd Queue ** - No meters");
                        return;
                    }
                    else
                    {
                        oMeters = PRI_oBRDDevice.OMgetQueueMeters();
                        if (oMeters == null)
                        {
                            LogIfEnabled("** Clearing Brd Queue ** - No meters");
                            return;
                        }
                    }
                    // The backlog is queued minus consumed. For example, 120 queued and 120
                    // consumed gives 0, so there is nothing to drop and the method returns.
                    if (oMeters.OMgetQueued() - oMeters.OMgetConsumed() == 0)
                    {
                        LogIfEnabled("** Clearing Brd Queue ** - No queue");
                        return;
                    }

                    LogIfEnabled("** Clearing Brd Queue **");
                    try
                    {
                        StringBuilder sbResp = new StringBuilder();
                        // The drop is done by running a page command through the verse object. Any
                        // error from it is swallowed, so "Done" is logged even if the command
                        // failed.
                        PRI_oOVerse.OMrunPage("0 1 drop_queue 10000 1 Price:service_queue", sbResp);
                    }
                    catch { }
                    LogIfEnabled("** Clearing Brd Queue ** - Done");
                }
                else
                {
                    LogIfEnabled("** Clearing Brd Queue ** - Brd already open");
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }
        #endregion

        #region Devic
        /**
         *
         * Method SetDevices
         *
         * desc: get the devices from OmneVerse object and store them locally
         */
        private void SetDevices()
        {
            // The fields are only overwritten when a match is found and never cleared. A device
            // found on an earlier call stays stored even if it is missing from the current list.
            IList devices;
            int size;
            int i;
            OMQueueDeviceInfo deviceInfo;
            String deviceName;

            try
            {
                // Without a verse object there is no device list to read, so the stored devices
                // are left as they are.
                if (PRI_oOVerse == null)
                {
                    return;
                }
                devices = PRI_oOVerse.OMgetDeviceList();
                size = devices.Count;
                for (i = 0; i < size; i++)
                {
                    // Entries that are not queue device info, or that have a null name, are
                    // skipped.
                    deviceInfo = devices[i] as OMQueueDeviceInfo;
                    if (deviceInfo != null)
                    {
                        deviceName = deviceInfo.OMgetDeviceName();
                        if (deviceName != null)
                        {
                            // BROADCAST is checked first, so a name that starts with both prefixes
                            // is stored as the broadcast device. If several devices share a
                            // prefix, the last one in the list wins.
                            if (deviceName.StartsWith(BROADCAST))
                            {
                                PRI_oBRDDevice = deviceInfo;
                            }
                            else if (deviceName.StartsWith(RMS))
                            {
                                PRI_oRMSDevice = deviceInfo;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        /**
         *
         * Method SetLocalAddress
         *
         * desc: get the local IP address of the machine which the Trader is connected
         */
        public void SetLocalAddress()
        {
            OMDeviceInfo oEWS;
            OMConnectorMeters oMeters;

            try
            {
                // The admin socket device is looked up in a given state. If it is not found, or
                // its meters are not connector meters, PRI_sLocalAddress keeps its earlier value.
                if ((oEWS = PRI_oOVerse.OMgetDeviceInState(ConfiguationSettings.ADMIN_SOCKET, 8, 6, false)) != null)
                {
                    if ((oMeters = oEWS.OMgetDeviceMeters() as OMConnectorMeters) != null)
                    {
                        OMAddress address = oMeters.OMgetLocalAddress();
                        // Stored as "address:port", built from the connector's local end.
                        PRI_sLocalAddress = address.OMgetAddress() + ":" + address.OMgetPort();
                        LogIfEnabled("Local Address: " + PRI_sLocalAddress);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Picks the first entry in the verse's encoder list that is an OMPageEnc. If none is
        /// found, PRI_oPageEnc keeps its earlier value; errors are swallowed.
        /// </summary>
        public static void SetPageEnc()
        {
            try
            {
                IList oEncList;
                OMPageEnc oPageEnc = null;

                oEncList = PRI_oOVerse.OMgetEncList();
                for (int i = 0; i < oEncList.Count; i++)
                {
                    if ((oPageEnc = oEncList[i] as OMPageEnc) != null)
                    {
                        break;
                    }
                }
                if (oPageEnc != null)
                {
                    PRI_oPageEnc = oPageEnc;
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs the request through the stored page encoder, passing an empty first argument and
        /// "english", and wraps the filled response message. It returns null on any failure,
        /// including when SetPageEnc has not yet stored an encoder.
        /// </summary>
        public OMNM GetPageEncResponse(String sRequest, OMNM oRqMnm)
        {
            try
            {
                OMMessage oRsMsg = new OMMessage();
                PRI_oPageEnc.OMrunPage("", sRequest, oRqMnm, oRsMsg, "english");
                return new OMNM(oRsMsg);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the received-message count from the broadcast engine's channel. It returns 0 on
        /// any failure, such as the engine not existing yet, so a caller cannot tell no traffic
        /// apart from no engine.
        /// </summary>
        public static long GetDataMeters()
        {
            try
            {
                OmneChannelMeters oOMCMeters = PRI_oBrdOStreamEngine.getOmneChannel().getMeters();
                return oOMCMeters.getMsgsRcvd();
            }
            catch
            {
                return 0;
            }
        }

        /**
         * 
         * Method AddToOBNotify
         * 
         * desc: add to a list of OrderBook listeners
         * */
        public int AddToOBNotify(IOBNotify oOB)
        {
            // Registering the same listener twice adds nothing and returns its existing index. A
            // new listener gets Count - 1; for example, the third distinct listener gets 2.
            try
            {
                if (PRI_oOBNotify != null && (PRI_oOBNotify).Contains(oOB))
                {
                    return ((IList)PRI_oOBNotify).IndexOf(oOB);
                }
                (PRI_oOBNotify).Add(oOB);
                // Returned indices are positions in a List, so any removal shifts the later ones;
                // an index is only good until the next RemoveFromOBNotify.
                return ((List<IOBNotify>)PRI_oOBNotify).Count - 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return -1;
            }
        }

        public void RemoveFromOBNotify(IOBNotify oOB)
        {
            try
            {
                // Removing a listener that is not registered, or removing when the list is null,
                // does nothing.
                if (PRI_oOBNotify != null && ((IList)PRI_oOBNotify).Contains(oOB))
                {
                    ((IList)PRI_oOBNotify).Remove(oOB);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /**
     * 
     * Method AddToCHNotify
     * 
     * desc: add to a list of Chart price listeners
     * */
        public int AddToCHNotify(ICHNotify oCH)
        {
            try
            {
                // Same rules as AddToOBNotify: a duplicate returns its existing index, a new
                // listener gets the last position, and a null list leads to -1.
                if (PRI_oCHNotify != null && (PRI_oCHNotify).Contains(oCH))
                {
                    return ((IList)PRI_oCHNotify).IndexOf(oCH);
                }
                (PRI_oCHNotify).Add(oCH);
                return ((List<ICHNotify>)PRI_oCHNotify).Count - 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return -1;
            }
        }

        public void RemoveFromCHNotify(ICHNotify oCH)
        {
            try
            {
                // Does nothing when the listener is absent or the chart listener list is null.
                if (PRI_oCHNotify != null && ((IList)PRI_oCHNotify).Contains(oCH))
                {
                    ((IList)PRI_oCHNotify).Remove(oCH);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /**
         * 
         * Method AddToQBNotify
         * 
         * desc: add to a list of Quote updates listeners
         * */
        public int AddToQBNotify(IQBNotify oQB)
        {
            try
            {
                // Same rules as AddToOBNotify for quote listeners: duplicates are not added twice,
                // and any exception yields -1.
                if (PRI_oQBNotify != null && (PRI_oQBNotify).Contains(oQB))
                {
                    return ((IList)PRI_oQBNotify).IndexOf(oQB);
                }
                (PRI_oQBNotify).Add(oQB);
                return ((List<IQBNotify>)PRI_oQBNotify).Count - 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return -1;
            }
        }

        public void RemoveFromQBNotify(IQBNotify oQB)
        {
            try
            {
                // Does nothing when the listener is absent or the quote listener list is null.
                if (PRI_oQBNotify != null && ((IList)PRI_oQBNotify).Contains(oQB))
                {
                    ((IList)PRI_oQBNotify).Remove(oQB);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        /// <summary>
        /// Static view of the format object that the constructor creates. It stays null until an
        /// instance has been constructed.
        /// </summary>
        public static DateTimeFormatInfo TimeFormatInfo
        {
            get { return PRI_oTimeFormatInfo; }
        }

        public static String TimeFormat
        {
            get { return PRI_sTimeFormat; }
        }

        #region User Function
        public OmneConnDetails()
        {
            try
            {
                //to avoid "In some cases, exceptions may occur…" 
                //http://msdn.microsoft.com/en-us/library/ms171728.aspx
                Control.CheckForIllegalCrossThreadCalls = false;

                //date and time related
                PRI_oTimeFormatInfo = new DateTimeFormatInfo();
                // Gives a 12-hour clock with lowercase am/pm. PRI_sTimeFormat below ends in a
                // space, so any text appended after it needs no separator.
                PRI_oTimeFormatInfo.AMDesignator = "am";
                PRI_oTimeFormatInfo.PMDesignator = "pm";
                PRI_sTimeFormat = "ddd, MMM dd, yyyy hh:mm:ss tt ";

                // These are shared static fields, so every new instance replaces the formats and
                // helper timers seen by all code that reads them.
                PRI_oAdjuster = new Adjuster();
                PRI_oChartTimer = new ChartTimer();
                PRI_oGenTimer = new GenTimer();
                PRI_oElpTimer = new ElpTimer();
                PRI_oTmTime = new System.Windows.Forms.Timer();
                // WinForms timers are created disabled. This one runs every 100 ms and is switched
                // on and off by EnableTimer.
                PRI_oTmTime.Interval = 100;
                PRI_oTmTime.Tick += new EventHandler(TmTimeTick);

                PRI_oTimer = new System.Windows.Forms.Timer();
                PRI_oTimer.Interval = 500;
                PRI_oTimer.Tick += new EventHandler(TimerTick);

                PRI_oLoginTimer = new System.Windows.Forms.Timer();
                // 60000 ms is one tick per minute. It only runs after EnableLoginTimer(true),
                // which DoLogin calls before starting environment setup.
                PRI_oLoginTimer.Interval = 60000;
                PRI_oLoginTimer.Tick += new EventHandler(TmLoginTick);

                PRI_oTmQuotes = new System.Windows.Forms.Timer();
                // The quote timer also ticks every 100 ms and is driven through StartTmQuotes and
                // StopTmQuotes.
                PRI_oTmQuotes.Interval = 100;
                PRI_oTmQuotes.Tick += new EventHandler(TmQuotesTick);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // timer start
        public void EnableLoginTimer(Boolean bEnable)
        {
            try
            {
                // Does nothing if the constructor failed before creating the login timer.
                if (PRI_oLoginTimer != null)
                {
                    PRI_oLoginTimer.Enabled = bEnable;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // Job timer
        public void EnableTimer(Boolean bEnable)
        {
            try
            {
                // PRI_bTimer guards the engine timer, so repeated enables start it only once. The
                // quote timer is started on every enable, whether or not the engine timer was
                // already running.
                if (bEnable)
                {
                    if (!PRI_bTimer)
                    {
                        // The general timer is registered lazily on the first enable; its name is
                        // kept in PRI_sTimer and reused from then on.
                        if (PRI_sTimer == null)
                        {
                            AddGenTimer();
                        }
                        PRI_oBrdOStreamEngine.startTimer(PRI_sTimer);
                        // Reset to -1 on each fresh start, a value no clock second can take.
                        PRI_iLastSecond = -1;
                        PRI_bTimer = true;
                        PRI_oTmTime.Enabled = true;
                    }
                    StartTmQuotes();
                }
                else
                {
                    if (PRI_bTimer)
                    {
                        // A failure while stopping is ignored, but PRI_bTimer is still cleared, so
                        // the next enable will try to start the timer again.
                        try
                        {
                            PRI_oBrdOStreamEngine.stopTimer(PRI_sTimer);
                            PRI_oTmTime.Enabled = false;
                        }
                        catch { }
                        PRI_bTimer = false;
                    }
                    StopTmQuotes();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        //Updated for Host
        public void SetARGS(int iSystem, String sUser, String sPwd, string sPwduEnc, bool bAgg, bool bRemember, bool bDenyOrder = false,
            bool bAdvancedEnabled = false, bool bHost = false, bool bClient = false, bool bDenyData = false,
            int iMktSystem = -1, string sMktUser = null, string sMktPwd = null, string sMktPwduEnc = null, bool bSelLoad = false)
        {
            try
            {
                // All display fields are reset on every call, so values from a previous login
                // never carry over.
                PRI_bAdvancedEnabled = bAdvancedEnabled;
                PRI_iMktSystemDisp = -1;
                PRI_sMktSystemDisp = String.Empty;
                PRI_sMktGwyDisp = String.Empty;
                PRI_sMktUsrDisp = String.Empty;
                PRI_sMktPwdDisp = String.Empty;

                PRI_iOrdSystemDisp = -1;
                PRI_sOrdSystemDisp = String.Empty;
                PRI_sOrdGwyDisp = String.Empty;
                PRI_sOrdUsrDisp = String.Empty;
                PRI_sOrdPwdDisp = String.Empty;

                // The branches are tried in order: client, then deny data or no market system,
                // then deny order or no order system, then plain comparison. If both deny flags
                // are set, only the deny-data branch applies.
                if (bClient)
                {
                    // A client keeps both credential sets as given and only records whether the
                    // two systems differ.
                    PRI_iMktSystemDisp = iMktSystem;
                    if (iMktSystem != iSystem)
                    {
                        PRI_bDiffSystem = true;
                    }
                    else
                    {
                        PRI_bDiffSystem = false;
                    }
                }
                else if (bDenyData || iMktSystem == -1)
                {
                    // With denied data, the supplied market values are kept for display only (the
                    // display password is the encoded one), and the order credentials then stand
                    // in for market data.
                    if (bDenyData)
                    {
                        PRI_iMktSystemDisp = iMktSystem;
                        PRI_sMktUsrDisp = sMktUser;
                        PRI_sMktPwdDisp = sMktPwduEnc;
                    }
                    // For example, iSystem 2 with iMktSystem -1, on a non-client, makes market
                    // data use system 2 with the order user, and PRI_bDiffSystem is false.
                    iMktSystem = iSystem;
                    sMktUser = sUser;
                    sMktPwd = sPwd;
                    sMktPwduEnc = sPwduEnc;
                    PRI_bDiffSystem = false;
                }
                else if (bDenyOrder || iSystem == -1)
                {
                    // The reverse case: the supplied order values are kept for display only, and
                    // the market credentials serve orders.
                    if (bDenyOrder)
                    {
                        PRI_iOrdSystemDisp = iSystem;
                        PRI_sOrdUsrDisp = sUser;
                        PRI_sOrdPwdDisp = sPwduEnc;
                    }
                    iSystem = iMktSystem;
                    sUser = sMktUser;
                    sPwd = sMktPwd;
                    sPwduEnc = sMktPwduEnc;
                    PRI_bDiffSystem = false;
                }
                else if (iMktSystem != iSystem)
                {
                    PRI_bDiffSystem = true;
                }
                else
                {
                    PRI_bDiffSystem = false;
                }

                PRI_bSwitchTxp = false;
                PRI_bSwitching = false;

                PRI_bHost = bHost;
                PRI_bClient = bClient;
                PRI_bDenyData = bDenyData;
                PRI_bDenyOrder = bDenyOrder;

                // The resolved indices go into the shared configuration, which ApplyConfigSettings
                // later reads for each environment.
                ConfiguationSettings.ORD.SYSTEM_INDEX = iSystem;
                ConfiguationSettings.MKT.SYSTEM_INDEX = iMktSystem;

                // Login details are replaced, not updated. Market bSelLoad is always false,
                // whatever bSelLoad says.
                AppMain.PUB_oLoginDetails = new LoginDetails(true);
                AppMain.PUB_oLoginDetails.sUser = sUser;
                AppMain.PUB_oLoginDetails.sPassword = sPwd;
                AppMain.PUB_oLoginDetails.sPwduEnc = sPwduEnc;
                AppMain.PUB_oLoginDetails.bRemember = bRemember;
                AppMain.PUB_oLoginDetails.bAgg = bAgg;
                AppMain.PUB_oLoginDetails.bSelLoad = bSelLoad;

                AppMain.PUB_oLoginDetails.MKT.sUser = sMktUser;
                AppMain.PUB_oLoginDetails.MKT.sPassword = sMktPwd;
                AppMain.PUB_oLoginDetails.MKT.sPwduEnc = sMktPwduEnc;
                AppMain.PUB_oLoginDetails.MKT.bRemember = bRemember;
                AppMain.PUB_oLoginDetails.MKT.bAgg = bAgg;
                AppMain.PUB_oLoginDetails.MKT.bSelLoad = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static void ReEnableLogIfNot()
        {
            try
            {
                //re-setup log if auto-log was on but had to log out
                if (!ConfiguationSettings.IS_AUTO_LOG_SET && AppMain.PUB_bEnableLogging
                    && AppMain.PUB_sLogFile == null)
                {
                    AppMain.PUB_oOmneConn.SetLog();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        public void MarkStart()
        {
            try
            {
                // DoLogin resets this same start time, so the later of the two calls decides the
                // time logged.
                PRI_oStartTime = DateTime.Now;
                if (AppMain.PUB_bEnableLogging) Log("Starting pre-init clock at: "
                    + PRI_oStartTime.ToString("ddd, MMM dd, yyyy hh:mm:ss.fff tt"));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // login from logincheck.cs
        public void DoLogin()
        {
            try
            {
                //marked in main form before dologin during splash
                //fired during single login or the real login when already loaded
                PRI_oStartTime = DateTime.Now;
                if (AppMain.PUB_bEnableLogging) Log("Starting pre-init clock at: "
                    + PRI_oStartTime.ToString("ddd, MMM dd, yyyy hh:mm:ss.fff tt"));

                SplashScreen.ShowSplashScreen(null);

                //to know new setting when switching user to have log
                if (!ConfiguationSettings.IS_AUTO_LOG_SET
                    && AppMain.PUB_bEnableLogging && AppMain.PUB_sLogFile != null)
                {
                    // Trace output is pointed at the existing log file before configuration is
                    // read, so the login log lines below land in that file.
                    OMMisc.OMsetTraceFile(AppMain.PUB_sLogFile);
                    Log(WriteSomeLog());
                    if (ConfiguationSettings.LOG_EXCEPTION != null) Log("Failed to create auto-log: "
                        + ConfiguationSettings.LOG_EXCEPTION);
                }

                // read the configuration
                UpdateSplashStatus("Reading Configuration Settings...", "", true);
                // A return of 0 from ReadConfigFile means failure. The application exits with
                // false here, while later failures pass true.
                if (ReadConfigFile() == 0)
                {
                    // Error, unable to read the configure file
                    Log(WriteSomeLoginLog());
                    MainFrame.ApplicationExitNoOSE(false);
                    return;
                }
                else
                {
                    Log(WriteSomeLoginLog());

                    // initialize the environment
                    UpdateSplashStatus("Applying Configuration Settings...", "", true);
                    // The market environment is always applied. The order environment is applied
                    // only when SetARGS flagged separate systems, and a failure in either exits
                    // before the license step.
                    if (ApplyConfigSettings(ENV_MKT, ConfiguationSettings.MKT) == 0)
                    {
                        // Error, unable to apply configuration
                        AppMain.pMessage("Unable to apply Configuation Settings", MessageBoxIcon.Error);
                        Log(WriteEnvLog(ENV_MKT));
                        MainFrame.ApplicationExitNoOSE(true);
                        return;
                    }
                    //Updated for Host
                    if (PRI_bDiffSystem && ApplyConfigSettings(ENV_ORD, ConfiguationSettings.ORD) == 0)
                    {
                        // Error, unable to apply configuration
                        AppMain.pMessage("Unable to apply Configuation Settings", MessageBoxIcon.Error);
                        Log(WriteEnvLog(ENV_ORD));
                        MainFrame.ApplicationExitNoOSE(true);
                        return;
                    }
                    Log(WriteEnvLog(ENV_MKT));
                    if (PRI_bDiffSystem)
                    {
                        Log(WriteEnvLog(ENV_ORD));
                    }

                    // The licence server of omneconfig.lsa is set before the verse is created.
                    if (SetLicense() == 0)
                    {
                        MainFrame.ApplicationExitNoOSE(true);
                        return;
                    }

                    //logincheck.cs
                    UpdateSplashStatus("Starting Stream Engines...", "", true);

                    // The login timer is started before the setup thread, so its one-minute ticks
                    // run while InitOmneEnvironment is working. DoLogin returns as soon as that
                    // thread starts.
                    EnableLoginTimer(true);
                    new Thread(AppMain.PUB_oOmneConn.InitOmneEnvironment).Start();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /**
         * 
         * Method TurnOffCertLog
         * 
         * desc: turn off the certification query message
         * */
        public void TurnOffCertLog(int iConnType)
        {
            try
            {
                // Calls from other threads are re-posted to the UI thread with BeginInvoke and
                // return at once, so the unset happens later on that thread.
                if (InvokeRequired) { BeginInvoke(new Action<int>(TurnOffCertLog), new object[] { iConnType }); return; }

                // With one shared system, the market environment is the only one to clear. With
                // separate systems, IsOrder picks the environment; for example, connection type 4
                // maps to the market environment.
                if (!PRI_bDiffSystem)
                {
                    // The variable is only unset when it currently has a value.
                    if (!String.IsNullOrEmpty(OMMisc.OMgetEnv(ENV_MKT, "MML_TRACE_CERT_VALIDATION")))
                    {
                        OMMisc.OMunsetEnv(ENV_MKT, "MML_TRACE_CERT_VALIDATION");
                    }
                }
                else if (IsOrder(iConnType))
                {
                    if (!String.IsNullOrEmpty(OMMisc.OMgetEnv(ENV_ORD, "MML_TRACE_CERT_VALIDATION")))
                    {
                        OMMisc.OMunsetEnv(ENV_ORD, "MML_TRACE_CERT_VALIDATION");
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(OMMisc.OMgetEnv(ENV_MKT, "MML_TRACE_CERT_VALIDATION")))
                    {
                        OMMisc.OMunsetEnv(ENV_MKT, "MML_TRACE_CERT_VALIDATION");
                    }
                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // source recommended login
        public void DoLoginSource(LoginDetails oData)
        {
            try
            {
                // When the indicator engine already exists, only a login request is sent.
                // Otherwise the splash is shown and full source setup starts on a new thread, with
                // oData as its argument.
                if (PRI_oIndOStreamEngine != null)
                {
                    SourceHandler.SetLoginDetails(oData);
                    AddLoginWatch("Login_Indicator", oData);
                }
                else
                {
                    SplashScreen.ShowSplashScreen(oData);
                    SplashScreen.SetStatus("Starting Stream Engines...");
                    AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting Stream Engines...", "", false, false);
                    new Thread(AppMain.PUB_oOmneConn.InitOmneEnvironmentSource).Start(oData);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Only the three named contexts count as not order; every other string, null included,
        /// counts as order.
        /// </summary>
        public static bool IsOrder(String sCxt)
        {
            if (sCxt == "Login_Price"
            || sCxt == "Login_History"
            || sCxt == "Login_Repository")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Connection types 0, 4 and 7 count as not order; every other number, including negatives,
        /// counts as order.
        /// </summary>
        public static bool IsOrder(int iConnType)
        {
            switch (iConnType)
            {
                case 0:
                case 4:
                case 7:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only the price and history contexts match. The repository context is not order but is
        /// not a client context either.
        /// </summary>
        public static bool IsClientCxt(String sCxt)
        {
            if (sCxt == "Login_Price"
            || sCxt == "Login_History")
            {
                return true;
            }
            return false;
        }

        /**
         * Method AddLoginWatch
         * 
         * Desc: send a login request using the given login details, or the stored
         * order or market data user and password for the context
         * */
        public int AddLoginWatch(String sContext, LoginDetails oData = null)
        {
            try
            {
                // Every parameter is a key/value pair, and the same key may appear more than once,
                // as the MAC address entries below show.
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = ClientRequests.CLIENT_LOGIN;
                OmneRequestParams oParam;

                // Explicit details send their own user and password, and the source value is sent
                // twice under two different keys.
                if (oData != null)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 31003;
                    oParam.PUB_sValue = oData.sUser;
                    oInfo.PUB_oRequestParams.Add(oParam);
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 30004;
                    oParam.PUB_sValue = oData.sPassword;
                    oInfo.PUB_oRequestParams.Add(oParam);

                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 32760;
                    oParam.PUB_sValue = oData.sSource;
                    oInfo.PUB_oRequestParams.Add(oParam);
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 10999;
                    oParam.PUB_sValue = oData.sSource;
                    oInfo.PUB_oRequestParams.Add(oParam);
                }
                else
                {
                    LoginDetails oDetails = AppMain.PUB_oLoginDetails;
                    // With no stored details there is nothing to log in with, so 0 is returned and
                    // no request is sent.
                    if (oDetails == null)
                    {
                        return 0;
                    }

                    string sUser, sPassword;
                    //Updated for Host
                    if (IsOrder(sContext))
                    {
                        sUser = oDetails.sUser;
                        sPassword = oDetails.sPassword;
                    }
                    else
                    {
                        sUser = oDetails.MKT.sUser;
                        sPassword = oDetails.MKT.sPassword;
                    }
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 31003;
                    oParam.PUB_sValue = sUser;
                    oInfo.PUB_oRequestParams.Add(oParam);
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 30004;
                    oParam.PUB_sValue = sPassword;
                    oInfo.PUB_oRequestParams.Add(oParam);
                }
                // These fields are added to every request: a fixed version string, a fixed client
                // name, the OS version and full name, and the host name.
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 31804;
                oParam.PUB_sValue = "17.109.0.0";
                oInfo.PUB_oRequestParams.Add(oParam);
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 30002;
                oParam.PUB_sValue = "Welteno Trader Pro";
                oInfo.PUB_oRequestParams.Add(oParam);
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 44021;
                oParam.PUB_sValue = OSInfo.GetVersionString();
                oInfo.PUB_oRequestParams.Add(oParam);
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 44020;
                oParam.PUB_sValue = OSInfo.GetOSFullNameWithReleaseId(null);
                oInfo.PUB_oRequestParams.Add(oParam);
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 20013;
                oParam.PUB_sValue = AppMain.PUB_sHostName;
                oInfo.PUB_oRequestParams.Add(oParam);
                // One parameter per MAC address, all under the same key. An empty list adds none.
                for (int i = 0; i < AppMain.PUB_oMacAddress.Count; i++)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 44108;
                    oParam.PUB_sValue = AppMain.PUB_oMacAddress[i];
                    oInfo.PUB_oRequestParams.Add(oParam);
                }
                if (AppMain.PUB_oOmneConn == null)
                {
                    return 0;
                }

                
                // Returns whatever LoginRequest returns, with this object passed as the callback.
                // A missing connection object or any exception gives 0.
                return AppMain.PUB_oOmneConn.LoginRequest(oInfo, this, sContext);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        #endregion
    }
}
