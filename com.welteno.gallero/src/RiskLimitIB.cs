namespace com.welteno.gallero
{
    /// <summary>
    /// The risk limits of one IB (key of the IB store), sent under the login's FCM and the IB.
    /// </summary>
    public class RiskLimitIB : RiskLimit
    {
        public RiskLimitIB(string sIBKey, bool bAttached)
            : base(sIBKey, bAttached, "IB", IBStore.PUB_iFieldMapRR, GetRecord, Notify, new int[] { MnmIds.MNM_FCM_ID, MnmIds.MNM_IB_ID })
        {
        }

        private static BaseRecord GetRecord(string sKey)
        {
            IBRecord oRec;
            return sKey != null && AppMain.PUB_oIBStore.Contains(sKey, out oRec) ? oRec : null;
        }

        private static void Notify(INotification oForm, bool bAdd)
        {
            if (bAdd)
                AppMain.PUB_oIBStore.AddToNotifyList(oForm);
            else
                AppMain.PUB_oIBStore.RemoveFromNotifyList(oForm);
        }

        protected override string[] GetKeyValues(BaseRecord oRec)
        {
            return new string[] { AppMain.PUB_oLoginDetails.sFCMID, oRec.Get(IBDataPos.IBID) };
        }
    }
}
