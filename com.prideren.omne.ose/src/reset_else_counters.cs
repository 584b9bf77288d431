namespace com.prideren.omne.ose;


////////////////////////////////////////
using OMException = com.prideren.omne.om.OMException;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;

using System.Collections;


using OMMessage = com.prideren.omne.om.OMMessage;


/// <summary> Station engine page to reset raw inbound else counters
/// 
/// </summary>
public class reset_else_counters:OmneStreamEnginePage
{
    public reset_else_counters()
    {


        OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data\n");
    }


    /// <summary> Get station engine and reset each of its else counters.
    /// </summary>
    ////////////////////////////////////////        
    public override void OMrunPage(OMNEVerse oVerse, string sDeviceName,
                                  OMNM oReadNM, OMMessage oWriteMsg, string sLang)
    {

        // Resets every else counter the engine reports.
        OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);

        IList oCtrList = oEngine.getElseCounters();
        for (int i = 0; i < oCtrList.Count; i++)
        {
            ((ElseCounter) oCtrList[i]).reset();
        }
    }
}
