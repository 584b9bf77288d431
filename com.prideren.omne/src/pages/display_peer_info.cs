/*
 * Builds a text page describing socket connections of IO devices in the running verse and appends
 * it to the reply message. OMrunPage picks at most one filter from the request, walks the verse's
 * device list, and hands each matching device to dumpSpecifiedDeviceInfo. Only devices whose type
 * is IO_DEVICE and whose state is DEVICE_OPEN are printed, and the dump prints only client or
 * server socket types. All text builds up in one StringBuilder that is appended to the reply once,
 * after the scan ends.
 */
namespace com.prideren.omne.pages
{
	using System.Text;
	using OMError = com.prideren.omne.om.OMError;
	using OMErrors = com.prideren.omne.om.OMErrors;
	using OMIODeviceInfo = com.prideren.omne.om.OMIODeviceInfo;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;
	using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
	using OMStatus = com.prideren.omne.om.OMStatus;
	using OMAddress = com.prideren.omne.om.OMAddress;
	using OMStreamMeters = com.prideren.omne.om.OMStreamMeters;

	public class display_peer_info : OMPage
	{
		public display_peer_info()
		{

			// Every filter field in the help string is optional; with none given, every open IO
			// device is listed.
			OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] [MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			StringBuilder sbPageText = new System.Text.StringBuilder(PRO_sPageBuffSize);
			OMNM oNM = new OMNM();

			OMDeviceInfo oDvInfo = null;
			System.Collections.IEnumerator oItr = null;

			string sInpParm = "";
			string sDeviceAttr = null;
			int iFieldTag = -1;
			bool bEnableFilter = false;
			bool bFilterEnabled = false;
			bool bStopSearch = false;
			bool bGetFirst = false;

			// Any language other than English returns at once, so nothing at all is appended to
			// the reply.
			if (sLang.CompareTo(OMError.OM_English) != 0)
			{
				return;
			}

			// The four checks run in a fixed order of precedence: device name, then aka, then
			// group name, then category. Only the first non-empty parameter becomes the filter,
			// and an empty value counts as absent. For example, with both an aka and a group
			// given, only the aka is used.
			if (!bEnableFilter)
			{
				sInpParm = OMPage.getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
				if (sInpParm.Length != 0)
				{
					iFieldTag = OMFieldIds.MNM_DEVICE_NAME;
					// Only the device-name filter sets bGetFirst, because a device name picks a
					// single device; the aka, group and category filters collect every device that
					// matches.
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
					// iFieldTag is set only together with bEnableFilter, so the default branch is
					// reached only if the tag is changed without adding a matching case here.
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
							throw OMErrors.OMcreate(OMError.OM_ProgError, this, "display_peer_info");
					}
					// The match is exact and case-sensitive; when the device attribute is null,
					// string.CompareTo returns a non-zero value, so that device never matches.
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
					if (oDvInfo.OMgetType() == OMDeviceInfo.IO_DEVICE)
					{
						if (oDvInfo.OMgetState() == OMStatus.DEVICE_OPEN)
						{
							dumpSpecifiedDeviceInfo(oDvInfo, sbPageText);
						}
					}
					// The scan stops on the first name match even when that device is not an
					// open IO device, which then leaves the page empty.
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
		/// Appends one block for the device: a name line, optionally followed by the aka in
		/// parentheses, then the socket type, both addresses and three timestamps, and a closing
		/// blank line. The device must be an OMIODeviceInfo, because the cast fails otherwise.
		/// </summary>
		protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData)
		{
			OMIODeviceInfo oDvInfoIO = null;
			OMAddress oAddr = null;
			OMStreamMeters oStrMeters = null;
			string sAka = null;

			int iIOType;

			oDvInfoIO = (OMIODeviceInfo) oDvInfo;
			iIOType = oDvInfoIO.OMgetIOType();

			// Any IO type other than client or server returns before writing, so such a device
			// adds no text to the page.
			if (iIOType != OMIODeviceInfo.CLIENT_TYPE && iIOType != OMIODeviceInfo.SERVER_TYPE)
			{
				return;
			}

			oData.Append("Device Name : " + oDvInfoIO.OMgetDeviceName());
			// The aka is shown only when it is both non-null and non-empty; for example, "Device
			// Name : feed (backup)".
			if ((sAka = oDvInfoIO.OMgetAka()) != null && sAka.Length != 0)
			{
				oData.Append(" (" + sAka + ")\n");
			}
			else
			{
				oData.Append("\n");
			}

			switch (iIOType)
			{
				case OMIODeviceInfo.CLIENT_TYPE:
					oData.Append("                   Io Type : socket client\n");
					break;
				case OMIODeviceInfo.SERVER_TYPE:
					oData.Append("                   Io Type : socket server\n");
					break;
			}

			oAddr = oDvInfoIO.OMgetStreamMeters().OMgetLocalAddress();
			oData.Append("             Local Address : " + oAddr.OMgetHost() + "(" + oAddr.OMgetAddress() + "):" + oAddr.OMgetPort() + "\n");
			oAddr = oDvInfoIO.OMgetStreamMeters().OMgetPeerAddress();
			oData.Append("              Peer Address : " + oAddr.OMgetHost() + "(" + oAddr.OMgetAddress() + "):" + oAddr.OMgetPort() + "\n");

			oStrMeters = oDvInfoIO.OMgetStreamMeters();
			// The connection, last-read and last-write times all come from the same stream meters,
			// each written as a time followed by " on " and a date.
			oData.Append("              Connected at : " + oStrMeters.OMgetFmtCreationTime() + " on " + oStrMeters.OMgetFmtCreationDate() + "\n");
			oData.Append("                   Read at : " + oStrMeters.OMgetFmtLastReadTime() + " on " + oStrMeters.OMgetFmtLastReadDate() + "\n");
			oData.Append("                  Wrote at : " + oStrMeters.OMgetFmtLastWriteTime() + " on " + oStrMeters.OMgetFmtLastWriteDate() + "\n");
			oData.Append("\n");
		}
	}
}
