using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The order windows behind a test-granted licence: orders the server takes once the program
    /// is logged in reach its stores and the windows that list them.
    /// </summary>
    public class OrderWindowsTests : IDisposable
    {
        private static readonly string PRI_sDir = Path.GetDirectoryName(typeof(OrderWindowsTests).Assembly.Location);
        private readonly Server PRI_oServer;

        public OrderWindowsTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(PRI_sDir, "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private Order Place(string sAccount, string sSymbol, string sType, string sPrice)
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(54008, sAccount);
            oRq.OMaddData(10101, "CME");
            oRq.OMaddData(10100, sSymbol);
            oRq.OMaddData(12003, "B");
            oRq.OMaddData(12004, "2");
            oRq.OMaddData(12008, sType);
            if (sPrice != null)
                oRq.OMaddData(10306, sPrice);
            string sError;
            Order o = PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError);
            Assert.True(o != null, sError);
            return o;
        }

        /// <summary>
        /// A limit order below the market stays working and a market order fills: Recent Orders
        /// shows the first among the working orders and the second among the completed ones.
        /// </summary>
        [Fact]
        public void RecentOrdersShowsTheOrdersTheServerWorksAndFills()
        {
            Order oWorking = null, oFilled = null;
            Thread oPlacer = new Thread(() =>
            {
                // once the program's order link is logged in, the server takes the two orders
                for (int i = 0; i < 600 && !PRI_oServer.Sessions().Exists(s => s.Link == Server.ORDER && s.User != null); i++)
                    Thread.Sleep(100);
                Thread.Sleep(5000);
                oWorking = Place("A1001", "ESZ6", "L", "5000.00");
                oFilled = Place("A1001", "ESZ6", "M", null);
            });
            oPlacer.IsBackground = true;
            oPlacer.Start();
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe licensed orders", 240);
            Assert.NotNull(oWorking);
            Assert.Equal(oWorking.Id + " open|" + oFilled.Id + " Filled", oResults["orders"]);
        }
    }
}
