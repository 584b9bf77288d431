namespace com.welteno.gallero
{
    /// <summary>
    /// Results of the connection calls and of CommonFuns.doInitialCheck: ERROR_RESULT for a
    /// failure, SUCCESS for a sent request or a reply with data, NH when the reply has ended.
    /// </summary>
    public enum ConnRetCode
    {
        NH = -1,
        ERROR_RESULT = 0,
        SUCCESS = 1
    }
}
