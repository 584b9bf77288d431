using System;
using System.Collections.Generic;
using System.IO;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// Settings and tool windows behind a test-granted licence (launcher mode "settings"):
    /// Preferences, Market Data Entitlements, the console and the windows behind its pass entry.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public SettingsTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(SettingsTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// A colour, a font and an option changed in Preferences apply to the open Recent Orders at
        /// once, are saved with the user's settings on the server and are in force at the next start.
        /// </summary>
        [Fact]
        public void PreferencesApplyToOpenWindowsAndAreInForceAfterARestart()
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(54008, "A1001");
            oRq.OMaddData(10101, "CME");
            oRq.OMaddData(10100, "ESZ6");
            oRq.OMaddData(12004, "1");
            oRq.OMaddData(12003, "B");
            oRq.OMaddData(12008, "L");
            oRq.OMaddData(10306, "6000");
            string sError;
            Assert.NotNull(PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError));

            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe settings demo complete options menu:MnuActualOrdersClick cells:ActualOrders:PRI_oGdWO:Status prefs:Red:11:False idle:3", 180);
            Assert.Equal("LightSteelBlue 8.25 True", oResults["options"]);
            Assert.Equal("Red 11 False Red hidden errors 0", oResults["prefs:Red:11:False"]);

            oResults = StartTests.Run("GalleroLauncher.exe settings demo complete options", 180);
            Assert.Equal("Red 11 False", oResults["options"]);
        }
    }
}
