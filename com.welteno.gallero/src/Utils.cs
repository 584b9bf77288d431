/*
 * Supplies a serializable key/value record that carries a typed tag, a set of non-generic
 * IComparer classes that order string cells as numbers, dates or text, and a static registry that
 * reference-counts meter subscriptions per exchange and symbol. Each comparer catches every
 * exception and returns 0, so bad input compares as equal instead of aborting a sort. The plain
 * comparers also treat a null or empty value on either side as equal. The PNL comparers instead
 * place null and then empty values before real values. Latency.ChangeElseCount pairs add and
 * remove calls on one shared dictionary: it subscribes when a token is first added and
 * unsubscribes when its count falls back to zero.
 */
using System;
using System.Collections;

namespace com.welteno.gallero
{
    [Serializable]
    public class SingleRecord<T>: Object
    {
        #region Member var
        private string PRI_sKey;
        private string PRI_sValue;
        public T PRI_oTag;
        #endregion

        #region Constractor

        public SingleRecord()
        {
        }

        /// <summary>
        /// Plain field assignments; any exception is passed to the application log rather than
        /// rethrown.
        /// </summary>
        public SingleRecord(string sKey, string sValue)
        {
            try
            {
                PRI_sKey = sKey;
                PRI_sValue = sValue;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region properties

        public T Tag
        {
            get { return PRI_oTag; }
            set { PRI_oTag = value; }
        }

        public string Key
        {
            get { return PRI_sKey; }
            set { PRI_sKey = value; }
        }
        public string Value
        {
            get { return PRI_sValue; }
            set { PRI_sValue = value; }
        }
        #endregion

    }

    [Serializable]
    class CompareDecimal : IComparer
    {
        /// <summary>
        /// Compares two strings by decimal value. A string that fails to parse becomes
        /// decimal.MinValue, so it sorts below every number: "abc" vs "5" gives -1, and "5" vs
        /// "abc" gives 1.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                decimal oDec1;
                decimal oDec2;

                String oStr1 = ox as string;
                String oStr2 = oy as string;

                // A null or non-string value on either side makes the pair compare as equal.
                if (oStr1 == null || oStr2 == null)
                    return 0;
                if (oStr1.Length == 0 || oStr2.Length == 0)
                    return 0;

                if (!decimal.TryParse(oStr1, out oDec1))
                    oDec1 = decimal.MinValue;

                if (!decimal.TryParse(oStr2, out oDec2))
                {
                    oDec2 = decimal.MinValue;
                    // Only when both sides fail to parse does the code fall back to culture-aware
                    // text order, e.g. "n/a" vs "abc" compares the strings themselves.
                    if (oDec1 == decimal.MinValue)
                        return String.Compare(oStr1, oStr2);
                }

                if (oDec1 > oDec2)
                    return 1;
                if (oDec1 < oDec2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareString : IComparer
    {
        /// <summary>
        /// Text order through string.CompareTo, which is culture-sensitive. If ox is not a string,
        /// oVal1 is null and CompareTo throws; the catch turns that into 0. If only oy is not a
        /// string, oVal1.CompareTo(null) returns 1.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                if (ox == null || oy == null)
                    return 0;

                String oVal1 = ox as string;
                String oVal2 = oy as string;

                return oVal1.CompareTo(oVal2);

            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareDecimalAlpha : IComparer
    {
        /// <summary>
        /// Orders values exactly as CompareDecimal does: failed parses become decimal.MinValue, and
        /// the pair is compared as text only when both sides fail to parse.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                decimal oDec1;
                decimal oDec2;

                String oStr1 = ox as string;
                String oStr2 = oy as string;

                if (oStr1 == null || oStr2 == null)
                    return 0;
                if (oStr1.Length == 0 || oStr2.Length == 0)
                    return 0;

                if (!decimal.TryParse(oStr1, out oDec1))
                    oDec1 = decimal.MinValue;

                if (!decimal.TryParse(oStr2, out oDec2))
                {
                    oDec2 = decimal.MinValue;
                    if (oDec1 == decimal.MinValue)
                        return String.Compare(oStr1, oStr2);
                }

                if (oDec1 > oDec2)
                    return 1;
                if (oDec1 < oDec2)
                    return -1;
                return 0;

            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class NodeSorter : IComparer
    {
        /// <summary>
        /// Puts nodes whose Popular flag is set ahead of the others, then sorts by Text within each
        /// group. A pair where either object is not a TreeNodeEx compares as equal.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                TreeNodeEx oNode1 = ox as TreeNodeEx;
                TreeNodeEx oNode2 = oy as TreeNodeEx;

                if (oNode1 == null || oNode2 == null)
                    return 0;

                if (oNode1.Popular && !oNode2.Popular)
                {
                    return -1;
                }
                if (!oNode1.Popular && oNode2.Popular)
                {
                    return 1;
                }

                return String.Compare(oNode1.Text, oNode2.Text);
            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareDateCCYYMM : IComparer
    {
        /// <summary>
        /// Reads the first four characters as the year and the next two as the month, and compares
        /// the first day of those months.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                DateTime dD1 = DateTime.MinValue;
                DateTime dD2 = DateTime.MinValue;

                String oStr1 = ox as string;
                String oStr2 = oy as string;

                if (oStr1 == null || oStr2 == null)
                    return 0;
                // Values shorter than six characters compare as equal. Characters past the sixth
                // are ignored, so "20240315" and "20240301" are equal.
                if (oStr1.Length < 6 || oStr2.Length < 6)
                    return 0;

                // A non-numeric prefix or an out-of-range month such as "202413" throws here, and
                // the catch returns 0.
                dD1 = new DateTime(Convert.ToInt32(oStr1.Substring(0, 4)), Convert.ToInt32(oStr1.Substring(4, 2)), 1);
                dD2 = new DateTime(Convert.ToInt32(oStr2.Substring(0, 4)), Convert.ToInt32(oStr2.Substring(4, 2)), 1);

                if (dD1 > dD2)
                    return 1;
                if (dD1 < dD2)
                    return -1;
                return 0;

            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareDateCCYYMMDD : IComparer
    {
        /// <summary>
        /// Accepts only ten-character values in yyyy-MM-dd form, such as "2024-03-15". The null
        /// format provider means the current culture is used.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                DateTime dD1 = DateTime.MinValue;
                DateTime dD2 = DateTime.MinValue;

                String oStr1 = ox as string;
                String oStr2 = oy as string;

                if (oStr1 == null || oStr2 == null)
                    return 0;
                if (oStr1.Length != 10 || oStr2.Length != 10)
                    return 0;

                // If either side fails the exact parse, the method falls through to return 0, so
                // malformed dates compare equal to everything.
                if (DateTime.TryParseExact(oStr1, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out dD1) && DateTime.TryParseExact(oStr2, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out dD2))
                {
                    if (dD1 > dD2)
                        return 1;
                    if (dD1 < dD2)
                        return -1;
                }
                return 0;

            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareDate : IComparer
    {
        /// <summary>
        /// Parses with DateTime.TryParse under the current culture. An unparsable side becomes
        /// DateTime.MinValue and sorts first, and two unparsable values are equal.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                DateTime dD1;
                DateTime dD2;

                string oStr1 = ox as string;
                string oStr2 = oy as string;

                if (oStr1 == null || oStr2 == null)
                    return 0;
                if (oStr1.Length == 0 || oStr2.Length == 0)
                    return 0;

                if (!DateTime.TryParse(oStr1, out dD1))
                    dD1 = DateTime.MinValue;

                if (!DateTime.TryParse(oStr2, out dD2))
                {
                    dD2 = DateTime.MinValue;
                }

                if (dD1 > dD2)
                    return 1;
                if (dD1 < dD2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareDateMMMYY : IComparer
    {
        /// <summary>
        /// Expects values such as "Mar-24". The month abbreviation is matched against the current
        /// culture, and the two-digit year is expanded by that culture's calendar.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                DateTime dD1;
                DateTime dD2;

                string oStr1 = ox as string;
                string oStr2 = oy as string;

                if (oStr1 == null || oStr2 == null)
                    return 0;
                if (oStr1.Length == 0 || oStr2.Length == 0)
                    return 0;

                // A value that fails the exact parse becomes DateTime.MinValue, so it sorts before
                // every valid month.
                if (!DateTime.TryParseExact(oStr1, "MMM-yy", null, System.Globalization.DateTimeStyles.None, out dD1))
                    dD1 = DateTime.MinValue;

                if (!DateTime.TryParseExact(oStr2, "MMM-yy", null, System.Globalization.DateTimeStyles.None, out dD2))
                {
                    dD2 = DateTime.MinValue;
                }

                if (dD1 > dD2)
                    return 1;
                if (dD1 < dD2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    public class SSBOEFormatter : IComparer
    {
        /// <summary>
        /// Compares the strings as 32-bit integers. Text that is not an integer, or that overflows
        /// Int32, becomes Int32.MinValue: "99999999999" vs "1" gives -1.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                int iInt1;
                int iInt2;

                string oStr1 = ox as string;
                string oStr2 = oy as string;

                if (oStr1 == null || oStr2 == null)
                    return 0;
                if (oStr1.Length == 0 || oStr2.Length == 0)
                    return 0;

                if (!int.TryParse(oStr1, out iInt1))
                    iInt1 = Int32.MinValue;

                if (!int.TryParse(oStr2, out iInt2))
                {
                    iInt2 = Int32.MinValue;
                }

                if (iInt1 > iInt2)
                    return 1;
                if (iInt1 < iInt2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }

    [Serializable]
    class CompareDecimalPNL : IComparer
    {
        /// <summary>
        /// Sorts by decimal value with nulls first, then empty strings, then parsed values. Unlike
        /// CompareDecimal, two unparsable strings both become decimal.MinValue and compare equal,
        /// with no fallback to text order.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                if (ox == null && oy == null)
                    return 0;
                if (ox == null)
                {
                    return -1;
                }
                if (oy == null)
                {
                    return 1;
                }
                decimal oDec1;
                decimal oDec2;

                // A non-null object that is not a string becomes null here, and the Length check
                // below throws; the catch then returns 0.
                String oStr1 = ox as string;
                String oStr2 = oy as string;

                if (oStr1.Length == 0 && oStr2.Length == 0)
                    return 0;

                if (oStr1.Length == 0)
                    return -1;
                if (oStr2.Length == 0)
                    return 1;

                if (!decimal.TryParse(oStr1, out oDec1))
                    oDec1 = decimal.MinValue;

                if (!decimal.TryParse(oStr2, out oDec2))
                    oDec2 = decimal.MinValue;

                if (oDec1 > oDec2)
                    return 1;
                if (oDec1 < oDec2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareStringPNL : IComparer
    {
        /// <summary>
        /// Culture-sensitive text order with null placed before any string. A non-string, non-null
        /// ox throws on CompareTo and is caught as 0.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                if (ox == null && oy == null)
                    return 0;
                if (ox == null)
                {
                    return -1;
                }
                if (oy == null)
                {
                    return 1;
                }
                String oVal1 = ox as string;
                String oVal2 = oy as string;

                return oVal1.CompareTo(oVal2);
            }
            catch
            {
                return 0;
            }
        }
    }

    [Serializable]
    class CompareDatePNL : IComparer
    {
        /// <summary>
        /// Ordering is null, then empty, then parsed date, with unparsable text as
        /// DateTime.MinValue. Because the as-casts run before the null checks, a non-string object
        /// is ordered as if it were null.
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                DateTime dD1;
                DateTime dD2;

                string oStr1 = ox as string;
                string oStr2 = oy as string;

                if (oStr1 == null && oStr2 == null)
                    return 0;
                if (oStr1 == null)
                {
                    return -1;
                }
                if (oStr2 == null)
                {
                    return 1;
                }
                if (oStr1.Length == 0 && oStr2.Length == 0)
                    return 0;

                if (oStr1.Length == 0)
                    return -1;
                if (oStr2.Length == 0)
                    return 1;

                if (!DateTime.TryParse(oStr1, out dD1))
                    dD1 = DateTime.MinValue;

                if (!DateTime.TryParse(oStr2, out dD2))
                    dD2 = DateTime.MinValue;

                if (dD1 > dD2)
                    return 1;
                if (dD1 < dD2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
    [Serializable]
    class CompareDecimalPNLNew : IComparer
    {
        /// <summary>
        /// Parses both sides as double with NumberStyles.Number under the invariant culture, so
        /// "1,250.5" reads as 1250.5. A null, empty or unparsable value leaves its variable at 0,
        /// so "" and "0" compare as equal and "-3" sorts before "".
        /// </summary>
        public int Compare(object ox, object oy)
        {
            try
            {
                double i, j;
                double.TryParse(ox as string, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out i);
                double.TryParse(oy as string, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out j);

                return (i).CompareTo(j);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// This method is not part of IComparer, so it runs only when called by name. A null or
        /// empty side is replaced by "0", so it sorts among the numbers instead of first. An
        /// unparsable side still becomes decimal.MinValue.
        /// </summary>
        public int Compare_1(object ox, object oy)
        {

            try
            {
                if (ox == null && oy == null)
                    return 0;
                if (ox == null)
                {
                    // The else-if only matters when ox is not null. When ox is null and oy is
                    // empty, the empty-string branch below still turns oy into "0".
                    ox = "0";
                }
                else if (oy == null)
                {
                    oy = "0";
                }

                decimal oDec1;
                decimal oDec2;

                String oStr1 = ox as string;
                String oStr2 = oy as string;

                if (oStr1.Length == 0 && oStr2.Length == 0)
                    return 0;

                if (oStr1.Length == 0)
                    oStr1 = "0";
                else if (oStr2.Length == 0)
                    oStr2 = "0";

                if (!decimal.TryParse(oStr1, out oDec1))
                    oDec1 = decimal.MinValue;

                if (!decimal.TryParse(oStr2, out oDec2))
                    oDec2 = decimal.MinValue;

                if (oDec1 > oDec2)
                    return 1;
                if (oDec1 < oDec2)
                    return -1;
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }

    public static class Latency
    {
        /// <summary>
        /// Maps an exchange and symbol token to the meter watcher for that token, and is shared by
        /// all callers of ChangeElseCount.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, ElseCountWatcher> PUB_oElseCounter = new System.Collections.Generic.Dictionary<string, ElseCountWatcher>();

        /// <summary>
        /// With Add, the first call for a token subscribes to the two meter ids and stores a new
        /// watcher. Later Add calls only increment that watcher's Count. Any other WatchNature
        /// decrements Count, and at zero it drops the token, resets the counter and unsubscribes.
        /// Add and remove calls must therefore be balanced per token.
        /// </summary>
        public static void ChangeElseCount(string sSymbol, string sExchange, WatchNature oWatch, out ElseCountWatcher oEcWatcher)
        {
            oEcWatcher = null;
            try
            {
                // The same symbol on two exchanges yields two tokens, and each gets its own
                // subscription.
                string sSymbolToken = AppMain.generateToken(sExchange, sSymbol);
                if (oWatch == WatchNature.Add)
                {
                    if (!PUB_oElseCounter.TryGetValue(sSymbolToken, out oEcWatcher))
                    {
                        com.prideren.omne.ose.ElseCounter oECounter;
                        AppMain.PUB_oOmneConn.SubscribeToMeters(new int[] { 10100, 10101 }, new string[] { sSymbol, sExchange }, out oECounter);
                        // If the connection hands back no counter, nothing is stored and
                        // oEcWatcher stays null. The next Add for the token then tries to
                        // subscribe again.
                        if (oECounter != null)
                        {
                            oEcWatcher = new ElseCountWatcher(oECounter);
                            PUB_oElseCounter.Add(sSymbolToken, oEcWatcher);
                        }
                    }
                    else
                    {
                        oEcWatcher.Count++;
                    }
                }
                else
                {
                    // A remove for a token that was never added, or was already torn down, does
                    // nothing and leaves oEcWatcher null.
                    if (PUB_oElseCounter.TryGetValue(sSymbolToken, out oEcWatcher))
                    {
                        oEcWatcher.Count--;
                        if (oEcWatcher.Count == 0)
                        {
                            // The entry is removed before the counter is reset and unsubscribed,
                            // so a later Add for the token starts a fresh subscription instead of
                            // reusing the old watcher.
                            PUB_oElseCounter.Remove(sSymbolToken);
                            oEcWatcher.ElseCounter.reset();
                            AppMain.PUB_oOmneConn.UnsubscribeToMeters(oEcWatcher.ElseCounter);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown. oEcWatcher may still hold whatever value was
                // assigned before the failure.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Convenience overload for callers that do not need the affected watcher; it discards the
        /// out value.
        /// </summary>
        public static void ChangeElseCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            ElseCountWatcher d;
            ChangeElseCount(sSymbol, sExchange, oWatch, out d);
        }
    }
}
