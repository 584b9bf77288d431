/*
 * Clears a named device's related-device link; the device name is required and no reply text is
 * written. An unknown device throws OME_INVALID_DEV_REF.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class unset_device_related_name : OMPage
    {
        public unset_device_related_name()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            String sDevice = getParam(oReadNM, OMField.MNM_DEVICE_NAME);
            OMDeviceInfo oDevice =
                oVerse.OMgetDeviceInState(sDevice,
                                          OMStatus.DEVICE_STATE_ANY,
                                          OMDeviceInfo.ANY_DEVICE, false);
            if (oDevice == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_DEV_REF, this,
                                        "unset_device_related_name");
            }

            // A device with no related device throws OME_NO_RELATED_DEVICE, so running this twice
            // in a row fails the second time.
            if (oDevice.OMgetRelatedDevice() == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NO_RELATED_DEVICE, this,
                                        "unset_device_related_name");
            }
            
            oDevice.OMsetRelatedDevice(null);
        }
    }
}
