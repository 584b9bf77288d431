/*
 * Converts prices in both directions between plain decimal strings and exchange-specific display
 * strings. PriceFormat picks the path for each call. BTEC prices go to Btec, which works in whole
 * premium units counted either in 256ths or in a power of ten. A format flag of "1", or one of
 * four listed exchanges, sends the price to FlaggedFormat with a numeric code looked up in
 * FormatCode's shared table. FlaggedFormat's display method writes a decimal as digits with a tick
 * separator, and its feed method reads such digits back into a decimal string. Feed paths return
 * null for input they cannot parse, while display paths let parse exceptions from Convert, Int32
 * or Decimal escape to the caller.
 */
using System;
using System.Collections;
using System.Globalization;

namespace com.prideren.omne.priceformat
{
    /// <summary>
    /// Entry point that routes each price by exchange and format flag to the matching converter, or
    /// returns it untouched when no rule applies.
    /// </summary>
    public class PriceFormat
    {
        /// <summary>
        /// Turns a decimal price into its display string. For BTEC, sFormatCode is parsed as an
        /// integer premium unit and is not looked up in the FormatCode table. sFtoQ is the divisor
        /// that scales the price into whole premium units.
        /// </summary>
        public static string getDisplayFormat(string sExchange, string sFormatCode, string sFormatFlag, string sPrice, string sDecimals, string sFtoQ, bool bAsk)
        {
            object oFormatCode = null;

            // The == on strings is an ordinal, case-sensitive comparison, so "btec" does not take
            // this branch.
            if (sExchange == BTEC)
            {
                // Without a decimals count the premium scale is unknown, so the raw price is shown
                // as is.
                if (sDecimals == null || sDecimals.Length == 0)
                {
                    return sPrice;
                };

                // For example, with a price of "101.25" and sFtoQ of "0.001", the quotient is
                // 101250. Convert.ToInt64 rounds any leftover fraction to the nearest integer
                // before Btec formats the result.
                return Btec.bt_convert_price2(Convert.ToInt64(Decimal.Parse(sPrice) / Decimal.Parse(sFtoQ)), Int32.Parse(sDecimals), Int32.Parse(sFormatCode), bAsk);
            }

            // The check is required because indexing a Hashtable with a null key throws instead of
            // returning null.
            if (sFormatCode != null)
            {
                oFormatCode = FormatCode.PUB_oFormatCodes[sFormatCode];
            }

            // Unknown codes become 0 (NO_FORMAT_CODE), and for that code both FlaggedFormat
            // methods hand the price back unchanged.
            int iFormatCode = (oFormatCode != null) ? (int)oFormatCode : 0;

            // The flag is checked before the exchange, so a flagged price on any non-BTEC exchange
            // is still formatted.
            switch (sFormatFlag)
            {
                case DOFORMAT:
                    return FlaggedFormat.getFlaggedDisplayFormat(sPrice, iFormatCode);
            }
            // A null exchange matches no case and falls to default.
            switch (sExchange)
            {
                case CBOT:
                case NLX:
                case KCBT:
                case MGEX:
                    return FlaggedFormat.getFlaggedDisplayFormat(sPrice, iFormatCode);
                default:
                    return sPrice;
            }
        }

        /// <summary>
        /// Turns a display string back into a decimal price string, or returns null when it cannot.
        /// The parameters mirror getDisplayFormat, but BTEC also needs the tick size, and sQtoF is
        /// the divisor applied to the premium units.
        /// </summary>
        public static string getFeedFormat(string sExchange, string sFormatCode, string sFormatFlag, string sDecimals, string sTickSize, string sQtoF, string sPrice)
        {
            object oFormatCode = null;

            if (sExchange == BTEC)
            {
                if (sDecimals == null || sDecimals.Length == 0 ||
                    sTickSize == null || sTickSize.Length == 0)
                {
                    // Both values are parsed below, so an empty one means no conversion is
                    // possible.
                    return null;
                }

                // Int32.Parse and Int64.Parse run outside convert_premium's try block, so
                // non-numeric decimals or tick size strings throw here rather than returning null.
                return Btec.convert_premium(sPrice, Int32.Parse(sDecimals), Int64.Parse(sTickSize), sQtoF);
            }

            if (sFormatCode != null)
            {
                oFormatCode = FormatCode.PUB_oFormatCodes[sFormatCode];
            }

            int iFormatCode = (oFormatCode != null) ? (int)oFormatCode : 0;
            double dPrice;

            switch (sFormatFlag)
            {
                case DOFORMAT:
                    return FlaggedFormat.getFlaggedFeedFormat(sPrice, iFormatCode);
            }
            switch (sExchange)
            {
                case CBOT:
                case NLX:
                case KCBT:
                case MGEX:
                    return FlaggedFormat.getFlaggedFeedFormat(sPrice, iFormatCode);
            }
            // The price is passed through unchanged but is still validated, so callers of the feed
            // path only ever receive null or a parsable string.
            if (!FlaggedFormat.TryParse(sPrice, out dPrice))
                return null;

            return sPrice;
        }

