using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base of every record kept in a CommonStore: one string per field position, plus the record
	/// (usually the account) it belongs to.
	/// </summary>
	[Serializable]
	public class BaseRecord
	{
		protected String[] PRO_sData;
		private BaseRecord PRI_oLinkedRecord;

		/// <summary>
		/// Fills every position with an empty string, so Get never returns null on a new record.
		/// </summary>
		public void Init()
		{
			for (int i = 0; i < PRO_sData.Length; i++)
				PRO_sData[i] = String.Empty;
		}

		public String Get(int iPos)
		{
			String sValue = PRO_sData[iPos];
			return sValue ?? String.Empty;
		}

		public void Set(int iPos, String sValue)
		{
			PRO_sData[iPos] = sValue;
		}

		public BaseRecord LinkedRecord
		{
			get { return PRI_oLinkedRecord; }
			set { PRI_oLinkedRecord = value; }
		}
	}
}
