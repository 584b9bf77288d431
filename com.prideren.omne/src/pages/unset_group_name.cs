/*
 * Clears a device's group name by passing null to OMsetGroupName. The device name is optional and
 * falls back to the current device. The device is looked up in any state and of any type, and an
 * unknown name throws OME_INVALID_DEV_REF. A confirmation text is written only for
 * OMParameters.OM_LANGUAGE.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class unset_group_name : OMPage
    {
        public unset_group_name()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            String sDevice = "";
            OMNM oCmdNM = null;

            sDevice = getOptParam(oReadNM, OMField.MNM_DEVICE_NAME);
            // An empty result means the parameter was absent, so the current device is the target.
            if (sDevice.Length == 0)
            {
                sDevice = sCurDevice;
            }

            OMDeviceInfo oDevice =
                oVerse.OMgetDeviceInState(sDevice,
                                          OMStatus.DEVICE_STATE_ANY,
                                          OMDeviceInfo.ANY_DEVICE, false);
            if (oDevice == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_DEV_REF, this,
                                        "unset_group_name");
            }

            oDevice.OMsetGroupName(null);
            
            if (sLang.CompareTo(OMParameters.OM_LANGUAGE) == 0)
            {
                oCmdNM = new OMNM();
                oCmdNM.OMaddData(OMField.MNM_TEXT, "The group name for " +
                                 sDevice + " has been unset.\n");
                oWriteMsg.OMappendMsg(oCmdNM.OMwriteMsg());
            }
        }
    }
}
