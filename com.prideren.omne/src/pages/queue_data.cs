using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Queues the request's other fields, as one message, on the named device: on the queue of a
    /// queue device, or on the output of an IO device.
    /// </summary>
    public class queue_data : OMPage
    {
        public queue_data()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data <fields to queue>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            OMMessage oData = send_device_data.getData(oReadNM, true, this);

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "queue_data");
            }

            if (oDvInfo.OMgetType() == OMDeviceInfo.QUEUE_DEVICE)
            {
                oVerse.OMaddToQueue(sDevice, oData);
            }
            else
            {
                oVerse.OMqueueMessage(sDevice, oData);
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The data has been queued on " + sDevice + ".\n");
            }
        }
    }
}
