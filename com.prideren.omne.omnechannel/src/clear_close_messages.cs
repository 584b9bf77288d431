using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that clears the list of close handshake messages of one named channel.
    /// </summary>
    public class clear_close_messages : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the clear_close_messages page used to clear a channel's list of close handshake messages.
	/// </summary>

	public clear_close_messages() {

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

	    // The lookup key is the channel name plus ":OmneChannel", matching how channels are
	    // stored.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // An unknown channel fails with error 7 and no list is touched.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"clear_close_messages");
	    }

	    // A stored object of another type fails with error 6 instead of an unhandled cast
	    // exception.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"clear_close_messages");
	    }

	    oChannel.clearCloseMsgs();

	}
    }

}
