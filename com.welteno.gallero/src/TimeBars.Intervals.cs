using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    partial class TimeBars
    {
        private void HandleBracketTarget(com.prideren.omne.om.OMNM oMnm, bool bRR = false)
        {
#if DEBUG
            int iTag = PRI_iTag;
#endif
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<com.prideren.omne.om.OMNM, bool>(this.HandleBracketTarget), new Object[] { (com.prideren.omne.om.OMNM)oMnm, (bool)bRR });
                    return;
                }
                if (!IsHandleCreated)
                {
                    return;
                }
                if (oMnm.OMgetFieldCount(10300) == 0 || oMnm.OMgetFieldCount(54456) == 0 || oMnm.OMgetFieldCount(54457) == 0 || oMnm.OMgetFieldCount(54460) == 0)
                {
                    return;
                }

                string sSymbol = oMnm.OMgetDataString(10300, 0);
                string sEntry = oMnm.OMgetDataString(54456, 0);
                int iEntry = 0;
                if(!Int32.TryParse(oMnm.OMgetDataString(54457, 0), out iEntry))
                {
                    return;
                }

                int iTarget = 0;
                if(!Int32.TryParse(oMnm.OMgetDataString(54460, 0), out iTarget))
                {
                    return;
                }

                int iQty = 0;
                bool bType = false;
                if (iEntry <= iTarget)
                {
                    bType = true;
                }
                else
                {
                    bType = false;
                }

                if(!Int32.TryParse(sEntry,out iQty))
                {
                    return;
                }

                CreateFakeBracket(sSymbol, iQty, iEntry - iTarget, bType, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void HandleBracketTargetRRFinish()
        {
#if DEBUG
            int iTag = PRI_iTag++;
#endif
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(HandleBracketTargetRRFinish));
                    return;
                }
                if (!IsHandleCreated)
                {
                    return;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }

        private void HandleBracketStopRRFinish()
        {
#if DEBUG
            int iTag = PRI_iTag++;
#endif
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(HandleBracketStopRRFinish));
                    return;
                }
                if (!IsHandleCreated)
                {
                    return;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            
        }

        private void GetBrackets()
        {
#if DEBUG
            int iTag = PRI_iTag;
#endif
            try
            {
                OmneRequestInfo o_request;
                OmneRequestParams o_req;
                string sBookType=null;
                if (String.IsNullOrEmpty(PRI_sAccKey))
                {
                    return;
                }
                PRI_oBracketLegs.Clear();
                PRI_oBracketLinks.Clear();
                PRI_oOCOLinks.Clear();
                ClearINTWatches();
                AccountRecord oAcc;
                if(AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAcc))
                {
                    o_request = new OmneRequestInfo();
                    o_request.PUB_sRequestName = "show_brackets";
                    o_req = new OmneRequestParams();
                    o_req.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_fcmid;
                    o_req.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    o_request.PUB_oRequestParams.Add(o_req);
                    o_req = new OmneRequestParams();
                    o_req.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_ibid;
                    o_req.PUB_sValue = sBookType = oAcc.Get(6);
                    o_request.PUB_oRequestParams.Add(o_req);
                    o_req = new OmneRequestParams();
                    o_req.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_WELTENO_ACCOUNT_ID;
                    string sAccId = oAcc.Get(24);
                    o_req.PUB_sValue = sAccId;
                    o_request.PUB_oRequestParams.Add(o_req);
                    AppMain.PUB_oOmneConn.putINTRequest(o_request,this,null, out PRI_oRq1);
                    o_request.PUB_sRequestName = "show_bracket_stops";
                    AppMain.PUB_oOmneConn.putINTRequest(o_request, this,null, out PRI_oRq2);

                    com.prideren.omne.ose.WatchInfo oWatch;
                    AppMain.PUB_oOmneConn.SubscribeToInt(new int[] {Convert.ToInt32(OMNMFIDDEF.FID_fcmid), Convert.ToInt32(OMNMFIDDEF.FID_ibid), Convert.ToInt32(OMNMFIDDEF.FID_WELTENO_ACCOUNT_ID), 54460 },
                                                         new string[] { AppMain.PUB_oLoginDetails.sFCMID, sBookType, sAccId,null },
                                                         PRI_oBrHandler,
                                                         null,
                                                         out oWatch);
                    PRI_oIntWatches.Add(oWatch);

                    AppMain.PUB_oOmneConn.SubscribeToInt(new int[] {Convert.ToInt32(OMNMFIDDEF.FID_fcmid), Convert.ToInt32(OMNMFIDDEF.FID_ibid), Convert.ToInt32(OMNMFIDDEF.FID_WELTENO_ACCOUNT_ID), 54466 },
                                                         new string[] { AppMain.PUB_oLoginDetails.sFCMID, sBookType, sAccId, null },
                                                         PRI_oBrHandler,
                                                         null,
                                                         out oWatch);
                    PRI_oIntWatches.Add(oWatch);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GetTimeZone(string sProductCode, string sExchange)
        {
            try
            {
                if (PRI_bDelayed)
                {
                    string sNonDelayed = DelayedRqHandler.GetNonDelayedExchange(sExchange);
                    if (sNonDelayed != null)
                    {
                        sExchange = sNonDelayed;
                    }
                }
                string sToken = AppMain.generateToken(sExchange, sProductCode);

                TryPopulateTimeZone(sToken);
      
                if (PRI_oSSMInfo.Contains(sToken))
                {
                    if (PRI_bOverrideTimeFilter)
                    {
                        PRI_bOverrideTimeFilter = false;
                        return;
                    }
                    else if(PRI_bDisableResetTime)
                    {
                        return;
                    }

                    if (!PRI_bResetTimeOnce)
                    {
                        SSMInfo osInfo = PRI_oSSMInfo[sToken];
                        PRI_iSecondsFrom = osInfo.iStartSSM;
                        PRI_iSecondsTo = osInfo.iEndSSM;

                        if (!PRI_bFilterTime && PRI_oChartType == ChartType.TimeBars)
                        {
                            PRI_bSvFilterTime = false;
                            PRI_oTmFilter.PRI_oChkFilter.Checked = true;
                            PRI_bFilterTime = true;
                        }

                        InitValidation();
                        ApplyTimeFilter();
                        PRI_bResetTimeOnce = true;
                    }
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GetTimeZone2(string sProductCode, string sExchange, bool bAlt = false)
        {
#if DEBUG
            int iTag = PRI_iTag++;
#endif
            try
            {
                if(PRI_oTzHandler==null)
                {
                    PRI_oTzHandler = new TimeZoneRqHandler(PRI_oTSwitch);
                }
                if (PRI_bSvTimeZone)
                {
                    PRI_bSvTimeZone = false;
                    return;
                }
                OmneRequestInfo oRequest = new OmneRequestInfo();
                oRequest.PUB_sRequestName = TimeBars.GET_TIME_ZONE;
                OmneRequestParams oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_product_code;
                oReq.PUB_sValue = sProductCode;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_exchange_name;
                oReq.PUB_sValue = sExchange;
                oRequest.PUB_oRequestParams.Add(oReq);
                AppMain.PUB_oOmneConn.putBRDRequest(oRequest,(com.prideren.omne.ose.RqCb)PRI_oTzHandler,null,out com.prideren.omne.om.OMRequest oOMReq);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GetSubTimeBars(string sSymbol, string sExchange, int iInterval)
        {
            try
            {
                UpdateLabel();
                OmneRequestInfo oRequest = new OmneRequestInfo();
                if(!PRI_bSecond)
                {
                    oRequest.PUB_sRequestName = SUB_AGG_TIME_BARS;
                }
                else
                {
                    oRequest.PUB_sRequestName = SUB_AGG_SEC_BARS;
                }
                OmneRequestParams oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_symbol_name;
                oReq.PUB_sValue = sSymbol;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_exchange_name;
                oReq.PUB_sValue = sExchange;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_WELTENO_BAR_TYPE_PERIOD;
                oReq.PUB_sValue = PRI_bSecond ? iInterval.ToString() : (iInterval*60).ToString();
                oRequest.PUB_oRequestParams.Add(oReq);
                AppMain.PUB_oOmneConn.putHISRequest(oRequest, this, null, out PRI_oRequestSub);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GetSubRangeBars(string sSymbol, string sExchange, BarType oBarType)
        {

            try
            {
                USubBars();
                OmneRequestInfo oRequest = new OmneRequestInfo();
                oRequest.PUB_sRequestName = oBarType.sR_Publish;
                OmneRequestParams oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_symbol_name;
                oReq.PUB_sValue = sSymbol;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_exchange_name;
                oReq.PUB_sValue = sExchange;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = oBarType.iMnm;
                oReq.PUB_sValue = oBarType.oValue.ToString();
                oRequest.PUB_oRequestParams.Add(oReq);
                int iRet;
                iRet = AppMain.PUB_oOmneConn.putHISRequest(oRequest, this, null, out PRI_oRequestSub);
                if (iRet == 1)
                {
                    oRequest.PUB_sRequestName = oBarType.sR_UnPublish;
                    PRI_oLastRequest = oRequest;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GetSubCRangeBars(string sSymbol, string sExchange, BarType oBarType, int iStartSSM, int iEndSSM)
        {
            try
            {
                USubBars();
                OmneRequestInfo oRequest = new OmneRequestInfo();
                oRequest.PUB_sRequestName = oBarType.sR_Custom_Publish;
                OmneRequestParams oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_symbol_name;
                oReq.PUB_sValue = sSymbol;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_exchange_name;
                oReq.PUB_sValue = sExchange;
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = oBarType.iMnm;
                oReq.PUB_sValue = oBarType.oValue.ToString();
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_START_SSM;
                oReq.PUB_sValue = GetSSMInGMT(iStartSSM).ToString();
                oRequest.PUB_oRequestParams.Add(oReq);
                oReq = new OmneRequestParams();
                oReq.PUB_iMnmIdKey = (int)OMNMFIDDEF.FID_END_SSM;
                oReq.PUB_sValue = GetSSMInGMT(iEndSSM).ToString();
                oRequest.PUB_oRequestParams.Add(oReq);
                int iRet;
                iRet = AppMain.PUB_oOmneConn.putHISRequest(oRequest, this, null, out PRI_oRequestSub);
                if (iRet == 1)
                {
                    oRequest.PUB_sRequestName = oBarType.sR_Custom_UnPublish;
                    PRI_oLastRequest = oRequest;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void USubBars()
        {
            try
            {
                if(PRI_oLastRequest!=null)
                {
                    AppMain.PUB_oOmneConn.putHISRequest(PRI_oLastRequest, SilentRRStubHis.PRI_oRqcb, null, out com.prideren.omne.om.OMRequest oReq);
                    PRI_oLastRequest = null;
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblShowIntervalEnterPressed()
        {
            ToggleInterval(!PRI_bShowInterval);
        }

        private void LblIntervalMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleInterval(!PRI_bShowInterval);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        
        private void LblMaxMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleMax(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblRangeMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeRange(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblTickMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeTick(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblVolumeMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeVolume(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblMinuteMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeMinute(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblHourMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeHour(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblSecondMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeSecond(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblWeekMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ChangeWeek(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblShowTimeEnterPressed()
        {

        }

        private void LblTimeMouseUp(object oSender, MouseEventArgs oArgs)
        {

        }

        private void LblShowMaxEnterPressed()
        {
            ToggleMax(true);
        }

        private void LblRangeEnterPressed()
        {
            ChangeRange(true);
        }

        private void LblTickEnterPressed()
        {
            ChangeTick(true);
        }

        private void LblVolumeEnterPressed()
        {
            ChangeVolume(true);
        }

        private void LblMinuteEnterPressed()
        {
            ChangeMinute(true);
        }

        private void LblHourEnterPressed()
        {
            ChangeHour(true);
        }

        private void LblSecondEnterPressed()
        {
            ChangeSecond(true);
        }

        private void LblWeekEnterPressed()
        {
            ChangeWeek(true);
        }



        private void ChangePeriod(int iPeriod, int iLookBack,bool bSecond, bool bLookBack=false, bool bForce=false)
        {
#if DEBUG
            int iTag = PRI_iTag++;
#endif
            try
            {
                if (!bForce)
                {
                    if (PRI_iInterval == iPeriod && PRI_iLookBack == iLookBack && PRI_bSecond==bSecond)
                    {
                        return;
                    }
                }
                if (PRI_oCustomLB != null)
                {
                    PRI_oCustomLB.SetLastTimes(iPeriod, bSecond, (int)PRI_oChartType, (int)PRI_oChartType2);
                }
                if (PRI_sToken == null)
                {
                    // Save the values and update GUI
                    PRI_iInterval = iPeriod;
                    PRI_iLookBack = iLookBack;
                    PRI_bSecond = bSecond;
                    Daily = IsDaily();
                    SetMenuText();
                    return;
                }
                ResetScreenOnIntervalChange();
                int iIndLookBack = PRI_iLookBack;
                PRI_iInterval = iPeriod;
                PRI_iLookBack = iLookBack;
                PRI_bSecond = bSecond;
                if (PRI_oChartType == ChartType.TimeBars)
                {
                    Daily = IsDaily();
                }
                else
                {
                    Daily = false;
                }

                if(PRI_oIndBySymbol.Count>0)
                {
                    if (iIndLookBack != PRI_iLookBack)
                    {
                        GetIndicator(PRI_iInterval, PRI_iLookBack, false);
                    }
                }
                
                GetTimeZone();
                switch (PRI_oChartType)
                {
                    case ChartType.TimeBars:
                        {
                            SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                            GetTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval, PRI_iLookBack);
                            break;
                        }
                    default:
                        {
                            if (bLookBack)
                            {
                                SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                                GetNonTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iLookBack);
                            }
                            break;
                        }
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private bool IsDaily()
        {
            try
            {
                if (PRI_bSecond)
                {
                    return false;
                }
                switch (PRI_oChartType)
                {
                    case ChartType.TimeBars:
                        {
                            switch (PRI_oChartType2)
                            {
                                case ChartType2.DailyBars:
                                case ChartType2.WeeklyBars:

                                    {
                                        return true;
                                    }
                                default:
                                    {
                                        return false;
                                    }
                            }
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            return false;
        }
        
        private void SetMenuText()
        {
#if DEBUG
            int iTag = PRI_iTag++;
#endif
            try
            {
                for (int iCnt = 0; iCnt < PRI_oMnuLookBack.DropDownItems.Count; iCnt++)
                {
                    ToolStripItem oMnu = PRI_oMnuLookBack.DropDownItems[iCnt];
                    if (oMnu.Tag != null && (int)oMnu.Tag == PRI_iLookBack)
                    {
                        AssignText(PRI_oMnuLookBack, oMnu);
                        if(PRI_iLookBack == -1)
                        {
                            PRI_bCustomLB = true;
                            PRI_oPriceInfo.SetCustomLB(PRI_bCustomLB);
                        }
                        else
                        {
                            PRI_bCustomLB = false;
                            PRI_oPriceInfo.SetCustomLB(PRI_bCustomLB);
                        }
                        break;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetUpTimeFilter()
        {
            try
            {
                if (PRI_bDisableResetTime)
                {
                    return;
                }
                SetUpTimeFilter2();
                InitValidation();
                PRI_oTmFilter.UpdateText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetUpTimeFilter2()
        {
            try
            {
                TimeSpan oStart = new TimeSpan(9, 30, 0);
                PRI_iSecondsFrom = GetSecondsFromMidnight((int)oStart.TotalSeconds);
                PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value = DateTime.Today.Add(TimeSpan.FromSeconds(PRI_iSecondsFrom));
                TimeSpan oEnd = new TimeSpan(16, 0, 0);
                PRI_iSecondsTo = GetSecondsFromMidnight((int)oEnd.TotalSeconds);
                PRI_oTmFilter.PRI_oDtpTo.Dtp.Value = DateTime.Today.Add(TimeSpan.FromSeconds(PRI_iSecondsTo));
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetUpWatcher()
        {
            try
            {
                PRI_oWatcher = new GenWatcher(PRI_oTSwitch, true);
                PRI_oIndWatcher = new IndWatcher(PRI_oTSwitch, false);
                PRI_oHisWatcher = new HisWatcher(PRI_oTSwitch);
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ApplyTimeFilter()
        {
            try
            {
                TimeSpan oStart = TimeSpan.FromSeconds(PRI_iSecondsFrom);
                if (PRI_iSecondsFrom<= PRI_iSecondsTo)
                {
                    PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value = DateTime.Today.Add(oStart);
                }
                else
                {
                    // Custom only
                    DateTime oDt = DateTime.Today.AddDays(-1);
                    PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value = oDt.Add(oStart);
                }

                TimeSpan oEnd = TimeSpan.FromSeconds(PRI_iSecondsTo);
                PRI_oTmFilter.PRI_oDtpTo.Dtp.Value = DateTime.Today.Add(oEnd);
                PRI_oTmFilter.UpdateText();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ToggleInterval(bool bShowInterval)
        {
            try
            {
                PRI_bShowInterval = bShowInterval;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateMinuteLabel()
        {
            try
            {
                if (PRI_iMinute > 1)
                {
                    PRI_oLblMinute.Text = PRI_iMinute.ToString() + " " + Localized.GetValue("Minutes");
                }
                else
                {
                    PRI_oLblMinute.Text = PRI_iMinute.ToString() + " " + Localized.GetValue("Minute");
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateHourLabel()
        {
            try
            {
                if (PRI_iHour > 1)
                {
                    PRI_oLblHour.Text = PRI_iHour.ToString() + " " + Localized.GetValue("Hours");
                }
                else
                {
                    PRI_oLblHour.Text = PRI_iHour.ToString() + " " + Localized.GetValue("Hour");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateSecondLabel()
        {
            try
            {
                if (PRI_iSecond > 1)
                {
                    PRI_oLblSecond.Text = PRI_iSecond.ToString() + " " + Localized.GetValue("Seconds");
                }
                else
                {
                    PRI_oLblSecond.Text = PRI_iSecond.ToString() + " " + Localized.GetValue("Second");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateWeekLabel()
        {
            try
            {
                if (PRI_iWeek > 1)
                {
                    PRI_oLblWeek.Text = PRI_iWeek.ToString() + " " + Localized.GetValue("Weeks");
                }
                else
                {
                    PRI_oLblWeek.Text = PRI_iWeek.ToString() + " " + Localized.GetValue("Week");
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateRangeTickLabel()
        {
            try
            {
                if(PRI_iRangeTicks > 1)
                {
                    PRI_oLblRange.Text = PRI_iRangeTicks.ToString() + " "+Localized.GetValue("Ticks");
                }
                else
                {
                    PRI_oLblRange.Text = PRI_iRangeTicks.ToString() + " " + Localized.GetValue("Tick");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateTickLabel()
        {
            try
            {
                if (PRI_iTicks > 1)
                {
                    PRI_oLblTicks.Text = PRI_iTicks.ToString() + " " + Localized.GetValue("Trades");
                }
                else
                {
                    PRI_oLblTicks.Text = PRI_iTicks.ToString() + " " + Localized.GetValue("Trade");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateVolumeLabel()
        {
            try
            {
                if (PRI_sSymbolType == "Equity")
                {
                    if (PRI_iVolume > 1)
                    {
                        PRI_oLblVolume.Text = PRI_iVolume.ToString() + " " + Localized.GetValue("Shares");
                    }
                    else
                    {
                        PRI_oLblVolume.Text = PRI_iVolume.ToString() + " " + Localized.GetValue("Share");
                    }
                }
                else
                {
                    if (PRI_iVolume > 1)
                    {
                        PRI_oLblVolume.Text = PRI_iVolume.ToString() + " " + Localized.GetValue("Contracts");
                    }
                    else
                    {
                        PRI_oLblVolume.Text = PRI_iVolume.ToString() + " " + Localized.GetValue("Contract");
                    }
                }
                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChangeMinute(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblMinute.Visible = true;
                    PRI_oNmMinute.Visible = false;
                    if (PRI_iMinute == (int)PRI_oNmMinute.Value)
                    {
                        return;
                    }
                    PRI_iMinute = (int)PRI_oNmMinute.Value;
                    UpdateMinuteLabel();
                    if (PRI_sToken == null)
                    {
                        return;
                    }
                    ChangePeriod(PRI_iMinute, GetDefaultLookBack(1), PRI_bSecond, false,false);
                }
                else
                {
                    PRI_oNmMinute.Visible = true;
                    PRI_oLblMinute.Visible = false;
                    PRI_oNmMinute.Select();
                    PRI_oNmMinute.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChangeHour(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblHour.Visible = true;
                    PRI_oNmHour.Visible = false;
                    if (PRI_iHour == (int)PRI_oNmHour.Value)
                    {
                        return;
                    }
                    PRI_iHour = (int)PRI_oNmHour.Value;
                    UpdateHourLabel();
                    if (PRI_sToken == null)
                    {
                        return;
                    }
                    ChangePeriod(PRI_iHour*60, GetDefaultLookBack(1), PRI_bSecond, false, false);
                }
                else
                {
                    PRI_oNmHour.Visible = true;
                    PRI_oLblHour.Visible = false;
                    PRI_oNmHour.Select();
                    PRI_oNmHour.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChangeSecond(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblSecond.Visible = true;
                    PRI_oNmSecond.Visible = false;
                    if (PRI_iSecond == (int)PRI_oNmSecond.Value)
                    {
                        return;
                    }
                    PRI_iSecond = (int)PRI_oNmSecond.Value;
                    UpdateSecondLabel();
                    int iLookBack;
                    if(!PRI_bCustomLB)
                    {
                        iLookBack = GetDefaultLookBack(PRI_iSecond);
                    }
                    else
                    {
                        iLookBack = PRI_iLookBack;
                    }
                    ChangePeriod(PRI_iSecond, iLookBack, true, false, false);
                }
                else
                {
                    PRI_oNmSecond.Visible = true;
                    PRI_oLblSecond.Visible = false;
                    PRI_oNmSecond.Select();
                    PRI_oNmSecond.Focus();
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChangeWeek(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblWeek.Visible = true;
                    PRI_oNmWeek.Visible = false;
                    if (PRI_iWeek == (int)PRI_oNmWeek.Value)
                    {
                        return;
                    }
                    PRI_iWeek = (int)PRI_oNmWeek.Value;
                    UpdateWeekLabel();
                    if (PRI_sToken == null)
                    {
                        return;
                    }
                    ChangePeriod(PRI_iWeek, GetDefaultLookBack(PRI_iWeek), false, false, false);
                }
                else
                {
                    PRI_oNmWeek.Visible = true;
                    PRI_oLblWeek.Visible = false;
                    PRI_oNmWeek.Select();
                    PRI_oNmWeek.Focus();
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ChangeRange(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblRange.Visible = true;
                    PRI_oNmRange.Visible = false;
                    if (PRI_iRangeTicks == (int)PRI_oNmRange.Value)
                    {
                        return;
                    }
                    PRI_iRangeTicks = (int)PRI_oNmRange.Value;
                    UpdateRangeTickLabel();
                    if (PRI_sToken == null)
                    {
                        if (!PRI_bCustomLB)
                        {
                            PRI_iLookBack = GetDefaultLookBack(PRI_iRangeTicks);
                        }
                        Daily = false;
                        SetMenuText();
                        return;
                    }
                    CalculateRange();
                    ResetScreenOnIntervalChange();
                    GetTimeZone();
                    SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                    if (!PRI_bCustomLB)
                    {
                        PRI_iLookBack = GetDefaultLookBack(PRI_iRangeTicks);
                    }
                    Daily = false;
                    GetNonTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iLookBack);
                }
                else
                {
                    PRI_oNmRange.Visible = true;
                    PRI_oLblRange.Visible = false;
                    PRI_oNmRange.Select();
                    PRI_oNmRange.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        
        private void ChangeTick(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblTicks.Visible = true;
                    PRI_oNmTicks.Visible = false;
                    if (PRI_iTicks == (int)PRI_oNmTicks.Value)
                    {
                        return;
                    }
                    PRI_iTicks = (int)PRI_oNmTicks.Value;
                    UpdateTickLabel();
                    if (PRI_sToken == null)
                    {
                        if (!PRI_bCustomLB)
                        {
                            PRI_iLookBack = GetDefaultLookBack(PRI_iTicks);
                        }
                        Daily = false;
                        SetMenuText();
                        return;
                    }
                    ResetScreenOnIntervalChange();
                    GetTimeZone();
                    SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                    if (!PRI_bCustomLB)
                    {
                        PRI_iLookBack = GetDefaultLookBack(PRI_iTicks);
                    }
                    Daily = false;
                    GetNonTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iLookBack);
                }
                else
                {
                    PRI_oNmTicks.Visible = true;
                    PRI_oLblTicks.Visible = false;
                    PRI_oNmTicks.Select();
                    PRI_oNmTicks.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
