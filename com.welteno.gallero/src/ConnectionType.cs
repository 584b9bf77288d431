/*
 * Names the three link kinds and two holder classes. Connection fixes its link kind in the
 * constructor and exposes its state and login flag as freely settable properties. LoginSystem
 * carries a system name, a default gateway and three lists of gateway names, int indexes and bool
 * flags, which nothing here keeps the same length.
 */
namespace com.welteno.gallero 
{
	using System;

	/// <summary>
	/// The link a request, watch or connection belongs to.
	/// </summary>
	public enum ConnectionType
	{
		Order,
		Price,
		RMS
	}

	public class Connection
	{
		private ConnectionType PRI_oType;
		private ConnectionState PRI_oState;
		private bool PRI_bLoggedIn;

		public Connection(ConnectionType oType)
		{
			PRI_oType = oType;
		}

		public ConnectionType Type
		{
			get { return PRI_oType; }
		}

		public ConnectionState State
		{
			get { return PRI_oState; }
			set { PRI_oState = value; }
		}

		public bool LoggedIn
		{
			get { return PRI_bLoggedIn; }
			set { PRI_bLoggedIn = value; }
		}
	}

	public class LoginSystem
	{
		public string PUB_sSystem;
		public string PUB_sDefaultGwy;
		public System.Collections.Generic.List<string> PUB_oGateways = new System.Collections.Generic.List<string>();
		public System.Collections.Generic.List<int> PUB_oGatewayIndex = new System.Collections.Generic.List<int>();
		public System.Collections.Generic.List<bool> PUB_bAggSupported = new System.Collections.Generic.List<bool>();
	}
}
