/*
 * Builds a page of timer-device details and appends it to the reply message. It uses the same
 * optional filter precedence and scan as the other device pages, but it keeps only devices of type
 * TIMER_DEVICE. For each timer it shows the state, the execution frequency and, while the timer is
 * enabled, the seconds left until it fires.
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
	using OMTimerDeviceInfo = com.prideren.omne.om.OMTimerDeviceInfo;

	public class display_timer_info : OMPage
	{
		public display_timer_info()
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

			// When the language is not English, the method returns without appending anything.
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
					// Only a device-name filter stops the scan, at the first match; the other
					// filters list every timer that matches.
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
							throw OMErrors.OMcreate(OMError.OM_ProgError, this, "display_timer_info");
					}
					// The match is exact and case-sensitive, and a null attribute never matches.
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
					if (oDvInfo.OMgetType() == OMDeviceInfo.TIMER_DEVICE)
					{
						dumpSpecifiedDeviceInfo(oDvInfo, sbPageText);
					}
					// A name match ends the scan even when the device found is not a timer, which
					// leaves the page empty.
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
		/// Writes the device name, its state, the frequency and the time to fire. The cast requires
		/// an OMTimerDeviceInfo, which the caller's TIMER_DEVICE check ensures.
		/// </summary>
		protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, StringBuilder oData)
		{
			long lFrq = 0;
			OMTimerDeviceInfo oDvInfoTm = null;
			OMStatus oStatus = null;
			long lElapse = 0;
			double dTimeToFire = 0;

			oData.Append(" Device name : " + oDvInfo.OMgetDeviceName() + "\n");

			oDvInfoTm = (OMTimerDeviceInfo) oDvInfo;
			oStatus = oDvInfoTm.OMgetStatus();
			lFrq = oDvInfoTm.OMgetFrequency();

			if (oStatus != null)
			{
				if (oStatus.OMisEnabled())
				{
					oData.Append("                   State : enabled\n");
					DateTime timeNow = DateTime.Now;
					// The elapsed time is the number of whole milliseconds since PRO_oCurStart,
					// truncated by the cast to long.
					lElapse = (long) (timeNow.Subtract(oDvInfoTm.PRO_oCurStart).TotalMilliseconds);
					// The time left is the frequency minus the elapsed time, converted to seconds.
					// For example, a frequency of 5000 and 1200 elapsed gives 3.8. If more time
					// has passed than the frequency, the value is negative.
					dTimeToFire = (lFrq - lElapse) / 1000.0;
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

			// The frequency is divided by 1000 for display, so 5000 prints as 5 formatted by
			// OMfmtDbl with 6 as its second argument.
			oData.Append("     Execution Frequency : " + OMMisc.OMfmtDbl(lFrq / 1000.0, 6) + "\n");
			// The time to fire is printed only for an enabled status; a null or disabled status
			// leaves the label with no value.
			if (oStatus != null && oStatus.OMisEnabled())
			{
				oData.Append("            Time to fire : " + OMMisc.OMfmtDbl(dTimeToFire, 6) + "\n");
			}
			else
			{
				oData.Append("            Time to fire :\n");
			}
			oData.Append("\n");
		}
	}
}
