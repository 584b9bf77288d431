using System;
using System.Windows.Forms;
using System.Security;
using System.Resources;

using com.prideren;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.welteno.plugin;


using System.Collections.Generic;

namespace com.welteno.gallero
{
	public partial class OmneConnDetails:Phoenix, WatchCb, RqCb, IUpdateSettings	
	{		
	
		#region Other Classes

		public static partial class Counters
		{
			private static int PRI_iCPUCount = Environment.ProcessorCount;

			private static double PRI_dCurCPUUsage = -1;
			private static double PRI_dCurProcUsage = -1;

			private static double PRI_dCurMemUsage = -1;

			/*
			 * Format: CPU <totalUsage> Welteno Trader Pro <total proc usage> Memory <total mem>
			 */
			public static string GetFormattedUsage()
			{
				try
				{
					SetUsage();
					string sVals = string.Empty;
					if (PRI_bCPUCounter)
					{
						sVals = "CPU " + PRI_dCurCPUUsage.ToString("0.#") + "% ";
					}
					if (PRI_bCPUCounter)
					{
						sVals += "Welteno Trader Pro" + PRI_dCurProcUsage.ToString(" 0.#") + "%";
					}
					if (PRI_bMemCounter)
					{
						sVals += ", Memory" + PRI_dCurMemUsage.ToString(" 0.#") + " MB";
					}
					return sVals;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return string.Empty;
				}
			}
		}

		/*
		 * This class manages the plugin sessions
		 */
		public class LoginHandler: PluginLoginCb, PluginDisconnectCb
		{
			private static Dictionary<string, Data> PRI_oSess = new Dictionary<string, Data>();

			public static int SessionCount
			{
				get { return PRI_oSess.Count; }
			}

			class Data
			{
				public Data(string sApp, string sVer, string sLib, string sLibVer) 
				{
					this.sApp = sApp;
					this.sVer = sVer;
					this.sLib = sLib;			// lib is nice to have
					this.sLibVer = sLibVer;		// lib ver is nice to have
				}
				public string sApp;
				public string sVer;
				public string sLib;
				public string sLibVer;
			}
			
			/*
			 * An external plugin making a connection
			 */
			public int handleLogin(string sDevice, OMNM oMnm, object oCtx)
			{
				/*
				 * Login failure codes:
				 *
				 * 0 Pass
				 * 1 System Error
				 * 6 Generic Application error (bad input, missing fields)
				 * 13 Bad User/Password
				 */
				try
				{
					lock (PRI_oSess)
					{
						//Validate that the input is proper
						if (null == oMnm)
						{
							LogIfEnabled("Plugin connect bad input - Msg is empty[" + sDevice + "]");
							return 6;
						}

						//Put temp variables for logging
						string sApp = oMnm.OMgetDataString(30002, 0);
						string sVer = oMnm.OMgetDataString(31804, 0);
						string sName = sApp + "/" + sVer + "/" + sDevice;

						//Validate that the request contains the right fields
						if (string.IsNullOrEmpty(sDevice))
						{
							LogIfEnabled("Plugin connect bad input - device is empty [" + sName + "]");
							return 6;
						}

						if (0 == oMnm.OMgetFieldCount(30002) || 0 == oMnm.OMgetFieldCount(31804) || 0 == oMnm.OMgetFieldCount(44108)
							|| 0 == oMnm.OMgetFieldCount(31003) || 0 == oMnm.OMgetFieldCount(30004))
						{
							LogIfEnabled("Plugin connect bad input [" + sName + "]");
							return 6;
						}

						//Perfrom validations to make sure this user is from the correct host/Mac combo
						string sError;
						if (!ValidateLogin(oMnm, out sError))
						{
							LogIfEnabled("Plugin connect rejected [" + sName + "] - " + sError);
							return 13;
						}

						//Put in session list
						try
						{
							PRI_oSess[sDevice] = new Data(sApp, sVer, oMnm.OMgetDataString(30007, 0), oMnm.OMgetDataString(31805, 0));
						}
						catch (Exception oEx)
						{
							LogIfEnabled("Plugin connect os error [" + sName + "]");
							AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
							return 1;
						}

						SendPluginConnect(sDevice, oMnm);
						LogIfEnabled("Plugin connected [" + sName + "]");
						return 0;
					}
				}
				catch (Exception oEx)
				{
					LogIfEnabled("Plugin connect os error [" + sDevice + "]");
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return 1;
				}
			}

