using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Lists the environment keys of the process.
    /// </summary>
    public class list_envs : OMPage
    {
        public list_envs()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();

            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            oData.Append("Environments :\n");
            foreach (object oKey in OMMisc.OMgetEnvList())
            {
                oData.Append("    " + oKey + "\n");
            }

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }
    }
}
