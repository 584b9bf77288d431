using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// One band of a tick table: the tick increment that applies to prices between PriceFrom and
    /// PriceTo, each bound compared with its operator (">=", ">", "<=", "<"). A bound whose operator
    /// is null is open.
    /// </summary>
    public class TickIncData
    {
        public Decimal? PriceFrom;
        public Decimal? PriceTo;
        public String OpFrom;
        public String OpTo;
        public Decimal? TickInc;
    }
}
