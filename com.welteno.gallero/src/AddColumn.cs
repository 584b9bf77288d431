/*
 * A dialog that collects a trimmed column name and a text alignment, for both adding and renaming
 * a grid column. The constructor fills the name box and, in update mode, changes the captions and
 * sets the radio buttons. FrmLoad then hooks a handler that hides the error label whenever the
 * name is edited. The Add/Update button rejects a blank name and asks the grid whether the name is
 * valid. It skips that check when an update leaves the name unchanged, and otherwise closes with
 * OK. Cancel closes with Cancel, and every handler logs exceptions instead of throwing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
	/// <summary>
	/// Dialog that asks for a column name and text alignment, for a new column or a rename; the
	/// caller reads Title and Alignment after an OK result.
	/// </summary>
	public class AddColumn : KeyForm
	{
		private System.ComponentModel.IContainer components;

		private TextBoxEx PRI_oTxtTitle;
		private CustomButton PRI_oBnCancel;
		private Label PRI_oLblName;
		private Label PRI_oLblAlign;
		private CustomButton PRI_oBnAdd;
		private RadioButton PRI_oRdAlignL;
		private RadioButton PRI_oRdAlignC;
		private Label PRI_oLblMsg;
		private RadioButton PRI_oRdAlignR;
		private GridEx PRI_oGrid;
		/// <summary>
		/// When true, the form shows update captions and runs the name check only on changed names.
		/// </summary>
		private bool PRI_bUpdate;

		/// <summary>
		/// oGrid may be null, in which case BnAddClick accepts any non-blank name.
		/// </summary>
		public AddColumn(GridEx oGrid, string sCurrColumn, Xceed.Grid.HorizontalAlignment oAlignment = Xceed.Grid.HorizontalAlignment.Left, bool bUpdate = false)
		{
			try
			{
				InitializeComponent();

				PRI_oGrid = oGrid;
				PRI_bUpdate = bUpdate;

				PRI_oTxtTitle.Text = sCurrColumn;
				// Tag keeps the starting name so that, when updating, an unchanged name can skip
				// the duplicate check.
				PRI_oTxtTitle.Tag = sCurrColumn;
				PRI_oTxtTitle.SelectAll();

				if (PRI_bUpdate)
				{
					Text = "Update Column";
					PRI_oBnAdd.Text = "&Update Column";

					// Only applied when updating; when adding, the designer default Right stays
					// checked and oAlignment is ignored.
					Alignment = oAlignment;
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public string Title
		{
			// Trimmed the same way BnAddClick validates it, so "  Price " is returned as "Price".
			get { return PRI_oTxtTitle.Text.Trim(); }
		}

		public Xceed.Grid.HorizontalAlignment Alignment
		{
			get 
			{
				if (PRI_oRdAlignL.Checked)
					return Xceed.Grid.HorizontalAlignment.Left;
				if (PRI_oRdAlignC.Checked)
					return Xceed.Grid.HorizontalAlignment.Center;
				// Falls back to Right when neither Left nor Center is checked.
				return Xceed.Grid.HorizontalAlignment.Right;
			}
			set
			{
				switch (value)
				{
					case Xceed.Grid.HorizontalAlignment.Left:
						PRI_oRdAlignL.Checked = true;
						break;
					case Xceed.Grid.HorizontalAlignment.Center:
						PRI_oRdAlignC.Checked = true;
						break;
					// Any value other than Left or Center checks Right.
					default:
						PRI_oRdAlignR.Checked = true;
						break;
				}
			}
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="bDisposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// The grid reference is only dropped here and the grid itself is not disposed.
				PRI_oGrid = null;

				if (bDisposing && (components != null))
					components.Dispose();

				base.Dispose(bDisposing);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		#endregion Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddColumn));
			this.PRI_oTxtTitle = new TextBoxEx();
			this.PRI_oBnCancel = new CustomButton();
			this.PRI_oLblName = new Label();
			this.PRI_oLblAlign = new Label();
			this.PRI_oBnAdd = new CustomButton();
			this.PRI_oRdAlignL = new RadioButton();
			this.PRI_oRdAlignC = new RadioButton();
			this.PRI_oRdAlignR = new RadioButton();
			this.PRI_oLblMsg = new Label();
			this.SuspendLayout();
			
			// PRI_oTxtTitle
			this.PRI_oTxtTitle.AntiAlias = false;
			this.PRI_oTxtTitle.BackColor = System.Drawing.Color.White;
			this.PRI_oTxtTitle.DoubleFormat = null;
			this.PRI_oTxtTitle.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtTitle.IsNegative = false;
			this.PRI_oTxtTitle.IsNumber = false;
			this.PRI_oTxtTitle.IsReal = false;
			this.PRI_oTxtTitle.Location = new Point(40, 32);
			this.PRI_oTxtTitle.Name = "PRI_oTxtTitle";
			this.PRI_oTxtTitle.SelectAllOnEnter = false;
			this.PRI_oTxtTitle.Size = new System.Drawing.Size(245, 25);
			this.PRI_oTxtTitle.TabIndex = 0;
			
			// PRI_oBnCancel
			this.PRI_oBnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom)));
			this.PRI_oBnCancel.DialogResult = DialogResult.Cancel;
			this.PRI_oBnCancel.BackColor = Color.DarkGray;
			this.PRI_oBnCancel.ForeColor = Color.White;
			this.PRI_oBnCancel.Location = new Point(170, 135);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(105, 28);
			this.PRI_oBnCancel.TabIndex = 1;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			
			// PRI_oLblName
			this.PRI_oLblName.AutoSize = true;
			this.PRI_oLblName.BackColor = Color.Transparent;
			this.PRI_oLblName.ForeColor = Color.White;
			this.PRI_oLblName.Location = new Point(38, 13);
			this.PRI_oLblName.Name = "PRI_oLblName";
			this.PRI_oLblName.Size = new System.Drawing.Size(73, 16);
			this.PRI_oLblName.TabIndex = 2;
			this.PRI_oLblName.Text = "Column Name";
			
			// PRI_oLblAlign
			this.PRI_oLblAlign.AutoSize = true;
			this.PRI_oLblAlign.BackColor = Color.Transparent;
			this.PRI_oLblAlign.ForeColor = Color.White;
			this.PRI_oLblAlign.Location = new Point(38, 82);
			this.PRI_oLblAlign.Name = "PRI_oLblAlign";
			this.PRI_oLblAlign.Size = new System.Drawing.Size(55, 16);
			this.PRI_oLblAlign.TabIndex = 3;
			this.PRI_oLblAlign.Text = "Text Align";
			
			// PRI_oBnAdd
			this.PRI_oBnAdd.Anchor = ((AnchorStyles)((AnchorStyles.Bottom)));
			this.PRI_oBnAdd.DialogResult = DialogResult.None;
			this.PRI_oBnAdd.BackColor = Color.DodgerBlue;
			this.PRI_oBnAdd.ForeColor = Color.White;
			this.PRI_oBnAdd.Location = new Point(59, 135);
			this.PRI_oBnAdd.Name = "PRI_oBnAdd";
			this.PRI_oBnAdd.Size = new System.Drawing.Size(105, 28);
			this.PRI_oBnAdd.TabIndex = 4;
			this.PRI_oBnAdd.Text = "&Add Column";
			this.PRI_oBnAdd.Click += new EventHandler(BnAddClick);
			
			// PRI_oRdAlignL
			this.PRI_oRdAlignL.BackColor = Color.Transparent;
			this.PRI_oRdAlignL.AutoSize = true;
			this.PRI_oRdAlignL.ForeColor = Color.White;
			this.PRI_oRdAlignL.Location = new System.Drawing.Point(46, 101);
			this.PRI_oRdAlignL.Name = "PRI_oRdAlignL";
			this.PRI_oRdAlignL.Size = new System.Drawing.Size(47, 20);
			this.PRI_oRdAlignL.TabIndex = 5;
			this.PRI_oRdAlignL.Text = "Left";
			this.PRI_oRdAlignL.UseVisualStyleBackColor = false;
			
			// PRI_oRdAlignC
			this.PRI_oRdAlignC.BackColor = Color.Transparent;
			this.PRI_oRdAlignC.AutoSize = true;
			this.PRI_oRdAlignC.ForeColor = Color.White;
			this.PRI_oRdAlignC.Location = new Point(135, 101);
			this.PRI_oRdAlignC.Name = "PRI_oRdAlignC";
			this.PRI_oRdAlignC.Size = new System.Drawing.Size(61, 20);
			this.PRI_oRdAlignC.TabIndex = 6;
			this.PRI_oRdAlignC.Text = "Center";
			this.PRI_oRdAlignC.UseVisualStyleBackColor = false;
			
			// PRI_oRdAlignR
			this.PRI_oRdAlignR.BackColor = Color.Transparent;
			this.PRI_oRdAlignR.AutoSize = true;
			this.PRI_oRdAlignR.Checked = true;
			this.PRI_oRdAlignR.ForeColor = Color.White;
			this.PRI_oRdAlignR.Location = new System.Drawing.Point(238, 101);
			this.PRI_oRdAlignR.Name = "PRI_oRdAlignR";
			this.PRI_oRdAlignR.Size = new System.Drawing.Size(52, 20);
			this.PRI_oRdAlignR.TabIndex = 7;
			this.PRI_oRdAlignR.TabStop = true;
			this.PRI_oRdAlignR.Text = "Right";
			this.PRI_oRdAlignR.UseVisualStyleBackColor = false;
			
			// PRI_oLblMsg
			this.PRI_oLblMsg.BackColor = Color.Transparent;
			this.PRI_oLblMsg.AutoSize = true;
			this.PRI_oLblMsg.ForeColor = Color.FromArgb(255, 128, 128);
			this.PRI_oLblMsg.Location = new Point(38, 60);
			this.PRI_oLblMsg.Name = "PRI_oLblMsg";
			this.PRI_oLblMsg.Size = new System.Drawing.Size(116, 16);
			this.PRI_oLblMsg.TabIndex = 9;
			this.PRI_oLblMsg.Text = "Column already exists";
			this.PRI_oLblMsg.Visible = false;
			
			// AddColumn
			AcceptButton = this.PRI_oBnAdd;
			BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = ImageLayout.Stretch;
			CancelButton = this.PRI_oBnCancel;
			ClientSize = new System.Drawing.Size(321, 175);
			this.Controls.Add(this.PRI_oLblMsg);
			this.Controls.Add(this.PRI_oRdAlignR);
			this.Controls.Add(this.PRI_oRdAlignC);
			this.Controls.Add(this.PRI_oRdAlignL);
			this.Controls.Add(this.PRI_oBnAdd);
			this.Controls.Add(this.PRI_oLblAlign);
			this.Controls.Add(this.PRI_oLblName);
			this.Controls.Add(this.PRI_oBnCancel);
			this.Controls.Add(this.PRI_oTxtTitle);
			
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AddColumn";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Create New Column";
			Load += new System.EventHandler(this.FrmLoad);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion Windows Form Designer generated code

		#region Private
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				// Hooked here rather than before the constructor sets the text, so filling in the
				// starting name does not run the handler.
				PRI_oTxtTitle.TextChanged += TxtTextChanged;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void TxtTextChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				// The label stays hidden until the next failed click on the Add/Update button
				// shows it again.
				if (PRI_oLblMsg.Visible)
					PRI_oLblMsg.Visible = false;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void BnCancelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Both exit paths drop the grid reference before closing.
				PRI_oGrid = null;
				DialogResult = DialogResult.Cancel;
				Close();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void BnAddClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// A name of only spaces trims to "" and is reported as empty.
				string sCurrName = PRI_oTxtTitle.Text.Trim();
				if (sCurrName.Length == 0)
				{
					PRI_oLblMsg.Text = "Column name is empty";
					PRI_oLblMsg.Visible = true;
					return;
				}

				if (PRI_oGrid != null)
				{
					// When updating, the column's own name would count as existing, so the check
					// runs only if the name was changed.
					if (!PRI_bUpdate || ((PRI_oTxtTitle.Tag as string) != sCurrName))
					{
						// A false result is reported as a duplicate name.
						if (!PRI_oGrid.IsValidColumn(PRI_oTxtTitle.Text.Trim()))
						{
							PRI_oLblMsg.Text = "Column already exists";
							PRI_oLblMsg.Visible = true;
							return;
						}
					}
				}

				// The button's DialogResult is None, so failed checks above leave the dialog open;
				// OK is set only when the name passes.
				PRI_oGrid = null;
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		#endregion Private
	}
}
