using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that resets a channel's counters and, for English callers only, confirms the
	/// reset in text.
	/// </summary>
	public class reset_channel_meters : OmneChannelPage {

	// Constructor
	public reset_channel_meters() {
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

    // The meters are never reset unless the channel both exists and has the right type.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "reset_channel_meters");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "reset_channel_meters");
    }

    // The reset happens before any reply is built, so the confirmation only follows a completed
    // reset.
    oChannel.resetMeters();

    // Any language other than exactly "english" gets an empty reply; the comparison is
    // case-sensitive.
    if ((sLang.CompareTo("english") == 0)) {
      OMNM oResult = new OMNM();
      System.Text.StringBuilder sMessage = new System.Text.StringBuilder();
      sMessage.Append("Meters for channel " + sChannelName + " have been reset.\n");
      // The text travels in the MNM_TEXT field of a separate OMNM that is appended to the reply
      // message.
      oResult.OMaddData(OMFieldIds.MNM_TEXT, sMessage.ToString());
      oWriteMsg.OMappendMsg(oResult.OMwriteMsg());
    }
    
	} // end runPage

} // end class reset_channel_meters()

} // end namespace com.prideren.omne.omnechannel
