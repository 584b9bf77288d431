/*
 * Removes an environment variable through OMMisc. The variable name is required, and the optional
 * OMNE_GENERIC_PARAMETER chooses between the one-argument and the key-scoped two-argument
 * OMunsetEnv.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class unset_env : OMPage
    {
        public unset_env() {
            OMsetHelp("MNM_ENVIRONMENT_VARIABLE 1 <var> [MNM_GENERIC_PARAMETER 1 <env_key>\n");
        }
        public override void OMrunPage(OMNEVerse oVerse,
                                   String sCurDevice, OMNM oReadNM,
                                   OMMessage oWriteMsg, String sLang)
        {
            String sKey = "";
            String sVariable = "";

            sKey = getOptParam(oReadNM, OMField.OMNE_GENERIC_PARAMETER);
            sVariable = getParam(oReadNM, OMField.MNM_ENVIRONMENT_VARIABLE);

            // With no key, the one-argument form is used, and the early return stops the keyed
            // call from also running.
            if (OMPage.empty(sKey))
            {
                OMMisc.OMunsetEnv(sVariable);
                return;
            }

            OMMisc.OMunsetEnv(sKey, sVariable);
        }
    }
}
