using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Shows the service meters of one device, or of every device when none is named.
    /// </summary>
    public class display_device_meters : OMPage
    {
        public display_device_meters()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();

            foreach (OMDeviceInfo oDvInfo in display_device_info.selectDevices(oVerse, oReadNM, this))
            {
                OMDeviceMeters oMeters = oDvInfo.OMgetDeviceMeters();

                oData.Append("        Device Name : " + oDvInfo.OMgetDeviceName() + "\n");
                if (oMeters == null)
                {
                    oData.Append("             Meters : none\n\n");
                    continue;
                }
                oData.Append("      Service Count : " + oMeters.OMgetSrvcCount() + "\n");
                oData.Append("    Unservice Count : " + oMeters.OMgetUnsrvcCount() + "\n");
                oData.Append("      Creation Time : " + oMeters.OMgetFmtCreationDate() + " " +
                             oMeters.OMgetFmtCreationTime() + "\n");
                oData.Append("         Reset Time : " + oMeters.OMgetFmtResetDate() + " " +
                             oMeters.OMgetFmtResetTime() + "\n");
                oData.Append("        Reset Count : " + oMeters.OMgetResetCount() + "\n");
                oData.Append("\n");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), oData.ToString());
            }
        }
    }
}
