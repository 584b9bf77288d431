/*
 * Opens and tears down the trading server connections and reads the list of login systems. Close
 * paths clear the shared engine, plug-in and device fields first and then stop the engines on a
 * background thread, so later calls see the session as already closed. The notify callback
 * receives login replies: a failure goes back to the login screen through FailedLogin or the
 * indicator path, and a success goes to LoginSuccess. The system list is loaded once from
 * omneconfig.tbl into PRI_oSysList, merged with an update table by ModifyTbl, and then read by the
 * GetSystems overloads and ValidateSystem.
 */
namespace com.welteno.gallero
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.IO;
	using System.IO.Compression;
	using System.Management;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;
	using com.prideren.omne.om;
	using com.prideren.omne.ose;
	using com.prideren.welteno.plugin;
	using System.Security.Cryptography;

	    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb,IUpdateSettings
		{

				/// <summary>
				/// Builds a positions-exit request and sends it on the interactive engine without
				/// storing it. Returns 1 when the request was handed to the engine, or 0 when the
				/// engine is not connected or building the request throws an OMException.
				/// </summary>
				public int ExitAllPosition(string oAccountId,string oFcmId,string oIbId, string sUsrType,string sWindowName,RqCb oWatcher, object oContext)
			{
			
				try
				{
					OMNM oRq = new OMNM();
					oRq.OMaddData(0, ClientRequests.CLNT_POSITIONS_EXIT);
                    // The send time is stamped right after the message type and before the account
                    // and user fields are added.
                    SetPosRqSentTime(oRq);
                    oRq.OMaddData(54013, oFcmId);
					oRq.OMaddData(54014, oIbId);
					oRq.OMaddData(54008, oAccountId);
					oRq.OMaddData(54036, sUsrType);
		           oRq.OMaddData(30002, "Welteno Trader Pro");
					oRq.OMaddData(31804, "17.109.0.0");
					oRq.OMaddData(54629, sWindowName);
					oRq.OMaddData(54710, "M");
					oRq.OMaddData(54347, ConfiguationSettings.USER_MSG);
					oRq.OMaddData(31004,ConfiguationSettings.HOST_NAME);

					// Only a connection status of 1 counts as connected here; any other status
					// returns 0 and the request is dropped without retry.
					if( PRI_oIntOStreamEngine.getConnectionStatus() == 1 )
					{
						PRI_oIntOStreamEngine.addRqDontStore(oRq, oWatcher, oContext);
						if (LogRR.PUB_bIsOn)
							LogRR.UpdateLog(oRq, true);
						return 1;
					}
					else
					{
						return 0;
					}

				}
				catch ( OMException eOma )
				{
					AppMain.PUB_oCommonFuns.addToLog ( eOma );
					return 0;
				}

			}
			/// <summary>
			/// Drops the saved config settings and closes the connection before the login form is
			/// shown, so the new login starts with no live engines. ShowLogin is posted with
			/// BeginInvoke, so this method returns before the form appears.
			/// </summary>
			public void CloseConnectionAndLogin()
		{
			try
			{
			    RemoveConfigSettings();
				CloseConnection();
				AppMain.PUB_bLogout = false;
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Ready...", "", false, false);
				LogIfEnabled("User needs to relogin. Showing the login screen...");
				AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.ShowLogin));
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

			/// <summary>
			/// Sets both the initial and the ongoing recover frequency on the channels of five
			/// engines: broadcast, interactive, RMS, history and repository. The event and
			/// indicator engines are not changed. Any exception is swallowed, so an engine that is
			/// already null makes the rest of the calls silently skipped.
			/// </summary>
			public void DisableReconnect()
		{
			try
			{
				PRI_oBrdOStreamEngine.getOmneChannel().setInitRecoverFreq(1000000);
				PRI_oIntOStreamEngine.getOmneChannel().setInitRecoverFreq(1000000);
				PRI_oRMSOStreamEngine.getOmneChannel().setInitRecoverFreq(1000000);
				PRI_oHisOStreamEngine.getOmneChannel().setInitRecoverFreq(1000000);
				PRI_oRepOStreamEngine.getOmneChannel().setInitRecoverFreq(1000000);
				PRI_oBrdOStreamEngine.getOmneChannel().setRecoverFreq(1000000);
				PRI_oIntOStreamEngine.getOmneChannel().setRecoverFreq(1000000);
				PRI_oRMSOStreamEngine.getOmneChannel().setRecoverFreq(1000000);
				PRI_oHisOStreamEngine.getOmneChannel().setRecoverFreq(1000000);
				PRI_oRepOStreamEngine.getOmneChannel().setRecoverFreq(1000000);
			}
			catch
			{}
		}

			/// <summary>
			/// Order matters here: the environment is reset and all windows are closed before the
			/// connection is dropped. The user is told why before the application restarts.
			/// </summary>
			public void OnForceLogout()
		{
			try
			{
				AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
				MainFrame.SendCloseAll();
				AppMain.PUB_oOmneConn.CloseConnection2();
                AppMain.pMessage("You have been logged out because another program has logged in with your credentials and would cause your session count to exceed its maximum.");
				MainFrame.Restart2(false, false, null, false, false);
            }
			catch
			{}
		}

		/// <summary>
		/// Does nothing when no login details exist, so a second call after the session has already
		/// ended shows no login form. Unlike CloseConnectionAndLogin, it also resets the
		/// application and calls Login.ShowLogin directly with the failing context and message.
		/// </summary>
		public void CloseConnectionAndEnableLogin( string sCxt, string sMessage )
		{
			try
			{
				if( AppMain.PUB_oLoginDetails == null )
					return;

                RemoveConfigSettings();
			    AppMain.PUB_oMainFrame.ResetApplication();
				CloseConnection();
				AppMain.PUB_bLogout = false;
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Ready...", "", false, false);
				LogIfEnabled("User needs to relogin. Showing the login screen...");
				Login.ShowLogin(sCxt, sMessage, true);
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		/// <summary>
		/// Only the indicator connection is closed, and only when PRI_bLoginIND is false. The other
		/// engines stay up while the source login form is shown.
		/// </summary>
		public void CloseConnectionAndEnableLoginSource( string sSource, string sMessage )
		{
			try
			{
				if( AppMain.PUB_oLoginDetails == null )
					return;

				if( PRI_bLoginIND == false)
					CloseConnectionSource();
			

				AppMain.PUB_oMainFrame.UpdateStatusLogin("Ready...", "", false, false);
				LoginInd.ShowLoginSource(sSource, sMessage);
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		/// <summary>
		/// Wraps CloseConnection2 and logs an OMException instead of passing it on.
		/// </summary>
		public void CloseConnection()
		{
			try
			{
				CloseConnection2();
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		public void CloseConnectionSource()
		{
			try
			{
				CloseConnectionSource2();
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		/// <summary>
		/// Skips everything when no order-book timer exists. The notify collection is cleared
		/// before the timer is stopped and removed.
		/// </summary>
		private void StopTimer()
		{
			try
			{
				if( PRI_sOBTimer != null )
				{
					PRI_oOBNotify.Clear();
					StopBrdTimer();
					RemoveBrdTimer();
				}
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		private void StopChartTimer()
		{
			try
			{
				if( PRI_sCHTimer != null )
				{	
					PRI_oCHNotify.Clear();
					StopCHTimer();
					RemoveCHTimer();			
				}
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		/// <summary>
		/// OnTime is cleared first so no handler runs while the timer is being stopped.
		/// </summary>
		private void StopGenTimer()
		{
			try
			{
				if ( PRI_sTimer != null )
				{
					OnTime = null;

					if ( PRI_bTimer )
					{
						// Stop and remove each have their own empty catch, so the timer is still
						// removed and PRI_sTimer is still cleared when stopping fails. A second
						// call then finds PRI_sTimer null and does nothing.
						try
						{
							PRI_oBrdOStreamEngine.stopTimer ( PRI_sTimer );
							PRI_oTmTime.Enabled = false;
						}
						catch {}
						PRI_bTimer = false;
					}
					try
					{
						PRI_oBrdOStreamEngine.removeTimer ( PRI_sTimer );
					}
					catch {}
					PRI_sTimer = null;
				}
			}
			catch ( OMException eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

			/// <summary>
			/// Clears the handler and resets the elapsed times but leaves PRI_sElpTimer set. In
			/// CloseConnection2, RemoveElpTimer runs right after this method.
			/// </summary>
			private void StopElpTimer()
		{
			try
			{
					if (PRI_sElpTimer != null)
					{
						OnElapsedTimeInternal = null;

						if (PRI_bElpTimer)
						{
							try
							{
								PRI_oIntOStreamEngine.stopTimer(PRI_sElpTimer);
							}
							catch { }
						
							PRI_oElpTimer.ResetAllTimes();
							PRI_bElpTimer = false;
						}
					}
			}
			catch (OMException eOma)
			{
				AppMain.PUB_oCommonFuns.addToLog(eOma);
			}
		}

			/// <summary>
			/// Tears down the whole session in two phases. The first phase runs on the calling
			/// thread: it copies every engine and plug-in into locals, nulls the shared fields and
			/// stops the timers. The second phase runs on a new thread, which stops the plug-ins,
			/// the engines and finally the OMNEVerse.
			/// </summary>
			public void CloseConnection2()
		{
			ElneVo oMktPlugIn;
			ElneVo oHisPlugIn;

			OmneStreamEngine oRepOStreamEngine;
			OmneStreamEngine oBrdOStreamEngine;
			OmneStreamEngine oIntOStreamEngine;
			OmneStreamEngine oRMSOStreamEngine;
			OmneStreamEngine oHisOStreamEngine;
			OmneStreamEngine oEvtOStreamEngine;
			OmneStreamEngine oIndOStreamEngine;
			
			OMNEVerse oVerse;
			try
			{

				// The locals are captured before the null check and the clearing of the fields, so
				// the background thread still holds the objects it must stop.
				oMktPlugIn = PRI_oMktPlugin;
				oHisPlugIn = PRI_oHisPlugin;
				oRepOStreamEngine = PRI_oRepOStreamEngine;
				oBrdOStreamEngine = PRI_oBrdOStreamEngine;
				oIntOStreamEngine = PRI_oIntOStreamEngine;
				oRMSOStreamEngine = PRI_oRMSOStreamEngine;
				oHisOStreamEngine = PRI_oHisOStreamEngine;
				oEvtOStreamEngine = PRI_oEvtOStreamEngine;
				oIndOStreamEngine = PRI_oIndOStreamEngine;
				oVerse = PRI_oOVerse;

				// When PRI_oOVerse is already null the session is treated as closed and nothing is
				// changed. This makes repeated calls harmless.
				if ( PRI_oOVerse == null )
					return;

				PRI_oBRDDevice = null;
				PRI_oRMSDevice = null;
				PRI_oPageEnc = null;

				PRI_oOrderRequest = null;
				PRI_oRMSRequest = null;
				PRI_oPriceRequest = null;

				PRI_oMktPlugin = null;
				PRI_oHisPlugin = null;

				PRI_oRepOStreamEngine = null;
				PRI_oBrdOStreamEngine = null;
				PRI_oIntOStreamEngine = null;
				PRI_oRMSOStreamEngine = null;
				PRI_oHisOStreamEngine = null;
				PRI_oEvtOStreamEngine = null;
				PRI_oIndOStreamEngine = null;
				

				PRI_oOVerse = null;

				AppMain.PUB_bLoggedIn = false;
				PRI_bAdaptiveOn = false;
				PRI_iMaxWait = -1;
				

				ConfiguationSettings.IS_AUTO_LOG_SET = false;
				// The timers are stopped inside one catch-all, so a failure in any one of them
				// skips the ones after it but does not stop the shutdown.
				try
				{
					StopTimer();
					StopChartTimer();
					StopGenTimer();
                    DataRates.Stop();
                    StopElpTimer();
                    RemoveElpTimer();
				}
				catch {}

				// The thread is started and not joined, so this method returns while the engines
				// are still stopping. PRI_bDenyData and PRI_bDenyOrder are read when the thread
				// runs, not when the method is called.
				Thread th = new Thread(delegate()
				{
					AppMain.PUB_oMainFrame.UpdateStatusLogin("Shutting down OmneVerse...", "", false, false);

					try {
						// Each plug-in is stopped and waited for before any engine is stopped,
						// with its own catch so that a failing plug-in does not block the engine
						// shutdown.
						if (oMktPlugIn != null)
						{
							oMktPlugIn.stop();
							oMktPlugIn.waitForStop();
						}
					}
					catch {}

					try {
						if (oHisPlugIn != null)
						{
							oHisPlugIn.stop();
							oHisPlugIn.waitForStop();
						}
					}
					catch {}

					// The repository, event and indicator engines are always stopped. The data
					// engines are stopped only when data is not denied, and the order engines only
					// when orders are not denied.
					StopConnection(ref oRepOStreamEngine, REPOSITORY);
					if( PRI_bDenyData == false )
					{
						StopConnection(ref oBrdOStreamEngine, BROADCAST);
						StopConnection(ref oHisOStreamEngine, HISTORY);
					}
					if( PRI_bDenyOrder == false )
					{
						StopConnection(ref oIntOStreamEngine, INTERACTIVE);
						StopConnection(ref oRMSOStreamEngine, RMS);
					}
					StopConnection(ref oEvtOStreamEngine, EVENTTRADE);
					StopConnection(ref oIndOStreamEngine, INDICATOR);

					LogIfEnabled((GetConnectionCount() - 1) + " Engines Down.");

					try
					{
						// The OMNEVerse is shut down last, after all its engines have stopped.
						oVerse.OMshutdown();
					}
					catch ( Exception eMsg )
							{
						LogIfEnabled("shutdown exception for " + oVerse + " " + eMsg);
							}

					LogIfEnabled("OmneVerse down.");
				});

                th.Start();
		}
			catch
			{}
		}

		/// <summary>
		/// Returns the engine's ToString text, or an empty string if that call throws, for example
		/// on a null engine.
		/// </summary>
		public String GetDeviceFromName(OmneStreamEngine oOse)
		{
			try
			{
				return oOse.ToString();
			}
			catch
			{
				return String.Empty;
			}		
		}

		/// <summary>
		/// Maps an engine name constant to its configured connect point. Any name that is not one
		/// of the seven constants gives an empty string.
		/// </summary>
		public String GetDeviceFromName(String sName)
		{
			try
			{
				switch (sName)
				{
					case INTERACTIVE:	{ return ConfiguationSettings.ORD.CONNECTPOINTORDERS; }
					case HISTORY:		{ return ConfiguationSettings.MKT.CONNECTPOINTHISTORY; }
					case EVENTTRADE:	{ return ConfiguationSettings.ORD.CONNECTPOINTEVT; }
					case REPOSITORY:	{ return ConfiguationSettings.MKT.CONNECTPOINTREP; }
					case BROADCAST:	{ return ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA; }
					case RMS:    		{ return ConfiguationSettings.ORD.CONNECTPOINTRMS; }
					case INDICATOR:	{ return ConfiguationSettings.MKT.CONNECTPOINTINDICATOR; }
					default:						{ return String.Empty; }
				}
			}
			catch
			{
				return String.Empty;
			}

		}

		/// <summary>
		/// Closes only the indicator engine. The field is cleared before the stop, so other code
		/// sees it as gone at once. Nothing is done when the OMNEVerse is already null.
		/// </summary>
		public void CloseConnectionSource2()
		{
			OmneStreamEngine oIndOStreamEngine;
			try
			{
				oIndOStreamEngine = PRI_oIndOStreamEngine;
		
				if ( PRI_oOVerse == null )
					return;
			 	
				PRI_oIndOStreamEngine = null;
		
				StopConnection(ref oIndOStreamEngine, INDICATOR);
			}
			catch
			{ }
		}

		public static void CloseLogFile()
		{			
		}

		/// <summary>
		/// The listener is detached before stop, so this engine no longer reports to it while
		/// stopping. Because oOse is passed by ref, the caller's variable is set to null on success
		/// and on failure.
		/// </summary>
		private void StopConnection(ref OmneStreamEngine oOse, String sName)
		{
			try
			{
				if (oOse != null)
				{
					oOse.setConnectionListener(null);

					AppMain.PUB_oMainFrame.UpdateStatusLogin ( "Stopping " + sName + " connection...", "", false, false );

					LogIfEnabled("stopping " + oOse);
					oOse.stop();
					LogIfEnabled("stopped " + oOse);

					oOse = null;
				}
			}
			catch ( Exception eMsg )
			{
				LogIfEnabled("stop exception for " + oOse + " " + eMsg);
				oOse = null;
			}
		}

		/// <summary>
		/// Maps the login context string to its connect point and logs the result of a watched
		/// request only when iType is 1. An unknown context leaves the name empty. With more than
		/// one response nothing is logged, because the else-if only covers a count of exactly 1.
		/// </summary>
		private void ReportLoginStatus(OMNM oMnm, int iType, WatchInfo oWatch, String sContext)
		{
			try
			{
				OMRequest oReq;
				OMResponse oResp;
				string sCxtName = string.Empty;

				switch ( sContext )
				{
					case "Login_Order":
						sCxtName = ConfiguationSettings.ORD.CONNECTPOINTORDERS;
						break;
					case "Login_History":
						sCxtName = ConfiguationSettings.MKT.CONNECTPOINTHISTORY;
						break;
					case "Login_EventTrade":
						sCxtName = ConfiguationSettings.ORD.CONNECTPOINTEVT;
						break;
					case "Login_Repository":
						sCxtName = ConfiguationSettings.MKT.CONNECTPOINTREP;
						break;
					case "Login_Price":
						sCxtName = ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA;
						break;
					case "Login_RMS":
						sCxtName = ConfiguationSettings.ORD.CONNECTPOINTRMS;
						break;
					case "Login_Indicator":
						sCxtName = ConfiguationSettings.MKT.CONNECTPOINTINDICATOR;
						break;
				}
				

				if ( iType == 1 )
				{
					oReq = oWatch.getRqObj();
					if ( oReq.OMgetRpCount() == 0 )
					{
						Log("no responses to login");
					}
					else if ( oReq.OMgetRpCount() <= 1 )
					{
						oResp = oReq.OMgetRp(0);
						if ( oResp.OMgetRpCode() != 0 )
						{
							Log("login error at " + sCxtName + ", " + oResp.OMgetRpCodeDesc());
						}
						else
						{
							Log("logged in at " + sCxtName );
						}
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Resets the environment right away, then posts CloseConnectionAndEnableLogin to the main
		/// frame's thread with the failing context and a fixed message.
		/// </summary>
		private void FailedLogin ( string sCxt )
		{
			try
			{
				AppMain.PUB_oOmneConn.ResetOMNEEnvironment ( true );

				AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string>(AppMain.PUB_oOmneConn.CloseConnectionAndEnableLogin), sCxt, "Login Failed.\nPlease contact Administrator ");
			}
			catch ( Exception eOma )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eOma );
			}
		}

		/// <summary>
		/// Callback for login requests, where oContext is expected to be the login context string.
		/// Replies are logged only when logging is enabled. After that, a null message or an exit
		/// in progress ends the call.
		/// </summary>
		public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
		{
			try
			{
				string sContext = oContext as String;
				String sReason;
				int iRstValue;
				OMRequest oRq;

                if (AppMain.PUB_bEnableLogging)
				{
					LogIfEnabled(oMnm);
					ReportLoginStatus(oMnm, iType, oWatch, sContext);
				}

				if ( oMnm == null || AppMain.PUB_bExitAppNoLoop )
					return;

				// doInitialCheck decides the outcome. A result of 0 takes the failure branch, -1
				// takes the success branch, and any other value is ignored.
				iRstValue = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oRq = oWatch.getRqObj(), out sReason);

				if ( iRstValue == 0 )
				{
					// A failed indicator login does not tear down the main session. Field 10999 of
					// the request's message is passed as the source to the source login form.
					if (sContext == "Login_Indicator")
					{
						AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string>(AppMain.PUB_oOmneConn.CloseConnectionAndEnableLoginSource), oRq.OMgetRqNM().OMgetDataString(10999, 0), "Login Failed.\nPlease contact Administrator ");
                        return;
					}

					
					if (IsDifferentUser() && IsOrder(sContext))
					{
						FailedLogin(sContext);
						return;
					}

					if (PRI_bClient)
					{
						if (IsClientCxt(sContext))
						{
							FailedLogin(sContext);
							return;
						}
					}

					// While a repository connect point is configured, only a failed repository
					// login ends the session. Failures in other contexts return here silently.
					// With no repository, any context that reaches this point fails the login.
					if (ConfiguationSettings.MKT.CONNECTPOINTREP != null)
					{
						if (sContext != "Login_Repository")
							return;
					}

					FailedLogin(sContext);
				}
				else if ( iRstValue == -1 )
				{
						AppMain.SetCulture_EnglishUS();
						LoginSuccess(sContext, oRq);
				}
			}
			catch ( Exception eMsg)
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
			}
		}
		/// <summary>
		/// Reads the license server address from the first line of omneconfig.lsa and puts it in
		/// the environment before an OMTbl is built. An empty address, or an exception while
		/// building the table, shows a message and returns 0. Otherwise 1 is returned and
		/// PRI_oOMTbl is set.
		/// </summary>
		public int SetLicense()
		{
		try
			{						
				string licenceServer;
				using (TextReader reader = new StreamReader(StringTable.OMNECONFIGPATH + "omneconfig.lsa"))
				{
					licenceServer = reader.ReadLine();
				}

				if (MainFrame.IsEmpty(licenceServer))
				{
					AppMain.pMessage("License Server Address is empty", MessageBoxIcon.Hand);
					return 0;
				}

				OMMisc.OMsetEnv("MML_LIC_SRVR_ADDR", licenceServer); 

				try
				{
					PRI_oOMTbl = new OMTbl();
				}
				catch ( Exception eMsg )
				{
					LogIfEnabled ( "License server: " + licenceServer );
					AppMain.PUB_oCommonFuns.addToLogSilent ( eMsg, false );

					AppMain.pMessage ( "License server could not be contacted", MessageBoxIcon.Hand );
					return 0;
				}

				return 1;
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				return 0;				
			}
		}

		/// <summary>
		/// Logs in with the alternate system and gateway. Returns false if that pair, or the
		/// market-data pair when both of its values are set, is not a row in the system table.
		/// </summary>
		public bool UseAlternatePath()
		{
			try
			{
				int iIndex;
				int iIndex2 = -1;

				if ( ( iIndex = ValidateSystem ( AppMain.PUB_sASystem, AppMain.PUB_sAGateway) ) == -1 )
					return false;

				if (AppMain.PUB_sASystem_Md != null && AppMain.PUB_sAGateway_Md != null)
				{
					if ((iIndex2 = ValidateSystem(AppMain.PUB_sASystem_Md, AppMain.PUB_sAGateway_Md)) == -1)
						return false;
				}

				GetRecentLogins(false);
				ActualOrders.PUB_oFetchAll = true;

				// iIndex2 stays -1 when no market-data pair was given. In that case the flags are
				// passed as false and the market-data user, password and index as null and -1.
				if (iIndex2 == -1)
				{
					SetARGS(iIndex, AppMain.PUB_sAUser, AppMain.EncryptDatatoMd5HashAndFormat(AppMain.PUB_sAPwd),
							AppMain.PUB_sAPwd, AppMain.PUB_bAgg, AppMain.PUB_bARemember,
							false, false, false, false, false, -1, null, null, null, false);
				}
				else
				{
					SetARGS(iIndex, AppMain.PUB_sAUser, AppMain.EncryptDatatoMd5HashAndFormat(AppMain.PUB_sAPwd),
						AppMain.PUB_sAPwd, AppMain.PUB_bAgg, AppMain.PUB_bARemember,
						AppMain.PUB_bADisable, true,
						AppMain.PUB_bAHost, AppMain.PUB_bAClient, AppMain.PUB_bADisable_Md, iIndex2,
						AppMain.PUB_sAUser_Md, AppMain.EncryptDatatoMd5HashAndFormat(AppMain.PUB_sAPwd_Md), AppMain.PUB_sAPwd_Md, false);
				}

				AppMain.PUB_oMainFrame.Select();
				AppMain.PUB_oMainFrame.Focus();
				Application.DoEvents();

				// DoLogin is posted rather than called, so it runs on the UI thread after this
				// method has returned true.
				AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(DoLogin));
				return true;
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				return false;
			}
		}

		/// <summary>
		/// Lists the system name of every row in table order, and repeats a name when a system has
		/// several gateway rows. The last row whose second column is "true" becomes the default,
		/// and the registry value "System" can override it.
		/// </summary>
		public int GetSystems(out List<string> oList, out String sDefault)
		{
			oList = new List<string>();
			sDefault = null;

			try
			{
				if (PRI_oSysList == null)
				{
					PRI_oSysList = new OMTbl();
					try
					{
						PRI_oSysList.OMloadTbl(StringTable.OMNECONFIGPATH + "omneconfig.tbl");
						ModifyTbl(PRI_oSysList);
					}
					catch
					{
						AppMain.pMessage("Invalid configuration file : omneconfig.tbl in the target location: " + StringTable.OMNECONFIGPATH, MessageBoxIcon.Hand);
						return 0;
					}

				}

				int iLength = PRI_oSysList.OMgetNumRows();
				String s1;
				for (int i = 0; i < iLength; i++)
				{
					s1 = PRI_oSysList.OMgetItem(i, 0);
					oList.Add(s1);

					if (PRI_oSysList.OMgetItem(i, 1).ToLower() == bool.TrueString.ToLower()) sDefault = s1;
				}

				sDefault = RegistryAccess.GetStringRegistryValue("System", sDefault);
				return 1;
			}
			catch ( Exception eMsg)
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				return 0;
			}
		}

		/// <summary>
		/// Loads the update copy of omneconfig.tbl once and keeps it in the static PRI_oUpdatedTbl.
		/// Later calls return true straight away. Returns false when updates are off, the file is
		/// missing or cannot be loaded, or it has no rows.
		/// </summary>
		private static bool ReadUpdatedTbl()
		{
			try
			{
				if (!PUB_bUpdatedTbl)
					return false;

				if (PRI_oUpdatedTbl != null)
					return true;


				OMTbl oTbl;
				String sPath;
				int iRows;
				int iLength;
				String sKey;
				SystemVals oSysVals;

				try
				{
                    sPath = StringTable.UPDATEPATH + @"\omneconfig.tbl";
					if (!File.Exists(sPath))
						return false;

					oTbl = new OMTbl();
					oTbl.OMloadTbl(sPath);
				}
				catch ( Exception eMsg )
				{
					AppMain.PUB_oCommonFuns.addToLogSilent ( eMsg, true );
					return false;
				}

				if((iRows = oTbl.OMgetNumRows()) == 0)
					return false;

				// Each entry is keyed by system name plus gateway joined as plain text, so system
				// "A" with gateway "BC" gives the same key as "AB" with "C".
				PRI_oUpdatedTbl = new KeyedCollectionEx<string, SystemVals>(delegate(SystemVals oData) { return oData.PUB_sKey; });
				for (int iRow = 0; iRow < iRows; iRow++)
				{
					// Rows without a gateway are skipped, and for a duplicated key only the first
					// row is kept. Undefined cells are stored as null so that each list index
					// matches its column.
					if (!oTbl.OMisDefined(iRow, GATEWAY))
						continue;

					sKey = oTbl.OMgetItem(iRow, 0) + oTbl.OMgetItem(iRow, GATEWAY);
					if (!PRI_oUpdatedTbl.TryGetValue(sKey, out oSysVals))
					{
						oSysVals = new SystemVals()
									{
										PUB_sKey = sKey
									};

						PRI_oUpdatedTbl.Add(oSysVals);

						iLength = oTbl.OMgetNumCols(iRow);
						for (int i = 0; i < iLength; i++)
						{
							if (oTbl.OMisDefined(iRow, i))
								oSysVals.PUB_oVals.Add(oTbl.OMgetItem(iRow, i));
							else
								oSysVals.PUB_oVals.Add(null);
						}
					}
				}

				return true;
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				PRI_oUpdatedTbl = null;
				return false;
			}
		}

		/// <summary>
		/// Merges the update table into oTbl in place. Rows whose system and gateway key matches
		/// have columns 2 and up made equal to the update: null deletes a cell, and other values
		/// add or replace it. Columns 0 and 1 are never changed.
		/// </summary>
		private static void ModifyTbl(OMTbl oTbl)
		{
			try
			{
				if (!ReadUpdatedTbl())
					return;

				if (PRI_oUpdatedTbl == null || PRI_oUpdatedTbl.Count == 0)
					return;

				int iRows;
				string sKey;
				SystemVals oSysVals;
				Dictionary<string, string> oModifiedKeys = new Dictionary<string, string>();
				int iLastRowWalker;

				iRows = oTbl.OMgetNumRows();
				// Example: with 3 rows the walker starts at 2. An update key missing from oTbl is
				// then written to row 3, the next one to row 4, and so on.
				iLastRowWalker = iRows - 1;

				for (int iRow = 0; iRow < iRows; iRow++)
				{
					if (oTbl.OMisDefined(iRow, GATEWAY))
					{
						sKey = oTbl.OMgetItem(iRow, 0) + oTbl.OMgetItem(iRow, GATEWAY);

						if (PRI_oUpdatedTbl.TryGetValue(sKey, out oSysVals))
						{
							oModifiedKeys[sKey] = null;
							for (int i = 2; i < oSysVals.PUB_oVals.Count; i++)
							{
								if (oSysVals.PUB_oVals[i] == null)
								{
									if (oTbl.OMisDefined(iRow, i))
										oTbl.OMdeleteItem(iRow, i);
								}
								else if (!oTbl.OMisDefined(iRow, i))
									oTbl.OMupdateItem(iRow, i, oSysVals.PUB_oVals[i]);
								//something is already defined
								else if (oTbl.OMgetItem(iRow, i) != oSysVals.PUB_oVals[i])
								{
									oTbl.OMupdateItem(iRow, i, oSysVals.PUB_oVals[i]);
								}
							}
						}
					}
				}

				// Appended rows always get "false" in column 1, so an update can never make itself
				// the default system. Null cells are left undefined.
				for (int i = 0; i < PRI_oUpdatedTbl.Count; i++)
				{
					oSysVals = PRI_oUpdatedTbl[i];
					if (!oModifiedKeys.ContainsKey(oSysVals.PUB_sKey))
					{
						iLastRowWalker++;
						for (int iIndex = 0; iIndex < oSysVals.PUB_oVals.Count; iIndex++)
						{
							if (iIndex == 1)
								oTbl.OMupdateItem(iLastRowWalker, iIndex, "false");
							else if (oSysVals.PUB_oVals[iIndex] != null)
								oTbl.OMupdateItem(iLastRowWalker, iIndex, oSysVals.PUB_oVals[iIndex]);
						}
					}
				}
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
			}
		}
		/// <summary>
		/// Groups the table rows by system name. Each LoginSystem keeps three parallel lists, one
		/// entry per row: the gateway name ("default" when none is given), the row index, and
		/// whether column 18 is defined.
		/// </summary>
		public int GetSystems(out KeyedCollectionEx<String, LoginSystem> oSystems, out String sDef_System, out String sDef_Gateway, out bool? bDef_Agg, out String sDef_OrdSystem, out String sDef_OrdGateway)
		{
			oSystems = new KeyedCollectionEx<String, LoginSystem>(delegate(LoginSystem oData) { return oData.PUB_sSystem; });
			sDef_System = null;
			sDef_Gateway = null;
			bDef_Agg = null;
			sDef_OrdSystem = null;
			sDef_OrdGateway = null;

			try
			{

				// The Updater defaults are cleared first, so a table without a "true" row leaves
				// them null.
				Updater.PUB_sDefSystem = null;
				Updater.PUB_sDefGateway = null;

				if (PRI_oSysList == null)
				{
					PRI_oSysList = new OMTbl();
					try
					{
						PRI_oSysList.OMloadTbl(StringTable.OMNECONFIGPATH + "omneconfig.tbl");
						ModifyTbl(PRI_oSysList);
					}
					catch
					{
						AppMain.pMessage("Invalid configuration file : omneconfig.tbl in the target location: " + StringTable.OMNECONFIGPATH, MessageBoxIcon.Hand);
						return 0;
					}
				}

				int iLength = PRI_oSysList.OMgetNumRows();
				String s1, s2, s3;
				LoginSystem oSystem;
				for (int i = 0; i < iLength; i++)
				{
					s1 = PRI_oSysList.OMgetItem(i, 0);
					if (oSystems.Contains(s1))
					{
						oSystem = oSystems[s1];
					}
					else
					{
						oSystem = new LoginSystem();
						oSystem.PUB_sSystem = s1;

						oSystems.Add(oSystem);
					}

					if ( PRI_oSysList.OMgetItem(i,1).ToLower().Equals("true") )
					{
						sDef_System = s1;
						sDef_OrdSystem = s1;

						Updater.PUB_sDefSystem = s1;

						if( PRI_oSysList.OMisDefined(i, GATEWAY) )
							Updater.PUB_sDefGateway = PRI_oSysList.OMgetItem(i, GATEWAY);
					}

					// Only the first row of a system that is marked as default gateway and has a
					// gateway is used. Later marked rows for the same system are ignored.
					if( PRI_oSysList.OMisDefined(i, DEFAULT_GATEWAY) && PRI_oSysList.OMgetItem(i, DEFAULT_GATEWAY).ToLower() == "true" &&
						PRI_oSysList.OMisDefined( i, GATEWAY ) && oSystem.PUB_sDefaultGwy == null )
					{
						oSystem.PUB_sDefaultGwy = PRI_oSysList.OMgetItem(i, GATEWAY);
					}
					if ( PRI_oSysList.OMisDefined ( i, GATEWAY ) )
					{
						s2 = PRI_oSysList.OMgetItem(i, GATEWAY);
						oSystem.PUB_oGateways.Add ( s2 );
						oSystem.PUB_oGatewayIndex.Add ( i );
					}
					else
					{
						oSystem.PUB_oGateways.Add ( "default" );
						oSystem.PUB_oGatewayIndex.Add ( i );
					}

					if( PRI_oSysList.OMisDefined ( i, 18 ) )
						oSystem.PUB_bAggSupported.Add ( true );
					else
						oSystem.PUB_bAggSupported.Add ( false );
				}

				sDef_System = RegistryAccess.GetStringRegistryValue("System", sDef_System);
				sDef_OrdSystem = RegistryAccess.GetStringRegistryValue("OrderSystem", sDef_OrdSystem);


				// Example: the table default is "A" but the registry says "B". The gateway is then
				// dropped before the registry lookup, so only a saved "Gateway" value can fill it
				// in.
				if( sDef_System != Updater.PUB_sDefSystem )
					sDef_Gateway = null;
				sDef_Gateway = RegistryAccess.GetStringRegistryValue("Gateway", sDef_Gateway);
				sDef_OrdGateway = RegistryAccess.GetStringRegistryValue("OrderGateway", sDef_OrdGateway);

				s3 = RegistryAccess.GetStringRegistryValue("Aggregated", "false");

				// When no order system is saved or defaulted, the order login uses the data system
				// and gateway.
				if ( string.IsNullOrEmpty ( sDef_OrdSystem ) )
				{
					sDef_OrdSystem = sDef_System;
					sDef_OrdGateway = sDef_Gateway;
				}

				if (string.Compare(s3, bool.TrueString, true) == 0)
					bDef_Agg = true;

				return 1;
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				return 0;
			}
		}

		/// <summary>
		/// Fills a Hashtable with each distinct system name as a key with a null value. Unlike the
		/// other overloads, a load failure returns 0 without a message.
		/// </summary>
		public int GetSystems(out Hashtable oSystems)
		{
			oSystems = new Hashtable ();

			try
			{
				if (PRI_oSysList == null)
				{
					PRI_oSysList = new OMTbl();
					try
					{
						PRI_oSysList.OMloadTbl(StringTable.OMNECONFIGPATH + "omneconfig.tbl");
						ModifyTbl(PRI_oSysList);
					}
					catch
					{
						return 0;
					}
				}

				int iLength = PRI_oSysList.OMgetNumRows();
				for (int i = 0; i < iLength; i++)
				{
					oSystems[PRI_oSysList.OMgetItem(i, 0)] = null;
				}

				return 1;
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				return 0;
			}
		}

		/// <summary>
		/// Returns the index of the first row whose system and gateway both match exactly. Rows
		/// without a gateway never match. Returns -1 when no row matches or when the table cannot
		/// be loaded.
		/// </summary>
		public int ValidateSystem(String sSystem, String sGateway)
		{
			try
			{
				if (PRI_oSysList == null)
				{
					try
					{
						PRI_oSysList = new OMTbl();
						PRI_oSysList.OMloadTbl(StringTable.OMNECONFIGPATH + "omneconfig.tbl");
						ModifyTbl(PRI_oSysList);
					}
					catch
					{
						return -1;
					}
				}

				int iLength = PRI_oSysList.OMgetNumRows();
				for (int i = 0; i < iLength; i++)
				{
					if (PRI_oSysList.OMgetItem(i, 0) == sSystem && PRI_oSysList.OMisDefined(i, GATEWAY) && PRI_oSysList.OMgetItem(i, GATEWAY) == sGateway)
						return i;
				}

				return -1;
			}
			catch ( Exception eMsg )
			{
				AppMain.PUB_oCommonFuns.addToLog ( eMsg );
				return -1;
			}
		}
    }
}
