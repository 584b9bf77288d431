/*
 * Routes server responses for this board's requests and builds the strategy-leg check from them.
 * notify sorts each response by the code doInitialCheck returns and by request type. Codes 0 and
 * -1 end a request, removing it from the broadcast list and PRI_oRqs, while other codes carry
 * data. For MRV_STRATEGY_KOI, data responses add entries to PRI_oLegRatios through
 * HandleLegRatios_Error. The -1 response then has HandleLegRatiosFinish_Error compare those
 * entries with PRI_oLegs and either update the legs, report the error or adopt the symbol.
 */
using System;
using System.Collections.Generic;
using com.prideren.omne.om;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Data.ObjectModel;
using Xceed.Utils.Collections;
using System.Windows.Forms;
using Xceed.Utils.Data;

namespace com.welteno.gallero
{
    partial class Strategies
    {
        #region RqCb Members

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sRMsg;
                // Read once from the request's own message so every branch below can dispatch on
                // it.
                string sRqType = oOMReq.OMgetRqNM().OMgetDataString(0, 0);
                // sRMsg is shown only on the code-0 path, for request types without their own
                // handler.
                int iRetValue = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sRMsg);
                if (iRetValue == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    PRI_oRqs.Remove(oOMReq);
                    // With field 10100 present the creation goes to OnCreateStrategy, otherwise to
                    // CreateFailed.
                    if (sRqType == CREATE_SYMBOL)
                    {
                        if (oMnm.OMgetFieldCount(10100) > 0)
                            OnCreateStrategy(oMnm);
                        else
                            CreateFailed(oMnm);
                    }
                    else if(sRqType == ClientRequests.MRV_STRATEGY_KOI)
                    {
                        // The context passed with the request becomes the error text shown to the
                        // user; a non-string context becomes null.
                        HandleSymbolCreationError(oOMReq.OMgetRqNM().OMgetDataString(10100, 0), oContext as string);
                    }
                    else if (!AppMain.PUB_oOmneConn.DenyData)
                        AppMain.pMessage(sRMsg, MessageBoxIcon.Error);
                }
                else if (iRetValue == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    PRI_oRqs.Remove(oOMReq);
                    if (sRqType == MRV_UNDERLYING_KOI)
                    {
                        PopulateData();
                    }
                    else if (sRqType == ClientRequests.MRV_STRATEGY_KOI)
                    {
                        // The symbol comes from field 10100 of the original request, not from the
                        // response.
                        HandleLegRatiosFinish_Error(oOMReq.OMgetRqNM().OMgetDataString(10100, 0), oContext as string);
                    }
                    else if (sRqType == CREATE_SYMBOL)
                    {
                        OnCreateStrategy(oMnm);
                    }
                }
                else
                {
                    #region QUOTE SUBSCRIBE PUBLISH RESPONSE
                    // Codes other than 0 and -1 leave the request registered, so more responses
                    // can follow for it.
                    if (sRqType == MRV_UNDERLYING)
                    {
                        HandleDataKeys(oMnm);
                    }
                    else if (sRqType == MRV_UNDERLYING_KOI)
                    {
                        HandleData(oMnm);
                    }
                    else if (sRqType == ClientRequests.MRV_STRATEGY_KOI)
                    {
                        HandleLegRatios_Error(oMnm);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Only the first PRI_oLegRatios entry that is not a known leg with an unchanged ratio
        /// decides the outcome, because both branches inside the loop return. A known leg whose
        /// ratio differs prompts to take the response ratios, and an unknown leg shows the generic
        /// error. If the list is empty or every ratio matches, the symbol is simply adopted.
        /// Example: board ratio 1 and response ratio -1 for the same leg gives the prompt.
        /// </summary>
        private void HandleLegRatiosFinish_Error(string sSymbol, string sError)
        {
            try
            {
                if (InvokeRequired)
                {
                    // Re-queued on the UI thread without waiting, since it opens message boxes and
                    // changes controls.
                    BeginInvoke(new Action<string, string>(HandleLegRatiosFinish_Error), sSymbol, sError);
                    return;
                }

                CellData oCellData;
                foreach (LegRatio oData in PRI_oLegRatios)
                {
                    if (PRI_oLegs.TryGetValue(oData.sLegToken, out oCellData))
                    {
                        if (oCellData.iRatio == oData.iRatio)
                            continue;
                        // User created strategy already exists in reverse orientation
                        if (AppMain.pMessage("A spread already exists with opposite sides.\n\nPress OK to update", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            UpdateLegs_Error(sSymbol);
                        }
                        return;
                    }

                    // No validation error. May be other server side exception. So show the generic error

                    HandleSymbolCreationError(sSymbol, sError);
                    return;
                }

                // Same label updates and check as at the end of UpdateLegs_Error.
                PRI_oTRow.Text = sSymbol;
                PRI_oLblSynthetic.Text = sSymbol;
                PRI_oLblStrategySymbol.Text = sSymbol;
                DecideAlreadyExists(PRI_oLblStrategySymbol.Text, PRI_sOptExchange, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Overwrites each known leg's ratio with the response value, both in CellData and in the
        /// Ratio cell; entries absent from PRI_oLegs are skipped.
        /// </summary>
        private void UpdateLegs_Error(string sSymbol)
        {
            try
            {
                CellData oCellData;
                foreach (LegRatio oData in PRI_oLegRatios)
                {
                    if (PRI_oLegs.TryGetValue(oData.sLegToken, out oCellData))
                    {
                        oCellData.iRatio = oData.iRatio;
                        oCellData.oRow.Cells["Ratio"].Value = oData.iRatio.ToString();
                        // Row text color follows the sign: -2 uses SellColor, 3 uses BuyColor, 0
                        // uses InactiveAreaColor.
                        if (oCellData.iRatio < 0)
                            oCellData.oRow.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                        else if (oCellData.iRatio > 0)
                            oCellData.oRow.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        else
                            oCellData.oRow.ForeColor = AppMain.PUB_oGlobalOptions.InactiveAreaColor;

                        UpdateStrikeHighlight(oData.sLegToken, oCellData);
                    }
                }

                PRI_oTRow.Text = sSymbol;
                PRI_oLblSynthetic.Text = sSymbol;
                PRI_oLblStrategySymbol.Text = sSymbol;
                DecideAlreadyExists(PRI_oLblStrategySymbol.Text, PRI_sOptExchange, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Adds one LegRatio for each data response that carries both fields 54461 and 54156; other
        /// responses are ignored.
        /// </summary>
        private void HandleLegRatios_Error(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    // Invoke waits until the entry is added, so a finish notification delivered
                    // afterwards on the same thread finds it in PRI_oLegRatios.
                    Invoke(new Action<OMNM>(HandleLegRatios_Error), oMnm);
                    return;
                }
                if (oMnm.OMgetFieldCount(54461) > 0
                    && oMnm.OMgetFieldCount(54156) > 0)
                {

                    LegRatio oData = new LegRatio();
                    // Key for the later PRI_oLegs lookups, built from fields 10101 and 54461.
                    oData.sLegToken = AppMain.generateToken(oMnm.OMgetDataString(10101, 0), oMnm.OMgetDataString(54461, 0));

                    // An unparsable ratio leaves iRatio at 0.
                    int.TryParse(oMnm.OMgetDataString(54156, 0), out oData.iRatio);
                    PRI_oLegRatios.Add(oData);
                }
                
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows sError with OK/Cancel; OK opens a new StrategyBoard on the token built from
        /// PRI_sOptExchange and the symbol, passed as both arguments.
        /// </summary>
        private void HandleSymbolCreationError(string sSymbol, string sError)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string, string>(HandleSymbolCreationError), sSymbol, sError);
                    return;
                }
                if (MessageOKCancel.Show(sError) == DialogResult.OK)
                {
                    string sToken = AppMain.generateToken(PRI_sOptExchange, sSymbol);
                    StrategyBoard oNewBd = new StrategyBoard(Attached);
                    oNewBd.OpenAStrategy(sToken, sToken);
                    oNewBd.Show();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
    }
}
