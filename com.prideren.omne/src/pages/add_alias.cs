using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Adds an alias the verse registers under with the admin proxy.
    /// </summary>
    public class add_alias : OMPage
    {
        public add_alias()
        {
            OMsetHelp("MNM_UNIQUE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sAlias = getParam(oReadNM, OMFieldIds.MNM_UNIQUE_NAME);

            oVerse.OMaddAlias(sAlias);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The alias " + sAlias + " has been added.\n");
            }
        }
    }
}
