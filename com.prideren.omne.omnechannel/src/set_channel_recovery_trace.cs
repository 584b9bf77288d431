using System;
using System.Runtime.CompilerServices;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;
namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Console command that sets recovery tracing on a channel from two integers given in one
	/// generic parameter field.
	/// </summary>
	public class set_channel_recovery_trace : OmneChannelPage {

	// Constructor
	public set_channel_recovery_trace() {
        OMsetHelp(
             "MNM_OMNECHANNEL_NAME 1 data MNM_GENERIC_PARAMETER 2 <trace_count> <batch_count>\n"
        );
        
	} // end default constructor 

	//--------------------------------------------------------------------------
	// Implements the method described in Scripting module
	//--------------------------------------------------------------------------
	// param oVerse : OMNE Verse
	// param sDeviceName : device name of the caller
	// param oReadNM : internal message
	// param oWriteMsg : return message
	// param sLang: language
	//
	public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
		       OMMessage oWriteMsg, string sLang) {
    string sChannelName = OMPage.getParam(oReadNM, OMFieldIds.MNM_OMNECHANNEL_NAME);
    // Index 0 of MNM_GENERIC_PARAMETER is the trace count and index 1 the batch count, so both
    // values must be present and in that order.
    int iTraceCount = OMPage.getParamInt(oReadNM, OMFieldIds.MNM_GENERIC_PARAMETER, 0);
    // Both integers are parsed before the lookup, so malformed numbers fail even when the channel
    // does not exist.
    int iBatchCount = OMPage.getParamInt(oReadNM, OMFieldIds.MNM_GENERIC_PARAMETER, 1);

    // The lookup key is the channel name plus ":OmneChannel".
    Object oTemp = oVerse.OMfetchObject(sChannelName + ":OmneChannel");

    if(oTemp == null)
      throw OMErrors.OMcreate(OMErrors.OM_FAILURE, (OMPage)this, "set_channel_recovery_trace");

    OmneChannel oChannel;
    try {
      oChannel = (OmneChannel) oTemp;
    } catch(InvalidCastException) {
       throw OMErrors.OMcreate(OMErrors.OM_WRONG_TYPE, (OMPage)this, "set_channel_recovery_trace");
    }

    // Neither count is range-checked here; limits are left to setRecoveryTrace.
    oChannel.setRecoveryTrace(iTraceCount, iBatchCount);
    
	} // end runPage

} // end class set_channel_recovery_trace()

} // end namespace com.prideren.omne.omnechannel
