using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that drops one named transport device from a channel; both the channel name
	/// and the device name are required.
	/// </summary>
	public class remove_channel_transport : OmneChannelPage {

	// Constructor
	public remove_channel_transport() {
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
    // The device name is read before the lookup, so a request missing either field fails before
    // the channel is touched.
    string sDevName = OMPage.getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

    // The lookup key is the channel name with ":OmneChannel" appended, the same convention every
    // command here uses.
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "remove_channel_transport");

    OmneChannel oChannel;
    try {
      // A stored object of another type becomes OM_WRONG_TYPE, keeping the error code distinct
      // from a missing channel.
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "remove_channel_transport");
    }

    // What happens when the device is not attached to the channel is left to removeDevice.
    oChannel.removeDevice(sDevName);
    
	} // end runPage

} // end class remove_channel_transport()

} // end namespace com.prideren.omne.omnechannel
