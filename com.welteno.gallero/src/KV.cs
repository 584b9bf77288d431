using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// A key and its value (account key and account id, account and warning ...).
	/// </summary>
	[Serializable]
	public class KV
	{
		public string K;
		public string V;

		public KV(string sKey, string sValue)
		{
			K = sKey;
			V = sValue;
		}
	}
}
