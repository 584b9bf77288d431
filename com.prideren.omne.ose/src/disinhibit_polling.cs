/*
 * Resolves the engine from the request and calls its disinhibitPolling, writing no output. The
 * display_streamengine_info page shows pollingInhibited as "Polling inhibited".
 */
using System;

namespace com.prideren.omne.ose
{

	public class disinhibit_polling: OmneStreamEnginePage
	{
		public disinhibit_polling(): 
			base()
		{
		}
	    
	    public override void OMrunPage(om.OMNEVerse oVerse, System.String sDeviceName, om.OMNM oReadNM, om.OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// disinhibit polling 
	    	//============================================================ 
	    	getEngine(oVerse, oReadNM).disinhibitPolling();
   		}	    
   	}
}
