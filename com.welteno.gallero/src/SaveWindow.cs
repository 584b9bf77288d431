using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	/// <summary>
	/// Asks the name (and, for IB and FCM users, the level) a window is saved under on the network,
	/// then saves it there and marks the window as that saved window.
	/// </summary>
	public class SaveWindow : System.Windows.Forms.Form
	{
		private TextBoxEx PRI_oTxt;
		private System.Windows.Forms.ComboBox PRI_oCbType;
		private System.Windows.Forms.Button PRI_oBnOK;
		private System.Windows.Forms.Label PRI_oLblDesc;
		private System.Windows.Forms.Button PRI_oBnCancel;

		private SavableForm PRI_oForm;

		public SaveWindow(SavableForm oForm, string sName, bool bTopMost)
		{
			try
			{
				InitializeComponent();

				PRI_oForm = oForm;
				TopMost = bTopMost;
				PRI_oTxt.Text = sName;

				foreach (SettingsType oType in new SettingsType[] { SettingsType.User, SettingsType.IB, SettingsType.FCM })
				{
					if (LaunchBar.CanUpdateSvWindow(oType))
						PRI_oCbType.Items.Add(oType);
				}
				PRI_oCbType.SelectedIndex = 0;
				PRI_oCbType.Visible = PRI_oCbType.Items.Count > 1;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void InitializeComponent()
		{
			PRI_oLblDesc = new Label();
			PRI_oBnOK = new Button();
			PRI_oBnCancel = new Button();
			PRI_oTxt = new TextBoxEx();
			PRI_oCbType = new ComboBox();
			SuspendLayout();
			// 
			// PRI_oLblDesc
			// 
			PRI_oLblDesc.BackColor = Color.Transparent;
			PRI_oLblDesc.ForeColor = Color.White;
			PRI_oLblDesc.Location = new Point(16, 14);
			PRI_oLblDesc.Name = "PRI_oLblDesc";
			PRI_oLblDesc.Size = new Size(200, 20);
			PRI_oLblDesc.TabIndex = 3;
			PRI_oLblDesc.Text = "Save window as:";
			// 
			// PRI_oTxt
			// 
			PRI_oTxt.Location = new Point(16, 38);
			PRI_oTxt.MaxLength = 100;
			PRI_oTxt.Name = "PRI_oTxt";
			PRI_oTxt.SelectAllOnEnter = true;
			PRI_oTxt.Size = new Size(200, 20);
			PRI_oTxt.TabIndex = 0;
			// 
			// PRI_oCbType
			// 
			PRI_oCbType.DropDownStyle = ComboBoxStyle.DropDownList;
			PRI_oCbType.Location = new Point(16, 66);
			PRI_oCbType.Name = "PRI_oCbType";
			PRI_oCbType.Size = new Size(200, 21);
			PRI_oCbType.TabIndex = 1;
			// 
			// PRI_oBnOK
			// 
			PRI_oBnOK.Location = new Point(160, 98);
			PRI_oBnOK.Name = "PRI_oBnOK";
			PRI_oBnOK.Size = new Size(56, 24);
			PRI_oBnOK.TabIndex = 2;
			PRI_oBnOK.Text = "&OK";
			PRI_oBnOK.Click += new EventHandler(BnOKClick);
			// 
			// PRI_oBnCancel
			// 
			PRI_oBnCancel.DialogResult = DialogResult.Cancel;
			PRI_oBnCancel.Location = new Point(98, 98);
			PRI_oBnCancel.Name = "PRI_oBnCancel";
			PRI_oBnCancel.Size = new Size(56, 24);
			PRI_oBnCancel.TabIndex = 4;
			PRI_oBnCancel.Text = "&Cancel";
			// 
			// SaveWindow
			// 
			AcceptButton = PRI_oBnOK;
			AutoScaleBaseSize = new Size(5, 13);
			BackgroundImage = global::gallero.Properties.Resources.Header_Tiled2;
			BackgroundImageLayout = ImageLayout.Stretch;
			CancelButton = PRI_oBnCancel;
			ClientSize = new Size(232, 134);
			Controls.Add(PRI_oBnCancel);
			Controls.Add(PRI_oBnOK);
			Controls.Add(PRI_oLblDesc);
			Controls.Add(PRI_oTxt);
			Controls.Add(PRI_oCbType);
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SaveWindow";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Save Window";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// An empty name keeps the dialog open. The window takes its save key before its data is
		/// read, so the saved data carries the key.
		/// </summary>
		private void BnOKClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sName = PRI_oTxt.Text.Trim();
				if (sName.Length == 0)
					return;

				SettingsType oType = (SettingsType)PRI_oCbType.SelectedItem;
				string sKey = SaveSettingsRRStub.GetKey(PRI_oForm.GetWindowName(), sName, oType);

				PRI_oForm.SetAsASavedWindow(sKey, false);
				SaveSettingsRRStub.SaveWindowToNetwork(sKey, sName, oType, PRI_oForm);

				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	}
}
