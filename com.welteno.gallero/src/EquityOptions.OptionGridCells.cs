/*
 * Formats market fields for an option chain grid, tracks where the underlying's last traded price
 * falls among the strikes, and shades each row's call and put cells by which side of that price
 * the strike lies. SetUTradePrice keeps the shared position fields PRI_iLastIndex, PRI_iNextIndex
 * and PRI_oLastLoc, repaints the Strike cells through the Invalidate helpers, and calls
 * UpdateInCash when the dividing row moves. GetOptionsForExpiry calls ClearOptGrid, which resets
 * those fields and PRI_dStrikes, before it loads another expiry. Mouse handlers on the cells open
 * the grid menu, place orders from Bid and Ask cells and drag option tokens, while key shortcuts
 * and menu items open other windows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	public partial class EquityOptions : TradableForm,com.prideren.omne.ose.RqCb,INotification,ISavable,IUpdateSettings,IGridColumnResizable
	{
		// 1  = Mkt Data, // 2  = Sym, // 3  = Exch, // 4  = Bid, // 5  = Bid Qty/Size, // 6  = Ask, // 7  = Ask Qty/Size, // 8  = Last, // 9  = Last Qty/Size, // 10 = Open, // 11 = High, // 12 = Low, // 13 = Close,
		// 14 = Volume, // 15 = Net Change, // 18 = Last Traded Time, // 30 = Pct Change, // 34 = Avg Traded Price, // 40 = Open Interest, // 48 = Default Bid/Ask, // 49 = Bid/Ask Times, // 50 = Last Trd,// 51 = Lst Qty,
		// 64 = Mult Factor, // 76 = SequenceNo, // 77 = Spd Orc, // 78 = Product Code, // 82 = LTP Nano Sec, // 83 = Price Ind, // 85 = Show Sep Vol, // 86 = Bid Vol, // 87 = Ask Vol, // 88 = Tot Bid Vol, // 89 = Tot Ask Vol,
		// 93 = Mkt Sts, // 94 = Tot buy Qty, // 95 = Tot Sell Qty, // 96 = Last Trade Volume, // 97 = Last Trade Price, // 98 = Bid Orc, // 99 = Ask Orc, // 100 = Bid Wn, // 102 = Ask Mkt,
		// 115 = Raw Pnl, // 135 = Cum Bid, // 136 = Cum Ask, // 138 = Cum Vol, // 139 = Vol Sep, // 140 = Vol Sep+,
		// 120 = UDF 1, // 121 = UDF 2, // 122 = UDF 3, // 123 = UDF 4, // 124 = UDF 5, // 125 = VAP
		private static string GetColumnData(string sToken,MarketRecord oMktData,string sFieldName,int iPosition)
		{
			// GetColumnData turns one market-record field into the text shown in a grid cell and
			// picks a formatter by field position. For example, position 6 goes through the
			// ask-side tick formatter, 14 through the volume formatter and 18 through the time
			// conversion, while an unlisted position such as 40 comes back as the raw string. Any
			// exception is logged and yields an empty cell.
			try
			{
				string sData = null;
				string sText = string.Empty;
				// Position -1 marks a column with no direct market field. Only the "Mid" columns
				// (call side, or put side with a trailing space) get a value, computed by GetTheo
				// from the bid (4) and ask (6) fields; every other such column shows empty text.
				if(iPosition == -1)
				{
					if(sFieldName == "Mid" || sFieldName == "Mid ")//s86 - Mkt Uploader
					{
						return EquityOptions.GetTheo(oMktData,oMktData.Get(4),oMktData.Get(6));
					}
					return(sText);
				}
				sData = oMktData.Get(iPosition);
				// An empty field leaves sText empty, so blank market data shows a blank cell
				// rather than a formatted value.
				if(sData.Length > 0)
				{
					if(EquityOptions.IsPriceField(iPosition))
					{
						try
						{
							// Each price field goes through CalTick. If formatting throws, the
							// catch below falls back to the raw field string so the cell still
							// shows something.
							switch(iPosition)
							{
								case 77://Spread Order
									// Field 77 is formatted against the token itself with a null
									// third argument, unlike the other prices, which use the
									// market record.
									sText = CalTick.GetInTickFormatOp(sToken,sData,null);
									break;
								case 6://Ask
									sText = CalTick.GetInTickFormat(oMktData,true,sData);
									break;
								case 15://Net Change
									sText = CalTick.GetInTickFormatForNetChange(oMktData,sData);
									break;
								case 50://Last Trd
									sText = CalTick.GetInTickFormat(oMktData,sData);
									// Field 51 text is appended directly to the formatted field 50
									// price, with no separator.
									sText += oMktData.Get(51);
									break;
								case 115://Raw PnL
									sText = CalTick.GetInLFormat(oMktData,sData);
									break;
								default:
									sText = CalTick.GetInTickFormat(oMktData,sData);
									break;
							}
						}
						catch
						{
							sText = sData;
						}
					}
					else if(EquityOptions.IsVolumeField(iPosition))
					{
						sText = MarketDataStore.GetDisplayVolume(oMktData,sData,false);
					}
					else if(iPosition == 18)//Last Traded Time
					{
						sText = AppMain.GetDateTimeFromBOE(sData);
					}
					else if(iPosition == 2)
					{
						sText = sData;
					}
					else
					{
						sText = sData;
					}
				}
				return(sText);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return(string.Empty);
			}
		}
		/// <summary>
		/// SetUTradePrice places the underlying's new last price among PRI_dStrikes. PRI_iLastIndex
		/// is the strike row the price sits at or just beyond, and PRI_iNextIndex is the adjacent
		/// row when the price is between two strikes. PRI_oLastLoc is Top for between, Full for an
		/// exact match and Bottom below the strike at the last index. Cheap checks against the
		/// previous position come first, with a binary search only when they fail. Both strike
		/// cells are then repainted, and row shading is redone only after a search or an exact
		/// strike hit.
		/// </summary>
		private void SetUTradePrice(string sPrice)
		{
			try
			{
				bool bCalculateAll = false;
				bool bHighLightCell = false;
				bool bFirstTick = false;
				// A null previous price means this is the first tick since ClearOptGrid, which
				// later re-centres the grid on the price.
				if(PRI_sLastPrice == null)
				{
					bFirstTick = true;
				}
				PRI_sLastPrice = sPrice;
                double dLastPrice;
                int iMax = PRI_dStrikes.Length - 1;
				dLastPrice = Convert.ToDouble(sPrice);
                // With no strikes loaded there is nothing to locate, so the method stops before
                // touching any index.
                if(iMax < 0)
				{
					return;
				}
                // PRI_iLastIndex of -1 means no position is known yet, so the else branch forces a
                // full search.
                if(PRI_iLastIndex != -1)
				{
					// The price is beyond the first strike (above it for descending strikes, below
					// it for ascending). If row 0 is already flagged Top, nothing changed, so the
					// method returns without repainting.
					if(PRI_iLastIndex == 0 && (PRI_bDescending ? dLastPrice > PRI_dStrikes[0] : dLastPrice < PRI_dStrikes[0]))//s295 - To optimise this code
					{
						if(PRI_oLastLoc == LastLoc.Top)
						{
							return;
						}
						PRI_oLastLoc = LastLoc.Top;
					}
					// The price is below the strike at the last index while already at or past the
					// last row; a repeat tick in the same place returns early.
					if(PRI_iLastIndex >= iMax && dLastPrice < PRI_dStrikes[iMax])
					{
						if(PRI_oLastLoc == LastLoc.Bottom)
						{
							return;
						}
						PRI_oLastLoc = LastLoc.Bottom;
					}
					// iNext is the row before the current one, clamped to 0 so that row 0 compares
					// with itself.
					int iNext = (PRI_iLastIndex-1);
					if(iNext < 0)
					{
						iNext = 0;
					}
					// An index past the last row (binary search inserted after every strike) has
					// no row of its own to compare against, so it is searched again.
					if(PRI_iLastIndex > iMax)
					{
						bCalculateAll = true;
					}
					else if(dLastPrice < PRI_dStrikes[iNext] && dLastPrice > PRI_dStrikes[PRI_iLastIndex])
					{
						if(PRI_oLastLoc == LastLoc.Top)
						{
							return;
						}
						PRI_oLastLoc = LastLoc.Top;
						InvalidatePreviousCell(ref PRI_iNextIndex);
						PRI_iNextIndex = iNext;
					}
					else if(dLastPrice == PRI_dStrikes[iNext])
					{
						InvalidatePreviousCell(ref PRI_iLastIndex,ref PRI_oLastLoc);
						InvalidatePreviousCell(ref PRI_iNextIndex);
						PRI_iLastIndex = iNext;
						PRI_oLastLoc = LastLoc.Full;
						bHighLightCell = true;
					}
					else if(dLastPrice == PRI_dStrikes[PRI_iLastIndex])
					{
						if(PRI_oLastLoc == LastLoc.Full)
						{
							return;
						}
						PRI_oLastLoc = LastLoc.Full;
						InvalidatePreviousCell(ref PRI_iNextIndex);
						bHighLightCell = true;
					}
					else
					{
						bCalculateAll = true;
					}
				}
				else
				{
					bCalculateAll = true;
				}
                if(bCalculateAll)
				{
					InvalidatePreviousCell(ref PRI_iLastIndex,ref PRI_oLastLoc);//this function sets the PRI_iLastIndex to -1
					InvalidatePreviousCell(ref PRI_iNextIndex);
					IComparer oDescCompare = null;
					if(PRI_bDescending)
					{
						oDescCompare = PRI_oDescCompare;
					}
					// Array.BinarySearch needs PRI_dStrikes sorted in the order the comparer
					// expects: the default comparer for ascending strikes, PRI_oDescCompare for
					// descending. A negative result is the complement of the index of the first
					// strike that sorts after the price. With strikes 110,105,100 and price 107 it
					// returns ~1, giving PRI_iLastIndex 1 at Top and PRI_iNextIndex 0.
					int iNewIndex = Array.BinarySearch(PRI_dStrikes,dLastPrice,oDescCompare);
					if(iNewIndex < 0)
					{
						PRI_oLastLoc = LastLoc.Top;
						PRI_iLastIndex = ~iNewIndex;
						// When the price sorts before every strike, the insertion index is 0 and
						// there is no row before it, so PRI_iNextIndex stays -1 as set by
						// InvalidatePreviousCell.
						if(PRI_iLastIndex > 0)
						{
							PRI_iNextIndex = (PRI_iLastIndex-1);
						}
					}
					else
					{
						PRI_oLastLoc = LastLoc.Full;
						PRI_iLastIndex = iNewIndex;
					}
				}
				// Both calls ignore -1 and indexes at or beyond the strike count, such as the
				// insertion index PRI_dStrikes.Length when the price sorts after every strike.
				InvalidateCell(PRI_iLastIndex);
				InvalidateCell(PRI_iNextIndex);
				// Moves that stay between the same two strikes only repaint the Strike cells. Row
				// shading changes only when the position was searched anew or landed exactly on a
				// strike.
				if(bCalculateAll || bHighLightCell)
				{
					UpdateInCash();
				}
				if(bFirstTick)
				{
					PositionCenter();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// UpdateInCashDescending shades the grid for strikes running high to low. Rows before
		/// PRI_iLastIndex get call-side cells reset and put-side cells shaded, and rows from
		/// PRI_iLastIndex on get the reverse. With strikes 110,105,100 and PRI_iLastIndex 1, row 0
		/// shades its puts while rows 1 and 2 shade their calls. Unlike the ascending version, it
		/// does not look at PRI_oLastLoc.
		/// </summary>
		private void UpdateInCashDescending()
		{
			try
			{
				if(PRI_iLastIndex == -1)
				{
					return;
				}
				// Put-side columns share the call-side names with a trailing space. The Bid and
				// Ask cells on each side are skipped, so they keep whatever colouring they get
				// elsewhere.
				int iCallUpdate = PRI_oGrid.Columns.IndexOf("Bid");
				int iPutUpdate = PRI_oGrid.Columns.IndexOf("Ask");
				int iCallTag1 = PRI_oGrid.Columns.IndexOf("Bid ");
				int iPutTag1 = PRI_oGrid.Columns.IndexOf("Ask ");
				Color oBackColor = colorMixer(PRI_oGrid.BackColor,Color.FromArgb(64,64,64));
				for(int iRows = 0,iCount = PRI_oGrid.DataRows.Count;iRows < iCount;iRows++)
				{
					if(iRows < PRI_iLastIndex)
					{
						for(int iColumns = 0,iTotColumns = PRI_oGrid.Columns.Count;iColumns < iTotColumns;iColumns++)
						{
							// Columns before PRI_iCallEnd count as call side and columns from
							// PRI_iPutStart on as put side; anything between, such as the Strike
							// column, is never recoloured.
							if(iColumns < PRI_iCallEnd && iColumns != iCallUpdate && iColumns != iPutUpdate)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].ResetBackColor();
							}
							else if(iColumns >= PRI_iPutStart && iColumns != iCallTag1 && iColumns != iPutTag1)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].BackColor = oBackColor;
							}
						}
					}
					else
					{
						for(int iColumns = 0,iTotColumns = PRI_oGrid.Columns.Count;iColumns < iTotColumns;iColumns++)
						{
							if(iColumns < PRI_iCallEnd && iColumns != iCallUpdate && iColumns != iPutUpdate)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].BackColor = oBackColor;
							}
							else if(iColumns >= PRI_iPutStart && iColumns != iCallTag1 && iColumns != iPutTag1)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].ResetBackColor();
							}
						}
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        /// <summary>
        /// colorMixer adds the two colours channel by channel and caps each sum at 220, which also
        /// keeps Convert.ToByte in range. A white grid (255) plus 64 gives 220 on each channel,
        /// while a black grid becomes 64,64,64.
        /// </summary>
        public Color colorMixer(Color c1,Color c2)
        {
			int r = Math.Min(c1.R+c2.R,220);
			int g = Math.Min(c1.G+c2.G,220);
        	int b = Math.Min(c1.B+c2.B,220);
        	return(Color.FromArgb(Convert.ToByte(r),Convert.ToByte(g),Convert.ToByte(b)));
        }
		/// <summary>
		/// UpdateInCash recolours every row after the underlying's position changes, handing off to
		/// UpdateInCashDescending when strikes run high to low. For ascending strikes, some rows
		/// get call cells reset and put cells shaded: rows after PRI_iLastIndex, plus that row
		/// itself unless the price matched it exactly. The remaining rows get call cells shaded.
		/// With strikes 100,105,110 and a price of 107 (index 2, Top), rows 0 and 1 shade calls and
		/// row 2 shades puts. At exactly 105 (index 1, Full), row 1 shades calls too.
		/// </summary>
		private void UpdateInCash()
		{
			try
			{
				// Without a known position there is no dividing row, so the existing colours are
				// left as they are.
				if(PRI_iLastIndex == -1)
				{
					return;
				}
				if(PRI_bDescending)
				{
					UpdateInCashDescending();
					return;
				}
				int iCallUpdate = PRI_oGrid.Columns.IndexOf("Bid");
				int iPutUpdate = PRI_oGrid.Columns.IndexOf("Ask");
				int iCallTag1 = PRI_oGrid.Columns.IndexOf("Bid ");
				int iPutTag1 = PRI_oGrid.Columns.IndexOf("Ask ");
				Color oBackColor = colorMixer(PRI_oGrid.BackColor,Color.FromArgb(64,64,64));
				for(int iRows = PRI_oGrid.DataRows.Count-1;iRows >= 0;iRows--)
				{
					if(iRows > PRI_iLastIndex || (iRows == PRI_iLastIndex && PRI_oLastLoc != LastLoc.Full))
					{
						for(int iColumns = 0,iTotColumns = PRI_oGrid.Columns.Count;iColumns < iTotColumns;iColumns++)
						{
							if(iColumns < PRI_iCallEnd && iColumns != iCallUpdate && iColumns != iPutUpdate)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].ResetBackColor();
							}
							else if(iColumns >= PRI_iPutStart && iColumns != iCallTag1 && iColumns != iPutTag1)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].BackColor = oBackColor;
							}
						}
					}
					else
					{
						for(int iColumns = 0,iTotColumns = PRI_oGrid.Columns.Count;iColumns < iTotColumns;iColumns++)
						{
							if(iColumns < PRI_iCallEnd && iColumns != iCallUpdate && iColumns != iPutUpdate)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].BackColor = oBackColor;
							}
							else if(iColumns >= PRI_iPutStart && iColumns != iCallTag1 && iColumns != iPutTag1)
							{
								PRI_oGrid.DataRows[iRows].Cells[iColumns].ResetBackColor();
							}
						}
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Repaints only the Strike cell of one row and relies on grid data row i holding strike i.
		/// Out-of-range indexes, including -1, are ignored.
		/// </summary>
		private void InvalidateCell(int iIndex)
		{
			try
			{
				if(iIndex >= 0 && iIndex < PRI_dStrikes.Length)
				{
					PRI_oGrid.DataRows[iIndex].Cells["Strike"].Invalidate();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Sets the caller's index field to -1 and its location to None before repainting the old
		/// Strike cell. The field is therefore reset even when the old index was out of range or
		/// the repaint throws.
		/// </summary>
		private void InvalidatePreviousCell(ref int iIndex,ref LastLoc oLoc)
		{
			try
			{
				int iPrevIndex = iIndex;
				iIndex = -1;
				oLoc = LastLoc.None;
				if(iPrevIndex >= 0 && iPrevIndex < PRI_dStrikes.Length)
				{
					PRI_oGrid.DataRows[iPrevIndex].Cells["Strike"].Invalidate();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Same as the overload above, for fields such as PRI_iNextIndex that carry no location.
		/// </summary>
		private void InvalidatePreviousCell(ref int iIndex)
		{
			try
			{
				int iPrevIndex = iIndex;
				iIndex = -1;
				if(iPrevIndex >= 0 && iPrevIndex < PRI_dStrikes.Length)
				{
					PRI_oGrid.DataRows[iPrevIndex].Cells["Strike"].Invalidate();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Positions listed here go through the market store's volume display in GetColumnData.
		/// Price fields are checked first there, so a position in both lists would format as a
		/// price.
		/// </summary>
		private static bool IsVolumeField(int iPosition)
		{
			try
			{
				switch(iPosition)
				{
					case 5://Bid Qty
					case 7://Ask Qty
					case 9://Last Qty
					case 14://Volume
					case 49://Bid/Ask Times
					case 86://Bid Vol
					case 87://Ask Vol
					case 88://Total Bid Vol
					case 135://Cum Bid
						return(true);
					default:
						return(false);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return(false);
			}
		}
		/// <summary>
		/// Positions listed here are formatted as prices by CalTick in GetColumnData. Anything not
		/// listed here or in IsVolumeField, apart from 18, passes through as raw text.
		/// </summary>
		private static bool IsPriceField(int iPosition)
		{
			try
			{
				switch(iPosition)
				{
					case 4://Bid
					case 6://Ask
					case 8://Last
					case 10://Open
					case 11://High
					case 12://Low
					case 13://Close
					case 15://Net Change
					case 50://Last Traded
					case 64://Multiplier Factor
					case 77://Spread Order
					case 93://Market Sentiment
					case 94://Total Buy Qty
					case 95://Total Sell Qty
					case 96://Last Trade Volume
					case 97://Last Trade Price
					case 100://Bid Withdrawn
					case 115://Raw Pnl
						return(true);
					default:
						return(false);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return(false);
			}
		}
		/// <summary>
		/// ClearOptGrid empties the option grid and resets the price-position state, so the next
		/// SetUTradePrice is treated as a first tick, with a full search and re-centring.
		/// bRemoveWatch drops the current quote subscription. bFromCache keeps the product
		/// selection, style radio and product menu so cached data can be shown again.
		/// </summary>
		private void ClearOptGrid(bool bFromCache = false,bool bRemoveWatch = true)
		{
			try
			{
				if(bRemoveWatch && PRI_oWatch != null)
				{
					AppMain.PUB_oOmneConn.UnSubscribeToBrd(PRI_oWatch);
					PRI_oWatch = null;
				}
				if(PRI_oCbDuration.Text.Length != 0)
				{
					PRI_sSvDuration = PRI_oCbDuration.Text;//s96 - Save the last Duration selected before clearing the list
				}
				PRI_iNextIndex = -1;
				PRI_iLastIndex = -1;
				PRI_sLastPrice = null;
				PRI_oLastLoc = LastLoc.None;
				if(!bFromCache)
				{
					PRI_oRdAmerican.Checked = true;
					PRI_bEuropean = false;
					PRI_sSelProduct = null;
					PRI_oPnlFlow.Controls.Clear();
					PRI_oPnlFlow.Visible = false;
					PRI_oLblProduct.Visible = false;
					PRI_oLblProduct.Text = string.Empty;
					PRI_oMnuProduct.Items.Clear();
					PRI_oOptByProduct.Clear();
				}
				// PRI_dStrikes becomes null here, not empty, until new strikes are loaded.
				PRI_dStrikes = null;
				PRI_oPutTags.Clear();
				PRI_oModeOptions.Clear();
				PRI_oCallTags.Clear();
				PRI_oGrid.DataRows.Clear();
				SetMarketMode();//s94
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Accepts a drop only when the payload holds a DragDropData, and then only as a move.
		/// </summary>
		private void oOptCell_DragOver(object oSender,DragEventArgs oArgs)
		{
			try
			{
				if(oArgs.Data.GetDataPresent(typeof(DragDropData)) != true)
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				DragDropData oDragDropData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
				oArgs.Effect = DragDropEffects.Move;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Clearing the press point stops oOptCell_MouseMove from starting a drag after the button
		/// is released.
		/// </summary>
		private void oOptCell_MouseUp(object oSender,MouseEventArgs oArgs)
		{
			try
			{
				PRI_oMouseLocation = Point.Empty;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// A right click selects the cell and row and opens the grid menu at the cursor. A left
		/// double click re-centres on the Strike column or otherwise calls TryOB. A single left
		/// click records the press point for dragging and, on a Bid or Ask cell, opens an order for
		/// that side's option.
		/// </summary>
		private void oOptCell_MouseDown(object oSender,MouseEventArgs oArgs)
		{
			try
			{
				Xceed.Grid.Cell oSelectedCell = (Xceed.Grid.Cell)oSender;
				Xceed.Grid.CellRow oCRow = oSelectedCell.ParentRow;
				// PRI_oGdSel is what GetTokens reads to find the clicked option, so it must be set
				// before the menu opens.
				if(oArgs.Button == MouseButtons.Right)
				{
					PRI_oGrid.CurrentCell = oSelectedCell;
					PRI_oGrid.CurrentRow = oCRow;
					PRI_oGdSel = PRI_oGrid;
					PRI_oMnuSep51.Visible = false;//s96
					PRI_oMnuShowSepVol.Visible = false;//s139
					PRI_oMnuGrid.Show(PRI_oGrid,PRI_oGrid.PointToClient(Control.MousePosition));
				}
				else if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
				{
					if((oSelectedCell.FieldName == "Strike"))
					{
						PositionCenter();
						return;
					}
					PRI_oGdSel = PRI_oGrid;
					TryOB();
				}
				else if(oArgs.Button == MouseButtons.Left && oArgs.Clicks <= 1)
				{
					if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
					{
						PRI_oMouseLocation = new Point(oArgs.X,oArgs.Y);
					}
					// Call-side cells take the token from the "Symbol" cell's Tag and put-side
					// cells (trailing space) from "Symbol ". A Bid cell passes bIsBid true with a
					// sell, and an Ask cell passes a buy.
					switch(oSelectedCell.FieldName)
					{
						case "Bid":
							ShowPlaceOrder(oCRow.Cells["Symbol"].Tag as string,true,false);
							break;
						case "Ask":
							ShowPlaceOrder(oCRow.Cells["Symbol"].Tag as string,false,true);
							break;
						case "Bid ":
							ShowPlaceOrder(oCRow.Cells["Symbol "].Tag as string,true,false);
							break;
						case "Ask ":
							ShowPlaceOrder(oCRow.Cells["Symbol "].Tag as string,false,true);
							break;
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// GetTokens collects the option tokens for the current cell of PRI_oGdSel into oList and
		/// returns false when there are none. A row tagged with a string yields that string alone.
		/// Otherwise the row is a strike row and the cell's column decides the side: at or left of
		/// Strike gives the call token and at or right gives the put token, so the Strike cell
		/// itself yields both.
		/// </summary>
		private bool GetTokens(out ArrayList oList)
		{
			oList = new ArrayList();
			try
			{
				if(PRI_oGdSel == null)
				{
					return(false);
				}
				Xceed.Grid.Cell oCell = PRI_oGdSel.CurrentCell;
				if(oCell == null)
				{
					return(false);
				}
				Xceed.Grid.CellRow oRow = oCell.ParentRow;
				if(oRow.Tag == null)
				{
					return(false);
				}
				if(oRow.Tag is string)//Overall item tag
				{
					oList.Add(oRow.Tag);
					return(true);
				}
				double dPrice = (double)oRow.Tag;
				if(oCell.ParentColumn.Index <= PRI_oGrid.Columns["Strike"].Index && oRow.Cells["Symbol"].Tag != null)
				{
					oList.Add(oRow.Cells["Symbol"].Tag);
				}
				if(oCell.ParentColumn.Index >= PRI_oGrid.Columns["Strike"].Index && oRow.Cells["Symbol "].Tag != null)
				{
					oList.Add(oRow.Cells["Symbol "].Tag);
				}
				if(oList.Count == 0)
				{
					return(false);
				}
				return(true);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return(false);
			}
		}
		/// <summary>
		/// Starts a drag only while the left button is held and the pointer has moved 4 pixels or
		/// more on either axis from the press point. A press at (10,10) and a move to (13,12) does
		/// nothing, while (14,10) starts the drag. The press point is cleared first, so one press
		/// starts at most one drag.
		/// </summary>
		private void oOptCell_MouseMove(object oSender,MouseEventArgs oArgs)
		{
			try
			{
				if(PRI_oMouseLocation == Point.Empty || oArgs.Button != MouseButtons.Left)
				{
					return;
				}
				if(Math.Abs(PRI_oMouseLocation.X-oArgs.X) < 4 && Math.Abs(PRI_oMouseLocation.Y-oArgs.Y) < 4)
				{
					return;
				}
				PRI_oMouseLocation = Point.Empty;
				Xceed.Grid.Cell oCell = (Xceed.Grid.Cell)oSender;
				Xceed.Grid.CellRow oCRow = oCell.ParentRow;
				double dPrice = (double)oCRow.Tag;
				string sToken = null, sSymbol = null;
				// Only the listed data columns pick a side; any other field, Strike included, ends
				// without dragging.
				switch(oCell.FieldName)
				{
					case "Symbol":
					case "Bid":
					case "Bid Qty":
					case "Ask":
					case "Ask Qty":
					case "Last":
					case "Net Change":
					case "Volume":
					case "Open Interest":
						if(oCRow.Cells["Symbol"].Tag != null)
						{
							sToken = oCRow.Cells["Symbol"].Tag as string;
							sSymbol = oCRow.Cells["Symbol"].Value as string;
						}
						break;
					case "Symbol ":
					case "Bid ":
					case "Bid Qty ":
					case "Ask ":
					case "Ask Qty ":
					case "Last ":
					case "Net Change ":
					case "Volume ":
						if(oCRow.Cells["Symbol "].Tag != null)
						{
							sToken = oCRow.Cells["Symbol "].Tag as string;
							sSymbol = oCRow.Cells["Symbol "].Value as string;
						}
						break;
					default:
						return;
				}
				if(sToken == null || sSymbol == null)
				{
					return;
				}
				// The payload carries the symbol, the option exchange, the two joined with a dot,
				// the token, a zero and this window's handle.
				DragDropData oDragDropData = new DragDropData(sSymbol,PRI_sOptExchange,sSymbol + "." + PRI_sOptExchange,sToken,0,this.Handle.ToInt32());
				PRI_oGrid.DoDragDrop(oDragDropData,DragDropEffects.Move);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// ShowPlaceOrder either opens an order ticket or sends the order straight away. A limit
		/// order takes the bid (field 4) when bIsBid and the ask (field 6) otherwise, while a
		/// market order carries an empty price. The ticket opens when order confirmation is on, or
		/// for a limit order whose side has no price. Otherwise duration, size and tag are checked
		/// in turn, and the shared confirm-order object places the order.
		/// </summary>
		private void ShowPlaceOrder(string sToken,bool bIsBid,bool IsBuy)
		{
			try
			{
				// An account is required first; without one the account box gets focus and nothing
				// else runs.
				if(PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
				{
					AppMain.pMessage("Select an Account");
					PRI_oCbAccounts.Select();
					PRI_oCbAccounts.Focus();
					return;
				}
				MarketRecord oRecord;
				// Tokens with no record in the market store are ignored without a message.
				if(!AppMain.PUB_oMarketStore.Contains(sToken,out oRecord))
				{
					return;
				}
				EZPlaceOrder oOrder;
				string sPrice = string.Empty;
				bool bHasSnapshot = false;
				string sOrdtype = PRI_oRdLimit.Checked ? "L" : "M";
				if(sOrdtype == "L")
				{
					if(bIsBid)
					{
						sPrice = oRecord.Get(4);
					}
					else
					{
						sPrice = oRecord.Get(6);
					}
					// A missing bid or ask sets bHasSnapshot, which routes the limit order to the
					// ticket below so a price can be entered there.
					if(!PRI_oChkOrderConfirm.Checked && MainFrame.IsEmpty(sPrice))
					{
						bHasSnapshot = true;
					}
				}
				if(PRI_oChkOrderConfirm.Checked || (sOrdtype == "L" & bHasSnapshot))
				{
					oOrder = new EZPlaceOrder();
					oOrder.Location = Control.MousePosition;
					oOrder.CloseAfter = true;
					// The maximum show quantity is passed as -1 when that option is hidden or
					// unchecked.
					oOrder.Initialize(PRI_sAccKey,sOrdtype,
						//s268 - Multi Exch:Mutex form:replace static Token
						sToken,
						PRI_oNmQty.Value,PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked? PRI_oNmMaxShowQty.Value : -1,-1,false,sPrice,null,
						PRI_oCbDuration.Text,GetRoute(),IsBuy,false,false,null,null,null,null,null,null,GetVenueFromToken(sToken),GetWindowName(),TopMost);
					oOrder.SetOneAccountOnly(PRI_sAccKey,PRI_oCbAccounts.SelectedItem as string,false);
					oOrder.SetupForUnpatendedOB();//s350
					if(PRI_oChkUserTag.Checked)
					{
						oOrder.SetUserTag(PRI_oCbUserTag.Text);
					}
					oOrder.Show();
					return;
				}
				if(MainFrame.IsEmpty(PRI_oCbDuration.Text))
				{
					AppMain.pMessage("Exchange not available");
					PRI_oCbDuration.Select();
					PRI_oCbDuration.Focus();
					return;
				}
				if(PRI_oNmQty.Value <= 0)
				{
					AppMain.pMessage("Ensure that the Order Size is greater than zero");
					PRI_oNmQty.Select();
					PRI_oNmQty.Focus();
					return;
				}
				if(!PRI_oChkOrderConfirm.Checked && PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(PRI_oCbUserTag.Text))
				{
					AppMain.pMessage("Order Tag is empty");
					return;
				}
				// The price is formatted through CalTick by token, and for a market order it stays
				// the empty string.
				AppMain.PUB_oConfirmOrder.initialize(sOrdtype,sToken,PRI_oNmQty.Value,PRI_oNmMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked?PRI_oNmMaxShowQty.Value : -1,-1,false,
										     CalTick.GetInTickFormat(sToken,sPrice),PRI_sAccKey,PRI_oCbDuration.Text,IsBuy,false,GetVenueFromToken(sToken),GetRoute(),false,null,0,GetWindowName());
				if(PRI_oChkUserTag.Checked)
				{
					AppMain.PUB_oConfirmOrder.SetUserTag(PRI_oCbUserTag.Text);
				}
				AppMain.PUB_oConfirmOrder.PlaceOrder(null);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		private void CbSelectionCommitted(object oSender,EventArgs oArgs)
		{
		}
		private void TbSelectedIndexChanged(object oSender,EventArgs oArgs)
		{
			try
			{
				GetOptionsForExpiry();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// GetOptionsForExpiry reloads the grid for the selected expiry tab and first removes any
		/// pending request. With bFromCache false, the grid is cleared along with its subscription
		/// and strikes are requested for the expiry. With bFromCache true, the subscription and
		/// product state are kept and PopulateData fills the grid from cache.
		/// </summary>
		private void GetOptionsForExpiry(bool bFromCache = false)
		{
			try
			{
				if(PRI_oTbExpiry.SelectedIndex == -1)
				{
					return;
				}
				if(PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
					PRI_oRqs.Remove(PRI_oRequest);
					PRI_oRequest = null;
				}
                if (PRI_oTbExpiry.Visible)//s189 - Remove PRI_oPnlExpiry.Visible
				{
					if(PRI_oTbExpiry.SelectedIndex == 0)//s189 - Hide Style option for 1st Exp Month on selection
					{
						PRI_oPnlHide.Visible = false;
					}
					else
					{
						PRI_oPnlHide.Visible = true;
					}
					// Passing !bFromCache as bRemoveWatch keeps the live subscription when cached
					// data is shown.
					ClearOptGrid(bFromCache,!bFromCache);
					// A saved European style is applied once after the clear, because ClearOptGrid
					// sets the style back to American when not loading from cache.
					if(PRI_bSvEuropean)
					{
						PRI_oRdEuropean.Checked = true;
						PRI_bSvEuropean = false;
						PRI_bEuropean = true;
					}
					//s97 - Call SubscribeToBrd only if !bFromCache
					if(!bFromCache)
					{
						// Strikes are requested only once the underlying token is known.
						if(!MainFrame.IsEmpty(PRI_sUnderToken))
						{
							GetStrikesInOneShot(PRI_oTbExpiry.SelectedIndex);
						}
					}
					else
					{
						PopulateData();//s97 - Populate from cache data
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// The tab index is used as the position in PRI_oExpiries, so tab order must match that
		/// list's order. The watch is kept only when SubscribeToBrd returns 1; on any other result,
		/// PRI_oWatch is left as it was.
		/// </summary>
		private void GetStrikesInOneShot(int iIndex)
		{
			try
			{
				PRI_sExpiryDate = PRI_oExpiries.GetKey(iIndex) as string;
				PRI_oPnlExpiry.Visible = true;//s189 - Move from GetOptionsForExpiry()
				WatchInfo oWatch;
				if(AppMain.PUB_oOmneConn.SubscribeToBrd(new int[]{1026,10101,67},new string[]{PRI_sRealSymbol,PRI_sOptExchange,PRI_sExpiryDate,},MnmIds.MNM_SNAPSHOT_MSG,
										new int[]{22,25,32,11,21,70,54106,54384,54385,54389,54167},
										new string[11],new int[]{10100},
										PRI_oOptWatcher,ClientRequests.CLNT_OPT_WPC,null,out oWatch) == 1)
				{
					PRI_oWatch = oWatch;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Subscribes with the same symbol, exchange and expiry keys plus one extra key with a null
		/// value. The raw result and watch are handed back without storing either.
		/// </summary>
		private int ChangeSubCount2(int iExtraField,out WatchInfo oWatch)
		{
			return(AppMain.PUB_oOmneConn.SubscribeToBrd(new int[]{1026,10101,67,iExtraField},new string[]{PRI_sRealSymbol,PRI_sOptExchange,PRI_sExpiryDate,null},PRI_oOptWatcher,null,out oWatch,false));
		}
		/// <summary>
		/// ClearExpiries hides the style and expiry controls and forgets the expiry list and
		/// selected date.
		/// </summary>
		private void ClearExpiries()
		{
			try
			{
				PRI_oPnlOptStyle.Visible = false;
				PRI_oTbExpiry.Visible = false;
				PRI_oPnlExpiry.Visible = false;
				PRI_oExpiries.Clear();
				PRI_sExpiryDate = null;
				PRI_oLblExpiry.Text = string.Empty;
				ForBinaryOptions(false);//s94
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		private void OnStatusOnOff(bool bBRDOnOff,bool bRMSOnOff)
		{
		}
		/// <summary>
		/// Ctrl+I, Ctrl+O, Ctrl+Q, Ctrl+P and Ctrl+B open the related windows, and the key is still
		/// passed to the base class so normal handling continues. If anything throws, true is
		/// returned, which marks the key as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg,Keys oKeyData)
		{
			try
			{
				if(oKeyData == (Keys.I | Keys.Control))
				{
					TryIBDash();
				}
				else if(oKeyData == (Keys.O | Keys.Control))
				{
					TryAO();
				}
				else if(oKeyData == (Keys.Q | Keys.Control))
				{
					TryQB();
				}
				else if(oKeyData == (Keys.P | Keys.Control))
				{
					TryPA();
				}
				else if(oKeyData == (Keys.B | Keys.Control))
				{
					TryOB();
				}
				return(base.ProcessCmdKey(ref oMsg,oKeyData));
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return(true);
			}
		}
		private void MnuIBDashClick(object oSender,EventArgs oArgs)
		{
			try
			{
				TryIBDash();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// The ID comes from field 6 of the selected account when one is chosen, otherwise from the
		/// login details, and that account is preselected in the new window. Returns true even
		/// after an exception is logged.
		/// </summary>
		private bool TryIBDash()
		{
			try
			{
				string sIBID = null;
				if(PRI_sAccKey != null)
				{
					sIBID = MainFrame.getAccountField(PRI_sAccKey,6);
				}
				else
				{
					sIBID = AppMain.PUB_oLoginDetails.sIBID;
				}
				IBDash oDash = new IBDash(sIBID,Attached);//Show Eq Dash within the same MDI Parent of the Depth//s135 - User Input converted
				if(PRI_sAccKey != null)
				{
					oDash.SetAccountSelection(PRI_sAccKey);
				}
				oDash.Show();
				return(true);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return(true);
			}
		}
		private void MnuPositionsClick(object oSender,EventArgs oArgs)
		{
			try
			{
				TryPA();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
	}//EquityOptions
}
