using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// A time span typed in the grids as dd:hh:mm:ss (the expiry limits) and sent to the server as
    /// a number of seconds.
    /// </summary>
    public static class SpanField
    {
        private static readonly int[] PRI_iSECONDS = new int[] { 1, 60, 60 * 60, 24 * 60 * 60 };

        /// <summary>
        /// The parts count from the right, so "1:00:00" is one hour and "90" is 90 seconds. Empty
        /// text stays empty, which leaves the limit unset.
        /// </summary>
        public static string ToServer(string sSpan)
        {
            if (MainFrame.IsEmpty(sSpan))
                return string.Empty;

            string[] sParts = sSpan.Trim().Split(':');
            if (sParts.Length > PRI_iSECONDS.Length)
                throw new FormatException("Expected dd:hh:mm:ss: " + sSpan);

            long lSeconds = 0;
            for (int i = 0; i < sParts.Length; i++)
                lSeconds += long.Parse(sParts[sParts.Length - 1 - i]) * PRI_iSECONDS[i];
            return lSeconds.ToString();
        }
    }
}
