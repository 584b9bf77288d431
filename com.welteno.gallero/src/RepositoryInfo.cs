using System;
using System.Collections.Generic;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	/// <summary>
	/// The agreements and documents of the repository, keyed by agreement id, as the replies and
	/// broadcasts of the repository link report them. Every member runs on the main frame's
	/// thread.
	/// </summary>
	public static class RepositoryInfo
	{
		public static SortedList<string, Data<string, RepPos>> PUB_oAgreements = new SortedList<string, Data<string, RepPos>>();
		/// <summary>
		/// Optional agreements not yet accepted.
		/// </summary>
		public static int PUB_iOptionalUnsigned = 0;

		public delegate void AgreementHandler(string sId);
		public static event AgreementHandler OnAccepted;
		public static event AgreementHandler OnText;
		public static event Action OnAcceptedList;

		private const string DATE_FORMAT = "dd-MMM-yyyy";

		/// <summary>
		/// Files one agreement (53407 id, 53406 title, 53405 text, 53408 format, 53410 mandatory,
		/// 53411 in force, 53414 published, 53426/53427 acceptance and its time, 53431 usage
		/// capacity, 53430 request that accepts it). Fields a message leaves out keep their value.
		/// </summary>
		public static void HandleDataBrd(OMNM oMnm)
		{
			try
			{
				if (oMnm.OMgetFieldCount(MnmIds.MNM_AGREEMENT_ID) == 0)
					return;

				string sId = oMnm.OMgetDataString(MnmIds.MNM_AGREEMENT_ID, 0);
				Data<string, RepPos> oData;
				bool bText = false, bAccepted = false;

				if (!PUB_oAgreements.TryGetValue(sId, out oData))
				{
					oData = new Data<string, RepPos>();
					oData[RepPos.Id] = sId;
					PUB_oAgreements.Add(sId, oData);
				}

				SetField(oData, RepPos.Title, oMnm, MnmIds.MNM_AGREEMENT_TITLE);
				if (SetField(oData, RepPos.Agreement, oMnm, MnmIds.MNM_AGREEMENT))
					bText = true;
				SetField(oData, RepPos.Format, oMnm, MnmIds.MNM_AGREEMENT_FORMAT);
				SetField(oData, RepPos.Mandatory, oMnm, MnmIds.MNM_AGREEMENT_MANDATORY_FLAG);
				SetField(oData, RepPos.AcceptRequest, oMnm, MnmIds.MNM_AGREEMENT_ACCEPTANCE_REQUEST);
				SetField(oData, RepPos.UsageCapacity, oMnm, MnmIds.MNM_MARKET_DATA_USAGE_CAPACITY);
				SetField(oData, RepPos.Acceptance, oMnm, MnmIds.MNM_AGREEMENT_ENDUSER_ACCEPTANCE_STATUS);
				if (oMnm.OMgetFieldCount(MnmIds.MNM_AGREEMENT_SSBOE_IN_FORCE) > 0)
					oData[RepPos.SsboeInForceD] = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(MnmIds.MNM_AGREEMENT_SSBOE_IN_FORCE, 0), DATE_FORMAT);
				if (oMnm.OMgetFieldCount(MnmIds.MNM_AGREEMENT_PUBLICATION_DATE) > 0)
					oData[RepPos.SsboePubD] = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(MnmIds.MNM_AGREEMENT_PUBLICATION_DATE, 0), DATE_FORMAT);
				if (SetField(oData, RepPos.SsboeAcc, oMnm, MnmIds.MNM_AGREEMENT_ENDUSER_ACCEPTANCE_SSBOE))
				{
					oData[RepPos.SsboeAccD] = String.IsNullOrEmpty(oData[RepPos.SsboeAcc]) ? null : AppMain.GetDateTimeFromBOE(oData[RepPos.SsboeAcc], DATE_FORMAT);
					bAccepted = !String.IsNullOrEmpty(oData[RepPos.SsboeAcc]);
				}

				CountOptionalUnsigned();

				if (bText && OnText != null)
					OnText(sId);
				if (bAccepted && OnAccepted != null)
					OnAccepted(sId);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Tells the windows the list is complete.
		/// </summary>
		public static void ListComplete()
		{
			try
			{
				CountOptionalUnsigned();
				if (OnAcceptedList != null)
					OnAcceptedList();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// True when a mandatory agreement is still to be accepted.
		/// </summary>
		public static bool HasMandatoryUnsigned()
		{
			foreach (Data<string, RepPos> oData in PUB_oAgreements.Values)
				if (String.IsNullOrEmpty(oData[RepPos.SsboeAcc]) && String.Compare(oData[RepPos.Mandatory], "yes", true) == 0)
					return true;
			return false;
		}

		private static void CountOptionalUnsigned()
		{
			int iCount = 0;
			foreach (Data<string, RepPos> oData in PUB_oAgreements.Values)
				if (String.IsNullOrEmpty(oData[RepPos.SsboeAcc]) && String.Compare(oData[RepPos.Mandatory], "yes", true) != 0)
					iCount++;
			PUB_iOptionalUnsigned = iCount;
		}

		private static bool SetField(Data<string, RepPos> oData, RepPos oPos, OMNM oMnm, int iMnmId)
		{
			if (oMnm.OMgetFieldCount(iMnmId) == 0)
				return false;
			oData[oPos] = oMnm.OMgetDataString(iMnmId, 0);
			return true;
		}
	}
}
