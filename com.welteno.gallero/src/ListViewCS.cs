/*
 * A list view that adds row reordering by drag and drop and a Ctrl+F search box. Ctrl+F opens a
 * drop-down hosting the search panel, and its next and previous events call FindRow2, which scans
 * from the current selection and selects the hit. Dragging a row carries its index in an
 * EndDragEventArgs, and dropping it on another row moves it there and raises OnEndDragDrop with
 * the new index. When the list sits on a Popup form, that form's auto-close is held off while the
 * search drop-down is open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero
{
	[Serializable]
	public class ListViewCS : ListView
	{
		public delegate void EndDragDrop(object oSender, EndDragEventArgs oArgs);
		public event EndDragDrop OnEndDragDrop;
		private Search PRI_oSearch;
		private ToolStripControlHostEx PRI_oSearchHost;
		private ToolStripDropDown PRI_oSearchDp;
		private bool PRI_bAllowRowReorder = true;

		public ListViewCS()
		{
			InitSearchDefaults();
			HideSelection = false;
			base.DoubleBuffered = true;
		}

		protected override void Dispose( bool bDisposing )
		{
			try
			{
				// Handlers are unhooked before disposing so the search panel keeps no reference
				// back to this list; errors here are swallowed so base.Dispose still runs.
				if (PRI_oSearch != null)
				{
					PRI_oSearch.OnNext-=OnNext;
					PRI_oSearch.OnPrev-=OnPrev;

					PRI_oSearch.Dispose();
	 				PRI_oSearch=null;
				}

				if  (PRI_oSearchDp != null)
				{
					PRI_oSearchDp.Closed-=DpClosed;
					PRI_oSearchDp.Dispose();
				}
			}catch
			{ }

			base.Dispose(bDisposing);
		}

		public bool AllowRowReorder
		{
			get{
				return PRI_bAllowRowReorder;
			}

			// Setting this also switches AllowDrop, so turning reordering off makes the list
			// reject drops too.
			set{
				PRI_bAllowRowReorder = value;
				AllowDrop=value;
			}
		}

		void OnNext()
		{
			try
			{
				ListViewItem oFoundRow;

				oFoundRow=FindRow2(PRI_oSearch.PRI_oTxtSearch.Text, true);

				if (oFoundRow!=null)
				{
					this.SelectedItems.Clear();
					oFoundRow.Selected=true;
					oFoundRow.EnsureVisible();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Returns the first item after (bNext) or before the selected row whose text matches by
		/// Search.FindPattern, or from the first or last row when nothing is selected. There is no
		/// wrap-around: with row 3 selected and 6 rows, a forward search checks rows 4 and 5 only,
		/// and a backward search from row 0 starts at -1 and finds nothing. Any exception yields
		/// null.
		/// </summary>
		ListViewItem FindRow2(string sText, bool bNext)
		{
			try
			{
				ListViewItem oFoundRow;
				int iRow;

				if (SelectedItems.Count>0)
				{
					iRow=SelectedItems[0].Index;
					if (bNext)
					{
						iRow++;
					}
					else
					{
						iRow--;
					}
				}
				else
				{
					if (bNext)
					{
						iRow=0;
					}
					else
					{
						iRow=Items.Count-1;
					}
				}

				if (bNext)
				{
					for (int i=iRow; i<Items.Count; i++)
					{
						oFoundRow=Items[i]; 

						if (Search.FindPattern(oFoundRow.Text, sText))
						{
							return oFoundRow;
						}
					}	
				}
				else
				{
					for (int i=iRow; i>=0; i--)
					{
						oFoundRow=Items[i]; 

						if (Search.FindPattern(oFoundRow.Text, sText))
						{
							return oFoundRow;
						}
					}
				}
		
				return null;
			}
			catch
			{
				return null;
			}
		}

		void OnPrev()
		{
			try
			{
				ListViewItem oFoundRow;

				oFoundRow=FindRow2(PRI_oSearch.PRI_oTxtSearch.Text, false);

				if (oFoundRow!=null)
				{
					this.SelectedItems.Clear();
					oFoundRow.Selected=true;
					oFoundRow.EnsureVisible();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		void ShowSearch()
		{
			try
			{
				// The owning Popup's auto-close is turned off while the search drop-down holds
				// focus and is turned back on in DpClosed.
				if (!PRI_oSearch.Visible)
				{
					Popup oPop;
					oPop=FindForm() as Popup;
					if (oPop!=null)
					{
						oPop.AutoClose=false;
					}

					// The position is centred on the parent's size but passed as an offset from
					// this list. For example, a parent 400 wide and a search panel 200 wide give x
					// = 100.
					int iPointX = (int)((Parent.Width/2d) - (PRI_oSearch.Width/2d));
					int iPointY = (int)((Parent.Height/2d) - (PRI_oSearch.Height/2d));

					PRI_oSearchDp.Show(this, iPointX,iPointY);
					PRI_oSearch.PRI_oPnlSearch.Visible=true;
					// The search text is cleared each time the box opens, so a new search always
					// starts empty.
					PRI_oSearch.PRI_oTxtSearch.Text="";
					PRI_oSearch.PRI_oTxtSearch.Select();
					PRI_oSearch.PRI_oTxtSearch.Focus();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		void InitSearchDefaults()
		{
			try
			{
				PRI_oSearch = new Search("");
				// The search panel is wrapped in a tool strip host so it can live inside a
				// ToolStripDropDown, and the -1 padding and margin pull the panel to the
				// drop-down's edges.
				PRI_oSearchHost = new ToolStripControlHostEx(PRI_oSearch.PRI_oPnlSearch);
				PRI_oSearchHost.AutoSize=false;
				PRI_oSearchHost.Padding=new Padding(-1,-1,-1,-1);
				PRI_oSearchHost.Margin=new Padding(-1,-1,-1,-1);
				PRI_oSearchDp=new ToolStripDropDown();
				PRI_oSearchDp.Items.Add(PRI_oSearchHost);
				PRI_oSearchDp.Visible=false;
				PRI_oSearchDp.Closed +=new ToolStripDropDownClosedEventHandler(DpClosed);
				PRI_oSearch.OnNext+=new Action(OnNext);
				PRI_oSearch.OnPrev+=new Action(OnPrev);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Restores the popup's auto-close and gives it focus back once the search drop-down
		/// closes.
		/// </summary>
		void DpClosed(object oSender, ToolStripDropDownClosedEventArgs oArgs)
		{
			try
			{
				Popup oPop;
				oPop=FindForm() as Popup;
				if (oPop!=null)
				{
					oPop.AutoClose=true;
					oPop.Select();
					oPop.Focus();
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{
			try
			{
			 	if (oKeyData == (Keys.Control|Keys.F))
				{
					ShowSearch();
					return true;
				}
				else
				{
					return base.ProcessCmdKey(ref oMsg, oKeyData);
				}
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				// On an exception the key is reported as handled, so it does not reach the base
				// handling.
				return true;
			}
		}



		protected override void OnDragDrop(DragEventArgs oArgs)
		{
			try
			{
				// Only drags whose payload is an EndDragEventArgs, which OnItemDrag creates, are
				// accepted; any other drag gets no effect.
				if(oArgs.Data.GetDataPresent(typeof(EndDragEventArgs)))
				{
					Point oPoint;
					ListViewItem oDropRow, oDragRow;
					int iDropRowIndex, iDragRowIndex;

					oPoint = this.PointToClient(new Point(oArgs.X, oArgs.Y));
					oDropRow = this.GetItemAt(oPoint.X, oPoint.Y);

					// A drop on empty space below the rows does nothing.
					if (oDropRow == null)
					{
						return;
					}

					iDropRowIndex = oDropRow.Index;
					iDragRowIndex = ((EndDragEventArgs)(oArgs.Data.GetData(typeof(EndDragEventArgs)))).Index;
					oDragRow = this.Items[iDragRowIndex];

					// The dragged row ends up at the drop index in both directions. With 6 rows,
					// moving row 1 onto row 4 removes it so that the old row 4 becomes index 3,
					// and inserting at 4 places it just after that row.
					base.OnDragDrop(oArgs);
					oDragRow.Remove();
					this.Items.Insert(iDropRowIndex, oDragRow);
					if (this.OnEndDragDrop != null)
					{
						this.OnEndDragDrop(this, new EndDragEventArgs(iDropRowIndex));
					}
				}
				else
				{
					oArgs.Effect = DragDropEffects.None;
				}
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}

		}

		protected override void OnDragOver(DragEventArgs oArgs)
		{
			try
			{
				if(oArgs.Data.GetDataPresent(typeof(EndDragEventArgs)))
				{
					Point oPoint;
					ListViewItem oTargetRow;
					int iTargetIndex;

					oPoint = this.PointToClient(new Point(oArgs.X, oArgs.Y));
					// A fixed x of 20 finds the row under the pointer's height even when the
					// pointer is right of the row's text.
					oTargetRow = this.GetItemAt(20, oPoint.Y);

					if (oTargetRow == null)
					{
						return;
					}

					int iDragRowIndex;
					iTargetIndex = oTargetRow.Index;
					iDragRowIndex = ((EndDragEventArgs)oArgs.Data.GetData(typeof(EndDragEventArgs))).Index;

					// This scrolls one row past the hovered row in the direction of travel. For
					// example, dragging row 2 over row 6 makes row 7 visible, while the first and
					// last rows are skipped to stay in range.
					if (iTargetIndex < iDragRowIndex)
					{
						if (iTargetIndex != 0)
						{
							Items[iTargetIndex - 1].EnsureVisible();
						}
					}
					else if (iTargetIndex > iDragRowIndex)
					{
						if (iTargetIndex != Items.Count - 1)
						{
							Items[iTargetIndex + 1].EnsureVisible();
						}
					}
					base.OnDragOver(oArgs);
				}
				else
				{
					oArgs.Effect = DragDropEffects.None;
				}
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		protected override void OnDragEnter(DragEventArgs oArgs)
		{
			try
			{
				if(oArgs.Data.GetDataPresent(typeof(EndDragEventArgs)))
				{
					oArgs.Effect = DragDropEffects.Move;
					base.OnDragEnter(oArgs);
				}
				else
				{
					oArgs.Effect = DragDropEffects.None;
				}
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}

		}

		protected override void OnItemDrag(ItemDragEventArgs oArgs)
		{
			try
			{
				if(this.AllowRowReorder)
				{
					// DoDragDrop runs the whole drag before returning, so OnDragDrop has already
					// finished when base.OnItemDrag is called.
					this.DoDragDrop(new EndDragEventArgs(((ListViewItem)oArgs.Item).Index), DragDropEffects.Move);
				}
				base.OnItemDrag(oArgs);
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
	}

	/// <summary>
	/// Serves both as the drag payload holding the source row index and as the OnEndDragDrop
	/// argument holding the row's final index.
	/// </summary>
	public class EndDragEventArgs: EventArgs 
	{
		private int PRI_iIndex;

		public EndDragEventArgs(int iIndex)
		{
			try
			{
				PRI_iIndex  = iIndex;
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public int Index
		{
			get 
			{
				return PRI_iIndex;
			}
		}
	}
}
