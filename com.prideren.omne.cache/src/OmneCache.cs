using System;
using System.Text;

using OMerrs = com.prideren.omne.om.OMErrors;
using OMExcept= com.prideren.omne.om.OMException;
using OMField= com.prideren.omne.om.OMField;
using OMNM   = com.prideren.omne.om.OMNM;
using OMMsg  = com.prideren.omne.om.OMMessage;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMPage = com.prideren.omne.om.OMPage;
using OMPagEn= com.prideren.omne.om.OMPageEnc;
using OMPrim = com.prideren.omne.om.OMPrimal;
using OMTime = com.prideren.omne.om.OMTime;
using OMverse= com.prideren.omne.om.OMNEVerse;

namespace com.prideren.omne.cache
{
  public class OmneCache : OMPrim
  {
    /// <summary>
    /// Default initial capacity of the hash table when no size is given.
    /// </summary>
    private const           int MAP_SIZE    = 1001;
    public  const        string OMNECACHE_VERSION = "19.12.0.0";

    private System.Collections.IDictionary	PRI_oEntries;
    private                int[]		PRI_aiKeys;
    private                int[]		PRI_aiAddFlds;
    private              string[]		PRI_asKeys;
    private System.Collections.IList	PRI_oChanged;
    private System.Collections.IList	PRI_oRetChanged;
    private               long		PRI_lPermUpdates;
    private               long		PRI_lCurUpdates;
    private             string		PRI_sName;
    private                int	        PRI_iSize;
    private                int		PRI_iNum;
    private           OMverse		PRI_oVerse;
    private           DateTime		PRI_oLastUpdate;
    private               bool		PRI_bUpdated = false;
    /// <summary>
    /// Shared counter across all caches in the process; each new cache takes the next id, starting
    /// at 0.
    /// </summary>
    private static        int               PRI_iCacheNum = 0;

 /***********************************************************************
  *  ****                    public methods                       ****  *
  ***********************************************************************/

    // creates a new data cache based on the given fields as the keys
    public OmneCache
		(
		int[] 		aiKeys
		) : 
		  this(MAP_SIZE,aiKeys)
    {
    }

    // creates a new data cache based on the given fields as the keys,
    // and also uses the size given for the initial hash map
    public OmneCache
		(
		int		iSize		, // size of the initial hash map
		int[]		aiKeys		// the fields to hash
		) 
    {
      //  check the size
      if (iSize <= 0)		throw OMerrs.OMcreate(OMerrs.OM_INVALID_ARG,this,"OmneCache");

      //  check the keys array
      if (aiKeys == null)	throw OMerrs.OMcreate(OMerrs.OM_NULL_ARG,this,"OmneCache");
      for (int i = 0; i < aiKeys.Length; i++)
      {
        // Field ids must lie in 0..65535; anything else is rejected before any state is set.
        if (aiKeys[i] < 0 || aiKeys[i] > 65535)
				throw OMerrs.OMcreate(OMerrs.OM_INVALID_ARG,this,"OmneCache");
      }

      //  set up the keys array
      PRI_aiKeys = new int[aiKeys.Length];
      // Scratch buffer filled by getKey on every lookup; update copies it into a new entry, so
      // getKey must run right before CacheEntry is built.
      PRI_asKeys = new string[aiKeys.Length];
      // Starts empty so addExtraFlds and dump work before addFlds is called.
      PRI_aiAddFlds = new int[0];
      for (int i = 0; i < aiKeys.Length; i++)	PRI_aiKeys[i] = aiKeys[i];

      //  set up the sizes
      PRI_iSize = iSize;

       //  initialize the storage
      PRI_oEntries = new System.Collections.Hashtable(PRI_iSize);
      PRI_oChanged = new System.Collections.ArrayList();
      PRI_oRetChanged = new System.Collections.ArrayList();

      //  get the id; this is needed for backwards compatibility with NoticeNM, which
      //  has no way of distinguishing multiple caches.
      PRI_iNum = PRI_iCacheNum;
      // Not synchronized, so caches built on several threads at once could share an id.
      ++PRI_iCacheNum;

      OMMisc.OMappendVersion("OmneCache",OMNECACHE_VERSION);
    }

