/*
 * Converts instrument prices between a raw API form and a display tick form, using per-instrument
 * fields read by index from the MarketRecord that AppMain.PUB_oMarketStore holds for a token. The
 * static band table PUB_oTickInc, keyed by tick type, feeds GetTickInc. The formatters use that
 * increment to build a decimal format through GetQFormat or GetFFormat when field 54 is empty, and
 * the stepping methods use it to size each step. Display strings come from
 * PriceFormat.getDisplayFormat, while the tick-to-API direction passes the tick through
 * PriceFormat.getFeedFormat, multiplies by field 53 and checks or snaps the result against the
 * tick grid. Several formatters keep small per-record caches that are cleared whole once they pass
 * a fixed size, and every method catches its own exceptions and returns a fallback value.
 */
#region Using Directives

using com.prideren.omne.priceformat;
using System;
using System.Collections.Generic;

#endregion

namespace com.welteno.gallero
{
    public class CalTick
    {
        /// <summary>
        /// Creates the band table empty, so every GetTickInc lookup returns null until entries are
        /// added under a tick-type key.
        /// </summary>
        static CalTick()
        {
            PUB_oTickInc = new Dictionary<string, List<TickIncData>>();
        }

        #region TickInc

        /// <summary>
        /// Maps a tick type to an ordered list of bands. GetTickInc scans the list front to back
        /// and takes the first band whose bounds accept the price, so when bands overlap, their
        /// order decides the increment.
        /// </summary>
        public static Dictionary<string, List<TickIncData>> PUB_oTickInc;

