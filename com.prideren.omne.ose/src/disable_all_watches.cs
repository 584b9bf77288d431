/*
 * Disables every watch in the resolved engine's list in order, without checking its current state
 * first.
 */
using System;
using com.prideren.omne.om;
using System.Collections;

namespace com.prideren.omne.ose
{

	public class disable_all_watches: OmneStreamEnginePage
	{
		public disable_all_watches(): 
			base()
		{
		}
	    
	    
	    public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// disable all watches (see description of watch_info)
	    	//============================================================ 
	    	int i; 
	    	WatchInfo oWi;
	    	
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
	    	IList oWatchList = oEngine.getWatchList();
	    	
	    	for (i=0; i < oWatchList.Count; i++)
	    	{
				oWi = (WatchInfo)oWatchList[i];
    			// This calls disable on each WatchInfo directly, while disable_watch goes through
    			// the engine's disableWatch. The two pages reach the WatchInfo by different paths.
    			oWi.disable();
   			}
   		}
   	}
}
