using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class change_timer_frequency : OMPage
    {
        public change_timer_frequency()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data MNM_TM_EXEC_FREQUENCY 1 msecs\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            long lFrequency = getParamLong(oReadNM, OMFieldIds.MNM_TM_EXEC_FREQUENCY);

            oVerse.OMsetTimerFreq(sDevice, lFrequency);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The frequency of " + sDevice +
                           " has been set to " + lFrequency + " msecs.\n");
            }
        }
    }
}
