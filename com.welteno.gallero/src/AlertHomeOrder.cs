/*
 * Shows order-alert pop-ups from a single AlertHomeOrder instance that runs on its own background
 * thread and message loop. StartAlertHome starts that thread. Callers on any thread use the static
 * ShowAlert, which posts the data to EnqueueMessage on the manager thread with BeginInvoke.
 * EnqueueMessage queues it and turns on a 200 ms Windows Forms timer, and the tick turns the timer
 * off and creates a pop-up for each queued alert. Slot and layer counters place each new pop-up,
 * and AlertNumberChange steps the slot back when a pop-up on the current layer is reported gone.
 */
using System; 
using System.Collections.Generic;
using System.Threading; 
using System.Windows.Forms; 

namespace com.welteno.gallero
{
    [Serializable] 
    public class AlertHomeOrder : Phoenix
    {
        #region Private Data Members

        /// <summary>
        /// Assigned on the manager thread in AlertHomeInside. Until then ShowAlert does nothing and
        /// StartAlertHome may start the thread.
        /// </summary>
        private static AlertHomeOrder PRI_oAlertHome;
        private System.Windows.Forms.Timer PRI_oTm;
        private Queue<AlertData> PRI_oQueue = new Queue<AlertData>();
        /// <summary>
        /// The slot runs from 1 up to OrderAlertStack within a layer, and the layer counter wraps
        /// from 999 back to 0.
        /// </summary>
        private int PRI_iAlertSlNo;
        private int PRI_iAlertLayers;   
        #endregion

        #region Public Event Members

        public delegate void PopUpDown(int iLayer);
        public delegate void PopUpNumberChange(int iLayer);

        public event PopUpDown OnAlertDown;      
        public event PopUpNumberChange OnAlertNumberChange;
        #endregion

