/*
 * Names 36 positions, TradePrice through SC4, as enum values 0 to 35 in declared order.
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
	public enum MktHistoryDataPos
	{
		TradePrice,
		TradeSize,
		Volume,
		NetChange,
		PercentChange,
		Occurrence,
		Date,
		Time,
		MicroSeconds,
		UnixTime,
		Timestamp,
		FillId,
		BuySell,
		TradeCondPrice,
		TradeCondSize,
		TradeCondition,
		/// <summary>
		/// The S-prefixed group starts at 16 and the P-prefixed group at 20; inserting a member
		/// earlier shifts both.
		/// </summary>
		SDate,
		STime,
		SNanoSeconds,
		SUnixTime,
		PDate,
		PTime,
		PNanoSeconds,
		PUnixTime,
		ExchOrdId,
		AggExchOrdId,
		Vwap,
		VwapLong,
		SessionType,
		ConsVolume,
		TradingVenue,
		TradeTick,
		/// <summary>
		/// SC1 to SC4 take 32 to 35.
		/// </summary>
		SC1,
		SC2,
		SC3,
		SC4
	}
}
