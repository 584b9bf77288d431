using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Counts the devices of the verse by kind and by state.
    /// </summary>
    public class display_device_counts : OMPage
    {
        public display_device_counts()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();
            System.Collections.SortedList oKinds = new System.Collections.SortedList();
            int iOpen = 0;
            int iClosed = 0;
            int iTotal = 0;

            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            foreach (OMDeviceInfo oDvInfo in oVerse.OMgetDeviceList())
            {
                string sKind = list_devices.typeName(oDvInfo);
                oKinds[sKind] = (oKinds.Contains(sKind) ? (int)oKinds[sKind] : 0) + 1;
                if (oDvInfo.OMgetState() == OMStatus.DEVICE_OPEN)
                {
                    iOpen++;
                }
                else if (oDvInfo.OMgetState() == OMStatus.DEVICE_CLOSED)
                {
                    iClosed++;
                }
                iTotal++;
            }

            foreach (System.Collections.DictionaryEntry oKind in oKinds)
            {
                oData.Append(((string)oKind.Key).PadLeft(20) + " : " + oKind.Value + "\n");
            }
            oData.Append("\n");
            oData.Append("                Open : " + iOpen + "\n");
            oData.Append("              Closed : " + iClosed + "\n");
            oData.Append("               Total : " + iTotal + "\n");

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }
    }
}
