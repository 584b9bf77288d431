using System;
using System.Text;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that lists traffic counters for one channel or for all channels, either
    /// current or lifetime.
    /// </summary>
    public class display_channel_meters : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the display_channel_meters page used to get the info of an omnechannel's meters.
	/// </summary>

	public display_channel_meters() {

	    OMsetHelp("[MNM_OMNECHANNEL_NAME 1 data] [MNM_GENERIC_PARAMETER 1 <lifetime>]\n");

	}

	/// <param name="oReadNM">OMNM containing fields for the page</param>
	/// <param name="oWriteMsg">OMMessage containing fields for the GUI</param>
	/// <param name="sDeviceName">OMNEDevice causing the page to be run</param>
	/// <param name="sLang">language that page is to run in</param>
	/// <param name="oVerse">Verse containing objects</param>
	
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang) {
	String sChannelName;
	String sType;
	IDictionaryEnumerator oObjEnum;
	Object oObj = null;
	bool bLifeTime = false;

	     
	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getOptParam(oReadNM, 23000);
	    // The optional type parameter selects lifetime counters only when it is exactly
	    // "lifetime"; the comparison is case-sensitive and any other value means current counters.
	    sType = OMPage.getOptParam(oReadNM, 24000);

	    if(!OMPage.empty(sType)) {
		if(sType.CompareTo("lifetime") == 0) {
		    bLifeTime = true;
		}		
	    }	    

	    /*
	     * If not specified, process all channels
	     */

	    if(OMPage.empty(sChannelName)) {
		// With no name given, every store entry whose key ends in ":OmneChannel" is listed; an
		// empty store produces no output.
		oObjEnum = (IDictionaryEnumerator)oVerse.OMgetObjectStore().Values.GetEnumerator();
		while(oObjEnum.MoveNext()) {
		    if(((String)oObjEnum.Entry.Key).EndsWith(":OmneChannel")) {
			display(oWriteMsg, oObjEnum.Entry.Value, bLifeTime);
		    }
		}

		// Returning here keeps an empty name from being looked up as the key ":OmneChannel".
		return;
	    }

	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    // Only an explicitly named channel can fail here, with error 7.
	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"display_channel_meters");
	    }

	    display(oWriteMsg, oObj, bLifeTime);

	}

	/// <summary>
	/// Writes one channel's counters as a separate appended block, using lifetime or current meters
	/// according to bLifeTime.
	/// </summary>
	private void display(OMMessage oWriteMsg, Object oObj, bool bLifeTime) {
	OMNM oOutNM; 
	StringBuilder sMsgBuffer;
	String sAux;
	OmneChannel oChannel;
	OmneChannelMeters omMeters;

	    // A wrong type fails with error 6; the error passes the display_channel_info name rather
	    // than this page's name.
	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"display_channel_info");
	    }

	    // Lifetime meters and current meters are separate objects on the channel, so the choice
	    // decides which totals are shown.
	    if(bLifeTime) {
		omMeters = oChannel.getLifeTimeMeters();
	    } else {
		omMeters = oChannel.getMeters();
	    }

	    oOutNM = new OMNM();

	    sMsgBuffer = new StringBuilder();

	    // Each counter is right-aligned to 14 characters so the labels, padded to equal width,
	    // line up with their numbers in a column.
	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.OMgetLogicalReads()), 14);
	    sMsgBuffer.Append("          Buffers received : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getMsgsRcvd()), 14);
	    sMsgBuffer.Append("         Messages received : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.OMgetBytesRecv()), 14);
	    sMsgBuffer.Append("            Bytes received : "+sAux+"\n");

	    // The blank lines break the report into groups: received totals, received by kind,
	    // received extremes, then the same three for sent.
	    sMsgBuffer.Append("\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getRqsRcvd()), 14);
	    sMsgBuffer.Append("         Requests received : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getImplicitRqsRcvd()), 14);
	    sMsgBuffer.Append("Implicit requests received : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getRpsRcvd()), 14);
	    sMsgBuffer.Append("        Responses received : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getElseRcvd()), 14);
	    sMsgBuffer.Append("    Else messages received : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getEmptyRcvd()), 14);
	    sMsgBuffer.Append("   Empty messages received : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    // Largest buffer and largest message are kept as separate figures, matching the separate
	    // buffer and message counts above.
	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.OMgetLargestLogicalRcvd()), 14);
	    sMsgBuffer.Append("   Largest buffer received : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getLargestMsgRcvd()), 14);
	    sMsgBuffer.Append("  Largest message received : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    // The sent section mirrors the received section line for line, so both halves can be
	    // compared directly.
	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.OMgetLogicalWrites()), 14);
	    sMsgBuffer.Append("              Buffers sent : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getMsgsSent()), 14);
	    sMsgBuffer.Append("             Messages sent : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.OMgetBytesSent()), 14);
	    sMsgBuffer.Append("                Bytes sent : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getRqsSent()), 14);
	    sMsgBuffer.Append("             Requests sent : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getImplicitRqsSent()), 14);
	    sMsgBuffer.Append("    Implicit Requests sent : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getRpsSent()), 14);
	    sMsgBuffer.Append("            Responses sent : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getElseSent()), 14);
	    sMsgBuffer.Append("        Else messages sent : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getEmptySent()), 14);
	    sMsgBuffer.Append("       Empty messages sent : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.OMgetLargestLogicalSent()), 14);
	    sMsgBuffer.Append("       Largest buffer sent : "+sAux+"\n");

	    sAux = OMMisc.OMrightAdjust(Convert.ToString(omMeters.getLargestMsgSent()), 14);
	    sMsgBuffer.Append("      Largest message sent : "+sAux+"\n");

	    sMsgBuffer.Append("\n");

	    // The whole report goes out as a single data field, so each channel appears as one block.
	    oOutNM.OMaddData(OMFieldIds.MNM_TEXT, sMsgBuffer.ToString());

	    oWriteMsg.OMappendMsg(oOutNM.OMwriteMsg());

	}

    }

}
