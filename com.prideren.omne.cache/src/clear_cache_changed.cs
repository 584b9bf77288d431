/*
 * Page that resets the changed list of a registered cache. It reads the cache name from the
 * request, finds the object that OmneCache.register stored under that name plus ":OmneCache", and
 * calls clearChanged on it.
 */
using System;

using OMerrs = com.prideren.omne.om.OMErrors;
using OMExcept= com.prideren.omne.om.OMException;
using OMMsg  = com.prideren.omne.om.OMMessage;
using OMNM   = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;
using OMverse= com.prideren.omne.om.OMNEVerse;

namespace com.prideren.omne.cache
{
  public class clear_cache_changed : OMPage
  {
    public clear_cache_changed() : base()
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
      string		sCache;

      object		oObj;
      OmneCache		oCache;

      //  the name of the cache to look for
      sCache = OMPage.getParam(oReadNM,23002);
      oObj = oVerse.OMfetchObject(sCache + ":" + "OmneCache");
      // If no object is stored under that name, OM_OBJ_NOT_CREATED is raised. If the object is not
      // an OmneCache, OM_INVALID_ARG is raised.
      if (oObj == null)   throw OMerrs.OMcreate(OMerrs.OM_OBJ_NOT_CREATED,this,"clear_cache_changed");
      try 		{ oCache = (OmneCache) oObj; }
      catch(InvalidCastException) 
			{ throw OMerrs.OMcreate(OMerrs.OM_INVALID_ARG,this,"clear_cache_changed"); }
      // Each changed entry's current data is rebuilt with only its key fields. The changed list is
      // then emptied, and nothing is written to oWriteMsg.
      oCache.clearChanged();
    }
  }
}
