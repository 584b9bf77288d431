using System;
using System.Collections;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	/// <summary> This class implements a measurment tool for messages and data throughput seen by
	/// a particular <see cref="com.prideren.omne.ose.WatchInfo">watch</see>. It also supports
	/// latency measurements and can maintain a breakdown by field key values. The
	/// default case (i.e., a watch configured with no key values) produces aggregate
	/// counts by watch. Use the
	/// <see cref="com.prideren.omne.ose.WatchInfo.setKeyBreakdown">setKeyBreakdown</see>
	/// method to produce watch breakdown using one or more key fields.
	/// An <c>ElseCounter</c> object is instantiated by the OSE whenever a watch is
	/// registered with the <c>OmneStreamEngine</c>. Use the
	/// <see cref="com.prideren.omne.ose.WatchInfo.getMessageRate">getMessageRate</see>
	/// method to obtain the <c>ElseCounter</c> instance for that watch.
	/// <p>
	/// To evaluate and clear counters for an <c>ElseCounter</c> instance in a
	/// single-threaded GUI:<br>
	/// 1) Call the <c>ElseCounter.ToString()</c> method to ouput the counter data<br>
	/// 2) Call <c>ElseCounter.reset()</c> to reset the counters to 0
	/// </p>
	/// <p>
	/// In a multithreaded client, to safely access <c>ElseCounter</c> values without
	/// data races, use a <c>lock</c> statement on either the watch object
	/// or the <c>OmneStreamEngine</c> object.
	/// </p>
	/// </summary>
	public class ElseCounter: OMPrimal
	{
		//  ----< data >-------------------------------------------------------

		internal WatchInfo			PRO_oWatch;
		/// <summary>
		/// Holds the totals across all keys; every message is counted here whether or not a key
		/// breakdown is active.
		/// </summary>
		internal ElseMeter			PRO_oMeter;
		/// <summary>
		/// Null unless the watch has at least one subscribed field with no data value; when set, it
		/// maps the key string built by getKey to that key's ElseMeter.
		/// </summary>
		internal IDictionary		PRO_oCounters;
		internal DateTime			PRO_oStartTime;
		internal DateTime			PRO_oResetTime;
		/// <summary>
		/// Added to every latency sample, in seconds; it is read from the channel at construction
		/// and again on each reset.
		/// </summary>
		internal double				PRO_dOffSet;

		//  ----< methods >----------------------------------------------------

		/// <exclude/>
		protected internal ElseCounter (WatchInfo oWatch)
		{
			PRO_oWatch = oWatch;
			PRO_oStartTime = DateTime.Now;
			PRO_oResetTime = DateTime.Now;
			OMField [] aoSubFlds;
			// A subscribe-all watch never gets a key breakdown, because the empty field array
			// below leaves the loop with nothing to test.
			if (PRO_oWatch.PRO_bSubAll)
			{
				aoSubFlds = new OMField [0];
			}
			else
			{
				aoSubFlds = PRO_oWatch.getSubscriptions();
			}
			for (int i=0; i<aoSubFlds.Length; i++)
			{
				// A subscribed field with no value means "break down by this field's value", so
				// one such field is enough to switch on per-key counting.
				if (aoSubFlds [i].OMgetCurLen() == 0)
				{
					//  use key breakdown 
					PRO_oCounters = new Hashtable();
					break;
				}
			}
			PRO_oMeter = new ElseMeter();
			PRO_dOffSet = oWatch.PRO_oEngine.getOmneChannel().timeOffset();
		}

		/// <summary> Update message, data and latency metrics for this watch. This method
		/// is called internally by the OmneStreamEngine for every message received, and
		/// dispatched to this watch. Clients will not need to call this method.
		/// </summary>
		/// <param name="oNm">The OMNM message instance for which to update the ElseCounter
		/// metrics.
		/// </param>
		public void inc (OMNM oNm)
		{
			ElseMeter oMeter;
			string sKey;
			string sSeconds;
			string sNanos;
			long lSeconds;
			long lNanos;
			double dLat = 0;
			bool bLatency = false;
			//  extract the latency data from the app header fields
			sSeconds = oNm.OMgetDataString (50100, 0);
			sNanos = oNm.OMgetDataString (50101, 0);
			if (! OMPage.empty (sSeconds) && ! OMPage.empty (sNanos))
			{
				//  parse out the timestamp
				lSeconds = Convert.ToInt64 (sSeconds);
				lNanos = Convert.ToInt64 (sNanos);
				// The sub-second part is divided by 1000 to give milliseconds; for example, 5
				// seconds and 250000 gives 5*1000 + 250 = 5250 ms.
				long lMillis = lSeconds*1000 + lNanos/1000;
				//  calculate the latency
				DateTime oTime = DateTime.Now;
				// 621355968000000000 is the tick count at 1970-01-01 UTC, and dividing by 10000
				// turns ticks into milliseconds, so both sides are Unix milliseconds; the result
				// is then converted to seconds.
				dLat = ((oTime.ToUniversalTime().Ticks - 621355968000000000L) / 10000) - lMillis;
				dLat /= 1000;
				dLat += PRO_dOffSet;
				bLatency = true;
			}
			//  count message stats by key, if enabled
			if (PRO_oCounters != null)
			{
				// The key is built from the watch's subscribed field ids and this message's values
				// for them, so each distinct combination of values gets its own meter.
				sKey = getKey (oNm);
				oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter == null)
				{
					oMeter = new ElseMeter();
					PRO_oCounters [sKey] = oMeter;
				}
				oMeter.PRO_lMsgs++;
				oMeter.PRO_lBytes += oNm.OMgetCurMsgLen();
				if (bLatency)
				{
					oMeter.PRO_lLatMsgs++;
					oMeter.PRO_dTotLat += dLat;
					if (dLat < oMeter.PRO_dMinLat)
					{
						oMeter.PRO_dMinLat = dLat;
					}
					if (dLat > oMeter.PRO_dMaxLat)
					{
						oMeter.PRO_dMaxLat = dLat;
					}
				}
			}
			//  update the total message stats
			PRO_oMeter.PRO_lMsgs++;
			PRO_oMeter.PRO_lBytes += oNm.OMgetCurMsgLen();
			if (bLatency)
			{
				PRO_oMeter.PRO_lLatMsgs++;
				PRO_oMeter.PRO_dTotLat += dLat;
				if (dLat < PRO_oMeter.PRO_dMinLat)
				{
					PRO_oMeter.PRO_dMinLat = dLat;
				}
				if (dLat > PRO_oMeter.PRO_dMaxLat)
				{
					PRO_oMeter.PRO_dMaxLat = dLat;
				}
			}
		}

		/// <summary> Retrieve the total messages received for this watch.
		/// </summary>
		/// <returns> The total number of messages received.
		/// </returns>
		public long messages ()
		{
			return PRO_oMeter.PRO_lMsgs;
		}
		/// <summary> Retrieve the total messages received for the message stream identified by
		/// a key.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The total number of messages received for the message stream
		/// identified by a key.
		/// </returns>
		public long messages (string [] asKeys)
		{
			// Returns -1 when breakdown is on but the key has never been seen; when breakdown is
			// off, the key is ignored and the total is returned.
			long lVal = -1;
			if (PRO_oCounters != null)
			{
				string sKey = getKey (asKeys);
				ElseMeter oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter != null)
				{
					lVal = oMeter.PRO_lMsgs;
				}
			}
			else
			{
				lVal = PRO_oMeter.PRO_lMsgs;
			}
			return lVal;
		}

		/// <summary> Retrieve the total bytes received for this watch.
		/// </summary>
		/// <returns> The total number of bytes received.
		/// </returns>
		public long bytes ()
		{
			return PRO_oMeter.PRO_lBytes;
		}
		/// <summary> Retrieve the total bytes received for the message stream identified by a
		/// key.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The total number of bytes received for the messages stream identified
		/// by a key.
		/// </returns>
		public long bytes (string [] asKeys)
		{
			long lVal = -1;
			if (PRO_oCounters != null)
			{
				string sKey = getKey (asKeys);
				ElseMeter oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter != null)
				{
					lVal = oMeter.PRO_lBytes;
				}
			}
			else
			{
				lVal = PRO_oMeter.PRO_lBytes;
			}
			return lVal;
		}

		/// <summary> Retrieve the rate that messages are being received for this watch, as a
		/// messages per second value.
		/// </summary>
		/// <returns> The message rate, in messages per second.
		/// </returns>
		public double msgRate ()
		{
			return rate (PRO_oMeter.PRO_lMsgs);
		}
		/// <summary> Retrieve the rate that messages are being received for the message stream
		/// identified by a key, as a messages per second value.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The message rate for the message stream identified by a key, in
		/// messages per second.
		/// </returns>
		public double msgRate (string [] asKeys)
		{
			// A -1 from an unknown key gives a small negative rate rather than an error.
			return rate (messages(asKeys));
		}
		
		/// <summary> Retrieve the rate that message data is being received for this watch, as a
		/// bytes per second value.
		/// </summary>
		/// <returns> The message rate, in bytes per second.
		/// </returns>
		public double byteRate ()
		{
			return rate (PRO_oMeter.PRO_lBytes);
		}
		/// <summary> Retrieve the rate that message data is being received for the message
		/// stream identified by a key, as a bytes per second value.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The message rate for the message stream identified by a key, in
		/// bytes per second.
		/// </returns>
		public double byteRate (string [] asKeys)
		{
			return rate (bytes(asKeys));
		}
		
		/// <summary> Retrieve the total number of latency-visible messages received for this
		/// watch.
		/// </summary>
		/// <returns> The total number of latency-visible messages received.
		/// </returns>
		public long latencyMsgs ()
		{
			return PRO_oMeter.PRO_lLatMsgs;
		}
		/// <summary> Retrieve the total number of latency-visible messages received for the
		/// message stream identified by a key.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The total number of latency messages received for the message
		/// stream identified by a key.
		/// </returns>
		public long latencyMsgs (string [] asKeys)
		{
			// Unlike messages and bytes, this returns -1 when there is no key breakdown instead of
			// falling back to the total.
			long lVal = -1;
			if (PRO_oCounters != null)
			{
				string sKey = getKey (asKeys);
				ElseMeter oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter != null)
				{
					lVal = oMeter.PRO_lLatMsgs;
				}
			}
			return lVal;
		}
		
		/// <summary> Retrieve the maximum latency seen by this watch, as a value in seconds.
		/// </summary>
		/// <returns> The maximum latency seen on this watch, in seconds.
		/// </returns>
		public double maxLatency ()
		{
			// Before any latency sample this still holds Double.MinValue, the meter's starting
			// value.
			return PRO_oMeter.PRO_dMaxLat;
		}
		/// <summary> Retrieve the maximum latency seen on the message stream identified by a
		/// key, as a value in seconds.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The maximum latency seen on the message stream identified by a key,
		/// in seconds.
		/// </returns>
		public double maxLatency (string[] asKeys)
		{
			double dVal = -1;
			if (PRO_oCounters != null)
			{
				string sKey = getKey (asKeys);
				ElseMeter oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter != null)
				{
					dVal = oMeter.PRO_dMaxLat;
				}
			}
			return dVal;
		}
		
		/// <summary> Retrieve the minimum latency seen by this watch, as a value in seconds.
		/// </summary>
		/// <returns> The minimum latency seen on this watch, in seconds.
		/// </returns>
		public double minLatency ()
		{
			// Before any latency sample this still holds Double.MaxValue, the meter's starting
			// value.
			return PRO_oMeter.PRO_dMinLat;
		}
		/// <summary> Retrieve the minimum latency seen on the message stream identified by a
		/// key, as a value in seconds.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The minimum latency seen on the message stream identified by a key,
		/// in seconds.
		/// </returns>
		public double minLatency (string[] asKeys)
		{
			double dVal = -1;
			if (PRO_oCounters != null)
			{
				string sKey = getKey (asKeys);
				ElseMeter oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter != null)
				{
					dVal = oMeter.PRO_dMinLat;
				}
			}
			return dVal;
		}
		
		/// <summary> Retrieve the average (mean) latency seen by this watch, as a value in
		/// seconds.
		/// </summary>
		/// <returns> The average latency seen on this watch, in seconds.
		/// </returns>
		public double latency ()
		{
			if (PRO_oMeter.PRO_lLatMsgs > 0)
			{
				return (PRO_oMeter.PRO_dTotLat / PRO_oMeter.PRO_lLatMsgs);
			}
			// -1 marks "no latency samples yet" and avoids dividing by zero.
			return -1;
		}
		/// <summary> Retrieve the average (mean) latency seen on the message stream identified
		/// by a key, as a value in seconds.
		/// </summary>
		/// <param name="asKeys">An array containing the the string representation of the
		/// key field value(s). The order of the array elements must match the order
		/// of the keys in the <c>setKeyBreakdown</c> call.
		/// </param>
		/// <returns> The average latency seen on the message stream identified by a key,
		/// in seconds.
		/// </returns>
		public double latency (string[] asKeys)
		{
			double dVal = -1;
			if (PRO_oCounters != null)
			{
				string sKey = getKey (asKeys);
				ElseMeter oMeter = (ElseMeter) PRO_oCounters [sKey];
				if (oMeter != null)
				{
					if (oMeter.PRO_lLatMsgs > 0)
					{
						dVal = (oMeter.PRO_dTotLat / oMeter.PRO_lLatMsgs);
					}
					else
					{
						dVal = -1;
					}
				}
			}
			return dVal;
		}
		
		/// <summary> Clear all accumulated counter metrics for the watch.</summary>
		public void reset ()
		{
			// Rates are measured from this time, so a reset also restarts the rate window; the
			// start time is left unchanged.
			PRO_oResetTime = DateTime.Now;
			//  clear counters
			PRO_oMeter = new ElseMeter();
			//  recalculate timestamp offset
			PRO_dOffSet = PRO_oWatch.PRO_oEngine.getOmneChannel().timeOffset();
			if (PRO_oCounters != null)
			{
				// A new table is created only when breakdown was already on, so reset never
				// switches breakdown on or off.
				PRO_oCounters = new Hashtable();
			}
		}

		/// <summary> Formatter to produce formatted output with message stats for the
		/// <c>ElseCounter</c>.
		/// </summary>
		/// <returns> The string containing the formatted message statistics.</returns>
		public override string ToString ()
		{
			StringBuilder oOut = new StringBuilder();
			StringBuilder oKey = new StringBuilder();
			OMField [] aoFlds;
			IList oKeyList;
			ElseMeter oMeter;
			String sKey;
			DateTime oCurTime = DateTime.Now;
			TimeSpan oTimer;
			TimeSpan oResetTimer;
			double dSecs;
			double dRate;
			double dByteRate;
			long lVal;
			long lMillis;
			
			if (PRO_oWatch.PRO_bSubAll)
			{
				aoFlds = new OMField [0];
			}
			else
			{
				aoFlds = PRO_oWatch.getSubscriptions();
			}
			for (int i=0; i<aoFlds.Length; i++)
			{
				// The header key lists each subscribed field as id<value>, joined by "."; a field
				// with an empty value shows as id<>.
				oKey.Append(aoFlds [i].OMgetFieldId());
				oKey.Append("<");
				if (aoFlds [i].OMgetCurLen() > 0)
				{
					oKey.Append(aoFlds [i].OMgetDataString());
				}
				oKey.Append(">");
				if (i < aoFlds.Length-1)
				{
					oKey.Append(".");
				}
			}
			sKey = oKey.ToString();
			oTimer = oCurTime.Subtract(PRO_oStartTime);
			oResetTimer = oCurTime.Subtract(PRO_oResetTime);
			oOut.Append("     Key : " + sKey + "\n");
			// Converts the time to Unix seconds: ticks since 1970 divided by 10000000 ticks per
			// second.
			lVal = (PRO_oStartTime.Ticks - 621355968000000000) / 10000000;
			lMillis = PRO_oStartTime.Millisecond;
			oOut.Append(" Started : " + lVal.ToString() + "." + lMillis.ToString("000") + 
				" (" + (long) oTimer.TotalSeconds + "." + oTimer.Milliseconds.ToString("000") + 
				" seconds ago)\n");
			lVal = (PRO_oResetTime.Ticks - 621355968000000000) / 10000000;
			lMillis = PRO_oResetTime.Millisecond;
			oOut.Append("   Reset : " + lVal.ToString() + "." + lMillis.ToString("000") + " (" + (long) oResetTimer.TotalSeconds + "." + oResetTimer.Milliseconds.ToString("000") + 
				" seconds ago)\n");
			oOut.Append("\n");
			//  total counters
			dSecs = oResetTimer.TotalSeconds;
			// Guards the divisions below against a zero elapsed time; unlike rate(), this divides
			// by one second instead of returning 0.
			if (dSecs == 0) 
			{
				dSecs = 1;
			}
			if (PRO_oCounters == null)
			{
				dRate = PRO_oMeter.PRO_lMsgs / dSecs;
				dByteRate = PRO_oMeter.PRO_lBytes / dSecs;
				oOut.Append("Messages : " + String.Format ("{0,12}", PRO_oMeter.PRO_lMsgs) + " ");
				oOut.Append ("(" + String.Format ("{0,12:0.000}", dRate) + " per sec)\n");
				oOut.Append ("   Bytes : " + String.Format ("{0,12}", PRO_oMeter.PRO_lBytes) + " ");
				oOut.Append ("(" + String.Format ("{0,12:0.000}", dByteRate) + " per sec)\n");
				// Min and max are printed only when a sample exists, which avoids showing the
				// MaxValue/MinValue starting values.
				if (latencyMsgs() > 0)
				{
					oOut.Append ("\n");
					oOut.Append (" Latency : " + String.Format ("{0,12:0.000}", latency()) + " (" + latencyMsgs().ToString() + " messages)\n");
					oOut.Append (" Max lat : " + String.Format ("{0,12:0.000}", maxLatency()) + " seconds\n");
					oOut.Append (" Min lat : " + String.Format ("{0,12:0.000}", minLatency()) + " seconds\n");
				}
			}
			else
			{
				//  table format 
				oKeyList = new ArrayList (PRO_oCounters.Keys);
				oOut.Append ("    Messages       Messages         Bytes         Bytes        Latency       Average          Max          Min       Key\n");
				oOut.Append ("                 per second                  per second       messages       latency      latency      latency\n");
				oOut.Append ("\n");
				for (int j=0; j<oKeyList.Count; j++)
				{
					sKey = (string) oKeyList [j];
					oMeter = (ElseMeter) PRO_oCounters [sKey];
					dRate = oMeter.PRO_lMsgs / dSecs;
					dByteRate = oMeter.PRO_lBytes / dSecs;
					if (oMeter.PRO_lLatMsgs > 0)
					{
						oOut.Append (String.Format ("{0,12}   {1,12:0.000}  {2,12}  {3,12:0.000}   {4,12}  {5,12:0.000} {6,12:0.000} {7,12:0.000}   {8}",
							oMeter.PRO_lMsgs, dRate, oMeter.PRO_lBytes, dByteRate, oMeter.PRO_lLatMsgs,
							(oMeter.PRO_dTotLat/oMeter.PRO_lLatMsgs), oMeter.PRO_dMaxLat, oMeter.PRO_dMinLat, sKey));
					}
					else
					{
						oOut.Append (String.Format ("{0,12}   {1,12:0.000}   {2,12}   {3,12:0.000}",
							oMeter.PRO_lMsgs, dRate, oMeter.PRO_lBytes, dByteRate));
						oOut.Append ("      n/a        n/a      n/a      n/a   " + sKey);
					}
					oOut.Append ("\n");
				}
				dRate = PRO_oMeter.PRO_lMsgs / dSecs;
				dByteRate = PRO_oMeter.PRO_lBytes / dSecs;
				oOut.Append ("\n");
				oOut.Append (String.Format ("{0,12}   {1,12:0.000}  {2,12}  {3,12:0.000}    ",
					PRO_oMeter.PRO_lMsgs, dRate, PRO_oMeter.PRO_lBytes, dByteRate));
				oOut.Append ("Total");
				oOut.Append ("\n");
			}
			return oOut.ToString();
		}

		//  ----< helpers >----------------------------------------------------
		
		private double rate (long lVal)
		{
			DateTime oCurTime = DateTime.Now;
			TimeSpan oTimer = oCurTime.Subtract (PRO_oResetTime);
			double dSecs = oTimer.TotalSeconds;
			// Returns 0 when no time has passed since reset, instead of dividing by zero.
			if (dSecs == 0)
			{
				return 0;
			}
			return (lVal / dSecs);
		}
		
		private string getKey (OMNM oNm)
		{
			StringBuilder oKey = new StringBuilder();
			OMField [] aoFlds = PRO_oWatch.getSubscriptions();
			int iFld;
			string sData;
			foreach (OMField oFld in aoFlds)
			{
				iFld = oFld.OMgetFieldId();
				sData = oNm.OMgetDataString (iFld, 0);
				// Each field adds "id=value " with a trailing space; this format must match
				// getKey(string[]) exactly, or lookups from the query methods will miss.
				oKey.Append(iFld + "=" + sData + " ");
			}
			return oKey.ToString();
		}
		
		private string getKey (string [] sKeys)
		{
			StringBuilder oKey = new StringBuilder();
			OMField [] aoFlds = PRO_oWatch.getSubscriptions();
			// The caller's values pair up by position with the subscription fields, so the counts
			// must match.
			if (aoFlds.Length != sKeys.Length)
			{
				throw OMErrors.OMcreate (6, this, "getKey");
			}
			int iFld;
			string sData;
			for (int i=0; i<sKeys.Length; i++)
			{
				iFld = aoFlds [i].OMgetFieldId();
				sData = sKeys [i];
				oKey.Append(iFld + "=" + sData + " ");
			}
			return oKey.ToString();
		}
	}

	/// <summary>
	/// One set of counters; the starting min and max values let the first latency sample replace
	/// both.
	/// </summary>
	internal class ElseMeter
	{
		internal long		PRO_lMsgs;
		internal long		PRO_lBytes;
		internal long		PRO_lLatMsgs;
		internal double		PRO_dMaxLat;
		internal double		PRO_dMinLat;
		internal double		PRO_dTotLat;

		internal ElseMeter()
		{
			PRO_dMinLat = Double.MaxValue;
			PRO_dMaxLat = Double.MinValue;
		}
	}
}
