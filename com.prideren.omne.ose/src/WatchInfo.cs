using System;
using System.Text;
using System.Collections;
namespace com.prideren.omne.ose
{
	/// <summary>Provides information describing an application interest</summary>
	public class WatchInfo:com.prideren.omne.om.OMPrimal
	{
		/// <summary>Watch image</summary>
		public const int WATCH_IMAGE = 1;
		/// <summary>Watch updates</summary>
		public const int WATCH_UPDATES = 2;
		/// <summary>Watch both image and updates</summary>
		public const int WATCH_IMAGE_AND_UPDATES = 3;
		//-------
		//Software Engine
		//-------
		/// <summary>Engine instance</summary>
		protected internal OmneStreamEngine PRO_oEngine = null;
		/// <summary>Multiplexer</summary>
		protected internal com.prideren.omne.cache.OmneCache PRO_oCache = null;
		/// <summary>Request information</summary>
		protected internal RqInfo PRO_oRqInfo = null;
		//-------
		//Compound keys (array) list
		//-------
		/// <summary>Compound keys list</summary>
		protected internal IList PRO_oKeysList = null;
		//-------
		//Subscription list
		//-------
		/// <summary>Subscription filter list</summary>
		protected internal IList PRO_oFldsList = null;
		//-------
		//Queued image callback data list (messages)
		//-------
		/// <summary>Queued image callback data list (messages)</summary>
		protected internal IList PRO_oPendingImages = null;
		//-------
		//Object(s) associated with this object
		//-------
		/// <summary>Notification callbacks</summary>
		protected internal WatchCb PRO_oNotify = null;
		/// <summary>Watch specific context</summary>
		protected internal System.Object PRO_oContext = null;
		/// <summary>Watch type</summary>
		protected internal int PRO_iType = 0;
		//---------------
		//Ose specific
		//---------------
		/// <summary>RqInfo.request[Id] is invoked</summary>
		protected internal com.prideren.omne.om.OMRequest PRO_oRequest = null;
		//last processed (by watch) update
		/// <summary>Last processed (by info) update sequence number</summary>
		protected internal long PRO_lLastProcSeqNum;
		//Watch has time(d|r)out
		/// <summary>Watch has time(d|r)out</summary>
		protected internal bool PRO_bTimeOut;
		//Flash (indicator) notification state
		/// <summary>Flash (indicator) enabled state</summary>
		protected internal bool PRO_bNotifyFlash;
		/// <summary>Flash (indicator) state</summary>
		protected internal bool PRO_bFlashState;
		// tacit subscription
		/// <summary>Tacit subscription state</summary>
		protected internal bool PRO_bTacit;
		//(sys.date long in seconds)
		/// <summary>Last received message</summary>
		protected internal long PRO_lLastMsg;
		//watch timer
		/// <summary>Watch timeout timer (in seconds)</summary>
		protected internal long PRO_lTimeOut;
		//Interval betweeen clock drops
		/// <summary>flash clock drop interval (in seconds)</summary>
		protected internal long PRO_lFlashInterval;
		//Engine clock
		/// <summary>Flash interval clock</summary>
		protected internal Flasher PRO_oFlasher = null;
		//-----
		//Watch state
		//-----
		/// <summary>Watch state (enabled|disabled)</summary>
		protected internal bool PRO_bEnabled;
		// flags whether a update request must be issued
		protected internal bool PRO_bActivated;
		/// <summary>Watch deleted (to be destroyed) state</summary>
		protected internal bool PRO_bDeleted;
		//=======
		//update request
		//=======
		/// <summary>Update request</summary>
		protected internal string PRO_sUpdateRq = null;
		/// <summary>Update request cancelation</summary>
		protected internal string PRO_sUpdateCancelRq = null;
		//Image initialization information
		/// <summary>Image initialization keys</summary>
		protected internal string[] PRO_asKeys = null;
		/// <summary>Number of attached filters</summary>
		protected internal int PRO_iFilters = 0;
		//--------
		//Publication mode (polled or asynchronous)
		//--------
		/// <summary>Polled (delayed) callback notification</summary>
		protected internal bool PRO_bPolled;
		//--------
		//CUrrent polled notification message block
		//--------
		/// <summary>Polled notification name-model (OMMessage assembler)</summary>
		protected internal com.prideren.omne.om.OMNM PRO_oCurNm;
		//--------
		//Counters
		//-------------
		//--> delivered updates
		/// <summary>Updates delivered</summary>
		protected internal long PRO_lUpdates;
		//--> delivered images
		/// <summary>Images delivered</summary>
		protected internal long PRO_lImages;
		//--> total merged messages
		/// <summary>Updates merged</summary>
		protected internal long PRO_lMergedUpdates;
		//--> pending merged messages (current)
		/// <summary>Updates merged this clock tick in polled mode</summary>
		protected internal long PRO_lCurMerged;
		//--> total callback fired (total = lImages + lUpdates + lMergedUpdates + lCurMerged)
		/// <summary>Callback invoked</summary>
		protected internal long PRO_lCallbackFired;
		//--> total ignored events
		/// <summary>Ignored events (callback not invoked)</summary>
		protected internal long PRO_lIgnored;
		//---------
		//Multiple compound key processing
		//---------
		protected internal int PRO_iFindMark;
		/// <summary>Subscribe all command payload</summary>
		protected internal bool PRO_bSubAll;
		//-------------------- the constructor --------------------------------------
		/// <summary>Main constructor</summary>
		/// <param name="lFlashInterval">Flash interval</param>
		/// <param name="lTimeOut">Time-out interval</param>
		/// <param name="bNotifyFlash">Has flash notifications been enabled</param>
		/// <param name="bEnabled">Watch enabled/disabled</param>
		/// <param name="bActivated">Watch activated</param>
		/// <param name="bPolled">Polled notification</param>
		/// <param name="oNotify">External callback object</param>
		/// <param name="sUpdateRq">updates request</param>
		/// <param name="oContext">Context object or null</param>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="oRqInfo">RqInfo object</param>
		/// <param name="bTimeOut">Has time-out notification been enabled</param>
		/// <param name="asKeys">Table key</param>
		/// <param name="sUpdateCancelRq">updates cancel request</param>
		/// <param name="iType">Type of watch</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.11</since>
		protected internal WatchInfo(OmneStreamEngine oEngine, RqInfo oRqInfo, System.String[] asKeys, int iType, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bTimeOut, long lTimeOut, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated, bool bPolled)
		{
			//Validate parameters here and throw exception if needed ...
			if (bNotifyFlash && lFlashInterval <= 0)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
			if (bTimeOut && lTimeOut <= 0)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
			if (oRqInfo == null || asKeys == null || oNotify == null || sUpdateRq == null || sUpdateCancelRq == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "WatchInfo");
			// Every key must be non-empty, because an empty payload would turn the key into a
			// subscription by id code when requests are built.
			for (int i = 0; i < asKeys.Length; ++i)
			{
				if (asKeys[i] == null || asKeys[i].Length == 0)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
			}
			if (iType != WATCH_IMAGE && iType != WATCH_UPDATES && iType != WATCH_IMAGE_AND_UPDATES)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
			initWatchInfo(oEngine, oRqInfo, asKeys, iType, oNotify, sUpdateRq, sUpdateCancelRq, oContext, bTimeOut, lTimeOut, bNotifyFlash, lFlashInterval, bEnabled, bActivated, bPolled);
		}
		/// <summary>Main constructor</summary>
		/// <param name="lFlashInterval">Flash interval</param>
		/// <param name="lTimeOut">Time-out interval</param>
		/// <param name="bNotifyFlash">Has flash notification been enabled</param>
		/// <param name="bEnabled">Watch enabled/disabled</param>
		/// <param name="bActivated">Watch activated</param>
		/// <param name="bPolled">Polled notification</param>
		/// <param name="oNotify">External callback object</param>
		/// <param name="oRqInfo">RqInfo object</param>
		/// <param name="oContext">Context or null</param>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="bTimeOut">Has time-out notification been enabled</param>
		/// <param name="asKeys">Table keys (one per RqInfo key field)</param>
		/// <param name="sUpdateCancelRq">updates cancel request</param>
		/// <param name="sUpdateRq">updates request</param>
		/// <param name="iType">Type of watch</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.11</since>
		protected void  initWatchInfo(OmneStreamEngine oEngine, RqInfo oRqInfo, System.String[] asKeys, int iType, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bTimeOut, long lTimeOut, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated, bool bPolled)
		{
			com.prideren.omne.om.OMField[] aoFlds;
			com.prideren.omne.om.OMField[] aoSel;
			int[] aiKeys = null;
			// The keys are copied so that a caller who changes its array later does not change the
			// image request rebuilt by buildImageRq().
			PRO_asKeys = new System.String[asKeys.Length];
			for (int i = 0; i < asKeys.Length; ++i)
			{
				PRO_asKeys[i] = asKeys[i];
			}
			aoSel = oRqInfo.getSelectors();
			aiKeys = oRqInfo.getKeys();
			//we need as many keys as specified by the RqInfo object we are attached to
			//and as many selectors as currently specified by the RqInfo object.
			int iTot;
			// The first compound key holds the RqInfo key fields followed by its selectors. For
			// example, 2 keys and 3 selectors give a 5-field array, where the key fields use
			// asKeys and the selectors keep their own payload.
			if (aoSel == null)
			{
				// aiKeys is assumed to be non-null. The constructor checks asKeys but does not
				// check the RqInfo key list, and asKeys must have at least as many entries as
				// aiKeys.
				iTot = aiKeys.Length;
			}
			else
			{
				iTot = aiKeys.Length + aoSel.Length;
			}
			PRO_oKeysList = new System.Collections.ArrayList(1);
			aoFlds = new com.prideren.omne.om.OMField[iTot];
			for (int i = 0; i < aiKeys.Length; ++i)
			{
				aoFlds[i] = new com.prideren.omne.om.OMField(aiKeys[i], asKeys[i]);
			}
			if (aoSel != null)
			{
				int iId;
				System.String sdata;
				for (int i = 0; i < aoSel.Length; ++i)
				{
					iId = aoSel[i].OMgetFieldId();
					sdata = aoSel[i].OMgetDataString();
					// A selector with an empty payload is stored without data, so request building
					// treats it as a subscription by id code.
					if (sdata.Length == 0)
					{
						aoFlds[aiKeys.Length + i] = new com.prideren.omne.om.OMField(iId);
					}
					else
					{
						aoFlds[aiKeys.Length + i] = new com.prideren.omne.om.OMField(iId, sdata);
					}
				}
			}
			PRO_oKeysList.Add((System.Object) aoFlds);
			PRO_oEngine = oEngine;
			PRO_oRqInfo = oRqInfo;
			PRO_oNotify = oNotify;
			PRO_oContext = oContext;
			PRO_iType = iType;
			PRO_bTimeOut = bTimeOut;
			PRO_lTimeOut = lTimeOut;
			PRO_bNotifyFlash = bNotifyFlash;
			PRO_lFlashInterval = lFlashInterval;
			//flash state initialized to false (i.e. dark)
			PRO_bFlashState = false;
			PRO_bEnabled = bEnabled;
			PRO_bActivated = bActivated;
			PRO_bPolled = bPolled;
			PRO_sUpdateRq = sUpdateRq;
			PRO_sUpdateCancelRq = sUpdateCancelRq;
			//initialize to -1 thus first update request sequence number is less
			//or equals to -1 thus the watch get notified.
			PRO_lLastProcSeqNum = - 1L;
			PRO_oPendingImages = new System.Collections.ArrayList();
			if (bNotifyFlash)
				PRO_oFlasher = new Flasher();
		}
		/// <summary>Main constructor</summary>
		/// <param name="aiFlds">Initial subscription</param>
		/// <param name="oNotify">Notifications callback</param>
		/// <param name="oContext">User supplied context object</param>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="bNotifyFlash">Enable flash mode</param>
		/// <param name="lFlashInterval">Clock drop interval (in seconds)</param>
		/// <param name="bEnabled">Initial watch state</param>
		/// <param name="bActivated">if true watch receives updates</param>
		/// <param name="bPolled">Polled notification mode</param>
		/// <param name="sUpdateRq">Updates command</param>
		/// <param name="sUpdateCancelRq">Update cancel command</param>
		/// <param name="asData">payload for aiFlds</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.13</since>
		protected internal WatchInfo(OmneStreamEngine oEngine, int[] aiFlds, System.String[] asData, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated, bool bPolled)
		{
			if (bNotifyFlash && lFlashInterval <= 0)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "addWatch");
			//check input parameters
			if (aiFlds == null || asData == null || oNotify == null || sUpdateRq == null || sUpdateCancelRq == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "WatchInfo");
			// Field ids and payloads are paired by index, so their lengths must be equal. A null
			// payload entry is allowed and means a field with no data.
			if (aiFlds.Length != asData.Length)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
			for (int i = 0; i < aiFlds.Length; ++i)
			{
				// Field ids must lie in 0..OM_MAX_ID and must not be reserved ids from RqInfo, so
				// that an application subscription cannot overwrite session or protected fields.
				if (aiFlds[i] < 0 || aiFlds[i] > com.prideren.omne.om.OMConstants.OM_MAX_ID)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
				//reserved session field id rule.
				if (aiFlds[i] >= RqInfo.MNM_RSVD_MIN && aiFlds[i] <= RqInfo.MNM_RSVD_MAX)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
				//protected fields.
				for (int j = 0; j < RqInfo.PRO_aiRsvd.Length; ++j)
				{
					if (aiFlds[i] == RqInfo.PRO_aiRsvd[j])
						throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "WatchInfo");
				}
			}
			initWatchInfo(oEngine, aiFlds, asData, oNotify, sUpdateRq, sUpdateCancelRq, oContext, bNotifyFlash, lFlashInterval, bEnabled, bActivated, bPolled);
		}
		/// <summary>Creates a user initiated subscription object</summary>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="oNotify">Notifications callback</param>
		/// <param name="sUpdateCancelRq">Update cancel command</param>
		/// <param name="sUpdateRq">Updates command</param>
		/// <param name="oContext">User supplied context object</param>
		/// <param name="bNotifyFlash">Enable flash mode</param>
		/// <param name="lFlashInterval">Clock drop interval (in seconds)</param>
		/// <param name="bEnabled">Initial watch state</param>
		/// <param name="bActivated">if true watch receives updates</param>
		/// <param name="bPolled">Polled notification mode</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.13</since>
		protected internal WatchInfo(OmneStreamEngine oEngine, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated, bool bPolled)
		{
			if (bNotifyFlash && lFlashInterval <= 0)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "addWatch");
			//check input parameters
			if (oEngine == null || oNotify == null || sUpdateRq == null || sUpdateCancelRq == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "WatchInfo");
			initWatchInfo(oEngine, oNotify, sUpdateRq, sUpdateCancelRq, oContext, bNotifyFlash, lFlashInterval, bEnabled, bActivated, bPolled);
		}
		/// <summary>Initializes a user initiated subscription from field ids and their payload</summary>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="aiFlds">Initial subscription</param>
		/// <param name="asData">payload for aiFlds (null entry for a field without payload)</param>
		/// <param name="oNotify">Notifications callback</param>
		/// <param name="sUpdateRq">Updates command</param>
		/// <param name="sUpdateCancelRq">Update cancel command</param>
		/// <param name="oContext">User supplied context object</param>
		/// <param name="bNotifyFlash">Enable flash mode</param>
		/// <param name="lFlashInterval">Clock drop interval (in seconds)</param>
		/// <param name="bEnabled">Initial watch state</param>
		/// <param name="bActivated">if true watch receives updates</param>
		/// <param name="bPolled">Polled notification mode</param>
		/// <since>2.13</since>
		protected void  initWatchInfo(OmneStreamEngine oEngine, int[] aiFlds, System.String[] asData, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated, bool bPolled)
		{
			PRO_oFldsList = new System.Collections.ArrayList(1);
			com.prideren.omne.om.OMField[] aoFlds = new com.prideren.omne.om.OMField[aiFlds.Length];
			for (int i = 0; i < asData.Length; ++i)
			{
				// A null payload creates a field without data. Unlike the RqInfo constructor, an
				// empty string is stored as data here.
				if (asData[i] != null)
				{
					aoFlds[i] = new com.prideren.omne.om.OMField(aiFlds[i], asData[i]);
				}
				else
				{
					aoFlds[i] = new com.prideren.omne.om.OMField(aiFlds[i]);
				}
			}
			PRO_oFldsList.Add((System.Object) aoFlds);
			PRO_oEngine = oEngine;
			PRO_oRqInfo = null;
			PRO_oNotify = oNotify;
			PRO_oContext = oContext;
			// User-initiated watches are always of type updates only and never time out. The
			// RqInfo is null, so the image paths that need it throw or must not be used.
			PRO_iType = WATCH_UPDATES;
			PRO_bTimeOut = false;
			PRO_bNotifyFlash = bNotifyFlash;
			PRO_lFlashInterval = lFlashInterval;
			//flash state initialized to false (i.e. dark)
			PRO_bFlashState = false;
			PRO_bEnabled = bEnabled;
			PRO_bActivated = bActivated;
			PRO_bPolled = bPolled;
			PRO_sUpdateRq = sUpdateRq;
			PRO_sUpdateCancelRq = sUpdateCancelRq;
			PRO_lLastProcSeqNum = - 1L;
			PRO_oPendingImages = new System.Collections.ArrayList();
			if (bNotifyFlash)
				PRO_oFlasher = new Flasher();
		}
		/// <summary>Initializes a user initiated subscribe all watch</summary>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="oNotify">Notifications callback</param>
		/// <param name="sUpdateRq">Updates command</param>
		/// <param name="sUpdateCancelRq">Update cancel command</param>
		/// <param name="oContext">User supplied context object</param>
		/// <param name="bNotifyFlash">Enable flash mode</param>
		/// <param name="lFlashInterval">Clock drop interval (in seconds)</param>
		/// <param name="bEnabled">Initial watch state</param>
		/// <param name="bActivated">if true watch receives updates</param>
		/// <param name="bPolled">Polled notification mode</param>
		/// <since>2.13</since>
		protected void  initWatchInfo(OmneStreamEngine oEngine, WatchCb oNotify, System.String sUpdateRq, System.String sUpdateCancelRq, System.Object oContext, bool bNotifyFlash, long lFlashInterval, bool bEnabled, bool bActivated, bool bPolled)
		{
			PRO_oFldsList = new System.Collections.ArrayList();
			PRO_oEngine = oEngine;
			PRO_oRqInfo = null;
			PRO_oNotify = oNotify;
			PRO_oContext = oContext;
			PRO_iType = WATCH_UPDATES;
			PRO_bTimeOut = false;
			PRO_bNotifyFlash = bNotifyFlash;
			PRO_lFlashInterval = lFlashInterval;
			//flash state initialized to false (i.e. dark)
			PRO_bFlashState = false;
			PRO_bEnabled = bEnabled;
			PRO_bActivated = bActivated;
			PRO_bPolled = bPolled;
			PRO_sUpdateRq = sUpdateRq;
			PRO_sUpdateCancelRq = sUpdateCancelRq;
			PRO_lLastProcSeqNum = - 1L;
			PRO_oPendingImages = new System.Collections.ArrayList();
			// Subscribe-all watches start with an empty field list. The subscribe-all flag alone
			// makes the request builders emit a command-only entry.
			PRO_bSubAll = true;
			if (bNotifyFlash)
				PRO_oFlasher = new Flasher();
		}
		/// <summary>Creates a watch from its saved (persistent) description</summary>
		/// <param name="oEngine">Engine instance</param>
		/// <param name="oNm">Saved watch description</param>
		/// <param name="oRqInfo">RqInfo object or null for a user initiated watch</param>
		/// <param name="oNotify">External callback object</param>
		/// <param name="oContext">Context or null</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.11</since>
		protected internal WatchInfo(OmneStreamEngine oEngine, com.prideren.omne.om.OMNM oNm, RqInfo oRqInfo, WatchCb oNotify, System.Object oContext)
		{
			int iCnt = 0;
			int iType;
			System.String sUpdateRq;
			System.String sUpdateCancelRq;
			System.String sNotifyFlash;
			System.String sEnabled;
			System.String sActivated;
			System.String sPolled;
			System.String sCacheEnabled;
			long lTimeOut = 0;
			long lFlashInterval = 0;
			bool bTimeOut = false, bNotifyFlash = false, bEnabled = false, bActivated = false, bPolled = false, bCacheEnabled = false, bTacit = false;
			System.String[] asCapturedKeys = null;
			int[] aiKeys = null;
			// Settings are read by their position in the application field list. Changing the
			// order of the appends in save() changes which flag each position restores.
			iType = com.prideren.omne.om.OMPage.getParamInt(oNm, com.prideren.omne.om.OMConstants.OM_FID_QUEUED_MSG_TYPE);
			//1=> image, 2=>update, 3=>both
			sUpdateRq = oNm.OMgetDataString(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, 0);
			sUpdateCancelRq = oNm.OMgetDataString(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, 1);
			System.String sTimeOut = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 2);
			//watch data
			sNotifyFlash = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 3);
			//watch data
			sEnabled = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 4);
			//watch data
			sActivated = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 5);
			//watch data
			sPolled = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 6);
			//watch data
			lFlashInterval = com.prideren.omne.om.OMPage.getParamLong(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 7);
			//watch data
			lTimeOut = com.prideren.omne.om.OMPage.getParamLong(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 8);
			//watch data
			sCacheEnabled = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 9);
			//watch data
			System.String sTacit;
			// Descriptions saved with 10 or fewer application fields have no tacit entry and
			// restore as non-tacit.
			if (oNm.OMgetFieldCount(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION) > 10)
			{
				sTacit = com.prideren.omne.om.OMPage.getParam(oNm, com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, 10);
				//watch data
			}
			else
			{
				//backward compatibility
				sTacit = "false";
			}
			if (sTimeOut.CompareTo("true") == 0)
			{
				bTimeOut = true;
			}
			else
			{
				bTimeOut = false;
			}
			//bTimeOut
			if (sNotifyFlash.CompareTo("true") == 0)
			{
				bNotifyFlash = true;
			}
			else
			{
				bNotifyFlash = false;
			}
			//bNotifyFlash
			if (sEnabled.CompareTo("true") == 0)
			{
				bEnabled = true;
			}
			else
			{
				bEnabled = false;
			}
			//bEnabled
			if (sActivated.CompareTo("true") == 0)
			{
				bActivated = true;
			}
			else
			{
				bActivated = false;
			}
			//bActivated
			if (sPolled.CompareTo("true") == 0)
			{
				bPolled = true;
			}
			else
			{
				bPolled = false;
			}
			//bPolled
			if (sCacheEnabled.CompareTo("true") == 0)
			{
				bCacheEnabled = true;
			}
			else
			{
				bCacheEnabled = false;
			}
			//bCacheEnabled
			if (sTacit.CompareTo("true") == 0)
			{
				bTacit = true;
			}
			else
			{
				bTacit = false;
			}
			// bTacit
			if (bCacheEnabled)
			{
				// When a cache was saved, the next name-model holds its key field ids, and only
				// the ids are used. This block must be read before the key blocks because save()
				// writes it first.
				if (!oNm.OMnext())
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_RQ_INFO_PARAM, this, "WatchInfo");
				aiKeys = new int[(int) oNm.OMgetNumberOfFields()];
				iCnt = 0;
				for (com.prideren.omne.om.OMField oField = oNm.OMgetFirstField(); oField != null; oField = oNm.OMgetNextField())
				{
					aiKeys[iCnt] = oField.OMgetFieldId();
					iCnt++;
				}
				PRO_oCache = new com.prideren.omne.cache.OmneCache(aiKeys);
				PRO_oCache.register(oEngine.getOmneVerse());
			}
			// A watch with an RqInfo rebuilds its first compound key from the next block, reading
			// one value per RqInfo key field. It then goes through initWatchInfo, which replaces
			// the key list with that single key set.
			if (oRqInfo != null)
			{
				if (!oNm.OMnext())
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_RQ_INFO_PARAM, this, "WatchInfo");
				aiKeys = oRqInfo.getKeys();
				asCapturedKeys = new System.String[aiKeys.Length];
				for (int i = 0; i < aiKeys.Length; ++i)
				{
					asCapturedKeys[i] = oNm.OMgetDataString(aiKeys[i], 0);
				}
				initWatchInfo(oEngine, oRqInfo, asCapturedKeys, iType, oNotify, sUpdateRq, sUpdateCancelRq, oContext, bTimeOut, lTimeOut, bNotifyFlash, lFlashInterval, bEnabled, bActivated, bPolled);
			}
			else
			{
				// A tacit watch without an RqInfo is restored as a subscribe-all watch, and no
				// further blocks are read.
				if (bTacit)
				{
					// backward compatibility
					initWatchInfo(oEngine, oNotify, sUpdateRq, sUpdateCancelRq, oContext, bNotifyFlash, lFlashInterval, bEnabled, bActivated, bPolled);
					return ;
				}
				if (!oNm.OMnext())
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_RQ_INFO_PARAM, this, "WatchInfo");
				// A user-initiated watch takes every field of the next block, in order, as its
				// subscription together with the payloads.
				aiKeys = new int[(int) oNm.OMgetNumberOfFields()];
				asCapturedKeys = new System.String[aiKeys.Length];
				iCnt = 0;
				for (com.prideren.omne.om.OMField oField = oNm.OMgetFirstField(); oField != null; oField = oNm.OMgetNextField())
				{
					aiKeys[iCnt] = oField.OMgetFieldId();
					asCapturedKeys[iCnt] = oField.OMgetDataString();
					iCnt++;
				}
				initWatchInfo(oEngine, aiKeys, asCapturedKeys, oNotify, sUpdateRq, sUpdateCancelRq, oContext, bNotifyFlash, lFlashInterval, bEnabled, bActivated, bPolled);
			}
		}
		//------------------------------- public methods ------------------------------
		/// <summary>Returns the watch type</summary>
		/// <returns>Type of watch</returns>
		/// <since>2.11</since>
		public virtual int getType()
		{
			return PRO_iType;
		}
		/// <summary>Returns the compound key (first one on the list if more than one has been setup)
		/// If no RqInfo has been associated with this watch then null is returned
		/// </summary>
		/// <returns>The compound key stored at first index (0) or null if watch is user initiated</returns>
		/// <since>2.11</since>
		public virtual com.prideren.omne.om.OMField[] getKeys()
		{
			return getKeys(0);
		}
		/// <summary>Returns the fields used in this watch subscription</summary>
		/// <returns>subscription fields</returns>
		public virtual com.prideren.omne.om.OMField[] getSubFlds()
		{
			return getSubFlds(0);
		}
		/// <summary>Returns if poll mode or not</summary>
		/// <returns>true if in poll mode, false otherwise</returns>
		public bool isPolled()
		{
			return PRO_bPolled;
		}
		/// <summary>Returns watch keys at specified index</summary>
		/// <param name="iIndex">Index to the watch keys</param>
		/// <returns>
		/// Watch keys or null if no watch keys at specified index.</returns>
		/// <since>2.11</since>
		public virtual com.prideren.omne.om.OMField[] getKeys(int iIndex)
		{
			if (PRO_oKeysList != null)
			{
				// An index past the end returns null instead of throwing. A negative index still
				// makes the list throw.
				if (PRO_oKeysList.Count >= iIndex + 1)
					return (com.prideren.omne.om.OMField[]) PRO_oKeysList[iIndex];
				return null;
			}
			return null;
		}
		/// <summary>Returns watch subscription fields at specified index</summary>
		/// <param name="iIndex">Index of the watch subscription</param>
		/// <returns>
		/// Watch subscription fields or null if no subscription at specified index
		/// </returns>
		/// <since>2.13</since>
		public virtual com.prideren.omne.om.OMField[] getSubFlds(int iIndex)
		{
			if (PRO_oFldsList != null)
			{
				if (PRO_oFldsList.Count >= iIndex + 1)
					return (com.prideren.omne.om.OMField[]) PRO_oFldsList[iIndex];
				return null;
			}
			return null;
		}
		/// <summary>Returns the watch subscription (first one on the list if more than one has been setup</summary>
		/// <returns>The watch subscription stored at first index (0) or null</returns>
		/// <since>2.13</since>
		public virtual com.prideren.omne.om.OMField[] getSubscriptions()
		{
			return getSubscriptions(0);
		}
		/// <summary>Returns watch subscription at specified index</summary>
		/// <param name="iIndex">Index of the watch subscription</param>
		/// <returns>
		/// Watch subscription or null if no subscription at specified index.
		/// </returns>
		/// <since>2.13</since>
		public virtual com.prideren.omne.om.OMField[] getSubscriptions(int iIndex)
		{
			if (PRO_oFldsList != null)
			{
				if (PRO_oFldsList.Count >= iIndex + 1)
					return (com.prideren.omne.om.OMField[]) PRO_oFldsList[iIndex];
				return null;
			}
			return null;
		}
		/// <summary>Returns the watch context (whatever it is), snapshot processing</summary>
		/// <returns>Watch context</returns>
		/// <since>2.11</since>
		public virtual System.Object getContext()
		{
			return PRO_oContext;
		}
		/// <summary>Returns the com.prideren.omne.om.OMRequest object that generated this watch</summary>
		/// <returns>com.prideren.omne.om.OMRequest object that generated this watch</returns>
		/// <since>2.12</since>
		public virtual com.prideren.omne.om.OMRequest getRqObj()
		{
			return PRO_oRequest;
		}
		/// <summary>Returns the RqInfo object that generated this watch</summary>
		/// <returns>RqInfo object that generated this watch</returns>
		/// <since>2.12</since>
		public virtual RqInfo getRqInfo()
		{
			return PRO_oRqInfo;
		}
		/// <summary>Returns the update counter that is the number of updates that have been delivered</summary>
		/// <returns>Number of update events delivered to application</returns>
		/// <since>2.11</since>
		public virtual long getUpdatesCount()
		{
			return PRO_lUpdates;
		}
		/// <summary>Returns the number of image events delivered</summary>
		/// <returns>Number of image events delivered to application</returns>
		/// <since>2.11</since>
		public virtual long getImagesCount()
		{
			return PRO_lImages;
		}
		/// <summary>Returns the number of events ignored (may be the number of dropped events)</summary>
		/// <returns>Number of events ignored</returns>
		/// <since>2.11</since>
		public virtual long getIgnoredCount()
		{
			return PRO_lIgnored;
		}
		/// <summary>Returns the total number of events that has been merged into notification messages</summary>
		/// <returns>Total number of events merged</returns>
		/// <since>2.11</since>
		public virtual long getMergedCount()
		{
			return PRO_lMergedUpdates;
		}
		/// <summary>Returns the current (since last poll perform) merged message counter</summary>
		/// <returns>counter</returns>
		/// <since>2.11</since>
		public virtual long getCurMerged()
		{
			return PRO_lCurMerged;
		}
		/// <summary>Set flash interval</summary>
		/// <param name="lFlashInterval">Length of the flash clock drop period (in seconds)</param>
		/// <exception>OMException with OMCodes.INVALID_ARGUMENT</exception>
		/// <since>2.11</since>
		public virtual void setFlashInterval(long lFlashInterval)
		{
			if (lFlashInterval <= 0)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "setFlashInterval");
			PRO_lFlashInterval = lFlashInterval;
		}
		/// <summary>Returns the flash interval</summary>
		/// <returns>flash clock drop interval (in seconds)</returns>
		/// <since>2.11</since>
		public virtual long getFlashInterval()
		{
			return PRO_lFlashInterval;
		}
		/// <summary>Returns whether flash mode is enabled or not</summary>
		/// <returns>if true flash interval is enabled, otherwise false</returns>
		/// <since>2.11</since>
		public virtual bool isFlashEnabled()
		{
			return PRO_bNotifyFlash;
		}
		/// <summary>Enable flash mode (after instance creation).</summary>
		/// <since>2.11</since>
		public virtual void  enableFlash()
		{
			PRO_bNotifyFlash = true;
			if (PRO_oFlasher == null)
				PRO_oFlasher = new Flasher();
		}
		/// <summary>Disable flash mode (after instance creation).</summary>
		/// <since>2.11</since>
		public virtual void  disableFlash()
		{
			PRO_bNotifyFlash = false;
		}
		/// <summary>Returns whether the watch is enabled or not</summary>
		/// <returns>If true the watch is active to receive updates, otherwise false</returns>
		/// <since>2.11</since>
		public virtual bool isEnabled()
		{
			return PRO_bEnabled;
		}
		/// <summary>Return whether the watch has been activated or not</summary>
		/// <returns>if true the watch has been activated to receive updates, otherwise false  updates</returns>
		/// <since>2.11</since>
		public virtual bool isActivated()
		{
			return PRO_bActivated;
		}
		/// <summary>Returns whether the watch is tacit or not</summary>
		/// <returns>if true tacit subscription, otherwise no</returns>
		public virtual bool isTacit()
		{
			return PRO_bTacit;
		}
		/// <summary>Enabled the watch</summary>
		/// <since>2.11</since>
		public virtual void  enable()
		{
			PRO_bEnabled = true;
		}
		/// <summary>Disable the watch</summary>
		/// <since>2.11</since>
		public virtual void  disable()
		{
			PRO_bEnabled = false;
		}
		/// <summary>Attach a filter object</summary>
		/// <param name="oFilter">Filter object</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.11</since>
		public virtual void  attachFilter(FilterInfo oFilter)
		{
			if (oFilter == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "WatchInfo");
			// The filter is attached before the count is incremented, so if attach throws, the
			// count does not change. The dump lists filters only while the count is positive.
			oFilter.attach(this);
			PRO_iFilters++;
		}
		/// <summary>Detach a filter object</summary>
		/// <param name="oFilter">Filter object</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.11</since>
		public virtual void  detachFilter(FilterInfo oFilter)
		{
			if (oFilter == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "WatchInfo");
			oFilter.detach(this);
			// The count is decremented even if the filter was not attached to this watch.
			PRO_iFilters--;
		}
		/// <summary>Resets all the counters (updates, images, merged messages, current polled merged and ignored events)</summary>
		/// <since>2.11</since>
		public virtual void  resetMeters()
		{
			PRO_lUpdates = 0;
			PRO_lImages = 0;
			PRO_lMergedUpdates = 0;
			PRO_lCurMerged = 0;
			// The callback counter is reset along with the others so that the counters stay
			// consistent.
			PRO_lCallbackFired = 0;
			PRO_lIgnored = 0;
		}
		/// <summary>Dumps this watch content on sysout</summary>
		/// <param name="bShowRq">whether to show request dump or not</param>
		/// <param name="bShowCache">whether to show cache dump or not</param>
		/// <since>2.11</since>
		public virtual void  dump(bool bShowRq, bool bShowCache)
		{
			System.Text.StringBuilder osb = new System.Text.StringBuilder();
			dump(osb, bShowRq, bShowCache);
			System.Console.Out.WriteLine(osb.ToString());
		}
		/// <summary>Outputs watch dump to buffer</summary>
		/// <param name="oBuffer">output buffer</param>
		/// <param name="bShowRq">whether to show request dump or not</param>
		/// <param name="bShowCache">whether to show cache dump or not</param>
		/// <since>2.11</since>
		public virtual void  dump(System.Text.StringBuilder oBuffer, bool bShowRq, bool bShowCache)
		{
			FilterInfo oF;
			System.String sType;
			com.prideren.omne.om.OMField[] oFld;
			int iCnt = 0;
			int iType = getType();
			if (iType == WATCH_IMAGE)
				sType = "image";
			else if (iType == WATCH_UPDATES)
				sType = "updates";
			else if (iType == WATCH_IMAGE_AND_UPDATES)
				sType = "image and updates";
			else
				sType = "unknown";
			oBuffer.Append("      Watch Type : " + sType + "\n");
			oBuffer.Append("            Keys : ");
			if (PRO_oKeysList != null)
			{
				for (int j = 0; j < PRO_oKeysList.Count; ++j)
				{
					oFld = (com.prideren.omne.om.OMField[]) PRO_oKeysList[j];
					// Each set after the first is indented to line up under the label.
					if (iCnt != 0)
						oBuffer.Append("                   ");
					for (int i = 0; i < oFld.Length; ++i)
					{
						// Each field is written as "id 1 value" when it has a payload and as "id
						// 0" when it has none. For example, a key with id 22 and value X prints
						// "22 1 X ".
						if (oFld[i].OMgetDataString().Length != 0)
						{
							iType = oFld[i].OMgetFieldId();
							oBuffer.Append(iType.ToString() + " 1 " + oFld[i].OMgetDataString() + " ");
						}
						else
						{
							iType = oFld[i].OMgetFieldId();
							oBuffer.Append(iType.ToString() + " 0 ");
						}
					}
					iCnt++;
					oBuffer.Append("\n");
				}
			}
			if (PRO_oFldsList != null)
			{
				for (int j = 0; j < PRO_oFldsList.Count; ++j)
				{
					oFld = (com.prideren.omne.om.OMField[]) PRO_oFldsList[j];
					if (iCnt != 0)
						oBuffer.Append("                   ");
					for (int i = 0; i < oFld.Length; ++i)
					{
						if (oFld[i].OMgetDataString().Length != 0)
						{
							iType = oFld[i].OMgetFieldId();
							oBuffer.Append(iType.ToString() + " 1 " + oFld[i].OMgetDataString() + " ");
						}
						else
						{
							iType = oFld[i].OMgetFieldId();
							oBuffer.Append(iType.ToString() + " 0 ");
						}
					}
					iCnt++;
					oBuffer.Append("\n");
				}
			}
			if (iCnt == 0)
				oBuffer.Append("\n");
			//filter(s)
			if (PRO_iFilters > 0)
			{
				oBuffer.Append("     Filter Keys : ");
				// Attached filters are found by scanning the engine's filter list, so only filters
				// registered there are shown.
				for (int j = 0; j < PRO_oEngine.PRO_oFilters.Count; ++j)
				{
					oF = ((FilterInfo) PRO_oEngine.PRO_oFilters[j]);
					if (oF.isAttached(this))
					{
						iCnt = 0;
						for (int k = 0; k < oF.PRO_oKeysList.Count; ++k)
						{
							oFld = (com.prideren.omne.om.OMField[]) oF.PRO_oKeysList[k];
							if (iCnt != 0)
								oBuffer.Append("                   ");
							for (int i = 0; i < oFld.Length; ++i)
							{
								if (oFld[i].OMgetDataString().Length != 0)
								{
									iType = oFld[i].OMgetFieldId();
									oBuffer.Append(iType.ToString() + " 1 " + oFld[i].OMgetDataString() + " ");
								}
								else
								{
									iType = oFld[i].OMgetFieldId();
									oBuffer.Append(iType.ToString() + " 0 ");
								}
							}
							iCnt++;
							oBuffer.Append("\n");
						}
						if (iCnt == 0)
							oBuffer.Append("\n");
					}
				}
			}
			if (PRO_bEnabled)
				oBuffer.Append("          Status : enabled\n");
			else
				oBuffer.Append("          Status : disabled\n");
			if (PRO_bActivated)
				oBuffer.Append("          Active : true\n");
			else
				oBuffer.Append("          Active : false\n");
			if (PRO_bPolled)
				oBuffer.Append("    Notification : polled\n");
			else
				oBuffer.Append("    Notification : asynchronous\n");
			if (PRO_bTacit)
				oBuffer.Append("           Tacit : true\n");
			else
				oBuffer.Append("           Tacit : false\n");
			oBuffer.Append("   Subscribe all : " + System.Convert.ToString(PRO_bSubAll) + "\n");
			oBuffer.Append("       Update rq : " + PRO_sUpdateRq + "\n");
			oBuffer.Append("Update cancel rq : " + PRO_sUpdateCancelRq + "\n");
			oBuffer.Append(" Timeout Enabled : " + System.Convert.ToString(PRO_bTimeOut) + "\n");
			oBuffer.Append("   Flash Enabled : " + System.Convert.ToString(PRO_bNotifyFlash) + "\n");
			oBuffer.Append(" Update messages : " + System.Convert.ToString(getUpdatesCount()) + "\n");
			oBuffer.Append("  Image messages : " + System.Convert.ToString(getImagesCount()) + "\n");
			oBuffer.Append(" Merged messages : " + System.Convert.ToString(getMergedCount()) + "\n");
			oBuffer.Append("Currently merged : " + System.Convert.ToString(getCurMerged()) + "\n");
			oBuffer.Append("Ignored messages : " + System.Convert.ToString(getIgnoredCount()) + "\n");
			oBuffer.Append("Attached filters : " + System.Convert.ToString(PRO_iFilters) + "\n");
			oBuffer.Append("\n");
			if (bShowRq)
			{
				if (PRO_oRequest != null)
					PRO_oRequest.OMdump(false, oBuffer);
			}
			if (bShowCache)
			{
				if (PRO_oCache != null)
					PRO_oCache.dump(oBuffer);
			}
		}
		//---------------------------- private methods --------------------------------
		// no error raised in this function (called from the engine)
		/// <since>2.11</since>
		protected internal void  activate()
		{
			PRO_bActivated = true;
		}
		/// <summary>Search keys</summary>
		/// <param name="aoKeys">Keys</param>
		/// <returns>index or -1 if not found otherwise index in array</returns>
		protected internal int keysAt(com.prideren.omne.om.OMField[] aoKeys)
		{
			int iIndex = - 1;
			com.prideren.omne.om.OMField[] oS;
			bool bEqual;
			for (int i = 0; i < PRO_oKeysList.Count; ++i)
			{
				oS = (com.prideren.omne.om.OMField[]) PRO_oKeysList[i];
				bEqual = true;
				if (aoKeys.Length == oS.Length)
				{
					for (int j = 0; j < oS.Length; ++j)
					{
						if (aoKeys[j].OMgetFieldId() != oS[j].OMgetFieldId())
						{
							bEqual = false;
							break;
						}
						// Two key sets match only if they have the same length and the same field
						// ids and payloads at each position, compared ordinally, so the order of
						// fields matters.
						if (aoKeys[j].OMgetDataString().CompareTo(oS[j].OMgetDataString()) != 0)
						{
							bEqual = false;
							break;
						}
					}
					if (bEqual)
					{
						iIndex = i;
						break;
					}
				}
			}
			return iIndex;
		}
		/// <summary>Search fields array</summary>
		/// <param name="aoFld">Fields array</param>
		/// <returns>index or -1 if not found otherwise index in array</returns>
		protected internal int fieldsAt(com.prideren.omne.om.OMField[] aoFld)
		{
			int iIndex = - 1;
			com.prideren.omne.om.OMField[] oS;
			bool bEqual;
			for (int i = 0; i < PRO_oFldsList.Count; ++i)
			{
				oS = (com.prideren.omne.om.OMField[]) PRO_oFldsList[i];
				bEqual = true;
				if (aoFld.Length == oS.Length)
				{
					for (int j = 0; j < oS.Length; ++j)
					{
						if (aoFld[j].OMgetFieldId() != oS[j].OMgetFieldId())
						{
							bEqual = false;
							break;
						}
						// Field sets match by the same positional rule as keysAt. A set in a
						// different order is not found, and contractSub then returns false.
						if (aoFld[j].OMgetDataString().CompareTo(oS[j].OMgetDataString()) != 0)
						{
							bEqual = false;
							break;
						}
					}
					if (bEqual)
					{
						iIndex = i;
						break;
					}
				}
			}
			return iIndex;
		}
		/// <summary>Add fields to image</summary>
		/// <param name="aoFlds">Field array</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.13</since>
		protected internal void  expandImage(com.prideren.omne.om.OMField[] aoFlds)
		{
			if (PRO_iType != WATCH_IMAGE && PRO_iType != WATCH_IMAGE_AND_UPDATES)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "expandImage");
			if (PRO_oRqInfo == null || PRO_oRequest == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "expandImage");
			// Image expansion changes the live request and needs both an image-type watch and a
			// request that has been issued.
			PRO_oRequest.OMupdateRqNM(aoFlds);
		}
		/// <summary>Delete fields from image</summary>
		/// <param name="aoFlds">Field array</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.13</since>
		protected internal void  contractImage(com.prideren.omne.om.OMField[] aoFlds)
		{
			if (PRO_iType != WATCH_IMAGE && PRO_iType != WATCH_IMAGE_AND_UPDATES)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "expandImage");
			if (PRO_oRqInfo == null || PRO_oRequest == null)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "expandImage");
			PRO_oRequest.OMdeleteFromRqNM(aoFlds);
		}
		/// <summary>Try to add a new set of keys</summary>
		/// <param name="aoFld">set for keys</param>
		/// <param name="oSub">global subscription</param>
		/// <returns>true if added, otherwise <code>false</code></returns>
		/// <exception cref="com.prideren.omne.om.OMException">if fails</exception>
		/// <since>2.13</since>
		protected internal bool  expandKeys(com.prideren.omne.om.OMField[] aoFld, com.prideren.omne.om.OMSubscriptions oSub)
		{
			com.prideren.omne.om.OMField[] aoKeys = new com.prideren.omne.om.OMField[aoFld.Length];
			int iI;
			System.String sData;
			for (int i = 0; i < aoFld.Length; ++i)
			{
				iI = aoFld[i].OMgetFieldId();
				sData = aoFld[i].OMgetDataString();
				aoKeys[i] = new com.prideren.omne.om.OMField(iI, sData);
			}
			if (PRO_oKeysList == null)
			{
				PRO_oKeysList = new System.Collections.ArrayList(1);
			}
			// If the global subscription already lists this watch under these keys, false is
			// returned and nothing is added, so a duplicate key set is never stored twice. The key
			// copy built above is then discarded.
			System.Collections.IList oL = (System.Collections.IList) oSub.OMfind(aoFld);
			if (oL != null && oL.Contains(this))
				return false;
			PRO_oKeysList.Add((System.Object) aoKeys);
			//expand returns (and confirms)
			return true;
		}
		/// <summary>Try to add a new set of fields</summary>
		/// <param name="aoFld">set for keys</param>
		/// <param name="oSub">global subscription</param>
		/// <returns>true if added, otherwise <code>false</code></returns>
		/// <exception cref="com.prideren.omne.om.OMException">if fails</exception>
		/// <since>2.13</since>
		protected internal bool  expandSub(com.prideren.omne.om.OMField[] aoFld, com.prideren.omne.om.OMSubscriptions oSub)
		{
			com.prideren.omne.om.OMField[] aoFields = new com.prideren.omne.om.OMField[aoFld.Length];
			int i;
			//check input parameters and reserved field id's
			for (int j = 0; j < aoFld.Length; ++j)
			{
				i = aoFld[j].OMgetFieldId();
				if (i < 0 || i > com.prideren.omne.om.OMConstants.OM_MAX_ID)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "expand");
				//reserved session field id rule.
				if (i >= RqInfo.MNM_RSVD_MIN && i <= RqInfo.MNM_RSVD_MAX)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "expand");
				//protected fields.
				for (int k = 0; k < RqInfo.PRO_aiRsvd.Length; ++k)
				{
					if (i == RqInfo.PRO_aiRsvd[k])
						throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "expand");
				}
			}
			//input parameters and reserved field id's ok build local data
			System.String sData;
			for (int j = 0; j < aoFld.Length; ++j)
			{
				i = aoFld[j].OMgetFieldId();
				sData = aoFld[j].OMgetDataString();
				// An empty payload becomes a field without data, which the request builders later
				// send as a subscription by field id code instead of by value.
				if (sData.Length == 0)
				{
					aoFields[j] = new com.prideren.omne.om.OMField(i);
				}
				else
				{
					aoFields[j] = new com.prideren.omne.om.OMField(i, sData);
				}
			}
			if (PRO_oFldsList == null)
			{
				PRO_oFldsList = new System.Collections.ArrayList(1);
			}
			// Duplicate check as in expandKeys. Validation runs first, so an invalid field id
			// throws even when the set would have been a duplicate.
			System.Collections.IList oL = (System.Collections.IList) oSub.OMfind(aoFld);
			if (oL != null && oL.Contains(this))
					return false;
			PRO_oFldsList.Add((System.Object) aoFields);
			//expand returns (and confirms)
			return true;
		}
		/// <summary>Remove keys from watch</summary>
		/// <param name="aoFlds">fields</param>
		/// <returns>
		/// true if fields removed, otherwise if not found in watch return false
		/// </returns>
		protected internal bool  contractKeys(com.prideren.omne.om.OMField[] aoFlds)
		{
			int index = keysAt(aoFlds);
			if (index > - 1)
			{
				// Only the first matching key set is removed. expandKeys stops duplicates from
				// this watch, so at most one is expected.
				PRO_oKeysList.RemoveAt(index);
			}
			else
			{
				return false;
			}
			return true;
		}
		/// <summary>Remove subscription from watch</summary>
		/// <param name="aoFld">fields</param>
		/// <returns>
		/// true if fields removed, otherwise if not found in watch return false
		/// </returns>
		protected internal bool  contractSub(com.prideren.omne.om.OMField[] aoFld)
		{
			int i;
			//check input parameters and reserved field id's
			for (int j = 0; j < aoFld.Length; ++j)
			{
				i = aoFld[j].OMgetFieldId();
				if (i < 0 || i > com.prideren.omne.om.OMConstants.OM_MAX_ID)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "contract");
				//reserved session field id rule.
				if (i >= RqInfo.MNM_RSVD_MIN && i <= RqInfo.MNM_RSVD_MAX)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "contract");
				//protected fields.
				for (int k = 0; k < RqInfo.PRO_aiRsvd.Length; ++k)
				{
					if (i == RqInfo.PRO_aiRsvd[k])
						throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "contract");
				}
			}
			//input parameters and reserved field id's ok
			int index = fieldsAt(aoFld);
			if (index > - 1)
			{
				PRO_oFldsList.RemoveAt(index);
			}
			else
			{
				return false;
			}
			return true;
		}
		/// <summary>Build updates request</summary>
		/// <returns>Message</returns>
		protected internal com.prideren.omne.om.OMMessage buildUpdatesRq()
		{
			com.prideren.omne.om.OMMessage oMsg = new com.prideren.omne.om.OMMessage();
			com.prideren.omne.om.OMNM oNm;
			// A subscribe-all entry is written before any key or field entries.
			if (PRO_bSubAll)
			{
				oNm = new com.prideren.omne.om.OMNM();
				oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateRq);
				oMsg.OMappendBuf(oNm.OMwriteBuf());
			}
			if (PRO_oKeysList != null)
			{
				com.prideren.omne.om.OMField[] aoSub;
				for (int i = 0; i < PRO_oKeysList.Count; ++i)
				{
					oNm = new com.prideren.omne.om.OMNM();
					aoSub = (com.prideren.omne.om.OMField[]) PRO_oKeysList[i];
					for (int j = 0; j < aoSub.Length; ++j)
					{
						// A field with no payload is sent as a subscription by id code, with the
						// id as text. A field with a payload is sent as its id and value.
						if (aoSub[j].OMgetDataString().Length == 0)
						{
							//for subscription via ndf code
							oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_NDF_SUBREQ_CODE, System.Convert.ToString(aoSub[j].OMgetFieldId()));
						}
						else
						{
							oNm.OMaddData(aoSub[j].OMgetFieldId(), aoSub[j].OMgetDataString());
						}
					}
					// Every key set becomes its own name-model that ends with the update command,
					// so one message carries one subscription entry per key set. A subscribe-all
					// watch adds a first entry that contains only the command.
					oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateRq);
					oMsg.OMappendBuf(oNm.OMwriteBuf());
				}
			}
			if (PRO_oFldsList != null)
			{
				com.prideren.omne.om.OMField[] aoSub;
				for (int i = 0; i < PRO_oFldsList.Count; ++i)
				{
					oNm = new com.prideren.omne.om.OMNM();
					aoSub = (com.prideren.omne.om.OMField[]) PRO_oFldsList[i];
					for (int j = 0; j < aoSub.Length; ++j)
					{
						if (aoSub[j].OMgetDataString().Length == 0)
						{
							//for subscription via ndf code
							oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_NDF_SUBREQ_CODE, System.Convert.ToString(aoSub[j].OMgetFieldId()));
						}
						else
						{
							oNm.OMaddData(aoSub[j].OMgetFieldId(), aoSub[j].OMgetDataString());
						}
					}
					oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateRq);
					oMsg.OMappendBuf(oNm.OMwriteBuf());
				}
			}
			return oMsg;
		}
		/// <summary>Build updates cancel request</summary>
		/// <param name="oSub">global subscription</param>
		/// <returns>OMMessage</returns>
		protected internal com.prideren.omne.om.OMMessage buildCancelUpdatesRq(com.prideren.omne.om.OMSubscriptions oSub)
		{
			com.prideren.omne.om.OMMessage oMsg = new com.prideren.omne.om.OMMessage();
			com.prideren.omne.om.OMNM oNm;
			if (PRO_bSubAll)
			{
				oNm = new com.prideren.omne.om.OMNM();
				oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateCancelRq);
				oMsg.OMappendBuf(oNm.OMwriteBuf());
			}
			if (PRO_oKeysList != null)
			{
				com.prideren.omne.om.OMField[] aoSub;
				for (int i = 0; i < PRO_oKeysList.Count; ++i)
				{
					oNm = new com.prideren.omne.om.OMNM();
					aoSub = (com.prideren.omne.om.OMField[]) PRO_oKeysList[i];
					// A cancel entry is sent only when the global subscription no longer holds
					// this key set. This keeps another watch that still shares the same keys from
					// losing its updates.
					if (oSub.OMfind(aoSub) == null)
					{
						for (int j = 0; j < aoSub.Length; ++j)
						{
							if (aoSub[j].OMgetDataString().Length == 0)
							{
								//for subscription via ndf code
								oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_NDF_SUBREQ_CODE, System.Convert.ToString(aoSub[j].OMgetFieldId()));
							}
							else
							{
								oNm.OMaddData(aoSub[j].OMgetFieldId(), aoSub[j].OMgetDataString());
							}
						}
						oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateCancelRq);
						oMsg.OMappendBuf(oNm.OMwriteBuf());
					}
				}
			}
			if (PRO_oFldsList != null)
			{
				com.prideren.omne.om.OMField[] aoSub;
				for (int i = 0; i < PRO_oFldsList.Count; ++i)
				{
					oNm = new com.prideren.omne.om.OMNM();
					aoSub = (com.prideren.omne.om.OMField[]) PRO_oFldsList[i];
					// The same shared-subscription rule applies to field subscriptions: keys that
					// are still used elsewhere are not cancelled.
					if (oSub.OMfind(aoSub) == null)
					{
						for (int j = 0; j < aoSub.Length; ++j)
						{
							if (aoSub[j].OMgetDataString().Length == 0)
							{
								//for subscription via ndf code
								oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_NDF_SUBREQ_CODE, System.Convert.ToString(aoSub[j].OMgetFieldId()));
							}
							else
							{
								oNm.OMaddData(aoSub[j].OMgetFieldId(), aoSub[j].OMgetDataString());
							}
						}
						oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateCancelRq);
						oMsg.OMappendBuf(oNm.OMwriteBuf());
					}
				}
			}
			return oMsg;
		}
		/// <summary>Build expanded request</summary>
		/// <param name="aoFld">subscription fields</param>
		/// <returns>OMMessage</returns>
		protected internal com.prideren.omne.om.OMMessage buildExpandedUpdateRq(com.prideren.omne.om.OMField[] aoFld)
		{
			com.prideren.omne.om.OMMessage oMsg = new com.prideren.omne.om.OMMessage();
			com.prideren.omne.om.OMNM oNm = new com.prideren.omne.om.OMNM();
			for (int j = 0; j < aoFld.Length; ++j)
			{
				if (aoFld[j].OMgetDataString().Length == 0)
				{
					//for subscription via ndf code
					oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_NDF_SUBREQ_CODE, System.Convert.ToString(aoFld[j].OMgetFieldId()));
				}
				else
				{
					oNm.OMaddData(aoFld[j].OMgetFieldId(), aoFld[j].OMgetDataString());
				}
			}
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateRq);
			oMsg.OMappendBuf(oNm.OMwriteBuf());
			return oMsg;
		}
		/// <summary>Build contracted request</summary>
		/// <param name="aoFld">subscription fields</param>
		/// <returns>OMMessage</returns>
		protected internal com.prideren.omne.om.OMMessage buildContractedUpdateRq(com.prideren.omne.om.OMField[] aoFld)
		{
			com.prideren.omne.om.OMMessage oMsg = new com.prideren.omne.om.OMMessage();
			com.prideren.omne.om.OMNM oNm = new com.prideren.omne.om.OMNM();
			for (int j = 0; j < aoFld.Length; ++j)
			{
				if (aoFld[j].OMgetDataString().Length == 0)
				{
					//for subscription via ndf code
					oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_NDF_SUBREQ_CODE, System.Convert.ToString(aoFld[j].OMgetFieldId()));
				}
				else
				{
					oNm.OMaddData(aoFld[j].OMgetFieldId(), aoFld[j].OMgetDataString());
				}
			}
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateCancelRq);
			oMsg.OMappendBuf(oNm.OMwriteBuf());
			return oMsg;
		}
		/// <summary>Build the INR for this watch depending on current keys</summary>
		/// <returns>OMMessage instance corresponding to the request issued.</returns>
		/// <since>2.13</since>
		protected internal com.prideren.omne.om.OMNM buildImageRq(RqInfo oInfo, System.String[] asKeys, bool bOnLoad)
		{
			if (bOnLoad)
				return buildImageRqOnLoad(oInfo, asKeys);
			return buildImageRqOnCreate(oInfo, asKeys);
		}
		/// <summary>Build the INR at engine creation time</summary>
		/// <returns>OMMessage instance corresponding to the request issued.</returns>
		/// <since>2.14</since>
		protected internal com.prideren.omne.om.OMNM buildImageRqOnCreate(RqInfo oInfo, System.String[] asKeys)
		{
			com.prideren.omne.om.OMNM oNm = new com.prideren.omne.om.OMNM();
			int[] aiKeys = oInfo.getKeys();
			com.prideren.omne.om.OMField[] aoItr = null;
			// The caller must supply exactly one key value per RqInfo key field. Otherwise the
			// request would pair values with the wrong ids, so it throws instead.
			if (asKeys.Length != aiKeys.Length)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "buildImageRq");
			for (int i = 0, l = aiKeys.Length; i < l; i++)
			{
				oNm.OMaddData(aiKeys[i], asKeys[i]);
			}
			// Interest fields are read from this watch's own RqInfo rather than oInfo, so
			// PRO_oRqInfo must be set.
			aoItr = PRO_oRqInfo.getInterestFields();
			if (aoItr != null)
			{
				for (int i = 0; i < aoItr.Length; i++)
					oNm.OMaddData(aoItr[i]);
			}
			// The request name control field is added last, after the key and interest fields.
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, oInfo.getRqName());
			
			return oNm;
		}
		/// <summary>Build the INR at load time</summary>
		/// <returns>OMMessage instance corresponding to the request issued.</returns>
		/// <since>2.14</since>
		protected internal com.prideren.omne.om.OMNM buildImageRqOnLoad(RqInfo oInfo, System.String[] asKeys)
		{
			com.prideren.omne.om.OMNM oNm = new com.prideren.omne.om.OMNM();
			com.prideren.omne.om.OMField[] aoItr = null;
			com.prideren.omne.om.OMField[] aoSel;
			int[] aiKeys = oInfo.getKeys();
			aoSel = oInfo.getSelectors();
			int[] aiAll;
			if (aoSel != null)
			{
				aiAll = new int[aiKeys.Length + aoSel.Length];
				for (int i = 0; i < aiKeys.Length; ++i)
				{
					aiAll[i] = aiKeys[i];
				}
				for (int i = 0; i < aoSel.Length; ++i)
				{
					aiAll[aiKeys.Length + i] = aoSel[i].OMgetFieldId();
				}
			}
			else
			{
				aiAll = aiKeys;
			}
			// At load time the saved values cover both keys and selectors. For example, 2 keys and
			// 1 selector require 3 values, in that order.
			if (asKeys.Length != aiAll.Length)
				throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.INVALID_ARGUMENT, this, "buildImageRq");
			for (int i = 0, l = aiAll.Length; i < l; i++)
			{
				oNm.OMaddData(aiAll[i], asKeys[i]);
			}
			aoItr = PRO_oRqInfo.getInterestFields();
			if (aoItr != null)
			{
				for (int i = 0; i < aoItr.Length; i++)
					oNm.OMaddData(aoItr[i]);
			}
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, oInfo.getRqName());
			return oNm;
		}
		protected internal com.prideren.omne.om.OMNM buildImageRq()
		{
			com.prideren.omne.om.OMNM oNm = new com.prideren.omne.om.OMNM();
			int[] aiKeys = PRO_oRqInfo.getKeys();
			com.prideren.omne.om.OMField[] aoItr = null;
			for (int i = 0, l = aiKeys.Length; i < l; i++)
			{
				// PRO_asKeys holds one value per key of this watch's RqInfo, as set at
				// construction. This overload is only valid for RqInfo-based watches.
				oNm.OMaddData(aiKeys[i], PRO_asKeys[i]);
			}
			aoItr = PRO_oRqInfo.getInterestFields();
			if (aoItr != null)
			{
				for (int i = 0; i < aoItr.Length; i++)
					oNm.OMaddData(aoItr[i]);
			}
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_oRqInfo.getRqName());
			return oNm;
		}
		/// <summary>Set the multiplexer for this watch</summary>
		/// <param name="aiKeys">Multiplexing keys set</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.17</since>
		public void  setMux(int[] aiKeys)
		{
			lock (this)
			{
				// Only one multiplexer can be attached. A second call fails with AGAIN until
				// clearMux detaches the current one.
				if (PRO_oCache != null)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.AGAIN, this, "setMux");
				PRO_oCache = new com.prideren.omne.cache.OmneCache(aiKeys);
				PRO_oCache.register(PRO_oEngine.getOmneVerse());
			}
		}
		/// <summary>Set the multiplexer for this watch</summary>
		/// <param name="iSize">Memory reservation</param>
		/// <param name="aiKeys">Multiplexing keys set</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.17</since>
		public void  setMux(int iSize, int[] aiKeys)
		{
			lock (this)
			{
				if (PRO_oCache != null)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.AGAIN, this, "setMux");
				PRO_oCache = new com.prideren.omne.cache.OmneCache(iSize, aiKeys);
				PRO_oCache.register(PRO_oEngine.getOmneVerse());
			}
		}
		/// <summary>Adds fields to the multiplexer</summary>
		/// <param name="aiAddFlds">Fields to add</param>
		/// <exception>OMException with error code</exception>
		/// <since>2.17</since>
		public void  addMuxFlds(int[] aiAddFlds)
		{
			lock (this)
			{
				if (PRO_oCache == null)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "addMuxFlds");
				PRO_oCache.addFlds(aiAddFlds);
			}
		}
		/// <summary>Deletes fields from the multiplexer table</summary>
		/// <exception>OMException with error code</exception>
		/// <since>2.11</since>
		public void delMuxFlds()
		{
			lock (this)
			{
				if (PRO_oCache == null)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "addMuxFlds");
				PRO_oCache.delFlds();
			}
		}
		/// <summary>Clears (detach) the attached multiplexer</summary>
		/// <since>2.17</since>
		public void  clearMux()
		{
			lock (this)
			{
				if (PRO_oCache == null)
					throw com.prideren.omne.om.OMErrors.OMcreate(com.prideren.omne.om.OMCodes.WRONG_PARAMETER, this, "cleartMux");
				// Detaching drops the cache reference only. Polled updates then merge into
				// PRO_oCurNm again, which is created on first use when missing.
				PRO_oCache = null;
			}
		}
		/// <summary>Change polling only</summary>
		/// <since>2.11</since>
		protected internal void  setPolled()
		{
			lock (this)
			{
				PRO_bPolled = true;
				// Switching to polled mode discards any partly merged data and starts an empty
				// merge buffer.
				PRO_oCurNm = new com.prideren.omne.om.OMNM();
				PRO_lCurMerged = 0;
			}
		}
		/// <summary>Change notification style</summary>
		/// <since>2.11</since>
		protected internal void  setAsync()
		{
			lock (this)
			{
				PRO_bPolled = false;
				// Asynchronous mode has no merge buffer, so any pending merged updates are
				// discarded.
				PRO_oCurNm = null;
				PRO_lCurMerged = 0;
			}
		}
		//===============================
		//===============================
		/// <summary>Returns the list of pending images</summary>
		/// <returns>ArrayList of queued com.prideren.omne.om.OMByteBuffer</returns>
		/// <since>2.11</since>
		protected internal IList images()
		{
			return PRO_oPendingImages;
		}
		/// <summary>Invoked to clear the list of pending images</summary>
		/// <since>2.11</since>
		protected internal void  clearImages()
		{
			// A new list is assigned instead of clearing the old one, so a list already returned
			// by images() keeps its queued buffers.
			PRO_oPendingImages = new System.Collections.ArrayList();
		}
		/// <summary>Invoked to notify image</summary>
		/// <param name="oNm">The OMNM object to fire</param>
		/// <param name="oCb">Callback to notify</param>
		/// <since>2.11</since>
		protected internal void  notifyImage(com.prideren.omne.om.OMNM oNm, WatchCb oCb)
		{
			lock (this)
			{
				// Images are counted before the gates are checked, so getImagesCount also includes
				// ignored images.
				PRO_lImages++;
				//simple update
				if ((!PRO_bDeleted) && PRO_bEnabled)
				{
					try
					{
						if (PRO_bPolled)
						{
							// In polled mode an image is queued as a serialized buffer instead of
							// being fired, and images() hands the queue to the caller. Callback
							// exceptions are swallowed here so a faulty listener cannot break the
							// engine's dispatch.
							PRO_oPendingImages.Add((System.Object) oNm.OMwriteBuf());
						}
						else
						{
							// The image callback given as a parameter may differ from the watch's
							// own callback. Exceptions are swallowed and the callback is not
							// counted as fired.
							oCb.notify(oNm,com.prideren.omne.om.OMConstants.OM_NOTIFY_IMAGE,this,PRO_oContext);
							PRO_lCallbackFired++;
						}
					}
					catch (System.Exception)
					{
					}
				}
				else
				{
					//bad watch
					PRO_lIgnored++;
				}
			}
		}
		/// <summary>Invoked to notify image</summary>
		/// <param name="oNm">The OMNM object to fire</param>
		/// <since>2.11</since>
		protected internal void  notifyImage(com.prideren.omne.om.OMNM oNm)
		{
			notifyImage(oNm, PRO_oNotify);
		}
		//===============================
		//===============================
		protected internal void  notifyImage(com.prideren.omne.om.OMByteBuffer oBuf)
		{
			lock (this)
			{
				PRO_lImages++;
				//simple update
				if ((!PRO_bDeleted) && PRO_bEnabled)
				{
					try
					{
						PRO_oNotify.notify(new com.prideren.omne.om.OMNM(oBuf),com.prideren.omne.om.OMConstants.OM_NOTIFY_IMAGE,this,PRO_oContext);
						PRO_lCallbackFired++;
					}
					catch (System.Exception)
					{
					}
				}
				else
				{
					//bad watch
					PRO_lIgnored++;
				}
			}
		}
		/// <summary>Invoked to notify asynchronous update</summary>
		/// <param name="oNm">The OMNM object to fire</param>
		/// <param name="lSeqNum">The associated update sequence number</param>
		/// <since>2.11</since>
		protected internal void  notifyAsync(com.prideren.omne.om.OMNM oNm, long lSeqNum)
		{
			lock (this)
			{
				// Updates are counted before the gates are checked, so getUpdatesCount includes
				// updates that were ignored or merged.
				PRO_lUpdates++;
				if ((!PRO_bDeleted) && PRO_bEnabled && PRO_bActivated)
				{
					//required for sync with image
					if (PRO_lLastProcSeqNum == lSeqNum)
					{
						return ;
						
					}
					//Record latest quickly
					PRO_lLastProcSeqNum = lSeqNum;
					if (!PRO_bPolled)
					{
						try
						{
							PRO_oNotify.notify(oNm, com.prideren.omne.om.OMConstants.OM_NOTIFY_UPDATE, this, PRO_oContext);
						}
						catch (System.Exception)
						{
						}
						// The counter is incremented outside the try block, so an update callback
						// that throws still counts as fired. The image and poll paths count only
						// when the callback returns.
						PRO_lCallbackFired++;
					}
					else
					{
						//delayed notification
						//offload checking to the cache
						if (PRO_oCache != null)
						{
							// When a cache is attached, polled updates are merged per key inside
							// the cache, and notifyPolled then fires one callback per changed
							// entry instead of a single merged message.
							PRO_oCache.update(oNm);
						}
						else
						{
							// PRO_oCurNm is set by setPolled and notifyPolled, and is created here
							// when polled mode was set without either having run.
							if (PRO_oCurNm == null)
								PRO_oCurNm = new com.prideren.omne.om.OMNM();
							PRO_oCurNm.OMmerge(oNm);
						}
						PRO_lMergedUpdates++;
						//keep track of number of updates
						PRO_lCurMerged++;
					}
				}
				else
				{
					//bad watch
					PRO_lIgnored++;
				}
			}
		}
		/// <summary>Dump all the merged messages (poll mode only)</summary>
		/// <since>2.11</since>
		protected internal void  notifyPolled()
		{
			lock (this)
			{
				IList imm = null;
				com.prideren.omne.om.OMNM oNm = null;
				com.prideren.omne.om.OMNM oImg = null;
				// Merged updates are delivered only when every gate holds and at least one update
				// was merged since the last poll, so an idle tick fires no callback and keeps the
				// current buffer.
				if ((!PRO_bDeleted) && PRO_bEnabled && PRO_bPolled && PRO_bActivated && PRO_lCurMerged > 0)
				{
					try
					{
						// The new buffer is created before any callback runs because the callback
						// may issue controls against this watch while the old buffer is still
						// being delivered.
						oNm = new com.prideren.omne.om.OMNM();
						//update here before passing so that the app
						//can issue controls in the callback
						if (PRO_oCache != null)
						{
							imm = PRO_oCache.getChanged();
							//loop
							for (int i = 0, l = imm.Count; i < l; i++)
							{
								oImg = (com.prideren.omne.om.OMNM) imm[i];
								PRO_oNotify.notify(oImg, com.prideren.omne.om.OMConstants.OM_NOTIFY_UPDATE, this, PRO_oContext);
								PRO_lCallbackFired++;
							}
							PRO_oCache.clearChanged();
						}
						else
						{
							PRO_oNotify.notify(PRO_oCurNm,com.prideren.omne.om.OMConstants.OM_NOTIFY_UPDATE,this,PRO_oContext);
							PRO_lCallbackFired++;
						}
					}
					catch (System.Exception)
					{
					}
					finally
					{
						// set the next buffer, clear the current merge counter
						PRO_oCurNm = oNm;
						PRO_lCurMerged = 0;
					}
				}
			}
		}
		/// <summary>Flash on: invoked at each clock ticks to update flash indicator</summary>
		/// <param name="oNm">The OMNM object to fire</param>
		/// <since>2.11</since>
		protected internal void  notifyFlashOn(com.prideren.omne.om.OMNM oNm)
		{
			lock (this)
			{
				// The flasher state is changed even when the watch is deleted or disabled, and the
				// flash state is set to true afterwards, so the indicator clock keeps running
				// while notifications are suppressed.
				PRO_oFlasher.change();
				if ((!PRO_bDeleted) && PRO_bEnabled)
				{
					try
					{
						PRO_oNotify.notify(oNm, com.prideren.omne.om.OMConstants.OM_NOTIFY_FLASH_ON, this, PRO_oContext);
						PRO_lCallbackFired++;
					}
					catch (System.Exception)
					{
					}
				}
				PRO_bFlashState = true;
			}
		}
		/// <summary>Flash off: invoked when the indicator flash\dark state changes</summary>
		/// <since>2.11</since>
		protected internal void  notifyFlashOff()
		{
			lock (this)
			{
				// The dark state is recorded before the gates are checked, so the flash state
				// stays correct even when no callback is fired.
				PRO_bFlashState = false;
				// Flash-off also checks PRO_bNotifyFlash, so calling disableFlash stops off
				// notifications, while the flasher object created earlier is kept.
				if ((!PRO_bDeleted) && PRO_bEnabled && PRO_bNotifyFlash)
				{
					try
					{
						PRO_oNotify.notify(null,com.prideren.omne.om.OMConstants.OM_NOTIFY_FLASH_OFF,this,PRO_oContext);
						PRO_lCallbackFired++;
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
		/// <summary>Time-out: invoked when the time-out clock elapses</summary>
		/// <since>2.11</since>
		protected internal void  notifyTimeOut()
		{
			lock (this)
			{
				if ((!PRO_bDeleted) && PRO_bEnabled)
				{
					try
					{
						PRO_oNotify.notify(null,com.prideren.omne.om.OMConstants.OM_NOTIFY_TIMEOUT,this,PRO_oContext);
						PRO_lCallbackFired++;
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
		protected internal void save(com.prideren.omne.om.OMByteBuffer oBuf)
		{
			oBuf.OMappend(save());
		}
		/// <since>2.11</since>
		protected internal com.prideren.omne.om.OMByteBuffer save()
		{
			com.prideren.omne.om.OMByteBuffer oBuf = new com.prideren.omne.om.OMByteBuffer();
			com.prideren.omne.om.OMNM oNm = new com.prideren.omne.om.OMNM();
			if (PRO_iType == WATCH_IMAGE || PRO_iType == WATCH_IMAGE_AND_UPDATES)
			{
				//this special rule will be handled by the Engine objects (FormUI)
				if (PRO_oRqInfo.getRqName().CompareTo("welteno_login") == 0)
				{
					oBuf.OMappend(oNm.OMwriteBuf());
					return oBuf;
				}
			}
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_ROUTING_MSG_TYPE, "WatchInfo");
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_QUEUED_MSG_TYPE, System.Convert.ToString(PRO_iType));
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateRq);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_CONTROL, PRO_sUpdateCancelRq);
			// The key set count and the subscription count are written first, but restore reads by
			// fixed positions and does not use them to read the blocks that follow.
			if (PRO_oKeysList != null)
				oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, System.Convert.ToString(PRO_oKeysList.Count));
			else
				oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, System.Convert.ToString(0));
			if (PRO_oFldsList != null)
				oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, System.Convert.ToString(PRO_oFldsList.Count));
			else
				oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, System.Convert.ToString(0));
			com.prideren.omne.om.OMField[] aoSub;
			System.String sTimeOut;
			if (PRO_bTimeOut)
				sTimeOut = "true";
			else
				sTimeOut = "false";
			System.String sNotifyFlash;
			if (PRO_bNotifyFlash)
				sNotifyFlash = "true";
			else
				sNotifyFlash = "false";
			System.String sActivated;
			if (PRO_bActivated)
				sActivated = "true";
			else
				sActivated = "false";
			System.String sEnabled;
			if (PRO_bEnabled)
				sEnabled = "true";
			else
				sEnabled = "false";
			System.String sPolled;
			if (PRO_bPolled)
				sPolled = "true";
			else
				sPolled = "false";
			System.String sCacheEnabled;
			if (PRO_oCache != null)
				sCacheEnabled = "true";
			else
				sCacheEnabled = "false";
			System.String bSubAll;
			if (PRO_bSubAll)
				bSubAll = "true";
			else
				bSubAll = "false";
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, sTimeOut);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, sNotifyFlash);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, sEnabled);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, sActivated);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, sPolled);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, System.Convert.ToString(PRO_lFlashInterval));
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, System.Convert.ToString(PRO_lTimeOut));
			// This extra field is written only for image watches. It is not an application field,
			// so it does not shift the positions of the application fields.
			if (PRO_iType == WATCH_IMAGE || PRO_iType == WATCH_IMAGE_AND_UPDATES)
				oNm.OMaddData(com.prideren.omne.om.OMFieldIds.MNM_OBJECT_KEY, System.Convert.ToString(PRO_oRqInfo.GetHashCode()));
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, sCacheEnabled);
			oNm.OMaddData(com.prideren.omne.om.OMConstants.OM_FID_APPLICATION, bSubAll);
			oBuf.OMappend(oNm.OMwriteBuf());
			//save cache keys
			if (PRO_oCache != null)
			{
				oNm = new com.prideren.omne.om.OMNM();
				// Only the cache key ids are saved. Added multiplexer fields and cached data are
				// not written.
				int[] aiKeys = PRO_oCache.getKeys();
				for (int i = 0; i < aiKeys.Length; i++)
					oNm.OMaddField(aiKeys[i]);
				oBuf.OMappend(oNm.OMwriteBuf());
			}
			if (PRO_oKeysList != null)
			{
				for (int j = 0, k = PRO_oKeysList.Count; j < k; ++j)
				{
					oNm = new com.prideren.omne.om.OMNM();
					aoSub = (com.prideren.omne.om.OMField[]) PRO_oKeysList[j];
					for (int i = 0; i < aoSub.Length; ++i)
					{
						oNm.OMaddData(aoSub[i]);
					}
					oBuf.OMappend(oNm.OMwriteBuf());
				}
			}
			if (PRO_oFldsList != null)
			{
				for (int j = 0, k = PRO_oFldsList.Count; j < k; ++j)
				{
					oNm = new com.prideren.omne.om.OMNM();
					aoSub = (com.prideren.omne.om.OMField[]) PRO_oFldsList[j];
					for (int i = 0; i < aoSub.Length; ++i)
					{
						oNm.OMaddData(aoSub[i]);
					}
					oBuf.OMappend(oNm.OMwriteBuf());
				}
			}
			return oBuf;
		}
	}
}
