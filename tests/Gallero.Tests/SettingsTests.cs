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
        /// A colour and an option changed in Preferences apply to the open Recent Orders at
        /// once, are saved with the user's settings on the server and are in force at the next start.
        /// </summary>
        [LauncherFact]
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

            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe settings demo complete options menu:MnuActualOrdersClick cells:ActualOrders:PRI_oGdWO:Status prefs:Red:False idle:3", 180);
            Assert.Equal("LightSteelBlue True", oResults["options"]);
            Assert.Equal("Red False Red hidden errors 0", oResults["prefs:Red:False"]);

            oResults = StartTests.Run("GalleroLauncher.exe settings demo complete options", 180);
            Assert.Equal("Red False", oResults["options"]);
        }

        /// <summary>
        /// A settings file saved by the program and dropped on the main window restores its
        /// preferences; one whose graph also holds a type the saves never hold (a System.Version) is
        /// refused: no Version is built and kept, the preferences stay and the refusal is logged.
        /// </summary>
        [LauncherFact]
        public void DroppedSettingsFileRestoresAndOneHoldingAForeignTypeIsRefused()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe settings demo complete drop:Red:version drop:Green:none", 180);
            Assert.Equal("LightSteelBlue True none errors 1", oResults["drop:Red:version"]);
            Assert.Equal("Green True none errors 0", oResults["drop:Green:none"]);
        }

        [LauncherFact]
        public void EntitlementsListTheExchangesTheServerPermits()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe settings demo complete menu:MnuEntitlementsClick cells:Entitlements:PRI_oGrid:Exchange cells:Entitlements:PRI_oGrid:Entitlement", 180);
            Assert.EndsWith("Entitlements errors 0", oResults["menu:MnuEntitlementsClick"]);
            Assert.Equal("CME,NASDAQ,NYMEX", oResults["cells:Entitlements:PRI_oGrid:Exchange"]);
            Assert.Equal("Enabled,Enabled,Enabled", oResults["cells:Entitlements:PRI_oGrid:Entitlement"]);
        }

        /// <summary>
        /// A wrong pass entry leaves the console tools shut; once authorised, the request log opens,
        /// channel info lists the links and their state, the console runs an admin page on the order
        /// link picked from its domain menu and shows its reply, connection stats shows the price link's
        /// messages and bytes of a sample, and settings saved to the network (twice) say so while
        /// the log lists the requests and replies (written from the engines' threads too).
        /// </summary>
        [LauncherFact]
        public void ConsoleToolsOpenBehindTheirPassEntry()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe settings demo complete pentry:MnuConsoleClick:wrong grant menu:MnuLogClick " +
                "menu:MnuChannelInfoClick items:ChannelInfo:PRI_oLv menu:MnuConsoleClick console:Order:0~1~are_you_there " +
                "menu:MnuConnStatsClick market:qb:0:ESZ6.CME idle:3 sample cells:ConnectionStats:PRI_oGrid:Total~Msgs cells:ConnectionStats:PRI_oGrid:Total~Bytes " +
                "menu:MnuSaveSettingsToNetworkClick status:Settings~saved. status: menu:MnuSaveSettingsToNetworkClick status:Settings~saved. text:Log:PRI_oTxtLog", 180);
            Assert.Equal("authorised False", oResults["pentry:MnuConsoleClick:wrong"]);
            Assert.EndsWith("Log errors 0", oResults["menu:MnuLogClick"]);
            Assert.Equal("Order 127.0.0.1:7105 Connected,RMS 127.0.0.1:7107 Connected,Price 127.0.0.1:7106 Connected,History 127.0.0.1:7108 Connected,Indicator 127.0.0.1:7110 Connecting (0)", oResults["items:ChannelInfo:PRI_oLv"]);
            Assert.Contains("|Order< 32767 1 are_you_there ", oResults["console:Order:0~1~are_you_there"]);
            Assert.Contains("ConnectionStats", oResults["menu:MnuConnStatsClick"]);
            Assert.NotEqual("0", oResults["cells:ConnectionStats:PRI_oGrid:Total~Msgs"]);
            Assert.NotEqual("0", oResults["cells:ConnectionStats:PRI_oGrid:Total~Bytes"]);
            Assert.Equal("Settings saved.", oResults["status:Settings~saved."]);
            Assert.Contains("Request> 0 1 mrv_settings_set_info ", oResults["text:Log:PRI_oTxtLog"]);
        }
    }
}
