using System;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;

namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that sends back the close handshake messages stored on one named channel, in
    /// list order.
    /// </summary>
    public class display_close_messages : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the display_close_messages page used to display an omnechannel's close messages.
	/// </summary>

	public display_close_messages() {

	    OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");

	}

	/// <param name="oReadNM">OMNM containing fields for the page</param>
	/// <param name="oWriteMsg">OMMessage containing fields for the GUI</param>
	/// <param name="sDeviceName">OMNEDevice causing the page to be run</param>
	/// <param name="sLang">language that page is to run in</param>
	/// <param name="oVerse">Verse containing objects</param>
	
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
	String sChannelName;
	Object oObj;
	OmneChannel oChannel;
	IList messages;
	int i, iLength;

	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getParam(oReadNM, 23000);

	    // The lookup key is the channel name plus ":OmneChannel", matching how channels are
	    // stored.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // An unknown channel fails with error 7; a channel with an empty list produces no output.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"display_close_messages");
	    }

	    // A stored object of another type fails with error 6.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"display_close_messages");
	    }

	    messages = oChannel.getCloseMsgList();
	    
	    // The count is read once, so the loop goes over the list as it stood at that moment.
	    iLength = messages.Count;
	    for(i = 0; i < iLength; i++) {
		// Each stored entry is cast to OMMessage and appended as it is; an entry of another type
		// throws InvalidCastException.
		oWriteMsg.OMappendMsg((OMMessage)messages[i]);
	    }

	}

    }

}
