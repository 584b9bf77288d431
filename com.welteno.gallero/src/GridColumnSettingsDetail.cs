/*
 * Popup that lists a grid's columns in their visible order, each with a check box, and writes
 * every change straight back to the column objects. The constructor fills the list. From then on,
 * check changes, Up/Down moves, drag drops and label edits all go through ApplySettings, which
 * maps a list position to a column through the item's Tag and updates Visible, VisibleIndex or
 * Title. When a detail grid is given, its column list receives these writes instead of the grid's
 * own. A search box highlights matching items, and Enter in it cycles through the matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;


namespace com.welteno.gallero
{
	[Serializable()]
	internal class GridColumnSettingsDetail : Popup
	{
		/// <summary>
		/// Selects which column property ApplySettings writes: Visible, VisibleIndex or Title.
		/// </summary>
		enum ChangeType
		{
			Check,
			Index,
			Title
		}
		
		#region Private Vars		
		/// <summary>
		/// Window message and notification code that WndProc tests to notice a label edit ending
		/// while PRI_bEditing is set.
		/// </summary>
		private const int WM_NOTIFY = 78;
		private const long LVN_ENDLABELEDIT = 4294967120L;
		/// <summary>
		/// Items whose text matched the last search, in list order; PRI_iSel indexes into it and is
		/// -1 when there is no match.
		/// </summary>
		private List<ListViewItem> PRI_oLvSelList = new List<ListViewItem>();
		private ListViewCS PRI_oLvColList;
		/// <summary>
		/// First grid column handled here; list position i corresponds to VisibleIndex PRI_iColZero
		/// + i, and columns below it are never listed.
		/// </summary>
		private int PRI_iColZero;
		private PanelWithBorder PRI_oPnlLeft;
		private PanelWithBorder PRI_oGroupBox1;
		private Button PRI_oBnCheckAll;
		private Button PRI_oBnOK;
		private ColumnHeader PRI_oLvhColList;
		private Button PRI_BnUnCheckAll;
		private Button PRI_oBnUp;
		private Button PRI_oBnDown;
		private System.ComponentModel.IContainer components;
		private Button PRI_oBnDefault;
        private Button PRI_oBnRename;
        private Panel PRI_oPnlSearch;
        private TextBoxEx PRI_oTxtSearch;
        private ColumnList PRI_oColumns;
        private IGrid PRI_oGd;
        /// <summary>
        /// When non-null, its Columns take the visibility, order and title writes instead of
        /// PRI_oColumns.
        /// </summary>
        private DetailGrid PRI_oDetail;
		/// <summary>
		/// Raised by WndProc during an edit and cleared after each LvAfterLabelEdit; while it is
		/// set, ApplySettings skips the title write.
		/// </summary>
		private bool PRI_bEditCancelled;
		/// <summary>
		/// Item to select the next time the list gets focus; set by the search and by Navigate,
		/// cleared by LvEnter.
		/// </summary>
		private ListViewItem PRI_oLvSel;
		/// <summary>
		/// True from BeforeLabelEdit until AfterLabelEdit.
		/// </summary>
		private bool PRI_bEditing;
		private int PRI_iSel;
		#endregion
		
		#region Constructors
        public GridColumnSettingsDetail(
            IGrid oGrid,
            DetailGrid oDetail)
            : base()
        {
            try
            {
   		        InitializeComponent();
		        				
		        PRI_oGd = oGrid;
				PRI_oDetail = oDetail;
		        // Column zero and the column list must be captured before PopulateListview, which
		        // reads both.
		        PRI_iColZero = PRI_oGd.ColumnZero;
				PRI_oColumns = PRI_oGd.GetColumns();
				
				// Renaming is offered only for editable grids; InitializeComponent creates the
				// Rename button hidden.
				if(PRI_oGd.IsColumnEditable)
				{
					PRI_oLvColList.LabelEdit = true;
					PRI_oBnRename.Visible = true;
					PRI_oLvColList.BeforeLabelEdit += new LabelEditEventHandler(LvBeforeLabelEdit);
					PRI_oLvColList.AfterLabelEdit += new LabelEditEventHandler(LvAfterLabelEdit);
					PRI_oLvColList.KeyDown += new KeyEventHandler(LvKeyDown);
				}
				
				// If populating fails, the constructor stops here, so drag-and-drop reorders are
				// never written back for this instance.
				if(PopulateListview() == 0)
				{
					return;
				}				
				
                PRI_oLvColList.OnEndDragDrop += new ListViewCS.EndDragDrop(LvEndDragDrop);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		#endregion
		
		#region Designer generated Methods
		protected override void Dispose( bool bDisposing )
		{
		    try
		    {
		        // Clearing the search state has its own try, so an error there cannot skip
		        // releasing components or the base disposal.
		        try
                {
                    PRI_oLvSelList.Clear();
                    PRI_oLvSel = null;
                }
                catch { }

                if ( bDisposing )
	            {
		            if (components != null) 
		            {
			            components.Dispose();
		            }
	            }
	            base.Dispose( bDisposing );
            }
            catch (Exception oException)
            {
                // The base disposal still runs after a logged failure, so the form's own resources
                // are released.
                AppMain.PUB_oCommonFuns.addToLog(oException);
                base.Dispose(bDisposing);
            }
		}

		/// <summary>
		/// Designer layout: a check-box list view with a search box docked below it on the left,
		/// and a column of buttons on the right. OK is both the accept and the cancel button, and a
		/// click on the form's own surface runs the Show All handler, which checks every item and
		/// closes.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GridColumnSettingsDetail ) );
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
			this.PRI_oGroupBox1.Angle = 135;
			this.PRI_oGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oGroupBox1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "PRI_oGroupBox1.BackgroundImage" ) ) );
			this.PRI_oGroupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oGroupBox1.BellShape = false;
			this.PRI_oGroupBox1.BorderColor = Color.Empty;
			this.PRI_oGroupBox1.Controls.Add( this.PRI_oBnRename );
			this.PRI_oGroupBox1.Controls.Add( this.PRI_oBnDefault );
			this.PRI_oGroupBox1.Controls.Add( this.PRI_BnUnCheckAll );
			this.PRI_oGroupBox1.Controls.Add( this.PRI_oBnCheckAll );
			this.PRI_oGroupBox1.Controls.Add( this.PRI_oBnOK );
			this.PRI_oGroupBox1.Controls.Add( this.PRI_oBnDown );
			this.PRI_oGroupBox1.Controls.Add( this.PRI_oBnUp );
			this.PRI_oGroupBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.PRI_oGroupBox1.GradientColor1 = Color.FromArgb( ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
			this.PRI_oGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.PRI_oGroupBox1.Location = new System.Drawing.Point( 308, 0 );
			this.PRI_oGroupBox1.ManualRepaint = false;
			this.PRI_oGroupBox1.Name = "PRI_oGroupBox1";
			this.PRI_oGroupBox1.Size = new System.Drawing.Size( 76, 640 );
			this.PRI_oGroupBox1.TabIndex = 1;
			this.PRI_oBnRename.FlatStyle = FlatStyle.System;
			this.PRI_oBnRename.Location = new System.Drawing.Point( 4, 42 );
			this.PRI_oBnRename.Name = "PRI_oBnRename";
			this.PRI_oBnRename.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_oBnRename.TabIndex = 0;
			this.PRI_oBnRename.Text = "&Rename";
            this.PRI_oBnRename.Visible = false;
            this.PRI_oBnRename.Click += new System.EventHandler(BnRenameClick);
			// 
			// PRI_oBnDefault
			// 
			this.PRI_oBnDefault.FlatStyle = FlatStyle.System;
			this.PRI_oBnDefault.Location = new System.Drawing.Point( 4, 266 );
			this.PRI_oBnDefault.Name = "PRI_oBnDefault";
			this.PRI_oBnDefault.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_oBnDefault.TabIndex = 5;
			this.PRI_oBnDefault.Text = "&Default";
            this.PRI_oBnDefault.Click += new System.EventHandler(BnDefaultClick);
			// 
			// PRI_BnUnCheckAll
			// 
			this.PRI_BnUnCheckAll.FlatStyle = FlatStyle.System;
			this.PRI_BnUnCheckAll.Location = new System.Drawing.Point( 4, 240 );
			this.PRI_BnUnCheckAll.Name = "PRI_BnUnCheckAll";
			this.PRI_BnUnCheckAll.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_BnUnCheckAll.TabIndex = 4;
			this.PRI_BnUnCheckAll.Text = "&Hide All";
            this.PRI_BnUnCheckAll.Click += new System.EventHandler(BnUnCheckAllClick);
			// 
			// PRI_oBnCheckAll
			// 
			this.PRI_oBnCheckAll.FlatStyle = FlatStyle.System;
			this.PRI_oBnCheckAll.Location = new System.Drawing.Point( 4, 214 );
			this.PRI_oBnCheckAll.Name = "PRI_oBnCheckAll";
			this.PRI_oBnCheckAll.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_oBnCheckAll.TabIndex = 3;
			this.PRI_oBnCheckAll.Text = "&Show All";
            this.PRI_oBnCheckAll.Click += new System.EventHandler(BnCheckAllClick);
			// 
			// PRI_oBnOK
			// 
			this.PRI_oBnOK.DialogResult = DialogResult.Cancel;
			this.PRI_oBnOK.FlatStyle = FlatStyle.System;
			this.PRI_oBnOK.Location = new System.Drawing.Point( 4, 339 );
			this.PRI_oBnOK.Name = "PRI_oBnOK";
			this.PRI_oBnOK.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_oBnOK.TabIndex = 6;
			this.PRI_oBnOK.Text = "&OK";
            this.PRI_oBnOK.Click += new System.EventHandler(BnOkClick);
			// 
			// PRI_oBnDown
			// 
			this.PRI_oBnDown.FlatStyle = FlatStyle.System;
			this.PRI_oBnDown.Location = new System.Drawing.Point( 4, 144 );
			this.PRI_oBnDown.Name = "PRI_oBnDown";
			this.PRI_oBnDown.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_oBnDown.TabIndex = 2;
			this.PRI_oBnDown.Text = "&Down";
            this.PRI_oBnDown.Click += new System.EventHandler(BnDownClick);
			// 
			// PRI_oBnUp
			// 
			this.PRI_oBnUp.FlatStyle = FlatStyle.System;
			this.PRI_oBnUp.Location = new System.Drawing.Point( 4, 118 );
			this.PRI_oBnUp.Name = "PRI_oBnUp";
			this.PRI_oBnUp.Size = new System.Drawing.Size( 68, 24 );
			this.PRI_oBnUp.TabIndex = 1;
			this.PRI_oBnUp.Text = "&Up";
            this.PRI_oBnUp.Click += new System.EventHandler(BnUpClick);
			// 
			// PRI_oLvColList
			//
			this.PRI_oLvColList.AllowDrop = true;
			this.PRI_oLvColList.AllowRowReorder = true;
			this.PRI_oLvColList.CheckBoxes = true;
			this.PRI_oLvColList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			    this.PRI_oLvhColList} );
			this.PRI_oLvColList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLvColList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.PRI_oLvColList.HideSelection = false;
			this.PRI_oLvColList.Location = new System.Drawing.Point( 0, 0 );
			this.PRI_oLvColList.MultiSelect = false;
			this.PRI_oLvColList.Name = "PRI_oLvColList";
			this.PRI_oLvColList.Size = new System.Drawing.Size( 308, 589 );
			this.PRI_oLvColList.TabIndex = 1;
			this.PRI_oLvColList.UseCompatibleStateImageBehavior = false;
			this.PRI_oLvColList.View = System.Windows.Forms.View.Details;
            this.PRI_oLvColList.SizeChanged += new EventHandler(LvSizeChanged);
            this.PRI_oLvColList.Enter += new EventHandler(LvEnter);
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
			this.PRI_oPnlLeft.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "PRI_oPnlLeft.BackgroundImage" ) ) );
			this.PRI_oPnlLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlLeft.BellShape = false;
			this.PRI_oPnlLeft.BorderColor = Color.Empty;
			this.PRI_oPnlLeft.Controls.Add( this.PRI_oLvColList );
			this.PRI_oPnlLeft.Controls.Add( this.PRI_oPnlSearch );
			this.PRI_oPnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlLeft.GradientColor1 = Color.FromArgb( ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
			this.PRI_oPnlLeft.GradientColor2 = System.Drawing.Color.White;
			this.PRI_oPnlLeft.Location = new System.Drawing.Point( 0, 0 );
			this.PRI_oPnlLeft.ManualRepaint = false;
			this.PRI_oPnlLeft.Name = "PRI_oPnlLeft";
			this.PRI_oPnlLeft.Size = new System.Drawing.Size( 308, 640 );
            this.PRI_oPnlLeft.TabIndex = 0;
            // 
			// PRI_oPnlSearch
			// 
			this.PRI_oPnlSearch.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlSearch.Controls.Add( this.PRI_oTxtSearch );
			this.PRI_oPnlSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlSearch.Location = new System.Drawing.Point( 0, 589 );
			this.PRI_oPnlSearch.Name = "PRI_oPnlSearch";
			this.PRI_oPnlSearch.Size = new System.Drawing.Size( 308, 51 );
            this.PRI_oPnlSearch.TabIndex = 0;
            // 
			// PRI_oTxtSearch
			// 
			this.PRI_oTxtSearch.AntiAlias = false;
			this.PRI_oTxtSearch.BackColor = System.Drawing.Color.White;
			this.PRI_oTxtSearch.DoubleFormat = null;
			this.PRI_oTxtSearch.Font = new Font("Trebuchet MS", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtSearch.ForeColor = System.Drawing.Color.Black;
			this.PRI_oTxtSearch.Hint = "Search";
			this.PRI_oTxtSearch.IsNegative = false;
            this.PRI_oTxtSearch.IsNumber = false;
			this.PRI_oTxtSearch.IsReal = false;
			this.PRI_oTxtSearch.Location = new System.Drawing.Point( 22, 14 );
			this.PRI_oTxtSearch.Name = "PRI_oTxtSearch";
			this.PRI_oTxtSearch.SelectAllOnEnter = true;
			this.PRI_oTxtSearch.Size = new System.Drawing.Size( 286, 25 );
			this.PRI_oTxtSearch.TabIndex = 0;
			this.PRI_oTxtSearch.TextChanged += new System.EventHandler(TxtSearchChanged);
			// 
			// GridColumnSettingsDetail
			// 
			this.AcceptButton = this.PRI_oBnOK;
			this.CancelButton = this.PRI_oBnOK;
			this.ClientSize = new System.Drawing.Size( 384, 640 );
			this.Controls.Add( this.PRI_oPnlLeft );
			this.Controls.Add( this.PRI_oGroupBox1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GridColumnSettingsDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Column Settings";
			this.Load += new System.EventHandler(FrmLoad);
            this.Click += new System.EventHandler(BnCheckAllClick);	
			this.PRI_oGroupBox1.ResumeLayout( false );
			this.PRI_oPnlLeft.ResumeLayout(false);
			this.PRI_oPnlSearch.ResumeLayout(false);
			this.PRI_oPnlSearch.PerformLayout();
			this.ResumeLayout( false );
		}
		#endregion
		
		#region UI Events
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
		    try
		    {
		        TopMost = true;
		               
		        // ItemCheck is hooked only now, after the constructor has filled the list, so the
		        // Checked values set while populating are not written back to the columns.
		        PRI_oLvColList.ItemCheck += new ItemCheckEventHandler(LvcolumnsItemCheck);
		    }
		    catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		
		protected void BnUpClick( object oSender, EventArgs oArgs )
		{
		    try
		    {
		        PRI_oLvColList.Focus();
		        
                if ( PRI_oLvColList.SelectedItems.Count == 0 )
                {
                    return;
                }
                int iIndex;                
                ListViewItem oSelItem;
                
                oSelItem = PRI_oLvColList.SelectedItems[0];
                iIndex = oSelItem.Index;
                // The first item cannot move further up.
                if ( iIndex == 0 )
                {
                    return;
                }

                // Remove followed by Insert moves the item. For example, an item at 3 with
                // ColumnZero 1 lands at 2, and its column gets VisibleIndex 3.
                oSelItem.Remove();
                PRI_oLvColList.Items.Insert( --iIndex, oSelItem );
                oSelItem.Selected = true;
               
                // Only the moved item's column is written; the value argument is ignored for Index
                // changes.
                ApplySettings( iIndex, false, ChangeType.Index );
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        private void ApplySettings( int iLvIndex, object oValue, ChangeType oSettings )
        {
		    try
		    {
                // Positions past the end, and items with no column index in Tag, are ignored.
                if ( iLvIndex >= PRI_oLvColList.Items.Count)
                {
                    return;
                }
                if ( PRI_oLvColList.Items[iLvIndex].Tag == null )
                {
                    return;
                }
                int iTagIndex;
                ColumnList oCollist;
                if (PRI_oDetail != null)
                {
					oCollist = PRI_oDetail.Columns;
                }
                else
                {
					oCollist = PRI_oColumns;
                }

                // Tag holds the column Index stored by PopulateListview, so moving items in the
                // list does not break the mapping to columns.
                iTagIndex = (int)PRI_oLvColList.Items[iLvIndex].Tag;

                if ( oSettings == ChangeType.Check )
                {
					oCollist[iTagIndex].Visible = (bool)oValue;
                }

                if ( oSettings == ChangeType.Index )
                {
					// The new visible index is offset by column zero, mirroring how
					// PopulateListview read positions.
					oCollist[iTagIndex].VisibleIndex = PRI_iColZero + iLvIndex;
                }
                
                // A title is not written while the cancel flag set in WndProc is raised, or when
                // the edit left no new label.
                if (oSettings == ChangeType.Title && !PRI_bEditCancelled && oValue != null)
                {
                    oCollist[iTagIndex].Title = oValue == null ? String.Empty : (string)oValue;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        protected void BnDownClick( object oSender, EventArgs oArgs )
        {
            try
            {
                PRI_oLvColList.Focus();
                
                if ( PRI_oLvColList.SelectedItems.Count == 0 )
                {
                    return;
                }
                int iIndex;                
                ListViewItem oSelItem;

                oSelItem = PRI_oLvColList.SelectedItems[0];
                iIndex = oSelItem.Index;
                // The last item cannot move further down.
                if ( iIndex == PRI_oLvColList.Items.Count - 1 )
                {
                    return;
                }

                oSelItem.Remove();
                // For example, an item at 2 with ColumnZero 1 lands at 3, and its column gets
                // VisibleIndex 4.
                PRI_oLvColList.Items.Insert( ++iIndex, oSelItem );
                oSelItem.Selected = true;
                                
                ApplySettings( iIndex, null, ChangeType.Index );
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        private int PopulateListview()
        {
	        try
	        {
                ListViewItem oItem;
                int iNoOfTopLevelCols;                
                ColumnEx oColEx;

                //  Display the existing columns
                ColumnList oCollist;

                if (PRI_oDetail != null)
                {
                    oCollist = PRI_oDetail.Columns;
                }
                else
                {
                    oCollist = PRI_oColumns;
                }

                // Under RestrictColumns only positions below ColumnMax are listed; otherwise the
                // count of all grid columns is the bound.
                if ( PRI_oGd.RestrictColumns )
                {
                    iNoOfTopLevelCols = PRI_oGd.ColumnMax;                    
                }
                else
                {                
                    iNoOfTopLevelCols = PRI_oColumns.Count;                    
                }
                // For each visible position, the inner loop searches every column for the one
                // shown there, so items are added in display order. With n columns this costs n×n
                // checks, and a position that no column occupies adds nothing.
                for (int iIndex = PRI_iColZero; iIndex < iNoOfTopLevelCols; iIndex++)
                {
                    for (int iCount = PRI_iColZero; iCount < iNoOfTopLevelCols; iCount++)
                    {
                        if (iIndex == oCollist[iCount].VisibleIndex)
                        {
                            // DoNotShow and the titles come from PRI_oColumns, while visibility
                            // and position come from oCollist.
                            oColEx =  PRI_oColumns[iCount] as ColumnEx;
							if ( oColEx == null || !oColEx.DoNotShow )
							{
								if(oColEx != null)
								{
									// Title preference: translated, then display, then the plain
									// Title.
									if(oColEx.TranslatedTitle != null)
									{
										oItem = new ListViewItem(oColEx.TranslatedTitle);
									}
									else if(oColEx.DisplayTitle != null)
									{
										oItem = new ListViewItem(oColEx.DisplayTitle);
									}
									else
									{
										oItem = new ListViewItem(oColEx.Title);
									}
								}
								else
								{
									oItem = new ListViewItem(PRI_oColumns[iCount].Title);
								}
								oItem.Tag = PRI_oColumns[iCount].Index;								
								
								// The check box mirrors the column's current visibility.
								if( !oCollist[iCount].Visible)
								{
									oItem.Checked = false;
								}
								else
								{
									oItem.Checked = true;
								}
		                        PRI_oLvColList.Items.Add( oItem );
							}
                        }
                    } //  End of inner for loop
                } //  End of outer for loop

                // 1 means the list was filled; 0 means an exception was logged.
                return 1;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return 0;
            }
        }
        
        protected void BnDefaultClick( object oSender, EventArgs oEveargs )
        {
	        try
	        {
                ColumnEx oColEx;
				// Each ColumnEx that may be shown gets its item's check set to DefaultVisibility;
				// other columns keep their state. Setting Checked raises ItemCheck, so each change
				// reaches the columns through ApplySettings before the form closes.
				for(int iCount = PRI_iColZero; iCount < PRI_oColumns.Count; iCount++)
				{
					oColEx = PRI_oColumns[iCount] as ColumnEx;
					if(oColEx != null && !oColEx.DoNotShow)
					{
						foreach ( ListViewItem	oItem in PRI_oLvColList.Items )
						{
							// The item is found by comparing its Tag with the loop position.
							if ( oItem.Tag != null && (int)oItem.Tag == iCount )
							{	
								oItem.Checked = ( oColEx as ColumnEx ).DefaultVisibility;
								break;
							}
                        }
					}
                }
                Close();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }        
        
        protected void BnOkClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                Close();
            }
        }
        
        protected void BnCheckAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Each Checked change is written to the columns through ItemCheck. This handler
                // also runs on a click on the form itself, and it closes the popup afterwards.
                foreach ( ListViewItem oItem in PRI_oLvColList.Items )                         
                {
                    oItem.Checked = true;
                }
                Close();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        protected void BnUnCheckAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Unlike Show All, Hide All leaves the popup open.
                foreach ( ListViewItem oItem in PRI_oLvColList.Items )                  
                {
                    oItem.Checked = false;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        private void LvcolumnsItemCheck(object oSender, ItemCheckEventArgs oArgs)
        {
	        try
	        {
				// ItemCheck fires before the state changes, so NewValue, not the item's Checked,
				// is the value written.
				ApplySettings( oArgs.Index, oArgs.NewValue == CheckState.Checked, ChangeType.Check );	            
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        private void LvEndDragDrop(object oSender, EndDragEventArgs oArgs)
        {
            try
            {
                // Writes the dropped item's new position to its column.
                ApplySettings( oArgs.Index, false, ChangeType.Index );
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        /// <summary>
        /// Hides Up and Down and stops dragging; checking and renaming stay available.
        /// </summary>
        public void DisableReordering()
        {
            try
            {
                PRI_oBnUp.Visible = false;
                PRI_oBnDown.Visible = false;
                PRI_oLvColList.AllowRowReorder = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
       
        protected override void WndProc(ref Message oMsg)
		{
		    try
		    {
				switch(oMsg.Msg)
				{
					case WM_NOTIFY:
					{
						NMHDR oHdr;
							
						oHdr = (NMHDR) oMsg.GetLParam(typeof(NMHDR));

						long lCode;
						lCode = oHdr.code;	
						
						// An end-of-edit notification while an edit is in progress raises the
						// cancel flag; base.WndProc still runs for every message.
						if(lCode == LVN_ENDLABELEDIT)
						{
							if(PRI_bEditing)
							{
								PRI_bEditCancelled = true;
							}
						}
						break;
					}
				}
								
	            base.WndProc(ref oMsg);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                base.WndProc(ref oMsg);
            }
		}
		
		private void LvAfterLabelEdit(object oSender, LabelEditEventArgs oArgs)
		{
            try
            {
				// Order matters: the editing flag is cleared, the title is applied against the
				// current cancel flag, then that flag is reset for the next edit. A null label
				// writes nothing.
				PRI_bEditing = false;
				
				ApplySettings(oArgs.Item, oArgs.Label, ChangeType.Title);
				PRI_bEditCancelled = false;
			}
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		
		private void LvKeyDown(object oSender, KeyEventArgs oArgs)
		{
            try
            {
				// F2 starts editing the selected item; this handler is attached only for editable
				// grids.
				if(oArgs.KeyCode == Keys.F2)
				{
					if(PRI_oLvColList.SelectedItems.Count > 0)
					{
					    PRI_oLvColList.SelectedItems[0].BeginEdit();
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		
		private void BnRenameClick(object oSender, EventArgs oArgs)
		{       
            try
            {			    
               if(PRI_oLvColList.SelectedItems.Count > 0)
               {
			       PRI_oLvColList.SelectedItems[0].BeginEdit();
               }
			}
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		
		private void LvBeforeLabelEdit(object oSender, LabelEditEventArgs oArgs)
		{       
            try
            {              
               PRI_bEditing = true;
			}
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		
		private void LvSizeChanged(object oSender, EventArgs oArgs)
		{
            try
            {
			    // Keeps the single column 21 pixels narrower than the list; for example, a
			    // 308-pixel list gives a 287-pixel column.
			    PRI_oLvhColList.Width = PRI_oLvColList.Width - 21;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		#endregion
		
		#region Other Interface Events
		private void TxtSearchChanged(object oSender, EventArgs oArgs)
		{
            // Lowercasing here and in SearchItem makes the match case-insensitive; the first hit
            // is kept so LvEnter can select it.
            try
            {
				// Searching conducted here
				PRI_oLvSel = SearchItem( PRI_oTxtSearch.Text.ToLower( ) );	
			}
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }		
		}
		
		private ListViewItem SearchItem( string sQuery )
		{
            try
            {
				ListViewItem oLvSelItem = null;
				bool bFound = false;
				
				// Every search starts fresh: the selection, the match list and the position are
				// reset.
				PRI_oLvColList.SelectedItems.Clear( );
				//Clear the list
				PRI_oLvSelList.Clear( );
				//Set selected index to -1
				PRI_iSel = -1;		
				foreach ( ListViewItem	oItem in PRI_oLvColList.Items )
				{
					// An empty query matches nothing, so every item goes back to white and null is
					// returned.
					if( sQuery.Length > 0 && oItem.Text.ToLower().Contains(sQuery) )
					{
						// Add to the Selected list
						PRI_oLvSelList.Add( oItem );
						//Give it a back color
						oItem.BackColor = Color.Moccasin;
						
						// The first match gets the stronger orange, is scrolled into view and
						// becomes position 0; later matches stay Moccasin.
						if( bFound == false )
						{
							oItem.EnsureVisible();
							oLvSelItem = oItem;
							bFound = true;
							PRI_iSel = 0;
							oItem.BackColor = Color.FromArgb(255, 205, 117);
						}
					}
					else
					{
						oItem.BackColor = Color.White;
					}
				}
								
				return oLvSelItem;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
		}
		
		private void LvEnter(object oSender, EventArgs oArgs)
		{
            try
            {
				// The stored hit is selected once and then forgotten, so later focus changes do
				// not reselect it.
				if( PRI_oLvSel != null )
				{
					PRI_oLvColList.SelectedItems.Clear( );
					PRI_oLvSel.Selected = true;
					PRI_oLvSel.Focused = true;
					//Reset the PRI_oLvSel
					PRI_oLvSel = null;
				}	
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }			
		}
		
		private void Navigate( )
		{
            try
            {
				//List is empty so dont do a thing
				if( PRI_oLvSelList.Count == 0 )
					return;
				
				// The position wraps; for example, with 3 matches it goes from 2 to 3 and is reset
				// to 0.
				PRI_iSel++;		
				if( PRI_iSel >= PRI_oLvSelList.Count )
				{
					PRI_iSel = 0;
				}
				
				PRI_oLvSelList[PRI_iSel].EnsureVisible();
				PRI_oLvSel = PRI_oLvSelList[PRI_iSel];
				PRI_oLvSel.BackColor = Color.FromArgb(255, 205, 117);
				// Only the previously current match is demoted to Moccasin; other matches keep
				// their color.
				foreach( ListViewItem oLvListItem in PRI_oLvSelList )
				{
					if( oLvListItem != PRI_oLvSel )
					{
						if(oLvListItem.BackColor == Color.FromArgb(255, 205, 117))
							oLvListItem.BackColor = Color.Moccasin;
					}
				}            
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
		}
		
		protected override bool ProcessCmdKey( ref Message oMsg, Keys oKeyData )   
		{   
            try
            {
				// Enter in the search box moves to the next match and returns true, so the key is
				// consumed and does not reach the OK accept button, which would close the popup.
				if( oKeyData == Keys.Return )
				{
					if( PRI_oTxtSearch.Focused )
					{
						Navigate();                  
						return true;
					}
				}
				// pass along to base class to ensure proper handling of other keys (such as characters)  
				return base.ProcessCmdKey( ref oMsg, oKeyData );
            }
            catch 
            {
				// pass along to base class to ensure proper handling of other keys (such as characters)  
				return base.ProcessCmdKey( ref oMsg, oKeyData );
            }
		}
		#endregion
	}
}