    // returns the cache id
    public int id()			{ return PRI_iNum; }

    
    // add fields to the output NM that are not keys but need to be
    // in the output. Generally these will be standard fields that are
    // rarely updated
    public void addFlds		(
				int[] aiAddFlds
				)
    {
      if (aiAddFlds == null)	throw OMerrs.OMcreate(OMerrs.OM_NULL_ARG,this,"OmneCache");
      for (int i = 0; i < aiAddFlds.Length; i++)
      {
        if (aiAddFlds[i] < 0 || aiAddFlds[i] > 65535)
				throw OMerrs.OMcreate(OMerrs.OM_INVALID_ARG,this,"addFlds");
      }
      //  set up the add add flds array
      PRI_aiAddFlds = new int[aiAddFlds.Length];
      // Copies the array so later changes by the caller do not affect the cache; replaces any
      // earlier set rather than adding to it.
      for (int i = 0; i < aiAddFlds.Length; i++)	PRI_aiAddFlds[i] = aiAddFlds[i];
    }

    public void delFlds		()
    {
      PRI_aiAddFlds = new int[0];
    }

    // register with OmneVerse; this will allow Encyclopaedia to show
    // the cache contents, and also to clear it
    //
    // IMPORTANT : the OmneCache object MUST be finalized before OmneVerse
    //             on shutdown, otherwise OmneCache will try to deregister
    //             from a non existent OmneVerse!
    public void register	(
				OMverse oVerse
				)
    {
      // Default name uses the cache id, e.g. the third cache built is stored as
      // "OmneCache_2:OmneCache".
      register(oVerse, "OmneCache_" + PRI_iNum);
    }

    public void register	(
				OMverse oVerse,
				string  sName
				)
    {
      OMPagEn oEnc;
      oEnc = oVerse.OMgetPageEnc("pages_encyclopaedia");
      // addPage and addPackage ignore duplicate errors, so registering several caches adds the
      // pages only once.
      addPage(oEnc,"display_cache_info");
      addPage(oEnc,"display_cache_changed");
      addPage(oEnc,"clear_cache_changed");
      addPackage(oEnc, "com.prideren.omne.cache");
      // Storing under an existing name is left to OMstoreObject; the admin pages look the cache up
      // by this exact key.
      oVerse.OMstoreObject(sName + ":" + "OmneCache",this);
      PRI_oVerse = oVerse;
      PRI_sName  = sName;
    }

    // update the cache based on the data contained in the given NM
    public bool update	(
			OMNM oNm
			)
    {
      CacheEntry	oEntry;     // the particular cache entry
      string		sKey;       // the hash key

      //  is the NM valid?
      if ((sKey = getKey(oNm)) == null)    return false; //  NM is not valid

      //  see if it's a totally new entry or an existing one that needs to be updated
      oEntry = (CacheEntry) PRI_oEntries[sKey];

      // A new entry is made only for a valid key, and before merging so the first update counts as
      // a change.
      if (oEntry == null)
      {
        //  new entry
        oEntry = new CacheEntry(PRI_asKeys);
        // PRI_asKeys still holds the key values from the getKey call above, which the entry
        // copies.
        PRI_oEntries[sKey] = oEntry;
      }

      //  update the cache entry
      if (oEntry.update(oNm))   PRI_oChanged.Add(oEntry); //  an entry has been modified,
						   							  //  keep track of it for retrieval

      PRI_oLastUpdate = DateTime.Now;
      PRI_bUpdated = true; //  this means at least one update has been received
      // Counts every valid update, even ones that changed nothing.
      PRI_lPermUpdates++;
      PRI_lCurUpdates++;

      return true;
    }

	// count of modified keys
	public int changedCount	()
	{
		return( PRI_oChanged.Count );
	}

