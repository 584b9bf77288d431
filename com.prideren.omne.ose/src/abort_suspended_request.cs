/*
 * Reads a key from parameter 24000 and asks the resolved engine to abort the suspended request
 * with that key. When abortSuspRq returns false, the page throws error 7 naming this page.
 */
using System;

namespace com.prideren.omne.ose
{
    public class abort_suspended_request: OmneStreamEnginePage
    {
        public abort_suspended_request():
            base()
        {
        }

        public override void OMrunPage(om.OMNEVerse oVerse, string sDeviceName, om.OMNM oReadNM, om.OMMessage oWriteMsg, string sLang)
        {
            //============================================================ 
            // abort a suspended request 
            //============================================================ 
            OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);

            System.String sKey = om.OMPage.getParam(oReadNM, 24000);

            // Nothing is written to oWriteMsg, so success shows only as the absence of an error.
            if (!oEngine.abortSuspRq( sKey))
            {
                throw om.OMErrors.OMcreate(7, this, "abort_suspended_request");
            }
        }
    }
}
