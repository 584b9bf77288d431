using com.prideren.omne.om;

namespace com.prideren.omne.omnechannel
{
	/// <summary>
	/// Object generator for OmneChannel: the setters fill shared static settings, and
	/// createOmneChannel builds a channel from whatever is set when it runs.
	/// </summary>
	public class OmneChannelGenerator
	{
		public static void setOmneVerse(OMNEVerse oVerse)
		{
			_oVerse = oVerse;
		}

		public static void setContext(object oContext)
		{
			_oContext = oContext;
		}

		public static void setSecure(bool bSecure)
		{
			_bSecure = bSecure;
		}

		public static void setQueued(bool bQueued)
		{
			_bQueued = bQueued;
		}

		/// <summary> name of the main stream (net message) callback </summary>
		public static void setServiceCB(string sServiceCB)
		{
			_sServiceCB = sServiceCB;
		}

		public static void setFinishOpenCB(string sFinishOpenCB)
		{
			_sFinishOpenCB = sFinishOpenCB;
		}

		public static void setStartCloseCB(string sStartCloseCB)
		{
			_sStartCloseCB = sStartCloseCB;
		}

		public static void setProxyAddr(string sProxyAddr)
		{
			_sProxyAddr = sProxyAddr;
		}

		public static void setFlowControl(int iFlowControl)
		{
			_iFlowControl = iFlowControl;
		}

		public static void setQueueThreshold(long lThreshold)
		{
			_lThreshold = lThreshold;
		}

		public static void setEncoding(int iEncoding)
		{
			_iEncoding = iEncoding;
		}

		public static void setCertFile(string sCertFile)
		{
			_sCertFile = sCertFile;
		}

		public static void setCertName(string sCertName)
		{
			_sCertName = sCertName;
		}

		public static OmneChannel createOmneChannel(string sChannel, string sDevice, string sEnvKey)
		{
			return new OmneChannel(sChannel, sDevice, _sProxyAddr,
								   null, _sServiceCB,
								   null, _sFinishOpenCB,
								   null, _sStartCloseCB,
								   _bQueued, _bSecure, _sCertFile, _sCertName, sEnvKey,
								   _iFlowControl, _iEncoding, _lThreshold,
								   _oVerse, _oContext);
		}

		internal static OMNEVerse _oVerse = null;
		internal static object _oContext = null;
		internal static bool _bSecure = false;
		internal static bool _bQueued = true;
		internal static string _sServiceCB = null;
		internal static string _sFinishOpenCB = null;
		internal static string _sStartCloseCB = null;
		internal static string _sProxyAddr = null;
		internal static int _iFlowControl = OmneChannel.NO_FLOW_CONTROL;
		internal static long _lThreshold = 0;
		internal static int _iEncoding = 1;
		internal static string _sCertFile = null;
		internal static string _sCertName = null;
	}
}
