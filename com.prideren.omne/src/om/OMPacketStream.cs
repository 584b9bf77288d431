using System;
using com.prideren.omne;
using System.Net.Sockets;
using System.Net;

namespace com.prideren.omne.om
{
	/// <summary>
	///  The OMPacketStream class is the base class for all
	///  classes that denote concrete data streams to be used for reading
	///  packet data.
	///  The subclasses of this class should provide the medium specific
	///  methods for creating packet data.
	/// </summary>
	public class OMPacketStream : OMPrimal
    {

        // the UDP socket                       
        protected internal UdpClient PRO_oDatagramSocket;

        // keeps the stats on the amount of bytes written and read and some
        // limited information about the physical packets written and read.
        protected internal OMStreamMeters PRO_oMeters;

        // buffer that is used to send data
        protected internal OMByteBuffer PRO_oBuffer;

        // type of this packet stream
        protected internal int PRO_iType;

        // name of the packet stream
        protected internal string PRO_sName;

        // the constructor that must be called by the subclasses
        public OMPacketStream()
        {
            // Subclasses rely on the meters and the send buffer existing as soon as construction
            // ends.
            initOMPacketStream();
        }

        /// <summary>
        /// Returns the OMname name of this stream instance.
        /// </summary>
        /// <returns> string
        /// </returns>
        public virtual string OMgetName()
        {

            return (PRO_sName);
        }

        /// <summary>
        /// Sets the given name as the name of this stream.
        /// OMNE does not use this name at all, it is
        /// for the debugging and meter display purposes only.
        /// </summary>
        /// <param name="sName"> </param>
        public virtual void OMsetName(string sName)
        {

            PRO_sName = sName;
        }

        /// <summary>
        /// Returns a snaphot of the metric values collected for the associated
        /// channel by its thread.  This snapshot contains the metrics accumulated
        /// since the last invocation of the resetMeters() 
        /// on the channel was created.
        /// </summary>
        /// <returns> OMStreamMeters
        /// </returns>
        /// <seealso cref= OMStreamMeters </seealso>
        /// <seealso cref= resetMeters() </seealso>
        /// <seealso cref= OMgetMessage() </seealso>
        /// <seealso cref= OMputMessage() </seealso>
        public virtual OMStreamMeters OMgetMeters()
        {

            return (PRO_oMeters);
        }

        /// <summary>
        /// Resets the counters in the meters associated with the stream
        /// channel of this object.
        /// </summary>
        /// <seealso cref= resetMeters() </seealso>
        /// <seealso cref= OMgetMessage() </seealso>
        /// <seealso cref= OMputMessage() </seealso>
        public virtual void OMresetMeters()
        {

            PRO_oMeters.OMreset();
        }


        /// <summary>
        /// sets the current Net.Sockets.UdpClient to the argument DatagramSocket.
        /// </summary>
        /// <param name="oSocket"> the Datagram socket </param>
        /// <exception cref="OMException.Exception"> OM_NO_DATA_SOCKET
        /// The parameter is null. </exception>
        public virtual void OMsetPacketStream(UdpClient oSocket)
        {

            // A null socket is rejected here, so a later null only arises if the socket was never
            // set.
            if (oSocket == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsetPacketStream");
            }
            PRO_oDatagramSocket = oSocket;
        }

        /// <summary>
        /// sets the type of this packet stream instance. The argument iType must be
        /// one of:   READ_MODE, WRITE_MODE, or READWRITE_MODE.
        /// this method does not affect the user view of the signalling
        /// system because no signalling is possible.
        /// </summary>
        /// <param name="iType"> the input mode of the message stream </param>
        /// <exception cref="OMException.Exception"> OM_BAD_PKT_STREAM_TYPE
        /// The argument is not a valid mode. </exception>
        public virtual void OMsetType(int iType)
        {

            // Only 1, 2 and 3 are valid; 1 blocks writes in OMputMessage and 2 blocks reads in
            // OMgetMessage.
            if (iType != 1 && iType != 2 && iType != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMsetType");
            }

            PRO_iType = iType;
        }

