/*
 * Shows fill-alert pop-ups from a single AlertHome instance that lives on its own background
 * thread with its own message loop. StartAlertHome creates that thread. Any thread may then call
 * the static ShowAlert, which hands the data to EnqueueMessage on the manager's thread through
 * BeginInvoke. A 200 ms Windows Forms timer drains the queue: EnqueueMessage switches it on and
 * each tick switches it off, so pop-ups are created in batches on the manager thread. Each new
 * pop-up gets a slot and a layer from two counters, and AlertNumberChange can step the slot back
 * and relay the change to subscribers.
 */
using System; 
using System.Collections.Generic;
using System.Threading; 
using System.Windows.Forms; 

namespace com.welteno.gallero
{
    [Serializable] 
    public class AlertHome : Phoenix
    {
        #region Private Data Members

        /// <summary>
        /// Set on the manager thread by AlertHomeInside. While it is null, ShowAlert drops alerts
        /// and StartAlertHome may start the thread.
        /// </summary>
        private static AlertHome PRI_oAlertHome;
        private System.Windows.Forms.Timer PRI_oTm;
        private Queue<AlertData> PRI_oQueue = new Queue<AlertData>();

        /// <summary>
        /// PRI_iAlertSlNo is the slot within the current layer and never exceeds FillAlertStack
        /// after an increment; PRI_iAlertLayers counts layers from 0 and wraps back to 0 at 1000.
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
        /// Every pop-up created here is appended to this list and later checked for duplicates;
        /// nothing in this class removes entries.
        /// </summary>
        public List<FillAlert> PUB_oLastAlert = new List<FillAlert>();
       
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AlertHome()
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
        /// Runs on the caller's thread and only posts the work. BeginInvoke returns without
        /// waiting, and any failure is logged rather than thrown.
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
        /// Scans the list newest first for a pop-up with the same text and account. If that
        /// pop-up's SetDuplicateText returns true, it has taken the repeat and no new pop-up is
        /// made; otherwise the search continues with older ones, and if none accepts, a new pop-up
        /// is created.
        /// </summary>
        private void ShowAlertInternal(AlertData oData)
        {
            try
            {
                if(oData == null)
                    return;

                for(int i = PUB_oLastAlert.Count - 1;i >= 0;i--)
                {
                    FillAlert oAlert = PUB_oLastAlert[i];

                    if(oAlert.FillText == oData.sMessage && oAlert.Account == oData.sKey)
                    {
                        if(oAlert.SetDuplicateText())
                            return;
                    }
                }

                FillAlert oAlertNew = new FillAlert();
                PUB_oLastAlert.Add(oAlertNew);

                // With FillAlertStack 3, four new alerts get slots 1, 2 and 3 on layer 0 and then
                // slot 1 on layer 1.
                PRI_iAlertSlNo++;
                if (PRI_iAlertSlNo > AppMain.PUB_oGlobalOptions.FillAlertStack)
                {
                    PRI_iAlertSlNo = 1;
                    PRI_iAlertLayers++;

                    if(PRI_iAlertLayers == 1000)
                        PRI_iAlertLayers = 0;
                }

                // Passes message, account and buy flag in that order, unlike the order and
                // auto-liquidation homes, which pass key before message and no flag.
                oAlertNew.SetDetails(this, PRI_iAlertSlNo, PRI_iAlertLayers, oData.sMessage, oData.sKey, oData.bIsBuy);   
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
        /// Switching the timer off first means it fires again only after the next EnqueueMessage.
        /// ShowAlertInternal catches its own exceptions, so one failing alert does not stop the
        /// rest of the queue from draining.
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
                    // A background thread does not keep the process alive. The null check sees an
                    // instance only after the new thread has assigned it.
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
                // The instance is created on this thread, and AppMain.RunMessageLoop then runs
                // here; the posted EnqueueMessage calls and the timer's ticks are handled on this
                // loop.
                PRI_oAlertHome = new AlertHome();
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
                int iMaxQueueSize = AppMain.PUB_oGlobalOptions.FillAlertStack * 3;
                // With FillAlertStack 2 the cap is 6, so a seventh waiting alert first discards
                // the oldest queued one. With a stack of 0 the cap is 0: Dequeue runs on the empty
                // queue and throws, and the alert is logged and not queued.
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
        /// Carries one alert's text, key and buy flag from the caller's thread to the queue.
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
        /// Relays a layer number to OnAlertDown subscribers; the counters are not changed.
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
        /// When the given layer is the current one, the slot counter steps back by one, never below
        /// 0, so the next pop-up takes the freed position. For example, slot 3 on layer 2 with
        /// iLayer 2 becomes 2, and the next alert gets slot 3 again. OnAlertNumberChange
        /// subscribers are told in every case.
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
