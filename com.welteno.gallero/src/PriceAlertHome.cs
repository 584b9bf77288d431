/*
 * Runs an alert control on its own background thread that takes price alerts posted from any
 * thread, queues them, and shows each as a PriceAlert pop-up placed by a slot number and a layer.
 * StartAlertHome must run first, because it creates the single instance that ShowAlert needs;
 * until then ShowAlert does nothing. ShowAlert posts each message with BeginInvoke to
 * EnqueueMessage, which caps the queue and enables a timer. The timer's tick then drains the queue
 * into pop-ups. Pop-ups report back through AlertDown and AlertNumberChange, which raise events
 * and free a slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace com.welteno.gallero
{
    [Serializable]
    public class PriceAlertHome : Phoenix
    {
        /// <summary>
        /// The shared instance, assigned by AlertHomeInside on the alert thread and null before
        /// that.
        /// </summary>
        private static PriceAlertHome PRI_oAlertHome = null;
        private System.Windows.Forms.Timer PRI_oTm;
        /// <summary>
        /// Slot of the newest pop-up within the current layer, running from 1 to OrderAlertStack
        /// after each increment.
        /// </summary>
        private int PRI_iAlertSlNo;
        /// <summary>
        /// Layer counter, which wraps from 999 back to 0.
        /// </summary>
        private int PRI_iAlertLayers;
        /// <summary>
        /// Every pop-up created here is added to this list and searched for duplicates.
        /// </summary>
        public List<PriceAlert> PUB_oLastAlert = new List<PriceAlert>();
        /// <summary>
        /// Pending alerts, touched by EnqueueMessage and Tm_Tick on the thread that created this
        /// instance.
        /// </summary>
        private Queue<AlertData> PRI_oQueue = new Queue<AlertData>();
        public delegate void PopUpDown(int iLayer);
        public event PopUpDown OnAlertDown;
        public delegate void PopUpNumberChange(int iLayer);
        public event PopUpNumberChange OnAlertNumberChange;
        public PriceAlertHome()
        {
            try
            {
                PRI_oTm = new System.Windows.Forms.Timer();
                // Alerts queued within 200 ms of each other are shown together on the next tick.
                PRI_oTm.Interval = 200;
                PRI_oTm.Tick += new EventHandler(Tm_Tick);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Stops the timer before the base disposal so no further tick drains the queue.
                PRI_oTm.Enabled = false;
                base.Dispose(bDisposing);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private class AlertData
        {
            public string sMessage;
            public string sKey;
            public bool bUp;
            public AlertData(string sMessage, string sKey, bool bUp = false)
            {
                try
                {
                    this.sMessage = sMessage;
                    this.sKey = sKey;
                    this.bUp = bUp;
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }
        }
        private delegate void EnqueueMessageHandler(AlertData oData);
        #region Public Static
        public static void ShowAlert(string sMessage, string sKey, bool bUp)
        {
            try
            {
                if (PRI_oAlertHome != null)
                {
                    // BeginInvoke returns at once, and the enqueue runs on the alert thread, not
                    // on the caller's.
                    PRI_oAlertHome.BeginInvoke(new EnqueueMessageHandler(PRI_oAlertHome.EnqueueMessage), new AlertData(sMessage, sKey, bUp));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void ShowAlertInternal(AlertData oData)
        {
            try
            {
                if (oData == null) return;
                // Searches newest first. A match on both message and key whose SetDuplicateText
                // returns true ends the call, so no new pop-up is made.
                for(int i = PUB_oLastAlert.Count - 1; i >= 0; i--)
                {
                    PriceAlert oLastAlert1 = PUB_oLastAlert[i];
                    if (oLastAlert1.Message == oData.sMessage && oLastAlert1.Key == oData.sKey && oLastAlert1.SetDuplicateText()) return;
                }
                PriceAlert oLastAlert = new PriceAlert();
                PUB_oLastAlert.Add(oLastAlert);
                PRI_iAlertSlNo++;
                // With OrderAlertStack 5, slots run from 1 to 5; the sixth alert gets slot 1 on
                // the next layer.
                if (PRI_iAlertSlNo > AppMain.PUB_oGlobalOptions.OrderAlertStack)
                {
                    PRI_iAlertSlNo = 1;
                    PRI_iAlertLayers++;
                    if (PRI_iAlertLayers == 1000) PRI_iAlertLayers = 0;
                }
                oLastAlert.SetDetails(this, PRI_iAlertSlNo, PRI_iAlertLayers, oData.sKey, oData.sMessage, oData.bUp);
                // user32 is missing under Mono on Linux: there the pop-up is shown the plain way.
                try { User32Local.ShowWindow(oLastAlert.Handle, 4); } catch (TypeLoadException) { oLastAlert.Show(); }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void Tm_Tick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Turned off at the start of each tick, so it fires once per burst until
                // EnqueueMessage enables it again.
                PRI_oTm.Enabled = false;
                while (PRI_oQueue.Count > 0)
                {
                    ShowAlertInternal(PRI_oQueue.Dequeue());
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static void StartAlertHome()
        {
            try
            {
                if (PRI_oAlertHome == null)
                {
                    Thread oThread = new Thread(AlertHomeInside);
                    oThread.IsBackground = true;
                    oThread.Start();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private static void AlertHomeInside()
        {
            try
            {
                PRI_oAlertHome = new PriceAlertHome();
                PRI_oAlertHome.Select();
                PRI_oAlertHome.Focus();
                AppMain.RunMessageLoop();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        #region public
        private void EnqueueMessage(AlertData oData)
        {
            try
            {
                // With OrderAlertStack 5 the queue holds at most 15 alerts, and the oldest are
                // dropped to make room. At 0 or below, Dequeue on the empty queue throws, and the
                // exception is logged and the message lost.
                int iMaxQueue = AppMain.PUB_oGlobalOptions.OrderAlertStack * 3;
                while (PRI_oQueue.Count >= iMaxQueue) PRI_oQueue.Dequeue();
                PRI_oQueue.Enqueue(oData);
                if (!PRI_oTm.Enabled) PRI_oTm.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Only forwards the layer to the OnAlertDown subscribers.
        /// </summary>
        public void AlertDown(int iLayer)
        {
            try
            {
                if (OnAlertDown != null) OnAlertDown(iLayer);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        public void AlertNumberChange(int iLayer)
        {
            try
            {
                // Only a pop-up from the current layer frees a slot. For example, at slot 3 on
                // layer 2, a report from layer 2 sets the slot to 2, so the next alert reuses slot
                // 3. The slot never goes below 0.
                if (PRI_iAlertLayers == iLayer)
                {
                    PRI_iAlertSlNo--;
                    if (PRI_iAlertSlNo < 0) PRI_iAlertSlNo = 0;
                }
                if (OnAlertNumberChange != null) OnAlertNumberChange(iLayer);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
    }
}
