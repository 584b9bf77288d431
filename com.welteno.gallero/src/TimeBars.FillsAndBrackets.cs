/*
 * Keeps the chart's overlays for fills, working orders, bracket legs and the ask, bid, last-trade
 * and AOFP lines in step with the shared AppMain stores, and routes server notifications to them.
 * OnGenNotify takes fill and order keys and either queues them in caches while the chart is in
 * edit mode or passes them straight to UpdateFills and UpdateOrders. Those look up the record,
 * keep it only when it matches this window's account key and real token, and paint it as chart
 * symbol objects, remembering painted keys in PRI_oFills and PRI_oOrders. Fill labels are drawn
 * into a bitmap saved to a temp file whose name is created on first use. Bracket legs held in
 * PRI_oBracketLinks and PRI_oBracketLegs are repainted when their parent order changes, and
 * ModifyBracketExit turns a new leg price into a tick count sent as a bracket update request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Management;

using AxSTOCKCHARTXLib;
using STOCKCHARTXLib;
using Xceed.DockingWindows;
using Xceed.Grid;
using Xceed.Grid.Editors;

using com.prideren.omne.ose;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using com.welteno.gallero;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// Records an order price under an OCO group key and keeps that group's lowest price,
        /// highest price and colour; returns true when the group is new or anything the caller
        /// would draw has changed, and false when the same key comes back with the same price and
        /// colour.
        /// </summary>
        private bool GetLO(string sGpKey, string sKey, double dPrice, Color oColor, out LO oLO)
        {
            try
            {
                bool bRet = false;
                // A new group starts with one order, so its single price is both the low and the
                // high.
                if (!PRI_oOCOLinks.TryGetValue(sGpKey, out oLO))
                {
                    oLO = new LO();
                    oLO.oOrders.Add(sKey, dPrice);
                    oLO.dLowPrice = dPrice;
                    oLO.dHightPrice = dPrice;
                    oLO.oColor = oColor;
                    PRI_oOCOLinks.Add(sGpKey, oLO);
                    return true;
                }
                else
                {
                    // PaleGreen marks a group whose orders arrived with different colours; once
                    // set it is kept, so later colours no longer change it.
                    if (oLO.oColor != Color.PaleGreen)
                    {
                        if (oColor != oLO.oColor)
                        {
                            oLO.oColor = Color.PaleGreen;
                            bRet = true;
                        }
                    }
                    double dOldPrice;
                    // A known key with a new price may have been the group's low or high, so both
                    // bounds are rebuilt from every stored price, starting from MinValue and
                    // MaxValue so the first value replaces them. Example: orders at 100 and 105,
                    // the 105 order moves to 101, giving low 100 and high 101.
                    if (oLO.oOrders.TryGetValue(sKey, out dOldPrice))
                    {
                        if (dOldPrice != dPrice)
                        {
                            oLO.oOrders[sKey] = dPrice;
                            oLO.dHightPrice = double.MinValue;
                            oLO.dLowPrice = double.MaxValue;
                            foreach (double dValue in oLO.oOrders.Values)
                            {
                                if (dValue < oLO.dLowPrice)
                                    oLO.dLowPrice = dValue;
                                if (dValue > oLO.dHightPrice)
                                    oLO.dHightPrice = dValue;
                            }
                            bRet = true;
                        }
                    }
                    else
                    {
                        // A new key in an existing group can only widen the range, so it is
                        // compared with the current bounds alone. Example: bounds 100 and 100, a
                        // new order at 102 fails the low test and sets the high to 102.
                        oLO.oOrders.Add(sKey, dPrice);
                        if (dPrice < oLO.dLowPrice)
                            oLO.dLowPrice = dPrice;
                        else if (dPrice > oLO.dHightPrice)
                            oLO.dHightPrice = dPrice;

                        bRet = true;
                    }
                    return bRet;
                }
            }
            catch (Exception oEx)
            {
                // On any exception the group is reported as null and false, so callers must not
                // use oLO after a false result without checking it.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                oLO = null;
                return false;
            }
        }


        // Better modification of bracket exits
        private void ModifyBracketExit(string sKey, OrderRecord oLevelBo, string sNewLevelAPIPrice)
        {
            // Works out how many ticks separate the parent order's price from the new price and
            // sends a target or stop bracket update for the basket. Every missing or unparsable
            // input ends the method without sending anything.
            try
            {
                // Account and token are needed to find the account record and the market record
                // used for tick formatting.
                if (string.IsNullOrEmpty(PRI_sAccKey) || string.IsNullOrEmpty(PRI_sToken))
                    return;
                MarketRecord oMR;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMR))
                    return;
                AccountRecord oAR;
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAR))
                    return;
                OmneRequestInfo oReq;
                OmneRequestParams oParam;

                string sIBID = null;
                string sAccountID = null;

                bool bTarget;
                // A value of "L" in the field tagged sBuy_sell selects the target request and its
                // tick parameter; any other value selects the stop request.
                if (oLevelBo.Get(30) == "L")//sBuy_sell
                    bTarget = true;
                else
                    bTarget = false;

                // The leg's display price is preferred and its plain price is the fallback when
                // the display price is empty; the leg price is only used to check which side of
                // the parent it lies on.
                string sOldLevelDispPrice = oLevelBo.Get(64);//sDisplay_price
                if (sOldLevelDispPrice.Length == 0)
                    sOldLevelDispPrice = oLevelBo.Get(23);//sPrice
                if (string.IsNullOrEmpty(sOldLevelDispPrice))
                    return;


                double dOldLevelDispPrice;
                if (!double.TryParse(sOldLevelDispPrice, out dOldLevelDispPrice))
                    return;
                // The basket ID ties the leg to its parent order; the leg must belong to a bracket
                // this window already tracks in PRI_oBracketLinks.
                string sBasketID = oLevelBo.Get(147);//_sBasketID
                // This field's text is sent unchanged as one of the request parameters and must be
                // non-empty.
                string sTicksToBeMoved = oLevelBo.Get(190);

                //Ensure the order that is trying to be modified is known to the client
                if (!PRI_oBracketLinks.ContainsKey(sBasketID))
                    return;
                if (string.IsNullOrEmpty(sTicksToBeMoved))
                    return;
                OrderRecord oParentB;
                if (!AppMain.PUB_oOrderStore.Contains(sBasketID, out oParentB))
                    return;

                if (string.IsNullOrEmpty(sNewLevelAPIPrice))
                    return;
                double dNewLevelAPIPrice;
                if (!double.TryParse(sNewLevelAPIPrice, out dNewLevelAPIPrice))
                    return;
                string sDisplayTickOfNewPrice = CalTick.GetInTickFormat(oMR, sNewLevelAPIPrice);



                // The parent order's current price, display price first, is the starting point
                // from which ticks are counted.
                string sOldLevelAPIPrice = oParentB.Get(64);//sDisplay_price
                if (sOldLevelAPIPrice.Length == 0)
                    sOldLevelAPIPrice = oParentB.Get(23);//sPrice
                if (string.IsNullOrEmpty(sOldLevelAPIPrice))
                    return;
                double dOldLevelAPIPrice;
                if (!double.TryParse(sOldLevelAPIPrice, out dOldLevelAPIPrice))
                    return;

                string sDisplayTickOfOldPrice = CalTick.GetInTickFormat(oMR, sOldLevelAPIPrice);
                bool bBuyEntry;//for calculation of ticks

                // Direction comes from comparing the new price with the parent price, and the leg
                // must lie on that side. Example: parent 100, new price 100.5, leg at 101 counts
                // upward; with the leg at 99 the method returns. Equal prices mean nothing to
                // move.
                if (dNewLevelAPIPrice > dOldLevelAPIPrice)//check if it is a high or low
                {
                    if (dOldLevelDispPrice < dOldLevelAPIPrice)
                        return;
                    bBuyEntry = true;
                }
                else if (dNewLevelAPIPrice < dOldLevelAPIPrice)
                {
                    if (dOldLevelDispPrice > dOldLevelAPIPrice)
                        return;
                    bBuyEntry = false;
                }
                else
                    return;

                // Starts from the parent price in tick format so each step can be compared with
                // the new price, which is formatted the same way.
                string sPriceToBeIncreased = sDisplayTickOfOldPrice;

                //Calculate number of ticks to be changed
                int iTicksToBeMoved = 0;
                // Steps one display tick at a time in the chosen direction, up to 1000 steps,
                // recording i + 1 whenever the stepped price equals the new price. The loop does
                // not stop on a match; it ends after 1000 steps or when GetDisplayTick returns an
                // empty string. Example: old 100.00, tick 0.25, new 100.75 matches on the third
                // step, giving 3.
                for (int i = 0; i < 1000; i++)
                {
                    sPriceToBeIncreased = EZPlaceOrder.GetDisplayTick(PRI_sToken, sPriceToBeIncreased, bBuyEntry, oMR);
                    if (string.IsNullOrEmpty(sPriceToBeIncreased))
                        break; //for safety and to avoid infinite loop
                    if (sPriceToBeIncreased == sDisplayTickOfNewPrice)
                        iTicksToBeMoved = i + 1;
                }

                // No match within the stepping range means the new price is not reachable on the
                // tick grid, so no request is sent.
                if (iTicksToBeMoved <= 0)
                    return;

                //If all steps pass then send request to modify
                oReq = new OmneRequestInfo();
                // The request carries the FCM ID from the login details, the IB ID and account ID
                // from the account record, the basket ID, the leg's field-190 value and the tick
                // count, each under the numeric key shown.
                if (bTarget)
                    oReq.PUB_sRequestName = "update_target_bracket_level";
                else
                    oReq.PUB_sRequestName = "update_stop_bracket_level";

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54013;
                oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oReq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54014;
                sIBID = oAR.Get(6);
                oParam.PUB_sValue = sIBID;
                oReq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54008;
                sAccountID = oAR.Get(24);
                oParam.PUB_sValue = sAccountID;
                oReq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 10300;
                oParam.PUB_sValue = sBasketID;
                oReq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54244;
                oParam.PUB_sValue = sTicksToBeMoved;
                oReq.PUB_oRequestParams.Add(oParam);

                // The tick count goes under a different key for target and stop updates, matching
                // the request name chosen above.
                if (bTarget)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 54456;
                    oParam.PUB_sValue = iTicksToBeMoved.ToString();
                    oReq.PUB_oRequestParams.Add(oParam);
                }
                else
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 54458;
                    oParam.PUB_sValue = iTicksToBeMoved.ToString();
                    oReq.PUB_oRequestParams.Add(oParam);
                }
                // This form is passed as the callback, and the request handle is stored in
                // PRI_oRq3, replacing any earlier handle.
                AppMain.PUB_oOmneConn.putINTRequest(oReq, this, null, out PRI_oRq3);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Shows or hides the horizontal AOFP line at PRI_dAOFP. Without bForce the call does
        /// nothing when PRI_bShowAOFP already matches the request; with bForce the line is redrawn
        /// or removed regardless. Both branches clear PRI_bUpdateAOFP.
        /// </summary>
        private void EnDisAOFPTrendLine(bool bEnable, bool bForce = false)
        {
            try
            {
                if (bEnable)
                {
                    if (!bForce)
                    {
                        if (PRI_bShowAOFP)
                            return;
                    }

                    PRI_bShowAOFP = true;
                    // A weight above zero is taken to mean the line object already exists, so it
                    // is moved by UpdateAOFP instead of being drawn a second time under the same
                    // name.
                    if (PRI_oChart.get_ObjectWeight(ObjectType.dcTrendLine, AOFP_TREND) > 0)
                    {
                        UpdateAOFP();
                        PRI_bUpdateAOFP = false;
                        return;
                    }
                    // Drawn from record 0 to the record given by CalculateDeltaRec at one price,
                    // which makes the line horizontal; PRI_dAOFPDisplay keeps the price it was
                    // drawn at.
                    PRI_oChart.DrawTrendLine(0, PRI_dAOFP, 0, PRI_dAOFP, CalculateDeltaRec(), AOFP_TREND);
                    PRI_dAOFPDisplay = PRI_dAOFP;

                    // PRI_bUpdateAOFPHide selects the alternate colour PRI_oAOFPColorH instead of
                    // the normal AOFP colour.
                    if (!PRI_bUpdateAOFPHide)
                        PRI_oChart.set_ObjectColor(ObjectType.dcTrendLine, AOFP_TREND, ColorTranslator.ToOle(PRI_oAOFPColor));
                    else
                        PRI_oChart.set_ObjectColor(ObjectType.dcTrendLine, AOFP_TREND, ColorTranslator.ToOle(PRI_oAOFPColorH));
                    PRI_oChart.set_ObjectStyle(ObjectType.dcTrendLine, AOFP_TREND, PRI_iAOFPStyle);
                    PRI_oChart.set_ObjectWeight(ObjectType.dcTrendLine, AOFP_TREND, PRI_iAOFPWeight);
                    PRI_bUpdateAOFP = false;
                }
                else
                {
                    if (!bForce)
                    {
                        if (!PRI_bShowAOFP)
                            return;
                    }

                    PRI_bShowAOFP = false;
                    PRI_bUpdateAOFP = false;
                    PRI_oChart.RemoveObject(ObjectType.dcTrendLine, AOFP_TREND);
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Same show, reuse-or-draw and remove steps as the AOFP line, applied to the ask line at
        /// PRI_dAsk with one fixed colour, style and weight; PRI_dAskDisplay keeps the drawn price.
        /// </summary>
        private void EnDisAskTrendLine(bool bEnable, bool bForce = false)
        {
            try
            {
                if (bEnable)
                {
                    if (!bForce)
                    {
                        if (PRI_bShowAsk)
                            return;
                    }

                    PRI_bShowAsk = true;
                    if (PRI_oChart.get_ObjectWeight(ObjectType.dcTrendLine, ASK_TREND) > 0)
                    {
                        UpdateAsk();
                        PRI_bUpdateAsk = false;
                        return;
                    }
                    PRI_oChart.DrawTrendLine(0, PRI_dAsk, 0, PRI_dAsk, CalculateDeltaRec(), ASK_TREND);
                    PRI_dAskDisplay = PRI_dAsk;
                    PRI_oChart.set_ObjectColor(ObjectType.dcTrendLine, ASK_TREND, ColorTranslator.ToOle(PRI_oAskColor));
                    PRI_oChart.set_ObjectStyle(ObjectType.dcTrendLine, ASK_TREND, PRI_iAskStyle);
                    PRI_oChart.set_ObjectWeight(ObjectType.dcTrendLine, ASK_TREND, PRI_iAskWeight);
                    PRI_bUpdateAsk = false;
                }
                else
                {
                    if (!bForce)
                    {
                        if (!PRI_bShowAsk)
                            return;
                    }

                    PRI_bShowAsk = false;
                    PRI_bUpdateAsk = false;
                    PRI_oChart.RemoveObject(ObjectType.dcTrendLine, ASK_TREND);
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Same steps as the ask line, for the bid line at PRI_dBid, keeping PRI_bShowBid,
        /// PRI_bUpdateBid and the BID_TREND chart object in step.
        /// </summary>
        private void EnDisBidTrendLine(bool bEnable, bool bForce = false)
        {
            try
            {
                if (bEnable)
                {
                    if (!bForce)
                    {
                        if (PRI_bShowBid)
                            return;
                    }

                    PRI_bShowBid = true;
                    if (PRI_oChart.get_ObjectWeight(ObjectType.dcTrendLine, BID_TREND) > 0)
                    {
                        UpdateBid();
                        PRI_bUpdateBid = false;
                        return;
                    }
                    PRI_oChart.DrawTrendLine(0, PRI_dBid, 0, PRI_dBid, CalculateDeltaRec(), BID_TREND);
                    PRI_dBidDisplay = PRI_dBid;
                    PRI_oChart.set_ObjectColor(ObjectType.dcTrendLine, BID_TREND, ColorTranslator.ToOle(PRI_oBidColor));
                    PRI_oChart.set_ObjectStyle(ObjectType.dcTrendLine, BID_TREND, PRI_iBidStyle);
                    PRI_oChart.set_ObjectWeight(ObjectType.dcTrendLine, BID_TREND, PRI_iBidWeight);
                    PRI_bUpdateBid = false;
                }
                else
                {
                    if (!bForce)
                    {
                        if (!PRI_bShowBid)
                            return;
                    }

                    PRI_bShowBid = false;
                    PRI_bUpdateBid = false;
                    PRI_oChart.RemoveObject(ObjectType.dcTrendLine, BID_TREND);
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Same steps for the last-trade line at PRI_dTrade; its drawn price is kept in
        /// PRI_dTradeDisplayTrend.
        /// </summary>
        private void EnDisTrdTrendLine(bool bEnable, bool bForce = false)
        {
            try
            {
                if (bEnable)
                {
                    if (!bForce)
                    {
                        if (PRI_bShowTrd)
                            return;
                    }

                    PRI_bShowTrd = true;
                    if (PRI_oChart.get_ObjectWeight(ObjectType.dcTrendLine, TRD_TREND) > 0)
                    {
                        UpdateTrd();
                        PRI_bUpdateTrd = false;
                        return;
                    }
                    PRI_oChart.DrawTrendLine(0, PRI_dTrade, 0, PRI_dTrade, CalculateDeltaRec(), TRD_TREND);
                    PRI_dTradeDisplayTrend = PRI_dTrade;
                    PRI_oChart.set_ObjectColor(ObjectType.dcTrendLine, TRD_TREND, ColorTranslator.ToOle(PRI_oTrdColor));
                    PRI_oChart.set_ObjectStyle(ObjectType.dcTrendLine, TRD_TREND, PRI_iTrdStyle);
                    PRI_oChart.set_ObjectWeight(ObjectType.dcTrendLine, TRD_TREND, PRI_iTrdWeight);
                    PRI_bUpdateTrd = false;
                }
                else
                {
                    if (!bForce)
                    {
                        if (!PRI_bShowTrd)
                            return;
                    }

                    PRI_bShowTrd = false;
                    PRI_bUpdateTrd = false;
                    PRI_oChart.RemoveObject(ObjectType.dcTrendLine, TRD_TREND);
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Path.GetTempFileName creates an empty uniquely named file and returns its path; when it
        /// throws, PRI_bTempFileNameNotSupported is set, which makes OnGenNotify skip order
        /// messages from then on.
        /// </summary>
        private bool SetTempFileName()
        {
            try
            {
                PRI_sTempFileName = Path.GetTempFileName();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                PRI_bTempFileNameNotSupported = true;
                return false;
            }
        }


        /// <summary>
        /// Fill counterpart of SetTempFileName: PaintFill saves each fill bitmap to this path, and
        /// a failure sets the flag that makes OnGenNotify skip fill messages.
        /// </summary>
        private bool SetTempFileNameFill()
        {
            try
            {
                PRI_sTempFileNameFill = Path.GetTempFileName();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                PRI_bTempFileNameNotSupportedFill = true;
                return false;
            }
        }


        /// <summary>
        /// Each painted fill owns two chart objects, the triangle named by the key and the bitmap
        /// label named key plus "-1", so both are removed together.
        /// </summary>
        private void doRemoveFill(string sKey)
        {
            try
            {
                PRI_oChart.RemoveSymbolObject(sKey);
                PRI_oChart.RemoveSymbolObject(sKey + "-1");
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Static overload for a chart supplied by the caller; a null chart is ignored.
        /// </summary>
        private static void doRemoveFill(string sKey, AxStockChartX oChart)
        {
            try
            {
                if (oChart == null)
                    return;
                oChart.RemoveSymbolObject(sKey);
                oChart.RemoveSymbolObject(sKey + "-1");
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        private void GetFillsFromMrv(bool bRefresh)
        {
            try
            {
                // Position records are keyed by account key followed by real token.
                string sMrvKey = PRI_sAccKey + PRI_sRealToken;
                if (sMrvKey == null)
                    return;

                PositionRecord oMrv;
                if (!AppMain.PUB_oPositionStore.Contains(sMrvKey, out oMrv))
                    return;

                // Field 42 works as a requested marker: fills for the position are requested once,
                // when it is still empty, and again whenever bRefresh is set; the marker is
                // written after the request call.
                if (oMrv.Get(42).Length == 0 || bRefresh)
                {
                    AppMain.PUB_oFillResponse.RqGetFills(oMrv.Get(36),
                        oMrv.Get(27), bRefresh);
                    oMrv.Set(42, "sent");
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Rebuilds the list of painted fills from the fill store, painting at most MAX_FILLS
        /// matching fills. Hidden fills return before the list is cleared.
        /// </summary>
        private void FilterAndPopulateFills()
        {
            try
            {
                if (PRI_bHideFills)
                    return;

                PRI_oFills.Clear();
                if (string.IsNullOrEmpty(PRI_sAccKey) || string.IsNullOrEmpty(PRI_sRealToken))
                    return;

                // Each filter uses the same value for both bounds so that it matches one value:
                // the account key at field 51 and the real token at field 52, the same fields
                // UpdateFills checks.
                ArrayList oCriteria = new ArrayList();
                CompareValues oCompareValues;
                StringFilter oFilter;

                oCompareValues = new CompareValues();
                oCompareValues.PUB_oValue1 = PRI_sAccKey;
                oCompareValues.PUB_oValue2 = PRI_sAccKey;
                oFilter = new StringFilter();
                oFilter.Add(oCompareValues);
                oFilter.setPosition(51);
                oCriteria.Add(oFilter);

                oCompareValues = new CompareValues();
                oCompareValues.PUB_oValue1 = PRI_sRealToken;
                oCompareValues.PUB_oValue2 = PRI_sRealToken;
                oFilter = new StringFilter();
                oFilter.Add(oCompareValues);
                oFilter.setPosition(52);
                oCriteria.Add(oFilter);

                // Asks the server for this position's fills if they were not yet requested; the
                // filter below only sees fills already in the store.
                GetFillsFromMrv(false);

                List<string> gKeys;
                AppMain.PUB_oFillStore.FilterData(oCriteria, out gKeys, null);
                if (gKeys == null)
                    return;

                // Fills are taken in the order FilterData returns them and recorded in PRI_oFills
                // as they are painted, so UpdateFills will not paint them again.
                for (int i = 0; i < gKeys.Count && i < MAX_FILLS; i++)
                {
                    PRI_oFills.Add(gKeys[i], null);
                    PaintFill(gKeys[i]);
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Draws one fill as a triangle plus a text bitmap at the fill's bar and price. Returns
        /// false only when bForce is off and the bar lies past the last visible record, letting the
        /// caller retry later; every other outcome, errors included, returns true so the fill
        /// counts as handled.
        /// </summary>
        private bool PaintFill(string sKey, bool bForce = true)
        {
            try
            {
                FillRecord oFR;
                if (!AppMain.PUB_oFillStore.Contains(sKey, out oFR))
                    return true;

                DateTime oFillDT = AppMain.GetPureDateTimeFromBOE(oFR.Get(56));
                if (oFillDT == DateTime.MinValue)
                    return true;

                int iBarNo = -1;
                // Searches from the newest bar back for the first bar whose time is not after the
                // fill time; the chart position is that index plus two. Example: with bars 0 to 9
                // and a fill between bar 7 and bar 8, i is 7 and iBarNo is 9. A fill older than
                // every bar gives -1 and is skipped.
                for (int i = PRI_oData.Count - 1; i >= 0; i--)
                {
                    if (oFillDT >= PRI_oData[i].Dt)
                    {
                        iBarNo = i + 1 + 1;
                        break;
                    }
                }
                if (iBarNo < 0)
                    return true;

                if (!bForce)
                {
                    if (iBarNo > PRI_oChart.LastVisibleRecord + 1)
                    {
                        return false;
                    }
                }

                // A position past the chart's last record is clamped to it; when no provisional
                // bar exists yet and the fill is newer than the last bar, AddFakePropBar adds one
                // and the fill goes on that new last record.
                if (iBarNo > PRI_oChart.RecordCount)
                {
                    iBarNo = PRI_oChart.RecordCount;
                    if (!PRI_bPropAdded)
                    {
                        if (oFillDT > PRI_oData[PRI_oData.Count - 1].Dt)
                        {
                            if (!AddFakePropBar())
                                return true;
                            iBarNo = PRI_oChart.RecordCount;
                        }
                    }
                }

                string sFillPrice = oFR.Get(11);
                if (sFillPrice.Length == 0)
                    return true;
                double dFFillPrice;
                // The fill price is scaled by PRI_dF2Q; if parsing fails, TryParse leaves
                // dFFillPrice at 0.
                if (double.TryParse(sFillPrice, out dFFillPrice))
                    dFFillPrice *= PRI_dF2Q;

                string sFillQty = oFR.Get(12);
                // Fills with empty or "0" quantity are not drawn.
                if (sFillQty.Length == 0 || sFillQty == "0")
                    return true;

                string sSide, sTextS;
                Brush oColor;
                // Side "B" in any letter case is drawn as a buy in PRI_oBuyColor; every other
                // value is drawn as a sell.
                if (string.Compare(oFR.Get(31), "B", true) == 0)
                {
                    sSide = "b";
                    oColor = new SolidBrush(PRI_oBuyColor);
                }
                else
                {
                    sSide = "s";
                    oColor = new SolidBrush(PRI_oSellColor);
                }

                // The label text is the side letter, the quantity and, unless prices are hidden,
                // the price in tick format, drawn bold at (60, 20) in a 132 by 32 bitmap, for
                // example "b5" followed by the price. Single-bit-per-pixel rendering draws the
                // text without anti-aliasing.
                Bitmap oBmp = new Bitmap(132, 32);
                using (Graphics g = Graphics.FromImage(oBmp))
                {
                    if (!PRI_bHideFillPrices)
                        sTextS = sSide + sFillQty + " " + CalTick.GetInTickFormat(PRI_sToken, sFillPrice);
                    else
                        sTextS = sSide + sFillQty;
                    g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    g.DrawString(sTextS, new Font(PRI_oChartX.Font, FontStyle.Bold), oColor, new PointF(60, 20));
                }

                // The fill temp file is created on first use. A failed save is retried once with a
                // newly created file name; a second failure sets
                // PRI_bTempFileNameNotSupportedFill, which stops later fill messages, and this
                // call still goes on to add the chart objects.
                if (PRI_sTempFileNameFill == null && !SetTempFileNameFill())
                    return true;

                try
                {
                    oBmp.Save(PRI_sTempFileNameFill, ImageFormat.Bmp);
                }
                catch (Exception ex1)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex1);

                    if (!SetTempFileNameFill())
                        return true;

                    try
                    {
                        oBmp.Save(PRI_sTempFileNameFill, ImageFormat.Bmp);
                    }
                    catch (Exception ex2)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(ex2);

                        PRI_bTempFileNameNotSupportedFill = true;
                    }
                }

                // Both objects are made unselectable so the user cannot pick or drag them; their
                // names match those doRemoveFill deletes.
                PRI_oChart.AddSymbolObjectFromFile(0, dFFillPrice, iBarNo, PRI_sTempFileNameFill, sKey + "-1", sSide + sFillQty);
                PRI_oChart.set_ObjectSelectable(ObjectType.dcSymbolObjectFromFile, sKey + "-1", false);

                PRI_oChart.AddSymbolObject(0, dFFillPrice, iBarNo, SymbolType.dcSymbolTriangleUp, sKey, sSide + sFillQty);
                PRI_oChart.set_ObjectSelectable(ObjectType.dcSymbolObject, sKey, false);
                doUpdateChart(true);
                return true;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); return true; }
        }


        /// <summary>
        /// Paints a fill only when it belongs to this window's account and real token and is not
        /// already in PRI_oFills. The key is recorded only after PaintFill succeeds, so a fill
        /// deferred because it lies off screen is tried again on a later call. A key missing from
        /// the store returns true.
        /// </summary>
        private bool UpdateFills(string sKey, bool bForce)
        {
            try
            {
                FillRecord oFR;
                if (AppMain.PUB_oFillStore.Contains(sKey, out oFR))
                {
                    string sToken = oFR.Get(52);
                    string sAccKey = oFR.Get(51);
                    if (sToken == PRI_sRealToken && sAccKey == PRI_sAccKey && !PRI_oFills.ContainsKey(sKey))
                    {
                        if (!PaintFill(sKey, bForce))
                            return false;
                        PRI_oFills.Add(sKey, null);
                    }
                }
                return true;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); return true; }
        }


        /// <summary>
        /// PRI_oOrders maps each painted order key to the text key that PaintOrder returns. Add and
        /// Modify act the same: an unknown key is painted and recorded, and when PaintOrder defers
        /// it is left unrecorded and false is returned. A known key has its objects removed and
        /// repainted.
        /// </summary>
        private bool UpdateOrders(string sKey, Operation oOperation, bool bForce, OrderRecord oOrder = null)
        {
            try
            {
                string sTxtKey;
                switch (oOperation)
                {
                    case Operation.Add:
                    case Operation.Modify: // Update in case of Modify
                        if (!PRI_oOrders.TryGetValue(sKey, out sTxtKey))
                        {
                            if (!PaintOrder(sKey, out sTxtKey, bForce, oOrder))
                                return false;
                            PRI_oOrders.Add(sKey, sTxtKey);
                        }
                        else
                        {
                            // Old objects are removed before repainting; the stored text key is
                            // only replaced when PaintOrder returns one, and PaintOrder's result
                            // is passed back.
                            doRemoveOrder(sKey, null);
                            bool bRet = PaintOrder(sKey, out sTxtKey, bForce, oOrder);
                            if (sTxtKey != null)
                                PRI_oOrders[sKey] = sTxtKey;
                            return bRet;
                        }
                        break;
                    case Operation.Remove:
                        // The key leaves the map before its objects are removed, and the removal
                        // result is returned.
                        if (PRI_oOrders.TryGetValue(sKey, out sTxtKey))
                        {
                            PRI_oOrders.Remove(sKey);
                            return doRemoveOrder(sKey, sTxtKey);
                        }
                        break;
                }
                return true;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); return true; }
        }


        /// <summary>
        /// PRI_oBracketLinks maps a parent order key to the keys of its bracket legs, and
        /// PRI_oBracketLegs maps each leg key to its order record. Add and Modify refresh every
        /// known leg from the parent and repaint it forced; Remove drops each leg from both maps
        /// and the chart, then drops the parent entry.
        /// </summary>
        private void UpdateFakeBrackets(string sKey, Operation oOperation)
        {
            try
            {
                List<string> oLinkedKeys;
                switch (oOperation)
                {
                    case Operation.Add:
                    case Operation.Modify: // Update in case of Modify
                        if (PRI_oBracketLinks.TryGetValue(sKey, out oLinkedKeys))
                        {
                            OrderRecord oOrder;
                            for (int i = 0; i < oLinkedKeys.Count; i++)
                            {
                                if (PRI_oBracketLegs.TryGetValue(oLinkedKeys[i], out oOrder))
                                {
                                    // The leg record is refreshed from the parent before it is
                                    // repainted so the redraw uses the parent's new values.
                                    UpdateFakeOrder(sKey, oOrder);
                                    UpdateOrders(oLinkedKeys[i], TimeBars.Operation.Modify, true, oOrder);
                                }
                            }
                        }
                        break;
                    case Operation.Remove:
                        if (PRI_oBracketLinks.TryGetValue(sKey, out oLinkedKeys))
                        {
                            for (int i = 0; i < oLinkedKeys.Count; i++)
                            {
                                // Only legs still present in PRI_oBracketLegs are removed from the
                                // chart, so a leg already removed is not removed twice.
                                if (PRI_oBracketLegs.Remove(oLinkedKeys[i]))
                                    UpdateOrders(oLinkedKeys[i], TimeBars.Operation.Remove, true);
                            }
                            PRI_oBracketLinks.Remove(sKey);
                        }
                        break;
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Turns an order store notification into an add, modify or remove for this chart. The
        /// order must belong to the selected account (field 69), and its status (field 27) chooses
        /// the operation. Unlisted statuses do nothing.
        /// </summary>
        private bool UpdateOrders(string sKey, bool bForce)
        {
            try
            {
                string sExistingToken, sFSource;
                Operation oOperation = Operation.None;
                OrderRecord oOR;
                if (!AppMain.PUB_oOrderStore.Contains(sKey, out oOR))
                    return true;
                sExistingToken = oOR.Get(91);
                sFSource = oOR.Get(40);

                if (oOR.Get(69) != PRI_sAccKey)
                    return true;

                // Complete and open-type statuses match on either token field; the modified and
                // partial statuses match only on the field held in sFSource. Example: an "open"
                // order whose field 91 equals the real token is added.
                switch (oOR.Get(27))
                {
                    case "complete":
                        if (sExistingToken == PRI_sRealToken || sFSource == PRI_sRealToken)
                            oOperation = Operation.Remove;
                        break;
                    case "open":
                    case "release pending":
                    case "trigger pending":
                        if (sExistingToken == PRI_sRealToken || sFSource == PRI_sRealToken)
                            oOperation = Operation.Add;
                        break;
                    case "modified":
                    case "modified, release pending":
                    case "modified, trigger pending":
                    case "partial":
                        if (sFSource == PRI_sRealToken)
                            oOperation = Operation.Modify;
                        break;
                }
                if (oOperation == Operation.None)
                    return true;
                // Bracket legs are updated before the parent order itself, and only when any
                // bracket links exist.
                if (PRI_oBracketLinks.Count > 0)
                    UpdateFakeBrackets(sKey, oOperation);
                return UpdateOrders(sKey, oOperation, bForce);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); return true; }
        }


        public string GetToken()
        {
            return "Charts";
        }


        /// <summary>
        /// Acts only when the setting changes; when the chart is no longer tied to the quote timer,
        /// HandleTimer runs once at once.
        /// </summary>
        private void OnQuoteTimerChanged(bool bTiedToTimer)
        {
            try
            {
                if (PRI_bTiedToTimer != bTiedToTimer)
                {
                    PRI_bTiedToTimer = bTiedToTimer;
                    if (!PRI_bTiedToTimer)
                        HandleTimer();
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Routes each message type by its id. Fill and order messages return at once when that
        /// overlay is hidden and are skipped when temp files failed or no account or token is set.
        /// In edit mode their keys are queued in PRI_oFillCache or PRI_oOrderCache and
        /// PRI_bUpdateOrders is set; otherwise they are painted unforced, so off-screen items may
        /// be deferred.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                switch (oMsg.iMessage)
                {
                    case (int)AppMain.PUB_OMNE_MSG.OM_MARKET_MSG:
                    case (int)AppMain.PUB_OMNE_MSG.OM_MARKET_SUMMARY_MSG:
                        string sMSToken = (string)oMsg.sKey;
                        // Market messages only affect the chart's own token.
                        if (sMSToken != PRI_sToken)
                            break;
                        UpdateUnderlying(sMSToken, oMsg.oRec as MarketRecord);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_FILL_MSG:
                        if (PRI_bHideFills)
                            return;
                        if (PRI_bTempFileNameNotSupportedFill)
                            break;
                        if (string.IsNullOrEmpty(PRI_sAccKey) || string.IsNullOrEmpty(PRI_sRealToken))
                            break;
                        if (IsInEditMode())
                        {
                            PRI_oFillCache.Add((string)oMsg.sKey);
                            PRI_bUpdateOrders = true;
                        }
                        else
                            UpdateFills((string)oMsg.sKey, false);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_ORDER_MSG:
                        if (PRI_bHideOrders)
                            return;
                        if (PRI_bTempFileNameNotSupported)
                            break;
                        if (string.IsNullOrEmpty(PRI_sAccKey) || string.IsNullOrEmpty(PRI_sRealToken))
                            break;
                        if (IsInEditMode())
                        {
                            string sKey = (string)oMsg.sKey;
                            // The order cache is checked before adding, so an order updated many
                            // times during editing is queued once; the fill cache has no such
                            // check.
                            if (!PRI_oOrderCache.Contains(sKey))
                                PRI_oOrderCache.Add(new KV(sKey, null));
                            PRI_bUpdateOrders = true;
                        }
                        else
                            UpdateOrders((string)oMsg.sKey, false);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_PNL_MSG:
                        if (string.IsNullOrEmpty(PRI_sAccKey) || string.IsNullOrEmpty(PRI_sRealToken))
                            break;
                        UpdatePNL((string)oMsg.sKey, false);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_CE_ADD_ACCOUNT_MSG:
                        PRI_oComboAcc.AddAccount((string)oMsg.sKey, PRI_sAccKey, false);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_CE_CH_ACCOUNT_MSG:
                        PRI_oComboAcc.ModifyAccount((string)oMsg.sKey, PRI_sAccKey, oMsg);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_ACCOUNT_MSG:
                    case (int)AppMain.PUB_OMNE_MSG.OM_ACCOUNT_MSG_UPDATE:
                        {
                            string sAccKey = (string)oMsg.sKey;
                            AccountRecord oAR;
                            // Buying power is recalculated only for the account selected in this
                            // window.
                            if (PRI_sAccKey == sAccKey)
                            {
                                if (AppMain.PUB_oAccountStore.Contains(sAccKey, out oAR))
                                    CalcBuyingPower(oAR);
                            }
                        }
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_GET_ROUTE_MSG:
                        Def.UpdateRoute((string)oMsg.sKey);
                        break;
                    case (int)AppMain.PUB_OMNE_MSG.OM_GET_EXCHANGE_MSG:
                        UpdateExchange((string)oMsg.sKey);
                        break;
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Runs only with a token, a selected account item and an account key; brackets are fetched
        /// first, then orders and fills are refreshed.
        /// </summary>
        private void OnWOComplete()
        {
            try
            {
                if (MainFrame.IsEmpty(PRI_sToken) || PRI_oCbAccounts.SelectedItem == null || MainFrame.IsEmpty(PRI_sAccKey))
                    return;
                GetBrackets();
                RefreshOrdersAndFills();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Refreshes the profit and loss figures first, then the top part of the window.
        /// </summary>
        private void OnPosComplete()
        {
            try
            {
                doUpdatePNL();
                UpdateTopPart();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Does nothing when the checkbox already matches PRI_bFilterTime; otherwise stores the new
        /// state and reapplies the time filter.
        /// </summary>
        private void OnTimeFilterApply(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bFilterTime == PRI_oTmFilter.PRI_oChkFilter.Checked)
                    return;
                PRI_bFilterTime = PRI_oTmFilter.PRI_oChkFilter.Checked;
                doApplyTimeFilter(true);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        /// <summary>
        /// Only stores the symbol and exchange; HandleSavedSymbol later uses and clears them.
        /// </summary>
        public void Initialize(string sSymbol, string sExchange)
        {
            try
            {
                PRI_sSvExchange = sExchange;
                PRI_sSvSymbol = sSymbol;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


        /// <summary>
        /// Stores the default source, indicator and symbol, then applies whatever the linked symbol
        /// defines: symbol, exchange, look-back, interval and maximum records. Each optional value
        /// is applied only when present.
        /// </summary>
        public void AddDefaultTrind(string sSource, string sIndicator, string sIndSymbol)
        {
            try
            {
                PRI_sSvDefSource = sSource;
                PRI_sSvDefInd = sIndicator;
                PRI_sSvDefSymbol = sIndSymbol;

                LinkedSymbol oLSymbol = SourceHandler.GetIndData(sSource, sIndicator, sIndSymbol);
                if (oLSymbol == null)
                    return;
                PRI_sSvSymbol = oLSymbol.sSymbol;
                PRI_sSvExchange = oLSymbol.sExchange;
                if (oLSymbol.iLookBack.HasValue)
                    PRI_iLookBack = oLSymbol.iLookBack.Value;
                if (oLSymbol.iPeriod.HasValue)
                {
                    // The period is divided by 60 with integer division. Example: 300 gives an
                    // interval of 5, and 90 gives 1.
                    PRI_iInterval = oLSymbol.iPeriod.Value / 60;
                    Daily = IsDaily();
                    PRI_oPriceInfo.SetInterval(PRI_iInterval, PRI_bSecond);
                }
                if (oLSymbol.iMaxRecords.HasValue)
                {
                    // A maximum record count turns on the max checkbox and copies the count into
                    // the numeric box before the text is updated.
                    PRI_oChkMax.Checked = true;
                    PRI_iVisibleRecords = oLSymbol.iMaxRecords.Value;
                    PRI_oNmMax.Value = PRI_iVisibleRecords;
                    UpdateMaxText();
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        private void HandleSavedSymbol()
        {
            try
            {
                // When the market is not yet in the store, a symbol search is started and
                // PRI_bSymRqSent records whether it was sent; otherwise the chart loads straight
                // away. The saved symbol and exchange are cleared in both cases, so they are
                // handled only once.
                string sToken = AppMain.generateToken(PRI_sSvExchange, PRI_sSvSymbol);
                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                    PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(PRI_sSvSymbol, PRI_sSvExchange, null, true, false);
                else
                {
                    PRI_sToken = sToken;
                    LoadChart(sToken);
                }
                PRI_sSvExchange = null;
                PRI_sSvSymbol = null;
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        private void NmMaxKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Pressing Enter in the max box applies the value.
                if (oArgs.KeyCode == Keys.Return)
                    ToggleMax(false);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }


        private void NmRangeKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Pressing Enter in the range box applies the value.
                if (oArgs.KeyCode == Keys.Return)
                    ChangeRange(false);
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }
    }
}
