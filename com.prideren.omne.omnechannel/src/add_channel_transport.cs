using System;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;

namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that attaches a named transport device to an existing channel; it reads two
    /// required parameters and changes nothing else.
    /// </summary>
    public class add_channel_transport : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the add_channel_transport page used to add an omne channel transport device.
	/// </summary>

	public add_channel_transport() {

	    OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_DEVICE_NAME 1 data\n");

	}

	/// <param name="oReadNM">OMNM containing fields for the page</param>
	/// <param name="oWriteMsg">OMMessage containing fields for the GUI</param>
	/// <param name="sDeviceName">OMNEDevice causing the page to be run</param>
	/// <param name="sLang">language that page is to run in</param>
	/// <param name="oVerse">Verse containing objects</param>
	
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
	string sChannelName;
	string sDevName;
	Object oObj;
	OmneChannel oChannel;

	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getParam(oReadNM, 23000);
	    sDevName = OMPage.getParam(oReadNM, 10000);

	    // Channels are kept in the verse object store under the channel name plus the
	    // ":OmneChannel" suffix, so the lookup key must carry that suffix.
	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // An unknown channel name fails with error 7 before any change is made.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"add_channel_transport");
	    }

	    // A stored object that is not an OmneChannel fails with error 6 instead of letting the
	    // cast exception escape.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"add_channel_transport");
	    }

	    oChannel.addDevice(sDevName);

	}
    }

}
