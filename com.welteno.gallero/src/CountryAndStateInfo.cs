namespace com.welteno.gallero
{
    using System;
    using System.Collections.Generic;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Loads the countries (54712) and their states (44514) a user's address may name.
    /// </summary>
    [Serializable]
    public class CountryAndStateInfo : RqCb
    {
        public static SortedList<string, List<string>> PUB_oCountries = new SortedList<string, List<string>>();

        public int
        RqGetCountryAndState()
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = "list_countries_and_states";
                AppMain.PUB_oOmneConn.putINTRequest(oRqInfo, this, null);
                return 1;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        public void
        notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRet;
                string sStatus;

                iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sStatus);
                if (iRet == 0 || iRet == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }

                if (oMnm.OMgetFieldCount(MnmIds.MNM_COUNTRY_CODE) == 0)
                    return;

                string sCountry = oMnm.OMgetDataString(MnmIds.MNM_COUNTRY_CODE, 0);
                List<string> oStates;
                if (!PUB_oCountries.TryGetValue(sCountry, out oStates))
                {
                    oStates = new List<string>();
                    PUB_oCountries.Add(sCountry, oStates);
                }
                int iCount = oMnm.OMgetFieldCount(Mnemonics.SsoMnemonics.MNM_mtrdr_state_user_key);
                for (int i = 0; i < iCount; i++)
                    oStates.Add(oMnm.OMgetDataString(Mnemonics.SsoMnemonics.MNM_mtrdr_state_user_key, i));
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
