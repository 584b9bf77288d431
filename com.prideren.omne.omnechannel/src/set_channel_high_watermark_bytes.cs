using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets the high byte limit of a channel, either to a positive count or to
	/// "unlimited".
	/// </summary>
	public class set_channel_high_watermark_bytes : OmneChannelPage {

	// Constructor
	public set_channel_high_watermark_bytes() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 <channel> MNM_GENERIC_PARAMETER 1 <high_watermark_bytes>\n"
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
    // The value is first read as text so that the keyword can be recognised before any numeric
    // parse.
    string sWatermark = OMPage.getParam(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_channel_high_watermark_bytes");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_high_watermark_bytes");
    }

    // An exact, case-sensitive "unlimited" is stored as -1, the no-limit value; "Unlimited" falls
    // through to the numeric parse.
    if(sWatermark.CompareTo ("unlimited")==0) {
      oChannel.setHiBytes(-1);
      return;
    }


    // The same field is read again as a long, so a non-numeric value other than "unlimited" fails
    // inside getParamLong.
    long lWatermark = OMPage.getParamLong(oReadNm, OMFieldIds.MNM_GENERIC_PARAMETER); 
    // Zero and negatives are rejected so that -1 stays reserved for "unlimited"; for example "0"
    // and "-5" both fail with OM_WRONG_TYPE.
    if(lWatermark <= 0)
      throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_high_watermark_bytes");

    oChannel.setHiBytes(lWatermark);
    
	} // end runPage

} // end class set_channel_high_watermark_bytes()

} // end namespace com.prideren.omne.omnechannel
