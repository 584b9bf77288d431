/*
 * Builds and refreshes the rows of the performance grid. Position rows sit under account rows, and
 * fill rows sit under position rows. The file also handles the form's notifications, scrolling, IB
 * and account choices, and context-menu actions. Position and fill rows are filled column by
 * column. Each column's Tag gives the record field index, or -1 when the value is computed from
 * other fields. The dictionaries PRI_oTagList, PRI_oTagListPos and PRI_oTagListFill map keys to
 * rows that are already shown, so the update paths refresh an existing row instead of adding a
 * second one. Every method catches its own exceptions and logs them through
 * AppMain.PUB_oCommonFuns, so a failure in one row does not stop the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
	public partial class Performance : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
	{
		/// <summary>
		/// Copies each column's value from the position record into the row, then colours the two
		/// P&amp;L cells and stores the position key in the row Tag. The column Tag gives the
		/// record field index, or -1 for a computed column. A cell is written only when its text
		/// differs from what it already shows. Returns false if the grid is disposed or any step
		/// throws. Callers can then tell whether the row was filled.
		/// </summary>
		private bool PopulateRowPos(string sPosKey, PositionRecord oPos, CellRow oRow, bool bNew = false)
		{
			try
			{
				if (PRI_oGrid.IsDisposed)
					return false;
				string sColValue;
				string sColHeaderText;
				{
					// The position's SYMBOL field is the token that GetColumnDataPos uses to
					// format quantities.
					string sToken = oPos.Get((int)PositionRecord.IConstants.SYMBOL);
					int iDetailCol;
					Cell oDetailCell;

					for (int i = 0; i < PRI_oDetailSym.Columns.Count; i++)
					{
						sColHeaderText = PRI_oDetailSym.Columns[i].FieldName;
						iDetailCol = (int)PRI_oDetailSym.Columns[i].Tag;
						// Columns and cells are matched by index, so the row's cell order must
						// follow the column order of PRI_oDetailSym.
						oDetailCell = oRow.Cells[i];
						sColValue = GetColumnDataPos(oPos, sColHeaderText, sToken, iDetailCol);
						if (sColValue != (string)oDetailCell.Value)
						{
							oDetailCell.Value = sColValue;
						}
					}
					SetPNLCellColor(oRow.Cells["Trade P&L"]);
					SetPNLCellColor(oRow.Cells["Net P&L"]);
					// Later lookups, such as UpdateFillDataAcc, read the position key back from
					// this Tag.
					oRow.Tag = sPosKey;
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
		/// Subtracts commission from P&amp;L as decimals and returns the difference as text. For
		/// example, "120.50" and "4.25" give "116.25". An empty P&amp;L is returned as it is. An
		/// empty commission returns the P&amp;L unchanged. Text that fails to parse makes the catch
		/// log the error and return the raw P&amp;L.
		/// </summary>
		private string GetNetPNL(string sPNL, string sComm)
		{
			try
			{
                string sNetpnl = sPNL;

				if (!string.IsNullOrEmpty(sPNL))
				{
					if (!string.IsNullOrEmpty(sComm))
					{
						decimal dNetpnl = decimal.Parse(sPNL) - decimal.Parse(sComm);
                        sNetpnl = dNetpnl.ToString();
					}
				}

				return sNetpnl;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return sPNL;
			}
		}

		/// <summary>
		/// Turns a parsable number into an integer string by casting, which truncates toward zero.
		/// For example, "12.7" gives "12" and "-3.9" gives "-3". Empty or unparsable text is
		/// returned unchanged.
		/// </summary>
		private string GetTicksMade(string sTicksMade)
		{
			try
			{
				string sResTicks = sTicksMade;
				double dValue;

				if (!string.IsNullOrEmpty(sTicksMade))
				{
					if (double.TryParse(sTicksMade, out dValue))
					{
						sResTicks = ((int)dValue).ToString();
					}
				}
				else
				{
					sResTicks = sTicksMade;
				}

				return sResTicks;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return sTicksMade;
			}
		}

		/// <summary>
		/// Returns end minus start as decimal text. For example, start "100.250" and end "103.500"
		/// give "3.250". If either input is empty, the result is an empty string. Text that does
		/// not parse as a decimal makes the catch log the error and return an empty string.
		/// </summary>
		private string GetTradeTime(string sStartTime, string sEndTime)
		{
			try
			{
				string sResTime = string.Empty;

				if (!string.IsNullOrEmpty(sStartTime) && !string.IsNullOrEmpty(sEndTime))
				{
					decimal dResTime = decimal.Parse(sEndTime) - decimal.Parse(sStartTime);
                    sResTime = dResTime.ToString();
				}

				return sResTime;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the display text for one position column. With iPosition -1, only "Net P&amp;L"
		/// is computed, from TOTAL_PNL and TOTAL_COMMISSION, and any other computed column stays
		/// empty. Otherwise the raw field is read. An empty raw value stays empty. Quantity fields
		/// go through MarketDataStore.GetDisplayVolume for the symbol's token. Any other field is
		/// shown as stored.
		/// </summary>
		private string GetColumnDataPos(PositionRecord oPos, string sFieldName, string sToken, int iPosition)
		{
			try
			{
				string sColValue = string.Empty;
				string sValue = string.Empty;

				if (iPosition == -1)
				{
					if (sFieldName == "Net P&L")
					{
						sValue = GetNetPNL(oPos.Get((int)PositionRecord.IConstants.TOTAL_PNL), oPos.Get((int)PositionRecord.IConstants.TOTAL_COMMISSION));
					}
				}
				else
				{
					sColValue = oPos.Get(iPosition);

					if (sColValue.Length > 0)
					{
						switch (iPosition)
						{
							case (int)PositionRecord.IConstants.NETQTY:
							case (int)PositionRecord.IConstants.BUY_ORDER_QTY:
							case (int)PositionRecord.IConstants.BUY_FILL_QTY:
								sValue = MarketDataStore.GetDisplayVolume(sToken, sColValue, false);
								break;
							default:
								sValue = sColValue;
								break;
						}

					}
				}

				return sValue;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the RMSAlertType stored in the row's "Alert State" cell Tag. It passes the
		/// matching colour counter by ref to UpdateTextBoxMinusOne, together with that counter's
		/// text box. A null Tag or any other alert value changes nothing.
		/// </summary>
		private void RemoveRowMinusOne(DataRow oRow)
		{
			try
			{
				object oAlertState;

				if ((oAlertState = oRow.Cells["Alert State"].Tag) != null)
				{
					switch ((RMSAlertType)oAlertState)
					{
						case RMSAlertType.Green:
							UpdateTextBoxMinusOne(ref PRI_iGreen, PRI_oTxtGreen);
							break;
						case RMSAlertType.Gray:
							UpdateTextBoxMinusOne(ref PRI_iGray, PRI_oTxtGrey);
							break;
						case RMSAlertType.Yellow:
							UpdateTextBoxMinusOne(ref PRI_iYellow, PRI_oTxtYellow);
							break;
						case RMSAlertType.Red:
							UpdateTextBoxMinusOne(ref PRI_iRed, PRI_oTxtRed);
							break;
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// The fill counterpart of GetColumnDataPos. Computed columns (-1) are "Ticks Made", "Net
		/// P&amp;L" and "Trade Completion Time". The completion time joins each side's seconds and
		/// milliseconds fields with a dot, then subtracts entry from exit. Entry and exit prices
		/// are formatted with CalTick: trades of type "sod" use the Q format and every other trade
		/// uses the tick format. VOLUME goes through GetDisplayVolume.
		/// </summary>
		private string GetColumnDataFill(TradeRecord oTrade, string sFieldName, string sToken, int iPosition)
		{
			try
			{
				string sColValue = string.Empty;
				string sValue = string.Empty;

				if (iPosition == -1)
				{
					switch (sFieldName)
					{
						case "Ticks Made":
							sValue = GetTicksMade(oTrade.Get((int)TradeCols.TICKS_MADE));
							break;
						case "Net P&L":
							sValue = GetNetPNL(oTrade.Get((int)TradeCols.PNL), oTrade.Get((int)TradeCols.COMMISSION));
							break;
						case "Trade Completion Time":
							sValue = GetTradeTime(oTrade.Get((int)TradeCols.ENTER_SECS) + "." + oTrade.Get((int)TradeCols.ENTER_MSECS), oTrade.Get((int)TradeCols.EXIT_SECS) + "." + oTrade.Get((int)TradeCols.EXIT_MSECS));
							break;
					}
				}
				else
				{
					sColValue = oTrade.Get(iPosition);

					if (sColValue.Length > 0)
					{
						switch (iPosition)
						{
							case (int)TradeCols.ENTRY_PRICE:
							case (int)TradeCols.EXIT_PRICE:
								if (oTrade.Get((int)TradeCols.TRADE_TYPE) == "sod")
								{
                                    sValue = CalTick.GetInQFormat(sToken, sColValue, "");
								}
								else
								{
									sValue = CalTick.GetInTickFormat(sToken, sColValue);
								}
								break;
							case (int)TradeCols.VOLUME:
								sValue = MarketDataStore.GetDisplayVolume(sToken, sColValue, false);
								break;
							default:
								sValue = sColValue;
								break;
						}

					}
				}

				return sValue;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return string.Empty;
			}
		}

		/// <summary>
		/// Colours a P&amp;L cell red when its text starts with "-" and lime otherwise; empty text
		/// also counts as lime. ForeColor is assigned only when it differs, so unchanged cells are
		/// not reassigned. Cells whose value is not a string, including null, keep their colour.
		/// </summary>
		private void SetPNLCellColor(Cell oCell)
		{
			try
			{
				if (oCell.Value is string)
				{
					string sPNL = oCell.Value as string;

					if (sPNL.StartsWith("-"))
					{
						if (oCell.ForeColor != Color.Red)
						{
							oCell.ForeColor = Color.Red;
						}
					}
					else
						if (oCell.ForeColor != Color.Lime)
					{
						oCell.ForeColor = Color.Lime;
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		// returns bool, to indicate if row is populated
		private bool PopulateRowFill(string sPosKey, TradeRecord oTrade, CellRow oRow, bool bNew)
		{
			try
			{
				if (PRI_oGrid.IsDisposed)
					return false;
				string sColValue;
				string sColHeaderText;
				// For fills, the token comes from the trade's ROUTING_KEY, not from a symbol field
				// as it does for positions.
				string sToken = oTrade.Get((int)TradeCols.ROUTING_KEY);
				int iDetailCol;
				Cell oDetailCell;

				//parameters used for changing fore color as per buy and sell
				Color oBuyColor;
				Color oSellColor;

				// The comparison ignores case. A "B" transaction keeps the buy colour on the first
				// trade band. Any other value, "S" included, swaps the two colours so that each
				// band shows the side of that leg.
				if (String.Compare(oTrade.Get((int)TradeCols.TRADE_TRANSACTION_TYPE), "B", true) == 0)
				{
					//It is buy, so buy color for first trade columns, sell color for second trade columns
					oBuyColor = AppMain.PUB_oGlobalOptions.BuyColor;
					oSellColor = AppMain.PUB_oGlobalOptions.SellColor;
				}
				else
				{
					//It is sell, so sell color for first trade columns, buy color for second trade columns
					oBuyColor = AppMain.PUB_oGlobalOptions.SellColor;
					oSellColor = AppMain.PUB_oGlobalOptions.BuyColor;

				}

				// Columns fall into bands by index. Below PRI_iTrade1Start the text is white. Up
				// to PRI_iTrade2Start it takes the first-leg colour. Up to PRI_iTradeStatStart it
				// takes the second-leg colour. The rest is white. The three boundaries must be in
				// ascending order for every band to be reached.
				for (int i = 0; i < PRI_oDetailFill.Columns.Count; i++)
				{
					iDetailCol = (int)PRI_oDetailFill.Columns[i].Tag;
					oDetailCell = oRow.Cells[i];
					// Unlike PopulateRowPos, the field name here is read from the cell rather than
					// from the column.
					sColHeaderText = oDetailCell.FieldName;

					//If the position count is between trade1Start and trade2start,set color
					//as per transactiontype, white for all other columns
					if (i < this.PRI_iTrade1Start)
					{
						//It is part of trade identifier
						oDetailCell.ForeColor = Color.White;
					}
					else if (i < this.PRI_iTrade2Start)
					{
						//It is part of trade1 ,hence apply forecolor as per buy sell
						oDetailCell.ForeColor = oBuyColor;
					}
					else if(i < this.PRI_iTradeStatStart)
					{
						//It is part of trade2, hence apply forecolor as per sell buy
						oDetailCell.ForeColor = oSellColor;
					}
					else
					{
						oDetailCell.ForeColor = Color.White;
					}

					sColValue = GetColumnDataFill(oTrade, sColHeaderText, sToken, iDetailCol);
					if (sColValue != (string)oDetailCell.Value)
						oDetailCell.Value = sColValue;
				}
				SetPNLCellColor(oRow.Cells["Trade P&L"]);
				SetPNLCellColor(oRow.Cells["Net P&L"]);
				oRow.Tag = sPosKey; // set position record key
				return true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return false;
			}
		}

		/// <summary>
		/// Sets the row background from the "Buy/Sell" cell and reports the side. "B" or "S", in
		/// any case, gives BuyColor or SellColor. Any other non-null text gets PaleGoldenrod and
		/// returns None. A null value leaves the colour as it is.
		/// </summary>
		private OrderType ApplyRowColorFill(CellRow oRow)
		{
			try
			{
				string sValue = (string)oRow.Cells[PRI_oDetailFill.Columns["Buy/Sell"].Index].Value;

				if (sValue != null)
				{
					if (string.Compare(sValue, "B", true) == 0)
					{
						oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
						return OrderType.Buy;
					}
					else if (string.Compare(sValue, "S", true) == 0)
					{
						oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
						return OrderType.Sell;
					}
					else
						oRow.BackColor = Color.PaleGoldenrod;
				}

				return OrderType.None;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return OrderType.None;
			}
		}

		/// <summary>
		/// Adds one fill row under the position row's first detail grid, unless PRI_oTagListFill
		/// already holds the trade's TRADE_ID. The row is filled before EndEdit commits it to the
		/// grid.
		/// </summary>
		private void UpdateFillData(string sPosKey, TradeRecord oTrade, DataRow oSymRow)
		{
			try
			{
				DataRow oFillRow;

				string sFillKey = oTrade.Get((int)TradeCols.TRADE_ID);

				if (PRI_oTagListFill.ContainsKey(sFillKey))
					return;

				oFillRow = oSymRow.DetailGrids[0].DataRows.AddNew();
				ApplyEventsDetail(oFillRow, true);
				PopulateRowFill(sPosKey, oTrade, oFillRow, true);
				oFillRow.EndEdit();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Looks up the account row, then walks the position rows in its first detail grid. For
		/// each position whose own fill grid is expanded, it reloads fills using the position key
		/// that PopulateRowPos stored in the row Tag. Collapsed positions are skipped.
		/// </summary>
		private void UpdateFillDataAcc(string sAccKey)
		{
			try
			{
				DataRow oSymRow;

				if (!PRI_oTagList.TryGetValue(sAccKey, out oSymRow))
				{
					return;
				}

				if (oSymRow.DetailGrids.Count == 0)
					return;

				DetailGrid oDetGrid = oSymRow.DetailGrids[0];

				for (int i = 0; i < oDetGrid.DataRows.Count; i++)
				{
					oSymRow = oDetGrid.DataRows[i];

					if (oSymRow.DetailGrids.Count > 0)
					{
						GroupBase oDetGridGrp = oSymRow.DetailGrids[0];

						if (!oDetGridGrp.Collapsed)
						{
							UpdateFillData(oSymRow.Tag as string, null);
						}
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Returns without doing anything unless the position is in the store, its row is shown,
		/// and that row has a detail grid. A given trade adds only that fill. A null trade adds
		/// every trade of the position. Duplicates are filtered in the three-argument overload.
		/// </summary>
		private void UpdateFillData(string sPosKey, TradeRecord oTrade = null)
		{
			try
			{
				PositionRecord oPos;

				if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos))
				{
					return;
				}

				DataRow oRow;

				if (PRI_oTagListPos.TryGetValue(sPosKey, out oRow))
				{
					if (oRow.DetailGrids.Count == 0)
						return;

					if (oTrade != null)
					{
						UpdateFillData(sPosKey, oTrade, oRow);

						return;
					}

					KeyedCollectionEx<string, TradeRecord> oFills = oPos.GetTrades();

					if (oFills == null)
						return;

					for (int i = 0; i < oFills.Count; i++)
					{
						UpdateFillData(sPosKey, oFills[i], oRow);
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        #region "Update Position data
        ///<summary>
        /// update position data
        ///</summary>
        ///<param name="sPosKey"></param>
        private void UpdatePositionData(string sPosKey)
		{
			try
			{
				PositionRecord oPos;
				// The result of Contains is not checked here.
				AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos);
				DataRow oRow;

				#region "Update Position data"
				// A position that is already shown is refreshed in place. A new one is added only
				// when its account row exists in PRI_oTagList.
				if (PRI_oTagListPos.TryGetValue(sPosKey, out oRow))
				{
					PopulateRowPos(sPosKey, oPos, oRow);
				}
				else
				{
					string sAccKey = oPos.Get((int)PositionRecord.IConstants.ACCOUNT_ID);

					if (!PRI_oTagList.TryGetValue(sAccKey, out oRow))
					{
						return;
					}

					AddNewSymbol(sPosKey, oRow, oPos);
				}
				#endregion

			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
        /// Adds the position row when it is not shown yet and its account row exists.
        /// </summary>
        /// <param name="sPosKey"></param>
        private void UpdatePositionPNLData(string sPosKey)
        {
            try
            {
                PositionRecord oPos;
                AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos);
                DataRow oRow;

                if (!PRI_oTagListPos.TryGetValue(sPosKey, out oRow))
                {
                    string sAccKey = oPos.Get((int)PositionRecord.IConstants.ACCOUNT_ID);
                    if (!PRI_oTagList.TryGetValue(sAccKey, out oRow))
                    {
                        return;
                    }
                    AddNewSymbol(sPosKey, oRow, oPos);
                }


            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

		/// <summary>
        /// Adds new Symbol[New Position] with details.
        /// </summary>
        /// <param name="sPosKey"></param>
        /// <param name="oAccRow"></param>
        /// <param name="oPos"></param>
        private void AddNewSymbol(string sPosKey,DataRow oAccRow, PositionRecord oPos, bool bCollapse = true)
        {
            try
            {
                DataRow oPosRow;
                string asToken = oPos.Get((int)PositionRecord.IConstants.SYMBOL);
                if (!string.IsNullOrEmpty(asToken) &&
                     !AppMain.PUB_oMarketStore.Contains(asToken))
                     AppMain.PUB_oLoginSymbHandler.RqCheckAndGetSymbolDetails(asToken, oPos.Get((int)PositionRecord.IConstants.EXCHANGE), oPos.Get((int)PositionRecord.IConstants.TICKER_SYMBOL), null);

                oPosRow = oAccRow.DetailGrids[0].DataRows.AddNew();
                ApplyEventsDetail(oPosRow, false);
                oPosRow.ForeColor = Color.FromArgb(0, 132, 255);
                PopulateRowPos(sPosKey, oPos, oPosRow, true);
                oPosRow.EndEdit();
                // Dictionary Add throws on a key that already exists. Callers check
                // PRI_oTagListPos first, and if it throws anyway the catch only logs the error.
                PRI_oTagListPos.Add(sPosKey, oPosRow);

                ((GroupBase)oPosRow.DetailGrids[0]).Collapse();
                if (!bCollapse)
                {
                    ((GroupBase)oPosRow.DetailGrids[0]).Expand();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Positions whose NETQTY is empty or exactly "0" are neither shown nor refreshed. An
        /// existing row is refreshed. A key found in oHash is added expanded and then removed from
        /// oHash, so it expands only once. Any other key is added collapsed.
        /// </summary>
        private void UpdatePositionData(string sPosKey, DataRow oAccRow, System.Collections.Hashtable oHash)
		{
			try
			{
				PositionRecord oPos;
				AppMain.PUB_oPositionStore.Contains(sPosKey, out oPos);
                var sNetQty = oPos.Get((int)PositionRecord.IConstants.NETQTY);
				DataRow oPosRow;

                if (string.IsNullOrEmpty(sNetQty) || sNetQty == "0")
                {
                    return;
                }

				if (PRI_oTagListPos.TryGetValue(sPosKey, out oPosRow))
				{
					PopulateRowPos(sPosKey, oPos, oPosRow, false);
				}
				else if (oHash != null && oHash.ContainsKey(sPosKey))
				{
					AddNewSymbol(sPosKey, oAccRow, oPos, false);
					oHash.Remove(sPosKey);
				}
				else
				{
					AddNewSymbol(sPosKey, oAccRow, oPos);
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		#endregion

		/// <summary>
		/// Always returns null.
		/// </summary>
		public string GetToken()
		{
			return null;
		}

		#region "OnGenNotify"
		/// <summary>
		/// Ignores messages while the form is disposing or disposed. It also ignores them when RMS
		/// is unchecked and no IB has been chosen. Position and account messages both go through
		/// UpdateActiveInactive before ProcessAccountData. Fill messages pass oRec to HandleTrade;
		/// the "as" cast yields null for a record of another type.
		/// </summary>
		public void OnGenNotify(NotifyMsg oMsg)
		{
			try
			{
				string sKey = oMsg.sKey;

				if (Disposing || IsDisposed)
					return;

				if ((PRI_oChkRMSActive.Checked == false) && (PRI_sIBID == null))
					return;
				switch ((int)oMsg.iMessage)
				{
					case NotifyMsg.POSITIONPRF: // position update
					case NotifyMsg.ACCOUNTPRF:
						if (UpdateActiveInactive(sKey))
							ProcessAccountData(sKey, false);
						break;
					case NotifyMsg.FILLPRF:
						this.HandleTrade(oMsg.oRec as TradeRecord);
						break;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		#endregion

		private void UpdateIBLimits()
		{
			try
			{
				DataRow oRow;
				IBRecord oIBRecord;

				// Does nothing when the selected IB key is not in the IB store. Otherwise the
				// first row of PRI_oGdIB is refilled and committed.
				if (!AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIBRecord))
				{
					return;
				}

				oRow = PRI_oGdIB.DataRows[0];
				PopulateRowIB(PRI_sIBKey, oIBRecord, oRow, true);
				oRow.EndEdit();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Scrolls the first visible row in sorted order into view. This happens only while
		/// PRI_bCanBringIntoView is set, which GdFirstVisibleRowChanged does when the grid is
		/// already at its top.
		/// </summary>
		private void HandleBringIntoView()
		{
			try
			{
				if (PRI_bCanBringIntoView == false)
					return;

				ReadOnlyDataRowList oList = PRI_oGrid.GetSortedDataRows(true/*btopdown*/);
				int cnt = oList.Count;
				if ((cnt > 0) && PRI_oGrid.Visible)
				{
					try
					{
						for (int i = 0; i < cnt; i++)
						{
							if (oList[i].Visible)
							{
								// The suppress flag is raised around BringIntoView.
								// GdFirstVisibleRowChanged returns early while it is set, so this
								// scroll does not change PRI_bCanBringIntoView.
								PRI_bSupressBringView = true;
								oList[i].BringIntoView();
								PRI_bSupressBringView = false;
								return;
							}
						}
					}
					catch
					{
						// it throws Row not visible if scrolled past down that far so silently ignore
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		// tracks whether the grid is scrolled to its first visible row
		private void GdFirstVisibleRowChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				// The scan starts with two rows. Each hidden row adds one more while the window is
				// smaller than count minus one. A visible row that is not FirstVisibleRow uses up
				// a slot. For example, with 5 rows where rows 0 and 1 are hidden and row 2 is the
				// first visible row: the window grows to 3 and then 4, row 2 matches, and the flag
				// becomes true.
				int iTopBottomRows = 2;

				if (PRI_bSupressBringView)
					return;

				ReadOnlyDataRowList oList = PRI_oGrid.GetSortedDataRows(true);
				int cnt = oList.Count;

				for (int i = 0; i < cnt && i < iTopBottomRows; i++)
				{
					if ((oList[i].Visible))
					{
						if (oList[i] != PRI_oGrid.FirstVisibleRow)
							continue;

						PRI_bCanBringIntoView = true;
						return;
					}

					if (iTopBottomRows < (cnt - 1))
						iTopBottomRows += 1;
				}

				// No matching row was found within the window, so automatic scrolling stays off
				// until the user returns to the top.
				PRI_bCanBringIntoView = false;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void CbIBSelectionComitted(object oSender, EventArgs oArgs)
		{
			try
			{
				OnIBSelectionComitted();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void OnIBSelectionComitted()
		{
			try
			{
				// Picking the IB that is already selected returns early, so nothing is rebuilt.
				string sKey = MainFrame.GetKey(PRI_oComboIB, PRI_oCbIB.SelectedItem as string);

				if (sKey == PRI_sIBKey)
				{
					return;
				}

				PRI_sIBKey = sKey;
				PRI_sIBID = MainFrame.getIBField(PRI_sIBKey, IBDataPos.IBID);

				// A title the user set is kept. Otherwise it is cleared so that SetWindowText can
				// build one for the new IB.
				if (PRI_bTitleUserDefined == false)
					PRI_sTitle = null;

				SetWindowText();
				// The filter and summary are reset before the repopulation calls, so data from the
				// previous IB does not carry over. The IB grid is filled before the main grid.
				InitiateFilter();
				ClearSummary();
				PRI_oBnAccountFilter.Visible = false;
				this.doPopulateIB(); this.doPopulate();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Blanks the value and clears the Tag of every summary cell. Without a summary row it does
		/// nothing.
		/// </summary>
		private void ClearSummary()
		{
			try
			{
				if (PRI_oRowSummary == null)
				{
					return;
				}

				for (int i = 0; i < PRI_oRowSummary.Cells.Count; i++)
				{
					PRI_oRowSummary.Cells[i].Value = string.Empty;
					PRI_oRowSummary.Cells[i].Tag = null;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void MnuViewPositionsClick(object oSender, EventArgs oArgs)
		{
			try
			{
				HandlePositions();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Opens a PerformanceAnalysis window for the account that GetAccKey(false) returns. When
		/// that is null, nothing opens.
		/// </summary>
		private void HandlePositions()
		{
			try
			{
				string sAccKey;
				PerformanceAnalysis oFrmPerformanceAnalysis;

				if ((sAccKey = GetAccKey(false)) == null)
				{
					return;
				}

				oFrmPerformanceAnalysis = new PerformanceAnalysis(sAccKey, Attached);
				oFrmPerformanceAnalysis.Show();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void MnuRiskParametersClick(object oSender, EventArgs oArgs)
		{
			try
			{
				HandleEditRiskParam();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// When RMS is active or no IB is selected, the IB comes from the account. It uses the
		/// given account key, or else the Tag of the first selected row. It returns null when
		/// neither is available. Otherwise it returns the selected IB id.
		/// </summary>
		private string GetIBId(string sAccKey = null)
		{
			try
			{
				if (PRI_bRMSActive || PRI_sIBID == null)
				{
					if (sAccKey == null)
					{
						if (PRI_oGrid.SelectedRows.Count > 0)
						{
							return MainFrame.getAccountField(PRI_oGrid.SelectedRows[0].Tag as string, (int)AccountField.AccountIb);
						}
					}
					else
					{
						return MainFrame.getAccountField(sAccKey, (int)AccountField.AccountIb);
					}
				}
				else
				{
					return PRI_sIBID;
				}

				return null;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return null;
			}
		}

		private void HandleEditRiskParam()
		{
			try
			{
				EditRiskParam oRiskParam;
				SortedList<string, string> oAccounts;
				string sAccKey;

				if ((sAccKey = GetAccKey(false)) == null)
				{
					return;
				}

				// When PRI_bRMSActive is set, the list holds every account of the selected
				// account's IB. Otherwise it holds the form's accounts, without inactive ones when
				// HideInactiveAccounts is on. A null list opens no editor.
				oAccounts = GetAllAccountsS(PRI_oAccounts, sAccKey, PRI_bRMSActive);

				if (oAccounts != null)
				{
					oRiskParam = new EditRiskParam(oAccounts, sAccKey, GetIBId(sAccKey), Attached);
					oRiskParam.Show();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// With bGetIBId set, this returns every account of sAccKey's IB, each keyed by account key
		/// and paired with its AccountId field; a null sAccKey gives an empty collection. Without
		/// it, the result copies oAccounts, leaving out inactive accounts when HideInactiveAccounts
		/// is on. Any exception logs the error and returns an empty collection.
		/// </summary>
		public static KeyedCollectionEx<string, KV> GetAllAccounts(KeyedCollectionEx<string, KV> oAccounts, string sAccKey = null, bool bGetIBId = false)
		{
			try
			{
				KeyedCollectionEx<string, KV> oAccountList;
				string sAccount;

				if (bGetIBId)
				{
					if (sAccKey == null)
					{
						return new KeyedCollectionEx<string, KV>(delegate(KV oData) { return oData.K; });
					}


					string sIBId = MainFrame.getAccountField(sAccKey, (int)AccountField.AccountIb);
					string[] nAccounts = AppMain.PUB_oAccountStore.GetAccountsIB(sIBId);
					oAccountList = new KeyedCollectionEx<string, KV>(delegate (KV oKV) { return oKV.K; });

					for (int i = 0; i < nAccounts.Length; i++)
					{
						oAccountList.Add(new KV(nAccounts[i], MainFrame.getAccountField(nAccounts[i], (int)AccountField.AccountId)));
					}

					return oAccountList;
				}
				else
				{
					oAccountList = new KeyedCollectionEx<string, KV>(delegate (KV oKV) { return oKV.K; });

					if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts == false)
					{
						oAccountList = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });

						for (int i = 0; i < oAccounts.Count; i++)
							oAccountList.Add(new KV(oAccounts[i].K, oAccounts[i].V));
					}
					else
					{
						oAccountList = new KeyedCollectionEx<string, KV>(delegate (KV oKV) { return oKV.K; });

						for (int i = 0; i < oAccounts.Count; i++)
						{
							sAccount = oAccounts[i].K;

							if (AppMain.PUB_oAccountStore.IsInactive(sAccount) == false)
							{
								oAccountList.Add(new KV(sAccount, oAccounts[i].V));
							}
						}
					}

					return oAccountList;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return new KeyedCollectionEx<string, KV>(delegate (KV oKV) { return oKV.K; });
			}
		}

		/// <summary>
		/// The same selection as GetAllAccounts, returned as a SortedList ordered by account key.
		/// SortedList.Add throws on a repeated key, and the catch then returns an empty list.
		/// </summary>
		public static SortedList<string, string> GetAllAccountsS(KeyedCollectionEx<string, KV> oAccounts, string sAccKey = null, bool bGetIBId = false)
		{
			try
			{
				SortedList<string, string> oAccountList;
				string sAccount;

				if (bGetIBId)
				{
					if (sAccKey == null)
					{
						return new SortedList<string, string>();
					}


					string sIBId = MainFrame.getAccountField(sAccKey, (int)AccountField.AccountIb);
					string[] nAccounts = AppMain.PUB_oAccountStore.GetAccountsIB(sIBId);
					oAccountList = new SortedList<string, string>();

					for (int i = 0; i < nAccounts.Length; i++)
					{
						oAccountList.Add(nAccounts[i], MainFrame.getAccountField(nAccounts[i], (int)AccountField.AccountId));
					}

					return oAccountList;
				}
				else
				{
					oAccountList = new SortedList<string, string>();

					if (AppMain.PUB_oGlobalOptions.HideInactiveAccounts == false)
					{
						oAccountList = new SortedList<string, string>();

						for (int i = 0; i < oAccounts.Count; i++)
							oAccountList.Add(oAccounts[i].K, oAccounts[i].V);
					}
					else
					{
						oAccountList = new SortedList<string, string>();

						for (int i = 0; i < oAccounts.Count; i++)
						{
							sAccount = oAccounts[i].K;

							if (AppMain.PUB_oAccountStore.IsInactive(sAccount) == false)
							{
								oAccountList.Add(sAccount, oAccounts[i].V);
							}
						}
					}

					return oAccountList;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return new SortedList<string, string>();
			}
		}

		/// <summary>
		/// A right click makes the cell's row the only selected row, if it can be selected, and
		/// makes the cell current. Only a single right click opens the account menu, placed at the
		/// mouse position in grid coordinates. A double right click selects without opening the
		/// menu.
		/// </summary>
		private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				Cell oCell = oSender as Cell;

				if (oArgs.Button == MouseButtons.Right)
				{
					if (oCell.ParentRow.CanBeSelected)
					{
						PRI_oGrid.SelectedRows.Clear();
						PRI_oGrid.SelectedRows.Add(oCell.ParentRow);
					}

					PRI_oGrid.CurrentCell = oCell;
					PRI_oGrid.CurrentRow = PRI_oGrid.CurrentCell.ParentRow;
				}

				if ((oArgs.Button == MouseButtons.Right) && (oArgs.Clicks == 1))
				{
					PRI_oMnuAccProps.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void MnuPullAllOrdersClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sAccKey;

				if ((sAccKey = GetAccKey(false)) == null)
				{
					return;
				}

				// The confirmation defaults to Cancel (Button2), so orders are pulled only after
				// an explicit OK.
				if (AppMain.pMessage("PULL all working orders for account: " + MainFrame.getAccountField(sAccKey, (int)AccountField.AccountId) + "? "
					, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					CommonRRStub.PullAllOrders(sAccKey, GetWindowName());
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Makes the clicked row the only selected row and the current row. It then runs the same
		/// confirmed pull-and-exit as the menu item.
		/// </summary>
		private void GdPullCellClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Row oRow;
				Cell oCell = oSender as Cell;

				if (oCell == null)
				{
					return;
				}

				oRow = oCell.ParentRow;
				PRI_oGrid.SelectedRows.Clear();
				PRI_oGrid.SelectedRows.Add(oRow);
				PRI_oGrid.CurrentRow = oRow;

				PullAllAndExit();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void MnuPullAllExitClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PullAllAndExit();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void PullAllAndExit()
		{
			try
			{
				string sAccKey;

				if ((sAccKey = GetAccKey(false)) == null)
				{
					return;
				}

				// Cancel is the default button here as well. On OK, working orders are pulled and
				// all positions exited for that account, tagged with this window's name.
				if (AppMain.pMessage("PULL all working orders and EXIT all positions for account: " + MainFrame.getAccountField(sAccKey, (int)AccountField.AccountId) + "? "
					, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					CommonRRStub.PullAllOrdersAndExitAllPosition(sAccKey, GetWindowName());
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void CbAccountsSelectionComitted(object oSender, EventArgs oArgs)
		{
			try
			{
				ChangeAccount();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Choosing "Filtered" shows the filter button and defers ShowAccountFilter through
		/// BeginInvoke; it does nothing if the button is already visible. Choosing " ALL" (with a
		/// leading space) hides the button. It removes every filter on AccountId and repopulates
		/// only when at least one was removed.
		/// </summary>
		private void ChangeAccount()
		{
			try
			{
				bool bFiltered = false;

				if (PRI_oGrid == null)
					return;

				if (PRI_oCbAccounts.SelectedIndex == -1)
					return;

				if (PRI_oCbAccounts.SelectedItem.ToString() == "Filtered")
				{
					if (PRI_oBnAccountFilter.Visible) return;

					PRI_oBnAccountFilter.Visible = true;
					this.BeginInvoke(new MethodInvoker(ShowAccountFilter));
				}
				else if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL")
				{
					if (!PRI_oBnAccountFilter.Visible) return;

					PRI_oBnAccountFilter.Visible = false;

					for (int i = 0; i < PRI_oFilter.Count; i++)
					{
						if (((BaseFilter)PRI_oFilter[i]).getPosition() == (int)AccountField.AccountId)
						{
							PRI_oFilter.RemoveAt(i);
							// Stepping the index back after RemoveAt means the item that moved
							// into this slot is checked too.
							i--;
							bFiltered = true;
						}
					}

					if (bFiltered)
					{
						doPopulate();
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	}
}
