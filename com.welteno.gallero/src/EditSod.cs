/*
 * Shows a fixed dialog for editing the Sod of one fill and sends the edit as an EDIT_SOD request.
 * The constructor looks up the fill by key and fills the buy/sell combo, the size box and the
 * price box, using the fill's token for size precision and price formats. The Ticks/Decimal radio
 * buttons convert the shown price between the two formats, with PRI_bDecimal recording the format
 * in use. Save reads the record again, adds the edited fields, sends the request with the position
 * key and closes. PRI_bDoNotClose and FrmClosing keep the dialog open when Save stops early.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	public class EditSod : KeyForm
	{
		/// <summary>
		/// Matches the designer's checked Decimal button, so it starts true. ChkTypeChanged
		/// compares against it so that each switch converts the price only once.
		/// </summary>
		private bool PRI_bDecimal = true;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		#region Constructor

		/// <summary>
		/// InitializeComponent must run before SetData, because SetData writes into the controls it
		/// creates. A failure is logged and leaves the dialog partly filled.
		/// </summary>
		public EditSod(string sFillKey, string sPosKey)
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				SetData(sFillKey, sPosKey);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		#endregion

		private void SetData(string sFillKey, string sPosKey)
		{
			try
			{
				PRI_sFillKey = sFillKey;
				PRI_sPosKey = sPosKey;

				FillRecord oFillRecord;
				AppMain.PUB_oFillStore.Contains(sFillKey, out oFillRecord);

				// The token is kept because every later size and price conversion needs it.
				PRI_sToken = oFillRecord.Get((int)FillDataPositions.TOKEN);

				//updating heading with fill details
				this.Text = "Sod for " + oFillRecord.Get((int)FillDataPositions.ACCOUNT_ID) + ", " + oFillRecord.Get((int)FillDataPositions.SYMBOL) + "." + oFillRecord.Get((int)FillDataPositions.EXCHANGE);

				PRI_oCbBuySell.Items.Clear();
				PRI_oCbBuySell.Items.Add("Buy");
				PRI_oCbBuySell.Items.Add("Sell");

				// Any transaction type other than "B" shows as Sell.
				if (oFillRecord.Get((int)FillDataPositions.TRANSACTION_TYPE) == "B")
				{
					PRI_oCbBuySell.SelectedItem = "Buy";
				}
				else
				{
					PRI_oCbBuySell.SelectedItem = "Sell";
				}

				// Precision is set before the size value is assigned. If GetDisplayVolume returns
				// an empty string, the designer's default of 0 stays.
				SetNmDecimals(PRI_sToken);
				string sSize = MarketDataStore.GetDisplayVolume(PRI_sToken, oFillRecord.Get((int)FillDataPositions.FILL_SIZE), false);
				if (!MainFrame.IsEmpty(sSize))
				{
					PRI_oNmFillSize.Value = Decimal.Parse(sSize);
				}

				// Item 1 ("0") is the slot that DuSelectedItemChanged reads as the current price
				// for FIRST and LAST.
				PRI_oDuFillPrice.Dm.Items.Add("FIRST");
				PRI_oDuFillPrice.Dm.Items.Add("0");
				PRI_oDuFillPrice.Dm.Items.Add("LAST");
				PRI_oDuFillPrice.Dm.Items.Add("ZERO");
				PRI_oDuFillPrice.Dm.Items.Add("EMPTY");

				// The handler is attached before "EMPTY" is selected, so that selection runs it.
				// It then replaces the keyword list with a single empty item, before any fill
				// price is loaded.
				PRI_oDuFillPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);
				PRI_oDuFillPrice.Dm.SelectedItem = "EMPTY";

				string sPrice;
				sPrice = oFillRecord.Get((int)FillDataPositions.FILL_PRICE);

				// With no stored price, the box keeps that single empty item.
				if (!string.IsNullOrEmpty(sPrice))
				{
					sPrice = CalTick.GetInQFormat(PRI_sToken, sPrice, "");
					if (sPrice.Length > 0)
					{
						EZPlaceOrder.PopulatePrice(PRI_oDuFillPrice.Dm, sPrice);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// An empty token gives 0 decimals and a step of 1. A token missing from the market store
		/// returns with the designer settings unchanged.
		/// </summary>
		private void SetNmDecimals(string sToken)
		{
			try
			{
				if (MainFrame.IsEmpty(sToken))
				{
					PRI_oNmFillSize.SetDecimals(0, 1);
				}
				else
				{
					MarketRecord oMktRec;
					if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktRec))
					{
						return;
					}
					// An equity whose volume increment is 1 gets 100 in place of its increment.
					// Every other instrument passes its own increment.
					if ((oMktRec.VolIncrement == 1) && (oMktRec.Get(MarketDataPositions.PRODUCT_TYPE) == "Equity"))
					{
						PRI_oNmFillSize.SetDecimals(oMktRec.VolPrecision, 100);
					}
					else
					{
						PRI_oNmFillSize.SetDecimals(oMktRec.VolPrecision, oMktRec.VolIncrement);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Handles the keyword entries. FIRST and LAST take item 1 as the price and repopulate from
		/// it. ZERO sets "0". EMPTY leaves one blank item.
		/// </summary>
		private void DuSelectedItemChanged(object oSender, System.EventArgs oArgs)
		{
			try
			{
				DomainUpDown oDd = (DomainUpDown)oSender;
				// Get the token
				string sSelectedItem;
				string sTransPrice = string.Empty;
				if (oDd.SelectedItem != null)
				{
					sSelectedItem = oDd.SelectedItem.ToString();
				}
				else
				{
					// A null selection with typed text copies the text into item 1 and selects it.
					// That runs this handler again with a non-null item, which matches no keyword
					// unless the text is one.
					if (oDd.Text.Trim().Length == 0)
					{
						// Most probably user backspaced in text mode, so ignore change event
						return;
					}
					else
					{
						// Most probably the drop-down is disabled, so selected items are custom selected based on text
						if (oDd.Items.Count > 1)
						{
							oDd.Items[1] = oDd.Text;
							oDd.SelectedItem = oDd.Text;
						}
						return;
					}
				}
				// sTransPrice carries the token that GetDisplayTick needs.
				sTransPrice = PRI_sToken;
				string sPrice;
				if (sSelectedItem == "FIRST")
				{
					if (oDd.Items.Count > 1)
					{
						sPrice = oDd.Items[1].ToString();
						// ShowUpDown is false in decimal mode, so the price is used as it is. In
						// tick mode it goes through GetDisplayTick with true for FIRST and false
						// for LAST.
						if (!PRI_oDuFillPrice.ShowUpDown)
						{
							EZPlaceOrder.PopulatePrice(oDd, sPrice);
						}
						else
						{
							EZPlaceOrder.PopulatePrice(oDd, EZPlaceOrder.GetDisplayTick(sTransPrice, sPrice, true, null));
						}
					}
				}
				else if (sSelectedItem == "LAST")
				{
					if (oDd.Items.Count > 1)
					{
						sPrice = oDd.Items[1].ToString();
						if (!PRI_oDuFillPrice.ShowUpDown)
						{
							EZPlaceOrder.PopulatePrice(oDd, sPrice);
						}
						else
						{
							EZPlaceOrder.PopulatePrice(oDd, EZPlaceOrder.GetDisplayTick(sTransPrice, sPrice, false, null));
						}
					}
				}
				else if (sSelectedItem == "ZERO")
				{
					EZPlaceOrder.PopulatePrice(oDd, "0");
				}
				else if (sSelectedItem == "EMPTY")
				{
					DomainUpDownEx.ClearItems(oDd);
					oDd.Items.Add(string.Empty);
					oDd.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void UnsubscribeAndClose()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// Designer components are disposed only on an explicit dispose. base.Dispose runs
				// in both cases.
				if (bDisposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(bDisposing);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}


		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSod));
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oBnSave = new System.Windows.Forms.Button();
			this.PRI_oLblBuySell = new System.Windows.Forms.Label();
			this.PRI_oLblMessage = new System.Windows.Forms.Label();
			this.PRI_oCbBuySell = new ComboBoxEx();
			this.PRI_oNmFillSize = new Numeric();
			this.PRI_oDuFillPrice = new Domain();
			this.PRI_oLblFillSize = new System.Windows.Forms.Label();
			this.PRI_oLblFillPrice = new System.Windows.Forms.Label();
			this.PRI_oRdTicks = new System.Windows.Forms.RadioButton();
			this.PRI_oRdDecimal = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			//
			// PRI_oBnCancel
			//
			this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Location = new System.Drawing.Point(164, 139);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(82, 27);
			this.PRI_oBnCancel.TabIndex = 4;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			//
			// PRI_oBnSave
			//
			this.PRI_oBnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnSave.Location = new System.Drawing.Point(73, 139);
			this.PRI_oBnSave.Name = "PRI_oBnSave";
			this.PRI_oBnSave.Size = new System.Drawing.Size(82, 27);
			this.PRI_oBnSave.TabIndex = 3;
			this.PRI_oBnSave.Text = "&Edit Sod";
			this.PRI_oBnSave.Click += new System.EventHandler(this.BnSaveClick);
			//
			// PRI_oLblBuySell
			//
			this.PRI_oLblBuySell.AutoSize = true;
			this.PRI_oLblBuySell.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBuySell.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblBuySell.ForeColor = System.Drawing.Color.LightBlue;
			this.PRI_oLblBuySell.Location = new System.Drawing.Point(39, 20);
			this.PRI_oLblBuySell.Name = "PRI_oLblBuySell";
			this.PRI_oLblBuySell.Size = new System.Drawing.Size(53, 18);
			this.PRI_oLblBuySell.TabIndex = 3;
			this.PRI_oLblBuySell.Text = "Buy/Sell";
			//
			// PRI_oLblMessage
			//
			this.PRI_oLblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblMessage.AutoSize = true;
			this.PRI_oLblMessage.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMessage.ForeColor = System.Drawing.Color.Tomato;
			this.PRI_oLblMessage.Location = new System.Drawing.Point(13, 114);
			this.PRI_oLblMessage.Name = "PRI_oLblMessage";
			this.PRI_oLblMessage.Size = new System.Drawing.Size(121, 16);
			this.PRI_oLblMessage.TabIndex = 4;
			this.PRI_oLblMessage.Text = "Window name is empty";
			this.PRI_oLblMessage.Visible = false;
			//
			// PRI_oCbBuySell
			//
			this.PRI_oCbBuySell.AutoDropDown = true;
			this.PRI_oCbBuySell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbBuySell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbBuySell.IsNullable = false;
			this.PRI_oCbBuySell.Location = new System.Drawing.Point(113, 15);
			this.PRI_oCbBuySell.MaxDropDownItems = 16;
			this.PRI_oCbBuySell.Name = "PRI_oCbBuySell";
			this.PRI_oCbBuySell.Size = new System.Drawing.Size(104, 24);
			this.PRI_oCbBuySell.TabIndex = 0;
			//
			// PRI_oNmFillSize
			//
			this.PRI_oNmFillSize.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmFillSize.DecimalPlaces = 0;
			this.PRI_oNmFillSize.FocusOnUpDown = false;
			this.PRI_oNmFillSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmFillSize.FormatString = null;
			this.PRI_oNmFillSize.FormatText = false;
			this.PRI_oNmFillSize.HandleMouseEnter = false;
			this.PRI_oNmFillSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmFillSize.Location = new System.Drawing.Point(113, 43);
			this.PRI_oNmFillSize.Name = "PRI_oNmFillSize";
			this.PRI_oNmFillSize.ReadOnly = false;
			this.PRI_oNmFillSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmFillSize.SelectAllOnEnter = false;
			this.PRI_oNmFillSize.Size = new System.Drawing.Size(104, 24);
			this.PRI_oNmFillSize.TabIndex = 1;
			this.PRI_oNmFillSize.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			//
			// PRI_oDuFillPrice
			//
			this.PRI_oDuFillPrice.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDuFillPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuFillPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDuFillPrice.Location = new System.Drawing.Point(113, 72);
			this.PRI_oDuFillPrice.Name = "PRI_oDuFillPrice";
			this.PRI_oDuFillPrice.ReadOnly = false;
			this.PRI_oDuFillPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDuFillPrice.ShowUpDown = false;
			this.PRI_oDuFillPrice.Size = new System.Drawing.Size(104, 24);
			this.PRI_oDuFillPrice.TabIndex = 2;
			//
			// PRI_oLblFillSize
			//
			this.PRI_oLblFillSize.AutoSize = true;
			this.PRI_oLblFillSize.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblFillSize.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblFillSize.ForeColor = System.Drawing.Color.LightBlue;
			this.PRI_oLblFillSize.Location = new System.Drawing.Point(44, 47);
			this.PRI_oLblFillSize.Name = "PRI_oLblFillSize";
			this.PRI_oLblFillSize.Size = new System.Drawing.Size(48, 18);
			this.PRI_oLblFillSize.TabIndex = 12;
			this.PRI_oLblFillSize.Text = "Fill Size";
			//
			// PRI_oLblFillPrice
			//
			this.PRI_oLblFillPrice.AutoSize = true;
			this.PRI_oLblFillPrice.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblFillPrice.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblFillPrice.ForeColor = System.Drawing.Color.LightBlue;
			this.PRI_oLblFillPrice.Location = new System.Drawing.Point(36, 76);
			this.PRI_oLblFillPrice.Name = "PRI_oLblFillPrice";
			this.PRI_oLblFillPrice.Size = new System.Drawing.Size(56, 18);
			this.PRI_oLblFillPrice.TabIndex = 13;
			this.PRI_oLblFillPrice.Text = "Fill Price";
			//
			// PRI_oRdTicks
			//
			this.PRI_oRdTicks.AutoSize = true;
			this.PRI_oRdTicks.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oRdTicks.ForeColor = System.Drawing.Color.LightBlue;
			this.PRI_oRdTicks.Location = new System.Drawing.Point(224, 66);
			this.PRI_oRdTicks.Name = "PRI_oRdTicks";
			this.PRI_oRdTicks.Size = new System.Drawing.Size(52, 20);
			this.PRI_oRdTicks.TabIndex = 14;
			this.PRI_oRdTicks.Text = "Ticks";
			this.PRI_oRdTicks.UseVisualStyleBackColor = false;
			this.PRI_oRdTicks.CheckedChanged += new System.EventHandler(this.ChkTypeChanged);
			//
			// PRI_oRdDecimal
			//
			this.PRI_oRdDecimal.AutoSize = true;
			this.PRI_oRdDecimal.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oRdDecimal.Checked = true;
			this.PRI_oRdDecimal.ForeColor = System.Drawing.Color.LightBlue;
			this.PRI_oRdDecimal.Location = new System.Drawing.Point(224, 82);
			this.PRI_oRdDecimal.Name = "PRI_oRdDecimal";
			this.PRI_oRdDecimal.Size = new System.Drawing.Size(64, 20);
			this.PRI_oRdDecimal.TabIndex = 15;
			this.PRI_oRdDecimal.TabStop = true;
			this.PRI_oRdDecimal.Text = "Decimal";
			this.PRI_oRdDecimal.UseVisualStyleBackColor = false;
			this.PRI_oRdDecimal.CheckedChanged += new System.EventHandler(this.ChkTypeChanged);
			//
			// EditSod
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(314, 178);
			this.Controls.Add(this.PRI_oRdDecimal);
			this.Controls.Add(this.PRI_oRdTicks);
			this.Controls.Add(this.PRI_oLblFillPrice);
			this.Controls.Add(this.PRI_oLblFillSize);
			this.Controls.Add(this.PRI_oCbBuySell);
			this.Controls.Add(this.PRI_oNmFillSize);
			this.Controls.Add(this.PRI_oDuFillPrice);
			this.Controls.Add(this.PRI_oLblMessage);
			this.Controls.Add(this.PRI_oLblBuySell);
			this.Controls.Add(this.PRI_oBnSave);
			this.Controls.Add(this.PRI_oBnCancel);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditSod";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sod";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
			this.Load += new System.EventHandler(this.FrmLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
		}

		/// <summary>
		/// Closes form when clicked on cancel button
		/// </summary>
		/// <param name="oSender"></param> the object which raised this event
		/// <param name="oArgs"></param> buttons event arguments
		private void BnCancelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private Button PRI_oBnCancel;
		private Button PRI_oBnSave;

		private Label PRI_oLblBuySell;
		/// <summary>
		/// Hides any earlier message and returns true, so the only check on Save is the price check
		/// below.
		/// </summary>
		private bool ValidateFields()
		{
			try
			{
				PRI_oLblMessage.Visible = false;
				return true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return false;
			}
		}
		private void pMessage(string sText)
		{
			try
			{
				// Non-empty text shows the label and empty text hides it. A null text throws and
				// is logged.
				if (sText.Length > 0)
				{
					PRI_oLblMessage.Visible = true;
				}
				else
				{
					PRI_oLblMessage.Visible = false;
				}
				PRI_oLblMessage.Text = sText;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return;
			}
		}
		private Label PRI_oLblMessage;
		private ComboBoxEx PRI_oCbBuySell;
		private Numeric PRI_oNmFillSize;
		private Domain PRI_oDuFillPrice;
		private Label PRI_oLblFillSize;
		private Label PRI_oLblFillPrice;
		private void BnSaveClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// The Save button's DialogResult is Cancel, so a modal dialog tries to close after
				// this click. With the flag set, FrmClosing cancels that close whenever the method
				// returns early.
				PRI_bDoNotClose = true;
				if (!ValidateFields())
				{
					return;
				}
				object oPosKey;
				OmneRequestInfo oRequestInfo;
				OmneRequestParams oRequestParams;
				FillRecord oFillRecord;
				// If the fill has left the store, the method returns with the flag still set, so
				// the dialog stays open.
				if (!AppMain.PUB_oFillStore.Contains(PRI_sFillKey, out oFillRecord))
				{
					return;
				}
				oRequestInfo = new OmneRequestInfo();
				oRequestInfo.PUB_sRequestName = ClientRequests.EDIT_SOD;
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54013;
				oRequestParams.PUB_sValue = oFillRecord.Get((int)FillDataPositions.FCM_ID);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54014;
				oRequestParams.PUB_sValue = oFillRecord.Get((int)FillDataPositions.IB_ID);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 54008;
				oRequestParams.PUB_sValue = oFillRecord.Get((int)FillDataPositions.ACCOUNT_ID);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 10100;
				oRequestParams.PUB_sValue = oFillRecord.Get((int)FillDataPositions.SYMBOL);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 10101;
				oRequestParams.PUB_sValue = oFillRecord.Get((int)FillDataPositions.EXCHANGE);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 12003;
				// Any combo text other than "Buy" is sent as "S".
				oRequestParams.PUB_sValue = (PRI_oCbBuySell.Text == "Buy") ? "B" : "S";
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 10308;
				// Turns the displayed size back into the API volume, the reverse of the conversion
				// in SetData.
				oRequestParams.PUB_sValue = MarketDataStore.GetAPIVolume(PRI_sToken, PRI_oNmFillSize.Value.ToString(), false);
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				oRequestParams = new OmneRequestParams();
				oRequestParams.PUB_iMnmIdKey = 10307;
				oRequestParams.PUB_sValue = GetAPIPrice();
				oRequestInfo.PUB_oRequestParams.Add(oRequestParams);
				// An empty price passes only when the size is 0, and then the selected item text
				// is sent. With a non-zero size the message shows and the flag keeps the dialog
				// open.
				if (string.IsNullOrEmpty(oRequestParams.PUB_sValue))
				{
					if (PRI_oNmFillSize.Value == 0)
					{
						oRequestParams.PUB_sValue = PRI_oDuFillPrice.Dm.SelectedItem.ToString();
					}
					else
					{
						pMessage("Invalid price");
						PRI_oDuFillPrice.Focus();
						return;
					}
				}
				oPosKey = PRI_sPosKey;
				// The position key goes along with the request to the shared callback.
				AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, CommonRRStub.PRI_oRqcb, oPosKey);
				// The flag is cleared first so that FrmClosing lets this Close through.
				PRI_bDoNotClose = false;
				Close();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private string GetAPIPrice()
		{
			try
			{
				if (PRI_oDuFillPrice.Dm.SelectedItem == null)
				{
					return null;
				}
				// Tick text goes through GetInAPIFormat and decimal text through
				// GetInAPIFormatFromValue. The method returns null when nothing is selected or a
				// conversion throws.
				if (PRI_oRdTicks.Checked)
				{
					return MainFrame.GetInAPIFormat(PRI_sToken, PRI_oDuFillPrice.Dm.SelectedItem.ToString());
				}
				return MainFrame.GetInAPIFormatFromValue(PRI_sToken, PRI_oDuFillPrice.Dm.SelectedItem.ToString());
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return null;
			}
		}
		private string PRI_sFillKey;
		private string PRI_sPosKey;
		private string PRI_sToken;
		private bool PRI_bDoNotClose;
		private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
		{
			try
			{
				// Cancels exactly one close attempt and resets the flag, so a later Cancel or a
				// successful Save can close.
				if (PRI_bDoNotClose)
				{
					PRI_bDoNotClose = false;
					oArgs.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private RadioButton PRI_oRdTicks;
		private RadioButton PRI_oRdDecimal;
		private void ChkTypeChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				// Both radio buttons raise CheckedChanged on a switch. A call that finds the state
				// already recorded in PRI_bDecimal returns, so the price is converted once.
				if (PRI_oRdDecimal.Checked)
				{
					if (!PRI_bDecimal)
					{
						PRI_bDecimal = true;
					}
					else
					{
						return;
					}
				}
				else
				{
					if (PRI_bDecimal)
					{
						PRI_bDecimal = false;
					}
					else
					{
						return;
					}
				}

				string sPrice = PRI_oDuFillPrice.Dm.Text;

				// The flag is already updated at this point, so an empty price still changes the
				// recorded format.
				if (MainFrame.IsOriginallyEmpty(sPrice))
				{
					return;
				}

				// Going to decimal turns tick text into API form and then into display form, and
				// fills the box only if the result is non-empty.
				if (PRI_bDecimal)
				{//Tick chk unchecked
					PRI_oDuFillPrice.ShowUpDown = false;
					sPrice = MainFrame.GetInAPIFormat(PRI_sToken, sPrice);
					sPrice = CalTick.GetInQFormat(PRI_sToken, sPrice, "");
					if (sPrice.Length > 0)
					{
						EZPlaceOrder.PopulatePrice(PRI_oDuFillPrice.Dm, sPrice);
					}
				}
				else
				{
					// Going to ticks turns decimal text into API form and then into tick form. It
					// keeps the result only if that result converts back to a non-empty API value,
					// and ShowUpDown true marks tick mode for DuSelectedItemChanged.
					PRI_oDuFillPrice.ShowUpDown = true;

					sPrice = MainFrame.GetInAPIFormatFromValue(PRI_sToken, sPrice);

					sPrice = CalTick.GetInTickFormat(PRI_sToken, sPrice);

					if (MainFrame.GetInAPIFormat(PRI_sToken, sPrice).Length > 0)
					{
						EZPlaceOrder.PopulatePrice(PRI_oDuFillPrice.Dm, sPrice);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
