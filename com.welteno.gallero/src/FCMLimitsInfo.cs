using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// Holds the FCM Limits Information
	/// </summary>
	[Serializable]
	public class FCMLimitsInfo : RqCb
	{
		/// <summary>
		/// Request for FCM Limits
		/// </summary>
		/// <returns>Returns 1 if the request was successfully made. Returns 0 otherwise</returns>
		public int RqGetFCMLimits()
		{
			// Returning 1 only means the request was queued; the result arrives later through
			// notify.
			try
			{
				OmneRequestInfo oInfo = new OmneRequestInfo();
				oInfo.PUB_sRequestName = "get_clearing_limits";

                AppMain.PUB_oZenberixConn.putINTRequest(oInfo, this, null);

				return 1;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return 0;
			}
		}
		/// <summary>
		/// Handles the notification for the request.
		/// If the return code is 0 (unsupported) the FCMStore is updated and the request is removed
		/// else the data is handled
		/// </summary>
		/// <param name="oOMReq">Reference to OMRequest</param>
		/// <param name="oMnm">Reference to OMNM</param>
		/// <param name="oContext">Reference to user context(ignore)</param>
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			int retVal;
			string sErrorMsg;

			try
			{
				// doInitialCheck gives 0 when the server does not support the request and -1 when
				// it has finished; any other value means this message carries one data row.
				retVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorMsg);
				if(retVal == 0)
				{
					// The request is removed first so that no later callback for it reaches this
					// handler.
					AppMain.PUB_oZenberixConn.removeINTRequest(oOMReq);
					AppMain.PUB_oFCMStore.PUB_bSupported = false;
					// BeginInvoke queues the completion onto the main window's UI thread rather
					// than running it on this callback's thread.
					AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteFCMLimits));
				}
				else if(retVal == -1)
				{
					AppMain.PUB_oZenberixConn.removeINTRequest(oOMReq);
					AppMain.PUB_oFCMStore.PUB_bSupported = true;
					// Subscriptions are set up only once the server has confirmed support, so
					// later changes reach the handlers after the initial rows.
					SubscribeForFCMLimits();
					AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.CompleteFCMLimits));
				}
				else
				{
					HandleData(oMnm);
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Subscribe for the changes 
		/// </summary>
		public static void SubscribeForFCMLimits()
		{
			try
			{
				WatchInfo oInfo;

                // Each pair pairs a key field, filtered by the logged-in firm's ID, with a status
                // field; the null leaves that second field unfiltered.
                AppMain.PUB_oZenberixConn.SubscribeToInt(new int[2] { 53184, 53185 }, new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null }, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);
                AppMain.PUB_oZenberixConn.SubscribeToInt(new int[2] { 53184, 56971 }, new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null }, AppMain.PUB_oIntElseRoutineHandler, null, out oInfo);
                AppMain.PUB_oZenberixConn.SubscribeToRMS(new int[2] { 53184, 57007 }, new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null }, AppMain.PUB_oRMSElseRoutineHandler, null, out oInfo);
                AppMain.PUB_oZenberixConn.SubscribeToRMS(new int[2] { 53184, 57008 }, new string[2] { AppMain.PUB_oLoginDetails.sFCMID, null }, AppMain.PUB_oRMSElseRoutineHandler, null, out oInfo);
			}
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
		/// <summary>
		/// Handles the Data for the FCM Limits request
		/// </summary>
		/// <param name="oMnm">Reference to OMNM</param>
		private void HandleData(OMNM oMnm)
		{
			try
			{
				FCMRecord oInfo;
				string sFCMID,sValue;
				int i,iCount;
                int[,] iFieldMapRR = FCMStore.PUB_iFieldMapRR;

                // A message without the key field is dropped, because there is no record to attach
                // its values to.
                if (oMnm.OMgetFieldCount(54013) > 0)
				{
                    sFCMID = oMnm.OMgetDataString(54013, 0);
					// An existing record is updated in place, so fields absent from this message
					// keep their earlier values.
					if(!AppMain.PUB_oFCMStore.Contains(sFCMID,out oInfo))
					{
						oInfo = new FCMRecord();
					}
				}
				else
					return;
				
				// Each row maps a record slot in column 0 to a message field in column 1; only the
				// first value of each field is read.
				iCount = iFieldMapRR.GetLength(0);
				for (i=0;i<iCount;i++)
				{
					if (oMnm.OMgetFieldCount(iFieldMapRR[i,1]) > 0)
					{
						sValue = oMnm.OMgetDataString(iFieldMapRR[i,1],0);
						// Empty strings are skipped so they do not blank out a value already
						// stored.
						if(sValue.Length != 0)
						{
							oInfo.Set(iFieldMapRR[i,0],sValue);
						}
					}
				}
                // The record goes back into the store even when it was already there, so new and
                // updated firms follow the same path.
                AppMain.PUB_oFCMStore.Add(sFCMID, oInfo);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	}
}
