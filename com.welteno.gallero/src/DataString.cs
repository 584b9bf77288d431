using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base of the string rows indexed by a ...Pos enum (EtoBData, RestrictedData ...): the
	/// subclass sizes PRI_sData to its enum and indexes it by enum.
	/// </summary>
	[Serializable]
	public class DataString
	{
		protected string[] PRI_sData;

		public string this[int iLocation]
		{
			get { return PRI_sData[iLocation]; }
			set { PRI_sData[iLocation] = value; }
		}
	}
}
