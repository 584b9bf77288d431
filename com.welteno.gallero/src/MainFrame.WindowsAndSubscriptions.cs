/*
 * Restores and saves the user's workspace, and keeps per-symbol market data subscriptions counted.
 * ReopenWindows takes an SvAppData loaded after login and applies its global settings: templates,
 * launch bar layout, DPI values, launch filters, user tags and time sync. It then rebuilds each
 * saved window by reflection, may push re-keyed window data back silently, moves off-screen
 * windows, and flushes the shared PUB_oLogOut buffer. In the other direction, GetAppData gathers
 * the same state, and SaveWindows serializes it with BinaryFormatter and sends it through
 * SetUserSettings. The ChangeSubCount family counts subscribers in AppMain.PUB_oSubs. It
 * subscribes on first use and unsubscribes when the count drops below one.
 */
#region Using directives

using com.prideren.omne;
using com.prideren.omne.ose;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO.Compression;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;


using Xceed.DockingWindows;
using System.Management;

#endregion Using directives

namespace com.welteno.gallero
{
   public partial class MainFrame : KeyForm, RqCb
   {
#region POST_LOGIN

      /// <summary>
      /// Returns true when at least one restorable window was saved with a null or empty ThisKey.
      /// On every normal exit the ref argument is left null so the caller drops it. bForceOpen
      /// skips the Ctrl+Shift and PUB_bSkipSettings opt-out. bSetThisKey copies saved keys onto the
      /// forms and may re-save the updated window list to the server. If any step throws, the outer
      /// catch logs it and returns false, and windows already shown stay open.
      /// </summary>
      private bool ReopenWindows(ref SvAppData oSvAppData, bool bForceOpen, bool bSetThisKey = false)
      {
         try
         {
            bool bRet = false;
            ArrayList oToBeTransfered = null;
            // With no saved data there is nothing to restore, so the launch bar is shown and false
            // is returned.
            if (oSvAppData == null)
            {
               ShowLaunchBar();
               return bRet;
            }

            // Templates, launch bar layout and the Contrain flag are applied before the opt-out
            // checks below. They take effect even when the saved windows are not reopened.
            if (oSvAppData[SvAppDataPos.RMSTemplates] != null)
            {
               AppMain.PUB_oSavedRMSTemplates = (ArrayList)oSvAppData[SvAppDataPos.RMSTemplates];
            }

            if (oSvAppData[SvAppDataPos.LauchBarData] != null)
            {
               // SetLaunchbarData hides the tool window after loading and only re-shows it later
               // through BeginInvoke. The Checked value set just below therefore reads false until
               // that queued call runs.
               SetLaunchbarData((byte[])oSvAppData[SvAppDataPos.LauchBarData]);
            }
            else
            {
               // A save with no dock layout falls back to a launch bar 190 pixels wide.
               PRI_oToolWindow.Width = 190;
            }
            PRI_oMnuLaunchBar.Checked = PRI_oToolWindow.Visible;

            if (oSvAppData[SvAppDataPos.Contrain] != null)
            {
               PUB_bContrain = (bool)oSvAppData[SvAppDataPos.Contrain];
            }

            // Without a window list, everything after this point is skipped: DPI ratios, launch
            // filters, user tags and the sync flag. GetAppData leaves this slot empty when
            // AppMain.Windows was null.
            if (oSvAppData[SvAppDataPos.UnclosedWindows] == null)
            {
               oSvAppData = null;
               return bRet;
            }

            if (!bForceOpen)
            {
               // The equality test needs exactly Control and Shift held. Adding Alt, for example,
               // does not match, and the windows are then reopened.
               if (ModifierKeys == (Keys.Control | Keys.Shift) || AppMain.PUB_bSkipSettings)
               {
                  oSvAppData = null;
                  return bRet;
               }
            }

            if (oSvAppData[SvAppDataPos.DpiRatio] != null)
            {
               Phoenix.PUB_fSvAppRatio = (float)oSvAppData[SvAppDataPos.DpiRatio];
            }

            if (oSvAppData[SvAppDataPos.DpiX] != null)
            {
               Phoenix.PUB_fSvAppDpiX = (float)oSvAppData[SvAppDataPos.DpiX];
            }

            if (oSvAppData[SvAppDataPos.DpiY] != null)
            {
               Phoenix.PUB_fSvAppDpiY = (float)oSvAppData[SvAppDataPos.DpiY];
            }

            // Runs even when none of the three DPI values were saved, in which case it works from
            // whatever Phoenix already held.
            Phoenix.SetSvAppEffective();

            if (oSvAppData[SvAppDataPos.LaunchSortType] != null)
            {
               PRI_oToolWindow.SortType = (LaunchSortType)oSvAppData[SvAppDataPos.LaunchSortType];
            }

            if (oSvAppData[SvAppDataPos.LaunchDefault] != null)
            {
               PRI_oToolWindow.ShowDefaultWindows = (bool)oSvAppData[SvAppDataPos.LaunchDefault];
            }

            if (oSvAppData[SvAppDataPos.LaunchUser] != null)
            {
               PRI_oToolWindow.ShowUserWindows = (bool)oSvAppData[SvAppDataPos.LaunchUser];
            }

            if (oSvAppData[SvAppDataPos.LaunchIB] != null)
            {
               PRI_oToolWindow.ShowIBWindows = (bool)oSvAppData[SvAppDataPos.LaunchIB];
            }

            if (oSvAppData[SvAppDataPos.LaunchFCM] != null)
            {
               PRI_oToolWindow.ShowFCMWindows = (bool)oSvAppData[SvAppDataPos.LaunchFCM];
            }

            if (oSvAppData[SvAppDataPos.LaunchAll] != null)
            {
               PRI_oToolWindow.ShowAllWindows = (bool)oSvAppData[SvAppDataPos.LaunchAll];
            }

            if (oSvAppData[SvAppDataPos.UserTags] != null)
            {
               OrderStore.PUB_oOrderUserTags = (Hashtable)oSvAppData[SvAppDataPos.UserTags];
            }

            if (oSvAppData[SvAppDataPos.SyncTime] != null)
            {
               AppMain.PUB_bSyncTime = (bool)oSvAppData[SvAppDataPos.SyncTime];
            }

            // The menu is rebuilt and the icons arranged only after all five filter flags and the
            // sort type are set, so both reflect the restored filters.
            PRI_oToolWindow.SetWindowMenu();

            PRI_oToolWindow.ArrangeIcons(true);

            ArrayList oArr = (ArrayList)oSvAppData[SvAppDataPos.UnclosedWindows];
            // While this flag is true, CenterForm calls LogFixedLoc, which appends each moved
            // window to PUB_oLogOut. It is cleared again after the off-screen pass.
            PUB_bUseLogOut = true;
            if (oArr.Count > 0)
            {
               OmneConnDetails.LogIfEnabled("Opening " + oArr.Count + " windows...");
            }

            // Each entry must be an SvWindowData, because the foreach cast throws on anything
            // else. Entries without a WindowType are skipped silently.
            foreach (SvWindowData oSvWndData in oArr)
            {
               if (oSvWndData[SvWindowDataPos.WindowType] != null)
               {
                  string sTypeName = (string)oSvWndData[SvWindowDataPos.WindowType];
                  // Saved type names ending in OrderBookDynamic are redirected to NewNewOrderBook.
                  if (sTypeName.EndsWith("OrderBookDynamic"))
                  {
                     sTypeName = typeof(NewNewOrderBook).FullName;
                  }
                  // Type.GetType with a name that has no assembly qualifier resolves only types in
                  // the calling assembly or the core library. Other names give null and the entry
                  // is skipped.
                  Type oType = System.Type.GetType(sTypeName);
                  // IsAssignableFrom(typeof(OrderFlow)) is true for OrderFlow itself and for any
                  // of its base types, so those are skipped. Classes derived from OrderFlow still
                  // pass, provided they derive from SavableForm and are concrete.
                  if (oType == null || !typeof(SavableForm).IsAssignableFrom(oType) || oType.IsAbstract || oType.IsAssignableFrom(typeof(OrderFlow)))
                  {
                     continue;
                  }
                  else
                  {
                     string saveKey = oSvWndData[SvWindowDataPos.SaveKey] as string;
                     // bRet latches true on the first accepted window whose ThisKey is missing or
                     // empty. The check runs before the form is built, so the flag also covers
                     // windows whose construction later throws.
                     if (!bRet && String.IsNullOrEmpty(oSvWndData[SvWindowDataPos.ThisKey] as string))
                     {
                        bRet = true;
                     }
                     // The chosen type needs a public constructor that takes a single
                     // SvWindowData. Otherwise Activator throws and the outer catch ends the whole
                     // restore.
                     SavableForm oForm = (Activator.CreateInstance(oType, new object[] { oSvWndData }) as SavableForm);
                     if (!String.IsNullOrEmpty(saveKey))
                     {
                        // The saved key is tried as stored first, then with the window name in
                        // front. For example, key "A1" on a window named "Book" is retried as
                        // "BookA1". If neither is registered in PUB_oSvWindows, the form is not
                        // marked as a saved window.
                        if (AppMain.PUB_oSvWindows.ContainsKey(saveKey))
                        {
                           oForm.SetAsASavedWindow(saveKey);
                        }
                        else
                        {
                           saveKey = oForm.GetWindowName() + saveKey;
                           if (AppMain.PUB_oSvWindows.ContainsKey(saveKey))
                           {
                              oForm.SetAsASavedWindow(saveKey);
                           }
                        }
                     }
                     if (bSetThisKey)
                     {
                        // bRet was already updated for this window, so saved keys are copied only
                        // onto windows that come before the first empty-key window. That window
                        // and every later one keep the key the form chose for itself.
                        if (!bRet)
                        {
                           oForm.ThisKey = oSvWndData[SvWindowDataPos.ThisKey] as string;
                        }
                        if (oToBeTransfered == null)
                        {
                           oToBeTransfered = new ArrayList();
                        }
                        // The copy carries the form's current ThisKey, not the saved one. The list
                        // written back at the end therefore holds the keys actually in use.
                        SvWindowData oNewData = SvWindowData.GetNew(oSvWndData);
                        oToBeTransfered.Add(oNewData);
                        oNewData[SvWindowDataPos.ThisKey] = oForm.ThisKey;
                     }

                     // This is an exact type match, so subclasses of NewNewOrderBook go through
                     // the plain Show branch. A failure while showing one window is logged and the
                     // loop moves on.
                     if (oType == typeof(NewNewOrderBook))
                     {
                        try { ((NewNewOrderBook)oForm).ShowContained(); }
                        catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
                     }
                     else
                     {
                        try { oForm.Show(); }
                        catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
                     }
                  }
               }
            }
            // A client-area size mismatch is corrected once, after all children exist. The current
            // size is then recorded so the next resize compares against it.
            if (PRI_bResUnMatched)
            {
               RespositionChildren();
               PRI_oPrevSize = ClientRectangle.Size;
               PRI_bResUnMatched = false;
            }
            if (bSetThisKey)
            {
               // The re-keyed list replaces the saved one, and the data is re-sent only when some
               // window lacked a key. When every key was present, nothing is written back.
               if (bRet)
               {
                  if (oToBeTransfered != null)
                  {
                     oSvAppData[SvAppDataPos.UnclosedWindows] = oToBeTransfered;
                  }
                  SaveWindowsToNetworkSilent(oSvAppData);
               }
            }
            oSvAppData = null;
            // This runs after every window is shown, so restored positions that fall outside all
            // current screens get centered. It runs while PUB_bUseLogOut is still true, so the
            // moves are logged.
            FindAndFixOutOfScreenWindows();
            PUB_bUseLogOut = false;

            // Before login completes, the buffer is left intact and a later LogWindowData call
            // writes it out.
            if (AppMain.PUB_bLoginComplete)
            {
               LogWindowData();
            }

            return bRet;
         }
         catch (Exception oX)
         {
            AppMain.PUB_oCommonFuns.addToLog(oX);
            return false;
         }
      }

