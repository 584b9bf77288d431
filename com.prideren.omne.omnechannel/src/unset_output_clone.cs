using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that stops copying a channel's output to the clone device.
	/// </summary>
	public class unset_output_clone : OmneChannelPage {

	// Constructor
	public unset_output_clone() {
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
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "unset_output_clone");

    OmneChannel oChannel;
    try {
      // An object of another type under that key gives OM_WRONG_TYPE.
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "unset_output_clone");
    }

    // Behaviour when no output clone is set is left to unsetOutputClone.
    oChannel.unsetOutputClone();
    
	} // end runPage

} // end class unset_output_clone()

} // end namespace com.prideren.omne.omnechannel
