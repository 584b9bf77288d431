using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_env : OMPage
    {
        public set_env()
        {
            OMsetHelp("[MNM_GENERIC_PARAMETER 1 key] MNM_ENVIRONMENT_VARIABLE 1 data MNM_ENVIRONMENT_VALUE 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sKey = getOptParam(oReadNM, OMFieldIds.MNM_GENERIC_PARAMETER);
            string sVariable = getParam(oReadNM, OMFieldIds.MNM_ENVIRONMENT_VARIABLE);
            string sValue = getOptEmptyParam(oReadNM, OMFieldIds.MNM_ENVIRONMENT_VALUE);

            if (empty(sKey))
            {
                OMMisc.OMsetEnv(sVariable, sValue);
            }
            else
            {
                OMMisc.OMsetEnv(sKey, sVariable, sValue);
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), sVariable + " has been set to " + sValue + ".\n");
            }
        }
    }
}
