using System;
using System.Text;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;

namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that dumps details of one channel or, when no name is given, of every channel
    /// in the verse.
    /// </summary>
    public class display_channel_info : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the display_channel_info page used to get the info of an omnechannel.
	/// </summary>

	public display_channel_info() {

	    OMsetHelp("MNM_OMNECHANNEL_NAME 1 data\n");

	}

	/// <param name="oReadNM">OMNM containing fields for the page</param>
	/// <param name="oWriteMsg">OMMessage containing fields for the GUI</param>
	/// <param name="sDeviceName">OMNEDevice causing the page to be run</param>
	/// <param name="sLang">language that page is to run in</param>
	/// <param name="oVerse">Verse containing objects</param>
	
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
	String sChannelName;
	Object oObj = null;

	     
	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getOptParam(oReadNM, 23000);

	    /*
	     * If not specified, process all channels
	     */

	    if(OMPage.empty(sChannelName)) {
		// With no name given, every store entry whose key ends in ":OmneChannel" is dumped; an
		// empty store produces no output and no error.
		IDictionaryEnumerator objEnum = (IDictionaryEnumerator)oVerse.OMgetObjectStore().Values.GetEnumerator();
		while(objEnum.MoveNext()) {
		    if(((String)objEnum.Entry.Key).EndsWith(":OmneChannel")) {
			display(oWriteMsg, objEnum.Entry.Value);
		    }
		}

		// Returning here keeps an empty name from being looked up as the key ":OmneChannel".
		return;
	    }

	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // Only a name that was actually given can fail; an unknown name fails with error 7.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"display_channel_info");
	    }

	    display(oWriteMsg, oObj);

	}

	/// <summary>
	/// Writes one channel's dump as a separate appended block, so a run over all channels yields
	/// one block per channel.
	/// </summary>
	private void display(OMMessage oWriteMsg, Object oObj) {
	OMNM oOutNM; 
	StringBuilder sMsgBuffer;
	OmneChannel oChannel;

	    // A wrong type fails with error 6, and in the all-channels loop this stops the output at
	    // that entry.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"display_channel_info");
	    }

	    oOutNM = new OMNM();

	    sMsgBuffer = new StringBuilder();

	    /*
	     * Let the channel dump its guts
	     */

	    oChannel.dump(sMsgBuffer);

	    oOutNM.OMaddData(OMFieldIds.MNM_TEXT, sMsgBuffer.ToString());
	    // The extra blank lines separate consecutive channel dumps in the output.
	    oOutNM.OMaddData(OMFieldIds.MNM_TEXT, "\n\n");
	    oWriteMsg.OMappendMsg(oOutNM.OMwriteMsg());

	}

    }

}
