/*
 * Takes broadcast messages from a watch callback and applies them to the application's in-memory
 * stores of orders, fills, accounts, limits and settings. notify either posts each message to the
 * main window straight away or, until the order store's PUB_bWOCompleted flag is set, keeps a copy
 * in a static cache that ProcessCachedMnms later replays through HandleData. HandleData tests
 * which field ids a message carries, in a fixed order, and sends it to one handler per kind of
 * record. Most handlers build a store key from message fields, find or create the record, and copy
 * values through a two-column field map (column 0 is the record position, column 1 the message
 * field id). They then hand the record back to the store's Add, usually with a notification code.
 * Each method catches and logs its own exceptions, so a bad message is dropped without stopping
 * the caller.
 */
using System;
using System.Collections.Generic;

using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// Watch callback object whose instance method notify receives broadcasts; all the state it
	/// keeps (sequence numbers and the message cache) is static, so every instance shares it.
	/// </summary>
	[Serializable]
	public class IntBrdcastWatcher : com.prideren.omne.ose.WatchCb
	{
		/// <summary>
		/// Holds the stream sequence number read during the current type 2 callback; it is only
		/// compared with PRI_iSeqNo inside notify.
		/// </summary>
		static long iSeqNo;

		/// <summary>
		/// Sequence number of the last type 2 callback that was processed; starting at -1 means the
		/// first type 2 callback goes through unless the connection reports -1.
		/// </summary>
		static long PRI_iSeqNo = -1;

        /// <summary>
        /// Messages that arrived before the order store reported PUB_bWOCompleted, kept in arrival
        /// order until ProcessCachedMnms replays and clears them.
        /// </summary>
        static List<OMNM> PRI_oCachedMnms = new List<OMNM>();

		/// <summary>
		/// Signature for listeners of order status text: the basket id and a message such as "Order
		/// B1: filled".
		/// </summary>
		public delegate void OrderStatusHandler(string sOrderId, string sMessage);
		/// <summary>
		/// Raised by InsertOrderDetails after each stored order update; handlers run synchronously
		/// on the thread that is handling the broadcast.
		/// </summary>
		public static event OrderStatusHandler OnOrderStatusChanged;

		/// <summary>
		/// Entry point from the watch library; oWatch and oContext are not used, and iType matters
		/// only for the duplicate check.
		/// </summary>
		public void notify(OMNM oMnm, int iType,
			com.prideren.omne.ose.WatchInfo oWatch, object oContext)
		{
			try
			{
                // For type 2 callbacks the connection's stream sequence number is compared with
                // the last one handled; an equal number means the broadcast was already seen, so
                // it is dropped before reaching the window or the cache.
                if (iType == 2)   //if same seq no, then ignore the intbrdcast.
                {
                    iSeqNo = AppMain.PUB_oOmneConn.GetIntStreamSequenceNo();
                    if (PRI_iSeqNo == iSeqNo)
                        return;
                    // Recorded only after the duplicate check passes, so the next type 2 callback
                    // is compared with this number.
                    PRI_iSeqNo = iSeqNo;
                }
                // Before the flag is set the message is not sent to the window; it waits in the
                // cache so it can be applied later through HandleData.
                if (AppMain.PUB_oOrderStore.PUB_bWOCompleted)
                {
                    // SendMessage is synchronous, so this call returns after the main window has
                    // handled message 1028. The GCHandle keeps oMnm reachable, and the receiver
                    // owns the handle; nothing in this file frees it.
                    User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1028, IntPtr.Zero, (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(oMnm));
                }
                else
                {
                    // The cache stores the copy that OMcopy returns, not the object passed to the
                    // callback.
                    PRI_oCachedMnms.Add(oMnm.OMcopy());
                }
			}
			catch(Exception eX)
			{
				// Logging here keeps an exception from propagating back into the watch library.
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        /// <summary>
        /// Replays the cached messages in the order they arrived, through HandleData, which catches
        /// its own exceptions, so one bad message does not stop the rest. The list is emptied once
        /// the loop finishes.
        /// </summary>
        public void ProcessCachedMnms()
        {
            try
            {
                for (int i = 0; i < PRI_oCachedMnms.Count; i++)
                    HandleData(PRI_oCachedMnms[i]);
                PRI_oCachedMnms.Clear();
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		/// <summary>
		/// Dispatcher for a single message. Branches are tried top to bottom and only the first
		/// whose field test passes runs, so order matters. For example, a message with 10300, 50101
		/// and 10303 but no 10311 goes to InsertOrderDetails, while the same message carrying 10311
		/// goes to InsertFillDetails. A message that matches no branch is ignored.
		/// </summary>
		public static void HandleData(OMNM oMnm)
		{
			try
			{
				// Order update: needs 10300 and 50101, no 10311, and any one of 10303, 20001 or
				// 56961.
				if((oMnm.OMgetFieldCount(10300) > 0) && (oMnm.OMgetFieldCount(50101) > 0) && (oMnm.OMgetFieldCount(10311) <= 0) && ((oMnm.OMgetFieldCount(10303) > 0) || (oMnm.OMgetFieldCount(20001) > 0) || (oMnm.OMgetFieldCount(56961) > 0)))
					InsertOrderDetails(oMnm);
				else if((oMnm.OMgetFieldCount(10300) > 0) && (oMnm.OMgetFieldCount(50101) > 0) && (oMnm.OMgetFieldCount(10311) > 0)
					&& ((oMnm.OMgetFieldCount(10303) > 0) || (oMnm.OMgetFieldCount(20001) > 0)))
					InsertFillDetails(oMnm);
				else if((oMnm.OMgetFieldCount(53560) > 0) && (oMnm.OMgetFieldCount(53561) > 0))//got on publisher if changes to trade time
					HandleTradeTime(oMnm);
				else if((oMnm.OMgetFieldCount(10300) > 0) && (oMnm.OMgetFieldCount(56958) > 0)) //got for each intbrdcast
					UpdateOrderElapsedTime(oMnm);
				else if((oMnm.OMgetFieldCount(50101) > 0) && ((oMnm.OMgetFieldCount(10311) > 0) || (oMnm.OMgetFieldCount(10307) > 0))
					&& (oMnm.OMgetFieldCount(20001) > 0) && (oMnm.OMgetFieldCount(10137) == 0)
					&& (oMnm.OMgetFieldCount(20001) > 0))//got for each sod fill			
				{
					// Only the values "sod" and "sod_modify" in 20001 lead to
					// InsertSodFillDetails; any other value matches this branch but does nothing.
					switch(oMnm.OMgetDataString(20001,0))
					{
					case "sod":
						InsertSodFillDetails(oMnm);
						break;
					
					case "sod_modify":
						InsertSodFillDetails(oMnm);
						break;
					}
				}
				else if((oMnm.OMgetFieldCount(54211) > 0) && (oMnm.OMgetFieldCount(54247) > 0)
					&& (oMnm.OMgetFieldCount(20008) > 0))
				{
					// The alert text comes from fields 20008 and 54247 of the message.
					AppMain.PUB_oMainFrame.ShowAdminAlert(oMnm.OMgetDataString(20008, 0), oMnm.OMgetDataString(54247, 0),
						null, 120);
				}
				else if(oMnm.OMgetFieldCount(54295) > 0) //got for each RMS Alert
				{
					if(oMnm != null)
						AppMain.PUB_oMainFrame.ShowRMSWarning(oMnm.OMgetDataString(54008, 0), oMnm.OMgetDataString(54295, 0));
				}
				else if((oMnm.OMgetFieldCount(54002) > 0) && (oMnm.OMgetFieldCount(54003) > 0) && (oMnm.OMgetFieldCount(54008) > 0))
				{
					// A null request type makes HandleNewOrModifyAccount read the request type
					// from field 54288 itself.
					HandleNewOrModifyAccount(null, oMnm);
				}
				else if (oMnm.OMgetFieldCount(58203) > 0)//Limit Copy Trades
				{
					HandleCopyTrades(oMnm);
				}
				else if (oMnm.OMgetFieldCount(54288) > 0 && oMnm.OMgetFieldCount(54003) > 0 && oMnm.OMgetFieldCount(54008) > 0 && oMnm.OMgetDataString(54288, 0) == ClientRequests.MAITRE_MOD_ACCOUNT)// for account City, State modification
				{
					// The request type is passed explicitly because this branch has already
					// checked that 54288 equals MAITRE_MOD_ACCOUNT.
					HandleNewOrModifyAccount(ClientRequests.MAITRE_MOD_ACCOUNT, oMnm);
				}
				else if (oMnm.OMgetFieldCount(54342) > 0) //if same user logs in via another instance, the previous login should be logged out by the server.
				{
					// The flag and DisableReconnect are set before OnForceLogout is queued, so the
					// connection does not try to reconnect while the logout is handled.
					AppMain.PUB_bForceLogout = true;
					AppMain.PUB_oOmneConn.DisableReconnect();
					// BeginInvoke queues OnForceLogout and returns without waiting for it to run.
					AppMain.PUB_oOmneConn.BeginInvoke(new Action(AppMain.PUB_oOmneConn.OnForceLogout));                    
				}
				else if ((oMnm.OMgetFieldCount(54008) > 0) && (oMnm.OMgetFieldCount(10105) > 0) && (oMnm.OMgetFieldCount(54019) > 0))
				{
					// Field 749 is the product string read by UpdateRMSProductSettings; if it is
					// present the product-level settings are updated, otherwise the account-level
					// ones.
					if (oMnm.OMgetFieldCount(749) > 0)
						UpdateRMSProductSettings(oMnm);
					else
						UpdateRMSAccountSettings(oMnm);
				}
				else if ((oMnm.OMgetFieldCount(54288) > 0) && (oMnm.OMgetFieldCount(54008) > 0)
						&& ((oMnm.OMgetFieldCount(57003) > 0) || (oMnm.OMgetFieldCount(31045) > 0) || (oMnm.OMgetFieldCount(31042) > 0) || (oMnm.OMgetFieldCount(53530) > 0) 
						|| (oMnm.OMgetFieldCount(53540) > 0) || (oMnm.OMgetFieldCount(53544)>0) || (oMnm.OMgetFieldCount(57004) > 0)))
				{
					// Same product-versus-account choice as the branch above, for messages that
					// carry request type 54288 with one of the listed setting fields.
					if (oMnm.OMgetFieldCount(749) > 0)
						UpdateRMSProductSettings(oMnm);
					else
						UpdateRMSAccountSettings(oMnm);
				}
				else if (oMnm.OMgetFieldCount(40019) > 0)
				{
					// The target level is picked from the first id field found: 54008, then 54014,
					// then 54013. If none is present the message is ignored.
					if (oMnm.OMgetFieldCount(54008) > 0) //Acc NTS
						UpdateNTSSettingsAcc(oMnm);
					else if (oMnm.OMgetFieldCount(54014) > 0) //IB NTS
						UpdateNTSSettingsIB(oMnm);
					else if (oMnm.OMgetFieldCount(54013) > 0) //FCM NTS
						UpdateNTSSettingsFCM(oMnm);
				}
				else if (oMnm.OMgetFieldCount(53389) > 0)
				{
					// Same level order as the branch above: 54008, then 54014, then 54013.
					if (oMnm.OMgetFieldCount(54008) > 0) //Acc SM
						UpdateSMACProductSettingsAcc(oMnm);
					else if (oMnm.OMgetFieldCount(54014) > 0) //IB SM
						UpdateSMACProductSettingsIB(oMnm);
					else if (oMnm.OMgetFieldCount(54013) > 0) //FCM SM
						UpdateSMACProductSettingsFCM(oMnm);
				}
				else if ((oMnm.OMgetFieldCount(54008) > 0) && ((oMnm.OMgetFieldCount(56971) > 0) || (oMnm.OMgetFieldCount(57398) > 0) || (oMnm.OMgetFieldCount(57009) > 0)))
					UpdateCashOnHand(oMnm);
				else if ((oMnm.OMgetFieldCount(54008) > 0) && (oMnm.OMgetFieldCount(57400) > 0))
					UpdateTBillBalance(oMnm);
				else if ((oMnm.OMgetFieldCount(54008) > 0) && ((oMnm.OMgetFieldCount(31040) > 0) || (oMnm.OMgetFieldCount(31047) > 0) || (oMnm.OMgetFieldCount(53545) > 0) 
					|| (oMnm.OMgetFieldCount(53537) > 0) || (oMnm.OMgetFieldCount(53558) > 0) || (oMnm.OMgetFieldCount(53559) > 0) || (oMnm.OMgetFieldCount(53590) > 0) || (oMnm.OMgetFieldCount(53591) > 0) || (oMnm.OMgetFieldCount(53592) > 0) || (oMnm.OMgetFieldCount(31049) > 0)))
					RMSWatcher.UpdateAccountAuoLiqValue(oMnm);
				else if ((oMnm.OMgetFieldCount(54008) > 0) && (oMnm.OMgetFieldCount(53570) > 0))
					RMSWatcher.UpdateAccountAuoLiqStatus(oMnm);
				else if (oMnm.OMgetFieldCount(56972) > 0)
					UpdateCheckMinBal(oMnm);
				else if((oMnm.OMgetFieldCount(54288) > 0) &&
				   (oMnm.OMgetFieldCount(53554) > 0)
				   && (oMnm.OMgetFieldCount(54008) > 0))
				{
					// Passes the request type from 54288 so that AccCriteriaResponse can tell
					// which request the broadcast answers.
					AccCriteriaResponse.HandleDataBrd(oMnm, oMnm.OMgetDataString(54288, 0));
				}
				else if((oMnm.OMgetFieldCount(54288) > 0)
				   && (oMnm.OMgetFieldCount(31003) > 0)
				   && (oMnm.OMgetFieldCount(54008) > 0)
					&& (oMnm.OMgetFieldCount(57077) == 0)
                    && (oMnm.OMgetFieldCount(53076) == 0)
					&& (oMnm.OMgetFieldCount(53557) == 0)
					&& (oMnm.OMgetFieldCount(53536) == 0))
				{
					// Assignment broadcasts are told apart from account-opening broadcasts by the
					// absence of 57077, 53076, 53557 and 53536, which the next branch requires
					// instead.
					HandleAssignAccount(oMnm);
				}
				else if(((oMnm.OMgetFieldCount(53076) > 0)
					|| (oMnm.OMgetFieldCount(53557) > 0)
					|| (oMnm.OMgetFieldCount(53536) > 0))//open a account; add IB
					&& (oMnm.OMgetFieldCount(54288) > 0) && (oMnm.OMgetFieldCount(54247) > 0)
					&& (oMnm.OMgetFieldCount(54008) > 0))
				{
					// Account opening or IB change broadcasts go through the same add-or-modify
					// path, with the request type read from 54288.
					HandleNewOrModifyAccount(null, oMnm);
				}	
				else if(oMnm.OMgetFieldCount(54014)>0
					&& oMnm.OMgetFieldCount(57006)>0)
				{
					// Presence of product field 749 selects the IB product limits, otherwise the
					// IB-wide limits are updated.
					if (oMnm.OMgetFieldCount(749) > 0)
						UpdateIBProductLimits(oMnm);
					else
						UpdateIBLimits(oMnm);
				}
				else if(oMnm.OMgetFieldCount(54014)>0
					&& oMnm.OMgetFieldCount(56971)>0)
					UpdateIBLimits(oMnm);
				else if(oMnm.OMgetFieldCount(54014)>0
					&& oMnm.OMgetFieldCount(54275) > 0
					&& oMnm.OMgetFieldCount(54131) > 0
					&& oMnm.OMgetFieldCount(54276) > 0)
				{
					// The three extra fields tell a new IB broadcast apart from the limit updates
					// above; AddIB creates the IB record if it is missing.
					AddIB(oMnm);
				}
				else if(oMnm.OMgetFieldCount(54013)>0
					&& oMnm.OMgetFieldCount(53184)>0
					&& oMnm.OMgetFieldCount(53185)>0)
				{
					// Both checks below can run for one message: when 53184 and 54013 both equal
					// the logged-in FCM id, the FCM and the CF stores are both updated.
					if (oMnm.OMgetDataString(53184, 0) == AppMain.PUB_oLoginDetails.sFCMID) 
					{
                        // Product field 749 selects the product-level store, as in the other limit
                        // branches.
                        if (oMnm.OMgetFieldCount(749) > 0)
                            UpdateFCMProductLimits(oMnm);	
                        else	
						    UpdateFCMLimits(oMnm);
					}
					// Compares field 54013, not 53184, with the login's FCM id before updating the
					// CF records.
					if (oMnm.OMgetDataString(54013,0) == AppMain.PUB_oLoginDetails.sFCMID) 
					{
                        if (oMnm.OMgetFieldCount(749) > 0)
                            UpdateCFProductLimits(oMnm);	
                        else	
						    UpdateCFLimits(oMnm);
					}
				}
				else if(oMnm.OMgetFieldCount(54013) > 0
					&& oMnm.OMgetFieldCount(53184) > 0
					&& oMnm.OMgetFieldCount(56971) > 0)
				{
					// Same two independent checks as the branch above, for messages that carry
					// 56971; this branch has no product-level variant.
					if (oMnm.OMgetDataString(53184, 0) == AppMain.PUB_oLoginDetails.sFCMID) 
						UpdateFCMLimits(oMnm);
					if (oMnm.OMgetDataString(54013, 0) == AppMain.PUB_oLoginDetails.sFCMID)
						UpdateCFLimits(oMnm);
				}
				else if(oMnm.OMgetFieldCount(31003) > 0
					&& oMnm.OMgetFieldCount(53400) > 0
					&& oMnm.OMgetFieldCount(10101) > 0)
					EntitlementInfo.HandleEntitlements(oMnm);
				else if(oMnm.OMgetFieldCount(54013) > 0
					&& oMnm.OMgetFieldCount(54014) > 0
					&& oMnm.OMgetFieldCount(10101) > 0
					&& oMnm.OMgetFieldCount(12016) > 0 
					&& oMnm.OMgetFieldCount(31407) > 0)
					ExchangeResponse.Handledata(oMnm);
				else if(oMnm.OMgetFieldCount(54008) > 0
					&& oMnm.OMgetFieldCount(57077) > 0)
					DripOrder.HandleDripData(oMnm);
				else if (oMnm.OMgetFieldCount(54346) > 0)
					SaveSettingsRRStub.HandleWindowData(oMnm, true);
				else if(oMnm.OMgetFieldCount(10100) > 0 
					&& oMnm.OMgetFieldCount(57204) > 0)
					RestrictionInfo.HandleData(oMnm);
				else if(oMnm.OMgetFieldCount(10137) > 0)
					QuoteManager.HandleData(oMnm);
                else if (oMnm.OMgetFieldCount(53213) > 0) //Source code updation(Account)
                    SourceHandler.HandleSourceIndicatorAccount(oMnm);
			}
			catch(Exception eX)
			{
				// Any exception from a handler that escaped its own catch, or from reading fields,
				// is logged and the message is dropped.
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		/// <summary>
		/// Applies cash fields to an existing account only. Messages without 54008 or for unknown
		/// accounts are ignored. Fields 56971 and 57009 are copied only when present, and the
		/// record is re-added with notification code 111 whether or not either field was set.
		/// </summary>
		public static void UpdateCashOnHand(OMNM oMnm)
		{
			try
			{
				string sAccKey;
				if (oMnm.OMgetFieldCount(54008) > 0)
					sAccKey = AppMain.GenerateAccKey(oMnm);
				else
					return;

				AccountRecord oAccount;
				if(!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccount))
					return;

				if (oMnm.OMgetFieldCount(56971) > 0)
					oAccount.Set(39, oMnm.OMgetDataString(56971, 0));               	
				if (oMnm.OMgetFieldCount(57009) > 0)
					oAccount.Set(59, oMnm.OMgetDataString(57009, 0));

				// Re-adding an existing key is how the store is told that the record changed; the
				// third argument is the notification code.
				AppMain.PUB_oAccountStore.Add(sAccKey, oAccount, 111);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		/// <summary>
		/// Copies field 57400 into position 144 of an existing account and re-adds it with code
		/// 144; unknown accounts are ignored.
		/// </summary>
		public static void UpdateTBillBalance(OMNM oMnm)
		{
			try
			{
				string sAccKey;
				if (oMnm.OMgetFieldCount(54008) > 0)
					sAccKey = AppMain.GenerateAccKey(oMnm);
				else
					return;

				AccountRecord oAccount;
				if(!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccount))
					return;

				if (oMnm.OMgetFieldCount(57400) > 0)
					oAccount.Set(144, oMnm.OMgetDataString(57400, 0));               	
				
				AppMain.PUB_oAccountStore.Add(sAccKey, oAccount, 144);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		/// <summary>
		/// Sets position 59 from field 57009 of an existing account without checking that the field
		/// is present, then re-adds the record with code 107.
		/// </summary>
		public static void UpdateCashOnHandEod(OMNM oMnm)
		{
			try
			{
				string sAccKey;
				AccountRecord oAccount = null;
				if (oMnm.OMgetFieldCount(54008) > 0)
					sAccKey = AppMain.GenerateAccKey(oMnm);
				else
					return;
				if(!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccount))
					return;
				oAccount.Set(59, oMnm.OMgetDataString(57009, 0));
				AppMain.PUB_oAccountStore.Add(sAccKey, oAccount, 107);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        /// <summary>
        /// Copies field 56972 into position 40 of an existing account and re-adds it with code 112.
        /// </summary>
        public static void UpdateCheckMinBal(OMNM oMnm)
		{
			try
			{
				string sAccKey;
				AccountRecord oAccount = null;
                if (oMnm.OMgetFieldCount(54008) > 0)
					sAccKey = AppMain.GenerateAccKey(oMnm);
				else
					return;
				if(!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccount))
					return;
                oAccount.Set(40, oMnm.OMgetDataString(56972, 0));
                AppMain.PUB_oAccountStore.Add(sAccKey, oAccount, 112);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		//If a product is added, updated or deleted on BE
		public static void UpdateRMSProductSettings(OMNM oMnm)
		{
			// Upserts one product's settings for an account. The key is the account key joined to
			// the product string, for example "K" and "P" give "KP". A new record is seeded with
			// the account in position 36 and the product in positions 27 and 35. Each mapped value
			// that comes back non-null then overwrites its position, and null values leave it
			// unchanged.
			try
			{
				PositionRecord oRMSProduct;
				string sProductKey, sAcc, sProduct, sBOEVal;
				int[,] iProductFieldMap = PositionStore.PUB_iFieldMapRMS;

				sAcc = AppMain.GenerateAccKey(oMnm);
				sProduct = oMnm.OMgetDataString(749, 0);
				sProductKey = sAcc + sProduct;
				if (!AppMain.PUB_oRMSProductStore.Contains(sProductKey, out oRMSProduct))
				{
					//Add account no
					oRMSProduct = new PositionRecord();
					oRMSProduct.Set(36, sAcc);
					//Add product
					oRMSProduct.Set(27, sProduct);
					oRMSProduct.Set(35, sProduct);
				}
				int iSize = iProductFieldMap.GetLength(0);
				for (int i = 0; i < iSize; i++)
				{
					sBOEVal = oMnm.OMgetDataString(iProductFieldMap[i, 1], 0);					
					if(sBOEVal != null)
						oRMSProduct.Set(iProductFieldMap[i, 0], sBOEVal);					
				}

				//Setting Action Times Elapsed
				if(AppMain.PUB_oLoginDetails.bTrader)
					AppMain.PUB_oAccountStore.HandleALProdTimes(sAcc, oRMSProduct, oMnm);

				// Stored with notification code 114 whether the record was found or newly made.
				AppMain.PUB_oRMSProductStore.Add(sProductKey, oRMSProduct, 114);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		public static void UpdateSMACProductSettingsAcc(OMNM oMnm)
		{
			// Upserts a product record for an account, keyed by account key plus the token of
			// product 749 and exchange 10101. New records are seeded with 54013, 54014, the
			// account, the product and the exchange. Only fields the message carries are copied,
			// so an absent field keeps its old value and a present empty one overwrites it.
			try
			{
				SMACProductRecord oSMProduct;
				string sSMProductKey, sAcc, sProduct, sBOEVal, sExch, sToken;
				int[,] iSMField = SMACProductStore.PUB_iFieldMapBRD;

				sAcc = AppMain.GenerateAccKey(oMnm);
				sProduct = oMnm.OMgetDataString(749, 0);
				sExch = oMnm.OMgetDataString(10101, 0);
				sToken = AppMain.generateToken(sProduct, sExch);

				sSMProductKey = sAcc + sToken;
				if (!AppMain.PUB_oSMACProductStoreAcc.Contains(sSMProductKey, out oSMProduct))
				{
					oSMProduct = new SMACProductRecord();
					oSMProduct.Set(0, oMnm.OMgetDataString(54013, 0));
					oSMProduct.Set(1, oMnm.OMgetDataString(54014, 0));
					oSMProduct.Set(5, sAcc);
					//Add product
					oSMProduct.Set(2, sProduct);
					oSMProduct.Set(3, sExch);
				}
				int iSize = iSMField.GetLength(0);
				for (int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iSMField[i, 1]) > 0)
					{
						sBOEVal = oMnm.OMgetDataString(iSMField[i, 1], 0);					
						oSMProduct.Set(iSMField[i, 0], sBOEVal);										
					}
				}
				AppMain.PUB_oSMACProductStoreAcc.Add(sSMProductKey, oSMProduct, 139);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        public static void UpdateNTSSettingsAcc(OMNM oMnm)
        {
            // Account-level counterpart for symbols: the key is the account key plus the token of
            // symbol 10100 and exchange 10101. Seeding and copying follow
            // UpdateSMACProductSettingsAcc, and the record is stored with code 143.
            try
            {
                NoTradeSymbolRecord oNTSRec;
                string sNTSKey, sAcc, sSym, sBOEVal, sExch, sToken;
                int[,] iNTSField = NoTradeSymbolStore.PUB_iFieldMapBRD;

                sAcc = AppMain.GenerateAccKey(oMnm);
                sSym = oMnm.OMgetDataString(10100, 0);
                sExch = oMnm.OMgetDataString(10101, 0);
                sToken = AppMain.generateToken(sSym, sExch);

                sNTSKey = sAcc + sToken;
                if (!AppMain.PUB_oNTSStoreAcc.Contains(sNTSKey, out oNTSRec))
                {
                    oNTSRec = new NoTradeSymbolRecord();
                    oNTSRec.Set(0, oMnm.OMgetDataString(54013, 0));
                    oNTSRec.Set(1, oMnm.OMgetDataString(54014, 0));
                    oNTSRec.Set(5, sAcc);
                    oNTSRec.Set(2, sSym);
                    oNTSRec.Set(3, sExch);
                }
                int iSize = iNTSField.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iNTSField[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iNTSField[i, 1], 0);
                        oNTSRec.Set(iNTSField[i, 0], sBOEVal);
                    }
                }
                AppMain.PUB_oNTSStoreAcc.Add(sNTSKey, oNTSRec, 143);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		public static void UpdateSMACProductSettingsIB(OMNM oMnm)
		{
			// IB-level product settings. The IB id is 54013 joined directly to 54014, with no
			// separator, and new records get no account in position 5. The record is stored with
			// code 138.
			try
			{
				SMACProductRecord oSMProduct;
				string sSMProductKey, sProduct, sBOEVal, sExch, sToken, sIBId;
				int[,] iSMField = SMACProductStore.PUB_iFieldMapBRD;

				sIBId = oMnm.OMgetDataString(54013, 0) + oMnm.OMgetDataString(54014, 0);
				sProduct = oMnm.OMgetDataString(749, 0);
				sExch = oMnm.OMgetDataString(10101, 0);
				sToken = AppMain.generateToken(sProduct, sExch);

				sSMProductKey = sIBId + sToken;
				if (!AppMain.PUB_oSMACProductStoreIB.Contains(sSMProductKey, out oSMProduct))
				{
					oSMProduct = new SMACProductRecord();
					oSMProduct.Set(0, oMnm.OMgetDataString(54013, 0));
					oSMProduct.Set(1, oMnm.OMgetDataString(54014, 0));
					oSMProduct.Set(2, sProduct);
					oSMProduct.Set(3, sExch);
				}
				int iSize = iSMField.GetLength(0);
				for (int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iSMField[i, 1]) > 0)
					{
						sBOEVal = oMnm.OMgetDataString(iSMField[i, 1], 0);					
						oSMProduct.Set(iSMField[i, 0], sBOEVal);										
					}
				}
				AppMain.PUB_oSMACProductStoreIB.Add(sSMProductKey, oSMProduct, 138);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        public static void UpdateNTSSettingsIB(OMNM oMnm)
        {
            // IB-level symbol settings, keyed like UpdateSMACProductSettingsIB but with symbol
            // 10100 in the token; stored with code 142.
            try
            {
                NoTradeSymbolRecord oNTSRec;
                string sNTSKey, sIBId, sSym, sBOEVal, sExch, sToken;
                int[,] iNTSField = NoTradeSymbolStore.PUB_iFieldMapBRD;

                sIBId = oMnm.OMgetDataString(54013, 0) + oMnm.OMgetDataString(54014, 0);
                sSym = oMnm.OMgetDataString(10100, 0);
                sExch = oMnm.OMgetDataString(10101, 0);
                sToken = AppMain.generateToken(sSym, sExch);

                sNTSKey = sIBId + sToken;
                if (!AppMain.PUB_oNTSStoreIB.Contains(sNTSKey, out oNTSRec))
                {
                    oNTSRec = new NoTradeSymbolRecord();
                    oNTSRec.Set(0, oMnm.OMgetDataString(54013, 0));
                    oNTSRec.Set(1, oMnm.OMgetDataString(54014, 0));
                    oNTSRec.Set(2, sSym);
                    oNTSRec.Set(3, sExch);
                }
                int iSize = iNTSField.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iNTSField[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iNTSField[i, 1], 0);
                        oNTSRec.Set(iNTSField[i, 0], sBOEVal);
                    }
                }
                AppMain.PUB_oNTSStoreIB.Add(sNTSKey, oNTSRec, 142);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		public static void UpdateSMACProductSettingsFCM(OMNM oMnm)
		{
			// FCM-level product settings keyed only by 54013 plus the product/exchange token. New
			// records are seeded without positions 1 and 5. Stored with code 137.
			try
			{
				SMACProductRecord oSMProduct;
				string sSMProductKey, sProduct, sBOEVal, sExch, sToken, sFcmId;
				int[,] iSMField = SMACProductStore.PUB_iFieldMapBRD;

				sFcmId = oMnm.OMgetDataString(54013,0);
				sProduct = oMnm.OMgetDataString(749, 0);
				sExch = oMnm.OMgetDataString(10101, 0);
				sToken = AppMain.generateToken(sProduct, sExch);

				sSMProductKey = sFcmId + sToken;
				if (!AppMain.PUB_oSMACProductStoreFCM.Contains(sSMProductKey, out oSMProduct))
				{
					oSMProduct = new SMACProductRecord();
					oSMProduct.Set(0, oMnm.OMgetDataString(54013, 0));
					oSMProduct.Set(2, sProduct);
					oSMProduct.Set(3, sExch);
				}
				int iSize = iSMField.GetLength(0);
				for (int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iSMField[i, 1]) > 0)
					{
						sBOEVal = oMnm.OMgetDataString(iSMField[i, 1], 0);					
						oSMProduct.Set(iSMField[i, 0], sBOEVal);										
					}
				}
				AppMain.PUB_oSMACProductStoreFCM.Add(sSMProductKey, oSMProduct, 137);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        public static void UpdateNTSSettingsFCM(OMNM oMnm)
        {
            // FCM-level symbol settings keyed by 54013 plus the symbol/exchange token; stored with
            // code 141.
            try
            {
                NoTradeSymbolRecord oNTSRec;
                string sNTSKey, sFcmId, sSym, sBOEVal, sExch, sToken;
                int[,] iNTSField = NoTradeSymbolStore.PUB_iFieldMapBRD;

                sFcmId = oMnm.OMgetDataString(54013, 0);
                sSym = oMnm.OMgetDataString(10100, 0);
                sExch = oMnm.OMgetDataString(10101, 0);
                sToken = AppMain.generateToken(sSym, sExch);

                sNTSKey = sFcmId + sToken;
                if (!AppMain.PUB_oNTSStoreFCM.Contains(sNTSKey, out oNTSRec))
                {
                    oNTSRec = new NoTradeSymbolRecord();
                    oNTSRec.Set(0, oMnm.OMgetDataString(54013, 0));
                    oNTSRec.Set(2, sSym);
                    oNTSRec.Set(3, sExch);
                }
                int iSize = iNTSField.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iNTSField[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iNTSField[i, 1], 0);
                        oNTSRec.Set(iNTSField[i, 0], sBOEVal);
                    }
                }
                AppMain.PUB_oNTSStoreFCM.Add(sNTSKey, oNTSRec, 141);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		//If Account Guardian settings are modified
		public static void UpdateRMSAccountSettings(OMNM oMnm, bool bRR = false)
		{
			// Updates account-level settings on an existing account only; broadcasts for unknown
			// accounts are ignored. Non-null mapped values overwrite record positions. Action
			// times are set only for trader logins and only when bRR is false. AccCriteriaResponse
			// then sees the updated record before it is re-added with code 108.
			try
			{
				AccountRecord oAcc;
				string sAcc, sBOEVal;
				int[,] iProductFieldMap = AccountsStore.PUB_iFieldMapRMS;

				sAcc = AppMain.GenerateAccKey(oMnm);
				if (AppMain.PUB_oAccountStore.Contains(sAcc, out oAcc))
				{
					int iSize = iProductFieldMap.GetLength(0);
					for (int i = 0; i < iSize; i++)
					{
						sBOEVal = oMnm.OMgetDataString(iProductFieldMap[i, 1], 0);
						if (sBOEVal != null)
							oAcc.Set(iProductFieldMap[i, 0], sBOEVal);
					}

					//Setting Action Times Elapsed
					if (AppMain.PUB_oLoginDetails.bTrader && !bRR)
						AppMain.PUB_oAccountStore.HandleALTimes(sAcc, oAcc, oMnm);

					AccCriteriaResponse.HandleDataAcc(oMnm, oAcc, true);

					AppMain.PUB_oAccountStore.Add(sAcc, oAcc, 108);
				}
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		public static void HandleCopyTrades(OMNM oMnm)
		{
			// ProcessCopyData runs on the calling thread. A non-null result is queued to the main
			// window with BeginInvoke; a null result shows nothing.
			try
			{
				//Processing when a copy Tradesetting is initiated
				CopyData oData = TradeCopier.ProcessCopyData(oMnm);
				if (oData != null)
					AppMain.PUB_oMainFrame.BeginInvoke(new Action<CopyData>(AppMain.PUB_oMainFrame.InformTradeCopyData), new object[] { oData });
			}
			catch (Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        public static void HandleNewOrModifyAccount(string sRequestType, OMNM oMnm)
        {
            // Adds or updates an account for the accepted request types only: add, modify and the
            // three liquidation-only types. The IB id comes from field 54014 when the login's user
            // type is "1", and from the login details otherwise. With selective loading the
            // reference store is updated first, and an account missing from the main store is not
            // created. Existing accounts are sent with code 110 and new ones with 109.
            try
            {
                AccountRecord oAcc;
                string sAccKey, sBOEVal, sIBID = string.Empty;
                int[,] iAccountFieldMap = AccountsStore.PUB_iFieldMapRR;

                if (sRequestType == null)
                    sRequestType = oMnm.OMgetDataString(54288, 0);
                if (!(sRequestType == ClientRequests.MAITRE_ADD_ACCOUNT || sRequestType == ClientRequests.MAITRE_MOD_ACCOUNT || sRequestType == "set_liq_only" || sRequestType == "set_ib_liq_only" || sRequestType == "set_user_liq_only"))
                    return;
                // Checked before the login details are used for the IB id and the
                // selective-loading flag below.
                if (AppMain.PUB_oLoginDetails == null)
                    return;
                //Setting IB
                if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                {
                    // If 54014 is absent the IB id stays empty, so the account key is built from
                    // an empty IB id.
                    if (oMnm.OMgetFieldCount(54014) > 0)
                        sIBID = oMnm.OMgetDataString(54014, 0);
                }
                else
                {
                    sIBID = AppMain.PUB_oLoginDetails.sIBID;
                }

                sAccKey = AppMain.GenerateAccKey(sIBID, oMnm.OMgetDataString(54008, 0));

                // Runs before the main-store lookup, so the reference copy is updated even when
                // the method later returns early for a new account.
                if (AppMain.PUB_oLoginDetails.bSelLoadEffective)
                    HandleNewOrModifyAccountRef(sAccKey, oMnm);


                NotifyMsgAcc oMessage = new NotifyMsgAcc();
                oMessage.sKey = sAccKey;

                if (AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc))
                {
                    oMessage.iMessage = 110;
                    // Name change is checked before the field loop, which may overwrite the
                    // record, so the old name in position 1 can still be captured.
                    oMessage.bNameChanged = NameChanged(oAcc, oMnm);
                    if (oMessage.bNameChanged)
                        oMessage.sOldName = oAcc.Get(1);
                }
                else
                {
                    // With selective loading an account that is not already in the main store is
                    // not added from a broadcast.
                    if (AppMain.PUB_oLoginDetails.bSelLoadEffective)
                        return;
                    oAcc = new AccountRecord();
                    oMessage.iMessage = 109;
                }

                int iSize = iAccountFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    // Non-null values, including empty strings, overwrite their record positions.
                    sBOEVal = oMnm.OMgetDataString(iAccountFieldMap[i, 1], 0);
                    if (sBOEVal != null)
                    {
                        oAcc.Set(iAccountFieldMap[i, 0], sBOEVal);
                    }
                }

                if (oMnm.OMgetFieldCount(54397) > 0)
                    oAcc.SetVolParams(oMnm.OMgetDataString(54397, 0));

                // Set after the field loop so the computed IB id replaces any value the map wrote
                // into position 6.
                oAcc.Set(6, sIBID);

                // Status is applied before Add, and the notification object is passed along with
                // it.
                if(oMnm.OMgetFieldCount(54003) > 0)
                    AppMain.PUB_oAccountStore.SetStatus(sAccKey, oAcc, oMnm.OMgetDataString(54003, 0), oMessage);

                // The formatted id is built from the record, so it is computed after the name and
                // other fields have been copied.
                if(oMnm.OMgetFieldCount(54002) > 0)
                    oAcc.Set(60, AppMain.CreateFormattedAccountId(oAcc));

                AppMain.PUB_oAccountStore.Add(sAccKey, oAcc, oMessage);

                // Only newly created accounts (code 109) get INT and RMS subscriptions, and only
                // after they are in the store.
                if (oMessage.iMessage == 109)
                {
                    AccountsResponse.SubscribeForAccountINT(oAcc);
                    AccountsResponse.SubscribeForAccountRMS(oAcc);
                }
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		public static void HandleNewOrModifyAccountRef(string sAccKey, OMNM oMnm)
		{
			// Reference-store version of the modify path: only accounts already in the reference
			// store are touched, and missing ones are ignored. Position 6 is taken straight from
			// 54014, unlike the main path, which uses the IB id chosen from the login type.
			try
			{
				AccountRecord oAcc;

				NotifyMsgAcc oMessage = new NotifyMsgAcc();
				oMessage.sKey = sAccKey;

				if (AppMain.PUB_oAccountStoreRef.Contains(sAccKey, out oAcc))
				{
					oMessage.iMessage = 110;
					oMessage.bNameChanged = NameChanged(oAcc, oMnm);
					if (oMessage.bNameChanged)
						oMessage.sOldName = oAcc.Get(1);
				}
				else				
					return;

				oAcc.Set(6, oMnm.OMgetDataString(54014, 0));

				if (oMnm.OMgetFieldCount(54003) > 0)
					AppMain.PUB_oAccountStoreRef.SetStatusRef(sAccKey, oAcc, oMnm.OMgetDataString(54003, 0), oMessage);

				if (oMnm.OMgetFieldCount(54002) > 0)
				{
					// The name is set before the formatted id so that CreateFormattedAccountId
					// sees the new name.
					oAcc.Set(1, oMnm.OMgetDataString(54002, 0));
					oAcc.Set(60, AppMain.CreateFormattedAccountId(oAcc));
				}

				AppMain.PUB_oAccountStoreRef.AddRef(sAccKey, oAcc, oMessage);
			}
			catch (Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		public static void HandleTradeTime(OMNM oMnm)
		{
			// Stores a new local trade time for an existing account only when it is non-empty and
			// differs from position 112, so repeated broadcasts of the same time send no code 146
			// notification. The key uses 54014 as the IB id and 54008 as the account number.
			try
			{
				AccountRecord oAcc;
				string sAccKey, sTradeTime;
				sAccKey = AppMain.GenerateAccKey(oMnm.OMgetDataString(54014, 0), oMnm.OMgetDataString(54008,0));
				if(AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc))
				{
					sTradeTime = AppMain.GetTradeTimeInLocal(oMnm);
					if(!String.IsNullOrEmpty(sTradeTime) && (sTradeTime != oAcc.Get(112)))
					{
						oAcc.Set(112, sTradeTime);
						NotifyMsgAcc oMessage = new NotifyMsgAcc();
						oMessage.sKey = sAccKey;
						oMessage.iMessage = 146;
						AppMain.PUB_oAccountStore.Add(sAccKey, oAcc, oMessage);
					}
				}
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		public static bool NameChanged(AccountRecord oRec, OMNM oMnm)
		{
			// Compares record position 1 with field 54002; an exception counts as no change.
			try
			{
				return FieldChanged(oRec, 1, oMnm, 54002);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
				return false;
			}
		}

		public static bool FieldChanged (BaseRecord oRec, int iPos, OMNM oMnm, int iMnmField)
		{
			// Returns true only when the message has the field, its value is non-empty, and that
			// value differs from the record's value (an ordinal string compare). For example,
			// record "A" and message "B" give true, an empty message value gives false, and an
			// absent field gives false.
			try
			{
				if(oMnm.OMgetFieldCount(iMnmField) > 0)
				{
					string sRecValue = oMnm.OMgetDataString(iMnmField, 0);
					if(  (sRecValue.Length != 0)
						&& (oRec.Get(iPos) != sRecValue) )
						return true;
				}
				return false;
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
				return false;
			}
		}

		private static void HandleAssignAccount(OMNM oMnm)
		{
			// Handles assign or unassign broadcasts, only for a login whose user type is "3" and
			// only when 31003 equals the logged-in user. Only an assign request gets past the
			// request check, so iOper is 109 on every path that reaches Add and subscriptions
			// follow every stored assignment.
			try
			{
				AccountRecord oAcc;
				string sAccKey, sBOEVal, sIBID=string.Empty;
				int[,] iAccountFieldMap = AccountsStore.PUB_iFieldMapRR;
				int iOper = -1;

				if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString())
					return;
				if (oMnm.OMgetDataString(31003, 0) != AppMain.PUB_oLoginDetails.sUser)
					return;
				string val = oMnm.OMgetDataString(54288, 0);
				if (val == ClientRequests.MAITRE_ASSIGN_ACCOUNT)
					iOper = 109;
				else if (val == ClientRequests.MAITRE_REMOVE_ACCOUNT)
				{
					// Unassigning ends the session: the connection environment is reset, all
					// windows are told to close, the user is told why, and disconnection handling
					// is queued on the main window.
					AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
					MainFrame.SendCloseAll();
					AppMain.pMessage("Session expired because an account is unassigned by the administrator.");
					AppMain.PUB_oMainFrame.BeginInvoke(new System.Windows.Forms.MethodInvoker(AppMain.PUB_oMainFrame.OnDisconnection));
					return;
				}
				else
					return;
				// With selective loading, assignment goes to the reference store only, and orders,
				// positions and RMS products are not requested.
				if (AppMain.PUB_oLoginDetails.bSelLoadEffective)
				{
					HandleAssignAccountRef(oMnm);
					return;
				}
				sIBID = AppMain.PUB_oLoginDetails.sIBID;
				string sAccNo = oMnm.OMgetDataString(54008, 0);
				sAccKey = AppMain.GenerateAccKey(sIBID, sAccNo);

				if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) //That means the account is new            
				{
					oAcc = new AccountRecord();
					iOper = 109; //For working on the account and retrieving its order
				}
				int iSize = iAccountFieldMap.GetLength(0);
				for (int i = 0; i < iSize; i++)
				{
					sBOEVal = oMnm.OMgetDataString(iAccountFieldMap[i, 1], 0);
					// Unlike HandleNewOrModifyAccount, empty values are skipped here as well as
					// nulls, so they do not clear existing positions.
					if (sBOEVal != null && sBOEVal.Length != 0)
						oAcc.Set(iAccountFieldMap[i, 0], sBOEVal);
				}
				
				oAcc.Set(6, sIBID);

				if (oMnm.OMgetFieldCount(54397) > 0)
					oAcc.SetVolParams(oMnm.OMgetDataString(54397, 0));

				// Without a status field the status is requested through CommonRRStub and the
				// method returns without storing the account or requesting its data.
				if (oMnm.OMgetFieldCount(54003) > 0)
					AppMain.PUB_oAccountStore.SetStatus(sAccKey, oAcc, oMnm.OMgetDataString(54003, 0), null);
				else
				{
					CommonRRStub.GetAccountStatus(oAcc);
					return;
				}

				if (oMnm.OMgetFieldCount(54002) > 0)
					oAcc.Set(60, AppMain.CreateFormattedAccountId(oAcc));

				AppMain.PUB_oAccountStore.Add(sAccKey, oAcc, iOper);

				// After the account is stored, its working orders, positions and, for traders, its
				// RMS products are requested with the account number and IB id.
				AppMain.PUB_oWOResponse.RqGetWOrders(sAccNo, sIBID, null);
                AppMain.PUB_oPosResponse.RqGetPositions(sAccKey, sAccNo, sIBID, null);
				if (AppMain.PUB_oLoginDetails.bTrader)
					AppMain.PUB_oRMSProdResponse.RqGetRMSProducts(sAccNo, sIBID, null);

				if (iOper == 109)
				{
					AccountsResponse.SubscribeForAccountINT(oAcc);
					AccountsResponse.SubscribeForAccountRMS(oAcc);
				}
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		private static void HandleAssignAccountRef(OMNM oMnm)
		{
			// Adds a newly assigned account to the reference store. If the account is already
			// there nothing changes. A new record gets only the account number (position 24) and
			// the IB id (position 6). If the status is missing, account info is requested under
			// "account_info_ref" and nothing is stored yet.
			try
			{
				AccountRecord oAcc;
				string sAccKey, sIBID = string.Empty;

				NotifyMsgAcc oMessage = new NotifyMsgAcc();
				oMessage.iMessage = 109;

				sIBID = AppMain.PUB_oLoginDetails.sIBID;
				string sAccNo = oMnm.OMgetDataString(54008, 0);
				sAccKey = AppMain.GenerateAccKey(sIBID, sAccNo);
				oMessage.sKey = sAccKey;

				if (AppMain.PUB_oAccountStoreRef.Contains(sAccKey, out oAcc))
					return;

				oAcc = new AccountRecord();
				oAcc.Set(24, oMnm.OMgetDataString(54008, 0));
				oAcc.Set(6, sIBID);

				if (oMnm.OMgetFieldCount(54003) > 0)
					AppMain.PUB_oAccountStoreRef.SetStatusRef(sAccKey, oAcc, oMnm.OMgetDataString(54003, 0), null);
				else
				{
					AppMain.PUB_oAccountResponse.RqGetAccountInfo(oAcc.Get(6), oAcc.Get(24), "account_info_ref");
					return;
				}

				if (oMnm.OMgetFieldCount(54002) > 0)
					oAcc.Set(60, AppMain.CreateFormattedAccountId(oAcc));

				AppMain.PUB_oAccountStoreRef.AddRef(sAccKey, oAcc, oMessage);
			}
			catch (Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        private static void UpdateIBLimits(OMNM oMnm)
        {
            // Updates an existing IB record only; the key is the token of 54013 and 54014, and
            // broadcasts for unknown IBs are ignored. Only fields that are present and non-empty
            // are copied, and the record is re-added without a notification code.
            try
            {
                IBRecord oIBRec;
                string sBOEVal, sTokenKey, sExch, sIbId;
                int[,] iIBFieldMap = IBStore.PUB_iFieldMapRR;

                if (oMnm.OMgetFieldCount(54013) > 0
                    && oMnm.OMgetFieldCount(54014) > 0)
                {
                    sIbId = oMnm.OMgetDataString(54013, 0);
                    sExch = oMnm.OMgetDataString(54014, 0);
                    sTokenKey = AppMain.generateToken(sIbId, sExch);
                    if (!AppMain.PUB_oIBStore.Contains(sTokenKey, out oIBRec))
                        return;
                }
                else
                    return;

                int iSize = iIBFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iIBFieldMap[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iIBFieldMap[i, 1], 0);
                        if (sBOEVal.Length != 0)
                            oIBRec.Set(iIBFieldMap[i, 0], sBOEVal);
                    }
                }
                
                AppMain.PUB_oIBStore.Add(sTokenKey, oIBRec);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

        private static void UpdateIBProductLimits(OMNM oMnm)
        {
            // Upserts IB product limits keyed by the token of 54013, 54014, exchange 10101 and
            // product 749; a missing record is created. Present, non-empty fields are copied.
            try
            {
                IBProductRecord oIBProdRec;
                string sBOEVal, sTokenKey, sExch, sIbId;
                int[,] iIBProdFieldMap = IBProductStore.PUB_iFieldMapRR;

                if (oMnm.OMgetFieldCount(54013) > 0
                    && oMnm.OMgetFieldCount(54014) > 0)
                {
                    sIbId = oMnm.OMgetDataString(54013, 0);
                    sExch = oMnm.OMgetDataString(54014, 0);
                    sTokenKey = AppMain.generateToken(new string[] { sIbId, sExch, oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(749, 0) });
                    if (!AppMain.PUB_oIBProductStore.Contains(sTokenKey, out oIBProdRec))
                        oIBProdRec = new IBProductRecord();
                }
                else
                    return;

                int iSize = iIBProdFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iIBProdFieldMap[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iIBProdFieldMap[i, 1], 0);
                        if (sBOEVal.Length != 0)
                            oIBProdRec.Set(iIBProdFieldMap[i, 0], sBOEVal);
                    }
                }

                AppMain.PUB_oIBProductStore.Add(sTokenKey, oIBProdRec);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }


        private static void UpdateFCMLimits(OMNM oMnm)
		{
			// Upserts FCM limits keyed by 54013 alone; a missing record is created. Present,
			// non-empty fields are copied, and the record is re-added without a code.
			try
			{
				FCMRecord oFCMRec;
				string sFcmId, sBOEVal;
				int[,] iFCMFieldMap = FCMStore.PUB_iFieldMapRR;

				if(oMnm.OMgetFieldCount(54013) > 0)
				{
					sFcmId = oMnm.OMgetDataString(54013, 0);
					if (!AppMain.PUB_oFCMStore.Contains(sFcmId, out oFCMRec))
						oFCMRec = new FCMRecord();
				}
				else
					return;

				int iSize = iFCMFieldMap.GetLength(0);
				for(int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iFCMFieldMap[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iFCMFieldMap[i, 1], 0);
                        if (sBOEVal.Length != 0)
                            oFCMRec.Set(iFCMFieldMap[i, 0], sBOEVal);
                    }
				}

				AppMain.PUB_oFCMStore.Add(sFcmId, oFCMRec);

			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        private static void UpdateFCMProductLimits(OMNM oMnm)
        {
            // Upserts FCM product limits keyed by the token of 54013, exchange 10101 and product
            // 749.
            try
            {
                FCMProductRecord oFCMProdRec;
                string sBOEVal, sTokenKey, sFcmId;
                int[,] iFCMProdFieldMap = FCMProductStore.PUB_iFieldMapRR;

                if (oMnm.OMgetFieldCount(54013) > 0)
                {
                    sFcmId = oMnm.OMgetDataString(54013, 0);
                    sTokenKey = AppMain.generateToken(new string[] { sFcmId, oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(749, 0) });
                    if (!AppMain.PUB_oFCMProductStore.Contains(sTokenKey, out oFCMProdRec))
                        oFCMProdRec = new FCMProductRecord();
                }
                else
                    return;

                int iSize = iFCMProdFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iFCMProdFieldMap[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iFCMProdFieldMap[i, 1], 0);
                        if (sBOEVal.Length != 0)
                            oFCMProdRec.Set(iFCMProdFieldMap[i, 0], sBOEVal);
                    }
                }
                AppMain.PUB_oFCMProductStore.Add(sTokenKey, oFCMProdRec);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		private static void UpdateCFLimits (OMNM oMnm)
		{
			// Upserts CF limits keyed by 53184 alone, copying only present, non-empty fields.
			try
			{
				CFRecord oCFRec;
				string sCfId, sBOEVal;
				int[,] iCFFieldMap = CFStore.PUB_iFieldMapRR;

				if(oMnm.OMgetFieldCount(53184) > 0)
				{
					sCfId = oMnm.OMgetDataString(53184, 0);
					if (!AppMain.PUB_oCFStore.Contains(sCfId, out oCFRec))
						oCFRec = new CFRecord();
				}
				else
					return;

				int iSize = iCFFieldMap.GetLength(0);
				for(int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iCFFieldMap[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iCFFieldMap[i, 1], 0);
                        if (sBOEVal.Length != 0)
                            oCFRec.Set(iCFFieldMap[i, 0], sBOEVal);
                    }
				}

				AppMain.PUB_oCFStore.Add(sCfId, oCFRec);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

        private static void UpdateCFProductLimits(OMNM oMnm)
        {
            // Upserts CF product limits keyed by the token of 53184, exchange 10101 and product
            // 749.
            try
            {
                CFProductRecord oCFProdRec;
                string sBOEVal, sTokenKey, sCfId;
                int[,] iCFProdFieldMap = CFProductStore.PUB_iFieldMapRR;

                if (oMnm.OMgetFieldCount(53184) > 0)
                {
                    sCfId = oMnm.OMgetDataString(53184, 0);
                    sTokenKey = AppMain.generateToken(new string[] { sCfId, oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(749, 0) });
                    if (!AppMain.PUB_oCFProductStore.Contains(sTokenKey, out oCFProdRec))
                        oCFProdRec = new CFProductRecord();
                }
                else
                    return;

                int iSize = iCFProdFieldMap.GetLength(0);
                for (int i = 0; i < iSize; i++)
                {
                    if (oMnm.OMgetFieldCount(iCFProdFieldMap[i, 1]) > 0)
                    {
                        sBOEVal = oMnm.OMgetDataString(iCFProdFieldMap[i, 1], 0);
                        if (sBOEVal.Length != 0)
                            oCFProdRec.Set(iCFProdFieldMap[i, 0], sBOEVal);
                    }
                }
                AppMain.PUB_oCFProductStore.Add(sTokenKey, oCFProdRec);
            }
            catch (Exception eX)
            {
                AppMain.PUB_oCommonFuns.addToLog(eX);
            }
        }

		private static void AddIB(OMNM oMnm)
		{
			// Same key and copy rules as UpdateIBLimits, but a missing IB record is created, and
			// the store is given code 116.
			try
			{
				IBRecord oIBRec;
				string sBOEVal, sTokenKey, sExch, sIbId;
				int[,] iIBFieldMap = IBStore.PUB_iFieldMapRR;

				if(oMnm.OMgetFieldCount(54013) > 0
					&& oMnm.OMgetFieldCount(54014) > 0)
				{
                    sIbId = oMnm.OMgetDataString(54013, 0);
                    sExch = oMnm.OMgetDataString(54014, 0);
                    sTokenKey = AppMain.generateToken(sIbId, sExch);
                    if (!AppMain.PUB_oIBStore.Contains(sTokenKey, out oIBRec))
                        oIBRec = new IBRecord();
				}
				else
					return;

				int iSize = iIBFieldMap.GetLength(0);
				for(int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iIBFieldMap[i, 1]) > 0)
					{
						sBOEVal = oMnm.OMgetDataString(iIBFieldMap[i, 1], 0);
						if(sBOEVal.Length != 0)
							oIBRec.Set(iIBFieldMap[i, 0], sBOEVal);
					}
				}

				AppMain.PUB_oIBStore.Add(sTokenKey, oIBRec, 116);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		public static void SetLinkedRecord(string sLinkedKey, BaseRecord oRec)
		{
			// Links a record to the account stored under sLinkedKey; if no such account exists the
			// record's link is left as it was.
			try
			{
				AccountRecord oLinkedRec;
				if(AppMain.PUB_oAccountStore.Contains(sLinkedKey, out oLinkedRec))
					oRec.LinkedRecord = oLinkedRec;
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		private static void InsertOrderDetails(OMNM oMnm)
		{
			// Applies an order broadcast to the order store. Informational status texts are
			// dropped, and failures become alerts. A replacement order can take over its
			// predecessor's record. Mapped fields and timestamps are copied, and a missing symbol
			// is requested. Completed orders play a sound when their status changes. The status
			// text is then raised through OnOrderStatusChanged.
			try
			{
				OrderRecord oOrderRec = null;
				string sMarketCenter = string.Empty,
					sSymbol = string.Empty,
					sStatusTextNew = string.Empty,
					sBasketId, sMessage, sNewStatus, sTemp, sOrigChainOrderId;
				string sOldStatus = null;
				int[,] iOrderFieldMap = OrderStore.PUB_iFieldMap;

				sBasketId = oMnm.OMgetDataString(10300, 0);
				if (oMnm.OMgetFieldCount(10303) > 0)//for status text
				{
					sStatusTextNew = oMnm.OMgetDataString(10303, 0);
					// These status texts return before any store change, so the order record is
					// not updated for them.
					if(sStatusTextNew == "Modify received from client"
						|| sStatusTextNew == "Cancel received from client"
						|| sStatusTextNew.StartsWith("receipt")
                        || sStatusTextNew.StartsWith("wave")
						|| sStatusTextNew.StartsWith("reports"))
						return;
					else if(sStatusTextNew.EndsWith("Failed"))
					{
						// A status text ending in "Failed" is stored as an alert and shown with
						// the text from 20008; the order record itself is not updated.
						HandleAlertData(oMnm);
						AppMain.PUB_oMainFrame.ShowOrderAlert(sBasketId, sStatusTextNew,
							oMnm.OMgetDataString(20008, 0));
						return;
					}
                    else if (AppMain.PUB_oWaveHash.ContainsKey(sBasketId) && sStatusTextNew == "order received by exch gateway")
                    {
                        // A wave pending under this basket id is sent when the gateway receipt
                        // arrives and is then removed, so the same wave is not sent twice.
                        OrderRRStub.SendWave(AppMain.PUB_oWaveHash[sBasketId] as Avalanche);
                        AppMain.PUB_oWaveHash.Remove(sBasketId);
                    }
				}
				else if(oMnm.OMgetFieldCount(20001) > 0)//for Intbrdcast
				{
					sStatusTextNew = oMnm.OMgetDataString(20001, 0);
					// Broadcasts whose 20001 value is "status" are dropped.
					if(sStatusTextNew == "status")
						return;
				}

				if(oMnm.OMgetFieldCount(54806)>0)
				{
					sMessage = oMnm.OMgetDataString(54806,0);
					// Only messages starting with this exact text show the auto-liquidation alert,
					// for the account in 54008.
					if(sMessage.StartsWith("Part of an Auto Liquidation."))
						AppMain.PUB_oMainFrame.ShowAutoLiqAlert(oMnm.OMgetDataString(54008, 0), sMessage);
				}
				if(oMnm.OMgetFieldCount(10101) > 0)
					sMarketCenter = oMnm.OMgetDataString(10101, 0);
				if(AppMain.PUB_oOrderStore.Contains(sBasketId, out oOrderRec))
				{
					if(oMnm.OMgetFieldCount(20001) > 0)
					{
                        // Only broadcasts carrying 20001 for a known order record the receive time
                        // and send the time request.
                        AppMain.PUB_oOmneConn.SetBrdRcvdTime(oOrderRec);
                        AppMain.PUB_oOmneConn.SendTimeAsRequest(oOrderRec);
					}
				}
				else
				{
                    // For an unknown basket id, 54120 may name the earlier order in the chain. If
                    // that order is stored, it is removed from both indexes and its record is
                    // reused, so it is stored again under the new basket id.
                    if (oMnm.OMgetFieldCount(54120) > 0)
                    {
                        sOrigChainOrderId = oMnm.OMgetDataString(54120, 0);
                        if (AppMain.PUB_oOrderStore.Contains(sOrigChainOrderId, out oOrderRec))
                        {
                            AppMain.PUB_oOrderStore.Remove(sOrigChainOrderId);
                            AppMain.PUB_oOrderStore.RemoveInternal(sOrigChainOrderId);
                        }
                    }
                    if (oOrderRec == null)
                        oOrderRec = new OrderRecord();
				}

				//In case oOrderRec is new...
				sOldStatus = oOrderRec.Get(67);

				int iSize = iOrderFieldMap.GetLength(0);
				for(int i = 0; i < iSize; i++)
				{
					sTemp = oMnm.OMgetDataString(iOrderFieldMap[i, 1], 0);
					// Null and empty values are skipped, so an update that leaves out a field does
					// not clear it.
					if (sTemp != null && sTemp.Length != 0)
						oOrderRec.Set(iOrderFieldMap[i, 0], sTemp);
				}

				if (oMnm.OMgetFieldCount(54452) > 0)
					oOrderRec.Set(91, AppMain.generateToken(oOrderRec.Get(88), oOrderRec.Get(87)));

				if (oMnm.OMgetFieldCount(49243) > 0)
					oOrderRec.Set(92, oMnm.OMgetDataString(49243, 0));
				else // In case of previously saved condition e.g. applied 2 rules previously & last time applied 1 rule & modified, last rule gets removed from the condition list
					oOrderRec.Set(92, null);

				// Field 12027 fills position 25 only while that position still holds "0".
				if (oMnm.OMgetFieldCount(12027) > 0 && oOrderRec.Get(25) == "0")
					oOrderRec.Set(25, oMnm.OMgetDataString(12027, 0));

				sNewStatus = oOrderRec.Get(67);  // Order Status char is set from oOrderMap
				if(oMnm.OMgetFieldCount(50100) > 0)
					oOrderRec.Set(38, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));
				
				if (oMnm.OMgetFieldCount(54588) > 0)					
				{
					sTemp = oMnm.OMgetDataString(54588, 0);					
					// Converted from a decimal string to an integer scaled by 1,000,000,
					// truncated, so "0.0025" becomes "2500". Double.Parse uses the current
					// culture, and an unparsable value throws, which abandons the whole update
					// through the catch.
					if (sTemp.Length != 0)
						oOrderRec.Set(115, ((int)(Double.Parse(sTemp) * 1000000)).ToString());
				}

				if (oMnm.OMgetFieldCount(56956) > 0)
					OrderStore.SetCreateTimeAndLatency(oOrderRec, oMnm);

				if (oMnm.OMgetFieldCount(54487) > 0)
				{
					// The timestamp becomes the converted date, a dot and the fraction string from
					// 54549, or ".000000" when that field is absent. Positions 146 and 173 below
					// are built the same way.
					if (oMnm.OMgetFieldCount(54549) > 0)
						oOrderRec.Set(100, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(54487, 0)) + "." + oMnm.OMgetDataString(54549, 0));
					else
						oOrderRec.Set(100, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(54487, 0)) + ".000000");
				}

				if (oMnm.OMgetFieldCount(57085) > 0)
				{
					if (oMnm.OMgetFieldCount(57086) > 0)
						oOrderRec.Set(146, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57085, 0)) + "." + oMnm.OMgetDataString(57086, 0));
					else
						oOrderRec.Set(146, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57085, 0)) + ".000000");
				}

				if (oMnm.OMgetFieldCount(57133) > 0)
				{
					if (oMnm.OMgetFieldCount(57134) > 0)
						oOrderRec.Set(173, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57133, 0)) + "." + oMnm.OMgetDataString(57134, 0));
					else
						oOrderRec.Set(173, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57133, 0)) + ".000000");
				}

                if (oMnm.OMgetFieldCount(50106) > 0)
					oOrderRec.Set(200, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50106, 0)));
				
				// Position 55 is set from 50100 only on the first status text, "Order received
				// from client".
				if(sStatusTextNew == "Order received from client")
					oOrderRec.Set(55, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));
				oOrderRec.Set(69, AppMain.GenerateAccKey(oMnm));
				
				// The link to the account record is set once; later updates keep the existing
				// link.
				if(oOrderRec.LinkedRecord == null)
					SetLinkedRecord(oOrderRec.Get(69), oOrderRec);

				if(oMnm.OMgetFieldCount(10100) > 0)
				{
					sSymbol = oMnm.OMgetDataString(10100, 0);
					sTemp = AppMain.generateToken(sMarketCenter, sSymbol);
					oOrderRec.Set(40, sTemp);
					// If the market store does not know the token, the order is listed as waiting
					// for that symbol. Details are requested only when the symbol hash does not
					// already have the token, which avoids duplicate requests.
					if(!AppMain.PUB_oMarketStore.Contains(sTemp))
					{
						AppMain.PUB_oOrderStore.AddToSymMissingOrders(sTemp, sBasketId);
						if(!AppMain.PUB_oSymbolHash.Contains(sTemp)) 
							AppMain.PUB_oLoginSymbHandler.RqCheckAndGetSymbolDetails(sTemp, sMarketCenter, sSymbol, "gui_get_sym_details_only");
					}
				}
				AppMain.PUB_oOrderStore.Add(sBasketId, oOrderRec);
				
				// The sound is chosen only for completed orders whose status code changed with
				// this update. "FA", "R"/"PFBR" and "C"/"PFBC" have sounds; other codes play none.
				if(AppMain.PUB_oOrderStore.IsCompleted(sBasketId))
				{
					if (sOldStatus != sNewStatus)
					{
						switch (sNewStatus)
						{
							case "FA":
								{
									MainFrame.doPlaySound("New order failed before sending to exchange");
									break;
								}
							case "R":
							case "PFBR":
								{
									MainFrame.doPlaySound("New order rejected by exchange");
									break;
								}
							case "C":
							case "PFBC":
								{
									MainFrame.doPlaySound("Order canceled");
									break;
								}
						}
					}
					// Completed orders report the readable status, so a filled order "B1" gives
					// "Order B1: filled"; other orders report the lowercased status text.
					sMessage = "Order " + sBasketId
						+ ": "
						+ GetCompletedOrderStatus(oOrderRec).ToLower();
				}
				else
					sMessage = "Order " + sBasketId
						+ ": "
						+ sStatusTextNew.ToLower();
				if (OnOrderStatusChanged != null)
					OnOrderStatusChanged(sBasketId, sMessage);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		private static void CheckAndUpdateCertainFields(string sBasketId, OMNM oMnm, OrderRecord oOrder)
		{
			// Fills in creation time/latency (position 107) and the scaled 54588 value (position
			// 115) only where those positions are still empty. The order is re-added only if one
			// of them was set. Scaling follows InsertOrderDetails: "0.0025" becomes "2500".
			try
			{
				bool bUpdate = false;
				if (oMnm.OMgetFieldCount(56956) > 0
					&& oOrder.Get(107).Length == 0)
				{
					OrderStore.SetCreateTimeAndLatency(oOrder, oMnm);
					bUpdate = true;
				}

				if (oMnm.OMgetFieldCount(54588) > 0
					&& oOrder.Get(115).Length == 0)
				{
					string sBOELatencyValue = oMnm.OMgetDataString(54588, 0);
					if (sBOELatencyValue.Length != 0)
					{
						oOrder.Set(115, ((int)(Double.Parse(sBOELatencyValue) * 1000000)).ToString());
						bUpdate = true;						
					}
				}

				if(bUpdate)
					AppMain.PUB_oOrderStore.Add(sBasketId, oOrder);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}
				
		public static string GetCompletedOrderStatus(OrderRecord oOrder)
		{
			//COMPLETED & Executed Statuses For Order

			//    FILLED ("F")
			//    PARTIAL_BALANCE_CANCELLED ("PFBC")
			//    PARTIAL_BALANCE_REJECTED ("PFBR")
			//    PARTIAL_BALANCE_FAILED ("PFBF")
			//    CANCELLED ("C")
			//    REJECTED ("R")
			//    STOPPED ("S")
			//    SEND FAILED ("FA")
			//    UNKNOWN ("U")        
			//    TRADE UNDER INVESTIGATION ("TUI")
			//    SYSTEM FAILED ("SYS")
			//    OCO CANCELLED ("OCOC")

			string sTmpStr;
			try
			{
				// Maps the status code in position 67 to readable text. Codes not listed come back
				// unchanged, and an exception gives an empty string.
				sTmpStr = oOrder.Get(67);
				switch (sTmpStr)
				{
					case "F":
					{
						sTmpStr = "Filled";
						break;
					}
					case "PFBC":
					{
						sTmpStr = "Partially Filled, Balance Cancelled";
						break;
					}
					case "PFBR":
					{
						sTmpStr = "Partially Filled, Balance Rejected";
						break;
					}
					case "PFBF":
					{
						sTmpStr = "Partially Filled, Balance Failed";
						break;
					}
					case "C":
					{
                        // A cancelled order whose trade route is "manual" reads "Manually
                        // Cancelled".
                        if (oOrder.GetTradeRoute() == "manual")
                            sTmpStr = "Manually Cancelled";
                        else
						    sTmpStr = "Cancelled";
						break;
					}
					case "R":
					{
						sTmpStr = "Rejected";
						break;
					}
					case "S":
					{
						sTmpStr = "Stopped";
						break;
					}
					case "FA":
					{
						sTmpStr = "Failed";
						break;
					}
					case "U":
					{
						sTmpStr = "Unknown";
						break;
					}
					case "TUI":
					{
						sTmpStr = "Trade Under Investigation";
						break;
					}
					case "SYS":
					{
						sTmpStr = "System rejected the request";
						break;
					}
					case "OCOC":
					{
						sTmpStr = "OCO Cancelled";
						break;
					}
					default:
					{
						sTmpStr = oOrder.Get(67);
						break;
					}
				}
			}
			catch (Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
				sTmpStr = string.Empty;
			}

			return sTmpStr;
		}

		private static void UpdateOrderElapsedTime(OMNM oMnm)
		{
			// Copies 56958 into position 106 of an existing order; broadcasts for unknown basket
			// ids are ignored.
			try
			{
				OrderRecord oOrder;
				string sBasketId = oMnm.OMgetDataString(10300, 0);
				if(AppMain.PUB_oOrderStore.Contains(sBasketId, out oOrder))
				{
					oOrder.Set(106, oMnm.OMgetDataString(56958, 0));
					AppMain.PUB_oOrderStore.Add(sBasketId, oOrder);
				}
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		private static void HandleAlertData(OMNM oMnm)
		{
			// Each call creates and adds a new alert record, so repeated failures produce separate
			// alerts. Mapped fields are copied when present, then position 0 is overwritten with
			// the converted 50100 time if that field exists.
			try
			{
				AlertRecord oAlertRec;
				int[,] iAlertFieldMap = AlertStore.PUB_iFieldMap;
									
				oAlertRec = new AlertRecord();
				int iSize = iAlertFieldMap.GetLength(0);
				for(int i = 0; i < iSize; i++)
				{
					if (oMnm.OMgetFieldCount(iAlertFieldMap[i, 1]) > 0)
						oAlertRec.Set(iAlertFieldMap[i, 0], oMnm.OMgetDataString(iAlertFieldMap[i, 1], 0));
				}

				if(oMnm.OMgetFieldCount(50100) > 0)
					oAlertRec.Set(0, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));
				AppMain.PUB_oAlertStore.Add(oAlertRec);
			}
			catch(Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		private static void InsertFillDetails(OMNM oMnm)
		{
			// Creates a new fill record for every broadcast. The store key is fill id 10311 joined
			// with the account key from position 16 and the exchange/symbol token, for example
			// "F7", "A" and "T" give "F7AT". The same fill id and token therefore replace the
			// earlier entry.
			try
			{
				FillRecord oFill;
				string sAccKey, sToken, sBOEVal, sFillToken, sFillId;
				int[,] iFillFieldMap = FillStore.PUB_iFieldMapBRD;

				oFill = new FillRecord();

				sToken = AppMain.generateToken(oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(10100, 0));

				int iSize = iFillFieldMap.GetLength(0);
				for (int i = 0; i < iSize; i++)
				{
					sBOEVal = oMnm.OMgetDataString(iFillFieldMap[i, 1], 0);	
					if (sBOEVal != null)
						oFill.Set(iFillFieldMap[i, 0], sBOEVal);
				}

				// Position 51 gets the account key generated from the message, while the store key
				// below uses position 16 as filled by the field map.
				oFill.Set(51, AppMain.GenerateAccKey(oMnm));

				if (oMnm.OMgetFieldCount(50100) > 0)
					oFill.Set(48, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));

				sAccKey = oFill.Get(16);
				sFillId = oMnm.OMgetDataString(10311, 0);
				oFill.Set(28, sFillId);
				oFill.Set(52, sToken);

				sFillToken = sFillId + sAccKey + sToken;
				// The fill id is registered with its key before the record is added.
				AppMain.PUB_oFillStore.SetFillId(sFillId, sFillToken);
				
				if(oFill.LinkedRecord == null)
					SetLinkedRecord(oFill.Get(51), oFill);

                AppMain.PUB_oFillStore.Add(sFillToken,oFill );

                // The alert is shown after Add so that the window can find the fill under
                // sFillToken.
                AppMain.PUB_oMainFrame.ShowFillAlert(sFillToken);
			}
			catch (Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}

		public static void InsertSodFillDetails(OMNM oMnm)
		{
			// Keeps one start-of-day fill per account and exchange/symbol token, under the account
			// key plus token plus "sod". Repeated "sod" or "sod_modify" broadcasts update that one
			// record.
			try
			{
				FillRecord oSodFill;
				string sAccKey, sToken, sBOEVal, sSodToken, sFillId;
				int[,] iFillFieldMap = FillStore.PUB_iFieldMapBRD;

				sAccKey = AppMain.GenerateAccKey(oMnm);				
				sToken = AppMain.generateToken(oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(10100, 0));
				sSodToken = sAccKey + sToken + "sod";

				if(!AppMain.PUB_oFillStore.Contains(sSodToken, out oSodFill))
				{
					oSodFill = new FillRecord();
					oSodFill.Set(52, sToken);
				}
				
				int iSize = iFillFieldMap.GetLength(0);
				for(int i = 0; i < iSize; i++)
				{
					sBOEVal = oMnm.OMgetDataString(iFillFieldMap[i, 1], 0);	
					if (sBOEVal != null)
						oSodFill.Set(iFillFieldMap[i, 0], sBOEVal);
				}

				oSodFill.Set(51, sAccKey);
				oSodFill.Set(53, "sod");

				if (oMnm.OMgetFieldCount(50100) > 0)
					oSodFill.Set(48, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));

				// Without 10311 the fill id is the literal "sod", so every such record registers
				// the same fill id.
				if (oMnm.OMgetFieldCount(10311) > 0)
					sFillId = oMnm.OMgetDataString(10311, 0);
				else
					sFillId = "sod";

                oSodFill.Set(28, sFillId);
				AppMain.PUB_oFillStore.SetFillId(sFillId, sSodToken);
				
				if(oSodFill.LinkedRecord == null)
					SetLinkedRecord(sAccKey, oSodFill);

				AppMain.PUB_oFillStore.Add(sSodToken, oSodFill);
			}
			catch (Exception eX)
			{
				AppMain.PUB_oCommonFuns.addToLog(eX);
			}
		}
	}
}
