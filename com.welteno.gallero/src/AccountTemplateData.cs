using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// One account of an account template and the quantity it gets, indexed by
	/// AccountTemplatePos.
	/// </summary>
	[Serializable]
	public class AccountTemplateData : DataString
	{
		public AccountTemplateData()
		{
			try
			{
				PRI_sData = new string[typeof(AccountTemplatePos).GetFields().Length - 1];
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		public string this[AccountTemplatePos oLocation]
		{
			get { return base[(int)oLocation]; }
			set { base[(int)oLocation] = value; }
		}
	}
}
