/*
 * Shows a grid's columns as a checkable, reorderable list in a popup and writes each change
 * straight back to the grid. Ticking an item sets the column's Visible, moving it with Up/Down or
 * drag and drop sets its VisibleIndex, and a label edit sets its Title, all through ApplySettings
 * followed by a grid refresh. Each list item's Tag holds the grid column's Index, which is how
 * list positions are mapped back to columns. A search box highlights items whose text contains the
 * typed query, Enter in it cycles through the matches, and the current match is selected when the
 * list gets focus. Because changes are applied as they happen, the OK button only closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Xceed.Grid;
using Xceed.Grid.Collections;
using System.Collections.Generic;

// Column Setting Form: Set hide,order and renaming of Columns
namespace com.welteno.gallero
{
    /// <summary>
    /// Popup form bound to one IGrid; its ItemCheck handler is attached only in FrmLoad, so check
    /// states set while the constructor fills the list do not write back to the grid.
    /// </summary>
    [Serializable]
	internal class GridColumnSettings : Popup
	{
        /// <summary>
        /// Message id that WndProc inspects for control notifications sent as WM_NOTIFY.
        /// </summary>
        private const int WM_NOTIFY = 0x004E;
        /// <summary>
        /// Notification code compared with the NMHDR code in WndProc to notice the end of a label
        /// edit.
        /// </summary>
        private const long LVN_ENDLABELEDITW = 0xFFFFFF50;
        private PanelWithBorder PRI_oGroupBox1;
		private System.Windows.Forms.Button PRI_oBnUp;
		private System.Windows.Forms.Button PRI_oBnDown;
		private System.ComponentModel.IContainer components;	
        private ListViewCS PRI_oLvColList;
        /// <summary>
        /// Offset added to a list position to get a grid VisibleIndex; also the first column index
        /// PopulateListview and BnDefaultClick look at, so columns below it never appear in the
        /// list.
        /// </summary>
        private int PRI_iColZero;
		private System.Windows.Forms.Button PRI_oBnCheckAll;
        private System.Windows.Forms.Button PRI_oBnOK;		
        /// <summary>
        /// Selects which single column property ApplySettings writes: Visible, VisibleIndex or
        /// Title.
        /// </summary>
        enum ChangeType { Check, Index, Title }
        System.Windows.Forms.ColumnHeader PRI_oLvhColList;
        /// <summary>
        /// Set by WndProc during an edit; ApplySettings skips the title while it is true, and
        /// LvAfterLabelEdit clears it afterwards.
        /// </summary>
        private bool PRI_bEditCancelled;
        /// <summary>
        /// True between BeforeLabelEdit and AfterLabelEdit; WndProc only marks a cancel while this
        /// is set.
        /// </summary>
        private bool PRI_bEditing;
        private System.Windows.Forms.Button PRI_BnUnCheckAll;
		private System.Windows.Forms.Button PRI_oBnDefault;
        Xceed.Grid.Collections.ColumnList PRI_oColumns;
        private IGrid PRI_oGd;
        private System.Windows.Forms.Button PRI_oBnRename;
        private TextBoxEx PRI_oTxtSearch;
        private System.Windows.Forms.Panel PRI_oPnlSearch;
        /// <summary>
        /// Search hit waiting to be selected when the list next gets focus in LvEnter, then reset
        /// to null.
        /// </summary>
        private System.Windows.Forms.ListViewItem PRI_oLvSel;
        /// <summary>
        /// Every item matching the current search, in list order; Navigate cycles through it.
        /// </summary>
        List<System.Windows.Forms.ListViewItem> PRI_oLvSelList = new List<System.Windows.Forms.ListViewItem>();
        /// <summary>
        /// Position of the current match in PRI_oLvSelList, or -1 when the search found nothing.
        /// </summary>
        int PRI_iSel;
        PanelWithBorder PRI_oPnlLeft;
        #region GridColumnSettings
        /// <summary>
        /// Constructor.
        /// </summary>     
        public GridColumnSettings(IGrid oGrid)
        {
            // If PopulateListview reports failure by returning 0, the constructor returns before
            // the drag-and-drop handler is attached, so dragged rows then do not update the grid.
            try
            {
                //Used to required components
                InitializeComponent();
                //Initiallize properties
                PRI_oGd = oGrid;
                // Cached before filling the list, since PopulateListview and ApplySettings both
                // offset positions by it.
                PRI_iColZero = PRI_oGd.ColumnZero;
                PRI_oColumns = PRI_oGd.GetColumns();

                // Renaming is wired only for editable grids; otherwise LabelEdit stays off, the
                // Rename button stays hidden and F2 does nothing.
                if (PRI_oGd.IsColumnEditable)
                {
                    PRI_oLvColList.LabelEdit = true;
                    PRI_oBnRename.Visible = true;
                    //Register event handlers
                    PRI_oLvColList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(LvBeforeLabelEdit);
                    PRI_oLvColList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(LvAfterLabelEdit);
                    PRI_oLvColList.KeyDown += new System.Windows.Forms.KeyEventHandler(LvKeyDown);
                }
                //Populate list
                if (PopulateListview() == 0)
                    return;
                //Register event handlers
                PRI_oLvColList.OnEndDragDrop += new ListViewCS.EndDragDrop(LvEndDragDrop);
			}
			catch (Exception oEx)
			{
				// Like most handlers here, a failure is only logged, so a throw partway through
				// leaves the list and grid in whatever state they reached.
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}//GridColumnSettings	 

        #endregion GridColumnSettings

        #region Dispose
        /// <summary>
        /// Release resources.
        /// </summary>
        protected override void Dispose(bool bDisposing)
		{
			try
			{
                // Search state is released in its own try so an error here cannot stop the
                // component and base disposal below.
                try
                {
                    PRI_oLvSelList.Clear();
                    PRI_oLvSel = null;
                }
                catch { }
				if (bDisposing && components != null)
				{
					components.Dispose();

				}
				base.Dispose(bDisposing);
			}
			catch (Exception oEx)
			{
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Base disposal is repeated after a logged failure so the base class still gets to
                // clean up.
                base.Dispose(bDisposing);
			}
        }//Dispose
        #endregion Dispose

        #region Web Form Designer generated code
        //This method is required for Designer support - do not modify the conteue inside.

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridColumnSettings));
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
            this.PRI_oTxtSearch = new com.welteno.gallero.TextBoxEx();
            this.PRI_oPnlSearch = new System.Windows.Forms.Panel();
            this.PRI_oPnlLeft = new PanelWithBorder();
            this.PRI_oGroupBox1.SuspendLayout();
            this.PRI_oPnlSearch.SuspendLayout();
            this.PRI_oPnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // oGroupBox1
            // 
            this.PRI_oGroupBox1.Angle = 135;
            this.PRI_oGroupBox1.BackColor = System.Drawing.SystemColors.Control;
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
            this.PRI_oGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.PRI_oGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.PRI_oGroupBox1.Location = new System.Drawing.Point(308, 0);
            this.PRI_oGroupBox1.ManualRepaint = false;
            this.PRI_oGroupBox1.Name = "PRI_oGroupBox1";
            this.PRI_oGroupBox1.Size = new System.Drawing.Size(76, 640);
            this.PRI_oGroupBox1.TabIndex = 1;
            // 
            // oBnRename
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
            // oBnDefault
            // 
            this.PRI_oBnDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnDefault.Location = new System.Drawing.Point(4, 266);
            this.PRI_oBnDefault.Name = "PRI_oBnDefault";
            this.PRI_oBnDefault.Size = new System.Drawing.Size(68, 24);
            this.PRI_oBnDefault.TabIndex = 5;
            this.PRI_oBnDefault.Text = "&Default";
            this.PRI_oBnDefault.Click += new System.EventHandler(this.BnDefaultClick);
            // 
            // oBnUnCheckAll
            // 
            this.PRI_BnUnCheckAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_BnUnCheckAll.Location = new System.Drawing.Point(4, 240);
            this.PRI_BnUnCheckAll.Name = "PRI_BnUnCheckAll";
            this.PRI_BnUnCheckAll.Size = new System.Drawing.Size(68, 24);
            this.PRI_BnUnCheckAll.TabIndex = 4;
            this.PRI_BnUnCheckAll.Text = "&Hide All";
            this.PRI_BnUnCheckAll.Click += new System.EventHandler(this.BnUnCheckAllClick);
            // 
            // oBnCheckAll
            // 
            this.PRI_oBnCheckAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCheckAll.Location = new System.Drawing.Point(4, 214);
            this.PRI_oBnCheckAll.Name = "PRI_oBnCheckAll";
            this.PRI_oBnCheckAll.Size = new System.Drawing.Size(68, 24);
            this.PRI_oBnCheckAll.TabIndex = 3;
            this.PRI_oBnCheckAll.Text = "&Show All";
            this.PRI_oBnCheckAll.Click += new System.EventHandler(this.BnCheckAllClick);
            // 
            // oBnOK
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
            // oBnDown
            // 
            this.PRI_oBnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnDown.Location = new System.Drawing.Point(4, 144);
            this.PRI_oBnDown.Name = "PRI_oBnDown";
            this.PRI_oBnDown.Size = new System.Drawing.Size(68, 24);
            this.PRI_oBnDown.TabIndex = 2;
            this.PRI_oBnDown.Text = "&Down";
            this.PRI_oBnDown.Click += new System.EventHandler(this.BnDownClick);
            // 
            // oBnUp
            // 
            this.PRI_oBnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnUp.Location = new System.Drawing.Point(4, 118);
            this.PRI_oBnUp.Name = "PRI_oBnUp";
            this.PRI_oBnUp.Size = new System.Drawing.Size(68, 24);
            this.PRI_oBnUp.TabIndex = 1;
            this.PRI_oBnUp.Text = "&Up";
            this.PRI_oBnUp.Click += new System.EventHandler(this.BnUpClick);
            // 
            // oLvColList
            // 
            this.PRI_oLvColList.AllowDrop = true;
            this.PRI_oLvColList.AllowRowReorder = true;
            this.PRI_oLvColList.CheckBoxes = true;
            this.PRI_oLvColList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.PRI_oLvhColList });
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
            // lvhColList
            // 
            this.PRI_oLvhColList.Text = "Columns";
            this.PRI_oLvhColList.Width = 200;
            // 
            // oTxtSearch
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
            // pnlSearch
            // 
            this.PRI_oPnlSearch.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oTxtSearch);
            this.PRI_oPnlSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlSearch.Location = new System.Drawing.Point(0, 589);
            this.PRI_oPnlSearch.Name = "PRI_oPnlSearch";
            this.PRI_oPnlSearch.Size = new System.Drawing.Size(308, 51);
            this.PRI_oPnlSearch.TabIndex = 0;
            // 
            // pnlLeft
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
            this.PRI_oPnlLeft.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.PRI_oPnlLeft.GradientColor2 = System.Drawing.Color.White;
            this.PRI_oPnlLeft.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlLeft.ManualRepaint = false;
            this.PRI_oPnlLeft.Name = "PRI_oPnlLeft";
            this.PRI_oPnlLeft.Size = new System.Drawing.Size(308, 640);
            this.PRI_oPnlLeft.TabIndex = 0;
            // 
            // GridColumnSettings
            // 
            this.AcceptButton = this.PRI_oBnOK;
            this.CancelButton = this.PRI_oBnOK;
            this.ClientSize = new System.Drawing.Size(384, 640);
            this.Controls.Add(this.PRI_oPnlLeft);
            this.Controls.Add(this.PRI_oGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridColumnSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Column Settings";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Click += new System.EventHandler(this.BnCheckAllClick);
            this.PRI_oGroupBox1.ResumeLayout(false);
            this.PRI_oPnlSearch.ResumeLayout(false);
            this.PRI_oPnlSearch.PerformLayout();
            this.PRI_oPnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Web Form Designer generated code

        #region FrmLoad
        /// <summary>
        /// Initiliase Form Properties.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            // ItemCheck is hooked here rather than in the constructor so the Checked values
            // assigned in PopulateListview do not call ApplySettings and rewrite every column's
            // Visible on open.
            try
            {
                // Place window always on top
                this.TopMost = true;
                // Register event handlers
                PRI_oLvColList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(LvcolumnsItemCheck);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//FrmLoad
        #endregion FrmLoad

        #region BnUpClick
        /// <summary>
        ///  OnClick event for oBnUp button.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected void BnUpClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Focusing the list also runs LvEnter, which selects any pending search hit before
                // SelectedItems is read.
                PRI_oLvColList.Focus();
                //If no item is selected do nothing
                if (PRI_oLvColList.SelectedItems.Count == 0)
                    return;

                int iItemIndex;
                // MultiSelect is off, so at most one item is selected.
                System.Windows.Forms.ListViewItem oLstItem = PRI_oLvColList.SelectedItems[0];
                iItemIndex = oLstItem.Index;
                //If selected item is on top do nothing
                if (iItemIndex == 0)
                {
                    // Already at position 0; there is nowhere higher to move.
                    return;
                }
                //Remove selected item from the list.
                oLstItem.Remove();

                //Reinsert it one level up
                PRI_oLvColList.Items.Insert(--iItemIndex, oLstItem);
                // Selection is set again on the reinserted item so repeated clicks keep moving the
                // same column.
                oLstItem.Selected = true;

                // Only the moved item's VisibleIndex is written; with ColumnZero 2, moving from
                // list position 4 to 3 sets VisibleIndex 5. The false value is unused for Index
                // changes.
                ApplySettings(iItemIndex, false, ChangeType.Index);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//BnUpClick
        #endregion BnUpClick

        #region ApplySettings
        /// <summary>
        /// Apply the user Changes.
        /// </summary>
        void ApplySettings(int iLvIndex, object oValue, ChangeType oSettings)
        {
            // Maps a list position to a grid column through the item's Tag, writes the one
            // property chosen by oSettings, then refreshes with UpdateDetail; oValue is a bool for
            // Check, a string or null for Title, and unused for Index.
            try
            {
                // Positions past the end of the list are ignored.
                if (iLvIndex >= PRI_oLvColList.Items.Count)
                    return;

                //Check for valid object
                if (PRI_oLvColList.Items[iLvIndex].Tag == null)
                    return;
                // Tag was set to the grid column's Index in PopulateListview, so this indexes the
                // grid's column list, not the list view.
                int iGdIndex = (int)PRI_oLvColList.Items[iLvIndex].Tag;

                //Set Visibility
                if ((int)oSettings == (int)ChangeType.Check)
                {
                    PRI_oColumns[iGdIndex].Visible = (bool)oValue;
                }

                //Set Index
                if (oSettings == ChangeType.Index)
                {
                    // List position plus offset: ColumnZero 1 and list position 0 give
                    // VisibleIndex 1.
                    PRI_oColumns[iGdIndex].VisibleIndex = PRI_iColZero + iLvIndex;
                }

                //Set Title
                if (oSettings == ChangeType.Title && !PRI_bEditCancelled && oValue != null)
                {
                    // Skipped when WndProc flagged the edit as cancelled or the label came back
                    // null, which WinForms reports when an edit ends without new text.
                    PRI_oColumns[iGdIndex].Title = (string)oValue;
                }
                // Runs for every call that passed the guards above, including a skipped title, so
                // the grid is refreshed after each single change.
                PRI_oGd.UpdateDetail();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//ApplySettings 


        #endregion ApplySettings

        #region BnDownClick
        /// <summary>
        /// Onclick event for oBnDown button.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected void BnDownClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                PRI_oLvColList.Focus();
                //If no item is selected do nothing
                if (PRI_oLvColList.SelectedItems.Count == 0)
                    return;

                int iItemIndex;
                System.Windows.Forms.ListViewItem oLstItem = PRI_oLvColList.SelectedItems[0];
                iItemIndex = oLstItem.Index;
                //If selected item is last do nothing
                if (iItemIndex == PRI_oLvColList.Items.Count - 1)
                {
                    // The last item cannot move further down.
                    return;
                }
                //Remove selected item from the list.
                oLstItem.Remove();

                //Reinsert it one level down.
                PRI_oLvColList.Items.Insert(++iItemIndex, oLstItem);
                oLstItem.Selected = true;

                // Same write as BnUpClick with the position one higher; oValue is unused for Index
                // changes.
                ApplySettings(iItemIndex, null, ChangeType.Index);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//BnDownClick
        #endregion BnDownClick

        #region PopulateListview
        /// <summary>
        /// Display columns of grid on list view.
        /// </summary>
        private int PopulateListview()
        {
            // Adds one item per column ordered by VisibleIndex: the outer loop walks visible
            // positions from ColumnZero up to iMax, the inner loop finds the columns holding each
            // position. Returns 1 on success and 0 after a logged exception, which the constructor
            // checks.
            try
            {
                System.Windows.Forms.ListViewItem oItem;
                int iMax;
                // With RestrictColumns, only indexes below ColumnMax are used, both as positions
                // and as column indexes.
                if (PRI_oGd.RestrictColumns)
                    iMax = PRI_oGd.ColumnMax;
                else
                    iMax = PRI_oColumns.Count;

                ColumnEx oColumn;

                // Quadratic in the column count; columns 0..3 with VisibleIndex 2,0,3,1 and
                // ColumnZero 0 are listed as 1,3,0,2. Columns whose VisibleIndex falls outside the
                // range are never listed, and columns sharing one are added in column order.
                for (int i = PRI_iColZero; i < iMax; ++i)
                {
                    for (int j = PRI_iColZero; j < iMax; ++j)
                    {
                        if (i == PRI_oColumns[j].VisibleIndex)
                        {
                            oColumn = PRI_oColumns[j] as ColumnEx;

                            // Columns that are not ColumnEx are always listed; ColumnEx columns
                            // flagged DoNotShow are left out.
                            if (oColumn == null || !oColumn.DoNotShow)
                            {
                                if (oColumn != null)
                                {
                                    // Title preference: TranslatedTitle, then DisplayTitle, then
                                    // Title.
                                    if (oColumn.TranslatedTitle != null)
                                    {
                                        oItem = new System.Windows.Forms.ListViewItem(oColumn.TranslatedTitle);
                                    }
                                    else if (oColumn.DisplayTitle != null)
                                    {
                                        oItem = new System.Windows.Forms.ListViewItem(oColumn.DisplayTitle);
                                    }
                                    else
                                    {
                                        oItem = new System.Windows.Forms.ListViewItem(oColumn.Title);
                                    }
                                }
                                else
                                {
                                    oItem = new System.Windows.Forms.ListViewItem(PRI_oColumns[j].Title);
                                }
                                // Links the item back to its column for ApplySettings and
                                // BnDefaultClick.
                                oItem.Tag = PRI_oColumns[j].Index;
                                // Checked mirrors the column's current visibility; no ItemCheck
                                // handler is attached yet, so this does not write back.
                                if (!PRI_oColumns[j].Visible)
                                {
                                    oItem.Checked = false;
                                }
                                else
                                {
                                    oItem.Checked = true;
                                }
                                PRI_oLvColList.Items.Add(oItem);
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }//PopulateListview
        #endregion PopulateListview

        #region BnDefaultClick
        /// <summary>
        /// Set Default Visibility.
        /// </summary>
        protected void BnDefaultClick(object oSender, System.EventArgs oEveargs)
        {
            // Resets each listed ColumnEx to its DefaultVisibility by finding the item whose Tag
            // equals the loop index i; changing Checked raises ItemCheck, which writes the
            // visibility to the grid.
            try
            {
                ColumnEx oColumn;
                ColumnEx oTempColumn;
                //Column Index
                for (int i = PRI_iColZero; i < PRI_oColumns.Count; i++)
                {
                    oTempColumn = PRI_oColumns[i] as ColumnEx;
                    oColumn = oTempColumn;
                    if (oTempColumn != null && !oColumn.DoNotShow)
                    {
						foreach (System.Windows.Forms.ListViewItem oLvItem in PRI_oLvColList.Items)
						{
							//Column Index of Lv

							if (oLvItem.Tag != null && (int)oLvItem.Tag == i)
							{
								oLvItem.Checked = ((ColumnEx)PRI_oColumns[i]).DefaultVisibility;
								// Stops at the first matching item for this column.
								break;
							}
						}
                    }
                }
                // Only visibility is reset; column order and titles keep their current values.
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }


        }//BnDefaultClick
        #endregion BnDefaultClick

        #region BnAdoptGridClick
        /// <summary>
        /// Close the form.
        ///  
        /// </summary>
        protected void BnOkClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // No commit step is needed because each change already reached the grid; this
                // button has DialogResult Cancel and serves as both AcceptButton and CancelButton,
                // so Enter and Esc close the form too.
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Close is tried again after logging.
                Close();
            }


        }//BnAdoptGridClick
        #endregion BnAdoptGridClick

        #region BnCheckAllClick
        /// <summary>
        /// Check all columns.
        /// </summary>
       protected void BnCheckAllClick(object oSender, System.EventArgs oArgs)
       {
           // Also wired to the form's own Click event in InitializeComponent, so clicking the form
           // background shows every column and closes the form.
           try
           {
               foreach (System.Windows.Forms.ListViewItem oItem in PRI_oLvColList.Items)
               {
                   // Checked changes go through ItemCheck, so each one is written to the grid by
                   // ApplySettings.
                   oItem.Checked = true;
               }
                Close();
           }
           catch (Exception oEx)
           {
               AppMain.PUB_oCommonFuns.addToLog(oEx);
           }

       }//BnCheckAllClick
        #endregion BnCheckAllClick

        #region BnUnCheckAllClick
        /// <summary>
        /// Uncheck all columns.
        /// </summary>
        protected void BnUnCheckAllClick(object oSender, System.EventArgs oArgs)
        {
            // Unlike Show All, the form stays open afterwards.
            try
            {
                foreach (System.Windows.Forms.ListViewItem oItem in PRI_oLvColList.Items)
                {
                    oItem.Checked = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }//BnCheckAllClick
        #endregion BnUnCheckAllClick

        #region LVcolumnsItemCheck
        /// <summary>
        /// If the list view item is checked show column on grid.
        /// </summary>
        private void LvcolumnsItemCheck(object oSender, System.Windows.Forms.ItemCheckEventArgs oArgs)
        {
            // ItemCheck fires before the item's state changes, so the new state comes from
            // NewValue rather than the item's Checked.
            try
            {
                //Call to apply user settings
                ApplySettings(oArgs.Index, oArgs.NewValue == System.Windows.Forms.CheckState.Checked, ChangeType.Check);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//LVcolumnsItemCheck
        #endregion LVcolumnsItemCheck

        #region LvEndDragDrop
        /// <summary>
        /// Handler for ListViewCS.OnEndDragDrop; writes VisibleIndex for the list position carried
        /// in the event, with the false value unused for Index changes.
        /// </summary>
        void LvEndDragDrop(object oSender, EndDragEventArgs oArgs)
        {
            try
            {
                ApplySettings(oArgs.Index, false, ChangeType.Index);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//LvendDragDrop
        #endregion  LvEndDragDrop

        #region DisablingReordering
        /// <summary>
        /// Disable up/down buttons and item dragging
        /// </summary>
        public void DisableReordering()
        {
            // Hides Up and Down and turns off row dragging, leaving visibility and renaming
            // available.
            try
            {
                PRI_oBnUp.Visible = false;
                PRI_oBnDown.Visible = false;
                PRI_oLvColList.AllowRowReorder = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }//DisablingReordering
        #endregion DisablingReordering

        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                // When the form receives WM_NOTIFY with this code while an edit is running, the
                // edit is marked cancelled so ApplySettings leaves the title alone.
                if (oMsg.Msg == WM_NOTIFY)
                {
                    NMHDR nm = (NMHDR)oMsg.GetLParam(typeof(NMHDR));

                    if (nm.code == LVN_ENDLABELEDITW)
                    {
                        if (PRI_bEditing)
                        {
                            PRI_bEditCancelled = true;
                        }
                    }
                }
                // The message is passed on here and again after a logged failure, so normal form
                // processing continues.
                base.WndProc(ref oMsg);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.WndProc(ref oMsg);
            }
        }

        private void LvAfterLabelEdit(object oSender, System.Windows.Forms.LabelEditEventArgs oArgs)
        {
            try
            {
                // The cancel flag is read inside ApplySettings and cleared only afterwards, so one
                // flagged edit suppresses exactly one title write.
                PRI_bEditing = false;

                // oArgs.Item is the edited item's list position, which ApplySettings maps through
                // its Tag.
                ApplySettings(oArgs.Item, oArgs.Label, ChangeType.Title);
                PRI_bEditCancelled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LvKeyDown(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
        {
            try
            {
                // F2 starts an in-place rename of the selected item, as the Rename button does;
                // this handler is attached only for editable grids.
                if (oArgs.KeyCode == Keys.F2)
                {
                    if (PRI_oLvColList.SelectedItems.Count > 0)
                    {
                        PRI_oLvColList.SelectedItems[0].BeginEdit();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnRenameClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // BeginEdit needs LabelEdit, which the constructor turns on together with making
                // this button visible.
                if (PRI_oLvColList.SelectedItems.Count > 0)
                {
                    PRI_oLvColList.SelectedItems[0].BeginEdit();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void LvBeforeLabelEdit(object oSender, System.Windows.Forms.LabelEditEventArgs oArgs)
        {
            try
            {
               
                // Marks the edit as running so WndProc may flag it cancelled before
                // AfterLabelEdit.
                PRI_bEditing = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LvSizeChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Keeps the single header column matched to the list width: a 308-pixel list gives
                // a 287-pixel column.
                PRI_oLvhColList.Width = PRI_oLvColList.Width - 21;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSearchChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // The query is lowercased here and item texts in SearchItem, so matching ignores
                // case; the first hit is kept for LvEnter to select.
                PRI_oLvSel = SearchItem(PRI_oTxtSearch.Text.ToLower());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        System.Windows.Forms.ListViewItem SearchItem(string sQuery)
        {
            try
            {
                // Rebuilds the matches on every keystroke: clears selection, colours matches
                // Moccasin and the first a stronger orange, scrolls to the first, and paints all
                // others white. An empty query matches nothing, so every item turns white and null
                // is returned.
                System.Windows.Forms.ListViewItem oResult = null;

                bool bIsResultStored = false;

                //Unselect and update selection list
                PRI_oLvColList.SelectedItems.Clear();
                PRI_oLvSelList.Clear();

                //Reset selection index
                PRI_iSel = -1;

                //Highlight items containing query
                foreach (System.Windows.Forms.ListViewItem oLvItems in PRI_oLvColList.Items)
                {
                    // Substring test on lowercased text: the query "id" matches both "Order ID"
                    // and "Width".
                    if (sQuery.Length > 0 && oLvItems.Text.ToLower().Contains(sQuery))
                    {
                        oLvItems.BackColor = Color.Moccasin;

                        //Add to selection list
                        PRI_oLvSelList.Add(oLvItems);
                       
                        //Store first result and navigate to first result
                        if (!bIsResultStored)
                        {
                            oLvItems.EnsureVisible();
                            oResult = oLvItems;
                            bIsResultStored = true;

                            //Indicate first selection in selection list
                            PRI_iSel = 0;

                            // The stronger colour marks the current match; Navigate uses it to
                            // find and demote the previous one.
                            oLvItems.BackColor = Color.FromArgb(255, 205, 117);
                            
                        }
                    }
                    else
                    {
                        oLvItems.BackColor = Color.White;
                    }
                }
                return oResult;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        private void LvEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                // Focus entering the list turns a pending search hit into the real selection once;
                // clearing PRI_oLvSel stops later focus changes from reselecting it.
                if (PRI_oLvSel != null)
                {
                    PRI_oLvColList.SelectedItems.Clear();

                    PRI_oLvSel.Selected = true;
                    PRI_oLvSel.Focused = true;

                    PRI_oLvSel = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        void Navigate()
        {
            try
            {
                // Advances to the next match with wrap-around: after a search PRI_iSel is 0, so
                // with matches A, B, C the first Enter goes to B, then C, then back to A.
                if (PRI_oLvSelList.Count == 0)
                    return;

                //select next item
                PRI_iSel++;
                if (PRI_iSel >= PRI_oLvSelList.Count)
                    PRI_iSel = 0;

                PRI_oLvSelList[PRI_iSel].EnsureVisible();

                // Also stored as pending so that moving into the list selects this match.
                PRI_oLvSel = PRI_oLvSelList[PRI_iSel];
                PRI_oLvSel.BackColor = Color.FromArgb(255, 205, 117);

                //unselect after selecting next item
                foreach (System.Windows.Forms.ListViewItem oLvItem in PRI_oLvSelList)
                {
                    if (oLvItem != PRI_oLvSel)
                    {
                        // Only the previous current match carries the stronger colour, so it is
                        // turned back to Moccasin.
                        if (oLvItem.BackColor == Color.FromArgb(255, 205, 117))
                        {
                            oLvItem.BackColor = Color.Moccasin;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region ProcessCmdKey
        /// <summary>
        /// Move to the next search result when Enter is pressed in the search box
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // Handled before dialog keys, so Enter in the search box moves to the next match,
                // and returning true keeps it from reaching the AcceptButton and closing the form;
                // Enter elsewhere still closes it.
                if (oKeyData == Keys.Return && PRI_oTxtSearch.Focused)
                {
                    Navigate();
                    return true;
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch
            {
                // On failure the key falls back to normal handling.
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
        }
        #endregion
    }//class
}//ns
