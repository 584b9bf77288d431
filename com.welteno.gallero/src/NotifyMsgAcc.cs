
/*
 * Extends NotifyMsg with flags for account activation, deactivation and a rename, keeping the old
 * name.
 */
namespace com.welteno.gallero
{
    public class NotifyMsgAcc : NotifyMsg
    {
        public bool bActivated;
        public bool bInActivated;
        public bool bNameChanged;
        public string sOldName;
    }
}
