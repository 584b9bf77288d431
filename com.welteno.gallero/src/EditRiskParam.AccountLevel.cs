/*
 * Account-level part of the risk-parameter editor. It switches dependent grid cells between
 * editable and read-only when a "Use ..." switch is edited, and fills the account and
 * commission-template combo boxes. It also builds key/value requests that fetch account settings,
 * product settings and account info, or that save the account grid's first header row. Every
 * request goes to AppMain.PUB_oOmneConn.putINTRequest with a flow name and a callback, and its
 * handle comes back through PRI_oRequest, so each new request overwrites that shared field. Saving
 * runs through SetAccountLevel, which reads modification flags kept in cell Tags, picks a path by
 * the selected tab, and turns cells into parameter strings with GetSSM and GetValueOrEmpty. Every
 * method catches exceptions, logs them through AppMain.PUB_oCommonFuns.addToLog and returns a
 * neutral value instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
	public partial class EditRiskParam : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		/// <summary>
		/// Handles leaving edit mode on one of the "Use ..." switch cells: the switch counts as on
		/// only when its text equals "Enabled" ignoring case, and the dependent value cell is then
		/// made editable or read-only to match.
		/// </summary>
		private void oUseLimit_EditLeft(object oSender, EditLeftEventArgs oArgs)
		{
			try
			{
				Xceed.Grid.Cell cell = oSender as Xceed.Grid.Cell;
				CellRow cellRecord = cell.ParentRow;

				bool bFlag = false;
				string sDependentCellName = null;

				// A non-string value gives null here, and string.Compare orders null before any
				// string, so the result is nonzero and the flag stays false; empty or other text
				// likewise means off.
				if (string.Compare((cell.Value as string), "Enabled", true) == 0)
				{
					bFlag = true;
				}

				// Field names not listed below leave every cell unchanged.
				switch (cell.FieldName)
				{
					case "Use Min Account Balance":
						sDependentCellName = "Min Account Balance";
						if (bFlag)
							UnsetReadOnly(cellRecord.Cells[sDependentCellName]);
						else
							SetReadOnly(cellRecord.Cells[sDependentCellName]);
						break;
					// Both account switches act on a cell in the same row as the edited switch.
					case "Use Account Loss Limit":
						sDependentCellName = "Loss Limit";
						if (bFlag)
							UnsetReadOnly(cellRecord.Cells[sDependentCellName]);
						else
							SetReadOnly(cellRecord.Cells[sDependentCellName]);
						break;
					// The product switch acts on the product grid instead: it shows or hides the
					// whole Loss Limit column and sets the read-only state of that cell in every
					// header row of PRI_oGdProduct, reusing cellRecord for each row.
					case "Use Product Loss Limit":
						sDependentCellName = "Loss Limit";
						PRI_oGdProduct.Columns[sDependentCellName].Visible = bFlag;

						for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; i++)
						{
							cellRecord = PRI_oGdProduct.HeaderRows[i] as CellRow;

							if (bFlag)
							{
								UnsetReadOnly(cellRecord.Cells[sDependentCellName]);
							}
							else
							{
								SetReadOnly(cellRecord.Cells[sDependentCellName]);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Returns the position of oRow among the product grid's header rows by reference
		/// comparison, or -1 when it is not there or the search throws.
		/// </summary>
		private int GetIndex(Row oRow)
		{
			try
			{
				for (int i = 0; i < PRI_oGdProduct.HeaderRows.Count; i++)
				{
					if (PRI_oGdProduct.HeaderRows[i] == oRow)
						return i;
				}

				return -1;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);

				return -1;
			}
		}

		/// <summary>
		/// Rebuilds the account combo box from PRI_oAccData, converting each key to its displayed
		/// id through AppMain.GetAccountId, then selects the id belonging to the current key
		/// PRI_sAccKey.
		/// </summary>
		private void PopulateAccount()
		{
			try
			{
				// Clearing first keeps repeated calls from duplicating entries.
				PRI_oCbAccount.Items.Clear();

				for (int i = 0; i < PRI_oAccData.Count; i++)
				{
					PRI_oCbAccount.Items.Add(AppMain.GetAccountId(PRI_oAccData.Keys[i]));
				}

				PRI_oCbAccount.SelectedItem = AppMain.GetAccountId(PRI_sAccKey);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Lists the commission template keys in index order; this method selects nothing.
		/// </summary>
		private void PopulateCommStr()
		{
			try
			{
				PRI_oCbCommStr.Items.Clear();

				for (int i = 0; i < AppMain.PUB_oCommissionTemplates.Count; i++)
				{
					PRI_oCbCommStr.Items.Add(AppMain.PUB_oCommissionTemplates.GetKey(i));
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Requests the account's risk settings under flow "gui_get_account_rms_setting_all"; the
		/// reply arrives later through this form as the RqCb callback, not as a return value.
		/// </summary>
		private void GetAccountLevel(string sAccount)
		{
			try
			{
				OmneRequestInfo oRequestInfo = new OmneRequestInfo();
				oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_GET_ACC_RMS_SETTING;

				// Each parameter is a fresh OmneRequestParams holding a numeric key and a string
				// value. Here the account goes under 54008, sFCMID under 54013, PRI_sIBID under
				// 54014 and sUserType under 54036; GetProductLevel and GetAccountStatus send the
				// same four values under the same keys.
				OmneRequestParams oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54008;
				oRequestParams.PUB_sValue = sAccount;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54013;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54014;
				oRequestParams.PUB_sValue = PRI_sIBID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54036;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				const string sFlow = "gui_get_account_rms_setting_all";

				// Only a return of 1 updates the status text; any other result leaves InfoText as
				// it was, though PRI_oRequest is still overwritten.
				if (AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, sFlow, out PRI_oRequest) == 1)
				{
					InfoText = "Getting account settings...";
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sends the same four parameters as GetAccountLevel in a different order. The request name
		/// depends on PRI_bTrader: traders get the client constant, and everyone else gets the
		/// literal "get_product_code_rms_settings_all".
		/// </summary>
		private void GetProductLevel(string sAccount)
		{
			try
			{
				OmneRequestInfo oRequestInfo = new OmneRequestInfo();

				if (PRI_bTrader)
					oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_GET_PDT_RMS_SETTING;
				else
					oRequestInfo.PUB_sRequestName = "get_product_code_rms_settings_all";

				OmneRequestParams oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54013;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54014;
				oRequestParams.PUB_sValue = PRI_sIBID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54008;
				oRequestParams.PUB_sValue = sAccount;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54036;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				const string sFlow = "gui_get_rms_products_all";

				if (AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, sFlow, out PRI_oRequest) == 1)
				{
					InfoText = "Getting product settings...";
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Requests the account's info with the same four parameters; unlike the two getters above,
		/// it ignores putINTRequest's result and sets no status text.
		/// </summary>
		private void GetAccountStatus(string sAccount)
		{
			try
			{
				OmneRequestInfo oRequestInfo = new OmneRequestInfo();
				oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_GET_ACC_INFO;

				OmneRequestParams oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54008;
				oRequestParams.PUB_sValue = sAccount;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54013;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54014;
				oRequestParams.PUB_sValue = PRI_sIBID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54036;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				const string sFlow = "gui_get_account_info";

				AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, sFlow, out PRI_oRequest);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Reports whether a row carries a modified flag. With bAL true it reads the Tag of the
		/// "Auto Liquidate Time (HH:mm:ss)" cell, otherwise the Tag of the first cell. Only a Tag
		/// that is a boxed bool true counts; null or any other type gives false, as does an
		/// exception such as a missing column.
		/// </summary>
		private bool IsModified(CellRow oRow, bool bAL)
		{
			try
			{
				if (bAL)
				{
					if (oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag is bool && (bool)oRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag)
						return true;
					else
						return false;
				}
				else
				{
					if (oRow.Cells[0].Tag is bool && (bool)oRow.Cells[0].Tag)
						return true;
					else
						return false;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);

				return false;
			}
		}

		/// <summary>
		/// Saves the account grid's first header row. It sends nothing when that row is missing,
		/// neither IsModified flag is set, the account key is not in AppMain.PUB_oAccountStore, or
		/// the IB admin tab is selected. The trader tab hands off to SetAccountLevelUser, and any
		/// other tab builds the full settings request here.
		/// </summary>
		private void SetAccountLevel()
		{
			try
			{
				if (PRI_oGdAccount.HeaderRows.Count == 0)
					return;

				CellRow oRow = PRI_oGdAccount.HeaderRows[0] as CellRow;

				if (oRow == null)
					return;

				// bAL1 reads the first cell's Tag and bAL2 the auto-liquidate time cell's Tag;
				// both are taken before the template form is closed.
				bool bAL1 = IsModified(oRow, false);
				bool bAL2 = IsModified(oRow, true);

				// An open multi-criteria template is closed before saving. Its FormClosed handler
				// is detached first so this Close does not run oMCTemplate_Closed, SetCriteria
				// runs while the form still exists, and Closable is set before Close. The field is
				// then cleared so a later save does not touch the closed form.
				if (PRI_oMultiCriteriaTemplate != null)
				{
					PRI_oMultiCriteriaTemplate.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(oMCTemplate_Closed);

					PRI_oMultiCriteriaTemplate.SetCriteria();
					PRI_oMultiCriteriaTemplate.Closable = true;
					PRI_oMultiCriteriaTemplate.Close();
					PRI_oMultiCriteriaTemplate = null;
				}

				// Under AllowAll and AllowAllFX a change flagged only on the first cell is not
				// sent. Example: bAL1 true with bAL2 false returns here, while bAL1 true with bAL2
				// true carries on.
				if (PRI_oAlgorithm == RiskAlgorithm.AllowAll || PRI_oAlgorithm == RiskAlgorithm.AllowAllFX)
				{
					if (bAL1 && !bAL2)
						return;
				}

				// With neither flag set there is nothing to save under any algorithm.
				if (!bAL1 && !bAL2)
				{
					return;
				}

				AccountRecord oAccData;

				// oAccData is needed below to convert quantities with AccountsStore.GetAPIVolume,
				// so an account missing from the store ends the save.
				if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccData))
				{
					return;
				}

				// The trader tab saves through a smaller request and returns without building the
				// full one below.
				if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
				{
					SetAccountLevelUser(oRow, oAccData);

					return;
				}

				if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
				{
					return;
				}

				// On this path the identity keys and the basic limits down to Min Margin Balance
				// are added unconditionally; everything after them depends on cell state or the
				// selected tab.
				OmneRequestInfo oRequestInfo = new OmneRequestInfo();
				oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SET_ACC_RMS_SETTING;

				OmneRequestParams oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54008;
				oRequestParams.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54009;
				// Buy Limit, Max Order Qty and Sell Limit pass through AccountsStore.GetAPIVolume
				// with the account record; money and percentage cells are sent as GetData returns
				// them.
				oRequestParams.PUB_sValue = AccountsStore.GetAPIVolume(oAccData, GetData(oRow.Cells["Buy Limit"]));
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54013;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54014;
				oRequestParams.PUB_sValue = PRI_sIBID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54019;
				oRequestParams.PUB_sValue = GetData(oRow.Cells["Loss Limit"]);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 10105;
				oRequestParams.PUB_sValue = AccountsStore.GetAPIVolume(oAccData, GetData(oRow.Cells["Max Order Qty"]));
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54035;
				oRequestParams.PUB_sValue = AccountsStore.GetAPIVolume(oAccData, GetData(oRow.Cells["Sell Limit"]));
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54036;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				// PRI_sAccStatus is the status held by the form, not a value read from the grid.
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54003;
				oRequestParams.PUB_sValue = PRI_sAccStatus;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 56968;
				oRequestParams.PUB_sValue = GetData(oRow.Cells["Min Account Balance"]);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 56988;
				oRequestParams.PUB_sValue = GetData(oRow.Cells["Net Open Value Limit"]);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 56976;
				oRequestParams.PUB_sValue = GetData(oRow.Cells["Min Margin Balance"]);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				// From here on, optional settings are added only when their cell is editable, so a
				// read-only cell is left out of the request. Pattern Day Trader Threshold is
				// nested, so it is sent only when both it and Buying Power Multiplier are
				// editable; Buy Long Factor and Sell Short Factor follow the multiplier's state
				// alone.
				if (!oRow.Cells["Buying Power Multiplier"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 57016;
					oRequestParams.PUB_sValue = GetData(oRow.Cells["Buying Power Multiplier"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					if (!oRow.Cells["Pattern Day Trader Threshold"].ReadOnly)
					{
						oRequestParams = new OmneRequestParams();
						oRequestParams.PUB_iMnmIdKey = 57017;
						oRequestParams.PUB_sValue = GetData(oRow.Cells["Pattern Day Trader Threshold"]);
						oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
					}

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 57018;
					oRequestParams.PUB_sValue = GetData(oRow.Cells["Buy Long Factor"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 57019;
					oRequestParams.PUB_sValue = GetData(oRow.Cells["Sell Short Factor"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Cumulative Position Limit"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 57110;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Cumulative Position Limit"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Total Exposure"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 57184;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Total Exposure"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Margin Percentage"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 54774;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Margin Percentage"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Default Commission"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53368;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Default Commission"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Min Margin Rate"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53369;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Min Margin Rate"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Min Spread Margin"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53370;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Min Spread Margin"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Spread Margin Percentage"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53377;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Spread Margin Percentage"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Account Option Margin Percentage"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53380;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Account Option Margin Percentage"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Min Option Margin"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53381;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Min Option Margin"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Overnight Margin Percentage"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53384;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Margin Percentage"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Overnight Option Margin Percentage"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53386;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Option Margin Percentage"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				if (!oRow.Cells["Overnight Spread Margin Percentage"].ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53385;
					oRequestParams.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Spread Margin Percentage"]);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				// The no-trading times call GetSSM with bDoNotCheckTag true, so an editable cell
				// is sent whether or not its Tag is set. Empty text sends an empty string, valid
				// time text sends seconds, and text that GetSSM rejects leaves the key out.
				Xceed.Grid.Cell oCell = oRow.Cells["No Trading From (HH:mm:ss)"];

				if (!oCell.ReadOnly)
				{
					string sValue = GetSSM(oCell, true);

					if (sValue != null)
					{
						oRequestParams = new OmneRequestParams();
						oRequestParams.PUB_iMnmIdKey = 31043;
						oRequestParams.PUB_sValue = sValue;
						oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
					}
				}

				oCell = oRow.Cells["No Trading To (HH:mm:ss)"];

				if (!oCell.ReadOnly)
				{
					string sValue = GetSSM(oCell, true);

					if (sValue != null)
					{
						oRequestParams = new OmneRequestParams();
						oRequestParams.PUB_iMnmIdKey = 31044;
						oRequestParams.PUB_sValue = sValue;
						oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
					}
				}

				// Switch cells are lower-cased by GetValueOrEmpty, so "Enabled" is sent as
				// "enabled", and a null value sends an empty string.
				oCell = oRow.Cells["Use Min Account Balance"];

				if (!oCell.ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53077;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				oCell = oRow.Cells["Use Account Loss Limit"];

				if (!oCell.ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53078;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				oCell = oRow.Cells["Use Product Loss Limit"];

				if (!oCell.ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53079;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				oCell = oRow.Cells["Pattern Day Trader Instant Buying Power Update"];

				if (!oCell.ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53566;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				oCell = oRow.Cells["Ignore Product Qty Limits"];

				if (!oCell.ReadOnly)
				{
					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53567;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				// The auto-liquidate group is sent only from the FCM admin tab, and there without
				// any read-only check. Criteria, threshold and max min account balance keep their
				// case (bToSmall false), while the flag cells are lower-cased.
				if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
				{
					oCell = oRow.Cells["Auto Liquidate"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 31035;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Auto Liquidate Criteria"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 31036;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, false);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Auto Liquidate Threshold"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 31037;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, false);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Auto Liquidate Max Min Account Balance"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 31039;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, false);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Disable On Auto Liquidate Flag"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 31038;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Ignore Open P&L When Trailing"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 31048;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Auto Liquidate Time (HH:mm:ss)"];

					// This call does check the Tag, so the liquidation time is sent only when its
					// cell is flagged modified and its text is empty or valid; that is the same
					// flag IsModified read as bAL2.
					string sValue = GetSSM(oCell, false);

					if (sValue != null)
					{
						oRequestParams = new OmneRequestParams();
						oRequestParams.PUB_iMnmIdKey = 31041;
						oRequestParams.PUB_sValue = sValue;
						oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
					}

					oCell = oRow.Cells["Liquidate Only On Auto Liquidate"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53565;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

					oCell = oRow.Cells["Lock On Auto Liquidate"];

					oRequestParams = new OmneRequestParams();
					oRequestParams.PUB_iMnmIdKey = 53571;
					oRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
					oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				}

				const string sFlow = "gui_set_account_rms_setting_all";

				// In single-account mode the reply goes to the callback held by
				// SilentRRStub.PRI_oRqcb instead of this form; the cast gives both branches of the
				// conditional the RqCb type.
				AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_bSingleAccount ? (com.prideren.omne.ose.RqCb)SilentRRStub.PRI_oRqcb : this, sFlow, out PRI_oRequest);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Trader-tab save. It sends the account, sFCMID, PRI_sIBID, the fixed value "enabled"
		/// under keys 53520 and 53529, and the no-trading window. The window uses keys 31045 and
		/// 31046 rather than the 31043 and 31044 used by SetAccountLevel, under the same flow name.
		/// </summary>
		private void SetAccountLevelUser(CellRow oRow, AccountRecord oAccData)
		{
			try
			{
				OmneRequestInfo oRequestInfo = new OmneRequestInfo();
				oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SET_ACC_RMS_SETTING_USER;

				OmneRequestParams oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54008;
				oRequestParams.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54013;
				oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54014;
				oRequestParams.PUB_sValue = PRI_sIBID;
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 53520;
				oRequestParams.PUB_sValue = "enabled";
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 53529;
				oRequestParams.PUB_sValue = "enabled";
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

				// As in SetAccountLevel the Tag is not checked here; a read-only cell, or text
				// that GetSSM rejects, is left out.
				Xceed.Grid.Cell oCell = oRow.Cells["No Trading From (HH:mm:ss)"];

				if (!oCell.ReadOnly)
				{
					string sValue = GetSSM(oCell, true);

					if (sValue != null)
					{
						oRequestParams = new OmneRequestParams();
						oRequestParams.PUB_iMnmIdKey = 31045;
						oRequestParams.PUB_sValue = sValue;
						oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
					}
				}

				oCell = oRow.Cells["No Trading To (HH:mm:ss)"];

				if (!oCell.ReadOnly)
				{
					string sValue = GetSSM(oCell, true);

					if (sValue != null)
					{
						oRequestParams = new OmneRequestParams();
						oRequestParams.PUB_iMnmIdKey = 31046;
						oRequestParams.PUB_sValue = sValue;
						oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
					}
				}

				const string sFlow = "gui_set_account_rms_setting_all";

				AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_bSingleAccount ? (com.prideren.omne.ose.RqCb)SilentRRStub.PRI_oRqcb : this, sFlow, out PRI_oRequest);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Turns a time cell into a parameter string, or into null, which tells the caller to omit
		/// the key. Unless bDoNotCheckTag is true, a cell whose Tag is not a boxed true returns
		/// null before its text is read.
		/// </summary>
		private string GetSSM(Xceed.Grid.Cell oCell, bool bDoNotCheckTag = false)
		{
			try
			{
				if (!bDoNotCheckTag)
				{
					if (!(oCell.Tag is bool) || !(bool)oCell.Tag)
						return null;
				}

				string sValue;

				DateTime dtValue;

				// Empty or non-string values yield an empty string. Text accepted by
				// IsValidTimeSpan becomes the whole seconds of the time of day after
				// ToUniversalTime, which treats an unspecified kind as local time. For example, a
				// UTC time of 14:30:05 gives 14*3600 + 30*60 + 5 = 52205, and the int cast drops
				// fractions of a second.
				if (string.IsNullOrEmpty(oCell.Value as string))
					sValue = string.Empty;
				else if (IsValidTimeSpan((oCell.Value as string), out dtValue))
					sValue = ((int)dtValue.ToUniversalTime().TimeOfDay.TotalSeconds).ToString();
				else
					return null;

				return sValue;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);

				return null;
			}
		}

		/// <summary>
		/// Stringifies a cell value for a parameter: null becomes an empty string. With bToSmall
		/// the text is lower-cased under the current culture, so "Enabled" becomes "enabled", while
		/// false keeps it exactly as ToString gives it.
		/// </summary>
		private string GetValueOrEmpty(object oValue, bool bToSmall = false)
		{
			try
			{
				if (oValue == null)
					return string.Empty;

				if (bToSmall)
					return oValue.ToString().ToLower();

				return oValue.ToString();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);

				return string.Empty;
			}
		}
	}
}
