using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores a PRODUCT: 0 exchange, 1 product code, 2 description, 3 product
	/// type, 4 time zone, 5 and 6 session start and end (minutes from midnight). Popular products
	/// are also listed straight under their exchange.
	/// </summary>
	[Serializable]
	public class ProductRecord : BaseRecord
	{
		private const int FIELD_COUNT = 7;

		public bool Popular;

		public ProductRecord()
		{
			try
			{
				PRO_sData = new String[FIELD_COUNT];
				this.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