        /// <summary>
        /// builds and writes a datagram with the given message.
        /// 
        /// The message is wrapped with a 4 byte length indicator
        /// which specifies the length of the message that follows.
        /// This length is transmitted in network byte order.
        /// The length value excludes the length of the length field.
        /// The value is unsigned.
        /// </summary>
        /// <param name="oMsg"> a message </param>
        /// <exception cref="OMException.Exception"> OM_NO_DATA_SOCKET
        /// The Net.Sockets.UdpClient has not been set (is null)
        /// or the OMMessage given as the argument is null.
        ///  
        ///  OM_MSG_TOO_LARGE
        ///  The OMMessage given as the argument is larger than the MAX_DATAGRAM_LEN. </exception>
        /// <seealso cref= OMgetMessage() </seealso>
        /// <seealso cref= OMgetMeters() </seealso>
        /// <seealso cref= OMresetMeters() </seealso>
        public virtual void OMputMessage(OMMessage oMsg)
        {

            int iLen = 0;

            byte[] aHeader = null;

            // does this stream have an bytestream
            if ((PRO_oDatagramSocket == null) || (oMsg == null))
            {
                throw OMErrors.OMcreate(11, this, "OMputMessage");
            }

            // The limit applies to the payload only, so a datagram can be up to MAX_DATAGRAM_LEN +
            // 4 bytes, which is the size of PRO_oBuffer.
            if (oMsg.OMgetMsgLen() > com.prideren.omne.om.OMPacketStream.MAX_DATAGRAM_LEN)
            {
                throw OMErrors.OMcreate(1005, this, "OMputMessage");
            }

            // A stream of type 1 is read-only and refuses to send.
            if (PRO_iType == 1)
            {
                throw OMErrors.OMcreate(6, this, "OMputMessage");
            }

            // get message of bytes
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMputMessage");
            }

            // iLen temporarily holds length of message only
            iLen = oMsg.OMgetMsgLen();

            // construct length header in network byte order
            aHeader = OMMisc.OMconvertIntToBytes(iLen);

            // clear internal buffer and append actual byte buffer
            PRO_oBuffer.OMreset();
            // The header goes first so the receiver can read the payload length from the first
            // four bytes; for a 100-byte message the datagram is 104 bytes.
            PRO_oBuffer.OMappend(aHeader);
            PRO_oBuffer.OMappend(oMsg.OMgetBuffer());

            // write full datagram to network
            try
            {
                // A single send carries header and payload together, so each message is exactly
                // one datagram.
                PRO_oDatagramSocket.Send(PRO_oBuffer.OMgetData(), PRO_oBuffer.OMgetCurLen());
            }
            catch (ArgumentException)
            {
                throw OMErrors.OMcreate(6, this, "OMputMessage");
            }
            catch (ObjectDisposedException)
            {
                throw OMErrors.OMcreate(1001, this, "OMputMessage");
            }
            catch (InvalidOperationException)
            {
                // Invalid-operation and socket errors both map to code 1001, so callers cannot
                // tell them apart.
                throw OMErrors.OMcreate(1001, this, "OMputMessage");
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1001, this, "OMputMessage");
            }

            // collect metrics
            if (iLen > PRO_oMeters.OMgetLargestLogicalSent())
            {
                // Logical size excludes the header; the physical size checked next includes the 4
                // header bytes.
                PRO_oMeters.OMsetLargestLogicalSent(iLen);
            }

            if (PRO_oBuffer.OMgetCurLen() > PRO_oMeters.OMgetLargestPhysicalSent())
            {
                PRO_oMeters.OMsetLargestPhysicalSent(PRO_oBuffer.OMgetCurLen());
            }

