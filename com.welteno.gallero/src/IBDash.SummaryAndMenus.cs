/*
 * Manages the optional summary row pinned at the top of the account grid, the number-format and
 * negative-colour options, and the context-menu actions for a selected account. ToggleSummary
 * flips PRI_bSummary, keeps the menu item and checkbox in step, and inserts or removes the summary
 * row, then resets its summable cells. The whole-numbers and separators toggles set two format
 * strings and then repopulate every row in PRI_oTagList. Most account menu handlers resolve the
 * current account with GetAccKey and open a form for it, returning quietly when no key is found.
 * Every method catches exceptions and logs them through AppMain.PUB_oCommonFuns.addToLog instead
 * of letting them reach the UI.
 */
namespace com.welteno.gallero {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using Xceed.Grid;
	using Xceed.Grid.Editors;
	using Xceed.Editors;
	using Xceed.Grid.Collections;
	using Xceed.Utils.Data;
	using Xceed.Utils;

	public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable {
		/// <summary>
		/// Static, so it is shared by all IBDash instances. Keys are account keys already requested
		/// through OnApplyFilter, and values are stored as null, so only key presence matters.
		/// Nothing in this file removes entries.
		/// </summary>
		public static Dictionary<string, string> PUB_oAccs = new Dictionary<string, string>();

		private enum Alert { Red, Yellow, Green };

		private class TagValue {
			public double dValue = 0;
		}
		/// <summary>
		/// ClearSummary attaches a fresh instance to each summable summary cell, so that column's
		/// accumulator restarts at 0.
		/// </summary>
		private class STagValue {
			public double dValue = 0;
		}

		private void ToggleSummary() {
			try {
				PRI_bSummary = !PRI_bSummary;
				PRI_oMnuSummary.Checked = PRI_bSummary;
				PRI_oChkSummary.Checked = PRI_bSummary;
				// Hiding removes the row from the fixed header rows and moves the manager row back
				// inside the grid.
				if(!PRI_bSummary) {
					PRI_oGrid.FixedHeaderRows.Remove(PRI_oSRow);
					PRI_oGrid.ManagerRowLocation = ManagerRowLocation.Inside;
				} else {
					// The row is created only once and reused on later toggles.
					if(PRI_oSRow == null) {
						PRI_oSRow = new CustomValueRow();
					}
					// Index 0 places the summary above any other fixed header row.
					PRI_oGrid.FixedHeaderRows.Insert(0, PRI_oSRow);
					PRI_oSRow.MinHeight = 17;
					PRI_oGrid.ManagerRowLocation = ManagerRowLocation.Outside;
					PRI_oSRow.Cells["Account"].Value = "Summary";
					PRI_oSRow.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
					// ClearSummary runs before InitSummary, so the summable cells already hold
					// zeroed STagValue tags and empty text when InitSummary runs.
					ClearSummary();
					InitSummary();
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The early return matters because PRI_oSRow is created lazily in ToggleSummary. Cells
		/// whose field is not summable, such as the "Summary" label in Account, are left untouched.
		/// </summary>
		private void ClearSummary() {
			try {
				if(!PRI_bSummary) {
					return;
				}
				foreach(Cell oCell in PRI_oSRow.Cells) {
					if(IsSummableField(oCell.FieldName)) {
						oCell.Tag = new STagValue();
						oCell.Value = String.Empty;
					}
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Exact, case-sensitive match against eleven column names. Any other name, including null,
		/// returns false.
		/// </summary>
		private bool IsANumber(string sFieldName) {
			try {
				if(sFieldName == "Buy Exposure"
				|| sFieldName == "Sell Exposure"
				|| sFieldName == "Net Position"
				|| sFieldName == "Buy Limit"
				|| sFieldName == "Sell Limit"
				|| sFieldName == "Order Buy Qty"
				|| sFieldName == "Order Sell Qty"
				|| sFieldName == "Fill Buy Qty"
				|| sFieldName == "Fill Sell Qty"
				|| sFieldName == "Max Order Qty"
				|| sFieldName == "Loss Limit") {
					return true;
				}
				return false;
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		/// <summary>
		/// Routes through ToggleSummary, which also updates the menu item, so both controls stay in
		/// sync.
		/// </summary>
		private void ChkSummaryClick(object oSender, EventArgs oArgs) {
			try {
				this.ToggleSummary();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Maps the two menu options to the format strings. With separators and whole numbers, both
		/// are "N0". With separators only, D is "N2" and W is "N0". With whole numbers only, both
		/// are "F0". With neither, both are null. For example, 1234.5 renders as "1,234.50" with
		/// N2, "1,235" with N0 and "1235" with F0 under an invariant-style culture. PRI_sFMT_W
		/// never gets decimal places.
		/// </summary>
		private void SetFormatting() {
			try {
				if(PRI_oMnuSeparators.Checked) {
					if(PRI_oMnuWholeNumbers.Checked) {
						PRI_sFMT_D = "N0";
						PRI_sFMT_W = "N0";
					} else {
						PRI_sFMT_D = "N2";
						PRI_sFMT_W = "N0";
					}
				} else {
					if(PRI_oMnuWholeNumbers.Checked) {
						PRI_sFMT_D = "F0";
						PRI_sFMT_W = "F0";
					} else {
						PRI_sFMT_D = null;
						PRI_sFMT_W = null;
					}
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// The order matters: the format strings must be updated before UpdateNumbers re-renders
		/// the rows, or the rows would keep the old format.
		/// </summary>
		private void UpdateFormatting() {
			try {
				SetFormatting();
				UpdateNumbers();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		private void MnuWholeNumbersClick(object oSender, EventArgs oArgs) {
			try {
				// The menu item is toggled first and the checkbox copies its state, so the two
				// controls cannot disagree.
				PRI_oMnuWholeNumbers.Checked = !PRI_oMnuWholeNumbers.Checked;
				PRI_oChkWholeNumbers.Checked = PRI_oMnuWholeNumbers.Checked;
				UpdateFormatting();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		private void MnuSeparatorsClick(object oSender, EventArgs oArgs) {
			try {
				PRI_oMnuSeparators.Checked = !PRI_oMnuSeparators.Checked;
				PRI_oChkSeparators.Checked = PRI_oMnuSeparators.Checked;
				UpdateFormatting();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Calls PopulateRow again for every tagged row, looking up its AccountRecord in the global
		/// store, so all cells pick up the current format strings.
		/// </summary>
		private void UpdateNumbers() {
			try {
				AccountRecord oAR;
				foreach(KeyValuePair<string, DataRow> oKVP in PRI_oTagList) {
					AppMain.PUB_oAccountStore.Contains(oKVP.Key, out oAR);
					PopulateRow(oKVP.Key, oKVP.Value, oAR, false);
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The dropdown is closed before the window opens. Preferences receives a clone of the
		/// global options, not the live object. Owner is assigned only when the window is not
		/// already visible.
		/// </summary>
		private void MnuConfigureAlertClick(object oSender, EventArgs oArgs) {
			try {
				PRI_oMnuAlertSettings.Close();
				GlobalOptions oGlobalOptions = (GlobalOptions)AppMain.PUB_oGlobalOptions.Clone();
				Preferences oPreferences = Preferences.Instance(oGlobalOptions);
				if(!oPreferences.Visible) {
					oPreferences.Owner = this;
				}
				oPreferences.Show();
				oPreferences.Select();
				oPreferences.Focus();
				oPreferences.SelectRMS();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Reads the checkbox state, then applies or clears the negative colour on every data row.
		/// The summary row is handled only while it is shown.
		/// </summary>
		private void LblNegColorClick(object oSender, EventArgs oArgs) {
			try {
				PRI_bNegColor = PRI_oChkNegColor.Checked;
				for(int iLoop = 0; iLoop < PRI_oGrid.DataRows.Count; iLoop++) {
					if(PRI_bNegColor) {
						UpdateNegColor(PRI_oGrid.DataRows[iLoop]);
					} else {
						ResetNegColor(PRI_oGrid.DataRows[iLoop]);
					}
				}
				if(PRI_bSummary) {
					if(PRI_bNegColor) {
						UpdateNegColor(PRI_oSRow); 
					} else {
						ResetNegColor(PRI_oSRow);
					}
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Closes the dropdown, then defers ShowPreferences through BeginInvoke, so the window
		/// opens after the current click has finished on the UI thread.
		/// </summary>
		private void LblSetNegColorClick(object oSender, EventArgs oArgs) {
			try {
				PRI_oMoreDp.Close();
				this.BeginInvoke(new Action(this.ShowPreferences));
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void ShowPreferences() {
			try {
				GlobalOptions oGlobalOptions = (GlobalOptions)AppMain.PUB_oGlobalOptions.Clone();
				Preferences oPreferences = Preferences.Instance(oGlobalOptions);
				if(!oPreferences.Visible) {
					oPreferences.Owner = this;
				}
				oPreferences.Show();
				oPreferences.SelectColors("NegativeNumberColor");
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// The four auto-liquidation reset handlers share one pattern. Each needs an account key
		/// and a passing availability check, then opens an unowned-by-default form with Owner set
		/// to this dashboard. The boolean argument is false here and true in the IB variants.
		/// </summary>
		private void MnuResetALTVClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				if(!IsALTVAvailable()) {
					return;
				}
				SetAutoLiqValue oForm = new SetAutoLiqValue(GetIBId(sAccKey), sAccKey, false);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuResetALTVIBClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				if(!IsALTVAvailable()) {
					return;
				}
				SetAutoLiqValue oForm = new SetAutoLiqValue(GetIBId(sAccKey), sAccKey, true);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The EOD variants are gated by IsALTVEODAvailable instead of IsALTVAvailable and open
		/// SetAutoLiqValueEOD.
		/// </summary>
		private void MnuResetALTVEODClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				if(!IsALTVEODAvailable()) {
					return;
				}
				SetAutoLiqValueEOD oForm = new SetAutoLiqValueEOD(GetIBId(sAccKey), sAccKey, false);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuResetALTVEODIBClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				if(!IsALTVEODAvailable()) {
					return;
				}
				SetAutoLiqValueEOD oForm = new SetAutoLiqValueEOD(GetIBId(sAccKey), sAccKey, true);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The three SLL handlers check only for an account key, with no availability check. They
		/// differ only in the AutoLiqLevel passed: FCM, IB or Trd.
		/// </summary>
		private void MnuResetSLL_FCMClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				SetAutoLiqSLLBal oForm = new SetAutoLiqSLLBal(GetIBId(sAccKey), sAccKey, SetAutoLiqSLLBal.AutoLiqLevel.FCM);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuResetSLL_IBClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				SetAutoLiqSLLBal oForm = new SetAutoLiqSLLBal(GetIBId(sAccKey), sAccKey, SetAutoLiqSLLBal.AutoLiqLevel.IB);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuResetSLL_TrdClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				SetAutoLiqSLLBal oForm = new SetAutoLiqSLLBal(GetIBId(sAccKey), sAccKey, SetAutoLiqSLLBal.AutoLiqLevel.Trd);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Maps user type "1", "2" or "3" to its menu item. Any other value leaves oMLO null, so
		/// the next line throws and the catch logs the exception.
		/// </summary>
		private void SetMnuLiqOnly(string sUserType, bool bEnable) {
			try {
				ToolStripMenuItem oMLO = null;
				switch(sUserType) {
					case "1" : // FCM
						oMLO=PRI_oMnuLiqOnlyFCM;
						break;
					case "2" : // IB
						oMLO=PRI_oMnuLiqOnlyIB;
						break;
					case "3" : // Trd
						oMLO=PRI_oMnuLiqOnly;
						break;
				}
				// Returns early when the item already has the requested state. Otherwise it sets
				// both the check mark and the highlight colour (Pink when enabled, Transparent
				// when not).
				if(oMLO.Checked == bEnable) {
					return;
				}
				if(bEnable) {
					oMLO.Checked = true;
					oMLO.BackColor = Color.Pink;
				} else {
					oMLO.Checked = false;
					oMLO.BackColor = Color.Transparent;
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Runs as the context menu opens. If there is no key or no stored AccountRecord, it
		/// returns before any item is refreshed, so the items keep their previous state. Fields
		/// 111, 142 and 143 count as enabled only when they equal the exact string "enabled".
		/// </summary>
		private void MnuAccOpening(object oSender, System.ComponentModel.CancelEventArgs oArgs) {
			try {
				AccountRecord oAccRec;
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				if(!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec)) {
					return;
				}
				SetMnuLiqOnly("1", oAccRec.Get(111) == "enabled");
				SetMnuLiqOnly("2", oAccRec.Get(142) == "enabled");
				SetMnuLiqOnly("3", oAccRec.Get(143) == "enabled");

				ColumnEx oColEx = PRI_oGrid.CurrentCell?.ParentColumn as ColumnEx;
				// The custom-colour submenu and its separator are shown only for a user-defined
				// ColumnEx column.
				if(oColEx != null && oColEx.UserDefined) {
					this.PRI_oMnuCC.Visible = true;
					this.PRI_oMnuSepCCol.Visible = true;
					// The colour items are enabled only when the current cell has a value, which
					// is quoted in their text, for example "Forecolor '42'". Each item is checked
					// when the saved column data already holds a colour in that slot.
					if(PRI_oGrid.CurrentCell?.Value != null) {
						SvColumnData oSvColumnData = PRI_oGrid.GetUserData(this.PRI_oUserData2, PRI_oGrid.CurrentCell);
						this.PRI_oMnuCCForeColTxt.Text = "Forecolor '" + PRI_oGrid.CurrentCell?.Value + "'";
						this.PRI_oMnuCCForeColTxt.Checked = (oSvColumnData != null && oSvColumnData[SvColumnDataPos.ForeColor] != null);
						this.PRI_oMnuCCBackColTxt.Text = "Backcolor '" + PRI_oGrid.CurrentCell?.Value + "'";
						this.PRI_oMnuCCBackColTxt.Checked = (oSvColumnData != null && oSvColumnData[SvColumnDataPos.BackColor] != null);
						this.PRI_oMnuCCForeColTxt.Enabled = true;
						this.PRI_oMnuCCBackColTxt.Enabled = true;
						this.PRI_oMnuCCResetForeCol.Enabled = true;
						this.PRI_oMnuCCResetBackCol.Enabled = true;
					} else {
						this.PRI_oMnuCCForeColTxt.Text = "Forecolor";
						this.PRI_oMnuCCBackColTxt.Text = "Backcolor";
						this.PRI_oMnuCCForeColTxt.Enabled = false;
						this.PRI_oMnuCCBackColTxt.Enabled = false;
						this.PRI_oMnuCCResetForeCol.Enabled = false;
						this.PRI_oMnuCCResetBackCol.Enabled = false;
					}
				} else {
					this.PRI_oMnuCC.Visible = false;
					this.PRI_oMnuSepCCol.Visible = false;
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnAddAccClick(object oSender, EventArgs oArgs) {
			try {
				// An IB must be selected first. Otherwise the user is prompted and focus moves to
				// the IB combo box.
				if(String.IsNullOrEmpty(PRI_sIBID)) {
					AppMain.pMessage("Select an IB");
					PRI_oCbIB.Select();
					PRI_oCbIB.Focus();
					return;
				}
				// The AddAccount window is created once and reused, and its filter callback is
				// reassigned on each open.
				if(PRI_oAddAccount == null) {
					PRI_oAddAccount = new AddAccount(false);
				}
				PRI_oAddAccount.Owner = this;
				PRI_oAddAccount.OnApplyFilter = new AddAccount.ApplyFilter(OnApplyFilter);
				PRI_oAddAccount.ResetSearch(PRI_sIBID);
				PRI_oAddAccount.CenterScreen();
				PRI_oAddAccount.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Requires PRI_oAddAccount, which BnAddAccClick creates. The account must exist in that
		/// window's store. It is skipped if the global store already holds a record with a non-null
		/// watch. The record is copied into AppMain's reference store when absent, then account
		/// info is requested using fields 6 and 24.
		/// </summary>
		public void FetchAccount(string sAccKey) {
			try {
				AccountRecord oAccRec;
				if(!PRI_oAddAccount.PUB_oAccountStoreRef.Contains(sAccKey, out oAccRec)) {
					return;
				}
				AccountRecord oAccRec2;
				if(AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec2) && oAccRec2.PUB_oWatchInt != null) {
					return;
				}
				if(!AppMain.PUB_oAccountStoreRef.Contains(sAccKey)) {
					AppMain.PUB_oAccountStoreRef.Add(sAccKey, oAccRec);
				}
				AppMain.PUB_oAccountResponse.RqGetAccountInfo(oAccRec.Get(6), oAccRec.Get(24), "account_info");
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Clears the current filter, then fetches each key not yet in the static PUB_oAccs.
		/// Duplicates are fetched once, and keys recorded by any IBDash instance are never fetched
		/// again. For example, with [A, B, A] and A already recorded, only B is fetched.
		/// </summary>
		private void OnApplyFilter(List<string> oList, string sKw) {
			try {
				ApplyAccountFilterClear(oList);
				for(int iLoop = 0; iLoop < oList.Count; iLoop++) {
					if(!PUB_oAccs.ContainsKey(oList[iLoop])) {
						PUB_oAccs.Add(oList[iLoop], null);
						FetchAccount(oList[iLoop]);
					}
				}
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuSetPeakBalClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				SetPeakBal oForm = new SetPeakBal(GetIBId(sAccKey), sAccKey);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuForeColorTextClick(object oSender, EventArgs oArgs) {
			try {
				// Delegates to the grid. PRI_oUserData2 is passed by ref, so the grid may replace
				// the stored object.
				PRI_oGrid.MnuForeColorTextClick(ref PRI_oUserData2);
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuBackColorTextClick(object oSender, EventArgs oArgs) {
			try {
				PRI_oGrid.MnuBackColorTextClick(ref PRI_oUserData2);
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuResetColForeColorClick(object oSender, EventArgs oArgs) {
			try {
				PRI_oGrid.MnuResetColForeColorClick(ref PRI_oUserData2);
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuResetColBackColorClick(object oSender, EventArgs oArgs) {
			try {
				PRI_oGrid.MnuResetColBackColorClick(ref PRI_oUserData2);
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// GetAccKey serves only as a guard. The form receives every selected row's Tag cast to
		/// string, which becomes null for non-string tags, and is shown without an Owner.
		/// </summary>
		private void MnuPerfHistoryClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				Performance oForm = new Performance();
				List<string> oList = new List<string>();
				for(int iLoop = 0; iLoop < PRI_oGrid.SelectedRows.Count; iLoop++) {
					oList.Add((PRI_oGrid.SelectedRows[iLoop]).Tag as string);
				}
				oForm.SetAccounts(oList);
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Same selection handling as MnuPerfHistoryClick, but it opens FillHistory.
		/// </summary>
		private void MnuFillHistoryClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				FillHistory oForm = new FillHistory();
				List<string> oList = new List<string>();
				for(int iLoop = 0; iLoop < PRI_oGrid.SelectedRows.Count; iLoop++) {
					oList.Add((PRI_oGrid.SelectedRows[iLoop]).Tag as string);
				}
				oForm.SetAccounts(oList);
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Unlike the history forms, Journal receives only the single current account key.
		/// </summary>
		private void MnuJournalClick(object oSender, EventArgs oArgs) {
			try {
				string sAccKey;
				if((sAccKey = GetAccKey()) == null) {
					return;
				}
				Journal oForm = new Journal(sAccKey);
				oForm.Owner = this;
				oForm.Show();
			} catch(Exception oEx) {
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
	}
} //end of root namespace
