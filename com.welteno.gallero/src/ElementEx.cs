/*
 * Extends a grid library's detail grid with a right-click column menu, column construction from
 * saved column settings, several column-width modes and a hand-written sort for grids whose data
 * rows sit in HeaderRows. It also declares a column-manager row and cell pair, and a header row
 * that paints two group captions. The constructor builds the context menu once. Init must run
 * after the header rows and columns exist, because it hooks the manager cells that open that menu.
 * Each sizing entry resizes the columns and then calls TickMenuItem, which checks only that entry
 * and sets the fit-window flag that RepositionColumns reads. Most methods catch and log their own
 * exceptions, so a failure leaves the grid partly updated instead of throwing to the caller.
 */
using System;
using Xceed.Grid;

namespace com.welteno.gallero
{
	public class DetailEx : DetailGrid, IGrid
    {

		// private members
		private int PRI_iColZero, PRI_iColMax;
		private bool PRI_bRestrictColumns, PRI_bFitWindow, PRI_bImageColumn;
		private int PRI_iManagerRowLocation;
		private bool PRI_bValueRow, PRI_bForceSort, PRI_bColEditable, PRI_bInterceptArrow;
		/// <summary>
		/// The items are kept so that TickMenuItem can match an item by reference and
		/// ResetColumnSettingsForRO can rewire the Add/Remove handler.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAddRemove, PRI_oMnuSizeFit, PRI_oMnuSizeContent, PRI_oMnuSizeHeader;

		// public members
		public const int GRID_MIN_HEIGHT = 48;

		/// <summary>
		/// This is an optional second grid handed to the column-settings dialog; when it is unset,
		/// GetGd returns this grid instead.
		/// </summary>
		private DetailGrid PRI_oGd;
		public void SetDetailGd(DetailGrid oGd)
		{
			PRI_oGd = oGd;
		}
        
		public DetailGrid GetGd() {

			if (PRI_oGd == null)
				return this;
			else
				return PRI_oGd;
		}

		/// <summary>
		/// The field initializer creates the menu before the constructor body runs, so InitMenu
		/// always has a strip to fill.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip PRI_oMenu = new System.Windows.Forms.ContextMenuStrip();

		// constructors

