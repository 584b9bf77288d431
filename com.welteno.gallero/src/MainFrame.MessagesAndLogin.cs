/*
 * Finishes the main window's login sequence, turns custom window messages into calls on data
 * watchers and stores, and returns shared state to the logged-out condition on reset or disposal.
 * WndProc reads an object passed through a GCHandle in the message parameters and hands it to a
 * broadcast watcher or to the matching store's NotifyAll on the window's thread.
 * CompleteLoginProcess runs three stages in a fixed order: request per-account orders and
 * positions plus reference data, show the window and menus, then reopen windows, start timers and
 * ask DecideIfLoginComplete whether both order and position loading have finished.
 * ResetApplication clears the AppMain stores, timers and menus, and Dispose unhooks event handlers
 * and clears stores before base disposal.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.DockingWindows;

#pragma warning disable 108
#pragma warning disable 1591
#pragma warning disable 219
#pragma warning disable 168

namespace com.welteno.gallero
{
	public partial class MainFrame:KeyForm, RqCb
	{
		
	/// <summary>
	/// Does nothing when the shared login window is missing or being disposed, so it can be called
	/// at any time without checking first.
	/// </summary>
	public void FocusLoginWindow(){try{if(AppMain.PUB_oLoginWindow==null||AppMain.PUB_oLoginWindow.Disposing||AppMain.PUB_oLoginWindow.IsDisposed) return;
		
			AppMain.PUB_oLoginWindow.SetFocus();}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}
			
			
		/// <summary>
		/// Completes an asynchronous delegate call; it expects AsyncState to be the same
		/// MethodInvoker that was started with BeginInvoke, because EndInvoke must be called on
		/// that delegate instance.
		/// </summary>
		private void AC(IAsyncResult result)
        {
            ((MethodInvoker)result.AsyncState).EndInvoke(result);
        }
		
		protected override void OnSelectLanguage()
		{try{Phoenix.LocalizeMenu(PRI_oMnuMain);
			
			Phoenix.LocalizeToolStrip(PRI_oMnuCxt);
			
			base.OnSelectLanguage();
			
			// Refreshes the label after base.OnSelectLanguage, so its text is rebuilt under the
			// newly chosen language.
			UpdateLastLiqUsrTimeLabel();
			
			if(PRI_oToolWindow!=null)
			PRI_oToolWindow.OnSelectLanguage();
		
		}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}
		
		
		/// <summary>
		/// Custom messages that carry a payload return without calling base.WndProc, because their
		/// handling is complete here. Every other message, including the cases that only record
		/// size or state, falls through to base.WndProc at the end.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message oMsg)
		{
			try
			{
				switch(oMsg.Msg)
				{
					// Saves the client size only while the window isn't minimized, so
					// PRI_oPrevSize keeps the last usable size rather than a minimized one.
					case 163:
					
						if(this.WindowState!= FormWindowState.Minimized)
							PRI_oPrevSize= ClientRectangle.Size;
				
					break;
					
					// Saves both the size and the current WindowState before base processing runs,
					// so they hold the values from before the command takes effect.
					case 274:
						if(this.WindowState != FormWindowState.Minimized)
							PRI_oPrevSize= ClientRectangle.Size;
						PRI_oWindowState = this.WindowState;
						
						// PUB_bMainWindowClosing is only ever set to true here; this method never
						// clears it.
						if(oMsg.WParam.ToInt32() == 61536)
							PUB_bMainWindowClosing= true;
					break;
					
					// Only asks the launch bar to repaint its background, and does so only after
					// InitializeLaunchBarNew has created it.
					case 562:
						if(PRI_oToolWindow!=null)
							PRI_oToolWindow.UpdateBackground();
					break;
					
					#region Broadcast
					
					// For each payload message, LParam holds a GCHandle to a managed object.
					// Target is read first and the handle is freed right after, so each handle is
					// released exactly once while the local variable keeps the object alive for
					// the handler call.
					case 1028:
						
						GCHandle gchandle= (GCHandle)(oMsg.LParam);
						
						OMNM omnmData = (OMNM)gchandle.Target;
						
						// Freeing must come after reading Target; reading a freed handle would
						// throw.
						gchandle.Free();
						
						IntBrdcastWatcher.HandleData(omnmData);
						
						return;
					
					case 1044:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						omnmData = (OMNM)gchandle.Target;
						
						gchandle.Free();
						
						EvtBrdcastWatcher.HandleData(omnmData);
						
						return;
						
					case 1050:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						omnmData = (OMNM)gchandle.Target;
						
						gchandle.Free();
						
						RepositoryInfo.HandleDataBrd(omnmData);
						
						return;
						
					// This message uses both parameters. LParam carries the OMNM data and WParam
					// carries a second handle whose target is passed to UserWatcher as the key,
					// and both handles are freed here.
					case 1057:
						gchandle= (GCHandle)(oMsg.LParam);
						
						omnmData = (OMNM)gchandle.Target;
						
						gchandle.Free();
						
						object key = ((GCHandle)oMsg.WParam).Target;
						
						((GCHandle)oMsg.WParam).Free();
						
						UserWatcher.HandleUserData(key, omnmData);
					
						return;
					
					#endregion
					
					#region Notify
					
					// The Notify cases all follow the same pattern and differ only in which
					// AppMain store receives the NotifyMsg through NotifyAll.
					case 1027:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						NotifyMsg oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oPositionStore.NotifyAll(oMsgN);
						
						return;
						
					case 1032:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oAccountStore.NotifyAll(oMsgN);
						
						return;
					
					case 1065:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oAccountStoreRef.NotifyAll(oMsgN);
						
						return;
						
					case 1038:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oFCMStore.NotifyAll(oMsgN);
						
						return;
					
					case 1039:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oCFStore.NotifyAll(oMsgN);
						
						return;
						
					case 1042:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oIBStore.NotifyAll(oMsgN);
						
						return;
						
					case 1041:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oFCMProductStore.NotifyAll(oMsgN);
						
						return;
						
					case 1040:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oCFProductStore.NotifyAll(oMsgN);
						
						return;
					case 1043:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oIBProductStore.NotifyAll(oMsgN);
						
						return;
					#endregion

						
					#region Notify minband

					// These three cases send their notifications to the product stores, split by
					// FCM, IB and account.
					case 1054:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oSMACProductStoreFCM.NotifyAll(oMsgN);
						
						return;
						
						
					case 1055:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oSMACProductStoreIB.NotifyAll(oMsgN);
						
						return;
					
					
					case 1056:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oSMACProductStoreAcc.NotifyAll(oMsgN);
						
						return;

					#endregion
						
					#region Notify instrument
						// These three cases send their notifications to the NTS stores, again
						// split by FCM, IB and account.
						case 1060:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oNTSStoreFCM.NotifyAll(oMsgN);
						
						return;
						
						
					case 1061:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oNTSStoreIB.NotifyAll(oMsgN);
						
						return;
					
					
					case 1062:
						
						gchandle= (GCHandle)(oMsg.LParam);
						
						oMsgN= (NotifyMsg)gchandle.Target;
						
						gchandle.Free();
						
						AppMain.PUB_oNTSStoreAcc.NotifyAll(oMsgN);
						
						return;

					#endregion
						
					default:
					break;
				}
				
				// An exception from any handler is logged and not rethrown, so a failing message
				// never escapes WndProc; in that case base.WndProc is skipped for that message.
				base.WndProc(ref oMsg);
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		#region Login
		
		/// <summary>
		/// The stages must run in this order, since stage 3 checks flags that stage 1 sets and
		/// relies on the menus made visible in stage 2. Each stage catches its own exceptions, so a
		/// failure in one doesn't stop the next.
		/// </summary>
		private void CompleteLoginProcess()
		{
			try
			{
				CompleteLoginProcess1();
				
				CompleteLoginProcess2();
				
				CompleteLoginProcess3();
				
				
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		/// <summary>
		/// Starts the order and position requests first, then requests reference data, and finally
		/// creates the account and user filters.
		/// </summary>
		private void CompleteLoginProcess1()
		{
			try
			{
				CompleteLoginGetWOPos();
				
				// This inner try lets the account and user filters below still be created when any
				// of the reference-data requests throws.
				try
				{
					OmneConnDetails.UpdateSplashStatus("Getting drips...", "", false);
					
					AppMain.PUB_oDripInfoHandler.RqGetDripOrders();
					
					OmneConnDetails.UpdateSplashStatus("Getting sources...", "", false);
					
					AppMain.PUB_oIndInfoHandler.RqGetSources();
					
					OmneConnDetails.UpdateSplashStatus("Getting products...", "", false);
					
					AppMain.PUB_oProductResponse.RqGetProducts();
					
					OmneConnDetails.UpdateSplashStatus("Getting countries and states...", "", false);
					
					AppMain.PUB_oCountryAndStateInfo.RqGetCountryAndState();
					
					OmneConnDetails.UpdateSplashStatus("Getting stored templates...", "", false);
					
					// The new Bracket is stored in AppMain before RqGetTemplates runs, so anything
					// that looks it up during or after the request finds this instance.
					Bracket oBracket = new Bracket();
					
					AppMain.PUB_oBracket = oBracket;
					
					oBracket.RqGetTemplates();
					
					AccountTemplate.RqGetTemplates();
					
					// Commission templates are requested only for user types "1" and "2"; for any
					// other type AppMain.PUB_oCommissions is not set here.
					if(AppMain.PUB_oLoginDetails.sUserType == "1" || AppMain.PUB_oLoginDetails.sUserType == "2")
					{
						Commissions oCommission = new Commissions();
						AppMain.PUB_oCommissions = oCommission;
						
						oCommission.RqGetTemplates();
					}
					
					OmneConnDetails.UpdateSplashStatus("Getting restricted symbols...", "", false);
					
					AppMain.PUB_oRestrictionInfo.RqGetRestrictions();
					
					OmneConnDetails.UpdateSplashStatus("Getting localization settings...", "", false);
					
					Localized.RqGetAllData();
				}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
				
				OmneConnDetails.UpdateSplashStatus("Initializing accounts and users...", "", false);
				
				AppMain.PUB_oAccFilter = new AccountFilter(false);
				
				AppMain.PUB_oUsrFilter = new UserFilter();
				
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		
		/// <summary>
		/// Sets the expected response counts and completion flags before sending any request, so
		/// the replies have correct totals to count down from. For example, with FetchAll on, 3
		/// keys and one key missing from the store, both counts start at 3, drop to 2, and 2 order
		/// and 2 position requests are sent.
		/// </summary>
		private void CompleteLoginGetWOPos()
		{
			try
			{
				OmneConnDetails.UpdateSplashStatus("Clearing waiting orders, if any...", "", false);
				
				// Clears waiting orders before new requests go out, so leftovers from an earlier
				// session are not mixed with the new replies.
				AppMain.PUB_oOrderStore.ClearWaitingWO();
				
				OmneConnDetails.UpdateSplashStatus("Getting Account Keys...", "", false);
								
					AccountRecord rec;
	
					string[] sAccountKeys = AppMain.PUB_oAccountStore.GetKeys();
					
					// When FetchAll is off, orders are never requested, so the order flags are
					// marked complete right away and only positions hold up DecideIfLoginComplete.
					if(ActualOrders.PUB_oFetchAll)
					{
						AppMain.PUB_oWOResponse.Count = sAccountKeys.Length;
						
						AppMain.PUB_oOrderStore.PUB_bWOCompleted = false;
						
						AppMain.PUB_oOrderStore.PUB_bWORRCompleted = false;
					}else
					{
						AppMain.PUB_oWOResponse.Count = 0;
						
						AppMain.PUB_oOrderStore.PUB_bWOCompleted = true;
						
						AppMain.PUB_oOrderStore.PUB_bWORRCompleted = true;
					}
					
					// With no accounts, nothing is requested and every order and position flag is
					// set to complete, so DecideIfLoginComplete can finish the login at once.
					if(sAccountKeys.Length == 0) 
					{
						AppMain.PUB_oPosResponse.Count = 0;
						
						AppMain.PUB_oWOResponse.Count = 0;
						
						AppMain.PUB_oOrderStore.PUB_bWOCompleted = true;
						
						AppMain.PUB_oOrderStore.PUB_bWORRCompleted = true;
						
						AppMain.PUB_oPositionStore.PUB_bPosCompleted = true;
			        
						AppMain.PUB_oPositionStore.PUB_bPosRRCompleted = true;
					}else
					{
						SplashScreen.SetStatus("Getting orders and positions...");
						
						UpdateStatusLogin("Getting orders and positions...");
						
						AppMain.PUB_oPosResponse.Count = sAccountKeys.Length;
						
						AppMain.PUB_oPositionStore.PUB_bPosCompleted = false;
					
						AppMain.PUB_oPositionStore.PUB_bPosRRCompleted = false;
					}
					
					for(int iCtr = 0; iCtr < sAccountKeys.Length; iCtr++)
					{
						// A key that is no longer in the store lowers both expected counts by one,
						// because no request will be sent for it and no reply will come.
						if(!AppMain.PUB_oAccountStore.Contains(sAccountKeys[iCtr], out rec))
						{
							AppMain.PUB_oWOResponse.Count--;
							
							AppMain.PUB_oPosResponse.Count--;
							
							continue;
						}
							// Field 24 of the record is passed as the FCM id and field 6 as the IB
							// id for every request in this loop.
							string sFcmId = rec.Get(24);
							
							string sIbId = rec.Get(6);
							
				                if(ActualOrders.PUB_oFetchAll)
				                	AppMain.PUB_oWOResponse.RqGetWOrders(sFcmId, sIbId, null);

								AppMain.PUB_oPosResponse.RqGetPositions(sAccountKeys[iCtr], sFcmId, sIbId, null);

							// RMS products are requested for each account only when the logged-in
							// user is a trader.
							if(AppMain.PUB_oLoginDetails.bTrader)
							{
								AppMain.PUB_oRMSProdResponse.RqGetRMSProducts(sFcmId, sIbId, null);
							}
					}

			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		/// <summary>
		/// When PUB_bPId is set, the main form is not shown here; stage 3 then shows only the
		/// launch bar.
		/// </summary>
		private void CompleteLoginProcess2()
		{
			try
			{
				OmneConnDetails.UpdateSplashStatus("Initializing application...", "", false);

				if(!AppMain.PUB_bPId)
					Show();

				// Menu items and the title are set after the subscription, based on the login
				// details loaded by then.
				AccountsResponse.SubscribeToHandleAssignAccount();	
				
				MakeVisibleMenuItems();

				Text = GenerateAppText();
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		private void CompleteLoginProcess3()
		{try{
				// Only the first matching branch runs: PId mode shows the launch bar and starts
				// the MD writer; otherwise saved windows are reopened, then default windows if
				// there are no saved ones, and as a last resort only the launch bar is shown.
				if(AppMain.PUB_bPId)
				{
					ShowLaunchBar();
					
					OmneConnDetails.UpdateSplashStatus("PId set. Starting MD Writer...", "", false);

					CompareMD.StartWriter();
				}
				else
				if(PRI_oSvAppData != null)
                {
                	OmneConnDetails.UpdateSplashStatus("Reopening saved  windows...", "", false);

                	ReopenWindows(ref PRI_oSvAppData,false,true);
                }
                else
                if(PRI_oSvDefAppData != null)
                {
                	OmneConnDetails.UpdateSplashStatus("Reopening default windows...", "", false);

                	ReopenWindows(ref PRI_oSvDefAppData, true, false);
                }
                else
                {
                	ShowLaunchBar();
                }
			
				// Host mode leaves the plugin item visible but locked with the "[On]" label.
				// Client mode hides the item and its separator. If neither applies, the menu is
				// left unchanged.
				if(AppMain.PUB_oOmneConn.IsHost)
				{
					PRI_oMnuAllowPlugins.Text= "Allow Plugins [On]";
					
					PRI_oMnuAllowPlugins.Enabled= false;
				}
				else
				if(AppMain.PUB_oOmneConn.IsClient)
				{
					PRI_oMnuAllowPlugins.Visible= false;
					
					PRI_oMnuSepPlugins.Visible= false;
				}
	
				OmneConnDetails.UpdateSplashStatus("Login Complete.", "", false);
				
				SplashScreen.CloseForm();
				
				// The timers start only after the splash screen closes. DecideIfLoginComplete may
				// still find orders or positions pending at this point and then just updates the
				// status text.
				PRI_oTm.Enabled= true;

				PRI_oTmStatus.Enabled= true;
				
				DecideIfLoginComplete();
				
				Updater.StabilizeUpdate();
				
				
				SetStatusIcons();
				
				// The auto-sync menu item is checked only for PUB_bSyncTime, but either flag
				// causes one immediate sync.
				if(AppMain.PUB_bSyncTime || AppMain.PUB_bSyncOnce)
				{
					if(AppMain.PUB_bSyncTime)
						PRI_oMnuSyncTimeAuto.Checked = true;
					
					SyncTimeAuto();
				}
				
				this.Activate();
				
				ShowUpdateMessage();
				
				PRI_oTmUpdate.Enabled = true;
				
				PRI_oTmOmne.Enabled = true;
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		private void ShowUpdateMessage()
		{
			try
			{
				// The flag is cleared before the dialog is shown, so the upgrade confirmation
				// appears at most once until something sets it again.
				if((bool)AppMain.PUB_bShowUpgradeConf)
				{
					AppMain.PUB_bShowUpgradeConf = false;
				
					UpgradeConf oUpgrade = new UpgradeConf();
				
					oUpgrade.Show();
				}
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		/// <summary>
		/// OnTime is subscribed before the connection timers start, so it receives the first tick.
		/// </summary>
		private void StartOmneTimers()
		{
			try
			{
				OmneConnDetails.OnTime +=new OmneConnDetails.TimeHandler(OnTime);
				
				AppMain.PUB_oOmneConn.EnableTimer(true);
				
				AppMain.PUB_oOmneConn.StartBrdTimer();
				
				AppMain.PUB_oOmneConn.StartCHTimer();
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		/// <summary>
		/// Counts ticks and runs SyncTimeAuto on every 120th one; ResetApplication's menu text
		/// calls this "every 2 minutes".
		/// </summary>
		protected virtual void OnTime(string sTime, int iLastSecond)
		{
		try
		{
			// Because && binds tighter than ||, this returns when the handle doesn't exist yet, or
			// when neither sync flag is set.
			if( !IsHandleCreated || !AppMain.PUB_bSyncTime && !AppMain.PUB_bSyncOnce)
				return;
			
			PRI_iSyncCt++;
			
			// The counter goes back to zero before syncing, so the next sync again needs a full
			// 120 ticks.
			if(PRI_iSyncCt >= 120)
			{
				PRI_iSyncCt = 0;
				
				SyncTimeAuto();
			}
		}catch(Exception ex)
		{
			AppMain.PUB_oCommonFuns.addToLog(ex);
		}
		}
		
		/// <summary>
		/// Can be called more than once. Each call either shows which loads are still pending or,
		/// once orders and positions are both complete, marks the login complete and logs the
		/// connection usage.
		/// </summary>
		public void DecideIfLoginComplete()
		{
			try
			{
				string str;
				
				if((str = UpdateStatusOnOrdersAndPositions()) != null)
				{
					UpdateStatusLogin(str);
				}else
				{
					AppMain.PUB_bLoginComplete = true;
					
					DisconnectTimer = false;
					
					// BeginInvoke queues LogWindowData to run later on this window's thread, so
					// logging the usage text does not delay the rest of this method.
					BeginInvoke(new Action<string>(LogWindowData), new object[]{OmneConnDetails.Counters.GetFormattedUsage()});
					
					UpdateStatusLogin("Login Complete.");
				}
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		#endregion
		
		/// <summary>
		/// Returns null only when both PUB_bWOCompleted and PUB_bPosCompleted are true; otherwise
		/// it returns a message naming what is still loading. Null is also returned when an
		/// exception occurs, which the caller treats as finished.
		/// </summary>
		private string UpdateStatusOnOrdersAndPositions()
		{
			try
			{
				if(!AppMain.PUB_oOrderStore.PUB_bWOCompleted && !AppMain.PUB_oPositionStore.PUB_bPosCompleted)
				{
					return "Getting Orders and Positions. Please Wait...";
				}else
				if(!AppMain.PUB_oOrderStore.PUB_bWOCompleted)
				{
					return "Getting Orders. Please Wait...";
				}else
				if(!AppMain.PUB_oPositionStore.PUB_bPosCompleted)
				{
					return "Getting Positions. Please Wait...";
				}
				
				return null;
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);return null;}
		}
		
	/// <summary>
	/// Builds the dock manager and launch bar inside SuspendLayout/ResumeLayout, so layout is done
	/// once at the end instead of after each property change.
	/// </summary>
	private void InitializeLaunchBarNew()
		{
			
			try
			{
				PRI_oDockManager = new DockLayoutManager(this, null);
					
				PRI_oDockManager.SuspendLayout();
				
				PRI_oToolWindow = new LaunchBar();
								
				PRI_oDockManager.AllowAutoHide = false;
				
				PRI_oToolWindow.Size = new Size(190, 550);
				
				PRI_oToolWindow.FloatingWindowBounds = new Rectangle(new Point(100, 100), new Size(190, 514));
				
				// The auto-hide state is set before the window is added to the dock manager, even
				// though AllowAutoHide was turned off on the manager just above.
				PRI_oToolWindow.State = ToolWindowState.AutoHide;
				
				PRI_oMnuLaunchBar.Visible = true;
				
				PRI_oDockManager.ToolWindows.Add(PRI_oToolWindow);
				
				// The launch bar is added hidden; ShowLaunchBar makes it visible later, during
				// stage 3 of login.
				PRI_oToolWindow.Visible = false;
				
				PRI_oDockManager.ResumeLayout();
				
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
			
		}
		
		private void HideLaunchBar()
		{
			try
			{
				// Both HideLaunchBar and ShowLaunchBar assume InitializeLaunchBarNew has already
				// set PRI_oToolWindow; if it hasn't, the error is logged.
				PRI_oToolWindow.Visible = false;
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		private void ShowLaunchBar()
		{
			try
			{
				PRI_oToolWindow.Visible = true;
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
		}
		
		/// <summary>
		/// True only when login details exist and the user type is "3".
		/// </summary>
		public  bool IsTCAvailable()
		{try{
				if(AppMain.PUB_oLoginDetails == null) return false;
				
				if(AppMain.PUB_oLoginDetails.sUserType != "3") return false;
				
				return true;
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);return false;}
		}
		
		/// <summary>
		/// Turns the session back into the logged-out state: timers are stopped, windows are
		/// closed, shared stores and caches are emptied, menu items are hidden, filters are
		/// disposed, and global options are reset to their defaults.
		/// </summary>
		public void ResetApplication()
		{
			
			try
			{
				// Login details are cleared first, so IsTCAvailable returns false from this point
				// on.
				AppMain.PUB_oLoginDetails = null;
				
				PRI_oTm.Enabled= false;

				PRI_oTmStatus.Enabled= false;

				PRI_oTmRMSWarning.Enabled= false;
				
				PRI_bStatusDoNotReset= false;
				
				AppMain.PUB_bSyncTime = false;
				
				PRI_oMnuSyncTimeAuto.Checked = false;
				
				PRI_oMnuSyncTimeAuto.Text = "Automatically every 2 minutes";
				
				PRI_oMnuSyncTimeAuto.Tag = null;
					
				PRI_iSyncCt = 0;
				
				PUB_bTCAvailable= false;

				AppMain.PUB_oOmneConn.EnableTimer(false);

				AppMain.PUB_oOmneConn.EnableLoginTimer(false);
				
				// Windows are closed before their backing stores are cleared below.
				CloseAllWindows();
				
				TradeCopier.ClearSystem();
			
				AppMain.PUB_oAccountStore.Clear();
				
				AppMain.PUB_oAccountStoreRef.Clear();
				
				AppMain.PUB_oOrderStore.Clear();
				
				AppMain.PUB_oFillStore.Clear();
				
				IBDash.PUB_oAccs.Clear();
				
				// The market store is kept when OmneConnDetails.Reconnected is true; on every
				// other reset it is cleared.
				if(!OmneConnDetails.Reconnected)
				AppMain.PUB_oMarketStore.Clear();
				
				AppMain.PUB_oPositionStore.Clear();
			
				AppMain.PUB_oRMSProductStore.Clear();
				
				AppMain.PUB_oSubscriptionsList.Clear();
				
				AppMain.PUB_oProductStore.Clear();
				
				AppMain.PUB_oExchangeStore.Clear();
				
				AppMain.PUB_oIBStore.Clear();
				
				AppMain.PUB_oFCMStore.Clear();
				
				AppMain.PUB_oCFStore.Clear();
				
				AppMain.PUB_oIBProductStore.Clear();
				
				AppMain.PUB_oFCMProductStore.Clear();
				
				AppMain.PUB_oCFProductStore.Clear();
				
				AppMain.PUB_oSubs.Clear();
				
				Latency.PUB_oElseCounter.Clear();
				
				AppMain.PUB_oUsers.Clear();
				
				// The launch bar's saved-window entries are deleted before PUB_oSvWindows is
				// cleared, so both lists are emptied together.
				if(PRI_oToolWindow!=null)
					PRI_oToolWindow.DeleteAllSvWindows();
				
				AppMain.PUB_oSvWindows.Clear();
				
				CalTick.PUB_oTickInc.Clear();
				
				AppMain.PUB_oAlertStore.Clear();
				
				AppMain.PUB_oAlertHistory.Clear();
				
				AppMain.PUB_oSymbolHash.Clear();
				
				AppMain.PUB_oWaveHash.Clear();
				
				CurrencyHandler.PUB_oCurrencies.Clear();
				
				AppMain.PUB_oBracketTemplates.Clear();
				
				AppMain.PUB_oAccountTemplates.Clear();
				
				AppMain.PUB_oCommissionTemplates.Clear();
				
				
				DelayedRqHandler.Clear();
				
				Localized.Clear();

				AppMain.PUB_bForceLogout = false;
				
				AppMain.PUB_bLoginButtonPressed = false;
				
				AppMain.PUB_bIsLowerSettingsLoaded = false;
				
				AppMain.PUB_bLoginComplete = false;
				
				AppMain.PUB_bLoggedIn = false;
				
				CommonImpls.PUB_iErrorCount = 0;
				
				
				if(PUB_oTvContracts != null)
				{
					PUB_oTvContracts.Nodes.Clear();
				}
				
				PRI_oTreeNode= null;
				
				PRI_bTreeNode= false;
				
				if(AppMain.PUB_oContracts != null)
				{
					AppMain.PUB_oContracts.Clear();
				}
			
				PRI_oSvAppData = null;
				
				PRI_oSvDefAppData = null;
				
				PRI_oBuffer = null;
				
				PUB_bForcePolling = false;
				
				AppMain.PUB_oSavedWindowModels.Clear();

				AppMain.PUB_oSavedDefWindowModels.Clear();

				// Resetting this flag lets the launch bar add its default icons again at the next
				// login.
				PRI_oToolWindow.AddedDefaultIcons = false;

				Text = "Welteno Trader Pro";
				
				PRI_oMnuSetAutoLiq.Tag = null;
				
				PRI_oMnuLogout.Visible = false;
				
				PRI_oMnuSeparator3.Visible = false;
				
				PRI_oMnuActualOrders.Visible = false;
				
				PRI_oMnuPerformanceAnalysis.Visible = false;
				
				PRI_oMnuPerformance.Visible = false;
				
				PRI_oMnuPerformanceHistory.Visible = false;
				
				PRI_oMnuFillHistory.Visible = false;
				
				PRI_oMnuQuoteBoard.Visible = false;
				
				PRI_oMnuOrderBook.Visible = false;
				
				PRI_oMnuDripOrders2.Visible = false;
				
				PRI_oMnuSeparator0.Visible = false;
				
				PRI_oMnuChangePassword.Visible = false;
				
				PRI_oMnuProfile.Visible = false;
				
				PRI_oMnuEntitlements.Visible = false;
				
				PRI_oMnuAdministration.Visible = false;
				
				PRI_oMnuRMSMain.Visible = false;
				
				PRI_oMnuSendMessage.Visible = false;
				
				PRI_oMnuTrade.Visible = false;
				
				PRI_oMnuSep33.Visible = false;
				
				PRI_oMnuThirdParty.Visible = false;
				
				PRI_oMnuLaunchBar.Visible = false;
				
				PRI_oMnuOptions.Visible = false;
				
				PRI_oMnuLog.Visible = false;
				
				PRI_oMnuAlertHistory.Visible = false;
				
				PRI_oMnuFillTrap.Visible = false;
				
				PRI_oMnuOrderHistory.Visible = false;
				
				PRI_oMnuOptionsBoard.Visible = false;
				
				PRI_oMnuEquityOptions.Visible = false;
				
				PRI_oMnuTradeCopier.Visible = false;
				
				PRI_oMnuOrderFlow.Visible = false;
				
				PRI_oMnuBinaryContracts.Visible = false;
				
				PRI_oMnuCustomStrategies.Visible = false;
				
				PRI_oMnuEquityStrategy.Visible = false;
				
				PRI_oMnuStrategyBoard.Visible = false;
				
				PRI_oMnuSyntheticBoard.Visible = false;
				
				PRI_oMnuAddSymbol.Visible = false;
				
				PRI_oMnuTradeHis.Visible = false;
				
				PRI_oMnuChart.Visible = false;
				
				PRI_oMnuChartDebug.Visible = false;
				
				PRI_oMnuPerformanceHistory.Visible = false;
				
				PRI_oMnuFillHistory.Visible = false;
				
				PRI_oMnuChartDev.Visible = false;
				
				PRI_oMnuConnectionStats.Visible = false;
				
				PRI_oMnuAllowPlugins.Visible = false;
				
				PRI_oMnuSepPlugins.Visible = false;
				
				PRI_oMnuIndexes.Visible = false;
				
				PRI_oMnuWidgets.Visible = false;
				
				PRI_oMnuSaveSettings.Visible = false;
				
				PRI_oMnuRetrieveSettings.Visible = false;
				
				PRI_oMnuRetrieveWindow.Visible = false;
				
				PRI_oMnuSep2.Visible = false;
				
				PRI_oMnuAgreements.Visible = false;
				
				PRI_oMnuSep32.Visible = false;
				
				PRI_oMnuUpdate.Visible = false;
				
				PRI_oMnuSep35.Visible = false;
				
				// Login stays visible but disabled; this method never enables it again.
				PRI_oMnuLogin.Visible = true;
				
				PRI_oMnuLogin.Enabled = false;
				
				PRI_oMnuTASOrder.Visible = false;
				
				PRI_oMnuSep75.Visible = false;
				
				// Third-party menu items are removed, not just hidden, so the next login starts
				// with an empty list.
				PRI_oMnuThirdParty.MenuItems.Clear();
				
				if(AppMain.PUB_oExceptionWatch != null)
				{
					AppMain.PUB_oExceptionWatch.Clear();
				}
				
				HideLaunchBar();
				
				// Each filter is disposed and its field set to null; CompleteLoginProcess1 creates
				// new ones at the next login.
				if(AppMain.PUB_oAccFilter != null)
				{
					AppMain.PUB_oAccFilter.Dispose();
					
					AppMain.PUB_oAccFilter = null;
				}
				
				if(AppMain.PUB_oUsrFilter!=null)
				{
					AppMain.PUB_oUsrFilter.Dispose();
					
					AppMain.PUB_oUsrFilter = null;
				}

				// A new GlobalOptions object replaces the old one before defaults are applied, so
				// no option from the last session carries over.
				AppMain.PUB_oGlobalOptions = new GlobalOptions();

				SetDefaultOptions(AppMain.PUB_oGlobalOptions);

				// DoEvents runs the window messages queued by the changes above before this method
				// returns.
				Application.DoEvents();
				
			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
			
         }
		
		/// <summary>
		/// Stops the timers and removes the event handlers before clearing the stores. Passing a
		/// new delegate to -= still removes the handler, because delegates with the same target and
		/// method compare equal.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// Any exception during this cleanup ends the process with the current exit code,
				// so neither components.Dispose nor base.Dispose runs in that case.
				try
				{

					PRI_oTm.Enabled= false;

					PRI_oTmStatus.Enabled= false;

					PRI_oTmRMSWarning.Enabled= false;
					
					OmneConnDetails.OnStatusChange -= new OmneConnDetails.StatusChangeHandler(OnStatusChange);
					
					IntBrdcastWatcher.OnOrderStatusChanged -= new IntBrdcastWatcher.OrderStatusHandler(OnOrderStatusChanged);
					
					DataRates.OnDataRateChanged -= new DataRates.DataRateHandler(OnDataRateChanged);
					
					SourceHandler.OnLoginSuccess -= new Action<string>(OnLoginSuccess);
					
					if(AppMain.PUB_oIndInfoHandler != null)
						AppMain.PUB_oIndInfoHandler.OnGotSources -= new Action(OnGotSources);

					UpdateStatusLogin("Clearing data...");

					AppMain.PUB_oAccountStore.Clear();
					
					AppMain.PUB_oOrderStore.Clear();
					
					AppMain.PUB_oFillStore.Clear();
					
					AppMain.PUB_oMarketStore.Clear();
					
					AppMain.PUB_oExchangeStore.Clear();
		
					AppMain.PUB_oPositionStore.Clear();
					
					AppMain.PUB_oRMSProductStore.Clear();
					
					AppMain.PUB_oProductStore.Clear();
					
					AppMain.PUB_oAlertStore.Clear();
				}
				catch
				{
					System.Environment.Exit(System.Environment.ExitCode);
				}
				
				// Designer components are disposed only on an explicit dispose call, which is when
				// bDisposing is true.
				if( bDisposing && components != null)
				{
					components.Dispose();
				}

				base.Dispose( bDisposing );

			}catch(Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);
			// An exception from components.Dispose or base.Dispose is logged first, and then the
			// process exits.
			System.Environment.Exit(System.Environment.ExitCode);}
		}
	}
}
