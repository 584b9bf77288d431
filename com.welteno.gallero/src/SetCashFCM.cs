using System;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// SetCash for one FCM (key of the FCM store): the cash shown is the FCM record's, kept up to
    /// date from the store, and the requests carry the FCM and the user type.
    /// </summary>
    public class SetCashFCM : SetCash
    {
        private string PRI_sFCMKey;

        public SetCashFCM(string sFCMKey)
            : base("Set FCM Cash On Hand", "FCM: " + MainFrame.getFCMField(sFCMKey, FCMDataPos.FCMID), false)
        {
            try
            {
                PRI_sFCMKey = sFCMKey;
                AppMain.PUB_oFCMStore.AddToNotifyList(this);
                GetCashOnHand();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void AddKeys(OmneRequestInfo oInfo)
        {
            AddParam(oInfo, MnmIds.MNM_FCM_ID, MainFrame.getFCMField(PRI_sFCMKey, FCMDataPos.FCMID));
            AddParam(oInfo, MnmIds.MNM_USER_TYPE, AppMain.PUB_oLoginDetails.sUserType);
        }

        protected override void GetCashOnHand()
        {
            ShowCash(MainFrame.getFCMField(PRI_sFCMKey, FCMDataPos.CASH_ON_HAND));
        }

        public override void OnGenNotify(NotifyMsg oMsg)
        {
            if (oMsg.sKey == PRI_sFCMKey)
                GetCashOnHand();
        }

        protected override void Dispose(bool bDisposing)
        {
            AppMain.PUB_oFCMStore.RemoveFromNotifyList(this);
            base.Dispose(bDisposing);
        }
    }
}
