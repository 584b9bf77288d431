/*
 * Turns exceptions into text reports and checks replies from the om library for errors. addToLog
 * and addToLogSilent build one report per exception, adding the inner exception and, for
 * OMException, its error text and first and last error codes. They hand it to SendLogMessage,
 * which writes it to the local log and optionally sends it over the network. addToLog then also
 * shows the report to the user, either as a message box or in the exception watch window on the UI
 * thread. The doInitialCheck family reads the status field of a reply and returns 1 for success, 0
 * for an error described in sError, or -1 otherwise.
 */
using com.prideren.omne.om;
using System;
using System.Threading;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	[Serializable]
	public class CommonImpls : ICommonImpls
	{
		/// <summary>
		/// Lets ShowExceptionWatch be queued with BeginInvoke onto the thread that owns
		/// PUB_oIconForm.
		/// </summary>
		private delegate void ShowExceptionWatchDel(Exception oException);

		private static string PRI_sLastRetrievedVersion;

		public static int PUB_iErrorCount;

		/// <summary>
		/// Returns an empty string rather than null, so the report text reads "Retrieved Settings
		/// Version: " when no version has been set.
		/// </summary>
		public static string LastRetrievedVersion
		{
			get
			{
				return (PRI_sLastRetrievedVersion != null) ? PRI_sLastRetrievedVersion : string.Empty;
			}
			set
			{
				PRI_sLastRetrievedVersion = value;
			}
		}

		public void addToLog(Exception oException)
		{
			try
			{
				string text = string.Empty;
				if (oException.InnerException != null && !string.IsNullOrEmpty(oException.InnerException.Message))
				{
					text = "\nInner Exception: " + oException.InnerException.Message + "\n" + oException.InnerException.StackTrace + "\n";
				}
				if (oException is OMException oMException)
				{
					text = text + "\nOM Error Text: " + oMException.OMgetErrorText();
					text = text + "\nOM First Error: " + oMException.OMgetFirstError();
					text = text + "\nOM Last Error: " + oMException.OMgetLastError() + "\n";
					string text2 = oException.Message + oMException.StackTrace + "\nSource : " + oMException.Source + text + "\n\nGUI Location:\n" + oException.StackTrace;
					text2 = text2 + "\nVersion: 17.109.0.0\nRetrieved Settings Version: " + LastRetrievedVersion;
					SendLogMessage(text2);
					// Codes 13 and 1004 get a short fixed message, while any other code shows the
					// full report that was already logged.
					switch (oMException.OMgetFirstError())
					{
					case 13:
						AppMain.pMessage("Permission to connect to the Infrastructure could not be obtained.\nPlease contact your system administrator.", MessageBoxIcon.Hand);
						break;
					case 1004:
						AppMain.pMessage("Could not create connection. \nNetwork error.", MessageBoxIcon.Hand);
						break;
					default:
						AppMain.pMessage(text2, MessageBoxIcon.Hand);
						break;
					}
				}
				else if (AppMain.PUB_oExceptionWatch != null)
				{
					SendLogMessage(oException.Message + "\n" + oException.StackTrace + text + "\nVersion: 17.109.0.0\nRetrieved Settings Version: " + LastRetrievedVersion);
					// The watch window is touched only on the UI thread, so calls from worker
					// threads are queued there without waiting.
					if (AppMain.PUB_oIconForm.InvokeRequired)
					{
						AppMain.PUB_oIconForm.BeginInvoke(new ShowExceptionWatchDel(ShowExceptionWatch), oException);
					}
					else
					{
						ShowExceptionWatch(oException);
					}
				}
				else
				{
					string text3 = oException.Message + "\n" + oException.StackTrace + text + "\nVersion: 17.109.0.0\nRetrieved Settings Version: " + LastRetrievedVersion;
					SendLogMessage(text3);
					AppMain.pMessage(text3, MessageBoxIcon.Hand);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds the same report as addToLog but shows nothing to the user. bLogNet is passed
		/// through to decide whether the report is also sent over the network.
		/// </summary>
		public void addToLogSilent(Exception oException, bool bLogNet = true)
		{
			try
			{
				string text = string.Empty;
				if (oException.InnerException != null && !string.IsNullOrEmpty(oException.InnerException.Message))
				{
					text = "\nInner Exception: " + oException.InnerException.Message + "\n" + oException.InnerException.StackTrace + "\n";
				}
				if (oException is OMException oMException)
				{
					text = text + "\nOM Error Text: " + oMException.OMgetErrorText();
					text = text + "\nOM First Error: " + oMException.OMgetFirstError();
					text = text + "\nOM Last Error: " + oMException.OMgetLastError() + "\n";
					string sMessage = oException.Message + oMException.StackTrace + "\nSource : " + oMException.Source + text + "\n\nGUI Location:\n" + oException.StackTrace + "\nVersion: 17.109.0.0\nRetrieved Settings Version: " + LastRetrievedVersion;
					SendLogMessage(sMessage, bLogNet);
				}
				else
				{
					string sMessage2 = oException.Message + "\n" + oException.StackTrace + text + "\nVersion: 17.109.0.0\nRetrieved Settings Version: " + LastRetrievedVersion;
					SendLogMessage(sMessage2, bLogNet);
				}
			}
			catch
			{
			}
		}

		public static void SendLogMessage(string sMessage, bool bLogNet = true, bool bDoNotCount = false)
		{
			try
			{
				// Counted messages stop once the counter passes 100: the check happens before the
				// increment, so 101 messages get through (counter 0 to 101) and the 102nd returns.
				// This file has no reset. bDoNotCount skips both the limit and the increment.
				if (!bDoNotCount)
				{
					if (PUB_iErrorCount > 100)
					{
						return;
					}
					PUB_iErrorCount++;
				}
				OmneConnDetails.LogIfEnabled(sMessage);
				if (bLogNet)
				{
					OMNM oMNM = new OMNM();
					oMNM.OMaddData(30002, "Welteno Trader Pro");
					oMNM.OMaddData(31804, "17.109.0.0");
					oMNM.OMaddData(20008, sMessage);
					OMMisc.OMlogNet(oMNM);
				}
			}
			catch
			{
			}
		}

		private static void ShowExceptionWatch(Exception oException)
		{
			try
			{
				// Replaces the window when its handle no longer exists or its text box can't be
				// used, so UpdateException always has a live target.
				if (!AppMain.PUB_oExceptionWatch.IsHandleCreated || !AppMain.PUB_oExceptionWatch.IsTextBoxAvailable())
				{
					AppMain.PUB_oExceptionWatch = new ExceptionWatch();
				}
				// The window is shown only when UpdateException reports true and the user has not
				// suppressed alerts.
				if (AppMain.PUB_oExceptionWatch.UpdateException(oException) && !AppMain.PUB_oGlobalOptions.SuppressExceptionAlert)
				{
					AppMain.PUB_oExceptionWatch.Show();
				}
			}
			catch
			{
			}
		}

		public static string CheckError(OMRequest oOMReq)
		{
			try
			{
				// Only the first reply is checked. A zero code, no replies or any exception gives
				// null, which callers treat as no error.
				if (oOMReq.OMgetRpCount() > 0 && oOMReq.OMgetRp(0).OMgetRpCode() != 0)
				{
					return oOMReq.OMgetRp(0).OMgetRpCodeDesc();
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		public int doInitialCheck(OMNM oMnm, OMRequest oReq, out string sError)
		{
			sError = null;
			try
			{
				if (oMnm == null)
				{
					sError = "Null OMNM object returned";
					return 0;
				}
				if (LogRR.PUB_bIsOn)
				{
					LogRR.UpdateLog(oMnm, false);
				}
				// A reply with no status field counts as success. "0" also succeeds. NODATA
				// returns 1 but still puts the NODATA text in sError.
				if (oMnm.OMgetFieldCount(32766) > 0)
				{
					string oVal = oMnm.OMgetDataString(32766, 0);
					if (oVal == StringTable.NODATA)
					{
						sError = oVal;
						return 1;
					}
					if (oVal == "0")
					{
						return 1;
					}
					string text;
					// Any other status is an error only if the request carries a reply error.
					// Otherwise -1 is returned with sError left null.
					if (!MainFrame.IsEmpty(text = CheckError(oReq)))
					{
						OmneConnDetails.LogIfEnabled(oMnm);
						string text2 = null;
						if (oMnm.OMgetFieldCount(32766) > 2)
						{
							text2 = "\n" + oMnm.OMgetDataString(32766, 2);
						}
						// Thread.CurrentThread.Name is null on unnamed threads, so an empty name
						// is used in its place.
						sError = text + " (" + oVal + ") " + text2 + "\n[" + (Thread.CurrentThread.Name ?? string.Empty).Split(':')[0] + ":" + oReq.OMgetRequest() + "]";
						return 0;
					}
					return -1;
				}
				return 1;
			}
			catch (Exception ex)
			{
				addToLog(ex);
				sError = string.Empty;
				return 0;
			}
		}

		public int doInitialCheckAllErrors(OMNM oMnm, OMRequest oReq, out string sError)
		{
			sError = null;
			try
			{
				if (oMnm == null)
				{
					sError = "Null OMNM object returned";
					return 0;
				}
				if (LogRR.PUB_bIsOn)
				{
					LogRR.UpdateLog(oMnm, false);
				}
				if (oMnm.OMgetFieldCount(32766) > 0)
				{
					string text = oMnm.OMgetDataString(32766, 0);
					// There is no NODATA case here, so a NODATA status only counts as an error
					// when the request carries a reply error, and gives -1 otherwise.
					if (text == "0")
					{
						return 1;
					}
					string text2;
					if (!MainFrame.IsEmpty(text2 = CheckError(oReq)))
					{
						OmneConnDetails.LogIfEnabled(oMnm);
						string text3 = null;
						if (oMnm.OMgetFieldCount(32766) > 2)
						{
							text3 = "\n" + oMnm.OMgetDataString(32766, 2);
						}
						sError = text2 + " (" + text + ") " + text3 + "\n[" + (Thread.CurrentThread.Name ?? string.Empty).Split(':')[0] + ":" + oReq.OMgetRequest() + "]";
						return 0;
					}
					return -1;
				}
				return 1;
			}
			catch (Exception ex)
			{
				addToLog(ex);
				sError = string.Empty;
				return 0;
			}
		}

		public int doInitialCheckNoDataAsEOR(OMNM oMnm, OMRequest oReq, out string sError)
		{
			sError = null;
			try
			{
				if (oMnm == null)
				{
					sError = "Null OMNM object returned";
					return 0;
				}
				if (LogRR.PUB_bIsOn)
				{
					LogRR.UpdateLog(oMnm, false);
				}
				if (oMnm.OMgetFieldCount(32766) > 0)
				{
					string oVal = oMnm.OMgetDataString(32766, 0);
					// NODATA returns -1 here instead of 1, with the NODATA text still in sError.
					if (oVal == StringTable.NODATA)
					{
						sError = oVal;
						return -1;
					}
					if (oVal == "0")
					{
						return 1;
					}
					string text;
					if (!MainFrame.IsEmpty(text = CheckError(oReq)))
					{
						OmneConnDetails.LogIfEnabled(oMnm);
						string text2 = null;
						if (oMnm.OMgetFieldCount(32766) > 2)
						{
							text2 = "\n" + oMnm.OMgetDataString(32766, 2);
						}
						sError = text + " (" + oVal + ") " + text2 + "\n[" + (Thread.CurrentThread.Name ?? string.Empty).Split(':')[0] + ":" + oReq.OMgetRequest() + "]";
						return 0;
					}
					return -1;
				}
				return 1;
			}
			catch (Exception ex)
			{
				addToLog(ex);
				sError = string.Empty;
				return 0;
			}
		}

		public int doInitialCheckMRV(OMNM oMnm, OMRequest oReq, out string sError)
		{
			sError = null;
			try
			{
				if (oMnm == null)
				{
					sError = "Null OMNM object returned";
					return 0;
				}
				if (LogRR.PUB_bIsOn)
				{
					LogRR.UpdateLog(oMnm, false);
				}
				// Falls back to field 32764 when 32766 is absent. Any status that
				// MainFrame.IsEmpty treats as non-empty is an error, including "0".
				if (oMnm.OMgetFieldCount(32766) > 0 || !MainFrame.IsEmpty(oMnm.OMgetDataString(32764, 0)))
				{
					string text = (oMnm.OMgetFieldCount(32766) > 0) ? oMnm.OMgetDataString(32766, 0) : oMnm.OMgetDataString(32764, 0);
					if (!MainFrame.IsEmpty(text))
					{
						OmneConnDetails.LogIfEnabled(oMnm);
						string text2 = null;
						if (oMnm.OMgetFieldCount(32766) > 2)
						{
							text2 = "\n" + oMnm.OMgetDataString(32766, 2);
						}
						// CheckError may return null here, in which case sError begins with " ("
						// followed by the status.
						string text3 = CheckError(oReq);
						sError = text3 + " (" + text + ") " + text2 + "\n[" + (Thread.CurrentThread.Name ?? string.Empty).Split(':')[0] + ":" + oReq.OMgetRequest() + "]";
						return 0;
					}
					return -1;
				}
				return 1;
			}
			catch (Exception ex)
			{
				addToLog(ex);
				sError = string.Empty;
				return 0;
			}
		}
	}
}
