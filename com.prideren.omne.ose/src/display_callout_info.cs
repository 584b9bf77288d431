/*
 * Dumps the engine's PRO_oCallOut object into a StringBuilder and appends the resulting text to
 * the reply under a fresh OMNM.
 */
using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
    public class display_callout_info : OmneStreamEnginePage
    {
        public display_callout_info() :
            base()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
            //============================================================ 
            // display callout info 
            //============================================================ 
            OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
            OMNM msg = new OMNM();
            StringBuilder oDump = new StringBuilder();

            // OMdump fills the builder passed in, and the text reaches the reply only when
            // appendText runs. If OMdump throws, no callout text is appended.
            oEngine.PRO_oCallOut.OMdump(oDump);
            OMPage.appendText(oWriteMsg, msg, oDump.ToString());
        }
    }
}
