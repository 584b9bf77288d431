/*
 * Fills the positions grid and the fills grid of the performance analysis form and keeps them
 * current. Positions come from the position store through the form's filter and keyword, fills
 * from the fill store for the selected position, and each cell's text is built by a column
 * formatter keyed either on the column name or on a record field index. After a full rebuild,
 * OnGenNotify patches single rows as market, account, position and fill messages arrive. The
 * lookup maps of positions by key, rows by market token and fills by key must stay in step with
 * the grid rows, and each position row is subscribed while it is shown and unsubscribed when it
 * goes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using omnet = com.prideren.omne;
using msg = com.prideren.omne.om;

using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
	public partial class PerformanceAnalysis : SavableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable
	{
		#region Methods

		#region Positions

		/// <summary>
		/// Builds one position cell's text. An iPosition of -1 marks a column worked out from the
		/// column name, using account or market data; any other value is a field index read
		/// straight from the position record and formatted by that index. Any exception is logged
		/// and yields an empty string, so one bad cell never stops a row from filling.
		/// </summary>
		private string GetColumnDataPos(PositionRecord oPos, MarketRecord oMktData, string sFieldName, string sToken, int iPosition)
		{
			try
			{
				string sData = string.Empty;
                string sTempData = string.Empty;
				string sFinalData = string.Empty;
                // A computed column takes its data from the account, from the market record, or
                // from position fields 37 and 38.
                if (iPosition == -1)
				{					
					switch (sFieldName)
					{
						case "Account Name":
							sData = MainFrame.getAccountField(oPos.Get(36), 1);
							break;
						case "Expiry":
                            sData = getMarketField(oMktData,2);
							break;
						case "Description":
                            sData = getMarketField(oMktData, 32);
							break;
						case "Product":
                            sData = getMarketField(oMktData, 27);
							break;
						case "Instrument Type":
                            sData = getMarketField(oMktData, 29);
							break;
						case "Last Price":
							// When position field 9 is "0", this and the other market price
							// columns below are left blank. A missing market record or an empty
							// market field also leaves them blank.
							if (oPos.Get(9) == "0")
							{
								sData = string.Empty;
								break;
							}
                            if (oMktData == null)
                                break;
                            sTempData = oMktData.Get(8);
							if (sTempData.Length == 0)
								break;
							sData = CalTick.GetInTickFormat(sToken, sTempData);
							break;
						case "Margin Rate":
							if (oPos.Get(9) == "0")
							{
								sData = string.Empty;
								break;
							}
                            sData = getMarketField(oMktData, 108);
							break;
						case "Net Change":
							if (oPos.Get(9) == "0")
							{
								sData = string.Empty;
								break;
							}
                            if (oMktData == null)
                                break;
                            sTempData = oMktData.Get(15);
							if (sTempData.Length == 0)
								break;
							sData = CalTick.GetInTickFormatForNetChange(sToken, sTempData);
							break;
						case "Percent Change":
							if (oPos.Get(9) == "0")
							{
								sData = string.Empty;
								break;
							}
                            if (oMktData == null)
                                break;
                            sTempData = oMktData.Get(61);
							if (sTempData.Length == 0)
								break;
							sData = sTempData;
							break;
						case "Net Tick Change":
							if (oPos.Get(9) == "0")
							{
								sData = string.Empty;
								break;
							}
                            if (oMktData == null)
                                break;
                            sTempData = oMktData.Get(100);
							if (sTempData.Length == 0)
								break;
							sData = CalTick.GetPriceInTicks(sToken, sTempData);
							break;
						case "Bid Price":
							if (oPos.Get(9) == "0")
							{
								sData = string.Empty;
								break;
							}
                            if (oMktData == null)
                                break;
                            sTempData = oMktData.Get(4);
							if (sTempData.Length == 0)
                                break;
                            sData = CalTick.GetInTickFormat(sToken, sTempData);
                            break;                        
                        case "Offer Price":
                            if (oPos.Get(9) == "0")
                            {
                                sData = string.Empty;
                                break;
                            }
                            if (oMktData == null)
                                break;
                            sTempData = oMktData.Get(6);
                            if (sTempData.Length == 0)
                                break;
                            // This branch alone formats with position field 27 as the token, not
                            // the sToken passed in.
                            sToken = oPos.Get(27);
                            sData = CalTick.GetInTickFormat(sToken, sTempData);
                            break;
						case "Account Currency":
							sData = MainFrame.getAccountField(oPos.Get(36),46);
							break;
						case "Account Balance":
							sData = MainFrame.getAccountField(oPos.Get(36), 38);
							break;
                        case "Open Profit/Loss Qty":                            
                            sData = MarketDataStore.GetDisplayVolume(sToken, oPos.Get(37), false);
                            break;
                        case "Closed Profit/Loss Qty":
                            sData = MarketDataStore.GetDisplayVolume(sToken, oPos.Get(38), false);                            
                            break;
					}
					// A column name not listed above leaves sData empty, so the result is an empty
					// string.
					if (sData.Length != 0)
						sFinalData = sData;
				}
				else
				{
					sData = oPos.Get(iPosition);
				    if (sData.Length != 0)
					{
						// Example: index 13 with raw "1234" goes through CalTick.GetInTickFormat.
						// Index 9 goes through MarketDataStore.GetDisplayVolume. Index 43 is
						// rounded by GetInQFormatRounded. Any other index shows the raw text
						// unchanged. An empty raw field is returned as empty without being
						// formatted.
						switch (iPosition)
						{
							case 13:
							case 14:
							case 15:
								sFinalData = CalTick.GetInTickFormat(sToken, sData);
								break;
							case 9:
							case 21:
							case 23:
								sFinalData = MarketDataStore.GetDisplayVolume(sToken, sData, false);
								break;
							case 43:
								sFinalData = CalTick.GetInQFormatRounded(sToken, sData);
								break;
							default:
								sFinalData = sData;
								break;
						}
					}
				}
				return sFinalData;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

		/// <summary>
		/// Fill counterpart of GetColumnDataPos, with the same convention for iPosition. Name-based
		/// columns use fill field 51 for the account and sToken for market lookups. Errors are
		/// logged and give an empty string.
		/// </summary>
		private string GetColumnDataFill(FillRecord oFill, string sFieldName, string sToken, string sOrderId, int iPosition)
		{
			try
			{
				string sData = string.Empty;
				string sFinalData = string.Empty;
				if (iPosition == -1)
				{
					switch (sFieldName)
					{
						case "Account Name":
							sData = MainFrame.getAccountField(oFill.Get(51), 1);
							break;
						case "Expiry":
							sData = MainFrame.getMarketField(sToken, 2);
							break;
						case "Description":
							sData = MainFrame.getMarketField(sToken, 32);
							break;
					}
					if (sData.Length != 0)
						sFinalData = sData;
				}
				else
				{
					sData = oFill.Get(iPosition);
					if (sData.Length != 0)
					{
						switch (iPosition)
						{
							case 11:
								// Field 11 is formatted in Q format when fill field 53 is "sod".
								// Otherwise it is formatted in tick format like other price
								// fields.
								if (oFill.Get(53) == "sod")
								{
									sFinalData = CalTick.GetInQFormat(sToken, sData, "");
								}
								else
								{
									sFinalData = CalTick.GetInTickFormat(sToken, sData);
								}
								break;
							case 12:
								sFinalData = MarketDataStore.GetDisplayVolume(sToken, sData, false);
								break;
							default:
								// For any other index, IsPriceFieldFill decides whether the raw
								// text is tick-formatted or shown as is.
								if (IsPriceFieldFill(iPosition))
								{
									sFinalData = CalTick.GetInTickFormat(sToken, sData);
								}
								else
								{
									sFinalData = sData;
								}
								break;
						}
					}
				}
				return sFinalData;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}
        /// <summary>
        /// Writes every column of a fill row, then colours and tags it. The column's Tag holds the
        /// record field index passed to GetColumnDataFill. It returns false when the grid is
        /// disposed or an exception occurs; callers then remove the row they just added.
        /// </summary>
        private bool PopulateRowFill(string sKey, FillRecord oFill, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGdFills.IsDisposed)
                    return false;
                string sData;
                OrderType oType;
                int iPos;
                Cell oCell;
                string sColName;
                // Fill field 52 is used as the market token for every column in the row.
                string sToken = oFill.Get(52);
                string sOrderId;
                for (int i = 0; i < PRI_oGdFills.Columns.Count; i++)
                {
                    iPos = (int)PRI_oGdFills.Columns[i].Tag;
                    // On an update (bNew false), the id, price, account, trade date and symbol
                    // columns keep the values written when the row was created.
                    if (!bNew)
                    {
                        switch (iPos)
                        {
                            case (int)FillDataPositions.FILL_ID:
                            case (int)FillDataPositions.FILL_PRICE:

                            case (int)FillDataPositions.ACCOUNT_KEY:
                            case (int)FillDataPositions.TRADE_DATE:
                            case (int)FillDataPositions.SYMBOL:
                                continue;
                        }
                    }

                    oCell = oRow.Cells[i];
                    sColName = oCell.FieldName;
                    sOrderId = oFill.Get((int)FillDataPositions.BASKET_ID);
                    sData = GetColumnDataFill(oFill, sColName, sToken, sOrderId, iPos);
                    // A cell is assigned only when its text differs, so cells that did not change
                    // are not written again.
                    if (sData != (string) oCell.Value)
                        oCell.Value = sData;
                }
                // The colour has to be applied after the loop, because it reads the Buy/Sell cell
                // that the loop has just filled.
                oType = ApplyRowColorFill(oRow);
                // The tag carries the record key that other code reads back from the row, together
                // with the side found by ApplyRowColorFill.
                oRow.Tag = new TagValue(sKey, oType, true);
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

		/// <summary>
		/// Colours a fill row from its Buy/Sell cell: "B" or "b" gets the global buy colour, "S" or
		/// "s" the sell colour, and any other text white. A null cell returns None and leaves the
		/// colour as it was.
		/// </summary>
		private OrderType ApplyRowColorFill(CellRow oRow)
		{
			try
			{
				string sType = (string)oRow.Cells[PRI_oGdFills.Columns["Buy/Sell"].Index].Value;
				if (sType == null)
					return OrderType.None;

				if (string.Compare(sType, "B", true) == 0)
				{
					oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
					return OrderType.Buy;
				}
				else if (string.Compare(sType, "S", true) == 0)
				{
					oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
					return OrderType.Sell;
				}
				oRow.BackColor = Color.White;
				return OrderType.None;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return OrderType.None;
			}
		}

		/// <summary>
		/// Rebuilds the whole positions grid from the filtered position store. Old rows are
		/// unsubscribed and every map is cleared before new rows are added; the new rows are
		/// subscribed only at the end.
		/// </summary>
		private void doPopulatePos()
		{
			try
			{
				PositionRecord oData;
				List<string> olData;
				DataRow oRow;
				int iVisPos=0;

				ArrayList oALSortCol = new ArrayList();
				ArrayList oALSortDir = new ArrayList();
                
                // Nothing is done until the grid has a window handle. A null filter result leaves
                // the grid as it was.
                if (!PRI_oGdPositions.IsHandleCreated) return;
				AppMain.PUB_oPositionStore.FilterData(PRI_oFilterPos, out olData,PRI_oFilterKw);
                if (olData == null) 
					return;
                FormatKeys(ref olData, false);
                string sToken;
                TagValue oTag;
				// This must run before the rows are cleared, because the keys to unsubscribe are
				// read from the old rows' tags.
				for (int i = 0; i < PRI_oGdPositions.DataRows.Count; i++)
				{
					ChangeSubCount((PRI_oGdPositions.DataRows[i].Tag as TagValue).PUB_oKey as string, WatchNature.UnSubscribe);
				}
				PRI_oTagListPos.Clear();
				PRI_oTagListPosInv.Clear();
				PRI_oRowsByToken.Clear();
				PRI_oGdPositions.DataRows.Clear();
				UpdateCount(0, CountType.Positions);
				// The selection handler is detached during the rebuild so that clearing and adding
				// rows does not raise selection changes. It is reattached after the selection is
				// cleared.
				PRI_oGdPositions.SelectedRowsChanged -= GdPositionsSelectedRowChanged;
				// The sort columns and their directions are saved, and sorting is removed while
				// rows are added. The same order is restored once the loop is done.
				for (int i = 0; i < PRI_oGdPositions.SortedColumns.Count; i++)
				{
					oALSortCol.Add(PRI_oGdPositions.SortedColumns[i]);
					oALSortDir.Add(PRI_oGdPositions.SortedColumns[i].SortDirection == SortDirection.Ascending);
				}
				PRI_oGdPositions.SortedColumns.Clear();
				PRI_oGdPositions.BeginInit();
				for (int i = 0; i < olData.Count; i++)
				{
					// Keys come from the same store's filter. A row whose PopulateRowPos fails is
					// dropped and is not entered in any map.
					AppMain.PUB_oPositionStore.Contains(olData[i], out oData);
					oRow = PRI_oGdPositions.DataRows.AddNew();
					if (!PopulateRowPos(olData[i], oData, oRow, true))
					{
						PRI_oGdPositions.DataRows.Remove(oRow);
						continue;
					}
					oRow.EndEdit();
                    oTag = oRow.Tag as TagValue;
                    sToken =  oTag.PUB_sMarketToken;

                    // iVisPos counts only the rows that DecideIfVisible reports as shown. Example:
                    // 5 rows added with 2 hidden gives a count of 3.
                    if (DecideIfVisible(sToken, oTag, oRow))
                        iVisPos++;
                    PRI_oTagListPos.Add(olData[i], oRow);
					AddToTokenRows(sToken, oRow, oData);
					OnRowAdded(oRow);
				}
				for (int i = 0; i < oALSortCol.Count; i++)
				{
					PRI_oGdPositions.SortedColumns.Add(oALSortCol[i] as Column, (bool)oALSortDir[i]);
				}
				oALSortDir.Clear();
				oALSortCol.Clear();
				PRI_oGdPositions.EndInit();
				PRI_oGdPositions.SelectedRows.Clear();
				PRI_oGdPositions.SelectedRowsChanged += GdPositionsSelectedRowChanged;
				UpdateCount(iVisPos, CountType.Positions);
				// Each remaining row is subscribed once, after EndInit.
				for (int i = 0; i < PRI_oGdPositions.DataRows.Count; i++)
				{
					ChangeSubCount((PRI_oGdPositions.DataRows[i].Tag as TagValue).PUB_oKey as string, WatchNature.Subscribe);
				}

			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// Adds a row to the list for its market token, which MRKT_IMG and MRKT_INFO use to find
		/// rows. A row is not added when the market store already has the token and position field
		/// 9 is "0". The list is created on first use, and a row already present is not added
		/// twice.
		/// </summary>
		private void AddToTokenRows(string sToken, DataRow oRow, PositionRecord oPos)
		{
			try
			{
				if (AppMain.PUB_oMarketStore.Contains(sToken) && oPos.Get(9) == "0")
				{
					return;
				}
				List<DataRow> oRows;
				if (!PRI_oRowsByToken.ContainsKey(sToken))
				{
					oRows = new List<DataRow>();
					PRI_oRowsByToken.Add(sToken, oRows);
				}
				else
				{
					oRows = PRI_oRowsByToken[sToken];
				}
				if (!oRows.Contains(oRow))
					oRows.Add(oRow);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Drops a row from its token list only when position field 9 is "0". Otherwise, or when
		/// the token has no list, nothing changes.
		/// </summary>
		private void RemoveFromTokenRows(string sToken, DataRow oRow, PositionRecord oPos)
		{
			try
			{
				if (oPos.Get(9) != "0")
				{
					return;
				}
				if (!PRI_oRowsByToken.ContainsKey(sToken))
				{
					return;
				}
				List<DataRow> oRows = PRI_oRowsByToken[sToken];
				oRows.Remove(oRow);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		#region Fills

		/// <summary>
		/// Asks the fill service for the fills of the chosen position. A key saved in PRI_sSvPosKey
		/// is used once and then cleared; without one, the current row's tag key is used.
		/// </summary>
		private void GetFillsFromMrv(bool bRefresh)
		{
			try
			{
				if (PRI_oGdPositions.CurrentRow == null)
					return;
				string sPosKey;
				TagValue oTag;
				if (PRI_sSvPosKey != null)
				{
					sPosKey = PRI_sSvPosKey;
					PRI_sSvPosKey = null;
				}
				else
				{
					oTag = PRI_oGdPositions.CurrentRow.Tag as TagValue;
					sPosKey = oTag.PUB_oKey as string;
				}
				if (sPosKey == null)
					return;
				PositionRecord oResp;
				if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oResp))
					return;

				// Position field 42 acts as a "request sent" marker. Without bRefresh the request
				// goes out only while it is empty, so repeated selections of the same position do
				// not ask again.
				if (oResp.Get(42).Length == 0 || bRefresh)
				{
					// The request takes position field 36 and position field 27, which
					// PopulateRowFill's counterparts use as account and token.
					AppMain.PUB_oFillResponse.RqGetFills(oResp.Get(36), oResp.Get(27), bRefresh);
					oResp.Set(42,"sent");
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Static variant that always asks with refresh set and marks field 42 as "sent", whatever
		/// was there before. A null or unknown key does nothing.
		/// </summary>
		public static void RefreshFills(string sPosKey)
		{
			try
			{
				if (sPosKey == null)
					return;
				PositionRecord oResp;
				if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oResp))
					return;
				AppMain.PUB_oFillResponse.RqGetFills(oResp.Get(36), oResp.Get(27), true);
				oResp.Set(42,"sent");
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Rebuilds the fills grid. With no position selected, the grid and its key map are emptied
		/// and the count is set to 0. Otherwise a fill request is made if one is needed, and the
		/// rows are reloaded from the filtered fill store.
		/// </summary>
		private void doPopulateFill()
		{
			try
			{
				FillRecord oFill;
				List<string> olData;
				DataRow oRow;
				ArrayList oALSortCol = new ArrayList();
				ArrayList oALSortDir = new ArrayList();

                if (!PRI_oGdFills.IsHandleCreated) return;
				if (PRI_oGdPositions.SelectedRows.Count == 0)
				{
					PRI_oTagListFill.Clear();
					PRI_oGdFills.DataRows.Clear();
					UpdateCount(0, CountType.Fills);
					return;
				}
				// This may only send a request. The rows shown come from whatever the fill store
				// holds at this moment.
				GetFillsFromMrv(false);
				AppMain.PUB_oFillStore.FilterData(PRI_oFilterFill, out olData, PRI_oFilterKw);
                if (olData == null) 
					return;
				PRI_oTagListFill.Clear();
				PRI_oGdFills.DataRows.Clear();
				UpdateCount(0, CountType.Fills);
				// Same save, clear and restore of sorting as doPopulatePos, around the
				// BeginInit/EndInit block.
				for (int i = 0; i < PRI_oGdFills.SortedColumns.Count; i++)
				{
					oALSortCol.Add(PRI_oGdFills.SortedColumns[i]);
					oALSortDir.Add(PRI_oGdFills.SortedColumns[i].SortDirection == SortDirection.Ascending);
				}
				PRI_oGdFills.SortedColumns.Clear();
				PRI_oGdFills.BeginInit();
				for (int i = 0; i < olData.Count; i++)
				{
					AppMain.PUB_oFillStore.Contains(olData[i], out oFill);
					oRow = PRI_oGdFills.DataRows.AddNew();
					if (!PopulateRowFill(olData[i], oFill, oRow, true))
					{
						PRI_oGdFills.DataRows.Remove(oRow);
						continue;
					}
					oRow.EndEdit();
					PRI_oTagListFill.Add(olData[i], oRow);
				}
				for (int i = 0; i < oALSortCol.Count; i++)
				{
					PRI_oGdFills.SortedColumns.Add(oALSortCol[i] as Column, (bool)oALSortDir[i]);
				}
				oALSortDir.Clear();
				oALSortCol.Clear();
				PRI_oGdFills.EndInit();
				// The count shown is the number of filtered keys, olData.Count.
				UpdateCount(olData.Count, CountType.Fills);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		/// <summary>
		/// Writes account field 38 into the Account Balance cell of each shown row for the
		/// positions listed under the account. Positions with no row are skipped, and an unknown
		/// account does nothing.
		/// </summary>
		private void UpdateAccBalance(string sAccKey)
		{
			try
			{
				SortedList<string, string> olPositions;
				AccountRecord oPos;
				if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oPos))
					return;
				olPositions = oPos.PUB_oPositions;
				for (int i = 0; i < olPositions.Count; i++)
				{
					string sKey = olPositions.Keys[i];
					if (PRI_oTagListPos.ContainsKey(sKey))
					{
						DataRow oRow = PRI_oTagListPos[sKey];
						oRow.Cells["Account Balance"].Value = oPos.Get(38);
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public string GetToken()
		{
			return null;
		}
		/// <summary>
		/// Applies one store notification to the grids. sKey is a market token, an account key, a
		/// position key or a fill key, depending on iMessage. Every branch returns early when the
		/// grid has no handle or the data is missing.
		/// </summary>
		public void OnGenNotify(NotifyMsg oMsg)
		{
			try
			{
				string sKey = oMsg.sKey;
				int iMsg = oMsg.iMessage;
				MarketRecord oRecord;
				DataRow oRow;
				PositionRecord oPos;
				bool bChange = false;
				switch (iMsg)
				{
					case NotifyMsg.MRKT_IMG: // Position P&L
						{
                            if (!PRI_oGdPositions.IsHandleCreated) return;
							List<DataRow> olRows;
							if (!PRI_oRowsByToken.TryGetValue(sKey, out olRows))
								return;
							// The row is refreshed first. A row whose tag says PositionType.Zero
							// is then taken out of the token list and has its market columns
							// blanked, so later market messages no longer reach it.
							for (int i = 0; i < olRows.Count; i++)
							{
								oRow = olRows[i];
								TagValue oTag = oRow.Tag as TagValue;
								if (oTag == null) return;
								// Only rows whose tag token equals the message key are refreshed.
								if (sKey != oTag.PUB_sMarketToken) continue;
								if (!AppMain.PUB_oPositionStore.Contains(oTag.PUB_oKey as string, out oPos))
									continue;
								UpdateRowPos(oTag.PUB_oKey as string, oPos, oRow, oMsg.oRec as MarketRecord);
                                if (oTag.PUB_oPosType == PositionType.Zero)
                                {
                                    RemoveFromTokenRows(sKey,oRow, oPos);
                                    oRow.Cells[GDHBIDPRICE].Value = string.Empty;
                                    oRow.Cells[GDHOFFERPRICE].Value = string.Empty;
                                    oRow.Cells[GDHLASTPRICE].Value = string.Empty;
                                    oRow.Cells[GDHNETCHANGE].Value = string.Empty;
                                    oRow.Cells[GDHPERCHANGE].Value = string.Empty;
                                    oRow.Cells[GDHTICKCHANGE].Value = string.Empty;
                                    oRow.Cells[GDHMARGINRATE].Value = string.Empty;
                                }
                            }
                            break;
						}
					case NotifyMsg.MRKT_INFO: // Market Data Update
						{
							if (!PRI_oGdPositions.IsHandleCreated) return;
							List<DataRow> olRows;
							if (!PRI_oRowsByToken.TryGetValue(sKey, out olRows))
								return;
							// The message's own record is used when it carries one. Otherwise the
							// market store is asked for the key.
							oRecord = oMsg.oRec as MarketRecord;
							if (oRecord == null)
							{
								if (!AppMain.PUB_oMarketStore.Contains(sKey, out oRecord))
									return;
							}
							// The values are formatted once per message and the same strings are
							// compared against every row for this token.
							string sBidPrice = oRecord.Get(4);
							sBidPrice = CalTick.GetInTickFormat(sKey, sBidPrice);
							string sOffPrice = oRecord.Get(6);
							sOffPrice = CalTick.GetInTickFormat(sKey, sOffPrice);
							string sLasPrice = oRecord.Get(8);
							sLasPrice = CalTick.GetInTickFormat(sKey, sLasPrice);							
							string sNetch = oRecord.Get(15);
							sNetch = CalTick.GetInTickFormatForNetChange(sKey, sNetch);
							string sPerch = oRecord.Get(61);
							string sTickch = oRecord.Get(100);
							sTickch = CalTick.GetPriceInTicks(sKey, sTickch);
							string sMarMult = oRecord.Get(108);
							for (int i = 0; i < olRows.Count ; i++)
							{
								oRow = olRows[i];
								if (oRow == null) continue;
								if (((object)oRow.Cells[GDHBIDPRICE].Value).ToString() != sBidPrice)
								{
									oRow.Cells[GDHBIDPRICE].Value = sBidPrice;
									bChange = true;
								}
								if (((object)oRow.Cells[GDHOFFERPRICE].Value).ToString() != sOffPrice)
								{
									oRow.Cells[GDHOFFERPRICE].Value = sOffPrice;
									bChange = true;
								}
								if (((object)oRow.Cells[GDHLASTPRICE].Value).ToString() != sLasPrice)
								{
									oRow.Cells[GDHLASTPRICE].Value = sLasPrice;
									bChange = true;
								}
								if (((object)oRow.Cells[GDHNETCHANGE].Value).ToString() != sNetch)
								{
									oRow.Cells[GDHNETCHANGE].Value = sNetch;
									bChange = true;
								}
								if (((object)oRow.Cells[GDHPERCHANGE].Value).ToString() != sPerch)
								{
									oRow.Cells[GDHPERCHANGE].Value = sPerch;
									bChange = true;
								}
								if (((object)oRow.Cells[GDHTICKCHANGE].Value).ToString() != sTickch)
								{
									oRow.Cells[GDHTICKCHANGE].Value = sTickch;
									bChange = true;
								}
								if (((object)oRow.Cells[GDHMARGINRATE].Value).ToString() != sMarMult)
								{
									oRow.Cells[GDHMARGINRATE].Value = sMarMult;
									bChange = true;
								}
								// bChange is never reset inside the loop, so the loop stops only
								// while no row so far has needed a write. Example: if the first
								// row already shows every value, the rest are not visited; if the
								// first row changed, all rows are visited.
								if (bChange == false) break;
							}
							break;
						}
					case NotifyMsg.ACCOUNTMOD: // Account Profile
						{
							if (!PRI_oGdPositions.IsHandleCreated) return;
							// Scans every position row for the account. The name is taken from
							// account field 1, and the same early break on bChange applies.
							for (int i = 0; i < PRI_oGdPositions.DataRows.Count; i++)
							{
								oRow = PRI_oGdPositions.DataRows[i];
								TagValue oTag = oRow.Tag as TagValue;
								if (oTag == null) return;
								if (sKey != oTag.PUB_sAccountKey) continue;
								AccountRecord oAccount;
								if (!AppMain.PUB_oAccountStore.Contains(sKey, out oAccount))
									return;
								string sAccName = oAccount.Get(1);
								if ((oRow.Cells[GDHACCOUNTNAME].Value as string) != sAccName)
								{
									oRow.Cells[GDHACCOUNTNAME].Value = sAccName;
									bChange = true;
								}
								if (bChange == false) break;
							}
							break;
						}
					case NotifyMsg.ACCOUNTPNL: // Account P&L
					case NotifyMsg.ACCOUNTCASH:
					case NotifyMsg.ACCOUNTRMS:
						if (!PRI_oGdPositions.IsHandleCreated) return;
						AccountRecord oRec = oMsg.oRec as AccountRecord;
						if (oRec == null) return;
						// For each of the account's positions that has a row, the balance cell is
						// set to account field 38. The first row that already holds that value
						// ends the handler.
						for (int i = 0; i < oRec.PUB_oPositions.Count; i++)
						{
							if (PRI_oTagListPos.TryGetValue(oRec.PUB_oPositions.Keys[i], out oRow))
							{
								if ((oRow.Cells[GDHACCOUNTBAL].Value as string) != oRec.Get(38))
								{
									oRow.Cells[GDHACCOUNTBAL].Value = oRec.Get(38);
								}
								else return;
							}
						}
						break;

					case NotifyMsg.POSITION:  // New Position related update
						if (!PRI_oGdPositions.IsHandleCreated) return;
						string sToken;
						// Only positions that pass the current filter and keyword are handled
						// here. Other position keys are ignored and any row they have stays.
						if (AppMain.PUB_oPositionStore.Qualify(sKey, PRI_oFilterPos, PRI_oFilterKw))  // this means it's eligible for display
						{
							// When FormatKey returns true, the row is updated if it exists or
							// added if not. When it returns false, bExisting chooses between
							// removing the row and only refreshing it.
							if (FormatKey(sKey, out bool bExisting))
							{
								if (PRI_oTagListPos.TryGetValue(sKey, out oRow))
								{
									if (!AppMain.PUB_oPositionStore.Contains(sKey, out oPos))
										return;
									
									//Update Row
									PopulateRowPos(sKey, oPos, oRow, false);
								}
								else
								{
									//Add a new row
									if (!AppMain.PUB_oPositionStore.Contains(sKey, out oPos))
										return;
									
									oRow = PRI_oGdPositions.DataRows.AddNew();
									if (!PopulateRowPos(sKey, oPos, oRow, true))
									{
										PRI_oGdPositions.DataRows.Remove(oRow);    // Lest this row get added to our Datarows
										return;
									}
									oRow.EndEdit();
									TagValue oTag = oRow.Tag as TagValue;
									if (oTag == null)
										return;
									sToken = oTag.PUB_sMarketToken;
									// Only a new row that is visible is scrolled into view and
									// changes the count. Every new row is still added to the maps
									// and subscribed, the same steps doPopulatePos takes for each
									// row.
									if (DecideIfVisible(sToken, oTag, oRow))
									{
										HandleBringIntoViewPos();
										UpdateCount(GetVisiblePositions(), CountType.Positions);
									}
									PRI_oTagListPos.Add(sKey, oRow);
									AddToTokenRows(sToken, oRow, oPos);
									OnRowAdded(oRow);

									//Subscribe to L1 Asynch Monitor (Position)
									ChangeSubCount(sKey, WatchNature.Subscribe);
								}
							}
							else
							{
								if (PRI_oTagListPos.TryGetValue(sKey, out oRow))
								{
									if (bExisting)
									{
										// If the removed row was selected, the fills grid is
										// emptied, because its fills belonged to that position.
										if (oRow.IsSelected)
										{
											PRI_oTagListFill.Clear();
											PRI_oGdFills.DataRows.Clear();
											UpdateCount(0, CountType.Fills);
										}
										
										// Remove row
                                        oRow.Remove();
                                        PRI_oTagListPos.Remove(sKey);
                                        ChangeSubCount(sKey, WatchNature.UnSubscribe);
										UpdateCount(GetVisiblePositions(), CountType.Positions);
										AppMain.PUB_oPositionStore.Contains(sKey, out oPos);
										List<DataRow> olRows;
										// The row is taken out of its token list using position
										// field 27 as the token. This lookup assumes the store
										// still holds the position.
										if (PRI_oRowsByToken.TryGetValue(oPos.Get(27), out olRows))
										{
											olRows.Remove(oRow);
										}
									}
									else
									{
										AppMain.PUB_oPositionStore.Contains(sKey, out oPos);
										PopulateRowPos(sKey, oPos, oRow, false);

									}
								}
							}
						}
						break;
					case NotifyMsg.FILL:  // New Fill
						FillRecord oFill;
						// A fill that passes the filter is updated in place if it has a row. A new
						// row is added only while a position is selected. A fill that no longer
						// qualifies has its row and map entry removed.
						if (AppMain.PUB_oFillStore.Qualify(sKey, PRI_oFilterFill, PRI_oFilterKw))  // this means it's eligible for display
						{
							AppMain.PUB_oFillStore.Contains(sKey, out oFill);
							if (PRI_oTagListFill.ContainsKey(sKey))
							{
								oRow = PRI_oTagListFill[sKey];

								//Update Row
								PopulateRowFill(sKey, oFill, oRow, false);
							}
							else
							{
								if (PRI_oGdPositions.SelectedRows.Count == 0) return;
								//Add a new row
								oRow = PRI_oGdFills.DataRows.AddNew();
								if (!PopulateRowFill(sKey, oFill, oRow, true))
								{
									PRI_oGdFills.DataRows.Remove(oRow);    // Lest this row get added to our Datarows
									return;
								}
								oRow.EndEdit();
								PRI_oTagListFill.Add(sKey, oRow);
								// After an add, the count is taken from the actual number of rows
								// in the grid.
								UpdateCount(PRI_oGdFills.DataRows.Count, CountType.Fills);
							}
						}
						else
						{
							if (PRI_oTagListFill.ContainsKey(sKey))
							{
								PRI_oGdFills.DataRows.RemoveAt(PRI_oTagListFill[sKey].Index);
                                PRI_oTagListFill.Remove(sKey);
							}
						}
						break;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Shown positions are all rows minus the rows kept in the invisible list, never below 0.
		/// Example: 10 rows with 3 invisible gives 7; 10 rows with 12 invisible gives 0.
		/// </summary>
		private int GetVisiblePositions()
		{
			try
			{
				int count = PRI_oGdPositions.DataRows.Count - this.PRI_oTagListPosInv.Count;
				return count < 0 ? 0 : count;
            }
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		#endregion
		#region EventHandlers

		/// <summary>
		/// The sender is the clicked cell. Its parent row is passed to ExitPosition, and any other
		/// sender is ignored.
		/// </summary>
		private void GdPosCellClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Cell oCell = oSender as Cell;
				if (oCell != null)
				{
					ExitPosition(oCell.ParentRow);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        #endregion
    }

}
