namespace com.welteno.gallero 
{
	using System;
	using System.Collections;

	[Serializable]
	public class OmneRequestParams
	{
		public int PUB_iMnmIdKey;//Min-id, symbol, url, string id..
		public string PUB_sValue;//Name of the indictors from the codelist...
	}

	[Serializable]
	public class OmneRequestInfo
	{
		public string PUB_sRequestName;//FeedSubscribe, HistoricalChartData ...
		/// <summary>
		/// Created in the constructor, so never null on a new instance; its items must be
		/// serializable too.
		/// </summary>
		public ArrayList PUB_oRequestParams;

		public OmneRequestInfo() 
		{
			PUB_oRequestParams = new ArrayList();			
		}
	}
}