	// returns all the entries that were changed since the last call
	// to clearChanged(). the returned NMs contain the keys, and the data
	// changed for the entry, plus the extra fields.
	public System.Collections.IList getChanged	()
	{
		
		// The same list object is returned each call and refilled, so a list kept by the caller
		// changes on the next getChanged.
		PRI_oRetChanged.Clear();
		CacheEntry	oEntry;		// the particular cache entry

		for (int i = 0, iN = PRI_oChanged.Count; i < iN; ++i)
		{
			oEntry = (CacheEntry) PRI_oChanged[i];

			// Adds the extra fields only once per retrieval cycle; bAddedExtra is reset by
			// clearChanged.
			addExtraFlds(oEntry);
			
			// Returns the live diff NM, not a copy; it keeps growing with later updates until
			// clearChanged.
			PRI_oRetChanged.Add(oEntry.oCurData);
		}
		
		return PRI_oRetChanged;
	}

    // returns the changed data for the given keys. 
    public OMNM getChanged	(
				string[] asKeys
				)
    {
		string	sKey;    // the hash key

		//  are the keys valid?
		if ((sKey = getKey(asKeys)) == null)    return null; //  keys are not valid

		CacheEntry	oEntry;     // the particular cache entry
		oEntry = (CacheEntry) PRI_oEntries[sKey];
		if (oEntry == null)		return null;

		addExtraFlds(oEntry);
		
		return oEntry.oCurData;
    }

    // to be called after the updates in the list obtained with getChanged()
    // have been processed. will reset the "modified" flag for every cache key.
    public void clearChanged	()
    {
        //  clear the state variables

		CacheEntry		oEntry;     // the particular cache entry

		for (int i = 0, iN = PRI_oChanged.Count; i < iN; ++i)
		{
			oEntry = (CacheEntry) PRI_oChanged[i];
			oEntry.lCurUpdates = 0;
			oEntry.bChanged = false;
			oEntry.bAddedExtra = false;
			// The new diff NM holds only the key fields, so the next retrieval always carries the
			// keys.
			oEntry.oCurData = new OMNM();
			
			for (int j = 0; j < PRI_aiKeys.Length; j++)
			{
				oEntry.oCurData.OMaddData(PRI_aiKeys[j],oEntry.asKeys[j]);
			}
		}

		// Must follow the loop; entries not in this list keep their diff as is.
		PRI_oChanged.Clear();
		PRI_lCurUpdates = 0;
    }

    // same as above but for a particular entry
    public bool clearChanged	(
				string[] asKeys
				)
    {
		string	sKey;    // the hash key

		//  are the keys valid?
		if ((sKey = getKey(asKeys)) == null)    return false; //  keys are not valid

		CacheEntry		oEntry;     // the particular cache entry
		oEntry = (CacheEntry) PRI_oEntries[sKey];
		if (oEntry == null)		return false;

		oEntry.lCurUpdates = 0;
		oEntry.bChanged = false;
		oEntry.bAddedExtra = false;
		PRI_oChanged.Remove(oEntry);
		oEntry.oCurData = new OMNM();
		for (int j = 0; j < PRI_aiKeys.Length; j++)
		{
			oEntry.oCurData.OMaddData(PRI_aiKeys[j],oEntry.asKeys[j]);
		}
	
		return true;
    }
	
	// returns the key fields of this cache
	public int[] getKeys	()
	{
		int[] aiRet;
		aiRet = new int[PRI_aiKeys.Length];
		for (int i = 0; i < aiRet.Length; i++)
		{
			aiRet[i] = PRI_aiKeys[i];
		}
		return( aiRet );
	}

	// return a string representation
	public override string ToString	()
	{
		OMNM	oNm = new OMNM();
		StringBuilder	oBuf = new StringBuilder();

		oBuf.Append("OmneCache[");
		for (int i = 0; i < PRI_aiKeys.Length; i++)
		{
			oBuf.Append(PRI_aiKeys[i]);
			if (i < PRI_aiKeys.Length - 1)	oBuf.Append(", ");
		}
		oBuf.Append("] (");
		oBuf.Append(PRI_oEntries.Count + " keys, ");
		oBuf.Append(PRI_oChanged.Count + " modified");
		oBuf.Append(", nm impl. ");
		// A throwaway NM is built only to report which NM implementation is in use.
		oBuf.Append(oNm.impl());

		oBuf.Append(")");

		return( oBuf.ToString() );
	}
	
