using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// The order pop-up: the auto-liquidate alert's pop-up, kept by AlertHomeOrder, with the order
    /// alert delay and a title naming the order.
    /// </summary>
    [Serializable]
    public class OrderAlert : AutoLiqAlert
    {
        #region Constructor
        public OrderAlert()
        {
            try
            {
                Name = "OrderAlert";
                Text = "Order Alert";
                // The delay is read once, so later option changes do not affect alerts already
                // open.
                STAYDELAY = AppMain.PUB_oGlobalOptions.OrderAlertStayDelay;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion Constructor

        #region PublicProperties
        public string OrderText
        {
            get
            {
                return Message;
            }
        }

        public string Order
        {
            get
            {
                return Key;
            }
        }
        #endregion PublicProperties

        #region PrivateDeclarations
        private AlertHomeOrder PRI_oAlertHome;
        #endregion PrivateDeclarations

        #region PublicMethods
        /// <summary>
        /// This must run before the alert is shown; sOrder is the order number the alert is about.
        /// </summary>
        public void SetDetails(AlertHomeOrder oAlertHome, int iSerialNo, int iLayer, string sOrder, string sText)
        {
            PRI_oAlertHome = oAlertHome;
            PRI_sTitle = "Order Alert: " + sOrder;
            SetDetails(iSerialNo, iLayer, sOrder, sText);
        }
        #endregion PublicMethods

        #region PrivateMethods
        protected override void WireHome(bool bWire)
        {
            if (bWire)
            {
                PRI_oAlertHome.OnAlertDown += OnPopUpDown;
                PRI_oAlertHome.OnAlertNumberChange += OnSerialNumberChange;
            }
            else
            {
                PRI_oAlertHome.OnAlertDown -= OnPopUpDown;
                PRI_oAlertHome.OnAlertNumberChange -= OnSerialNumberChange;
            }
        }

        protected override void HomeAlertDown(int iLayer)
        {
            PRI_oAlertHome.AlertDown(iLayer);
        }

        protected override void HomeAlertGone(int iLayer)
        {
            PRI_oAlertHome.AlertNumberChange(iLayer);
            PRI_oAlertHome.PUB_oLastAlert.Remove(this);
        }

        protected override void Dispose(bool bDisposing)
        {
            PRI_oAlertHome = null;
            base.Dispose(bDisposing);
        }
        #endregion PrivateMethods
    }
}
