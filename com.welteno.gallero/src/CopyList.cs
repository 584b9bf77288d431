namespace com.welteno.gallero
{
    /// <summary>
    /// A trade copier leader with the followers its trades are copied to, keyed by follower key.
    /// </summary>
    public class CopyList
    {
        public string PUB_sIBId;
        public string PUB_sLeaderAcc;
        public string PUB_sLeaderKey;
        public KeyedCollectionEx<string, CopyData> PUB_oCopyTos =
            new KeyedCollectionEx<string, CopyData>(delegate(CopyData oData) { return oData.sFollowerKey; });
    }
}
