/*
 * Builds the per-price order columns of the ladder grid ("Orders", "Stops", "If Touched") by
 * counting working, OCO, bracket, bracket-exit and quote quantities into an OrderCount kept in
 * each cell's Tag, then turning that count into text and colours. doUpdateLimit, doUpdateStop and
 * doUpdateTouch each call doUpdateOrders, which clears the rows it filled last time, re-counts
 * every listed order at its tick-formatted price row found through PRI_oTags, and then spreads
 * bracket exit quantities onto offset rows. OCO link markers are gathered along the way through a
 * per-key validity cache. AddSymbol2 loads a new symbol's market data and saved settings, and
 * ResizeQty lays out the quantity box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;
using Color = System.Drawing.Color;
using Convert = System.Convert;

namespace com.welteno.gallero
{
	public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
	{
        /// <summary>
        /// Decides whether a comma-separated link key may be drawn, caching the answer per key in
        /// PRI_oOCOValid. The answer is true as soon as one listed order has field 150 set and
        /// field 147 empty, or once two orders have field 40 equal to PRI_sToken. For "A,B,C" where
        /// A and C match the token, the result becomes true at C. Keys absent from the order store
        /// are skipped. After the first check, the stored result is returned without looking at the
        /// orders again. An exception is logged and returns false without caching.
        /// </summary>
        private bool CanDrawAtleastTwo(string sKey)
        {
            try
			{
				string[] arrKeys;
				int iCount = 0;
                OrderRecord oOrder;
				bool bStatus;

				// The cache check must come first, because the Add calls below would throw on a
				// key that is already present.
				if (PRI_oOCOValid.TryGetValue(sKey, out bStatus))
				{
					return bStatus;
				}

                arrKeys = sKey.Split(',');
                foreach (var item in arrKeys)
                {
                    if (AppMain.PUB_oOrderStore.Contains(item, out oOrder))
                    {
                        if (!string.IsNullOrEmpty(oOrder.Get(150)) && string.IsNullOrEmpty(oOrder.Get(147)))
                        {
                            PRI_oOCOValid.Add(sKey, true);
							return true;
                        }

						if (oOrder.Get(40) == PRI_sToken)
						{
							iCount++;
						}

						if (iCount >= 2)
						{
							PRI_oOCOValid.Add(sKey, true);
							return true;
						}
					}
                }

				PRI_oOCOValid.Add(sKey, false);
				return false;
            }
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return false;
            }
        }

        /// <summary>
        /// Records that the grid row at oRow.Index takes part in the link group sKey, counting buy
        /// and sell legs per group and storing the row's side colour and type. Empty keys, and keys
        /// that CanDrawAtleastTwo rejects, leave everything untouched.
        /// </summary>
        private void UpdateLinkedOrders(string sKey, DataRow oRow, bool bIsBuy, int iType, int iOffset)
		{
			try
			{
				LinkedOrder oOrder;

                if (string.IsNullOrEmpty(sKey))
                {
                    return;
                }

                if (!CanDrawAtleastTwo(sKey))
                {
                    return;
                }

                // Prefixing the offset keeps groups for the same key apart when they are built
                // with different offsets. For example, offset 4 with key "X" gives "4-X", and
                // offset 0 gives "0-X".
                sKey = iOffset + "-" + sKey;

				if (!PRI_oOCOLinks.TryGetValue(sKey, out oOrder))
				{
					oOrder = new LinkedOrder();
					oOrder.iOffset = iOffset;
					PRI_oOCOLinks.Add(sKey, oOrder);
				}

				if (bIsBuy)
				{
					oOrder.iBuyCount++;
					// These per-row tables hold one colour and type for each row index, so a later
					// call for the same row overwrites an earlier one.
					PRI_oOCOLinksAll[oRow.Index] = AppMain.PUB_oGlobalOptions.BuyColor;
					PRI_oOCOLinksAllTp[oRow.Index] = iType;
				}
				else
				{
					oOrder.iSellCount++;
					PRI_oOCOLinksAll[oRow.Index] = AppMain.PUB_oGlobalOptions.SellColor;
					PRI_oOCOLinksAllTp[oRow.Index] = iType;
				}

				oOrder.Orders[oRow.Index] = iType;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Rebuilds one order column. The first loop wipes the rows counted in the previous pass,
		/// and the list is then refilled with only the rows touched now, so the next call clears
		/// exactly those. Each key in oOrderList is treated as one of three kinds: an unconfirmed
		/// OCO (non-null value, looked up in PRI_oOCO), a stored order (null value), or a quote.
		/// Its price is read from field iOrderDataPos, and its quantity is added to the OrderCount
		/// at that price's row. When oBracketStore is given, exit legs are then added through
		/// UpdateOrderCountBrExit.
		/// </summary>
		private void doUpdateOrders(SortedList<string, CustomDataRow> oOrderRows, SortedList<string, bool?> oOrderList, string sFieldName, int iOrderDataPos, int iType, SortedList<string, SortedList<string, BracketOrder>> oBracketStore = null)
		{
			try
			{
				OrderCount oCount;

				string sKey;
				string sBuySell;
				string sLinkKey;
				string sUUID;

				OrderRecord oOrder;

				string sPrice;
				string sQty;
				long iQty = 0;
				string sOrgQty;

				CustomDataRow oRow;
                string sBasketIdUpd;
                Cell oCell;

                bool bBracket;
				bool bBracketSansO;
				bool bHidden;
				bool bOCOConf;
                int iHidden = 0;
                int iHiddenOrig;
				int iRem;
                bool bOCO;
                bool bIsBuy;

                for (int iIdx = 0; iIdx < oOrderRows.Count; iIdx++)
				{
					oRow = (CustomDataRow)oOrderRows.Values[iIdx];
					oCell = oRow.Cells[sFieldName];

					oCell.Value = string.Empty;
					oCell.Tag = null;

					oCell.ResetForeColor();
					// The Stops column owns back colour option B, and every other column uses
					// option A. This mirrors ApplyBracketColor, so each column clears only its own
					// highlight.
					if (sFieldName == "Stops")
					{
						oRow.BackColorOptionB = Color.Empty;
					}
					else
					{
						oRow.BackColorOptionA = Color.Empty;
					}

					oRow.SetAppropriateBackColor();

					oRow.EndEdit();
				}

				oOrderRows.Clear();

				for (int iIdx = 0; iIdx < oOrderList.Count; iIdx++)
				{
					sKey = oOrderList.Keys[iIdx];
					oOrder = null;
                    // A non-null value marks an unconfirmed OCO entry. If that entry is missing
                    // from PRI_oOCO, it is skipped.
                    if (oOrderList[sKey].HasValue)
					{
						if (!PRI_oOCO.TryGetValue(sKey, out oOrder))
						{
							continue;
						}

						bOCO = true;
					}
					else if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrder))
					{
						bOCO = false;
					}
					else
					{
                        // Keys that are neither OCO entries nor stored orders are counted as
                        // quotes if QuoteManager knows them. Otherwise they are ignored.
                        if (QuoteManager.PUB_oQuotes.ContainsKey(sKey))
						{
							UpdateQuoteOrders(sKey, ref oOrderRows, ref sFieldName);
                        }
						continue;
					}

					if (oOrder != null)
					{
						sQty = oOrder.Get(iOrderDataPos);
						if (!string.IsNullOrEmpty(sQty))
						{
							// The price string must be in tick format because PRI_oTags is keyed
							// by that text. A price that does not format, or has no row, adds
							// nothing.
							sPrice = CalTick.GetInTickFormat(PRI_sToken, sQty);
							if (!string.IsNullOrEmpty(sPrice))
							{
								sBuySell = oOrder.Get(19);
								sOrgQty = oOrder.Get(56);
								sBasketIdUpd = oOrder.Get(98);
								sUUID = oOrder.Get(150);
                                sLinkKey = oOrder.Get(162);

								bIsBuy = sBuySell == "B";
								iQty = 0;
                                if (!string.IsNullOrEmpty(sOrgQty))
								{
									// iQty is reset for each order, so an order with an empty
									// field 56 counts as zero.
									iQty = Convert.ToInt64(sOrgQty);
								}

								bHidden = false;
								// An order counts as a bracket when field 98 is "bracket" or field
								// 150 is non-empty.
								if (sBasketIdUpd == "bracket" || !string.IsNullOrEmpty(sUUID))
								{
									bBracket = true;
								}
								else
								{
									bBracket = false;
								}

								bBracketSansO = false;

                                sQty = oOrder.Get(108);
								if (!string.IsNullOrEmpty(sQty))
								{
									// With field 108 above zero, only one slice is counted as
									// visible and the rest as hidden. Example: field 108 = 10,
									// field 25 = 50, field 51 = 23 gives iRem = 3 and iQty = 10 -
									// 3 = 7. Hidden is then 50 - (2 + 1) * 10 = 20.
									int iMinQty = Convert.ToInt32(sQty);
									if (iMinQty > 0)
									{
										sQty = oOrder.Get(25);
										if (!string.IsNullOrEmpty(sQty))
										{
											iHiddenOrig = Convert.ToInt32(sQty);
											sQty = oOrder.Get(51);
											if (!string.IsNullOrEmpty(sQty))
											{
												iHidden = Convert.ToInt32(sQty);
											}
											else
											{
												iHidden = 0;
											}
											iRem = iHidden % iMinQty;
											iQty = iMinQty - iRem;
                                            iHidden = iHiddenOrig - ((iHidden / iMinQty) + 1) * iMinQty;
											bHidden = true;
										}
									}
								}

								// For brackets, bOCOConf depends on field 147. If field 94 is also
								// empty, the order is marked "sans O", which moves its quantity
								// from the ob/os totals into the plain and BrSansO totals. For
								// other orders, bOCOConf is set only by the listed field 94
								// values.
								sBasketIdUpd = oOrder.Get(94);
								if (bBracket)
								{
									sUUID = oOrder.Get(147);
									if (!string.IsNullOrEmpty(sUUID))
									{
										if (string.IsNullOrEmpty(sBasketIdUpd))
										{
											bBracketSansO = true;
										}
										else
										{
											bBracketSansO = false;
										}
										bOCOConf = true;
									}
									else
									{
										bOCOConf = false;
                                    }
								}
								else
								{
									if (sBasketIdUpd == "FOCCA" || sBasketIdUpd == "CCA" || sBasketIdUpd == "FCA")
									{
										bOCOConf = true;
									}
									else
									{
										bOCOConf = false;
									}
                                }

                                if (PRI_oTags.TryGetValue(sPrice, out oRow))
								{
									// Several orders can share a price row. The row is registered
									// once, and the same OrderCount keeps accumulating across
									// them.
									if (!oOrderRows.ContainsKey(sPrice))
									{
										oOrderRows.Add(sPrice, oRow);
									}
									oCell = oRow.Cells[sFieldName];
									if (oCell.Tag == null)
									{
										oCount = new OrderCount();
										oCell.Tag = oCount;
									}
									else
									{
										oCount = (OrderCount)oCell.Tag;
									}

									if (bHidden)
									{
										oCount.iHidden += iHidden;
									}

									// Exactly one branch runs: unconfirmed OCO first, then
									// confirmed OCO, then regular. Each branch records the order
									// key in oOrders with its display type.
									if (bOCO)
									{
										oCount.oOrders[sKey] = OBOrderType.UnConfirmedOCO;
										if (bIsBuy)
										{
											oCount.iOCOBuy += iQty;
										}
										else
										{
											oCount.iOCOSell += iQty;
										}
									}
                                    else if (bOCOConf)
                                    {
                                        oCount.oOrders[sKey] = OBOrderType.Regular;
                                        UpdateLinkedOrders(sLinkKey, oRow, bIsBuy, iType, 4);

                                        if (!bBracketSansO)
                                        {
                                            if (bIsBuy)
                                            {
                                                oCount.iOBuy += iQty;
                                            }
                                            else
                                            {
                                                oCount.iOSell += iQty;
                                            }
                                        }

                                        if (bBracket)
                                        {
                                            if (bBracketSansO)
                                            {
                                                if (bIsBuy)
                                                {
                                                    oCount.iBuy += iQty;
                                                    oCount.iOBuyBrSansO += iQty;
                                                }
                                                else
                                                {
                                                    oCount.iSell += iQty;
                                                    oCount.iOSellBrSansO += iQty;
                                                }
                                            }
                                            else
                                            {
                                                if (bIsBuy)
                                                {
                                                    oCount.iOBuyBr += iQty;
                                                }
                                                else
                                                {
                                                    oCount.iOSellBr += iQty;
                                                }
                                            }
                                        }
                                    }
									else
									{
										oCount.oOrders[sKey] = OBOrderType.Regular;
										if (bIsBuy)
										{
											if (!bBracket)
											{
												oCount.iBuy += iQty;
											}
											else
											{
                                                // A bracket entry with a field 162 link goes to the
                                                // EntryOCO totals and is also added to its link
                                                // group. Otherwise it goes to the plain bracket
                                                // totals.
                                                if (!string.IsNullOrEmpty(sLinkKey))
												{
													oCount.iBuyBrEntryOCO += iQty;
													UpdateLinkedOrders(sLinkKey, oRow, true, iType, 4);
												}
												else
												{
													oCount.iBuyBr += iQty;
												}
                                            }
										}
										else
										{
											if (!bBracket)
											{
												oCount.iSell += iQty;
											}
											else
											{
                                                if (!string.IsNullOrEmpty(sLinkKey))
												{
													oCount.iSellBrEntryOCO += iQty;
													UpdateLinkedOrders(sLinkKey, oRow, false, iType, 4);
 												}
                                                else
                                                {
                                                    oCount.iSellBr += iQty;
												}
                                            }
										}
									}

									UpdateOrderDisplayText(oRow, oCell, oCount);
                                }
                            }
                        }
					}
				}

				// Only baskets found in one of the three order lists are placed. Limit baskets are
				// priced from field 23, and stop or touch baskets from field 29. The parameter
				// iOrderDataPos is reused here because the main loop has already finished with it.
				if (oBracketStore != null)
				{
					for (int iBk = 0; iBk < oBracketStore.Count; iBk++)
					{
						sKey = oBracketStore.Keys[iBk];

						if (PRI_oLimitList.ContainsKey(sKey))
						{
							iOrderDataPos = 23; // exit price
						}
						else if (PRI_oStopList.ContainsKey(sKey) || PRI_oTouchList.ContainsKey(sKey))
						{
							iOrderDataPos = 29; // exit trigger
						}
						else
						{
							continue;
						}

						if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrder))
						{
							sPrice = CalTick.GetInTickFormat(PRI_sToken, oOrder.Get(iOrderDataPos));
							if (!string.IsNullOrEmpty(sPrice) && PRI_oTags.TryGetValue(sPrice, out oRow))
							{
								UpdateOrderCountBrExit(oOrderRows, oBracketStore.Keys[iBk], sFieldName, oRow, oOrder.Get(25), oOrder.Get(19) == "B", iType);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

        /// <summary>
        /// In non-classic mode, hiding and reshowing a visible Orders column forces the grid to lay
        /// it out again. A hidden column is left hidden.
        /// </summary>
        private void UpdateDrawing()
        {
            try
            {
                if (PRI_bClassic)
                {
                    return;
                }

                // For arrows to be laid out.
                Column oColumn = PRI_oGrid.Columns["Orders"];
                if (oColumn.Visible)
                {
                    oColumn.Visible = false;
                    oColumn.Visible = true;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Spreads a bracket basket's exit legs onto rows offset from the entry row. The Stops
        /// column reads PRI_oStops, and the Orders column reads PRI_oTargets. Any other column, or
        /// an sOrgQty that does not parse as int, returns at once. Each leg adds its unreleased
        /// quantity (iOriginalQty - iQtyReleased) to the opposite side's exit total. Each leg is
        /// keyed as basket id plus "t" or "s" plus its level, so legs at different levels stay
        /// separate.
        /// </summary>
        private void UpdateOrderCountBrExit(SortedList<string, CustomDataRow> oOrderRows, string sBasketId, string sFieldName, CustomDataRow oRow, string sOrgQty, bool bIsBuy, int iType)
		{
			try
			{
				SortedList<string, BracketOrder> oBracket;
				BracketOrder oBracketItem;
				SortedList<string, SortedList<string, BracketOrder>> oBracketStore;
				OrderCount oCount;

				int iVal;
				int iIndex;
				bool bExit;
				int iQty;
				Cell oCell;

				string sPriceKey;
				CustomDataRow oRowR;

				if (sFieldName == "Stops")
				{
					oBracketStore = PRI_oStops;
					bExit = false;
				}
				else if (sFieldName == "Orders")
				{
					oBracketStore = PRI_oTargets;
					bExit = true;
				}
				else
				{
					return;
				}

				if (!int.TryParse(sOrgQty, out iVal))
				{
					return;
				}

				if (oBracketStore.TryGetValue(sBasketId, out oBracket))
				{
					// The entry row and every placed exit row join the same offset-0 link group,
					// on the side opposite to the entry.
					UpdateLinkedOrders(sBasketId, oRow, !bIsBuy, iType, 0);
					for (int iPos = 0; iPos < oBracket.Count; iPos++)
					{
						oBracketItem = oBracket.Values[iPos];

						// A level of -1 marks a leg with no row to place.
						if (oBracketItem.iLevel == -1)
						{
							continue;
						}

						iQty = oBracketItem.iOriginalQty;

						// Targets move away from the entry on one side and stops on the other.
						// With the entry at row 40 and level 2, a sell entry's target lands on row
						// 42 and its stop on row 38. A buy entry's target lands on row 38 and its
						// stop on row 42.
						if (bExit)
						{
							if (!bIsBuy)
							{
								iIndex = oRow.Index + oBracketItem.iLevel;
							}
							else
							{
								iIndex = oRow.Index - oBracketItem.iLevel;
							}
						}
						else
						{
							if (!bIsBuy)
							{
								iIndex = oRow.Index - oBracketItem.iLevel;
							}
							else
							{
								iIndex = oRow.Index + oBracketItem.iLevel;
							}
						}

						// Offsets that fall outside the grid's PRI_iRows rows are dropped, so the
						// leg is not shown.
						if (iIndex < 0 || iIndex >= PRI_iRows)
						{
							continue;
						}

						oRowR = PRI_oGrid.DataRows[iIndex] as CustomDataRow;
						oCell = oRowR.Cells[sFieldName];

						sPriceKey = oRowR.Cells["Price"].Value as string;

						UpdateLinkedOrders(sBasketId, oRowR, !bIsBuy, iType, 0);

						// Exit rows are added to the same row list as the entries, so the next
						// doUpdateOrders pass clears them too.
						if (!oOrderRows.ContainsKey(sPriceKey))
						{
							oOrderRows.Add(sPriceKey, oRowR);
						}

						if ((oCount = oCell.Tag as OrderCount) == null)
						{
							oCount = new OrderCount();
							oCell.Tag = oCount;
						}

						if (!bIsBuy)
						{
							oCount.iBuyBrExit += iQty - oBracketItem.iQtyReleased;
						}
						else
						{
							oCount.iSellBrExit += iQty - oBracketItem.iQtyReleased;
						}
						if (bExit)
						{
							if (bIsBuy)
							{
								oCount.oOrders[sBasketId + "t" + oBracketItem.iLevel] = OBOrderType.BracketExitTargetSell;
							}
							else
							{
								oCount.oOrders[sBasketId + "t" + oBracketItem.iLevel] = OBOrderType.BracketExitTargetBuy;
							}
						}
						else
						{
							if (bIsBuy)
							{
								oCount.oOrders[sBasketId + "s" + oBracketItem.iLevel] = OBOrderType.BracketExitStopSell;
							}
							else
							{
								oCount.oOrders[sBasketId + "s" + oBracketItem.iLevel] = OBOrderType.BracketExitStopBuy;
							}
						}

						UpdateOrderDisplayText(oRowR, oCell, oCount);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Applies the same counting rules as the inner block of doUpdateOrders, using precomputed
		/// flags, and side is decided by sBuySell == "B". The row is always found again from sPrice
		/// through PRI_oTags.
		/// </summary>
		private void UpdateOrderCount(SortedList<string, CustomDataRow> oOrderRows, CustomDataRow oRow, string sPrice, string sFieldName, string sBuySell, string sKey, string sLinked, bool bHidden, int iHidden, int iQty, bool bBracket, bool bOCO, bool bOCOConf, bool bOCOConfSansO)
		{
			try
			{
				OrderCount oCount;

				if (PRI_oTags.TryGetValue(sPrice, out oRow))
				{
					if (!oOrderRows.ContainsKey(sPrice))
					{
						oOrderRows.Add(sPrice, oRow);
					}

					Cell oCell = oRow.Cells[sFieldName];
					if (oCell.Tag == null)
					{
						oCount = new OrderCount();
						oCell.Tag = oCount;
					}
					else
					{
						oCount = (OrderCount)oCell.Tag;
					}

					if (bHidden)
					{
						oCount.iHidden += iHidden;
					}

					if (bOCO)
					{
						oCount.oOrders[sKey] = OBOrderType.UnConfirmedOCO;
						if (sBuySell == "B")
						{
							oCount.iOCOBuy += iQty;
						}
						else
						{
							oCount.iOCOSell += iQty;
						}
					}
					else if (bOCOConf)
					{
						oCount.oOrders[sKey] = OBOrderType.Regular;
						if (!bOCOConfSansO)
						{
							if (sBuySell == "B")
							{
								oCount.iOBuy += iQty;
							}
							else
							{
								oCount.iOSell += iQty;
							}
						}

						if (bBracket)
						{
							if (bOCOConfSansO)
							{
								if (sBuySell == "B")
								{
									oCount.iBuy += iQty;
									oCount.iOBuyBrSansO += iQty;
								}
								else
								{
									oCount.iSell += iQty;
									oCount.iOSellBrSansO += iQty;
								}
							}
							else
							{
								if (sBuySell == "B")
								{
									oCount.iOBuyBr += iQty;
								}
								else
								{
									oCount.iOSellBr += iQty;
								}
							}
						}
					}
					else
					{
						oCount.oOrders[sKey] = OBOrderType.Regular;
						if (sBuySell == "B")
						{
							if (!bBracket)
							{
								oCount.iBuy += iQty;
							}
							else
							{
								if (!string.IsNullOrEmpty(sLinked))
								{
									oCount.iBuyBrEntryOCO += iQty;
								}
								else
								{
									oCount.iBuyBr += iQty;
								}
							}
						}
						else
						{
							if (!bBracket)
							{
								oCount.iSell += iQty;
							}
							else
							{
								if (!string.IsNullOrEmpty(sLinked))
								{
									oCount.iSellBrEntryOCO += iQty;
								}
								else
								{
									oCount.iSellBr += iQty;
								}
							}
						}
					}

					UpdateOrderDisplayText(oRow, oCell, oCount);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Turns an OrderCount into the cell text in a fixed order: bracket exits in parentheses,
		/// then ob/os, entry-OCO and bracket amounts in brackets, then plain, quote (q),
		/// unconfirmed OCO (*) and hidden (h) amounts. Each amount is formatted by
		/// GetDisplayVolume. Zero totals are left out, so an empty count yields empty text.
		/// </summary>
		private void UpdateOrderDisplayText(CustomDataRow oRow, Cell oCell, OrderCount oOrderCount)
		{
			try
			{
				string sText = string.Empty;
				bool bBuy = false;
				bool bSell = false;

				if (oOrderCount.iBuyBrExit > 0)
				{
					sText += "(" + "b" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iBuyBrExit.ToString(), false) + ")";
					bBuy = true;
				}
				if (oOrderCount.iSellBrExit > 0)
				{
					sText += "(" + "s" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iSellBrExit.ToString(), false) + ")";
					bSell = true;
				}
				if (oOrderCount.iOBuy > 0)
				{
					sText += "ob" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iOBuy.ToString(), false);
					bBuy = true;
				}
				if (oOrderCount.iOSell > 0)
				{
					sText += "os" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iOSell.ToString(), false);
					bSell = true;
				}
				if (oOrderCount.iBuyBrEntryOCO > 0)
				{
					sText += "ob" + "[" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iBuyBrEntryOCO.ToString(), false) + "]";
					bBuy = true;
				}
				if (oOrderCount.iSellBrEntryOCO > 0)
				{
					sText += "os" + "[" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iSellBrEntryOCO.ToString(), false) + "]";
					bSell = true;
				}
				if (oOrderCount.iBuyBr > 0)
				{
					sText += "b" + "[" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iBuyBr.ToString(), false) + "]";
					bBuy = true;
				}
				if (oOrderCount.iSellBr > 0)
				{
					sText += "s" + "[" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iSellBr.ToString(), false) + "]";
					bSell = true;
				}
				if (oOrderCount.iBuy > 0)
				{
					sText += "b" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iBuy.ToString(), false);
					bBuy = true;
				}
				if (oOrderCount.iSell > 0)
				{
					sText += "s" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iSell.ToString(), false);
					bSell = true;
				}
				if (oOrderCount.iBuyQ > 0)
				{
					sText += "qb" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iBuyQ.ToString(), false);
					bBuy = true;
				}
				if (oOrderCount.iSellQ > 0)
				{
					sText += "qs" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iSellQ.ToString(), false);
					bSell = true;
				}
				if (oOrderCount.iOCOBuy > 0)
				{
					sText += "*b" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iOCOBuy.ToString(), false);
					bBuy = true;
				}
				if (oOrderCount.iOCOSell > 0)
				{
					sText += "*s" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iOCOSell.ToString(), false);
					bSell = true;
				}

				// Hidden quantity appears in the text but does not set either side flag.
				if (oOrderCount.iHidden > 0)
				{
					sText += "h" + MarketDataStore.GetDisplayVolume(PRI_sToken, oOrderCount.iHidden.ToString(), false);
				}

				// The side flags are kept on the count so doUpdateOrderColors can recolour the
				// cell later without rebuilding the text.
				oOrderCount.bBuy = bBuy;
				oOrderCount.bSell = bSell;

				oCell.Value = sText;

				// A cell with both sides shows white. With only buy, it shows BuyColor. Otherwise
				// it shows SellColor, which includes a count with no side flags set.
				if (bBuy && bSell)
				{
					oCell.ForeColor = Color.White;
				}
				else
				{
					oCell.ForeColor = bBuy ? AppMain.PUB_oGlobalOptions.BuyColor : AppMain.PUB_oGlobalOptions.SellColor;
				}

				ApplyBracketColor(oRow, oCell.FieldName, oOrderCount);

				oRow.SetAppropriateBackColor();

				oRow.EndEdit();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Adds both sides of a quote to the column, with bid size at the bid price and ask size at
		/// the ask price. If a size is not numeric, int.Parse throws, and the exception is logged.
		/// A bid failure therefore also skips the ask side.
		/// </summary>
		private void UpdateQuoteOrders(string sKey, ref SortedList<string, CustomDataRow> oOrderRows, ref string sFieldName)
		{
			try
			{
				string sQty;
				Data<string, QuoteDataPos> oQuote;

				if (!QuoteManager.PUB_oQuotes.ContainsKey(sKey))
				{
					return;
				}

				oQuote = QuoteManager.PUB_oQuotes[sKey];
				sQty = oQuote[QuoteDataPos.BidSize];
				if (!string.IsNullOrEmpty(sQty))
				{
					UpdateQuoteSize(sKey, int.Parse(sQty), oQuote[QuoteDataPos.BidPrice], true, ref oOrderRows, ref sFieldName);
				}
				sQty = oQuote[QuoteDataPos.AskSize];
				if (!string.IsNullOrEmpty(sQty))
				{
					UpdateQuoteSize(sKey, int.Parse(sQty), oQuote[QuoteDataPos.AskPrice], false, ref oOrderRows, ref sFieldName);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Adds a quote size to the count at its tick-formatted price row. A size of zero still
		/// creates the count and refreshes the text, but records nothing.
		/// </summary>
		private void UpdateQuoteSize(string sKey, int iSize, string sPrice, bool bIsBuy, ref SortedList<string, CustomDataRow> oOrderRows, ref string sFieldName)
		{
			try
			{
				OrderCount oCount;
				Cell oCell;
				CustomDataRow oRow;

				sPrice = CalTick.GetInTickFormat(PRI_sToken, sPrice);
				if (string.IsNullOrEmpty(sPrice))
				{
					return;
				}

				if (PRI_oTags.TryGetValue(sPrice, out oRow))
				{
					if (!oOrderRows.ContainsKey(sPrice))
					{
						oOrderRows.Add(sPrice, oRow);
					}

					oCell = oRow.Cells[sFieldName];
					if (oCell.Tag == null)
					{
						oCount = new OrderCount();
						oCell.Tag = oCount;
					}
					else
					{
						oCount = (OrderCount)oCell.Tag;
					}

					if (iSize > 0)
					{
						if (bIsBuy)
						{
							oCount.iBuyQ += iSize;
							oCount.oOrders[sKey] = OBOrderType.BidQuote;
						}
						else
						{
							oCount.iSellQ += iSize;
							oCount.oOrders[sKey] = OBOrderType.AskQuote;
						}
					}

					UpdateOrderDisplayText(oRow, oCell, oCount);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sets the column's row highlight from bracket totals when highlighting is enabled. Entry
		/// amounts (iBuyBr or iSellBr) take priority over exit-side amounts. Stops uses option B
		/// with the stop colour. All other columns, "If Touched" included, use option A with the
		/// target colour. With no bracket amounts, or highlighting off, the column's highlight is
		/// cleared.
		/// </summary>
		private void ApplyBracketColor(CustomDataRow oRow, string sFieldName, OrderCount oOrderCount)
		{
			try
			{
				if (AppMain.PUB_oGlobalOptions.HighlightBracketEnabled)
				{
					if (oOrderCount.iSellBr > 0 || oOrderCount.iBuyBr > 0)
					{
						if (sFieldName == "Stops")
						{
							oRow.BackColorOptionB = AppMain.PUB_oGlobalOptions.BracketEntryColor;
						}
						else
						{
							oRow.BackColorOptionA = AppMain.PUB_oGlobalOptions.BracketEntryColor;
						}
					}
					else if (oOrderCount.iOBuyBr > 0 || oOrderCount.iOSellBr > 0 || oOrderCount.iOBuyBrSansO > 0 || oOrderCount.iOSellBrSansO > 0)
					{
						if (sFieldName == "Stops")
						{
							oRow.BackColorOptionB = AppMain.PUB_oGlobalOptions.BracketStopColor;
						}
						else
						{
							oRow.BackColorOptionA = AppMain.PUB_oGlobalOptions.BracketTargetColor;
						}
					}
					else
					{
						if (sFieldName == "Stops")
						{
							oRow.BackColorOptionB = Color.Empty;
						}
						else
						{
							oRow.BackColorOptionA = Color.Empty;
						}
					}
				}
				else
				{
					if (sFieldName == "Stops")
					{
						oRow.BackColorOptionB = Color.Empty;
					}
					else
					{
						oRow.BackColorOptionA = Color.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Keeps updating order colors as bracket limit etc changes anytime. Therefore applying color selectively instead of proper re-render.
		/// </summary>
		private void doUpdateOrderColors(SortedList<string, CustomDataRow> oOrderRows, string sFieldName)
		{
			try
			{
				OrderCount oCount;
				CustomDataRow oRow;
				Cell oCell;

				// This only reads counts and flags left by the last UpdateOrderDisplayText call.
				// Text and totals stay as they are, and rows without an OrderCount are skipped.
				for (int iPos = 0; iPos < oOrderRows.Count; iPos++)
				{
					oRow = oOrderRows.Values[iPos];
					oCell = oRow.Cells[sFieldName];

					if ((oCount = oCell.Tag as OrderCount) != null)
					{
						if (oCount.bBuy && oCount.bSell)
						{
							oCell.ForeColor = Color.White;
						}
						else
						{
							oCell.ForeColor = oCount.bBuy ? AppMain.PUB_oGlobalOptions.BuyColor : AppMain.PUB_oGlobalOptions.SellColor;
						}

						ApplyBracketColor(oRow, oCell.FieldName, oCount);

						oRow.SetAppropriateBackColor();
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void doUpdateOrderColors()
		{
			try
			{
				doUpdateOrderColors(PRI_oLimitRows, "Orders");
				doUpdateOrderColors(PRI_oStopRows, "Stops");
				doUpdateOrderColors(PRI_oTouchRows, "If Touched");
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void doUpdateLimit()
		{
			try
			{
				// Each refresh passes its column name, price field, type value and bracket store.
				// The touch column is given no store, so it never shows bracket exits.
				doUpdateOrders(PRI_oLimitRows, PRI_oLimitList, "Orders", 23, 3, PRI_oTargets);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void doUpdateStop()
		{
			try
			{
				doUpdateOrders(PRI_oStopRows, PRI_oStopList, "Stops", 29, 2, PRI_oStops);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void doUpdateTouch()
		{
			try
			{
				doUpdateOrders(PRI_oTouchRows, PRI_oTouchList, "If Touched", 29, 1);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Shows the new symbol and, when a market record exists, loads reference data, exchange
		/// defaults, price scaling, currency, net change and volume. It then resets the ladder and
		/// applies saved settings before subscribing. RequestAndSubscribe runs whether or not the
		/// record was found.
		/// </summary>
		private void AddSymbol2()
		{
			try
			{
				SetWindowText();
				PRI_oTxtSymbol.Text = PRI_sSymbolDisplay + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchangeDisplay;
				PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
				SetNmDecimals(PRI_sToken);

				MarketRecord oMarket;
				if (AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket))
				{
					AppMain.PUB_oOmneConn.RqLoadRefData(PRI_sToken);

					if (SetExchKey(oMarket.Get(0)))
					{
						Def.PopulateExchangeLevel(PRI_sExchKey, PRI_sExchange, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, PRI_bSvUseMaxShow, PRI_mSvUseMaxShow, false);
					}
					PRI_oLblDesc.Text = PRI_sSymbolDesc;
					EnDisSymbolEntry(false);
					PRI_mFtoQ = MainFrame.GetParsedDecimal(oMarket.Get(52));
					PRI_mSinglePoint = MainFrame.GetParsedDecimal(oMarket.Get(68));

					SetSymbolCurrency(oMarket.Get(31));
					SetNetChange(oMarket.Get(15), false);
					SetNetChangeHold(oMarket.Get(15));
					SetTotVolume(oMarket.Get(14), false);
					SetTotVolumeHold(oMarket.Get(14));

					if (PRI_oBnPullExit.Operation != null)
					{
						PRI_oBnPullExit.Visible = true;
					}
					PRI_oBnPullExit.Tag = null;

					Reset();

					// Saved default quantity and quantity are applied after Reset. Each is then
					// set back to -1 so it is applied only once.
					if (PRI_mSvDefQty != -1)
					{
						SetDefaultQty(PRI_mSvDefQty, false, true, "Settings");
						PRI_mSvDefQty = -1;
					}
					if (PRI_mSvQty != -1)
					{
						PRI_oNuQty.Value = PRI_mSvQty;
						PRI_oPrevVal = PRI_oNuQty.Value;
						PRI_mSvQty = -1;
						if (PRI_oNuQty.Value != 0)
						{
							LogQtyChange("Settings");
						}
					}
					// The saved OCO state is restored only when an account is selected and the
					// quantity is non-zero. If either is missing, PRI_bSvOCO stays set.
					if (PRI_bSvOCO && PRI_oCbAccounts.SelectedItem != null && PRI_oNuQty.Value != 0)
					{
						EnDisOCO();
						PRI_bSvOCO = false;
					}

					if (!string.IsNullOrEmpty(oMarket.Get(73)))
					{
						ResizeQty(true);
					}

					SetMarketMode(oMarket.Get(62));

					if (!MainFrame.IsEmpty(PRI_sAccKey) && AppMain.PUB_oPositionStore.PUB_bPosCompleted)
					{
						doUpdatePNL();
						UpdateTopPart(true);
					}
				}
				else
				{
					Reset();
				}

				RequestAndSubscribe();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Widens the quantity box leftwards to start at PRI_oBn2 and shrinks the clear button to
		/// one button with "C". Otherwise the box starts at PRI_oBn3, and the button spans PRI_oBn1
		/// to PRI_oBn2 as "Clear". Controls are moved only when the width actually changes.
		/// </summary>
		private void ResizeQty(bool bBig = false)
		{
			try
			{
				int iWidth;
				if (bBig)
				{
					iWidth = PRI_oBnDefault.Right - PRI_oBn2.Left - 2;
					if (PRI_oNuQty.Width != iWidth)
					{
						PRI_oNuQty.Width = iWidth;
						PRI_oNuQty.Left = PRI_oBn2.Left + 1;
						PRI_oBnZero.Width = PRI_oBn1.Width;
						PRI_oBnZero.Text = "C";
					}
				}
				else
				{
					iWidth = PRI_oBnDefault.Right - PRI_oBn3.Left - 2;
					if (PRI_oNuQty.Width != iWidth)
					{
						PRI_oNuQty.Width = iWidth;
						PRI_oNuQty.Left = PRI_oBn3.Left + 1;
						PRI_oBnZero.Width = PRI_oBn2.Right - PRI_oBn1.Left;
						PRI_oBnZero.Text = "Clear";
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
