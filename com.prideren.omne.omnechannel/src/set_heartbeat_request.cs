using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets the heartbeat request string of a channel.
	/// </summary>
	public class set_heartbeat_request : OmneChannelPage {

	// Constructor
	public set_heartbeat_request() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 data MNM_REQUEST 1 data\n"
        );
        
	} // end default constructor 

	//--------------------------------------------------------------------------
	// Implements the method described in Scripting module
	//--------------------------------------------------------------------------
	// param oVerse : OMNE Verse
	// param sDeviceName : device name of the caller
	// param oReadNM : internal message
	// param oWriteMsg : return message
	// param sLang: language
	//
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
		       OMMessage oWriteMsg, string sLang) {
    string sChannelName = OMPage.getParam(oReadNM, OMFieldIds.MNM_OMNECHANNEL_NAME);
    // The request is read by position (field 0, value 1) rather than by the MNM_REQUEST field
    // named in the help text.
    string sRequest = OMPage.getParam(oReadNM, 0, 1);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    // An unknown channel gives OM_FAILURE; an object of another type gives OM_WRONG_TYPE.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_heartbeat_request");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_heartbeat_request");
    }

    // The request string is passed through unchanged and nothing is returned to the caller.
    oChannel.setHeartbeatRq(sRequest);
    
	} // end runPage

} // end class set_heartbeat_request()

} // end namespace com.prideren.omne.omnechannel
