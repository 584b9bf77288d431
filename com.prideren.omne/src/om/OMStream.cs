using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace com.prideren.omne.om
{
    /// <summary>
    /// A message stream. On the wire each message is framed by a 4 byte length in network byte
    /// order, not counting itself. With the compressed encoding the body is deflated and the top
    /// bit of the length marks it, so a reader knows what it got whatever its own encoding.
    /// Several NM messages can travel in one frame; the reader's NM walks them one by one.
    /// </summary>
    public class OMStream : OMRawStream
    {
        public const int OMSTREAM_INFILE = 1;
        public const int OMSTREAM_OUTFILE = 2;

        protected const long DEFLATED = 0x80000000L;

        protected internal int PRO_iEncoding;
        // true to trace the connection steps
        protected internal bool PRO_bTrace;

        public OMStream() : base()
        {
            PRO_iEncoding = OMTags.OM_ENCODED_BIN;
            PRO_bTrace = OMMisc.OMisEnvYes("MML_TRACE_CONNECT");
        }

        protected internal virtual void initEncoding(int iEncoding)
        {
            PRO_iEncoding = iEncoding;
        }

        public virtual int OMgetEncoding()
        {
            return PRO_iEncoding;
        }

        /// <summary>
        /// Records the two end points of the connection in both sets of meters.
        /// </summary>
        protected internal virtual void setAddresses(IPEndPoint oLocal, IPEndPoint oPeer)
        {
            OMAddress oLocalAddr = toAddress(oLocal);
            OMAddress oPeerAddr = toAddress(oPeer);

            PRO_oMeters.PRO_oLocalAddress = oLocalAddr;
            PRO_oMeters.PRO_oPeerAddress = oPeerAddr;
            PRO_oLifeTimeMeters.PRO_oLocalAddress = oLocalAddr;
            PRO_oLifeTimeMeters.PRO_oPeerAddress = oPeerAddr;
        }

        private static OMAddress toAddress(IPEndPoint oEndPoint)
        {
            if (oEndPoint == null)
            {
                return null;
            }
            string sAddr = oEndPoint.Address.ToString();
            OMAddress oAddr = new OMAddress(sAddr, sAddr, oEndPoint.Port, oEndPoint.Address);
            oAddr.OMsetName(sAddr + ":" + oEndPoint.Port);
            return oAddr;
        }

        /// <summary>
        /// The connect time-out in milliseconds (MML_DV_OPEN_TIMEOUT, which gallero sets per system); 0 when connects are not
        /// timed.
        /// </summary>
        protected internal virtual long timeOutRequired()
        {
            string sTimeOut = OMMisc.OMgetEnv("MML_DV_OPEN_TIMEOUT");

            if (sTimeOut == null || sTimeOut.Length == 0)
            {
                return 0;
            }
            return Convert.ToInt64(sTimeOut);
        }

        /// <summary>
        /// Frames the bytes of the buffer as one message in this stream's encoding.
        /// </summary>
        public virtual byte[] wrapMessage(OMByteBuffer oBuf)
        {
            if (oBuf == null)
            {
                throw OMErrors.OMcreate(11, this, "wrapMessage");
            }
            // 1 is binary; 2 (deflate) and 3 (loc/deflate) are compressed, as OmneChannel shows them.
            if (PRO_iEncoding != OMTags.OM_ENCODE_FASTBIN)
            {
                return frame(deflate(oBuf.OMgetData(), oBuf.OMgetCurLen()), true);
            }
            return frame(oBuf.OMgetData(), oBuf.OMgetCurLen(), false);
        }

        public virtual void OMputMessage(OMMessage oMsg)
        {
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMputMessage");
            }
            OMputBuf(oMsg.OMgetBuffer());
        }

        /// <summary>
        /// Sends the whole buffer as one message.
        /// </summary>
        public virtual void OMputBuf(OMByteBuffer oBuf)
        {
            byte[] ayFrame = wrapMessage(oBuf);

            lock (this)
            {
                writeBytes(ayFrame);
                countWrite(oBuf.OMgetCurLen());
            }
        }

        /// <summary>
        /// Sends bytes that are framed already (see wrapMessage).
        /// </summary>
        public virtual void OMputBufRaw(OMByteBuffer oBuf)
        {
            if (oBuf == null)
            {
                throw OMErrors.OMcreate(11, this, "OMputBufRaw");
            }
            lock (this)
            {
                writeBytes(oBuf.OMgetData(), oBuf.OMgetCurLen());
            }
        }

        /// <summary>
        /// Sends a message as it is, whatever the encoding; used for the authentication exchange
        /// before both ends deal in the stream's encoding.
        /// </summary>
        protected internal virtual void putMsgNoLoc(OMMessage oMsg)
        {
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "putMsgNoLoc");
            }
            lock (this)
            {
                writeBytes(frame(oMsg.OMgetData(), oMsg.OMgetMsgLen(), false));
                countWrite(oMsg.OMgetMsgLen());
            }
        }

        /// <summary>
        /// Frames say whether they are deflated, so this reads like OMgetMessage.
        /// </summary>
        protected internal virtual OMMessage getMsgNoLoc()
        {
            return readMessage();
        }

        /// <summary>
        /// Reads the next message; null at the end of the stream.
        /// </summary>
        public virtual OMMessage OMgetMessage()
        {
            return readMessage();
        }

        protected internal virtual OMMessage readMessage()
        {
            byte[] ayHeader = new byte[4];
            byte[] ayData;
            long lLen;
            bool bDeflated;

            if (!OMreadBuffered(ayHeader, 4))
            {
                return null;
            }

            lLen = OMMisc.OMconvertBytesToUInt(ayHeader);
            bDeflated = (lLen & DEFLATED) != 0;
            lLen &= ~DEFLATED;

            ayData = new byte[lLen];
            if (lLen > 0 && !OMreadBuffered(ayData, (int)lLen))
            {
                return null;
            }

            PRO_oMeters.OMincLogicalReads();
            PRO_oLifeTimeMeters.OMincLogicalReads();
            if (lLen > PRO_oMeters.OMgetLargestLogicalRcvd())
            {
                PRO_oMeters.OMsetLargestLogicalRcvd(lLen);
            }
            if (lLen > PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd())
            {
                PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(lLen);
            }

            if (bDeflated)
            {
                ayData = inflate(ayData);
            }
            return new OMMessage(ayData);
        }

        /// <summary>
        /// Closes whatever side of the stream is open.
        /// </summary>
        public virtual void OMcloseStream()
        {
            if (PRO_oIn != null)
            {
                OMcloseInputStream();
            }
            if (PRO_oOut != null)
            {
                OMcloseOutputStream();
            }
        }

        private void countWrite(long lLen)
        {
            PRO_oMeters.OMincLogicalWrites();
            PRO_oLifeTimeMeters.OMincLogicalWrites();
            if (lLen > PRO_oMeters.OMgetLargestLogicalSent())
            {
                PRO_oMeters.OMsetLargestLogicalSent(lLen);
            }
            if (lLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
            {
                PRO_oLifeTimeMeters.OMsetLargestLogicalSent(lLen);
            }
        }

        private static byte[] frame(byte[] ayData, bool bDeflated)
        {
            return frame(ayData, ayData.Length, bDeflated);
        }

        private static byte[] frame(byte[] ayData, int iLen, bool bDeflated)
        {
            byte[] ayFrame = new byte[4 + iLen];

            OMMisc.OMconvertUIntToBytes(ayFrame, 0, bDeflated ? (iLen | DEFLATED) : iLen);
            Array.Copy(ayData, 0, ayFrame, 4, iLen);
            return ayFrame;
        }

        private byte[] deflate(byte[] ayData, int iLen)
        {
            MemoryStream oOut = new MemoryStream();

            using (DeflateStream oZip = new DeflateStream(oOut, CompressionMode.Compress))
            {
                oZip.Write(ayData, 0, iLen);
            }
            return oOut.ToArray();
        }

        private byte[] inflate(byte[] ayData)
        {
            MemoryStream oOut = new MemoryStream();

            try
            {
                using (DeflateStream oZip = new DeflateStream(new MemoryStream(ayData), CompressionMode.Decompress))
                {
                    oZip.CopyTo(oOut);
                }
            }
            catch (InvalidDataException)
            {
                throw OMErrors.OMcreate(1004, this, "OMgetMessage");
            }
            return oOut.ToArray();
        }
    }
}
