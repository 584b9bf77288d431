/*
 * Enables input on the named device, calling the verse method that matches the device's type. An
 * IO device goes to OMenableInput and a connector goes to OMenableConnector. A name that finds no
 * device raises OM_ProgError, and a device of any other type raises OM_Fail. No reply text is
 * written.
 */
namespace com.prideren.omne.pages
{
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;
	using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
	using OMStatus = com.prideren.omne.om.OMStatus;
	using OMErrors = com.prideren.omne.om.OMErrors;
	using OMError = com.prideren.omne.om.OMError;

	public class enable_input : OMPage
	{
		public enable_input()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data\n");
		}


		public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string sInpDevice = OMPage.getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

			// The lookup accepts any state and any type, so the switch below is where the type
			// decides what happens.
			OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sInpDevice, OMStatus.DEVICE_STATE_ANY, OMDeviceInfo.ANY_DEVICE, false);
			if (oDvInfo == null)
			{
				throw OMErrors.OMcreate(OMError.OM_ProgError, this, "enable_input");
			}

			switch (oDvInfo.OMgetType())
			{
				case OMDeviceInfo.IO_DEVICE:
					oVerse.OMenableInput(sInpDevice);
					break;
				case OMDeviceInfo.CONNECTOR_DEVICE:
					oVerse.OMenableConnector(sInpDevice);
					break;
				default:
					throw OMErrors.OMcreate(OMError.OM_Fail, this, "enable_input");
			}
		}
	}
}
