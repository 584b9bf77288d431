/*
 * Builds a client-side UDP stream. The constructor checks that host and name are present and that
 * the port lies in 0 to 65535. initClientPacketStream then resolves the host, picks an IPv4
 * address, connects a UdpClient to it and hands it to the base packet stream with type 3.
 * Resolution and socket failures become error 1001, and bad arguments become error 6.
 */
using System;
using System.Net;
using System.Net.Sockets;

using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.om
{
	public class OMClientPacketStream : OMPacketStream
    {
        /// <summary> Constructor for a client side datagram stream serving an OmneLink
		/// client.
		/// </summary>
		public OMClientPacketStream(String   sHostName,
									int    iPort,
									String   sName)
		{
			if ((sHostName == null) || (sName == null))
			{
				throw OMErrors.OMcreate(11, this, "OMClientPacketStream");
			}
			if ((iPort < 0) || (iPort > 65535))
			{
                throw OMErrors.OMcreate(6, this, "OMClientPacketStream");
            }

            initClientPacketStream(sHostName, iPort, sName);
        }

        /// <summary>
        /// Closes the datagram socket held by the base class if one is set; otherwise it does
        /// nothing.
        /// </summary>
        public virtual void OMclosePacketStream()
        {
            if (PRO_oDatagramSocket != null)
            {
                PRO_oDatagramSocket.Close();
            }
        }

        protected internal virtual void initClientPacketStream(string sHostName,
                                                       int    iPort,
                                                       string  sName)
        {
            UdpClient oDatagramSocket = null;
            IPAddress[] ipv4Addresses = null;
            IPHostEntry entry;

            try
            {
                entry = OMMisc.OMresolve(sHostName);
                ipv4Addresses = entry.AddressList;
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1001, this, "initClientPacketStream");
            }

            IPAddress ipv4Address = null;
            // The first InterNetwork (IPv4) address in resolver order is used. A host that
            // resolves only to IPv6 addresses fails with error 1001.
            for (int i = 0; i < ipv4Addresses.Length; i++)
            {
                if (ipv4Addresses[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    ipv4Address = ipv4Addresses[i];
                    break;
                }
            }

            if (ipv4Address == null)
            {
                throw OMErrors.OMcreate(1001, this, "initClientPacketStream");
            }

            try
            {
                oDatagramSocket =
                    new UdpClient();

                // For UDP, Connect sends nothing. It only fixes the default remote endpoint, so
                // later sends and receives use this address and port.
                oDatagramSocket.Connect(ipv4Address, iPort);
            }
            catch (ObjectDisposedException)
            {
                throw OMErrors.OMcreate(1001, this, "initClientPacketStream");
            }
            catch (ArgumentException)
            {
                throw OMErrors.OMcreate(6, this, "initClientPacketStream");
            }
            catch (SocketException)
            {
                throw OMErrors.OMcreate(1001, this, "initClientPacketStream");
            }

            OMsetName(sName);
            OMsetPacketStream(oDatagramSocket);
            OMsetType(3);
        }
    }
}
