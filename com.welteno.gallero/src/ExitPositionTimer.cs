/*
 * Delays an exit-position request until every given order key no longer passes QualifyWO, polling
 * them on a Windows Forms timer. Wait starts one TimerEx per call, carrying the keys and exit
 * parameters. Each tick drops keys that QualifyWO rejects with the shared filter. When none
 * remain, the tick stops the timer and calls CommonRRStub.ExitAllPosition or ExitPosition. If keys
 * remain once the accumulated count reaches 500, the timer stops and, unless silent, the user is
 * told the exit failed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class ExitPositionTimer
    {
        /// <summary>
        /// Filter passed to QualifyWO on every tick; SetFilter replaces it with a new empty list.
        /// </summary>
        public static ArrayList PRI_oFilter;

        /// <summary>
        /// Protected Constructor
        /// </summary>
        protected ExitPositionTimer()
        {
        }
        /// <summary>
        /// Static constructor
        /// </summary>
        static ExitPositionTimer()
        {
            try
            {
                SetFilter();
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        public static void SetFilter()
        {
            try
            {
                PRI_oFilter = new ArrayList();

            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public static void Wait(string sKey, List<string> sKeys, string sWindowName, bool bExitAll, bool bSilent = false)
        {
            try
            {
                // A Windows Forms timer raises Tick through the message loop of the thread that
                // created it, so the call is moved to the icon form's thread. BeginInvoke returns
                // at once, so the caller does not wait for the timer to start.
                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.BeginInvoke(new WaitDel(Wait), new object[] { sKey, sKeys, sWindowName, bExitAll, bSilent });
                    return;
                }
                TimerEx oTimer = new TimerEx(sKey, sKeys, sWindowName, bExitAll, bSilent);
                // Count grows by Interval each tick, so the 500 limit in TimerTick is reached
                // after 100 ticks, nominally 500 ms. Windows Forms timer ticks are coarser than 5
                // ms, so the real wait is longer.
                oTimer.Interval = 5;
                oTimer.Tick += new EventHandler(TimerTick);
                oTimer.Start();
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        private static void TimerTick(object oSender, EventArgs oArgs)
        {
            try
            {
                TimerEx oTimer = (TimerEx)oSender;
                // This is the caller's own list, held by reference, and it is shrunk in place.
                List<string> sKeys = oTimer.GetKeys();

                oTimer.Count += oTimer.Interval;

                for (int iCntr = 0; iCntr < sKeys.Count; iCntr++)
                {
                    if (!AppMain.PUB_oOrderStore.QualifyWO(sKeys[iCntr], PRI_oFilter, null))
                    {
                        sKeys.RemoveAt(iCntr);
                        // Stepping back after RemoveAt keeps the next key from being skipped. With
                        // keys [a, b], removing a at index 0 moves b to index 0, and the decrement
                        // makes the loop check index 0 again.
                        iCntr--;
                    }
                }

                if (sKeys.Count == 0)
                {
                    // The timer is stopped and disposed before the exit call, so no further tick
                    // can send the exit again.
                    oTimer.Stop();
                    oTimer.Dispose();

                    if (oTimer.ExitAll)
                    {
                        CommonRRStub.ExitAllPosition(oTimer.Key, oTimer.WindowName);
                    }
                    else
                    {
                        CommonRRStub.ExitPosition(oTimer.Key, oTimer.WindowName);
                    }
                }
                else if (oTimer.Count >= 500)
                {
                    oTimer.Stop();
                    oTimer.Dispose();

                    if (!oTimer.Silent)
                    {
                         AppMain.pMessage("Exit Position failed : Could not cancel all open orders");                        
                    }                    
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }        

        private delegate void WaitDel(string sKey, List<string> sKeys, string sWindowName, bool bExitAll, bool bSilent);
     }

    /// <summary>
    /// Timer that carries the arguments of one Wait call to TimerTick, plus the count of elapsed
    /// interval units.
    /// </summary>
    public class TimerEx : Timer
    {
        private List<string> PRI_sKeys;
        private int PRI_iCount;
        private string PRI_sKey;
        private bool PRI_bExitAll;
        private bool PRI_bSilent;
        private string PRI_sWindowName;

        public int Count
        {
            get { return PRI_iCount; }
            set { PRI_iCount = value; }
        }

        public bool ExitAll
        {
            get{ return PRI_bExitAll;}
        }

        public string Key
        {
            get { return PRI_sKey; }
        }

        public bool Silent
        {
            get { return PRI_bSilent; }
        }

        public string WindowName
        {
            get { return PRI_sWindowName; }
        }

        public TimerEx(string sKey, List<string> sKeys, string sWindowName, bool bExitAll, bool bSilent)
        {
            try
            {
                PRI_sKey = sKey;
                PRI_sKeys = sKeys;
                PRI_sWindowName = sWindowName;
                PRI_bExitAll = bExitAll;
                PRI_bSilent = bSilent;
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public List<string> GetKeys()
        {
            return PRI_sKeys;
        }

    }
}