			private bool ValidateMac(OMNM oMnm, out string sError)
			{
				sError = null;
				try
				{
					//In mac we check that if req has atleast one of the macs in the preloaded macs
					int iCount = oMnm.OMgetFieldCount(44108);
					if (0 == iCount && 0 != AppMain.PUB_oMacAddress.Count)
					{
						sError = "Mac address not found";
						return false;
					}
					if (0 == AppMain.PUB_oMacAddress.Count)
						return true;

					string sMac;
					for (int i = 0; i < iCount; ++i)
					{
						sMac = oMnm.OMgetDataString(44108, i);
						if (AppMain.PUB_oMacAddress.Contains(sMac))
						{
							return true;
						}
					}
					sError = "Mac address not matching";
					return false;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return false;
				}
			}

			/// <summary>
			///	Checks if this request is exempt from validations
			/// </summary>
			/// <returns>true if this is a special case and hence should not be validated - used internally only</returns>
			private bool IsSpeacialCase(OMNM oMnm)
			{
				try
				{
					return true;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return false;
				}
			}

			private bool ValidateHostName(OMNM oMnm, out string sError)
			{
				sError = null;
				try
				{
					//In host we do two checks:
					//Host name if supplied must match actual hostname
					//Name if supplied must match hostname
					//If both are abscent then it's a special case where we don't validate anything
					//However if either is incorrect we fail
					if (0 == oMnm.OMgetFieldCount(20013) && 0 == oMnm.OMgetFieldCount(31004))
					{
						return IsSpeacialCase(oMnm);
					}

					//one of them is present
					if (oMnm.OMgetFieldCount(20013) > 0)
					{
						//Validate hostname
						if (AppMain.PUB_sHostName != oMnm.OMgetDataString(20013, 0))
						{
							sError = "Host name not matching " + AppMain.PUB_sHostName + " != " + oMnm.OMgetDataString(20013, 0);
							return false;
						}
					}
					if (oMnm.OMgetFieldCount(31004) > 0)
					{
						//Validate Name
						if (AppMain.PUB_sHostName != oMnm.OMgetDataString(31004, 0))
						{
							sError = "Hostname not matching " + AppMain.PUB_sHostName + " != " + oMnm.OMgetDataString(31004, 0);
							return false;
						}
					}
					return true;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return false;
				}
			}

			private void SendPluginConnect(string sDevice, OMNM oMnm)
			{
				try
				{
					//Make sure necessary hostname parameteres are suppled after modifying the request
					OmneConnDetails.DeleteField(oMnm, 0);
					OmneConnDetails.DeleteField(oMnm, 31003);
					OmneConnDetails.DeleteField(oMnm, 30004);
					OmneConnDetails.DeleteField(oMnm, 44108);
					OmneConnDetails.DeleteField(oMnm, 20013);

					//Add back name(device) and hostname
					oMnm.OMaddData(10000, sDevice);
					oMnm.OMaddData(20013, AppMain.PUB_sHostName);					// explicit hostname

					//Add back mac address
					for (int i = 0; i < AppMain.PUB_oMacAddress.Count; ++i)
					{
						oMnm.OMaddData(44108, AppMain.PUB_oMacAddress[i]);
					}

					//Change the type to PLUGINCONNECT in the request
					oMnm.OMaddData(0, "plugin_connect");

					//Here we need to send request correctly based on the fact that was it for BRD or HIS plant
					//this can be detected in gateway ip sent in the request itself.
					if (sDevice.StartsWith("127.0.0.1:3013") || sDevice.StartsWith("127.0.0.1:3012"))		//HIS gateway/tickerplant port
					{
						//HIS connect
						oMnm.OMaddData(53621, P_HISTORY_PLANT);
						AppMain.PUB_oOmneConn.putHISRequest(oMnm, SilentRRStubHis.PRI_oRqcb, null);
					}
					else
					{
						//BRD request
						oMnm.OMaddData(53621, P_TICKER_PLANT);
						AppMain.PUB_oOmneConn.putBRDRequest(oMnm, SilentRRStubBrd.PRI_oRqcb, null);
					}
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
				}
			}

