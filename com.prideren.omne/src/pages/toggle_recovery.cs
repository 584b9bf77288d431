/*
 * Flips the recovery flag of a named device and replies with text saying whether it was set or
 * cleared. Unlike the other device pages, it passes true to OMgetDeviceInState and calls
 * OMunlockState in a finally block; keep the two paired when changing either.
 */
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class toggle_recovery : OMPage
    {
        public toggle_recovery()
        {
        }
        
        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang)
        {
            string sDevice = "";
            OMDeviceInfo oDevice = null;
            OMNM oCmdNM = new OMNM();
            
            // The device name is required here; there is no fallback to the current device.
            sDevice = getParam(oReadNM, OMField.MNM_DEVICE_NAME);
            oDevice =
                (OMDeviceInfo)(oVerse.OMgetDeviceInState(sDevice,
                                                         OMStatus.DEVICE_STATE_ANY,
                                                         OMDeviceInfo.ANY_DEVICE,
                                                         true));
            // This throws before the try, so no unlock is attempted when no device was returned.
            if(oDevice == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_DEV_REF,
                                        this, "toggle_recovery");
            }
            
            try
            {
                if (oDevice.OMgetEnableRecovery() == false)
                {
                    oDevice.OMsetEnableRecovery();
                    oCmdNM.OMaddData(OMField.MNM_TEXT,
                                     "Recovery flag has been set.\n");
                }
                else
                {
                    oDevice.OMclearEnableRecovery();
                    oCmdNM.OMaddData(OMField.MNM_TEXT,
                                     "Recovery flag has been cleared.\n");
                }
            }
            catch (OMException e)
            {
                throw e;
            }
            finally
            {
                // Runs both on success and when setting or clearing the flag throws, so the device
                // is always released once it was obtained.
                oDevice.OMunlockState();
            }
            // The reply is written whatever sLang is, and only after the device has been unlocked.
            oWriteMsg.OMappendMsg(oCmdNM.OMwriteMsg());
        }
    }
}
