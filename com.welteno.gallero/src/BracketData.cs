using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// One level of a bracket template, indexed by BracketPos.
	/// </summary>
	[Serializable]
	public class BracketData : DataString
	{
		public BracketData()
		{
			try
			{
				PRI_sData = new string[typeof(BracketPos).GetFields().Length - 1];
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		public string this[BracketPos oLocation]
		{
			get { return base[(int)oLocation]; }
			set { base[(int)oLocation] = value; }
		}
	}
}
