using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that clears the recovery trace of one named channel.
    /// </summary>
    public class clear_channel_recovery_trace : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the clear_channel_recovery_trace page used to clear a channel's recovery trace.
	/// </summary>

	public clear_channel_recovery_trace() {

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

	    // Channels are stored under their name plus the ":OmneChannel" suffix, so the key must be
	    // built the same way.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // A missing channel fails with error 7 and nothing is cleared.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"clear_channel_recovery_trace");
	    }

	    // An object under that key that is not an OmneChannel fails with error 6.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"clear_channel_recovery_trace");
	    }

	    oChannel.clearRecoveryTrace();

	}
    }

}