      /// <summary>
      /// Writes the collected restore log, plus optional extra text, in one LogIfEnabled call. It
      /// then drops the buffer, which stops LogFixedLoc from appending further.
      /// </summary>
      void LogWindowData(string sAddlData = null)
      {
         try
         {
            if (PUB_oLogOut != null)
            {
               if(sAddlData != null)
               {
                  PUB_oLogOut.Append(sAddlData);
               }
               OmneConnDetails.LogIfEnabled(PUB_oLogOut.ToString());
               PUB_oLogOut = null; //cannot use new code since comparison to null used all over
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
      /// <summary>
      /// Same serialization path as SaveWindows, but it passes an empty parameter string and
      /// SilentRRStub's callback. It shows no status text, does not touch the logout menu, and
      /// ignores the SetUserSettings result.
      /// </summary>
      void SaveWindowsToNetworkSilent(SvAppData oAppData)
      {
         try
         {
            object sParams = string.Empty;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter oBin;
            oBin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream oStream;
            try
            {
               oStream = new System.IO.MemoryStream();
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLog(oEx);
               return;
            }
            try
            {
               oBin.Serialize(oStream, oAppData);
            }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLog(oEx);
               oStream.Close();
               return;
            }
            byte[] oBuffer;
            oBuffer = oStream.GetBuffer();
            oStream.Close();
            oStream.Flush();
            // The settings go under the logged-in user's FCM id, IB id and user type from
            // PUB_oLoginDetails.
            AppMain.PUB_oOmneConn.SetUserSettings(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, ref oBuffer, AppMain.PUB_oLoginDetails.sUserType, SilentRRStub.PRI_oRqcb, sParams, null);
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Windows are gathered first and moved afterwards, so moving one cannot change which others
      /// are judged off-screen. The PUB_bIsLowerSettingsLoaded flag is set only when at least one
      /// window is moved.
      /// </summary>
      private void FindAndFixOutOfScreenWindows()
      {
         try
         {
            ArrayList oFormsArr;
            List<Form> oOutScreenWindows = new System.Collections.Generic.List<System.Windows.Forms.Form>();
            oFormsArr = AppMain.Windows; //could not think of any other way to centralize these
            foreach (System.Windows.Forms.Form oChild in oFormsArr)
            {
               if (IsOutScreen(oChild))
               {
                  oOutScreenWindows.Add(oChild);
               }
            }
            if (oOutScreenWindows.Count > 0)
            {
               AppMain.PUB_bIsLowerSettingsLoaded = true;
               foreach (System.Windows.Forms.Form oForm in oOutScreenWindows)
               {
                  CenterForm(oForm);
               }
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Overload that centers each form in the list using the static single-form version.
      /// </summary>
      private void CenterForm(List<Form> oList)
      {
         try
         {
            foreach (Form oForm in oList)
            {
               CenterForm(oForm);
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Returns false whenever bSelLoadEffective is set, whatever the global option says, and also
      /// if reading either value throws.
      /// </summary>
      public bool CanHideInactiveAccounts()
      {
         try
         {
            if (AppMain.PUB_oLoginDetails.bSelLoadEffective)
            {
               return false;
            }
            return AppMain.PUB_oGlobalOptions.HideInactiveAccounts;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return false;
         }
      }

      /// <summary>
      /// True only when the form's rectangle touches no screen's working area. A one-pixel overlap
      /// counts as on-screen. MDI children are never reported, since their position is relative to
      /// the parent. Exceptions return false, which leaves the window where it is.
      /// </summary>
      private bool IsOutScreen(Form oForm)
      {
         try
         {
            bool bRet = false;
            if (oForm.MdiParent != null)
            {
               return false;
            }

            foreach (System.Windows.Forms.Screen oScreen in System.Windows.Forms.Screen.AllScreens)
            {
               System.Drawing.Rectangle oWorkingRect = oScreen.WorkingArea;
               Rectangle oFormRect;
               // A minimized top-level window's Bounds do not give its normal placement, so the
               // restore rectangle is tested instead.
               if (oForm.WindowState == FormWindowState.Minimized)
               {
                  oFormRect = oForm.RestoreBounds;
               }
               else
               {
                  oFormRect = oForm.Bounds;
               }

               if (oWorkingRect.IntersectsWith(oFormRect))
               {
                  bRet = true;
                  break;
               }
            }
            return !bRet;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return false;
         }
      }

      /// <summary>
      /// Point version of the test. The point is on-screen only if some working area contains it,
      /// and an exception returns false.
      /// </summary>
      private bool IsOutScreen(Point oChild)
      {
         try
         {
            bool bRet = false;
            foreach (System.Windows.Forms.Screen oScreen in System.Windows.Forms.Screen.AllScreens)
            {
               Rectangle oWorkingRect = oScreen.WorkingArea;

               if (oWorkingRect.Contains(oChild))
               {
                  bRet = true;
                  break;
               }
            }
            return !bRet;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return false;
         }
      }

      /// <summary>
      /// Centers on the full primary monitor size, not a working area and not the monitor the form
      /// is on. For example, an 800x600 form on a 1920x1080 monitor goes to (560, 240). A form
      /// wider than the monitor gets a negative X: 2000 wide gives -40.
      /// </summary>
      public static void CenterForm(Form oForm)
      {
         try
         {
            bool bMinimized = false;
            // A minimized form is briefly restored so the new Location applies to its normal
            // bounds, then minimized again.
            if (oForm.WindowState == FormWindowState.Minimized)
            {
               oForm.WindowState = FormWindowState.Normal;
               bMinimized = true;
            }
            oForm.Location = new System.Drawing.Point((int)((System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - oForm.Width) / 2.0), (int)((System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - oForm.Height) / 2.0));
            LogFixedLoc(oForm as SavableForm);
            if (bMinimized)
            {
               oForm.WindowState = FormWindowState.Minimized;
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Appends the window name, " fixed loc " and the new location to PUB_oLogOut with no
      /// separator. It does nothing for forms that are not SavableForm, outside a restore, or after
      /// the buffer has been flushed.
      /// </summary>
      static void LogFixedLoc(SavableForm oForm)
      {
         try
         {
            if (oForm == null)
            {
               return;
            }
            if (PUB_bUseLogOut)
            {
               if (PUB_oLogOut != null)
               {
                  PUB_oLogOut.Append(oForm.GetWindowName());
                  PUB_oLogOut.Append(" fixed loc ");
                  PUB_oLogOut.Append(oForm.Location);
               }
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Returns 1 when the handle lookup succeeds and 0 when it throws. The control it finds does
      /// not affect the result.
      /// </summary>
      public int EnumChildGetValue(IntPtr iHandle, IntPtr lParam)
      {
         try
         {
            Control oCont = Control.FromChildHandle(iHandle);
            return 1;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return 0;
         }
      }

      /// <summary>
      /// Builds the snapshot that ReopenWindows reads back. Only ISavable forms that do not opt out
      /// through DoNotSave are included, and a null result from GetSvWindowData is skipped. Any
      /// exception returns an empty SvAppData, which SaveWindows still serializes and sends.
      /// </summary>
      SvAppData GetAppData()
      {
         try
         {
            SvWindowData oSvWndData = null;
            SvAppData oSvAppData;
            ArrayList oUnclosedWindows;
            ArrayList oFormsArr = AppMain.Windows; 
            oSvAppData = new SvAppData();
            oUnclosedWindows = new ArrayList();
            if (oFormsArr != null)
            {
               foreach (System.Windows.Forms.Form oForm in oFormsArr)
               {
                  ISavable oSavable = oForm as ISavable;
                  if (oSavable != null && !(oSavable.DoNotSave()))
                  {
                     oSvWndData = GetSvWindowData(oForm);
                     if (oSvWndData != null)
                        oUnclosedWindows.Add(oSvWndData);
                  }
               }
               // This slot is set only when AppMain.Windows is non-null. If it is left empty,
               // ReopenWindows later stops before applying DPI and launch settings.
               oSvAppData[SvAppDataPos.UnclosedWindows] = oUnclosedWindows;
            }
            oSvAppData[SvAppDataPos.Contracts] = null;
            oSvAppData[SvAppDataPos.WindowModels] = AppMain.PUB_oSavedWindowModels;

            // When the frame is minimized, its restore bounds are stored so the next session opens
            // at normal size. The actual state, minimized included, is still stored separately.
            if (WindowState == FormWindowState.Minimized)
            {
               oSvAppData[SvAppDataPos.Location] = RestoreBounds.Location;
               oSvAppData[SvAppDataPos.Size] = RestoreBounds.Size;
            }
            else
            {
               oSvAppData[SvAppDataPos.Size] = Size;
               oSvAppData[SvAppDataPos.Location] = Location;
            }

            oSvAppData[SvAppDataPos.WindowState] = this.WindowState;
            oSvAppData[SvAppDataPos.WndP] = WndPlacement.GetWindowPlacement(Handle);
            oSvAppData[SvAppDataPos.LaunchBarVisible] = PRI_oMnuLaunchBar.Checked;

            oSvAppData[SvAppDataPos.ClientRectangle] = this.ClientRectangle.Size;
            oSvAppData[SvAppDataPos.MaxWinTrackSize] = SystemInformation.MaxWindowTrackSize;
            oSvAppData[SvAppDataPos.RMSTemplates] = AppMain.PUB_oSavedRMSTemplates;
            oSvAppData[SvAppDataPos.LauchBarData] = GetLaunchbarData();
            oSvAppData[SvAppDataPos.Version] = "17.109.0.0";
            oSvAppData[SvAppDataPos.Contrain] = PUB_bContrain;
            oSvAppData[SvAppDataPos.CustomColors] = GetCustomColors();

            oSvAppData[SvAppDataPos.DpiX] = Phoenix.PUB_fCurrDpiX;
            oSvAppData[SvAppDataPos.DpiY] = Phoenix.PUB_fCurrDpiY;
            oSvAppData[SvAppDataPos.DpiRatio] = Phoenix.PUB_fCurrRatio;

            // The sort type is stored as an int. ReopenWindows casts it back to LaunchSortType.
            oSvAppData[SvAppDataPos.LaunchSortType] = (int)PRI_oToolWindow.SortType;
            oSvAppData[SvAppDataPos.LaunchDefault] = PRI_oToolWindow.ShowDefaultWindows;
            oSvAppData[SvAppDataPos.LaunchUser] = PRI_oToolWindow.ShowUserWindows;
            oSvAppData[SvAppDataPos.LaunchIB] = PRI_oToolWindow.ShowIBWindows;
            oSvAppData[SvAppDataPos.LaunchFCM] = PRI_oToolWindow.ShowFCMWindows;
            oSvAppData[SvAppDataPos.LaunchAll] = PRI_oToolWindow.ShowAllWindows;

            oSvAppData[SvAppDataPos.UserTags] = OrderStore.PUB_oOrderUserTags;
            oSvAppData[SvAppDataPos.SyncTime] = AppMain.PUB_bSyncTime;

            // Preferences are wrapped separately so a failure extracting them loses only that
            // slot, not the whole snapshot.
            try { oSvAppData[SvAppDataPos.Preferences] = AppMain.PUB_oGlobalOptions.ExtractProps(); }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }

            return oSvAppData;
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return new SvAppData();
         }
      }

      /// <summary>
      /// Returns the dock manager's saved layout as bytes, or null on any failure. A null makes
      /// ReopenWindows fall back to the default launch bar width.
      /// </summary>
      private byte[] GetLaunchbarData()
      {
         try
         {
            System.IO.MemoryStream oStream;
            byte[] oBuffer = null;

            try { oStream = new System.IO.MemoryStream(); }
            catch { return null; }

            try
            {
               PRI_oDockManager.SaveLayout(oStream);
               oBuffer = oStream.GetBuffer();
            }
            catch
            {
               oStream.Close();
               oStream.Flush();
               return null;
            }

            oStream.Close();
            oStream.Flush();

            return oBuffer;
         }
         catch
         {
            return null;
         }
      }

      /// <summary>
      /// Loads a dock layout with both the form and the dock manager suspended, and hides the tool
      /// window right after loading. A stream that cannot be built from the data ends the method
      /// quietly.
      /// </summary>
      private void SetLaunchbarData(byte[] oData)
      {
         try
         {
            System.IO.MemoryStream oStream;

            try { oStream = new System.IO.MemoryStream(oData); }
            catch { return; }

            try
            {
               this.SuspendLayout();
               PRI_oMnuLaunchBar.Visible = true;
               PRI_oDockManager.SuspendLayout();
               PRI_oDockManager.LoadLayout(oStream);
               PRI_oToolWindow.Visible = false;
               PRI_oDockManager.ResumeLayout();
               this.ResumeLayout();
            }
            catch
            {
               PRI_oDockManager.ResumeLayout();
               oStream.Close();
               oStream.Flush();
               return;
            }

            oStream.Close();
            oStream.Flush();

            // The launch bar is re-shown through the message queue, after the current work, and
            // only if PRI_bLaunchBarVisible is set. The menu is re-checked with it.
            this.BeginInvoke(new MethodInvoker(delegate { 
                if (PRI_bLaunchBarVisible)
                {
                    PRI_oToolWindow.Visible = true;
                    PRI_oMnuLaunchBar.Checked = true;
                }
            }));
         }
         catch { }
      }

      /// <summary>
      /// Static entry point for a plain Save. It does nothing when no main frame exists yet.
      /// </summary>
      public static void SaveWindowsToNetwork()
      {
         try
         {
            if (AppMain.PUB_oMainFrame != null)
            {
               AppMain.PUB_oMainFrame.SaveWindows(MainFrame.SaveOptions.Save);
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Forwards the copy data to OnCopyData subscribers, and does nothing when none are attached.
      /// </summary>
      public void InformTradeCopyData(CopyData oData)
      {
         try
         {
            if (OnCopyData != null)
            {
               OnCopyData(oData);
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Serializes a fresh GetAppData snapshot into PRI_oBuffer and sends it with a request
      /// parameter chosen by oOption. The server's reply comes back to this form as the RqCb
      /// callback. An option not handled by the switch sends an empty parameter string.
      /// </summary>
      public void SaveWindows(SaveOptions oOption, string sUsrMsg = null)
      {
         try
         {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter oBin;
            object sParams = string.Empty;
            oBin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream oStream;

            try
            {
               oStream = new System.IO.MemoryStream();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return; }

            try { oBin.Serialize(oStream, GetAppData()); }
            catch (Exception oEx)
            {
               AppMain.PUB_oCommonFuns.addToLog(oEx);
               oStream.Close();
               return;
            }

            PRI_oBuffer = oStream.GetBuffer();

            oStream.Close();
            oStream.Flush();

            switch (oOption)
            {
               case SaveOptions.Save:
                  sParams = "gui_set_user_settings";
                  break;

               case SaveOptions.SaveAndLogout:
                  sParams = "gui_set_user_settings_logout";
                  break;

               case SaveOptions.SaveAndExit:
                  sParams = "gui_set_user_settings_exit";
                  break;
               case SaveOptions.SaveAndRestart:
                  sParams = "gui_set_user_settings_restart";
                  break;
               case SaveOptions.SaveAndRestartAdmin:
                   sParams = "gui_set_user_settings_restart_admin";
                   break;
            }

            // A result of 1 shows the saving status and waits for the reply. Any other result
            // re-enables the logout menu so the user is not left stuck.
            if (AppMain.PUB_oOmneConn.SetUserSettings(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, ref PRI_oBuffer, AppMain.PUB_oLoginDetails.sUserType, this, sParams, sUsrMsg) == 1)
            {
               UpdateStatusLogin("Saving current settings... Please wait...", "", false, false);
            }
            else
            {
               PRI_oMnuLogout.Enabled = true;
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Counts one subscriber on seven separate subscriptions for the same symbol and exchange,
      /// each keyed by its own field number. Field 6 is requested as an image and the rest as
      /// streaming. Field 54106 reports to the market mode handler instead of the default callback.
      /// Pair each Subscribe call with an UnSubscribe call using the same arguments.
      /// </summary>
      public static void ChangeSubCount(string sSymbol, string sExchange, MarketRecord oRec, WatchNature oWatchNature)
      {
         try
         {
            ChangeSubCount(sSymbol, sExchange, oRec, 6, true, oWatchNature);
            ChangeSubCount(sSymbol, sExchange, oRec, 54106, false, oWatchNature, AppMain.PUB_oMarketModeHandler);
            ChangeSubCount(sSymbol, sExchange, oRec, 54384, false, oWatchNature);
            ChangeSubCount(sSymbol, sExchange, oRec, 54385, false, oWatchNature);
            ChangeSubCount(sSymbol, sExchange, oRec, 54386, false, oWatchNature);
            ChangeSubCount(sSymbol, sExchange, oRec, 54387, false, oWatchNature);
            ChangeSubCount(sSymbol, sExchange, oRec, 54389, false, oWatchNature);
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
      /// <summary>
      /// Same set as the plain version except field 6: here 54384 is the image request and the rest
      /// stream.
      /// </summary>
      public static void ChangeOptSubCount(string sSymbol, string sExchange, MarketRecord oRec, WatchNature oWatchNature)
      {
          try
          {
              ChangeSubCount(sSymbol, sExchange, oRec, 54384, true, oWatchNature);
              ChangeSubCount(sSymbol, sExchange, oRec, 54106, false, oWatchNature, AppMain.PUB_oMarketModeHandler);
              ChangeSubCount(sSymbol, sExchange, oRec, 54385, false, oWatchNature);
              ChangeSubCount(sSymbol, sExchange, oRec, 54386, false, oWatchNature);
              ChangeSubCount(sSymbol, sExchange, oRec, 54387, false, oWatchNature);
              ChangeSubCount(sSymbol, sExchange, oRec, 54389, false, oWatchNature);
          }
          catch (Exception oEx)
          {
              AppMain.PUB_oCommonFuns.addToLog(oEx);
          }
      }

      /// <summary>
      /// Counts subscribers for a symbol and exchange keyed without any field number. The key is
      /// simply symbol plus exchange, so "ABC" and "NYSE" give "ABCNYSE". An unsubscribe for a key
      /// that is not present is ignored.
      /// </summary>
      public static void ChangeSubCountImageOnly(string sSymbol, string sExchange, WatchNature oWatchNature)
      {
          try
          {
              Watch oWatch = null;
              WatchInfo oWatchInfo;
              string sSub = sSymbol + sExchange;
              if (AppMain.PUB_oSubs.ContainsKey(sSub))
              {
                  oWatch = AppMain.PUB_oSubs[sSub];
              }
              if (oWatch == null)
              {
                  if (oWatchNature == WatchNature.UnSubscribe)
                  {
                      return;
                  }

                  // For an exchange that fails entitlement, a placeholder Watch with no real
                  // subscription is stored. Later calls then only count against it.
                  if (!EntitlementInfo.ValidateExchange(sExchange))
                  {
                      AppMain.PUB_oSubs.Add(sSub, new Watch(null));
                      return;
                  }
                  // If the subscribe call does not return 1, nothing is stored, so the next
                  // subscribe starts over from scratch.
                  if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, AppMain.PUB_oBrdElseRoutineHandler, ClientRequests.CLNT_IMAGE_RQ, null, out oWatchInfo) == 1)
                  {
                      AppMain.PUB_oSubs.Add(sSub, new Watch(oWatchInfo));
                  }
              }
              else
              {
                  if (oWatchNature == WatchNature.Subscribe)
                  {
                      oWatch.Count++;
                      // A placeholder entry gets a real subscription on a later subscribe, once
                      // the exchange passes entitlement.
                      if (oWatch.RealWatch == null)
                      {
                          if (!EntitlementInfo.ValidateExchange(sExchange))
                          {
                              return;
                          }

                          if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, AppMain.PUB_oBrdElseRoutineHandler, ClientRequests.CLNT_IMAGE_RQ, null, out oWatchInfo) == 1)
                          {
                              oWatch.SetWatch(oWatchInfo);
                          }
                      }
                  }
                  else
                  {
                      oWatch.Count--;
                      // When the count falls below one, the live subscription (if any) is dropped
                      // and the entry removed. A later subscribe then begins again.
                      if (oWatch.Count < 1)
                      {
                          if (oWatch.RealWatch != null)
                          {
                              AppMain.PUB_oOmneConn.UnSubscribeToBrd(oWatch.RealWatch);
                          }
                          AppMain.PUB_oSubs.Remove(sSub);
                      }
                  }
              }
          }
          catch (Exception oEx)
          {
              AppMain.PUB_oCommonFuns.addToLog(oEx);
          }
      }
      /// <summary>
      /// Counts subscribers for one symbol, exchange and extra field. The key has the field number
      /// appended, so "ABC", "NYSE" and 6 give "ABCNYSE6". With no callback given,
      /// AppMain.PUB_oBrdElseRoutineHandler is used. The first subscriber creates the subscription,
      /// later ones only raise the count, and the last unsubscribe tears it down.
      /// </summary>
      public static void ChangeSubCount(string sSymbol, string sExchange, MarketRecord oRec, int iExtraField, bool bImage, WatchNature oWatchNature, WatchCb oWatchCb = null)
      {
         try
         {
            Watch oWatch = null;
            if (oWatchCb == null)
            {
               oWatchCb = AppMain.PUB_oBrdElseRoutineHandler;
            }
            WatchInfo oWatchInfo;
            string sSub = sSymbol + sExchange + iExtraField.ToString();
            AppMain.PUB_oSubs.TryGetValue(sSub, out oWatch);
            if (oWatch == null)
            {
               if (oWatchNature == WatchNature.UnSubscribe)
               {
                  return;
               }

               string sRqType;
               // On an exchange that fails entitlement, image requests are still made as
               // MRV_REFDATA. Streaming requests get only a placeholder entry.
               if (!EntitlementInfo.ValidateExchange(sExchange))
               {
                  if (bImage)
                  {
                     sRqType = ClientRequests.MRV_REFDATA;
                  }
                  else
                  {
                     AppMain.PUB_oSubs.Add(sSub, new Watch(null));
                     return;
                  }
               }
               else
               {
                  sRqType = ClientRequests.CLNT_IMAGE_RQ;
               }
               // Image requests pass the field number as a separate argument. Streaming requests
               // append it to the field list with a null value.
               if (bImage)
               {
                  if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, iExtraField, oWatchCb, sRqType, oRec, out oWatchInfo, false) == 1)
                  {
                     AppMain.PUB_oSubs.Add(sSub, new Watch(oWatchInfo));
                  }
               }
               else
               {
                  if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101, iExtraField }, new string[] { sSymbol, sExchange, null }, oWatchCb, oRec, out oWatchInfo, false) == 1)
                  {
                     AppMain.PUB_oSubs.Add(sSub, new Watch(oWatchInfo));
                  }
               }
            }
            else
            {
               if (oWatchNature == WatchNature.Subscribe)
               {
                  oWatch.Count++;
                  if (oWatch.RealWatch == null)
                  {
                     string sRqType;

                     // A placeholder is retried on every subscribe. On an exchange that still
                     // fails entitlement, a streaming request only raises the count, while an
                     // image request falls back to MRV_REFDATA.
                     if (!EntitlementInfo.ValidateExchange(sExchange))
                     {
                        if (bImage)
                        {
                           sRqType = ClientRequests.MRV_REFDATA;
                        }
                        else
                        {
                           return;
                        }
                     }

                     else
                     {
                        sRqType = ClientRequests.CLNT_IMAGE_RQ;
                     }

                     if (bImage)
                     {
                        if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, iExtraField, oWatchCb, sRqType, oRec, out oWatchInfo, false) == 1)
                        {
                           oWatch.SetWatch(oWatchInfo);
                        }
                     }
                     else
                     {
                        if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101, iExtraField }, new string[] { sSymbol, sExchange, null }, oWatchCb, oRec, out oWatchInfo, false) == 1)
                        {
                           oWatch.SetWatch(oWatchInfo);
                        }
                     }
                  }
               }
               else
               {
                  oWatch.Count--;
                  if (oWatch.Count < 1)
                  {
                     if (oWatch.RealWatch != null)
                     {
                        AppMain.PUB_oOmneConn.UnSubscribeToBrd(oWatch.RealWatch);
                     }
                     AppMain.PUB_oSubs.Remove(sSub);
                  }
               }
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Version for several extra fields. The key is symbol plus exchange plus the string values
      /// joined with no separator, and the integer fields are not part of it. Unlike the
      /// single-field version, an exchange that fails entitlement gets a placeholder even for image
      /// requests.
      /// </summary>
      public static void ChangeSubCount(string sSymbol, string sExchange, int[] iExtraFields, string[] sExtraFields, bool bImage, WatchNature oWatchNature)
      {
         try
         {
            Watch oWatch = null;
            WatchInfo oWatchInfo;
            string sSub = sSymbol + sExchange + string.Concat(sExtraFields);
            if (AppMain.PUB_oSubs.ContainsKey(sSub))
            {
               oWatch = AppMain.PUB_oSubs[sSub];
            }
            if (oWatch == null)
            {
               if (oWatchNature == WatchNature.UnSubscribe)
               {
                  return;
               }

               if (!EntitlementInfo.ValidateExchange(sExchange))
               {
                  AppMain.PUB_oSubs.Add(sSub, new Watch(null));
                  return;
               }

               if (bImage)
               {
                  if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, iExtraFields, sExtraFields, AppMain.PUB_oBrdElseRoutineHandler, ClientRequests.CLNT_IMAGE_RQ, null, out oWatchInfo) == 1)
                  {
                     AppMain.PUB_oSubs.Add(sSub, new Watch(oWatchInfo));
                  }
               }
               else
               {
                  // For streaming, 10100 and 10101 with symbol and exchange go first, followed by
                  // the caller's fields and values in order.
                  if (AppMain.PUB_oOmneConn.SubscribeToBrd(GetArray(iExtraFields, new int[] { 10100, 10101 }), GetArray(sExtraFields, new string[] { sSymbol, sExchange }), AppMain.PUB_oBrdElseRoutineHandler, null, out oWatchInfo, false) == 1)
                  {
                     AppMain.PUB_oSubs.Add(sSub, new Watch(oWatchInfo));
                  }
               }
            }
            else
            {
               if (oWatchNature == WatchNature.Subscribe)
               {
                  oWatch.Count++;
                  if (oWatch.RealWatch == null)
                  {
                     if (!EntitlementInfo.ValidateExchange(sExchange))
                     {
                        return;
                     }

                     if (bImage)
                     {
                        if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, iExtraFields, sExtraFields, AppMain.PUB_oBrdElseRoutineHandler, ClientRequests.CLNT_IMAGE_RQ, null, out oWatchInfo) == 1)
                        {
                           oWatch.SetWatch(oWatchInfo);
                        }
                     }
                     else
                     {
                        if (AppMain.PUB_oOmneConn.SubscribeToBrd(GetArray(iExtraFields, new int[] { 10100, 10101 }), GetArray(sExtraFields, new string[] { sSymbol, sExchange }), AppMain.PUB_oBrdElseRoutineHandler, null, out oWatchInfo, false) == 1)
                        {
                           oWatch.SetWatch(oWatchInfo);
                        }
                     }
                  }
               }
               else
               {
                  oWatch.Count--;
                  if (oWatch.Count < 1)
                  {
                     if (oWatch.RealWatch != null)
                     {
                        AppMain.PUB_oOmneConn.UnSubscribeToBrd(oWatch.RealWatch);
                     }
                     AppMain.PUB_oSubs.Remove(sSub);
                  }
               }
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Returns a new array with oParams first and then oPrev. For example, oPrev {5, 7} with
      /// params {10100, 10101} gives {10100, 10101, 5, 7}. If building it throws, as with a null
      /// oPrev, oParams alone is returned.
      /// </summary>
      public static T[] GetArray<T>(T[] oPrev, params T[] oParams)
      {
         try
         {
            T[] oNew = new T[oPrev.Length + oParams.Length];
            oParams.CopyTo(oNew, 0);
            oPrev.CopyTo(oNew, oParams.Length);
            return oNew;
         }
         catch
         {
            return oParams;
         }
      }

#endregion POST_LOGIN
   }
}
