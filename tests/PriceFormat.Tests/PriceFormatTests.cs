using com.prideren.omne.priceformat;
using Xunit;

namespace PriceFormat.Tests
{
    public class PriceFormatTests
    {
        // CalTick shows a CBOT 32nds price and reads the typed tick text back for the feed.
        [Fact]
        public void ThirtySecondsRoundTripBetweenDisplayAndFeed()
        {
            string sShown = com.prideren.omne.priceformat.PriceFormat.getDisplayFormat("CBOT", "F", "0", "101.5", null, null, false);
            Assert.Equal("101'16", sShown);
            string sFeed = com.prideren.omne.priceformat.PriceFormat.getFeedFormat("CBOT", "F", "0", null, null, null, sShown);
            Assert.Equal(101.5, double.Parse(sFeed, System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void UnformattedExchangePassesNumbersAndRefusesText()
        {
            Assert.Equal("12.25", com.prideren.omne.priceformat.PriceFormat.getDisplayFormat("NYMEX", "F", "0", "12.25", null, null, false));
            Assert.Equal("12.25", com.prideren.omne.priceformat.PriceFormat.getFeedFormat("NYMEX", null, "0", null, null, null, "12.25"));
            Assert.Null(com.prideren.omne.priceformat.PriceFormat.getFeedFormat("NYMEX", null, "0", null, null, null, "abc"));
        }

        [Fact]
        public void FormatFlagConvertsAnyExchangeAndKeepsTheSign()
        {
            Assert.Equal("-5'2", com.prideren.omne.priceformat.PriceFormat.getDisplayFormat("XYZ", "B", "1", "-5.25", null, null, false));
        }

        [Fact]
        public void BtecNeedsDecimalsAndTickSize()
        {
            Assert.Equal("99.5", com.prideren.omne.priceformat.PriceFormat.getDisplayFormat("BTEC", "1", "0", "99.5", "", "1", false));
            Assert.Null(com.prideren.omne.priceformat.PriceFormat.getFeedFormat("BTEC", "1", "0", "2", "", null, "99.5"));
        }
    }
}