	// dump all the data in the cache
	public void dump		(
				StringBuilder oBuf
				)
	{
	    System.Collections.IDictionaryEnumerator oEnum;
	    oBuf.Append("\n                          <OmneCache " + OMNECACHE_VERSION + ">\n");
  
	    //  header
	    oBuf.Append("\n                  Key fields : ");
	    for (int i = 0; i < PRI_aiKeys.Length; i++)
	      oBuf.Append(PRI_aiKeys[i] + " ");
	    oBuf.Append("\n               Fields to add : ");
	    for (int i = 0; i < PRI_aiAddFlds.Length; i++)
	      oBuf.Append(PRI_aiAddFlds[i] + " ");
	    oBuf.Append("\n                  Total keys : " + PRI_oEntries.Count);
	    oBuf.Append("\n               Modified keys : " + PRI_oChanged.Count);
			oBuf.Append("\n              Global updates : " + PRI_lPermUpdates);
	    oBuf.Append("\n                    Map size : " + PRI_iSize);
	    oBuf.Append("\n                    Cache Id : " + PRI_iNum);
	    oBuf.Append("\nUpdates since last retrieval : " + PRI_lCurUpdates);
	    oBuf.Append("\n            Last update time : ");
	    // The time is printed only after the first update, since PRI_oLastUpdate is unset before
	    // that.
	    if (PRI_bUpdated)		oBuf.Append(OMMisc.OMgetFmtTime(PRI_oLastUpdate,OMTime.OM_HOURMINSEC));
	    oBuf.Append("\n\n");
  
			// dump the updated list
			if (PRI_oChanged.Count > 0)
			{
				oBuf.Append("             <Keys modified since list retrieval>");
			  oBuf.Append("\n\n");
			}
			for (int i = 0, iN=PRI_oChanged.Count; i < iN; ++i)
			{
				for (int j = 0; j < PRI_aiKeys.Length; j++)
				  oBuf.Append(((CacheEntry) PRI_oChanged[i]).asKeys[j] + " ");
				oBuf.Append("\n");
			}
			oBuf.Append("\n");
  
			// dump the entire cache
			if (PRI_oEntries.Count > 0)
			{
				oBuf.Append("                        <Cache contents>");
			  oBuf.Append("\n\n");
			}
			
			oEnum = PRI_oEntries.GetEnumerator();
			while (oEnum.MoveNext())
			{
				// Appends each entry through CacheEntry.ToString; order follows the hash table and
				// is not stable.
				oBuf.Append(oEnum.Entry.Value);
			}
	}

/***********************************************************************
 *  ****                    "private" methods                    ****  *
 ***********************************************************************/
    private void addExtraFlds	(
				CacheEntry	oEntry
				)
    {
		// Guards against copying the extra fields again within the same retrieval cycle.
		if (oEntry.bAddedExtra)		return;

		int			iFld;
		string		sVal;
		
		for (int i = 0, iN = PRI_aiAddFlds.Length; i < iN; ++i)
		{
			iFld = PRI_aiAddFlds[i];
			// Only copies a field the diff does not already have, so a fresh value in the diff is
			// never overwritten by the stored one.
			if (oEntry.oPermData.OMgetFieldCount(iFld) > 0 &&
				oEntry.oCurData.OMgetFieldCount(iFld) == 0)
			{
				sVal = oEntry.oPermData.OMgetDataString(iFld,0);
				// An empty stored value is passed on as a field with no data instead of an empty
				// string.
				if (OMPage.empty(sVal))		oEntry.oCurData.OMaddField(iFld);
				else			oEntry.oCurData.OMaddData(iFld,sVal);
			}
		}
		
		oEntry.bAddedExtra = true;
    }

