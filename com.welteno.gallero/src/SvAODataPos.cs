/*
 * Names 23 positions, InstanceCount through DateTo, as enum values 0 to 22 in declared order.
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
	public enum SvAODataPos
	{
		InstanceCount,
		WOGrid,
		COGrid,
		WOFilter,
		COFilter,
		TvWidth,
		TvVisible,
		TreeText,
		TreeTag,
		WOHeight,
		WOVisible,
		Account,
		COHeight,
		Date,
		User,
		Tabbed,
		SelectedIndex,
		Grid1Pc,
		Grid2Pc,
		FilterKw,
		IB,
		/// <summary>
		/// DateFrom and DateTo are last at 21 and 22, so appending after them leaves every earlier
		/// value unchanged.
		/// </summary>
		DateFrom,
		DateTo
	}
}
