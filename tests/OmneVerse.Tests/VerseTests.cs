using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.prideren.omne.om;
using Xunit;

namespace OmneVerse.Tests
{
    [CollectionDefinition("verse", DisableParallelization = true)]
    public class VerseCollection
    {
    }

    [Collection("verse")]
    public class VerseTests
    {
        internal static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        // the log server: a UDP socket of this machine that takes the verse's log packets
        static readonly UdpClient PRI_oLogServer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        internal static OMNEVerse NewVerse()
        {
            string sLogger = "127.0.0.1:" + ((IPEndPoint)PRI_oLogServer.Client.LocalEndPoint).Port;

            return new OMNEVerse("127.0.0.1:" + FreePort(), "", "", sLogger, "test", "log_net", null, null,
                                 null, null, null, null, false, true, false, false, false);
        }

        [Fact]
        public void A_verse_without_the_licence_fails_with_error_13()
        {
            TestLicence.Withdraw();

            OMException oE = Assert.Throws<OMException>(() => NewVerse());
            Assert.Equal(13, oE.OMgetFirstError());
        }

        [Fact]
        public void A_licensed_verse_starts_its_admin_connector_and_shuts_down()
        {
            TestLicence.Grant();
            OMNEVerse oVerse = NewVerse();
            try
            {
                Assert.NotNull(oVerse.OMgetDeviceInState(oVerse.OMgetAdminName(), OMStatus.DEVICE_OPEN,
                                                         OMDeviceInfo.CONNECTOR_DEVICE, false));
            }
            finally
            {
                oVerse.OMshutdown();
            }
            Assert.Null(oVerse.OMgetDeviceInState(oVerse.OMgetAdminName(), OMStatus.DEVICE_STATE_ANY,
                                                  OMDeviceInfo.ANY_DEVICE, false));
        }
    }
}
