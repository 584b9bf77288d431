/*
 * Runs the order book window's one-cancels-all mode, together with its bracket and
 * account-template pickers, the cancel-all commands and the quantity buttons. Turning the mode on
 * locks the account and quantity controls. Each confirmed order then goes into PRI_oOCO under its
 * message key and is indexed into the limit, stop or touch list that drives the ladder display,
 * and submit is enabled once two are pending. Submitting builds an aggregate message with
 * SetupOCOOrder1, adds one leg per pending order with SetupOCOOrder2, records the orders in the
 * global order store and sends the message with putINTRequest. In template mode one message is
 * built per template account, with each order quantity split by the account ratios. PRI_oOCO, the
 * three price lists, the submit button and the group title are shared state that OnOCOConfirm,
 * RemoveOCOOrder and the mode toggles keep in step.
 */
using com.prideren.omne.ose;
using com.prideren.omne.om;

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace com.welteno.gallero
{
	public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
	{
        // Order record slots (OrderDataPositions) under the names the one-cancels-all code below
        // uses, in the order SetupOCOOrder2 takes them
        private static class Fields
        {
            /// <summary>
            /// MSG_F and ORDERKEYASSDID always receive the same key when a key is assigned here, so
            /// the record's own key matches its key in PRI_oOCO and in the order store.
            /// </summary>
            public const int MSG_F = OrderDataPositions.USER_MSG;
            public const int ORDERKEYASSDID = OrderDataPositions.ORIGIN;
            public const int ORDSTATUS = OrderDataPositions.ORDER_STATUS;
            public const int ORIGINALPRICE = OrderDataPositions.TOKEN;
            public const int BASESYMBOLKEY = OrderDataPositions.SYMBOL;
            public const int EXCHANGE = OrderDataPositions.EXCHANGE_CODE;
            public const int PRICETYPE = OrderDataPositions.ORDER_TYPE;
            public const int TRANSTYPE = OrderDataPositions.ROUTE;
            public const int INSTRUCTION = OrderDataPositions.ORDER_TIME_IN_FORCE;
            public const int ENTRYTYPE = OrderDataPositions.ORDER_BUY_SELL;
            public const int QUANTITY = OrderDataPositions.ORDER_ORIGINAL_QTY;
            public const int TARGETPRICE = OrderDataPositions.MAX_SHOW_QTY;
            public const int STOPPRICE = OrderDataPositions.MARKET_AFTER;
            public const int CHANNELS = OrderDataPositions.ORDER_LIMIT_PRICE;
            public const int SECCHANNELS = OrderDataPositions.ORDER_TRIGGER_PRICE;
            public const int GROUP1 = OrderDataPositions.TRIGGER_SYMBOL;
            public const int GROUP2 = OrderDataPositions.TRIGGER_EXCHANGE;
            public const int GROUP3 = OrderDataPositions.TRIGGER_CONDITION;
            public const int GROUP4 = OrderDataPositions.COMPARE_FIELD;
            public const int ENTRYVAL2 = OrderDataPositions.RELEASE_SSBOE;
            public const int USEROBJECTS = OrderDataPositions.TRADING_VENUE;
            public const int ALLOCDATA = OrderDataPositions.DISPLAY_INDICATOR;
            public const int SHOWQTY = OrderDataPositions.SINGLE_TICKET_COMM;
            public const int DYNAMICLIMIT = OrderDataPositions.TRAILING_FIELD_ID;
            public const int DYNAMICLIMITOFFSET = OrderDataPositions.TRAILING_TICKS;
            public const int REMARKS = OrderDataPositions.USER_TAG;
        }

		#region Wrapper Methods
		/// <summary>
		/// Drops a deleted template from the picker, and forgets it as the current choice if it was
		/// selected, so later lookups by PRI_sAccTemplate do not name a template that is gone.
		/// </summary>
		private void OnAccTemplateRemoved(string sTemplate)
		{
			try
			{
				PRI_oCbAccTemp.Items.Remove(sTemplate);
				
				if (PRI_sAccTemplate == sTemplate)
				{
					PRI_sAccTemplate = null;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		#endregion

		#region Asynchronous Calls
		/// <summary>
		/// Rebuilds the bracket picker from the global bracket templates and reselects the last
		/// committed bracket name if there is one.
		/// </summary>
		private void PopulateBracket()
		{
			try
			{
				// Sorting is off while adding and turned on before the saved selection is restored.
				// EndUpdate also runs on failure so the box does not stay frozen.
				PRI_oCbBracket.Items.Clear();
				PRI_oCbBracket.BeginUpdate();
				PRI_oCbBracket.Sorted = false;

				for (int iCtr = 0; iCtr < AppMain.PUB_oBracketTemplates.Count; iCtr++)
				{
					// Items are the template keys, taken in the collection's index order.
					PRI_oCbBracket.Items.Add(AppMain.PUB_oBracketTemplates.GetKey(iCtr));
				}

				PRI_oCbBracket.Sorted = true;

				// An empty saved name leaves the picker with no selection.
				if (!MainFrame.IsEmpty(PRI_sBracket))
				{
					PRI_oCbBracket.SelectedItem = PRI_sBracket;
				}
				PRI_oCbBracket.EndUpdate();
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				PRI_oCbBracket.EndUpdate();
			}
		}

		/// <summary>
		/// Rebuilds the account template picker from the global account templates and reselects
		/// PRI_sAccTemplate.
		/// </summary>
		private void PopulateAccTemplate()
		{
			try
			{
				// Same order as for the bracket box: fill unsorted, sort, then restore the
				// selection.
				PRI_oCbAccTemp.Items.Clear();
				PRI_oCbAccTemp.BeginUpdate();
				PRI_oCbAccTemp.Sorted = false;

				for (int iCtr = 0; iCtr < AppMain.PUB_oAccountTemplates.Count; iCtr++)
				{
					PRI_oCbAccTemp.Items.Add(AppMain.PUB_oAccountTemplates.GetKey(iCtr));
				}

				PRI_oCbAccTemp.Sorted = true;

				if (!MainFrame.IsEmpty(PRI_sAccTemplate))
				{
					PRI_oCbAccTemp.SelectedItem = PRI_sAccTemplate;
				}
				PRI_oCbAccTemp.EndUpdate();
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				PRI_oCbAccTemp.EndUpdate();
			}
		}
		#endregion

		#region Control Event Handlers
		private void ChkBracketClicked(object oSender, EventArgs oArgs)
		{
		}

		/// <summary>
		/// The bracket choice is taken from the box text, unlike the template choice below, which
		/// is taken from the selected item and becomes null when nothing is selected.
		/// </summary>
		private void CbBracketCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_sBracket = PRI_oCbBracket.Text;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void CbAccTemplateCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_sAccTemplate = PRI_oCbAccTemp.SelectedItem as string;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Returns 1 when the order size fits the selected bracket and 0 otherwise, with 0 also
		/// returned on any exception, such as a non-numeric leg quantity. The first leg's type
		/// decides the cap. For "stop only" the cap is the sum of the stop quantities; for "target
		/// only" it is the sum of the target quantities; for any other type it is the smaller of
		/// the two sums.
		/// </summary>
		private int ValidateBracket()
		{
			try
			{
				// An unknown bracket name returns 0 without a message.
				if (!AppMain.PUB_oBracketTemplates.ContainsKey(PRI_oCbBracket.Text))
				{
					return 0;
				}

				SortedList oBracket = AppMain.PUB_oBracketTemplates[PRI_oCbBracket.Text] as SortedList;
				BracketData oBracketData;
				int iCtr;
				int iBracketTotalQty = 0;
				int iStopQty, iOrderQty = 0, iStopTotalQty = 0;
				string sPriceType = string.Empty;
				string sBracketPartQty;
				bool bStopReversal = false;

				for (iCtr = 0; iCtr < oBracket.Count; iCtr++)
				{
					oBracketData = oBracket.GetByIndex(iCtr) as BracketData;
					sBracketPartQty = oBracketData[BracketPos.TargetQty];

					// Only the first leg supplies the price type and the stop reversal flag, and
					// the flag is set only for "stop only" brackets.
					if (iCtr == 0)
					{
						sPriceType = oBracketData[BracketPos.Type];

						if (!String.IsNullOrEmpty(oBracketData[BracketPos.StopReversal]) && sPriceType == "stop only")
						{
							bStopReversal = true;
						}
					}

					// Legs with an empty quantity add nothing to either total.
					if (!MainFrame.IsOriginallyEmpty(sBracketPartQty))
					{
						iBracketTotalQty += Convert.ToInt32(sBracketPartQty);
					}

					sBracketPartQty = oBracketData[BracketPos.StopQty];

					if (!MainFrame.IsOriginallyEmpty(sBracketPartQty))
					{
						iStopQty = Convert.ToInt32(sBracketPartQty);
						iStopTotalQty += iStopQty;
						iOrderQty += iStopQty;
					}
				}

				// Example: targets 2 and 3 give 5, and stops 4 and 4 give 8. A mixed type caps the
				// order at 5, "target only" also caps it at 5, and "stop only" keeps 8. An empty
				// bracket leaves a cap of 0, so any positive size fails.
				if (sPriceType != "stop only")
				{
					if (sPriceType == "target only")
					{
						iOrderQty = iBracketTotalQty;
					}
					else if (iBracketTotalQty < iOrderQty)
					{
						iOrderQty = iBracketTotalQty;
					}
				}

				if (PRI_bAccTemplate)
				{
					if (ValidateAccTemplate(out SortedList oAccTempList, out int iQtyRatioTotal) == 0)
					{
						return 0;
					}

					// Template mode checks each account's share rather than the whole size. Size 6
					// with ratios 1 and 2 gives a ratio total of 3 and a unit of 2, so the shares
					// are 2 and 4, and each must be no more than the cap.
					int iNorm = (int)PRI_oNuQty.Value / iQtyRatioTotal;
					int iNormQty;
					AccountTemplateData oAccTemp;
					string sAccKey;
					int iAccTempQty;

					for (iCtr = 0; iCtr < oAccTempList.Count; iCtr++)
					{
						oAccTemp = oAccTempList.GetByIndex(iCtr) as AccountTemplateData;
						sAccKey = oAccTemp[AccountTemplatePos.AccountKey];
						iAccTempQty = Int32.Parse(oAccTemp[AccountTemplatePos.Quantity]);
						iNormQty = iAccTempQty * iNorm;

						if (iNormQty > iOrderQty)
						{
							AppMain.pMessage("Quantity of " + iNormQty + " for the template account: " + oAccTemp[AccountTemplatePos.AccountId] + " exceeds the bracket total of " + iOrderQty);
							PRI_oNuQty.Focus();		
							return 0;
						}
					}
				}
				else
				{
					// Without a template the whole size is compared with the cap. With stop
					// reversal on, the size must also be at most half of the stop total: a stop
					// total of 8 allows at most 4. That second check runs only on this path.
					if (PRI_oNuQty.Value > iOrderQty)
					{
						AppMain.pMessage("Quantity exceeds the bracket total of " + iOrderQty);
						PRI_oNuQty.Focus();		
						return 0;
					}
					else if (bStopReversal && 2 * PRI_oNuQty.Value > iStopTotalQty)
					{
						AppMain.pMessage("Quantity should not be more than half of the total stop qty of " + iStopTotalQty + " when the stop reversal is enabled");
						PRI_oNuQty.Focus();		
						return 0;
					}
				}

				return 1;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return 0;
			}
		}

		private void BnQuoteClick(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisQuote();
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Toggles the one-cancels-all mode like EnDisOCO, but leaves the extra panel and the link
		/// button alone.
		/// </summary>
		private void EnDisQuote()
		{
			try
			{
				if (!PRI_bOCO)
				{
					if (PRI_oCbAccounts.SelectedItem == null)
					{
						AppMain.pMessage("Select an Account");
						SelectAccount();
						return;
					}

					// Turning the mode on needs an account, a non-zero size and, in template mode,
					// a valid template. Any failure leaves the mode off.
					if (PRI_oNuQty.Value == 0)
					{
						AppMain.pMessage("Ensure that the Order Size is greater than zero");
						PRI_oNuQty.Select();
						PRI_oNuQty.Focus();
						return;
					}

					if (PRI_bAccTemplate && ValidateAccTemplate() == 0)
					{
						return;
					}

					PRI_oBnOCO.Text = Localized.GetValueMnemonic("Enabled");
					PRI_oBnOCO.BackColor = Color.LimeGreen;

					PRI_bOCO = true;
					// Account and quantity stay locked while orders are collected, so every
					// pending order was confirmed against the same account and size.
					PRI_oCbAccounts.Enabled = false;
					PRI_oLblAcc.Enabled = false;
					PRI_oGpQty.Enabled = false;
					// Shows "One Cancels 0 Orders" until the first order arrives.
					UpdateOCOGroupText(0);
					EnDisOCOAnimation(true);

					if (PRI_bBracket)
					{
						EnDisBracket();
					}
				}
				else
				{
					PRI_bOCO = false;
					PRI_oBnOCO.Text = Localized.GetValueMnemonic("Disabled");
					PRI_oBnOCO.BackColor = Color.IndianRed;
					PRI_oCbAccounts.Enabled = true;
					PRI_oLblAcc.Enabled = true;
					PRI_oGpQty.Enabled = true;
					EnDisSubmit(false);
					EnDisOCOAnimation(false);
					UpdateOCOGroupText(-1);

					foreach (Form oForm in OwnedForms)
					{
						if (oForm is IOCOConfirm oConfirmForm && oConfirmForm.IsOCO())
						{	
							oForm.Close();
						}
					}

					// Removes by index with bClearFromMainStore false, so PRI_oOCO is not changed
					// during the loop. The collection is cleared in one step afterwards.
					for (int iCtr = 0; iCtr < PRI_oOCO.Count; iCtr++)
					{
						RemoveOCOOrder(PRI_oOCO.Keys[iCtr],false);
					}

					PRI_oOCO.Clear();
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void BnOCOClick(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisOCO();
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Toggles the one-cancels-all mode. Turning it on checks the preconditions, locks the
		/// account and quantity controls and starts the submit button animation. Turning it off
		/// unlocks them, closes every owned one-cancels-all confirm form and drops all pending
		/// orders from the display lists and from PRI_oOCO.
		/// </summary>
		private void EnDisOCO()
		{
			try
			{
				if (!PRI_bOCO)
				{
					// The extra panel is opened before validation, so it stays open even when a
					// check fails.
					if (!PRI_bShowMore)
					{
						ToggleMore(true);
					}

					if (PRI_oCbAccounts.SelectedItem == null)
					{
						AppMain.pMessage("Select an Account");
						SelectAccount();
						return;
					}

					if (PRI_oNuQty.Value == 0)
					{
						AppMain.pMessage("Ensure that the Order Size is greater than zero");
						PRI_oNuQty.Select();
						PRI_oNuQty.Focus();
						return;
					}

					if (PRI_bAccTemplate && ValidateAccTemplate() == 0)
					{
						return;
					}

					PRI_oBnOCO.Text = Localized.GetValueMnemonic("Enab&led");
					PRI_oBnOCO.BackColor = Color.LimeGreen;

					PRI_bOCO = true;
					PRI_oBnLink.Visible = false;
					PRI_oCbAccounts.Enabled = false;
					PRI_oLblAcc.Enabled = false;
					PRI_oGpQty.Enabled = false;
					UpdateOCOGroupText(0);
					EnDisOCOAnimation(true);

					if (PRI_bBracket)
					{
						EnDisBracket();
					}
				}
				else
				{
					PRI_bOCO = false;
					PRI_oBnLink.Visible = true;
					PRI_oBnOCO.Text = Localized.GetValueMnemonic("Disab&led");
					PRI_oBnOCO.BackColor = Color.IndianRed;
					PRI_oCbAccounts.Enabled = true;
					PRI_oLblAcc.Enabled = true;
					PRI_oGpQty.Enabled = true;
					EnDisSubmit(false);
					EnDisOCOAnimation(false);
					UpdateOCOGroupText(-1);

					foreach (Form oForm in OwnedForms)
					{
						if (oForm is IOCOConfirm oConfirmForm && oConfirmForm.IsOCO())
						{	
							oForm.Close();
						}
					}

					// Same index loop as in EnDisQuote: each key is removed only from the price
					// lists, then PRI_oOCO is cleared as a whole.
					for (int iCtr = 0; iCtr < PRI_oOCO.Count; iCtr++)
					{
						RemoveOCOOrder(PRI_oOCO.Keys[iCtr],false);
					}

					PRI_oOCO.Clear();
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// -1 restores the plain title when the mode is off, 1 gives the singular, and any other
		/// count is printed as is, for example 3 gives "One Cancels 3 Orders" and 0 gives "One
		/// Cancels 0 Orders".
		/// </summary>
		private void UpdateOCOGroupText(int iCount)
		{
			try
			{		
				if (iCount == -1)
				{
					PRI_oGpOCO.Text = "One Cancels All";
				}
				else if (iCount == 1)
				{
					PRI_oGpOCO.Text = "One Cancels 1 Order";
				}
				else
				{
					PRI_oGpOCO.Text = "One Cancels " + iCount.ToString() + " Orders";
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Adds one confirmed order to the pending group, shows it on the ladder, and enables
		/// submit only once at least two orders are pending, since a one-cancels-all group needs
		/// more than one leg.
		/// </summary>
		private void OnOCOConfirm(OrderRecord oOrder)
		{
			try
			{
				if (PRI_oOCO == null)
				{
					return;
				}

				string sKey = oOrder.Get(Fields.MSG_F);

				// On a key clash a new key of ticks plus the pending count is written into both
				// key fields before the add. For example, ticks T with 2 pending gives T+2.
				if (PRI_oOCO.ContainsKey(sKey))
				{
					sKey = (DateTime.Now.Ticks + PRI_oOCO.Count).ToString();
					oOrder.Set(Fields.MSG_F, sKey);
					oOrder.Set(Fields.ORDERKEYASSDID, sKey);
				}

				PRI_oOCO.Add(sKey, oOrder);
				PopulateOCOOrder(sKey, oOrder);

				if (PRI_oOCO.Count > 1)
				{
					EnDisSubmit(true);
				}
				else
				{
					EnDisSubmit(false);
				}

				UpdateOCOGroupText(PRI_oOCO.Count);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Only orders whose status is "oco pending" are indexed. "L" goes to the limit list,
		/// "SLMT" and "STP" go to the stop list, and any other type stays in PRI_oOCO without a
		/// ladder entry. Each add redraws the orders.
		/// </summary>
		private void PopulateOCOOrder(string sKey,OrderRecord oOrder)
		{
			try
			{
				string sAccountKey = oOrder.Get(91);
				string sStatus = oOrder.Get(Fields.ORDSTATUS);

				if (sStatus == "oco pending")
				{
					sStatus = oOrder.Get(Fields.PRICETYPE);

					switch (sStatus)
					{
						case "L":
							PRI_oLimitList.Add(sKey, true);
							doUpdateOrders();
							break;
						case "SLMT":
						case "STP":
							PRI_oStopList.Add(sKey, true);
							doUpdateOrders();
							break;
						case "LIT":
						case "MIT":
							// Touch orders are shown only when slot 91 of the record equals this
							// window's symbol token.
							if (sAccountKey == PRI_sToken)
							{
								PRI_oTouchList.Add(sKey, true);
								doUpdateOrders();
							}
							break;
					}
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// With bClearFromMainStore true the order also leaves PRI_oOCO, and the submit state and
		/// title follow the new count. Callers that loop over PRI_oOCO by index pass false.
		/// </summary>
		private void RemoveOCOOrder(string sKey,bool bClearFromMainStore)
		{
			try
			{
				if (bClearFromMainStore)
				{
					PRI_oOCO.Remove(sKey);
					if (PRI_oOCO.Count < 2)
					{
						EnDisSubmit(false);
					}
					UpdateOCOGroupText(PRI_oOCO.Count);
				}

				// A key sits in at most one list, because PopulateOCOOrder adds it to one at most,
				// so the first successful removal ends the search. The orders are redrawn only if
				// something was removed.
				if (PRI_oLimitList.Remove(sKey))
				{
					doUpdateOrders();
				}
				else if (PRI_oStopList.Remove(sKey))
				{
					doUpdateOrders();
				}
				else if (PRI_oTouchList.Remove(sKey))
				{
					doUpdateOrders();
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		#endregion

		#region Submit OCO
		private void BnSubmitQuoteClick(object oSender, EventArgs oArgs)
		{
		}

		private void BnSubmitOCOClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Checks run in order: a read-only user, then a lost connection, then an empty
				// group, then the optional confirmation prompt. Any failure sends nothing.
				if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
				{
					AppMain.pMessage("Read Only User");
					return;
				}

				if (AppMain.PUB_oMainFrame.DisconnectTimer)
				{
					AppMain.pMessage("Not connected");
					return;
				}

				if (PRI_oOCO.Count == 0)
				{
					AppMain.pMessage("No OCO orders to send");
					return;
				}
				
				if (Def.PRI_oChkOrderConfirm.Checked && AppMain.pMessage("Submit One Cancels All Order?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
				{
					return;
				}

				if (PRI_bAccTemplate)
				{
					SubmitOCOWithAccTemplate();
					return;
				}

				OMNM oAggrMsg;

				// Every pending order is checked against the restricted list before any message is
				// built.
				for (int iCtr = 0; iCtr < PRI_oOCO.Count; iCtr++)
				{
					if (RestrictionInfo.IsOnRestrictedList(PRI_oOCO[PRI_oOCO.Keys[iCtr]]))
					{
						AppMain.pMessage("Restricted symbol");
						return;
					}
				}

				// A return of 0 from SetupOCOOrder1 aborts the submit with the group still
				// pending.
				if (AppMain.PUB_oOmneConn.SetupOCOOrder1(PRI_sAccKey, "FOCCA", out oAggrMsg) == 0)
				{
					return;
				}
				OrderRecord oOrder;
				string sKey;

				for (int iCtr = 0; iCtr < PRI_oOCO.Count; iCtr++)
				{
					sKey = PRI_oOCO.Keys[iCtr];
					oOrder = PRI_oOCO[sKey];

					// Each pending order becomes one leg of oAggrMsg under its PRI_oOCO key. Slot
					// 175 and "dni" are passed through as they stand.
					AppMain.PUB_oOmneConn.SetupOCOOrder2(sKey, oOrder.Get(Fields.ORIGINALPRICE), oOrder.Get(Fields.BASESYMBOLKEY), oOrder.Get(Fields.EXCHANGE), oOrder.Get(Fields.PRICETYPE), oOrder.Get(Fields.TRANSTYPE), oOrder.Get(Fields.INSTRUCTION), oOrder.Get(Fields.ENTRYTYPE), oOrder.Get(Fields.QUANTITY), oOrder.Get(Fields.TARGETPRICE), oOrder.Get(Fields.STOPPRICE), oOrder.Get(175), oOrder.Get(Fields.CHANNELS), oOrder.Get(Fields.SECCHANNELS), oOrder.Get(Fields.GROUP1), oOrder.Get(Fields.GROUP2), oOrder.Get(Fields.GROUP3), oOrder.Get(Fields.GROUP4), "dni", oOrder.Get(Fields.ENTRYVAL2), oOrder.Get(Fields.USEROBJECTS), oOrder.Get(Fields.ALLOCDATA), oOrder.Get(Fields.SHOWQTY), oOrder.Get(Fields.DYNAMICLIMIT), oOrder.Get(Fields.DYNAMICLIMITOFFSET), oOrder.Get(Fields.REMARKS), GetWindowName() + ", Submit OCO", oAggrMsg);

					if (RestrictionInfo.IsOnRestrictedList(oOrder))
					{
						AppMain.pMessage("Restricted symbol");
						return;
					}

					// The order is recorded in the global store under the same key before the
					// message is sent, so the request callback can find it.
					oOrder.Set(Fields.ORDSTATUS, "waiting for infrastructure acknowledgement");
					AppMain.PUB_oOrderStore.Add(sKey, oOrder);
					// False leaves PRI_oOCO intact while the loop still indexes into it.
					RemoveOCOOrder(sKey,false);
				}

				// The whole group is sent as one aggregate request, handled by OrderRRStub.RqCB.
				AppMain.PUB_oOmneConn.putINTRequest(oAggrMsg, OrderRRStub.RqCB, null);
				PRI_oOCO.Clear();

				foreach (Form oForm in OwnedForms)
				{
					if (oForm is IOCOConfirm oConfirmForm && oConfirmForm.IsOCO() && oForm.Visible)
					{	
						oForm.Close();
					}
				}

				EnDisSubmit(false);
				// The mode stays on with an empty group, ready for the next set of orders.
				UpdateOCOGroupText(0);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Returns 1 when a template is selected, exists and has entries, and the order size is a
		/// whole multiple of the template's ratio total. It returns the entry list and that total
		/// through the out parameters. An empty template returns 0 without a message.
		/// </summary>
		private int ValidateAccTemplate(out SortedList oAccList, out int iQtyRatioTotal)
		{
			oAccList = null;
			iQtyRatioTotal = 0;

			try
			{
				if (PRI_oCbAccTemp.SelectedItem == null)
				{
					AppMain.pMessage("Select an account template");
					return 0;
				}

				if (!AppMain.PUB_oAccountTemplates.ContainsKey(PRI_oCbAccTemp.SelectedItem))
				{
					AppMain.pMessage("Selected account template does not exist");
					return 0;
				}

				// The list is read by PRI_sAccTemplate, which CbAccTemplateCommitted sets from the
				// selected item.
				oAccList = AppMain.PUB_oAccountTemplates[PRI_sAccTemplate] as SortedList;

				if (oAccList.Count == 0)
				{
					return 0;
				}

				AccountTemplateData oAccList_;
				string sQty;

				for (int iCtr = 0; iCtr < oAccList.Count; iCtr++)
				{
					oAccList_ = oAccList.GetByIndex(iCtr) as AccountTemplateData;
					sQty = oAccList_[AccountTemplatePos.Quantity];

					// Entries with an empty quantity add nothing to the ratio total.
					if (!MainFrame.IsOriginallyEmpty(sQty))
					{
						iQtyRatioTotal += Convert.ToInt32(sQty);
					}
				}

				// Ratios 1 and 2 give a total of 3, so a size of 9 passes and 7 is rejected. A
				// ratio total of 0 makes the modulo throw, which is caught, and 0 is returned.
				if (PRI_oNuQty.Value % iQtyRatioTotal != 0)
				{
					AppMain.pMessage("Quantity should be a multiple of " + iQtyRatioTotal + " for the selected account template");
					PRI_oNuQty.Focus();
					return 0;
				}

				return 1;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return 0;
			}
		}

		/// <summary>
		/// Validation only, for callers that do not need the template list or the ratio total.
		/// </summary>
		private int ValidateAccTemplate()
		{
			try
			{
				return ValidateAccTemplate(out SortedList oAccList, out int iQtyRatioTotal);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return 0;
			}
		}
		
		/// <summary>
		/// Builds one aggregate message per template account, each holding every pending order at
		/// that account's share of the quantity. Orders are stored and messages sent only after all
		/// accounts have been built, so an abort partway through stores nothing and sends nothing.
		/// </summary>
		private void SubmitOCOWithAccTemplate()
		{
			try
			{
				OMNM oAggrMsg;
				OrderRecord oOrder;
				string sKey;
				OrderRecord oOrder_;
				string sAccKey;
				int iNorm;
				AccountRecord oAccRecord;
				string sOCOS;
				int iQtyRatioTotal = 0;

				//Validates Account template and acquires Qty Ratio
				if (ValidateAccTemplate(out SortedList oAccList, out iQtyRatioTotal) == 0)
				{
					return;
				}

				AccountTemplateData oAccList_;
				int iQty2;
				// Captured once, so the keys of every account and order in this submission share
				// one base.
				long lDateTime = DateTime.Now.Ticks;
				int iOrderQty;
				List<OrderRecord> oOrderList = new List<OrderRecord>();
				List<OMNM> oAggrMsgs = new List<OMNM>();

				//Setups orders for all the accounts first
				for (int iCtr = 0; iCtr < oAccList.Count; iCtr++)
				{
					oAccList_ = oAccList.GetByIndex(iCtr) as AccountTemplateData;
					sAccKey = oAccList_[AccountTemplatePos.AccountKey];
					iQty2 = Int32.Parse(oAccList_[AccountTemplatePos.Quantity]);

					// Each account gets its own aggregate message.
					if (AppMain.PUB_oOmneConn.SetupOCOOrder1(sAccKey, "FOCCA", out oAggrMsg) == 0)
					{
						return;
					}

					for(int iCtr2 = 0; iCtr2 < PRI_oOCO.Count; iCtr2++)
					{
						sKey = PRI_oOCO.Keys[iCtr2];
						oOrder = PRI_oOCO[sKey];
						
						if (RestrictionInfo.IsOnRestrictedList(oOrder))
						{
							AppMain.pMessage("Restricted symbol");
							return;
						}

						iOrderQty = Int32.Parse(oOrder.Get(Fields.QUANTITY));
						// Integer division: an order of 10 with ratios 1 and 2 gives a unit of 3,
						// so the shares are 3 and 6, totalling 9.
						iNorm = iOrderQty / iQtyRatioTotal;
						oOrder_ = new OrderRecord();
						// The per-account record starts from the copied fields and then gets the
						// split quantity, the account fields from the account store, and its own
						// key.
						OmneConnDetails.CopyLimitedFields(oOrder, oOrder_);
						oOrder_.Set(Fields.QUANTITY, (iQty2 * iNorm).ToString());

						if (sAccKey == null || !AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRecord))
						{
							AppMain.pMessage("No details exist for the selected account", MessageBoxIcon.Asterisk);
							return;
						}

						// A missing account record aborts the submit before any order is stored or
						// sent.
						oOrder_.Set(2, oAccRecord.Get(24));
						oOrder_.Set(1, oAccRecord.Get(2));
						oOrder_.Set(12, oAccRecord.Get(6));
						oOrder_.Set(69, sAccKey);
						// Key example: ticks T, three pending orders, account index 1 and order
						// index 2 give T+5.
						sOCOS = (lDateTime + ((long)iCtr * PRI_oOCO.Count) + iCtr2).ToString();
						oOrder_.Set(Fields.MSG_F, sOCOS);
						oOrder_.Set(Fields.ORDERKEYASSDID, sOCOS);

						// The leg's price and instrument fields come from the original order,
						// while the quantity comes from the per-account copy.
						AppMain.PUB_oOmneConn.SetupOCOOrder2(sOCOS, oOrder.Get(Fields.ORIGINALPRICE), oOrder.Get(Fields.BASESYMBOLKEY), oOrder.Get(Fields.EXCHANGE), oOrder.Get(Fields.PRICETYPE), oOrder.Get(Fields.TRANSTYPE), oOrder.Get(Fields.INSTRUCTION), oOrder.Get(Fields.ENTRYTYPE), oOrder_.Get(Fields.QUANTITY), oOrder.Get(Fields.TARGETPRICE), oOrder.Get(Fields.STOPPRICE), oOrder.Get(175), oOrder.Get(Fields.CHANNELS), oOrder.Get(Fields.SECCHANNELS), oOrder.Get(Fields.GROUP1), oOrder.Get(Fields.GROUP2), oOrder.Get(Fields.GROUP3), oOrder.Get(Fields.GROUP4), "dni", oOrder.Get(Fields.ENTRYVAL2), oOrder.Get(Fields.USEROBJECTS), oOrder.Get(Fields.ALLOCDATA), oOrder.Get(Fields.SHOWQTY), oOrder.Get(Fields.DYNAMICLIMIT), oOrder.Get(Fields.DYNAMICLIMITOFFSET), oOrder.Get(Fields.REMARKS), GetWindowName() + ", Submit OCO", oAggrMsg);

						oOrder_.Set(Fields.ORDSTATUS, "waiting for infrastructure acknowledgement");
						oOrderList.Add(oOrder_);
						// Runs once for each account, and after the first account it finds nothing
						// left to remove.
						RemoveOCOOrder(sKey,false);
					}

					oAggrMsgs.Add(oAggrMsg);
				}

				for (int iCtr = 0; iCtr < oOrderList.Count; iCtr++)
				{
					oOrder = oOrderList[iCtr];
					AppMain.PUB_oOrderStore.Add(oOrder.Get(Fields.MSG_F), oOrder);
				}

				//Send the message
				for (int iCtr = 0; iCtr < oAggrMsgs.Count; iCtr++)
				{
					// Sends each account's message in template order.
					oAggrMsg = oAggrMsgs[iCtr];
					AppMain.PUB_oOmneConn.putINTRequest(oAggrMsg, OrderRRStub.RqCB, null);
				}

				PRI_oOCO.Clear();

				foreach (Form oForm in OwnedForms)
				{
					if (oForm is IOCOConfirm oConfirmForm && oConfirmForm.IsOCO() && oForm.Visible)
					{	
						oForm.Close();
					}
				}

				EnDisSubmit(false);
				UpdateOCOGroupText(0);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		#endregion Submit OCO

		/// <summary>
		/// Starts or stops PRI_oTimer. Stopping also restores the standard submit caption.
		/// </summary>
		private void EnDisOCOAnimation(bool bEnable)
		{
			try
			{
				if (bEnable)
				{
					if (!PRI_oTimer.Enabled)
					{
						PRI_oTimer.Start();
					}
				}
				else
				{
					if (PRI_oTimer.Enabled)
					{
						PRI_oTimer.Stop();
					}

					PRI_oBnSubmitOCO.Text = Localized.GetValueMnemonic(SUBMIT);
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// The button's enabled state and its bold font always change together. Each call builds a
		/// new Font from the current one.
		/// </summary>
		private void EnDisSubmit(bool bEnable)
		{
			try
			{
				if (bEnable)
				{
					PRI_oBnSubmitOCO.Font = new Font(PRI_oBnSubmitOCO.Font,System.Drawing.FontStyle.Bold);
					PRI_oBnSubmitOCO.Enabled = true;
				}
				else
				{
					PRI_oBnSubmitOCO.Font = new Font(PRI_oBnSubmitOCO.Font,System.Drawing.FontStyle.Regular);
					PRI_oBnSubmitOCO.Enabled = false;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		#region Cancel
		private void BnCancelAllClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Clicks are ignored while PRI_oVibrato reports InVibe.
				if (PRI_oVibrato.InVibe)
				{
					return;
				}

				TryCancelAll("Button");
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Pulls working orders on this window's symbol for every account in the selected template,
		/// after an optional confirmation. It returns false when the user cancels or the template
		/// is empty. It returns true after pulling, and also after an exception.
		/// </summary>
		public bool TryCancelAllTemplate(string sMethod)
		{
			try
			{
				if (Def.PRI_oChkOrderConfirm.Checked && AppMain.pMessage("PULL all working orders for template: " + PRI_sAccTemplate + " and Symbol: " + PRI_sSymbol + "? ", MessageBoxButtons.OKCancel) != DialogResult.OK)
				{
					return false;
				}

				SortedList oAccList = AppMain.PUB_oAccountTemplates[PRI_sAccTemplate] as SortedList;

				if (oAccList.Count == 0)
				{
					return false;
				}

				AccountTemplateData oAccTemp;
				string sAccKey;

				for (int iCtr = 0; iCtr < oAccList.Count; iCtr++)
				{
					oAccTemp = oAccList.GetByIndex(iCtr) as AccountTemplateData;
					sAccKey = oAccTemp[AccountTemplatePos.AccountKey];
					// Each pull is addressed by account key concatenated with the symbol token.
					CommonRRStub.PullOrders(sAccKey + PRI_sToken, GetWindowName() + ", Cancel All, " + sMethod);
				}

				return true;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return true;
			}
		}

		/// <summary>
		/// Needs a symbol token present in the market store. It then goes to the template pull in
		/// template mode, or to the selected account otherwise.
		/// </summary>
		public bool TryCancelAll(string sMethod)
		{
			try
			{
				if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken))
				{
					AppMain.pMessage("Enter a valid Symbol");
					PRI_oTxtSymbol.Select();
					PRI_oTxtSymbol.Focus();
					return false;
				}

				if (PRI_bAccTemplate)
				{
					return TryCancelAllTemplate(sMethod);
				}
				else
				{
					if (PRI_oCbAccounts.SelectedItem == null)
					{
						AppMain.pMessage("Select an Account");
						SelectAccount();
						return false;
					}

					// With confirmation on, the pull is left to the ExitPosConfirm dialog, and
					// true is returned as soon as the dialog is shown.
					if (Def.PRI_oChkOrderConfirm.Checked)
					{
						ExitPosConfirm.Show(this, PRI_sAccKey, PRI_sToken, string.Concat(PRI_sSymbol, AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString(), PRI_sExchange), GetWindowName() + ", Cancel All", false, "PULL all working orders for account: " + MainFrame.getAccountField(PRI_sAccKey, 24) + " and Symbol: " + PRI_sSymbol + "? ");
					}
					else
					{
						CommonRRStub.PullOrders(PRI_sAccKey + PRI_sToken, GetWindowName() + ", Cancel All, " + sMethod);
					}

					return true;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return true;
			}
		}
		#endregion

		/// <summary>
		/// Sets the order size to the absolute current position, so a position of -5 gives 5. It
		/// does nothing unless a symbol and an account are set, and it always returns true, even
		/// when setting the value throws.
		/// </summary>
		public bool TrySetQty()
		{
			try
			{
				if (PRI_sToken != null && !string.IsNullOrEmpty(PRI_sAccKey))
				{
					PRI_oPrevVal = PRI_oNuQty.Value;
					PRI_oNuQty.Value = Math.Abs(PRI_mCurrPosition);

					// Only an actual change is logged as a hotkey change.
					if (PRI_oPrevVal != PRI_oNuQty.Value)
					{
						PRI_oPrevVal = PRI_oNuQty.Value;
						LogQtyChange("Hotkey");
					}
				}

				return true;
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
				return true;
			}
		}

		/// <summary>
		/// The bracket editor is recreated when it is missing or its handle is not yet created.
		/// </summary>
		private void BnBracketConfigClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (AppMain.PUB_oBracket == null || !AppMain.PUB_oBracket.IsHandleCreated)
				{
					AppMain.PUB_oBracket = new Bracket();
					AppMain.PUB_oBracket.PopulateBrackets();
				}

				//Logic to prepopulate selected bracket when the brackets form is non-visible
				if (!AppMain.PUB_oBracket.Visible && PRI_oCbBracket.Text.Length != 0)
				{
					// The bracket is preselected only when the editor is hidden, so an editor
					// already on screen keeps what it shows.
					AppMain.PUB_oBracket.SetBracket(PRI_oCbBracket.Text);
				}

				AppMain.PUB_oBracket.FocusOnClose(Screen.FromControl(this));
				AppMain.PUB_oBracket.Show();
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void BnAccTemplateConfigClick(object oSender, EventArgs oArgs)
		{
			try
			{
				AccountTemplate InstAccountTemplate = AccountTemplate.Instance();
				bool bVisible = InstAccountTemplate.Visible;

				//Logic to prepopulate selected template when AccountTemplate form is non-visible
				if (!bVisible && PRI_oCbAccTemp.Text.Length != 0)
				{
					InstAccountTemplate.ShowAllAccounts = false;
					InstAccountTemplate.SetTemplate(PRI_oCbAccTemp.SelectedItem as string);
				}

				InstAccountTemplate.Show();

				// Show does not bring a form that is already visible to the front, so Focus is
				// used for that.
				if (bVisible)
				{
					InstAccountTemplate.Focus();
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void BnQtyClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Each quantity button carries its step in a ButtonTag, for example 10, which is
				// added to the size and logged as "Button10".
				decimal mValue = ((ButtonTag)(oSender as Control).Tag).Value;

				PRI_oNuQty.Value += mValue;
				PRI_oPrevVal = PRI_oNuQty.Value;
				LogQtyChange("Button" + mValue);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// Logs the current size with the account id and symbol. The overload below logs a given
		/// value instead.
		/// </summary>
		private void LogQtyChange(string sExt)
		{
			try
			{
				CommonImpls.SendLogMessage("Order Book Qty set: " + PRI_oNuQty.Value + " [" + PRI_sAccId + "/" + PRI_sSymbol + "] " + sExt, true, true);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void LogQtyChange(decimal mVal,string sExt)
		{
			try
			{
				CommonImpls.SendLogMessage("Order Book Qty set: " + mVal + " [" + PRI_sAccId + "/" + PRI_sSymbol + "] " + sExt, true, true);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void LogDefQtyChange(decimal mValue,string sExt)
		{
			try
			{
				CommonImpls.SendLogMessage("Order Book Def Qty set: " + mValue + " [" + PRI_sAccId + "/" + PRI_sSymbol + "] " + sExt, true, true);
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void BnZeroClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Only a change from a non-zero size is logged.
				PRI_oPrevVal = PRI_oNuQty.Value;
				PRI_oNuQty.Value = 0;

				if (PRI_oPrevVal != PRI_oNuQty.Value)
				{
					PRI_oPrevVal = PRI_oNuQty.Value;
					LogQtyChange("Clear");
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		private void BnDefaultClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Makes the current size the default without reassigning it.
				SetDefaultQty(PRI_oNuQty.Value, false, true, "Button");
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		/// <summary>
		/// The default lives in the Default button's Tag and is shown in the quantity group title,
		/// for example 10 gives "Qty (Default is 10)". bAssign also applies it to the size and
		/// PRI_oPrevVal without logging a quantity change.
		/// </summary>
		private void SetDefaultQty(decimal mValue,bool bAssign,bool bLog, string sExt = "")
		{
			try
			{
				PRI_oBnDefault.Tag = mValue;
				PRI_oGpQty.Text = "Qty (Default is " + mValue.ToString() + ")";

				if (bLog)
				{
					LogDefQtyChange(mValue, sExt);
				}

				if (bAssign)
				{
					PRI_oNuQty.Value = mValue;
					PRI_oPrevVal = mValue;
				}
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}

		#region Number Event Handlers
		private void NmQty_DragOver(object oSender, DragEventArgs oArgs)
		{
			try
			{
				// Only decimal drag data is accepted. For it the drag shows as a move and the
				// quantity box takes focus.
				if(!oArgs.Data.GetDataPresent(typeof(decimal)))
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}

				decimal mData = (decimal)oArgs.Data.GetData(typeof(decimal));

				oArgs.Effect = DragDropEffects.Move;
				(oSender as Control).Focus();
			}
			catch (Exception oError)
			{
				AppMain.PUB_oCommonFuns.addToLog(oError);
			}
		}
		#endregion Number Event Handlers
	}
}
