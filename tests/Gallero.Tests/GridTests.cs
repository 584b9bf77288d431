using System.Collections.Generic;
using System.IO;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The grid stand-in as a Quote Board uses it, and the Excel stand-in behind the
    /// board's live spreadsheet, behind a test-granted licence against stubs/server.
    /// </summary>
    public class GridTests : System.IDisposable
    {
        private readonly Server PRI_oServer;

        public GridTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(GridTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// Contracts typed into the board's grid reach its LeavingEdit handler (which takes the
        /// text, adds a fresh row below and looks the contract up, filling the row with the
        /// server's prices); each click on the contract header sorts the rows the other way; the live spreadsheet fills the Excel stand-in's
        /// workbook with the board's rows.
        /// </summary>
        [LauncherFact]
        public void QuoteBoardTakesTypedContractsSortsOnHeaderClicksAndExportsToExcel()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe grid demo complete qbtype:CLF7:NYMEX qbtype:ESZ6:CME \"qbrows:Bid Price\" \"qbsort:Contract Name\" \"qbsort:Contract Name:again\" excel:QuoteBoard errors", 240);
            Assert.Matches(@"^CLF7(\.NYMEX)? 2$", oResults["qbtype:CLF7:NYMEX"]);
            Assert.Matches(@"^ESZ6(\.CME)? 3$", oResults["qbtype:ESZ6:CME"]);
            Assert.Matches(@"^CLF7=[0-9.]+/NYMEX\+CLF7,ESZ6=[0-9.]+/CME\+ESZ6$", oResults["qbrows:Bid Price"]);
            Assert.Equal("ESZ6=ESZ6/CME+ESZ6,CLF7=CLF7/NYMEX+CLF7", oResults["qbsort:Contract Name"]);
            Assert.Equal("CLF7=CLF7/NYMEX+CLF7,ESZ6=ESZ6/CME+ESZ6", oResults["qbsort:Contract Name:again"]);
            Assert.Matches(@"^Quote Board: Symbol,[^|]*;CLF7,[^|]*;ESZ6,", oResults["excel:QuoteBoard"]);
            Assert.Equal(string.Empty, oResults["errors"]);
        }
    }
}
