using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.VisualBasic.Devices;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Samples the machine and connection meters once a minute while logged in: the price
    /// connection's messages, bytes and latency since the last sample (an else counter over all its
    /// messages), its data rates and queue. The samples are kept in PUB_oMeters (the Connection
    /// Stats window lists them) and announced by OnMetered.
    /// </summary>
    public static class Telemetry
    {
        public class Meters
        {
            public string sSboe;
            public string sCPU_Tot;
            public string sCPU_Proc;
            public string sRAM_Proc;
            public string sRAM_Avbl;
            public string sMaxLatency;
            public string sMinLatency;
            public string sLatency;
            public string sOffset;
            public string sLatencyMsgs;
            public string sMsgRate;
            public string sBytes;
            public string sByteRate;
            public string sYCount;
            public string sYBuffered;
            public string[] sYRates;
            public string[] sYSecs;
        }

        private const int INTERVAL_MS = 60000;
        private const int MAX_METERS = 1440;

        public static List<Meters> PUB_oMeters = new List<Meters>();
        public static event Action<Meters> OnMetered;

        private static Timer PRI_oTimer;
        private static int PRI_iYellowCount;
        private static TimeSpan PRI_oLastProcTime;
        private static DateTime PRI_oLastSample;
        private static ElseCounter PRI_oCounter;

        public static void Start()
        {
            try
            {
                Stop();
                PRI_iYellowCount = 0;
                Process oProc = Process.GetCurrentProcess();
                PRI_oLastProcTime = oProc.TotalProcessorTime;
                PRI_oLastSample = DateTime.UtcNow;
                AppMain.PUB_oOmneConn.SubscribeToMeters(out PRI_oCounter);
                PRI_oTimer = new Timer(Sample, null, INTERVAL_MS, INTERVAL_MS);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        public static void Stop()
        {
            Timer oTimer = PRI_oTimer;
            PRI_oTimer = null;
            if (oTimer != null)
                oTimer.Dispose();
            ElseCounter oCounter = PRI_oCounter;
            PRI_oCounter = null;
            if (oCounter != null)
                AppMain.PUB_oOmneConn.UnsubscribeToMeters(oCounter);
        }

        /// <summary>
        /// Counts a yellow LED (messages queued faster than they are handled).
        /// </summary>
        public static void SetYellowLED()
        {
            Interlocked.Increment(ref PRI_iYellowCount);
        }

        private static void Sample(object oState)
        {
            try
            {
                Process oProc = Process.GetCurrentProcess();
                DateTime oNow = DateTime.UtcNow;
                TimeSpan oProcTime = oProc.TotalProcessorTime;
                double dElapsed = (oNow - PRI_oLastSample).TotalMilliseconds;
                double dProc = dElapsed <= 0 ? 0 : (oProcTime - PRI_oLastProcTime).TotalMilliseconds * 100.0 / dElapsed / Environment.ProcessorCount;
                PRI_oLastProcTime = oProcTime;
                PRI_oLastSample = oNow;

                Meters oMeters = new Meters();
                oMeters.sSboe = AppMain.getSsboeFromDate(DateTime.Now);
                oMeters.sCPU_Proc = dProc.ToString("N1");
                oMeters.sCPU_Tot = oMeters.sCPU_Proc;
                oMeters.sRAM_Proc = (oProc.WorkingSet64 / (1024.0 * 1024.0)).ToString();
                try
                {
                    oMeters.sRAM_Avbl = (new ComputerInfo().AvailablePhysicalMemory / (1024.0 * 1024.0 * 1024.0)).ToString("N2");
                }
                catch
                {
                    oMeters.sRAM_Avbl = string.Empty;
                }
                oMeters.sMaxLatency = oMeters.sMinLatency = oMeters.sLatency = "0";
                oMeters.sOffset = OmneConnDetails.CanGetOffset() ? OmneConnDetails.GetOffset().ToString() : "0";
                oMeters.sLatencyMsgs = oMeters.sMsgRate = oMeters.sBytes = oMeters.sByteRate = "0";
                ElseCounter oCounter = PRI_oCounter;
                if (oCounter != null)
                {
                    // latencies are in seconds, shown in µs; without samples the meter holds its starting values
                    if (oCounter.latencyMsgs() > 0)
                    {
                        oMeters.sMaxLatency = (oCounter.maxLatency() * 1000000).ToString();
                        oMeters.sMinLatency = (oCounter.minLatency() * 1000000).ToString();
                        oMeters.sLatency = (oCounter.latency() * 1000000).ToString();
                    }
                    oMeters.sLatencyMsgs = oCounter.latencyMsgs().ToString();
                    oMeters.sMsgRate = oCounter.msgRate().ToString();
                    oMeters.sBytes = oCounter.bytes().ToString();
                    oMeters.sByteRate = oCounter.byteRate().ToString();
                    oCounter.reset();
                }
                oMeters.sYCount = Interlocked.Exchange(ref PRI_iYellowCount, 0).ToString();
                oMeters.sYBuffered = OmneConnDetails.GetBRDQueue() ?? "0";
                oMeters.sYRates = DataRates.GetLastRates();
                oMeters.sYSecs = DataRates.GetLastPeriods();

                lock (PUB_oMeters)
                {
                    PUB_oMeters.Add(oMeters);
                    if (PUB_oMeters.Count > MAX_METERS)
                        PUB_oMeters.RemoveAt(0);
                }
                Action<Meters> oHandler = OnMetered;
                if (oHandler != null)
                    oHandler(oMeters);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        /// <summary>
        /// A counter of a category that has instances (e.g. "Process"), or null when the category
        /// is not available.
        /// </summary>
        public static PerformanceCounter GetSingleInstanceCounter(string sCategory, string sCounter)
        {
            try
            {
                if (!PerformanceCounterCategory.Exists(sCategory))
                    return null;
                return new PerformanceCounter(sCategory, sCounter, GetProcessInstanceName(), true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return null;
            }
        }

        /// <summary>
        /// This process's instance name in the "Process" category ("name", "name#1" ...).
        /// </summary>
        public static string GetProcessInstanceName()
        {
            Process oProc = Process.GetCurrentProcess();
            try
            {
                PerformanceCounterCategory oCat = new PerformanceCounterCategory("Process");
                foreach (string sInstance in oCat.GetInstanceNames())
                {
                    if (!sInstance.StartsWith(oProc.ProcessName))
                        continue;
                    using (PerformanceCounter oId = new PerformanceCounter("Process", "ID Process", sInstance, true))
                    {
                        if ((int)oId.RawValue == oProc.Id)
                            return sInstance;
                    }
                }
            }
            catch
            {
            }
            return oProc.ProcessName;
        }
    }
}
