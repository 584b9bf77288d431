using System;
using System.Text;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;

namespace com.prideren.omne.omnechannel {

    /// <summary>
    /// Operator page that shows per-second rates for one required channel, calculated from its
    /// current meters since their last reset.
    /// </summary>
    public class display_channel_rates : OmneChannelPage {

	/// <summary>
	/// initializes new instance of the display_channel_rates page used to display an omnechannel's rates.
	/// </summary>

	public display_channel_rates() {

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
	double dSecs;
	OMNM oOutNM;
	StringBuilder sMsgBuffer;
	String sTime;
	String sTimeZone;
	DateTime oDate;
	String sValue;
	OmneChannel oChannel;
	OmneChannelMeters omMeters;

	    /*
	     * Retrieve the data from the OMNM passed.
	     */

	    sChannelName = OMPage.getParam(oReadNM, 23000);

	    oObj = oVerse.OMfetchObject(sChannelName+":OmneChannel");

	    if(oObj == null) {
		throw OMErrors.OMcreate(7,
					this,
					"display_channel_rates");
	    }

	    try {
		oChannel = (OmneChannel)oObj;
	    } catch(System.InvalidCastException err1) {
		throw OMErrors.OMcreate(6,
					this,
					"display_channel_rates");	    
	    }		      

	    // omMeters is used only for the reset time; the rates below read the same figures through
	    // the channel's PRO_oMeters field.
	    omMeters = oChannel.getMeters();

	    oOutNM = new OMNM();

	    sMsgBuffer = new StringBuilder();

	    /*
	     * Get the time elapsed.
	     */

	    dSecs = ((OMMeters)oChannel.PRO_oMeters).OMelapsedSinceReset();
	    // A zero elapsed time is replaced with a tiny value so the divisions below cannot divide
	    // by zero; immediately after a reset the rates therefore come out huge.
	    if(dSecs == 0) {
		dSecs = 0.00000001;
	    }

	    /*
	     * Get the time the meters were reset.
	     */

	    oDate = omMeters.OMgetResetTime();
	    // Format 1 gives the time and format 3 the time zone; the zone is printed first.
	    sTime = OMMisc.OMgetFmtTime(oDate, 1);
	    sTimeZone = OMMisc.OMgetFmtTime(oDate, 3);
	    
	    sMsgBuffer.Append("             Rates start time : "+sTimeZone+" "+sTime+" ("+OMMisc.OMfmtDbl(dSecs, 2)+" seconds ago)\n\n");

	    // Each rate is count divided by elapsed seconds, shown to two decimals and right-aligned
	    // to 12 characters; for example 500 buffers over 250 seconds gives 2.00.
	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).OMgetLogicalReads()/dSecs, 2), 12);
	    sMsgBuffer.Append("             Buffers read/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getMsgsRcvd()/dSecs, 2), 12);
	    sMsgBuffer.Append("            Messages read/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).OMgetBytesRecv()/dSecs, 2), 12);
	    sMsgBuffer.Append("               Bytes read/sec : "+sValue+"\n");

	    sMsgBuffer.Append("\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getRqsRcvd()/dSecs, 2), 12);
	    sMsgBuffer.Append("            Requests read/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getImplicitRqsRcvd()/dSecs, 2), 12);
	    sMsgBuffer.Append("   Implicit requests read/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getRpsRcvd()/dSecs, 2), 12);
	    sMsgBuffer.Append("           Responses read/sec : "+sValue+"\n");

	    // The value is computed before the blank line but printed after it, so the "Data messages"
	    // rate comes from the else-received counter.
	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getElseRcvd()/dSecs, 2), 12);
	    sMsgBuffer.Append("\n");

	    sMsgBuffer.Append("       Data messages read/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getEmptyRcvd()/dSecs, 2), 12);
	    sMsgBuffer.Append("      Empty messages read/sec : "+sValue+"\n");

	    sMsgBuffer.Append("\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).OMgetLogicalWrites()/dSecs, 2), 12);
	    sMsgBuffer.Append("          Buffers written/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getMsgsSent()/dSecs, 2), 12);
	    sMsgBuffer.Append("         Messages written/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).OMgetBytesSent()/dSecs, 2), 12);
	    sMsgBuffer.Append("            Bytes written/sec : "+sValue+"\n");

	    sMsgBuffer.Append("\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getRqsSent()/dSecs, 2), 12);
	    sMsgBuffer.Append("         Requests written/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getImplicitRqsSent()/dSecs, 2), 12);
	    sMsgBuffer.Append("Implicit requests written/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getRpsSent()/dSecs, 2), 12);
	    sMsgBuffer.Append("        Responses written/sec : "+sValue+"\n");

	    // As on the read side, the "Data messages" written rate comes from the else-sent counter,
	    // and its value is computed before the blank line.
	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getElseSent()/dSecs, 2), 12);
	    sMsgBuffer.Append("\n");

	    sMsgBuffer.Append("    Data messages written/sec : "+sValue+"\n");

	    sValue = OMMisc.OMrightAdjust(OMMisc.OMfmtDbl((double)((OmneChannelMeters)oChannel.PRO_oMeters).getEmptySent()/dSecs, 2), 12);
	    sMsgBuffer.Append("   Empty messages written/sec : "+sValue+"\n");

	    // The whole rate report is appended as a single data field.
	    oOutNM.OMaddData(OMFieldIds.MNM_TEXT, sMsgBuffer.ToString());
	    oWriteMsg.OMappendMsg(oOutNM.OMwriteMsg());

	}

    }

}
