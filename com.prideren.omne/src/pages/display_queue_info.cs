/*
 * Builds a page of queue-device statistics and appends it to the reply message. OMrunPage picks
 * one optional filter by precedence, scans the verse's device list, and passes each matching
 * device of type QUEUE_DEVICE to dumpSpecifiedDeviceInfo. Unlike the peer page, a queue device's
 * state does not limit which devices are listed. All text collects in one StringBuilder that is
 * appended once, at the end.
 */
namespace com.prideren.omne.pages
{
	using System;
	using System.Text;
	using OMError = com.prideren.omne.om.OMError;
	using OMErrors = com.prideren.omne.om.OMErrors;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMMisc = com.prideren.omne.om.OMMisc;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;
	using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
	using OMStatus = com.prideren.omne.om.OMStatus;
	using OMQueueMeters = com.prideren.omne.om.OMQueueMeters;
	using OMQueueDeviceInfo = com.prideren.omne.om.OMQueueDeviceInfo;

	public class display_queue_info : OMPage
	{
		public display_queue_info()
		{
			OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			StringBuilder sbPageText = new StringBuilder(PRO_sPageBuffSize);
			OMNM oNM = new OMNM();

			string sInpParm = "";
			string sDeviceAttr = null;
			OMDeviceInfo oDvInfo = null;
			System.Collections.IEnumerator oItr = null;

			int iFieldTag = -1;
			bool bEnableFilter = false;
			bool bFilterEnabled = false;
			bool bStopSearch = false;
			bool bGetFirst = false;

			// When the language is not English, the method returns without appending anything to
			// the reply.
			if (sLang.CompareTo(OMError.OM_English) != 0)
			{
				return;
			}

			// The filter precedence is device name, then aka, then group name, then category; only
			// the first non-empty parameter is used.
			if (!bEnableFilter)
			{
				sInpParm = OMPage.getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
				if (sInpParm.Length != 0)
				{
					iFieldTag = OMFieldIds.MNM_DEVICE_NAME;
					// A device-name filter ends the scan at the first device whose name matches;
					// the other filters go on through the whole list.
					bGetFirst = true;
					bEnableFilter = true;
				}
			}
			if (!bEnableFilter)
			{
				sInpParm = OMPage.getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_AKA);
				if (sInpParm.Length != 0)
				{
					iFieldTag = OMFieldIds.MNM_DEVICE_AKA;
					bGetFirst = false;
					bEnableFilter = true;
				}
			}
			if (!bEnableFilter)
			{
				sInpParm = OMPage.getOptParam(oReadNM, OMFieldIds.MNM_GROUP_NAME);
				if (sInpParm.Length != 0)
				{
					iFieldTag = OMFieldIds.MNM_GROUP_NAME;
					bGetFirst = false;
					bEnableFilter = true;
				}
			}
			if (!bEnableFilter)
			{
				sInpParm = OMPage.getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_CATEGORY);
				if (sInpParm.Length != 0)
				{
					iFieldTag = OMFieldIds.MNM_DEVICE_CATEGORY;
					bGetFirst = false;
					bEnableFilter = true;
				}
			}

			oItr = oVerse.OMgetDeviceList().GetEnumerator();
			while (!bStopSearch && oItr.MoveNext())
			{
				oDvInfo = (OMDeviceInfo) oItr.Current;

				if (bEnableFilter)
				{
					switch (iFieldTag)
					{
						case OMFieldIds.MNM_DEVICE_NAME:
							sDeviceAttr = oDvInfo.OMgetDeviceName();
							break;
						case OMFieldIds.MNM_DEVICE_AKA:
							sDeviceAttr = oDvInfo.OMgetAka();
							break;
						case OMFieldIds.MNM_GROUP_NAME:
							sDeviceAttr = oDvInfo.OMgetGroupName();
							break;
						case OMFieldIds.MNM_DEVICE_CATEGORY:
							sDeviceAttr = oDvInfo.OMgetCategory();
							break;
						default:
							throw OMErrors.OMcreate(OMError.OM_ProgError, this, "display_queue_info");
					}
					// The comparison is exact and case-sensitive; when the attribute is null,
					// string.CompareTo returns non-zero, so that device is skipped.
					if (sInpParm.CompareTo(sDeviceAttr) == 0)
					{
						bFilterEnabled = true;
					}
					else
					{
						bFilterEnabled = false;
					}
				}
				else
				{
					bFilterEnabled = true;
				}
				if (bFilterEnabled)
				{
					if (oDvInfo.OMgetType() == OMDeviceInfo.QUEUE_DEVICE)
					{
						dumpSpecifiedDeviceInfo(oDvInfo, sbPageText);
					}
					// The scan stops on a name match even when that device is not a queue device,
					// and the page is then left empty.
					if (bGetFirst)
					{
						bStopSearch = true;
						break;
					}
				}
			}