        /// <summary>
        /// Parses the price text and returns the increment of the first matching band for the tick
        /// type. It returns null when the type has no entry or no band matches. It also returns
        /// null, after logging, when parsing fails or sTickType is null, because
        /// Dictionary.ContainsKey throws on a null key.
        /// </summary>
        public static Decimal? GetTickInc(String sTickType, String sAPIPrice)
        {
            Decimal? mTickInc = null;
            try
            {
                // NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
                // white space, but not thousands separators, so input such as "1,000.5" throws and
                // ends in the logged null result.
                Decimal mAPIPrice = Decimal.Parse(sAPIPrice, System.Globalization.NumberStyles.Float);
                if (PUB_oTickInc.ContainsKey(sTickType))
                {
                    List<TickIncData> aoTickInc = PUB_oTickInc[sTickType];
                    TickIncData oTickInc;
                    // Example with bands {>= 0, < 10, 0.05} and {>= 10, 0.1}: price 9.99 passes
                    // both bounds of the first band and gives 0.05, while price 10 fails "< 10"
                    // and falls to the second band, giving 0.1.
                    for (Int32 i = 0; i < aoTickInc.Count; i++)
                    {
                        oTickInc = aoTickInc[i];
                        // A band with both bounds must satisfy both comparisons, and a band with
                        // neither operator set matches nothing and is passed over.
                        if (oTickInc.OpFrom != null && oTickInc.OpTo != null)
                        {
                            if (Eval(mAPIPrice, oTickInc.PriceFrom, oTickInc.OpFrom) && Eval(mAPIPrice, oTickInc.PriceTo, oTickInc.OpTo))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                        else if (oTickInc.OpFrom != null)
                        {
                            // A band with only a lower bound is open-ended upward, so it matches
                            // any price that satisfies that single comparison.
                            if (Eval(mAPIPrice, oTickInc.PriceFrom, oTickInc.OpFrom))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                        else if (oTickInc.OpTo != null)
                        {
                            // A band with only an upper bound is open-ended downward.
                            if (Eval(mAPIPrice, oTickInc.PriceTo, oTickInc.OpTo))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                    }
                }
                return mTickInc;
            }
            catch (Exception exc)
            {
                // The increment is still null here, because every assignment to it is followed by
                // a break or return, so callers see a logged failure the same way as "no band
                // found".
                AppMain.PUB_oCommonFuns.addToLog(exc);
                return mTickInc;
            }
        }

        /// <summary>
        /// Performs the same first-match band scan as the string overload, but takes an already
        /// numeric price, so parsing cannot fail. A missing tick type, a null type or no matching
        /// band still gives null.
        /// </summary>
        public static Decimal? GetTickInc(String sTickType, Decimal mAPIPrice)
        {
            Decimal? mTickInc = null;
            try
            {
                if (PUB_oTickInc.ContainsKey(sTickType))
                {
                    List<TickIncData> aoTickInc = PUB_oTickInc[sTickType];
                    TickIncData oTickInc;
                    for (Int32 i = 0; i < aoTickInc.Count; i++)
                    {
                        oTickInc = aoTickInc[i];
                        if (oTickInc.OpFrom != null && oTickInc.OpTo != null)
                        {
                            if (Eval(mAPIPrice, oTickInc.PriceFrom, oTickInc.OpFrom) && Eval(mAPIPrice, oTickInc.PriceTo, oTickInc.OpTo))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                        else if (oTickInc.OpFrom != null)
                        {
                            if (Eval(mAPIPrice, oTickInc.PriceFrom, oTickInc.OpFrom))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                        else if (oTickInc.OpTo != null)
                        {
                            if (Eval(mAPIPrice, oTickInc.PriceTo, oTickInc.OpTo))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                    }
                }
                return mTickInc;
            }
            catch (Exception exc)
            {
                AppMain.PUB_oCommonFuns.addToLog(exc);
                return mTickInc;
            }
        }

        /// <summary>
        /// Performs the band scan used when stepping a price by one tick in a direction. When the
        /// price sits exactly on an inclusive bound that the step would cross, it returns that
        /// band's increment and sets bTryNext. The caller then re-reads the increment at the
        /// stepped price, so the step across the bound uses the next band's size. bTryNext stays
        /// false for ordinary matches, for no match and for failures.
        /// </summary>
        public static Decimal? GetTickInc(String sTickType, String sAPIPrice, Boolean bPositive, out Boolean bTryNext)
        {
            bTryNext = false;
            Decimal? mTickInc = null;
            try
            {
                Decimal mAPIPrice = Decimal.Parse(sAPIPrice, System.Globalization.NumberStyles.Float);
                if (PUB_oTickInc.ContainsKey(sTickType))
                {
                    List<TickIncData> aoTickInc = PUB_oTickInc[sTickType];
                    TickIncData oTickInc;
                    for (Int32 i = 0; i < aoTickInc.Count; i++)
                    {
                        oTickInc = aoTickInc[i];
                        String sOpFrom = oTickInc.OpFrom;
                        String sOpTo = oTickInc.OpTo;
                        if (sOpFrom != null && sOpTo != null)
                        {
                            // Moving up, the crossing case is a "<=" upper bound equal to the
                            // price. Example: band {>= 0, <= 10, 0.05} and price 10 with bPositive
                            // true gives 0.05 with bTryNext set. Moving down, the crossing case is
                            // a ">=" lower bound equal to the price.
                            if (bPositive)
                            {
                                if (sOpTo == "<=" && Eval(mAPIPrice, oTickInc.PriceTo, "=="))
                                {
                                    bTryNext = true;
                                    mTickInc = oTickInc.TickInc;
                                    break;
                                }
                            }
                            else
                            {
                                if (sOpFrom == ">=" && Eval(mAPIPrice, oTickInc.PriceFrom, "=="))
                                {
                                    bTryNext = true;
                                    mTickInc = oTickInc.TickInc;
                                    break;
                                }
                            }
                            // When the price is not on the crossing bound, the band is matched on
                            // both bounds exactly as in the plain overloads.
                            if (Eval(mAPIPrice, oTickInc.PriceFrom, oTickInc.OpFrom) && Eval(mAPIPrice, oTickInc.PriceTo, oTickInc.OpTo))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                        else if (sOpFrom != null)
                        {
                            // For a lower-bound-only band, only a downward step from exactly its
                            // ">=" bound counts as a crossing.
                            if (!bPositive && sOpFrom == ">=" && Eval(mAPIPrice, oTickInc.PriceFrom, "=="))
                            {
                                bTryNext = true;
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                            if (Eval(mAPIPrice, oTickInc.PriceFrom, oTickInc.OpFrom))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                        else if (sOpTo != null)
                        {
                            // For an upper-bound-only band, only an upward step from exactly its
                            // "<=" bound counts as a crossing.
                            if (bPositive && sOpTo == "<=" && Eval(mAPIPrice, oTickInc.PriceTo, "=="))
                            {
                                bTryNext = true;
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                            if (Eval(mAPIPrice, oTickInc.PriceTo, oTickInc.OpTo))
                            {
                                mTickInc = oTickInc.TickInc;
                                break;
                            }
                        }
                    }
                }
                return mTickInc;
            }
            catch (Exception exc)
            {
                AppMain.PUB_oCommonFuns.addToLog(exc);
                return mTickInc;
            }
        }

        #endregion

        #region QPriceChange

        /// <summary>
        /// Finds the size of one price step for the token and returns a status: 1 on success with
        /// the size in mQPC, or 0 otherwise. A non-empty field 55 is parsed and used directly. When
        /// field 55 is empty, the band increment for the tick type in field 60 at price sAPI is
        /// used instead.
        /// </summary>
        public static Int32 GetQPriceChange(String sToken, String sAPI, out Decimal mQPC)
        {
            // mQPC is set before any exit, so a caller that ignores a 0 status still reads 1
            // rather than an unassigned value.
            mQPC = 1;
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return 0;
                String sQPriceChange = oMarketRecord.Get(55);

                // This check comes after the record lookup, so an unknown token and an empty price
                // both give 0.
                if (sAPI == null || sAPI.Length == 0)
                    return 0;

                Decimal? mTickInc;
                if (sQPriceChange.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    // The increment is looked up at sAPI, so for banded tick types the step size
                    // depends on the price supplied.
                    mTickInc = GetTickInc(sTickType, sAPI);
                    if (!mTickInc.HasValue)
                        return 0;
                    mQPC = (Decimal)mTickInc;
                }
                else
                {
                    // Decimal.Parse here uses the current culture and throws on malformed text;
                    // the catch turns that into status 0 with mQPC left at 1.
                    mQPC = Decimal.Parse(sQPriceChange);
                }

                return 1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region GetTicksFromAPI

        /// <summary>
        /// Returns status 1 with a one-element list holding the display form of sAPI multiplied by
        /// field 52 when iNoOfTicksRequired is 0. For any other count the list stays empty and 1 is
        /// still returned. It returns 0 when the token is unknown, when field 52 or sAPI is empty
        /// or not numeric, or on any exception. The list is created before the lookups, so callers
        /// get an empty list rather than null on those early returns.
        /// </summary>
        public static Int32 GetTicksFromAPI(String sToken, Int32 iNoOfTicksRequired, String sAPI, Boolean bPositive, out List<String> oTicks)
        {
            oTicks = null;
            try
            {
                oTicks = new List<String>();

                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return 0;

                String sQPriceChange = oMarketRecord.Get(52);
                String sFormat;

                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(58);

                String sTickType = oMarketRecord.Get(60);
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return 0;

                // With field 54 empty, the display format is rebuilt from the band increment
                // scaled by field 52. Example: increment 0.25 and field 52 "1" give
                // GetQFormat(0.25), which is "#0.00####".
                if (sQFormat.Length == 0)
                {
                    Decimal? mTickInc = GetTickInc(sTickType, sAPI);
                    String sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat =  GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                Double mQPriceChange;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return 0;

                Double mAPIPrice;
                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return 0;

                // get price in Q
                Double QPrice = mAPIPrice * mQPriceChange;

                if (iNoOfTicksRequired == 0)
                {
                    // Field 57 is passed as precision unless AppMain.PUB_bDecimalOnly is set, in
                    // which case null is passed instead.
                    oTicks.Add(PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType,
                        QPrice.ToString(sFormat),
                        sAlternateQPriceChange, sQPriceChange, false));
                    return 1;
                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region Convert to Q

        /// <summary>
        /// Multiplies sAPI by field 52 and formats the product with sFormat, or with field 58 when
        /// sFormat is empty. sAPI is returned unchanged when the token is unknown, when field 52 or
        /// the price is empty or not numeric, or when formatting throws. Example: "100.25" with
        /// field 52 "2" and format "#0.00" gives "200.50".
        /// </summary>
        public static String GetInQFormat(String sToken, String sAPI, String sFormat = "")
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;
                String sQPriceChange = oMarketRecord.Get(52);
                // Only the empty string triggers the fallback. A null sFormat is kept, and
                // Double.ToString(null) uses the general format.
                if (sFormat == String.Empty) sFormat = oMarketRecord.Get(58);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                Double mQPriceChange;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                Double mAPIPrice;
                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                Double QPrice = mAPIPrice * mQPriceChange;

                return QPrice.ToString(sFormat);
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Computes sAPI multiplied by field 52 as a decimal, with no formatting, and reports
        /// success. It returns false with mQPrice at 0 when the token is unknown, when either value
        /// is empty, or when Convert.ToDecimal throws on text that does not parse in the current
        /// culture.
        /// </summary>
        public static Boolean GetInQFormatDecimal(String sToken, String sAPI, out Decimal mQPrice)
        {
            mQPrice = default(Decimal);
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return false;
                String sQPriceChange = oMarketRecord.Get(52);
                Decimal mQPriceChange, mAPIPrice;
                String sFormat = oMarketRecord.Get(58);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return false;

                // Decimal keeps the scale of its operands, so "100.25" times "2" gives 200.50
                // exactly, unlike the double path in GetInQFormat.
                mQPriceChange = Convert.ToDecimal(sQPriceChange);
                mAPIPrice = Convert.ToDecimal(sAPI);

                // get price in Q
                mQPrice = mAPIPrice * mQPriceChange;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Does the same as GetInQFormat, but always formats with field 111, and has no
        /// caller-supplied format.
        /// </summary>
        public static String GetInQFormatRounded(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;
                String sQPriceChange = oMarketRecord.Get(52);
                String sFormat = oMarketRecord.Get(111);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                Double mQPriceChange;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                Double mAPIPrice;
                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                Double QPrice = mAPIPrice * mQPriceChange;

                return QPrice.ToString(sFormat);
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Takes the MarketRecord directly, so there is no store lookup by token; otherwise it
        /// matches the token overload. A null record throws and is caught, so sAPI comes back.
        /// </summary>
        public static String GetInQFormatRounded(MarketRecord oMktData, String sAPI)
        {
            try
            {
                String sQPriceChange = oMktData.Get(52);
                String sFormat = oMktData.Get(111);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                Double mQPriceChange;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                Double mAPIPrice;
                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                Double QPrice = mAPIPrice * mQPriceChange;

                return QPrice.ToString(sFormat);
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Multiplies sAPI by field 52 and always formats with "F9", which gives nine fixed
        /// decimals. Example: "100.25" times 2 gives "200.500000000". On any empty, unparseable or
        /// unknown input it returns sAPI.
        /// </summary>
        public static String GetInLFormat(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;
                String sQPriceChange = oMarketRecord.Get(52);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                Double mQPriceChange;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                Double mAPIPrice;
                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                Double QPrice = mAPIPrice * mQPriceChange;

                return QPrice.ToString("F9");
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Works like the token overload of GetInLFormat, but on a record the caller already holds.
        /// </summary>
        public static String GetInLFormat(MarketRecord oMktData, String sAPI)
        {
            try
            {
                String sQPriceChange = oMktData.Get(52);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                Double mQPriceChange;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                Double mAPIPrice;
                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                Double QPrice = mAPIPrice * mQPriceChange;

                return QPrice.ToString("F9");
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Multiplies sAPI by field 52 in decimal and formats the result with one digit more than
        /// QDigits. Results are memoised per record in PUB_oQPlus1 under the raw sAPI text.
        /// Example: QDigits 2 gives "F3", so 100.25 times 1 becomes "100.250". When QDigits is
        /// null, the default decimal ToString is used and the operand scale shows through.
        /// </summary>
        public static String GetInQPlus1Format(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;

                String sQPriceChange;
                Decimal mQPriceChange, mAPIPrice, QPrice;
                Int32 Precision;
                String sPrice;

                // The cache is consulted only when the dictionary already existed; the first call
                // for a record creates it and always computes. A null sAPI makes TryGetValue
                // throw, and the catch returns that null.
                if (oMarketRecord.PUB_oQPlus1 == null)
                    oMarketRecord.PUB_oQPlus1 = new Dictionary<string, string>();
                else if (oMarketRecord.PUB_oQPlus1.TryGetValue(sAPI, out sPrice))
                    return sPrice;

                sQPriceChange = oMarketRecord.Get(52);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                mQPriceChange = Convert.ToDecimal(sQPriceChange);
                mAPIPrice = Convert.ToDecimal(sAPI);

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                if (oMarketRecord.QDigits == null)
                {
                    sPrice = QPrice.ToString();
                }
                else
                {
                    Precision = oMarketRecord.QDigits.Value + 1;
                    sPrice = QPrice.ToString("F" + Precision);
                }

                // The cache is emptied once it holds more than 40 entries and before the new entry
                // is stored, so its size stays at 41 or fewer.
                if (oMarketRecord.PUB_oQPlus1.Count > 40)
                    oMarketRecord.PUB_oQPlus1.Clear();

                oMarketRecord.PUB_oQPlus1[sAPI] = sPrice;

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Works like the token overload of GetInQPlus1Format, using the caller's record and its
        /// PUB_oQPlus1 cache.
        /// </summary>
        public static String GetInQPlus1Format(MarketRecord oMktData, String sAPI)
        {
            try
            {
                String sQPriceChange;
                Decimal mQPriceChange, mAPIPrice, QPrice;
                Int32 Precision;
                String sPrice;

                if (oMktData.PUB_oQPlus1 == null)
                    oMktData.PUB_oQPlus1 = new Dictionary<string, string>();
                else if (oMktData.PUB_oQPlus1.TryGetValue(sAPI, out sPrice))
                    return sPrice;

                sQPriceChange = oMktData.Get(52);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                mQPriceChange = Convert.ToDecimal(sQPriceChange);
                mAPIPrice = Convert.ToDecimal(sAPI);

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                if (oMktData.QDigits == null)
                {
                    sPrice = QPrice.ToString();
                }
                else
                {
                    Precision = oMktData.QDigits.Value + 1;
                    sPrice = QPrice.ToString("F" + Precision);
                }

                if (oMktData.PUB_oQPlus1.Count > 40)
                    oMktData.PUB_oQPlus1.Clear();

                oMktData.PUB_oQPlus1[sAPI] = sPrice;

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        #endregion


        #region Convert from API

        /// <summary>
        /// Produces the display string for an API price. It multiplies by field 52 in double,
        /// formats with field 58 or a tick-derived format, and passes the result through
        /// PriceFormat.getDisplayFormat with fields 0, 57, 70 and 74. Results are cached per record
        /// in PUB_oPrices under the raw sAPI text, so a repeat call returns the stored string
        /// without reading any field.
        /// </summary>
        public static String GetInTickFormat(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;

                String sQPriceChange;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat;
                String sDLType;
                String sPrecision;
                String sFormat;
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType;
                String sAlternateQPriceChange;
                String sPrice;

                // The cache lookup runs before the empty check, so a null sAPI throws here and the
                // catch returns null.
                if (oMarketRecord.PUB_oPrices.TryGetValue(sAPI, out sPrice))
                    return sPrice;

                sQPriceChange = oMarketRecord.Get(52);
                sQFormat = oMarketRecord.Get(54);
                sDLType = oMarketRecord.Get(0);
                sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(58);
                sConversionType = oMarketRecord.Get(70);
                sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                // The tick-derived format overrides field 58 only when field 54 is empty and a
                // band increment is found. Otherwise field 58 stays in force.
                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                sPrice = PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType,
                    QPrice.ToString(sFormat), 
                    sAlternateQPriceChange, sQPriceChange, false);

                // Results are stored only when a non-empty format was used, so a price formatted
                // with the general format is recomputed on each call. The cache holds 41 entries
                // or fewer, because it is cleared when it passes 40.
                if (!String.IsNullOrEmpty(sFormat))
                {
                    if (oMarketRecord.PUB_oPrices.Count > 40)
                        oMarketRecord.PUB_oPrices.Clear();

                    oMarketRecord.PUB_oPrices[sAPI] = sPrice;
                }

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Does the same as the token overload of GetInTickFormat, but on a record the caller
        /// already holds, sharing that record's PUB_oPrices cache.
        /// </summary>
        public static String GetInTickFormat(MarketRecord oMktData, String sAPI)
        {
            try
            {
                String sQPriceChange;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat;
                String sDLType;
                String sPrecision;
                String sFormat;
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType;
                String sAlternateQPriceChange;
                String sPrice;

                if (oMktData.PUB_oPrices.TryGetValue(sAPI, out sPrice))
                    return sPrice;

                sQPriceChange = oMktData.Get(52);
                sQFormat = oMktData.Get(54);
                sDLType = oMktData.Get(0);
                sPrecision = oMktData.Get(57);
                sFormat = oMktData.Get(58);
                sConversionType = oMktData.Get(70);
                sAlternateQPriceChange = oMktData.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMktData.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMktData.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                sPrice = PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType,
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, false);

                if (!String.IsNullOrEmpty(sFormat))
                {
                    if (oMktData.PUB_oPrices.Count > 40)
                        oMktData.PUB_oPrices.Clear();

                    oMktData.PUB_oPrices[sAPI] = sPrice;
                }

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Performs the same conversion as GetInTickFormat, but neither reads nor writes
        /// PUB_oPrices. Each call re-reads the record fields and recomputes the band increment.
        /// </summary>
        public static String GetInTickFormatNoCache(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;
                String sQPriceChange = oMarketRecord.Get(52);
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                String sFormat = oMarketRecord.Get(58);
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType,
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, false);
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Formats a price for display using sStrikeF2Q as the multiplier when it is given, and
        /// field 52 otherwise. sFormat is used in place of field 58 when given. Nothing is cached.
        /// </summary>
        public static String GetInTickFormatStrike(String sToken, String sAPI, String sStrikeF2Q = null, String sFormat = null)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;
                String sQPriceChange = sStrikeF2Q;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                // Both fallbacks apply to null as well as to the empty string, unlike
                // GetInQFormat, which only treats the empty string as missing.
                if (string.IsNullOrEmpty(sQPriceChange)) sQPriceChange = oMarketRecord.Get(52);
                if (string.IsNullOrEmpty(sFormat)) sFormat = oMarketRecord.Get(58);
                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                // With field 54 empty and a band found, the tick-derived format replaces even a
                // caller-supplied sFormat. The increment is scaled by field 52, not by sStrikeF2Q.
                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, false);
            }
            catch
            {
                return sAPI;
            }
        }
        
        /// <summary>
        /// Formats a net change value for display, with its own per-record cache PUB_oNetChange
        /// keyed by sAPI. When the multiplier is exactly "1" and field 57 is empty, it skips
        /// conversion and pads the decimals of sAPI to match the close price in field 8, through
        /// GetFormattedNetChange.
        /// </summary>
        public static String GetInTickFormatForNetChange(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;

                String sQPriceChange;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat;
                String sDLType;
                String sPrecision;
                String sFormat;
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType;
                String sAlternateQPriceChange;
                String sPrice;

                if (oMarketRecord.PUB_oNetChange.TryGetValue(sAPI, out sPrice))
                    return sPrice;

                sQPriceChange = oMarketRecord.Get(52);
                sQFormat = oMarketRecord.Get(54);
                sDLType = oMarketRecord.Get(0);
                sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(58);
                sConversionType = oMarketRecord.Get(70);
                sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                // With field 54 empty, field 58 is discarded. If no band increment is found at
                // sAPI, the format stays null and double formatting falls back to the general
                // format.
                if (sQFormat.Length == 0)
                    sFormat = null;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                // The comparison is on the text, so a multiplier stored as "1.0" does not take
                // this path. Results from the padding path are not cached.
                if (sQPriceChange == "1" && sPrecision.Length == 0)
                    return GetFormattedNetChange(oMarketRecord.Get(8), sAPI);

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                sPrice = PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, false);

                // This cache is cleared past 20 entries, not 40, and unlike PUB_oPrices it stores
                // results even when the format is null.
                if (oMarketRecord.PUB_oNetChange.Count > 20)
                    oMarketRecord.PUB_oNetChange.Clear();

                oMarketRecord.PUB_oNetChange[sAPI] = sPrice;

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Works like the token overload of GetInTickFormatForNetChange, using the caller's record
        /// and its PUB_oNetChange cache.
        /// </summary>
        public static String GetInTickFormatForNetChange(MarketRecord oMktData, String sAPI)
        {
            try
            {
                String sQPriceChange;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat;
                String sDLType;
                String sPrecision;
                String sFormat;
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType;
                String sAlternateQPriceChange;
                String sPrice;

                if (oMktData.PUB_oNetChange.TryGetValue(sAPI, out sPrice))
                    return sPrice;

                sQPriceChange = oMktData.Get(52);
                sQFormat = oMktData.Get(54);
                sDLType = oMktData.Get(0);
                sPrecision = oMktData.Get(57);
                sFormat = oMktData.Get(58);
                sConversionType = oMktData.Get(70);
                sAlternateQPriceChange = oMktData.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                if (sQFormat.Length == 0)
                    sFormat = null;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMktData.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMktData.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (sQPriceChange == "1" && sPrecision.Length == 0)
                    return GetFormattedNetChange(oMktData.Get(8), sAPI);

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                sPrice = PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, false);

                if (oMktData.PUB_oNetChange.Count > 20)
                    oMktData.PUB_oNetChange.Clear();

                oMktData.PUB_oNetChange[sAPI] = sPrice;

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Pads a net change string with trailing zeros so that it shows as many decimals as a
        /// sample display price. It counts the characters after the first '.' in each string. An
        /// empty sample, or a change that already has enough decimals, comes back unchanged.
        /// </summary>
        private static String GetFormattedNetChange(String sSampleDisplayPrice, String sNetChangeDisplay)
        {
            try
            {
                if (sSampleDisplayPrice.Length == 0)
                    return sNetChangeDisplay;

                Int32 iPriceDecimalCount;
                Int32 iNetChageDecimalCount;
                Int32 iPointIndex = sSampleDisplayPrice.IndexOf('.');
                // Example: sample "101.250" has its point at index 3 and length 7, giving 7 - 3 -
                // 1 = 3 decimals. A sample with no point counts as 0 decimals.
                iPriceDecimalCount = iPointIndex < 0 ? 0 : sSampleDisplayPrice.Length - iPointIndex - 1;

                iPointIndex = sNetChangeDisplay.IndexOf('.');
                iNetChageDecimalCount = iPointIndex < 0 ? 0 : sNetChangeDisplay.Length - iPointIndex - 1;

                if (iNetChageDecimalCount >= iPriceDecimalCount)
                    return sNetChangeDisplay;

                // The inner Format builds a pattern such as "{0:D3}", and formatting 0 with it
                // yields that many zeros. Example: change "2" against a 3-decimal sample gives
                // "2.000", while "0.5" needs two more zeros and gives "0.500".
                if (iNetChageDecimalCount == 0)
                    return sNetChangeDisplay + "." + String.Format(String.Format("{{0:D{0}}}", iPriceDecimalCount), 0);
                else
                    return sNetChangeDisplay + String.Format(String.Format("{{0:D{0}}}", iPriceDecimalCount - iNetChageDecimalCount), 0);
            }
            catch
            {
                return sNetChangeDisplay;
            }
        }

        /// <summary>
        /// This form of GetInTickFormat handles bid and ask prices. Only when field 0 is the
        /// literal "BTEC" does an ask price get its own cache key and pass bAsk through to
        /// PriceFormat.getDisplayFormat. For every other type, bAsk is cleared, so an ask price
        /// shares the bid's cache entry and display form.
        /// </summary>
        public static String GetInTickFormat(String sToken, Boolean bAsk, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;

                String sQPriceChange;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat;
                String sDLType = oMarketRecord.Get(0);
                String sPrecision;
                String sFormat;
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType;
                String sAlternateQPriceChange;
                String sPrice;

                if (bAsk)
                {
                    if (sDLType == "BTEC")
                    {
                        // The ask key is the raw text with 'a' appended. Example: "99.5" is stored
                        // as "99.5a", which keeps it apart from the bid entry "99.5".
                        if (oMarketRecord.PUB_oPrices.TryGetValue(sAPI + 'a', out sPrice))
                            return sPrice;
                    }
                    else
                    {
                        // Clearing bAsk here also makes the store step below use the plain key and
                        // the display call receive false.
                        bAsk = false;
                        if (oMarketRecord.PUB_oPrices.TryGetValue(sAPI, out sPrice))
                            return sPrice;
                    }
                }
                else
                {
                    if (oMarketRecord.PUB_oPrices.TryGetValue(sAPI, out sPrice))
                        return sPrice;
                }

                sFormat = String.Empty;
                sQPriceChange = oMarketRecord.Get(52);
                sQFormat = oMarketRecord.Get(54);
                sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(58);
                sConversionType = oMarketRecord.Get(70);
                sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                sPrice = PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, bAsk);

                if (!String.IsNullOrEmpty(sFormat))
                {
                    if (oMarketRecord.PUB_oPrices.Count > 40)
                        oMarketRecord.PUB_oPrices.Clear();

                    // The entry is written under the same key that was looked up, so a later call
                    // with the same side and price finds it.
                    if (bAsk)
                        oMarketRecord.PUB_oPrices[sAPI + 'a'] = sPrice;
                    else
                        oMarketRecord.PUB_oPrices[sAPI] = sPrice;
                }

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Works like the bid/ask token overload, but on a record the caller already holds.
        /// </summary>
        public static String GetInTickFormat(MarketRecord oMktData, Boolean bAsk, String sAPI)
        {
            try
            {
                String sQPriceChange;
                Double mQPriceChange, mAPIPrice, QPrice;
                String sQFormat;
                String sDLType = oMktData.Get(0);
                String sPrecision;
                String sFormat;
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType;
                String sAlternateQPriceChange;
                String sPrice;

                if (bAsk)
                {
                    if (sDLType == "BTEC")
                    {
                        if (oMktData.PUB_oPrices.TryGetValue(sAPI + 'a', out sPrice))
                            return sPrice;
                    }
                    else
                    {
                        bAsk = false;
                        if (oMktData.PUB_oPrices.TryGetValue(sAPI, out sPrice))
                            return sPrice;
                    }
                }
                else
                {
                    if (oMktData.PUB_oPrices.TryGetValue(sAPI, out sPrice))
                        return sPrice;
                }

                sQPriceChange = oMktData.Get(52);
                sQFormat = oMktData.Get(54);
                sPrecision = oMktData.Get(57);
                sFormat = oMktData.Get(58);
                sConversionType = oMktData.Get(70);
                sAlternateQPriceChange = oMktData.Get(74);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMktData.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMktData.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return sAPI;

                if (!Double.TryParse(sAPI, out mAPIPrice))
                    return sAPI;

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                sPrice = PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, bAsk);

                if (!String.IsNullOrEmpty(sFormat))
                {
                    if (oMktData.PUB_oPrices.Count > 40)
                        oMktData.PUB_oPrices.Clear();

                    if (bAsk)
                        oMktData.PUB_oPrices[sAPI + 'a'] = sPrice;
                    else
                        oMktData.PUB_oPrices[sAPI] = sPrice;
                }

                return sPrice;
            }
            catch
            {
                return sAPI;
            }
        }

        /// <summary>
        /// Returns how many whole ticks sAPI spans, as text, by dividing the price times field 52
        /// by the tick size and truncating. When field 54 is empty, the tick size is the band
        /// increment times field 52. The increment must be the same at the last trade (field 13)
        /// and the close (field 8), so a pair of prices that straddle bands gives the empty string.
        /// When field 54 is set, field 55 is the tick size.
        /// </summary>
        public static String GetPriceInTicks(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;

                String sQPriceChange = oMarketRecord.Get(52);
                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                Decimal mAPIPrice = Decimal.Parse(sAPI);
                Decimal mQPriceChange = Decimal.Parse(sQPriceChange);
                Decimal? mTickInc;
                Decimal mQTickInc;
                String sTickType;
                if (sQFormat.Length == 0)
                {
                    String sLastTrade = oMarketRecord.Get(13);
                    String sClose = oMarketRecord.Get(8);
                    // Both reference prices must be present; a missing one gives the empty string,
                    // not sAPI.
                    if (String.IsNullOrEmpty(sLastTrade) || String.IsNullOrEmpty(sClose))
                        return String.Empty;

                    sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sLastTrade);
                    // Comparing the two lookups also covers the case where both find no band: null
                    // equals null, so the null check below is what rejects that case.
                    if (mTickInc != GetTickInc(sTickType, sClose))
                        return String.Empty;

                    if (mTickInc == null)
                        return String.Empty;

                    mQTickInc = (Decimal)mTickInc * mQPriceChange;
                }
                else
                {
                    sQFormat = oMarketRecord.Get(55);
                    if (sQFormat.Length != 0)
                        mQTickInc = Decimal.Parse(sQFormat);
                    else
                        return String.Empty;
                }

                // Example: price 100.5, field 52 "1" and increment 0.25 give 100.5 / 0.25 = 402.
                // Decimal.Truncate cuts toward zero, so 402.9 also gives "402". A zero tick size
                // throws DivideByZeroException, which is caught and becomes the empty string.
                Decimal mTo = mAPIPrice * mQPriceChange / mQTickInc;

                return Decimal.Truncate(mTo).ToString();
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the tick size for the token: the band increment at sAPI times field 52 when
        /// field 54 is empty, or the parsed field 55 when it is set. It returns 1 for an unknown
        /// token, an empty value, an unparseable value, a missing band or an empty field 55.
        /// </summary>
        public static Decimal GetQPriceChange(String sToken, String sAPI)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return 1;

                String sQPriceChange = oMarketRecord.Get(52);
                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return 1;

                // The price is parsed only to validate it; a non-numeric sAPI throws here and
                // yields 1 even though the tick size does not use the price directly.
                Decimal mAPIPrice = Decimal.Parse(sAPI);
                Decimal mQPriceChange = Decimal.Parse(sQPriceChange);
                Decimal? mTickInc;
                String sTickType;
                if (sQFormat.Length == 0)
                {
                    sTickType = oMarketRecord.Get(60);

                    mTickInc = GetTickInc(sTickType, sAPI);

                    if (mTickInc == null)
                        return 1;

                    Decimal mTo = (Decimal)mTickInc * mQPriceChange;

                    return mTo;
                }
                else
                {
                    sQFormat = oMarketRecord.Get(55);
                    if (sQFormat.Length != 0)
                    {
                        Decimal mTo = Decimal.Parse(sQFormat);

                        return mTo;
                    }
                    else
                        return 1;
                }
            }
            catch
            {
                return 1;

            }
        }

        /// <summary>
        /// Snaps an average price onto the tick grid and returns its display form. The tick size is
        /// the band increment at the price times field 52, or field 55 when field 54 is set. The
        /// price multiplied by field 52 (from GetInQFormatDecimal) is divided by that size, and the
        /// quotient is rounded to a whole number of ticks. The rounding direction follows the sign
        /// of the result, as decided below.
        /// </summary>
        public static String GetLeanPriceInTicks(String sToken, String sAvgPrice, Boolean? bPositionNegative)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAvgPrice;

                String sQPriceChange = oMarketRecord.Get(52);

                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                String sFormat = oMarketRecord.Get(58);
                Decimal? mTickInc;
                String sQPriceChangeR, sTickType;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAvgPrice == null || sAvgPrice.Length == 0)
                    return sAvgPrice;

                Decimal mQPriceChange;
                if (sQFormat.Length == 0)
                {
                    sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAvgPrice);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                    {
                        mQPriceChange = (Decimal)mTickInc * Decimal.Parse(sQPriceChangeR);
                        sFormat = GetQFormat(mQPriceChange);
                    }
                    else
                    {
                        return sAvgPrice;
                    }
                }
                else
                {
                    sQFormat = oMarketRecord.Get(55);
                    if (sQFormat.Length != 0)
                    {
                        mQPriceChange = Decimal.Parse(sQFormat);
                    }
                    else
                        return sAvgPrice;
                }

                Decimal mPriceInQ;
                // This re-reads the record for the token and multiplies by field 52. Any failure
                // there returns the unconverted sAvgPrice.
                if (!GetInQFormatDecimal(sToken, sAvgPrice, out mPriceInQ))
                    return sAvgPrice;

                Decimal mTo = mPriceInQ / (mQPriceChange);
                Decimal mToTicks = Decimal.Truncate(mTo);

                // The parameter is overwritten from the sign of the truncated tick count, so the
                // branch taken below follows that sign, not the caller's argument.
                if (mToTicks < 0)
                    bPositionNegative = false;
                else
                    bPositionNegative = true;

                String sPrice;
                // A quotient that is already whole is used as is, so a price exactly on the grid
                // is never moved.
                if (mTo == mToTicks)
                {
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                else if (bPositionNegative == null)
                {
                    mToTicks = Decimal.Truncate(Math.Round(mTo));
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                else if (bPositionNegative == false)
                {
                    // For a negative count the step is one more tick away from zero. Example: a
                    // quotient of -3.4 truncates to -3 and becomes -4 ticks, while 3.4 goes to the
                    // last branch and stays at 3 ticks.
                    if (mToTicks < 0)
                        sPrice = ((mToTicks - 1) * mQPriceChange).ToString(sFormat);
                    else
                        sPrice = ((mToTicks + 1) * mQPriceChange).ToString(sFormat);
                }
                else
                {
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    sPrice,
                    sAlternateQPriceChange, sQPriceChange, false);
            }
            catch
            {
                return sAvgPrice;
            }
        }

        /// <summary>
        /// Snaps an average price onto the tick grid, with the caller choosing the direction. null
        /// rounds to the nearest tick, false moves to the next tick away from the truncated count,
        /// and true keeps the truncated count. Example with increment 0.25 and field 52 "1": 100.13
        /// gives 400.52 ticks, so null and false both give 100.25, and true gives 100.00.
        /// </summary>
        public static String GetAvgPriceInTicks(String sToken, String sAvgPrice, Boolean? bPositionNegative = null)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAvgPrice;

                String sQPriceChange = oMarketRecord.Get(52);

                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                String sFormat = oMarketRecord.Get(58);
                Decimal? mTickInc;
                String sQPriceChangeR, sTickType;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAvgPrice == null || sAvgPrice.Length == 0)
                    return sAvgPrice;

                Decimal mQPriceChange;
                if (sQFormat.Length == 0)
                {
                    sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAvgPrice);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                    {
                        mQPriceChange = (Decimal)mTickInc * Decimal.Parse(sQPriceChangeR);
                        sFormat = GetQFormat(mQPriceChange);
                    }
                    else
                    {
                        return sAvgPrice;
                    }
                }
                else
                {
                    sQFormat = oMarketRecord.Get(55);
                    if (sQFormat.Length != 0)
                    {
                        mQPriceChange = Decimal.Parse(sQFormat);
                    }
                    else
                        return sAvgPrice;
                }

                // The price is converted with the tick-derived format before parsing, so the ratio
                // is computed from the rounded display text, not from the raw double product.
                sAvgPrice = GetInQFormat(sToken, sAvgPrice, sFormat);
                Decimal mPriceInQ = Decimal.Parse(sAvgPrice);

                Decimal mTo = mPriceInQ / (mQPriceChange);
                Decimal mToTicks = Decimal.Truncate(mTo);
                String sPrice;

                if (mTo == mToTicks)
                {
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                else if (bPositionNegative == null)
                {
                    // Math.Round on a decimal rounds halves to the even neighbour, so 400.5 ticks
                    // becomes 400 and 401.5 becomes 402.
                    mToTicks = Decimal.Truncate(Math.Round(mTo));
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                else if (bPositionNegative == false)
                {
                    // For a negative quotient, mToTicks + 1 moves toward zero, because truncation
                    // already moved toward zero. The step is therefore not away from zero in that
                    // case.
                    sPrice = ((mToTicks + 1) * mQPriceChange).ToString(sFormat);
                }
                else
                {
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    sPrice,
                    sAlternateQPriceChange, sQPriceChange, false);
            }
            catch
            {
                return sAvgPrice;
            }
        }


        /// <summary>
        /// Works like GetAvgPriceInTicks, except that sAvgPrice is taken as already multiplied and
        /// is parsed directly. The direction is a plain bool: true moves up one tick from the
        /// truncated count, and false keeps the truncated count.
        /// </summary>
        public static String GetQAvgPriceInTicks(String sToken, String sAvgPrice, Boolean bPositionNegative)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAvgPrice;

                String sQPriceChange = oMarketRecord.Get(52);

                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                String sFormat = oMarketRecord.Get(58);
                Decimal? mTickInc;
                String sQPriceChangeR, sTickType;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sAvgPrice == null || sAvgPrice.Length == 0)
                    return sAvgPrice;

                Decimal mQPriceChange;
                if (sQFormat.Length == 0)
                {
                    sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAvgPrice);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                    {
                        mQPriceChange = (Decimal)mTickInc * Decimal.Parse(sQPriceChangeR);
                        sFormat = GetQFormat(mQPriceChange);
                    }
                    else
                    {
                        return sAvgPrice;
                    }
                }
                else
                {
                    sQFormat = oMarketRecord.Get(55);
                    if (sQFormat.Length != 0)
                    {
                        mQPriceChange = Decimal.Parse(sQFormat);
                    }
                    else
                        return sAvgPrice;
                }

                // Decimal.Parse uses the current culture; text that does not parse throws and
                // returns sAvgPrice unchanged.
                Decimal mPriceInQ = Decimal.Parse(sAvgPrice);
                Decimal mTo = mPriceInQ / (mQPriceChange);
                Decimal mToTicks = Decimal.Truncate(mTo);

                String sPrice;

                if (mTo == mToTicks)
                {
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                else if (bPositionNegative)
                {
                    sPrice = ((mToTicks + 1) * mQPriceChange).ToString(sFormat);
                }
                else
                {
                    sPrice = (mToTicks * mQPriceChange).ToString(sFormat);
                }
                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    sPrice,
                    sAlternateQPriceChange, sQPriceChange, false);
            }
            catch
            {
                return sAvgPrice;
            }
        }


        /// <summary>
        /// Formats a price for display without multiplying it by field 52, so the value is shown as
        /// given. Field 52 still feeds the tick-derived format and is passed to
        /// PriceFormat.getDisplayFormat. An empty price returns as is, even when field 52 is empty.
        /// </summary>
        public static String GetInTickFormatF2Q(String sToken, String sAPIF2Q)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPIF2Q;

                Double mAPIPrice;
                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                String sFormat = oMarketRecord.Get(58);
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sAPIF2Q == null || sAPIF2Q.Length == 0)
                    return sAPIF2Q;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPIF2Q);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                if (!Double.TryParse(sAPIF2Q, out mAPIPrice))
                    return sAPIF2Q;

                // get price in F
                Double FPrice = mAPIPrice;

                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    FPrice.ToString(sFormat),
                    sAlternateQPriceChange, oMarketRecord.Get(52), false);
            }
            catch
            {
                return sAPIF2Q;
            }

        }

        /// <summary>
        /// Divides a numeric price by field 68, field 52 and dDivisor, then rounds the result to
        /// the grid through GetAvgPriceInTicks with true, which keeps the truncated tick count.
        /// Either field falls back to 1.0 when empty. Example: 500 with field 68 "10", field 52 "2"
        /// and divisor 5 gives 500 / 100 = 5.
        /// </summary>
        public static String GetInTickFormatF2QDivSPV(String sToken, Double dAPIF2Q, Double dDivisor)
        {
            try
            {
                MarketRecord oMarketRecord;

                Double dEnumMultplier = 1.0;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return dAPIF2Q.ToString();

                String sF2Q = oMarketRecord.Get(68);
                if (sF2Q.Length == 0)
                    dEnumMultplier = 1.0;
                else
                    Double.TryParse(sF2Q, out dEnumMultplier);

                String sTickQ = oMarketRecord.Get(52);
                Double dTickQ;
                if (sTickQ.Length == 0)
                    dTickQ = 1.0;
                else
                    Double.TryParse(sTickQ, out dTickQ);

                dAPIF2Q /= dEnumMultplier * dTickQ * dDivisor;

                // GetAvgPriceInTicks multiplies by field 52 again and divides by the tick size, so
                // the returned display value is in the same form as the other tick-format methods.
                return GetAvgPriceInTicks(sToken, dAPIF2Q.ToString(), true);
            }
            catch
            {
                return dAPIF2Q.ToString();
            }

        }

        /// <summary>
        /// Formats a price for display using field 66 as the multiplier in place of field 52, and
        /// falls back to field 52 when field 66 is empty. It uses decimal arithmetic rather than
        /// double, so values keep their exact scale before formatting.
        /// </summary>
        public static String GetInTickFormatOp(String sToken, String sAPI, String sFormat = null)
        {
            try
            {
                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return sAPI;
                String sQPriceChange = oMarketRecord.Get(66);
                Decimal mQPriceChange, mAPIPrice, QPrice;
                String sQFormat = oMarketRecord.Get(54);
                String sDLType = oMarketRecord.Get(0);
                String sPrecision = oMarketRecord.Get(57);
                Decimal? mTickInc;
                String sQPriceChangeR;
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                // On the fallback path, field 58 replaces any caller-supplied sFormat; a caller
                // format is honoured only when field 66 is set.
                if (sQPriceChange.Length == 0)
                {
                    sQPriceChange = oMarketRecord.Get(52);
                    sFormat = oMarketRecord.Get(58);
                }
                else if (String.IsNullOrEmpty(sFormat)) sFormat = oMarketRecord.Get(58);

                if (sQPriceChange.Length == 0 || sAPI == null || sAPI.Length == 0)
                    return sAPI;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    mTickInc = GetTickInc(sTickType, sAPI);
                    sQPriceChangeR = oMarketRecord.Get(52);
                    if (mTickInc != null && sQPriceChangeR != String.Empty)
                        sFormat = GetQFormat((Decimal)mTickInc * Decimal.Parse(sQPriceChangeR));
                }

                mQPriceChange = Convert.ToDecimal(sQPriceChange);
                mAPIPrice = Convert.ToDecimal(sAPI);

                // get price in Q
                QPrice = mAPIPrice * mQPriceChange;

                return PriceFormat.getDisplayFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    QPrice.ToString(sFormat),
                    sAlternateQPriceChange, sQPriceChange, false);

            }
            catch
            {
                return sAPI;
            }

        }

        #endregion

        #region Convert from Tick

        /// <summary>
        /// Builds display strings for the next iNoOfTicksRequired ticks up or down from a displayed
        /// tick. When field 54 holds a fixed step, the list is built arithmetically here. When
        /// field 54 is empty, the work is handed to GetTicksFromTickEx, which uses the banded
        /// increments. oMktData lets a caller skip the store lookup; when it is null, it is filled
        /// from the token.
        /// </summary>
        public static Int32 GetTicksFromTick(String sToken, Int32 iNoOfTicksRequired, String sTick, Boolean bPositive, out List<String> oTicks, MarketRecord oMktData = null)
        {
            oTicks = null;
            try
            {
                Double mQPriceChange;
                String sDLType;
                String sPrecision;
                String sFormat;
                Double dTick;
                Boolean bTryNext;
                List<String> oTicksW;
                Boolean bNegativePrice = false;
                Int32 iStartIndex = 1;
                String sFirstTick = null;
                String sQPriceChange;
                String sConversionType;
                String sAlternateQPriceChange;

                oTicks = new List<String>();

                // A count of 0 returns the input tick unchanged as the only element, before any
                // field is read.
                if (iNoOfTicksRequired == 0)
                {
                    oTicks.Add(sTick);
                    return 1;
                }

                if (oMktData == null && !AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                    return 0;

                sDLType = oMktData.Get(0);
                sPrecision = oMktData.Get(57);
                sConversionType = oMktData.Get(70);
                sFormat = oMktData.Get(58);
                sAlternateQPriceChange = oMktData.Get(74);
                sQPriceChange = oMktData.Get(54);

                if (sQPriceChange.Length == 0)
                {
                    String sTickType = oMktData.Get(60);
                    return GetTicksFromTickEx(sTickType, sToken, iNoOfTicksRequired, sTick, bPositive, out oTicks);
                }

                if (sTick == null || sTick.Length == 0)
                    return 0;
                if (!Double.TryParse(sQPriceChange, out mQPriceChange))
                    return 0;

                // Negating the step lets the same addition below walk either up or down.
                if (!bPositive)
                    mQPriceChange = -mQPriceChange;

                // The start price is the tick converted back to API form and snapped to the grid.
                // bTryNext reports that the snap moved it.
                if (GetAPIFromTick_AutoCorrect(sToken, sTick, out oTicksW, out bTryNext, out bNegativePrice) == 1)
                    if (oTicksW.Count > 0 && oTicksW[0] != null)
                        sFirstTick = oTicksW[0];
                if (sFirstTick == null || sFirstTick.Length == 0)
                    return 0;

                Double dFirstAPI;
                if (!Double.TryParse(sFirstTick, out dFirstAPI))
                    return 0;

                // GetAPIFromTick_AutoCorrect snaps toward zero. A positive price therefore lands
                // one part-tick below the input, which already counts as the first tick when
                // moving down. A negative price lands above the input, which counts as the first
                // tick when moving up. In those cases the snapped price is emitted first, and the
                // loop starts at index 2.
                if (bTryNext)
                {
                    if (bNegativePrice)
                    {
                        if (bPositive)
                        {
                            oTicks.Add(GetInTickFormat(sToken, dFirstAPI.ToString(sFormat)));
                            iStartIndex = 2;
                        }
                    }
                    else
                    {
                        if (!bPositive)
                        {
                            oTicks.Add(GetInTickFormat(sToken, dFirstAPI.ToString(sFormat)));
                            iStartIndex = 2;
                        }
                    }
                }
				
                for (Int32 i = iStartIndex; i <= iNoOfTicksRequired; i++)
                {
                    // The offset i - iStartIndex + 1 restarts at one step after the first emitted
                    // value. Example: step 0.25, input 100.30 and moving down give 100.25 first,
                    // then 100.00, 99.75 and so on, for iNoOfTicksRequired entries in all.
                    dTick = dFirstAPI + ((i - iStartIndex + 1) * mQPriceChange);
                    oTicks.Add(GetInTickFormat(sToken, dTick.ToString(sFormat)));
                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region Get Ticks From Tick

        /// <summary>
        /// Walks from a displayed tick one band increment at a time, looking up the increment
        /// afresh at each price. It returns status 1 with the display strings collected so far,
        /// even when a lookup finds no band partway. With a count of 0 it returns 1 and an empty
        /// list.
        /// </summary>
        public static Int32 GetTicksFromTickEx(String sTickType, String sToken, Int32 iNoOfTicksRequired, String sTick, Boolean bPositive, out List<String> oTicks)
        {
            oTicks = null;
            try
            {
                Decimal? mTickInc;
                String sFormat;
                Boolean bTryNext;
                List<String> oTicksW;
                Decimal mTickInLoop = 0;
                String sFirstTick = null;
                String sTickInLoop;
                Decimal mTickW;
                Boolean bCorrected;
                Boolean bNegativePrice;
                oTicks = new List<String>();

                // sFirstTick holds the current raw API price as text and is replaced after each
                // step; only its display form goes into the list.
                if (GetAPIFromTick_AutoCorrect(sToken, sTick, out oTicksW, out bTryNext, out bNegativePrice) == 1)
                    if (oTicksW.Count > 0 && oTicksW[0] != null)
                        sFirstTick = oTicksW[0];
                if (sFirstTick == null)
                    return 0;
                Boolean bSkipCalc;
                for (Int32 i = 1; i <= iNoOfTicksRequired; i++)
                {
                    // bSkipCalc is set when the current price sits exactly on a band bound that
                    // this step crosses, and it triggers the second lookup below.
                    mTickInc = GetTickInc(sTickType, sFirstTick, bPositive, out bSkipCalc);
                    if (!mTickInc.HasValue)
                        return 1;

                    mTickW = Convert.ToDecimal(sFirstTick);
                    bCorrected = false;
                    // On the first step only, a snap that already moved the price in the walking
                    // direction makes the snapped price itself the first result, as in
                    // GetTicksFromTick.
                    if (bTryNext && i == 1)
                    {
                        if (bNegativePrice)
                        {
                            if (bPositive)
                            {
                                mTickInLoop = mTickW;
                                bCorrected = true;
                            }
                        }
                        else
                        {
                            if (!bPositive)
                            {
                                mTickInLoop = mTickW;
                                bCorrected = true;
                            }
                        }
                    }
                    if (!bCorrected)
                    {
                        if (bPositive)
                        {
                            mTickInLoop = mTickW + (Decimal)mTickInc;
                        }
                        else
                        {
                            mTickInLoop = mTickW - (Decimal)mTickInc;
                        }
                    }
                    // The raw price is formatted with as many decimals as the increment has.
                    // Example: increment 0.05 gives "#0.00####", so 10.05 stays "10.05".
                    sFormat = GetFFormat(mTickInc.ToString());

                    sTickInLoop = mTickInLoop.ToString(sFormat);

                    // The increment is re-read at the tentatively stepped price, and the step is
                    // redone from the current price with it. Example: band {>= 0, <= 10, 0.05},
                    // band {> 10, 0.1}, from 10 upward: the tentative price 10.05 falls in the
                    // second band, so the step becomes 10 + 0.1 = 10.1.
                    if (bSkipCalc)
                    {
                        mTickInc = GetTickInc(sTickType, sTickInLoop);
                        if (!mTickInc.HasValue)
                            return 1;
                        if (bPositive)
                        {
                            mTickInLoop = mTickW + (Decimal)mTickInc;
                        }
                        else
                        {
                            mTickInLoop = mTickW - (Decimal)mTickInc;
                        }

                        sFormat = GetFFormat(mTickInc.ToString());
                        sTickInLoop = mTickInLoop.ToString(sFormat);
                    }

                    // The next iteration steps from this raw value, not from the display string,
                    // which avoids feeding formatted text back into Convert.ToDecimal.
                    sFirstTick = sTickInLoop;
                    sTickInLoop = GetInTickFormat(sToken, sFirstTick);

                    oTicks.Add(sTickInLoop);

                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion


        #region TickInc Validation

        /// <summary>
        /// Reports whether sAPI lies exactly on the grid of the band that contains it. A missing
        /// band, unparseable text or an exception counts as not valid.
        /// </summary>
        private static Boolean Validate(String sTickType, String sAPI)
        {
            try
            {
                Decimal? mTickInc = GetTickInc(sTickType, sAPI);
                if (mTickInc == null)
                    return false;
                Decimal mAPIPrice = Decimal.Parse(sAPI, System.Globalization.NumberStyles.Float);

                // Decimal remainder is exact. Example: 100.30 % 0.25 = 0.05 gives false, while
                // 100.25 % 0.25 = 0 gives true.
                if (((mAPIPrice % (Decimal)mTickInc) != 0))
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Tick To API

        /// <summary>
        /// Converts a displayed tick back to an API price string. The tick goes through
        /// PriceFormat.getFeedFormat, and the result is multiplied by field 53 and formatted with
        /// field 59, or with the band-derived format when field 54 is empty. Status 1 is returned
        /// only when the price is an exact multiple of the grid; any other input returns 0 with
        /// sAPI null.
        /// </summary>
        public static Int32 GetAPIFromTick(String sToken, String sTick, out String sAPI)
        {
            sAPI = null;
            try
            {
                String sQPriceChange;
                Decimal mQPriceChange, mTickPrice, mPrice;
                String sPrecision;
                String sDLType;
                String sQFormat;
                String sFormat;

                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return 0;

                // The reverse direction uses field 53 and field 59, not the field 52 and field 58
                // used when formatting for display.
                sQPriceChange = oMarketRecord.Get(53);
                sQFormat = oMarketRecord.Get(54);
                sDLType = oMarketRecord.Get(0);
                sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(59);
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sTick == null || sTick.Length == 0)
                    return 0;

                mQPriceChange = Convert.ToDecimal(sQPriceChange);

                // A null result from getFeedFormat is treated as an unreadable tick and gives
                // status 0.
                String sTemp = PriceFormat.getFeedFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    sAlternateQPriceChange, sQFormat, sQPriceChange, sTick);

                if (sTemp != null)
                    mTickPrice = Convert.ToDecimal(sTemp);
                else
                    return 0;

                mPrice = mTickPrice * mQPriceChange;

                // With field 54 empty, the grid is the band increment at the converted price, so
                // it can differ between bands.
                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    Decimal? mTickInc = GetTickInc(sTickType, mPrice.ToString());
                    if (mTickInc != null)
                    {
                        sQFormat = mTickInc.ToString();
                        sFormat = GetFFormat(sQFormat);
                    }
                }

                if (MainFrame.IsEmpty(sQFormat.Length))
                    return 0;

                // Example: 100.30 against grid 0.25 leaves 0.05, which rejects it with 0, whereas
                // GetAPIFromTick_AutoCorrect would snap it to 100.25.
                if (Decimal.Remainder(mPrice, Decimal.Parse(sQFormat)) != 0)
                    return 0;

                sAPI = mPrice.ToString(sFormat);

                return 1;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Treats sTick as a plain number, with no getFeedFormat step, no band lookup and no grid
        /// check. It multiplies by field 53, formats with field 59 and returns the value as a
        /// single-element list with status 1.
        /// </summary>
        public static Int32 GetAPIFromTickValue(String sToken, String sTick, out List<String> oAPIs)
        {
            oAPIs = null;
            try
            {
                oAPIs = new List<String>();
                String sQPriceChange;
                Decimal mQPriceChange, mTickPrice, mPrice;
                String sPrecision;
                String sDLType;
                String sQFormat;
                String sFormat;

                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return 0;

                sQPriceChange = oMarketRecord.Get(53);
                sQFormat = oMarketRecord.Get(54);
                sDLType = oMarketRecord.Get(0);
                sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(59);
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sTick == null || sTick.Length == 0)
                    return 0;

                mQPriceChange = Convert.ToDecimal(sQPriceChange);

                String sTemp = sTick;
                if (sTemp != null)
                    mTickPrice = Convert.ToDecimal(sTemp);
                else
                    return 0;

                // Example: tick "401" with field 53 "0.25" gives 100.25 before formatting.
                mPrice = mTickPrice * mQPriceChange;

                oAPIs.Add(mPrice.ToString(sFormat));

                return 1;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Works like GetAPIFromTick, but snaps an off-grid price toward zero onto the grid instead
        /// of rejecting it. bCorrected tells whether the snap moved the price, and bNegativePrice
        /// tells whether the converted tick was below zero. Both flags drive where GetTicksFromTick
        /// and GetTicksFromTickEx start their walk.
        /// </summary>
        public static Int32 GetAPIFromTick_AutoCorrect(String sToken, String sTick, out List<String> oAPIs, out Boolean bCorrected, out Boolean bNegativePrice)
        {
            oAPIs = null;
            bCorrected = false;
            bNegativePrice = false;
            try
            {
                oAPIs = new List<String>();
                String sQPriceChange;
                Decimal mQPriceChange, mTickPrice, mPrice;
                String sPrecision;
                String sDLType;
                String sQFormat;
                String sFormat;

                MarketRecord oMarketRecord;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                    return 0;

                sQPriceChange = oMarketRecord.Get(53);
                sQFormat = oMarketRecord.Get(54);
                sDLType = oMarketRecord.Get(0);
                sPrecision = oMarketRecord.Get(57);
                sFormat = oMarketRecord.Get(59);
                String sConversionType = oMarketRecord.Get(70);
                String sAlternateQPriceChange = oMarketRecord.Get(74);

                if (sQPriceChange.Length == 0 || sTick == null || sTick.Length == 0)
                    return 0;
                mQPriceChange = Convert.ToDecimal(sQPriceChange);

                String sTemp = PriceFormat.getFeedFormat(sDLType, AppMain.PUB_bDecimalOnly ? null : sPrecision, sConversionType, 
                    sAlternateQPriceChange, sQFormat, sQPriceChange, sTick);

                if (sTemp != null)
                {
                    mTickPrice = Convert.ToDecimal(sTemp);
                    // The sign is taken from the tick before multiplication, so a negative field
                    // 53 would flip the price's sign without changing this flag.
                    if (mTickPrice < 0)
                        bNegativePrice = true;
                }
                else
                    return 0;

                mPrice = mTickPrice * mQPriceChange;

                if (sQFormat.Length == 0)
                {
                    String sTickType = oMarketRecord.Get(60);
                    Decimal? mTickInc = GetTickInc(sTickType, mPrice.ToString());
                    if (mTickInc != null)
                    {
                        sQFormat = mTickInc.ToString();
                        sFormat = GetFFormat(sQFormat);
                    }
                }

                if (MainFrame.IsEmpty(sQFormat.Length))
                    return 0;

                Decimal mNumerator;

                // Decimal.Remainder takes the sign of the dividend, so subtracting it moves the
                // price toward zero. Example: 100.30 gives 100.25, and -100.30 gives -100.25.
                if ((mNumerator = Decimal.Remainder(mPrice, Decimal.Parse(sQFormat))) != 0)
                {
                    mPrice = mPrice - mNumerator;
                    bCorrected = true;
                }
                oAPIs.Add(mPrice.ToString(sFormat));
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Builds a .NET custom format whose fixed decimals match the fractional part of a step
        /// size, followed by four optional decimals. Example: 0.25 has fraction 0.25, text "0.25"
        /// of length 4, so 2 decimals and "#0.00####". A whole value such as 2 has fraction "0",
        /// giving -1 and an empty format.
        /// </summary>
        public static String GetQFormat(Decimal mQPriceChange)
        {
            try
            {
                // Decimal subtraction keeps the larger scale, so 1.00 minus 1 is 0.00, whose text
                // has length 4 and yields two fixed decimals rather than an empty format.
                mQPriceChange = mQPriceChange - Decimal.Truncate(mQPriceChange);
                // The length minus 2 counts the characters after "0.". This assumes the current
                // culture writes a one-character separator and a non-negative value.
                Int32 iDecimals = mQPriceChange.ToString().Length - 2;
                if (iDecimals < 0)
                    return String.Empty;

                return "#0." + new String('0', iDecimals) + "####";
            }
            catch (Exception exc)
            {
                AppMain.PUB_oCommonFuns.addToLog(exc);
                return String.Empty;
            }
        }

        /// <summary>
        /// Builds a format from a price-step string by counting the characters after its first '.'.
        /// Example: "0.0025" splits into "0" and "0025", giving 4 decimals and "#0.0000####". "5"
        /// has no point and gives "#0#". Empty input gives an empty format, and a null input is
        /// logged and also gives an empty format.
        /// </summary>
        public static String GetFFormat(String sFPriceChange)
        {
            try
            {
                if (sFPriceChange.Length > 0)
                {
                    String[] arroutput;
                    Int32 iDecimals;
                    String mFormat = sFPriceChange;
                    // The split is on a literal '.', so a step written with a comma separator
                    // counts as having no decimals.
                    arroutput = mFormat.Split(char.Parse("."));
                    iDecimals = arroutput.Length > 1 ? arroutput[1].Length : 0;
                    String sFormat;
                    if (iDecimals > 0)
                        sFormat = "#0." + new String('0', iDecimals) + "####";
                    else
                        sFormat = "#0#";
                    return sFormat;
                }
                else
                    return String.Empty;
            }
            catch (Exception exc)
            {
                AppMain.PUB_oCommonFuns.addToLog(exc);
                return String.Empty;
            }
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Compares two nullable decimals with the operator named by a string. The lifted
        /// comparisons return false whenever either operand is null, except "==", which is true
        /// when both are null. An operator string outside the five handled forms always gives
        /// false.
        /// </summary>
        private static Boolean Eval(Decimal? mOperandL, Decimal? mOperandR, String sOperator)
        {
            try
            {
                switch (sOperator)
                {
                    case "<":
                        return (mOperandL < mOperandR);
                    case "<=":
                        return (mOperandL <= mOperandR);
                    case ">":
                        return (mOperandL > mOperandR);
                    case ">=":
                        return (mOperandL >= mOperandR);
                    case "==":
                        return (mOperandL == mOperandR);
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
