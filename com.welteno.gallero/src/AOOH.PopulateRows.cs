/*
 * Fills and refreshes two order grids on this form, one for working orders (WO) and one for
 * completed orders (CO), from the order store. It also handles the layout, the account filter
 * popup and the grid events around them. doPopulateCO asks the store for the keys that match the
 * CO filter, then reuses or creates one grid row per key through a key-to-row map. PopulateRowCO
 * fills each row cell by cell through GetColumnDataCO, and ApplyRowColorCO then picks a background
 * color from the Status and Buy/Sell cells just written. Each grid column's Tag holds a record
 * position, with -1 marking columns computed by field name. The account filter form is shared
 * through AppMain and is rebound to this form each time it is shown, and every method here catches
 * and logs its own exceptions rather than letting them reach the caller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;
using Timer = System.Threading.Timer;
using System.Reflection;
using Xceed.Grid.Editors;
using Xceed.Utils.Data;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    public partial class AOOH : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region Public Methods

         /// <summary>
         /// Rebuilds or refreshes the completed-orders grid for the current CO filter, and returns
         /// at once if the grid has no window handle yet. With the clear box checked, every row and
         /// key mapping is dropped first, and the sort is removed while rows are added and then put
         /// back. With it unchecked, rows for keys already mapped are updated in place, new keys
         /// get new rows, and no rows are removed here.
         /// </summary>
         public void doPopulateCO()
         {
             try
             {
                 System.Collections.Generic.List<string> lstAddedKeys;
                 Xceed.Grid.CellRow oRow;
                 OrderRecord oOrder;
                 ArrayList arColumns = new ArrayList();
                 ArrayList arAsc = new ArrayList();

                 if (!PRI_oGdCO.IsHandleCreated)
                     return;

                 // The store fills lstAddedKeys with the keys that pass PRI_oFilterCO; these drive
                 // every row written below and the final count.
                 PRI_oOrderStore.FilterDataCO(PRI_oFilterCO, out lstAddedKeys, null);

                 // BeginInit is paired with the EndInit that follows the row loop and sort
                 // restore, grouping all row changes into one grid update.
                 PRI_oGdCO.BeginInit();

                 if (PRI_oChkClear.Checked)
                 {
                     // The key-to-row map is cleared together with the rows; otherwise later
                     // lookups would return rows that are no longer in the grid.
                     PRI_oTagListCO.Clear();
                     PRI_oGdCO.DataRows.Clear();
                     UpdateCount(0, CountType.CompletedOrders);

                     // Saves each sorted column and its direction, in sort order, so the same
                     // multi-column sort can be reapplied after the grid is refilled. For example,
                     // a sort on column A descending then column B ascending is saved as [A, B]
                     // and [false, true].
                     for (int i = 0; i < PRI_oGdCO.SortedColumns.Count; i++)
                     {
                         arColumns.Add(PRI_oGdCO.SortedColumns[i]);
                         arAsc.Add((PRI_oGdCO.SortedColumns[i].SortDirection == SortDirection.Ascending));
                     }
                     PRI_oGdCO.SortedColumns.Clear();
                 }

                 bool bnew;
                 for (int i = 0; i < lstAddedKeys.Count; i++)
                 {
                     // A key already in PRI_oTagListCO reuses its row, and PopulateRowCO then
                     // rewrites only the updatable fields. An unknown key gets a fresh row, which
                     // is registered in the map before filling, and every field is written.
                     if (PRI_oTagListCO.ContainsKey(lstAddedKeys[i]))
                     {
                         oRow = PRI_oTagListCO[lstAddedKeys[i]] as Xceed.Grid.DataRow;
                         bnew = false;
                     }
                     else
                     {
                         oRow = PRI_oGdCO.DataRows.AddNew();
                         PRI_oTagListCO.Add(lstAddedKeys[i], oRow);
                         bnew = true;
                     }
                     // Fetches the order record for this key from the store so that PopulateRowCO
                     // can read its fields.
                     PRI_oOrderStore.Contains(lstAddedKeys[i], out oOrder);
                     PopulateRowCO(lstAddedKeys[i], oOrder, oRow, bnew);
                     // EndEdit commits the cell values written by PopulateRowCO to the row.
                     oRow.EndEdit();
                 }

                 // Reapplies the saved sort columns in their original order and direction, then
                 // empties the temporary lists.
                 if (PRI_oChkClear.Checked)
                 {
                     for (int i = 0; i < arColumns.Count; i++)
                         PRI_oGdCO.SortedColumns.Add(arColumns[i] as Xceed.Grid.Column, (bool)arAsc[i]);
                     arAsc.Clear();
                     arColumns.Clear();
                 }

                 PRI_oGdCO.EndInit();

                 // After the batch ends, the view is adjusted for the newly placed rows, the
                 // selection is cleared, and the count is set to the number of keys in this pass.
                 HandleBringIntoViewCO();
                 PRI_oGdCO.SelectedRows.Clear();
                 UpdateCount(lstAddedKeys.Count, CountType.CompletedOrders);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }
         #endregion

         #region Private Methods
         

         /// <summary>
         /// Writes one working-order row from an order record. For a new row every column is
         /// filled; for an existing row, columns whose position IsUpdatableFieldWO rejects are
         /// skipped, so those cells keep the values written at creation. A cell is assigned only
         /// when its text differs. The row is then colored and tagged with its key, its OrderType
         /// and false, while completed-order rows are tagged with true.
         /// </summary>
         private void PopulateRowWO(string sKey, OrderRecord oOrder, Xceed.Grid.CellRow oRow, bool bNew)
         {
             try
             {
                 if (PRI_oGdWO.IsDisposed)
                     return;
                  // The order's token is read once and reused for every market data lookup in the
                  // column loop.
                  string sData, sFieldName, sToken = oOrder.Get(OrderRecord.CI_TOKEN);
                 int iPos;
                 Xceed.Grid.Cell oCell;

                 for (int i = 0; i < PRI_oGdWO.Columns.Count; i++)
                 {
                     // The cast expects every column Tag to hold an int position; -1 marks a
                     // column whose value is computed from its field name.
                     iPos = (int)PRI_oGdWO.Columns[i].Tag;
                     if (!bNew)
                         if (!IsUpdatableFieldWO(iPos))
                             continue;

                     oCell = oRow.Cells[i];
                     sFieldName = oCell.FieldName;
                     sData = GetColumnDataWO(oOrder, sFieldName, sToken, iPos);

                     // The string comparison skips assignments that would not change what the cell
                     // shows.
                     if (sData != (string)oCell.Value)
                         oCell.Value = sData;
                 }
                 // Coloring runs after all cells are written because ApplyRowColorWO reads this
                 // row's Buy/Sell and Order Number cells.
                 OrderType oActionType = ApplyRowColorWO(oRow);
                 oRow.Tag = new TagValue(sKey, oActionType, false);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Works the same way as PopulateRowWO, but for the completed-orders grid, using
         /// IsUpdatableFieldCO and GetColumnDataCO; the third value of the row Tag is true.
         /// </summary>
         private void PopulateRowCO(string sKey, OrderRecord oOrder, Xceed.Grid.CellRow oRow, bool bNew)
         {
             try
             {
                 if (PRI_oGdCO.IsDisposed)
                     return;
                 string sData, sFieldName, sToken = oOrder.Get(OrderRecord.CI_TOKEN);
                 int iPos;
                 Xceed.Grid.Cell oCell;

                 for (int i = 0; i < PRI_oGdCO.Columns.Count; i++)
                 {
                     iPos = (int)PRI_oGdCO.Columns[i].Tag;
                     if (!bNew)
                         if (!IsUpdatableFieldCO(iPos))
                             continue;

                     oCell = oRow.Cells[i];
                     sFieldName = oCell.FieldName;
                     sData = GetColumnDataCO(oOrder, sFieldName, sToken, iPos);

                     if (sData != (string)oCell.Value)
                         oCell.Value = sData;
                 }
                 // ApplyRowColorCO reads the Status and Buy/Sell cells, so it must run after the
                 // loop; the status text it matches comes from GetColumnDataCO.
                 OrderType oActionType = ApplyRowColorCO(oRow);
                 oRow.Tag = new TagValue(sKey, oActionType, true);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Sets the first cell's background image and the row color of a working-order row from
         /// its own cells, and returns the matching OrderType. Image 0 is used when Order Number
         /// holds text and image 1 when it is empty. A null Buy/Sell value, or any exception such
         /// as one from a missing named column, leaves the color unchanged and returns None, though
         /// the image may already be set.
         /// </summary>
         private OrderType ApplyRowColorWO(Xceed.Grid.CellRow oRow)
         {
             string sSeries, sOn;

             try
             {
                 sSeries = (string)oRow.Cells[PRI_oGdWO.Columns["Buy/Sell"].Index].Value;
                 sOn = (string)oRow.Cells[PRI_oGdWO.Columns["Order Number"].Index].Value;

                 if (!MainFrame.IsEmpty(sOn))
                     oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                 else oRow.Cells[0].BackgroundImage = PRI_oIm.Images[1];

                 if (sSeries != null)
                 {
                     // String.Compare with ignoreCase true treats b and B alike, so any other
                     // non-null text, including an empty string, is colored and returned as a
                     // sell.
                     if (String.Compare(sSeries, "B", true) == 0)
                     {
                         oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                         return OrderType.Buy;
                     }
                     else
                     {
                         oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                         return OrderType.Sell;
                     }
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }

             return OrderType.None;
         }

         /// <summary>
         /// Colors a completed-order row from its Status cell first and its Buy/Sell cell second,
         /// and returns the OrderType that matches the chosen color. The status strings must match
         /// the text GetColumnDataCO writes exactly, because the switch compares case-sensitively.
         /// Statuses with no case here, such as Partially Filled, Balance Cancelled, Unknown or OCO
         /// Cancelled, fall through to buy/sell coloring. For example, OCO Cancelled with side S
         /// gives the sell color and Sell.
         /// </summary>
         private OrderType ApplyRowColorCO(Xceed.Grid.CellRow oRow)
         {
             string sSeries, sStatus;

             try
             {
                 sStatus = (string)oRow.Cells[PRI_oGdCO.Columns["Status"].Index].Value;
                 sSeries = (string)oRow.Cells[PRI_oGdCO.Columns["Buy/Sell"].Index].Value;

                 if (!MainFrame.IsEmpty(sStatus))
                 {
                     switch (sStatus)
                     {
                         case "Filled":
                             // A Filled row with side B in any case is a filled buy; any other
                             // side, including null, makes Compare return nonzero, so the row
                             // becomes a filled sell.
                             if (String.Compare(sSeries, "B", true) == 0)
                             {
                                 oRow.BackColor = AppMain.PUB_oGlobalOptions.FilledBuyOrderColor;
                                 return OrderType.FilledBuy;
                             }
                             else
                             {
                                 oRow.BackColor = AppMain.PUB_oGlobalOptions.FilledSellOrderColor;
                                 return OrderType.FilledSell;
                             }
                         case "Cancelled":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.CancelledOrderColor;
                             return OrderType.Cancelled;
                         // Both cancellation texts share one color and return Cancelled, so the
                         // manual-route distinction shown in the Status cell does not reach the
                         // row type.
                         case "Manually Cancelled":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.CancelledOrderColor;
                             return OrderType.Cancelled;
                         case "Rejected":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.RejectedOrderColor;
                             return OrderType.Rejected;
                         case "Stopped":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.StoppedOrderColor;
                             return OrderType.Stopped;
                         case "Failed":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.FailedOrderColor;
                             return OrderType.Failed;
                         case "Partially Filled, Balance Rejected":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.PFBROrderColor;
                             return OrderType.PFBR;
                         case "Partially Filled, Balance Failed":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.PFBFOrderColor;
                             return OrderType.PFBF;
                         case "Trade Under Investigation":
                             oRow.BackColor = AppMain.PUB_oGlobalOptions.TUIOrderColor;
                             return OrderType.TUI;
                         default:
                             break;
                     }
                 }

                 // Reached when the status is empty or has no case above; a null side leaves the
                 // color unchanged and returns None.
                 if (sSeries != null)
                 {
                     if (String.Compare(sSeries, "B", true) == 0)
                     {
                         oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                         return OrderType.Buy;
                     }
                     else
                     {
                         oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                         return OrderType.Sell;
                     }
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }

             return OrderType.None;
         }

         /// <summary>
         /// Turns the four field codes listed here into readable labels for the field-reference
         /// columns. Any other code is returned unchanged, so an unknown code is shown as its raw
         /// value.
         /// </summary>
         public static string GetDisplayField(string sAPIField)
         {
             try
             {
                 switch (sAPIField)
                 {
                     case "22": return "Bid Price";

                     case "25": return "Offer Price";

                     case "6": return "Last Price";

                     case "54909": return "Lean Price";

                     default:
                         return sAPIField;
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return sAPIField;
             }
         }

         /// <summary>
         /// Formats a raw price string for display. When the market store holds a record for the
         /// token, CalTick formats the price in that market's tick format. Otherwise the price is
         /// multiplied by the order's tick dollar value, with both parsed as decimals in the
         /// current culture; for example, a price of 12.5 and a tick dollar value of 0.25 give
         /// 3.125. If either string is empty or fails to parse, or anything throws, the raw price
         /// is returned.
         /// </summary>
         private string FmtPrice(OrderRecord oOrd, string sToken, string sAPI)
         {
             try
             {
                 MarketRecord marketrecord;

                 if (AppMain.PUB_oMarketStore.Contains(sToken, out marketrecord))
                     return CalTick.GetInTickFormat(marketrecord, sAPI);
                 else
                 {
                     string orderTick = oOrd.Get(OrderRecord.CI_TICKDOLLARVALUE);
                     decimal tickVal;
                     if (!String.IsNullOrEmpty(orderTick) && !String.IsNullOrEmpty(sAPI))
                     {
                         decimal convertedPrice, convertedVal;
                         if (Decimal.TryParse(orderTick, out tickVal) && Decimal.TryParse(sAPI, out convertedPrice))
                         {
                             convertedVal = convertedPrice * tickVal;
                             return convertedVal.ToString();
                         }
                     }
                     return sAPI;
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return sAPI;
             }
         }

         /// <summary>
         /// Uses the same fallback as FmtPrice, but a found market record is formatted through
         /// CalTick's rounded Q format instead of the tick format. Without a record it returns the
         /// same decimal product of price and tick dollar value, or the raw text.
         /// </summary>
         private string FmtPriceInQ(OrderRecord oOrd, string sToken, string sAPI)
         {
             try
             {
                 MarketRecord marketrecord;

                 if (AppMain.PUB_oMarketStore.Contains(sToken, out marketrecord))
                     return CalTick.GetInQFormatRounded(marketrecord, sAPI);
                 else
                 {
                     string orderTick = oOrd.Get(OrderRecord.CI_TICKDOLLARVALUE);
                     decimal tickVal;
                     if (!String.IsNullOrEmpty(orderTick) && !String.IsNullOrEmpty(sAPI))
                     {
                         decimal convertedPrice, convertedVal;
                         if (Decimal.TryParse(orderTick, out tickVal) && Decimal.TryParse(sAPI, out convertedPrice))
                         {
                             convertedVal = convertedPrice * tickVal;
                             return convertedVal.ToString();
                         }
                     }
                     return sAPI;
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return sAPI;
             }
         }
             
         /// <summary>
         /// Produces the display text of one working-order cell. A position of -1 selects a
         /// computed column by field name: the four field-reference columns translate a stored code
         /// through GetDisplayField, and Expiry, Product, Description and Account Name are looked
         /// up from market or account data. Any other position reads that record field directly and
         /// formats it by position only when it is non-empty. An empty raw value, an unmatched
         /// field name or any exception yields an empty string.
         /// </summary>
         private string GetColumnDataWO(OrderRecord oOrder, string sFieldName, string sToken, int iPosition)
         {
             try
             {
                 string sData;
                 string sRet = "";
                 string sInitRet = "";

                 if (iPosition == -1)
                 {
                     switch (sFieldName)
                     {
                         case "Compare Field":
                             sRet = oOrder.Get(OrderRecord.CI_COMPAREFLD);
                             // An empty code stays empty rather than being passed to
                             // GetDisplayField; the same guard repeats for the next three fields.
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);
 
                             break;
                         case "Trail By Field":
                             sRet = oOrder.Get(OrderRecord.CI_TRAILBYFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);
 
                             break;
                         case "Limit Price Field":
                             sRet = oOrder.Get(OrderRecord.CI_LIMITPRCFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);
 
                             break;
                         case "Stop Price Field":
                             sRet = oOrder.Get(OrderRecord.CI_STOPPRCFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);
 
                             break;
                         case "Expiry":
                             sRet = MainFrame.getMarketField(sToken, MarketRecord.CI_EXPIRY);
                             break;
                         case "Product":
                             sRet = MainFrame.getMarketField(sToken, MarketRecord.CI_DESCRIPTION);
                             break;
                         case "Description":
                             sRet = MainFrame.getMarketField(sToken, MarketRecord.CI_LONGDESCRIPTION);
                             break;
                         case "Account Name":
                             sRet = MainFrame.getAccountField(oOrder.Get(OrderRecord.CI_ACCOUNT), AccountRecord.IConstants.NICKNAME);
                             break;
                     }

                      // Only non-empty results are copied, so sInitRet stays empty for field names
                      // with no case above.
                      if (sRet.Length != 0)
                         sInitRet = sRet;
                 }
                 else
                 {
                     sRet = oOrder.Get(iPosition);

                     // This check tests the field at iPosition itself, so an empty fill quantity
                     // field gives an empty cell even when the substitute value below is set.
                     if (sRet.Length != 0)
                     {
                         switch (iPosition)
                         {
                             case OrderRecord.CI_TRADINGFROM:
                                 // The venue text is built from the exchange, the record field at
                                 // position 35 and the trading-from value.
                                 sInitRet = EZPlaceOrder.GetDisplayTradingVenue(oOrder.Get(OrderRecord.CI_EXCH), oOrder.Get(35), sRet);
                                 break;
                             case OrderRecord.CI_FILLQTY:
                                 string sStatus = oOrder.Get(OrderRecord.CI_STATUS);
                                 // When the order status equals the open-pending status constant,
                                 // the fill quantity cell shows the CI_ORGRTPNL field instead,
                                 // formatted as a volume when it is non-empty.
                                 if (sStatus == MessageTypes.CG_STATUSTYPEOPENPENDING)
                                 {
                                     sRet = oOrder.Get(OrderRecord.CI_ORGRTPNL);
                                 }
                                 if (sRet.Length != 0)
                                 {
                                     sInitRet = MarketDataStore.GetDisplayVolume(sToken, sRet, false);
                                 }
                                 break;
                             case OrderRecord.CI_PRICE:
                                 sInitRet = FmtPrice(oOrder, sToken, sRet);
                                 break;
                             case OrderRecord.CI_PRICE_QTY:
                                 sInitRet = FmtPriceInQ(oOrder, sToken, sRet);
                                 break;
                             case OrderRecord.CI_STOPPRC:
                                 // A non-empty field at position 91 is passed to CalTick with the
                                 // stop price; otherwise the stop price goes through FmtPrice,
                                 // like the main price.
                                 sData = oOrder.Get(91);
                                 if (sData.Length != 0)
                                 {
                                     sInitRet = CalTick.GetInTickFormat(sData, sRet);
                                 }
                                 else sInitRet =  FmtPrice(oOrder, sToken, sRet);
                                 break;
                             // Lot and pending quantities are formatted as volumes for the order's
                             // token; positions with no case here are shown as stored.
                             case OrderRecord.CI_LOTQTY:
                             case OrderRecord.CI_PENDQTY:
                                 sInitRet = MarketDataStore.GetDisplayVolume(sToken, sRet, false);
                                 break;
                             default:
                                 sInitRet = sRet;
                                 break;
                         }
                     }
                 }
                

                 return sInitRet;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return string.Empty;
             }
         }

         /// <summary>
         /// The completed-order counterpart of GetColumnDataWO, with the same -1 and
         /// direct-position paths plus a computed Status column. The Status text is derived from
         /// the completion type and is the text ApplyRowColorCO matches for coloring. Unlike the
         /// working-order version, fill quantity is always formatted from its own field with no
         /// pending-status substitution. Pending quantity falls to the default case and shows its
         /// raw value.
         /// </summary>
         private string GetColumnDataCO(OrderRecord oOrder, string sFieldName, string sToken, int iPosition)
         {
             try
             {
                 string sData;
                 string sRet = "";
                 string sInitRet = "";

                 if (iPosition == -1)
                 {
                     switch (sFieldName)
                     {
                         case "Compare Field":
                             sRet = oOrder.Get(OrderRecord.CI_COMPAREFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);

                             break;
                         case "Trail By Field":
                             sRet = oOrder.Get(OrderRecord.CI_TRAILBYFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);

                             break;
                         case "Limit Price Field":
                             sRet = oOrder.Get(OrderRecord.CI_LIMITPRCFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);

                             break;
                         case "Stop Price Field":
                             sRet = oOrder.Get(OrderRecord.CI_STOPPRCFLD);
                             if (sRet.Length == 0)
                                 break;
                             sRet = AOOH.GetDisplayField(sRet);

                             break;
                         case "Status":
                             sData = oOrder.Get(OrderRecord.CI_COMPLETIONTYPE);
                             switch (sData)
                             {
                                 case MessageTypes.CG_COMPTYPEFILLED:
                                     sRet = "Filled";
                                     break;
                                 case MessageTypes.CG_COMPTYPEPARTIALCANCELLED:
                                     sRet = "Partially Filled, Balance Cancelled";
                                     break;
                                 case MessageTypes.CG_COMPTYPEPARTIALREJECTED:
                                     sRet = "Partially Filled, Balance Rejected";
                                     break;
                                 case MessageTypes.CG_COMPTYPEPARTIALFAILED:
                                     sRet = "Partially Filled, Balance Failed";
                                     break;
                                 case MessageTypes.CG_COMPTYPECANCELLED:
                                     // A cancelled order is shown as Manually Cancelled when its
                                     // trade route equals the manual trade route constant, and as
                                     // Cancelled otherwise.
                                     if (oOrder.GetTradeRoute() == AppMain.CI_MANUAL_TRADE_ROUTE)
                                         sRet = "Manually Cancelled";
                                     else
                                         sRet = "Cancelled";

                                     break;
                                 case MessageTypes.CG_COMPTYPEREJECTED:
                                     sRet = "Rejected";
                                     break;
                                 case MessageTypes.CG_COMPTYPESTOPPED:
                                     sRet = "Stopped";
                                     break;
                                 case MessageTypes.CG_COMPTYPEFAILED:
                                     sRet = "Failed";
                                     break;
                                 case MessageTypes.CG_COMPTYPEUNKNOWN:
                                     sRet = "Unknown";
                                     break;
                                 case MessageTypes.CG_COMPTYPETUI:
                                     sRet = "Trade Under Investigation";
                                     break;
                                 case MessageTypes.CG_COMPTYPESYSREJECTED:
                                     sRet = "System rejected the request";
                                     break;
                                 case MessageTypes.CG_COMPTYPEOCOCANCELLED:
                                     sRet = "OCO Cancelled";
                                     break;
                                 // An unrecognised completion type gives an empty Status, which
                                 // ApplyRowColorCO treats as having no status, so the row is
                                 // colored by side.
                                 default:
                                     sRet = string.Empty;
                                     break;
                             }
                             break;
                         case "Expiry":
                             sRet = MainFrame.getMarketField(sToken, MarketRecord.CI_EXPIRY);
                             break;
                         case "Product":
                             sRet = MainFrame.getMarketField(sToken, MarketRecord.CI_DESCRIPTION);
                             break;
                         case "Description":
                             sRet = MainFrame.getMarketField(sToken, MarketRecord.CI_LONGDESCRIPTION);
                             break;
                         case "Account Name":
                             sRet = MainFrame.getAccountField(oOrder.Get(OrderRecord.CI_ACCOUNT), AccountRecord.IConstants.NICKNAME);
                             break;
                     }

                     if (sRet.Length != 0)
                         sInitRet = sRet;
                 }
                 else
                 {
                     sRet = oOrder.Get(iPosition);

                     if (sRet.Length != 0)
                     {
                         switch (iPosition)
                         {
                             case OrderRecord.CI_TRADINGFROM:
                                 sInitRet = EZPlaceOrder.GetDisplayTradingVenue(oOrder.Get(OrderRecord.CI_EXCH), oOrder.Get(35), sRet);
                                 break;
                             case OrderRecord.CI_PRICE:
                                 sInitRet = FmtPrice(oOrder, sToken, sRet);
                                 break;
                             case OrderRecord.CI_PRICE_QTY:
                                 sInitRet = FmtPriceInQ(oOrder, sToken, sRet);
                                 break;
                             case OrderRecord.CI_STOPPRC:
                                 sData = oOrder.Get(91);
                                 if (sData.Length != 0)
                                 {
                                     sInitRet = CalTick.GetInTickFormat(sData, sRet);
                                 }
                                 else sInitRet = FmtPrice(oOrder, sToken, sRet);
                                 break;
                             case OrderRecord.CI_LOTQTY:
                             case OrderRecord.CI_FILLQTY:
                                 sInitRet = MarketDataStore.GetDisplayVolume(sToken, sRet, false);
                                 break;
                             default:
                                 sInitRet = sRet;
                                 break;
                         }
                     }
                 }


                 return sInitRet;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return string.Empty;
             }
         }
         /// <summary>
         /// Tells whether a column may be rewritten when an existing row is refreshed. The exchange
         /// and token positions and the positions 50, 63, 19, 30 and 2 return false, so those cells
         /// keep the values written when the row was created. Every other position, including -1
         /// for computed columns, returns true.
         /// </summary>
         private static bool IsUpdatableFieldWO(int iPosition)
         {
             try
             {
                 switch(iPosition)
                 {
                     case OrderRecord.CI_EXCH:
                     case 50:
                     case 63:
                     case OrderRecord.CI_TOKEN:
                     case 19:
                     case 30:
                     case 2:
                         return false;
                 }
                 return true;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

         /// <summary>
         /// Holds the same seven fixed positions as IsUpdatableFieldWO, but as a separate list, so
         /// changing it affects only the completed-orders grid.
         /// </summary>
         private static bool IsUpdatableFieldCO(int iPosition)
         {
             try
             {
                 switch(iPosition)
                 {
                     case OrderRecord.CI_EXCH:
                     case 50:
                     case 63:
                     case OrderRecord.CI_TOKEN:
                     case 19:
                     case 30:
                     case 2:
                         return false;
                 }
                 return true;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

         /// <summary>
         /// Returns true for the price, stop price and price-in-Q positions, which GetColumnDataWO
         /// formats through the price helpers.
         /// </summary>
         private static bool IsPriceFieldWO(int iPosition)
         {
             try
             {
                 switch(iPosition)
                 {
                     case OrderRecord.CI_PRICE:
                     case OrderRecord.CI_STOPPRC:
                     case OrderRecord.CI_PRICE_QTY:
                        return true;
                 }
                 return false;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

         /// <summary>
         /// Returns true for fill, lot and pending quantity, the positions GetColumnDataWO formats
         /// as volumes.
         /// </summary>
         private static bool IsVolumeFieldWO(int iPosition)
         {
             try
             {
                 switch(iPosition)
                 {
                     case OrderRecord.CI_FILLQTY:
                     case OrderRecord.CI_LOTQTY:
                     case OrderRecord.CI_PENDQTY:
                         return true;
                 }
                 return false;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

         /// <summary>
         /// Covers the same three price positions as IsPriceFieldWO.
         /// </summary>
         private static bool IsPriceFieldCO(int iPosition)
         {
             try
             {
                 switch (iPosition)
                 {
                     case OrderRecord.CI_PRICE:
                     case OrderRecord.CI_STOPPRC:
                     case OrderRecord.CI_PRICE_QTY:
                         return true;
                 }
                 return false;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

         /// <summary>
         /// Lists only fill and lot quantity, matching GetColumnDataCO, where pending quantity is
         /// not formatted as a volume.
         /// </summary>
         private static bool IsVolumeFieldCO(int iPosition)
         {
             try
             {
                 switch (iPosition)
                 {
                     case OrderRecord.CI_FILLQTY:
                     case OrderRecord.CI_LOTQTY:
                         return true;
                 }
                 return false;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

         /// <summary>
         /// Computes each grid panel's share of the combined height of both panels.
         /// </summary>
         private void CalcPc()
         {
             try
             {
                 // The two shares always sum to 1; for example, panel heights of 300 and 100 give
                 // 0.75 and 0.25.
                 PRI_fGrid1HeightPc = (float)PRI_oPnlWOC.Height / (float)(PRI_oPnlWOC.Height + PRI_oPnlCOC.Height);
                 PRI_fGrid2HeightPc = (float)PRI_oPnlCOC.Height / (float)(PRI_oPnlWOC.Height + PRI_oPnlCOC.Height);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

        
         /// <summary>
         /// Computes the height shares for displaying both grids independently.
         /// </summary>
         private void CalcPcIndep()
         {
             try
             {
                 // iSplitmover is the client height left after the header, WO group, WO panel,
                 // arrow label and CO control panel, which is the space remaining for the
                 // completed-orders panel. For example, a client height of 800 with those heights
                 // at 40, 30, 300, 10 and 30 leaves 390, giving shares of 300/690 (about 0.43) and
                 // 390/690 (about 0.57).
                 int iSplitmover = this.ClientRectangle.Height - (PRI_oPnlHeader.Height + PRI_oGpWO.Height + PRI_oPnlWOC.Height + PRI_oLblDownArrow.Height + PRI_oPnlCOControl.Height);
 
                 PRI_fGrid1HeightPc = (float) PRI_oPnlWOC.Height / (float)(PRI_oPnlWOC.Height + iSplitmover);
                 PRI_fGrid2HeightPc = (float)iSplitmover / (float)(PRI_oPnlWOC.Height + iSplitmover);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Recomputes the panel height shares from the current panel sizes whenever the splitter
         /// between them moves.
         /// </summary>
         private void SprMoved(object oSender, SplitterEventArgs oArgs)
         {
             try
             {
                 CalcPc();
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Lays the grid columns out again after this splitter moves.
         /// </summary>
         private void Spr1SplitterMoved(object oSender, System.Windows.Forms.SplitterEventArgs oArgs)
         {
             try
             {
                 RepositionColumns();
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Shows the shared account filter form for this window. If it is already visible and
         /// owned by this form, it is only focused. Otherwise its callbacks, owner and topmost
         /// state are switched to this form. It is then preselected with the account filter from
         /// the working-orders filter list and placed at the accounts combo box's screen position.
         /// </summary>
         private void ShowAccountFilter()
         {
             try
             {

                 StringFilter filter = null;

                 if (AppMain.PUB_oAccFilter.Visible)
                 {
                     if (AppMain.PUB_oAccFilter.Owner == this)
                     {
                         AppMain.PUB_oAccFilter.Select();
                         AppMain.PUB_oAccFilter.Focus();
                         return;
                     }
                 }

                 // The loop scans the whole list, so when more than one account filter exists the
                 // last one is used; with none, SelectAccounts receives null.
                 for (int i = 0; i < PRI_oFilterWO.Count; i++)
                 {
                     if (((BaseFilter)PRI_oFilterWO[i]).getPosition() == OrderRecord.CI_ACCOUNT)
                     {
                         filter = (StringFilter)PRI_oFilterWO[i];
                     }
                 }

                 // At this point the form is visible but owned by another window, so
                 // BeforeCloseForm runs before its callbacks are redirected to this form.
                 if (AppMain.PUB_oAccFilter.Visible)
                 {
                     AppMain.PUB_oAccFilter.BeforeCloseForm();
                 }

                 // The callbacks are replaced, not added, so from here on only this form receives
                 // apply, cancel and closing notifications.
                 AppMain.PUB_oAccFilter.OnApplyFilter = new AccountFilter.ApplyFilter(ApplyAccountFilter);
                 AppMain.PUB_oAccFilter.OnCancelFilter = new Action<System.Collections.Generic.List<ArrayList>>(OnCancelAccountFilter);
                 AppMain.PUB_oAccFilter.OnAccFilterClosing = new MethodInvoker(OnAccountFilterClose);

                 // Select-all is turned off while this form owns the filter and turned back on in
                 // OnAccountFilterClose.
                 AppMain.PUB_oAccFilter.SetSelectAll(false);
                 AppMain.PUB_oAccFilter.Owner = this;

                 // Copying this form's TopMost keeps the popup from opening behind a topmost
                 // window.
                 AppMain.PUB_oAccFilter.TopMost = TopMost;

                 AppMain.PUB_oAccFilter.SelectAccounts(filter);
                 AppMain.PUB_oAccFilter.Location = AppMain.GetScreenLoc(PRI_oCbAccounts);
                 AppMain.PUB_oAccFilter.Visible = true;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Restores the filter lists handed back when the filter dialog is cancelled, then reloads
         /// both grids. The list must hold exactly three entries, in this order: working-order
         /// filters, completed-order filters and keyword filters; any other input is ignored.
         /// </summary>
         public void OnCancelAccountFilter(System.Collections.Generic.List<ArrayList> oFilters)
         {
             try
             {
                 if (oFilters == null || oFilters.Count != 3)
                     return;

                 PRI_oFilterWO = oFilters[0];
                 PRI_oFilterCO = oFilters[1];
                 PRI_oFilterKw = oFilters[2];

                 // InfoText shows a loading message during both repopulations and is reset to null
                 // afterwards.
                 InfoText = "Loading orders...";
                 doPopulateWO();
                 doPopulateCO();
                 InfoText = null;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Runs when the shared filter closes. If no account filter remains, the accounts combo
         /// box returns to the ALL item, whose text starts with a space and must match exactly, and
         /// the filter button is hidden.
         /// </summary>
         private void OnAccountFilterClose()
         {
             try
             {
                 if (!IsAccountFilterSet())
                 {
                     PRI_oCbAccounts.SelectedItem = " ALL";
                     PRI_oBnAccountFilter.Visible = false;
                 }
                 if (AppMain.PUB_oAccFilter != null)
                 {
                     // Clears the topmost flag set in ShowAccountFilter so the shared form does
                     // not stay above other windows after closing.
                     AppMain.PUB_oAccFilter.TopMost = false;
                 }
                 AppMain.PUB_oAccFilter.SetSelectAll(true);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Reports whether the working-orders filter list holds a filter on either account
         /// position; the completed-orders list is not checked.
         /// </summary>
         public bool IsAccountFilterSet()
         {
             try
             {
                 int l, iPosition;

                 for (l = 0; l < PRI_oFilterWO.Count; l++)
                 {
                     iPosition = ((BaseFilter)PRI_oFilterWO[l]).getPosition();
                     if (iPosition == OrderRecord.CI_ACCOUNT || iPosition == OrderDataPositions.ACCOUNT_ID)
                     {
                         return true;
                     }
                 }

                 return false;

             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
                 return false;
             }
         }

        #endregion

        #region Events ///////////////////////////////////////////////////////////////////////////////////////////////////////////

         /// <summary>
         /// Opens the shared account filter when the account filter button is clicked.
         /// </summary>
         private void BnAccountFilterClick(object oSender, EventArgs oArgs)
         {
             try
             {
                 ShowAccountFilter();
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Opens a manual cancel window owned by this form and passes it the key of the current
         /// working-order row, read from the TagValue that PopulateRowWO stored.
         /// </summary>
         private void MnuManualCancelClick(object oSender, EventArgs oArgs)
         {
             try
             {
                 ManualCancel frmManualCancel = new ManualCancel();

                 frmManualCancel.Owner = this;
                 frmManualCancel.Show();

                 frmManualCancel.SetOrderId((string)((TagValue)PRI_oGdWO.CurrentRow.Tag).PUB_oKey);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Opens order modification for the current working-order row's key, and does nothing when
         /// there is no current row or the row has no tag.
         /// </summary>
         private void MnuModifyOrderClick(object oSender, EventArgs oArgs)
         {
             try
             {
                 if (PRI_oGdWO.CurrentRow != null && PRI_oGdWO.CurrentRow.Tag != null)
                 {
                    ShowModifyOrder(((TagValue)PRI_oGdWO.CurrentRow.Tag).PUB_oKey);
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Records whether the completed-orders view is scrolled to the top area. The flag is true
         /// when the first visible row is one of the first five rows in sorted order, and false
         /// otherwise, including when the grid is empty. For example, a first visible row at sorted
         /// index 3 sets it true, and one at index 5 sets it false.
         /// </summary>
         private void GdCOFirstVisibleRowChanged(object oSender, EventArgs oArgs)
         {
             try
             {
                 Xceed.Grid.Collections.ReadOnlyDataRowList oRowList;
                 oRowList = PRI_oGdCO.GetSortedDataRows(true);
                 for (int i = 0; i < oRowList.Count && i < 5; i++)
                 {
                     if (oRowList[i] == PRI_oGdCO.FirstVisibleRow)
                     {
                         PRI_bCanBringIntoViewCO = true;
                         return;
                     }
                 }

                 PRI_bCanBringIntoViewCO = false;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// Runs the same check for the working-orders grid and sets that grid's own flag.
         /// </summary>
         private void GdWOFirstVisibleRowChanged(object oSender, EventArgs oArgs)
         {
             try
             {
                 Xceed.Grid.Collections.ReadOnlyDataRowList oRowList;
                 oRowList = PRI_oGdWO.GetSortedDataRows(true);
                 for (int i = 0; i < oRowList.Count && i < 5; i++)
                 {
                     if (oRowList[i] == PRI_oGdWO.FirstVisibleRow)
                     {
                         PRI_bCanBringIntoViewWO = true;
                         return;
                     }
                 }

                 PRI_bCanBringIntoViewWO = false;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         /// <summary>
         /// This method is invoked on clicking the arrow label on the divider between the grids. It shows or hides the
         /// working orders grid and updates the layout accordingly.
         /// </summary>
         private void LblDownArrowClick(object oSender, EventArgs oArgs)
         {
             try
             {
                 // The arrow label's text records the state: v v v means the working-order section
                 // is hidden, so clicking shows it and switches the text to ^ ^ ^.
                 if (PRI_oLblDownArrow.Text == "v v v")
                 {
                     // The button text is swapped between two symbol strings together with the
                     // visibility change.
                     PRI_oBnSLeft.Text = "á";
                     PRI_oGpWO.Visible = true;
                     PRI_oPnlWOC.Visible = true;
                     PRI_oSpr2.Visible = true;
                     RepositionSplitter();

                     PRI_oLblDownArrow.Text = "^ ^ ^";

                     // These BringToFront calls, in this order, rebuild the z-order that WinForms
                     // uses when docking controls, so the sections stack in sequence; changing the
                     // order changes the layout.
                     PRI_oGpWO.BringToFront();
                     PRI_oPnlWOC.BringToFront();
                     PRI_oSpr2.BringToFront();
                     PRI_oLblDownArrow.BringToFront();
                     PRI_oPnlCOControl.BringToFront();
                     PRI_oPnlCOC.BringToFront();
                     // Once the working-order grid is visible again, its view is adjusted.
                     HandleBringIntoViewWO();
                 }
                 else
                 {
                     // Hiding only changes visibility and the label text; the splitter is not
                     // repositioned on this path.
                     PRI_oBnSLeft.Text = "â";
                     PRI_oGpWO.Visible = false;
                     PRI_oPnlWOC.Visible = false;
                     PRI_oSpr2.Visible = false;

                     PRI_oLblDownArrow.Text = "v v v";
                 }
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }
         /// <summary>
         /// This method is invoked on clicking the Search menu item and opens the order search.
         /// </summary>
         private void MnuSearchClick(object oSender, EventArgs oArgs)
         {
             try
             {
                 SearchOrders(null);
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }
         #endregion

         /// <summary>
         /// Sets the drag drop effect: None when the dragged data is not drag drop data, otherwise Move.
         /// </summary>
         private void oCell_DragOver(object oSender, DragEventArgs oArgs)
         {
             try
             {
                 if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                 {
                     oArgs.Effect = DragDropEffects.None;
                     return;
                 }

                 DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                 oArgs.Effect = DragDropEffects.Move;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }

         private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
         {
             try
             {
                 // Point.Empty marks that no mouse press position is held once the button is
                 // released.
                 PRI_oMouseLocation = Point.Empty;
             }
             catch (Exception e)
             {
                 AppMain.PUB_oCommonFuns.addToLog(e);
             }
         }
    }
}
