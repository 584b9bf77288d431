using System.Collections.Generic;
using System.IO;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The chart window on the StockChartX stand-in (issue 10), behind a test-granted licence
    /// against stubs/server, whose history link serves the bars.
    /// </summary>
    public class ChartTests : System.IDisposable
    {
        private readonly Server PRI_oServer;

        public ChartTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(ChartTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// A chart opened from the main menu loads a day of minute bars for the symbol typed into
        /// it, keeps those of the session hours it filters to, and draws them as up and down candles;
        /// a moving average added from its indicator menu averages the last closes, and its line's
        /// right-click menu deletes it; a free-hand
        /// drawing started from its menu ends when the mouse is dragged over the chart. With its
        /// session filter off, the server's trades open a live bar after the history's last one (or
        /// move that one while its interval lasts) and then move that bar (its scroll bar following without a hang).
        /// </summary>
        [Fact]
        public void ChartOpensFromTheMenuLoadsAndDrawsHistoryBarsAddsAStudyAndADrawing()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe grid demo complete chart:ESZ6:CME \"study:Simple Moving Average\" \"unstudy:Simple Moving Average\" draw:MnuFreeHandClick live live:again errors", 180);
            string[] sChart = oResults["chart:ESZ6:CME"].Split(' ');
            Assert.InRange(int.Parse(sChart[0]), 300, 400);
            Assert.InRange(double.Parse(sChart[1], System.Globalization.CultureInfo.InvariantCulture), 5000, 7000);
            Assert.Equal("True True", sChart[2] + " " + sChart[3]);
            string[] sStudy = oResults["study:Simple Moving Average"].Split(' ');
            Assert.Equal(sStudy[2], sStudy[1]);
            Assert.Equal("True Delete 'Simple Moving Average' -1", oResults["unstudy:Simple Moving Average"]);
            Assert.Equal("True False", oResults["draw:MnuFreeHandClick"]);
            string[] sNew = oResults["live"].Split('/'), sMoved = oResults["live:again"].Split('/');
            // a trade opens a bar after the history's last one, or moves that one when it falls in its interval
            Assert.InRange(int.Parse(sNew[1].Trim().Split(' ')[0]) - int.Parse(sNew[0].Split(' ')[0]), 0, 1);
            Assert.Equal(sNew[1].Trim().Split(' ')[0], sMoved[1].Trim().Split(' ')[0]);
            Assert.Equal(string.Empty, oResults["errors"]);
        }
    }
}
