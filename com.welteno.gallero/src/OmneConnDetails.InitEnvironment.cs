/*
 * Brings up the client's network connections in a fixed order. It configures and opens the admin
 * client on OMNEVerseGenerator, creates the shared OMNEVerse in PRI_oOVerse, resets the
 * per-connection login flags and reads the request table on the calling thread. Only then does it
 * start one thread per stream connection, chosen by the configured connect points and the deny
 * flags. Each Run method builds an OmneStreamEngine over the shared OMNEVerse, attaches a listener
 * and heartbeat, registers a login watch and starts the engine. When orders or data are denied,
 * the unused engine fields are pointed at the one engine that was started.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using com.prideren.omne.ose;
using com.prideren.omne.om;
using com.prideren.omne.omnechannel;


namespace com.welteno.gallero
{
	public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
	{
		#region PUBLIC METHODS

		/// <summary>
		/// Only OMException is caught here; any other exception from setup propagates to the
		/// caller. The connection threads are started but not joined, so this method returns while
		/// the connections are still coming up.
		/// </summary>
		public void InitOmneEnvironment()
		{
			try
			{
				ResetClosure();

				UpdateSplashStatus("Starting ADMIN Connection..", "", true);
				//get first info and tell OMNEchannel who we are and which admin server to connect for our permissions.
				OMNEVerseGenerator.setAdminClnt(ConfiguationSettings.MKT.ADMIN_CLIENT);
				// The admin client is set before it is opened, and encryption is applied to the
				// already opened client only when the market settings ask for SSL.
				OMNEVerseGenerator.openAdminClnt(true);

				// Turn on encryption of login traffic if necessary.
				if (ConfiguationSettings.MKT.IS_SSL)
				{
					OMNEVerseGenerator.encryptAdminClnt(true);
				}

				OMNEVerseGenerator.openConnectors(false);
				OMNEVerseGenerator.setAdminCertName(ConfiguationSettings.MKT.CERT_NAME);

				UpdateSplashStatus("ADMIN connection started...", "", false);

				// set the directory server address.
				// ip port enabled ip address format.
				OMNEVerseGenerator.setDmnSrvrAddr(ConfiguationSettings.MKT.MML_DMN_SRVR_ADDR);

				// set the local broker address to allow an unknown user to see what options he has.
				// ip port enabled ip address format.
				OMNEVerseGenerator.setLocBrokAddr(ConfiguationSettings.MKT.MML_LOC_BROK_ADDR);

				// Set log type
				OMNEVerseGenerator.setLogType(ConfiguationSettings.MKT.MML_LOG_TYPE);

				// Set logger address.
				OMNEVerseGenerator.setLoggerAddr(ConfiguationSettings.MKT.MML_LOGGER_ADDR);

				UpdateSplashStatus("Starting Performance Counters...", "", false);
				//Init the FIRST performance counters. This way we can timeframe login.
				OmneConnDetails.Counters.InitCounters();

				// oTime and oSpan are assigned and read only inside the logging branches, so they
				// are never read unassigned.
				DateTime oTime;
				TimeSpan oSpan;
				if (AppMain.PUB_bEnableLogging)
				{
					oTime = DateTime.Now;
					// PRI_oStartTime still holds the earlier start point here, so this span covers
					// all of pre-init. A span of 2 s 345 ms logs "Pre-init completed in 2.345
					// seconds."
					oSpan = oTime.Subtract(PRI_oStartTime);
					Log("Pre-init completed in " + oSpan.Seconds + "." + oSpan.Milliseconds +
					" seconds.");
				}

				UpdateSplashStatus("Creating Connection..." + Environment.NewLine, "0. ", false);
				// Resetting the clock here makes the next logged span cover only the OMNEVerse
				// creation.
				PRI_oStartTime = DateTime.Now;

				if (AppMain.PUB_bEnableLogging)
				{
					Log("Starting connect clock at: " + PRI_oStartTime.ToString("ddd, MMM dd, yyyy hh:mm:ss.fff tt"));
				}

				//create OMNEVerse with admin socket set.
				PRI_oOVerse = OMNEVerseGenerator.create(ConfiguationSettings.ADMIN_SOCKET);

				if (AppMain.PUB_bEnableLogging)
				{
					oTime = DateTime.Now;
					oSpan = oTime.Subtract(PRI_oStartTime);
					Log("OmneVerse up in " + oSpan.Seconds + "." + oSpan.Milliseconds +
					" seconds.");
					// OMNEVerse logging is switched on only when application logging is enabled.
					PRI_oOVerse.OMenableLogging();
					PRI_oOVerse.OMpageLoggingEnabled();
				}

				UpdateSplashStatus("Connection created" + Environment.NewLine, "*** 0. ", false);
				LogIfEnabled(GetChannelInfo(true, true, true, null, true, null, true, null, true, "detail").ToString());

				// Null marks a connection as not started yet. Each Run method sets its own flag to
				// false before starting its engine. RunEVT never sets PRI_bLoginEVT, so it stays
				// null after this reset.
				PRI_bLoginREP = null;
				PRI_bLoginINT = null;
				PRI_bLoginBRD = null;
				PRI_bLoginEVT = null;
				PRI_bLoginRMS = null;
				PRI_bLoginHIS = null;
				PRI_bRMSReCxt = false;
				PRI_bYellowLED = false;
				PRI_iBuffered = 0;

				//Read In RQ
				AppMain.PUB_bLoginButtonPressed = true;
				// ReadRQ runs synchronously before any connection thread starts, so the request
				// ids it assigns exist before any engine starts.
				ReadRQ();

				// The repository connect point is read from the market settings, and the
				// event-trade connect point from the order settings. Each thread starts only when
				// its connect point is configured.
				if (ConfiguationSettings.MKT.CONNECTPOINTREP != null)
				{
					Thread oRepository = new Thread(new ThreadStart(RunREP));
					oRepository.Start();
				}

				if (ConfiguationSettings.ORD.CONNECTPOINTEVT != null)
				{
					Thread oEventTrade = new Thread(new ThreadStart(RunEVT));
					oEventTrade.Start();
				}

				// Order and risk connections start together unless orders are denied. Price and
				// history below likewise start together unless data is denied.
				if (!PRI_bDenyOrder)
				{
					//Order
					Thread oInteractive = new Thread(new ThreadStart(RunINT));
					oInteractive.Start();

					//Risk
					Thread oRms = new Thread(new ThreadStart(RunRMS));
					oRms.Start();
				}

				if (!PRI_bDenyData)
				{
					//Price
					Thread oBroadCast = new Thread(new ThreadStart(RunBRD));
					oBroadCast.Start();
					
					//History
					Thread oHistory = new Thread(new ThreadStart(RunHistory));
					oHistory.Start();
				}
			}
			catch (OMException e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				LogIfEnabled("Creation Error: " + e);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		/// <summary>
		/// Starts the indicator connection apart from the main startup and passes oData through to
		/// RunIND. PRI_bLoginIND is cleared even when no indicator connect point is configured. The
		/// catch covers only the thread start; failures inside RunIND are handled there.
		/// </summary>
		public void InitOmneEnvironmentSource(object oData)
		{
			try
			{
                PRI_bLoginIND = false;

                if (ConfiguationSettings.MKT.CONNECTPOINTINDICATOR != null)
                {
                    //Indicator
                    Thread oIndicator = new Thread(new ParameterizedThreadStart(RunIND));
                    oIndicator.Start(oData);
                }
			}
			catch (OMException e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
			}
		}
		#endregion PUBLIC METHODS


		#region PRIVATE METHODS

		private static void UpdateStatus(ConnectionType oType, ConnectionState oState)
		{
		}

		//Order
		private void RunINT()
		{
			// Order connection. It uses the order environment when PRI_bDiffSystem is set and the
			// market environment otherwise. The proxy constructor, which also takes the
			// certificate file and name, is used only when PRI_sProxy is not empty. Any exception
			// logs, shows "Connection Failed." and exits the application.
			try
			{
				UpdateLoginStatus2();
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting Order connection...", "3. ", false);

				UpdateStatus(ConnectionType.Order, ConnectionState.Starting);

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oIntOStreamEngine = new OmneStreamEngine(PRI_oOVerse, INTERACTIVE, ConfiguationSettings.ORD.IS_SSL, StringTable.CERT_FILE_NAME, ConfiguationSettings.ORD.CERT_NAME, PRI_sProxy,
						ConfiguationSettings.ORD.CONNECTPOINTORDERS, PRI_bDiffSystem ? ENV_ORD : ENV_MKT, 1, true);
				}
				else
				{
					PRI_oIntOStreamEngine = new OmneStreamEngine(PRI_oOVerse, INTERACTIVE, ConfiguationSettings.ORD.IS_SSL,
						ConfiguationSettings.ORD.CONNECTPOINTORDERS, PRI_bDiffSystem ? ENV_ORD : ENV_MKT, 1, true);
				}

				LogIfEnabled("Created " + PRI_oIntOStreamEngine);

				PRI_oIntOStreamEngine.getOmneChannel().setRecoveryTrace(3, 3600);

				PRI_bLoginINT = false;
				PRI_oIntOStreamEngine.setConnectionListener(AppMain.PUB_oListenerINT);
				PRI_oIntOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatINT, 50000);
				// A zero result from AddLoginWatch is only logged. The engine is still started.
				if (AddLoginWatch("Login_Order") == 0)
				{
					LogIfEnabled("Login_Order failed");
				}

				if (PRI_oIntOStreamEngine != null)
				{
					PRI_oIntOStreamEngine.start();
					LogIfEnabled("*** 3. Started " + PRI_oIntOStreamEngine + Environment.NewLine);
					UpdateStatus(ConnectionType.Order, ConnectionState.Started);
					UpdateLoginStatus2();
				}
				com.prideren.omne.om.OMMisc.OMappendVersion("GalleRoPro", "17.109.0.0");

				// With data denied, no price or history engine is built, so those fields share the
				// order engine.
				if (PRI_bDenyData)
				{
					PRI_oBrdOStreamEngine = PRI_oIntOStreamEngine;
					PRI_oHisOStreamEngine = PRI_oIntOStreamEngine;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		/// <summary>
		/// History connection. It shares the order connection's heartbeat handler,
		/// AppMain.PUB_oHbeatINT, rather than having one of its own.
		/// </summary>
		private void RunHistory()
		{
			try
			{
				UpdateLoginStatus2();
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting History connection...", "4. ", false);

				string sConnect = ConfiguationSettings.MKT.CONNECTPOINTHISTORY;
				bool bIS_SSL = ConfiguationSettings.MKT.IS_SSL;
				bool bIS_Cxt = bIS_SSL;

				if (PRI_bClient)
				{
					sConnect = "127.0.0.1:3012";
					bIS_SSL = false;
					bIS_Cxt = true;
				}

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oHisOStreamEngine = new OmneStreamEngine(PRI_oOVerse, HISTORY, bIS_SSL, StringTable.CERT_FILE_NAME, ConfiguationSettings.MKT.CERT_NAME, PRI_sProxy,
						sConnect, ENV_MKT, bIS_Cxt ? 2 : 1, true);
				}
				else
				{
					PRI_oHisOStreamEngine = new OmneStreamEngine(PRI_oOVerse, HISTORY, bIS_SSL,
						sConnect, ENV_MKT, bIS_Cxt ? 2 : 1, true);
				}

				LogIfEnabled("Created " + PRI_oHisOStreamEngine);

				PRI_oHisOStreamEngine.getOmneChannel().setRecoveryTrace(3, 3600);

				PRI_bLoginHIS = false;
				PRI_oHisOStreamEngine.setConnectionListener(AppMain.PUB_oListenerHIS);
				PRI_oHisOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatINT, 120000);
				// As with the order connection, a failed login watch is only logged and startup
				// continues.
				if (AddLoginWatch("Login_History") == 0)
				{
					LogIfEnabled("Login_History failed");
				}

				if (PRI_oHisOStreamEngine != null)
				{
					PRI_oHisOStreamEngine.start();
					LogIfEnabled("*** 4. Started " + PRI_oHisOStreamEngine + Environment.NewLine);
					UpdateLoginStatus2();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		//Broadcast
		private void RunBRD()
		{
			// Price connection. It uses the same address and SSL rules as history, but with
			// loopback port 3010 in client mode, and has its own listener and heartbeat handler.
			try
			{
				UpdateLoginStatus2();
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting Price connection...", "6. ", false);

				string sConnect = ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA;
				bool bIS_SSL = ConfiguationSettings.MKT.IS_SSL;
				bool bIS_Cxt = bIS_SSL;

				// In client mode SSL is forced off while the engine argument stays at 2, whatever
				// the market SSL setting.
				if (PRI_bClient)
				{
					sConnect = "127.0.0.1:3010";
					bIS_SSL = false;
					bIS_Cxt = true;
				}

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oBrdOStreamEngine = new OmneStreamEngine(PRI_oOVerse, BROADCAST, bIS_SSL, StringTable.CERT_FILE_NAME, ConfiguationSettings.MKT.CERT_NAME, PRI_sProxy,
						sConnect, ENV_MKT, bIS_Cxt ? 2 : 1, true);
				}
				else
				{
					PRI_oBrdOStreamEngine = new OmneStreamEngine(PRI_oOVerse, BROADCAST, bIS_SSL,
						sConnect, ENV_MKT, bIS_Cxt ? 2 : 1, true);
				}

				LogIfEnabled("Created " + PRI_oBrdOStreamEngine);

				PRI_oBrdOStreamEngine.getOmneChannel().setRecoveryTrace(3, 3600);

				PRI_bLoginBRD = false;
				PRI_oBrdOStreamEngine.setConnectionListener(AppMain.PUB_oListenerBRD);
				PRI_oBrdOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatBRD, 50000);
				if (AddLoginWatch("Login_Price") == 0)
				{
					LogIfEnabled("Login_Price failed");
				}

				if (PRI_oBrdOStreamEngine != null)
				{
					PRI_oBrdOStreamEngine.start();
					LogIfEnabled("*** 6. Started " + PRI_oBrdOStreamEngine + Environment.NewLine);
					UpdateLoginStatus2();
				}

				// With orders denied, RunINT and RunRMS never run, so the order and risk fields
				// share this price engine.
				if (PRI_bDenyOrder)
				{
					PRI_oIntOStreamEngine = PRI_oBrdOStreamEngine;
					PRI_oRMSOStreamEngine = PRI_oBrdOStreamEngine;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		//EventTrade
		private void RunEVT()
		{
			// Event-trade connection. SSL is always passed as true here regardless of settings.
			// Unlike the other connections, no recovery trace is set, no login flag is cleared,
			// and the AddLoginWatch result is ignored.
			try
			{
				SplashScreen.SetStatus("Starting EventTrade connection...");
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting EventTrade connection...", "", false);

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oEvtOStreamEngine = new OmneStreamEngine(PRI_oOVerse, EVENTTRADE, true, StringTable.CERT_FILE_NAME, ConfiguationSettings.ORD.CERT_NAME, PRI_sProxy,
						ConfiguationSettings.ORD.CONNECTPOINTEVT, PRI_bDiffSystem ? ENV_ORD : ENV_MKT, 1, true);
				}
				else
				{
					PRI_oEvtOStreamEngine = new OmneStreamEngine(PRI_oOVerse, EVENTTRADE, true,
						ConfiguationSettings.ORD.CONNECTPOINTEVT, PRI_bDiffSystem ? ENV_ORD : ENV_MKT, 1, true);
				}

				LogIfEnabled("created " + PRI_oEvtOStreamEngine);

				PRI_oEvtOStreamEngine.setConnectionListener(AppMain.PUB_oListenerEVT);
				PRI_oEvtOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatEVT, 120000);
				AddLoginWatch("Login_EventTrade");

				if (PRI_oEvtOStreamEngine != null)
				{
					PRI_oEvtOStreamEngine.start();
					LogIfEnabled("started " + PRI_oEvtOStreamEngine);
					SplashScreen.SetStatus("EventTrade connection started...");
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		//Repository
		private void RunREP()
		{
			// Repository connection. The market SSL flag decides both the SSL argument and the
			// 2-or-1 argument, so an SSL connection always gets 2.
			try
			{
				UpdateLoginStatus2();
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting Repository connection...", "2. ", false);

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oRepOStreamEngine = new OmneStreamEngine(PRI_oOVerse, REPOSITORY, ConfiguationSettings.MKT.IS_SSL, StringTable.CERT_FILE_NAME, ConfiguationSettings.MKT.CERT_NAME, PRI_sProxy
						, ConfiguationSettings.MKT.CONNECTPOINTREP, ENV_MKT, (ConfiguationSettings.MKT.IS_SSL ? 2 : 1), true);
				}
				else
				{
					PRI_oRepOStreamEngine = new OmneStreamEngine(PRI_oOVerse, REPOSITORY, ConfiguationSettings.MKT.IS_SSL
						, ConfiguationSettings.MKT.CONNECTPOINTREP, ENV_MKT, (ConfiguationSettings.MKT.IS_SSL ? 2 : 1), true);
				}

				LogIfEnabled("Created " + PRI_oRepOStreamEngine);

				PRI_oRepOStreamEngine.getOmneChannel().setRecoveryTrace(3, 3600);

				PRI_bLoginREP = false;
				PRI_oRepOStreamEngine.setConnectionListener(AppMain.PUB_oListenerREP);
				// The heartbeat value here is much smaller than the other connections' values.
				PRI_oRepOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatREP, 1000);
				if (AddLoginWatch("Login_Repository") == 0)
				{
					LogIfEnabled("Login_Repository failed");
				}

				if (PRI_oRepOStreamEngine != null)
				{
					PRI_oRepOStreamEngine.start();
					LogIfEnabled("*** 2. Started " + PRI_oRepOStreamEngine + Environment.NewLine);
					UpdateLoginStatus2();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		//Indicator
		private void RunIND(object oData)
		{
			// Indicator connection, run on its own thread from InitOmneEnvironmentSource. On
			// failure it logs and calls CloseConnectionAndEnableLoginSource instead of exiting the
			// application.
			try
			{
				LoginDetails oLogin = oData as LoginDetails;
				// Anything other than a LoginDetails, including null, makes the thread end without
				// connecting or reporting.
				if (oLogin == null) return;

				SplashScreen.SetStatus("Starting Indicator connection...");
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting Indicator connection...", "", false);

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oIndOStreamEngine = new OmneStreamEngine(PRI_oOVerse, INDICATOR, true, StringTable.CERT_FILE_NAME, ConfiguationSettings.MKT.CERT_NAME, PRI_sProxy,
						ConfiguationSettings.MKT.CONNECTPOINTINDICATOR, ENV_MKT, 2, true);
				}
				else
				{
					// The non-proxy branch still calls the long constructor, passing null for the
					// certificate file and the proxy. SSL and the argument 2 are fixed for this
					// connection.
					PRI_oIndOStreamEngine = new OmneStreamEngine(PRI_oOVerse, INDICATOR, true, null, ConfiguationSettings.MKT.CERT_NAME, null,
						ConfiguationSettings.MKT.CONNECTPOINTINDICATOR, ENV_MKT, 2, true);
				}

				LogIfEnabled("created " + PRI_oIndOStreamEngine);

				// A new listener and heartbeat handler are created on every call and replace those
				// stored in AppMain, so earlier instances are no longer referenced there.
				AppMain.PUB_oListenerIND = new ConnectionListener(6);
				PRI_oIndOStreamEngine.setConnectionListener(AppMain.PUB_oListenerIND);
				AppMain.PUB_oHbeatIND = new HeartBeatHandler();
				PRI_oIndOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatIND, 120000);

				// The login details are handed to SourceHandler before the login watch is
				// registered with the same details.
				SourceHandler.SetLoginDetails(oLogin);
				AddLoginWatch("Login_Indicator", oLogin);

				// Unlike the other Run methods, the engine is started without a null check.
				PRI_oIndOStreamEngine.start();
				LogIfEnabled("started " + PRI_oIndOStreamEngine);
				SplashScreen.SetStatus("Indicator connection started...");
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				CloseConnectionAndEnableLoginSource(null, "Connection Failed. ");
			}
		}

		//RMS
		private void RunRMS()
		{
			try
			{
				UpdateLoginStatus2();
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Starting RMS connection...", "5. ", false);

				if (!MainFrame.IsEmpty(PRI_sProxy))
				{
					PRI_oRMSOStreamEngine = new OmneStreamEngine(PRI_oOVerse, RMS, ConfiguationSettings.ORD.IS_SSL, StringTable.CERT_FILE_NAME, ConfiguationSettings.ORD.CERT_NAME, PRI_sProxy,
						ConfiguationSettings.ORD.CONNECTPOINTRMS, PRI_bDiffSystem ? ENV_ORD : ENV_MKT, 1, true);
				}
				else
				{
					PRI_oRMSOStreamEngine = new OmneStreamEngine(PRI_oOVerse, RMS, ConfiguationSettings.ORD.IS_SSL,
						ConfiguationSettings.ORD.CONNECTPOINTRMS, PRI_bDiffSystem ? ENV_ORD : ENV_MKT, 1, true);
				}

				LogIfEnabled("Created " + PRI_oRMSOStreamEngine);

				PRI_oRMSOStreamEngine.getOmneChannel().setRecoveryTrace(3, 3600);

				PRI_bLoginRMS = false;

				PRI_oRMSOStreamEngine.setConnectionListener(AppMain.PUB_oListenerRMS);
				PRI_oRMSOStreamEngine.enableHeartbeat(AppMain.PUB_oHbeatRMS, 120000);
				if (AddLoginWatch("Login_RMS") == 0)
				{
					LogIfEnabled("Login_RMS failed");
				}

				if (PRI_oRMSOStreamEngine != null)
				{
					PRI_oRMSOStreamEngine.start();
					LogIfEnabled("*** 5. Started " + PRI_oRMSOStreamEngine + Environment.NewLine);
					UpdateLoginStatus2();
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}

		//ReadRequestTabel
		private void ReadRQ()
		{
			// Reads the request table that later connections rely on.
			try
			{
				//Read in the request that we are submitting.
				//During this process all our request ids are assigned.

				SplashScreen.SetStatus("Reading Request Table...");
				AppMain.PUB_oMainFrame.UpdateStatusLogin("Reading Request Table...", "1. ", false);

				// Any result other than 1 calls ApplicationExitNoOSE with false, while the catch
				// below passes true.
				if (AppMain.PUB_oOmneConn.GetRequestsFromTbl() != 1)
					MainFrame.ApplicationExitNoOSE(false);

				UpdateSplashStatus("Loaded all requests" + Environment.NewLine, "*** 1. ", false);
				// The "Login_ReadTbl" count is recorded only after the table has loaded and the
				// splash status has been updated.
				SetCount("Login_ReadTbl");
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
				AppMain.pMessage("Connection Failed. ", MessageBoxIcon.Error);
				MainFrame.ApplicationExitNoOSE(true);
			}
		}
		#endregion PRIVATE METHODS
	}
}
