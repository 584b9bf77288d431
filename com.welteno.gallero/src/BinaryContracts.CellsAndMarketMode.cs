/*
 * Colours and fills the cells of an underlying-instrument grid from market records and shows the
 * market mode of the window's instruments in a status panel and tool strip. A record is looked up
 * by token in AppMain.PUB_oMarketStore, and each grid column's Tag gives the field number to read.
 * Per-row previous values live in a Deltas object on the offer-price cell, and the SetCellColor
 * overloads compare new values against them to choose high, low or static colours. SetMarketMode
 * decides whether the mode text blinks, and OnTime then toggles it on each timer tick.
 * UnderlyingNotifier forwards notifications for the current underlying token to UpdateUnderlying.
 */
using System;
using System.Data;
using System.Drawing;
using Xceed.Grid;
namespace com.welteno.gallero
{
    public partial class BinaryContracts : TradableForm, com.prideren.omne.ose.RqCb, INotification,
		ISavable, IUpdateSettings, IGridColumnResizable
	{
		public Color colorMixer(Color c1, Color c2)
        {
			// Adds the two colours channel by channel and caps each sum at 220, so the result is
			// never brighter than (220,220,220). For example (200,50,10) plus (100,30,5) gives
			// (220,80,15). FromArgb with three values makes the result fully opaque.
			int vr = Math.Min(c1.R + c2.R, 220);
			int vg = Math.Min(c1.G + c2.G, 220);
			int vb = Math.Min(c1.B + c2.B, 220);
			return Color.FromArgb(Convert.ToByte(vr), Convert.ToByte(vg), Convert.ToByte(vb));
		}

		void InvalidateCell(int iIndex)
		{
			try
			{

				// The strike array length is the bound, so row iIndex of the options grid is
				// expected to match strike iIndex; a negative or too-large index does nothing.
				if ((iIndex >= 0) && (iIndex < PRI_dStrikes.Length))
				{
					((CellRow)PRI_oGdOptions.DataRows[iIndex]).Cells["Strike"].Invalidate();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		void InvalidatePreviousCell(ref int iIndex, ref LastLoc oLoc)
		{
			try
			{
				// The index is copied before it is cleared, so the old row can still be
				// invalidated after the caller's variable reads -1.
				int iIdx = iIndex;

				// Both values are reset before the repaint is requested. If the refs are the
				// fields the strike paint handler reads, the redraw then finds no marked row and
				// removes the old highlight.
				iIndex = -1;
				oLoc = LastLoc.None;

				if ((iIdx >= 0) && (iIdx < PRI_dStrikes.Length))
				{
					((CellRow)PRI_oGdOptions.DataRows[iIdx]).Cells["Strike"].Invalidate();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		void InvalidatePreviousCell(ref int iIndex)
		{
			try
			{
				// Same as the overload above, but it leaves any location value untouched.
				int iIdx = iIndex;

				iIndex = -1;

				if ((iIdx >= 0) && (iIdx < PRI_dStrikes.Length))
				{
					((CellRow)PRI_oGdOptions.DataRows[iIdx]).Cells["Strike"].Invalidate();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		private enum DropInsert { Up, Down, NA };

		public static string AorB(string sA, string sB)
		{
			try
			{
				bool bA, bB = true;

				// The single & makes both sides run, so bA and bB are always set. With && an empty
				// sA would skip the test of sB, and the later "bB == false" check would then
				// ignore a non-empty sB. Results: ("X","Y") gives "X, Y", ("","Y") gives "Y", and
				// two empty strings give string.Empty.
				if (((bA = MainFrame.IsEmpty(sA)) == false) & ((bB = MainFrame.IsEmpty(sB)) == false))
				{
					return sA + ", " + sB;
				}

				if (bA == false)
				{
					return sA;
				}

				if (bB == false)
				{
					return sB;
				}

				return string.Empty;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

		void SetTextBox()
		{
			try
			{
				int iWidth;
				using (Graphics g = PRI_oTxtSymbol.CreateGraphics())
				{
					// Measures the symbol text in the textbox font and truncates it to whole
					// pixels. For example a width of 150.7 becomes 150, so the panel is 150 wide
					// and the description label sits 8 px to its right. Below 120 the panel stays
					// 120 wide with a 4 px gap.
					iWidth = (int)g.MeasureString(
								PRI_oTxtSymbol.Text,
								PRI_oTxtSymbol.Font).Width;
					if (iWidth > 120)
					{
						PRI_oPnlSymbol.Width = iWidth;
						PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 8;
					}
					else
					{
						PRI_oPnlSymbol.Width = 120;
						PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 4;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

			return;
		}

		private void PopulateRow(string sToken, CellRow oRow, bool bClearExpiries = false)
		{
			try
			{
				try
				{
					// The handler is detached while the tabs are cleared, so removing pages does
					// not raise TbSelectedIndexChanged; it is reattached afterwards. Any failure
					// here is ignored, so the row is still filled.
					if (bClearExpiries)
					{
						PRI_oTbExpiry.SelectedIndexChanged -= new EventHandler(TbSelectedIndexChanged);
						PRI_oTbExpiry.Visible = false;
						PRI_oTbExpiry.TabPages.Clear();
						PRI_oTbExpiry.SelectedIndexChanged += new EventHandler(TbSelectedIndexChanged);
					}
                }
				catch { }

				MarketRecord oMktData;
																
				// An unknown token leaves the row and its Tag unchanged.
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktData) == false)
				{
					return;
				}

				PRI_oLblDesc.Text = AorB(oMktData.Get(32), oMktData.Get(2));

				bool bChangeExists = false;
				string sChange = oMktData.Get(15);
				// The Deltas object on the offer-price cell holds the row's previous values
				// between updates. It is created on first use, so the first update of each field
				// only sets a baseline.
				Deltas oDeltas = oRow.Cells[GDHOFFERPRICE].Tag as Deltas;
				if (oDeltas == null)
				{
					oDeltas = new Deltas();
					oRow.Cells[GDHOFFERPRICE].Tag = oDeltas;
				}
				sChange = oMktData.Get(15);
				// Only the first character of the net-change field is kept. SetCellColorNC later
				// treats '-' as negative and anything else as positive.
				if (sChange.Length > 0)
				{
					oDeltas.cLastNetChange = sChange[0];
					bChangeExists = true;
				}

				for (int iCol = 0; iCol < PRI_oGdU.Columns.Count; iCol++)
				{
					// The cell is cast with "as", so a column whose cell is not a CustomValueCell
					// raises an exception at the Tag lookup. The catch below then stops the loop,
					// and the row Tag is not set.
					CustomValueCell oCell = oRow.Cells[iCol] as CustomValueCell;
					
					int iFid = (int)((GridElement)oCell.ParentColumn).Tag;
					if (iFid != -1)
					{
						string sVal = oMktData.Get(iFid);

						switch (iFid)
						{
							case -1:
								continue;
							case 8:
							case 9:
							case 14:
							case 15:
							case 61:
							case 100:
								// These columns take their colour from the sign of the net change
								// instead of from their own previous value. They keep their colour
								// when the net-change field is empty.
								if (bChangeExists)
								{
									SetCellColorNC(oDeltas, oRow, iCol);
								}
								break;
							case 4:
								SetCellColor(sVal, ref oDeltas.dBidPrice, oCell, oRow);
								break;
							case 5:
								SetCellColor(sVal, ref oDeltas.iBidSize, oCell, oRow);
								break;
							case 6:
								SetCellColor(sVal, ref oDeltas.dAskPrice, oCell, oRow);
								break;
							case 7:
								SetCellColor(sVal, ref oDeltas.iAskSize, oCell, oRow);
								break;
							case 24:
								SetCellColor(sVal, ref oDeltas.sTick, oCell, oRow);
								break;
							case 62:
								// The field-62 text is treated as a market mode name and coloured
								// by GetMarketModeColor. The colour is only assigned when it
								// differs.
								Color oCol = GetMarketModeColor(oMktData.Get(62));
								if (oCell.ForeColor != oCol)
								{
									oCell.ForeColor = oCol;
								}
								break;
							default:
								break;
						}
						// The raw field text is kept as the previous value, while Value gets the
						// display form built by GetColumnDataU.
						oCell.PUB_sPrevValue = sVal;
						oCell.Value = GetColumnDataU(sToken, oMktData, sVal, iFid);
					}
				}
				// The token is written last, so a row whose Tag holds a token has been filled
				// completely.
				oRow.Tag = sToken;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		private void PopulateRow_Old(string sToken, CellRow oRow)
		{
			try
			{
				MarketRecord oMktData;

				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktData) == false)
				{
					return;
				}

				PRI_oLblUSymbol.Visible = true;
				PRI_oPnlSymbol.Visible = true;
				// The symbol text is field 1, the global separator, then field 0. SetTextBox then
				// resizes the panel to fit it.
				PRI_oTxtSymbol.Text = oMktData.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oMktData.Get(0);
				PRI_oLblDesc.Text = AorB(oMktData.Get(32), 
										oMktData.Get(2));
				SetTextBox();

				bool bChangeExists = false;
				string sChange;
				Deltas oDeltas=oRow.Cells[GDHOFFERPRICE].Tag as Deltas;
				if (oDeltas == null)
				{
					oDeltas = new Deltas();
					oRow.Cells[GDHOFFERPRICE].Tag = oDeltas;
				}
				sChange = oMktData.Get(15);
				if (sChange.Length > 0)
				{
					oDeltas.cLastNetChange = sChange[0];
					bChangeExists = true;
				}

				// SetF2Q runs only while PRI_dF2Q is still null, so only the first record that
				// arrives sets it.
				if (PRI_dF2Q == null)
				{
					SetF2Q(oMktData);
				}

				for (int iCol = 0; iCol < PRI_oGdU.Columns.Count; iCol++)
				{
					int iFid = (int)PRI_oGdU.Columns[iCol].Tag;
					Cell oCell = oRow.Cells[iCol];
					string sVal = oMktData.Get(iFid);					

					switch (iFid)
					{
						case -1:
							continue;
						case 8:
							// A non-empty field-8 value is stored in PRI_sLastPrice, and the
							// trade-price marker is moved once strikes have been loaded.
							if (sVal.Length > 0)
							{
								PRI_sLastPrice = sVal;
							}
							if (PRI_dStrikes != null)
							{
								SetUTradePrice(sVal);
							}
							if (bChangeExists)
							{
								SetCellColorNC(oDeltas, oRow, iCol);
							}
							break;
						case 24:
							SetCellColor(sVal, ref oDeltas.sTick, oCell, oRow);
							break;
						case 4:
							SetCellColor(sVal, ref oDeltas.dBidPrice, oCell, oRow);
							break;
						case 5:
							SetCellColor(sVal, ref oDeltas.iBidSize, oCell, oRow);
							break;
						case 6:
							SetCellColor(sVal, ref oDeltas.dAskPrice, oCell, oRow);
							break;
						case 7:
							SetCellColor(sVal, ref oDeltas.iAskSize, oCell, oRow);
							break;
						case 9:
						case 14:
						case 15:
						case 61:
						case 100:
							if (bChangeExists)
							{
								SetCellColorNC(oDeltas, oRow, iCol);
							}
							break;
						case 62:
							Color oCol = GetMarketModeColor(oMktData.Get(62));
							if (oCell.ForeColor != oCol)
							{
								oCell.ForeColor = oCol;
							}
							break;
						default:
							break;
					}
					sChange = GetColumnData(sToken, oMktData, iFid);
					// Value is only assigned when the formatted text changed, which avoids
					// needless writes to the grid.
					if(sChange!= (string)oCell.Value)
                    {
						oCell.Value = sChange;
                    }
				}
				oRow.Tag = sToken;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		enum LastLoc { None, Top, Bottom, Full };

		public static void SetCellColor(string sValue, ref int? iPrevValue, Cell oCell, CellRow oRow)
		{
			try
			{
				MarketPrice oPrice;
				int iCurValue;
				// Text that does not parse leaves both the stored previous value and the cell
				// unchanged.
				if (int.TryParse(sValue, out iCurValue))
				{
					// When iPrevValue is null, both < and > are false, so the first parsed value
					// goes to the static branch and becomes the baseline. For example, with
					// previous 100 and current 98, the cell turns LowColorMQ and 98 is stored.
					if (iCurValue < iPrevValue)
					{
						iPrevValue = iCurValue;
						oPrice = MarketPrice.Low;
						// The colour and the MarketPrice tag are written together and only on
						// change, so the Tag describes the colour currently shown.
						if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.LowColorMQ)
						{
							oCell.ForeColor = AppMain.PUB_oGlobalOptions.LowColorMQ;
							oCell.Tag = oPrice;
						}
					}
					else if (iCurValue > iPrevValue)
					{
						iPrevValue = iCurValue;
						oPrice = MarketPrice.High;
						if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.HighColorMQ)
						{
							oCell.ForeColor = AppMain.PUB_oGlobalOptions.HighColorMQ;
							oCell.Tag = oPrice;
						}
					}
					else
					{
						iPrevValue = iCurValue;
						// ResetForeColor makes the cell use the row's colour again; it is skipped
						// when the cell already shows that colour.
						if (oCell.ForeColor != oRow.ForeColor)
						{
							oCell.ResetForeColor();
							oCell.Tag = MarketPrice.Static;
						}
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		public static void SetCellColor(string sValue, ref double? dPrevValue, Cell oCell, CellRow oRow)
		{
			try
			{
				MarketPrice oPrice;
				double dCurValue;
				if (double.TryParse(sValue, out dCurValue))
				{
					// Same logic as the int overload. A null previous value sets the baseline
					// through the static branch.
					if (dCurValue < dPrevValue)
					{
						dPrevValue = dCurValue;
						oPrice = MarketPrice.Low;
						if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.LowColorMQ)
						{
							oCell.ForeColor = AppMain.PUB_oGlobalOptions.LowColorMQ;
							oCell.Tag = oPrice;
						}
					}
					else if (dCurValue > dPrevValue)
					{
						dPrevValue = dCurValue;
						oPrice = MarketPrice.High;
						if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.HighColorMQ)
						{
							oCell.ForeColor = AppMain.PUB_oGlobalOptions.HighColorMQ;
							oCell.Tag = oPrice;
						}
					}
					else
					{
						dPrevValue = dCurValue;
						if (oCell.ForeColor != oRow.ForeColor)
						{
							oCell.ResetForeColor();
							oCell.Tag = MarketPrice.Static;
						}
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		public static void SetCellColorNC(Deltas oDeltas, CellRow oRow, int iIndex)
		{
			try
			{
				// A negative column index is ignored, so callers can pass a "not found" index.
				if (iIndex < 0)
				{
					return;
				}
				Cell oCell = oRow.Cells[iIndex];
				// Only a leading '-' counts as negative; any other character, including the
				// default char, gives the positive colour. Unlike the other overloads, the colour
				// is written every time.
				if (oDeltas.cLastNetChange == '-')
				{
					oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColorMQ;
					oCell.Tag = MarketPrice.NetChangeDown;
				}
				else
				{
					oCell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColorMQ;
					oCell.Tag = MarketPrice.NetChangeUp;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		public static void SetCellColor(string sValue, ref string sPrevValue, Cell oCell, CellRow oRow)
		{
			try
			{
				// An unchanged tick string returns before anything is touched. A change is stored
				// first, so the next call compares against it.
				if (sValue == sPrevValue)
				{
					return;
				}
				sPrevValue = sValue;
				// A null or empty tick counts as positive. For example "-2" gives
				// TickNegativeColorMQ and TickDown.
				if (!string.IsNullOrEmpty(sValue) && sValue[0] == '-')
				{
					if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.TickNegativeColorMQ)
					{
						oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickNegativeColorMQ;
						oCell.Tag = MarketPrice.TickDown;
					}
				}
				else
				{
					if (oCell.ForeColor != AppMain.PUB_oGlobalOptions.TickPositiveColorMQ)
					{
						oCell.ForeColor = AppMain.PUB_oGlobalOptions.TickPositiveColorMQ;
						oCell.Tag = MarketPrice.TickUp;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            return;
		}
		
		public static bool IsUpdatableField(int iPosition)
		{
			try
			{
				// Every position is reported as updatable.
				return true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		public void SetCellColor(string sField, Cell oCell, CellRow oRow)
		{
			try
			{
					// The field holds a direction flag: "-1" means low, "1" means high, and any
					// other text resets the cell to the row colour.
					if (sField == "-1")
					{
						Color oCol = AppMain.PUB_oGlobalOptions.LowColorMQ;
						MarketPrice oMktPrice = MarketPrice.Low;

						if (oCell.ForeColor != oCol)
						{
							oCell.ForeColor = oCol;
							oCell.Tag = oMktPrice;
						}
					}
					else if (sField == "1")
					{
						Color oCol = AppMain.PUB_oGlobalOptions.HighColorMQ;
						MarketPrice oMktPrice = MarketPrice.High;

						if (oCell.ForeColor != oCol)
						{
							oCell.ForeColor = oCol;
							oCell.Tag = oMktPrice;
						}
					}
					else
					{
						if (oCell.ForeColor != oRow.ForeColor)
						{
							oCell.ResetForeColor();
							oCell.Tag = MarketPrice.Static;
						}
					}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		private static string GetColumnData(string sToken, MarketRecord oMktData, int iPosition)
		{
			try
			{
				string sField = null;
				string sValue = string.Empty;
				sField = oMktData.Get(iPosition);
				// An empty field gives string.Empty, whatever the position.
				if (!MainFrame.IsEmpty(sField))
				{
					if (IsPriceField(iPosition))
					{
						try
						{
							// Price fields are formatted by CalTick according to their position;
							// field 50 also has the text of field 51 appended. If formatting
							// throws, the raw field text is shown instead.
							switch (iPosition)
							{
								case 77:
									sValue = CalTick.GetInTickFormatOp(sToken, sField );
									break;
								case 6:
										sValue = CalTick.GetInTickFormat(sToken, true, sField);
										break;
								case 15:
									sValue = CalTick.GetInTickFormatForNetChange(sToken, sField);
									break;
								case 50:
									sValue = CalTick.GetInTickFormat(sToken, sField);
									sValue = sValue + oMktData.Get(51);
									break;
								default:
									sValue = CalTick.GetInTickFormat(sToken, sField);
									break;
							}
						}
						catch
						{
							sValue = sField;
						}
					}
					else if (IsVolumeField(iPosition))
					{
						// Volume fields are formatted by MarketDataStore, field 18 is converted by
						// AppMain.GetDateTimeFromBOE, and any other field is shown as it is.
						sValue = MarketDataStore.GetDisplayVolume(oMktData, sField, false);
					}
					else if (iPosition == 18)
					{
						sValue = AppMain.GetDateTimeFromBOE(sField);
					}
					else if (iPosition == 2)
					{
						sValue = sField;
					}
					else
					{
						sValue = sField;
					}
				}
				return sValue;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

        protected override void SbDrawItem(object oSender, System.Windows.Forms.StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
				// Only the mode panel is owner-drawn: its text is drawn in bold, coloured by the
				// mode, and shifted 4 px left and 3 px down inside the panel. All other panels use
				// the base drawing.
				if (object.ReferenceEquals(oArgs.Panel, PRI_oSbpMode))
				{
					System.Drawing.Brush oBrush = GetMarketModeBrush(oArgs.Panel.Text);
					oArgs.Graphics.DrawString(oArgs.Panel.Text,
											new Font(oArgs.Font, System.Drawing.FontStyle.Bold),
											oBrush,
											new System.Drawing.Rectangle(oArgs.Bounds.X - 4, 3,
																		oArgs.Panel.Width, oArgs.Bounds.Height - 2), PRI_oTxtFormat);
				}
				else
				{
					base.SbDrawItem(oSender, oArgs);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return;
		}

		private System.Drawing.Color GetMarketModeColor(string sText)
		{
			try
			{
				// Matching ignores case because the text is upper-cased first. A null text throws
				// here and the catch returns the same dark grey (64,64,64) that unlisted modes
				// get.
				switch (sText.ToUpper())
				{
					case "SOC":
					case "PREOPEN":
					case "PRE-OPEN":
					case "TRANSIENT":
					case "IBO":
					case "IAO":
					case "EOC":
					case "PRICE_LMIT_ENABLED":
					case "PRICE_LIMIT_ENABLED":
					case "PRECLOSE":
					case "RESTRICTED_OPEN":
					case "QSM_MODE1":
					case "QSM_MODE2":
					case "QSM_MODE3":
					case "NO CANCEL":
					case "PRICE INDICATION":
						return System.Drawing.Color.Orange;
					case "OPEN":
					case "NORMAL":
					case "LATE TRADING":
					case "EARLY TRADING":
						return System.Drawing.Color.LimeGreen;
					case "EOD":
					case "END OF DAY":
					case "CLOSED":
					case "SETTLED":
						return System.Drawing.Color.Red;
					case "FORBIDDEN":
					case "INTRRUPTED":
					case "PRE CROSS":
					case "CROSS":
					case "UNDEFINED":
					case "SUSPENDED":
					case "UNAVAILABLE":
					case "EXPIT_BLOCK_OPEN":
					case "EXPIT_EXTENDED_OPEN":
					case "HALTED":
					case "EXPIRED":
					case "UNKNOWN":
					case "INVALID":
						// The last listed group and the default both return dark grey, so any text
						// not named in the groups above is drawn grey.
						return System.Drawing.Color.FromArgb(64, 64, 64);
					default:
						return System.Drawing.Color.FromArgb(64, 64, 64);
				}
			}
			catch
			{
				return System.Drawing.Color.FromArgb(64, 64, 64);
			}
		}

		private void OnSymbolSearch(string sToken, object oContext)
		{
			try
			{
				// The pending-request flag is cleared before any early return, so a new search can
				// be sent even if this reply is dropped.
				PRI_bSymRqSent = false;
				// The reply is ignored once the grid has no handle or the form is closing, so no
				// control is touched after disposal.
				if (PRI_oGdU.IsHandleCreated == false || IsDisposed || Disposing)
				{
					return;
				}
				if (sToken == null)
				{
					return;
				}
				MarketRecord oMktData;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktData) == false)
				{
					return;
				}

				string sExpiry = oMktData.Get(1);
				string sSymbol = oMktData.Get(0);
				
				
				// The row is filled first, and the expiry (field 1), symbol (field 0) and token
				// are then passed to AddToTagList.
				PopulateRow(sToken, PRI_oRow);

				AddToTagList(sExpiry, sSymbol, sToken);

				
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

			return;
		}

		void UpdateTradeLoc()
		{
			try
			{
				// Runs only once strikes are loaded and an underlying token is set.
				if (PRI_dStrikes == null)
				{
					return;
				}

				if (PRI_dStrikes.Length == 0)
				{
					return;
				}

				if (PRI_sUnderToken == null)
				{
					return;
				}

				string sLastPrice = MainFrame.getMarketField(PRI_sUnderToken, 8);

				// The marker moves only for a non-empty value that differs from PRI_sLastPrice;
				// the value is formatted by CalTick.GetInQFormat before it is passed on.
				if ((sLastPrice.Length > 0) && (sLastPrice != PRI_sLastPrice))
				{
					SetUTradePrice(CalTick.GetInQFormat(PRI_sUnderToken, sLastPrice, ""));
				}

			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

			return;
		}

		public void UpdateUnderlying(string sKey)
		{
			try
			{
				// Keys other than the current underlying token are ignored, so notifications for
				// other instruments do not reach PRI_oRow.
				if (sKey!=PRI_sUnderToken)
				{
					return;
				}
				if (PRI_oGdU.IsHandleCreated == false)
				{
					return;
				}

				MarketRecord oMktData;
				if (AppMain.PUB_oMarketStore.Contains(sKey, out oMktData) == false)
				{
					return;
				}
				UpdateRow(PRI_sUnderToken, oMktData, PRI_oRow);

			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

			return;
		}

		private System.Drawing.Brush GetMarketModeBrush(string sText)
		{
			try
			{
				// Uses the same groups as GetMarketModeColor, with Green instead of LimeGreen and
				// Black instead of dark grey. It also lists "PRE CLOSE" and "PRE-CLOSE", which
				// fall to the default there with the same result.
				switch (sText.ToUpper())
				{
					case "SOC":
					case "PREOPEN":
					case "PRE-OPEN":
					case "TRANSIENT":
					case "IBO":
					case "IAO":
					case "EOC":
					case "PRICE_LMIT_ENABLED":
					case "PRICE_LIMIT_ENABLED":
					case "PRECLOSE":
					case "RESTRICTED_OPEN":
					case "QSM_MODE1":
					case "QSM_MODE2":
					case "QSM_MODE3":
					case "NO CANCEL":
					case "PRICE INDICATION":
						return System.Drawing.Brushes.Orange;
					case "OPEN":
					case "NORMAL":
					case "LATE TRADING":
					case "EARLY TRADING":
						return System.Drawing.Brushes.Green;
					case "EOD":
					case "END OF DAY":
					case "CLOSED":
					case "SETTLED":
						return System.Drawing.Brushes.Red;
					case "FORBIDDEN":
					case "INTRRUPTED":
					case "PRE CROSS":
					case "PRE CLOSE":
					case "PRE-CLOSE":
					case "CROSS":
					case "UNDEFINED":
					case "SUSPENDED":
					case "UNAVAILABLE":
					case "EXPIT_BLOCK_OPEN":
					case "EXPIT_EXTENDED_OPEN":
					case "HALTED":
					case "EXPIRED":
					case "UNKNOWN":
					case "INVALID":
						return System.Drawing.Brushes.Black;
					default:
						return System.Drawing.Brushes.Black;
				}
			}
			catch
			{
				return System.Drawing.Brushes.Black;
			}
		}

		protected override void OnTime(string sTime, int iLastSecond)
		{
			try
			{
				// Nothing happens before the handle exists or while the form is being disposed, so
				// the timer cannot touch controls that are gone.
				if (!this.IsHandleCreated)
				{
					return;
				}
				if (this.Disposing)
				{
					return;
				}

				base.OnTime(sTime, iLastSecond);
				
				
				// Each tick switches the mode text between visible and empty. For example, a flag
				// of true shows PRI_sMode and sets the flag to false, so the next tick blanks the
				// text.
				if (PRI_bBlink)
				{
					if (PRI_bBlinkOnOff)
					{
						PRI_oSbpMode.Text = PRI_sMode;
						PRI_oTsMode.Text = PRI_sMode;
					}
					else
					{
						PRI_oSbpMode.Text = string.Empty;
						PRI_oTsMode.Text = string.Empty;
					}
					PRI_bBlinkOnOff = !PRI_bBlinkOnOff;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void SetMarketMode()
		{
			try
			{
				string sMode = string.Empty;
				int i;
				// Finds the mode shared by every key in PRI_oModeOptions. The first non-empty mode
				// becomes the candidate, and any later key with a different mode, even an empty
				// one, clears it. For example "OPEN","OPEN" gives "OPEN", and "OPEN","HALTED"
				// gives an empty string.
				for (i = 0; i < PRI_oModeOptions.Count; i++)
				{
					if (sMode.Length == 0)
					{
						sMode = MainFrame.getMarketField(PRI_oModeOptions.GetKey(i) as string,
														  62);
					}
					else if (sMode != MainFrame.getMarketField(PRI_oModeOptions.GetKey(i) as string,
																62))
					{
						sMode = string.Empty;
						break;
					}
				}
				// An unchanged mode returns here, so a running blink is neither restarted nor
				// stopped.
				if (PRI_sMode == sMode)
				{
					return;
				}

				PRI_sMode = sMode;
				PRI_oSbpMode.Text = sMode;
				PRI_oTsMode.Text = sMode;
				PRI_oTsMode.ForeColor = GetMarketModeColorColor(sMode);
				string sModeUpper = sMode.ToUpper();
				// These four modes blink. Starting with the flag set makes the first OnTime tick
				// show the text.
				if (sModeUpper == "FORBIDDEN" ||
					sModeUpper == "INTRRUPTED" ||
					sModeUpper == "UNDEFINED" ||
					sModeUpper == "SUSPENDED")
				{
					PRI_bBlink = true;
					PRI_bBlinkOnOff = true;
				}
				else
				{
					PRI_bBlink = false;
					PRI_bBlinkOnOff = false;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oStrikePrice_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				Xceed.Grid.DataRow oRow;
				Cell oCell = oSender as Cell;
				oRow = oCell.ParentRow as Xceed.Grid.DataRow;
				// Only the row whose index equals PRI_iLastIndex gets extra painting; PRI_oLastLoc
				// chooses where.
				if (oRow.Index == PRI_iLastIndex)
				{
					System.Drawing.Drawing2D.LinearGradientBrush oBrush;
					Rectangle oRect;
					LastLoc enLoc = PRI_oLastLoc;
					switch (enLoc)
					{
						case LastLoc.Top:
							// Top and Bottom draw a one-pixel line along the top or bottom edge.
							// The horizontal bell gradient runs from the cell background at the
							// ends to PRI_oLastCol1 at the middle.
							oRect = new Rectangle(0, 0, oArgs.DisplayRectangle.Width, 1);
							oBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oRect,
																oCell.BackColor, PRI_oLastCol1,
																0f, false);
							oBrush.SetSigmaBellShape(0.5f, 1f);
							oArgs.Graphics.FillRectangle(oBrush, oRect);
							break;
						case LastLoc.Bottom:
							oRect = new Rectangle(0, oArgs.DisplayRectangle.Height-1,
													oArgs.DisplayRectangle.Width, 1);
							oBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oRect,
																oCell.BackColor, PRI_oLastCol1,
																0f, false);
							oBrush.SetSigmaBellShape(0.5f, 1f);
							oArgs.Graphics.FillRectangle(oBrush, oRect);
							break;
						case LastLoc.Full:
							oRect = oArgs.DisplayRectangle;
							oBrush = new System.Drawing.Drawing2D.LinearGradientBrush(oRect,
																oCell.BackColor, PRI_oLastCol1,
																0f, false);
							oBrush.SetSigmaBellShape(0.5f, 1f);
							oArgs.Graphics.FillRectangle(oBrush, oRect);
							// Full covers the whole cell, which hides the text, so the value is
							// drawn again on top in the cell's font and colour.
							oArgs.Graphics.DrawString(oCell.Value as string,
														oCell.Font,
														new System.Drawing.SolidBrush(oCell.ForeColor),
														oArgs.DisplayRectangle, PRI_oTxtFormat);
							break;
						default:
							break;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// Receives notifications for the underlying instrument on behalf of the parent window.
		/// </summary>
		private class UnderlyingNotifier : INotification
		{
			BinaryContracts PRI_oParent = null;
			public UnderlyingNotifier(BinaryContracts oWindow)
			{
				PRI_oParent = oWindow;
			}

			public string GetToken()
			{
				// Reads the parent's current token on each call, so a change of underlying applies
				// here without a new notifier.
				return PRI_oParent.PRI_sUnderToken;
			}

			public void OnGenNotify(NotifyMsg oMsg)
			{
				try
				{
					int iMsg = oMsg.iMessage;
					
					// Only messages 104 and 113 reach UpdateUnderlying, which itself drops keys
					// for other tokens.
					if (iMsg == 104 ||
						iMsg == 113)
					{
						PRI_oParent.UpdateUnderlying(oMsg.sKey);
					}
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
				}

				return;
			}
		}
	}
}
