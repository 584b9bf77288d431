/*
 * Switches the resolved engine's automatic resumption off through autoResumption(false) and writes
 * no output.
 */
using System;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{

	public class disable_auto_resumption: OmneStreamEnginePage
	{
		public disable_auto_resumption(): 
			base()
		{
		}
	    

	    public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// disable auto resumption 
	    	//============================================================ 
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);

	    	// Nothing is returned or checked here, so the page succeeds unless getEngine or this
	    	// call throws.
	    	oEngine.autoResumption(false);
   		}	    
   	}
}
