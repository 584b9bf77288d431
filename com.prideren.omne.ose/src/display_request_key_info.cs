/*
 * Lists the entries of the engine's getRqInfoList, which is a different list from the getRqList
 * shown by display_request_info. Each RqInfo is dumped into its own StringBuilder and appended as
 * a separate text, and the page takes no options.
 */
using System;
using com.prideren.omne.om;
using System.Text;
using System.Collections;

namespace com.prideren.omne.ose
{

    public class display_request_key_info: OmneStreamEnginePage
    {
        public display_request_key_info():
            base()
        {
        }
        
        public override void OMrunPage(OMNEVerse oVerse, System.String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, System.String sLang)
        {
			//============================================================ 
	    	// display the request key 
	    	//============================================================ 
	    	int i;
	    	OMNM oNm;
	    	IList oReqInfoList;
	        StringBuilder oDumpString;
	        
	    	OmneStreamEngine oEngine = getEngine(oVerse, oReadNM);
    	
			oReqInfoList = oEngine.getRqInfoList();
			
    		for (i = 0; i < oReqInfoList.Count; i++)
    		{
				// The cast requires every entry to be an RqInfo; an empty list writes nothing.
				RqInfo  oRq = (RqInfo)oReqInfoList[i];
	    		oNm = new OMNM();
	    		oDumpString = new StringBuilder();
	    		oRq.OMdump(oDumpString);
        		OMPage.appendText(oWriteMsg, oNm, oDumpString.ToString());
 			}
   		}	    
   	}
}
