using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sends operator-supplied text out through a named channel.
	/// </summary>
	public class send_channel_data : OmneChannelPage {

	// Constructor
	public send_channel_data() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 data MNM_TEXT 1 data\n"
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

    // An unknown channel gives OM_FAILURE and a mistyped one gives OM_WRONG_TYPE, before any
    // payload is built.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "send_channel_data");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "send_channel_data");
    }

    // The MNM_TEXT string is converted to bytes and parsed as an internal message, so the text
    // must hold a valid OMNM encoding rather than free prose.
    OMNM oLocalMsg = new OMNM(new OMByteBuffer(OMMisc.OMtoBytes(OMPage.getParam(oReadNM, OMFieldIds.MNM_TEXT))));

    // The parsed message is handed to the channel as is; nothing is added to the reply.
    oChannel.sendMsg(oLocalMsg);
    
	} // end runPage

} // end class send_channel_data()

} // end namespace com.prideren.omne.omnechannel
