using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets the high message-count limit of a channel, either to a positive
	/// count or to "unlimited".
	/// </summary>
	public class set_channel_high_watermark_msgs : OmneChannelPage {

	// Constructor
	public set_channel_high_watermark_msgs() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 <channel> MNM_GENERIC_PARAMETER 1 <high_watermark_msgs>\n"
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
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNm,
		       OMMessage oWriteMsg, string sLang) {
    string sChannelName = OMPage.getParam(oReadNm, OMFieldIds.MNM_OMNECHANNEL_NAME);
    // The value is read as text first so the keyword is checked before parsing a number.
    string sWatermark = OMPage.getParam(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_channel_high_watermark_msgs");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_high_watermark_msgs");
    }

    // An exact, case-sensitive "unlimited" is stored as -1, meaning no limit.
    if(sWatermark.CompareTo ("unlimited")==0) {
      oChannel.setHiMsgs(-1);
      return;
    }


    // Any other text is reparsed as a long, so non-numeric input fails inside getParamLong.
    long lWatermark = OMPage.getParamLong(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER); 
    // Values of zero or below are rejected so -1 stays the only no-limit value; "0" fails, and
    // "500" sets a 500-message limit.
    if(lWatermark <= 0)
      throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_high_watermark_msgs");

    oChannel.setHiMsgs(lWatermark);
    
	} // end runPage

} // end class set_channel_high_watermark_msgs()

} // end namespace com.prideren.omne.omnechannel
