namespace com.welteno.gallero
{
    /// <summary>
    /// Notification ids the stores send their listeners (NotifyMsg.iMessage) for a new or changed
    /// account, a market data record or update, and changed exchange and route lists.
    /// </summary>
    public enum GenMessages
    {
        MARKET_UPDATE_NORMAL = 104,
        ACCOUNT_ENTRY = 109,
        ACCOUNT_UPDATE = 110,
        MARKET_ENTRY_INTRA = 113,
        MSG_EXCHANGES = 128,
        MSG_ROOT_EX = 129
    }
}
