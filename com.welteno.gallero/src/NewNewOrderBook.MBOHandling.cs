using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.welteno.gallero
{

    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
// Message field ids used by the MBO and bracket handlers
        private static class OmneFieldIds
        {
            public const int exchange_order_id = 49238;
            public const int level_price = 54405;
            public const int pprev_level_price = 54906;
            public const int order_action = 10121;
            public const int queue_position = 53613;
            public const int order_size = 54406;
            public const int order_side = 53612;
            public const int seq_no = 12002;
            public const int exch = 10300;
            public const int p_orderid = 54458;
            public const int tot_order_size = 54459;
            public const int qty_released = 54466;
        }



// ************* UpdateMBOOrderSize() *******************
// Updates order size in MBO order <MBO_Order> and updates quantity ahead<sQtyAhead> or quantity behind <sQtyBehind>
        private bool UpdateMBOOrderSize(MBOPrice oPrice, MBOOrder oOrder, string sSize)
        {
            try
            {
                int iSize;
                if (!int.TryParse(sSize, out iSize))
                    return false;

// Store difference between updated size and current size to update respective sizes
                int iSizeDiff = iSize - oOrder.iSize;
                oOrder.iSize = iSize;

// Update size
                oPrice.iTotalQty += iSizeDiff;

// If not decreasing, log error
                if (iSizeDiff >= 0)
                {
                    OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO Size decrease error");
                }


// Update Interested Order
                if (oOrder.sKey == oPrice.sInterestedKey)
                {
                    oPrice.iQty = iSize;
                }
                else if (MBOOrder.GetPosition(oOrder))
                {
// Update quantity ahead if queue position less than Interested Order
                    if (oOrder.QueuePosition < oPrice.iInterestedPos)
                    {
                        oPrice.iQtyAhead += iSizeDiff;
                    }
                    else    // update quantity behind if queue position greater than Interested Order
                    {
                        oPrice.iQtyBack += iSizeDiff;
                    }
                }
                UpdateMBOPrice(oPrice);
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }



// ************* RemoveMBOOrder() *******************
// Removes MBO order based on key exchange order id <sExchOrderId>
        private bool RemoveMBOOrder(MBOPrice oPrice, string sExchOrderId)
        {
            try
            {
                // The order is not listed at this level, so the id may belong to one of the user's
                // own orders. Removing the last such id retires the whole level.
                if (!oPrice.oMBOOrders.Contains(sExchOrderId))
                {
                    string sRemovedOrder;
                    if (oPrice.oExchOrderIds.TryGetValue(sExchOrderId, out sRemovedOrder))
                    {
                        OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO remove order found: " + sRemovedOrder);
                        oPrice.oExchOrderIds.Remove(sExchOrderId);
                        if (oPrice.oExchOrderIds.Count == 0)
                        {
                            oPrice.bRemoved = true;
                            RemoveMBOWatch(oPrice);
                            RemoveMBOPrice(oPrice.sPriceAPI);
                            UpdateMBOPrice(oPrice);
                            return true;
                        }
                    }
                    return false;
                }

                MBOOrder oRemoved = oPrice.oMBOOrders[sExchOrderId];
                string sRemovedOrderId;
                if (oPrice.oExchOrderIds.TryGetValue(sExchOrderId, out sRemovedOrderId))
                {
                    oPrice.oExchOrderIds.Remove(sExchOrderId);
                    OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO removed order: " + sRemovedOrderId + ", " + oPrice.oExchOrderIds.Count + " remaining");
                }
                oPrice.oMBOOrders.Remove(sExchOrderId);
                // While user orders remain, the totals are adjusted in place. Once the last one is
                // gone, the level is retired.
                if (oPrice.oExchOrderIds.Count > 0)
                {
                    // User orders still expected but no orders left at the level is logged as an
                    // inconsistency, and the level is retired.
                    if (oPrice.oMBOOrders.Count == 0)
                    {
                        OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO remove order error: " + sRemovedOrderId);
                        oPrice.bRemoved = true;
                        RemoveMBOWatch(oPrice);
                        RemoveMBOPrice(oPrice.sPriceAPI);
                        UpdateMBOPrice(oPrice);
                        return true;
                    }
                    if (sExchOrderId == oPrice.sInterestedKey)
                    {
                        // Losing the interested order means the next user order must be found, so
                        // totals are rebuilt starting from its old index.
                        RecalculateMBOAlt(oPrice, oPrice.iInterestedIndex);
                    }
                    else
                    {
                        if (MBOOrder.GetPosition(oRemoved))
                        {
                            if (oRemoved.QueuePosition < oPrice.iInterestedPos)
                            {
                                // Removing an order ahead shifts the interested order one index
                                // toward the front of the list.
                                oPrice.iOrdersAhead--;
                                oPrice.iInterestedIndex--;
                                oPrice.iQtyAhead -= oRemoved.iSize;
                                oPrice.iTotalQty -= oRemoved.iSize;
                            }
                            else
                            {
                                oPrice.iOrdersBack--;
                                oPrice.iQtyBack -= oRemoved.iSize;
                                oPrice.iTotalQty -= oRemoved.iSize;
                            }
                        }
                    }
                }
                else
                {
                    oPrice.bRemoved = true;
                    RemoveMBOWatch(oPrice);
                    RemoveMBOPrice(oPrice.sPriceAPI);
                }

                UpdateMBOPrice(oPrice);
                return true;
            }
            catch (Exception ex)    
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }



// ************* RemoveAndAddMBOOrder() *******************
// removes outdated order and adds new order w updated queue position
        private bool RemoveAndAddMBOOrder(MBOPrice oPrice, MBOOrder oOrder, string sSize, string sPosition)
        {
            try
            {
                // Removing the order before re-adding it places it at the end of the list, which
                // matches being sent to the back of the queue.
                oPrice.oMBOOrders.Remove(oOrder.sKey);
                if (oOrder.sKey == oPrice.sInterestedKey)
                {
                    UpdateMBOOrder(oOrder, sSize, sPosition);
                    oPrice.oMBOOrders.Add(oOrder);
                    // The interested order is recomputed from its old index. Since it was re-added
                    // last, the search may find a later user order or this one at its new place.
                    RecalculateMBOAlt(oPrice, oPrice.iInterestedIndex);
                }
                else
                {
                    if (MBOOrder.GetPosition(oOrder))
                    {
                        if (oOrder.QueuePosition < oPrice.iInterestedPos)
                        {
                            oPrice.iOrdersAhead--;
                            oPrice.iInterestedIndex--;
                            oPrice.iQtyAhead -= oOrder.iSize;
                            oPrice.iTotalQty -= oOrder.iSize;
                        }
                        else
                        {
                            oPrice.iOrdersBack--;
                            oPrice.iQtyBack -= oOrder.iSize;
                            oPrice.iTotalQty -= oOrder.iSize;
                        }
                    }
                    UpdateMBOOrder(oOrder, sSize, sPosition);
                    oPrice.oMBOOrders.Add(oOrder);

// Update orders + qty behind since we are inserting at the end of orders
                    oPrice.iOrdersBack++;
                    oPrice.iQtyBack += oOrder.iSize;
                    oPrice.iTotalQty += oOrder.iSize;
                }
                UpdateMBOPrice(oPrice);
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }



// ************* AddMBOOrder ***********************
// Add MBO order to MBO Price and recalculate all values if adding new interested order
        private bool AddMBOOrder(MBOPrice oPrice, MBOOrder oOrder)
        {
            try
            {
// Check for duplicate key
                bool bInterested = false;   //signifies the addition of a new interested order
                // Duplicate exchange order ids are rejected, so no order's size is counted twice
                // in the totals.
                if (oPrice.oMBOOrders.Contains(oOrder.sKey))
                {
                    OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO add key: already exists");
                    return false;
                }

// Add Order
                oPrice.oMBOOrders.Add(oOrder);

// If interested order has not been found and the exchange key is within list of user orders, recalculate. The exchange orders key is 
//  added to list on order confirmation
                if (oPrice.sInterestedKey == null && oPrice.oExchOrderIds.ContainsKey(oOrder.sKey) && MBOOrder.GetPosition(oOrder))
                {
//  Modify MBO values for front orders
                    oPrice.iInterestedPos = oOrder.QueuePosition;       // position of the new interested order
                    oPrice.sInterestedKey = oOrder.sKey;                // key of the new interested order
                    oPrice.iOrdersAhead = oPrice.oMBOOrders.Count - 1;  // orders in front = the first appended order
                    oPrice.iInterestedIndex = oPrice.oMBOOrders.Count - 1;
                    // iTotalQty does not yet include the new order, so it equals exactly the
                    // quantity ahead of it.
                    oPrice.iQtyAhead = oPrice.iTotalQty;                // qty ahead = what ever is currently in the price level
                    oPrice.iQty = oOrder.iSize;                         // the qty of the new interested order
                    oPrice.sSide = oOrder.sSide;                        // the side of the new interested order

// Zero out all trailing values
                    oPrice.iOrdersBack = 0;
                    oPrice.iQtyBack = 0;
                    bInterested = true;
                }

 //If there is currently an interested order in place, add to the trailing values
                if (!bInterested && oPrice.sInterestedKey != null)
                {
                    oPrice.iOrdersBack++;
                    oPrice.iQtyBack += oOrder.iSize;
                }
// Update price and add order size
                oPrice.iTotalQty += oOrder.iSize;

// set price level side (we expect this is the first call that sets the price level side)
                if (oPrice.sSide == null)
                {
                    oPrice.sSide = oOrder.sSide;
                }
                
                UpdateMBOPrice(oPrice);
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }



// ************* RecalculateMBOAlt ***********************
// Takes in MBOPrice Struct and recalculates all values based on the current orders. Also post updates quantity attribute
// to price level. Catalyst for many functions is the readdition of user orders to MBO price level due to MBO price level-
// removal after canceling all current orders
        private void RecalculateMBOAlt(MBOPrice oPrice, int iStartIndex = 0)
        {
            try
            {
// Zero out current values, or start from the quantity ahead of the start index
                if (iStartIndex == 0)
                {
                    oPrice.iTotalQty = 0;
                }
                else
                {
                    oPrice.iTotalQty = oPrice.iQtyAhead;
                }

// Reset interested order fields
                oPrice.sInterestedKey = null;
                oPrice.iInterestedIndex = -1;
                oPrice.iOrdersAhead = -1;
                oPrice.iOrdersBack = -1;
                oPrice.iQtyAhead = -1;
                oPrice.iQtyBack = -1;

                // Only the first user order with a parsable position becomes interested. User
                // orders without a position count in the total but are skipped.
                for (int iIndex = iStartIndex; iIndex < oPrice.oMBOOrders.Count; iIndex++)
                {
                    MBOOrder oTestOrder = oPrice.oMBOOrders[iIndex];

// Update interested order is within order list
                    if (oPrice.sInterestedKey == null && oPrice.oExchOrderIds.ContainsKey(oTestOrder.sKey))
                    {
                        if (!MBOOrder.GetPosition(oTestOrder))
                        {
                            continue;
                        }
                        oPrice.iInterestedPos = oTestOrder.QueuePosition;       // position of the interested order
                        oPrice.sInterestedKey = oTestOrder.sKey;                // key of the interested order
                        oPrice.iOrdersAhead = iIndex;                           // orders in front = the first appended order
                        oPrice.iInterestedIndex = iIndex;                       // Interested order is the index of the list
                        oPrice.iQtyAhead = oPrice.iTotalQty;                    // qty ahead = what ever is currently in the price level
                        oPrice.iQty = oTestOrder.iSize;                         // the qty of the interested order
                        oPrice.sSide = oTestOrder.sSide;                        // the side of the interested order
                    }

// Update Price and total order size at price
                    oPrice.iTotalQty += oTestOrder.iSize;
                }

// Update orders behind
                if (oPrice.iQtyAhead != -1)
                {
                    oPrice.iQtyBack = oPrice.iTotalQty - oPrice.iQtyAhead - oPrice.iQty;
                    oPrice.iOrdersBack = oPrice.oMBOOrders.Count - 1 - oPrice.iOrdersAhead ;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        // ************* GetImplicit ***********************
        private int GetImplicit(MBOPrice oPrice)
        {
            try
            {
                if (PRI_oBookKeeper == null)
                {
                    return 0;
                }
                lock (PRI_oBookKeeper)
                {
                    if (PRI_oBookKeeper == null || !PRI_oBookKeeper.ready())
                    {
                        return 0;
                    }

                    RackEntry[] aoRacks;
                    if (oPrice.sSide == "B")
                    {
                        aoRacks = PRI_oBookKeeper.peekBids();
                    }
                    else
                    {
                        aoRacks = PRI_oBookKeeper.peekAsks();
                    }
                    for (int i = 0; i < aoRacks.Length; i++)
                    {
                        if (PRI_oBookKeeper.price(aoRacks[i].PRO_iRow) == oPrice.dPriceAPI)
                        {
                            if (aoRacks[i].PRO_iImpQty >= 0)
                            {
                                return (int)aoRacks[i].PRO_iImpQty;
                            }
                            return 0;
                        }
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }



// ************* RecalculateMBO2 ***********************
// Takes in MBOPrice Struct and recalculates all values based on the current orders. Also post updates quantity attribute
// to price level. Catalyst for many functions is the readdition of user orders to MBO price level due to MBO price level-
// removal after canceling all current orders
        private void RecalculateMBO2(MBOPrice oPrice, int iStartIndex = 0)
        {
            try
            {
                // Reset interested order fields
                oPrice.sInterestedKey = null;
                oPrice.iInterestedIndex = -1;
                oPrice.iOrdersAhead = -1;
                oPrice.iOrdersBack = -1;
                oPrice.iQtyAhead = -1;
                oPrice.iQtyBack = -1;

// Iterate through list to find trailing positions
                oPrice.iTotalQty = 0;

                for (int iIndex = iStartIndex; iIndex < oPrice.oMBOOrders.Count; iIndex++)
                {
                    MBOOrder oTestOrder = oPrice.oMBOOrders[iIndex];

// Update interested order is within order list
                    if (oPrice.sInterestedKey == null && oPrice.oExchOrderIds.ContainsKey(oTestOrder.sKey))
                    {
                        if (!MBOOrder.GetPosition(oTestOrder))
                        {
                            continue;
                        }
                        oPrice.iInterestedPos = oTestOrder.QueuePosition;       // position of the interested order
                        oPrice.sInterestedKey = oTestOrder.sKey;                // key of the interested order
                        oPrice.iOrdersAhead = iIndex;                           // orders in front = the first appended order
                        oPrice.iInterestedIndex = iIndex;                       // Interested order is the index of the list
                        oPrice.iQtyAhead = oPrice.iTotalQty;                    // qty ahead = what ever is currently in the price level
                        oPrice.iQty = oTestOrder.iSize;                         // the qty of the interested order
                        oPrice.sSide = oTestOrder.sSide;                        // the side of the interested order
                    }

// Update Price and total order size at price
                    oPrice.iTotalQty += oTestOrder.iSize;
                }

// Update orders behind
                if (oPrice.iQtyAhead != -1)
                {
                    oPrice.iQtyBack = oPrice.iTotalQty - oPrice.iQtyAhead - oPrice.iQty;
                    oPrice.iOrdersBack = oPrice.oMBOOrders.Count - 1 - oPrice.iOrdersAhead;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// ********************* HandlePreviousPriceMBO() *************************
        private void HandlePreviousPriceMBO(string sNewPriceAPI, OMNM oMnm, int iIndex)
        {
            try// If there is a previous price check against previous orders
            {
                MBOPrice prevMBOPrice;

                string sPrevPriceAPI = oMnm.OMgetDataString(OmneFieldIds.pprev_level_price, iIndex);
                if (string.IsNullOrEmpty(sPrevPriceAPI))
                {
                    return;
                }

                string sUpdateType;
                string sKey = oMnm.OMgetDataString(OmneFieldIds.exchange_order_id, iIndex);
                sUpdateType = oMnm.OMgetDataString(OmneFieldIds.order_action, iIndex);

                if (sUpdateType == "C")
                {
                    if ((prevMBOPrice = GetMBOPrice(sPrevPriceAPI)) == null)
                    {
                        return;
                    }
                    string sRetId;
                    if (prevMBOPrice.oExchOrderIds.TryGetValue(sKey, out sRetId))
                    {
                        // A user order that moved to an untracked price triggers GetMBO for the
                        // new price, using the carried-over user order id.
                        GetMBO(sNewPriceAPI, sRetId, sKey);
                    }

                    // The removal from the old level is cached as a delete while its snapshot is
                    // pending, so it is replayed in order once the snapshot arrives.
                    if (!prevMBOPrice.bRRGot)
                    {
                        prevMBOPrice.oCachedMsgs.Add(new MBOCache("D", sKey, null, null, null, oMnm.OMgetDataString(OmneFieldIds.seq_no, 0)));
                        if (Math.Abs((DateTime.Now - prevMBOPrice.oRqTime).TotalSeconds) > 5)
                        {
                            OmneConnDetails.LogIfEnabled(prevMBOPrice.sPriceAPI + " MBO else message cache elapsed 5 secs: removing");
                            prevMBOPrice.bRemoved = true;
                            RemoveMBOWatch(prevMBOPrice);
                            RemoveMBOPrice(prevMBOPrice.sPriceAPI);
                        }
                    }
                    else
                    {
                        RemoveMBOOrder(prevMBOPrice, sKey);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// *************************** HandleMBO() **************************
// Filters MBO Messages and checks for any issues then pushes to relevant FDs
        private void HandleMBO(OMNM oMnm)
        {
            try
            {

                int iFields = oMnm.OMgetFieldCount(OmneFieldIds.exchange_order_id);
                for (int iIndex = 0; iIndex < iFields; iIndex++)
                {
                    string sPriceAPI = oMnm.OMgetDataString(OmneFieldIds.level_price, iIndex);
                    MBOPrice oPrice = GetMBOPrice(sPriceAPI);

                    if (oPrice == null)
                    {
                        // A level that is not tracked can still be the new price of an order that
                        // moved from a tracked level, so the previous-price handling runs for it.
                        if (oMnm.OMgetFieldCount(OmneFieldIds.pprev_level_price) > 0)
                        {
                            HandlePreviousPriceMBO(sPriceAPI, oMnm, iIndex);
                        }
                        continue;
                    }
                
                    else if (oPrice.bRemoved)
                    {
                        continue;
                    }

// Obtain update information
                    string sKey = oMnm.OMgetDataString(OmneFieldIds.exchange_order_id, iIndex);
                    string sPosition = oMnm.OMgetDataString(OmneFieldIds.queue_position, iIndex);
                    string sUpdateType = oMnm.OMgetDataString(OmneFieldIds.order_action, iIndex);
                    string sSize = oMnm.OMgetDataString(OmneFieldIds.order_size, iIndex);
                    string sSide = oMnm.OMgetDataString(OmneFieldIds.order_side, iIndex);
                    // Until the level's snapshot arrives, each update is cached with the message's
                    // sequence number to be replayed afterwards, and processing moves on to the
                    // next entry in this message.
                    if (!oPrice.bRRGot)
                    {
                        oPrice.oCachedMsgs.Add(new MBOCache(sUpdateType, sKey, sPosition, sSize, sSide, oMnm.OMgetDataString(OmneFieldIds.seq_no, 0)));
                        // A level still waiting for its snapshot more than 5 seconds after the
                        // request, in either direction of the clock, is given up: it is flagged
                        // removed and its watch is dropped.
                        if (Math.Abs((DateTime.Now - oPrice.oRqTime).TotalSeconds) > 5)
                        {
                            OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO else message cache elapsed 5 secs: removing");
                            oPrice.bRemoved = true;
                            RemoveMBOWatch(oPrice);
                            RemoveMBOPrice(oPrice.sPriceAPI);
                        }
                        // A change for an order not yet at this level may mean the order moved
                        // here from another price, so the previous level is handled right away.
                        if (sUpdateType == "C")
                        {
                            if (!oPrice.oMBOOrders.Contains(sKey))
                            {
                                HandleMBOPrevPrice(oMnm, oPrice, iIndex, sKey);
                            }
                        }
                        continue;
                    }
                    MBOOrder oRetOrder;
                    switch (sUpdateType)
                    {
                        
// ********************** Change *************************
                        case "C":   // change

// Check if order in MBO Price live order list
                            if (oPrice.oMBOOrders.Contains(sKey))
                            {
                                oRetOrder = oPrice.oMBOOrders[sKey];
// If position changes remove and add updated order. Note: this method assumes that if a change occurs for queue position the change is for a trailing position or a order is being pulled
// Also true for interested order
                                if (oRetOrder.Position != sPosition)
                                {
// Order position in list is always valid
                                    RemoveAndAddMBOOrder(oPrice, oRetOrder, sSize, sPosition);
                                }
                                else
                                {
// If size changes on interested order? This denotes partial fill, update front size and overall size
                                    UpdateMBOOrderSize(oPrice, oRetOrder, sSize);
                                }
                            }
                            else
                            {
// Process order no previous order available, new addition
                                oRetOrder = ProcessMBOOrder(sKey, sPosition, sSize, sSide);

                                if (oRetOrder == null)
                                {
                                    continue;
                                }
                                // The previous level is handled first, so the user order id is
                                // carried over to this level before AddMBOOrder looks it up to
                                // detect the interested order.
                                HandleMBOPrevPrice(oMnm, oPrice, iIndex, sKey);

                                // Add Order
                                AddMBOOrder(oPrice, oRetOrder);
                            }
                            break;

// ********************** Delete *************************
                        case "D":
                            RemoveMBOOrder(oPrice, sKey);
                            break;

// ********************** New Order *************************
// The system pushes additions to overall queue i.e new orders
                        case "N":

// Process Order
                            oRetOrder = ProcessMBOOrder(sKey, sPosition, sSize, sSide);
                            if (oRetOrder != null)
                            {
                                AddMBOOrder(oPrice, oRetOrder);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// *************************** ProcessCachedMBO() **************************
// Applies a cached MBO message to its price level
        private void ProcessCachedMBO(MBOPrice oPrice, MBOCache oCache)
        {
            try
            {
// Obtain update information
                MBOOrder oRetOrder;
                switch (oCache.sUpdateType)
                {

// ********************** Change *************************
                    case "C":   // change

                        // Check if order in MBO Price live order list
                        if (oPrice.oMBOOrders.Contains(oCache.sKey))
                        {
                            oRetOrder = oPrice.oMBOOrders[oCache.sKey];  
// If position changes remove and add updated order. Note: this method assumes that if a change occurs for queue position the change is for a trailing position or a order is being pulled
// Also true for interested order
                            if (oRetOrder.Position != oCache.sPosition)
                            {
// Order position in list is always valid
                                RemoveAndAddMBOOrder(oPrice, oRetOrder, oCache.sSize, oCache.sPosition);
                            }
                            else
                            {
// If size changes on interested order? This denotes partial fill, update front size and overall size
                                UpdateMBOOrderSize(oPrice, oRetOrder, oCache.sSize);
                            }
                        }
                        else
                        {
// Process order no previous order available, new addition
                            oRetOrder = ProcessMBOOrder(oCache.sKey, oCache.sPosition, oCache.sSize, oCache.sSide);

                            // Add Order
                            if (oRetOrder != null)
                            {
                                AddMBOOrder(oPrice, oRetOrder);
                            }
                        }
                        break;

// ********************** Delete *************************
                    case "D":
                        RemoveMBOOrder(oPrice, oCache.sKey);
                        break;

// ********************** New Order *************************
// The system pushes additions to overall queue i.e new orders
                    case "N":

// Process Order
                        oRetOrder = ProcessMBOOrder(oCache.sKey, oCache.sPosition, oCache.sSize, oCache.sSide);

                        if (oRetOrder != null)
                        {
                            AddMBOOrder(oPrice, oRetOrder);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// *************************** HandleMBOPrevPrice() **************************
// Removes the order from its previous price level and carries its user order id over to the current price level
        private void HandleMBOPrevPrice(OMNM oMnm, MBOPrice oCurrPrice, int iIndex, string sKey)
        {
            try// If there is a previous price check against previous orders
            {
                if (oMnm.OMgetFieldCount(OmneFieldIds.pprev_level_price) == 0)
                {
                    return;
                }
                string sPrevPriceAPI = oMnm.OMgetDataString(OmneFieldIds.pprev_level_price, iIndex);
                if (string.IsNullOrEmpty(sPrevPriceAPI))
                {
                    return;
                }
                MBOPrice prevMBOPrice;
                if ((prevMBOPrice = GetMBOPrice(sPrevPriceAPI)) == null)
                {
                    return;
                }
                // Nothing is done unless the previous level still holds this order. This also
                // keeps the user order id from being copied twice.
                if (prevMBOPrice.oMBOOrders.Contains(sKey))
                {
                    string sRetId;
                    if (prevMBOPrice.oExchOrderIds.TryGetValue(sKey, out sRetId))
                    {
                        // The user order id moves with the exchange order id, so the new level can
                        // recognise the order as the user's own.
                        oCurrPrice.oExchOrderIds[sKey] = sRetId;
                    }

                    if (!prevMBOPrice.bRRGot)
                    {
                        prevMBOPrice.oCachedMsgs.Add(new MBOCache("D", sKey, null, null, null, oMnm.OMgetDataString(OmneFieldIds.seq_no, 0)));
                        if (Math.Abs((DateTime.Now - prevMBOPrice.oRqTime).TotalSeconds) > 5)
                        {
                            OmneConnDetails.LogIfEnabled(prevMBOPrice.sPriceAPI + " MBO else message cache elapsed 5 secs: removing");
                            prevMBOPrice.bRemoved = true;
                            RemoveMBOWatch(prevMBOPrice);
                            RemoveMBOPrice(prevMBOPrice.sPriceAPI);
                        }
                    }
                    else
                    {
                        RemoveMBOOrder(prevMBOPrice, sKey);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// *************************** HandleMBORR() **************************
// Rebuild/initialize MBO book
        private void HandleMBORR(WatchInfo oWatch, out MBOPrice oPrice)
        {
            oPrice = null;
            try
            {
                int iFields;

                OMRequest oRq = oWatch.getRqObj();
                OMNM oMNM = oRq.OMgetRqNM();
                oPrice = GetMBOPrice(oMNM.OMgetDataString(OmneFieldIds.level_price, 0));
                if (oPrice == null)
                {
                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: price empty");
                    return;
                }
                // A level's snapshot is applied at most once, so a repeated response cannot
                // rebuild the order list a second time on top of the first.
                if (oPrice.bRRGot)
                {
                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: duplicate response");
                    return;
                }
                // bRRGot is set before the removed check, so a level removed while it waited still
                // counts as answered and cached updates stop piling up for it.
                oPrice.bRRGot = true;
                if (oPrice.bRemoved)
                {
                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: price removed");
                    return;
                }
                if (LogRR.PUB_bIsOn)
                {
                    LogRR.UpdateLog(oRq.OMgetRqNM(), true);
                    DumpFromRequest(oRq);
                }
                iFields = oRq.OMgetRpCount();
                if (iFields <= 0)
                {
                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: response empty");
                    return;
                }
                OMResponse oRp = oRq.OMgetRp(0);
                int iCode = oRp.OMgetRpCode();
                if (iCode != 0)
                {
                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: " + oRp.OMgetRpCodeDesc());
                    return;
                }

                IList ilNM = oRp.OMgetRpMsgs();
                int iMsgCount = ilNM.Count;

// Check single response
                if (iMsgCount <= 0)
                {
                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: empty");
                    return;
                }

                MBOOrder oOrder;

// ************** FOR ALL MSG *****************
                for (int iNMIndex = 0; iNMIndex < iMsgCount; iNMIndex++)
                {
                    oMNM = (OMNM)ilNM[iNMIndex];
                    iFields = oMNM.OMgetFieldCount(OmneFieldIds.level_price);
                    // Each snapshot message has to describe exactly one price, and that price must
                    // be this level; otherwise processing of the whole response stops.
                    if (iFields != 1)
                    {
                        OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: price count " + iFields);
                        OmneConnDetails.LogIfEnabled(oMNM);
                        return;
                    }
                    string sPriceAPI = oMNM.OMgetDataString(OmneFieldIds.level_price, 0);
                    if (oPrice.sPriceAPI != sPriceAPI)
                    {
                        OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: price not matching");
                        return;
                    }

// Store price level side on response object
                    string sSide;
                    if (oMNM.OMgetFieldCount(OmneFieldIds.order_side) > 0)
                    {
                        sSide = oMNM.OMgetDataString(OmneFieldIds.order_side, 0);
                    }
                    else
                    {
                        sSide = null;
                    }

// store last response message sequence no
                    if (oMNM.OMgetFieldCount(OmneFieldIds.seq_no) > 0)
                    {
                        oPrice.sLastRRSeqNo = oMNM.OMgetDataString(OmneFieldIds.seq_no, 0);
                    }

                    iFields = oMNM.OMgetFieldCount(OmneFieldIds.exchange_order_id);
                    bool bChange = false;
                    // The interested fields are reset for each snapshot message, so after several
                    // messages the values come from the last one.
                    oPrice.sInterestedKey = null;
                    oPrice.iInterestedIndex = -1;
                    oPrice.iOrdersAhead = -1;
                    oPrice.iQtyAhead = -1;
                    // ulQueue tracks the highest queue position seen so far. It detects a snapshot
                    // that is not in strictly ascending queue order, for example positions 3, 7,
                    // 5.
                    long ulQueue = 0;
                    oPrice.iInterestedPos = 0;
                    oPrice.iQty = 0;
                    oPrice.iTotalQty = 0;

// Read each message into object
                    for (int iIndex = 0; iIndex < iFields; iIndex++)
                    {
                        if ((oOrder = ProcessMBOOrder(oMNM, iIndex, oPrice.sSide)) != null)
                        {
                            oPrice.oMBOOrders.Add(oOrder);

// Check for initial queue unsorted orders and adjust in case of a later queue release that pushes the queue higher than
// the interested order risking the order not being reported.
                            if (!bChange)
                            {
                                if (ulQueue < oOrder.QueuePosition)
                                {
                                    ulQueue = oOrder.QueuePosition;
                                }
                                else
                                {
                                    bChange = true;
                                    continue;
                                }
// Update Interested Order if within order list
                                if (oPrice.sInterestedKey == null && oPrice.oExchOrderIds.TryGetValue(oOrder.sKey, out string sRetId))
                                {
                                    if (!MBOOrder.GetPosition(oOrder))
                                    {
                                        continue;
                                    }
                                    oPrice.iInterestedPos = oOrder.QueuePosition;           // position of the interested order
                                    oPrice.sInterestedKey = oOrder.sKey;                    // key of the interested order
                                    oPrice.iOrdersAhead = iIndex;                           // orders in front = the first appended order
                                    oPrice.iInterestedIndex = iIndex;                       // Interested order is the index of the list
                                    oPrice.iQtyAhead = oPrice.iTotalQty;                    // qty ahead = what ever is currently in the price level
                                    oPrice.iQty = oOrder.iSize;                             // the qty of the interested order
                                    if (sSide != null)
                                    {
                                        oPrice.sSide = sSide;
                                    }
                                }
// Update Price and total order size at price
                                oPrice.iTotalQty += oOrder.iSize;
                            }
                        }
                    }
                    if (!oPrice.bOneRRGot)
                    {
                        oPrice.bOneRRGot = true;
                        // Only the first snapshot is checked. If user orders are expected here but
                        // none were found and the side differs from the snapshot's side, the
                        // orders from that snapshot message are discarded.
                        if (oPrice.sInterestedKey == null && oPrice.oExchOrderIds.Count > 0 && oPrice.sSide != sSide)
                        {
// Side has swapped, scrap all
                            oPrice.oMBOOrders.Clear();
                            continue;
                        }
                    }
                    if (bChange)
                    {
                        // After sorting by queue position, totals and the interested order are
                        // recomputed from index 0. This covers only the first iFields entries of
                        // the list.
                        oPrice.oMBOOrders.Sort("QueuePosition");
                        oPrice.sInterestedKey = null;
                        oPrice.iInterestedIndex = -1;
                        oPrice.iOrdersAhead = -1;
                        oPrice.iQtyAhead = -1;
                        ulQueue = 0;
                        oPrice.iInterestedPos = 0;
                        oPrice.iQty = 0;
                        oPrice.iTotalQty = 0;

                        for (int iIndex = 0; iIndex < iFields; iIndex++)
                        {
                            if ((oOrder = oPrice.oMBOOrders[iIndex]) != null)
                            {
                                if (ulQueue < oOrder.QueuePosition)
                                {
                                    ulQueue = oOrder.QueuePosition;
                                }
                                else
                                {
                                    OmneConnDetails.LogIfEnabled(oWatch.getContext() + " MBO response: sort error");
                                }

// Update Interested Order if within order list
                                if (oPrice.sInterestedKey == null && oPrice.oExchOrderIds.TryGetValue(oOrder.sKey, out string sRetId))
                                {
                                    if (!MBOOrder.GetPosition(oOrder))
                                    {
                                        continue;
                                    }
                                    oPrice.iInterestedPos = oOrder.QueuePosition;           // position of the interested order
                                    oPrice.sInterestedKey = oOrder.sKey;                    // key of the interested order
                                    oPrice.iOrdersAhead = iIndex;                           // orders in front = the first appended order
                                    oPrice.iInterestedIndex = iIndex;                       // Interested order is the index of the list
                                    oPrice.iQtyAhead = oPrice.iTotalQty;                    // qty ahead = what ever is currently in the price level
                                    oPrice.iQty = oOrder.iSize;                             // the qty of the interested order
                                    if (sSide != null)
                                    {
                                        oPrice.sSide = sSide;
                                    }
                                }
// Store Current Order Size
                                oPrice.iTotalQty += oOrder.iSize;
                            }
                        }
                    }
// Update orders behind
                    if (oPrice.iQtyAhead != -1)
                    {
                        // Quantity behind is whatever is left after the quantity ahead and the
                        // interested order. For example, with total 50, ahead 20 and own 5, 25 is
                        // behind.
                        oPrice.iQtyBack = oPrice.iTotalQty - oPrice.iQtyAhead - oPrice.iQty;
                        // Orders behind excludes the interested order itself. For example, 10
                        // orders with the interested one at index 3 leaves 6 behind.
                        oPrice.iOrdersBack = oPrice.oMBOOrders.Count - 1 - oPrice.iOrdersAhead;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


// *********************** ProcessCachedMBOAndUpdate() *************************
// takes cached MBO array list and renders cached information onto closest MBO struct .
// called after readamp, readmbo and also add/remove operations
        private void ProcessCachedMBOAndUpdate(MBOPrice oPrice)
        {
            try
            {
                // Replay waits for the snapshot response; before it arrives the cache holds every
                // update for this level.
                if (oPrice == null || !oPrice.bRRGot)
                {
                    return;
                }
                MBOCache oCache;

// Obtain initial RR Seqno
                long iRetLastSeq;
                // -1 stays when the snapshot carried no sequence number or it failed to parse, so
                // every cached update with a non-negative number is replayed.
                long iCurrSeq = -1;
                if (oPrice.sLastRRSeqNo != null)
                {
                    Int64.TryParse(oPrice.sLastRRSeqNo, out iCurrSeq);
                }
                
// Update with all relevant cached messages

                for (int iIndex = 0; iIndex < oPrice.oCachedMsgs.Count; iIndex++)
                {
                    oCache = oPrice.oCachedMsgs[iIndex];

// If message has no valid update number or its number is greater than RR seq no, process it, otherwise just drop it
                    if (string.IsNullOrEmpty(oCache.sSeqNo) || 
                        !Int64.TryParse(oCache.sSeqNo, out iRetLastSeq) || iRetLastSeq > iCurrSeq)
                    {
                        ProcessCachedMBO(oPrice, oCache);
                    }
                }

// Clear array for next batch and update price
                oPrice.oCachedMsgs.Clear();
                // Implied quantity is read from the book at this price on the level's side. It
                // falls back to 0 when the book is missing or not ready, the price is absent or
                // the implied quantity is negative.
                oPrice.iImpQty = GetImplicit(oPrice);
                UpdateMBOPrice(oPrice);
                if (oPrice.sInterestedKey == null)
                {
                    OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO response: Order not found");
                }
                else
                {
                    OmneConnDetails.LogIfEnabled(oPrice.sPriceAPI + " MBO QP (Qty): " + oPrice.GetQtyAhead());
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// *************************** ProcessMBOOrder(string sKey, string sPosition, string sSize, string sSide) ****************
// Method overloaded that takes order params and converts them to MBO object
        private MBOOrder ProcessMBOOrder(string sKey, string sPosition, string sSize, string sSide)
        {
            try
            {
                MBOOrder oOrder = new MBOOrder();
                oOrder.sKey = sKey;
                oOrder.Position = sPosition;
                // An unparsable size leaves iSize at 0, and the order is still returned.
                int.TryParse(sSize, out oOrder.iSize);
                oOrder.sSide = sSide;
                return oOrder;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }



// *************************** ProcessMBOOrder(OMNM oMnm, int iIndex, string sSide) ****************
// Method overloaded that takes order params and converts them to MBO object
        private MBOOrder ProcessMBOOrder(OMNM oMnm, int iIndex, string sSide)
        {
            try
            {
                MBOOrder oOrder = new MBOOrder();
                oOrder.sKey = oMnm.OMgetDataString(OmneFieldIds.exchange_order_id, iIndex);
                oOrder.Position = oMnm.OMgetDataString(OmneFieldIds.queue_position, iIndex);
                string sSize;
                sSize = oMnm.OMgetDataString(OmneFieldIds.order_size, iIndex);
                int.TryParse(sSize, out oOrder.iSize);
                oOrder.sSide = sSide;
                return oOrder;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }



// *************************** UpdateMBOOrder(MBOOrder oOrder, string sSize, string sPosition = null) ****************
// Updates MBO order element <sSize> and <sPosition> in MBO order <MBO_Order>
        private void UpdateMBOOrder(MBOOrder oOrder, string sSize, string sPosition = null)
        {
            try
            {
                int iSize;
                // An unparsable size leaves the current size unchanged, while a non-null position
                // is still applied.
                if (int.TryParse(sSize, out iSize))
                {
                    oOrder.iSize = iSize;
                }
                // A null position keeps the order's current queue position.
                if (sPosition != null)
                {
                    oOrder.Position = sPosition;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// ************* HandleBracketStop() *******************
        private void HandleBracketStop(OMNM oMnm, bool bRR = false)
        {
            try
            {
                // Bracket state and the order display are touched only on the UI thread. Invoke
                // blocks the feed thread until the update is applied, so later messages see the
                // same state.
                if (InvokeRequired)
                {
                    Invoke(new Action<OMNM, bool>(HandleBracketStop), new object[] { oMnm, bRR });
                    return;
                }
                // Once the window handle is gone, for example after the form closes, the update is
                // dropped rather than drawing to a disposed control.
                if (!IsHandleCreated)
                {
                    return;
                }
                if (oMnm.OMgetFieldCount(OmneFieldIds.exch) == 0 || oMnm.OMgetFieldCount(OmneFieldIds.p_orderid) == 0 ||
                                    oMnm.OMgetFieldCount(OmneFieldIds.tot_order_size) == 0 || oMnm.OMgetFieldCount(OmneFieldIds.qty_released) == 0)
                {
                    return;
                }

                string sExch = oMnm.OMgetDataString(OmneFieldIds.exch, 0);
                string sOrderId = oMnm.OMgetDataString(OmneFieldIds.p_orderid, 0);
                if (!int.TryParse(oMnm.OMgetDataString(OmneFieldIds.tot_order_size, 0), out int iTotalOrderSize))
                {
                    return;
                }
                if (!int.TryParse(oMnm.OMgetDataString(OmneFieldIds.qty_released, 0), out int iQtyReleased))
                {
                    return;
                }

                SortedList<string, BracketOrder> oStop;
                BracketOrder oBrack;
                bool bRemove;
                // A stop is treated as fully released once the released quantity reaches or passes
                // the total size, e.g. total 5 and released 5 removes it, while released 3 keeps
                // it with 2 still pending.
                if (iTotalOrderSize <= iQtyReleased)
                {
                    bRemove = true;
                }
                else
                {
                    bRemove = false;
                }

// Check exchange group
                if (!PRI_oStops.ContainsKey(sExch))
                {
                    // A fully released stop that was never tracked needs no entry, so the exchange
                    // group is not created just to be emptied again.
                    if (bRemove)
                    {
                        return;
                    }
                    oStop = new SortedList<string, BracketOrder>();
                    PRI_oStops.Add(sExch, oStop);
                }
                else
                {
                    oStop = PRI_oStops[sExch];
                }

// Check Primary Order Id
                if (!oStop.ContainsKey(sOrderId))
                {
                    if (bRemove)
                    {
                        // An exchange group left with no orders is dropped so PRI_oStops only ever
                        // holds groups that contain at least one unreleased stop.
                        if (oStop.Count == 0)
                        {
                            PRI_oStops.Remove(sExch);
                        }
                        return;
                    }
                    oBrack = new BracketOrder();
                    oStop.Add(sOrderId, oBrack);
                }
                else
                {
// Fill is complete, remove order
                    if (bRemove)
                    {
                        oStop.Remove(sOrderId);
                        if (oStop.Count == 0)
                        {
                            PRI_oStops.Remove(sExch);
                        }
                        doUpdateOrders();
                        return;
                    }
                    oBrack = oStop[sOrderId];
                }
                // A primary order id that does not parse as an int leaves a newly added
                // BracketOrder with its default quantities and level, and the display is not
                // refreshed.
                if (!int.TryParse(sOrderId, out int ret))
                {
                    return;
                }
                oBrack.iOriginalQty = iTotalOrderSize;
                oBrack.iQtyReleased = iQtyReleased;
                oBrack.iLevel = ret;

// RR overall update only
                if (!bRR)
                {
                    doUpdateOrders();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



// ************* HandleBracketTargetRRFinish() *******************
// signals the end of rr processing
        private void HandleBracketTargetRRFinish()
        {
            try
            {
                // BeginInvoke queues the refresh without blocking the caller. The end-of-snapshot
                // signal only triggers a redraw, so the caller does not need to wait for it.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(HandleBracketTargetRRFinish));
                    return;
                }
                if (!IsHandleCreated)
                {
                    return;
                }
// If data existing populated new data
                if (PRI_oTargets.Count > 0)
                {
                    doUpdateOrders();
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
