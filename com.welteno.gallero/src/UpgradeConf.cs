/*
 * Shows a fixed-size popup saying the application was updated. The popup closes from the Dismiss
 * link's click or Enter event, from the Cancel button (the form's accept and cancel button), or
 * from Enter or Escape caught in ProcessCmdKey. The constructor runs InitializeComponent first,
 * then replaces the label text and sizes the form around it. The panel's Paint handler draws the
 * system information icon to the left of the message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero {
	/// <summary>La form de confirmation de la mise à jour de l'application.</summary>
	[Serializable()]
	public class UpgradeConf : Popup {

		private PanelWithBorder PRI_oPnlUpdate;
		private LinkLabelEx PRI_oLblKill;
		private System.Windows.Forms.Label PRI_oLblUpdate;
		private System.Windows.Forms.Button PRI_oBnCancel;
		private System.ComponentModel.IComponent components;

		public UpgradeConf() {
			try {
				InitializeComponent();
				this.Text = "Welteno Trader Pro";

				PRI_oLblUpdate.Text = "Welteno Trader Pro is successfully updated to the latest version.";
				// Leaves room for the information icon painted at x 12, plus 16 px; a 32-pixel
				// icon puts the label at 48.
				PRI_oLblUpdate.Left = SystemIcons.Information.Width + 16;

				// The form grows to fit the label text with a 16 px right margin.
				this.Width = PRI_oLblUpdate.Right + 16;
				// Centres the Dismiss link; a 400 px form and a 45 px link give 177, the cast
				// truncating 177.5.
				PRI_oLblKill.Left = (int)(this.Width / 2.0d - PRI_oLblKill.Width / 2.0d);

				IconForm.SetIcon(this);

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Interception des navigations clavier [entrée, escape].</summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData) {
			try {
				// Enter and Escape close the popup before any child control sees them.
				if (oKeyData == Keys.Return || oKeyData == Keys.Escape) {
					this.Close();
					return true;
				}

				return base.ProcessCmdKey(ref oMsg, oKeyData);

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
				// On failure the key is reported as handled, so it goes no further.
				return true;
			}
		}

		/// <summary>Appeler après le formulaire fermé pour s'assurer de la bonne disposition de la classe.</summary>
		protected override void Dispose(bool bDisposing) {
			try {
				// The components are disposed only on an explicit Dispose, not from a finalizer.
				if (bDisposing && (components != null)) {
					components.Dispose();
				}

				base.Dispose(bDisposing);

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Initialise les valeurs du formulaire</summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeConf));
			this.PRI_oPnlUpdate = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oLblKill = new com.welteno.gallero.LinkLabelEx();
			this.PRI_oLblUpdate = new System.Windows.Forms.Label();
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oPnlUpdate.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oPnlUpdate
			// 
			this.PRI_oPnlUpdate.Angle = 90;
			this.PRI_oPnlUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlUpdate.BackgroundImage")));
			this.PRI_oPnlUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlUpdate.BellShape = false;
			this.PRI_oPnlUpdate.BorderColor = System.Drawing.Color.PapayaWhip;
			this.PRI_oPnlUpdate.Controls.Add(this.PRI_oLblKill);
			this.PRI_oPnlUpdate.Controls.Add(this.PRI_oLblUpdate);
			this.PRI_oPnlUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlUpdate.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
			this.PRI_oPnlUpdate.GradientColor2 = System.Drawing.Color.PapayaWhip;
			this.PRI_oPnlUpdate.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlUpdate.ManualRepaint = false;
			this.PRI_oPnlUpdate.Name = "PRI_oPnlUpdate";
			this.PRI_oPnlUpdate.Size = new System.Drawing.Size(362, 70);
			this.PRI_oPnlUpdate.TabIndex = 0;
			this.PRI_oPnlUpdate.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlPaint);
			// 
			// PRI_oLblKill
			// 
			this.PRI_oLblKill.ActiveLinkColor = System.Drawing.Color.Black;
			this.PRI_oLblKill.AutoSize = true;
			this.PRI_oLblKill.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblKill.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblKill.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oLblKill.LinkColor = System.Drawing.Color.Gray;
			this.PRI_oLblKill.Location = new System.Drawing.Point(157, 46);
			this.PRI_oLblKill.Name = "PRI_oLblKill";
			this.PRI_oLblKill.ShowFocusRect = true;
			this.PRI_oLblKill.Size = new System.Drawing.Size(45, 16);
			this.PRI_oLblKill.TabIndex = 0;
			this.PRI_oLblKill.TabStop = true;
			this.PRI_oLblKill.Text = "Dismiss";
			this.PRI_oLblKill.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblKill.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblOnEnterPressed);
			this.PRI_oLblKill.Click += new System.EventHandler(this.LblDismissClick);
			// 
			// PRI_oLblUpdate
			// 
			this.PRI_oLblUpdate.AutoSize = true;
			this.PRI_oLblUpdate.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblUpdate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblUpdate.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.PRI_oLblUpdate.Location = new System.Drawing.Point(31, 21);
			this.PRI_oLblUpdate.Name = "PRI_oLblUpdate";
			this.PRI_oLblUpdate.Size = new System.Drawing.Size(311, 16);
			this.PRI_oLblUpdate.TabIndex = 1;
			this.PRI_oLblUpdate.Text = "The application is successfully updated to the latest version.";
			this.PRI_oLblUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.Location = new System.Drawing.Point(312, 5);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(75, 23);
			this.PRI_oBnCancel.TabIndex = 10;
			this.PRI_oBnCancel.TabStop = false;
			this.PRI_oBnCancel.Text = "Cancel";
			this.PRI_oBnCancel.UseVisualStyleBackColor = true;
			this.PRI_oBnCancel.Click += new System.EventHandler(this.LblDismissClick);
			// 
			// UpgradeConf
			// 
			this.AcceptButton = this.PRI_oBnCancel;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(362, 70);
			this.Controls.Add(this.PRI_oPnlUpdate);
			this.Controls.Add(this.PRI_oBnCancel);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpgradeConf";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welteno";
			this.PRI_oPnlUpdate.ResumeLayout(false);
			this.PRI_oPnlUpdate.PerformLayout();
			this.ResumeLayout(false);

		}

		#region Evènement
		/// <summary>
		/// Shared by the Dismiss link's click and the Cancel button; failures here are ignored, not
		/// logged.
		/// </summary>
		private void LblDismissClick(object oSender, EventArgs oArgs) {
			try {
				this.Close();
			} catch {
			}
		}

		/// <summary>
		/// Handles the link's own Enter event and closes the popup just as a click does.
		/// </summary>
		private void LblOnEnterPressed() {
			try {
				this.Close();
			} catch {
			}
		}

		private void PnlPaint(object oSender, PaintEventArgs oArgs) {
			try {
				// Drawn on each repaint of the panel into a fixed 32 by 32 box at (12, 14).
				oArgs.Graphics.DrawImage(SystemIcons.Information.ToBitmap(), new Rectangle(12, 14, 32, 32));
			} catch {
			}
		}
		#endregion Evènement
	}
}
