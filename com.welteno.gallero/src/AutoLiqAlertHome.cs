/*
 * Shows auto-liquidation alert pop-ups from a single AutoLiqAlertHome instance with its own
 * background thread and message loop. StartAlertHome launches the thread. The static ShowAlert,
 * callable from any thread, posts each alert to EnqueueMessage on that thread with BeginInvoke. A
 * 200 ms Windows Forms timer, switched on by EnqueueMessage and off by each tick, drains the queue
 * into pop-ups. New pop-ups are placed by slot and layer counters sized by OrderAlertStack, the
 * same option the order pop-ups use, and AlertNumberChange steps the slot back for the current
 * layer.
 */
using System; 
using System.Collections.Generic;
using System.Threading; 
using System.Windows.Forms; 

namespace com.welteno.gallero
{
    [Serializable] 
    public class AutoLiqAlertHome : Phoenix
    {
        #region Private Data Members

        /// <summary>
        /// Stored by AlertHomeInside on the manager thread. While it is null, ShowAlert drops
        /// alerts and StartAlertHome may start the thread.
        /// </summary>
        private static AutoLiqAlertHome PRI_oAlertHome;
        private System.Windows.Forms.Timer PRI_oTm;
        private Queue<AlertData> PRI_oQueue = new Queue<AlertData>();
        /// <summary>
        /// The slot stays between 1 and OrderAlertStack after each increment; the layer counts up
        /// from 0 and wraps to 0 at 1000.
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
        /// Each created pop-up is appended here and checked for repeats; entries are not removed in
        /// this class.
        /// </summary>
        public List<AutoLiqAlert> PUB_oLastAlert = new List<AutoLiqAlert>();
       
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoLiqAlertHome()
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
        /// Posts the alert to the manager thread and returns at once. bIsBuy travels with the data
        /// but is not used when the pop-up is set up.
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
        /// Compares message and key with existing pop-ups, newest first. When a matching pop-up's
        /// SetDuplicateText returns true, the repeat is shown there and nothing new is created;
        /// otherwise older matches are tried, and a new pop-up is made if none accepts.
        /// </summary>
        private void ShowAlertInternal(AlertData oData)
        {
            try
            {
                if (oData == null)
                    return;

                for (int i = PUB_oLastAlert.Count - 1; i >= 0; i--)
                {
                    AutoLiqAlert oAlert = PUB_oLastAlert[i];

                    if (oAlert.Message == oData.sMessage && oAlert.Key == oData.sKey)
                    {
                        if(oAlert.SetDuplicateText())
                            return;
                    }
                }

                AutoLiqAlert oAlertNew = new AutoLiqAlert();
                PUB_oLastAlert.Add(oAlertNew);

                // With OrderAlertStack 1, every new alert gets slot 1 and moves to the next layer:
                // layers 1, 2, 3 and so on, wrapping to 0 at 1000.
                PRI_iAlertSlNo++;
                if (PRI_iAlertSlNo > AppMain.PUB_oGlobalOptions.OrderAlertStack)
                {
                    PRI_iAlertSlNo = 1;
                    PRI_iAlertLayers++;

                    if (PRI_iAlertLayers == 1000)
                        PRI_iAlertLayers = 0;
                }

                // Key is passed before message, matching AlertHomeOrder.
                oAlertNew.SetDetails(this, PRI_iAlertSlNo, PRI_iAlertLayers, oData.sKey, oData.sMessage);
                // Shown without activation so focus stays in the window the user is working in.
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
        /// Turning the timer off first leaves it off until the next EnqueueMessage. Because
        /// ShowAlertInternal catches its own exceptions, one failure does not stop the loop.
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
                    // A background thread, so it does not keep the process running. The null check
                    // becomes effective only after the new thread assigns the instance.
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
                // The instance is made on this thread, whose message loop, run by
                // AppMain.RunMessageLoop, then handles the posted calls and the timer.
                PRI_oAlertHome = new AutoLiqAlertHome();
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
                // With OrderAlertStack 3 the cap is 9, so a tenth waiting alert pushes out the
                // oldest one. With a stack of 0, Dequeue runs on an empty queue and throws, so the
                // alert is logged and dropped.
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
        /// Holds one alert's message, key and buy flag on its way from the caller's thread to the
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
        /// Forwards the layer number to OnAlertDown subscribers; the counters are left as they are.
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
        /// Steps the slot back by one, never below 0, only when iLayer is the current layer, so the
        /// next pop-up fills the freed position. For example, slot 1 on layer 0 with iLayer 0
        /// becomes 0, and the next alert gets slot 1. OnAlertNumberChange is raised in every case.
        /// </summary>
        public void AlertNumberChange(int iLayer)
        {
            try
            {
                //If this is the last layer, then we have one alert less. Uplift number accordingly
                if(PRI_iAlertLayers == iLayer)
                {
                    PRI_iAlertSlNo--;
                    if(PRI_iAlertSlNo < 0)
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
