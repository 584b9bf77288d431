/*
 * Decides which cells of the product grid can be edited, and which columns are shown, from the
 * risk algorithm, the selected tab, the trader flag and the account's product loss limit setting.
 * ApplyProductPrivilege first opens every product cell and then locks cells for the current
 * algorithm. For the margin algorithms it passes each row to ApplyMarginRO, which locks or unlocks
 * each margin rate depending on whether its matching percentage is filled.
 * ApplyProductPrivilegeTrader is a separate pass that locks nearly every product cell and can hide
 * the locked columns. All three methods log any exception instead of throwing it.
 */
using Xceed.Grid;
using Xceed.Utils.Collections;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero
{
	public partial class EditRiskParam : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		/// <summary>
		/// bDisableAll also locks the no-trading time cells that would otherwise stay editable, and
		/// bHideDisabled hides the column of each locked cell. Hiding works on the whole column, so
		/// a column hidden while handling one row is hidden for every row.
		/// </summary>
		private void ApplyProductPrivilegeTrader(bool bDisableAll = false, bool bHideDisabled = false)
		{
			try
			{
				CellRow cellRow;
				Xceed.Grid.Cell cell;
				int index1;
				int index2;
				for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
				{
					cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
					cellRow.BackColor = AppMain.PUB_oGlobalOptions.ProductColor;
					// The loop starts at 1, so the first cell of each row is never changed here.
					for (index2 = 1; index2 < cellRow.Cells.Count; ++index2)
					{
						cell = cellRow.Cells[index2];
						switch (cell.FieldName)
						{
							case "No Trading From (HH:mm:ss)":
							case "No Trading To (HH:mm:ss)":
								// On the IB admin tab the no-trading times are always locked here;
								// on any other tab they follow bDisableAll below.
								if(PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
								{
									cell.ReadOnly = true;
									cell.ResetBackColor();
									if (!bHideDisabled)
										continue;
									cell.ParentColumn.Visible = false;
									continue;
								}
								// This break, unlike the continue statements, falls through to the
								// shared bDisableAll handling after the switch, and only the
								// no-trading time cells outside the IB admin tab reach it.
								break; 
							// The auto-liquidate column is never hidden here, even when
							// bHideDisabled is set; with bDisableAll it is only made read-only.
							case "Auto Liquidate Time (HH:mm:ss)":
								if (!bDisableAll)
								{
									cell.ReadOnly = false;
									cell.ParentColumn.Visible = true;
								}
								else
								{
									cell.ReadOnly = true;
								}
								continue;
							// Every other field is locked whatever the flags are, so, for example,
							// Loss Limit is never editable for a trader.
							default:
								cell.ResetBackColor();
								cell.ReadOnly = true;
								if (bHideDisabled)
								{
									cell.ParentColumn.Visible = false;
								}
								continue;
						}

						if (bDisableAll)
						{
							cell.ReadOnly = true;
							cell.ResetBackColor();
							if (!bHideDisabled)
								continue;
							cell.ParentColumn.Visible = false;
							continue;
						}
						cell.ReadOnly = false;
						cell.ParentColumn.Visible = true;
					}
					// This runs after the cell loop, so an auto-liquidate cell that was opened
					// above is passed to SetReadOnly again when PRI_bALEnabled is false.
					if (!PRI_bALEnabled)
					{
						SetReadOnly(cellRow.Cells["Auto Liquidate Time (HH:mm:ss)"]);
					}
				}
			}
			catch (System.Exception ex)
			{ 
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void ApplyProductPrivilege()
		{
			try
			{
				CellRow cellRow;
				Xceed.Grid.Cell cell;
				int index1;
				int index2;
				// bLPL stays false when the account grid has no header row. A value that is not a
				// string reads as null and does not match; the match ignores case, so "enabled"
				// also counts.
				bool bLPL = false;

				PRI_oGdProduct.ReadOnly = false;
				if (PRI_oGdAccount.HeaderRows.Count > 0)
				{
					cellRow = PRI_oGdAccount.HeaderRows[0] as CellRow;
					if (string.Compare(cellRow.Cells["Use Product Loss Limit"].Value as string, "Enabled", true) == 0)
					{
						bLPL = true;
					}
				}
				for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
				{
					cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
					cellRow.BackColor = AppMain.PUB_oGlobalOptions.ProductColor;
					// This reset pass opens and shows every cell from index 1 onward, so the
					// algorithm switch below only has to lock cells. The auto-liquidate cell keeps
					// its back color.
					for (index2 = 1; index2 < cellRow.Cells.Count; ++index2)
					{
						cell = cellRow.Cells[index2];
						cell.ReadOnly = false;
						cell.ParentColumn.Visible = true;
						if (cell.FieldName != "Auto Liquidate Time (HH:mm:ss)")
						{
							cell.ResetBackColor();
						}
					}
					if (!PRI_bALEnabled)
					{
						SetReadOnly(cellRow.Cells["Auto Liquidate Time (HH:mm:ss)"]);
					}
					// A trader on the FCM admin tab can never edit auto-liquidate, even when the
					// feature is enabled.
					if (PRI_bTrader && PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
					{
						cellRow.Cells["Auto Liquidate Time (HH:mm:ss)"].ReadOnly = true;
					}
				}

				// An algorithm that is not named in this switch leaves the reset state in place.
				// The inner loops below start at index 0, so unlike the reset pass they also reach
				// the first cell of each row.
				switch (PRI_oAlgorithm)
				{
					case RiskAlgorithm.PatternDayTrader:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							SetReadOnly(cellRow.Cells["Buy Long Margin Rate"]);
							SetReadOnly(cellRow.Cells["Sell Short Margin Rate"]);
							SetReadOnly(cellRow.Cells["Buy Margin Percentage"]);
							SetReadOnly(cellRow.Cells["Sell Margin Percentage"]);
							SetReadOnly(cellRow.Cells["Total Product Exposure"]);
						}
						break;
					case RiskAlgorithm.MaxLoss:
					case RiskAlgorithm.AccountBalance:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							SetReadOnly(cellRow.Cells["Buy Long Margin Rate"]);
							SetReadOnly(cellRow.Cells["Sell Short Margin Rate"]);
							SetReadOnly(cellRow.Cells["Buy Margin Percentage"]);
							SetReadOnly(cellRow.Cells["Sell Margin Percentage"]);
						}
						break;
					// These algorithms lock every cell except the three time fields. Loss Limit
					// also stays editable when the account uses the product loss limit.
					case RiskAlgorithm.NetOpenValue:
					case RiskAlgorithm.AllowAll:
					case RiskAlgorithm.SPAN:
					case RiskAlgorithm.SMAC:
					case RiskAlgorithm.AllowAllEquity:
					case RiskAlgorithm.AllowAllFX:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							for (index2 = 0; index2 < cellRow.Cells.Count; ++index2)
							{
								cell = cellRow.Cells[index2];
								switch(cell.FieldName)
								{
									case "No Trading From (HH:mm:ss)":
									case "No Trading To (HH:mm:ss)":
									case "Auto Liquidate Time (HH:mm:ss)":
										continue;
									case "Loss Limit":
										if (bLPL)
											continue;
										break;
								}
								SetReadOnly(cell);
							}
						}
						break;
					// AvailableMargin keeps the commission, margin rate, margin percentage and
					// time fields editable. ApplyMarginRO then runs once per row, after its cells,
					// and may lock the margin rates again.
					case RiskAlgorithm.AvailableMargin:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							for (index2 = 0; index2 < cellRow.Cells.Count; ++index2)
							{
								cell = cellRow.Cells[index2];
								switch (cell.FieldName)
								{
									case "Commission Fill Rate":
									case "Buy Long Margin Rate":
									case "Sell Short Margin Rate":
									case "Buy Margin Percentage":
									case "Sell Margin Percentage":
									case "No Trading From (HH:mm:ss)":
									case "No Trading To (HH:mm:ss)":
									case "Auto Liquidate Time (HH:mm:ss)":
										continue;
									case "Loss Limit":
										if (bLPL)
											continue;
										break;
								}
								SetReadOnly(cell);
							}
							ApplyMarginRO(cellRow);
						}
						break;
					// SMACQtyLimits keeps the quantity limits, exposure, commission and time
					// fields open and locks all margin fields.
					case RiskAlgorithm.SMACQtyLimits:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							for (index2 = 0; index2 < cellRow.Cells.Count; ++index2)
							{
								cell = cellRow.Cells[index2];
								switch (cell.FieldName)
								{
									case "No Trading From (HH:mm:ss)":
									case "No Trading To (HH:mm:ss)":
									case "Auto Liquidate Time (HH:mm:ss)":
									case "Commission Fill Rate":
									case "Buy Limit":
									case "Sell Limit":
									case "Max Order Qty":
									case "Total Product Exposure":
										continue;
									case "Loss Limit":
										if (bLPL)
											continue;
										break;
								}
								SetReadOnly(cell);
							}
						}
						break;
					// QuantityLimits keeps the same fields open as SMACQtyLimits; only the order
					// of the case labels differs.
					case RiskAlgorithm.QuantityLimits:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							for (index2 = 0; index2 < cellRow.Cells.Count; ++index2)
							{
								cell = cellRow.Cells[index2];
								switch (cell.FieldName)
								{
									case "Commission Fill Rate":
									case "Buy Limit":
									case "Sell Limit":
									case "Max Order Qty":
									case "No Trading From (HH:mm:ss)":
									case "No Trading To (HH:mm:ss)":
									case "Auto Liquidate Time (HH:mm:ss)":
									case "Total Product Exposure":
										continue;
									case "Loss Limit":
										if (bLPL)
											continue;
										break;
								}
								SetReadOnly(cell);
							}
						}
						break;
					// This case combines the margin and quantity sets above. Like AvailableMargin,
					// it then passes each row to ApplyMarginRO.
					case RiskAlgorithm.MarginAndQuantityLimits:
						for (index1 = 0; index1 < PRI_oGdProduct.HeaderRows.Count; ++index1)
						{
							cellRow = PRI_oGdProduct.HeaderRows[index1] as CellRow;
							for (index2 = 0; index2 < cellRow.Cells.Count; ++index2)
							{
								cell = cellRow.Cells[index2];
								switch (cell.FieldName)
								{
									case "Commission Fill Rate":
									case "Buy Long Margin Rate":
									case "Sell Short Margin Rate":
									case "Buy Margin Percentage":
									case "Sell Margin Percentage":
									case "Buy Limit":
									case "Sell Limit":
									case "Max Order Qty":
									case "No Trading From (HH:mm:ss)":
									case "No Trading To (HH:mm:ss)":
									case "Auto Liquidate Time (HH:mm:ss)":
									case "Total Product Exposure":
										continue;
									case "Loss Limit":
										if (bLPL)
											continue;
										break;
								}
								SetReadOnly(cell);
							}
							ApplyMarginRO(cellRow);
						}
						break;
				}
			}
			catch (System.Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// The buy and sell sides are handled on their own. For example, if Buy Margin Percentage
		/// holds "50" and Sell Margin Percentage is empty, Buy Long Margin Rate is passed to
		/// SetMarginRateAsReadOnly with true and Sell Short Margin Rate with false.
		/// </summary>
		private void ApplyMarginRO(CellRow oRow)
		{
			try
			{
				Xceed.Grid.Cell oThis;
				// A value that is not a string becomes null through the as cast before it reaches
				// MainFrame.IsEmpty.
				string sTxt = oRow.Cells["Buy Margin Percentage"].Value as string;// if buy margin is valid
				oThis = oRow.Cells["Buy Long Margin Rate"];
				if (!MainFrame.IsEmpty(sTxt))
				{
					//set buy wr margin as ReadOnly
					SetMarginRateAsReadOnly(oThis, true);
				}
				else
				{
					SetMarginRateAsReadOnly(oThis, false);
				}
				sTxt = oRow.Cells["Sell Margin Percentage"].Value as string;// if sell margin is valid
				oThis = oRow.Cells["Sell Short Margin Rate"];
				if (!MainFrame.IsEmpty(sTxt))
				{
					//set sell wr margin as ReadOnly
					SetMarginRateAsReadOnly(oThis, true);
				}
				else
				{
					SetMarginRateAsReadOnly(oThis, false);
				}
			}
			catch (System.Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
