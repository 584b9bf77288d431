/*
 * Holds an optional ask and bid price and size, each nullable independently, with a tick string
 * and net-change character.
 */
namespace com.welteno.gallero
{
    public class Deltas
    {
        public string sTick;
        public char cLastNetChange;
        public double? dAskPrice;
        public int? iAskSize;
        public double? dBidPrice;
        public int? iBidSize;
    }
}
