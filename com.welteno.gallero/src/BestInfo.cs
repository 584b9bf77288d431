/*
 * Serializable holder of one price and one quantity, both kept as strings.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class BestInfo
    {
        public string sPrice;
        public string sQty;
    }
}
