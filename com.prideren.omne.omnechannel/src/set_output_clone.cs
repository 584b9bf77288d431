using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that names a device to receive a copy of a channel's output.
	/// </summary>
	public class set_output_clone : OmneChannelPage {

	// Constructor
	public set_output_clone() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 data MNM_DEVICE_NAME 1 data\n"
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
    // The clone target travels in MNM_DEVICE_NAME and is required.
    string sOutputClone = OMPage.getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    // An unknown channel gives OM_FAILURE; an object of another type gives OM_WRONG_TYPE.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_output_clone");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_output_clone");
    }

    // Whether the device exists is left to setOutputClone; unset_output_clone reverses this.
    oChannel.setOutputClone(sOutputClone);
    
	} // end runPage

} // end class set_output_clone()

} // end namespace com.prideren.omne.omnechannel
