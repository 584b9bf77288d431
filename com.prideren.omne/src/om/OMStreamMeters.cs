using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Traffic counters of one stream: logical (messages) and physical (reads and writes on the
    /// medium) counts, byte totals, the largest sizes seen, the times of the last read and write,
    /// and the two end points of the connection.
    /// </summary>
    public class OMStreamMeters : OMMeters
    {
        protected internal long PRO_lBytesSent;
        protected internal long PRO_lBytesRecv;
        protected internal long PRO_lLogicalReads;
        protected internal long PRO_lLogicalWrites;
        protected internal long PRO_lPhysicalReads;
        protected internal long PRO_lPhysicalWrites;
        protected internal long PRO_lLargestLogicalSent;
        protected internal long PRO_lLargestLogicalRcvd;
        protected internal long PRO_lLargestPhysicalSent;
        protected internal long PRO_lLargestPhysicalRcvd;
        protected internal DateTime PRO_oLastRead;
        protected internal DateTime PRO_oLastWrite;
        protected internal OMAddress PRO_oLocalAddress;
        protected internal OMAddress PRO_oPeerAddress;

        public OMStreamMeters()
        {
            PRO_oLastRead = PRO_oCreationTime;
            PRO_oLastWrite = PRO_oCreationTime;
        }

        public virtual long OMgetBytesSent()
        {
            return PRO_lBytesSent;
        }

        public virtual long OMgetBytesRecv()
        {
            return PRO_lBytesRecv;
        }

        public virtual long OMgetLogicalReads()
        {
            return PRO_lLogicalReads;
        }

        public virtual long OMgetLogicalWrites()
        {
            return PRO_lLogicalWrites;
        }

        public virtual long OMgetPhysicalReads()
        {
            return PRO_lPhysicalReads;
        }

        public virtual long OMgetPhysicalWrites()
        {
            return PRO_lPhysicalWrites;
        }

        public virtual long OMgetLargestLogicalSent()
        {
            return PRO_lLargestLogicalSent;
        }

        public virtual long OMgetLargestLogicalRcvd()
        {
            return PRO_lLargestLogicalRcvd;
        }

        public virtual long OMgetLargestPhysicalSent()
        {
            return PRO_lLargestPhysicalSent;
        }

        public virtual long OMgetLargestPhysicalRcvd()
        {
            return PRO_lLargestPhysicalRcvd;
        }

        public virtual void OMsetLargestLogicalSent(long lLen)
        {
            PRO_lLargestLogicalSent = lLen;
        }

        public virtual void OMsetLargestLogicalRcvd(long lLen)
        {
            PRO_lLargestLogicalRcvd = lLen;
        }

        public virtual void OMsetLargestPhysicalSent(long lLen)
        {
            PRO_lLargestPhysicalSent = lLen;
        }

        public virtual void OMsetLargestPhysicalRcvd(long lLen)
        {
            PRO_lLargestPhysicalRcvd = lLen;
        }

        public virtual void OMincBytesSent(long lLen)
        {
            PRO_lBytesSent += lLen;
        }

        public virtual void OMincBytesRecv(long lLen)
        {
            PRO_lBytesRecv += lLen;
        }

        public virtual void OMincLogicalReads()
        {
            PRO_lLogicalReads++;
        }

        public virtual void OMincLogicalWrites()
        {
            PRO_lLogicalWrites++;
        }

        // Each physical read or write also stamps the time shown as "Read at" / "Wrote at".
        public virtual void OMincPhysicalReads()
        {
            PRO_lPhysicalReads++;
            PRO_oLastRead = DateTime.Now;
        }

        public virtual void OMincPhysicalWrites()
        {
            PRO_lPhysicalWrites++;
            PRO_oLastWrite = DateTime.Now;
        }

        public virtual DateTime OMgetLastReadTime()
        {
            return PRO_oLastRead;
        }

        public virtual DateTime OMgetLastWriteTime()
        {
            return PRO_oLastWrite;
        }

        public virtual string OMgetFmtLastReadTime()
        {
            return OMMisc.OMgetFmtTime(PRO_oLastRead, 3);
        }

        public virtual string OMgetFmtLastReadDate()
        {
            return OMMisc.OMgetFmtTime(PRO_oLastRead, 1);
        }

        public virtual string OMgetFmtLastWriteTime()
        {
            return OMMisc.OMgetFmtTime(PRO_oLastWrite, 3);
        }

        public virtual string OMgetFmtLastWriteDate()
        {
            return OMMisc.OMgetFmtTime(PRO_oLastWrite, 1);
        }

        public virtual OMAddress OMgetLocalAddress()
        {
            return PRO_oLocalAddress;
        }

        public virtual OMAddress OMgetPeerAddress()
        {
            return PRO_oPeerAddress;
        }

        /// <summary>
        /// Clears the counters; the end points stay, since the connection is the same.
        /// </summary>
        public override void OMreset()
        {
            PRO_lBytesSent = 0;
            PRO_lBytesRecv = 0;
            PRO_lLogicalReads = 0;
            PRO_lLogicalWrites = 0;
            PRO_lPhysicalReads = 0;
            PRO_lPhysicalWrites = 0;
            PRO_lLargestLogicalSent = 0;
            PRO_lLargestLogicalRcvd = 0;
            PRO_lLargestPhysicalSent = 0;
            PRO_lLargestPhysicalRcvd = 0;
            base.OMreset();
        }
    }
}
