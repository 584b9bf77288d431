/*
 * Handles events for a dashboard form with three grids (IB, FCM and CF) and a per-row set of count
 * columns. ProcessQL works out a percentage for each account and, through UpdateCell, files that
 * account's key into exactly one of the Profit, Moderate, High Loss or No Position cells, whose
 * Tag Hashtables hold the keys and whose values show how many there are. UpdateCellTotal keeps the
 * matching header-row cell in step, so every add or remove of a key must go with one call to it.
 * OnGenNotify sends store notifications either to account processing or to upserts that map keys
 * to rows through the PRI_oTags dictionaries. Mouse, keyboard and menu handlers then read a row's
 * Tag key to open context menus and child forms.
 */
namespace com.welteno.gallero {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using com.prideren.omne;

	using Xceed.Grid;
	using Xceed.Utils.Data;
	using Xceed.Grid.Collections;

	public partial class FCMDash:SavableForm, IUpdateSettings, INotification, ISavable {

		/// <summary>
		/// Reads four account fields and takes the larger of two ratios: NOV as a percent of posted
		/// capital, and excess-or-deficit as a percent of CHG. Example: capital 1000 and NOV 250
		/// give 25, CHG 400 and excess 200 give 50, so iQL is 50. iQL is then compared with AlertQL
		/// and then WarningQL, both strictly greater-than. An account missing any of the four
		/// fields is counted as Profit.
		/// </summary>
		private void ProcessQL(CellRow oRow, string sAccKey, AccountRecord oAcc) {
			try {
				string sQLPostedCapital;
				string sQLCHG;
				string sQLNOV;
				string sQLExcessOrDeficit;
				double dPostedCapital;
				double dQLCHG;
				double dQLNOV;
				double dQLExcessOrDeficit;
				double iQLCHGPercentage;
				double iQLNOVPercentage;
				// Sentinel meaning no ratio has been computed yet; it is only still set when both
				// divisors are zero.
				double iQL = double.MinValue;

				sQLPostedCapital = oAcc.Get((int)Ses.SES_QL_POSTED_CAPITAL); ///QL1
				sQLCHG = oAcc.Get((int)Ses.SES_QL_CHG); ///QL3
				sQLNOV = oAcc.Get((int)Ses.SES_QL_NOV); ///QL2
				sQLExcessOrDeficit = oAcc.Get((int)Ses.SES_QL_EXCESS_OR_DEFICIT); ///QL4

				if (sQLPostedCapital.Length == 0 || sQLCHG.Length == 0 || sQLNOV.Length == 0 || sQLExcessOrDeficit.Length == 0) {
					UpdateCell(oRow, sAccKey, "Profit");
					return;
				}

				dPostedCapital = MainFrame.GetParsedDouble(sQLPostedCapital);
				dQLCHG = MainFrame.GetParsedDouble(sQLCHG);
				dQLNOV = MainFrame.GetParsedDouble(sQLNOV);
				dQLExcessOrDeficit = MainFrame.GetParsedDouble(sQLExcessOrDeficit);

				// A zero divisor skips its ratio, so iQL never becomes infinity or NaN from that
				// term and the sentinel can survive.
				if (dPostedCapital != 0) {
					iQLNOVPercentage = dQLNOV / dPostedCapital * 100;
					iQL = iQLNOVPercentage;
				}

				if (dQLCHG != 0) {
					iQLCHGPercentage = dQLExcessOrDeficit / dQLCHG * 100;
					// If the NOV ratio was skipped, iQL is still MinValue, so the CHG ratio always
					// wins here.
					if (iQLCHGPercentage > iQL) {
						iQL = iQLCHGPercentage;
					}
				}

				// Both divisors were zero, so there is nothing to rank and the account falls back
				// to Profit.
				if (iQL == double.MinValue) {
					UpdateCell(oRow, sAccKey, "Profit");
					return;
				}

				// Above the alert level, an account with any open position (see
				// FurtherProcessHighLossColor) is High Loss and one with none is No Position; the
				// returned colour is used only as that flag.
				if (iQL > AppMain.PUB_oGlobalOptions.AlertQL) {
					if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor) {
						UpdateCell(oRow, sAccKey, "High Loss");
					}
					else {
						UpdateCell(oRow, sAccKey, "No Position");
					}
				}
				else if (iQL > AppMain.PUB_oGlobalOptions.WarningQL) {
					UpdateCell(oRow, sAccKey, "Moderate");
				}
				else {
					UpdateCell(oRow, sAccKey, "Profit");
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Walks the account's position keys, looks each up in the position store and returns
		/// AlertColor at the first one whose NETQTY is non-empty and truncates to a non-zero int. A
		/// null list, a loop with no such position, or any exception gives AlertNoPositionColor.
		/// </summary>
		private Color FurtherProcessHighLossColor(string sAccKey, AccountRecord oAcc) {
			try {
				PositionRecord oPos;
				int iTotalPos;
				string sPos;

				SortedList<string, string> oList;

				oList = oAcc.PUB_oPositions;

				if (oList == null) {
					return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
				}

				for (int i = 0; i < oList.Count; i++) {
					AppMain.PUB_oPositionStore.Contains(oList.Keys[i], out oPos);

					sPos = oPos.Get(PositionRecord.IConstants.NETQTY);

					if (!MainFrame.IsEmpty(sPos)) {
						// The int cast truncates toward zero, so a parsed quantity of 0.4 becomes
						// 0 and counts as no position.
						iTotalPos = (int)MainFrame.GetParsedDouble(sPos);

						if (iTotalPos != 0) {
							return AppMain.PUB_oGlobalOptions.AlertColor;
						}
					}
				}

				return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
			}
		}

		/// <summary>
		/// Moves an account into the sFieldName cell of this row. Each count cell's Tag is a
		/// Hashtable of account keys and its value is the key count, and a key is held by at most
		/// one cell in the row. The key is added to the target cell first, then removed from
		/// whichever other cell held it, with both header totals adjusted. Example: account A
		/// moving from Moderate (1 key) to Profit (2 keys) makes Profit 3 and header Profit +1,
		/// then empties and uncolours Moderate and takes 1 off header Moderate.
		/// </summary>
		private void UpdateCell(CellRow oRow, string sAccKey, string sFieldName) {
			try {
				Cell oCell = oRow.Cells[sFieldName];
				Hashtable oTable;
				int iIndex = oCell.ParentColumn.Index;

				// The first key for a cell creates its Hashtable, which the other count methods
				// later find through Tag.
				if ((oTable = oCell.Tag as Hashtable) == null) {
					oTable = new Hashtable();
					oCell.Tag = oTable;
					oTable.Add(sAccKey, null);
				}
				else {
					// Already counted here, so the method returns before totals or other cells
					// change; repeated notifications for an unchanged account are no-ops.
					if (oTable.ContainsKey(sAccKey)) {
						return;
					}
					oTable.Add(sAccKey, null);
				}

				switch (sFieldName) {
					case "Profit":
						if (oCell.BackColor != AppMain.PUB_oGlobalOptions.NormalColor) {
							oCell.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
						}
						break;
					case "Moderate":
						if (oCell.BackColor != AppMain.PUB_oGlobalOptions.WarningColor) {
							oCell.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
						}
						break;
					case "High Loss":
						if (oCell.BackColor != AppMain.PUB_oGlobalOptions.AlertColor) {
							oCell.BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
						}
						break;
					case "No Position":
						if (oCell.BackColor != AppMain.PUB_oGlobalOptions.AlertNoPositionColor) {
							oCell.BackColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
						}
						break;
					default:
						break;
				}

				// The displayed value is always the number of keys now in the table.
				oCell.Value = oTable.Count.ToString();

				UpdateCellTotal(sFieldName, iIndex, true);

				// Skips the target column so the key that was just added is not removed again.
				for (int i = PRI_iCountStart; i <= PRI_iCountEnd; i++) {
					if (i == iIndex) {
						continue;
					}
					oCell = oRow.Cells[i];
					oTable = oCell.Tag as Hashtable;

					if (oTable != null) {
						if (oTable.ContainsKey(sAccKey)) {
							oTable.Remove(sAccKey);
							if (oTable.Count == 0) {
								oCell.Value = string.Empty;
								oCell.ResetBackColor();
							}
							else {
								oCell.Value = oTable.Count.ToString();
							}

							UpdateCellTotal(oCell.FieldName, i, false);
							// Stopping at the first match relies on the one-cell-per-key rule.
							break;
						}
					}
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Drops the account key from the first count cell in the row that holds it, and decrements
		/// that column's header total. It does the same work as the second half of UpdateCell but
		/// checks every column.
		/// </summary>
		private void RemoveFromCells(CellRow oRow, string sAccKey) {
			try {
				Cell oCell;
				Hashtable oTable;

				for (int i = PRI_iCountStart; i <= PRI_iCountEnd; i++) {
					oCell = oRow.Cells[i];
					oTable = oCell.Tag as Hashtable;

					if (oTable != null) {
						if (oTable.ContainsKey(sAccKey)) {
							oTable.Remove(sAccKey);
							if (oTable.Count == 0) {
								oCell.Value = string.Empty;
								oCell.ResetBackColor();
							}
							else {
								oCell.Value = oTable.Count.ToString();
							}

							UpdateCellTotal(oCell.FieldName, i, false);
							break;
						}
					}
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void SetDefaultAlgorithm() {
			try {
				PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
				PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Stores the int as the enum and shows its combo label. BuyMargin, SellMargin and
		/// AvailableMargin all show "Available Margin". A value matching no case still changes
		/// PRI_oRiskAlgorithm but leaves the combo selection as it was.
		/// </summary>
		private void ApplyRiskAlgorithm(int iRiskAlgorithm) {
			try {
				PRI_oRiskAlgorithm = (RiskAlgorithmNew)iRiskAlgorithm;

				switch (PRI_oRiskAlgorithm) {
					case RiskAlgorithmNew.MaxLoss:
						PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
						break;
					case RiskAlgorithmNew.AccountBalance:
						PRI_oCbAlertBy.SelectedItem = "Account Balance";
						break;
					case RiskAlgorithmNew.NetOpenValue:
						PRI_oCbAlertBy.SelectedItem = "Net Open Value";
						break;
					case RiskAlgorithmNew.BuyMargin:
						PRI_oCbAlertBy.SelectedItem = "Available Margin";
						break;
					case RiskAlgorithmNew.SellMargin:
						PRI_oCbAlertBy.SelectedItem = "Available Margin";
						break;
					case RiskAlgorithmNew.AvailableMargin:
						PRI_oCbAlertBy.SelectedItem = "Available Margin";
						break;
					case RiskAlgorithmNew.QuantityLimits:
						PRI_oCbAlertBy.SelectedItem = "Quantity Limits";
						break;
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Adjusts the header-row cell for sFieldName, whose value is a count kept as a string.
		/// Adding to an empty cell writes "1" and sets that column's colour, while adding to a
		/// non-empty cell increments it; removing from "3" gives "2". Removing from "1" or lower
		/// clears the text and colour, and removing from an empty cell does nothing. A value that
		/// is not numeric makes Convert.ToInt32 throw, and the exception is logged.
		/// </summary>
		private void UpdateCellTotal(string sFieldName, int iIndex, bool bPositive) {
			try {
				// Header row 0 must be a ValueRow, or this cast throws.
				CellRow oHeaderRow = (ValueRow)PRI_oGrid.FixedHeaderRows[0];
				Cell oCell = oHeaderRow.Cells[sFieldName];

				int iValue;
				string sVal = oCell.Value as string;

				if (bPositive) {

					if (string.IsNullOrEmpty(sVal)) {
						oCell.Value = 1.ToString();

						switch (sFieldName) {
							case "Profit":
								oCell.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
								break;
							case "Moderate":
								oCell.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
								break;
							case "High Loss":
								oCell.BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
								break;
							case "No Position":
								oCell.BackColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
								break;
							default:
								break;
						}

						return;
					}
					oCell.Value = (Convert.ToInt32(sVal) + 1).ToString();
				}
				else {
					if (string.IsNullOrEmpty(sVal)) {
						return;
					}

					iValue = Convert.ToInt32(sVal) - 1;

					if (iValue <= 0) {
						oCell.Value = string.Empty;
						oCell.ResetBackColor();
					}
					else {
						oCell.Value = iValue.ToString();
					}
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		#region INotification Members
		public string GetToken() {
			return null;
		}

		/// <summary>
		/// Dispatches on the message code. Account messages reprocess the account and may scroll
		/// the IB grid back to its top, and limit messages upsert a row in the matching grid. Codes
		/// with no case are ignored. The disposal check keeps late notifications from touching
		/// controls of a closed form.
		/// </summary>
		public void OnGenNotify(NotifyMsg oMsg) {
			try {
				string sKey = oMsg.sKey;

				if (Disposing || IsDisposed) {
					return;
				}

				switch (oMsg.iMessage) {
					case (int)Ses.SES_ACCOUNT_RECORD:
					case (int)Ses.SES_ACCOUNT_SNAPSHOT_BALANCE:
					case (int)Ses.SES_ACCOUNT_MODIFIED:
						ProcessAccountData(sKey);
						HandleBringIntoView();
						break;
					case (int)Ses.SES_ACCOUNT_ACTIVATED:
						NotifyMsgAcc oAccMsg;

						// A message that has the activation code but is not a NotifyMsgAcc is
						// ignored.
						if ((oAccMsg = oMsg as NotifyMsgAcc) == null) {
							return;
						}

						if (oAccMsg.bActivated) {
							ProcessAccountData(sKey);
							HandleBringIntoView();
						}
						else if (oAccMsg.bInActivated && AppMain.PUB_oMainFrame.CanHideInactiveAccounts()) {
							RemoveAccountData(sKey);
						}
						break;
					case (int)Ses.SES_IB_LIMITS_RECORD:
					case (int)Ses.SES_IB_LIMITS_SNAPSHOT:
					case (int)Ses.SES_IB_LIMITS_MODIFIED:
						UpdateIBLimits(sKey);
						break;
					case (int)Ses.SES_FCM_LIMITS_RECORD:
					case (int)Ses.SES_FCM_LIMITS_SNAPSHOT:
						UpdateFCMLimits(sKey);
						break;
					case (int)Ses.SES_CF_LIMITS_RECORD:
					case (int)Ses.SES_CF_LIMITS_SNAPSHOT:
						UpdateCFLimits(sKey);
						break;
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Upserts the IB grid row for a key found in the IB store. PRI_oTags maps the key to its
		/// DataRow, so a known key is repopulated with the false flag and a new key gets a new row
		/// populated with true. EndEdit commits either change to the grid.
		/// </summary>
		private void UpdateIBLimits(string sKey) {
			try {
				DataRow oRow;
				IBRecord oRecord;
				if (!AppMain.PUB_oIBStore.Contains(sKey, out oRecord)) {
					return;
				}

				if (PRI_oTags.ContainsKey(sKey)) {
					oRow = PRI_oTags[sKey];

					PopulateRow(sKey, oRecord, oRow, false);
					oRow.EndEdit();
				}
				else {
					oRow = PRI_oGrid.DataRows.AddNew();

					PopulateRow(sKey, oRecord, oRow, true);

					// The row Tag carries the key that TryIBRisk, TryIBCash and ShowIBDash read
					// back later.
					oRow.Tag = sKey;
					PRI_oTags.Add(sKey, oRow);
					oRow.EndEdit();
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Works like UpdateIBLimits for the FCM grid, with one extra step for a new key. If the
		/// first footer row's FCM cell already holds that key, the footer row is removed and
		/// AddAnFCMRow is called before the data row is added.
		/// </summary>
		private void UpdateFCMLimits(string sKey) {
			try {
				DataRow oRow;
				CellRow oFooterRow;
				FCMRecord oRecord;
				if (!AppMain.PUB_oFCMStore.Contains(sKey, out oRecord)) {
					return;
				}

				if (PRI_oTagsFCM.ContainsKey(sKey)) {
					oRow = PRI_oTagsFCM[sKey];

					PopulateRowFCM(sKey, oRecord, oRow, false);
					oRow.EndEdit();
				}
				else {
					if (PRI_oGdFCM.FooterRows.Count > 0) {
						// A footer row that is not a CellRow leaves oFooterRow null, and the next
						// line's exception is logged.
						oFooterRow = PRI_oGdFCM.FooterRows[0] as CellRow;
						if (oFooterRow.Cells["FCM"].Value as string == sKey) {
							oFooterRow.Remove();
							AddAnFCMRow();
						}
					}

					oRow = PRI_oGdFCM.DataRows.AddNew();

					PopulateRowFCM(sKey, oRecord, oRow, true);

					oRow.Tag = sKey;
					PRI_oTagsFCM.Add(sKey, oRow);
					oRow.EndEdit();
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Works like UpdateIBLimits for the CF grid and the CF store, tracked in PRI_oTagsCF.
		/// </summary>
		private void UpdateCFLimits(string sKey) {
			try {
				DataRow oRow;
				CFRecord oRecord;
				if (!AppMain.PUB_oCFStore.Contains(sKey, out oRecord)) {
					return;
				}

				if (PRI_oTagsCF.ContainsKey(sKey)) {
					oRow = PRI_oTagsCF[sKey];

					PopulateRowCF(sKey, oRecord, oRow, false);
					oRow.EndEdit();
				}
				else {
					oRow = PRI_oGdCF.DataRows.AddNew();

					PopulateRowCF(sKey, oRecord, oRow, true);

					oRow.Tag = sKey;
					PRI_oTagsCF.Add(sKey, oRow);
					oRow.EndEdit();
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		#endregion

		/// <summary>
		/// A left double-click opens an IB dashboard for the clicked row. A single right-click
		/// makes the cell current, sets the enforcement menu text and shows the IB menu at the
		/// mouse position. Any other click is ignored.
		/// </summary>
		private void oCell_MouseDown(object oSender, MouseEventArgs oArgs) {
			try {
				Cell oCell;

				if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 2)) {
					if ((oCell = oSender as Cell) != null) {
						ShowIBDash(oCell.ParentRow);
					}
					return;
				}

				if (!((oArgs.Button == MouseButtons.Right) && (oArgs.Clicks == 1))) {
					return;
				}

				// A sender that is not a Cell makes oCell null, and the exception on the next line
				// is logged.
				oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;

				PRI_oGrid.CurrentRow = oRow;
				PRI_oGrid.CurrentCell = oCell;

				// The label is refreshed on each open so it matches the row's current "Exposure
				// Status".
				PRI_oMnuEnforceIB.Text = GetMenuText(oRow);

				PRI_oMnuIB.Show(PRI_oGrid, PRI_oGrid.PointToClient(System.Windows.Forms.Control.MousePosition));
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Right-click handling for the FCM grid; unlike the IB grid there is no double-click
		/// action.
		/// </summary>
		private void oCell_MouseDownFCM(object oSender, MouseEventArgs oArgs) {
			try {
				if (!((oArgs.Button == MouseButtons.Right) && (oArgs.Clicks == 1))) {
					return;
				}

				var oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;

				PRI_oGdFCM.CurrentRow = oRow;
				PRI_oGdFCM.CurrentCell = oCell;

				PRI_oMnuEnformceFCM.Text = GetMenuText(oRow);

				PRI_oMnuFCM.Show(PRI_oGdFCM, PRI_oGdFCM.PointToClient(System.Windows.Forms.Control.MousePosition));
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Any "Exposure Status" value other than FCMDash.ENABLED, including null or a non-string,
		/// gives the enable wording. An exception gives an empty label.
		/// </summary>
		private string GetMenuText(CellRow oRow) {
			try {
				if (oRow.Cells["Exposure Status"].Value as string == FCMDash.ENABLED) {
					return "Disable Limits Enforcement";
				}
				else {
					return "Enable Limits Enforcement";
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Right-click handling for the CF grid; its menu has no enforcement text to update.
		/// </summary>
		private void oCell_MouseDownCF(object oSender, MouseEventArgs oArgs) {
			try {
				if (!((oArgs.Button == MouseButtons.Right) && (oArgs.Clicks == 1))) {
					return;
				}

				var oCell = oSender as Cell;
				PRI_oGdCF.CurrentRow = oCell.ParentRow;
				PRI_oGdCF.CurrentCell = oCell;

				PRI_oMnuCF.Show(PRI_oGdCF, PRI_oGdCF.PointToClient(System.Windows.Forms.Control.MousePosition));
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Opens a new non-modal IBDash each call. It passes the IB field taken from the row's Tag
		/// key, the current algorithm as an int, the checked state of six menu items and Attached.
		/// </summary>
		private void ShowIBDash(Xceed.Grid.Row oRow) {
			try {
				IBDash oIBDash = new IBDash(MainFrame.getIBField(oRow.Tag as string, 0), (int)PRI_oRiskAlgorithm, PRI_oMnuAL.Checked, PRI_oMnuAB.Checked, PRI_oMnuAM.Checked, PRI_oMnuQL.Checked
											, PRI_oMnuOPL.Checked, PRI_oMnuPL.Checked
											, Attached
									  );

				oIBDash.Show();
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Checks keys in priority order: the configurable hot key (only when enabled), Return or
		/// Ctrl+I, Ctrl+E by focused grid, then Ctrl+H by focused grid. A matched key returns the
		/// Try helper's result directly, so base handling is skipped even when the helper returns
		/// false. Ctrl+E or Ctrl+H with no listed grid focused falls through to base. An exception
		/// returns true, so the key is swallowed.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData) {
			try {
				// The hot key is tested first, so if it is configured as Return it takes
				// precedence over opening the dashboard.
				if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled) {
					return TryRowContextMenu();
				}
				else if ((oKeyData == Keys.Return) || (oKeyData == (Keys.I | Keys.Control))) {
					return TryShowIBDash();
				}
				else if (oKeyData == (Keys.E | Keys.Control)) {
					if (PRI_oGdFCM.Focused) {
						return TryFCMRisk();
					}
					else if (PRI_oGdCF.Focused) {
						return TryCFRisk();
					}
					else if (PRI_oGrid.Focused) {
						return TryIBRisk();
					}
				}
				else if (oKeyData == (Keys.H | Keys.Control)) {
					if (PRI_oGdFCM.Focused) {
						return TryFCMCash();
					}
					else if (PRI_oGrid.Focused) {
						return TryIBCash();
					}
				}
				return base.ProcessCmdKey(ref oMsg, oKeyData);
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Chooses the grid and menu by focus in the order FCM, CF, IB, and needs both a current
		/// row and a current cell. It makes that row the only selection and shows the menu at the
		/// cell's Bounds X and Y. It returns false when there is nothing to act on.
		/// </summary>
		private bool TryRowContextMenu() {
			try {
				Xceed.Grid.Row oRow;
				Cell oCell;
				GridEx oGd;
				ContextMenuStrip oMenu;

				if (PRI_oGdFCM.Focused) {
					oGd = PRI_oGdFCM;
					oMenu = PRI_oMnuFCM;
				}
				else if (PRI_oGdCF.Focused) {
					oGd = PRI_oGdCF;
					oMenu = PRI_oMnuCF;
				}
				else if (PRI_oGrid.Focused) {
					oGd = PRI_oGrid;
					oMenu = PRI_oMnuIB;
				}
				else {
					return false;
				}

				oRow = oGd.CurrentRow;
				if (oRow == null) {
					return false;
				}

				oCell = oGd.CurrentCell;
				if (oCell == null) {
					return false;
				}

				oGd.SelectedRows.Clear();
				oGd.SelectedRows.Add(oRow);
				oGd.CurrentRow = oRow;
	
				oMenu.Show(oGd, new Point(oCell.Bounds.X, oCell.Bounds.Y));
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Works only while the IB grid has focus and its current row is a DataRow, so header and
		/// footer rows never open a dashboard. MnuIBDashClick goes through the same checks.
		/// </summary>
		private bool TryShowIBDash() {
			try {
				if (!PRI_oGrid.Focused) {
					return false;
				}
				DataRow oRow = PRI_oGrid.CurrentRow as DataRow;

				if (oRow == null) {
					return false;
				}
				ShowIBDash(oRow);
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Leaves a marker in the row's "Max Buy Exposure" cell Tag: null if the edit left the
		/// value unchanged, a boxed 0 if it changed it. oCell_EditLeft reads it afterwards. Null
		/// values on either side compare as empty strings.
		/// </summary>
		private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs) {
			try {
				Cell oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;

				string sVal = (oCell.Value == null) ? "" : oCell.Value as string;
				string sNewVal = (oArgs.NewValue == null) ? "" : oArgs.NewValue as string;

				if (sVal == sNewVal) {
					oRow.Cells["Max Buy Exposure"].Tag = null;
				}
				else {
					oRow.Cells["Max Buy Exposure"].Tag = 0;
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Works like oCell_LeavingEdit. In addition, on a ValueRow an FCM key that already exists
		/// in the FCM store is refused with a message and the edit is cancelled before any marker
		/// is set.
		/// </summary>
		private void oCell_LeavingEditFCM(object oSender, LeavingEditEventArgs oArgs) {
			try {
				Cell oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;

				string sVal = (oCell.Value == null) ? "" : oCell.Value as string;
				string sNewVal = (oArgs.NewValue == null) ? "" : oArgs.NewValue as string;

				if ((oRow is ValueRow) && AppMain.PUB_oFCMStore.Contains(sNewVal)) {
					AppMain.pMessage("FCM already added");
					oArgs.Cancel = true;
					return;
				}

				if (sVal == sNewVal) {
					oRow.Cells["Max Buy Exposure"].Tag = null;
				}
				else {
					oRow.Cells["Max Buy Exposure"].Tag = 0;
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Reads back the marker from oCell_LeavingEdit; a non-null Tag must be a boxed int for
		/// this cast to succeed.
		/// </summary>
		private void oCell_EditLeft(object oSender, EditLeftEventArgs oArgs) {
			try {
				Cell oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;

				if (oRow.Cells["Max Buy Exposure"].Tag == null) {
					return;
				}

				int iModifyFlag = (int)oRow.Cells["Max Buy Exposure"].Tag;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void oCell_EditLeftFCM(object oSender, EditLeftEventArgs oArgs) {
			try {
				Cell oCell = oSender as Cell;
				CellRow oRow = oCell.ParentRow;

				if (oRow.Cells["Max Buy Exposure"].Tag == null) {
					return;
				}

				int iModifyFlag = (int)oRow.Cells["Max Buy Exposure"].Tag;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// A left-click on the form ends any edit in progress through LeaveEdit(true). The grids
		/// are checked in the order IB, FCM, CF, and only the first grid found editing is handled.
		/// </summary>
		private void FrmMouseDown(object oSender, MouseEventArgs oArgs) {
			try {
				if (oArgs.Button != MouseButtons.Left) {
					return;
				}

				if ((PRI_oGrid.CurrentCell != null) && PRI_oGrid.CurrentCell.IsBeingEdited) {
					PRI_oGrid.CurrentCell.LeaveEdit(true);
				}
				else if ((PRI_oGdFCM.CurrentCell != null) && PRI_oGdFCM.CurrentCell.IsBeingEdited) {
					PRI_oGdFCM.CurrentCell.LeaveEdit(true);
				}
				else if ((PRI_oGdCF.CurrentCell != null) && PRI_oGdCF.CurrentCell.IsBeingEdited) {
					PRI_oGdCF.CurrentCell.LeaveEdit(true);
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// PRI_bCanBringIntoView is true only while the first sorted IB row is also the first
		/// visible row. HandleBringIntoView relies on this flag, so auto-scrolling happens only
		/// when the view is already at the top. The suppress flag keeps that method's own scrolling
		/// from changing it here.
		/// </summary>
		private void GdFirstVisibleRowChanged(object oSender, EventArgs oArgs) {
			try {
				if (PRI_bSupressBringView) {
					return;
				}

				ReadOnlyDataRowList aoRow = PRI_oGrid.GetSortedDataRows(true);

				if (aoRow[0] == PRI_oGrid.FirstVisibleRow) {
					PRI_bCanBringIntoView = true;
				}
				else {
					PRI_bCanBringIntoView = false;
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// After an account update, scrolls the first sorted IB row back into view, but only if the
		/// view was at the top and the grid is visible. The suppress flag is set around
		/// BringIntoView so GdFirstVisibleRowChanged ignores the scroll.
		/// </summary>
		private void HandleBringIntoView() {
			try {
				if (!PRI_bCanBringIntoView) {
					return;
				}

				ReadOnlyDataRowList aoRow = PRI_oGrid.GetSortedDataRows(true);

				if ((aoRow.Count > 0) && PRI_oGrid.Visible) {
					if (aoRow[0] != PRI_oGrid.FirstVisibleRow) {
						try {
							PRI_bSupressBringView = true;
							aoRow[0].BringIntoView();
							PRI_bSupressBringView = false;

							PRI_bCanBringIntoView = true;
						}
						catch { }
					}
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Scrolls the given grid to its first sorted row unconditionally, ignoring both
		/// bring-into-view flags.
		/// </summary>
		private void HandleBringIntoView(GridEx oGd) {
			try {
				ReadOnlyDataRowList aoRow = oGd.GetSortedDataRows(true);

				if (aoRow.Count > 0) {
					try {
						aoRow[0].BringIntoView();
					}
					catch { }
				}
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// The menu handlers discard the Try result; that bool is only used by ProcessCmdKey.
		/// </summary>
		private void MnuFCMRiskClick(object oSender, EventArgs oArgs) {
			try {
				TryFCMRisk();
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Needs a current FCM row whose Tag holds a key, then opens RiskLimitFCM for that key. It
		/// returns true after an exception so the key is still treated as handled.
		/// </summary>
		private bool TryFCMRisk() {
			try {
				if (PRI_oGdFCM.CurrentRow == null) {
					return false;
				}

				if (PRI_oGdFCM.CurrentRow.Tag == null) {
					return false;
				}

				RiskLimitFCM oForm = new RiskLimitFCM(PRI_oGdFCM.CurrentRow.Tag as string, Attached);
				oForm.Show();
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		private void MnuCFRiskClick(object oSender, EventArgs oArgs) {
			try {
				TryCFRisk();
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Works like TryFCMRisk for the CF grid, opening RiskLimitCF.
		/// </summary>
		private bool TryCFRisk() {
			try {
				if (PRI_oGdCF.CurrentRow == null) {
					return false;
				}

				if (PRI_oGdCF.CurrentRow.Tag == null) {
					return false;
				}

				RiskLimitCF oForm = new RiskLimitCF(PRI_oGdCF.CurrentRow.Tag as string, Attached);
				oForm.Show();
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		private void MnuIBDashClick(object oSender, EventArgs oArgs) {
			try {
				TryShowIBDash();
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void MnuIBRiskClick(object oSender, EventArgs oArgs) {
			try {
				TryIBRisk();
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Works like TryFCMRisk for the IB grid, opening RiskLimitIB.
		/// </summary>
		private bool TryIBRisk() {
			try {
				if (PRI_oGrid.CurrentRow == null) {
					return false;
				}

				if (PRI_oGrid.CurrentRow.Tag == null) {
					return false;
				}

				RiskLimitIB oForm = new RiskLimitIB(PRI_oGrid.CurrentRow.Tag as string, Attached);
				oForm.Show();
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Needs a current IB row with a Tag key, then opens SetCashIB owned by this form.
		/// </summary>
		private bool TryIBCash() {
			try {
				if (PRI_oGrid.CurrentRow == null) {
					return false;
				}

				if (PRI_oGrid.CurrentRow.Tag == null) {
					return false;
				}

				SetCashIB oForm = new SetCashIB(PRI_oGrid.CurrentRow.Tag as string);
				oForm.Owner = this;
				oForm.Show();
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		/// <summary>
		/// Works like TryIBCash for the FCM grid, opening SetCashFCM.
		/// </summary>
		private bool TryFCMCash() {
			try {
				if (PRI_oGdFCM.CurrentRow == null) {
					return false;
				}

				if (PRI_oGdFCM.CurrentRow.Tag == null) {
					return false;
				}

				SetCashFCM oForm = new SetCashFCM(PRI_oGdFCM.CurrentRow.Tag as string);
				oForm.Owner = this;
				oForm.Show();
				return true;
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}

		private void MnuEnforceIBClick(object oSender, EventArgs oArgs) {
			try {
				TryIBEnforce();
			}
			catch (Exception ex) {
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
