/*
 * Extends the Windows Forms combo box so that selection changes raise SelectionChangeCommitted in
 * more situations: arrow stepping, clearing, Delete on nullable lists, Tab, Escape, typed prefix
 * search and list close-up. A 100 ms timer ends a typed prefix after eight quiet ticks. WndProc
 * reads the reflected CBN_ notifications and uses PRI_iSetIndex and PRI_bForceEvent, which the key
 * handlers set, to decide what to restore and commit when the list closes. ComboBoxExTypable turns
 * those paths off by setting PRI_bTypable, clears the selection while the user types and matches
 * the text against the items when the list closes.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero
{
	public class ComboBoxEx : ComboBox
	{
		/// <summary>
		/// Created stopped in the constructor; OnKeyPress starts it and Tm_Tick stops it.
		/// </summary>
		private Timer PRI_oTimer;
		private int PRI_iCount;
		private bool PRI_bForceEvent;
		private Keys PRI_oLastKey;
		/// <summary>
		/// Characters typed so far for prefix search in DropDownList mode; emptied by Tm_Tick.
		/// </summary>
		private string PRI_sSuggestedText=string.Empty;
		/// <summary>
		/// Stays true while every typed character has been the same key; while true, OnKeyPress
		/// does no prefix search and leaves the key to the base control.
		/// </summary>
		private bool PRI_bAllSame = true;
		protected bool PRI_bApplyOnChange=true,PRI_bIsNullable;
		/// <summary>
		/// Index to restore when the list closes, set by Escape or by a prefix match while dropped
		/// down; -1 means none pending.
		/// </summary>
		private int PRI_iSetIndex=-1;
		protected bool PRI_bTypable, PRI_bAutoDropDown = true;
		private ComboEditor PRI_oComboEditor; 

 
        protected const int CBN_SELCHANGE = 1;
        protected const int CBN_CLOSEUP = 8;
        protected const int CBN_SELENDOK = 9;
        protected const int WM_USER = 0x400;
        protected const int WM_COMMAND = 0x111;
        /// <summary>
        /// OCM__BASE is 0x400 + 0x1C00 = 0x2000, so OCM_COMMAND is 0x2111, the WM_COMMAND that
        /// Windows Forms reflects back to this control; the high word of its wParam holds the CBN_
        /// code.
        /// </summary>
        protected const int OCM__BASE = WM_USER + 0x1c00;
        protected const int OCM_COMMAND = OCM__BASE + WM_COMMAND;


		private object PRI_oTag2;
		public event EventHandler OnDropDownClosed;

		public object Tag2
		{
			get 
			{
				return PRI_oTag2;
			}
			set
			{
				PRI_oTag2 = value;
			}

		}
		protected override void Dispose(bool disposing)
		{
			PRI_oTag2=null;
			base.Dispose (disposing);
		}

		

		/// <summary>
		/// Returns the cell editor hosting this combo box, creating it on first use
		/// </summary>
		/// <returns>Combo editor</returns>
		public ComboEditor GetCellEditor()
		{
			try
			{
				// Created on first call and reused, so each box has at most one editor; any
				// failure returns null.
				if(PRI_oComboEditor==null)
					PRI_oComboEditor = new ComboEditor(this);
				return PRI_oComboEditor;
			}
			catch
			{
				return null;
			}
		}

		public ComboBoxEx()
		{
			try
			{
				PRI_oTimer = new Timer();
				PRI_oTimer.Interval=100;
				PRI_oTimer.Tick+=new EventHandler(Tm_Tick);
				MaxDropDownItems=50;
				this.AccessibleDefaultActionDescription="";
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sets DropDownWidth to the widest item text in pixels, adding the vertical scroll bar
		/// width when the item count exceeds MaxDropDownItems, with a floor of 5. E.g. items
		/// measuring 40 and 72 pixels, with 60 items, MaxDropDownItems 50 and a 17-pixel bar, give
		/// 89; with no items the width becomes 5.
		/// </summary>
		protected void SetLargestTextExtent(ComboBox oCbo)
		{
			try
			{
				int i,iWidth=0,iScrollBarWidth=5;
				int iLargest = 0,iVSBWidth=0;
				if(oCbo.Items.Count >= 1)
				{
					Graphics oGraphics = oCbo.CreateGraphics();
					try
					{
						if(oCbo.Items.Count > oCbo.MaxDropDownItems)
							iVSBWidth = SystemInformation.VerticalScrollBarWidth;
					

						for (i = 0; i < oCbo.Items.Count; i++)
						{
							iWidth = (int) oGraphics.MeasureString(oCbo.Items[i].ToString(),
								oCbo.Font).Width + iVSBWidth;
							if (iWidth > iScrollBarWidth ) iScrollBarWidth = iWidth;
						}
					}
					finally
					{
						if(oGraphics !=null)
							oGraphics.Dispose();
					}
				}
				oCbo.DropDownWidth = iScrollBarWidth;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Steps the selection one item up or down and commits it; stepping past either end does
		/// nothing. With no selection, i is -1, so Down selects item 0 and Up does nothing.
		/// </summary>
		public void ChangeSelection(bool bUp)
		{
			try
			{
				int i = 0;
				// if -1 and its typable, control with indexs change
				if ((i = SelectedIndex) == -1 && PRI_bTypable ) {
					if (DroppedDown) {
						if ((i = FindString(Text)) != -1) {
							if (!bUp)
								i--;
						}
					}
				}
				if (bUp)
					i--;
				else
					i++;
				if (i < 0 || i >= Items.Count)
					return;
				SelectedIndex = i;
				OnSelectionChangeCommitted(EventArgs.Empty);

			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		public bool IsNullable
		{
			get
			{
				return PRI_bIsNullable;
			}
			set
			{
				PRI_bIsNullable=value;
			}
		}

		public bool AutoDropDown
		{
			get
			{
				return PRI_bAutoDropDown;
			}
			set
			{
				PRI_bAutoDropDown = value;
			}

		}
		public void ClearSelection()
		{
			try
			{
				SelectedItem=null;
				OnSelectionChangeCommitted(EventArgs.Empty);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}		
		}
		protected override bool ProcessCmdKey (ref Message oMsg, Keys oKeyData)
		{
			try
			{
				// Delete on a nullable DropDownList clears both item and text, commits, and
				// swallows the key.
				if (oKeyData == Keys.Delete && DropDownStyle == ComboBoxStyle.DropDownList && (PRI_bIsNullable))
				{
					SelectedItem=null;
					Text=null;
					OnSelectionChangeCommitted(EventArgs.Empty);
					return true;
				}
				return base.ProcessCmdKey(ref oMsg, oKeyData);
			}
			catch
			{
				return true;
			}
		}
		
		protected override void OnSelectedIndexChanged(EventArgs oArgs)
		{
			try
			{
				// While the list is open, every index change is committed at once when
				// PRI_bApplyOnChange is set.
				if(DroppedDown && PRI_bApplyOnChange)
					OnSelectionChangeCommitted(oArgs);
				
				base.OnSelectedIndexChanged(oArgs);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}	 
		}

		public void TriggerCommitted()
		{
			try
			{
				OnSelectionChangeCommitted(new EventArgs());
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}	 
		}
		
		protected override void OnDropDown(EventArgs oArgs)
		{
			try
			{
				SetLargestTextExtent(this);
				base.OnDropDown(oArgs);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}			 
		}

		protected override void OnKeyPress( KeyPressEventArgs oArgs )
		{
			try
			{
				if(!DroppedDown)
				{
					// Enter and key char 1 are swallowed while the list is closed, even for
					// typable boxes.
					if(oArgs.KeyChar=='\r' || oArgs.KeyChar==1)
						oArgs.Handled=true;
				}
				if(PRI_bTypable)
				{
					base.OnKeyPress(oArgs);
					return;
				}
				
				// Escape marks the current index for restore and forces a commit when the list
				// closes.
				if(oArgs.KeyChar ==27)
				{
					PRI_iSetIndex=SelectedIndex;
					PRI_bForceEvent=true;
					if(DroppedDown)
						DroppedDown=false;
					oArgs.Handled=true;
					return;
					
				}
                
				int iFind;

				if (DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList)
				{
					// Typing a key different from the previous one switches to searching with the
					// whole prefix; the flag stays false until Tm_Tick resets it.
					if (PRI_sSuggestedText.Length>0 && PRI_sSuggestedText[PRI_sSuggestedText.Length-1] != oArgs.KeyChar)
						PRI_bAllSame = false;

					PRI_sSuggestedText = PRI_sSuggestedText + oArgs.KeyChar.ToString();


					if(!PRI_bAllSame)
					{
						// E.g. typing 'b' then 'r' selects the first item starting with "br";
						// while dropped down that index is also kept for close-up.
						if ((iFind = FindString(PRI_sSuggestedText)) != -1)
						{
							SelectedIndex = iFind;
							oArgs.Handled=true;
							if(DroppedDown)
								PRI_iSetIndex=iFind;
						}
						else
						{
							// A failed search restarts the prefix with just the last key.
							PRI_sSuggestedText = oArgs.KeyChar.ToString();
							PRI_bAllSame = true;
						}
					}
						
					// Each key press restarts the idle count, so the prefix lives until eight
					// ticks pass without typing.
					PRI_iCount=0;
					if(!PRI_oTimer.Enabled)
						PRI_oTimer.Start();
				}
						
				base.OnKeyPress(oArgs);
				// Every non-Escape key press in a non-typable box ends with a commit.
				OnSelectionChangeCommitted(EventArgs.Empty);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		
		protected short HIWORD(int iValue)
		{
			// Point(int) takes the high 16 bits as Y, so this returns the high word: 0x00010005
			// gives 1.
			return (short) new Point(iValue).Y;
		}

		protected override void WndProc(ref Message oMsg)
		{

			// The base handler runs first so the selection is already updated before the
			// notification is read.
			base.WndProc(ref oMsg);
			if(PRI_bTypable)
				return;
			try
			{
				int iMsg = oMsg.Msg;
				if(iMsg==OCM_COMMAND)
				{
					int code = HIWORD(oMsg.WParam.ToInt32());
					switch(code)
					{
						// A selection change made in the list drops any pending restore index.
						case CBN_SELCHANGE :
							PRI_iSetIndex=-1;
							if(PRI_bApplyOnChange)
								OnSelectionChangeCommitted(EventArgs.Empty);
							break ;
						case CBN_CLOSEUP :
							// On close-up a pending restore index wins over a forced commit;
							// OnDropDownClosed is raised in both cases.
							if(PRI_iSetIndex !=-1)
							{
								SelectedIndex= PRI_iSetIndex;
								PRI_iSetIndex=-1;
								OnSelectionChangeCommitted(EventArgs.Empty);
							}
							else if(PRI_bForceEvent)
							{
								OnSelectionChangeCommitted(EventArgs.Empty);
								PRI_bForceEvent=false;
							}
							if(OnDropDownClosed!=null)
								OnDropDownClosed(this,EventArgs.Empty);						
							break ;
						// The user accepted a choice, so the following close-up commits without
						// restoring an index.
						case CBN_SELENDOK :
							PRI_iSetIndex=-1;
							PRI_bForceEvent=true;
							break ;
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
					
		}

		protected override bool ProcessDialogKey(Keys oKeyData)
		{
			try
			{
				// Tab closes the list and commits before the normal focus move.
				if(oKeyData==Keys.Tab)
				{
					DroppedDown=false;
					OnSelectionChangeCommitted(EventArgs.Empty);
				}
				
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
			return(base.ProcessDialogKey (oKeyData));
		}

		private void Tm_Tick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_iCount++;
				// Eight ticks of 100 ms, about 0.8 s without a key, end the prefix search.
				if(PRI_iCount>=8)
				{
					PRI_oTimer.Stop();
					PRI_iCount=0;
					PRI_bAllSame = true;
					PRI_sSuggestedText = string.Empty;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}	 
		}
		protected override void OnKeyDown(KeyEventArgs oArgs)
		{
			try
			{
				if(PRI_bTypable)
				{
					base.OnKeyDown(oArgs);
					return;
				}
				if(oArgs.KeyCode ==Keys.Escape)
				{
					PRI_iSetIndex=SelectedIndex;
					PRI_bForceEvent=true;
					if(DroppedDown)
						DroppedDown=false;
					oArgs.Handled=true;
					return;
					
				}

				// In DropDown style with AutoDropDown, any key other than Escape opens the list
				// before base handling.
				if(DropDownStyle == ComboBoxStyle.DropDown && PRI_bAutoDropDown)
				{
					PRI_oLastKey = oArgs.KeyCode;
					DroppedDown = true;
				}
				base.OnKeyDown(oArgs);

			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}		
		}
	} 

	public class ComboBoxExTypable: ComboBoxEx
	{
		/// <summary>
		/// Create an instance of the typable combo box control
		/// </summary>
		public ComboBoxExTypable()
		{
			try
			{
				// Makes the base key handlers pass straight through and the base WndProc return
				// early.
				PRI_bTypable=true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		private bool PRI_bItemCleared=false;
		/// <summary>
		/// The base WndProc returns early for typable boxes, so subscribers must use this event,
		/// which this class raises on close-up.
		/// </summary>
		public new event EventHandler OnDropDownClosed;

		protected override void OnKeyPress( KeyPressEventArgs oArgs )
		{
			try
			{
				base.OnKeyPress(oArgs);
				// Other keys clear the selection, shrink the list to 8 visible items and open it
				// while the user types.
				if(oArgs.KeyChar == (char)13 || oArgs.KeyChar ==27)
					return;
				SelectedItem=null;
				PRI_bItemCleared=true;
				this.MaxDropDownItems=8;
				if(!DroppedDown)
					DroppedDown=true;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}			
		}
		
		protected override void OnKeyDown(KeyEventArgs oArgs)
		{
			try
			{
				base.OnKeyDown (oArgs);
				// Delete does the same as typing: clear the selection and open the shortened list.
				if(oArgs.KeyData == Keys.Delete)
				{
					this.MaxDropDownItems=8;
					SelectedItem=null;
					PRI_bItemCleared=true;
					if(!DroppedDown)
						DroppedDown=true;
				}

			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}


		protected override void WndProc(ref Message oMsg)
		{

			base.WndProc(ref oMsg);
			try
			{
				int iMsg = oMsg.Msg;
				if(iMsg==OCM_COMMAND)
				{
					int code = HIWORD(oMsg.WParam.ToInt32());
					// On close-up the list goes back to 32 items and the text is settled: without
					// clearing it takes the selected item as a string; after clearing a chosen
					// item still wins, else non-empty text selects the first item it prefixes,
					// e.g. "lon" selects "London", or is emptied when nothing matches.
					if(code ==CBN_CLOSEUP)
					{
						this.MaxDropDownItems=32;
						if(!PRI_bItemCleared)
							Text=SelectedItem as string;
						else
						{
							if(SelectedItem!=null)
								Text=SelectedItem as string;
							else
							{
								if(Text.Length!=0)
								{
									int iIndex;
									if ((iIndex = FindString(Text)) != -1) 
										SelectedItem = Items[iIndex];
									else
										Text=string.Empty;
								}
							}
						}
						PRI_bItemCleared=false;
						OnSelectionChangeCommitted(EventArgs.Empty);
						if(OnDropDownClosed!=null)
							OnDropDownClosed(this,EventArgs.Empty);	
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
