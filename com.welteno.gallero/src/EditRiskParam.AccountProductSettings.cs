/*
 * Fills the account and product rows of the risk-parameter grids from account and position
 * records. The selected tab (FCM admin, IB admin or any other) decides which stored fields are
 * shown. Tab-dependent methods also set which cells are editable, enable or disable the admin
 * menus and show or hide the new-row line, depending on whether the user is a trader. Store
 * notifications drive the updates: code 114 inserts or updates a product row, 110 refreshes the
 * selected account, 108 updates an account and 109 adds an account to the combo. Each method
 * catches its own exceptions and logs them, so a failure leaves the grid partly updated rather
 * than propagating.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.UI;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	public partial class EditRiskParam : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		#region Class Methods

		// Applying setting of selected account and products
		#region Account Settings

		private void SetAccountAutoLiqValues_Org(CellRow oRow, AccountRecord oAcc)
		{
			// Loads the account row's auto-liquidate and no-trading values for the selected tab.
			// It then reapplies privileges, menus and read-only states for that tab, which
			// SetAccountAutoLiqValues does not do.
			try
			{
				oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;
				// The FCM admin branch reads account fields 100, 101, 66, 75–77, 96, 136, 139, 151
				// and 91. The IB admin branch and the branch for other tabs read their own
				// parallel field numbers.
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{
					if (!PRI_bTrader)
					{
						EnDisableAdminMenus(true, true);
					}
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(100));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(101));
					oRow.Cells["Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(66));
					CheckALValue(oRow, oAcc.Get(75));
					oRow.Cells["Auto Liquidate Criteria"].Value = oAcc.Get(75);
					oRow.Cells["Auto Liquidate Threshold"].Value = oAcc.Get(76);
					oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oAcc.Get(77);
					oRow.Cells["Disable On Auto Liquidate Flag"].Value = EnDisToDisplay(oAcc.Get(96));
					oRow.Cells["Ignore Open P&L When Trailing"].Value = EnDisToDisplay(oAcc.Get(136));					
					oRow.Cells["Liquidate Only On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(139));
					oRow.Cells["Lock On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(151));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(91));					
					// UpdateCertainProductFields refreshes the time columns of the product rows
					// for the same tab. It returns at once when no account is selected.
					UpdateCertainProductFields();
					ApplyAccountPrivilege();
					ApplyProductPrivilege();					
					if (PRI_bTrader)
					{
						ApplyAccountPrevilegeTrader(null, true, false);
						ApplyProductPrivilegeTrader(true, false);
					}

					// These calls run after the privilege calls, so they decide the final
					// read-only state of these six cells on the FCM tab.
					UnsetReadOnly(oRow.Cells["No Trading From (HH:mm:ss)"]);
					UnsetReadOnly(oRow.Cells["No Trading To (HH:mm:ss)"]);
					UnsetReadOnly(oRow.Cells["Disable On Auto Liquidate Flag"]);
					UnsetReadOnly(oRow.Cells["Ignore Open P&L When Trailing"]);
					UnsetReadOnly(oRow.Cells["Liquidate Only On Auto Liquidate"]);					
					UnsetReadOnly(oRow.Cells["Lock On Auto Liquidate"]);
					if (!PRI_bTrader)
					{
						ShowHideNewRow(true);
					}
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{
					// On the IB admin tab the no-trading From/To and Disable On Auto Liquidate
					// cells get no value. They are made read-only last, after HandleProductPart
					// has run.
					if (!PRI_bTrader)
					{
						EnDisableAdminMenus(true, true);
					}
					oRow.Cells["Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(105));
					CheckALValue(oRow, oAcc.Get(106));
					oRow.Cells["Auto Liquidate Criteria"].Value = oAcc.Get(106);
					oRow.Cells["Auto Liquidate Threshold"].Value = oAcc.Get(107);
					oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oAcc.Get(108);
					oRow.Cells["Ignore Open P&L When Trailing"].Value = EnDisToDisplay(oAcc.Get(137));					
					oRow.Cells["Liquidate Only On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(140));
					oRow.Cells["Lock On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(152));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(109));
					UpdateCertainProductFields();
					if (PRI_bTrader)
					{
						ApplyAccountPrevilegeTrader(null, true, false);
						ApplyProductPrivilegeTrader(true, false);
					}
					if (!PRI_bTrader)
					{
						ShowHideNewRow(true);
					}
					HandleProductPart();
					SetReadOnly(oRow.Cells["No Trading From (HH:mm:ss)"]);
					SetReadOnly(oRow.Cells["No Trading To (HH:mm:ss)"]);
					SetReadOnly(oRow.Cells["Disable On Auto Liquidate Flag"]);					
				}
				else
				{
					// For any other tab, non-traders get the admin menus disabled, and two flag
					// cells are made read-only. The no-trading cells are unlocked before
					// HandleProductPart, which then sets each header cell from IsUserRiskField for
					// non-traders.
					if (!PRI_bTrader)
					{
						EnDisableAdminMenus(false, true);
					}
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(102));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(103));
					oRow.Cells["Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(92));
					CheckALValue(oRow, oAcc.Get(93));
					oRow.Cells["Auto Liquidate Criteria"].Value = oAcc.Get(93);
					oRow.Cells["Auto Liquidate Threshold"].Value = oAcc.Get(94);
					oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oAcc.Get(95);
					oRow.Cells["Ignore Open P&L When Trailing"].Value = EnDisToDisplay(oAcc.Get(138));					
					oRow.Cells["Liquidate Only On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(141));
					oRow.Cells["Lock On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(153));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(79));
					SetReadOnly(oRow.Cells["Disable On Auto Liquidate Flag"]);					
					SetReadOnly(oRow.Cells["Ignore Open P&L When Trailing"]);					
					UpdateCertainProductFields();
					if (!PRI_bTrader)
					{
						ApplyAccountPrevilegeTrader(null, false, false);
						ApplyProductPrivilegeTrader(false, false);
					}
					UnsetReadOnly(oRow.Cells["No Trading From (HH:mm:ss)"]);
					UnsetReadOnly(oRow.Cells["No Trading To (HH:mm:ss)"]);
					HandleProductPart();
				}
			}
			catch (Exception oErr)
			{
				// An exception is logged and swallowed, so cells written before the failure keep
				// their new values.
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Performs the same tab-dependent value loading as SetAccountAutoLiqValues_Org, but leaves
		/// privileges, menus, read-only states and the Auto Liquidate Time tag untouched.
		/// SetTabChangePrivilege contains that privilege handling.
		/// </summary>
		private void SetAccountAutoLiqValues(CellRow oRow, AccountRecord oAcc)
		{
			try
			{
				// Example: on the IB admin tab the No Trading From/To and Disable On Auto
				// Liquidate cells keep whatever they held, because the IB branch writes nothing to
				// them.
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{					
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(100));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(101));
					oRow.Cells["Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(66));
					CheckALValue(oRow, oAcc.Get(75));
					oRow.Cells["Auto Liquidate Criteria"].Value = oAcc.Get(75);
					oRow.Cells["Auto Liquidate Threshold"].Value = oAcc.Get(76);
					oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oAcc.Get(77);
					oRow.Cells["Disable On Auto Liquidate Flag"].Value = EnDisToDisplay(oAcc.Get(96));
					oRow.Cells["Ignore Open P&L When Trailing"].Value = EnDisToDisplay(oAcc.Get(136));					
					oRow.Cells["Liquidate Only On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(139));
					oRow.Cells["Lock On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(151));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(91));					
					UpdateCertainProductFields();
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{					
					oRow.Cells["Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(105));
					CheckALValue(oRow, oAcc.Get(106));
					oRow.Cells["Auto Liquidate Criteria"].Value = oAcc.Get(106);
					oRow.Cells["Auto Liquidate Threshold"].Value = oAcc.Get(107);
					oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oAcc.Get(108);
					oRow.Cells["Ignore Open P&L When Trailing"].Value = EnDisToDisplay(oAcc.Get(137));					
					oRow.Cells["Liquidate Only On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(140));
					oRow.Cells["Lock On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(152));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(109));
					UpdateCertainProductFields();
				}
				else
				{					
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(102));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(103));
					oRow.Cells["Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(92));
					CheckALValue(oRow, oAcc.Get(93));
					oRow.Cells["Auto Liquidate Criteria"].Value = oAcc.Get(93);
					oRow.Cells["Auto Liquidate Threshold"].Value = oAcc.Get(94);
					oRow.Cells["Auto Liquidate Max Min Account Balance"].Value = oAcc.Get(95);
					oRow.Cells["Ignore Open P&L When Trailing"].Value = EnDisToDisplay(oAcc.Get(138));					
					oRow.Cells["Liquidate Only On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(141));
					oRow.Cells["Lock On Auto Liquidate"].Value = EnDisToDisplay(oAcc.Get(153));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oAcc.Get(79));
					UpdateCertainProductFields();
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Applies the editability, menu and new-row state for the selected tab without loading any
		/// values. It first resets the account row's Auto Liquidate Time tag to false.
		/// </summary>
		private void SetTabChangePrivilege(CellRow oRow)
		{
			try
			{
				oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{					
					ApplyAccountPrivilege();
					ApplyProductPrivilege();
					// On the FCM tab traders get the trader privilege calls with (true, false),
					// against (true, true) on the IB tab. Non-traders get the admin menus enabled
					// and the new row shown.
					if (PRI_bTrader)
					{
						ApplyAccountPrevilegeTrader(null, true, false);
						ApplyProductPrivilegeTrader(true, false);
					}
					else
					{
						EnDisableAdminMenus(true, true);
						ShowHideNewRow(true);
					}
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{
					if (PRI_bTrader)
					{					
						ApplyAccountPrevilegeTrader(null, true, true);
						ApplyProductPrivilegeTrader(true, true);
					}
					else
					{
						// For a non-trader on the IB admin tab, templates are disabled and the new
						// row is shown. HandleProductPart then recomputes the read-only cells, and
						// CheckALValue is called without arguments.
						DisableTemplates();
						ShowHideNewRow(true);						
						HandleProductPart();
						CheckALValue();
					}					
				}
				else
				{
					// On other tabs only non-traders get the menus disabled and the trader
					// privilege calls with (false, true). HandleProductPart runs for every user.
					if (!PRI_bTrader)
					{
						EnDisableAdminMenus(false, true);						
						ApplyAccountPrevilegeTrader(null, false, true);
						ApplyProductPrivilegeTrader(false, true);
					}
					HandleProductPart();
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		#endregion

		#region Product Settings

		/// <summary>
		/// Sets which header-row cells of the account and product grids are editable. Traders are
		/// sent to the trader privilege methods. For other users, every cell after the first is
		/// read-only unless IsUserRiskField accepts its field name.
		/// </summary>
		private void HandleProductPart(bool bEnableTradeFromTo=true)
		{
			try
			{
				CellRow oRow;
				if (PRI_bTrader)
				{
					ApplyAccountPrevilegeTrader(null, false, true);					
					ApplyProductPrivilegeTrader(false, true);
				}
				else
				{
					for (int iIndex = 0; iIndex < PRI_oGdAccount.HeaderRows.Count; iIndex++)
					{
						oRow = PRI_oGdAccount.HeaderRows[iIndex] as CellRow;
						// The loop starts at 1, so cell 0 of each header row is left as it is.
						for (int iCellIdx = 1; iCellIdx < oRow.Cells.Count; iCellIdx++)
						{
							if (!IsUserRiskField(oRow.Cells[iCellIdx].FieldName))
							{
								SetReadOnly(oRow.Cells[iCellIdx]);
							}
							else
							{
								UnsetReadOnly(oRow.Cells[iCellIdx]);
							}							
						}
					}
					for (int iIndex = 0; iIndex < PRI_oGdProduct.HeaderRows.Count; iIndex++)
					{
						oRow = PRI_oGdProduct.HeaderRows[iIndex] as CellRow;
						for (int iCellIdx = 1; iCellIdx < oRow.Cells.Count; iCellIdx++)
						{
							if (!IsUserRiskField(oRow.Cells[iCellIdx].FieldName))
							{
								SetReadOnly(oRow.Cells[iCellIdx]);
							}
							else
							{
								UnsetReadOnly(oRow.Cells[iCellIdx]);
							}							
						}
					}
					// On the trader tab, non-traders also get the trader privilege calls after the
					// per-cell pass, so those calls have the final say.
					if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
					{
						ApplyAccountPrevilegeTrader(null,false,true);						
						ApplyProductPrivilegeTrader(false, true);
					}
				}
				// Non-traders always finish with the new row hidden.
				if (!PRI_bTrader)
				{
					ShowHideNewRow(false);
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}


		#endregion

		#region Criteria Handling

		/// <summary>
		/// Sets the criteria level from the tab: FCM admin gives FCM, IB admin gives IB, and the
		/// trader tab gives User. Any other tab leaves the level unchanged.
		/// </summary>
		private void SetMultiCriteriaLevel(ALCriteria oCriteria)
		{
			try 
			{
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{
					oCriteria.SetLevel(AutoLiqLevel.FCM);
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{
					oCriteria.SetLevel(AutoLiqLevel.IB);
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
				{
					oCriteria.SetLevel(AutoLiqLevel.User);
				}
			}
			catch (Exception oErr) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Returns the cached ALCriteria for the selected tab; there is one field each for FCM, IB
		/// and User. A disposed instance is replaced by a new ALCriteria(false), which is set to
		/// the tab's level and loaded with GetData for that level and PRI_sAccKey. Returns null for
		/// other tabs or on an exception.
		/// </summary>
		private ALCriteria GetMultiCriteria()
		{
			try 
			{				
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{
					// IsDisposed is read on the existing field, so a null field throws here. The
					// catch logs that and returns null.
					if (PRI_oFCMCriteria.IsDisposed)
					{
						PRI_oFCMCriteria = new ALCriteria(false);
						PRI_oFCMCriteria.Select();
						PRI_oFCMCriteria.Focus();
						PRI_oFCMCriteria.Close();
						PRI_oFCMCriteria.SetLevel(AutoLiqLevel.FCM);
						PRI_oFCMCriteria.GetData(AutoLiqLevel.FCM, PRI_sAccKey);	
					}					
					return PRI_oFCMCriteria;
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{
					if (PRI_oIBCriteria.IsDisposed)
					{
						PRI_oIBCriteria = new ALCriteria(false);
						PRI_oIBCriteria.Select();
						PRI_oIBCriteria.Focus();
						PRI_oIBCriteria.Close();
						PRI_oIBCriteria.SetLevel(AutoLiqLevel.IB);
						PRI_oIBCriteria.GetData(AutoLiqLevel.IB, PRI_sAccKey);
					}					
					return PRI_oIBCriteria;
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
				{
					if (PRI_oUsrCriteria.IsDisposed)
					{
						PRI_oUsrCriteria = new ALCriteria(false);
						PRI_oUsrCriteria.Select();
						PRI_oUsrCriteria.Focus();
						PRI_oUsrCriteria.Close();
						PRI_oUsrCriteria.SetLevel(AutoLiqLevel.User);
						PRI_oUsrCriteria.GetData(AutoLiqLevel.User, PRI_sAccKey);
					}					
					return PRI_oUsrCriteria;
				}
				return null;
			}
			catch (Exception oErr) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
				return null;
			}
		}

		#endregion        

		#region Update ProductGrid

		/// <summary>
		/// Refreshes only the three time columns of each product header row from its position
		/// record. It returns quietly if no account is selected or the account is missing from the
		/// store.
		/// </summary>
		private void UpdateCertainProductFields()
		{
			try
			{
				if (PRI_sAccKey == null)
				{
					return;
				}
				AccountRecord oAcc = null;
				string sKey;
				CellRow oRow;
				PositionRecord oPR;

				if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAcc))
				{
					return;
				}
				for (int iIndex = 0; iIndex < PRI_oGdProduct.HeaderRows.Count; iIndex++)
				{
					oRow = PRI_oGdProduct.HeaderRows[iIndex] as CellRow;
					// The store key is the account key followed by the row's Product value; for
					// example, account key "A1" and product "ES" give "A1ES".
					sKey = PRI_sAccKey + oRow.Cells["Product"].Value;
					if (AppMain.PUB_oRMSProductStore.Contains(sKey, out oPR))
					{
						// A record whose field 36 differs from the selected account ends the whole
						// pass, so the rows after it keep their old times.
						if (PRI_sAccKey != oPR.Get(36))
						{
							return;
						}

						// The FCM and IB tabs share no-trading fields 71 and 72 but use different
						// auto-liquidate fields, 59 and 75. Other tabs use 73, 74 and 69. Each
						// branch resets the cell tag to false.
						if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
						{							
							oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(71));
							oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(72));
							oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(59));
							oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;
						}
						else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
						{
							oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(71));
							oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(72));
							oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(75));
							oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;
						}
						else
						{
							oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(73));
							oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(74));
							oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(69));
							oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;
						}
					}
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Inserts or updates the product row for position record sKey. The record must belong to
		/// the selected account, and that account must be in the store. Rows are looked up by
		/// product name in PRI_oTagList, so each product maps to a single row.
		/// </summary>
		private void UpdateProducts(string sKey, bool bSort)
		{
			try
			{				
				CellRow oRow;
				Row oCRow = null;
				PositionRecord oPR;				

				if (!AppMain.PUB_oRMSProductStore.Contains(sKey, out oPR))
				{
					return;
				}
				if (PRI_sAccKey != oPR.Get(36))
				{
					return;
				}
				AccountRecord oAcc = null;
				if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAcc))
				{
					return;
				}
				// With bSort, the top visible row is saved here and restored after the re-sort
				// below, so the view keeps its place.
				if (bSort)
				{
					oCRow = PRI_oGdProduct.FirstVisibleRow;
				}
				// An editable product grid with no rows, for a non-trader, first gets a blank row
				// that stays last. New products are inserted before it at Count - 1: with rows
				// [ES, blank], a new NQ goes to index 1, giving [ES, NQ, blank].
				if (!PRI_oGdProduct.ReadOnly && PRI_oGdProduct.HeaderRows.Count == 0 && !PRI_bTrader)
				{
					oRow = new CustomValueRow();
					PRI_oGdProduct.HeaderRows.Add(oRow);
					ApplyEventsForProduct(oRow, false);
				}
				string sProduct = oPR.Get(35);
				if (PRI_oTagList.ContainsKey(sProduct))
				{
					oRow = PRI_oTagList[sProduct];
				}
				else {
					oRow = new CustomValueRow();
					if (!PRI_bTrader && !PRI_oGdProduct.ReadOnly)
					{
						PRI_oGdProduct.HeaderRows.Insert(PRI_oGdProduct.HeaderRows.Count - 1, oRow);
					}
					else
					{
						// Traders and read-only grids get no blank row, so new rows are added at
						// the end.
						PRI_oGdProduct.HeaderRows.Add(oRow);
					}
					
					ApplyEventsForProduct(oRow, false);
					// Registering the row under its product lets later notifications for the same
					// product update it instead of adding a second row.
					PRI_oTagList.Add(sProduct, oRow);
				}
				oRow.Tag = sProduct;
				oRow.Cells["Product"].Value = sProduct;
				// Buy, sell and max order volumes pass through AccountsStore.GetDisplayVolume with
				// the account. The loss limit, margin rates and exposure are shown as stored.
				oRow.Cells["Buy Limit"].Value = AccountsStore.GetDisplayVolume(oAcc, oPR.Get(28));
				oRow.Cells["Sell Limit"].Value = AccountsStore.GetDisplayVolume(oAcc, oPR.Get(29));
				oRow.Cells["Loss Limit"].Value = oPR.Get(30);
				oRow.Cells["Max Order Qty"].Value = AccountsStore.GetDisplayVolume(oAcc, oPR.Get(31));
				FormatCommFillRate(oRow, oPR.Get(40));
				oRow.Cells["Buy Long Margin Rate"].Value = oPR.Get(44);
				oRow.Cells["Sell Short Margin Rate"].Value = oPR.Get(45);
				object oValue;
				
				oValue = oPR.Get(46);
				oRow.Cells["Buy Margin Percentage"].Value = oValue;
                Cell oCell = oRow.Cells["Buy Long Margin Rate"];
                // A non-empty buy margin percentage makes the Buy Long Margin Rate cell read-only;
                // an empty one makes it editable again. The sell pair below follows the same rule.
                if (!MainFrame.IsEmpty((string)oValue))
				{
					SetMarginRateAsReadOnly(oCell, true);
				}
				else
				{
					SetMarginRateAsReadOnly(oCell, false);
				}
				oValue = oPR.Get(47);
				oRow.Cells["Sell Margin Percentage"].Value = oValue;
				oCell = oRow.Cells["Sell Short Margin Rate"];
				if (!MainFrame.IsEmpty((string)oValue))
				{
					SetMarginRateAsReadOnly(oCell, true);
				}
				else
				{
					SetMarginRateAsReadOnly(oCell, false);
				}
				oRow.Cells["Total Product Exposure"].Value = oPR.Get(84);
				// Time columns use the same tab-to-field choice as UpdateCertainProductFields, but
				// the cell tag is not reset here.
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(71));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(72));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(59));
				}
				else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(71));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(72));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(75));
				}
				else
				{
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(73));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(74));
					oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Value = TimeSpanFromSSM(oPR.Get(69));
				}
				// EndEdit commits the written values, and the row's first cell is then locked.
				oRow.EndEdit();
				SetReadOnly(oRow.Cells[0]);
				if (bSort)
				{
					// After sorting, the saved top row is restored if one was captured, and
					// InfoText is cleared.
					SetSortDirection();
					if (oCRow != null)
					{
						PRI_oGdProduct.FirstVisibleRow = oCRow;
					}
					InfoText=null;
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Writes the fill-rate string into the Commission Fill Rate cell unchanged.
		/// </summary>
		private void FormatCommFillRate(CellRow oRow, string sFillRate)
		{
			try
			{
				oRow.Cells["Commission Fill Rate"].Value = sFillRate;
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}
        #endregion

        #endregion

        /// <summary>
        /// Always returns null.
        /// </summary>
        public string GetToken()
		{
			return null;
		}

		/// <summary>
		/// Dispatches store notifications by message code. Nothing runs once the form is disposing
		/// or disposed.
		/// </summary>
		public void OnGenNotify(NotifyMsg oMsg)
		{
			string sKey;
			try
			{
				sKey = oMsg.sKey;

				if (Disposing || IsDisposed)
				{
					return;
				}
				switch (oMsg.iMessage)
				{
					// Code 109 adds an unseen account key to PRI_oAccData. The account id goes
					// into the combo at the index that key gets in PRI_oAccData, so the combo
					// follows its order; a key already present is ignored.
					case 109:
						if (!PRI_oAccData.ContainsKey(sKey))
						{
							PRI_oAccData.Add(sKey, null);
							PRI_oCbAccount.Items.Insert(PRI_oAccData.IndexOfKey(sKey), AppMain.GetAccountId(sKey));
						}
						break;
					// Code 110 matters only for the selected account. Codes 108 and 114 are passed
					// on for any key, and UpdateProducts itself drops records of other accounts.
					case 110:
						if (PRI_sAccKey == sKey)
						{
							OnAccModified();
						}
						break;
					case 108:
						UpdateAccount(sKey);
						break;
					case 114:
						UpdateProducts(sKey, true);
						break;
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Styles the first fixed header row of both grids, centred vertically and aligned left,
		/// and renames four column headers. Height 30 is applied only when PRI_bIsSvSDataExists is
		/// false.
		/// </summary>
		private void ChangeDefaults()
		{
			ColumnManagerRow oRow;
			try
			{
				oRow = PRI_oGdAccount.FixedHeaderRows[0] as ColumnManagerRow;
				if (!PRI_bIsSvSDataExists)
				{
					oRow.Height = 30;
				}
				foreach (ColumnManagerCell oCell in oRow.Cells)
				{
					oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
				}
				MainFrame.ChangeColumnName(PRI_oGdAccount, "Auto Liquidate Time (HH:mm:ss)", "Auto Liquidate At (HH:mm:ss)");
				MainFrame.ChangeColumnName(PRI_oGdProduct, "Auto Liquidate Time (HH:mm:ss)", "Auto Liquidate At (HH:mm:ss)");
				MainFrame.ChangeColumnName(PRI_oGdAccount, "Account Option Margin Percentage", "Option Margin Percentage");
				MainFrame.ChangeColumnName(PRI_oGdAccount, "Disable On Auto Liquidate Flag", "Disable On Auto Liquidate");
				oRow = PRI_oGdProduct.FixedHeaderRows[0] as ColumnManagerRow;
				if (!PRI_bIsSvSDataExists)
				{
					oRow.Height = 30;
				}
				foreach (ColumnManagerCell oCell in oRow.Cells)
				{
					oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
				}
			}
			catch (Exception oErr)
			{
				AppMain.PUB_oCommonFuns.addToLog(oErr);
			}
		}

		/// <summary>
		/// Routes toolbar clicks by the button's tooltip text. The two template buttons are handled
		/// here, and any other text, including a near-miss spelling, goes to the base form.
		/// </summary>
		protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
		{
			try
			{
				switch (oArgs.Button.ToolTipText)
				{
					case "Save Template":
						SaveTemplate();
						break;
					case "Retrieve Template":
						RetrieveTemplate();
						break;
					default:
						base.TbButtonClick(oSender, oArgs);
						break;
				}
			}
			catch (Exception errMsg)
			{
				AppMain.PUB_oCommonFuns.addToLog(errMsg);
			}
		}
	}
}
