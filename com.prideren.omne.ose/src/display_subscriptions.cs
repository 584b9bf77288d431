/*
 * Asks the resolved engine to dump its subscriptions into one StringBuilder and appends that text
 * to the reply under a new OMNM. The filter variant of this page calls dumpFilterSubscriptions
 * instead.
 */
using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{

    public class display_subscriptions : OmneStreamEnginePage
    {
        public display_subscriptions() :
            base()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNm, OMMessage oWriteMsg, System.String sLang)
        {
            OmneStreamEngine oEngine = getEngine(oVerse, oReadNm);

            OMNM msg = new OMNM();

            StringBuilder oDump = new StringBuilder();

            oEngine.dumpSubscriptions(oDump);

            OMPage.appendText(oWriteMsg, msg, oDump.ToString());
        }
    }
}
