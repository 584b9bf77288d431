/*
 * Flips verse logging: when OMloggingEnabled is true it disables logging, otherwise it enables it.
 * No reply is written, so the new state can only be learned by querying it.
 */
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class toggle_logging : OMPage
    {
        public toggle_logging()
        {   
        }
        
        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang)
        {
            if (oVerse.OMloggingEnabled() == true)
            {
                oVerse.OMdisableLogging();
            }
            else
            {
                oVerse.OMenableLogging();
            }
        }
    }
}
