using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The chart window on the StockChartX stand-in, behind a test-granted licence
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
        /// move the one open) and then move that bar, or close it as its minute passes and open the
        /// next (its scroll bar following without a hang).
        /// </summary>
        [LauncherFact]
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
            // a trade opens a bar after the history's last one, or moves the one open (or, as a minute
            // passes before any trade of it, that minute's completed bar comes and the next opens); the
            // next moves that bar, or a minute passed and opened the next
            Assert.InRange(int.Parse(sNew[1].Trim().Split(' ')[0]) - int.Parse(sNew[0].Split(' ')[0]), 0, 2);
            Assert.InRange(int.Parse(sMoved[1].Trim().Split(' ')[0]) - int.Parse(sNew[1].Trim().Split(' ')[0]), 0, 1);
            Assert.Equal(string.Empty, oResults["errors"]);
        }

        /// <summary>
        /// A chart of 7-second bars: its live bar closes as its period passes and a new one opens,
        /// each closed bar the server's trades of its period. A chart of 3-trade tick bars shows the
        /// server's trades in threes, those of its history and those closed live after it.
        /// </summary>
        [LauncherFact]
        public void ChartBarsCloseAsTimePassesAndTickBarsGroupTheTrades()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe grid demo complete chart:ESZ6:CME bars:sec bars:tick:3 errors", 240);
            List<double[]> oTrades = Trades();
            string sTick = oResults["bars:tick:3"];
            AssertBarsClose(oResults["bars:sec"], oTrades, 7);
            // the trades in threes from the first: the history's bars, then 2 closed live after it
            List<double[]> oTick = Bars(sTick);
            Assert.True(int.Parse(sTick.Split(' ')[0]) >= 3, sTick);
            Assert.Equal(Enumerable.Range(0, oTick.Count).Select(i => string.Join(" ", Ohlc(oTrades.Skip(i * 3).Take(3)))), oTick.Select(b => string.Join(" ", b.Skip(1))));
            Assert.Equal(string.Empty, oResults["errors"]);
        }

        /// <summary>
        /// A chart of 1-second bars, which asks the history link for its bars and watches there for
        /// each completed bar and end-of-bar marker: its live bar closes as each second passes, each
        /// closed bar the server's trades of its second.
        /// </summary>
        [LauncherFact]
        public void OneSecondChartClosesABarAsEachSecondPasses()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe grid demo complete chart:ESZ6:CME bars:sec:1 errors", 240);
            AssertBarsClose(oResults["bars:sec:1"], Trades(), 1);
            Assert.Equal(string.Empty, oResults["errors"]);
        }

        /// <summary>
        /// The trades the server made of ESZ6 as time and price each.
        /// </summary>
        private List<double[]> Trades()
        {
            lock (PRI_oServer.Market)
                return PRI_oServer.Market.Get(PRI_oServer.Data.FindSymbol("CME", "ESZ6")).Trades
                    .Select(t => new[] { Parse(t.OMgetDataString(50100, 0)), Parse(t.OMgetDataString(6, 0)) }).ToList();
        }

        /// <summary>
        /// The bars probe's answer for time bars of the period (seconds) has at least 2 closed bars after
        /// the history that are the trades of their period (counted from midnight), its last bar among them.
        /// </summary>
        private static void AssertBarsClose(string sAnswer, List<double[]> oTrades, int iPeriod)
        {
            List<double[]> oBars = Bars(sAnswer);
            List<double[]> oClosed = oBars.Skip(int.Parse(sAnswer.Split(' ')[0]) - 1).Where(b => b[0] % 86400 % iPeriod == 0
                && b.Skip(1).SequenceEqual(Ohlc(oTrades.Where(t => t[0] >= b[0] && t[0] < b[0] + iPeriod)))).ToList();
            Assert.True(oClosed.Count >= 2, sAnswer);
            Assert.Same(oBars[oBars.Count - 1], oClosed[oClosed.Count - 1]);
        }

        private static double Parse(string sValue)
        {
            return double.Parse(sValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The bars probe's answer as time, open, high, low, close each.
        /// </summary>
        private static List<double[]> Bars(string sAnswer)
        {
            return sAnswer.Substring(sAnswer.IndexOf(' ') + 1).Split(';').Select(b => b.Split(',').Select(Parse).ToArray()).ToList();
        }

        private static double[] Ohlc(IEnumerable<double[]> oTrades)
        {
            double[] ad = oTrades.Select(t => t[1]).ToArray();
            return ad.Length == 0 ? new double[0] : new[] { ad[0], ad.Max(), ad.Min(), ad[ad.Length - 1] };
        }
    }
}
