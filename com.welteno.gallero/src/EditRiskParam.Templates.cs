/*
 * Saves and loads risk parameter templates as XML for this account edit form, and handles its
 * Apply, OK and Cancel buttons, account switching, account changes from the backend and product
 * entry checks. SaveTemplate writes the account header row, the multi-criteria grid rows and each
 * named product row; PRI_oNodeMapAcc and PRI_oNodeMapProd map XML element names to grid column
 * names in both directions. RetrieveTemplate first runs ValidateTemplateFile to collect unknown
 * products and asks whether to go on, then RetrieveTemplate2 walks the file node by node, creating
 * or reusing product rows keyed by name in PRI_oTagList. Imports and edits mark a row by setting
 * its first cell's Tag to true and enabling PRI_oBnApply, and the Apply and OK handlers call
 * ApplySettings only while that button is enabled. Every method catches its exceptions and sends
 * them to the log instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Utils.Collections;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
	public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		/// <summary>
		/// To save accounts data in template
		/// </summary>
		public void SaveTemplate()
		{
			try
			{
				// Any pending validation error blocks the save; one error or several only changes
				// the wording of the message.
				if (PRI_oErrorTags.Count > 0)
				{
					if (PRI_oErrorTags.Count == 1)
					{
						AppMain.pMessage("Fix the highlighted error to save the template");
					}
					else
					{
						AppMain.pMessage("Fix the highlighted errors to save the template");
					}
					return;
				}
				CellRow row1 = null;
				// With no account header row there is nothing to save, so the method returns
				// before any dialog is shown.
				if (PRI_oGdAccount.HeaderRows.Count > 0)
				{
					row1 = (CellRow)PRI_oGdAccount.HeaderRows[0];
				}
				else
				{
					return;
				}

				PRI_oSaveFileDiag.Filter = "xml files (*.xml)|*.xml";
				// The suggested file name is built from the account id of PRI_sAccKey.
				PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName("RMS Template-" + AppMain.GetAccountId(PRI_sAccKey));
				if (PRI_oSaveFileDiag.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// A null encoding lets the writer use its default UTF-8 output.
				XmlTextWriter oWriter = new XmlTextWriter(PRI_oSaveFileDiag.FileName, null);
				oWriter.Formatting = Formatting.Indented;
				oWriter.WriteStartDocument();
				oWriter.WriteStartElement("Template");

				oWriter.WriteStartElement("Account");
				//keep in mind, Order of Element should be the same
				Object oValue;
				// Each entry's key is the XML element name and its value is the grid column name;
				// a null cell value is written as an element with no text, which the import loops
				// handle as an empty element.
				foreach (DictionaryEntry oElement in PRI_oNodeMapAcc)
				{
					oValue = row1.Cells[(String)oElement.Value].Value;
					oWriter.WriteElementString((String)oElement.Key, oValue == null ? String.Empty : oValue.ToString());
				}
				oWriter.WriteEndElement();

				// When this returns null, no MultiCriteria elements are written.
				ALCriteria oAL = GetMultiCriteria();
				Cell oCell;
				if (oAL != null)
				{
					foreach (CellRow oRw in oAL.PRI_oGrid.DataRows)
					{
						oWriter.WriteStartElement("MultiCriteria");
						oCell = oRw.Cells["Auto Liquidate Criteria"];
						// A cell value that is not a string becomes null through the cast and is
						// written as an element with no text.
						oWriter.WriteElementString("MultiCriteriaName", oCell.Value == null ? String.Empty : oCell.Value as String);
						oCell = oRw.Cells["Image"];
						// The status comes from the Image cell's Tag, not its Value: a null or
						// false Tag gives "disabled", and true gives "enabled".
						oWriter.WriteElementString("MultiCriteriaStatus", (oCell.Tag == null || (bool)oCell.Tag == false) ? "disabled" : "enabled");
						oCell = oRw.Cells["Auto Liquidate Threshold"];
						oWriter.WriteElementString("MultiCriteriaThreshold", oCell.Value == null ? String.Empty : oCell.Value as String);
						oCell = oRw.Cells["Auto Liquidate Max Min Account Balance"];
						oWriter.WriteElementString("MultiCriteriaMinMax", oCell.Value == null ? String.Empty : oCell.Value as String);
						oWriter.WriteEndElement();
					}
				}

				//Storing data columnwise
				for (Int32 iCnt = 0; iCnt < PRI_oGdProduct.HeaderRows.Count; iCnt++)
				{
					row1 = (CellRow)PRI_oGdProduct.HeaderRows[iCnt];
					// Rows with an empty first cell are skipped, such as the blank entry row that
					// oProduct_LeavingEdit keeps at the bottom of the grid.
					if (MainFrame.IsEmpty(row1.Cells[0].Value))
					{
						continue;
					}
					oWriter.WriteStartElement("Product");
					foreach (DictionaryEntry oElement in PRI_oNodeMapProd)
					{
						oValue = row1.Cells[(String)oElement.Value].Value;
						oWriter.WriteElementString((String)oElement.Key, oValue == null ? String.Empty : oValue.ToString());
					}
					oWriter.WriteEndElement();
				}
				// Closes the Template root element.
				oWriter.WriteEndElement();
				oWriter.WriteEndDocument();
				oWriter.Flush();
				oWriter.Close();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// For the Multi Criteria node
		/// Used for Import file
		/// </summary>
		private void UpdateMulti(ref ALCriteria.Data oData, String sXmlField, String sValue)
		{
			try
			{
				if (String.IsNullOrEmpty(sXmlField))
				{
					return;
				}
				if (oData == null)
				{
					return;
				}
				// Matching is case-sensitive against the element names SaveTemplate writes; any
				// other name leaves oData unchanged.
				switch (sXmlField)
				{
					case "MultiCriteriaName":
						oData.sCriteria = sValue;
						break;

					case "MultiCriteriaStatus":
						oData.sEnabled = sValue;
						break;

					case "MultiCriteriaThreshold":
						oData.sThreshold = sValue;
						break;

					case "MultiCriteriaMinMax":
						oData.sMinMax = sValue;
						break;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// For Account and Product Nodes
		/// Used for Import file
		/// </summary>
		private void UpdateCell(CellRow oRow, String sXmlField, String sValue)
		{
			try
			{
				if (String.IsNullOrEmpty(sXmlField))
				{
					return;
				}

				OrderedDictionary oNodeMap;
				// The row's identity picks the map: only the account header row uses the account
				// map, and any other row is treated as a product row.
				if (oRow == PRI_oGdAccount.HeaderRows[0])
				{
					oNodeMap = PRI_oNodeMapAcc;
				}
				else
				{
					oNodeMap = PRI_oNodeMapProd;
				}
				// Elements missing from the chosen map are ignored, for example an account-only
				// element inside a product.
				if (!oNodeMap.Contains(sXmlField))
				{
					return;
				}
				Cell oCell = oRow.Cells[(String)oNodeMap[sXmlField]];
				oCell.Value = sValue;
				MarkAsToModify(oCell);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Used to retrieve the contents from template - Same product is overwritten
		/// </summary>
		public void RetrieveTemplate()
		{
			try
			{
				if (PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				List<String> oProds = null;
				// A false result with an empty list means the read failed, because an empty list
				// otherwise returns true; a non-empty list holds the unknown product names.
				if (!ValidateTemplateFile(PRI_oOpenFileDiag.FileName, out oProds))
				{
					//any exception?
					if (oProds.Count == 0)
					{
						AppMain.pMessage("Invalid template file");
						return;
					}
					else
					{
						// The names are joined with commas, for example "ABC, XYZ"; anything other
						// than OK stops before the grid is touched.
						if (AppMain.pMessage("Invalid product(s) found will be ignored: " + '\n' +
							String.Join(", ", oProds.ToArray())+'\n'+'\n'+"Press OK to continue", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
						{
							return;
						}
					}
				}
				// Unknown products are skipped again here, because RetrieveTemplate2 checks each
				// name with ValidateProduct itself.
				RetrieveTemplate2(PRI_oOpenFileDiag.FileName);
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Used to retrieve contents from template
		/// </summary>
		public void RetrieveTemplate2(string sFileName)
		{
			try
			{
				XmlTextReader oReader = new XmlTextReader(PRI_oOpenFileDiag.FileName);
				// With no resolver, external resources such as DTDs are not fetched while reading.
				oReader.XmlResolver = null;
				String sCurrTag = null;
				bool bAccount = false, bMulti = false;
				CellRow oRw = null;
				// iCntNode counts children within the current Account, MultiCriteria or Product
				// element; 0 means its first text has not been handled yet, and for a product that
				// text is the name.
				int iInsPos = 0, iCntNode = 0;
				ConfirmDialog oDialog = new ConfirmDialog();
				DialogResult oRes = DialogResult.Cancel;
				ALCriteria.Data oMultiData = null;
				List<ALCriteria.Data> oMultiList = new List<ALCriteria.Data>();

				//take care of the insert position
				if (PRI_oGdProduct.HeaderRows.Count > 0)
				{
					// New product rows go in before the last row so the blank entry row stays at
					// the bottom; with 3 rows, inserts start at index 2 and move forward one for
					// each new product.
					iInsPos = PRI_oGdProduct.HeaderRows.Count - 1;
				}
				while (oReader.Read())
				{
					switch (oReader.NodeType)
					{
						case XmlNodeType.Element: // The node is an element.
							{
								// The latest element name is remembered so that the next Text node
								// knows which field it fills.
								sCurrTag = oReader.Name;
								if (oReader.Name == "Account")
								{
									iCntNode = 0;
									bAccount = true;
									bMulti = false;
								}
								else if (oReader.Name == "MultiCriteria")
								{
									iCntNode = 0;
									bAccount = false;
									bMulti = true;
									oMultiData = new ALCriteria.Data();
									oMultiList.Add(oMultiData);
								}
								else if (oReader.Name == "Product")
								{
									iCntNode = 0;
									bAccount = false;
									bMulti = false;
								}
								else if (oReader.IsEmptyElement)
								{
									if (oRw != null && !bAccount)
									{
										switch (sCurrTag)
										{
											case "BuyMarginPercentage":
											oRw.Cells["Buy Margin Percentage"].Value = String.Empty;
											SetMarginRateAsReadOnly(oRw.Cells["Buy Long Margin Rate"], false);
											break;

											case "SellMarginPercentage":
											oRw.Cells["Sell Margin Percentage"].Value = String.Empty;
											SetMarginRateAsReadOnly(oRw.Cells["Sell Short Margin Rate"], false);
											break;
										}
									}
									iCntNode++;
								}
								break;
							}
						case XmlNodeType.Text: //Display the text in each element.
							{

								// The first text inside Account decides once whether account
								// values are applied; PRI_bSingleAccount skips the question.
								if (iCntNode == 0 & bAccount)
								{
									if (PRI_bSingleAccount || AppMain.pMessage("Overwrite account settings?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
									{
										oRw = PRI_oGdAccount.HeaderRows[0] as CellRow;
										iCntNode++;
									}
									else
									{
										// With oRw null, the remaining account fields fall through
										// without a target and are dropped.
										oRw = null;
										iCntNode++;
										break;
									}
									PRI_oBnApply.Enabled = true;
									oRw.Cells[0].Tag = true;
								}
								else if (iCntNode == 0 & bMulti)
								{
									oRw = null;
									PRI_oBnApply.Enabled = true;
								}
								else if (iCntNode == 0)
								{
									// The first text in a Product is taken as the product name, so
									// that element must come first in the file.
									String sProduct = oReader.Value;
									if (MainFrame.IsEmpty(sProduct))
									{
										oRw = null;
										iCntNode++;
										break;
									}
									// A blank or unknown product sets oRw to null, so every later
									// field of that product is dropped.
									if (!ValidateProduct(sProduct))
									{
										oRw = null;
										iCntNode++;
										break;
									}
									// A new name gets a fresh row that is registered in
									// PRI_oTagList and inserted at iInsPos; a known name reuses
									// its registered row.
									if (!PRI_oTagList.ContainsKey(sProduct))
									{
										oRw = new CustomValueRow();
										PRI_oTagList.Add(sProduct, oRw);
										PRI_oGdProduct.HeaderRows.Insert(iInsPos++, oRw);
										ApplyEventsForProduct(oRw, true);
									}
									else
									{
										// A Yes or No answer applies to every later duplicate in
										// this import; after Cancel only this product is skipped,
										// and the question is asked again for the next one.
										if (oRes != DialogResult.No && oRes != DialogResult.Yes)
										{
											oRes = oDialog.Show("Product - " + sProduct, "Overwrite the settings for this product?");
										}
										if (oRes == DialogResult.Cancel || oRes == DialogResult.No)
										{
											oRw = null;
											iCntNode++;
											break;
										}

										oRw = PRI_oTagList[sProduct];
									}
									PRI_oBnApply.Enabled = true;
									oRw.Cells[0].Tag = true;
								}
								// Every text, the product name included, is routed here:
								// multi-criteria text to UpdateMulti, and other text to UpdateCell
								// when a target row is set.
								if (bMulti)
								{
									UpdateMulti(ref oMultiData, sCurrTag, oReader.Value);
								}
								else if (oRw != null)
								{
									UpdateCell(oRw, sCurrTag, oReader.Value);
								}
								iCntNode++;
							}
							break;
					} 
				}

				oReader.Close();
				// Imported criteria go to one ALCriteria form that is reused until it closes;
				// oMCTemplate_Closed then clears the field so the next import creates a new form.
				if (oMultiList.Count > 0)
				{
					if (PRI_oMultiCriteriaTemplate == null)
					{
						PRI_oMultiCriteriaTemplate = new ALCriteria(true);
						PRI_oMultiCriteriaTemplate.FormClosed += new FormClosedEventHandler(oMCTemplate_Closed);
					}
					PRI_oMultiCriteriaTemplate.SetAccKey(PRI_sAccKey);
					SetMultiCriteriaLevel(PRI_oMultiCriteriaTemplate);
					PRI_oMultiCriteriaTemplate.Populate(oMultiList);
				}
				// Whatever the import put into the three Use cells is passed through
				// UseLimitToDisplay along with its cell.
				if (PRI_oGdAccount.HeaderRows.Count > 0)
				{
					//To take care of Yes / No
					oRw = PRI_oGdAccount.HeaderRows[0] as CellRow;
					UseLimitToDisplay(oRw.Cells["Use Min Account Balance"], oRw.Cells["Use Min Account Balance"].Value as String);
					UseLimitToDisplay(oRw.Cells["Use Account Loss Limit"], oRw.Cells["Use Account Loss Limit"].Value as String);
					UseLimitToDisplay(oRw.Cells["Use Product Loss Limit"], oRw.Cells["Use Product Loss Limit"].Value as String);
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// To free resource if skimmer is closed
		/// </summary>
		private void oMCTemplate_Closed(object oSender, FormClosedEventArgs oArgs)
		{
			try
			{
				// Unsubscribing with a new delegate instance works because delegates compare equal
				// when they have the same target and method.
				PRI_oMultiCriteriaTemplate.FormClosed -= new FormClosedEventHandler(oMCTemplate_Closed);
				PRI_oMultiCriteriaTemplate = null;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Validate the import file
		/// one of the condition was to verify that atleast one element exist in the xml file
		/// </summary>
		/// <param name="sFileName">import file name</param>
		/// <param name="oList">list to store products not found</param>
		/// <returns></returns>
		public static bool ValidateTemplateFile(string sFileName, out List<String> oList)
		{
			// Walks the file with the same element and counter rules as RetrieveTemplate2 but
			// changes nothing; it only collects product names that ValidateProduct rejects. A file
			// with no Product elements returns true, and malformed XML throws from Read and ends
			// in the catch with false.
			oList = new List<String>();
			try
			{
				XmlTextReader oReader = new XmlTextReader(PRI_oOpenFileDiag.FileName);
				oReader.XmlResolver = null;
				String sCurrTag = null;
				bool bAccount = false, bMulti = false;
				int iCntNode = 0;
				while (oReader.Read())
				{
					switch (oReader.NodeType)
					{
						case XmlNodeType.Element: // The node is an element.
							{
								sCurrTag = oReader.Name;
								if (oReader.Name == "Account")
								{
									iCntNode = 0;
									bAccount = true;
									bMulti = false;
								}
								else if (oReader.Name == "MultiCriteria")
								{
									iCntNode = 0;
									bAccount = false;
									bMulti = true;
								}
								else if (oReader.Name == "Product")
								{
									iCntNode = 0;
									bAccount = false;
									bMulti = false;
								}
								else if (oReader.IsEmptyElement)
								{
									iCntNode++;
								}
								break;
							}
						case XmlNodeType.Text: //Display the text in each element.
							{
								if (iCntNode == 0 & bAccount)
								{
									iCntNode++;
								}
								else if (iCntNode == 0 & bMulti)
								{
									iCntNode++;
								}
								else if (iCntNode == 0)
								{
									String sProduct = oReader.Value;
									// Blank product names are neither checked nor listed.
									if (MainFrame.IsEmpty(sProduct))
									{
										iCntNode++;
										break;
									}
									if (!ValidateProduct(sProduct))
									{
										oList.Add(sProduct);
									}
									iCntNode++;
								}
								else
								{
									iCntNode++;
								}
								break;
							}
					}
				}
				oReader.Close();
				
				if (oList.Count == 0)
				{
					return true;
				}
				return false;
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}


		/// <summary>
		/// Used to retrieve contents from template
		/// This function replaces the same product with the product in the template
		/// Because stream throws error when 2 products are entered having same name
		/// </summary>
		public void RetrieveTemplate_New()
		{
			// Imports by position: after a product's first text, each text goes into
			// oRw.Cells[iCntNode] by column index rather than through the node maps, and
			// MultiCriteria elements get no handling of their own.
			try
			{
				XmlTextReader oReader;
				bool bAccount = false;
				CellRow oRw = null;
				int iInsPos = 0, iCntNode = 0;

				ConfirmDialog oDialog = new ConfirmDialog();
				DialogResult oRes = DialogResult.Cancel;
				OrderedDictionary oMap = null;

				if (PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				//take care of the insert position
				if (PRI_oGdProduct.HeaderRows.Count > 0)
				{
					iInsPos = PRI_oGdProduct.HeaderRows.Count - 1;
				}
				oReader = new XmlTextReader(PRI_oOpenFileDiag.FileName);
				oReader.XmlResolver = null;
				while (oReader.Read())
				{
					switch (oReader.NodeType)
					{
						case XmlNodeType.Element: // The node is an element.
							{
								switch (oReader.Name)
								{
									case "Account":
										// The user is asked here when the Account element starts
										// and again at its first text; only the second answer
										// decides whether oRw targets the account row.
										if (AppMain.pMessage("Overite account settings?", MessageBoxButtons.OKCancel,
											MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
										{
											break;
										}
										bAccount = true;
										oMap = PRI_oNodeMapAcc;
										oRw = PRI_oGdAccount.HeaderRows[0] as CellRow;
										PRI_oBnApply.Enabled = true;
										oRw.Cells[0].Tag = true;
									break;

									case "Product":
										bAccount = false;
										oMap = PRI_oNodeMapProd;
									break;
								}

								if (oReader.Name == "Account")
								{
									iCntNode = 0;
									bAccount = true;
								}
								else if (oReader.Name == "Product")
								{
									iCntNode = 0;
									bAccount = false;
								}
								else if (oReader.IsEmptyElement) // Check if the node is empty.
								{
									// For an empty element, the cell at the counter's position is
									// found by its FieldName, and the bounds check keeps the index
									// inside the row.
									if (oRw != null && !bAccount && iCntNode<oRw.Cells.Count)
									{
										switch (oRw.Cells[iCntNode].FieldName)
										{
											case "Buy Margin Percentage":
											oRw.Cells[iCntNode].Value = String.Empty;
											SetMarginRateAsReadOnly(oRw.Cells["Buy Long Margin Rate"], false);
											break;

											case "Sell Margin Percentage":
											oRw.Cells[iCntNode].Value = String.Empty;
											SetMarginRateAsReadOnly(oRw.Cells["Sell Short Margin Rate"], false);
											break;
										}
									}
									iCntNode++;
								}
								break;
							} 
						case XmlNodeType.Text: //Display the text in each element.
							{
								if (iCntNode == 0 & bAccount)
								{
									if (AppMain.pMessage("Overite account settings?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
									{
										oRw = PRI_oGdAccount.HeaderRows[0] as CellRow;
										iCntNode++;
									}
									else
									{
										oRw = null;
										iCntNode++;
										break;
									}
									PRI_oBnApply.Enabled = true;
									oRw.Cells[0].Tag = true;
								}
								else if (iCntNode == 0) //find the product, add a new row if not found
								{
									String sProduct = oReader.Value;
									if (MainFrame.IsEmpty(sProduct))
									{
										oRw = null;
										iCntNode++;
										break;
									}
									if (!PRI_oTagList.ContainsKey(sProduct))
									{
										oRw = new CustomValueRow();
										PRI_oTagList.Add(sProduct, oRw);
										PRI_oGdProduct.HeaderRows.Insert(iInsPos++, oRw);
										ApplyEventsForProduct(oRw, true);
									}
									else
									{
										if (oRes != DialogResult.No && oRes != DialogResult.Yes)
										{
											oRes = oDialog.Show("Overite the settings for " + sProduct + "?");
										}
										if (oRes == DialogResult.Cancel || oRes == DialogResult.No)
										{
											oRw = null;
											iCntNode++;
											break;
										}

										oRw = PRI_oTagList[sProduct];
									}
									PRI_oBnApply.Enabled = true;
									oRw.Cells[0].Tag = true;
								}

								if (oRw != null)
								{
									// The nth child goes into the nth cell, for example the third
									// child (iCntNode 2) into Cells[2], so the file order must
									// match the grid's column order.
									oRw.Cells[iCntNode].Value=oReader.Value;
								}
								iCntNode++;
							}
							break;
					} 
				}

				oReader.Close();
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Apply changes
		/// </summary>
		private void BnApplyClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// Apply is disabled only when ApplySettings reports success; on failure it stays
				// enabled so the changes can be applied again.
				if (PRI_oBnApply.Enabled && ApplySettings())
				{
					PRI_oBnApply.Enabled = false;
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Apply Changes and then close
		/// </summary>
		private void BnOKClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				// With nothing pending the form closes at once; otherwise it closes only after a
				// successful apply.
				if (PRI_oBnApply.Enabled)
				{
					if (ApplySettings())
					{
						Close();
					}
				}
				else
				{
					Close();
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Close the screen
		/// </summary>
		private void BnCancelClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		#region Account
		/// <summary>
		/// User changed drop down value
		/// CheckAuthority - for Risk Management user
		/// </summary>
		private void CbAccountCommitted(Object oSender, EventArgs oArgs)
		{
			try
			{
				// The combo box index is used as an index into PRI_oAccData.Keys, so both must
				// list accounts in the same order; choosing the same account again does nothing.
				String sAccKey = PRI_oAccData.Keys[PRI_oCbAccount.SelectedIndex];
				if (PRI_sAccKey != sAccKey)
				{
					if (PRI_oRequest != null)
					{
						// The outstanding request for the old account is removed before the key
						// changes.
						AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
					}
					PRI_oBnApply.Enabled = true; //to make sure changes are saved
					PRI_sAccKey = sAccKey;

					if (!PRI_bTitleUserDefined)
					{
						PRI_sTitle = null;
					}
					// Product rows, the name-to-row map and the cache are reset; a blank entry row
					// is added only when the grid is editable and PRI_bTrader is false.
					PRI_oGdProduct.HeaderRows.Clear();
					PRI_oTagList.Clear();
					PRI_oCached.Clear();
					InfoText = null;
					ApplyPrevilegebyAlgorithm();
					if (!PRI_oGdProduct.ReadOnly && !PRI_bTrader)
					{
						CellRow oRw = new CustomValueRow();
						PRI_oGdProduct.HeaderRows.Add(oRw);
						ApplyEventsForProduct(oRw, true);
					}
					PRI_oBnApply.Enabled = false;
					// Apply is disabled again before ProcessAccount is called for the new key.
					ProcessAccount();
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Call this when required to refresh all data
		/// </summary>
		private void RefreshAllData()
		{
			try
			{
				// Runs the same rebuild as an account switch, without changing the key or removing
				// any request.
				if (!PRI_bTitleUserDefined)
				{
					PRI_sTitle = null;
				}
				PRI_oGdProduct.HeaderRows.Clear();
				PRI_oTagList.Clear();
				PRI_oCached.Clear();
				InfoText = null;
				ApplyPrevilegebyAlgorithm();
				if (!PRI_oGdProduct.ReadOnly && !PRI_bTrader)
				{
					CellRow oRw = new CustomValueRow();
					PRI_oGdProduct.HeaderRows.Add(oRw);
					ApplyEventsForProduct(oRw, true);
				}
				PRI_oBnApply.Enabled = false;
				ProcessAccount();
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// to take care of changes of algorithms on the backend
		/// </summary>
		private void OnAccModified()
		{
			try
			{
				RiskAlgorithm oNew;
				AccountRecord oAcc;
				// GetRiskAlgorithm also returns the account record through oAcc; a null record
				// leaves the form unchanged.
				oNew = GetRiskAlgorithm(out oAcc);
				if (oAcc == null)
				{
					return;
				}
				// A changed algorithm updates the auto-liquidation state and rebuilds everything,
				// while an unchanged one only refreshes the fields below in place.
				if (oNew != PRI_oAlgorithm)
				{
					PRI_oAlgorithm = oNew;
					HandleAutoLiqEnabled(oAcc);
					if (!PRI_bTitleUserDefined)
					{
						PRI_sTitle = null;
					}
					RefreshAllData();
				}
				else 
				{
					if (PRI_oGdAccount.HeaderRows.Count == 0)
					{
						return;
					}
					CellRow oRw = PRI_oGdAccount.HeaderRows[0] as CellRow;
					// Each number is the position passed to oAcc.Get for the named cell.
					UpdateCertainFields(oRw, oAcc, "Margin Percentage", 70);
					UpdateCertainFields(oRw, oAcc, "Default Commission", 71);
					UpdateCertainFields(oRw, oAcc, "Min Margin Rate", 72);
					UpdateCertainFields(oRw, oAcc, "Min Spread Margin", 73);
					UpdateCertainFields(oRw, oAcc, "Spread Margin Percentage", 78);
					UpdateCertainFields(oRw, oAcc, "Account Option Margin Percentage", 89);
					UpdateCertainFields(oRw, oAcc, "Min Option Margin", 90);
					UpdateCertainFields(oRw, oAcc, "Overnight Margin Percentage", 97);
					UpdateCertainFields(oRw, oAcc, "Overnight Option Margin Percentage", 99);
					UpdateCertainFields(oRw, oAcc, "Overnight Spread Margin Percentage", 98);

					// These values go through YesNoToDisplay before they are compared with the
					// cell text.
					UpdateCertainFields(oRw, "Pattern Day Trader Instant Buying Power Update", YesNoToDisplay(oAcc.Get(147)));
					UpdateCertainFields(oRw, "Ignore Product Qty Limits", YesNoToDisplay(oAcc.Get(148)));
					UseLimitToDisplay(oRw.Cells["Use Min Account Balance"], oAcc.Get(115));
					UseLimitToDisplay(oRw.Cells["Use Account Loss Limit"], oAcc.Get(116));
					UseLimitToDisplay(oRw.Cells["Use Product Loss Limit"], oAcc.Get(117));
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// To handle gridex events - used to handle ReadOnly and background for auto liquidation fields
		/// Always call OnAccModified before this function
		/// </summary>
		private void HandleAutoLiqEnabled(AccountRecord oAcc)
		{
			try
			{
				bool bEnabled;
				Color oColor;
				// The compare ignores case, so "Enabled" also counts; null or any other value
				// means disabled.
				if (String.Compare(oAcc.Get(66), "enabled", true) == 0)
				{
					bEnabled = true;
				}
				else
				{
					bEnabled = false;
				}
				// PRI_bALEnabled is updated before the row check, so the state is tracked even
				// when no account row exists yet.
				if (PRI_bALEnabled == bEnabled)
				{
					return;
				}
				PRI_bALEnabled= bEnabled;
				if (PRI_oGdAccount.HeaderRows.Count == 0)
				{
					return;
				}
				CellRow oRw = PRI_oGdAccount.HeaderRows[0] as CellRow;
				bool bValue;
				// When enabled, the time cell is editable with a Honeydew background; when
				// disabled, it is read-only and uses the inactive area color.
				if (PRI_bALEnabled)
				{
					bValue = false;
					oColor = Color.Honeydew;
				}
				else
				{
					bValue = true;
					oColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;
				}
				
				//don't allow changing Auto Liquidate time unless auto liquidation is enabled
				Cell oCell = oRw.Cells["Auto Liquidate Time (HH:mm:ss)"];
				oCell.ReadOnly= bValue;
				oCell.BackColor = oColor;
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// To check if field Auto Liq has changed
		/// </summary>
		private bool IsAutoLiqEnabledChanged(AccountRecord oAcc)
		{
			try
			{
				bool bEnabled;
				// Runs the same test as HandleAutoLiqEnabled but leaves PRI_bALEnabled unchanged,
				// so it only reports whether that method would act.
				if (String.Compare(oAcc.Get(66), "enabled", true) == 0)
				{
					bEnabled = true;
				}
				else
				{
					bEnabled = false;
				}
				if (PRI_bALEnabled == bEnabled)
				{
					return false;
				}
				return true;
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		/// <summary>
		/// To update the grid, if any modification changes occur Ex: when algoritms changed
		/// </summary>
		private void UpdateCertainFields(CellRow oRow, AccountRecord oAcc, String sField, int iPos)
		{
			try
			{
				Cell oCell = oRow.Cells[sField];
				String sValue = oAcc.Get(iPos);
				// Values are compared as strings; a cell value that is not a string reads as null,
				// so it is rewritten unless the record value is also null.
				if (oCell.Value as String != sValue)
				{
					// An edit in progress is ended with LeaveEdit(false) before the new value is
					// set.
					if (oCell.IsBeingEdited)
					{
						oCell.LeaveEdit(false);
					}
					oCell.Value = sValue;
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// To update the grid, if any modification changes occur Ex: when algoritms changed
		/// </summary>
		private void UpdateCertainFields(CellRow oRow, String sField, String sValue)
		{
			try
			{
				Cell oCell = oRow.Cells[sField];
				if (oCell.Value as String != sValue)
				{
					if (oCell.IsBeingEdited)
					{
						oCell.LeaveEdit(false);
					}
					oCell.Value = sValue;
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// used to cancel edit.
		/// </summary>
		private void CancelEdit(GridEx oGrid)
		{
			try
			{
				Cell oCell;
				if ((oCell = oGrid.CurrentCell) == null)
				{
					return;
				}
				// Acts only on a cell that is being edited and is also read-only, for example one
				// that became read-only during the edit.
				if (oCell.IsBeingEdited && oCell.ReadOnly)
				{
					oCell.LeaveEdit(false);
				}
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// To set precision for quantity nmaunal based on the account selected
		/// </summary>
		private void SetNmDecimals(String sAccKey)
		{
			try
			{
				// No account gives 0 decimals with an increment of 1; an account key missing from
				// the store leaves the current setting as it is.
				if (MainFrame.IsEmpty(sAccKey))
				{
					PRI_oNmQty.SetDecimals(0, Decimal.One);
					return;
				}
				AccountRecord oAccount;
				if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccount))
				{
					return;
				}
				PRI_oNmQty.SetDecimals(oAccount.VolPrecision, oAccount.VolIncrement);
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		#region Product

		/// <summary>
		/// User entered a new value
		/// Try to add new row
		/// </summary>
		private void oProduct_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
		{
			try
			{
				Cell oCell = (Cell)oSender;
				CellRow oRow, oRwMain = (CellRow)oCell.ParentRow;
				Object oNew = oArgs.NewValue;
				// Values are compared after trimming, so " ES" and "ES" count as unchanged.
				if (oCell.Value != null && oNew != null && oCell.Value.ToString().Trim() == oNew.ToString().Trim())
				{
					//Do nothing - the value is unchanged
					return;
				}
				// Clearing the name removes the old name from PRI_oTagList but keeps the row.
				if (MainFrame.IsEmpty(oNew))
				{
					String sPrev = oCell.Value as String;
					if (!MainFrame.IsEmpty(sPrev) && PRI_oTagList.ContainsKey(sPrev))
					{
						PRI_oTagList.Remove(sPrev);
					}
					return;
				}
				//Need to manage duplication of rows
				if(ProductAlreadyAdded((String)oNew))
				{
					// Every rejection below sets the cell's Tag to false and cancels the edit;
					// most of them also reopen the editor.
					AppMain.pMessage("Product aleady added", MessageBoxIcon.Information);
					oCell.Tag = false;
					oArgs.Cancel = true;
					return;
				}
				//To allow copy and paste
				oArgs.NewValue = oNew.ToString();

				String sTmp = oArgs.NewValue as String;
				// A PatternDayTrader account accepts only Equity and Equity Options, ignoring
				// case; other accounts reject Equity but still allow Equity Options.
				if (PRI_oAlgorithm == RiskAlgorithm.PatternDayTrader)
				{
					//Only Equity
					if (String.Compare(sTmp, "Equity", true) != 0 && String.Compare(sTmp, "Equity Options", true) != 0)
					{
						AppMain.pMessage("Allowed products for a Pattern Day Trader are: Equity, Equity Options");
						oCell.Tag = false;
						oArgs.Cancel = true;
						PRI_oGdProduct.CurrentCell.EnterEdit(); 
						return;
					}
				}
				else if (String.Compare(sTmp, "Equity", true) == 0)
				{
					AppMain.pMessage("Equity can only be assigned to a Pattern Day Trader account");
					oCell.Tag = false;
					oArgs.Cancel = true;
					PRI_oGdProduct.CurrentCell.EnterEdit();
					return;
				}

				// The name is tried as typed and then in upper case; for example "es" fails, "ES"
				// passes and replaces the entered value.
				if (!ValidateProduct(sTmp))
				{
					sTmp = ((String)oArgs.NewValue).ToUpper();
					if (!ValidateProduct(sTmp))
					{
						AppMain.pMessage("Invalid Product");
						oCell.Tag = false;
						oArgs.Cancel = true;
						PRI_oGdProduct.CurrentCell.EnterEdit();
						return;
					}
					else
					{
						oArgs.NewValue = sTmp;
					}
				}

				// The old name's mapping is removed before the new name is registered, so renaming
				// a row moves its PRI_oTagList entry.
				String sOld = oCell.Value as String;
				if (!MainFrame.IsEmpty(sOld) && PRI_oTagList.ContainsKey(sOld))
				{
					PRI_oTagList.Remove(sOld);
				}
				sTmp = oArgs.NewValue as String;
				if (!PRI_oTagList.ContainsKey(sTmp))
				{
					PRI_oTagList.Add(sTmp, oRwMain);
				}

				// Filling the last row appends a new blank row, so an empty entry row stays at the
				// bottom.
				if (GetIndex(oRwMain) == PRI_oGdProduct.HeaderRows.Count - 1)
				{
					oRow = new CustomValueRow(); ;
					PRI_oGdProduct.HeaderRows.Add(oRow);
					ApplyEventsForProduct(oRow, true);
					oRow.EndEdit();
				}

				PRI_oBnApply.Enabled = true;
				oRwMain.Cells[0].Tag = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Used to verify product supplied by user from grid
		/// </summary>
		private static bool ValidateProduct(String sProduct)
		{
			try
			{
				// This is an exact key lookup; callers such as oProduct_LeavingEdit retry in upper
				// case themselves.
				return AppMain.PUB_oProductStore.PUB_oAllProducts.ContainsKey(sProduct);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}
		#endregion

		#region Utility

		/// <summary>
		/// verify timespan may contain frames=m,h,s e.g 12:22:53, 1:42:32
		/// Doesnot support 01:30 PM type
		/// </summary>
		public static bool IsValidTimeSpan(String sValue, out DateTime oDt)
		{
			try
			{
				// Accepts hours 0 to 23 with one or two digits, for example "9:5" or "13:45:07";
				// "1:30 PM" fails, the null provider means the current culture, and the date part
				// is today.
				if (DateTime.TryParseExact(sValue, new String[] { "H:m:s", "H:m" }, null, DateTimeStyles.None, out oDt))
				{
					return true;
				}
				oDt = DateTime.MinValue;
				return false;
			}
			catch (System.Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				oDt = DateTime.MinValue;
				return false;
			}
		}
		#endregion

		private String EnDisToDisplay(String sValue)
		{
			try
			{
				// Matching is case-sensitive, so "Enabled" or a null value returns an empty
				// string.
				switch (sValue)
				{
					case "enabled":
						return "Enabled";
					case "disabled":
						return "Disabled";
					default:
						return String.Empty;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return sValue;
			}
		}
	}
}