        /// <summary>
        /// Only the exact string "1" forces flagged formatting; any other flag value defers to the
        /// exchange list.
        /// </summary>
        private const string DOFORMAT = "1";

        private const string CBOT = "CBOT";
        private const string NLX = "NLX";
        private const string BTEC = "BTEC";
        private const string KCBT = "KCBT";
        private const string MGEX = "MGEX";
    }

    /// <summary>
    /// Pairs of conversions keyed by FormatCode. Display turns a decimal into scaled digits with a
    /// tick ('), and feed turns those digits back into a decimal. A leading minus is removed before
    /// the conversion and put back at the front afterwards.
    /// </summary>
    public class FlaggedFormat
    {
        public const char TICK = '\'';
        public const char PERIOD = '.';
        public const char ZERO = '0';

        /// <summary>
        /// Left-pads sPrice with zeros to at least iPlaces characters. The loop bound reads the
        /// unchanged parameter, so exactly iPlaces minus the length zeros are added. For example,
        /// ("10", 3) gives "010".
        /// </summary>
        private static string Reformat(string sPrice, int iPlaces)
        {
            string sOut = sPrice;

            for (int i = 0; i < iPlaces - sPrice.Length; i++)
            {
                sOut = sOut.Insert(0, "0");
            }

            return sOut;
        }

