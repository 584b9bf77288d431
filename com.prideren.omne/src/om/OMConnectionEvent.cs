using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// A change in the state of a connection: the device it happened on and the event type.
    /// </summary>
    public class OMConnectionEvent : EventArgs
    {
        protected internal object PRO_oSource;
        protected internal int PRO_iType;

        public OMConnectionEvent(object oSource, int iType)
        {
            PRO_oSource = oSource;
            PRO_iType = iType;
        }

        public virtual object getSource()
        {
            return PRO_oSource;
        }

        public virtual int getType()
        {
            return PRO_iType;
        }
    }
}
