/*
 * A dialog that either stores a template into the shared AppMain.PUB_oSavedRMSTemplates list or
 * picks a stored one, depending on whether the constructor gets a template. In save mode it shows
 * a name box and adds the template under that name, asking before replacing a same-named entry. In
 * open mode it shows an overwrite checkbox and passes the chosen template and checkbox state to
 * OnSelectTemplate. PopulateTemplates tags each list item with its index in the shared list, and
 * rename, delete and select use that tag. PRI_bCanClose lets the OK handler veto one close through
 * FrmClosing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	/// <summary>
	/// This form saves the current template or opens a saved one
	/// </summary>
	public class ManageTemplate : KeyForm
	{
		private System.Windows.Forms.Panel PRI_oPanel1;
		private System.Windows.Forms.Button PRI_oBnOK;
		private System.Windows.Forms.Button PRI_oBnCancel;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel PRI_oPnlSaveName;
		private System.Windows.Forms.ListView PRI_oLvTemplates;
		private System.Windows.Forms.TextBox PRI_oTxtSaveName;
		private System.Windows.Forms.ContextMenu PRI_oMenu;
		private MenuItemEx PRI_oMnuRename;
		private MenuItemEx PRI_oMnuDelete;
		private System.Windows.Forms.CheckBox PRI_oChkOverite;
		private System.Windows.Forms.ColumnHeader PRI_oLvhTemplates;
		private System.Windows.Forms.Panel PRI_oPnlOverite;

		/// <summary>
		/// Non-null means save mode, and the handlers branch on it. It is cleared once the template
		/// is stored or the form is cancelled.
		/// </summary>
		private SvRMSTemplateData PRI_oSvTemplate;
		public delegate void SelectTemplate(SvRMSTemplateData oTemplate, bool bOverite);
		/// <summary>
		/// Called only in open mode, with the chosen stored template and the overwrite checkbox
		/// state; it is skipped when nothing is assigned.
		/// </summary>
		public SelectTemplate OnSelectTemplate;


		/// <summary>
		/// One-shot veto read by FrmClosing. BnOKClick clears it on an empty name because the OK
		/// button carries DialogResult.OK, which closes a modal dialog after the click even without
		/// Close().
		/// </summary>
		private bool PRI_bCanClose = true;

		/// <summary>
		/// sPreferredName only pre-fills the name box in save mode. Exceptions are logged, so the
		/// form still comes up if setup fails part way.
		/// </summary>
		public ManageTemplate(SvRMSTemplateData oSvTemplate, string sPreferredName)
		{
			try 			
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				PRI_oSvTemplate = oSvTemplate;
				if (PRI_oSvTemplate != null) // Implies save mode
				{
					this.Text = "Save Template";
					PRI_oPnlSaveName.Visible = true;
					PRI_oPnlOverite.Visible = false;
					PRI_oBnOK.Text = "&Save";
					PRI_oTxtSaveName.Text = sPreferredName;
					// Selecting all the pre-filled text lets typing replace the suggested name at
					// once.
					PRI_oTxtSaveName.Select();
					PRI_oTxtSaveName.Focus();
					PRI_oTxtSaveName.SelectAll();
				}
				else
				{
					this.Text = "Open Template";
					PRI_oPnlOverite.Visible = true;
					PRI_oPnlSaveName.Visible = false;
					PRI_oBnOK.Text = "&OK";
				} 
				PopulateTemplates();				
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//---------------------------------------------------------
		private void PopulateTemplates()
		{
			try 
			{
				PRI_oLvTemplates.Items.Clear();
				ListViewItem oLvItem;
				string sName;
				// The list view sorts ascending, so an item's position differs from its place in
				// the shared list. Tag = i keeps the shared-list index for the handlers.
				for (int i = 0; i < AppMain.PUB_oSavedRMSTemplates.Count; i++)
				{
					sName = (string)((SvRMSTemplateData) AppMain.PUB_oSavedRMSTemplates[i]) [SvRMSTemplateDataPos.Name];
					// A null name is shown as empty text.
					if (sName == null)
						sName = string.Empty;
					oLvItem = new ListViewItem(sName);
					oLvItem.Tag = i;
					PRI_oLvTemplates.Items.Add(oLvItem);
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//--------------------------------------------------------

		protected override void OnSelectLanguage()
		{
			try 
			{
				// Localizes the context menu, which is not a child control, before the base form
				// localizes the rest.
				Phoenix.LocalizeMenu(PRI_oMenu);
				base.OnSelectLanguage();
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool bDisposing )
		{
			try 
			{
				if( bDisposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( bDisposing );
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				// The base cleanup still runs if disposing the components threw.
				base.Dispose( bDisposing );
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.PRI_oPanel1 = new System.Windows.Forms.Panel();
			this.PRI_oBnOK = new System.Windows.Forms.Button();
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oPnlSaveName = new System.Windows.Forms.Panel();
			this.PRI_oTxtSaveName = new System.Windows.Forms.TextBox();
			this.PRI_oLvTemplates = new System.Windows.Forms.ListView();
			this.PRI_oLvhTemplates = new System.Windows.Forms.ColumnHeader();
			this.PRI_oMenu = new System.Windows.Forms.ContextMenu();
			this.PRI_oMnuRename = new MenuItemEx();
			this.PRI_oMnuDelete = new MenuItemEx();
			this.PRI_oPnlOverite = new System.Windows.Forms.Panel();
			this.PRI_oChkOverite = new System.Windows.Forms.CheckBox();
			this.PRI_oPanel1.SuspendLayout();
			this.PRI_oPnlSaveName.SuspendLayout();
			this.PRI_oPnlOverite.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oPanel1
			// 
			this.PRI_oPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oPanel1.Controls.Add(this.PRI_oBnOK);
			this.PRI_oPanel1.Controls.Add(this.PRI_oBnCancel);
			this.PRI_oPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPanel1.Location = new System.Drawing.Point(0, 200);
			this.PRI_oPanel1.Name = "PRI_oPanel1";
			this.PRI_oPanel1.Size = new System.Drawing.Size(214, 26);
			this.PRI_oPanel1.TabIndex = 1;
			// 
			// PRI_oBnOK
			// 
			this.PRI_oBnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oBnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOK.Location = new System.Drawing.Point(158, 4);
			this.PRI_oBnOK.Name = "PRI_oBnOK";
			this.PRI_oBnOK.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnOK.TabIndex = 0;
			this.PRI_oBnOK.Text = "&OK";
			this.PRI_oBnOK.Click += new System.EventHandler(this.BnOKClick);
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Location = new System.Drawing.Point(104, 4);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 20);
			this.PRI_oBnCancel.TabIndex = 1;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			// 
			// PRI_oPnlSaveName
			// 
			this.PRI_oPnlSaveName.Controls.Add(this.PRI_oTxtSaveName);
			this.PRI_oPnlSaveName.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlSaveName.Location = new System.Drawing.Point(0, 174);
			this.PRI_oPnlSaveName.Name = "PRI_oPnlSaveName";
			this.PRI_oPnlSaveName.Size = new System.Drawing.Size(214, 26);
			this.PRI_oPnlSaveName.TabIndex = 3;
			// 
			// PRI_oTxtSaveName
			// 
			this.PRI_oTxtSaveName.Location = new System.Drawing.Point(4, 4);
			this.PRI_oTxtSaveName.Name = "PRI_oTxtSaveName";
			this.PRI_oTxtSaveName.Size = new System.Drawing.Size(150, 20);
			this.PRI_oTxtSaveName.TabIndex = 0;
			this.PRI_oTxtSaveName.Text = "";
			// 
			// PRI_oLvTemplates
			// 
			this.PRI_oLvTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.PRI_oLvhTemplates});
			this.PRI_oLvTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLvTemplates.LabelEdit = true;
			this.PRI_oLvTemplates.Location = new System.Drawing.Point(0, 0);
			this.PRI_oLvTemplates.MultiSelect = false;
			this.PRI_oLvTemplates.Name = "PRI_oLvTemplates";
			this.PRI_oLvTemplates.Size = new System.Drawing.Size(214, 146);
			this.PRI_oLvTemplates.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.PRI_oLvTemplates.TabIndex = 4;
			this.PRI_oLvTemplates.View = System.Windows.Forms.View.Details;
			this.PRI_oLvTemplates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LvKeyDown);
			this.PRI_oLvTemplates.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvMouseDown);
			this.PRI_oLvTemplates.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.LvAfterEdit);
			this.PRI_oLvTemplates.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.LvBeforeEdit);
			this.PRI_oLvTemplates.SelectedIndexChanged += new System.EventHandler(this.LvSelectedIndexChanged);
			// 
			// PRI_oLvhTemplates
			// 
			this.PRI_oLvhTemplates.Text = "Templates";
			this.PRI_oLvhTemplates.Width = 205;
			// 
			// PRI_oMenu
			// 
			this.PRI_oMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.PRI_oMnuRename,
																					  this.PRI_oMnuDelete});
			// 
			// PRI_oMnuRename
			// 
			this.PRI_oMnuRename.Index = 0;
			this.PRI_oMnuRename.Text = "&Rename";
			this.PRI_oMnuRename.Click += new System.EventHandler(this.MnuRenameClick);
			// 
			// PRI_oMnuDelete
			// 
			this.PRI_oMnuDelete.Index = 1;
			this.PRI_oMnuDelete.Text = "&Delete";
			this.PRI_oMnuDelete.Click += new System.EventHandler(this.MnuDeleteClick);
			// 
			// PRI_oPnlOverite
			// 
			this.PRI_oPnlOverite.Controls.Add(this.PRI_oChkOverite);
			this.PRI_oPnlOverite.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlOverite.Location = new System.Drawing.Point(0, 146);
			this.PRI_oPnlOverite.Name = "PRI_oPnlOverite";
			this.PRI_oPnlOverite.Size = new System.Drawing.Size(214, 28);
			this.PRI_oPnlOverite.TabIndex = 5;
			// 
			// PRI_oChkOverite
			// 
			this.PRI_oChkOverite.Checked = true;
			this.PRI_oChkOverite.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PRI_oChkOverite.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oChkOverite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PRI_oChkOverite.Location = new System.Drawing.Point(8, 6);
			this.PRI_oChkOverite.Name = "PRI_oChkOverite";
			this.PRI_oChkOverite.Size = new System.Drawing.Size(208, 18);
			this.PRI_oChkOverite.TabIndex = 6;
			this.PRI_oChkOverite.Text = "Overwrite matched product settings";
			// 
			// ManageTemplate
			// 
			this.AcceptButton = this.PRI_oBnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(214, 226);
			this.Controls.Add(this.PRI_oLvTemplates);
			this.Controls.Add(this.PRI_oPnlOverite);
			this.Controls.Add(this.PRI_oPnlSaveName);
			this.Controls.Add(this.PRI_oPanel1);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageTemplate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Template";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
			this.PRI_oPanel1.ResumeLayout(false);
			this.PRI_oPnlSaveName.ResumeLayout(false);
			this.PRI_oPnlOverite.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//==========================================================
		private void BnOKClick(object oSender, System.EventArgs oArgs)
		{
			try 
			{
				if (PRI_oSvTemplate != null) // This happens in SAVE mode
				{
					string sTemplateName = PRI_oTxtSaveName.Text.Trim();
					// The name is trimmed before comparing and storing, so "  Spring " is saved as
					// "Spring".
					if (!MainFrame.IsEmpty(sTemplateName))
					{
						for (int i = 0; i < AppMain.PUB_oSavedRMSTemplates.Count; i++)
						{
							// This is an exact, case-sensitive match, and only the first match is
							// handled.
							if ((string)((SvRMSTemplateData) AppMain.PUB_oSavedRMSTemplates[i]) [SvRMSTemplateDataPos.Name] == sTemplateName)
							{
								if (AppMain.pMessage("Do you want to replace the existing template?", MessageBoxButtons.OKCancel) == DialogResult.OK)
								{
									// Replacing removes the old entry and appends the new one at
									// the end. This shifts the shared-list indices of later
									// entries.
									AppMain.PUB_oSavedRMSTemplates.RemoveAt(i);
									PRI_oSvTemplate [SvRMSTemplateDataPos.Name] = sTemplateName;
									AppMain.PUB_oSavedRMSTemplates.Add(PRI_oSvTemplate);
									PRI_oSvTemplate = null;
									Close();
								}
								// Returns whether or not the replace was confirmed, so on Cancel
								// the template is not stored and stays assigned.
								return;
							}
						}
						// No name matched, so the template is appended and falls through to the
						// shared clear and Close below.
						PRI_oSvTemplate [SvRMSTemplateDataPos.Name] = sTemplateName;
						AppMain.PUB_oSavedRMSTemplates.Add(PRI_oSvTemplate);
						PRI_oSvTemplate = null;					
					}
					else
					{
						AppMain.pMessage("Specify a name for this template");
						// Blocks the close that the OK DialogResult would otherwise cause, so the
						// user can type a name.
						PRI_bCanClose = false;
						return;					
					}
				}
				else
				{
					doSelectTemplate();
				}
				PRI_oSvTemplate = null;					
				Close();
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		//---------------------------------------------------------
		private void SaveTemplate()
		{
		}

		//---------------------------------------------------------
		private void doSelectTemplate()
		{
			try 
			{
				if (PRI_oLvTemplates.SelectedItems.Count == 0)
					return;
				if (PRI_oLvTemplates.SelectedItems[0].Tag != null)
				{
					// The Tag is the shared-list index, not the item's position in the sorted
					// view.
					int iTag = (int) PRI_oLvTemplates.SelectedItems[0].Tag;
					if (OnSelectTemplate != null)
					{
						OnSelectTemplate((SvRMSTemplateData) AppMain.PUB_oSavedRMSTemplates[iTag], PRI_oChkOverite.Checked);
					}
				}				
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//---------------------------------------------------------
		private void RenameItem(int iIndex, string sName)
		{
			try 
			{
				// iIndex is a list view position, and it is turned into a shared-list index
				// through the item's Tag.
				int iTag = (int) PRI_oLvTemplates.Items[iIndex].Tag;
				((SvRMSTemplateData) AppMain.PUB_oSavedRMSTemplates[iTag]) [SvRMSTemplateDataPos.Name] = sName;
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		//--------------------------------------------------------
		private void DeleteItem(int iIndex)
		{
			try 
			{
				int iTag = (int) PRI_oLvTemplates.Items[iIndex].Tag;
				// RemoveAt shifts later entries down, which makes the other items' tags point one
				// past their templates. Repopulating rebuilds every tag.
				AppMain.PUB_oSavedRMSTemplates.RemoveAt(iTag);
				PopulateTemplates();
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//---------------------------------------------------------
		private void BnCancelClick(object oSender, System.EventArgs oArgs)
		{
			try 
			{
				PRI_oSvTemplate = null; // For either mode
				Close();
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		//---------------------------------------------------------
		private void LvBeforeEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			try 
			{
				// The item at view position 0, whichever name sorts first, can't be edited in
				// place. The F2 and Delete keys skip it too.
				if (e.Item == 0)
					e.CancelEdit = true;
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}		
		}
		//---------------------------------------------------------
		private void LvAfterEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			try 
			{
				// An empty new name is refused. CancelEdit puts back the old label, so the view
				// and the stored name stay equal.
				if (!MainFrame.IsEmpty(e.Label))
				{
					RenameItem(e.Item, e.Label);						
				}
				else 
				{
					AppMain.pMessage("Specify a name for this template");
					e.CancelEdit = true;
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}		
		}

		//---------------------------------------------------------
		private void LvKeyDown(object sender, System.Windows.Forms.KeyEventArgs oArgs)
		{
			try 
			{
				if (oArgs.KeyCode == Keys.F2)
				{
					// The Index > 0 test matches the position-0 rule in LvBeforeEdit.
					if (PRI_oLvTemplates.SelectedItems.Count > 0 && (PRI_oLvTemplates.SelectedItems[0].Index > 0))
					{
						PRI_oLvTemplates.SelectedItems[0].BeginEdit();	
					}
				}
				else if (oArgs.KeyCode == Keys.Delete)
				{
					if (PRI_oLvTemplates.SelectedItems.Count > 0 && (PRI_oLvTemplates.SelectedItems[0].Index > 0))
					{
						DeleteItem(PRI_oLvTemplates.SelectedItems[0].Index);	
					}
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}		
		}
		//---------------------------------------------------------
		private void MnuDeleteClick(object oSender, System.EventArgs oArgs)
		{
			try 
			{
				if (PRI_oLvTemplates.SelectedItems.Count > 0)
				{
					DeleteItem(PRI_oLvTemplates.SelectedItems[0].Index);	
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		//---------------------------------------------------------
		private void MnuRenameClick(object oSender, System.EventArgs oArgs)
		{
			try 
			{
				if (PRI_oLvTemplates.SelectedItems.Count > 0)
				{
					PRI_oLvTemplates.SelectedItems[0].BeginEdit();						
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}		
		}

		/// <summary>
		/// Used with BeginInvoke so the menu opens after the mouse-down handling has finished.
		/// </summary>
		private delegate void ShowMenuD(Point oPoint);
		//---------------------------------------------------------
		private void ShowMenu(Point oPoint)
		{
			try 
			{
				// The point is in list view client coordinates, the same as the mouse event's X
				// and Y.
				PRI_oMenu.Show(PRI_oLvTemplates, oPoint);				
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//--------------------------------------------------------
		private void LvMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try 
			{
				// A single right click first selects the item under the cursor, so Rename and
				// Delete act on that item.
				if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
				{
					ListViewItem oLvItem = PRI_oLvTemplates.GetItemAt(oArgs.X, oArgs.Y);
					if (oLvItem != null)
					{
						oLvItem.Selected = true;
						// Queued rather than called directly, so the selection made just above is
						// in place when the menu appears.
						this.BeginInvoke(new ShowMenuD(ShowMenu), new object[] {new Point(oArgs.X, oArgs.Y)});
					}
				}
				else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2 && PRI_oSvTemplate == null)
				{
					doSelectTemplate();
					Close();					
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}		
		}
		//--------------------------------------------------------
		private void FrmClosing(object oSender, CancelEventArgs oArgs)
		{
			try 
			{
				if (!PRI_bCanClose)
					oArgs.Cancel = true;
				// Resetting here vetoes only the single close that the failed OK caused.
				PRI_bCanClose = true;
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}						
		}

		//--------------------------------------------------------
		private void LvSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try 
			{
				// In save mode, clicking an existing template copies its name into the box, so a
				// following OK goes through the replace prompt.
				if (PRI_oSvTemplate != null && PRI_oLvTemplates.SelectedItems.Count > 0)
				{
					PRI_oTxtSaveName.Text = PRI_oLvTemplates.SelectedItems[0].Text;
				}
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}						
		}
	}
}
