/*
 * Has the same key, code and record fields as NotifyMsg, without its constants or base.
 */
using com.prideren.omne;
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class NotifyMsg2
    {
        public string sKey;
        public int iMessage;
        public BaseRecord oRec;
    }

}
