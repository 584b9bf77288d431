/*
 * Lists the pending requests held by one device's request-handling callback and appends them to
 * the reply. The device name is a required parameter, and the device is looked up in any state and
 * of any type. The page writes request entries only when the device's callback is a
 * request_handler_callback with a non-null request list.
 */
namespace com.prideren.omne.pages
{
	using System.Text;
	using OMCallback = com.prideren.omne.om.OMCallback;
	using OMError = com.prideren.omne.om.OMError;
	using OMErrors = com.prideren.omne.om.OMErrors;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;
	using OMRequest = com.prideren.omne.om.OMRequest;
	using request_handler_callback = com.prideren.omne.callbacks.request_handler_callback;
	using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
	using OMStatus = com.prideren.omne.om.OMStatus;
	using OMList = com.prideren.omne.om.OMList;

	public class display_requests : OMPage
	{
		public display_requests()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data\n");
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			StringBuilder sbPageText = new StringBuilder(PRO_sPageBuffSize);
			OMNM oNM = new OMNM();

			string sPreRequest = "";
			string sDeviceAttr = null;
			OMCallback oCB = null;
			OMRequest oRequest = null;
			request_handler_callback oRearOCB = null;
			OMList oRqList = null;

			int iRqNum = 0;

			if (sLang.CompareTo(OMError.OM_English) != 0)
			{
				return;
			}

			// getParam is used here rather than getOptParam, because the help string marks the
			// device name as required.
			sDeviceAttr = OMPage.getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
			OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDeviceAttr, OMStatus.DEVICE_STATE_ANY, OMDeviceInfo.ANY_DEVICE, false);
			if (oDvInfo == null)
			{
				// A device name that finds no device raises OM_ProgError instead of returning an
				// empty page.
				throw OMErrors.OMcreate(OMError.OM_ProgError, this, "display_requests");
			}

			if ((oCB = oDvInfo.OMgetCallback()) != null)
			{
				try
				{
					// A failed cast is caught so that the page can report, in words, that this
					// device does not queue requests.
					oRearOCB = (request_handler_callback) oCB;
				}
				catch (System.InvalidCastException)
				{
					sbPageText.Append("The device " + sDeviceAttr + " does not have a service routine that handles request queueing.\n");
				}
				// Both the failed cast and a null request list end here, and the reply carries
				// whatever text was built so far: the explanation line, or nothing.
				if (oRearOCB == null || (oRqList = oRearOCB.OMgetRqList()) == null)
				{
					OMPage.appendText(oWriteMsg, oNM, sbPageText.ToString());
					return;
				}

				oRequest = (OMRequest) oRqList.OMgetFirstItem();
				while (oRequest != null)
				{
					// Consecutive requests with the same name are numbered 0, 1, 2 and so on, and
					// a change of name resets the count. For example, the sequence A, A, B, A is
					// shown as 0, 1, 0, 0.
					if (oRequest.OMgetRequest().CompareTo(sPreRequest) == 0)
					{
						iRqNum++;
					}
					else
					{
						sPreRequest = oRequest.OMgetRequest();
						iRqNum = 0;
					}

					sbPageText.Append("       Request : " + oRequest.OMgetRequest() + " (" + iRqNum + ")\n");
					// Each request writes its own details into the same buffer, after its heading
					// line.
					oRequest.OMdump(true, sbPageText);
					sbPageText.Append("\n");

					oRequest = (OMRequest) oRqList.OMgetNextItem();
				}

				OMPage.appendText(oWriteMsg, oNM, sbPageText.ToString());
			}
		}
	}
}
