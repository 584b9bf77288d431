/*
 * Activates each watch of the resolved engine that is not yet activated. It walks the engine's
 * watch list in order and hands each inactive WatchInfo to the engine's activateWatch.
 */
using System;
using com.prideren.omne.om;
using System.Collections;

namespace com.prideren.omne.ose
{

	public class activate_all_watches: OmneStreamEnginePage
	{
		public activate_all_watches(): 
			base()
		{
		}
	    
	    public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// activate all watches (see description of watch_info)
	    	//============================================================ 
	    	int i;
	    	WatchInfo oWi;
	    	
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
	    	IList oWatchList = oEngine.getWatchList();
	    	
	    	for (i=0; i<oWatchList.Count; i++)
	    	{
				oWi = (WatchInfo)oWatchList[i];
				// Activated watches are skipped, so running the page a second time calls
				// activateWatch only for watches that are still inactive.
				if (!oWi.isActivated())
    				oEngine.activateWatch(oWi);
   			}
   		}
   	}
}
