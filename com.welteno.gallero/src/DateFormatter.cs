using System;
using System.Collections;
using System.Globalization;

namespace com.welteno.gallero
{
    /// <summary>
    /// Reads dates in a fixed list of input formats (e.g. "yyyyMMdd" for full dates and "yyyyMM00"
    /// for month-only expiries) and writes them in the output format that goes with the input
    /// format that matched. As a comparer it orders such strings by date; strings in none of the
    /// formats sort after every date, among themselves by ordinal text.
    /// </summary>
    public class DateFormatter : IComparer
    {
        private string[] PRI_asFormats;

        public DateFormatter(params string[] asFormats)
        {
            PRI_asFormats = asFormats;
        }

        /// <summary>
        /// Writes a date in sFullFormat when it matched the first input format and in sOtherFormat
        /// when it matched another. A date in none of the input formats is returned unchanged.
        /// </summary>
        public string GetFormatted(string sDate, string sFullFormat, string sOtherFormat)
        {
            try
            {
                DateTime oDate;
                int iFormat = Parse(sDate, out oDate);
                if (iFormat < 0)
                {
                    return sDate;
                }
                return oDate.ToString(iFormat == 0 ? sFullFormat : sOtherFormat, CultureInfo.InvariantCulture);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return sDate;
            }
        }

        /// <summary>
        /// As above, but a date already past on oToday gives an empty string: a full date before
        /// oToday, or a month-only date whose month is before oToday's.
        /// </summary>
        public string GetFormatted(string sDate, string sFullFormat, string sOtherFormat, DateTime oToday)
        {
            try
            {
                DateTime oDate;
                int iFormat = Parse(sDate, out oDate);
                if (iFormat == 0 && oDate.Date < oToday.Date)
                {
                    return string.Empty;
                }
                if (iFormat > 0 && new DateTime(oDate.Year, oDate.Month, 1) < new DateTime(oToday.Year, oToday.Month, 1))
                {
                    return string.Empty;
                }
                return GetFormatted(sDate, sFullFormat, sOtherFormat);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return sDate;
            }
        }

        public int Compare(object oX, object oY)
        {
            DateTime oDateX, oDateY;
            bool bX = Parse(oX as string, out oDateX) >= 0;
            bool bY = Parse(oY as string, out oDateY) >= 0;
            if (bX && bY)
            {
                int iResult = oDateX.CompareTo(oDateY);
                return iResult != 0 ? iResult : string.CompareOrdinal(oX as string, oY as string);
            }
            if (bX)
            {
                return -1;
            }
            if (bY)
            {
                return 1;
            }
            return string.CompareOrdinal(oX as string, oY as string);
        }

        /// <summary>
        /// Returns the index of the input format the date is in, or -1.
        /// </summary>
        private int Parse(string sDate, out DateTime oDate)
        {
            oDate = DateTime.MinValue;
            if (sDate == null)
            {
                return -1;
            }
            for (int i = 0; i < PRI_asFormats.Length; i++)
            {
                if (DateTime.TryParseExact(sDate, PRI_asFormats[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out oDate))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
