using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that lets a channel take input again after suspend_channel_input.
	/// </summary>
	public class resume_channel_input : OmneChannelPage {

	// Constructor
	public resume_channel_input() {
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

    // An unknown channel name gives OM_FAILURE.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "resume_channel_input");

    OmneChannel oChannel;
    try {
      // An object of another type under that key gives OM_WRONG_TYPE.
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "resume_channel_input");
    }

    // No confirmation is written back to the caller.
    oChannel.resumeInput();
    
	} // end runPage

} // end class resume_channel_input()

} // end namespace com.prideren.omne.omnechannel
