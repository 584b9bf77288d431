using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that turns on a channel's heartbeat at an interval given in seconds.
    /// </summary>
    public class enable_channel_heartbeat : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the enable_channel_heartbeat page used to enable an omnechannel's heartbeat.
	/// </summary>

	public enable_channel_heartbeat() {

	    OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_TM_EXEC_FREQUENCY 1 data\n");

	}

	/// <param name="oReadNM">OMNM containing fields for the page</param>
	/// <param name="oWriteMsg">OMMessage containing fields for the GUI</param>
	/// <param name="sDeviceName">OMNEDevice causing the page to be run</param>
	/// <param name="sLang">language that page is to run in</param>
	/// <param name="oVerse">Verse containing objects</param>
	
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
	string sChannelName;
	string sFrequency;
	long lFrequency;
	OmneChannel oChannel;
	Object oObj;

	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getParam(oReadNM, 23000);
	    sFrequency = OMPage.getParam(oReadNM, 10012);

	    // The lookup key is the channel name plus ":OmneChannel", matching how channels are
	    // stored.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"enable_channel_heartbeat");
	    }

	    // The channel is checked before the interval is parsed, so an unknown channel reports
	    // error 7 even when the interval is also bad.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err2) {
		throw OMErrors.OMcreate(6,
					this,
					"enable_channel_heartbeat");
	    }

	    try {
		// Seconds become milliseconds and are truncated, so "30" gives 30000 and "0.25" gives 250.
		lFrequency = (long)(Convert.ToDouble(sFrequency) * 1000);
	    } catch(System.FormatException err0) {					    
		throw OMErrors.OMcreate(6,
					this,
					"enable_channel_heartbeat");
	    } catch(System.OverflowException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"enable_channel_heartbeat");
	    }

	    oChannel.enableHeartbeat(lFrequency);

	}
    }
}
