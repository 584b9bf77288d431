/*
 * Shows the requests returned by getSuspRqs, one numbered entry each. Optional parameter 20001
 * chooses the full dump. Each entry gets a new OMNM that first receives addLine and then the text.
 */
using System;
using com.prideren.omne.om;
using System.Text;
using System.Collections;

namespace com.prideren.omne.ose
{

    public class display_requests_pending_resumption: OmneStreamEnginePage
    {
        public display_requests_pending_resumption():
            base()
        {
        	OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data [MNM_REPORT_TYPE 1 all] [MNM_INDEX_FIELD 1 data]\n");
        }
        
        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
			//============================================================ 
	    	// display requests pending resumption 
	    	//============================================================ 
	    	System.String sOption;
	    	OMNM oNm;
	    	IList oSuspRqs;
	    	StringBuilder oDumpString;
	    	bool  bShowAll = false; 
	    	
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);

	    	sOption = OMPage.getOptParam(oReadNM, 20001);
	    	// An empty value keeps the short form and "all" selects the full dump. Any other value
	    	// throws error 6 before any entry is written.
	    	if (sOption != "")
	    	{
				if (sOption.CompareTo("all") == 0)
					bShowAll = true;
				else
		  			throw OMErrors.OMcreate(6, this, "display_requests_pending_resumption");
			}
			
    		oSuspRqs = oEngine.getSuspRqs();
	    	for (int i = 0; i < oSuspRqs.Count; i++)
	    	{
				OMRequest oRq = (OMRequest)oSuspRqs[i];
	    		oNm = new OMNM();
	    		oDumpString = new StringBuilder();
				// Each entry starts with its list position adjusted to width 8 and then ": ". For
				// example, entry 12 begins with "12" adjusted to eight columns, followed by the
				// request dump.
				oDumpString.Append(OMMisc.OMrightAdjust(Convert.ToString(i), 8));
				oDumpString.Append(": ");
				oRq.OMdump(bShowAll, oDumpString);    			
	        	// addLine is applied to the fresh OMNM before appendText, whereas the other
	        	// display pages append to an untouched OMNM.
	        	OMPage.addLine(oNm);
	        	OMPage.appendText(oWriteMsg, oNm, oDumpString.ToString());
   			}
   		}
   	}
}
