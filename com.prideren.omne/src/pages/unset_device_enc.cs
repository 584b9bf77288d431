/*
 * Detaches the encyclopaedia from a named device through the device's callback, and the way it
 * does so depends on the device type. For an IO device, any page enc is handed back with
 * oVerse.OMputEncRef before the callback's reference is cleared. For a connector device,
 * OMunsetStreamEnc is called on its connector callback. Any other type throws OME_INVALID_VALUE,
 * and the device name is required.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.pages
{
    public class unset_device_enc : OMPage
    {
        public unset_device_enc() {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            String sDevice = "";
            OMDeviceInfo oDevice = null;
            OMStdCB oSvrCB = null;
            OMNM oCmdNM = null;
            
            sDevice = getParam(oReadNM, OMField.MNM_DEVICE_NAME);
            oDevice = (OMDeviceInfo)oVerse.OMgetDeviceInState(sDevice,
                                                              OMStatus.DEVICE_STATE_ANY,
                                                              OMDeviceInfo.ANY_DEVICE, false);
            if (oDevice == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_DEV_REF, this,
                                        "unset_device_enc");
            }
            
            switch(oDevice.OMgetType())
            {
                case OMDeviceInfo.IO_DEVICE:
                    // The cast expects an IO device's callback to be an OMStdCB; any other
                    // callback type makes the cast throw InvalidCastException.
                    oSvrCB = (OMStdCB)oDevice.OMgetCallback();
                    // The reference goes back to the verse before the callback drops it, and
                    // OMsetPageEnc(null) runs even when no enc was set.
                    if (oSvrCB.OMgetPageEnc() != null)
                    {
                        oVerse.OMputEncRef(oSvrCB.OMgetPageEnc());
                    }
                    oSvrCB.OMsetPageEnc(null);
                    break;
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    ((OMStdCnnctrCB)oDevice.OMgetCallback()).OMunsetStreamEnc();
                    break;
                // Nothing has been changed on the device before this throw.
                default:
                    throw OMErrors.OMcreate(OMErrors.OME_INVALID_VALUE, this,
                                            "unset_device_enc");
            }

            // A confirmation text is written only when sLang matches OMParameters.OM_LANGUAGE.
            if (sLang.CompareTo(OMParameters.OM_LANGUAGE) == 0)
            {
                oCmdNM = new OMNM();
                oCmdNM.OMaddData(OMField.MNM_TEXT,
                                 "The encyclopaedia for " + sDevice +
                                 " has been unset.\n");
                oWriteMsg.OMappendMsg(oCmdNM.OMwriteMsg());
            }
        }
    }
}
