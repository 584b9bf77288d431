using System;
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Drops the pending requests of the given name from a device's request handler.
    /// </summary>
    public class delete_request : OMPage
    {
        public delete_request()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data MNM_REQUEST_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            string sRequest = getParam(oReadNM, OMFieldIds.MNM_REQUEST_NAME);

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "delete_request");
            }

            request_handler_callback oHandler = oDvInfo.OMgetCallback() as request_handler_callback;
            if (oHandler == null)
            {
                throw OMErrors.OMcreate(6, this, "delete_request");
            }

            OMList oRqList = oHandler.OMgetRqList();
            int iCount;
            lock (oRqList)
            {
                iCount = oRqList.OMgetCount(sRequest);
                oRqList.OMremoveKey(sRequest);
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), iCount + " request(s) " + sRequest +
                           " deleted from " + sDevice + ".\n");
            }
        }
    }
}
