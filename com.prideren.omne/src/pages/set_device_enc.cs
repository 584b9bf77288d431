using System;
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Sets the page encyclopaedia an IO device runs requests with, or the one a connector gives
    /// to the servers it adds.
    /// </summary>
    public class set_device_enc : OMPage
    {
        public set_device_enc()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data MNM_ENC_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);
            OMStdCB oSvrCB = null;

            OMDeviceInfo oDevice = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDevice == null)
            {
                throw OMErrors.OMcreate(7, this, "set_device_enc");
            }

            switch (oDevice.OMgetType())
            {
                case OMDeviceInfo.QUEUE_DEVICE:
                case OMDeviceInfo.IO_DEVICE:
                    oSvrCB = (OMStdCB)oDevice.OMgetCallback();
                    OMPageEnc oEnc = oVerse.OMgetPageEncRef(sEnc);
                    if (oSvrCB.OMgetPageEnc() != null)
                    {
                        oVerse.OMputEncRef(oSvrCB.OMgetPageEnc());
                    }
                    oSvrCB.OMsetPageEnc(oEnc);
                    break;
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    oVerse.OMgetPageEnc(sEnc);
                    ((OMStdCnnctrCB)oDevice.OMgetCallback()).OMsetStreamEnc(sEnc);
                    break;
                default:
                    throw OMErrors.OMcreate(6, this, "set_device_enc");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The encyclopaedia for " + sDevice +
                           " has been set to " + sEnc + ".\n");
            }
        }
    }
}
