/*
 * Holds a channel and an engine that the encoding sets through the two setters on every fetch or
 * creation, and on each run writes their text forms into the reply as two padded text lines.
 */
namespace com.prideren.omne.ose;

////////////////////////////////////////
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMMessage = com.prideren.omne.om.OMMessage;

using OmneChannel = com.prideren.omne.omnechannel.OmneChannel;



/// <summary> Standard station engine page.
/// 
/// </summary>
public class OseStdPage : OmneStreamEnginePage
{
    /// <summary>
    /// The channel and engine stay null until the encoding injects them.
    /// </summary>
    public OseStdPage():base()
    {

        ////////////////////////////////////////
        PRO_oChannel = null;
        PRO_oEngine = null;
    }

    /// <summary> Specify the channel/engine
    /// </summary>
    public virtual void setChannel(OmneChannel oChannel)
    {
        PRO_oChannel = oChannel;
    }
    public virtual void setEngine(OmneStreamEngine oEngine)
    {
        PRO_oEngine = oEngine;
    }
    ////////////////////////////////////////
    public virtual OmneChannel getChannel()
    {
        return PRO_oChannel;
    }
    /// <summary>
    /// This parameterless overload returns the injected engine, unlike the inherited getEngine,
    /// which looks one up by the engine name in the request.
    /// </summary>
    public virtual OmneStreamEngine getEngine()
    {
        return PRO_oEngine;
    }
    
    ////////////////////////////////////////
    public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
    {
        // Both the channel and the engine must be set before a run, since each is formatted with
        // ToString.
        OMNM oHelpNm = new OMNM();

        // Get the channel
        oHelpNm.OMaddData(com.prideren.omne.om.OMFieldIds.MNM_TEXT, "     OmneChannel : " + getChannel().ToString() + "\n");

        // Get the engine
        oHelpNm.OMaddData(com.prideren.omne.om.OMFieldIds.MNM_TEXT, "OmneStreamEngine : " + getEngine().ToString() + "\n");

        // Both lines go out as one serialized message appended to the reply.
        oWriteMsg.OMappendMsg(oHelpNm.OMwriteMsg());
    }
    
    ////////////////////////////////////////
    protected internal OmneChannel PRO_oChannel;
    protected internal OmneStreamEngine PRO_oEngine;
}
