namespace com.prideren.omne.ose;

////////////////////////////////////////
using OMException          = com.prideren.omne.om.OMException;
using OMNEVerse            = com.prideren.omne.om.OMNEVerse;
using OMNM                 = com.prideren.omne.om.OMNM;


using System.Collections;

using OMMessage            = com.prideren.omne.om.OMMessage;

public class reset_watch_meters:OmneStreamEnginePage
{
    public reset_watch_meters():base()
    {
        // we should not enable help for these functions since we do not want 
        // users of the system to be able to retrieve these pages via 
        // the login security process
    }

    ////////////////////////////////////////            
    public override void  OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
    {
        // Resets meters on every watch in the list the engine returns.
        OmneStreamEngine oSE = getEngine(oVerse, oReadNM);

        System.Collections.IList oWatchList = oSE.getWatchList();
        for (int i = 0; i < oWatchList.Count; i++)
        {
            ((WatchInfo) oWatchList[i]).resetMeters();
        }
    }
}
