using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that passes text back into a channel as if it had arrived on it.
	/// </summary>
	public class send_self_data : OmneChannelPage {

	// Constructor
	public send_self_data() {
        OMsetHelp(
             "MNM_DEVICE_NAME 1 data MNM_TEXT 1 data\n"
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
    // The channel name is optional here; the device name is used as the fallback key.
    string sChannelName = OMPage.getOptParam(oReadNM, OMFieldIds.MNM_OMNECHANNEL_NAME);
    if (OMPage.empty(sChannelName)){
       // When MNM_OMNECHANNEL_NAME is absent or empty, MNM_DEVICE_NAME is required and names the
       // channel.
       sChannelName = OMPage.getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
    }

    // The lookup key is the chosen name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "send_channel_data");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "send_channel_data");
    }

    // The raw bytes of the first MNM_TEXT value are wrapped unchanged, with no OMNM parsing as in
    // send_channel_data.
    OMMessage oLocalMsg = new OMMessage(oReadNM.OMgetData(OMFieldIds.MNM_TEXT,0).OMgetData(),false);

    oChannel.sendSelf(oLocalMsg);
    
	} // end runPage

} // end class send_self_data()

} // end namespace com.prideren.omne.omnechannel
