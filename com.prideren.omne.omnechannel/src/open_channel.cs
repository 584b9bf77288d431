using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that opens the channel registered under the given name; the help text
	/// declares one required channel-name field.
	/// </summary>
	public class open_channel : OmneChannelPage {

	// Constructor
	public open_channel() {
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

    // Channels are stored in the verse under "<name>:OmneChannel", so a channel called "feed" is
    // fetched with the key "feed:OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    // A missing entry is reported as a general failure rather than a wrong type.
    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "open_channel");

    OmneChannel oChannel;
    // An object stored under the key with another type is reported as OM_WRONG_TYPE instead of
    // letting the cast exception escape.
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "open_channel");
    }

    // Nothing is written to oWriteMsg, so success produces an empty reply.
    oChannel.openChannel();
    
	} // end runPage

} // end class open_channel()

} // end namespace com.prideren.omne.omnechannel
