using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets the low byte limit of a channel, either to a positive count or to
	/// "unlimited".
	/// </summary>
	public class set_channel_low_watermark_bytes : OmneChannelPage {

	// Constructor
	public set_channel_low_watermark_bytes() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 <channel> MNM_GENERIC_PARAMETER 1 <low_watermark_bytes>\n"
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
    // The value is read as text first so the keyword is checked before any numeric parse.
    string sWatermark = OMPage.getParam(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_channel_low_watermark_bytes");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_low_watermark_bytes");
    }

    // An exact, case-sensitive "unlimited" stores -1, meaning no limit; no check against the high
    // limit is made here.
    if(sWatermark.CompareTo ("unlimited")==0) {
      oChannel.setLoBytes(-1);
      return;
    }


    // Any other text is reparsed as a long, so non-numeric input fails inside getParamLong.
    long lWatermark = OMPage.getParamLong(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER); 
    // Zero and negatives are rejected so -1 keeps its no-limit meaning; "0" fails with
    // OM_WRONG_TYPE.
    if(lWatermark <= 0)
      throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_low_watermark_bytes");

    oChannel.setLoBytes(lWatermark);
    
	} // end runPage

} // end class set_channel_low_watermark_bytes()

} // end namespace com.prideren.omne.omnechannel
