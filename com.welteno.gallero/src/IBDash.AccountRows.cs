/*
 * Builds and refreshes one grid row per account from account records, keeps a summary row of
 * running totals, and rates accounts for alerts. AssignDataPos fills PRI_iCols, a table pairing
 * grid columns with account field positions and a value kind; PopulateRow, UpdateNegColor and
 * ResetNegColor all walk that table, so it must be built first. PopulateRow converts each field,
 * formats it by kind, writes only changed cells and passes numeric changes to PushAValue, which
 * applies the difference to the summary row. ProcessAccountData and UpdateLastTradeTime move onto
 * the grid's thread, filter the account, then add or update its row. ProcessAL, ProcessAB and
 * ProcessAMNew grade an account against thresholds from the global options.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using Xceed.Grid;
using Xceed.Grid.Printing;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
	public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
	{
		// Maps index positions of Data Field and Grid columns
		// { grid column, account field, 0 = amount / 1 = volume / 2 = text }
		private void AssignDataPos()
		{
			try
			{
				// PopulateRow reads the kind in the third slot: kind 0 is formatted with
				// PRI_sFMT_D and can feed the summary row, kind 1 is formatted with PRI_sFMT_W,
				// and kind 2 is written as read. Kinds 0 and 1 also get negative coloring. The
				// middle number is the position passed to AccountRecord.Get.
				PRI_iCols = new int[,] 
				{
					{PRI_oGrid.Columns.IndexOf("Account"), 24, 2},
					{PRI_oGrid.Columns.IndexOf("Account Name"), 1, 2},
					{PRI_oGrid.Columns.IndexOf("Buy Exposure"), 15, 1},
					{PRI_oGrid.Columns.IndexOf("Sell Exposure"), 16, 1},
					{PRI_oGrid.Columns.IndexOf("PNL"), 17, 0},
					{PRI_oGrid.Columns.IndexOf("Open Profit/Loss"), 25, 0},
					{PRI_oGrid.Columns.IndexOf("Open Profit/Loss Qty"), 26, 1},
					{PRI_oGrid.Columns.IndexOf("Closed Profit/Loss Qty"), 28, 1},
					{PRI_oGrid.Columns.IndexOf("Closed Profit/Loss"), 27, 0},
					{PRI_oGrid.Columns.IndexOf("%Max Allowable Loss"), 29, 0},
					{PRI_oGrid.Columns.IndexOf("Order Buy Qty"), 33, 1},
					{PRI_oGrid.Columns.IndexOf("Fill Buy Qty"), 34, 1},
					{PRI_oGrid.Columns.IndexOf("Order Sell Qty"), 31, 1},
					{PRI_oGrid.Columns.IndexOf("Fill Sell Qty"), 32, 1},
					{PRI_oGrid.Columns.IndexOf("Net Position"), 35, 1}, 
					{PRI_oGrid.Columns.IndexOf("Account Balance"), 38, 0}, 
					{PRI_oGrid.Columns.IndexOf("Cash On Hand"), 39, 0}, 
					{PRI_oGrid.Columns.IndexOf("Min Account Balance"), 36, 0}, 
					{PRI_oGrid.Columns.IndexOf("Risk Algorithm"), 41, 2}, 
					{PRI_oGrid.Columns.IndexOf("Account Currency"), 46, 2}, 
					{PRI_oGrid.Columns.IndexOf("Status"), 30, 2}, 
					{PRI_oGrid.Columns.IndexOf("Buy Limit"), 20, 1}, 
					{PRI_oGrid.Columns.IndexOf("Sell Limit"), 21, 1}, 
					{PRI_oGrid.Columns.IndexOf("Loss Limit"), 22, 1}, 
					{PRI_oGrid.Columns.IndexOf("Max Order Qty"), 23, 1}, 
					{PRI_oGrid.Columns.IndexOf("Min Margin Balance"), 44, 0}, 
					{PRI_oGrid.Columns.IndexOf("Available Margin"), 50, 0}, 
					{PRI_oGrid.Columns.IndexOf("Reserved Buying Power"), 51, 0}, 
					{PRI_oGrid.Columns.IndexOf("Used Buying Power"), 52, 0}, 
					{PRI_oGrid.Columns.IndexOf("Available Buying Power"), 53, 0}, 
					{PRI_oGrid.Columns.IndexOf("Commission Structure"), 54, 2}, 
					{PRI_oGrid.Columns.IndexOf("Buying Power Multiplier"), 55, 0}, 
					{PRI_oGrid.Columns.IndexOf("Pattern Day Trader Threshold"), 56, 0}, 
					{PRI_oGrid.Columns.IndexOf("Buy Long Factor"), 57, 0}, 
					{PRI_oGrid.Columns.IndexOf("Sell Short Factor"), 58, 0}, 
					{PRI_oGrid.Columns.IndexOf("Cash On Hand (Previous EOD)"), 59, 0}, 
					{PRI_oGrid.Columns.IndexOf("IB Id"), 6, 2}, 
					{PRI_oGrid.Columns.IndexOf("Long Options Value"), 61, 0}, 
					{PRI_oGrid.Columns.IndexOf("Short Options Value"), 62, 0}, 
					{PRI_oGrid.Columns.IndexOf("Closed Options Value"), 63, 0}, 				
					{PRI_oGrid.Columns.IndexOf("Reserved Cash for Options"), 65, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate"), 66, 0}, 
					{PRI_oGrid.Columns.IndexOf("Total Commission"), 67, 0}, 
					{PRI_oGrid.Columns.IndexOf("Equity Option Commission Structure"), 68, 2}, 
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value"), 69, 0}, 
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value (Trader)"), 135, 0}, 
					{PRI_oGrid.Columns.IndexOf("Cumulative Position Limit"), 64, 0}, 
					{PRI_oGrid.Columns.IndexOf("Total Exposure"), 155, 0}, 
					
					{PRI_oGrid.Columns.IndexOf("Margin Percentage"), 70, 0}, 
					{PRI_oGrid.Columns.IndexOf("Default Commission"), 71, 0}, 			
					{PRI_oGrid.Columns.IndexOf("Min Margin Rate"), 72, 0}, 					
					{PRI_oGrid.Columns.IndexOf("Min Spread Margin"), 73, 0}, 	
					{PRI_oGrid.Columns.IndexOf("Reserved Margin"), 74, 0}, 			
					{PRI_oGrid.Columns.IndexOf("Spread Margin Percentage"), 78, 0}, 

					
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Criteria"), 75, 2}, 
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold"), 76, 0}, 					
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Max Min Account Balance"), 77, 0}, 
					{PRI_oGrid.Columns.IndexOf("Disable On Auto Liquidate"), 96, 2}, 										
					{PRI_oGrid.Columns.IndexOf("Option Margin Percentage"), 89, 0}, 					
					{PRI_oGrid.Columns.IndexOf("Overnight Margin Percentage"), 97, 0}, 
					{PRI_oGrid.Columns.IndexOf("Overnight Option Margin Percentage"), 99, 0}, 
					{PRI_oGrid.Columns.IndexOf("Overnight Spread Margin Percentage"), 98, 0},

					{PRI_oGrid.Columns.IndexOf("Quantity Limits for SMAC"), 104, 2}, 
					{PRI_oGrid.Columns.IndexOf("Restrict Products for SMAC"), 110, 2},
					{PRI_oGrid.Columns.IndexOf("Liquidating Only"), 111, 2}, 
					{PRI_oGrid.Columns.IndexOf("Liquidating Only (IB Admin)"), 142, 2}, 
					{PRI_oGrid.Columns.IndexOf("Liquidating Only (Trader)"), 143, 2}, 
					
					{PRI_oGrid.Columns.IndexOf("Last Trade Time"), 112, 2}, 

					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Peak Balance"), 113, 0}, 
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Peak Balance Time"), 114, 2}, 

					{PRI_oGrid.Columns.IndexOf("Use Min Account Balance"), 115, 2}, 
					{PRI_oGrid.Columns.IndexOf("Use Account Loss Limit"), 116, 2}, 
					{PRI_oGrid.Columns.IndexOf("Use Product Loss Limit"), 117, 2}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Master Balance"), 118, 0}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Master Account"), 119, 2}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Balance Percentage"), 120, 0}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Balance Ceiling"), 121, 0}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Shared Balance"), 122, 0}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Cash Lent"), 123, 0}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Cash Borrowed"), 124, 0}, 
					{PRI_oGrid.Columns.IndexOf("Master/Client Credit Available"), 125, 0}, 
					
					{PRI_oGrid.Columns.IndexOf("Day P&L"), 126, 0}, 
					{PRI_oGrid.Columns.IndexOf("Day P&L Offset"), 127, 0}, 
					{PRI_oGrid.Columns.IndexOf("Day Open P&L"), 128, 0}, 
					{PRI_oGrid.Columns.IndexOf("Day Closed P&L"), 129, 0}, 
					{PRI_oGrid.Columns.IndexOf("Day Closed P&L Offset"), 133, 0}, 
					{PRI_oGrid.Columns.IndexOf("Overnight Margin"), 130, 0}, 
					{PRI_oGrid.Columns.IndexOf("Overnight Margin Available"), 131, 0}, 
					{PRI_oGrid.Columns.IndexOf("Equity to Margin %"), 134, 0},
					
					{PRI_oGrid.Columns.IndexOf("TBill Balance"), 144, 0}, 
					{PRI_oGrid.Columns.IndexOf("TBill Haircut Percentage"), 145, 0}, 
					{PRI_oGrid.Columns.IndexOf("Overnight TBill Haircut Percentage"), 146, 0}, 

					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Trigger Status"), 149, 0}, 
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Trigger Time"), 150, 0}, 
					
					{PRI_oGrid.Columns.IndexOf("Account Expiry Limit (dd:hh:mm:ss)"), 154, 0},
                    {PRI_oGrid.Columns.IndexOf("Current Total Exposure"), 156, 0}, 

					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value (IB Admin)"), 157, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate EOD Threshold Value (FCM Admin)"), 158, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate EOD Threshold Value (IB Admin)"), 159, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate EOD Threshold Value (Trader)"), 160, 0},
                    {PRI_oGrid.Columns.IndexOf("Adjusted Cash for Options"), 161, 0},
                    {PRI_oGrid.Columns.IndexOf("Available Cash for Options"), 162, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Downside Remaining"), 163, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Upside Remaining"), 164, 0},
                    {PRI_oGrid.Columns.IndexOf("Auto Liquidate Soft Loss Limit Balance (FCM Admin)"), 171, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Soft Loss Limit Balance (IB Admin)"), 172, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate Soft Loss Limit Balance (Trader)"), 173, 0},
					{PRI_oGrid.Columns.IndexOf("Auto Liquidate EOD Peak Account Balance"), 174, 0}
				};

			}
			catch (Exception e)
			{
				// The array is assigned only after the whole initializer has run, so a failure
				// leaves PRI_iCols as it was before this call.
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}


		/// <summary>
		/// Only the listed positions count as volume. Fields 22 and 28 are kind 1 in the column
		/// table but are not listed here, so PopulateRow reads them with Get instead of
		/// GetDisplayVolume. Any other position returns false.
		/// </summary>
		private static bool IsVolumeField(int iPosition) 
		{
			try
			{
				switch (iPosition)
				{
					case 15:
					case 16:
					case 20:
					case 21:
					case 23:
					case 26:
					case 31:
					case 32:
					case 33:
					case 34:
					case 35:
						return true;

					default :
						return false;
				}
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return false;
			}
		}

		/// <summary>
		/// Returns false when the key is not in the position store. Otherwise field 2 of the
		/// position record decides the result through EntitlementInfo.ValidateExchange. An
		/// exception also returns false.
		/// </summary>
		private bool ValidatePosition(String sKey)
		{
			try
			{
				PositionRecord oPos;
				if (!AppMain.PUB_oPositionStore.Contains(sKey, out oPos))
					return false;

				return EntitlementInfo.ValidateExchange(oPos.Get(2));
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);			
				return false;
			}
		}

		/// <summary>
		/// Turns the lowercase status text into title case. Any other value, such as an unlisted
		/// status or null, is returned unchanged.
		/// </summary>
		private string GetAccStatusDisplay(string sValue)
		{
			try
			{
				switch (sValue)
				{
					case "active":
						return "Active";

					case "inactive":
						return "Inactive";

					case "admin only":
						return "Admin Only";

					case "done for day":
						return "Done For Day";

					default:
						return sValue;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return sValue;
			}
		}

		/// <summary>
		/// Walks every mapped column once and builds a display string for each account field. Cells
		/// whose text has not changed are left alone, so neither the summary row nor the colors are
		/// touched for them. Alerts are refreshed after all cells are done.
		/// </summary>
		private void PopulateRow(string sAccKey, Xceed.Grid.CellRow oRow, AccountRecord oAcc,bool bNew=false)
		{
			try
			{
				int iFVal;
				string sFData, sVal;

				Xceed.Grid.Cell oCell;
				
				double dTemp;
				for(int i=0; i<PRI_iCols.GetLength(0); i++)
				{
					oCell = oRow.Cells[PRI_iCols[i, 0]];
					iFVal = PRI_iCols[i, 1];

					//volume always integer for now
					if(IsVolumeField(iFVal))
					{
                        // Volume fields get their display text from
                        // AccountsStore.GetDisplayVolume, which is given both the record and the
                        // raw value.
                        sVal = AccountsStore.GetDisplayVolume(oAcc, oAcc.Get(iFVal));
					}
					else
					{
						switch (iFVal)
						{
							// PNL (17) and Open Profit/Loss (25) are blanked only when the account
							// has exactly one key in PUB_oAtleastOne and that position fails
							// ValidatePosition. With zero keys or several keys, the raw value is
							// shown.
							case 17:
							case 25:
							{
                                if (oAcc.PUB_oAtleastOne.Count == 1)
								{
									if (ValidatePosition(oAcc.PUB_oAtleastOne.Keys[0]))
										sVal = oAcc.Get(iFVal);
									else
										sVal = string.Empty;
								}
								else
									sVal = oAcc.Get(iFVal);
								break;
							}
							case 30:
							{
								sVal = GetAccStatusDisplay(oAcc.Get(iFVal));
								break;
							}
							// These fields hold "enabled" or "disabled" and are shown through the
							// ENABLED and DISABLED constants. Any other text passes through.
							case 66:
							case 96:
							case 104:
							case 110:
							case 111:
							case 142:
							case 143:
							case 115:
							case 116:
							case 117:
							{
								sFData = oAcc.Get(iFVal);
								switch (sFData)
								{
									case "enabled":
										sVal = ENABLED;
										break;

									case "disabled":
										sVal = DISABLED;
										break;

									default :
										sVal = sFData;
										break;
								}
								
								break;
							}
							default:
								sVal = oAcc.Get(iFVal);
								break;
						}
					}


					// For kind 0 with a format set, the value is parsed with the invariant
					// culture. With a format of "0.00", for example, "-1234.5" becomes "-1234.50".
					// Such a value takes the numeric path below and skips the generic write.
					switch(PRI_iCols[i,2])
					{
						case 0:
							if(PRI_sFMT_D!=null && double.TryParse(sVal, NumberStyles.Number, CultureInfo.InvariantCulture, out dTemp))
							{
								sVal=dTemp.ToString(PRI_sFMT_D);
								// An unchanged formatted value ends the work for this column, so
								// its summary contribution is not pushed a second time.
								if((string)oCell.Value==sVal) continue;
								if(PRI_bSummary && oCell.Tag!=null)
								{
									// Only cells that carry a TagValue take part in the summary.
									// The double is pushed so that the summary row moves by the
									// change since the last push.
									PushAValue(oCell.Tag as TagValue, PRI_iCols[i, 0], dTemp);
								}

								oCell.Value = sVal;
								if(PRI_bNegColor) ApplyNegCellColor(oCell, sVal);
								continue;
							}
							// When there is no D format or the text does not parse, the value
							// falls through to the generic string write below.
							break;
						case 1:
							if(PRI_sFMT_W!=null && double.TryParse(sVal, NumberStyles.Number, CultureInfo.InvariantCulture, out dTemp))
								sVal=dTemp.ToString(PRI_sFMT_W);
							break;
					}
					// Generic path for text, volume, unparsed amounts and kind-1 values formatted
					// with W.
					if((string)oCell.Value!=sVal)
					{
						// The string overload is used only when no D format is set, because with a
						// format any parsed amount has already been pushed above. That overload
						// ignores text that does not parse.
						if(PRI_bSummary && PRI_sFMT_D==null && oCell.Tag!=null)
						{
							PushAValue(oCell.Tag as TagValue, PRI_iCols[i, 0], sVal);
						}
						oCell.Value = sVal;
						if(PRI_bNegColor)
						{
							switch(PRI_iCols[i,2])
							{
								case 0:
								case 1:
									ApplyNegCellColor(oCell, sVal);
									break;
							}
						}
					}
				}

				// doPopulateAlerts receives the row and record after every cell has been written.
				doPopulateAlerts(oRow, sAccKey, oAcc);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		// Applies negative color change to cell
		private void ApplyNegCellColor(Xceed.Grid.Cell oCell, string sValue)
		{
			try
			{
                // A leading '-' in the displayed text marks the value as negative. Color is
                // assigned only when it differs, to avoid needless repaints.
                if (!string.IsNullOrEmpty(sValue) && sValue[0] == '-')
                {
                    if (oCell.ForeColor != PRI_oNegColor)
                        oCell.ForeColor = PRI_oNegColor;
                }
                else
                {
                    // Non-negative cells drop their own color and return to the row's color.
                    if (oCell.ForeColor != oCell.ParentRow.ForeColor)
                        oCell.ResetForeColor();
                }
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Reapplies negative coloring to every kind 0 and kind 1 cell of a row, using the text
		/// already in the cell. Text columns are skipped.
		/// </summary>
		private void UpdateNegColor(Xceed.Grid.CellRow oRow)
		{
			try
			{
				Xceed.Grid.Cell oCell;
				int iLength;

				iLength = PRI_iCols.GetLength(0);
				for(int i=0; i<iLength; i++)
				{
					oCell = oRow.Cells[PRI_iCols[i, 0]];

					switch(PRI_iCols[i,2])
					{
						case 0:
						case 1:
							ApplyNegCellColor(oCell, oCell.Value as string);
							break;

					}
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Clears the cell-level fore color on every kind 0 and kind 1 cell, whatever its value.
		/// </summary>
		private void ResetNegColor(Xceed.Grid.CellRow oRow)
		{
			try
			{
				Xceed.Grid.Cell oCell;
				int iLength;

				iLength = PRI_iCols.GetLength(0);
				for(int i=0; i<iLength; i++)
				{
					oCell = oRow.Cells[PRI_iCols[i, 0]];

					switch(PRI_iCols[i,2])
					{
						case 0:
						case 1:
							oCell.ResetForeColor();
							break;
					}
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Matches grid column captions, not field positions. Only these captions return true; all
		/// other captions, and any exception, give false.
		/// </summary>
		public bool IsSummableField(string sField)
		{
			try
			{
				switch(sField)
				{
					case "Open Profit/Loss":
					case "Closed Profit/Loss":
					case "PNL":
					case "Account Balance":
					case "Cash On Hand":
					case "Cash On Hand (Previous EOD)":
					case "%Max Allowable Loss":
					case "Available Margin":
					case "Reserved Margin":
					case "Total Commission":
					case "Day P&L":
					case "Day P&L Offset":
					case "Day Open P&L":
					case "Day Closed P&L":
					case "Day Closed P&L Offset":
					case "Overnight Margin":
					case "Overnight Margin Available":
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

		/// <summary>
		/// Empty text or text that does not parse is ignored. Otherwise this behaves like the
		/// double overload below.
		/// </summary>
		private void PushAValue(TagValue oTag, int iIndex, string sVal, bool bNew=false)
		{
			try
			{
				if(string.IsNullOrEmpty(sVal)) return;
				double dVal;
				if(double.TryParse(sVal, NumberStyles.Number, CultureInfo.InvariantCulture, out dVal))
				{
					STagValue oSTag;

					// The summary cell in the same column keeps the running total in an STagValue,
					// which is created on first use.
					Cell oCell = PRI_oSRow.Cells[iIndex];
					if(oCell.Tag==null)
					{
						oSTag = new STagValue();
						oCell.Tag = oSTag;
					}
					else
					{
						oSTag = oCell.Tag as STagValue;
					}
					// The row cell's TagValue remembers the last value it contributed. For
					// example, with a total of 500 and a previous value of 100, a new value of 130
					// adds 30 to give 530. With bNew set, the whole value is added.
					if(!bNew)
					{
						oSTag.dValue += dVal - oTag.dValue;
					}
					else
					{
						oSTag.dValue += dVal;
					}
					// The new value is stored so that the next update subtracts it rather than the
					// older one.
					oTag.dValue = dVal;
					string newVal;
					// With no D format the total is shown with two decimals.
					if(PRI_sFMT_D==null) 
						newVal = oSTag.dValue.ToString("0.00");
					else 
						newVal = oSTag.dValue.ToString(PRI_sFMT_D);
					oCell.Value = newVal;
					if(PRI_bNegColor) ApplyNegCellColor(oCell, newVal);
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Same delta rule as the string overload: the total gains dVal minus the last value
		/// remembered in oTag, or the whole dVal when bNew is set. The total is then formatted and
		/// colored.
		/// </summary>
		private void PushAValue(TagValue oTag, int iIndex, double dVal, bool bNew=false)
		{
			try
			{
				STagValue oSTag;

				Cell oCell = PRI_oSRow.Cells[iIndex];
				if(oCell.Tag==null)
				{
					oSTag = new STagValue();
					oCell.Tag = oSTag;
				}
				else
				{
					oSTag = oCell.Tag as STagValue;
				}
				if(!bNew)
				{
					oSTag.dValue += dVal - oTag.dValue;
				}
				else
				{
					oSTag.dValue += dVal;
				}
				oTag.dValue = dVal;
				string newVal;
				if(PRI_sFMT_D==null) 
					newVal = oSTag.dValue.ToString("0.00");
				else 
					newVal = oSTag.dValue.ToString(PRI_sFMT_D);
				oCell.Value = newVal;
				if(PRI_bNegColor) ApplyNegCellColor(oCell, newVal);
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void ProcessAccountData(string sAccKey)
		{
			try
			{
				// Invoke runs this same method again, synchronously, on the grid's thread with the
				// same key. The call on the original thread then returns.
				if (PRI_oGrid.InvokeRequired)
				{
					PRI_oGrid.Invoke(new FunctionWrapSArg (ProcessAccountData), sAccKey);
					return;
				}

				// Without a window handle the grid cannot be updated yet, so the update is
				// dropped.
				if (!PRI_oGrid.IsHandleCreated)
					return;

				// Need to check for Real-Time... If not relevant, then do not display
				if (PRI_bRMSActive)
					if (!AppMain.PUB_oAccountStore.IsRMSActive(sAccKey))
						return;
						
				// Skip inactive accounts
				if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts() && AppMain.PUB_oAccountStore.IsInactive(sAccKey))
					return;

				// Skip accounts that do not pass the filter
				if (!AppMain.PUB_oAccountStore.Qualify(sAccKey, PRI_oFilter, PRI_oFilterKw))
					return;

				Xceed.Grid.DataRow oRow;
				// PRI_oTagList maps account keys to their grid rows. An unknown key is handed to
				// AddNewAccount instead of being populated here.
				if (!PRI_oTagList.TryGetValue(sAccKey, out oRow))
				{
					AddNewAccount(sAccKey);
				}
				else
				{
					// Ok Update all RMS fields here
					AccountRecord oAcc;
					
					// The bool result of Contains is not checked.
					AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
					PopulateRow(sAccKey, oRow, oAcc);
				}
				// Called after both the add path and the update path.
				HandleBringIntoView();
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		// Just so you don't go thrugh entire row..
		private void UpdateLastTradeTime(string sAccKey)
		{
			// Uses the same thread hop and filters as ProcessAccountData, but rewrites only the
			// Last Trade Time cell.
			try
			{
				if (PRI_oGrid.InvokeRequired)
				{
					PRI_oGrid.Invoke(new FunctionWrapSArg (UpdateLastTradeTime), sAccKey);
					return;
				}

				if (!PRI_oGrid.IsHandleCreated)
					return;

				// Need to check for Real-Time... If not relevant, then do not display
				if (PRI_bRMSActive)
					if (!AppMain.PUB_oAccountStore.IsRMSActive(sAccKey))
						return;
						
				// Skip inactive accounts
				if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts() && AppMain.PUB_oAccountStore.IsInactive(sAccKey))
					return;

				// Skip accounts that do not pass the filter
				if (!AppMain.PUB_oAccountStore.Qualify(sAccKey, PRI_oFilter, PRI_oFilterKw))
					return;

				Xceed.Grid.DataRow oRow;
				AccountRecord oAcc;
				// Nothing happens unless both the row and the account record exist, so this method
				// never adds a row.
				if (PRI_oTagList.TryGetValue(sAccKey, out oRow) && AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc))
				{
					PopulateCell(oAcc, oRow, "Last Trade Time");
				}
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// The column's Tag must hold the account field position as a boxed int; otherwise nothing
		/// is written. The raw value is written with no formatting, summary update or coloring.
		/// </summary>
		private void PopulateCell(AccountRecord oAcc, CellRow oRow, string sField)
		{
			try
			{
				object oValue;

				oValue = PRI_oGrid.Columns[sField].Tag;
				if (oValue is int)
				{
					int iAIdx = (int) oValue;
					oRow.Cells[sField].Value = oAcc.Get(iAIdx);
				}
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        // Summary fields
        private static void ProcessCellValue(Cell oCell, String sValue)
		{
			try
			{
				double dValue = 0.0;

				dValue = (double) oCell.Tag;

				if (sValue.Length > 0)
					dValue = dValue + System.Convert.ToDouble(sValue);

				oCell.Tag = dValue;

				// The cast truncates toward zero, so a total of 12.7 shows as "12" and -3.9 shows
				// as "-3".
				oCell.Value = ((Int32) dValue).ToString();
			}
			catch (Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Grades loss using field 17 (PNL), field 29 and the quantity in field 26. Only a negative
		/// PNL can raise an alert. The result is also stored in PUB_oAlertAL and returned.
		/// </summary>
		public static RMSAlertType ProcessAL(AccountRecord oAcc, ref bool bNewRY)
		{
			try
			{
				string sVal;
				double dVal;
				double d;
				int iPend = -1;
				sVal = oAcc.Get(17);
				string ssVal = oAcc.Get(29);
				string sOrd = oAcc.Get(26);
				// A blank PNL or a blank field 29 counts as Green.
				if(sVal.Length==0 || ssVal.Length==0)
				{
					oAcc.PUB_oAlertAL = RMSAlertType.Green;
					return oAcc.PUB_oAlertAL;
				}
				dVal = MainFrame.GetParsedDouble(sVal);

				// d is field 29 with its sign flipped. For example, a value of 85 gives d = -85,
				// which is below a HighLossTo of -80.
				d = - MainFrame.GetParsedDouble(ssVal);

				if(dVal<0)
				{
					if(d<AppMain.PUB_oGlobalOptions.HighLossTo)
					{
						// A non-zero quantity in field 26 makes the alert Red or Yellow; zero
						// makes it Gray. bNewRY is only ever set to true here, never cleared, so
						// the caller must start it as false.
						iPend=(int)MainFrame.GetParsedDouble(sOrd);
						if(iPend !=0)
						{
							oAcc.PUB_oAlertAL = RMSAlertType.Red;
							bNewRY = true;
						}
						else
							oAcc.PUB_oAlertAL = RMSAlertType.Gray;
					}	
					else if(d<AppMain.PUB_oGlobalOptions.ModerateTo)
					{
						//another duplicate, only call it once
						if(iPend==-1) iPend=(int)MainFrame.GetParsedDouble(sOrd);
						// Reached only when d is at least HighLossTo and below ModerateTo.
						if(iPend !=0)
						{
							oAcc.PUB_oAlertAL = RMSAlertType.Yellow;
							bNewRY = true;
						}
						else
							oAcc.PUB_oAlertAL = RMSAlertType.Gray;
					}
					else
						oAcc.PUB_oAlertAL = RMSAlertType.Green;
				}
				else
					oAcc.PUB_oAlertAL = RMSAlertType.Green;

				return oAcc.PUB_oAlertAL;

			}
			catch (Exception e)
			{
				// After an exception, the alert already stored on the record is returned.
				AppMain.PUB_oCommonFuns.addToLog(e);
				return oAcc.PUB_oAlertAL;
			}
		}
		/// <summary>
		/// Grades Account Balance (field 38) against HighLossToAB and ModerateToAB, using the field
		/// 26 quantity to choose between Red or Yellow and Gray. A blank balance is Green.
		/// </summary>
		public static RMSAlertType ProcessAB(AccountRecord oAcc, ref bool bNewRY)
		{
			try
			{
				string sVal;
				double dVal;
				int iPend=-1;
				sVal = oAcc.Get(38);
				string sOrd = oAcc.Get(26);
				if(sVal.Length==0)
				{
					oAcc.PUB_oAlertAB = RMSAlertType.Green;
					return oAcc.PUB_oAlertAB;
				}

				dVal = MainFrame.GetParsedDouble(sVal);

				// The balance is compared with no sign condition, so a positive balance below the
				// threshold still raises an alert.
				if(dVal<AppMain.PUB_oGlobalOptions.HighLossToAB)
				{
					iPend=(int)MainFrame.GetParsedDouble(sOrd);
					if(iPend !=0)
					{
						oAcc.PUB_oAlertAB = RMSAlertType.Red;
						bNewRY = true;
					}
					else
						oAcc.PUB_oAlertAB = RMSAlertType.Gray;
				}	
				else if(dVal<AppMain.PUB_oGlobalOptions.ModerateToAB)
				{
					if(iPend==-1) iPend=(int)MainFrame.GetParsedDouble(sOrd);
					if(iPend !=0)
					{
						oAcc.PUB_oAlertAB = RMSAlertType.Yellow;
						bNewRY = true;
					}
					else
						oAcc.PUB_oAlertAB = RMSAlertType.Gray;
				}
				else
					oAcc.PUB_oAlertAB = RMSAlertType.Green;

				return oAcc.PUB_oAlertAB;

			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return oAcc.PUB_oAlertAB;
			}

		}
		/// <summary>
		/// Uses the same banding as ProcessAB, applied to Available Margin (field 50) with the AM
		/// thresholds. The result is stored in PUB_oAlertAM.
		/// </summary>
		public static RMSAlertType ProcessAMNew(AccountRecord oAcc, ref bool bNewRY)
		{
			try
			{
				string sVal;
				double dVal;
				int iPend=-1;
				sVal = oAcc.Get(50);
				string sOrd = oAcc.Get(26);
				if(sVal.Length==0)
				{
					oAcc.PUB_oAlertAM = RMSAlertType.Green;
					return oAcc.PUB_oAlertAM;
				}

				dVal = MainFrame.GetParsedDouble(sVal);

				if(dVal<AppMain.PUB_oGlobalOptions.HighLossToAM)
				{
					iPend=(int)MainFrame.GetParsedDouble(sOrd);
					if(iPend !=0)
					{
						oAcc.PUB_oAlertAM = RMSAlertType.Red;
						bNewRY = true;
					}
					else
						oAcc.PUB_oAlertAM = RMSAlertType.Gray;
				}	
				else if(dVal<AppMain.PUB_oGlobalOptions.ModerateToAM)
				{
					if(iPend==-1) iPend=(int)MainFrame.GetParsedDouble(sOrd);
					if(iPend !=0)
					{
						oAcc.PUB_oAlertAM = RMSAlertType.Yellow;
						bNewRY = true;
					}
					else
						oAcc.PUB_oAlertAM = RMSAlertType.Gray;
				}
				else
					oAcc.PUB_oAlertAM = RMSAlertType.Green;

				return oAcc.PUB_oAlertAM;

			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return oAcc.PUB_oAlertAM;
			}
		}
	}
}
