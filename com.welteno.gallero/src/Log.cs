/*
 * Keeps a single log window in which text lines and OMNM messages are appended, formatted and
 * saved. Callers use the static members: Instance() creates the window on first use and sets
 * PUB_bIsOn, and UpdateLog writes to that instance only while it exists. Closing the window hides
 * it instead, so logging continues in the background until Dispose clears the instance and the
 * flag. Every handler sends its exception to AppMain.PUB_oCommonFuns.addToLog instead of throwing
 * it.
 */
using com.prideren.omne.om;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero {
	/// <summary>Log de l'application.</summary>
	[Serializable()]
	public class Log : KeyForm {

		private System.ComponentModel.IContainer components;
		private PanelWithBorder PRI_oPnlControls;
		private System.Windows.Forms.Button PRI_oBnClose;
		private System.Windows.Forms.Button PRI_oBnClear;
		private System.Windows.Forms.Button PRI_oBnSave;
		private System.Windows.Forms.RichTextBox PRI_oTxtLog;

		/// <summary>
		/// The shared window; null before the first Instance() call and again after Dispose.
		/// </summary>
		private static Log PRI_oInstance;
		/// <summary>
		/// True from the first Instance() call until Dispose; merely hiding the window leaves it
		/// true.
		/// </summary>
		public static bool PUB_bIsOn;

		/// <summary>Appel l'instance de la class.</summary>
		protected Log() {
			try {
				InitializeComponent();
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Appel l'instance de la class.</summary>
		public static Log Instance() {
			try {
				if (PRI_oInstance == null) {
					PRI_oInstance = new Log();
				}
				PUB_bIsOn = true;
				return PRI_oInstance;

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
				// Callers get null if building the form failed.
				return null;
			}
		}

		/// <summary>Ferme le log.</summary>
		public static void CloseForm() {
			try {
				if (PRI_oInstance != null) {
					// This only hides the window, because FrmClosing cancels the close.
					PRI_oInstance.Close();
				}
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Appeler après le formulaire fermé pour s'assurer de la bonne disposition de la classe.</summary>
		protected override void Dispose(bool bDisposing) {
			try {
				PUB_bIsOn = false;

				if (bDisposing && (components != null)) {
					components.Dispose();
				}

				// Clearing the reference lets the next Instance() build a new window.
				PRI_oInstance = null;
				base.Dispose(bDisposing);

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
				// The base dispose still runs when cleanup throws, so the form's own resources are
				// released either way.
				base.Dispose(bDisposing);
			}
		}

		/// <summary>Initialise les valeurs du formulaire</summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Log));
			this.PRI_oTxtLog = new System.Windows.Forms.RichTextBox();
			this.PRI_oPnlControls = new com.welteno.gallero.PanelWithBorder();
			this.PRI_oBnSave = new System.Windows.Forms.Button();
			this.PRI_oBnClear = new System.Windows.Forms.Button();
			this.PRI_oBnClose = new System.Windows.Forms.Button();
			this.PRI_oPnlControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oTxtLog
			// 
			this.PRI_oTxtLog.BackColor = System.Drawing.Color.White;
			this.PRI_oTxtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oTxtLog.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtLog.Location = new System.Drawing.Point(0, 0);
			this.PRI_oTxtLog.Name = "PRI_oTxtLog";
			this.PRI_oTxtLog.Size = new System.Drawing.Size(986, 677);
			this.PRI_oTxtLog.TabIndex = 20;
			this.PRI_oTxtLog.Text = "";
			// 
			// PRI_oPnlControls
			// 
			this.PRI_oPnlControls.Angle = 90;
			this.PRI_oPnlControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlControls.BackgroundImage")));
			this.PRI_oPnlControls.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlControls.BellShape = false;
			this.PRI_oPnlControls.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlControls.Controls.Add(this.PRI_oBnSave);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oBnClear);
			this.PRI_oPnlControls.Controls.Add(this.PRI_oBnClose);
			this.PRI_oPnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlControls.GradientColor1 = System.Drawing.Color.WhiteSmoke;
			this.PRI_oPnlControls.GradientColor2 = System.Drawing.Color.Silver;
			this.PRI_oPnlControls.Location = new System.Drawing.Point(0, 677);
			this.PRI_oPnlControls.ManualRepaint = false;
			this.PRI_oPnlControls.Name = "PRI_oPnlControls";
			this.PRI_oPnlControls.Size = new System.Drawing.Size(986, 27);
			this.PRI_oPnlControls.TabIndex = 24;
			// 
			// PRI_oBnSave
			// 
			this.PRI_oBnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnSave.Location = new System.Drawing.Point(854, 4);
			this.PRI_oBnSave.Name = "PRI_oBnSave";
			this.PRI_oBnSave.Size = new System.Drawing.Size(64, 20);
			this.PRI_oBnSave.TabIndex = 8;
			this.PRI_oBnSave.Text = "&Save";
			this.PRI_oBnSave.Click += new System.EventHandler(this.BnSaveClick);
			// 
			// PRI_oBnClear
			// 
			this.PRI_oBnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oBnClear.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnClear.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnClear.Location = new System.Drawing.Point(3, 4);
			this.PRI_oBnClear.Name = "PRI_oBnClear";
			this.PRI_oBnClear.Size = new System.Drawing.Size(64, 20);
			this.PRI_oBnClear.TabIndex = 7;
			this.PRI_oBnClear.Text = "C&lear";
			this.PRI_oBnClear.Click += new System.EventHandler(this.BnClearClick);
			// 
			// PRI_oBnClose
			// 
			this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnClose.Location = new System.Drawing.Point(920, 4);
			this.PRI_oBnClose.Name = "PRI_oBnClose";
			this.PRI_oBnClose.Size = new System.Drawing.Size(64, 20);
			this.PRI_oBnClose.TabIndex = 6;
			this.PRI_oBnClose.Text = "&Close";
			this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
			// 
			// Log
			// 
			this.CancelButton = this.PRI_oBnClose;
			this.ClientSize = new System.Drawing.Size(986, 704);
			this.Controls.Add(this.PRI_oTxtLog);
			this.Controls.Add(this.PRI_oPnlControls);
			this.Name = "Log";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Log";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
			this.PRI_oPnlControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>Affiche une message dans le log.</summary>
		public static void UpdateLog(string sLogItem) {
			try {
				// Messages logged before Instance() has been called are dropped.
				if (PRI_oInstance != null) {
					PRI_oInstance.doUpdateLog(sLogItem);
				}
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void doUpdateLog(string sLogItem) {
			try {
				// An empty selection at the end makes the font and colour below apply to the text
				// appended next.
				PRI_oTxtLog.SelectionStart = PRI_oTxtLog.Text.Length;
				PRI_oTxtLog.SelectionLength = 0;
				PRI_oTxtLog.SelectionFont = this.Font;
				PRI_oTxtLog.SelectionColor = System.Drawing.Color.Black;
				PRI_oTxtLog.AppendText(sLogItem);
				PRI_oTxtLog.AppendText("\n");

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Affiche un message OMNM dans le log.</summary>
		public static void UpdateLog(OMNM oMnm, bool bRequest = false) {
			try {
				if (PRI_oInstance != null) {
					PRI_oInstance.doUpdateLog(oMnm, bRequest);
				}
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void doUpdateLog(OMNM oMnm, bool bRequest) {
			try {
				// Requests and replies are logged from the engines' threads too: the text box is
				// written on its own thread (Mono's caret timer breaks otherwise), with a copy of a
				// message the channel reads the next one into.
				if (InvokeRequired) {
					// The queued call runs this method again on the window's thread, where
					// InvokeRequired is false.
					BeginInvoke(new Action<OMNM, bool>(doUpdateLog), oMnm.OMcopy(), bRequest);
					return;
				}
				PRI_oTxtLog.SelectionStart = PRI_oTxtLog.Text.Length;
				PRI_oTxtLog.SelectionLength = 0;

				// Requests show in bold blue and replies in plain black, so the two directions can
				// be told apart.
				if (bRequest) {
					PRI_oTxtLog.SelectionFont = new Font(this.Font, FontStyle.Bold);
					PRI_oTxtLog.SelectionColor = Color.Blue;
				} else {
					PRI_oTxtLog.SelectionFont = this.Font;
					PRI_oTxtLog.SelectionColor = System.Drawing.Color.Black;
				}

				// Unlike the string overload, no newline is appended after the dump.
				PRI_oTxtLog.AppendText(oMnm.Dump());

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Evènement lors de la fermerture.</summary>
		private void BnCloseClick(object oSender, EventArgs oArgs) {
			try {
				this.Close();
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Evènement lors de l'effacement du log.</summary>
		private void BnClearClick(object oSender, EventArgs oArgs) {
			try {
				// An empty log returns at once, so no confirmation is shown.
				if (PRI_oTxtLog.Text == String.Empty) {
					return;
				}

				if (AppMain.pMessage("Empty the current log?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK) {
					PRI_oTxtLog.Text = String.Empty;
				}

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Empties the log without asking, unlike the Clear button.
		/// </summary>
		public void Clear() {
			try {
				PRI_oTxtLog.Clear();
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>Evènement lors de la sauvegarde du log.</summary>
		public void BnSaveClick(object oSender, EventArgs oArgs) {
			try {
				SaveFileDialog dlgSave = new SaveFileDialog();
				dlgSave.Filter = "Text Files (*.txt)|*.txt";
				dlgSave.DefaultExt = ".txt";

				if (dlgSave.ShowDialog() != DialogResult.OK) {
					return;
				}

				// Plain text drops the bold and blue formatting of requests.
				PRI_oTxtLog.SaveFile(dlgSave.FileName, RichTextBoxStreamType.PlainText);

			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs) {
			try {
				// Cancelling keeps the form and its text alive; only Dispose ends the instance.
				oArgs.Cancel = true;
				this.Hide();
			} catch (Exception e) {
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	}
}