	// create a hash key using the keys in the given NM
    private string getKey	(
				OMNM oNm
				)
    {
		int		iKey;
		StringBuilder	oBuf = new StringBuilder(256);

		for (int i = 0; i < PRI_aiKeys.Length; i++)
		{
			iKey = PRI_aiKeys[i];
			//  make sure the NM has all the keys
			if (oNm.OMgetFieldCount(iKey) == 0)   return null;
			// Only the first occurrence of each key field is used; the values are left in
			// PRI_asKeys for update.
			PRI_asKeys[i] = oNm.OMgetDataString(iKey,0);
			int iKeyLen = PRI_asKeys[i].Length;
			// Each part is prefixed with its length so parts cannot run together, e.g. keys
			// "ab","c" give "2ab1c" while "a","bc" give "1a2bc".
			oBuf.Append(Convert.ToString(iKeyLen));
			oBuf.Append(PRI_asKeys[i]);
		}

		return( oBuf.ToString() );
    }
	
	// create a hash key using the given keys
    private string getKey	(
				string[] asKeys
				)
    {
		StringBuilder	oBuf = new StringBuilder(256);

		// Rejects a wrong key count; a null array or null element is not checked here.
		if (asKeys.Length != PRI_aiKeys.Length)		return null;
		
		for (int i = 0; i < PRI_aiKeys.Length; i++)
		{
			PRI_asKeys[i] = asKeys[i];
			int iKeyLen   = PRI_asKeys[i].Length;
			oBuf.Append(Convert.ToString(iKeyLen));
			oBuf.Append(PRI_asKeys[i]);
		}
		
		return( oBuf.ToString() );
    }

	/***********************************************************************
	 *  ****                    finalization                         ****  *
	 ***********************************************************************/
	protected internal virtual void Finalizer()
	{
		// Only removes the object if register ran; PRI_oVerse must still be usable at this point.
		if (PRI_sName != null)	PRI_oVerse.OMremoveObject( PRI_sName + ":" + "OmneCache" );
    }

	/***********************************************************************
	 *  ****                    private methods                      ****  *
	 ***********************************************************************/
	private void addPage			(
						 OMPagEn	oEnc	,
						 string		sPage
						 )
	{
		try { 
			oEnc.OMaddPageRef(sPage); 
		}
		catch(OMExcept e) {
			// A duplicate is expected when several caches register; any other error is passed on.
			if (e.OMgetLastError() != OMerrs.OM_DUP_ARG)    throw e;
		}
	}

	private void addPackage			(
					 OMPagEn	oEnc	,
					 string		sPackage
					 )
	{
		try { 
			oEnc.OMaddPackage(sPackage); 
		}
		catch(OMExcept e) {
			if (e.OMgetLastError() != OMerrs.OM_DUP_ARG)    throw e;
		}
	}
  }

  /// <summary>
  /// One cached record: the full data since start and the diff since the last retrieval.
  /// </summary>
  class CacheEntry
  {
    internal            string[]	asKeys;			// the keys that belong to this entry
    internal            OMNM	oPermData;      // all the data we have for this entry since start
    internal            OMNM	oCurData;       // the data since last retrieval
    internal              long	lPermUpdates;   // total updates to this entry
    internal              long	lCurUpdates;    // updates since last retrieval
    internal              bool	bChanged;       // changed since last retrieval?
    internal              bool	bAddedExtra;	// have the "extra" fields been added to "curData"?
    internal          DateTime	oLastUpdate;    // time last update to this entry was received

    // create a cache entry
    internal CacheEntry		(
				 string[]	asKeysIn
				 )
    {
      //  keys
      asKeys = new string[asKeysIn.Length];
      // Copies the keys, since the passed array is the scratch buffer that the next getKey
      // overwrites.
      for (int i = 0, iN = asKeys.Length; i < iN; ++i)		asKeys[i] = asKeysIn[i];

      oPermData = new OMNM();
      oCurData = new OMNM();
    }

    //  actually update the data that's hidden behind this cache entry; return true
    //  if the entry has been modified
    internal bool update	(
				 OMNM oNm
				 )
    {
      bool		bEntryModified; //  was the entry modified by this update?
      bool		bRet = false;     //  did the entry change?

      // Merges into the full data and the diff in one pass, so both stay aligned by field
      // occurrence.
      bEntryModified = merge(oNm,oPermData,oCurData);
      lPermUpdates++;
      lCurUpdates++;

      //  see if this is the first modification since the last retrieval
      //  (thus it needs to be put out in the next retrieval list)
      if (!bChanged && bEntryModified)
      {
        bChanged = true;
        bRet = true;
      }

      oLastUpdate = DateTime.Now;

      return( bRet );
    }

