/*
 * Keeps a client-side table of drip orders keyed by drip id and exchanges drip requests with the
 * order server through one static callback instance. Outgoing calls (enable, disable, remove,
 * modify) build an OMNM message holding a request id and the drip id. They send it with
 * putINTRequest and pass the drip id as context. Replies come back to notify, which routes submit
 * and remove replies to handlers run on the connection's UI thread. Updates enter through
 * HandleDripData, which creates or refreshes entries, records status changes and raises the static
 * events. The disable-then-re-enable flow relies on an EnableAfter marker that a later full update
 * consumes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// Represents an Drip Order entity
	/// </summary>
	public class DripOrder : RqCb
	{
		#region Private Data Members
		/// <summary>
		/// Singleton callback built in the static constructor. Every request this class sends names
		/// it via RqCB, so all replies land in notify on this one instance rather than on the drip
		/// entries.
		/// </summary>
		private static RqCb PRI_oRqcb;

		/// <summary>
		/// Shared table of known drips keyed by drip id and kept in key order. It is filled only by
		/// HandleDripOrder and emptied by HandleRemoveDrip or a "removed" status. Both of those
		/// check ContainsKey first, so a second removal for the same id does nothing.
		/// </summary>
		public static SortedList<string, DripOrder> PUB_oDripOrders;
		/// <summary>
		/// One string per DripDataPos member, read and written through the indexer; slots stay null
		/// until an update fills them.
		/// </summary>
		private string[] PRI_sData;
		/// <summary>
		/// Order record parsed from the first update for this drip; null when that update lacked
		/// exchange or symbol.
		/// </summary>
		public OrderRecord PUB_oOrder;		
		#endregion

		#region Request Id Constants

		/// <summary>
		/// Request ids sent in the REQUEST field and matched again in HandleDripResponse, where
		/// only submit and remove replies get their own handling.
		/// </summary>
		private const string DRIP_SUBMIT = "omd_submit_drip_order";
		private const string DRIP_ENABLE = "omd_enable_drip_order";
		private const string DRIP_DISABLE = "omd_disable_drip_order";
		private const string DRIP_REMOVE = "omd_remove_drip_order";
		private const string DRIP_MODIFY = "omd_modify_drip_order";
		#endregion

		#region Public Events
		/// <summary>
		/// All four events are static and are raised by the handlers below on whatever thread runs
		/// them. OnDripRemoved passes null for the order when it comes from a remove reply, and the
		/// stored entry when it comes from a "removed" status.
		/// </summary>
		public delegate void DripHandler(string sDripId, DripOrder oDrip);
		public static event DripHandler OnDripAdded;
		public static event DripHandler OnDripRemoved;
		public static event DripHandler OnDripStatusChanged;
		public static event DripHandler OnDripModified;

		#endregion

		#region Properties

		/// <summary>
		/// Retrieves the RqCb
		/// </summary>
		public static RqCb RqCB
		{
			get { return PRI_oRqcb; }
		}
		#endregion

		#region Constructor(s)

		/// <summary>
		/// Static Constructor
		/// </summary>
		static DripOrder()
		{
			try
			{
				// The table is created before the singleton; a failure here is only logged, not
				// rethrown.
				PUB_oDripOrders = new SortedList<string, DripOrder>();
				DripOrder.PRI_oRqcb = new DripOrder();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}

		/// <summary>
		/// The Default(Public) Constructor
		/// </summary>
		public DripOrder()
		{
			try
			{
				// For an enum, GetFields returns one static field per member plus the instance
				// value__ field, so subtracting one gives one slot per member. For example, an
				// enum of 3 members yields 4 fields and a 3-slot array.
				PRI_sData = new string[typeof(DripDataPos).GetFields().Length - 1];
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		#endregion

		#region Indexers

		/// <summary>
		/// Get or Set the data at the specified position(of DripDataPos)
		/// </summary>
		public string this[DripDataPos oPos]
		{
			// The enum value is used directly as the slot index, so the member order of
			// DripDataPos fixes the array layout.
			get{return PRI_sData[(int)oPos];}
            set { PRI_sData[(int)oPos] = value; }
        }
		#endregion

		#region RqCb Implementation
		/// <summary>
		/// Results 0 and -1 both end the request and drop it from the pending set. Any other result
		/// leaves the request registered and goes to HandleDripResponse.
		/// </summary>
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				string sErrorText = "";
				int iRet;
				// Only the return code steers the branches below.
				iRet = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sErrorText);

				string sReqId = oOMReq.OMgetRequest();

				if (iRet == 0)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
				}
				else if (iRet == -1)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
				}
				else
				{
					// The reply is passed on together with its request so the handler can read the
					// request id and context.
					HandleDripResponse(oMnm, oOMReq);
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		#endregion

		#region OrderHandlers

		private static void HandleDripResponse(OMNM oMnm, OMRequest oOMReq)
		{
			try
			{
				// Replies may arrive off the UI thread. Invoke re-runs this method synchronously
				// on the thread owning PUB_oOmneConn, and the return keeps the original call from
				// handling the reply a second time.
				if (AppMain.PUB_oOmneConn.InvokeRequired)
				{
					AppMain.PUB_oOmneConn.Invoke(new OmnmWrapWithRequest(HandleDripResponse), new object[] { oMnm, oOMReq });
					return;
				}
                // Enable, disable and modify replies match no case and are dropped here.
                switch (oOMReq.OMgetRequest())
				{
                    case DripOrder.DRIP_SUBMIT:
                        HandleSubmitDrip(oMnm, oOMReq);
						break;
                    case DripOrder.DRIP_REMOVE:
                        HandleRemoveDrip(oMnm, oOMReq);
						break;
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}

        private static void HandleSubmitDrip(OMNM oMnm, OMRequest oOMReq)
        {
            try
            {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.Invoke(new OmnmWrapWithRequest(HandleSubmitDrip), new object[] { oMnm, oOMReq });
                    return;
                }
                // A reply carrying a new drip id, whose request context was a DripOrder, triggers
                // an immediate enable request, so a submitted drip is switched on without a
                // further step. The context object is not put in the table here; entries are only
                // created by HandleDripOrder.
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID) > 0)
                {
                    DripOrder oDrip;
                    if ((oDrip = oOMReq.OMgetContext() as DripOrder) != null)
                    {
                       
						string sDripId = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, 0);
                        DripOrder.EnableDripOrder(sDripId);    
                    }
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        private static void HandleRemoveDrip(OMNM oMnm, OMRequest oOMReq)
        {
            try
            {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.Invoke(new OmnmWrapWithRequest(HandleRemoveDrip), new object[] { oMnm, oOMReq });
                    return;
                }

                // Get the drip order Id
                string sDripId;
                // RemoveDripOrder passes the drip id string as context, so any other context type
                // ends the handler.
                if ((sDripId = oOMReq.OMgetContext() as string) == null)
                {
                    return;
                }

                // The entry may already be gone if a "removed" status update reached
                // HandleDripStatus first.
                if (! PUB_oDripOrders.ContainsKey(sDripId))
                {
                    return;
                }

                PUB_oDripOrders.Remove(sDripId);

                // Fire the event
                if (OnDripRemoved != null)
                {
                    OnDripRemoved(sDripId, null);
                }            
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }


        // Enable a drip order
        public static void EnableDripOrder(string sDripId)
        {
            try
            {
                 // The drip id doubles as the request context, which is how reply handlers such as
                 // HandleRemoveDrip find the entry. The local Status is not changed here; only a
                 // later status update changes it.
                 OMNM oMnm = new OMNM();
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, DRIP_ENABLE);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, sDripId);
                AppMain.PUB_oOmneConn.putINTRequest(oMnm, DripOrder.RqCB, sDripId);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }          
        }

        public static void EnableAllDripOrders()
        {
            try
            { 
                // Status is compared ignoring case, and a null status never equals "disabled", so
                // drips with no status yet are skipped. The loop only sends requests and changes
                // no local state.
                foreach (var sDripId in PUB_oDripOrders.Keys)
                {
                    var oDrip = PUB_oDripOrders[sDripId];

                    if (string.Compare(oDrip[DripDataPos.Status], "disabled", true) == 0)
                    {
                        var oMnm = new OMNM();
                        oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, DRIP_ENABLE);
                        oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, sDripId);
                        AppMain.PUB_oOmneConn.putINTRequest(oMnm, DripOrder.RqCB, sDripId);
                    }
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public static void DisableAllDripOrders()
        {
            try
            {
                // Mirror of EnableAllDripOrders: only drips whose status is "enabled", in any
                // letter case, get a disable request.
                foreach (var sDripId in PUB_oDripOrders.Keys)
                {
                    var oDrip = PUB_oDripOrders[sDripId];

                    if (string.Compare(oDrip[DripDataPos.Status], "enabled", true) == 0)
                    {
                        var oMnm = new OMNM();
                        oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, DRIP_DISABLE);
                        oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, sDripId);
                        AppMain.PUB_oOmneConn.putINTRequest(oMnm, DripOrder.RqCB, sDripId);
                    }
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public static void DisableDripOrder(string sDripId)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, DRIP_DISABLE);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, sDripId);
                AppMain.PUB_oOmneConn.putINTRequest(oMnm, DripOrder.RqCB, sDripId);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        public static void DisableDripOrder(DripOrder oDripOrder, string sDripId)
        {
            try
            {
                // Check if the drip order is currently "enabled"
                // if yes, send a request to disable, after the curr order is done
                // the responses will take care of enabling it again

                if (string.Compare(oDripOrder[DripDataPos.Status], "enabled", true) == 0)
                {
                    // This marker is read only in HandleDripOrder for an existing drip, which
                    // HandleDripData reaches only when an update carries ESID_INTERVAL. A
                    // status-only update goes to HandleDripStatus and leaves the marker set. A
                    // drip not currently enabled gets no marker and no request.
                    oDripOrder[DripDataPos.EnableAfter] = "enabled";
                    DripOrder.DisableDripOrder(sDripId);
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }  
        }

        // Remove a drip order
        public static void RemoveDripOrder(string sDripId)
        {
            try
            {
                OMNM oMnm = new OMNM();
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, DRIP_REMOVE);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, sDripId);
                AppMain.PUB_oOmneConn.putINTRequest(oMnm, DripOrder.RqCB, sDripId);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }  
        }
        
        public static void SubmitDripOrder(DripOrder oOrder, OMNM oMnm)
        {
        }

        public static void ModifyDripOrder(DripOrder oOrder)
        {
            try
            {
                // The drip id is taken from the entry itself, so the entry must already hold it,
                // as every entry built by HandleDripOrder does.
                string sDripId = oOrder[DripDataPos.DripId];

                OMNM oMnm = new OMNM();
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.REQUEST, DRIP_MODIFY);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, sDripId);
                // Interval and the start and end times are always added. StartSSM and EndSSM go
                // back under the same SSBOE field ids they were read from in HandleDripOrder.
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_INTERVAL, oOrder[DripDataPos.Interval]);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_START_SSBOE, oOrder[DripDataPos.StartSSM]);
                oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_END_SSBOE, oOrder[DripDataPos.EndSSM]);

                // Quantity and order count are added only when their slots were filled, so an
                // unset slot is left out of the message.
                if (oOrder[DripDataPos.TotalQty] != null)
                {
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_TOTAL_QTY, oOrder[DripDataPos.TotalQty]);
                }

                if (oOrder[DripDataPos.NumOrders] != null)
                {
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_NUM_ORDERS, oOrder[DripDataPos.NumOrders]);
                }

                // Limit ticks travel only together with a limit field that MainFrame.IsEmpty
                // reports as non-empty.
                if(! MainFrame.IsEmpty(oOrder[DripDataPos.LimitField]))
				{
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_LIMIT_FIELD, oOrder[DripDataPos.LimitField]);
                    oMnm.OMaddData((int)OmneFieldDictionary.FIELD.ESID_LIMIT_TICKS, oOrder[DripDataPos.LimitTicks]);
                }

                // The reply reaches notify like the other requests; a modify reply matches no case
                // in HandleDripResponse.
                AppMain.PUB_oOmneConn.putINTRequest(oMnm, DripOrder.RqCB, sDripId);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
		#endregion

        #region Update Handlers

        // Called when the drip order is added / modified / enabled / disabled
        public static void HandleDripData(OMNM oMnm)
        {
            try
            {
				            
				string sDripId;

                // Messages without a drip id are ignored.
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID) > 0)
                {
                    sDripId = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, 0);
                }
                else
                {
                    return;
                }
                // An unknown id always builds a new entry. For a known id, a message with
                // ESID_INTERVAL is a full refresh, one with only ESID_STATUS is a status change,
                // and one with neither changes nothing. For example, a known id with status
                // "disabled" and no interval goes to HandleDripStatus.
                if (! DripOrder.PUB_oDripOrders.ContainsKey(sDripId))
                {
                    HandleDripOrder(oMnm);
                }
                else
                {
                    if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_INTERVAL) > 0)
                    {
                        HandleDripOrder(oMnm);
                    }
                    else if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_STATUS) > 0)
                    {
                        HandleDripStatus(oMnm);
                    }
                }              
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }  
        }
     
        private static void HandleDripStatus(OMNM oMnm)
        {
            try
            {
                string sDripId = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, 0);

                if (!DripOrder.PUB_oDripOrders.ContainsKey(sDripId))
                {
                    return;
                }

                DripOrder oDrip = DripOrder.PUB_oDripOrders[sDripId];

				// Status is overwritten on every call, while Remarks keeps its previous text
				// unless TEXT_MSG is present.
				oDrip[DripDataPos.Status] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_STATUS, 0);

				if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.TEXT_MSG) > 0)
				{
					oDrip[DripDataPos.Remarks] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.TEXT_MSG, 0);
				}

                // This is an exact, case-sensitive match, unlike the case-insensitive checks in
                // EnableAllDripOrders and DisableAllDripOrders. The entry is removed before
                // OnDripRemoved fires, so handlers already see the table without it.
                if (oDrip[DripDataPos.Status] == "removed")
                {
                    DripOrder.PUB_oDripOrders.Remove(sDripId);

                    // Fire the event
                    if (OnDripRemoved != null)
                    {
                        OnDripRemoved(sDripId, oDrip);
                    }                    
                }
                else
                {
                    if (OnDripStatusChanged != null)
                    {
                        OnDripStatusChanged(sDripId, oDrip);
                    }                    
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }  
        }

        private static void HandleDripOrder(OMNM oMnm)
        {
            try
            {
				int[,] iMap = OrderStore.PUB_iFieldMap;

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID) == 0)
                    return;

                string sDripId = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_DRIP_ID, 0);
                bool bNew;
                DripOrder oDrip;

                // A known id reuses the stored entry, so fields absent from this message keep
                // their earlier values.
                if (DripOrder.PUB_oDripOrders.ContainsKey(sDripId))
                {
                    bNew = false;
                    oDrip = DripOrder.PUB_oDripOrders[sDripId];
                }
                else
                {
                    bNew = true;
                    oDrip = new DripOrder();
                }

                oDrip[DripDataPos.DripId] = sDripId;

                // Interval is read without a field-count check; for a known id HandleDripData
                // routes here only when ESID_INTERVAL is present.
                oDrip[DripDataPos.Interval] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_INTERVAL, 0);

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_START_SSBOE) > 0)
                {
                    // StartSsboe and StartSSM below are both filled from ESID_START_SSBOE, and
                    // EndSsboe and EndSSM both from ESID_END_SSBOE, so each pair holds the same
                    // string.
                    oDrip[DripDataPos.StartSsboe] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_START_SSBOE, 0);
                }
              
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_START_USECS) > 0)
                {
                    oDrip[DripDataPos.StartUsecs] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_START_USECS, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_END_SSBOE) > 0)
                {
                    oDrip[DripDataPos.EndSsboe] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_END_SSBOE, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_END_USECS) > 0)
                {
                    oDrip[DripDataPos.EndUsecs] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_END_USECS, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_START_MODE) > 0)
                {
                    oDrip[DripDataPos.StartMode] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_START_MODE, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_END_MODE) > 0)
                {
                    oDrip[DripDataPos.EndMode] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_END_MODE, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_START_SSBOE) > 0)
                {
                    oDrip[DripDataPos.StartSSM] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_START_SSBOE, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_END_SSBOE) > 0)
                {
                    oDrip[DripDataPos.EndSSM] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_END_SSBOE, 0);
                }
 
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_TOTAL_QTY) > 0)
                {
                    oDrip[DripDataPos.TotalQty] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_TOTAL_QTY, 0);
                }   
             
               if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_NUM_ORDERS) > 0)
                {
                    oDrip[DripDataPos.NumOrders] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_NUM_ORDERS, 0);
                }
               
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_LIMIT_FIELD) > 0)
                {
                    oDrip[DripDataPos.LimitField] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_LIMIT_FIELD, 0);
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_LIMIT_TICKS) > 0)
                {
                    oDrip[DripDataPos.LimitTicks] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_LIMIT_TICKS, 0);
                }
              
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_STATUS) > 0)
                {
                    oDrip[DripDataPos.Status] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ESID_STATUS, 0); 
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.TEXT_MSG) > 0)
                {
                    oDrip[DripDataPos.Remarks] = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.TEXT_MSG, 0);
                }

                if (bNew)
                {
					// The order record is parsed only for a new drip; refreshes of an existing
					// drip keep the record built the first time.
					oDrip.PUB_oOrder = HandleOrderData(oMnm);
                    // The entry joins the table only after all fields are set, so OnDripAdded
                    // handlers and later lookups see a filled entry.
                    DripOrder.PUB_oDripOrders.Add(sDripId, oDrip);

                    // Fire the event
                    if (OnDripAdded != null)
                    {
                        OnDripAdded(sDripId, oDrip);
                    }                    
                }
                else
                {
                    // Consumes the marker set by DisableDripOrder(DripOrder, string), clearing it
                    // before the enable request so the next refresh does not enable again. For
                    // example, an enabled drip is disabled with the marker, and the following
                    // interval-bearing update clears it and sends DRIP_ENABLE.
                    if (oDrip[DripDataPos.EnableAfter] == "enabled")
                    {
                       oDrip[DripDataPos.EnableAfter] = null;
                       EnableDripOrder(sDripId);
                    }

                    // Fire the event
                    if (OnDripModified != null)
                    {
                        OnDripModified(sDripId, oDrip);
                    }
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }  
        }

		// Called after drip order is added, to deserialize the order structure
		private static OrderRecord HandleOrderData(OMNM oMnm)
        {
            try
            {
				OrderRecord oOrder;
				string sToken = string.Empty;
				string sExchange = string.Empty;
				string sSymbol = string.Empty;
				int[,] iMap = OrderStore.PUB_iFieldMap;

                // Exchange and symbol are both needed to form the token. If either is missing the
                // method returns null, and the drip keeps a null PUB_oOrder.
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.SCD_EXCHANGE) > 0 &&
                    oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.SCD_SYMBOL) > 0)
                {
                    sExchange = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.SCD_EXCHANGE, 0);
                    sSymbol = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.SCD_SYMBOL, 0);
                    sToken = AppMain.generateToken(sExchange, sSymbol);
                }
                else
                {
                    return null;
                }

				oOrder = new OrderRecord();


                // Account key and token are set first, so a map row naming the same slot
                // overwrites them in the loop below.
                oOrder.Set((int)OrderDataPos.AccountKey, AppMain.GenerateAccKey(oMnm));
                sToken = AppMain.generateToken(sExchange, sSymbol);
                oOrder.Set((int)OrderDataPos.Token, sToken);

                // Each row of PUB_iFieldMap pairs an order slot in column 0 with a message field
                // id in column 1. A row {p, f} copies the first value of field f into slot p only
                // when f is present, so absent fields leave their slots unset.
                int iCount = iMap.GetLength(0);
                for (int i = 0; i < iCount; i++)
                {
                    if (oMnm.OMgetFieldCount(iMap[i, 1]) > 0)
                    {
                        oOrder.Set(iMap[i, 0], oMnm.OMgetDataString(iMap[i, 1], 0));
                    }
                }


                // Runs after the map loop because it reads LoginId and AuthId from the record,
                // which that loop may have filled.
                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ESID_LAST_ID) > 0)
                {
                    oOrder.Set((int)OrderDataPos.OldAuthId, AppMain.generateToken(oOrder.Get((int)OrderDataPos.LoginId), oOrder.Get((int)OrderDataPos.AuthId)));
                }

                if (oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.TRIGGER_PRICE) > 0)
                {
                    // Set after the loop, so this value wins over any map row for the trigger
                    // slot.
                    oOrder.Set((int)OrderDataPos.Trigger, oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.TRIGGER_PRICE, 0));
                }

                //add the symbol to the hash and request its details if the symbol has not been added before
                if (!AppMain.PUB_oMarketStore.Contains(sToken) && !AppMain.PUB_oSymbolHash.Contains(sToken))
                {
                    AppMain.PUB_oLoginSymbHandler.RqCheckAndGetSymbolDetails(sToken, sExchange, sSymbol, "gui_get_sym_details_only");
                }

                return oOrder;
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
                // An exception gives the same null result as a message without exchange or symbol.
                return null;
            }
        }
		#endregion

		#region New Order Window
		/// <summary>
		/// Passes the basket id to the place order window given as context
		/// </summary>
        private static void HandlePlaceOrderWindow(object oContext, string sBasketId)
        {
            try
            {
                EZPlaceOrder EzPlaceOrder;
                if ((EzPlaceOrder = oContext as EZPlaceOrder) != null)
                {
                    // A form whose handle is not yet created, or that is disposed or being
                    // disposed, is skipped before SetOrderId is called.
                    if (!EzPlaceOrder.IsHandleCreated)
                    {
                        return;
                    }

                    if (EzPlaceOrder.IsDisposed || EzPlaceOrder.Disposing)
                    {
                        return;
                    }

                    EzPlaceOrder.SetOrderId(sBasketId);
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }         
        }
        #endregion
    }
}
