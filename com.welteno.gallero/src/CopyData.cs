using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// One trade copier setting: a leader account and, for a follower, the account copying it
	/// with its quantity rules.
	/// </summary>
	public class CopyData
	{
		public string sFCMId;
		public string sIBId;
		public string sLeaderAcc;
		public string sLeaderKey;
		public string sFollowerAcc;
		public string sFollowerKey;
		/// <summary>
		/// Leader or follower.
		/// </summary>
		public string sType;
		public string sStatus;
		public string sMktAfter;
		public string sQtyMul;
		public string sQtyRound;
		public bool bRemove;

		public CopyData()
		{
		}

		public CopyData(string sLeaderAcc, string sLeaderKey, string sFollowerAcc, string sFollowerKey)
		{
			this.sLeaderAcc = sLeaderAcc;
			this.sLeaderKey = sLeaderKey;
			this.sFollowerAcc = sFollowerAcc;
			this.sFollowerKey = sFollowerKey;
		}
	}
}
