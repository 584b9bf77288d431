/*
 * Shows admin alerts as AdminHome pop-ups from one form that lives on its own background thread
 * with its own message loop. StartAlertHome starts that thread, which creates the single instance
 * and runs the loop. ShowAlert can be called from any thread: it hands the data to EnqueueMessage
 * on the form's thread, and that method bounds the queue and starts a 200 ms timer. Tm_Tick then
 * drains the queue into ShowAlertInternal, which merges duplicates or opens a new pop-up at the
 * next slot and layer. AlertNumberChange and AlertDown adjust that slot count and pass the layer
 * on to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;


namespace com.welteno.gallero
{
    [Serializable]
    public class AdminAlertHome : Phoenix
    {
        public event PopUpDown OnAlertDown;
        public event PopUpNumberChange OnAlertNumberChange;

        private class AlertData
        {
            public string sMessage;
            public string sKey;
            public string sUser;
            public string sAltText;
            public int iAltHeight;

            public AlertData(string sMessage, string sKey, string sUser, string sAltText, int iAltHeight)
            {
                try
                {
                    this.sMessage = sMessage;
                    this.sKey= sKey;
                    this.sUser = sUser;
                    this.sAltText = sAltText;
                    this.iAltHeight = iAltHeight;
                }
                catch (Exception e)
                {
                    AppMain.PUB_oCommonFuns.addToLog(e);
                }
            }
        }

        /// <summary>
        /// Stays null until AlertHomeInside runs on the background thread, so ShowAlert calls made
        /// before then are silently dropped.
        /// </summary>
        private static AdminAlertHome PRI_oAlertHome;
        /// <summary>
        /// Only EnqueueMessage and Tm_Tick use the queue, and both run on the form's thread, which
        /// is why it has no lock.
        /// </summary>
        private Queue<AlertData> PRI_oQueue = new Queue<AlertData>();
        private System.Windows.Forms.Timer PRI_oTm;
        /// <summary>
        /// Pop-up position within the current layer: it runs from 1 to AdminAlertStack and then
        /// wraps, and each wrap moves PRI_iAlertLayers up by one.
        /// </summary>
        private int PRI_iAlertSlNo;
        private int PRI_iAlertLayers;

        public List<AdminHome> PUB_oLastAlert = new List<AdminHome>();


        public AdminAlertHome()
        {
            try
            {
                PRI_oTm = new System.Windows.Forms.Timer();
                PRI_oTm.Interval = 200;
                PRI_oTm.Tick += Tm_Tick;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                PRI_oTm.Enabled = false;

                base.Dispose(bDisposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static void ShowAlert(string sMessage, string sKey, string sUser, string sAltText, int iAltHeight)
        {
            try
            {
                if (PRI_oAlertHome != null)
                {
                    // BeginInvoke returns at once and runs EnqueueMessage later on the alert
                    // thread, so the caller never touches the queue or timer directly.
                    PRI_oAlertHome.BeginInvoke(new EnqueueMessageHandler(PRI_oAlertHome.EnqueueMessage),new AlertData(sMessage,sKey,sUser, sAltText,iAltHeight));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void ShowAlertInternal(AlertData oData) {
            try {
                if (oData == null) { return; }

                // Walks newest to oldest; a pop-up with the same Message and Key takes the alert
                // only if SetDuplicateText returns true, otherwise a new pop-up is opened.
                for (int i = PUB_oLastAlert.Count - 1; i >= 0; i--) {
                    AdminHome _oExist = PUB_oLastAlert[i];
                    if (_oExist.Message == oData.sMessage && _oExist.Key == oData.sKey) {
                        if (_oExist.SetDuplicateText()) { return; }
                    }
                }
                AdminHome _oNew = new AdminHome();
                PUB_oLastAlert.Add(_oNew);

                PRI_iAlertSlNo++;
                // Example with AdminAlertStack 3: alerts take slots 1, 2 and 3, then the fourth
                // gets slot 1 on the next layer; the layer count goes back to 0 when it reaches
                // 1000.
                if (PRI_iAlertSlNo > AppMain.PUB_oGlobalOptions.AdminAlertStack)
                {
                    PRI_iAlertSlNo = 1;
                    PRI_iAlertLayers++;
                    if (PRI_iAlertLayers == 1000) { PRI_iAlertLayers = 0; }
                }

                _oNew.SetDetails(this, PRI_iAlertSlNo, PRI_iAlertLayers, oData.sKey, oData.sMessage, oData.sUser, oData.sAltText, oData.iAltHeight);
                // user32 is missing under Mono on Linux: there the pop-up is shown the plain way.
                try { User32Local.ShowWindow(_oNew.Handle, 4); } catch (TypeLoadException) { _oNew.Show(); }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void Tm_Tick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Turned off before draining so the batch is handled once; the next EnqueueMessage
                // turns it back on.
                PRI_oTm.Enabled = false;
                while (PRI_oQueue.Count > 0) {
                    ShowAlertInternal(PRI_oQueue.Dequeue());
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public static void StartAlertHome()
        {
            try
            {
                if (PRI_oAlertHome == null)
                {
                    Thread _oTh = new Thread(AlertHomeInside);
                    // A background thread does not keep the process alive after the main forms
                    // close.
                    _oTh.IsBackground = true;
                    _oTh.Start();
                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private static void AlertHomeInside() {
            try {
                PRI_oAlertHome = new AdminAlertHome();
                PRI_oAlertHome.Select();
                PRI_oAlertHome.Focus();
                AppMain.RunMessageLoop(); 
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private delegate void EnqueueMessageHandler(AlertData oData);
        public delegate void PopUpDown(int iLayer);
        public delegate void PopUpNumberChange(int iLayer);

        private void EnqueueMessage(AlertData oData) {
            try {
                // Holds at most three screens' worth of alerts, dropping the oldest first: with
                // AdminAlertStack 5 the queue keeps 15, and a 16th pushes out the earliest.
                int _iCount = AppMain.PUB_oGlobalOptions.AdminAlertStack * 3;
                while (PRI_oQueue.Count >= _iCount) {
                    PRI_oQueue.Dequeue();
                }

                PRI_oQueue.Enqueue(oData);
                if (!PRI_oTm.Enabled) {
                    PRI_oTm.Enabled = true;
                }
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public void AlertDown(int iLayer) {
            try {
                if (OnAlertDown != null) { OnAlertDown(iLayer); }
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public void AlertNumberChange(int iLayer) {
            try {
                // Only a change on the current layer frees a slot there; clamping at 0 makes the
                // next alert start again at slot 1.
                if (PRI_iAlertLayers == iLayer) {
                    PRI_iAlertSlNo--;
                    if (PRI_iAlertSlNo < 0) {
                        PRI_iAlertSlNo = 0;
                    }
                }
                if (OnAlertNumberChange != null) { OnAlertNumberChange(iLayer); }
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
