using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets a named encryption on a channel; both channel and encryption name
	/// are required.
	/// </summary>
	public class set_channel_enc : OmneChannelPage {

	// Constructor
	public set_channel_enc() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 data MNM_ENC_NAME 1 data\n"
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
    // The encryption name is read before the lookup, so a missing field fails first.
    string sEnc = OMPage.getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    // An unknown channel gives OM_FAILURE; an object of another type gives OM_WRONG_TYPE.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_channel_enc");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_enc");
    }

    // The name is passed through unchecked; validation is left to setEnc.
    oChannel.setEnc(sEnc);
    
	} // end runPage

} // end class set_channel_enc()

} // end namespace com.prideren.omne.omnechannel
