using System;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// SetCash for one IB (key of the IB store): the cash shown is the IB record's, kept up to
    /// date from the store, and the requests carry the login's FCM, the IB and the user type.
    /// </summary>
    public class SetCashIB : SetCash
    {
        private string PRI_sIBKey;

        public SetCashIB(string sIBKey)
            : base("Set IB Cash On Hand", "IB: " + MainFrame.getIBField(sIBKey, IBDataPos.IBID), false)
        {
            try
            {
                PRI_sIBKey = sIBKey;
                AppMain.PUB_oIBStore.AddToNotifyList(this);
                GetCashOnHand();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void AddKeys(OmneRequestInfo oInfo)
        {
            AddParam(oInfo, MnmIds.MNM_FCM_ID, AppMain.PUB_oLoginDetails.sFCMID);
            AddParam(oInfo, MnmIds.MNM_IB_ID, MainFrame.getIBField(PRI_sIBKey, IBDataPos.IBID));
            AddParam(oInfo, MnmIds.MNM_USER_TYPE, AppMain.PUB_oLoginDetails.sUserType);
        }

        protected override void GetCashOnHand()
        {
            ShowCash(MainFrame.getIBField(PRI_sIBKey, IBDataPos.CASH_ON_HAND));
        }

        public override void OnGenNotify(NotifyMsg oMsg)
        {
            if (oMsg.sKey == PRI_sIBKey)
                GetCashOnHand();
        }

        protected override void Dispose(bool bDisposing)
        {
            AppMain.PUB_oIBStore.RemoveFromNotifyList(this);
            base.Dispose(bDisposing);
        }
    }
}