    //  merge the data from the given NM into the two caches, "main" which
    //  is the cache that stores all the permanent data, and "diff" which
    //  stores the diff between the last retrieval and now (and is returned to
    //  the user)
    internal bool merge	(
			 OMNM oNewNm,
			 OMNM oCacheNm,
			 OMNM oDiffNm
			 )
    {
      OMField		oField;		// the update data

      System.Collections.IList	oFieldList;
      int				iFieldCount;
      int				iFld;
      int				iCacheCount;
      int				iDiffCount;
      int				iNumFlds;
      int				iMoveUp;
      int				iMoveDown;
      bool				bModified = false;

      oFieldList = oNewNm.OMgetFieldList();
      iFieldCount = oFieldList.Count;
      for (int i = 0; i < iFieldCount; ++i)
      {
        iFld = Convert.ToInt32(oFieldList[i]);
        //  get the number of flds that this one has in the cache
        iCacheCount = oCacheNm.OMgetFieldCount(iFld);
        //  get the number of fields in the new data
        iNumFlds    = oNewNm.OMgetFieldCount(iFld);
        //  get the number of fields that is being reported as already changed
        iDiffCount  = oDiffNm.OMgetFieldCount(iFld);

        // see how many flds are going to be moved up, and how many will be added
        if      (iNumFlds < iCacheCount)  iMoveUp = iNumFlds;
        else                              iMoveUp = iCacheCount;
        // Occurrences beyond those already stored are appended, e.g. 3 new values over 1 stored
        // gives 1 compare and 2 appends.
        iMoveDown = iNumFlds - iMoveUp;

        // Occurrences are compared by position; a shorter update never removes stored occurrences.
        for (int k = 0; k < iMoveUp; k++)
        {
          //  get the data out of the new NM
          oField = oNewNm.OMgetData(iFld,k);
          //  put it in the cache if it's a new value
          if (!oCacheNm.OMgetData(iFld,k).Equals(oField))
          {
            //  modify the cache
            oCacheNm.OMreplaceData(iFld,k,oField);
            //  modify the diff NM as needed
            if (iDiffCount >= (k + 1))  //  there are already fields for this data in the diff,
						//  and they just need to be replaced
            {
              oDiffNm.OMreplaceData(iFld,k,oField);
            }
            else  //  need to add a field in the diff
            {
              oDiffNm.OMaddData(oField);
            }
            bModified = true;
          }
        }

        // add the remaining data at the end
        for (int k = 0; k < iMoveDown; k++)
        {
          // Appended occurrences always count as a change, even when the value equals nothing
          // before.
          bModified = true;
          //  get the data out of the new NM
          oField = oNewNm.OMgetData(iFld,k + iMoveUp);
          oCacheNm.OMaddData(oField);
          //  add it to the diff NM
          oDiffNm.OMaddData(oField);
        }
      }

      return( bModified );
    }

    //  dump ourselves
    public override string ToString()
    {
      StringBuilder	oBuf = new StringBuilder();

      oBuf.Append("\n                         Keys : ");
      for (int i = 0, iN = asKeys.Length; i < iN; ++i)
      {
        oBuf.Append(asKeys[i]);
        oBuf.Append(" ");
      }
      oBuf.Append("\n");
  
      oBuf.Append("               Global updates : " + lPermUpdates + "\n");
      oBuf.Append(" Updates since last retrieval : " + lCurUpdates  + "\n");
      oBuf.Append("Modified since last retrieval : " + bChanged     + "\n");
      oBuf.Append("             Last update time : " + OMMisc.OMgetFmtTime(oLastUpdate,OMTime.OM_HOURMINSEC) + "\n");
      try
      {
        oBuf.Append("                 Global data : ");
        oPermData.OMdump(oBuf);
        oBuf.Append("   Data since last retrieval : ");
        oCurData.OMdump(oBuf);
      }
      catch(OMExcept e)
      {
        oBuf.Append(e);
      }
  
      return( oBuf.ToString() );
    }
  }
}