		public DetailEx()
        {

			try 
			{
				// If InitMenu fails, the exception is only logged and the instance is still built,
				// possibly with a partly filled menu.
				InitMenu();
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        // accessors

        #region Accessors

        /// <summary>
        /// 0 maxColumns; 0
        /// 1 restrictedColumns as supplied
        /// </summary>
        public int ColumnZero
        {

            get { return PRI_iColZero; }

            set
            {

                // An out-of-range value is ignored rather than clamped; setting 2, for example,
                // keeps the previous 0 or 1.
                if (value < 0 || value > 1)
                {
                    return;
                    
                }

                PRI_iColZero = value;
            }
        }

		public int ColumnMax
		{
			get{return PRI_iColMax;}
			set{PRI_iColMax = value;}
		}

		public bool ImageColumn
		{
			get{return PRI_bImageColumn;}
			set{PRI_bImageColumn = value;}
		}

		public bool RestrictColumns
		{
			get{return PRI_bRestrictColumns;}
			set{PRI_bRestrictColumns = value;}
		}

		public bool IsValueRow
		{
			get{return PRI_bValueRow;}
			set{PRI_bValueRow = value;}
		}

		public bool ForceSort
		{
			get{return PRI_bForceSort;}
			set{PRI_bForceSort = value;}
		}

		public int ManagerRowLocation
		{
			get{return PRI_iManagerRowLocation;}
			set{PRI_iManagerRowLocation = value;}
		}

		public bool IsColumnEditable
		{
			get{return PRI_bColEditable;}
			set{PRI_bColEditable = value;}
		}

		public Xceed.Grid.Row LastHeaderRow
		{

			get
			{

				// Returns null when there are no header rows, so callers must check the result
				// before using it.
				if (HeaderRows.Count > 0)
				{

					return HeaderRows[HeaderRows.Count - 1];
				}

				else
				{

					return null;
				}
			}
		}

		public bool InterceptArrow
		{
			get{return PRI_bInterceptArrow;}
			set{PRI_bInterceptArrow = value;}
		}

        #endregion

        public Xceed.Grid.Collections.ColumnList GetColumns()
        {

			try
			{
				return Columns;
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return null;
			}
        }
		
		public void UpdateDetail()
		{
		}
      
		public void RepositionColumns()
		{
		   
			try 
			{
            
				// Only the fit-window mode is reapplied here. The content and header modes are
				// one-off resizes and are not repeated when the grid changes.
				if (PRI_bFitWindow)
				{
					FitWindow();
				}
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}

		}

		// public functions
		public void Init()
		{

			try 
			{
				ColumnManagerRow oRow;
	               
				// ManagerRowLocation is an index into HeaderRows. If there are too few rows,
				// nothing is hooked. If the row at that index is not a ColumnManagerRow, the cast
				// throws and the exception is logged. Calling Init twice subscribes every handler
				// twice.
				if (HeaderRows.Count > PRI_iManagerRowLocation)
				{
					oRow = ((ColumnManagerRow) (HeaderRows[PRI_iManagerRowLocation]));
				}
				else
				{
					return;
				}

				foreach(ColumnManagerCell oCell in oRow.Cells)
				{
					oCell.MouseEnter += new EventHandler(GdManCellMouseEnter);
					oCell.MouseLeave += new EventHandler(GdManCellMouseLeave);
					oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(GdManCellMouseDown);
					oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				
					// The per-cell click handler is added only in value-row mode with ForceSort
					// set.
					if(PRI_bValueRow && PRI_bForceSort)
						oCell.Click += new EventHandler(oCell_Click);

				}

				// The row selector of the manager row opens the same menu, so a right-click
				// anywhere on that row behaves the same.
				oRow.RowSelector.MouseDown += new System.Windows.Forms.MouseEventHandler(GdManCellMouseDown);

				// In value-row mode without ForceSort, a change of sort direction is handled by
				// oColumn_SortDirectionChanged, which reorders HeaderRows itself.
				if(PRI_bValueRow && !PRI_bForceSort)
                {

                    foreach(Xceed.Grid.Column oColumn in this.Columns)
                    {
                        oColumn.SortDirectionChanged += new System.EventHandler(oColumn_SortDirectionChanged);
                    }
                }
                // to keep column manager hidden column (for Options) at first position
                if (ColumnZero == 1)
                {

                    // Every column is hooked so that GdColVisibleIndexChanged can keep the options
                    // column pinned at visible position 0.
                    for (int i = 0; i < this.Columns.Count; i++)
                    {
                        this.Columns[i].VisibleIndexChanged += new System.EventHandler(GdColVisibleIndexChanged);
                    }
                }
			}
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        private void GdColVisibleIndexChanged(object oSender, EventArgs oArgs)
        {

            try
            {

                // If the sender is not a ColumnEx, oCol is null; the next line then throws and the
                // exception is logged.
                ColumnEx oCol = oSender as ColumnEx;
                // A column whose FieldName is "Image" is forced back to position 0. Any other
                // column moved into position 0 is pushed to 1, behind it.
                if (oCol.FieldName == "Image")
                {
                    oCol.VisibleIndex = 0;
                }

                else if (oCol.VisibleIndex == 0)
                {
                    oCol.VisibleIndex = 1;
                }

            }
            catch (Exception Exc)
            {
                AppMain.PUB_oCommonFuns.addToLog(Exc);
            }
        }
      
		private void GdManCellMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{

			try 
			{

				// Only a right-button press opens the menu; other buttons are ignored here.
				if(oArgs.Button ==System.Windows.Forms.MouseButtons.Right)
				{

					ShowMenu();
				}
			}
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public void InitGrid(SvGridData oSvData)
		{

			try 
			{
				if (oSvData == null)
				{
					return;
				}

				// Each SvColumnData entry is indexed by SvColumnDataPos slots, and the casts below
				// assume each slot holds the expected type. A failing cast ends the loop, and the
				// columns added before it remain.
				SvColumnData[] oSvColumnData = ((SvColumnData[]) (oSvData[SvGridDataPos.Columns]));
				BeginInit();

				for(int iCount = 0; iCount < oSvColumnData.Length; iCount++)
				{

					ColumnEx oColumn = new ColumnEx(((string) (oSvColumnData[iCount][SvColumnDataPos.FieldName])));
					// The title is copied only when columns are editable and a title is supplied;
					// otherwise the column keeps its constructed title.
					if (PRI_bColEditable && oSvColumnData[iCount][SvColumnDataPos.Title] != null)
					{
						oColumn.Title = ((string) (oSvColumnData[iCount][SvColumnDataPos.Title]));
					}
					oColumn.Width = ((int) (oSvColumnData[iCount][SvColumnDataPos.Width]));
					oColumn.Tag = oSvColumnData[iCount][SvColumnDataPos.Tag];
					oColumn.Visible = ((bool) (oSvColumnData[iCount][SvColumnDataPos.Visible]));
					oColumn.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment) (oSvColumnData[iCount][SvColumnDataPos.HorAlignment]));
					oColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;

                    if (oSvColumnData[iCount][SvColumnDataPos.DataComparer] != null)
                    {
                        // The comparer is stored as a type name. It is resolved with Type.GetType
                        // and built through its parameterless constructor. An unknown name makes
                        // Type.GetType return null, so CreateInstance throws and the exception is
                        // logged.
                        oColumn.DataComparer = ((System.Collections.IComparer)(System.Activator.CreateInstance(Type.GetType((string)oSvColumnData[iCount][SvColumnDataPos.DataComparer]))));
                    }

                    // Sortable and DefaultVisibility are optional slots; a null value keeps the
                    // column's existing setting.
                    if (oSvColumnData[iCount][SvColumnDataPos.Sortable] != null)
                    {
                        oColumn.CanBeSorted = ((bool)(oSvColumnData[iCount][SvColumnDataPos.Sortable]));
                    }

                    if (oSvColumnData[iCount][SvColumnDataPos.DefaultVisibility] != null)
                    {
                        oColumn.DefaultVisibility = ((bool) (oSvColumnData[iCount][SvColumnDataPos.DefaultVisibility]));
                    }
                    oColumn.VisibleIndex = ((int) (oSvColumnData[iCount][SvColumnDataPos.VisibleIndex]));
					oColumn.SortDirection = ((Xceed.Grid.SortDirection) (oSvColumnData[iCount][SvColumnDataPos.SortDirection]));

					// In ColumnZero or image mode, the first column becomes a fixed 17-pixel,
					// untitled, unsortable column. This overrides any Sortable value applied
					// above.
					if (iCount == 0)
					{
						if(ColumnZero == 1 ||PRI_bImageColumn)
						{
							oColumn.CanBeSorted = false;
							oColumn.Title = "";
							oColumn.MaxWidth = 17;
							oColumn.MinWidth = 17;

						}
					}

					Columns.Add(oColumn);

				}

				EndInit();
			}
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
      
		protected void ShowMenu()
		{

			try 
			{
				// retrieve mouse position
				System.Drawing.Point oPt = System.Windows.Forms.Control.MousePosition;
                // The zero-size rectangle exists only to convert the screen mouse position into
                // client coordinates of the grid control's parent, where the menu is then shown.
                System.Drawing.Rectangle oRect = new System.Drawing.Rectangle(oPt.X,oPt.Y, 0, 0);
                oRect = GridControl.Parent.RectangleToClient(oRect);
				oPt.X = oRect.Left;
				oPt.Y = oRect.Top;
				PRI_oMenu.Show(GridControl.Parent,oPt);

			}
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public void ShowMenuDef()
		{

			try 
			{
				// position less than top menu
				if(HeaderRows.Count > 0)
				{
					// The menu is anchored at the top-left of the first header row's selector.
					// With no header rows, nothing is shown.
					System.Drawing.Point oPt = new System.Drawing.Point(HeaderRows[0].RowSelector.Bounds.X,HeaderRows[0].RowSelector.Bounds.Y);
					PRI_oMenu.Show(GridControl, oPt);
				}
			}
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void InitMenu()
		{
			try
			{

				PRI_oMnuAddRemove = new System.Windows.Forms.ToolStripMenuItem("Add/Remove Columns", null, new System.EventHandler(MnuAddRemoveColumns));
				PRI_oMenu.Items.Add(PRI_oMnuAddRemove);
                
				// Passing "-" adds a separator rather than a menu item, and TickMenuItem skips it
				// because it is not a ToolStripMenuItem.
				PRI_oMenu.Items.Add("-");

				PRI_oMnuSizeFit =  new System.Windows.Forms.ToolStripMenuItem("Size Columns to Fit Window", null, new System.EventHandler(MnuSizeFitWindow));
				PRI_oMenu.Items.Add(PRI_oMnuSizeFit);
				PRI_oMnuSizeContent =  new System.Windows.Forms.ToolStripMenuItem("Size Columns to Column Content", null, new System.EventHandler(MnuSizeColumnContent));
				PRI_oMenu.Items.Add(PRI_oMnuSizeContent);

				PRI_oMnuSizeHeader =  new System.Windows.Forms.ToolStripMenuItem("Size Columns to Column Header", null, new System.EventHandler(MnuSizeColumnHeader));
				PRI_oMenu.Items.Add(PRI_oMnuSizeHeader);
			}

			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public void ResetColumnSettingsForRO()
		{

			try
			{


				// Removing with a new delegate works because delegates compare equal by target and
				// method. After this call, Add/Remove runs the empty read-only handler instead of
				// opening the dialog.
				PRI_oMnuAddRemove.Click -= new System.EventHandler(MnuAddRemoveColumns);
				PRI_oMnuAddRemove.Click += new System.EventHandler(MnuAddRemoveColumnsRO);
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        protected void MnuAddRemoveColumns(object oSender,EventArgs oEvntargs)
		{
            try
			{
                GridColumnSettingsDetail instGridColSettDtl = new GridColumnSettingsDetail(this, GetGd());
                // The dialog is non-modal and is placed at the point GridEx.GetLoadablePoint
                // returns for its size.
                instGridColSettDtl.Location = GridEx.GetLoadablePoint(instGridColSettDtl.Size);
                instGridColSettDtl.Show();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		protected void MnuAddRemoveColumnsRO(object oSender, EventArgs oEvntargs)
		{
        }

		public void ShowAddRemoveDef() {

			try 
			{
                GridColumnSettingsDetail oAddRemove = new GridColumnSettingsDetail(this, GetGd());

                // This variant owns the dialog to the grid's form and centres it there, instead of
                // using GetLoadablePoint.
                oAddRemove.Owner = GridControl.FindForm();
                oAddRemove.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                oAddRemove.Show();

			}
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}

		}
	  
		protected void MnuSizeFitWindow(object oSender, EventArgs oEvntargs)
		{
  
			try 
			{

				// The entry toggles. When unchecked, it fits and checks itself. When checked, it
				// unchecks and stops later refits but leaves the current widths as they are.
				if (!PRI_oMnuSizeFit.Checked)
				{
					SizeFit();
				}
				else
				{
					PRI_oMnuSizeFit.Checked = false;
					PRI_bFitWindow = false;
				}
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public void SizeFit()
		{
			try
			{
				FitWindow();
				TickMenuItem(PRI_oMnuSizeFit);
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}


		protected void MnuSizeColumnContent(object oSender, EventArgs oEvntargs)
		{

			try 
			{

				SizeContent();
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public void SizeContent()
		{

			try
			{

				// Value-row grids keep their data in HeaderRows, so their widths are measured
				// there instead of in DataRows.
				if (!PRI_bValueRow)
				{
					FitContent();
				}
				else
				{
					FitContentVR();
				}

				TickMenuItem(PRI_oMnuSizeContent);

			}

			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		protected void MnuSizeColumnHeader(object oSender, EventArgs oEvntargs)
		{

			try 
			{

				SizeHeader();
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public void SizeHeader()
		{

			try
			{

				FitHeader();

				TickMenuItem(PRI_oMnuSizeHeader);

			}

			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		
		protected void MnuFontColumnHeader(object oSender, EventArgs oEvntargs)
		{

			try 
			{
				// This throws when there are no header rows; the exception is caught and logged.
				Xceed.Grid.GridElement oGridEle = (Xceed.Grid.GridElement)HeaderRows[0];
				
				System.Windows.Forms.FontDialog oFontDialog = new System.Windows.Forms.FontDialog();
				oFontDialog.Apply += new EventHandler(oFontDialogApply);
				oFontDialog.ShowApply = true;
				oFontDialog.AllowScriptChange = false;
				oFontDialog.Font = oGridEle.Font;

				// Pressing Apply sets the font immediately through oFontDialogApply. A later
				// Cancel therefore keeps the last applied font rather than restoring the original.
				if (oFontDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
				{
					oGridEle.Font = oFontDialog.Font;
				}

				// The Apply subscription is removed once the dialog closes, so this dialog no
				// longer changes the grid.
				oFontDialog.Apply -= new EventHandler(oFontDialogApply);
				GridControl.UpdateDetailGrids();
				GridControl.UpdateRectangles();
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void oFontDialogApply(object oSender, EventArgs oArgs)
		{

			try 
			{
				Xceed.Grid.GridElement oGridEle = (Xceed.Grid.GridElement)HeaderRows[0];
				oGridEle.Font = ((System.Windows.Forms.FontDialog) oSender).Font;
				GridControl.UpdateDetailGrids();
				GridControl.UpdateRectangles();
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Sorts only the rows strictly between iStart and iEnd, using the column's DataComparer.
		/// Each outer pass swaps its row with every later row that is out of order, so that
		/// position ends with the group's extreme value. Example, ascending, rows 3..5 holding
		/// 7,2,5 between bounds 2 and 6: pass 3 gives 2,7,5; pass 4 gives 2,5,7. A null comparer,
		/// or a non-ValueRow in the range, throws and is logged.
		/// </summary>
		private void Sort(int iStart, int iEnd, int iIndex, bool bAscending)
		{

			try 
			{

				if (bAscending)
				{

					for (int iCount = iStart + 1; iCount < iEnd; iCount++)
					{

						for (int iCountInner = iCount + 1; iCountInner < iEnd; iCountInner++)
						{

							if (Columns[iIndex].DataComparer.Compare(((Xceed.Grid.CellRow) ((Xceed.Grid.ValueRow) HeaderRows[iCount])).Cells[iIndex].Value, ((Xceed.Grid.CellRow) ((Xceed.Grid.ValueRow) HeaderRows[iCountInner])).Cells[iIndex].Value) > 0)
							{
								ExchangeRows(iCount, iCountInner);
							}
						}
					}
				
				}

				else
				{

					for (int iCount = iStart + 1; iCount < iEnd; iCount++)
					{

						for (int iCountInner = iCount + 1; iCountInner < iEnd; iCountInner++)
						{

							if (Columns[iIndex].DataComparer.Compare(((Xceed.Grid.CellRow) ((Xceed.Grid.ValueRow) HeaderRows[iCount])).Cells[iIndex].Value, ((Xceed.Grid.CellRow) ((Xceed.Grid.ValueRow) HeaderRows[iCountInner])).Cells[iIndex].Value) < 0)
							{
								ExchangeRows(iCount, iCountInner);
							}
						}
					}
				
				}

				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void ExchangeRows(int iSource, int iTarget)
		{

			try 
            {

                // Both rows are captured before any move, because Remove shifts the indexes. This
                // works only while iSource < iTarget, which Sort guarantees. Example: swapping 0
                // and 2 in A,B,C,D goes B,C,D → B,C,A,D → B,A,D → C,B,A,D.
                Row tmp1 = HeaderRows[iSource];
                Row tmp2 = HeaderRows[iTarget];

                tmp1.Remove();
                HeaderRows.Insert(iTarget, tmp1);

                tmp2.Remove();
                HeaderRows.Insert(iSource, tmp2);
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void oColumn_SortDirectionChanged(object oSender, EventArgs oArgs)
		{

			try 
			{

				Xceed.Grid.Column oCol = (Xceed.Grid.Column)oSender;

				System.Collections.Generic.List<int> oStarts = new System.Collections.Generic.List<int>();

				// The bounds -1 and HeaderRows.Count wrap every TextRow index, so each pair of
				// neighbouring entries marks off one group. Example: with 7 rows and TextRows at 0
				// and 4, the list is -1,0,4,7, giving groups of rows 1-3 and rows 5-6 plus an
				// empty leading group. Any direction other than ascending or descending sorts
				// nothing.
				oStarts.Add(-1);

				for(int iCount = 0; iCount < HeaderRows.Count; iCount++)
				{

					if(HeaderRows[iCount] is Xceed.Grid.TextRow)
					{
						oStarts.Add(iCount);
					}
				}

				oStarts.Add(HeaderRows.Count);

				if(oCol.SortDirection == Xceed.Grid.SortDirection.Ascending)
				{

					for(int iCount = 0; iCount < oStarts.Count; iCount++)
					{

						if(iCount +1 < oStarts.Count)
						{
							Sort(oStarts[iCount], oStarts[iCount+1], oCol.Index, true);
						}

					}
				}

				else if(oCol.SortDirection == Xceed.Grid.SortDirection.Descending)
				{

					for(int iCount = 0; iCount < oStarts.Count; iCount++)
					{

						if(iCount +1 < oStarts.Count)
						{
							Sort(oStarts[iCount], oStarts[iCount+1], oCol.Index, false);
						}

					}
				}

			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		// private functions
		private void FitWindow()
		{

			try 
			{
				int iCnt = 0;

				// count visible columns
				for (int iCount=0; iCount<Columns.Count; iCount++)
				{
					if (Columns[iCount].Visible == true )
					{
						iCnt++;
					}
				}

				// windows width - edit column
				int iWidth;
				int iWindowWidth;
	 
				// The grid width is reduced to leave room for scrollers: 51 pixels when detail
				// templates exist, otherwise 34.
				if (DetailGridTemplates.Count > 0)
				{
					// double scroller control
					iWindowWidth = this.GridControl.ClientRectangle.Width - 51;
				}
				else
				{
					// large vertical scroller
					iWindowWidth = this.GridControl.ClientRectangle.Width - 34;
				}

				if (PRI_iColZero != 0)
				{
					iCnt--;
					iWindowWidth = iWindowWidth - base.Columns[0].Width;
				}

				// Example: a client width of 634 gives 600. With 4 visible columns and ColumnZero
				// 1 (column 0 is 17 wide), there are 3 columns sharing 583, so each is 194 and
				// integer division drops 1 pixel. A count of zero throws DivideByZeroException,
				// which is logged, and no widths change.
				iWidth = iWindowWidth / iCnt;

				// Every column from PRI_iColZero on gets the width, hidden ones included, although
				// only visible columns were counted.
				for (int iCount=PRI_iColZero; iCount<Columns.Count; iCount++)
				{
					ColumnEx myCol = (ColumnEx)Columns[iCount];
					myCol.Width = iWidth;
				}

				GridControl.UpdateDetailGrids();
				GridControl.UpdateRectangles();

			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}

		}
		// private functions
		private void FitContent()
		{

			try
			{
				int iWidth = 0;
				int iWidthMax = 0;

				for (int iCountCol=PRI_iColZero; iCountCol<Columns.Count; iCountCol++)
				{

					iWidthMax = 0;

					// The column index doubles as the cell index, and the Cells.Count guard skips
					// shorter rows. A column with no measured cells ends up 0 wide.
					for (int iCountRow=0; iCountRow<DataRows.Count; iCountRow++)
					{
						if (iCountCol < this.DataRows[iCountRow].Cells.Count )
						{

							iWidth = this.DataRows[iCountRow].Cells[iCountCol].GetFittedWidth();

							if (iWidthMax < iWidth)
							{
								iWidthMax = iWidth;
							}
						}
					}

					ColumnEx myCol = (ColumnEx)Columns[iCountCol];
					myCol.Width = iWidthMax;
				}

				GridControl.UpdateDetailGrids();
				GridControl.UpdateRectangles();

			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void FitContentVR()
		{
			try
			{
				int iWidth = 0;
				int iWidthMax = 0;
				Xceed.Grid.ValueRow oRow;

				for (int iCountCol=PRI_iColZero; iCountCol<Columns.Count; iCountCol++)
				{

					iWidthMax = 0;

					for (int iCountRow=0; iCountRow<HeaderRows.Count; iCountRow++)
					{
						
						// Non-value header rows, such as manager or text rows, are skipped, so
						// only value cells set the widths.
						oRow = HeaderRows[iCountRow] as Xceed.Grid.ValueRow;

						if(oRow != null)
						{

							if (iCountCol < oRow.Cells.Count )
							{

								iWidth = oRow.Cells[iCountCol].GetFittedWidth();

								if (iWidthMax < iWidth)
								{
									iWidthMax = iWidth;
								}
							}
						}
					}

					ColumnEx myCol = (ColumnEx)Columns[iCountCol];
					myCol.Width = iWidthMax;
				}

				GridControl.UpdateDetailGrids();
				GridControl.UpdateRectangles();

			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void FitHeader()
		{

			try 
			{
				int iWidth = 0;

				for (int iCount=PRI_iColZero; iCount<Columns.Count; iCount++)
				{
					
					// Each width is the fitted width that the column itself reports, not a measure
					// of its cells.
					iWidth = Columns[iCount].GetFittedWidth();
					ColumnEx myCol = (ColumnEx)Columns[iCount];
					
					myCol.Width = iWidth;
				}

				GridControl.UpdateDetailGrids();
				GridControl.UpdateRectangles();

			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void TickMenuItem(System.Windows.Forms.ToolStripItem oItem)
		{

			try 
			{

                foreach(System.Windows.Forms.ToolStripItem i_oMenuEntry in PRI_oMenu.Items)
                {
               
					System.Windows.Forms.ToolStripMenuItem i_oItem = i_oMenuEntry as System.Windows.Forms.ToolStripMenuItem;

					if (i_oItem == null)
						continue;
				   
					if( i_oItem == oItem)
					{
						i_oItem.Checked = true;
						// The fit-window flag is chosen by matching the item's text, so it must
						// stay identical to the caption set in InitMenu. Only the passed item ends
						// up checked.
						if(i_oItem.Text == "Size Columns to Fit Window")
							PRI_bFitWindow = true;
						else
							PRI_bFitWindow = false;
			
					}
					else
					{
						i_oItem.Checked = false;
					}
                    
                }
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void GdManCellMouseEnter(object oSender, EventArgs oArgs)
		{

			try 
			{
				// Only casts the sender; a sender that is not a Cell throws and the exception is
				// logged.
				Xceed.Grid.Cell oCell = (Xceed.Grid.Cell)oSender;

			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}


		private void GdManCellMouseLeave(object oSender, EventArgs oArgs)
		{

		}
   
		/// <summary>
		/// Both SelectAll and Copy return true on every path and do no other work.
		/// </summary>
		private bool SelectAll()
		{

			try 
			{
				return true;
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}
   
		private bool Copy()
		{

			try 
			{
				return true;
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}

		private static string Format(object oValue)
		{

			try 
			{
				string oCopyValue = null;

				// A null value becomes an empty string, a string is returned as it is, and any
				// other object goes through ToString; for example, 42 becomes "42".
				if (oValue != null)
				{
					oCopyValue = oValue as string;
				}
				else
				{
					oCopyValue = string.Empty;
				}

				if (oCopyValue != null)
				{
					return oCopyValue;
				}

				else
				{
					return oValue.ToString();
				}
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return string.Empty;
			}
		}

		private void oCell_Click(object sender, EventArgs e)
		{
		}
	}

	/// <summary>
	/// The overrides keep the column manager row's cells as ManagerCell, and keep its copies made
	/// through CreateInstance as ManagerRow.
	/// </summary>
	public class ManagerRow : Xceed.Grid.ColumnManagerRow
	{

		public ManagerRow()
		{

		}

		protected ManagerRow(ManagerRow template) : base(template)
		{

		}

		protected override Cell CreateCell(Xceed.Grid.Column parentColumn)
		{
			return new ManagerCell(parentColumn);
		}

		protected override Row CreateInstance()
		{

			return new ManagerRow(this);
		}
	}

	public class ManagerCell : Xceed.Grid.ColumnManagerCell
	{
		protected ManagerCell(ManagerCell template) : base(template)
		{
		}

		public ManagerCell(Xceed.Grid.Column parentColumn) : base(parentColumn)
		{
		}
      
		protected override Cell CreateInstance()
		{
			return new ManagerCell(this);
		}
	}




	/// <summary>
	/// Paints a caption bar above two column groups: the first PRI_iFirstEnd columns, and the
	/// columns after the single column that follows them. Every constructor sets the selector
	/// colour and hooks custom painting when GridEx.PUB_bCustomDraw is set. Copies made through
	/// CreateInstance start with both column bounds at 0 and the default captions.
	/// </summary>
	public class CustomColumnManagerRow : Xceed.Grid.Row
    {

		public string CallCaption 
		{
			get{return PRI_sCallCaption;}
			set{PRI_sCallCaption = value;}
		}

        public string PutCaption
        {
            get { return PRI_sPutCaption; }
            set { PRI_sPutCaption = value; }
        }

        private string PRI_sCallCaption = "Calls";
        private string PRI_sPutCaption = "Puts";
		
		private System.Drawing.Font PRI_oFont;
		private System.Drawing.StringFormat PRI_oTxtFormat;
		private System.Drawing.Rectangle PRI_oRect;
		private int PRI_iFirstEnd, PRI_iLastStart;
		
		protected CustomColumnManagerRow()
		{

			try 
			{
				RowSelector.BackColor = System.Drawing.SystemColors.Control;
				if (GridEx.PUB_bCustomDraw)
				{
					RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);
				}
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		protected CustomColumnManagerRow(CustomColumnManagerRow oTemplate) : base(oTemplate)
		{

			try 
			{
				RowSelector.BackColor = System.Drawing.SystemColors.Control;
				if (GridEx.PUB_bCustomDraw)
				{
					RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);
				}
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        public CustomColumnManagerRow(Xceed.Grid.RowSelector oSelector) : base(oSelector)
        {

			try 
			{
				RowSelector.BackColor = System.Drawing.SystemColors.Control;
				if (GridEx.PUB_bCustomDraw)
				{
					RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);
				}
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}

		}

		private void RowSelector_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
		{

			try 
			{
				// The rectangle starts on the selector's last pixel row, so only a thin band along
				// its bottom edge lies inside the selector.
				System.Drawing.Rectangle oRect = new System.Drawing.Rectangle(2, oArgs.ClientRectangle.Bottom - 1, oArgs.ClientRectangle.Width - 5, oArgs.ClientRectangle.Height);
				oArgs.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.LightGray), oRect);
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}


		public CustomColumnManagerRow(int iFirstEnd, int iLastStart)
        {
			
			try 
			{

				PRI_iFirstEnd = iFirstEnd;
				PRI_iLastStart = iLastStart;

				RowSelector.BackColor = System.Drawing.SystemColors.Control;

				if (GridEx.PUB_bCustomDraw)
				{
					RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);
				}
				
			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
        }

        protected override Xceed.Grid.Row CreateInstance()
        {
            return new CustomColumnManagerRow(this);
        }

        protected override void PaintForeground(Xceed.Grid.GridPaintEventArgs oArgs)
        {

			try 
			{
				int iCarryOverWidth = 0;
				int iColCount = 0;

				PRI_oFont = new System.Drawing.Font(Font,System.Drawing.FontStyle.Bold);
				PRI_oTxtFormat = new System.Drawing.StringFormat();
				PRI_oTxtFormat.Alignment = System.Drawing.StringAlignment.Center;
				PRI_oTxtFormat.LineAlignment = System.Drawing.StringAlignment.Center;

				// iColCount tracks the absolute column index across both loops, while iCount only
				// counts iterations.
				Xceed.Grid.DetailGrid oGd = ParentGrid;

				// CALL WIDTH
				for (int iCount=0; iCount<PRI_iFirstEnd; iCount++)
				{
					if (oGd.Columns[iColCount].Visible == true)
					{
						iCarryOverWidth = iCarryOverWidth + oGd.Columns[iColCount].Width;
					}

					iColCount++;
				}

				// LEFT COLUMN
				PRI_oRect = new System.Drawing.Rectangle(1, 1, oArgs.DisplayRectangle.X + iCarryOverWidth - 2, this.Height - 2);
				oArgs.Graphics.FillRectangle(System.Drawing.Brushes.LightGray, PRI_oRect);
				oArgs.Graphics.DrawString(PRI_sCallCaption, PRI_oFont, System.Drawing.Brushes.Black,PRI_oRect,PRI_oTxtFormat);

                // An empty put caption leaves only the left caption drawn.
                if (PRI_sPutCaption.Length == 0)
                    return;

				// RIGHT COLUMN COORDINATES
				iCarryOverWidth = iCarryOverWidth + oGd.Columns[iColCount].Width;
				iColCount++;
				
				int lLeft = iCarryOverWidth;

				// This loop runs Columns.Count - PRI_iLastStart times, reading columns from
				// iColCount on. The span therefore matches columns PRI_iLastStart onward only when
				// PRI_iLastStart equals PRI_iFirstEnd + 1. Example: bounds 3 and 4 with seven
				// 50-wide columns give a left width of X+148 and a right box at X+198 that is 150
				// wide.
				for (int iCount=PRI_iLastStart; iCount<oGd.Columns.Count; iCount++)
				{
					if (oGd.Columns[iColCount].Visible == true)
					{
						iCarryOverWidth = iCarryOverWidth + oGd.Columns[iColCount].Width;
					}

					iColCount++;
				}
		
				// RIGHT COLUMN
				PRI_oRect = new System.Drawing.Rectangle(oArgs.DisplayRectangle.X + lLeft - 2, 1, iCarryOverWidth - lLeft, this.Height - 2);
				oArgs.Graphics.FillRectangle(System.Drawing.Brushes.LightGray, PRI_oRect);
				oArgs.Graphics.DrawString(PRI_sPutCaption, PRI_oFont, System.Drawing.Brushes.Black,PRI_oRect,PRI_oTxtFormat);

			} 
			catch(Exception oException) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
        }

        public override Xceed.Grid.Borders Borders
        {
            get
            {
                return Xceed.Grid.Borders.Empty;
            }
        }

        public override int GetFittedHeight(Xceed.Grid.AutoHeightMode oMode)
        {
            // The row height is fixed at 16 pixels for every auto-height mode.
            return 16;
        }

        protected override bool DefaultCanBeCurrent
        {
            // The row can never become the current row, so keyboard navigation does not land on
            // it.
            get { return false; }
        }

        public override bool IsBackColorAmbient
        {
            get
            {
                return false;
            }
        }

        protected override System.Drawing.Color DefaultBackColor
        {
            get
            {
                return System.Drawing.SystemColors.Control;
            }
        }
	};
}
