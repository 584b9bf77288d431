using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// The one risk criterion an account is run on, chosen at each level (FCM, IB, user), with its
	/// thresholds and enabled flags from Criteria. -1 means no criterion is chosen.
	/// </summary>
	[Serializable]
	public class SingleCriteria : Criteria
	{
		public int iFCMCriteria = -1, iIBCriteria = -1, iUsrCriteria = -1;
	}
}
