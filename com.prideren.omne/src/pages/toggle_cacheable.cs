/*
 * Flips the cacheable flag of the OMEnc that oVerse.OMgetEnc returns for the required
 * OMNE_ENC_NAME parameter. The current flag is read and then the opposite is set, and no reply
 * reports the new state.
 */
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class toggle_cacheable : OMPage
    {
        public toggle_cacheable()
        {   
        }
        
        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang)
        {
            string sName = getParam(oReadNM, OMField.OMNE_ENC_NAME);
            OMEnc oEnc = oVerse.OMgetEnc(sName);
            
            if (oEnc.OMgetCacheable())
            {
                oEnc.OMclearCacheable();
            }
            else
            {
                oEnc.OMsetCacheable();
            }
        }
    }
}
