using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that stops a channel from taking input until resume_channel_input is run.
	/// </summary>
	public class suspend_channel_input : OmneChannelPage {

	// Constructor
	public suspend_channel_input() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 data\n"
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

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    // An unknown channel gives OM_FAILURE.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "suspend_channel_input");

    OmneChannel oChannel;
    try {
      // An object of another type under that key gives OM_WRONG_TYPE.
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "suspend_channel_input");
    }

    // No confirmation is written back to the caller.
    oChannel.suspendInput();
    
	} // end runPage

} // end class suspend_channel_input()

} // end namespace com.prideren.omne.omnechannel