			private void SendPluginDisconnect(string sDevice, Data oData)
			{
				try
				{
					OMNM oMnm = new OMNM();
					oMnm.OMaddData(0, "plugin_disconnect");
					oMnm.OMaddData(30002, oData.sApp);
					oMnm.OMaddData(31804, oData.sVer);
					if (null != oData.sLib)
					{
						oMnm.OMaddData(30007, oData.sLib);
					}
					if (null != oData.sLibVer)
					{
						oMnm.OMaddData(31805, oData.sLibVer);
					}
					oMnm.OMaddData(10000, sDevice);
					oMnm.OMaddData(20013, AppMain.PUB_sHostName);					// explicit hostname
					for (int i = 0; i < AppMain.PUB_oMacAddress.Count; ++i)
					{
						oMnm.OMaddData(44108, AppMain.PUB_oMacAddress[i]);
					}

					//Here we need to send request correctly based on the fact that was it for BRD or HIS plant
					//this can be detected in gateway ip sent in the request itself.
					if (sDevice.StartsWith("127.0.0.1:3013") || sDevice.StartsWith("127.0.0.1:3012"))		//HIS gateway/tickerplant port
					{
						//HIS request
						oMnm.OMaddData(53621, P_HISTORY_PLANT);
						AppMain.PUB_oOmneConn.putHISRequest(oMnm, SilentRRStubHis.PRI_oRqcb, null);
					}
					else
					{
						//BRD request
						oMnm.OMaddData(53621, P_TICKER_PLANT);
						AppMain.PUB_oOmneConn.putBRDRequest(oMnm, SilentRRStubBrd.PRI_oRqcb, null);
					}
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
				}
			}

			private bool ValidateLogin(OMNM oMnm, out string sError)
			{
				sError = null;
				try
				{
					//The only login detail we ask for is password and username
					if (oMnm.OMgetDataString(31003, 0) != AppMain.PUB_oLoginDetails.MKT.sUser)
					{
						sError = "User Id not matching";
						return false;
					}
					if (oMnm.OMgetDataString(30004, 0) != AppMain.PUB_oLoginDetails.MKT.sPassword && oMnm.OMgetDataString(30004, 0) != AppMain.PUB_oLoginDetails.MKT.sPwduEnc)
					{
						sError = "Password not matching";
						return false;
					}

					//validate hostname and MAC
					if (!ValidateHostName(oMnm, out sError))
					{
						return false;
					}
					if (!ValidateMac(oMnm, out sError))
					{
						return false;
					}

					return true;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return false;
				}
			}

			/*
			 * Returns 0 - no error, non-zero error code otherwise
			 */
			public int handleDisconnect(string sDevice, object oCtx)
			{
				try
				{
					Data oData;
					if (!PRI_oSess.TryGetValue(sDevice, out oData))
					{
						//This is not an unexpected condition by any means
						LogIfEnabled("Plugin disconnected with error: " + sDevice);
						return 0;
					}
					lock (PRI_oSess)
					{
						PRI_oSess.Remove(sDevice);
					}
					//Send plugin disconnect to gw
					SendPluginDisconnect(sDevice, oData);
					LogIfEnabled("Plugin disconnected [" + oData.sApp + "/" + oData.sVer + "/" + sDevice + "]");
					return 0;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
					return 0;
				}
			}
		}
		#endregion

		#region Events

		public delegate void StatusChangeHandler(int iStatus, int iType, string sMessage);
		public delegate void StatusOnOffHandler(bool bBRDOnOff, bool bRMSOnOff);
		public delegate void TimeHandler(string sTime, int iLastSecond);
		#endregion
	}
	
}
