using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;

namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that sets the initial recovery interval of a channel, taken in seconds from
    /// the frequency parameter.
    /// </summary>
    public class change_channel_init_recover_frequency : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the change_channel_init_recover_frequency page used to change the initial channel recovery interval.
	/// </summary>

	public change_channel_init_recover_frequency() {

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

	    // The lookup key is the channel name plus ":OmneChannel", matching how channels are stored
	    // in the verse.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"change_channel_init_recover_frequency");
	    }

	    // The channel is resolved and cast before the frequency is parsed, so a bad channel name
	    // reports error 7 even if the frequency is also bad.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err2) {
		throw OMErrors.OMcreate(6,
					this,
					"change_channel_init_recover_frequency");
	    }

	    try {
		// Seconds are converted to milliseconds and truncated toward zero, so fractions are
		// allowed: "2.5" gives 2500 and "0.0004" gives 0.
		lFrequency = (long)(Convert.ToDouble(sFrequency) * 1000);
	    } catch(System.FormatException err0) {					    
		throw OMErrors.OMcreate(6,
					this,
					"change_channel_init_recover_frequency");
	    } catch(System.OverflowException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"change_channel_init_recover_frequency");
	    }

	    oChannel.setInitRecoverFreq(lFrequency);

	}
    }

}
