using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets a channel's environment key, taken from the generic parameter
	/// field.
	/// </summary>
	public class set_channel_env_key : OmneChannelPage {

	// Constructor
	public set_channel_env_key() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 <channel> MNM_GENERIC_PARAMETER 1 <env_key>\n"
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
    // The key travels in MNM_GENERIC_PARAMETER, not in a dedicated field, as the help text shows.
    string sEnvKey = OMPage.getParam(oReadNM, OMFieldIds.MNM_GENERIC_PARAMETER);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    // An unknown channel gives OM_FAILURE; an object of another type gives OM_WRONG_TYPE.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_channel_env_key");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_env_key");
    }

    // The key string is passed through unchanged and nothing is written back to the caller.
    oChannel.setEnvKey(sEnvKey);
    
	} // end runPage

} // end class set_channel_env_key()

} // end namespace com.prideren.omne.omnechannel