			OMPage.appendText(oWriteMsg, oNM, sbPageText.ToString());
		}


		/// <summary>
		/// Writes the device name, its enabled state and, when meters exist, six counters. The cast
		/// requires an OMQueueDeviceInfo, which the caller's QUEUE_DEVICE check is there to ensure.
		/// </summary>
		protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData)
		{
			OMQueueMeters oQueMeters = null;
			OMStatus oStatus = null;

			oData.Append(" Device name : " + oDvInfo.OMgetDeviceName() + "\n");

			OMQueueDeviceInfo oDvInfoQ = (OMQueueDeviceInfo) oDvInfo;

			oStatus = oDvInfoQ.OMgetStatus();
			// Both a null status and a status that is not enabled print "disabled", so the output
			// cannot tell the two cases apart.
			if (oStatus != null)
			{
				if (oStatus.OMisEnabled())
				{
					oData.Append("                   State : enabled\n");
				}
				else
				{
					oData.Append("                   State : disabled\n");
				}
			}
			else
			{
				oData.Append("                   State : disabled\n");
			}

			oQueMeters = oDvInfoQ.OMgetQueueMeters();
			// With no meters, only the name and state lines are written, followed by the blank
			// separator line.
			if (oQueMeters != null)
			{
				oData.Append("   Total messages queued : ");
				string sValue = Convert.ToString(oQueMeters.OMgetQueued());
				// Every counter is passed to OMrightAdjust with the same width, 12, so that all
				// six figures are formatted alike.
				oData.Append(OMMisc.OMrightAdjust(sValue, 12));
				oData.Append("\n");

				oData.Append(" Total messages consumed : ");
				sValue = Convert.ToString(oQueMeters.OMgetConsumed());
				oData.Append(OMMisc.OMrightAdjust(sValue, 12));
				oData.Append("\n");

				oData.Append("       Messages in queue : ");
				// Messages in queue are derived as queued minus consumed; for example, 10 queued
				// and 7 consumed gives 3.
				sValue = Convert.ToString(oQueMeters.OMgetQueued() - oQueMeters.OMgetConsumed());
				oData.Append(OMMisc.OMrightAdjust(sValue, 12));
				oData.Append("\n");
				oData.Append("\n");
				oData.Append("      Total bytes queued : ");
				sValue = Convert.ToString(oQueMeters.OMgetBytesQueued());
				oData.Append(OMMisc.OMrightAdjust(sValue, 12));
				oData.Append("\n");

				oData.Append("    Total bytes consumed : ");
				sValue = Convert.ToString(oQueMeters.OMgetBytesConsumed());
				oData.Append(OMMisc.OMrightAdjust(sValue, 12));
				oData.Append("\n");

				oData.Append("          Bytes in queue : ");
				// Bytes in queue are derived in the same way; for example, 4096 bytes queued and
				// 1024 consumed gives 3072.
				sValue = Convert.ToString(oQueMeters.OMgetBytesQueued() - oQueMeters.OMgetBytesConsumed());
				oData.Append(OMMisc.OMrightAdjust(sValue, 12));
				oData.Append("\n");
			}

			oData.Append("\n");
		}
	}
}
