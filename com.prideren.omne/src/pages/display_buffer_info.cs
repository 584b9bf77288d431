using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Shows the output buffer of one IO device, or of every IO device when none is named.
    /// </summary>
    public class display_buffer_info : OMPage
    {
        public display_buffer_info()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();

            foreach (OMDeviceInfo oDvInfo in display_device_info.selectDevices(oVerse, oReadNM, this))
            {
                if (oDvInfo.OMgetType() != OMDeviceInfo.IO_DEVICE)
                {
                    continue;
                }

                OMByteBuffer oBuf = ((OMIODeviceInfo)oDvInfo).OMgetOutputBuffer();

                oData.Append("            Device Name : " + oDvInfo.OMgetDeviceName() + "\n");
                if (oBuf == null)
                {
                    oData.Append("          Output Buffer : none\n\n");
                    continue;
                }
                oData.Append("   Output Bytes Pending : " + oBuf.OMgetCurLen() + "\n");
                oData.Append("   Output Buffer Length : " + oBuf.OMgetPhysLen() + "\n");
                oData.Append("\n");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), oData.ToString());
            }
        }
    }
}
