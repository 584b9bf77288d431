using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that closes one named channel and writes no output of its own.
    /// </summary>
    public class close_channel : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the close_channel page used to close an omnechannel.
	/// </summary>

	public close_channel() {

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

	    // An unknown channel name fails with error 7, so nothing is closed.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"close_channel");
	    }

	    // A stored object that is not an OmneChannel fails with error 6.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"close_channel");
	    }

	    oChannel.closeChannel();

	}
    }

}
