/*
 * Leaves quiet mode on the engine returned by OseStdPage's parameterless getEngine. It clears
 * PRO_bQuietMode and, when a command callback is set, notifies that callback with code 2.
 */
using System;

namespace com.prideren.omne.ose
{

	public class disable_quiet_mode: OseStdPage
	{
		public disable_quiet_mode(): 
			base()
		{
		}
	   
	    public override void OMrunPage(om.OMNEVerse oVerse, System.String sDeviceName, om.OMNM oReadNM, om.OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// leave quiet mode 
	    	//============================================================ 
	    	OmneStreamEngine oEngine = getEngine();
	    	oEngine.PRO_bQuietMode = false;
	    	if (oEngine.PRO_oCmdCb != null)
	    	{
	    		// Any exception from the callback is swallowed, so quiet mode stays cleared and
	    		// the page still succeeds if notification fails.
	    		try
	    		{
	    			oEngine.PRO_oCmdCb.notify(2, null);
	    		}
	    		catch(System.Exception)
	    		{
	    		}
	    	}
   		}	    
   	}
}