        #region Public Data Members
        /// <summary>
        /// Every new pop-up is appended here and searched for duplicates; this class never removes
        /// entries.
        /// </summary>
        public List<OrderAlert> PUB_oLastAlert = new List<OrderAlert>();
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AlertHomeOrder()
        {
            try
            {
                PRI_oTm = new System.Windows.Forms.Timer();
                PRI_oTm.Interval = 200;
                PRI_oTm.Tick += Tm_Tick;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Disposer
        protected override void Dispose(bool bIsDisposing)
        {
            try
            {
				PRI_oTm.Enabled = false;
				base.Dispose(bIsDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        
        #region Public Methods

        /// <summary>
        /// Only posts the work to the manager thread and returns without waiting. The bIsBuy value
        /// is carried along, but ShowAlertInternal does not pass it on.
        /// </summary>
        public static void ShowAlert(string sMessage, string sKey, bool bIsBuy=false)
        {
            try
            {
                if (PRI_oAlertHome != null)
                {
                    PRI_oAlertHome.BeginInvoke(
                        new EnqueueMessageHandler(PRI_oAlertHome.EnqueueMessage), 
                        new AlertData(sMessage, sKey, bIsBuy));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Searches the list newest first for a pop-up with the same text and order key. The first
        /// one whose SetDuplicateText returns true absorbs the repeat and no pop-up is created; if
        /// none accepts, a new one is made.
        /// </summary>
        private void ShowAlertInternal(AlertData oData)
        {
            try
            {
                if (oData == null)
                    return;

                for (int i = PUB_oLastAlert.Count - 1; i >= 0; i--)
                {
                    OrderAlert oAlert = PUB_oLastAlert[i];

                    if (oAlert.OrderText == oData.sMessage && oAlert.Order == oData.sKey)
                    {
                        if(oAlert.SetDuplicateText())
                            return;
                    }
                }

                OrderAlert oAlertNew = new OrderAlert();
                PUB_oLastAlert.Add(oAlertNew);

                // With OrderAlertStack 2, three new alerts get slot 1 and slot 2 on layer 0, then
                // slot 1 on layer 1.
                PRI_iAlertSlNo++;

                if (PRI_iAlertSlNo > AppMain.PUB_oGlobalOptions.OrderAlertStack)
                {
                    PRI_iAlertSlNo = 1;
                    PRI_iAlertLayers++;

                    if (PRI_iAlertLayers == 1000)
                        PRI_iAlertLayers = 0;
                }

                // Key comes before message here, the reverse of the order used in AlertHome.
                oAlertNew.SetDetails(this, PRI_iAlertSlNo, PRI_iAlertLayers, oData.sKey, oData.sMessage);
                // Shown without activation so the pop-up does not take focus from the window the
                // user is working in.
                // user32 is missing under Mono on Linux: there the pop-up is shown the plain way.
                try { User32Local.ShowWindow(oAlertNew.Handle, User32Local.SW_SHOWNOACTIVATE); } catch (TypeLoadException) { oAlertNew.Show(); }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Timer Eint
        /// <summary>
        /// The timer is off after each tick and comes back on only through EnqueueMessage.
        /// ShowAlertInternal logs its own failures, so the loop keeps draining.
        /// </summary>
        private void Tm_Tick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oTm.Enabled = false;

                while (PRI_oQueue.Count > 0)
                    ShowAlertInternal(PRI_oQueue.Dequeue());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Creator

        public static void StartAlertHome()
        {
            try
            {
                if (PRI_oAlertHome == null)
                {
                    // The thread is a background thread and does not hold the process open. The
                    // null check only sees an instance once the new thread has stored it.
                    Thread thAlertHome = new Thread(new ThreadStart(AlertHomeInside));
                    thAlertHome.IsBackground = true;
                    thAlertHome.Start();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static void AlertHomeInside()
        {
            try
            {
                // Creating the instance here ties its posted calls and timer ticks to the message
                // loop that AppMain.RunMessageLoop runs on this thread.
                PRI_oAlertHome = new AlertHomeOrder();
                PRI_oAlertHome.Select();
                PRI_oAlertHome.Focus();

                AppMain.RunMessageLoop();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Queue Handlers

        private delegate void EnqueueMessageHandler(AlertData oData);
        private void EnqueueMessage(AlertData oData)
        {
            try
            {
                //3 = 1 Alert at screen + 1 Alert waiting to be displayed + 1 Alert in the pipeline.
                //Any lesser value will delay a new alert
                int iMaxQueueSize = AppMain.PUB_oGlobalOptions.OrderAlertStack * 3;
                // With OrderAlertStack 4 the cap is 12; when 12 alerts are already waiting, the
                // oldest is dropped before the new one is added. A stack of 0 makes Dequeue run on
                // the empty queue and throw, so the alert is logged and not queued.
                while (PRI_oQueue.Count >= iMaxQueueSize)
                {
                    PRI_oQueue.Dequeue();
                }

                PRI_oQueue.Enqueue(oData);
                if (!PRI_oTm.Enabled) PRI_oTm.Enabled = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Holds one alert's text, key and buy flag while it moves from the caller's thread to the
        /// queue.
        /// </summary>
        private class AlertData
        {
            public string sMessage;
            public string sKey;
            public bool bIsBuy;

            public AlertData(string sMessage, string sKey, bool bIsBuy = false)
            {
                try
                {
                    this.sMessage = sMessage;
                    this.sKey = sKey;
                    this.bIsBuy = bIsBuy;
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        }
        #endregion

        #region AlertDown

        /// <summary>
        /// Passes the layer number on to OnAlertDown subscribers without changing the counters.
        /// </summary>
        public void AlertDown(int iLayer)
        {
            try
            {
                if (OnAlertDown != null)
                    OnAlertDown(iLayer);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Alert Number Change

        /// <summary>
        /// Only a layer equal to the current one moves the slot counter, down by one and never
        /// below 0, so the next pop-up reuses that position. For example, slot 2 on layer 5 with
        /// iLayer 5 becomes 1; with iLayer 4 it stays 2. Subscribers are notified either way.
        /// </summary>
        public void AlertNumberChange(int iLayer)
        {
            try
            {
                //If this is the last layer, then we have one alert less. Uplift number accordingly
                if (PRI_iAlertLayers == iLayer)
                {
                    PRI_iAlertSlNo--;
                    if (PRI_iAlertSlNo < 0)
                        PRI_iAlertSlNo = 0;
                }

                if (OnAlertNumberChange != null)
                    OnAlertNumberChange(iLayer);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion
    }
}
