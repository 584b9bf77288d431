/*
 * Menu, toolbar and grid-mouse handlers of the IB dashboard that open boards for the selected
 * account or IB, pull orders, toggle limit enforcement and liquidate-only mode, and apply risk
 * templates. Most account handlers get the key from GetAccKey, stop on null, then build a window
 * with that key and Attached and show it. Every method catches its own exceptions and logs them
 * through AppMain.PUB_oCommonFuns.addToLog, so none of them propagate. RetrieveAndApplyTemplate
 * builds requests through InitNewRequest and UpdateCell and sends them; a later call with the same
 * list rewrites them through InitExistingRequest. PRI_oRawVolumes links UpdateCell and
 * InitExistingRequest so that quantities are converted again for each account.
 */
namespace com.welteno.gallero
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Data;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml;
	using Microsoft.Win32;
	using Xceed.Editors;
	using Xceed.Grid;

	public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
	{
		/// <summary>
		/// Clears the Hashtable kept in the box's Tag and shows its count. A box with no Hashtable
		/// tag shows "0". Both paths reset the background to the Control color.
		/// </summary>
		private void ResetTextBox(TextBox oText)
		{
			try
			{
				Hashtable oVals = oText.Tag as Hashtable;
				if (oVals != null)
				{
					oVals.Clear();
					oText.Text = oVals.Count.ToString(); 
					// Clear leaves Count at 0, so this test holds after the line above and the
					// color is always reset here.
					if (oVals.Count == 0) oText.BackColor = System.Drawing.SystemColors.Control;
				}
				else
				{
					oText.Text = 0.ToString();
					oText.BackColor = System.Drawing.SystemColors.Control;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// displays NewNewOrderBook selected account
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void MnuOpenOBClick(object oSender, EventArgs oArgs)
		{
			try
			{ HandleOB(); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Opens the order book for the selected account with its first four arguments null, using
		/// ShowContained where the other boards here call Show.
		/// </summary>
		private void HandleOB()
		{
			try
			{
				string sKey;
				// A null key from GetAccKey ends the method without creating the window.
				if ((sKey = GetAccKey()) == null) return;
				NewNewOrderBook oNOB = new NewNewOrderBook(null, null, null, null, sKey, Attached);
				oNOB.ShowContained();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// displays OptionsBoard for selected account
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void MnuOpenOpBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				OptionsBoard oPFX;
				string sKey;
				if ((sKey = GetAccKey()) == null) return;
				oPFX = new OptionsBoard(sKey, Attached);
				oPFX.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuViewAOClick(object oSender, EventArgs oArgs)
		{
			try
			{ HandleAO();}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void HandleAO()
		{
			try
			{
				ActualOrders oPFX;
				string sKey;
				if ((sKey = GetAccKey()) == null) return;
				oPFX = new ActualOrders(sKey, Attached);
				oPFX.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		/// <summary>
		/// Repopulates the alert list so the hide-inactive setting applies at once.
		/// </summary>
		private void ChkHideInactiveCheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{ doPopulateAlerts(); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Calls UpdateSettings2 only when the algorithm from GetAlgorithm differs from the stored
		/// PRI_oRiskAlgorithm, so committing the same choice again sends nothing.
		/// </summary>
		private void CbAlertByCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				if (GetAlgorithm() != (RiskAlgorithm)PRI_oRiskAlgorithm)
				{
					UpdateSettings2();
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Restores the saved scroll index as the first visible row, but only while that index is
		/// still in range and its row is visible. For example, a saved index of 12 with only 10
		/// rows leaves the scroll position unchanged.
		/// </summary>
		private void BestEffortScroll()
		{
			try
			{
				if (PRI_oGrid.DataRows.Count > PRI_iSvScrollPos)
				{
					if (PRI_oGrid.DataRows[PRI_iSvScrollPos].Visible)
					{ PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[PRI_iSvScrollPos];}
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// displays EquityOptions for selected account
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="oArgs"></param>
		private void MnuEqOptClick(object sender, EventArgs oArgs)
		{
			try
			{
				EquityOptions oPFX;
				string sKey;
				if ((sKey = GetAccKey()) == null) return;
				oPFX = new EquityOptions(sKey, Attached);
				oPFX.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// displays an EZPlaceOrder so that an order can be placed for the selected account
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void MnuPlaceOrderClick(object oSender, EventArgs oArgs)
		{
			try
			{ HandlePlaceOrder(); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Unlike the other handlers, this opens the order window even with no account key. With a
		/// key, the window is limited to that one account. CloseAfter and ManualPrice are set
		/// before Show.
		/// </summary>
		private void HandlePlaceOrder()
		{
			try
			{
				EZPlaceOrder oEZO = new EZPlaceOrder();
				oEZO.CloseAfter = true;
				oEZO.ManualPrice = false;

				string sKey = GetAccKey();
				if (sKey != null)
				{
					oEZO.SetOneAccountOnly(sKey, AppMain.GetFormattedAccountId(sKey), false);
				}
				oEZO.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuStratClick(object oSender, EventArgs oArgs)
		{
			try
			{
				StrategyBoard oBoard;
				string sKey;
				if ((sKey = GetAccKey()) == null) return;
				oBoard = new StrategyBoard(sKey, Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void MnuEqStratClick(object oSender, EventArgs oArgs)
		{
			try
			{
				EquityStrategies oBoard;
				string sKey;
				if ((sKey = GetAccKey()) == null) return;
				oBoard = new EquityStrategies(sKey, Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Maps "enabled" and "disabled" to the ENABLED and DISABLED display constants. Any other
		/// value, null included, is returned unchanged.
		/// </summary>
		private string GetDisplayLimitsFlag(string sFlag)
		{
			try
			{
				switch (sFlag)
				{
					case "enabled":
						return ENABLED;
					case "disabled":
						return DISABLED;
					default:
						return sFlag;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return sFlag;}
		}

		/// <summary>
		/// Does nothing when PRI_sIBID is empty. The prompt defaults to Cancel (Button2), so
		/// pressing Enter does not pull. On OK, the pull is sent with the login FCM id, the IB id
		/// and the window name.
		/// </summary>
		private void PullAllIB()
		{
			try
			{
				if (MainFrame.IsEmpty(this.PRI_sIBID)) return;
				if (AppMain.pMessage("PULL all working orders for IB: " + this.PRI_sIBID + "? ",
				                     MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					CommonRRStub.PullAllOrdersIB(AppMain.PUB_oLoginDetails.sFCMID, this.PRI_sIBID, this.GetWindowName());
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void BnPullIBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PullAllIB();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e);}
		}
		
		/// <summary>
		/// A single right click makes the clicked row and cell current before the context menu
		/// opens. TryIBRisk, TryIBCash and TryIBEnforce read that current row. The enforcement
		/// item's text is set from the row's status.
		/// </summary>
		private void oCellIB_MouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				Cell oCell;
				if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
				{
					oCell = oSender as Cell;
				}
				else if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
				{
					oCell = oSender as Cell;
					CellRow dr = oCell.ParentRow;
					PRI_oGdIB.CurrentRow = dr;
					PRI_oGdIB.CurrentCell = oCell;
					PRI_oMnuEnforceIB.Text = GetMenuText(dr);
					PRI_oMnuIB.Show(this.PRI_oGdIB, this.PRI_oGdIB.PointToClient(Control.MousePosition));
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Returns "Disable…" when Exposure Status equals ENABLED and "Enable…" for any other
		/// value, including a non-string one. On an error it returns an empty string.
		/// </summary>
		private string GetMenuText(Xceed.Grid.CellRow oRow)
		{
			try
			{
				if (oRow.Cells["Exposure Status"].Value as string == ENABLED)
				{ return "Disable Limits Enforcement"; }
				return "Enable Limits Enforcement";
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return String.Empty;}
		}
		
		private void MnuIBRiskClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryIBRisk();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Returns false when there is no current row or the row has no Tag. Otherwise it opens the
		/// IB risk-limit window for the Tag read as a string.
		/// </summary>
		private bool TryIBRisk()
		{
			try
			{
				if (PRI_oGdIB.CurrentRow == null) return false;
				if (PRI_oGdIB.CurrentRow.Tag == null) return false;
				RiskLimitIB oRisk = new RiskLimitIB(PRI_oGdIB.CurrentRow.Tag as string, Attached);
				oRisk.Show();
				return true;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }

		}

		private void MnuCashOnHandClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryIBCash();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e);}
		}
		
		/// <summary>
		/// Same checks as TryIBRisk. Setting Owner to this form keeps the cash window above the
		/// dashboard and closes it with the dashboard.
		/// </summary>
		private bool TryIBCash()
		{
			try
			{
				if (PRI_oGdIB.CurrentRow == null) return false;
				if (PRI_oGdIB.CurrentRow.Tag == null) return false;
				SetCashIB x = new SetCashIB(PRI_oGdIB.CurrentRow.Tag as string);
				x.Owner = this;
				x.Show();
				return true;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
		}

		private void MnuEnforceIBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryIBEnforce();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e);}
		}

		/// <summary>
		/// The prompt depends on the row's Exposure Status. DISABLED asks to enable and warns that
		/// products without limits cannot be traded. Any other value asks to disable. Both prompts
		/// default to Cancel, and only OK reaches ToggleIBLimits, which gets the whole row.
		/// </summary>
		private bool TryIBEnforce()
		{
			try
			{
				CellRow dr;
				if ((dr = PRI_oGdIB.CurrentRow as CellRow) == null) return false;
				string sIBID = dr.Cells["IB"].Value as string;
				if (dr.Cells["Exposure Status"].Value as string == DISABLED)
				{
					if (AppMain.pMessage("ENABLE risk limit enforcement for this IB: " + sIBID + "?" +
					                     "\n(Products that do not have limits set cannot be traded.)",
					                     MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
					{ return false;}
				}
				else
				{
					if (AppMain.pMessage("DISABLE risk limit enforcement for this IB: " + sIBID + "?",
					                     MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
					{ return false;}
				}

				SilentRRStub.ToggleIBLimits(dr);
				
				return true;
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }

		}
		
		/// <summary>
		/// The current row only gates the call; PullAllIB acts on PRI_sIBID, not on the row's IB
		/// cell.
		/// </summary>
		private void MnuPullAllIBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oGdIB.CurrentRow != null)
				{ PullAllIB(); }
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e);}
		}
		
		private void MnuOHClick(object oSender, EventArgs oArgs)
		{
			try
			{
				AOOH oPFX;
				string sKey;
				if ((sKey = this.GetAccKey()) == null) return;
				oPFX = new AOOH(sKey, this.Attached);
				oPFX.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Keeps the view in step with the RMS-active checkbox. Each branch runs only when the
		/// checkbox differs from PRI_bRMSActive, so a repeated click in the same state does
		/// nothing. Entering RMS mode clears the filter, populates the RMS view and hides the
		/// account and IB selectors. Leaving it rebuilds the filter, repopulates and shows the
		/// selectors again.
		/// </summary>
		private void EnDisRMSActive()
		{
			try
			{
				if (PRI_oChkRMSActive.Checked)
				{
					if (PRI_bRMSActive == false)
					{
						PRI_bRMSActive = true;
						PRI_oFilter.Clear();
						// The item " ALL" starts with a space and must match the combo entry
						// exactly.
						PRI_oCbAccounts.SelectedItem = " ALL";
						PRI_oBnAccountFilter.Visible = false;
						doPopulateRMSActive();
						
						// The title is cleared so SetWindowText builds the default title for the
						// new mode. A user-defined title is kept.
						if (PRI_bTitleUserDefined == false) PRI_sTitle = null;
						SetWindowText();
						// The user type is compared as the string "1".
						if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
						{
							PRI_oLblIB.Visible = false;
							PRI_oCbIB.Visible = false;
							PRI_oLblIBExposure.Visible = false;

							// IB exposure is switched off when RMS mode hides the IB controls.
							if (PRI_bIBExposure)
							{ ToggleIBExposure(!PRI_bIBExposure); }
						}

						PRI_oLblAccounts.Visible = false;
						PRI_oCbAccounts.Visible = false;
						PRI_oBnAccountFilter.Visible = false;
					}
				}
				else
				{
					if (PRI_bRMSActive)
					{
						PRI_bRMSActive = false;
						InitiateFilter();
						PRI_oCbAccounts.SelectedItem = " ALL";
						PRI_oBnAccountFilter.Visible = false;
						doPopulate();

						if (PRI_bTitleUserDefined == false) PRI_sTitle = null;
						SetWindowText();
						if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
						{
							PRI_oLblIB.Visible = true;
							PRI_oCbIB.Visible = true;
							PRI_oLblIBExposure.Visible = true;
						}

						PRI_oLblAccounts.Visible = true;
						PRI_oCbAccounts.Visible = true;
					}
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void ChkRMSActiveClick(object oSender, EventArgs oArgs)
		{
			try
			{ EnDisRMSActive(); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Builds a request whose parameters follow a fixed order. Index 0 is the FCM id, index 1
		/// the IB id (field 6), index 2 the account id (field 24), and, for account RMS settings
		/// only, index 3 the profile name (field 30). InitExistingRequest rewrites by these
		/// indexes. On an exception oRq is null, and callers then skip it.
		/// </summary>
		private void InitNewRequest(AccountRecord oAcc, out OmneRequestInfo oRq, string sReq)
		{
			try
			{
				oRq = new OmneRequestInfo();
				oRq.PUB_sRequestName = sReq;
				OmneRequestParams oPara = new OmneRequestParams();
				oPara.PUB_iMnmIdKey = (int) RequestParamIds.FCM_ID;
				oPara.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
				oRq.PUB_oRequestParams.Add(oPara);
                
				oPara = new OmneRequestParams();
				oPara.PUB_iMnmIdKey = (int) RequestParamIds.IB_ID;
				oPara.PUB_sValue = oAcc.Get(6);
				oRq.PUB_oRequestParams.Add(oPara);
                
				oPara = new OmneRequestParams();
				oPara.PUB_iMnmIdKey = (int) RequestParamIds.ACCOUNT_ID;
				oPara.PUB_sValue = oAcc.Get(24);
				oRq.PUB_oRequestParams.Add(oPara);

				if (sReq == ClientRequests.CLNT_SET_ACC_RMS_SETTING)
				{
					oPara = new OmneRequestParams();
					oPara.PUB_iMnmIdKey = (int) RequestParamIds.RMS_PROFILE_NAME;
					oPara.PUB_sValue = oAcc.Get(30);
					oRq.PUB_oRequestParams.Add(oPara);
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); oRq = null;}
		}

		// Unconverted quantity values of the parameters added by UpdateCell.
		private Dictionary<OmneRequestParams, string> PRI_oRawVolumes = new Dictionary<OmneRequestParams, string>();

		/// <summary>
		/// Rewrites the IB, account and profile values in place, and converts quantity fields
		/// again for this account. The FCM value and other field parameters are kept.
		/// </summary>
		private void InitExistingRequest(AccountRecord oAcc, ref OmneRequestInfo oRq)
		{
			try
			{
				// Quantities are converted again from the unconverted value UpdateCell stored for
				// that parameter. For example, a raw "5" converted for account A becomes
				// GetAPIVolume(B, "5") for account B, rather than a conversion of A's result.
				foreach (OmneRequestParams oVol in oRq.PUB_oRequestParams)
				{
					string sRaw;
					if (PRI_oRawVolumes.TryGetValue(oVol, out sRaw)) oVol.PUB_sValue = AccountsStore.GetAPIVolume(oAcc, sRaw);
				}
				// Indexes 1 and 2 are the IB and account parameters because InitNewRequest adds
				// them in that order.
				OmneRequestParams oPara = (OmneRequestParams)oRq.PUB_oRequestParams[1];
				oPara.PUB_sValue = oAcc.Get(6);

				oPara = (OmneRequestParams)oRq.PUB_oRequestParams[2];
				oPara.PUB_sValue = oAcc.Get(24);

				// A product request has a field parameter at index 3, not a profile, or none at
				// all. The count and key checks stop that field from being overwritten.
				if (oRq.PUB_oRequestParams.Count > 3 && (oPara = (OmneRequestParams)oRq.PUB_oRequestParams[3]).PUB_iMnmIdKey == (int) RequestParamIds.RMS_PROFILE_NAME)
				{
					oPara.PUB_sValue = oAcc.Get(30);
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); oRq = null; }
		}
		
		/// <summary>
		/// Appends one parameter for an XML field only when these all hold: field and value are
		/// non-empty, the field is in the account map (for account requests) or the product map, it
		/// is in the field map, and the value parses as a double. "Name" is exempt from the number
		/// check. A field mapped to LABEL_NONE passes every check but adds nothing.
		/// </summary>
		private void UpdateCell(AccountRecord oAcc, ref OmneRequestInfo oRq, string sXmlField, string sValue)
		{
			try
			{
				if (string.IsNullOrEmpty(sXmlField)) return;
				if (string.IsNullOrEmpty(sValue)) return;
				OrderedDictionary oParams;
				if (oRq.PUB_sRequestName == ClientRequests.CLNT_SET_ACC_RMS_SETTING)
				{ oParams = EditRiskParam.PRI_oNodeMapAcc; }
				else
				{ oParams = EditRiskParam.PRI_oNodeMapProd; }
				
				if (!oParams.Contains(sXmlField)) return;
				if (!EditRiskParam.PRI_oNodeMapField.ContainsKey(sXmlField)) return;
				int i_Req = (int) EditRiskParam.PRI_oNodeMapField[sXmlField];
                
				double iValue;
				if (sXmlField != "Name" && double.TryParse(sValue, out iValue) == false)
				{ return;}
                
				// Quantity fields are converted through GetAPIVolume for this account before they
				// are sent. The unconverted value is kept so a reused list is converted again.
				string sRawVolume = null;
				// For example, <MaxQty>10</MaxQty> adds a parameter with GetAPIVolume(oAcc, "10")
				// and records "10" in PRI_oRawVolumes for that parameter.
				if (sXmlField == "BuyLimit" || sXmlField == "SellLimit" || sXmlField == "MaxQty")
				{
					sRawVolume = sValue;
					sValue = AccountsStore.GetAPIVolume(oAcc, sValue);
				}
                
				if (i_Req != (int) RequestParamIds.LABEL_NONE)
				{
					OmneRequestParams oPara = new OmneRequestParams();
					oPara.PUB_iMnmIdKey = i_Req;
					oPara.PUB_sValue = sValue;
					oRq.PUB_oRequestParams.Add(oPara);
					if (sRawVolume != null) PRI_oRawVolumes[oPara] = sRawVolume;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Has two modes. With a non-null list, no file is read: each request is rewritten for this
		/// account and resent. With a null list, the user picks a file, and a new list is filled,
		/// returned through ref and sent. An empty key or unknown account returns before either
		/// mode, leaving oRqs as it was.
		/// </summary>
		public void RetrieveAndApplyTemplate(string sAccKey, ref List<OmneRequestInfo> oRqs)
		{
			try
			{
				string xmlField=null;
				bool bAcc = false;
				int i = 0;
				OmneRequestInfo oRq = null;
				if (string.IsNullOrEmpty(sAccKey)) return;

				AccountRecord oAcc;
				if (AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc) == false) return;

				if (oRqs == null) oRqs = new List<OmneRequestInfo>();
				else
				{
					for (i = 0; i < (oRqs.Count); i++)
					{
						oRq = (OmneRequestInfo)oRqs[i];
						InitExistingRequest(oAcc, ref oRq);
						// PRI_oRequest is overwritten by each send and holds the last one.
						AppMain.PUB_oOmneConn.putINTRequest(
							oRq, SilentRRStub.PRI_oRqcb, null, out PRI_oRequest);
					}
					return;
				}

				if (EditRiskParam.PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK) return;
				XmlTextReader oReader = new XmlTextReader(EditRiskParam.PRI_oOpenFileDiag.FileName);
				// A null resolver stops the reader from fetching external resources such as DTDs.
				oReader.XmlResolver = null;
				oReader.ResetState();
				// i counts text nodes and empty elements since the last Account or Product
				// element. bAcc records which one it was. xmlField holds the latest element name,
				// so each text value goes to that field. Example:
				// <Product><Name>ES</Name><MaxQty>5</MaxQty></Product> sets i to 0, and "ES"
				// starts a product request and is applied as Name (i becomes 1). "5" is then
				// applied as MaxQty (i becomes 2).
				while (oReader.Read())
				{
					switch (oReader.NodeType)
					{
						case XmlNodeType.Element:
							xmlField = oReader.Name;
							if (oReader.Name == "Account")
							{
								i = 0;
								bAcc = true;
							}
							else if (oReader.Name == "Product")
							{
								i = 0;
								bAcc = false;

							}
							else if (oReader.IsEmptyElement)
							{
								// An empty element has no text node, so it advances i here
								// instead.
								i++;
							}
							break;
						case XmlNodeType.Text:
							if (i == 0 & bAcc)
							{
								// The first text after Account starts the account request, and the
								// same text is then applied through UpdateCell below.
								InitNewRequest(oAcc, out oRq, ClientRequests.CLNT_SET_ACC_RMS_SETTING);
								if (oRq != null) oRqs.Add(oRq);
								i++;
							}
							else if (i == 0)
							{
								string sName = oReader.Value;
								if (MainFrame.IsEmpty(sName))
								{
									// Clearing oRq stops the fields of a product with an empty
									// name from going into the previous product's request.
									oRq = null;
									i++;
									break;
								}
								InitNewRequest(oAcc, out oRq, ClientRequests.CLNT_SET_PDT_RMS_SETTING);
								if (oRq != null) oRqs.Add(oRq);
							}
							if (oRq != null)
							{
								UpdateCell(oAcc, ref oRq, xmlField, oReader.Value);
							}
							i++;
							break;
					}
				}
				oReader.Close();
				// Requests are sent only after the whole file has been read.
				for (i = 0; i < (oRqs.Count); i++)
				{
					oRq = (OmneRequestInfo)oRqs[i];
					AppMain.PUB_oOmneConn.putINTRequest(
						oRq, SilentRRStub.PRI_oRqcb, null, out PRI_oRequest);
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Maps the display text in field 41 to a RiskAlgorithm. Unknown or empty text, and any
		/// exception, give MaxLoss.
		/// </summary>
		private void GetPrevilegeAlgorithm(AccountRecord oAcc, out RiskAlgorithm oAlgorithm)
		{
			try
			{
				switch (oAcc.Get(41))
				{
					case "Max Loss":
						oAlgorithm = RiskAlgorithm.MaxLoss;
						break;
					case "Minimum Account Balance":
						oAlgorithm = RiskAlgorithm.AccountBalance;
						break;
					case "Maximum Net Open Value":
						oAlgorithm = RiskAlgorithm.NetOpenValue;
						break;
					case "Maximum Available Margin":
						oAlgorithm = RiskAlgorithm.AvailableMargin;
						break;
					case "Allow All":
						oAlgorithm = RiskAlgorithm.AllowAll;
						break;
					case "Quantity Limits":
						oAlgorithm = RiskAlgorithm.QuantityLimits;
						break;
					case "Pattern Day Trader":
						oAlgorithm = RiskAlgorithm.PatternDayTrader;
						break;
					case "Margin and Quantity Limits":
						oAlgorithm = RiskAlgorithm.MarginAndQuantityLimits;
						break;
					default:
						oAlgorithm = RiskAlgorithm.MaxLoss;
						break;
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); oAlgorithm = RiskAlgorithm.MaxLoss;}
		}	

		private void MnuSetRiskTemplateClick(object oSender, EventArgs oArgs)
		{
			try
			{
				RetrieveTemplate();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Applies a template file to every selected grid row. The template is checked before
		/// anything is applied. If it is invalid with no product names, it is not applied. If only
		/// some products are invalid, the user can cancel.
		/// </summary>
		private void RetrieveTemplate()
		{
			try
			{
				// Each selected row is processed below, so at least one is required.
				if (PRI_oGrid.SelectedRows.Count == 0)
				{
					AppMain.pMessage("Select an account");
					return;
				}
				string sKey;
				// The key only gates the call; each selected row's Tag gives the account used
				// below.
				if ((sKey = this.GetAccKey()) == null) return;

				// Get all account number as string
				SortedList<string, string> oAccounts = GetAllAccountsS(PRI_oAccounts, null, PRI_bRMSActive);

				// The shared dialog's FileName is read again in the loop, so it must not change
				// between validation and applying.
				if (EditRiskParam.PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK) return;
				List<string> oList;
				// oList receives the invalid product names. An empty list on failure means nothing
				// usable was found.
				if (!EditRiskParam.ValidateTemplateFile(EditRiskParam.PRI_oOpenFileDiag.FileName, out oList))
				{
					if (oList.Count == 0)
					{
						AppMain.pMessage("Invalid template file");
						return;
					}
					else
					{
						if (AppMain.pMessage("Invalid product(s) found will be ignored: \n" +
						                     string.Join(", ", oList.ToArray()) + "\n\nPress OK to continue",
						                     MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK) return;
					}
				}
				// One editor instance applies the file to every selected row, using each row's Tag
				// as the account key, and is closed afterwards.
				EditRiskParam oEdit = new EditRiskParam(oAccounts, null, null, false);
				for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
				{
					oEdit.SetRiskTemplate(PRI_oGrid.SelectedRows[i].Tag as string,EditRiskParam.PRI_oOpenFileDiag.FileName);
				}
				oEdit.Close();
				AppMain.pMessage("Risk template loaded", MessageBoxIcon.Information);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Dispatches on the button's tooltip text. Only "Retrieve Template" is handled here, so
		/// renaming that tooltip sends the click to the base class instead.
		/// </summary>
		protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
		{
			try
			{
				ToolBarButton oBtn = oArgs.Button;
				string s = oBtn.ToolTipText;
				switch(s)
				{
					case "Retrieve Template":
						RetrieveTemplate();
						break;
					default: base.TbButtonClick(oSender, oArgs); 
						break;	
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		protected void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
		{
			try
			{ RetrieveTemplate(); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void MnuRefreshPLClick(object oSender, EventArgs oArgs)
		{
			// The key is passed even when GetAccKey returns null.
			try
			{ SilentRRStub.RefreshPL(GetAccKey()); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void BnAlertByClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Opens the alert menu just below the button, offset by the button's height.
				PRI_oMnuAlertSettings.Show(PRI_oBnAlertSettings, 0, PRI_oBnAlertSettings.Height);
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// All and None set the check on every item except the last five, which they leave
		/// untouched. With 12 items, indexes 0 through 6 are changed. Any other item toggles its
		/// own check. The alerts are then repopulated.
		/// </summary>
		private void MnuAlertByClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ToolStripMenuItem oMnu = oSender as ToolStripMenuItem;
				if (oMnu == PRI_oMnuAll)
				{
					for (int i = 0; i < PRI_oMnuAlertSettings.Items.Count - 5; i++)
					{
						(PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = true;
					}
				}
				else if (oMnu == PRI_oMnuNone)
				{
					for (int i = 0; i < PRI_oMnuAlertSettings.Items.Count - 5; i++)
					{
						(PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = false;
					}
				}
				else
				{ oMnu.Checked = !oMnu.Checked;}
				doPopulateAlerts();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Cancelling the close on an item click keeps the menu open, so several alert types can be
		/// ticked in one visit. Other close reasons still close it.
		/// </summary>
		private void MnuClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
		{
			try
			{
				if (oArgs.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
				{ oArgs.Cancel = true;}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// The SMAC and no-trade boards are scoped by which argument is set: the account key, the
		/// IB id, or neither. The account key is passed without a null check.
		/// </summary>
		private void MnuSMACProductsClick(object oSender, EventArgs oArgs)
		{
			try
			{
				SMACProducts oBoard = new SMACProducts(null, this.GetAccKey(), this.Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuSMACProductsIBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				SMACProducts oBoard = new SMACProducts(this.PRI_sIBID, null, this.Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void MnuSMACProductsFCMClick(object oSender, EventArgs oArgs)
		{
			try
			{
				SMACProducts oBoard = new SMACProducts(null, null, this.Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuNTSAccClick(object oSender, EventArgs oArgs)
		{
			try
			{
				NoTradeSymbols oBoard = new NoTradeSymbols(null, this.GetAccKey(), this.Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		private void MnuNTSIBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				NoTradeSymbols oBoard = new NoTradeSymbols(this.PRI_sIBID, null, this.Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuNTSFCMClick(object oSender, EventArgs oArgs)
		{
			try
			{
				NoTradeSymbols oBoard = new NoTradeSymbols(null, null, this.Attached);
				oBoard.Show();
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// Sends the IB id (field 6) and account id (field 24) with "disabled" when the item is
		/// checked, otherwise "enabled". The last argument is "3" here, "2" from the IB item and
		/// "1" from the FCM item.
		/// </summary>
		private void MnuLiqOnlyClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sKey;
				if ((sKey = this.GetAccKey()) == null) return;
				AccountRecord oAcc;
				if (AppMain.PUB_oAccountStore.Contains(sKey, out oAcc))
				{
					CommonRRStub.SetLiquidateOnly(oAcc.Get(6), 
					                              oAcc.Get(24),
					                              this.PRI_oMnuLiqOnly.Checked ? "disabled" : "enabled",
					                              "3");
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuLiqOnlyIBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sKey;
				if ((sKey = this.GetAccKey()) == null) return;
				AccountRecord oAcc;
				if (AppMain.PUB_oAccountStore.Contains(sKey, out oAcc))
				{
					CommonRRStub.SetLiquidateOnly(oAcc.Get(6), 
					                              oAcc.Get(24),
					                              this.PRI_oMnuLiqOnlyIB.Checked ? "disabled" : "enabled",
					                              "2");
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		private void MnuLiqOnlyFCMClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sKey;
				if ((sKey = this.GetAccKey()) == null) return;
				AccountRecord oAcc;
				if (AppMain.PUB_oAccountStore.Contains(sKey, out oAcc))
				{
					CommonRRStub.SetLiquidateOnly(oAcc.Get(6), 
					                              oAcc.Get(24),
					                              this.PRI_oMnuLiqOnlyFCM.Checked ? "disabled" : "enabled",
					                              "1");
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}

		/// <summary>
		/// Walks every cell of every data row. For each summable field it reuses the TagValue in
		/// the cell's Tag, or creates one on first use. It then pushes the cell's value with its
		/// column index j.
		/// </summary>
		private void InitSummary()
		{
			try
			{
				Xceed.Grid.DataRow dr;
				Xceed.Grid.Cell oCell;
				IBDash.TagValue oTemp;
                for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
				{
					dr = PRI_oGrid.DataRows[i];
					for (int j = 0, jj = dr.Cells.Count; j < jj; j++)
					{	
						oCell = dr.Cells[j];
						if (IsSummableField(oCell.FieldName))
						{
							if (oCell.Tag == null)
							{
								oTemp = new IBDash.TagValue();
								oCell.Tag = oTemp;
							}
							else
							{ oTemp = (IBDash.TagValue)oCell.Tag; }
							PushAValue(oTemp, j, oCell.Value as string, true);
						}
					}
				}
			}
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
		
		/// <summary>
		/// ToggleSummary switches the summary on or off.
		/// </summary>
		private void MnuSummaryClick(object oSender, EventArgs oArgs)
		{
			try
			{ ToggleSummary(); }
			catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
		}
	}
}
