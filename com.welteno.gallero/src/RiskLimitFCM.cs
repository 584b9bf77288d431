namespace com.welteno.gallero
{
    /// <summary>
    /// The risk limits of one FCM (key of the FCM store), sent under the FCM's id.
    /// </summary>
    public class RiskLimitFCM : RiskLimit
    {
        public RiskLimitFCM(string sFCMKey, bool bAttached)
            : base(sFCMKey, bAttached, "FCM", FCMStore.PUB_iFieldMapRR, GetRecord, Notify, new int[] { MnmIds.MNM_FCM_ID })
        {
        }

        private static BaseRecord GetRecord(string sKey)
        {
            FCMRecord oRec;
            return sKey != null && AppMain.PUB_oFCMStore.Contains(sKey, out oRec) ? oRec : null;
        }

        private static void Notify(INotification oForm, bool bAdd)
        {
            if (bAdd)
                AppMain.PUB_oFCMStore.AddToNotifyList(oForm);
            else
                AppMain.PUB_oFCMStore.RemoveFromNotifyList(oForm);
        }

        protected override string[] GetKeyValues(BaseRecord oRec)
        {
            return new string[] { oRec.Get(FCMDataPos.FCMID) };
        }
    }
}
