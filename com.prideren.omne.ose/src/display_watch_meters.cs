/*
 * Prints a single table of per-watch meters for the resolved engine. It writes a header row, then
 * one row per watch with its position, mode, activation and enabled flags and six counters. All
 * rows go into one StringBuilder and are appended as one text.
 */
using System;
using com.prideren.omne.om;
using System.Collections;
using System.Text;

namespace com.prideren.omne.ose
{

    public class display_watch_meters: OmneStreamEnginePage
    {
        public display_watch_meters():
            base()
        {
        	OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data");
        }
        
        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
			//============================================================ 
	    	// display watch meters 
	    	//============================================================ 
	    	OMNM oNm;
	    	WatchInfo oWi;
	    	IList oWatchList;
	        StringBuilder oDumpString;

	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
	    	oWatchList = oEngine.getWatchList();
	    	// Unlike the other display pages, one OMNM and one builder serve the whole table, so
	    	// an empty watch list still writes the header.
	    	oNm = new OMNM();
    		oDumpString = new StringBuilder();
	    	
	        oDumpString.Append("\n");
	        oDumpString.Append("Watch #    Mode    Active   Enabled     Images       Updates        " +
	                "Merged       Pending         Fired       Ignored");
	        oDumpString.Append("\n");
	        oDumpString.Append("\n");
    	
	    	for (int i = 0; i < oWatchList.Count; i++)
	    	{
				oWi = (WatchInfo) oWatchList[i];

	            // The position is adjusted to width 7, under the seven-character "Watch #"
	            // heading.
	            oDumpString.Append(OMMisc.OMrightAdjust(System.Convert.ToString(i), 7));

	            // Each literal has the same length as its alternative, so columns stay aligned
	            // whatever the flags are. "  polled" and "   async" are both eight characters, the
	            // Active pair ten and the Enabled pair twelve.
	            if (oWi.PRO_bPolled)
	                oDumpString.Append("  polled");
	            else
	                oDumpString.Append("   async");

	            if (oWi.isActivated())
	                oDumpString.Append("       yes");
	            else
	                oDumpString.Append("        no");

	            if (oWi.isEnabled())
	                oDumpString.Append("         yes");
	            else
	                oDumpString.Append("          no");

	            // The counter columns follow the header order. Images, Updates, Merged, Pending,
	            // Fired and Ignored take PRO_lImages, PRO_lUpdates, PRO_lMergedUpdates,
	            // PRO_lCurMerged, PRO_lCallbackFired and PRO_lIgnored. The first is adjusted to
	            // width 11 and the rest to 12, each followed by two spaces.
	            oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(oWi.PRO_lImages), 11));
	            oDumpString.Append("  ");
	            oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(oWi.PRO_lUpdates), 12));
	            oDumpString.Append("  ");
	            oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(oWi.PRO_lMergedUpdates), 12));
	            oDumpString.Append("  ");
	            oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(oWi.PRO_lCurMerged), 12));
	            oDumpString.Append("  ");
	            oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(oWi.PRO_lCallbackFired), 12));
	            oDumpString.Append("  ");
	            oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(oWi.PRO_lIgnored), 12));
	            oDumpString.Append("  ");
	            oDumpString.Append("\n");
   			}
        	OMPage.appendText(oWriteMsg, oNm, oDumpString.ToString());
   		}
   	}
}