            // Counts header plus payload, so a 100-byte message adds 104 bytes sent.
            PRO_oMeters.OMincBytesSent(PRO_oBuffer.OMgetCurLen());
            PRO_oMeters.OMincLogicalWrites();
            PRO_oMeters.OMincPhysicalWrites();
        }

        /// <summary>
        /// Returns the Net.Sockets.UdpClient associated to this packet stream or null.
        /// </summary>
        /// <returns> Net.Sockets.UdpClient
        /// </returns>
        public virtual UdpClient OMgetPacketStream()
        {

            return (PRO_oDatagramSocket);
        }

        /// <summary>
        /// Returns a received message 
        /// received from the associated datagram socket.
        /// Valid messages must be preceded by the msg length
        /// in network byte order.
        /// The length field in the received datagram does not include its length.
        /// This method unwraps the length header and returns the expected message.
        /// </summary>
        /// <returns> OMMessage </returns>
        /// <exception cref="OMException.Exception"> OM_NO_DATA_SOCKET
        /// If no data socket was set.
        /// 
        /// OM_MSG_TOO_SMALL
        /// If there was incomplete data (Only part of message header
        /// received) or if the remaining length of the datagram is smaller
        /// than the length indicated in the header
        /// 
        /// OM_MSG_TOO_LARGE
        /// If the message length in the header is larger than the maximum
        /// datagram length </exception>
        /// <seealso cref= OMputMessage() </seealso>
        /// <seealso cref= OMgetMeters() </seealso>
        /// <seealso cref= OMresetMeters </seealso>
        public virtual OMMessage OMgetMessage()
        {
            // Int64 holds the unsigned 32-bit header value without going negative.
            Int64 headerLength = 0;
            byte[] oHeaderBuffer = null;

            OMMessage oMsg = null;



            if (PRO_oDatagramSocket == null)
            {
                throw OMErrors.OMcreate(11, this, "OMgetMessage");
            }

            // A stream of type 2 is write-only and refuses to read.
            if (PRO_iType == 2)
            {
                throw OMErrors.OMcreate(6, this, "OMgetMessage");
            }

            // The shared buffer is cleared so the new datagram starts at offset 0, where the
            // header is read from.
            PRO_oBuffer.OMreset();
            try
            {
                IPEndPoint endIp = new IPEndPoint(IPAddress.Any, 0);

                PRO_oBuffer.OMappend(PRO_oDatagramSocket.Receive(ref endIp));
            }
            catch (System.IO.IOException e)
            {
                throw OMErrors.OMcreate(1001, this, "OMgetMessage");
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1001, this, "OMgetMessage");
            }

            // too small
            if (PRO_oBuffer.OMgetCurLen() < 4)
            {
                // Fewer than 4 bytes cannot hold the length header.
                throw OMErrors.OMcreate(7, this, "OMgetMessage");
            }

            // get the first four bytes
            oHeaderBuffer = new byte[4];
            Array.Copy(PRO_oBuffer.OMgetData(), 0, oHeaderBuffer, 0, 4);
            // The first four bytes are read as an unsigned length in network byte order.
            headerLength = OMMisc.OMconvertBytesToUInt(oHeaderBuffer);

            // check the range of the value
            if (headerLength <= 0)
            {
                // A zero length is refused, so an empty message cannot be received.
                throw OMErrors.OMcreate(6, this, "OMgetMessage");
            }

            if (headerLength > com.prideren.omne.om.OMPacketStream.MAX_DATAGRAM_LEN)
            {
                throw OMErrors.OMcreate(1005, this, "OMgetMessage");
            }

            // Extra bytes past the stated length are accepted and ignored; too few bytes are an
            // error.
            if (headerLength > (PRO_oBuffer.OMgetCurLen() - 4))
            {
                throw OMErrors.OMcreate(7, this, "OMgetMessage");
            }

            if (headerLength > PRO_oMeters.OMgetLargestLogicalRcvd())
            {
                PRO_oMeters.OMsetLargestLogicalRcvd(headerLength);
            }

            try
            {
                // clone OMByteBuffer
                OMByteBuffer oClone = new OMByteBuffer((int) headerLength);
                // Only the stated payload is copied, skipping the 4-byte header.
                oClone.OMappend(PRO_oBuffer.OMgetData(), 4, (int) headerLength);

                oMsg = new OMMessage(oClone, false);
            }
            catch (OMException e)
            {
                throw OMErrors.OMcreate(1004, this, "OMgetMessage");
            }

            PRO_oMeters.OMincLogicalReads();
            PRO_oMeters.OMincPhysicalReads();

            // Counts the header plus the stated length, so trailing bytes beyond the stated length
            // are not counted.
            PRO_oMeters.OMincBytesRecv(4 + (int) headerLength);

            return (oMsg);
        }

        protected internal virtual void initOMPacketStream()
        {
            PRO_oMeters = new OMStreamMeters();

            // Sized to hold the largest allowed datagram: 32768 + 4 = 32772 bytes.
            PRO_oBuffer = new OMByteBuffer(4 + com.prideren.omne.om.OMPacketStream.MAX_DATAGRAM_LEN);
        }


        /// <summary>
        /// A public static field, so changing it affects every stream, including buffers allocated
        /// after the change.
        /// </summary>
        public static int MAX_DATAGRAM_LEN = 32768;

    }

}
