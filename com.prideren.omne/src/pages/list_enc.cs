using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Lists the encyclopaedias with their kind, subscribers, entries and packages.
    /// </summary>
    public class list_enc : OMPage
    {
        public list_enc()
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

            foreach (OMEnc oEnc in oVerse.OMgetEncList())
            {
                oData.Append(" Encyclopaedia Name : " + oEnc.OMgetName() + "\n");
                oData.Append("               Kind : " +
                             (oEnc.OMgetType() == OMEnc.CALLBACK_TYPE ? "callbacks" :
                              (oEnc is OMLexedEnc ? "lexed pages" : "pages")) + "\n");
                oData.Append("        Subscribers : " + oEnc.OMgetRefCount() + "\n");
                oData.Append("            Entries : " + oEnc.OMgetPageList().Count + "\n");
                oData.Append("          Cacheable : " + oEnc.OMgetCacheable() + "\n");
                foreach (string sPackage in oEnc.OMgetPackageList())
                {
                    oData.Append("            Package : " + sPackage + "\n");
                }
                oData.Append("\n");
            }

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }
    }
}
