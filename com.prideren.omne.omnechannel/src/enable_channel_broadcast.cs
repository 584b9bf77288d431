using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that turns on the broadcast message of one named channel.
    /// </summary>
    public class enable_channel_broadcast : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the enable_channel_broadcast page used to enable an omnechannel's broadcast message.
	/// </summary>

	public enable_channel_broadcast() {

	    OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");

	}

	/// <param name="oReadNM">OMNM containing fields for the page</param>
	/// <param name="oWriteMsg">OMMessage containing fields for the GUI</param>
	/// <param name="sDeviceName">OMNEDevice causing the page to be run</param>
	/// <param name="sLang">language that page is to run in</param>
	/// <param name="oVerse">Verse containing objects</param>
	
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
	string sChannelName;
	OmneChannel oChannel;
	Object oObj;

	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getParam(oReadNM, 23000);

	    // Channels are stored under their name plus the ":OmneChannel" suffix, so the key is built
	    // the same way.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // An unknown channel fails with error 7 and the broadcast setting is left as it was.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"enable_channel_broadcast");
	    }

	    // An object under that key that is not an OmneChannel fails with error 6.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"enable_channel_broadcast");
	    }

	    oChannel.enableBroadcast();

	}

    }

}
