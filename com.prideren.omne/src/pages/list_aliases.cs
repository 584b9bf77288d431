using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class list_aliases : OMPage
    {
        public list_aliases()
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

            oData.Append("Aliases of " + oVerse.OMgetUniqueName() + " :\n");
            foreach (string sAlias in oVerse.OMgetAliases())
            {
                oData.Append("    " + sAlias + "\n");
            }

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }
    }
}
