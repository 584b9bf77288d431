/*
 * Counts how often a host name has been seen and when: the add time and last-seen time are local
 * DateTime values, and the count starts at 1 on construction. OMinc moves the last-seen time to
 * now and adds one to the count.
 */
using System;

namespace com.prideren.omne.om
{
    public class OMBlackHost
    {
        private String PRI_sName;
        private DateTime PRI_oAddTime;
        private DateTime PRI_oLastTime;
        private Int32 PRI_iEncounters;
        
        public OMBlackHost(String sName)
        {
            PRI_sName = sName;
            PRI_oAddTime = DateTime.Now;
            PRI_oLastTime = DateTime.Now;
            PRI_iEncounters = 1;
        }
        
        public String OMgetHost()
        {
            return PRI_sName;
        }

        public long OMgetAddMillis()
        {
            // The local time is converted to UTC, and the .NET tick count at the Unix epoch is
            // subtracted. Dividing by 10000 then turns 100-nanosecond ticks into milliseconds.
            return (PRI_oAddTime.ToUniversalTime().Ticks - 621355968000000000L) / 10000L;
        }

        public long OMgetLastMillis()
        {
            return (PRI_oLastTime.ToUniversalTime().Ticks - 621355968000000000L) / 10000L;
        }

        public Int32 OMgetEncounters()
        {
            return PRI_iEncounters;
        }
        public void OMinc()
        {
            PRI_oLastTime = DateTime.Now;
            PRI_iEncounters += 1;
        }
    }
}
