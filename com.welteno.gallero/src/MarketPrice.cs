/*
 * Names seven market price states, High through TickDown, as enum values 0 to 6.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Security;
using System.Security.Cryptography;
using System.Management;
using System.IO.Compression;
using System.Web;


namespace com.welteno.gallero
{
	public enum MarketPrice
	{
		High,
		Low,
		Static,
		NetChangeUp,
		NetChangeDown,
		/// <summary>
		/// TickUp and TickDown take 5 and 6.
		/// </summary>
		TickUp,
		TickDown
	}
}
