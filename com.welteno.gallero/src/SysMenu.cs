/*
 * Adds items to a window's system menu, or changes one, through user32 calls. Each helper fetches
 * the menu with GetSystemMenu, counts its items and acts by position on the last index, so new
 * entries land just above the final item. Two helpers fill a MENUITEMINFO whose mask tells Windows
 * which fields to read, while the third uses the simpler InsertMenu call. Every exception is
 * swallowed and no result is passed back, so callers get no sign of failure.
 */
using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
	public class SysMenu
	{
		private const Int32 SUBMENU = 4;
		private const Int32 ID = 2;
		private const Int32 DATA = 32;
		private const int MIIM_ID = 2;
		private const int MIIM_TYPE = 16;
		private const int MF_BYPOSITION = 0x400;
		private const int MIIM_FTYPE = 0x00000100;
		private const int MIIM_STRING = 0x00000000;

		/// <summary>
		/// Keeps the Win32 MENUITEMINFO field order for marshalling, and cbSize must be set to its
		/// marshalled size before any call.
		/// </summary>
		private struct MENUITEMINFO
		{
			public int    cbSize;
			public int    fMask;
			public int    fType;
			public int    fState;
			public int    wID;
			public IntPtr hSubMenu;
			public IntPtr hbmpChecked;
			public IntPtr hbmpUnchecked;
			public IntPtr dwItemData;
			public string dwTypeData;
			public int       cch;
			public IntPtr   hbmpItem;
		}
		[DllImport("user32.Dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
		[DllImport("user32.Dll")]
		private static extern int  GetMenuItemCount(IntPtr hMenu);
		[DllImport("user32.Dll")]
		private static extern bool InsertMenuItem(IntPtr hMenu, int uItem, 
			int    fByPosition, ref 
			MENUITEMINFO lpmii);
		[DllImport("user32.Dll")]
		public static extern int AppendMenu(IntPtr hMenu,  int Flagsw, IntPtr IDNewItem, string lpNewItem);
		[DllImport("user32.Dll")]
		public static extern int CheckMenuItem(IntPtr hMenu, int uItem,  int uCheck); 

		[DllImport("user32.dll")]
		private static extern bool SetMenuItemInfo(IntPtr hMenu, int uItem, 
			int fByPosition, 
			ref MENUITEMINFO lpmii);
		
		[DllImport("user32.dll")]
		private static extern int InsertMenu( IntPtr hMenu, int     iPos, int Flagsw, IntPtr IDNewItem, string lpNewItem );

		public static void ResetMenu( IntPtr iWindow, int iID)
		{
			try
			{
				MENUITEMINFO t = new MENUITEMINFO();

				IntPtr hMenu       = GetSystemMenu(iWindow, false);
				t.cbSize           = Marshal.SizeOf(t);
				t.fType            = 0;
				t.dwTypeData   = "";
				t.wID              = iID;
				// Windows reads only the fields named in the mask, here the type and text fields
				// and hSubMenu.
				t.fMask            = SUBMENU | MIIM_TYPE;
				t.cch              = t.dwTypeData.Length;
				t.hSubMenu         = IntPtr.Zero;

				// Targets the last item by position: a count of 7 gives index 6, while a one-item
				// menu gives index 0 and is skipped.
				int  iMenuCount    = GetMenuItemCount(hMenu) - 1;
				if(iMenuCount > 0)
				{
					bool ok = SetMenuItemInfo(hMenu, iMenuCount, MF_BYPOSITION, ref t);
				}
			}
			catch {}
		}

		public static void InsertMenu( IntPtr iWindow, string sTitle, int iID, IntPtr iNewMenu)
		{
			try
			{
				MENUITEMINFO t = new MENUITEMINFO();

				IntPtr hMenu       = GetSystemMenu(iWindow, false);
				t.cbSize           = Marshal.SizeOf(t);
				t.fType            = 0;  
				t.dwTypeData   = sTitle;
				t.wID              = iID;
				
				// A nonzero handle attaches that menu as a submenu of the new item, and otherwise
				// only the type, text and id are applied.
				if(iNewMenu != IntPtr.Zero)
				{
				t.fMask            = SUBMENU | MIIM_TYPE | MIIM_ID;
				t.cch              = t.dwTypeData.Length;
				t.hSubMenu         = iNewMenu;
				}
				else
					{
					t.fMask            = MIIM_TYPE | MIIM_ID;
					}

				// InsertMenuItem by position places the new item before the one at that index, so
				// with 7 items it goes in at index 6, above the last.
				int  iMenuCount    = GetMenuItemCount(hMenu) - 1;
				if(iMenuCount > 0)
				{
					bool ok = InsertMenuItem(hMenu, iMenuCount, MF_BYPOSITION,  ref t);
				}
			}
			catch {}
		}

		public static void InsertMenu( IntPtr iWindow, string sTitle, IntPtr iNewMenu)
		{
			try
			{
				IntPtr hMenu       = GetSystemMenu(iWindow, false);
				// Returns without changes if no system menu handle came back.
				if (hMenu == IntPtr.Zero)
					return;

				int  iMenuCount    = GetMenuItemCount(hMenu) - 1;
				if(iMenuCount > 0)
				{
					// A null title inserts an entry with no text and a zero id, and otherwise
					// iNewMenu is passed as the item's id argument together with sTitle.
					if (sTitle == null) 
					{
						InsertMenu(hMenu, iMenuCount, MF_BYPOSITION, IntPtr.Zero, null);
					}
					else 
					{
						InsertMenu(hMenu, iMenuCount, MF_BYPOSITION|0x010|0x0400, iNewMenu, sTitle);
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// The uCheck values of CheckMenuItem for an item given by its command id.
		/// </summary>
		public enum eMenuItemState
		{
			Unchecked = 0x0,
			Checked = 0x8
		}
	
	} // class
} // namespace
