using System;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Lists the callbacks registered in a callback encyclopaedia (by default the verse's own).
    /// </summary>
    public class display_callback_list : OMPage
    {
        public display_callback_list()
        {
            OMsetHelp("[MNM_ENC_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();
            string sEnc = getOptParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            if (sEnc.Length == 0)
            {
                sEnc = OMNEVerse.CALLBACKS_ENC_NAME;
            }

            OMEnc oEnc = oVerse.OMgetCallbackEnc(sEnc);

            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            oData.Append("Callbacks of " + sEnc + " :\n\n");
            foreach (string sCallback in oEnc.OMgetPageList())
            {
                oData.Append("    " + sCallback + "\n");
            }

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }
    }
}
