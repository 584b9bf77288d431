/*
 * Lists the requests returned by the engine's getRqList, one appended text per OMRequest. Optional
 * parameter 20001 sets the detail level passed to each request's OMdump.
 */
using System;
using com.prideren.omne.om;
using System.Text;
using System.Collections;

namespace com.prideren.omne.ose
{

    public class display_request_info: OmneStreamEnginePage
    {
        public display_request_info():
            base()
        {
        }
        
        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
			//============================================================ 
	    	// display request info 
	    	//============================================================ 
	    	System.String sOption;
	    	int i;
	    	OMNM oNm;
	    	IList oReqInfoList;
	        bool bDumpRequest = false;
	        StringBuilder oDumpString;
	        
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
	    	
	    	sOption = OMPage.getOptParam(oReadNM, 20001);
	    	// An empty option keeps the short dump and "all" passes true to OMdump. Any other
	    	// value throws error 6 before anything is written.
	    	if (sOption != "")
	    	{
				if (sOption.CompareTo("all") == 0)
					bDumpRequest = true;
				else
		  			throw OMErrors.OMcreate(6, this, "display_request_info");
			}
    
			oReqInfoList = oEngine.getRqList();
			
    		for (i = 0; i < oReqInfoList.Count; i++)
    		{
				// Each element is cast to OMRequest, so the list must hold only OMRequest objects.
				OMRequest oRq = (OMRequest)oReqInfoList[i];
	    		oNm = new OMNM();
	    		oDumpString = new StringBuilder();
	    		oRq.OMdump(bDumpRequest, oDumpString);
        		OMPage.appendText(oWriteMsg, oNm, oDumpString.ToString());
 			}
   		}	    
   	}
}
