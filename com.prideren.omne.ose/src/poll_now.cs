/*
 * Finds the engine named in the request and asks it to poll at once; nothing is written to the
 * reply.
 */
namespace com.prideren.omne.ose;


////////////////////////////////////////
using OMException = com.prideren.omne.om.OMException;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;


public class poll_now:OmneStreamEnginePage
{
    public poll_now()
    {

    }

    ////////////////////////////////////////        
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName,
                                  OMNM oReadNM, OMMessage oWriteMsg, string sLang)
    {

        // A missing or wrong-typed engine throws here, so no poll happens.
        OmneStreamEngine engine = getEngine(oVerse, oReadNM);
        engine.pollNow();
    }
}
