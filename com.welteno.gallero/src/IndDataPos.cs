/*
 * Names ten positions as enum values 0 to 9 in declared order.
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
	public enum IndDataPos
	{
		Sentiment,
		SentLevel,
		Volatility,
		Volume,
		/// <summary>
		/// Avg1Day is 4; inserting a member before it shifts every later value.
		/// </summary>
		Avg1Day,
		Avg7Day,
		Avg14Day,
		Avg30Day,
		Avg60Day,
		Avg90Day
	}
}
