/*
 * Builds a fixed-layout status report for an OmneStreamEngine. The report covers its state,
 * channel state, settings, and its watch, request, filter and registration counters. OMrunPage
 * either reports the engine named by parameter 23001 or, when that parameter is empty, walks the
 * verse's object store and reports each entry whose key ends with ":OmneStreamEngine". The display
 * method does all the formatting and appends one text block per engine to the reply.
 */
using System;
using System.Collections;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class display_streamengine_info: OmneStreamEnginePage
	{
		public display_streamengine_info(): 
			base()
		{
		}
	    
	    /// <summary>
	    /// Appends one text block for a single engine. Every label is padded so it ends at the same
	    /// column, which lines up the " : " separators.
	    /// </summary>
	    private void display(OMMessage oWriteMsg, OmneStreamEngine oEngine)
	    {
	    	OMNM           msg = new OMNM();
        	StringBuilder  oDumpString = new StringBuilder();
			String         sWork;
			
	        // The state comes from two flags. Neither started nor stopped gives "initialized",
	        // started but not stopped gives "running", and stopped gives "stopped" whatever
	        // started returns.
	        if (!oEngine.started()  &&  !oEngine.stopped())
 	            sWork = "initialized";
	        else if (oEngine.started()  &&  !oEngine.stopped())
	            sWork = "running";
	        else if (oEngine.stopped())
	            sWork = "stopped";
	        else
	            sWork = "unknown";

			String    sOseState = sWork;

		    // Connection status codes map 1 to "open", 2 to "closed" and 3 to "in recovery"; any
		    // other value prints "unknown".
		    switch (oEngine.getConnectionStatus())
		    {
		        case 1:
		            sWork = "open";
		            break;
		        case 3:
		            sWork = "in recovery";
		            break;
		        case 2:
		            sWork = "closed";
		            break;
		        default:
		            sWork = "unknown";
		            break;
		    }
			String    sChanState = sWork;
			
	        oDumpString.Append("                   Name : " + oEngine.PRO_sName + "\n");
	        oDumpString.Append("                 Device : " + oEngine.PRO_sDevice + "\n");
	        oDumpString.Append("     StreamEngine State : " + sOseState + "\n");
	        oDumpString.Append("          Channel State : " + sChanState + "\n");
	        oDumpString.Append("            Environment : " + oEngine.PRO_sEnvKey + "\n");

        	if (oEngine.PRO_bAutoResume)
            	oDumpString.Append("   Auto resume requests : yes" + "\n");
        	else
            	oDumpString.Append("   Auto resume requests : no" + "\n");
        	if (oEngine.inQuietMode())
            	oDumpString.Append("             Quiet Mode : enabled" + "\n");
        	else
            	oDumpString.Append("             Quiet Mode : disabled" + "\n");
        	if (oEngine.pollingInhibited())
            	oDumpString.Append("      Polling inhibited : true" + "\n");
        	else
            	oDumpString.Append("      Polling inhibited : false" + "\n");
        	// A null hot spare group prints the label with no value after the colon.
        	if (oEngine.PRO_sHotSpareGrp == null)
        		oDumpString.Append("        Hot Spare Group :" + "\n");
        	else
			    oDumpString.Append("        Hot Spare Group : " + oEngine.PRO_sHotSpareGrp + "\n");
            
            oDumpString.Append("\n");
            
            // Each counter is passed with width 12 to OMrightAdjust, so the numbers fall in one
            // column beneath the separators.
            sWork = Convert.ToString(oEngine.PRO_lWatchesAdded);
            oDumpString.Append("          Watches Added : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            sWork = Convert.ToString(oEngine.PRO_lWatchesRemoved);
            oDumpString.Append("        Watches Removed : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            // Current watches and current requests are read from the counts of PRO_oWatches and
            // PRO_oOtherRqs, not derived from the added and removed figures.
            sWork = Convert.ToString(oEngine.PRO_oWatches.Count );
            oDumpString.Append("        Current Watches : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            sWork = Convert.ToString(oEngine.PRO_iPolledWatchCount);
            oDumpString.Append("         Polled Watches : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            oDumpString.Append("\n");
            
            sWork = Convert.ToString(oEngine.PRO_lRequestsAdded);
            oDumpString.Append("         Requests Added : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");

            sWork = Convert.ToString(oEngine.PRO_lRequestsRemoved);
            oDumpString.Append("       Requests Removed : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            sWork = Convert.ToString(oEngine.PRO_oOtherRqs.Count);
            oDumpString.Append("       Current Requests : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            oDumpString.Append("\n");
            
            sWork = Convert.ToString(oEngine.PRO_lFiltersAdded);
            oDumpString.Append("          Filters Added : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            sWork = Convert.ToString(oEngine.PRO_lFiltersRemoved);
            oDumpString.Append("        Filters Removed : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            // Current filters is derived from the totals rather than counted: with 10 added and 3
            // removed it shows 7.
            sWork = Convert.ToString(oEngine.PRO_lFiltersAdded - oEngine.PRO_lFiltersRemoved);
            oDumpString.Append("        Current Filters : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            oDumpString.Append("\n");
            
            sWork = Convert.ToString(oEngine.PRO_lSvcsRegistered);
            oDumpString.Append("    Requests Registered : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            sWork = Convert.ToString(oEngine.PRO_lSvcsUnregistered);
            oDumpString.Append("  Requests Unregistered : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");
            
            oDumpString.Append("\n");

			sWork = Convert.ToString(oEngine.PRO_iTraceLevel);
            oDumpString.Append("            Trace level : " + OMMisc.OMrightAdjust(sWork, 12) + "\n");

        	OMPage.appendText(oWriteMsg, msg, oDumpString.ToString());
	    }
	    

	    public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
	    {
			//============================================================ 
	    	// display information about the StreamEngines 
	    	//============================================================ 
	        System.Collections.IDictionaryEnumerator oOseEnum = null;

	        // With no name in parameter 23001, every engine in the object store is reported and
	        // the method returns without calling getEngine.
	        if (OMPage.empty(OMPage.getOptParam(oReadNM, 23001)))
	        {
	            string sName;
	            oOseEnum = (IDictionaryEnumerator)oVerse.OMgetObjectStore().Values.GetEnumerator();
	            while(oOseEnum.MoveNext())
	            {
                    sName = (string)oOseEnum.Entry.Key;
	                // Only keys ending in ":OmneStreamEngine" are treated as engines, so other
	                // stored objects are skipped; each matching value is cast to OmneStreamEngine.
	                if( sName.EndsWith(":OmneStreamEngine") )
	                {
	                    display( oWriteMsg, (OmneStreamEngine) oOseEnum.Entry.Value);	    
	                }
	            }
	            return;
	        }
	        
	        // When a name is given, getEngine resolves the single engine to report.
	        display(oWriteMsg, getEngine(oVerse, oReadNM));
   		}
   	}
}
