/*
 * For each FilterInfo in the engine's filter list, fills a new StringBuilder through the filter's
 * OMdump. The result is appended to the reply as a separate text under a new OMNM, so filters
 * appear in list order.
 */
using System;
using System.Text;
using com.prideren.omne.om;
using System.Collections;

namespace com.prideren.omne.ose
{

    public class display_filter_info : OmneStreamEnginePage
    {
        public display_filter_info() :
            base()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
            //============================================================ 
            // display filter info 
            //============================================================ 
            OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
            IList oFitlerInfoList = oEngine.getFilterList();
            FilterInfo oFI;
            OMNM msg;
            StringBuilder oDump;
            
            // An empty filter list leaves the reply without any text and raises no error.
            for (int i = 0; i < oFitlerInfoList.Count; i++)
            {
                oFI = (FilterInfo)oFitlerInfoList[i];
                msg = new OMNM();
                oDump = new StringBuilder();
                oFI.OMdump(oDump);
                OMPage.appendText(oWriteMsg, msg, oDump.ToString());
            }
        }
    }
}
