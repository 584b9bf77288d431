using System;
using System.Collections;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Shows the settings and state of one device, or of every device when none is named.
    /// </summary>
    public class display_device_info : OMPage
    {
        public display_device_info()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();
            IList oDevices = selectDevices(oVerse, oReadNM, this);

            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            foreach (OMDeviceInfo oDvInfo in oDevices)
            {
                oData.Append("         Device Name : " + oDvInfo.OMgetDeviceName() + "\n");
                oData.Append("                Type : " + list_devices.typeName(oDvInfo) + "\n");
                oData.Append("               State : " + list_devices.stateName(oDvInfo.OMgetState()) + "\n");
                oData.Append("             Enabled : " + oDvInfo.OMisDeviceEnabled() + "\n");
                oData.Append("       Physical Name : " + oDvInfo.OMgetPhysicalName() + "\n");
                oData.Append("      Related Device : " + oDvInfo.OMgetRelatedDevice() + "\n");
                oData.Append("                 Aka : " + oDvInfo.OMgetAka() + "\n");
                oData.Append("          Group Name : " + oDvInfo.OMgetGroupName() + "\n");
                oData.Append("            Category : " + oDvInfo.OMgetCategory() + "\n");
                oData.Append("          Open Count : " + oDvInfo.OMgetOpenCount() + "\n");
                oData.Append("         Close Count : " + oDvInfo.OMgetCloseCount() + "\n");
                oData.Append("    Recovery Enabled : " + oDvInfo.OMgetEnableRecovery() + "\n");
                if (oDvInfo.OMgetType() == OMDeviceInfo.IO_DEVICE)
                {
                    OMIODeviceInfo oIOInfo = (OMIODeviceInfo)oDvInfo;
                    oData.Append("       Input Enabled : " + oIOInfo.OMisInputEnabled() + "\n");
                    oData.Append("      Output Enabled : " + oIOInfo.OMisOutputEnabled() + "\n");
                    oData.Append("      Input Recovery : " + oIOInfo.OMgetInputRcvry() + "\n");
                    oData.Append("     Output Recovery : " + oIOInfo.OMgetOutputRcvry() + "\n");
                    oData.Append("  Recovery Frequency : " + oIOInfo.OMgetRecoverFrequency() + "\n");
                    oData.Append("               Proxy : " + oIOInfo.OMgetProxy() + "\n");
                }
                oData.Append("\n");
            }

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }

        /// <summary>
        /// The named device (error 7 if unknown), or every device when MNM_DEVICE_NAME is absent.
        /// </summary>
        internal static IList selectDevices(OMNEVerse oVerse, OMNM oReadNM, object oSrc)
        {
            string sDevice = getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            if (sDevice.Length == 0)
            {
                return oVerse.OMgetDeviceList();
            }

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, oSrc, "selectDevices");
            }

            IList oDevices = new ArrayList();
            oDevices.Add(oDvInfo);
            return oDevices;
        }
    }
}
