/*
 * Receives broadcast watch callbacks that carry market data messages and folds each message into a
 * MarketRecord held in AppMain.PUB_oMarketStore. notify stores the incoming message and its
 * context in static fields. It then either processes the message at once under a lock on the
 * store, or hands off to the icon form with a synchronous window message. The static Handle
 * methods read those same fields, so the fields must be set before those methods run. Each Handle
 * variant finds or creates the record by token, copies mapped fields through UpdateMarketData or
 * UpdateMarketDataRR, derives extra fields, and puts the record back in the store.
 */
using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Collections;

namespace com.welteno.gallero
{
    /// <summary>
    /// Acts both as the broadcast watch callback and, through ITickNotify, as the object handed to
    /// the tick table finder it builds.
    /// </summary>
    [Serializable]
    public class BrdcastWatcher : com.prideren.omne.ose.WatchCb,
                                  ITickNotify
    {
        /// <summary>
        /// Static, so every instance shares one finder; each constructor call replaces it with a
        /// finder bound to the newest watcher.
        /// </summary>
        private static TickTableFinder PRI_oTickTypeFinder;
        /// <summary>
        /// Last stream sequence number seen by this instance; it starts at -1, so the first
        /// unpolled update differs from it unless the stream itself reports -1.
        /// </summary>
        public long PRI_iSeqNo= -1;
        /// <summary>
        /// Scratch holders for the first response and its message list while case 1 of notify
        /// unpacks them; they are set back to null once the message is taken.
        /// </summary>
        private static OMResponse oNmRsp;
        private static IList oRpList;
        /// <summary>
        /// Stream sequence number read in notify and compared against PRI_iSeqNo.
        /// </summary>
        private static long iSeqNo;
        /// <summary>
        /// Message and context being processed: notify writes them, and HandleData, HandleData_T
        /// and HandleImg read them, so each callback replaces the previous pair.
        /// </summary>
        public static OMNM oMnm;
        public static Object oCxt;

        public BrdcastWatcher()
        {
            PRI_oTickTypeFinder = new TickTableFinder(this);
        }

        /// <summary>
        /// Handles two callback kinds. Type 1 takes the first message of the first response on the
        /// watched request, and type 2 uses the message passed in directly. Any exception is logged
        /// instead of reaching the caller.
        /// </summary>
        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                switch (iType)
                {
                    case 1:
                        // With no responses there is nothing to unpack, so the callback ends
                        // without touching oMnm or oCxt.
                        if (oWatch.getRqObj().OMgetRpCount() == 0)
                        {
                            return;
                        }
                        oNmRsp = oWatch.getRqObj().OMgetRp(0);
                        oRpList = oNmRsp.OMgetRpMsgs();
                        // An empty message list also leaves the static state and the form
                        // untouched.
                        if (oRpList.Count > 0)
                        {
                            oMnm = (OMNM)oRpList[0];
                            oNmRsp = null;
                            oRpList = null;
                            oCxt = oContext;
                            // SendMessage blocks until the icon form's window has handled message
                            // 1031, so the statics set above are in place while it does.
                            User32Local.SendMessage(AppMain.PUB_oIconForm.Handle, 1031, IntPtr.Zero, IntPtr.Zero);
                        }
                        break;

                    case 2:
                        // Polled deliveries skip the duplicate check. Pushed ones are dropped when
                        // the stream sequence number equals the last one recorded: if two
                        // callbacks both read 57, only the first goes on.
                        if (!oWatch.isPolled())
                        {
                            iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                            if (PRI_iSeqNo == iSeqNo)
                            {
                                return;
                            }
                            PRI_iSeqNo = iSeqNo;
                        }

                        oCxt = oContext;
                        oMnm = oMnmMain;
                        // When the store is tied to a timer, the update runs here on the callback
                        // thread while holding a lock on the store object for the whole update.
                        // Otherwise the work goes to the icon form's thread through message 1026,
                        // with the statics already set.
                        if (AppMain.PUB_oMarketStore.IsTiedToTimer)
                        {
                            lock (AppMain.PUB_oMarketStore)
                            {
                                HandleData();
                            }
                        }
                        else
                        {
                            User32Local.SendMessage(AppMain.PUB_oIconForm.Handle, 1026, IntPtr.Zero, IntPtr.Zero);
                        }
                        break;
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Applies oMnm to its record and adds it to the store with indicator 104. The record comes
        /// from oCxt when that is a MarketRecord. Otherwise it is looked up by the token built from
        /// the 10101 and 10100 strings, and created, registered and added to the symbol suggestions
        /// when missing.
        /// </summary>
        public static void HandleData()
        {
            try
            {
                string sProd;
                string sExch;
                string sToken;

                MarketRecord oMrktData;
                bool bExists = false;

                int TypeIndicator = 104;

                // Nothing to do until notify has stored a message.
                if (oMnm == null)
                {
                    return;
                }

                if ((oMrktData = oCxt as MarketRecord) == null)
                {
                    sProd = oMnm.OMgetDataString(10101, 0);
                    sExch = oMnm.OMgetDataString(10100, 0);
                    sToken = AppMain.generateToken(sProd, sExch);

                    // A new record gets its token first and goes into the store before its fields
                    // are filled, so the store already holds it while the update runs.
                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMrktData))
                    {
                        bExists = true;

                        oMrktData = new MarketRecord();
                        oMrktData.Set((int)MarketRecord.fld.TOKEN, sToken);
                        MarketDataStore.AddSuggestion(sExch + AppMain.PUB_oGlobalOptions.SymbolSeparator + sProd);
                        AppMain.PUB_oMarketStore.Add(sToken, oMrktData);
                    }
                    else if (oMnm.OMgetFieldCount(54384) > 0)
                    {
                        // Field 54384 on a known record empties the price and net change
                        // collections before the new fields are copied, so those collections start
                        // empty for this message.
                        oMrktData.PUB_oPrices.Clear();
                        oMrktData.PUB_oNetChange.Clear();
                    }
                }
                else
                {
                    // With a context record, the token is read back from it instead of being
                    // rebuilt from the message.
                    sToken = oMrktData.Get((int)MarketRecord.fld.TOKEN);
                    if (oMnm.OMgetFieldCount(54384) > 0)
                    {
                        oMrktData.PUB_oPrices.Clear();
                        oMrktData.PUB_oNetChange.Clear();
                    }
                }

                // Runs before the derived fields below, which read EXP_DATE as this call may have
                // just set it.
                UpdateMarketData(oMnm, oMrktData);
                // Formatting is recomputed only when field 54387 or 54386 arrived.
                if (oMnm.OMgetFieldCount(54387) > 0 ||
                    oMnm.OMgetFieldCount(54386) > 0)
                {
                    LoginGetSymbolDetails.SetFormat(oMrktData);
                }

                if (oMnm.OMgetFieldCount(67) > 0)
                {
                    // Expiry month and the parsed expiry date are refreshed together whenever
                    // field 67 is present; both are derived from the stored EXP_DATE.
                    oMrktData.Set((int)MarketRecord.fld.EXP_MONTH, AppMain.GetExpiryMonth(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                    oMrktData.Set((int)MarketRecord.fld.EXP_DATE_VER, AppMain.ParseDateCCYYMMDD(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                }

                if (oMnm.OMgetFieldCount(54373) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.TRD_TIME, AppMain.GetTimeFromBOE(oMnm.OMgetDataString(54373, 0)));
                }

                // Runs once every field is set. An exception before this point skips the Add, but
                // the Set calls already made on the record stay in place.
                AppMain.PUB_oMarketStore.Add(sToken, oMrktData, TypeIndicator);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Same lookup and field copy as HandleData, with these differences: a looked-up record is
        /// not cleared on field 54384, and the expiry month is derived only for a newly created
        /// record. It also ends without the indicator Add and without the trade time and parsed
        /// expiry date steps.
        /// </summary>
        public static void HandleData_T()
        {
            try
            {
                string sProd;
                string sExch;
                string sToken;

                MarketRecord oMrktData;
                bool bExists = false;
                int TypeIndicator = 104;

                if (oMnm == null)
                {
                    return;
                }

                if ((oMrktData = oCxt as MarketRecord) == null)
                {
                    sProd = oMnm.OMgetDataString(10101, 0);
                    sExch = oMnm.OMgetDataString(10100, 0);
                    sToken = AppMain.generateToken(sProd, sExch);

                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMrktData))
                    {
                        bExists = true;

                        oMrktData = new MarketRecord();
                        oMrktData.Set((int)MarketRecord.fld.TOKEN, sToken);
                        MarketDataStore.AddSuggestion(sExch + AppMain.PUB_oGlobalOptions.SymbolSeparator + sProd);
                        AppMain.PUB_oMarketStore.Add(sToken, oMrktData);
                    }
                }
                else
                {
                    sToken = oMrktData.Get((int)MarketRecord.fld.TOKEN);
                    if (oMnm.OMgetFieldCount(54384) > 0)
                    {
                        oMrktData.PUB_oPrices.Clear();
                        oMrktData.PUB_oNetChange.Clear();
                    }
                }

                UpdateMarketData(oMnm, oMrktData);
                if (oMnm.OMgetFieldCount(54387) > 0 ||
                    oMnm.OMgetFieldCount(54386) > 0)
                {
                    LoginGetSymbolDetails.SetFormat(oMrktData);
                }

                if (bExists)
                {
                    oMrktData.Set((int)MarketRecord.fld.EXP_MONTH, AppMain.GetExpiryMonth(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Processes a message passed as an argument, which hides the static oMnm. It ignores oCxt,
        /// always looks the record up by token, adds no symbol suggestion for a new record, and
        /// finishes with AddOpt instead of Add.
        /// </summary>
        public static void HandleDataOptions(OMNM oMnm)
        { 
            try
            {
                string sProd;
                string sExch;
                string sToken;

                MarketRecord oMrktData;
                bool bExists = false;
                int TypeIndicator = 104;

                if (oMnm == null)
                {
                    return;
                }

                sProd = oMnm.OMgetDataString(10101, 0);
                sExch = oMnm.OMgetDataString(10100, 0);
                sToken = AppMain.generateToken(sProd, sExch);

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMrktData))
                {
                    bExists = true;

                    oMrktData = new MarketRecord();
                    oMrktData.Set((int)MarketRecord.fld.TOKEN, sToken);
                    AppMain.PUB_oMarketStore.Add(sToken, oMrktData);
                }
                else if (oMnm.OMgetFieldCount(54384) > 0)
                {
                    oMrktData.PUB_oPrices.Clear();
                    oMrktData.PUB_oNetChange.Clear();
                }

                UpdateMarketData(oMnm, oMrktData);
                if (oMnm.OMgetFieldCount(54387) > 0 ||
                    oMnm.OMgetFieldCount(54386) > 0)
                {
                    LoginGetSymbolDetails.SetFormat(oMrktData);
                }

                // The expiry month is derived only when this call created the record.
                if (bExists)
                {
                    oMrktData.Set((int)MarketRecord.fld.EXP_MONTH, AppMain.GetExpiryMonth(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                }

                AppMain.PUB_oMarketStore.AddOpt(sToken, oMrktData, TypeIndicator);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Applies a full image message. Fields come through UpdateMarketDataRR, which also records
        /// up or down direction, and the product name is taken from 54391. A record created here
        /// also gets expiry month, parsed expiry date, trade time and notice dates, while existing
        /// records keep theirs. It finishes with an Add using indicator 113.
        /// </summary>
        public static void HandleImg()
        {
            try
            {
                string sProd;
                string sExch;
                string sToken;
                string sTickSizeType;

                MarketRecord oMrktData;
                bool bExists = false;

                if (oMnm == null)
                {
                    return;
                }

                if ((oMrktData = oCxt as MarketRecord) == null)
                {
                    sProd = oMnm.OMgetDataString(10101, 0);
                    sExch = oMnm.OMgetDataString(10100, 0);
                    sToken = AppMain.generateToken(sProd, sExch);

                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMrktData))
                    {
                        bExists = true;

                        oMrktData = new MarketRecord();
                        oMrktData.Set((int)MarketRecord.fld.TOKEN, sToken);
                        MarketDataStore.AddSuggestion(sExch + AppMain.PUB_oGlobalOptions.SymbolSeparator + sProd);
                        AppMain.PUB_oMarketStore.Add(sToken, oMrktData);
                    }
                }
                else
                {
                    sToken = oMrktData.Get((int)MarketRecord.fld.TOKEN);
                }

                UpdateMarketDataRR(oMnm, oMrktData);
                if (oMnm.OMgetFieldCount(54387) > 0 ||
                    oMnm.OMgetFieldCount(54386) > 0)
                {
                    LoginGetSymbolDetails.SetFormat(oMrktData);
                }

                if (oMnm.OMgetFieldCount(54391) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.PRD_NAME, oMnm.OMgetDataString(54391, 0));
                }

                if (bExists)
                {
                    oMrktData.Set((int)MarketRecord.fld.EXP_MONTH, AppMain.GetExpiryMonth(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                    if (oMnm.OMgetFieldCount(67) > 0)
                    {
                        oMrktData.Set((int)MarketRecord.fld.EXP_DATE_VER, AppMain.ParseDateCCYYMMDD(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                    }

                    if (oMnm.OMgetFieldCount(54373) > 0)
                    {
                        oMrktData.Set((int)MarketRecord.fld.TRD_TIME, AppMain.GetTimeFromBOE(oMnm.OMgetDataString(54373, 0)));
                    }

                    MarketDataStore.SetNoticeDatates(oMrktData, oMnm);
                }

                // A non-empty tick size type not yet in CalTick.PUB_oTickInc triggers a request
                // through the shared finder; a known type needs no request.
                if (oMnm.OMgetFieldCount(54167) > 0)
                {
                    sTickSizeType = oMnm.OMgetDataString(54167, 0);
                    if ((sTickSizeType != null) && (sTickSizeType.Length > 0) &&
                        (CalTick.PUB_oTickInc.ContainsKey(sTickSizeType) == false))
                    {
                        // On a successful request the record is added again without an indicator,
                        // and the indicator 113 Add below still runs afterwards.
                        if (PRI_oTickTypeFinder.RqGetTickInc(sToken, sTickSizeType, null) == (int)ConnRetCode.SUCCESS)
                        {
                            AppMain.PUB_oMarketStore.Add(sToken, oMrktData);
                        }
                    }
                }
                AppMain.PUB_oMarketStore.Add(sToken, oMrktData, 113);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Like HandleImg but for a message passed in, and with the plain UpdateMarketData copy. A
        /// new record only reaches the store through the closing AddSilent, or through the Add
        /// after a successful tick request, and only its expiry month is derived.
        /// </summary>
        public static void HandleImgSilent(OMNM oMnm)
        {
            try
            {
                string sProd;
                string sExch;
                string sToken;
                string sTickSizeType;

                MarketRecord oMrktData;
                bool bExists = false;

                if (oMnm == null)
                {
                    return;
                }

                sProd = oMnm.OMgetDataString(10101, 0);
                sExch = oMnm.OMgetDataString(10100, 0);
                sToken = AppMain.generateToken(sProd, sExch);

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMrktData))
                {
                    bExists = true;

                    oMrktData = new MarketRecord();
                    oMrktData.Set((int)MarketRecord.fld.TOKEN, sToken);
                    MarketDataStore.AddSuggestion(sExch + AppMain.PUB_oGlobalOptions.SymbolSeparator + sProd);
                }

                UpdateMarketData(oMnm, oMrktData);
                if (oMnm.OMgetFieldCount(54387) > 0 ||
                    oMnm.OMgetFieldCount(54386) > 0)
                {
                    LoginGetSymbolDetails.SetFormat(oMrktData);
                }

                if (oMnm.OMgetFieldCount(54391) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.PRD_NAME, oMnm.OMgetDataString(54391, 0));
                }

                if (bExists)
                {
                    oMrktData.Set((int)MarketRecord.fld.EXP_MONTH, AppMain.GetExpiryMonth(oMrktData.Get((int)MarketRecord.fld.EXP_DATE)));
                }

                if (oMnm.OMgetFieldCount(54167) > 0)
                {
                    sTickSizeType = oMnm.OMgetDataString(54167, 0);
                    if ((sTickSizeType != null) && (sTickSizeType.Length > 0) &&
                        (CalTick.PUB_oTickInc.ContainsKey(sTickSizeType) == false))
                    {
                        if (PRI_oTickTypeFinder.RqGetTickInc(sToken, sTickSizeType, null) == (int)ConnRetCode.SUCCESS)
                        {
                            AppMain.PUB_oMarketStore.Add(sToken, oMrktData);
                        }
                    }
                }
                AppMain.PUB_oMarketStore.AddSilent(sToken, oMrktData);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Re-notifies the store for the given token with indicator 113, the same indicator
        /// HandleImg adds with; oContext plays no part.
        /// </summary>
        public void NotifyResults( string sToken, Object oContext )
        {
            AppMain.PUB_oMarketStore.Notify(sToken, 113);
        }

        /// <summary>
        /// Walks every row of PUB_iFieldMapBRD, asking the message for the field id in column 1 and
        /// storing any non-null string under the record field in column 0. It then copies vol
        /// params and the settlement date as UpdateMarketData does.
        /// </summary>
        private static void UpdateMarketData_Old(OMNM oMnm, MarketRecord oMrktData)
        {
            try
            {
                string sValue;

                for (int i = 0; i < MarketDataStore.PUB_iLength; ++i)
                {
                    sValue = oMnm.OMgetDataString(MarketDataStore.PUB_iFieldMapBRD[i, 1], 0);
                    if (sValue != null)
                    {
                        oMrktData.Set(MarketDataStore.PUB_iFieldMapBRD[i, 0], sValue);
                    }
                }
                if (oMnm.OMgetFieldCount(54397) > 0)
                {
                    oMrktData.SetVolParams(oMnm.OMgetDataString(54397, 0));
                }
                if (oMnm.OMgetFieldCount(54132) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.SETTLEMENT, AppMain.GetSettlementDate(oMnm.OMgetDataString(54132, 0)));
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Instead of probing each mapped id, walks only the fields present in the message with the
        /// OMgetFirstField/OMgetNextField cursor. Each id is mapped through GetFieldMapIndex to a
        /// row of PUB_iFieldMapBRD.
        /// </summary>
        private static void UpdateMarketData(OMNM oMnm, MarketRecord oMrktData)
        {
            try
            {
                int iIndex;

                OMField oField = oMnm.OMgetFirstField();
                while (oField != null)
                {
                    iIndex = MarketDataStore.GetFieldMapIndex(oField.OMgetFieldId());
                    // -1 means the field id has no row in the map, so its value is dropped.
                    if (iIndex != -1)
                    {
                        oMrktData.Set(MarketDataStore.PUB_iFieldMapBRD[iIndex, 0], oField.OMgetDataString());
                    }
                    oField = oMnm.OMgetNextField();
                }
                // Fields 11, 54397 and 54132 are handled outside the map. The first is stored as
                // is, the vol params go through SetVolParams, and the settlement is converted by
                // AppMain.GetSettlementDate.
                if (oMnm.OMgetFieldCount(11) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.MATL_CYCLE, oMnm.OMgetDataString(11, 0));
                }
                if (oMnm.OMgetFieldCount(54397) > 0)
                {
                    oMrktData.SetVolParams(oMnm.OMgetDataString(54397, 0));
                }
                if (oMnm.OMgetFieldCount(54132) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.SETTLEMENT, AppMain.GetSettlementDate(oMnm.OMgetDataString(54132, 0)));
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

        /// <summary>
        /// Copies through PUB_iFieldMapRR, whose rows hold the record field, the message field and
        /// a direction field (0 for none). For direction rows, old and new values are compared as
        /// doubles: old 101.5 and new 101.25 store "-1", a rise stores "1", and equal values or
        /// either side empty store "0".
        /// </summary>
        private static void UpdateMarketDataRR(OMNM oMnm, MarketRecord oMrktData)
        {
            try
            {
                string sValue;
                double dValue;
                string sOldValue;
                double dOldValue;

                int[,] iFields = MarketDataStore.PUB_iFieldMapRR;
                for (int i = 0; i < iFields.GetLength(0); ++i)
                {
                    sValue = oMnm.OMgetDataString(iFields[i, 1], 0);
                    if (sValue != null)
                    {
                        sOldValue = oMrktData.Get(iFields[i, 0]);
                        oMrktData.Set(iFields[i, 0], sValue);

                        if (iFields[i, 2] != 0)
                        {
                            if ((sOldValue.Length > 0) && (sValue.Length > 0))
                            {
                                dOldValue = Convert.ToDouble(sOldValue);
                                dValue = Convert.ToDouble(sValue);

                                if (dOldValue > dValue)
                                {
                                    oMrktData.Set(iFields[i, 2], "-1");
                                }
                                else if (dOldValue < dValue)
                                {
                                    oMrktData.Set(iFields[i, 2], "1");
                                }
                                else
                                {
                                    oMrktData.Set(iFields[i, 2], "0");
                                }
                            }
                            else
                            {
                                oMrktData.Set(iFields[i, 2], "0");
                            }
                        }
                    }
                }

                // LEAN_PRICE is always overwritten from the whole message, whatever fields it
                // carries.
                oMrktData.Set((int)MarketRecord.fld.LEAN_PRICE, MarketDataStore.GetLeanPriceRR(oMnm));
                if (oMnm.OMgetFieldCount(54397) > 0)
                {
                    oMrktData.SetVolParams(oMnm.OMgetDataString(54397, 0));
                }
                if (oMnm.OMgetFieldCount(54132) > 0)
                {
                    oMrktData.Set((int)MarketRecord.fld.SETTLEMENT, AppMain.GetSettlementDate(oMnm.OMgetDataString(54132, 0)));
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
    }
}
