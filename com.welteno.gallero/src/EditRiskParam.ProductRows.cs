/*
 * Manages the product rows of the risk-parameter editor and the account row that feeds them.
 * ApplyProductPrivilege decides which cells of a product row can be edited, based on the selected
 * risk algorithm, the trader flag, the selected tab and the account's "Use Product Loss Limit"
 * cell. Double-clicking a tree node adds a product: the last header row is filled, and a fresh
 * empty row is appended and styled through ApplyEventsForProduct. UpdateAccount copies store
 * values into the account row, marshalled to the UI thread; UseLimitToDisplay and
 * oUseLimit_EditLeft then lock or unlock the dependent limit cells. Every method catches
 * exceptions and logs them instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using com.prideren.omne;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero {
	public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		/// <summary>
		/// Runs in three passes: a base pass over all cells, then algorithm-specific locking
		/// through SetReadOnly, then an override for trader users. bIsEmpty false means the row
		/// already holds a product, so its name cell is locked.
		/// </summary>
		private void ApplyProductPrivilege(CellRow oRow, bool bIsEmpty) {
			try {
				bool bAccountLossLimitEnabled = false;
				oRow.BackColor = AppMain.PUB_oGlobalOptions.ProductColor;
				// If the account grid has no header row, the flag stays false and the product Loss
				// Limit cell is locked by every algorithm loop below.
				if (PRI_oGdAccount.HeaderRows.Count > 0) {
					CellRow oAccRow = PRI_oGdAccount.HeaderRows[0] as CellRow;
					if (string.Compare(oAccRow.Cells["Use Product Loss Limit"].Value as string, "Enabled", true) == 0)
						bAccountLossLimitEnabled = true;
				}

				for (int iCellIndex = 0; iCellIndex < oRow.Cells.Count; iCellIndex++) {
					Cell oCell = oRow.Cells[iCellIndex];
					// Non-traders on the FCM admin tab get every cell editable. Otherwise every
					// cell after the first is read-only, and so is the first when the row has a
					// Tag. A Tag-less row's name cell is left unchanged, so a blank entry row can
					// still receive a product.
					if (!PRI_bTrader && PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
						oCell.ReadOnly = false;
					else if (iCellIndex != 0 || oRow.Tag != null)
						oCell.ReadOnly = true;

					// All columns are made visible here, which also re-shows a Loss Limit column
					// that oUseLimit_EditLeft may have hidden.
					oCell.ParentColumn.Visible = true;
					// The auto-liquidate cell keeps its background; non-traders on the Trader tab
					// get it read-only instead.
					if (oCell.FieldName != "Auto Liquidate Time (HH:mm:ss)")
						oCell.ResetBackColor();
					else if (!PRI_bTrader && PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
						oCell.ReadOnly = true;
				}

				if (!bIsEmpty)
					SetReadOnly(oRow.Cells[0]);
				if (!PRI_bALEnabled)
					SetReadOnly(oRow.Cells["Auto Liquidate Time (HH:mm:ss)"]);

				// Each branch keeps a list of fields left as the base pass set them. Inside the
				// loops, "continue" skips SetReadOnly for that cell, while "break" only leaves the
				// inner switch and falls through to SetReadOnly. Algorithm values not listed here
				// get no extra locking.
				switch (PRI_oAlgorithm) {
					case RiskAlgorithm.AllowAll:
					case RiskAlgorithm.NetOpenValue:
					case RiskAlgorithm.SPAN:
					case RiskAlgorithm.SMAC:
					case RiskAlgorithm.AllowAllEquity:
					case RiskAlgorithm.AllowAllFX:
						for (int iCellIndex = 1; iCellIndex < oRow.Cells.Count; iCellIndex++) {
							Cell oCell = oRow.Cells[iCellIndex];
							string sField = oCell.FieldName;
							switch (sField) {
								case "No Trading From (HH:mm:ss)":
								case "No Trading To (HH:mm:ss)":
								case "Auto Liquidate Time (HH:mm:ss)":
								continue;
								// Loss Limit stays editable only when the account's product loss
								// limit is Enabled. Otherwise the break sends it to SetReadOnly.
								case "Loss Limit":
								if (bAccountLossLimitEnabled)
									continue;
								break;
							}
							SetReadOnly(oCell);
						}
						break;

					// Only these five fields are locked; every other cell keeps its base-pass
					// state.
					case RiskAlgorithm.PatternDayTrader:
						SetReadOnly(oRow.Cells["Buy Long Margin Rate"]);
						SetReadOnly(oRow.Cells["Sell Short Margin Rate"]);
						SetReadOnly(oRow.Cells["Buy Margin Percentage"]);
						SetReadOnly(oRow.Cells["Sell Margin Percentage"]);
						SetReadOnly(oRow.Cells["Total Product Exposure"]);
						break;

					// Same as the Pattern Day Trader case, except that Total Product Exposure is
					// left as the base pass set it.
					case RiskAlgorithm.MaxLoss:
					case RiskAlgorithm.AccountBalance:
						SetReadOnly(oRow.Cells["Buy Long Margin Rate"]);
						SetReadOnly(oRow.Cells["Sell Short Margin Rate"]);
						SetReadOnly(oRow.Cells["Buy Margin Percentage"]);
						SetReadOnly(oRow.Cells["Sell Margin Percentage"]);
						break;

					case RiskAlgorithm.AvailableMargin:
						for (int iCellIndex = 1; iCellIndex < oRow.Cells.Count; iCellIndex++) {
							Cell oCell = oRow.Cells[iCellIndex];
							string sField = oCell.FieldName;
							switch (sField) {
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
								if (bAccountLossLimitEnabled)
									continue;
								break;
							}
							SetReadOnly(oCell);
						}
						break;

					// Example: "Buy Limit" hits continue and stays as it was, while "Buy Long
					// Margin Rate" matches no case and is locked.
					case RiskAlgorithm.QuantityLimits:
						for (int iCellIndex = 1; iCellIndex < oRow.Cells.Count; iCellIndex++) {
							Cell oCell = oRow.Cells[iCellIndex];
							string sField = oCell.FieldName;
							switch (sField) {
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
								if (bAccountLossLimitEnabled)
									continue;
								break;
							}
							SetReadOnly(oCell);
						}
						break;

					case RiskAlgorithm.SMACQtyLimits:
						for (int iCellIndex = 1; iCellIndex < oRow.Cells.Count; iCellIndex++) {
							Cell oCell = oRow.Cells[iCellIndex];
							string sField = oCell.FieldName;
							switch (sField) {
								case "Commission Fill Rate":
								case "Buy Limit":
								case "Sell Limit":
								case "Max Order Qty":
								case "Total Product Exposure":
								case "No Trading From (HH:mm:ss)":
								case "No Trading To (HH:mm:ss)":
								case "Auto Liquidate Time (HH:mm:ss)":
								continue;
								case "Loss Limit":
								if (bAccountLossLimitEnabled)
									continue;
								break;
							}
							SetReadOnly(oCell);
						}
						break;

					case RiskAlgorithm.MarginAndQuantityLimits:
						for (int iCellIndex = 1; iCellIndex < oRow.Cells.Count; iCellIndex++) {
							Cell oCell = oRow.Cells[iCellIndex];
							string sField = oCell.FieldName;
							switch (sField) {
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
								if (bAccountLossLimitEnabled)
									continue;
								break;
							}
							SetReadOnly(oCell);
						}
						break;
				}

				// Runs after the algorithm switch, so it overrides it. For traders, every cell
				// after the first becomes read-only with its background reset. The three time
				// fields instead become editable unless the FCM admin tab is selected.
				if (PRI_bTrader) {
					for (int iCellIndex = 1; iCellIndex < oRow.Cells.Count; iCellIndex++) {
						Cell oCell = oRow.Cells[iCellIndex];
						string sField = oCell.FieldName;
						switch (sField) {
							case "No Trading From (HH:mm:ss)":
							case "No Trading To (HH:mm:ss)":
							case "Auto Liquidate Time (HH:mm:ss)":
							if (PRI_bTrader && PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
								oCell.ReadOnly = true;
							else
								oCell.ReadOnly = false;
							break;
							default:
							oCell.ResetBackColor();
							oCell.ReadOnly = true;
							break;
						}
					}
					// Repeated because the loop above may have made the auto-liquidate cell
					// editable again.
					if (!PRI_bALEnabled)
						SetReadOnly(oRow.Cells["Auto Liquidate Time (HH:mm:ss)"]);
				}
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		private void LblArrowClick(object oSender, EventArgs oArgs) {
			try {
				ToggleTv(!PRI_oTvProducts.Visible);
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		/// <summary>
		/// The splitter is 5 wide when the tree shows and 0 when hidden. Columns are repositioned
		/// in both branches because the grid's available width changes.
		/// </summary>
		private void ToggleTv(bool bVisible) {
			try {
				if (bVisible) {
					PRI_oTvProducts.Visible = true;
					PRI_oSprTreeView.Width = 5;
					PRI_oLblArrow2.Text = "<<";
					RepositionColumns();
				}
				else {
					PRI_oTvProducts.Visible = false;
					PRI_oSprTreeView.Width = 0;
					PRI_oLblArrow2.Text = ">>";
					RepositionColumns();
				}
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		private void TvAfterExpand(object oSender, TreeViewEventArgs oArgs) {
			try {
				TreeNode oNode = oArgs.Node;
				if (oNode == null)
					return;
				// A top-level node with exactly one child is expanded all the way down, so a
				// single-branch chain opens in one step.
				if (MainFrame.NodeLevel(oNode) == 0 && oNode.Nodes.Count == 1)
					oNode.ExpandAll();
			} catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		private void TvProductsDoubleClick(object oSender, EventArgs oArgs) {
			try {
				if (PRI_oTvProducts.SelectedNode == null)
					return;
				int iNodeLevel = MainFrame.NodeLevel(PRI_oTvProducts.SelectedNode);
				// && binds tighter than ||, so this reads (level 1 and not "All Products") or
				// level 2. The node Tag carries the product-store token.
				if (iNodeLevel == 1 && PRI_oTvProducts.SelectedNode.Text != "All Products" || iNodeLevel == 2) {
					if (PRI_oTvProducts.SelectedNode.Tag != null)
						AddContractToGrid(PRI_oTvProducts.SelectedNode.Tag.ToString());
					else
						AppMain.pMessage("Select a token");
				}
			} catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		/// <summary>
		/// Silently ignored on the Trader tab, when the grid is read-only, or when the token is not
		/// in the product store. Record field 0 becomes the exchange and field 1 the product.
		/// Duplicates are found by case-insensitive product name.
		/// </summary>
		private void AddContractToGrid(string sToken) {
			try {
				if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
					return;

				if (PRI_oGdProduct.ReadOnly)
					return;

				ProductRecord oRecord;
				if (!AppMain.PUB_oProductStore.Contains(sToken, out oRecord))
					return;

				string sExchange = oRecord.Get(0);
				string sProduct = oRecord.Get(1);

				if (!ProductAlreadyAdded(sProduct))
					AddContractToGrid(sToken, sProduct, sExchange);
				else
					AppMain.pMessage("Product aleady added", MessageBoxIcon.Asterisk);
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		/// <summary>
		/// Needs at least one header row, because the last one serves as the entry row.
		/// </summary>
		private void AddContractToGrid(string sToken, string sProduct, string sExchange) {
			try {
				CellRow oNewRow = null;
				if (PRI_oGdProduct.HeaderRows.Count == 0)
					return;

				// Pattern Day Trader accounts take only Equity or Equity Options, and Equity is
				// refused for every other algorithm; comparisons ignore case. Example: "equity
				// options" under MaxLoss does not equal "Equity", so it is accepted.
				if (PRI_oAlgorithm == RiskAlgorithm.PatternDayTrader) {
					if (string.Compare(sProduct, "Equity", true) != 0 && string.Compare(sProduct, "Equity Options", true) != 0) {
						AppMain.pMessage("Allowed products for a Pattern Day Trader are: Equity, Equity Options");
						return;
					}
				}
				else if (string.Compare(sProduct, "Equity", true) == 0) {
					AppMain.pMessage("Equity can only be assigned to a Pattern Day Trader account");
					return;
				}

				oNewRow = PRI_oGdProduct.HeaderRows[PRI_oGdProduct.HeaderRows.Count - 1] as CellRow;

				// Nothing happens if the entry row already holds a product. Filling it sets the
				// name, enables Apply, marks cell 0's Tag true and clears every other cell to an
				// empty string.
				if (MainFrame.IsEmpty(oNewRow.Cells[0].Value)) {
					oNewRow.Cells[0].Value = sProduct;
					PRI_oBnApply.Enabled = true;
					oNewRow.Cells[0].Tag = true;
					for (int iCellIndex = 1; iCellIndex < oNewRow.Cells.Count; iCellIndex++)
						oNewRow.Cells[iCellIndex].Value = string.Empty;

					// The first row registered for a product name stays in PRI_oTagList; later
					// ones are not added.
					if (!PRI_oTagList.ContainsKey(sProduct))
						PRI_oTagList.Add(sProduct, oNewRow);

					// A new blank row is appended as the next entry row and styled as empty.
					CellRow oRow = new CustomValueRow();
					PRI_oGdProduct.HeaderRows.Add(oRow);
					ApplyEventsForProduct(oRow, true);
					oRow.EndEdit();
				}
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		private bool ProductAlreadyAdded(string sProduct) {
			try {
				for (int iIndex = 0; iIndex < PRI_oGdProduct.HeaderRows.Count; iIndex++) {
					// A null name never compares equal, so it never matches. A non-string value
					// makes the cast throw, which is logged and reported as "not added".
					if (string.Compare((string)((CellRow)PRI_oGdProduct.HeaderRows[iIndex]).Cells[0].Value, sProduct, true) == 0)
						return true;
				}
				return false;
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException);
				return false; }
		}

		protected override void FrmClosing(object oSender, CancelEventArgs oArgs) {
			try {
				// Closing is cancelled when FormClosingCancelled reports so, or when
				// PRI_bCloseButton is false; otherwise Cancel is explicitly cleared.
				if (FormClosingCancelled()) {
					oArgs.Cancel = true;
					return;
				}
				if (!PRI_bCloseButton) {
					oArgs.Cancel = true;
					return;
				}
				oArgs.Cancel = false;
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		private void UpdateAccount(string sKey) {
			try {
				// Updates for any account other than the one being edited are dropped before any
				// thread switch.
				if (PRI_sAccKey != sKey)
					return;

				if (PRI_oGdAccount.InvokeRequired) {
					// Invoke re-enters this method synchronously on the grid's thread with the
					// same key.
					PRI_oGdAccount.Invoke(new FunctionWrapSArg(UpdateAccount), sKey);
					return;
				}

				AccountRecord oRecord;
				if (!AppMain.PUB_oAccountStore.Contains(sKey, out oRecord))
					return;

				// Only acts when the first account header row is a ValueRow. Store fields are read
				// by positional index.
				if (PRI_oGdAccount != null && PRI_oGdAccount.HeaderRows.Count > 0 && PRI_oGdAccount.HeaderRows[0] is ValueRow) {
					ValueRow oRow = PRI_oGdAccount.HeaderRows[0] as ValueRow;
					// Volume limits pass through AccountsStore.GetDisplayVolume with the record.
					oRow.Cells["Buy Limit"].Value = AccountsStore.GetDisplayVolume(oRecord, oRecord.Get(20));
					oRow.Cells["Sell Limit"].Value = AccountsStore.GetDisplayVolume(oRecord, oRecord.Get(21));
					oRow.Cells["Loss Limit"].Value = oRecord.Get(22);
					oRow.Cells["Max Order Qty"].Value = AccountsStore.GetDisplayVolume(oRecord, oRecord.Get(23));
					oRow.Cells["Min Account Balance"].Value = oRecord.Get(36);
					oRow.Cells["Net Open Value Limit"].Value = oRecord.Get(43);
					oRow.Cells["Min Margin Balance"].Value = oRecord.Get(44);
					oRow.Cells["Buying Power Multiplier"].Value = oRecord.Get(55);
					oRow.Cells["Pattern Day Trader Threshold"].Value = oRecord.Get(56);
					oRow.Cells["Buy Long Factor"].Value = oRecord.Get(57);
					oRow.Cells["Sell Short Factor"].Value = oRecord.Get(58);
					oRow.Cells["Cumulative Position Limit"].Value = oRecord.Get(64);
					oRow.Cells["Total Exposure"].Value = oRecord.Get(155);
					oRow.Cells["Margin Percentage"].Value = oRecord.Get(70);
					oRow.Cells["Default Commission"].Value = oRecord.Get(71);
					oRow.Cells["Min Margin Rate"].Value = oRecord.Get(72);
					oRow.Cells["Min Spread Margin"].Value = oRecord.Get(73);
					oRow.Cells["Spread Margin Percentage"].Value = oRecord.Get(78);
					oRow.Cells["Account Option Margin Percentage"].Value = oRecord.Get(89);
					oRow.Cells["Min Option Margin"].Value = oRecord.Get(90);
					oRow.Cells["Overnight Margin Percentage"].Value = oRecord.Get(97);
					oRow.Cells["Overnight Option Margin Percentage"].Value = oRecord.Get(99);
					oRow.Cells["Overnight Spread Margin Percentage"].Value = oRecord.Get(98);
					// Store values pass through TimeSpanFromSSM before display.
					oRow.Cells["No Trading From (HH:mm:ss)"].Value = TimeSpanFromSSM(oRecord.Get(100));
					oRow.Cells["No Trading To (HH:mm:ss)"].Value = TimeSpanFromSSM(oRecord.Get(101));
					// These calls may also lock or unlock dependent cells through
					// oUseLimit_EditLeft.
					UseLimitToDisplay(oRow.Cells["Use Min Account Balance"], oRecord.Get(115));
					UseLimitToDisplay(oRow.Cells["Use Account Loss Limit"], oRecord.Get(116));
					UseLimitToDisplay(oRow.Cells["Use Product Loss Limit"], oRecord.Get(117));
					oRow.Cells["Pattern Day Trader Instant Buying Power Update"].Value = YesNoToDisplay(oRecord.Get(147));
					oRow.Cells["Ignore Product Qty Limits"].Value = YesNoToDisplay(oRecord.Get(148));
					SetAccountAutoLiqValues(oRow, oRecord);
					// EndEdit is called after all cells, including the auto-liquidate values, have
					// been written.
					oRow.EndEdit();
				}
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		/// <summary>
		/// The switch is case-sensitive: only "enabled"/"Enabled" and "disabled"/"Disabled" are
		/// recognised, so "ENABLED" goes to default. Any in-progress edit is ended before the value
		/// is replaced.
		/// </summary>
		private void UseLimitToDisplay(Cell oCell, string sValue) {
			try {
				switch (sValue) {
					case "enabled":
					case "Enabled":
					// An editable cell is rewritten, and dependents notified, only when its text
					// differs. A read-only cell is cleared and treated as disabled. Example: a
					// read-only cell showing "Enabled" with a store value of "enabled" becomes
					// empty, and its dependent field is locked.
					if (!oCell.ReadOnly) {
						if (oCell.Value as string != "Enabled") {
							if (oCell.IsBeingEdited)
								oCell.LeaveEdit(false);
							oCell.Value = "Enabled";
							oUseLimit_EditLeft(oCell, true);
						}
					}
					else if (!string.IsNullOrEmpty(oCell.Value as string)) {
						if (oCell.IsBeingEdited)
							oCell.LeaveEdit(false);
						oCell.Value = string.Empty;
						oUseLimit_EditLeft(oCell, false);
					}
					break;

					case "disabled":
					case "Disabled":
					if (!oCell.ReadOnly) {
						if (oCell.Value as string != "Disabled") {
							if (oCell.IsBeingEdited)
								oCell.LeaveEdit(false);
							oCell.Value = "Disabled";
							oUseLimit_EditLeft(oCell, false);
						}
					}
					else if (!string.IsNullOrEmpty(oCell.Value as string)) {
						if (oCell.IsBeingEdited)
							oCell.LeaveEdit(false);
						oCell.Value = string.Empty;
						oUseLimit_EditLeft(oCell, false);
					}
					break;

					default:
					// Any unrecognised value clears a non-empty cell and treats the limit as
					// disabled.
					if (!string.IsNullOrEmpty(oCell.Value as string)) {
						if (oCell.IsBeingEdited)
							oCell.LeaveEdit(false);
						oCell.Value = string.Empty;
						oUseLimit_EditLeft(oCell, false);
					}
					break;
				}
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}

		/// <summary>
		/// Maps a use-limit cell to the field it controls and changes read-only state only when it
		/// differs from the wanted one. Field names not listed are ignored.
		/// </summary>
		private void oUseLimit_EditLeft(Cell oCell, bool bEnabled) {
			try {
				string sField = null;
				CellRow oRow;
				switch (oCell.FieldName) {
					// Min Account Balance on the same row is editable only while enabled.
					case "Use Min Account Balance":
					sField = "Min Account Balance";
					oRow = oCell.ParentRow;
					if (bEnabled) {
						if (oRow.Cells[sField].ReadOnly)
							UnsetReadOnly(oRow.Cells[sField]);
					}
					else if (!oRow.Cells[sField].ReadOnly)
						SetReadOnly(oRow.Cells[sField]);
					break;

					// The account row's own Loss Limit cell follows this flag.
					case "Use Account Loss Limit":
					sField = "Loss Limit";
					oRow = oCell.ParentRow;
					if (!bEnabled) {
						if (!oRow.Cells[sField].ReadOnly)
							SetReadOnly(oRow.Cells[sField]);
					}
					else if (oRow.Cells[sField].ReadOnly)
						UnsetReadOnly(oRow.Cells[sField]);
					break;

					// Acts on the product grid rather than the cell's row: the Loss Limit column
					// is shown or hidden, and each product header row's Loss Limit cell is locked
					// or unlocked to match.
					case "Use Product Loss Limit":
					sField = "Loss Limit";
					if (bEnabled != PRI_oGdProduct.Columns[sField].Visible)
						PRI_oGdProduct.Columns[sField].Visible = bEnabled;
					for (int iRow = 0; iRow < PRI_oGdProduct.HeaderRows.Count; iRow++) {
						oRow = PRI_oGdProduct.HeaderRows[iRow] as CellRow;
						if (!bEnabled) {
							if (!oRow.Cells[sField].ReadOnly)
								SetReadOnly(oRow.Cells[sField]);
						}
						else if (oRow.Cells[sField].ReadOnly)
							UnsetReadOnly(oRow.Cells[sField]);
					}
					break;
				}
			}
			catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
		}
	}
}