        public static string getFlaggedDisplayFormat(string sPrice, int iFormatCode)
        {
            string sReturn = null;
            double dPrice, dCalc, dDec;
            int iPrice, iDec;
            bool bNegative = false;
            string sOriginalPrice = sPrice;

            if (sPrice.StartsWith("-"))
            {
                bNegative = true;

                sPrice = sPrice.Remove(0, 1);
            }

            switch (iFormatCode)
            {
                case FormatCode.HALVES:
                    dPrice = Convert.ToDouble(sPrice);
                    dCalc = dPrice * 10;
                    // "101.5" is multiplied by 10 to 1015, and the tick before the last digit
                    // gives "101'5".
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 1);
                    break;
                // The fraction is written in eighths after the tick. For example, 5.25 becomes 50
                // + 2 = 52 and then "5'2".
                case FormatCode.FOURTHS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    dCalc = iPrice * 10 + dDec * 8;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 1);
                    // With a whole part of 0, the digits carry no leading figure, so insertSep
                    // puts the tick first and this call adds the "0" in front. For example, 0.25
                    // gives "2", then "'2", then "0'2".
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.MODIFIED_FOURTHS:
                    dPrice = Convert.ToDouble(sPrice);
                    // Unlike FOURTHS, the value is simply multiplied by 10 and truncated. For
                    // example, 5.25 gives 52 and then "5'2".
                    iPrice = (int)(dPrice * 10);
                    sReturn = insertSep(Convert.ToString(iPrice), FlaggedFormat.TICK, 1);
                    break;
                case FormatCode.HALF_THIRTY_SECONDS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    // The fraction is written as 32nds times 10, so half-32nds fit in three
                    // digits. For example, 101.515625 gives 101000 + 165 and then "101'165".
                    dCalc = iPrice * 1000 + dDec * 32 * 10;
                    // Padding to three digits keeps small fractions aligned when the whole part is
                    // 0. For example, 0.03125 gives "10", then "010", then "0'010".
                    sReturn = Reformat(Convert.ToString(dCalc), 3);
                    sReturn = insertSep(sReturn, FlaggedFormat.TICK, 3);
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                // This uses the same arithmetic as FOURTHS. For example, 5.375 gives 50 + 3 and
                // then "5'3".
                case FormatCode.EIGHTHS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    dCalc = iPrice * 10 + dDec * 8;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 1);
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.THIRTY_SECONDS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    // Multiplying the whole part by 100 leaves two digits for 32nds. For example,
                    // 101.5 gives 10116 and then "101'16", and 101.03125 gives "101'01".
                    dCalc = iPrice * 100 + dDec * 32;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 2);
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.SIXTY_FOURTHS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    dCalc = iPrice * 100 + dDec * 64;

                    if (dCalc < 10)
                    {
                        sReturn = insertSep("0" + Convert.ToString(dCalc), FlaggedFormat.TICK, 2);
                    }
                    else
                    {
                        sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 2);
                    }

                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.QUARTER_THIRTY_SECONDS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    // The 32nds-times-10 value is truncated to an integer. For example, 16.25/32
                    // gives 162.5, which becomes 162, so 101.5078125 shows as "101'162". The feed
                    // side restores the lost half from the last digit.
                    iDec = (int)(dDec * 32 * 10);
                    dCalc = iPrice * 1000 + iDec;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 3);
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.HALF_SIXTY_FOURTHS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    // The fraction is written as 64ths times 10 without truncation. For example,
                    // 101.5078125 gives 325 and then "101'325".
                    dCalc = iPrice * 1000 + dDec * 64 * 10;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 3);
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.EIGHTH_THIRTY_SECONDS:
                    dPrice = Convert.ToDouble(sPrice);
                    iPrice = (int)dPrice;
                    dDec = dPrice - iPrice;
                    // This uses the same truncation as QUARTER_THIRTY_SECONDS. For example,
                    // 16.125/32 gives 161.25, which becomes 161, and the feed side maps the final
                    // digit back to the lost eighth.
                    iDec = (int)(dDec * 32 * 10);
                    dCalc = iPrice * 1000 + iDec;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 3);
                    if (iPrice == 0) sReturn = insertSep(sReturn, FlaggedFormat.ZERO, sReturn.Length);
                    break;
                case FormatCode.TENTHS:
                    // This overwrites the character one place from the end, which should be the
                    // period, so "101.5" becomes "101'5".
                    sReturn = replaceSep(sPrice, FlaggedFormat.TICK, 1);
                    break;
                case FormatCode.TEN_HUNDREDTHS:
                    sReturn = sPrice;
                    break;
                case FormatCode.NO_DECIMALS:
                    sReturn = sPrice;
                    break;
                case FormatCode.ONE_HUNDREDTHS:
                    // The character three from the end is replaced, so "101.25" becomes "101'25".
                    sReturn = replaceSep(sPrice, FlaggedFormat.TICK, 2);
                    break;
                case FormatCode.ONE_HUNDREDTHS_B:
                    dPrice = Convert.ToDouble(sPrice);
                    // The price is multiplied by 1000 and the tick goes before the last two
                    // digits. For example, "1.25" gives 1250 and then "12'50".
                    dCalc = dPrice * 1000;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 2);
                    break;
                case FormatCode.QUARTER_ONE_HUNDREDTHS:
                    // One '0' is appended, so "101.25" becomes "101.250". deleteChar reverses this
                    // on the feed side.
                    sReturn = appendChar(sPrice, 1, FlaggedFormat.ZERO);
                    break;
                case FormatCode.FIVES:
                    // Both this case and HALF_POINTS only multiply by 10 and add no separator. For
                    // example, "101.5" becomes "1015".
                    dPrice = Convert.ToDouble(sPrice);
                    dCalc = dPrice * 10;
                    sReturn = Convert.ToString(dCalc);
                    break;
                case FormatCode.HALF_POINTS:
                    dPrice = Convert.ToDouble(sPrice);
                    dCalc = dPrice * 10;
                    sReturn = Convert.ToString(dCalc);
                    break;
                case FormatCode.FIVE_ONE_THOUSANDTHS:
                    dPrice = Convert.ToDouble(sPrice);
                    // The price is multiplied by 10, then the tick is placed before the last three
                    // characters of the printed result.
                    dCalc = dPrice * 10;
                    sReturn = insertSep(Convert.ToString(dCalc), FlaggedFormat.TICK, 3);
                    break;
                case FormatCode.NO_FORMAT_CODE:
                default:
                    return sOriginalPrice;
            }

            // Inserting at the full length places the minus at index 0, so "0'16" becomes "-0'16".
            if (bNegative) sReturn = insertSep(sReturn, '-', sReturn.Length);
            return sReturn;
        }

        /// <summary>
        /// Undoes the display encoding by replacing the tick with a period, parsing the result, and
        /// rebuilding the fraction from the digits after it. Each parse goes through TryParse, so
        /// bad input returns null rather than throwing. A null price throws at StartsWith.
        /// </summary>
        public static string getFlaggedFeedFormat(string sPrice, int iFormatCode)
        {
            string sTheirStuff, sReturn;
            double iMine, iLeft, iRight;
            char[] cPrice;
            int iTheirStuff;
            bool bNegative = false;
            string sOriginalPrice = sPrice;

            if (sPrice.StartsWith("-"))
            {
                bNegative = true;

                sPrice = sPrice.Remove(0, 1);
            }

            switch (iFormatCode)
            {
                case FormatCode.HALVES:
                    // The display side only moved the digits, so swapping the tick for a period
                    // restores the value. For example, "101'5" becomes 101.5.
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iMine))
                        return null;
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.FOURTHS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    // The digit after the tick is counted in eighths. For example, "5'3" is read
                    // as 5.3, which gives 5 + 3/8.
                    iRight = (iLeft - iTheirStuff) * 10;
                    iMine = iTheirStuff + (iRight / 8);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.MODIFIED_FOURTHS:
                    // The digits are read back as tenths without any eighths conversion. For
                    // example, "5'2" gives 5.2.
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iMine))
                        return null;
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.HALF_THIRTY_SECONDS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    // Two digits of 32nds and a third for halves are read. For example, "101'165"
                    // gives 16.5, and 101 + 16.5/32 is 101.515625.
                    iRight = (iLeft - iTheirStuff) * 100;
                    iMine = iTheirStuff + (iRight / 32);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.EIGHTHS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    iRight = (iLeft - iTheirStuff) * 10;
                    iMine = iTheirStuff + (iRight / 8);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.THIRTY_SECONDS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    // For example, "101'16" gives 16, and 101 + 16/32 is 101.5.
                    iRight = (iLeft - iTheirStuff) * 100;
                    iMine = iTheirStuff + (iRight / 32);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.SIXTY_FOURTHS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    iRight = (iLeft - iTheirStuff) * 100;        // This is correct since they use 30/64ths
                    iMine = iTheirStuff + (iRight / 64);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.QUARTER_THIRTY_SECONDS:
                    // The raw characters are kept so the final digit can be checked after parsing.
                    cPrice = sPrice.ToCharArray();
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    iRight = (iLeft - iTheirStuff) * 100;
                    // The display side truncated quarter 32nds, so a final 2 stands for .25 and a
                    // final 7 for .75. Adding 0.05 restores them. For example, "101'162" gives
                    // 16.2 + 0.05 = 16.25, which is 101.5078125.
                    if (cPrice[cPrice.Length - 1] == '2' ||
                        cPrice[cPrice.Length - 1] == '7')
                    {
                        iRight += (5 / 100.0);
                    }
                    iMine = iTheirStuff + (iRight / 32);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.HALF_SIXTY_FOURTHS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    // For example, "101'325" gives 32.5, and 101 + 32.5/64 is 101.5078125.
                    iRight = (iLeft - iTheirStuff) * 100;
                    iMine = iTheirStuff + (iRight / 64);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.EIGHTH_THIRTY_SECONDS:
                    cPrice = sPrice.ToCharArray();
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iTheirStuff = (int)iLeft;
                    iRight = (iLeft - iTheirStuff) * 100;
                    // The final digit restores the eighth of a 32nd lost to truncation. A 1 or 6
                    // adds .025, a 2 or 7 adds .05, and a 3 or 8 adds .075. For example, "101'161"
                    // gives 16.125/32.
                    if (cPrice[cPrice.Length - 1] == '1' ||
                        cPrice[cPrice.Length - 1] == '6')
                    {
                        iRight += (2.5 / 100.0);
                    }
                    else if (cPrice[cPrice.Length - 1] == '2' ||
                             cPrice[cPrice.Length - 1] == '7')
                    {
                        iRight += (5 / 100.0);
                    }
                    else if (cPrice[cPrice.Length - 1] == '3' ||
                             cPrice[cPrice.Length - 1] == '8')
                    {
                        iRight += (7.5 / 100.0);
                    }
                    iMine = iTheirStuff + (iRight / 32);
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.TENTHS:
                    // The tick one place from the end is turned back into a period, and the result
                    // is returned as text once it parses.
                    sReturn = replaceSep(sPrice, FlaggedFormat.PERIOD, 1);
                    if (!TryParse(sReturn, out iMine))
                        return null;
                    break;
                case FormatCode.TEN_HUNDREDTHS:
                    // This code and NO_DECIMALS are stored unchanged, so the price is only checked
                    // for being numeric.
                    sReturn = sPrice;
                    if (!TryParse(sReturn, out iMine))
                        return null;
                    break;
                case FormatCode.NO_DECIMALS:
                    sReturn = sPrice;
                    if (!TryParse(sReturn, out iMine))
                        return null;
                    break;
                case FormatCode.ONE_HUNDREDTHS:
                    sReturn = replaceSep(sPrice, FlaggedFormat.PERIOD, 2);
                    if (!TryParse(sReturn, out iMine))
                        return null;
                    break;
                case FormatCode.ONE_HUNDREDTHS_B:
                    // This reverses ONE_HUNDREDTHS_B. For example, "12'50" becomes 12.50 and then
                    // 1.25.
                    sTheirStuff = replaceSep(sPrice, FlaggedFormat.PERIOD, 2);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    iMine = iLeft / 10;
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.QUARTER_ONE_HUNDREDTHS:
                    // The zero added by appendChar on the display side is dropped, so "101.250"
                    // becomes "101.25".
                    sReturn = deleteChar(sPrice, 1);
                    if (!TryParse(sReturn, out iMine))
                        return null;
                    break;
                case FormatCode.FIVES:
                    // The display multiplication by 10 is undone. For example, "1015" gives 101.5.
                    if (!TryParse(sPrice, out iLeft))
                        return null;
                    iMine = iLeft / 10;
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.HALF_POINTS:
                    if (!TryParse(sPrice, out iLeft))
                        return null;
                    iMine = iLeft / 10;
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.FIVE_ONE_THOUSANDTHS:
                    sTheirStuff = sPrice.Replace(FlaggedFormat.TICK, FlaggedFormat.PERIOD);
                    if (!TryParse(sTheirStuff, out iLeft))
                        return null;
                    // The value after the tick is multiplied by 100. For example, "1'234" gives
                    // 123.4.
                    iMine = iLeft * 100;
                    sReturn = Convert.ToString(iMine);
                    break;
                case FormatCode.NO_FORMAT_CODE:
                default:
                    // The original string, sign included, is validated and returned unchanged.
                    if (!TryParse(sOriginalPrice, out iMine))
                        return null;
                    return sOriginalPrice;
            }

            // Only converted results reach this point. A leading minus is put back in front.
            if (bNegative) sReturn = insertSep(sReturn, '-', sReturn.Length);
            return sReturn;
        }

        /// <summary>
        /// NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal point and
        /// an exponent, but no thousands separators. The null provider means the current culture
        /// sets the decimal symbol.
        /// </summary>
        public static bool TryParse(string sPrice, out double dPrice)
        {
            return double.TryParse(sPrice,
                                  NumberStyles.Float,
                                  null,
                                  out dPrice);
        }

        /// <summary>
        /// Inserts cSep before the last iPlaces characters, left-padding with zeros first if the
        /// input is shorter. Passing the input length puts the character at the front, which is how
        /// signs and leading zeros are added.
        /// </summary>
        private static string insertSep(string sInput, char cSep, int iPlaces)
        {
            try
            {
                if (sInput.Length < iPlaces)
                {
                    // String.Join over iCount null strings yields iCount - 1 zeros, which is
                    // exactly enough to bring the length up to iPlaces. For example, ("1", 2)
                    // gives "01" and then "'01".
                    int iCount = iPlaces - sInput.Length + 1;
                    sInput = String.Join("0", new string[iCount]) + sInput;
                }

                return sInput.Insert(sInput.Length - iPlaces, cSep.ToString());
            }
            catch
            {
                // Any exception, such as one from a null input, returns the input unchanged.
                return sInput;
            }
        }

        /// <summary>
        /// Returns a string of the same length with the character at index length - iPlaces - 1
        /// replaced by cSep. No characters are added or removed, so it only works when a separator
        /// already sits at that spot. For example, ("101.25", '\'', 2) gives "101'25".
        /// </summary>
        private static string replaceSep(string sInput, char cSep, int iPlaces)
        {
            char[] end;

            char[] cInput = sInput.ToCharArray();
            end = new char[cInput.Length];

            int i = 0, length = cInput.Length - iPlaces - 1;
            for (; i < length; i++)
            {
                end[i] = cInput[i];
            }
            end[i++] = cSep;
            length = cInput.Length;
            for (; i < length; i++)
            {
                end[i] = cInput[i];
            }

            return new string(end);
        }

        private static string deleteSep(string sInput, char cSep, int iPlaces)
        {
            char[] end;

            char[] cInput = sInput.ToCharArray();
            end = new char[cInput.Length - 1];

            int i = 0, length = cInput.Length - iPlaces - 1;
            for (; i < length; i++)
            {
                end[i] = cInput[i];
            }
            i++;
            length = cInput.Length;
            for (; i < length; i++)
            {
                end[i - 1] = cInput[i];
            }

            return new string(end);
        }

        /// <summary>
        /// Returns the input with iCount copies of cChar added at the end.
        /// </summary>
        private static string appendChar(string sInput, int iCount, char cChar)
        {
            char[] sOriginal = sInput.ToCharArray();
            char[] sNew = new char[sOriginal.Length + iCount];

            for (int i = 0; i < sOriginal.Length; i++)
            {
                sNew[i] = sOriginal[i];
            }

            for (int i = 0; i < iCount; i++)
            {
                sNew[sOriginal.Length + i] = cChar;
            }

            return new string(sNew);
        }

        /// <summary>
        /// Returns the input minus its last iCount characters. An iCount larger than the length
        /// makes the array size negative and throws.
        /// </summary>
        private static string deleteChar(string sInput, int iCount)
        {
            char[] sOriginal = sInput.ToCharArray();
            char[] sNew = new char[sOriginal.Length - iCount];

            for (int i = 0; i < sNew.Length; i++)
            {
                sNew[i] = sOriginal[i];
            }

            return new string(sNew);
        }
    }

    /// <summary>
    /// Maps exchange format code strings to the integer codes that FlaggedFormat switches on.
    /// </summary>
    public class FormatCode
    {
        /// <summary>
        /// Keys are case-sensitive strings. Several keys share one code, such as "Q" and "01",
        /// which both map to NO_DECIMALS. A missing key reads as null.
        /// </summary>
        public static Hashtable PUB_oFormatCodes;

        /// <summary>
        /// The static constructor fills the table before the first use of FormatCode, so the
        /// lookups in PriceFormat always see every entry.
        /// </summary>
        static FormatCode()
        {
            PUB_oFormatCodes = new Hashtable();
            PUB_oFormatCodes.Add("A", HALVES);
            PUB_oFormatCodes.Add("A1", ONE_HUNDREDTHS_B);
            PUB_oFormatCodes.Add("B", FOURTHS);
            PUB_oFormatCodes.Add("C", MODIFIED_FOURTHS);
            PUB_oFormatCodes.Add("D", EIGHTHS);
            PUB_oFormatCodes.Add("F", THIRTY_SECONDS);
            PUB_oFormatCodes.Add("G", SIXTY_FOURTHS);
            PUB_oFormatCodes.Add("H", HALF_THIRTY_SECONDS);
            PUB_oFormatCodes.Add("I", QUARTER_THIRTY_SECONDS);
            PUB_oFormatCodes.Add("J", HALF_SIXTY_FOURTHS);
            PUB_oFormatCodes.Add("K", FIVES);
            PUB_oFormatCodes.Add("L", HALF_POINTS);
            PUB_oFormatCodes.Add("M", FIVE_ONE_THOUSANDTHS);
            PUB_oFormatCodes.Add("N", ONE_HUNDREDTHS);
            PUB_oFormatCodes.Add("O", TENTHS);
            PUB_oFormatCodes.Add("P", TEN_HUNDREDTHS);
            PUB_oFormatCodes.Add("Q", NO_DECIMALS);
            PUB_oFormatCodes.Add("S", QUARTER_ONE_HUNDREDTHS);
            PUB_oFormatCodes.Add("01", NO_DECIMALS);
            PUB_oFormatCodes.Add("02", HALF_POINTS);
            PUB_oFormatCodes.Add("04", FOURTHS);
            PUB_oFormatCodes.Add("08", EIGHTHS);
            PUB_oFormatCodes.Add("32", THIRTY_SECONDS);
            PUB_oFormatCodes.Add("64", SIXTY_FOURTHS);
            PUB_oFormatCodes.Add("EH", HALF_THIRTY_SECONDS);
            PUB_oFormatCodes.Add("EQ", QUARTER_THIRTY_SECONDS);
            PUB_oFormatCodes.Add("FH", HALF_SIXTY_FOURTHS);
            PUB_oFormatCodes.Add("EE", EIGHTH_THIRTY_SECONDS);
        }

        /// <summary>
        /// 0 is the fallback that PriceFormat uses for unknown or null codes.
        /// </summary>
        public const int NO_FORMAT_CODE = 0;
        public const int ONE_HUNDREDTHS = 1;
        public const int HALF_ONE_HUNDREDTHS = 2;
        public const int HALVES = 3;
        public const int FOURTHS = 4;
        public const int MODIFIED_FOURTHS = 5;
        public const int EIGHTHS = 6;
        public const int THIRTY_SECONDS = 7;
        public const int SIXTY_FOURTHS = 8;
        public const int HALF_THIRTY_SECONDS = 9;
        public const int QUARTER_THIRTY_SECONDS = 10;
        public const int HALF_SIXTY_FOURTHS = 11;
        public const int FIVES = 12;
        public const int HALF_POINTS = 13;
        public const int FIVE_ONE_THOUSANDTHS = 14;
        public const int TENTHS = 15;
        public const int TEN_HUNDREDTHS = 16;
        public const int NO_DECIMALS = 17;
        public const int QUARTER_ONE_HUNDREDTHS = 18;
        public const int ONE_HUNDREDTHS_B = 19;
        public const int EIGHTH_THIRTY_SECONDS = 20;
    }

    /// <summary>
    /// Converts BTEC prices between whole premium units and text. A dec_in_premium of 256 means
    /// 256ths written as 32nds plus eighths of a 32nd; any other value is a count of decimal
    /// places.
    /// </summary>
    public class Btec
    {
        /// <summary>
        /// Formats price_i, a count of premium units, as text. Only the three listed premium units
        /// are handled; any other unit yields an empty string.
        /// </summary>
        public static string bt_convert_price2(long price_i, int dec_in_premium, int premium_unit, bool ask)
        {
            String strPrice;
            double fPrice = 0;
            int iLeft, iRight, i, j;

            switch (premium_unit)
            {
                case PREM_PRICE:
                case PREM_YIELD:
                case PREM_YIELD_DIFF:
                    if (dec_in_premium == 256)
                    {
                        fPrice = (double)price_i / (double)dec_in_premium;
                        // In 256ths, iLeft is the whole part, i is the 32nds and the remaining
                        // iRight is eighths of a 32nd. For example, 25988 is 101 × 256 + 16 × 8 +
                        // 4.
                        iLeft = (int)(price_i / dec_in_premium);
                        iRight = (int)(price_i - iLeft * dec_in_premium);
                        i = iRight / 8;
                        iRight -= i * 8;
                        // Since iRight is now below 8, this matches only a remainder of 4, which
                        // is half a 32nd and is shown as "+". For example, 25988 becomes
                        // "101.16+".
                        if (iRight != 0 && iRight % 4 == 0)
                        {
                            strPrice = String.Format("{0}.{1:00}+", iLeft, i);
                        }
                        else
                        {
                            // The third format section is empty for zero, so no trailing digit
                            // appears when the remainder is 0. A remainder of 2 gives "101.162".
                            strPrice = String.Format("{0}.{1:00}{2:#;#;}", iLeft, i, iRight);
                        }
                    }
                    else
                    {
                        // j holds 10 to the power dec_in_premium as an int, which limits
                        // dec_in_premium to 9. Long division truncates toward zero, so iLeft and
                        // iRight both take the sign of price_i.
                        j = 1;
                        fPrice = price_i;
                        for (i = 0; i < dec_in_premium; i++)
                        {
                            j = j * 10;
                        }
                        fPrice = fPrice / j;
                        iLeft = (int)(price_i / j);
                        iRight = (int)(price_i - iLeft * j);
                        // On the ask side of a yield difference the sign is shown reversed. With
                        // dec_in_premium 3, 1250 becomes "-1.250" and -1250 becomes "1.250".
                        if (premium_unit == Btec.PREM_YIELD_DIFF && ask != false)
                        {
                            if (iLeft > 0 || (iLeft == 0 && iRight > 0))
                            {
                                fPrice = -fPrice;
                                // The inner Format builds a pattern such as "-1.{0:D3}", and the
                                // outer one zero-pads iRight to dec_in_premium digits. For
                                // example, 1005 gives "1.005".
                                strPrice = String.Format(String.Format("-{0}.{{0:D{1}}}", iLeft, dec_in_premium), iRight);
                            }
                            else
                            {
                                // Zero also lands here, so 0 prints as "0.000" rather than with a
                                // minus.
                                fPrice = -fPrice;
                                iLeft = -iLeft;
                                iRight = -iRight;
                                strPrice = String.Format(String.Format("{0}.{{0:D{1}}}", iLeft, dec_in_premium), iRight);
                            }
                        }
                        else
                        {
                            // iRight is tested as well because iLeft is 0 for values between -1
                            // and 0. For example, -500 with 3 decimals gives iLeft 0 and iRight
                            // -500, which is written as "-0.500".
                            if (iLeft < 0 || iRight < 0)
                            {
                                iLeft = -iLeft;
                                iRight = -iRight;
                                strPrice = String.Format(String.Format("-{0}.{{0:D{1}}}", iLeft, dec_in_premium), iRight);
                            }
                            else
                            {
                                strPrice = String.Format(String.Format("{0}.{{0:D{1}}}", iLeft, dec_in_premium), iRight);
                            }
                        }
                    }
                    break;

                default:
                    strPrice = String.Empty;
                    break;
            }

            return strPrice;
        }

        /// <summary>
        /// Parses a BTEC display string back into premium units, rounds its last part down to a
        /// tick multiple, and divides by sQtoF. The result is the decimal's own ToString. Any
        /// exception, such as a bad number, too few digits, or a zero tick size or divisor reaching
        /// a division, returns null.
        /// </summary>
        public static string convert_premium(string strPrice, int dec_in_premium, long tickSize, string sQtoF)
        {
            String leftStr, rightStr;
            long iLeft, iRight;
            Decimal fPrice;
            int i, j;

            try
            {
                i = strPrice.IndexOf('.');
                // A string without a period is a whole number and is only scaled up.
                if (i == -1)
                {
                    iLeft = Int64.Parse(strPrice);
                    if (dec_in_premium == 256)
                    {
                        iLeft *= 256;
                    }
                    else
                    {
                        for (i = 0; i < dec_in_premium; i++)
                        {
                            iLeft *= 10;
                        }
                    }
                }
                else
                {
                    leftStr = strPrice.Substring(0, i);
                    iLeft = Int64.Parse(leftStr);
                    if (dec_in_premium == 256)
                    {
                        iLeft *= 256;
                        rightStr = strPrice.Substring(i + 1, 2);
                        // The first two digits after the period are 32nds, and each 32nd is 8
                        // units of 256ths. For example, "101.16" gives 25856 + 128.
                        iLeft += (Int64.Parse(rightStr) * 256) / 32;
                        rightStr = strPrice.Substring(i + 1);
                        if (rightStr.Length > 2)
                        {
                            // A '+' adds half a 32nd (4 units). Any other third digit is eighths
                            // of a 32nd, rounded down to a multiple of tickSize. With tickSize 2,
                            // "101.163" adds 2.
                            if (rightStr[2] == '+')
                            {
                                iLeft += 4;
                            }
                            else
                            {
                                iRight = Int64.Parse(rightStr[2].ToString());
                                iRight = (iRight / tickSize) * tickSize;
                                iLeft += iRight;
                            }
                        }
                    }
                    else
                    {
                        for (j = 0; j < dec_in_premium; j++)
                        {
                            iLeft *= 10;
                        }
                        rightStr = strPrice.Substring(i + 1);
                        // Short fractions are scaled up to dec_in_premium digits, so "1.25" with 3
                        // decimals gives 250. Longer fractions are parsed without scaling.
                        if (rightStr.Length <= dec_in_premium)
                        {
                            iRight = Int64.Parse(rightStr);
                            for (j = rightStr.Length; j < dec_in_premium; j++)
                            {
                                iRight *= 10;
                            }
                        }
                        else
                        {
                            iRight = Int64.Parse(rightStr);
                        }
                        // The fraction is rounded down to a multiple of tickSize. For example, 257
                        // with tick 5 becomes 255.
                        if (iRight % tickSize != 0)
                        {
                            iRight = (iRight / tickSize) * tickSize;
                        }
                        iLeft += iRight;
                    }
                }

                // Dividing by sQtoF turns the units back into a price. Decimal.Parse on a
                // non-numeric string, or division by zero, falls into the catch.
                fPrice = (Decimal)iLeft / Decimal.Parse(sQtoF);
                strPrice = fPrice.ToString();
            }
            catch
            {
                strPrice = null;
            }

            return strPrice;
        }

        /// <summary>
        /// These are the premium unit values that sFormatCode must parse to on the BTEC path; any
        /// other value formats as an empty string.
        /// </summary>
        private const int PREM_PRICE = 1;
        private const int PREM_YIELD = 2;
        private const int PREM_YIELD_DIFF = 5;
    }
}
