using System;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// The admin message pop-up: the auto-liquidate alert's pop-up, kept by AdminAlertHome, with the
    /// admin delay and a title naming the sender.
    /// </summary>
    [Serializable]
    public class AdminHome : AutoLiqAlert
    {
        #region Constructor
        public AdminHome()
        {
            try
            {
                Name = "AdminHome";
                Text = "Admin Message";
                // The delay is read once, so later option changes do not affect alerts already
                // open.
                STAYDELAY = AppMain.PUB_oGlobalOptions.AdminAlertStayDelay;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion Constructor

        #region PrivateDeclarations
        private AdminAlertHome PRI_oAlertHome;
        #endregion PrivateDeclarations

        #region PublicMethods
        /// <summary>
        /// This must run before the alert is shown. The title names the sender, or is sAltText when
        /// there is no sender; iAltHeight is the message area's height.
        /// </summary>
        public void SetDetails(AdminAlertHome oAlertHome, int iSerialNo, int iLayer, string sKey, string sText, string sUser, string sAltText, int iAltHeight)
        {
            try
            {
                PRI_oAlertHome = oAlertHome;
                PRI_sTitle = string.IsNullOrEmpty(sUser) ? (sAltText ?? "Admin Message") : "Admin Message from " + sUser;
                SetDetails(iSerialNo, iLayer, sKey, sText);
                if (iAltHeight > 0)
                {
                    ClientSize = new Size(ClientSize.Width, iAltHeight);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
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
