namespace com.welteno.gallero
{
    /// <summary>
    /// Message fields of the account allocation template requests and replies, under the names
    /// AccountTemplate uses (the same ids its twin TradeCopyTo2 sends).
    /// </summary>
    public enum MNMFields
    {
        _AcctAccountIDField = MnmIds.MNM_ACCOUNT_ID,
        _AcctFCMIDField = MnmIds.MNM_FCM_ID,
        _AcctIbIDField = MnmIds.MNM_IB_ID,
        _AcctIbNameField = MnmIds.MNM_IB_NAME,
        _U_KeyUser1Id = MnmIds.MNM_USER_TYPE,
        _TemplateidField = MnmIds.MNM_TEMPLATE_ID,
        _BexbookAllocLevelField = MnmIds.MNM_LEVEL,
        _QtyField = MnmIds.MNM_QUAN_TO_FILL
    }
}
