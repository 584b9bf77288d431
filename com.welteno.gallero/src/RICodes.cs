using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// Message fields of the cash and T-bill balance requests and their replies, under the names
    /// SetTBill uses: the reply's response code (with its text) and request name, and the fields
    /// the requests carry.
    /// </summary>
    public enum RICodes
    {
        RICode_ErrorReason = OMFieldIds.MNM_RESPONSE_CODE,
        RICode_MessageType = OMFieldIds.MNM_RESPONSE,
        RICode_FCMID = MnmIds.MNM_FCM_ID,
        RICode_UserAccKey = MnmIds.MNM_IB_ID,
        RICode_UserType = MnmIds.MNM_USER_TYPE,
        RICode_AccountID = MnmIds.MNM_ACCOUNT_ID,
        RICode_CashOnHand = MnmIds.MNM_CASH_ON_HAND,
        RICode_TBillBalance = MnmIds.MNM_TBILL_BALANCE,
        RICode_Param = MnmIds.MNM_GENERIC_PARAMETER
    }
}
