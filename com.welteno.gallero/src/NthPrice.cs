/*
 * Finds the price a given number of ticks away from a base price for a market token, returning it
 * as a string, or null when it cannot. GetNthPrice reads the token's record from the shared market
 * store. A non-empty tick type selects a tick table; otherwise one fixed tick increment is
 * applied. ProcessTickTable builds each tick table once per tick type from CalTick's increment
 * data and keeps it in a static cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.prideren.zenderix;

namespace com.welteno.gallero
{
    public class NthPrice
    {
        /// <summary>
        /// Cache of built tick tables keyed by tick type; only ProcessTickTable adds entries, and
        /// nothing removes them.
        /// </summary>
        public static Dictionary<string, OmneTickTable> PUB_oGetNthFromTable = new Dictionary<string, OmneTickTable>();
        public static string GetNthPrice(String sToken, String sBaseAPI, int iN)
        {
            try
            {
                if (string.IsNullOrEmpty(sBaseAPI))
                {
                    return null;
                }

                MarketRecord oMarketRecord;
                OmneTickTable oOmneTickTable;
                double dBaseAPI;

                if (double.TryParse(sBaseAPI, out dBaseAPI) == false)
                {
                    return null;
                }

                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord) == false)
                {
                    return null;
                }

                String sTickType = oMarketRecord.Get(60);

                // An empty tick type sends the lookup to the fixed-increment branch below.
                if (sTickType.Length > 0)
                {

                    if (PUB_oGetNthFromTable.TryGetValue(sTickType, out oOmneTickTable))
                    {
                        // Steps iN positions from the base price's index in the table, so a
                        // negative iN moves down.
                        return oOmneTickTable.price(oOmneTickTable.index(dBaseAPI) + iN).ToString();
                    }
                    else if ((oOmneTickTable = ProcessTickTable(sTickType, dBaseAPI)) != null)
                    {
                        return oOmneTickTable.price(oOmneTickTable.index(dBaseAPI) + iN).ToString();
                    }

                }
                else
                {
                    String sTickIncrement = oMarketRecord.Get(54);
                    if (sTickIncrement.Length == 0)
                    {
                        return null;
                    }

                    double dTickIncrement;

                    if (double.TryParse(sTickIncrement, out dTickIncrement) == false)
                    {
                        return null;
                    }

                    // Linear case: base 100, iN 3 and increment 0.5 give 101.5.
                    return (dBaseAPI + iN * dTickIncrement).ToString();
                }



            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
            return null;
        }

        private static OmneTickTable ProcessTickTable(String sTickType, double dPrice)
        {
            try
            {
                List<TickIncData> oTickIncData;

                if (CalTick.PUB_oTickInc.TryGetValue(sTickType, out oTickIncData) == false)
                {
                    return null;
                }

                OmneTickTable oOmneTickTable = new OmneTickTable();


                for (int i = 0; i < oTickIncData.Count; i++)
                {
                    TickIncData oTickInc = oTickIncData[i];

                    oOmneTickTable.add(oTickInc.PriceFrom.HasValue ? oTickInc.PriceFrom.ToString() : null,
                        oTickInc.PriceTo.HasValue ? oTickInc.PriceTo.ToString() : null,
                        oTickInc.OpFrom,
                        oTickInc.OpTo,
                        oTickInc.TickInc.HasValue ? oTickInc.TickInc.ToString() : null);
                }

                // setAnchor runs only when the table is built, so later calls reuse the cached
                // table with the anchor from the first price seen for that tick type.
                oOmneTickTable.setAnchor(dPrice);

                PUB_oGetNthFromTable.Add(sTickType, oOmneTickTable);

                return oOmneTickTable;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
            return null;
        }



    }
}
