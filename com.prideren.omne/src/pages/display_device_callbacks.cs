using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Shows the callbacks a device runs: service, finish open, start close, end notifier and
    /// salvager.
    /// </summary>
    public class display_device_callbacks : OMPage
    {
        public display_device_callbacks()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();

            foreach (OMDeviceInfo oDvInfo in display_device_info.selectDevices(oVerse, oReadNM, this))
            {
                oData.Append("    Device Name : " + oDvInfo.OMgetDeviceName() + "\n");
                oData.Append("        Service : " + name(oDvInfo.OMgetCallback()) + "\n");
                oData.Append("    Finish Open : " + name(oDvInfo.OMgetFinishOpen()) + "\n");
                oData.Append("    Start Close : " + name(oDvInfo.OMgetStartClose()) + "\n");
                oData.Append("   End Notifier : " + name(oDvInfo.OMgetEndNotifier()) + "\n");
                oData.Append("       Salvager : " + oDvInfo.OMgetSalvager() + "\n");
                oData.Append("\n");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), oData.ToString());
            }
        }

        private static string name(object oCallback)
        {
            return (oCallback == null ? "" : oCallback.GetType().Name);
        }
    }
}
