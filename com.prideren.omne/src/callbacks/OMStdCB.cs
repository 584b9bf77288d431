using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of the callbacks a verse loads by name from a callback encyclopaedia. The verse that
    /// loads one sets itself as its controller; a callback that serves pages keeps the page
    /// encyclopaedia it runs them from.
    /// </summary>
    public abstract class OMStdCB : OMPrimal, OMCallback
    {
        // callback types, as the verse asks for them when it loads a callback
        public const int CONNECTOR_CB = 1;
        public const int TIMER_CB = 2;
        public const int STREAM_CB = 3;
        public const int NM_CB = 4;
        public const int OPEN_CLOSE_CB = 5;

        protected internal OMNEVerse PRO_oVerse;
        protected internal OMPageEnc PRO_oPageEnc;

        public virtual void OMsetController(OMNEVerse oVerse)
        {
            if (oVerse == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsetController");
            }
            PRO_oVerse = oVerse;
        }

        public abstract int OMgetType();

        public virtual OMPageEnc OMgetPageEnc()
        {
            return PRO_oPageEnc;
        }

        public virtual void OMsetPageEnc(OMPageEnc oPageEnc)
        {
            PRO_oPageEnc = oPageEnc;
        }
    }
}
