using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of connector callbacks. The connector's settings travel with it: the callback
    /// encyclopaedia, and the page encyclopaedia and stream callback given to each server it adds.
    /// </summary>
    public abstract class OMStdCnnctrCB : OMStdCB, OMConnectorCallback
    {
        protected internal OMEnc PRO_oCallbackEnc;
        protected internal String PRO_sStreamEnc;
        protected internal String PRO_sStreamCB;

        public override int OMgetType()
        {
            return CONNECTOR_CB;
        }

        public abstract void OMcall(String sDeviceName, OMServerStream oServer, object oContext);

        public virtual OMEnc OMgetCallbackEnc()
        {
            return PRO_oCallbackEnc;
        }

        public virtual void OMsetCallbackEnc(OMEnc oCallbackEnc)
        {
            PRO_oCallbackEnc = oCallbackEnc;
        }

        public virtual void OMsetStreamEnc(String sStreamEnc)
        {
            PRO_sStreamEnc = sStreamEnc;
        }

        public virtual void OMunsetStreamEnc()
        {
            PRO_sStreamEnc = null;
        }

        public virtual void OMsetStreamCB(String sStreamCB)
        {
            PRO_sStreamCB = sStreamCB;
        }
    }
}
