using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	/// <summary>
	/// Requests of the repository link: the agreements still to be accepted (asked at login) and
	/// those accepted, one agreement's text, and its acceptance. Replies and the link's agreement
	/// broadcasts go to RepositoryInfo on the main frame's thread (window message 1050).
	/// </summary>
	[Serializable]
	public class RepositoryHandler : RqCb, WatchCb
	{
		private const string CXT_UNACCEPTED = "unaccepted";
		private const string CXT_ACCEPTED = "accepted";
		private const string CXT_TEXT = "text";
		private const string CXT_ACCEPT = "accept";

		private WatchInfo PRI_oWatch;

		private static void AddParam(OmneRequestInfo oRqInfo, int iMnmId, string sValue)
		{
			OmneRequestParams oParam = new OmneRequestParams();
			oParam.PUB_iMnmIdKey = iMnmId;
			oParam.PUB_sValue = sValue == null ? "" : sValue;
			oRqInfo.PUB_oRequestParams.Add(oParam);
		}

		/// <summary>
		/// Asks for the agreements the user has not accepted, then for those accepted, and watches
		/// the user's agreement changes.
		/// </summary>
		public int RqGetUnAccepted()
		{
			try
			{
				OmneRequestInfo oRqInfo = new OmneRequestInfo();
				oRqInfo.PUB_sRequestName = ClientRequests.AG_UNACCEPTED;
				AddParam(oRqInfo, 31003, AppMain.PUB_oLoginDetails.sUser);
				AppMain.PUB_oOmneConn.putREPRequest(oRqInfo, this, CXT_UNACCEPTED);

				oRqInfo = new OmneRequestInfo();
				oRqInfo.PUB_sRequestName = ClientRequests.AG_ACCEPTED;
				AddParam(oRqInfo, 31003, AppMain.PUB_oLoginDetails.sUser);
				AppMain.PUB_oOmneConn.putREPRequest(oRqInfo, this, CXT_ACCEPTED);

				if (PRI_oWatch == null)
					AppMain.PUB_oOmneConn.SubscribeToRep(new int[] { 31003, MnmIds.MNM_AGREEMENT_ID },
						new string[] { AppMain.PUB_oLoginDetails.sUser, null }, this, null, out PRI_oWatch);
				return 1;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		public int RqGetAgreement(string sId)
		{
			try
			{
				OmneRequestInfo oRqInfo = new OmneRequestInfo();
				oRqInfo.PUB_sRequestName = ClientRequests.AG_AG;
				AddParam(oRqInfo, MnmIds.MNM_AGREEMENT_ID, sId);
				AppMain.PUB_oOmneConn.putREPRequest(oRqInfo, this, CXT_TEXT);
				return 1;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		/// <summary>
		/// Accepts the agreement through the request it names (accept_agreement when it names
		/// none). sCapacity is the market data usage capacity of a self-certification, else null.
		/// </summary>
		public int RqAccept(string sId, string sCapacity)
		{
			try
			{
				Data<string, RepPos> oData;
				string sRequest = null;
				if (RepositoryInfo.PUB_oAgreements.TryGetValue(sId, out oData))
					sRequest = oData[RepPos.AcceptRequest];

				OmneRequestInfo oRqInfo = new OmneRequestInfo();
				oRqInfo.PUB_sRequestName = String.IsNullOrEmpty(sRequest) ? ClientRequests.AG_ACCEPT : sRequest;
				AddParam(oRqInfo, 31003, AppMain.PUB_oLoginDetails.sUser);
				AddParam(oRqInfo, MnmIds.MNM_AGREEMENT_ID, sId);
				if (sCapacity != null)
					AddParam(oRqInfo, MnmIds.MNM_MARKET_DATA_USAGE_CAPACITY, sCapacity);
				AppMain.PUB_oOmneConn.putREPRequest(oRqInfo, this, CXT_ACCEPT);
				return 1;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				int iRet;
				string sReason;
				string sContext = oContext as string;

				iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sReason);
				if (iRet == 0)
				{
					AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
					if (sContext == CXT_ACCEPT)
						AppMain.PUB_oMainFrame.BeginInvoke(new Func<string, DialogResult>(AppMain.pMessage), sReason);
					return;
				}
				else if (iRet == -1)
				{
					AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
					// the accepted list, asked second, ends last: the agreements are complete (an
					// open Agreement window adds its rows again on each ListComplete)
					if (sContext == CXT_ACCEPTED)
						AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(UnAcceptedComplete));
					return;
				}

				ToMainFrame(oMnm);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Agreement broadcasts of the repository link.
		/// </summary>
		public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
		{
			try
			{
				if (iType == 2)
					ToMainFrame(oMnm);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private static void ToMainFrame(OMNM oMnm)
		{
			User32Local.SendMessage(AppMain.PUB_oMainFrame.Handle, 1050, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
		}

		/// <summary>
		/// Once both lists are in: with a mandatory agreement still to be accepted, the list of
		/// unsigned agreements opens.
		/// </summary>
		private void UnAcceptedComplete()
		{
			try
			{
				RepositoryInfo.ListComplete();
				if (RepositoryInfo.HasMandatoryUnsigned())
				{
					Agreement oAgreement = new Agreement(true, true);
					oAgreement.Show();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
	}
}
