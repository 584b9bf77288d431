/*
 * Activates one watch, chosen by its position in the engine's watch list. The position is read as
 * an integer from parameter 53005, and a value outside the list throws error 6 before the engine's
 * activateWatch is called.
 */
using System;
using com.prideren.omne.om;
using System.Collections;

namespace com.prideren.omne.ose
{

	public class activate_watch: OmneStreamEnginePage
	{
		public activate_watch(): 
			base()
		{
    		OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_INDEX_FIELD 1 data + \n");
		}
	    
	    public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// activate a watch(see description of watch_info)
	    	//============================================================ 
	    	int iIdx;
	    	
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
	    
	    	iIdx = OMPage.getParamInt(oReadNM, 53005);
	    	IList oWatchList = oEngine.getWatchList();
	    	
			// Valid positions run from 0 to Count-1. With three watches, 2 is accepted while 3 or
			// -1 throws, so the cast below never indexes outside the list.
			if (iIdx < 0 || iIdx >= oWatchList.Count)
  					throw OMErrors.OMcreate(6, this, "activate_watch");

			oEngine.activateWatch((WatchInfo)oWatchList[iIdx]);
   		}
   	}
}
