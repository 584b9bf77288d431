using System.Collections.Generic;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// An indicator source of the catalog: its name and images, whether the user has logged in to
    /// it (IsValidated), its leader/follower role and its indicators by id. PRI_oOrderStore holds
    /// the orders placed for its indicators.
    /// </summary>
    public class SourceData
    {
        public string SourceId;
        public string SourceName;
        public Image Login;
        public Image CompanyLogo;
        public bool IsValidated;
        public bool IsLeaderFollower;
        public LFType LF = LFType.NONE;
        public string LFName;
        public SortedList<string, SourceIndData> Indicators = new SortedList<string, SourceIndData>();
        public OrderStore PRI_oOrderStore = new OrderStore();
    }
}
