namespace com.welteno.gallero
{
    /// <summary>
    /// The risk limits of one clearing firm (key of the clearing firm store), sent under the
    /// login's FCM and the clearing firm's id.
    /// </summary>
    public class RiskLimitCF : RiskLimit
    {
        public RiskLimitCF(string sCFKey, bool bAttached)
            : base(sCFKey, bAttached, "Clearing Firm", CFStore.PUB_iFieldMapRR, GetRecord, Notify, new int[] { MnmIds.MNM_FCM_ID, MnmIds.MNM_CLEARING_FIRM_ID })
        {
        }

        private static BaseRecord GetRecord(string sKey)
        {
            CFRecord oRec;
            return sKey != null && AppMain.PUB_oCFStore.Contains(sKey, out oRec) ? oRec : null;
        }

        private static void Notify(INotification oForm, bool bAdd)
        {
            if (bAdd)
                AppMain.PUB_oCFStore.AddToNotifyList(oForm);
            else
                AppMain.PUB_oCFStore.RemoveFromNotifyList(oForm);
        }

        protected override string[] GetKeyValues(BaseRecord oRec)
        {
            return new string[] { AppMain.PUB_oLoginDetails.sFCMID, oRec.Get(CFDataPos.CFID) };
        }
    }
}
