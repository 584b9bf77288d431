/*
 * Enables throttling on a named channel. It reads the channel name from parameter 23000 and the
 * buffer size text from parameter 31207. It fetches "<name>:OmneChannel" from the verse and passes
 * the parsed size to enableThrottling. A missing object throws error 7, while a wrong type or an
 * unparsable size throws error 6.
 */
using System;
using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{

	public class enable_channel_throttling : OmneChannelPage
	{
		public enable_channel_throttling()
		{
			OMsetHelp("MNM_OMNECHANNEL_NAME 1 data MNM_BUFFER_LOGICAL_MAX_LEN 1 data" + "\n");
		}

		public override void OMrunPage(OMNEVerse oVerse,string sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,string sLang)
		{
			object	oObj;
			string	sOmneChannelName;
			OmneChannel	oCommunicationChannel;
			string	sGroupBufferSize;
			long	lBufferLogicalMaxLength;

			sOmneChannelName = getParam(oReadNM,23000);
			sGroupBufferSize = getParam(oReadNM,31207);

			/* Get the info about the object */
			oObj = oVerse.OMfetchObject(sOmneChannelName + ":OmneChannel");
			if( oObj == null )
			{
				throw OMErrors.OMcreate(7,(object)this,"enable_channel_throttling");
			}
			else
			{
				try
				{
					oCommunicationChannel = (OmneChannel)oObj;
				}
				catch (InvalidCastException)
				{
					throw OMErrors.OMcreate(6, (object)this, "enable_channel_throttling");
				}
			}
			try
			{
				// For example, "4096" becomes 4096. Convert.ToInt64 returns 0 for a null string,
				// and out-of-range text raises OverflowException, which propagates.
				lBufferLogicalMaxLength	= System.Convert.ToInt64(sGroupBufferSize);
			}
			catch (FormatException)
			{
				throw OMErrors.OMcreate(6, (object)this, "enable_channel_throttling");
			}
			oCommunicationChannel.enableThrottling(lBufferLogicalMaxLength);
		}
	}
}
