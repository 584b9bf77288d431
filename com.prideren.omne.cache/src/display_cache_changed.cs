/*
 * Page that reports what a registered cache has gathered since its last clear. It finds the
 * OmneCache stored under the requested name plus ":OmneCache", dumps each NM from getChanged into
 * one text buffer, and appends that buffer to the reply as a single MNM_TEXT field.
 */
using System;
using System.Text;

using OMerrs = com.prideren.omne.om.OMErrors;
using OMExcept= com.prideren.omne.om.OMException;
using OMMsg  = com.prideren.omne.om.OMMessage;
using OMNM   = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;
using OMverse= com.prideren.omne.om.OMNEVerse;

namespace com.prideren.omne.cache
{
  public class display_cache_changed : OMPage
  {
    public display_cache_changed() : base()
    {
      PRO_sCategory = "OmneCache";
    }

    public override void OMrunPage		(
						 OMverse oVerse		,
						 string	 sDeviceName	,
						 OMNM	 oReadNM	,
						 OMMsg	 oWriteMsg	,
						 string	 sLang
						 )
    {
      OMNM		oRetNM;
      string		sCache;

      object		oObj;
      OmneCache		oCache;
      StringBuilder	oBuf;

      //  the name of the cache to look for
      sCache = OMPage.getParam(oReadNM,23002);
      oObj = oVerse.OMfetchObject(sCache + ":" + "OmneCache");
      oRetNM = new OMNM();
      oBuf = new StringBuilder();
      if (oObj == null)   throw OMerrs.OMcreate(OMerrs.OM_OBJ_NOT_CREATED,this,"display_cache_info");
      try 		{ oCache = (OmneCache) oObj; }
      catch(InvalidCastException) 
			{ throw OMerrs.OMcreate(OMerrs.OM_INVALID_ARG,this,"display_cache_info"); }
      // getChanged first copies the configured extra fields from each entry's permanent data into
      // its current data. It returns the cache's own reused list, which the next getChanged call
      // refills. Reading the list does not reset the changed state; only clearChanged does.
      System.Collections.IList oChanged = oCache.getChanged();
      for (int i = 0; i < oChanged.Count; i++)
      {
        ((OMNM) oChanged[i]).OMdump(oBuf);
      }
      oRetNM.OMaddData(com.prideren.omne.om.OMFieldIds.MNM_TEXT,oBuf.ToString());
      oWriteMsg.OMappendMsg(oRetNM.OMwriteMsg());
    }
  }
}
