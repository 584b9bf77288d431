/*
 * Reports watches of the resolved engine: either all of them, or only the one at the position
 * given in optional parameter 53005. Two further optional parameters pick the detail: 20001
 * accepts only "all", and 24000 accepts only "yes" or "no", with anything else throwing error 6.
 * Each reported watch is written as a separate text, headed by its number and hash code and filled
 * by WatchInfo.dump.
 */
using System;
using com.prideren.omne.om;
using System.Collections;
using System.Text;

namespace com.prideren.omne.ose
{

    public class display_watch_info: OmneStreamEnginePage
    {
        public display_watch_info():
            base()
        {
            OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data [MNM_REPORT_TYPE 1 all] [MNM_GENERIC_PARAMETER 1 <show_cache(yes|no)>] [MNM_INDEX_FIELD 1 data]\n");
        }
        
        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
			//============================================================ 
	    	// display subscription information 
	    	//============================================================ 
	    	String sOption;
	    	String sShowCache;
	    	int i;
	    	OMNM oNm;
	    	WatchInfo oWi;
	    	String sIdx;
	    	IList  oWatchInfoList;
	        StringBuilder  oDumpString;
	        bool bDumpWatch = false;
	        bool bShowCache = false;
			int iWatchIdx = 0;
			
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
	
	    	sOption = OMPage.getOptParam(oReadNM, 20001);
	    	if (sOption != "")
	    	{
				if (sOption.CompareTo("all") == 0)
					bDumpWatch = true;
				else
		  			throw OMErrors.OMcreate(6, this, "display_watch_info");
			}
			
			// bShowCache starts false, so an empty value and "no" behave the same.
			sShowCache = OMPage.getOptParam(oReadNM, 24000);
			if (sShowCache != "")
			{
				if (sShowCache.CompareTo("yes") == 0)
					bShowCache = true;
				else if (sShowCache.CompareTo("no") == 0)
					bShowCache = false;
				else
		  			throw OMErrors.OMcreate(6, this, "display_watch_info");
			}
			

	    	sIdx = OMPage.getOptParam(oReadNM, 53005);
	    	if (sIdx != "")
	    	{
	    		// Convert.ToInt32 throws FormatException for text that is not a number. The chosen
	    		// watch is wrapped in a new one-element ArrayList so that the loop below handles
	    		// both cases the same way.
	    		iWatchIdx = Convert.ToInt32(sIdx);
  				oWatchInfoList = new ArrayList();
  				oWatchInfoList.Add((WatchInfo)(oEngine.getWatchList()[iWatchIdx]));
   			}
   			else 
	    		oWatchInfoList = oEngine.getWatchList();

	    	for (i = 0; i < oWatchInfoList.Count; i++)
	    	{
				oWi = (WatchInfo)oWatchInfoList[i];
	    		oNm = new OMNM();
	    		oDumpString = new StringBuilder();
				// For the second watch in a full listing, the heading is "Watch #1 (", then its
				// hash code and ")", followed by a blank line.
				oDumpString.Append("Watch #" + Convert.ToString(i) + " (" + oWi.GetHashCode() + ")\n\n");
	    		oWi.dump(oDumpString, bDumpWatch, bShowCache);
        		OMPage.appendText(oWriteMsg, oNm, oDumpString.ToString());
   			}
   		}	    
   	}
}
