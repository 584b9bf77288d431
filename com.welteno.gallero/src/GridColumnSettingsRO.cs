/*
 * Shows a tool window that lists a grid's columns with checkboxes, and lets the user change each
 * column's visibility, its display order and, when the grid allows it, its title. The constructor
 * reads the first column index and the column list from the IGrid, and PopulateListview fills the
 * list in display order, tagging each item with its column index. Checkbox, move and label-edit
 * changes all end in ApplySettings, which writes one property back to the column and refreshes the
 * grid through UpdateDetail. The search box highlights matching items, Return in the box steps
 * through them, and the list selects the current match when it next gains focus.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Drawing;

namespace com.welteno.gallero
{
	/// <summary>
	/// Most handlers catch their own exceptions and pass them to the application log, so a failure
	/// leaves the window open instead of propagating to the caller.
	/// </summary>
	[Serializable]
internal class GridColumnSettingsRO : Popup
	{
		#region Constructors
	
		/// <summary>
		/// The field setup has to follow InitializeComponent, because the editable branch touches
		/// list and button controls created there. Any exception is logged, and the partly set up
		/// window is still returned to the caller.
		/// </summary>
		public GridColumnSettingsRO(IGrid oGrid)
		{
			try
			{
				InitializeComponent();
				
				PRI_oGd = oGrid;
				
				PRI_iColZero = PRI_oGd.ColumnZero;
				PRI_oColumns = PRI_oGd.GetColumns();
				
				// Renaming is offered only when the grid allows column edits. Otherwise the
				// label-edit and F2 handlers are never attached.
				if(PRI_oGd.IsColumnEditable)
				{
					PRI_oLvColList.LabelEdit = true;
					PRI_oBnRename.Visible = true;
					PRI_oLvColList.BeforeLabelEdit += new LabelEditEventHandler(LvBeforeLabelEdit);
					PRI_oLvColList.AfterLabelEdit += new LabelEditEventHandler(LvAfterLabelEdit);
					PRI_oLvColList.KeyDown += new KeyEventHandler(LvKeyDown);
				}

				// If filling the list fails, the drag-drop handler is never attached.
				if(PopulateListview() == 0 )
				{
					return;
				}

				PRI_oLvColList.OnEndDragDrop += new ListViewCS.EndDragDrop(LvEndDragDrop);

			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		#endregion
		
		#region Destructor

		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// Failures while clearing the search state are swallowed, so components and the
				// base form are still disposed.
				try
				{
					PRI_oLvSelList.Clear();
					PRI_oLvSel = null;
				}
				catch
				{
				}
				// components is disposed only when bDisposing is true and the container exists.
				if(bDisposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
				base.Dispose(bDisposing);
			}
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out the list and search box on the left panel and the buttons docked on the right.
		/// Rename, Up and Down start hidden, and the constructor shows Rename only for editable
		/// grids. The OK button carries DialogResult.Cancel and is both AcceptButton and
		/// CancelButton, so Enter and Escape both reach it.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridColumnSettingsRO));
			this.PRI_oGroupBox1 = new PanelWithBorder();
			this.PRI_oBnRename = new System.Windows.Forms.Button();
			this.PRI_oBnDefault = new System.Windows.Forms.Button();
			this.PRI_BnUnCheckAll = new System.Windows.Forms.Button();
			this.PRI_oBnCheckAll = new System.Windows.Forms.Button();
			this.PRI_oBnOK = new System.Windows.Forms.Button();
			this.PRI_oBnDown = new System.Windows.Forms.Button();
			this.PRI_oBnUp = new System.Windows.Forms.Button();
			this.PRI_oLvColList = new ListViewCS();
			this.PRI_oLvhColList = new System.Windows.Forms.ColumnHeader();
			this.PRI_oPnlLeft = new PanelWithBorder();
			this.PRI_oPnlSearch = new System.Windows.Forms.Panel();
			this.PRI_oTxtSearch = new TextBoxEx();
			this.PRI_oGroupBox1.SuspendLayout();
			this.PRI_oPnlLeft.SuspendLayout();
			this.PRI_oPnlSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oGroupBox1
			// 
			this.PRI_oGroupBox1.Angle = 90;
			this.PRI_oGroupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oGroupBox1.BackgroundImage")));
			this.PRI_oGroupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oGroupBox1.BellShape = false;
			this.PRI_oGroupBox1.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oGroupBox1.Controls.Add(this.PRI_oBnRename);
			this.PRI_oGroupBox1.Controls.Add(this.PRI_oBnDefault);
			this.PRI_oGroupBox1.Controls.Add(this.PRI_BnUnCheckAll);
			this.PRI_oGroupBox1.Controls.Add(this.PRI_oBnCheckAll);
			this.PRI_oGroupBox1.Controls.Add(this.PRI_oBnOK);
			this.PRI_oGroupBox1.Controls.Add(this.PRI_oBnDown);
			this.PRI_oGroupBox1.Controls.Add(this.PRI_oBnUp);
			this.PRI_oGroupBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.PRI_oGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.PRI_oGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.PRI_oGroupBox1.Location = new System.Drawing.Point(308, 0);
			this.PRI_oGroupBox1.ManualRepaint = false;
			this.PRI_oGroupBox1.Name = "PRI_oGroupBox1";
			this.PRI_oGroupBox1.Size = new System.Drawing.Size(76, 640);
			this.PRI_oGroupBox1.TabIndex = 1;
			// 
			// PRI_oBnRename
			// 
			this.PRI_oBnRename.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnRename.Location = new System.Drawing.Point(4, 42);
			this.PRI_oBnRename.Name = "PRI_oBnRename";
			this.PRI_oBnRename.Size = new System.Drawing.Size(68, 24);
			this.PRI_oBnRename.TabIndex = 0;
			this.PRI_oBnRename.Text = "&Rename";
			this.PRI_oBnRename.Visible = false;
			this.PRI_oBnRename.Click += new System.EventHandler(this.BnRenameClick);
			// 
			// PRI_oBnDefault
			// 
			this.PRI_oBnDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnDefault.Location = new System.Drawing.Point(4, 266);
			this.PRI_oBnDefault.Name = "PRI_oBnDefault";
			this.PRI_oBnDefault.Size = new System.Drawing.Size(68, 24);
			this.PRI_oBnDefault.TabIndex = 5;
			this.PRI_oBnDefault.Text = "&Default";
			this.PRI_oBnDefault.Click += new System.EventHandler(this.BnDefaultClick);
			// 
			// PRI_BnUnCheckAll
			// 
			this.PRI_BnUnCheckAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_BnUnCheckAll.Location = new System.Drawing.Point(4, 240);
			this.PRI_BnUnCheckAll.Name = "PRI_BnUnCheckAll";
			this.PRI_BnUnCheckAll.Size = new System.Drawing.Size(68, 24);
			this.PRI_BnUnCheckAll.TabIndex = 4;
			this.PRI_BnUnCheckAll.Text = "&Hide All";
			this.PRI_BnUnCheckAll.Click += new System.EventHandler(this.BnUnCheckAllClick);
			// 
			// PRI_oBnCheckAll
			// 
			this.PRI_oBnCheckAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCheckAll.Location = new System.Drawing.Point(4, 214);
			this.PRI_oBnCheckAll.Name = "PRI_oBnCheckAll";
			this.PRI_oBnCheckAll.Size = new System.Drawing.Size(68, 24);
			this.PRI_oBnCheckAll.TabIndex = 3;
			this.PRI_oBnCheckAll.Text = "&Show All";
			this.PRI_oBnCheckAll.Click += new System.EventHandler(this.BnCheckAllClick);
			// 
			// PRI_oBnOK
			// 
			this.PRI_oBnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOK.Location = new System.Drawing.Point(4, 339);
			this.PRI_oBnOK.Name = "PRI_oBnOK";
			this.PRI_oBnOK.Size = new System.Drawing.Size(68, 24);
			this.PRI_oBnOK.TabIndex = 6;
			this.PRI_oBnOK.Text = "&OK";
			this.PRI_oBnOK.Click += new System.EventHandler(this.BnOkClick);
			// 
			// PRI_oBnDown
			// 
			this.PRI_oBnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnDown.Location = new System.Drawing.Point(4, 144);
			this.PRI_oBnDown.Name = "PRI_oBnDown";
			this.PRI_oBnDown.Size = new System.Drawing.Size(68, 24);
			this.PRI_oBnDown.TabIndex = 2;
			this.PRI_oBnDown.Text = "&Down";
			this.PRI_oBnDown.Visible = false;
			this.PRI_oBnDown.Click += new System.EventHandler(this.BnDownClick);
			// 
			// PRI_oBnUp
			// 
			this.PRI_oBnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnUp.Location = new System.Drawing.Point(4, 118);
			this.PRI_oBnUp.Name = "PRI_oBnUp";
			this.PRI_oBnUp.Size = new System.Drawing.Size(68, 24);
			this.PRI_oBnUp.TabIndex = 1;
			this.PRI_oBnUp.Text = "&Up";
			this.PRI_oBnUp.Visible = false;
			this.PRI_oBnUp.Click += new System.EventHandler(this.BnUpClick);
			// 
			// PRI_oLvColList
			// 
			this.PRI_oLvColList.AllowRowReorder = false;
			this.PRI_oLvColList.CheckBoxes = true;
			this.PRI_oLvColList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.PRI_oLvhColList});
			this.PRI_oLvColList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLvColList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.PRI_oLvColList.HideSelection = false;
			this.PRI_oLvColList.Location = new System.Drawing.Point(0, 0);
			this.PRI_oLvColList.MultiSelect = false;
			this.PRI_oLvColList.Name = "PRI_oLvColList";
			this.PRI_oLvColList.Size = new System.Drawing.Size(308, 589);
			this.PRI_oLvColList.TabIndex = 1;
			this.PRI_oLvColList.UseCompatibleStateImageBehavior = false;
			this.PRI_oLvColList.View = System.Windows.Forms.View.Details;
			this.PRI_oLvColList.SizeChanged += new System.EventHandler(this.LvSizeChanged);
			this.PRI_oLvColList.Enter += new System.EventHandler(this.LvEnter);
			// 
			// PRI_oLvhColList
			// 
			this.PRI_oLvhColList.Text = "Columns";
			this.PRI_oLvhColList.Width = 200;
			// 
			// PRI_oPnlLeft
			// 
			this.PRI_oPnlLeft.Angle = 90;
			this.PRI_oPnlLeft.BackColor = System.Drawing.Color.WhiteSmoke;
			this.PRI_oPnlLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlLeft.BackgroundImage")));
			this.PRI_oPnlLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLeft.BellShape = false;
			this.PRI_oPnlLeft.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlLeft.Controls.Add(this.PRI_oLvColList);
			this.PRI_oPnlLeft.Controls.Add(this.PRI_oPnlSearch);
			this.PRI_oPnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlLeft.GradientColor1 = System.Drawing.Color.FromArgb(224, 224, 224);
			this.PRI_oPnlLeft.GradientColor2 = System.Drawing.Color.White;
			this.PRI_oPnlLeft.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlLeft.ManualRepaint = false;
			this.PRI_oPnlLeft.Name = "PRI_oPnlLeft";
			this.PRI_oPnlLeft.Size = new System.Drawing.Size(308, 640);
			this.PRI_oPnlLeft.TabIndex = 0;
			// 
			// PRI_oPnlSearch
			// 
			this.PRI_oPnlSearch.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlSearch.Controls.Add(this.PRI_oTxtSearch);
			this.PRI_oPnlSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlSearch.Location = new System.Drawing.Point(0, 589);
			this.PRI_oPnlSearch.Name = "PRI_oPnlSearch";
			this.PRI_oPnlSearch.Size = new System.Drawing.Size(308, 51);
			this.PRI_oPnlSearch.TabIndex = 0;
			// 
			// PRI_oTxtSearch
			// 
			this.PRI_oTxtSearch.AntiAlias = false;
			this.PRI_oTxtSearch.BackColor = System.Drawing.Color.White;
			this.PRI_oTxtSearch.DoubleFormat = null;
			this.PRI_oTxtSearch.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtSearch.ForeColor = System.Drawing.Color.Black;
			this.PRI_oTxtSearch.Hint = "Search";
			this.PRI_oTxtSearch.IsNegative = false;
			this.PRI_oTxtSearch.IsNumber = false;
			this.PRI_oTxtSearch.IsReal = false;
			this.PRI_oTxtSearch.Location = new System.Drawing.Point(22, 14);
			this.PRI_oTxtSearch.Name = "PRI_oTxtSearch";
			this.PRI_oTxtSearch.SelectAllOnEnter = true;
			this.PRI_oTxtSearch.Size = new System.Drawing.Size(286, 25);
			this.PRI_oTxtSearch.TabIndex = 0;
			this.PRI_oTxtSearch.TextChanged += new System.EventHandler(this.TxtSearchChanged);
			// 
			// GridColumnSettingsRO
			// 
			this.AcceptButton = this.PRI_oBnOK;
			this.CancelButton = this.PRI_oBnOK;
			this.ClientSize = new System.Drawing.Size(384, 640);
			this.Controls.Add(this.PRI_oPnlLeft);
			this.Controls.Add(this.PRI_oGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GridColumnSettingsRO";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Column Settings";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Click += new System.EventHandler(this.BnCheckAllClick);
			this.PRI_oGroupBox1.ResumeLayout(false);
			this.PRI_oPnlLeft.ResumeLayout(false);
			this.PRI_oPnlSearch.ResumeLayout(false);
			this.PRI_oPnlSearch.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	
		#region Variables
	

		/// <summary>
		/// Each item's Tag holds its column's Index in PRI_oColumns, and its Checked state mirrors
		/// that column's Visible.
		/// </summary>
		private ListViewCS PRI_oLvColList;
		/// <summary>
		/// Offset between list positions and VisibleIndex values, and the start of every column
		/// loop.
		/// </summary>
		private int PRI_iColZero;

		private System.Windows.Forms.Button PRI_oBnCheckAll;
		private System.Windows.Forms.Button PRI_oBnOK;
		private System.Windows.Forms.ColumnHeader PRI_oLvhColList;
        private System.Windows.Forms.Button PRI_BnUnCheckAll;
		private System.Windows.Forms.Button PRI_oBnDefault;
		private System.Windows.Forms.Button PRI_oBnRename;
		
		private PanelWithBorder PRI_oGroupBox1;
		private PanelWithBorder PRI_oPnlLeft;
		private System.Windows.Forms.Panel PRI_oPnlSearch;
        private TextBoxEx PRI_oTxtSearch;
		
		/// <summary>
		/// Taken from the grid once in the constructor. ApplySettings and BnDefaultClick index it
		/// by the value stored in item tags.
		/// </summary>
		private Xceed.Grid.Collections.ColumnList PRI_oColumns;
		private IGrid PRI_oGd;
		/// <summary>
		/// Set by WndProc during an edit, and it stops ApplySettings from writing that edit's
		/// title.
		/// </summary>
		private bool PRI_bEditCancelled;
		/// <summary>
		/// True from BeforeLabelEdit until AfterLabelEdit.
		/// </summary>
		private bool PRI_bEditing;
		/// <summary>
		/// Search match waiting to be selected by LvEnter, or null when there is none.
		/// </summary>
		private System.Windows.Forms.ListViewItem PRI_oLvSel;
		/// <summary>
		/// Position of the current hit within PRI_oLvSelList, or -1 after a search with no matches.
		/// </summary>
		private int PRI_iSel;
		/// <summary>
		/// All items that matched the last search, in list order.
		/// </summary>
		private List<ListViewItem> PRI_oLvSelList = new List<System.Windows.Forms.ListViewItem>();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button PRI_oBnDown;
        private System.Windows.Forms.Button PRI_oBnUp;
		#endregion
	
		#region Inner Classes

		/// <summary>
		/// Tells ApplySettings which column property the passed value belongs to.
		/// </summary>
		private enum ChangeType
		{
			Check,
			Index,
			Title
		}
		
		#endregion
		
		#region Events
		
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
    			this.TopMost = true;

				// This is attached here rather than in the constructor, so the Checked values set
				// while the list is filled are not pushed back to the grid.
				PRI_oLvColList.ItemCheck += new ItemCheckEventHandler(LvcolumnsItemCheck);
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		protected void BnUpClick(object oSender, EventArgs oArgs)
		{
			try
			{	
				// Focusing the list raises its Enter event, so a pending search match becomes the
				// selection before SelectedItems is read.
				PRI_oLvColList.Focus();
				if(PRI_oLvColList.SelectedItems.Count == 0)
				{
					return;
				}
				System.Windows.Forms.ListViewItem oSelectedIndex = PRI_oLvColList.SelectedItems[0];
                int iIndex = oSelectedIndex.Index;

                // The top item cannot move further up.
                if (iIndex == 0)
                    return;

				oSelectedIndex.Remove();
				// The pre-decrement makes iIndex the new position. For example, an item at 4 is
				// reinserted at 3, and ApplySettings receives 3.
				PRI_oLvColList.Items.Insert(--iIndex, oSelectedIndex);
				oSelectedIndex.Selected = true;
                
				// The value false is not read for an Index change.
				ApplySettings(iIndex,false,ChangeType.Index);
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Maps a list position to its column through the item's Tag and writes the one property
		/// chosen by oSettings. Positions past the end of the list and untagged items are ignored.
		/// UpdateDetail runs after every call that passes those checks, including one whose title
		/// write was skipped.
		/// </summary>
		private void ApplySettings(int iLvIndex, object oValue, ChangeType oSettings)
		{
			try
			{
				if(iLvIndex >= PRI_oLvColList.Items.Count)
				{
					return;
				}

				if(PRI_oLvColList.Items[iLvIndex].Tag == null)
				{
					return;
				}

 				int iColumnIndex = (int) PRI_oLvColList.Items[iLvIndex].Tag;

				// Set the changed setting
				if(oSettings == ChangeType.Check)
				{
					// oValue must be a bool here. LvcolumnsItemCheck supplies the result of its
					// NewValue comparison.
					PRI_oColumns[iColumnIndex].Visible = (bool) oValue;
				}
				if(oSettings == ChangeType.Index)
				{
					// Only the moved column gets a new VisibleIndex, taken from its list position.
					// For example, with ColumnZero 2 and the item now at position 3, VisibleIndex
					// becomes 5.
					PRI_oColumns[iColumnIndex].VisibleIndex = PRI_iColZero + iLvIndex;
				}
				// A title is written only while PRI_bEditCancelled is false and a label was given.
				// LvAfterLabelEdit resets the flag after this call, so the next edit starts clear.
				if(oSettings == ChangeType.Title && PRI_bEditCancelled == false && oValue != null)
				{
					PRI_oColumns[iColumnIndex].Title = oValue == null ? string.Empty : (string) oValue;
				}

				// Update the Grid
				PRI_oGd.UpdateDetail();
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		protected void BnDownClick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oLvColList.Focus();
				if(PRI_oLvColList.SelectedItems.Count== 0)
				{
					return;
				}
				System.Windows.Forms.ListViewItem oSelectedIndex = PRI_oLvColList.SelectedItems[0];

                int iIndex =  oSelectedIndex.Index;
                // The bottom item cannot move further down.
                if (iIndex == PRI_oLvColList.Items.Count - 1)
                    return;

				oSelectedIndex.Remove();
				// The pre-increment gives the new position. For example, an item at 2 moves to 3,
				// and 3 is applied as its VisibleIndex offset.
				PRI_oLvColList.Items.Insert(++iIndex, oSelectedIndex);
				oSelectedIndex.Selected = true;
				ApplySettings(iIndex,null,ChangeType.Index);
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Returns 1 when the list is filled and 0 after logging an exception. Items added before a
		/// failure stay in the list.
		/// </summary>
		private int PopulateListview()
		{
			try
			{
                System.Windows.Forms.ListViewItem oInsert;
                int iCount;

                // With RestrictColumns set, ColumnMax caps both the display positions scanned and
                // the columns searched, so columns at higher indexes are left out.
                if (PRI_oGd.RestrictColumns)
                    iCount = PRI_oGd.ColumnMax;
                else
                    iCount = PRI_oColumns.Count;

                // Each pass of the outer loop adds the column whose VisibleIndex equals iIndex, so
                // the list follows the grid's display order. A column whose VisibleIndex falls
                // outside ColumnZero up to iCount is never listed.
                for (int iIndex = PRI_iColZero; iIndex < iCount; iIndex++)
                {
                    // The inner scan repeats for every display position. With 30 columns starting
                    // at 0, that is up to 900 comparisons.
                    for (int iCtr = PRI_iColZero; iCtr < iCount; iCtr++)
                    {
                        if (iIndex == PRI_oColumns[iCtr].VisibleIndex)
                        {
                            // Add the column header
                            
                            ColumnEx oColumn = PRI_oColumns[iCtr] as ColumnEx;

                            string sHeader;
                            // The translated title is shown when present, but the prefix below is
                            // chosen from the untranslated Title.
                            if (oColumn.TranslatedTitle != null)
                                sHeader = oColumn.TranslatedTitle;
                            else
                                sHeader = oColumn.Title;

                            string sHeader2 = oColumn.Title;

                            // A title ending in a space marks a put column, the exact title
                            // "Strike" gets no prefix, and every other title is labelled as a
                            // call. The prefix goes on the translated title when there is one.
                            if (sHeader2.EndsWith(" "))
                                oInsert = new System.Windows.Forms.ListViewItem("Put " + sHeader);
                            else if (sHeader2 != "Strike")
                                oInsert = new System.Windows.Forms.ListViewItem("Call " + sHeader);
                            else
                                oInsert = new System.Windows.Forms.ListViewItem(sHeader);
                            
                            // Tag the index of the column
                            oInsert.Tag = PRI_oColumns[iCtr].Index;

                            // Check/UnCheck
                            if (!PRI_oColumns[iCtr].Visible)
                                oInsert.Checked = false;
                            else
                                oInsert.Checked = true;

                            // Column Name
                            PRI_oLvColList.Items.Add(oInsert);
                        }
                    }
                }	

				return 1;
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
				return 0;
			}	

        }

		/// <summary>
		/// Restores each ColumnEx column's DefaultVisibility by finding the item whose tag equals
		/// that column's position, then closes the window. Columns that are not ColumnEx, or that
		/// were never listed, keep their current visibility. Display order is not reset.
		/// </summary>
		protected void BnDefaultClick(object oSender, EventArgs oEveargs)
		{
			try
			{
				for(int iIndex = PRI_iColZero; iIndex < PRI_oColumns.Count; iIndex++)
				{
					if(PRI_oColumns[iIndex] is ColumnEx)
					{
						foreach(System.Windows.Forms.ListViewItem oItem in PRI_oLvColList.Items)
						{
							// Setting Checked raises ItemCheck, which pushes each default
							// visibility to the grid. The tag is matched against the position in
							// PRI_oColumns.
							if(oItem.Tag != null && (int) oItem.Tag == iIndex )
							{
								oItem.Checked = (PRI_oColumns[iIndex] as ColumnEx).DefaultVisibility;
								break;
							}
						}
					}
				}
				
				this.Close();
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		
		/// <summary>
		/// Close is tried again from the catch, so the window still closes after a logged failure.
		/// </summary>
		protected void BnOkClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
				Close();
			}

		}

		protected void BnCheckAllClick(object oSender, EventArgs oArgs)
		{
			try
			{
				foreach(System.Windows.Forms.ListViewItem oItem in PRI_oLvColList.Items)
				{
					oItem.Checked = true;
				}
				// This handler is also wired to the form's Click event, and it closes the window
				// after showing every column.
				Close();
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Hides every listed column through ItemCheck, but unlike Show All it leaves the window
		/// open.
		/// </summary>
		protected void BnUnCheckAllClick(object oSender, EventArgs oArgs)
		{
			try
			{
				foreach(System.Windows.Forms.ListViewItem oItem in PRI_oLvColList.Items)
				{
					oItem.Checked = false;
				}
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Attached in FrmLoad. Forwards each checkbox change as a visibility change for the item's
		/// column.
		/// </summary>
		private void LvcolumnsItemCheck(object oSender, ItemCheckEventArgs oArgs)
		{
			try
			{
				// ItemCheck fires before the item's state changes, so the new state is taken from
				// NewValue rather than from the item.
				ApplySettings(oArgs.Index, oArgs.NewValue == CheckState.Checked, 
					ChangeType.Check);
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}

		}

		private void LvEndDragDrop( object oSender, EndDragEventArgs oArgs )
		{
		}

		/// <summary>
		/// Watches the form's WM_NOTIFY messages for the end-label-edit code. Every message,
		/// handled or not, is then passed to the base procedure.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message oMsg)
		{
			try
			{
				const int WM_NOTIFY				= 0x004E;
				const uint LVN_ENDLABELEDITW	= unchecked ((uint)-176);
			
				switch(oMsg.Msg)
				{
					case WM_NOTIFY:
						NMHDR nmhdr = ((NMHDR)(oMsg.GetLParam(typeof(NMHDR))));
						switch(nmhdr.code)
						{
							// An end-label-edit notice that arrives while an edit is running sets
							// PRI_bEditCancelled, which ApplySettings checks before writing a
							// title.
							case LVN_ENDLABELEDITW:
								if(PRI_bEditing )
									PRI_bEditCancelled = true;
								break;
						}
						break;
				}
				base.WndProc(ref oMsg);
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
				base.WndProc(ref oMsg);
			}	
		}
		/// <summary>
		/// PRI_bEditing is cleared first, so WndProc no longer marks cancels. oArgs.Label is null
		/// when the edit is cancelled, and ApplySettings then writes no title.
		/// </summary>
		private void LvAfterLabelEdit(object oSender, LabelEditEventArgs oArgs)
		{
			try
			{
				PRI_bEditing= false;
				ApplySettings(oArgs.Item, oArgs.Label, ChangeType.Title);
				PRI_bEditCancelled = false;
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// F2 starts an edit of the selected item, as the Rename button does. This handler is
		/// attached only for editable grids.
		/// </summary>
		private void LvKeyDown(object oSender, KeyEventArgs oArgs)
		{
			try
			{
				if(oArgs.KeyCode == Keys.F2)
				{
					if(PRI_oLvColList.SelectedItems.Count >0 )
					{
						PRI_oLvColList.SelectedItems[0].BeginEdit();
					}
				}
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}

		}

		/// <summary>
		/// BeginEdit needs LabelEdit, which the constructor turns on in the same step that shows
		/// this button.
		/// </summary>
		private void BnRenameClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if(PRI_oLvColList.SelectedItems.Count >0 )
				{
					PRI_oLvColList.SelectedItems[0].BeginEdit();
				}
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Marks that an edit is running. WndProc sets PRI_bEditCancelled only while this is true.
		/// </summary>
		private void LvBeforeLabelEdit(object oSender, LabelEditEventArgs oArgs)
		{
			try
			{
				PRI_bEditing = true;
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void LvSizeChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				// The header follows the list's width, minus 21 pixels.
				this.PRI_oLvhColList.Width = this.PRI_oLvColList.Width - 21;
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		#endregion

		/// <summary>
		/// Lower-casing the query here and each item's text in SearchItem makes the match
		/// case-insensitive.
		/// </summary>
		private void TxtSearchChanged(object oSender, EventArgs oEventArgs)
		{
			try
			{
				// The current match is kept so that LvEnter can select it when the list gains
				// focus.
				PRI_oLvSel = SearchItem(PRI_oTxtSearch.Text.ToLower());
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Recolours every item: matches get Moccasin, the first match a darker shade, and all
		/// others white. It also resets the selection, the match list and PRI_iSel, and returns the
		/// first match or null. For example, with items Call Bid, Call Ask and Strike and the query
		/// call, the first two match, Call Bid becomes the current hit, and PRI_iSel is 0.
		/// </summary>
		private ListViewItem SearchItem(string sQuery)
		{
			try
			{
				ListViewItem oFirst = null;
				bool bFound = false;
				this.PRI_oLvColList.SelectedItems.Clear();
				this.PRI_oLvSelList.Clear();
				this.PRI_iSel = -1;
				
				foreach(ListViewItem oItem in PRI_oLvColList.Items)
				{
					// An empty query matches nothing, so every highlight is cleared and null is
					// returned.
					if(sQuery.Length > 0 && oItem.Text.ToLower().Contains(sQuery))
					{
						oItem.BackColor = Color.Moccasin;
						
						this.PRI_oLvSelList.Add(oItem);
						if(bFound==false)
						{
							oItem.EnsureVisible();
							oFirst = oItem;
							bFound = true;
							this.PRI_iSel = 0;
							// The first match gets the darker shade as the current hit, and
							// PRI_iSel 0 points at it. The other matches stay Moccasin.
							oItem.BackColor = Color.FromArgb(255,205,117);
						}
					}
					else
					{
						oItem.BackColor = Color.White;
					}
				}
				return oFirst;
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
				return null;
			}
		}
		/// <summary>
		/// Attached to the list's Enter event. Moves the selection to the match stored by the
		/// search or by Navigate.
		/// </summary>
		private void LvEnter(object oSender, EventArgs oArgs)
		{
			try
			{
				if(this.PRI_oLvSel != null)
				{
					this.PRI_oLvColList.SelectedItems.Clear();
					this.PRI_oLvSel.Selected = true;
					this.PRI_oLvSel.Focused = true;
					// The selection is applied once, so later focus changes keep the user's own
					// selection.
					this.PRI_oLvSel = null;
				}
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Moves PRI_iSel to the next match of the last search and stores that item in PRI_oLvSel
		/// for LvEnter. With three matches and PRI_iSel at 2, the increment gives 3, which is reset
		/// to 0.
		/// </summary>
		private void Navigate()
		{
			try
			{
				if(this.PRI_oLvSelList.Count == 0)
				{
					return;
				}
				// Navigate wraps from the last match back to the first. It then gives the previous
				// current match the plain match colour again.
				this.PRI_iSel ++;
				if(this.PRI_iSel >= this.PRI_oLvSelList.Count)
				{
					this.PRI_iSel = 0;
				}

				this.PRI_oLvSelList[this.PRI_iSel].EnsureVisible();
				this.PRI_oLvSel = this.PRI_oLvSelList[this.PRI_iSel];
				this.PRI_oLvSel.BackColor = Color.FromArgb(255,205,117);
				foreach(ListViewItem oItem in this.PRI_oLvSelList)
				{
					if(oItem != this.PRI_oLvSel && oItem.BackColor == Color.FromArgb(255,205,117))
					{
						oItem.BackColor = Color.Moccasin;
					}
				}
			}
			catch(Exception ex)
			{
                AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		/// <summary>
		/// Runs before the focused control sees the key. On any exception the key is handed to the
		/// base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{
            try
            {
                // Return in the search box steps to the next match and is consumed here. Without
                // that, the AcceptButton would close the window.
                if (oKeyData == Keys.Return)
                {
                    if (this.PRI_oTxtSearch.Focused)
                    {
                        this.Navigate();
                        return true;
                    }
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch
            {
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
		}
	}
}
