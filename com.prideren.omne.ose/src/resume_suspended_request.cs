/*
 * Page that asks the engine named in the request to resume the suspended request whose key is in
 * parameter 24000, and throws error 7 when resumeSuspRq returns false.
 */
namespace com.prideren.omne.ose;


using OMErrors             = com.prideren.omne.om.OMErrors;
using OMException          = com.prideren.omne.om.OMException;
using OMNEVerse            = com.prideren.omne.om.OMNEVerse;
using OMNM                 = com.prideren.omne.om.OMNM;
using OMPage               = com.prideren.omne.om.OMPage;

using OMMessage            = com.prideren.omne.om.OMMessage;



public class resume_suspended_request : OmneStreamEnginePage
{

    public resume_suspended_request()
    {
    }
    
    ////////////////////////////////////////     
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName,
                                        OMNM oReadNM, OMMessage oWriteMsg, string sLang)
    {

        OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);

        string sKey = OMPage.getParam(oReadNM, 24000);
        // Nothing is written to the reply, so success shows only as the absence of an exception.
        bool bIsDone = oEngine.resumeSuspRq(sKey);

        if (!bIsDone)
        {
            throw OMErrors.OMcreate(7, this, "resume_suspended_request");
        }
    }
}
