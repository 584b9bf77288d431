/*
 * Turns on tracing meters for one channel. It reads the channel name from parameter 23000, fetches
 * "<name>:OmneChannel" from the verse, casts it and calls enableTracingMeters, writing nothing to
 * the reply message.
 */
using System;
using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{

	public class enable_tracing_channel_meters : OmneChannelPage
	{
		public enable_tracing_channel_meters()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data" + "\n");
		}

		public override void OMrunPage(OMNEVerse oVerse,string sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,string sLang)
		{
			object	oObj;
			string	sOmneChannelName;
			OmneChannel	oCommunicationChannel;

			sOmneChannelName = getParam(oReadNM,23000);
			/* Get the info about the object */
			oObj = oVerse.OMfetchObject(sOmneChannelName + ":OmneChannel");
			// Error 7 marks a name with no stored object, and error 6 marks an object that is not
			// an OmneChannel.
			if( oObj == null )
			{
				throw OMErrors.OMcreate(7,(object)this,"enable_tracing_channel_meters");
			}
			else
			{
				try
				{
					oCommunicationChannel = (OmneChannel)oObj;
				}
				catch (InvalidCastException)
				{
					throw OMErrors.OMcreate(6, (object)this, "enable_tracing_channel_meters");
				}
			}
			oCommunicationChannel.enableTracingMeters();
		}
	}
}
