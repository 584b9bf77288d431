/*
 * Handles the chart form's menu and dialog events: choosing a bar period, choosing a look-back,
 * picking a custom date range, changing style and sizing the horizontal scrollbar. Look-back
 * choices are stored per chart kind and bar size by SetDefaultLookBack, then passed with the
 * interval to ChangePeriod. The custom look-back dialog is created once and hidden rather than
 * closed. It reports a range through an event that converts the dates to ssboe values before the
 * chart reloads. Each handler logs exceptions instead of letting them escape.
 */
using AxSTOCKCHARTXLib;
using com.prideren.omne;
using com.prideren.omne.ose;
using STOCKCHARTXLib;
using System;
using System.Windows.Forms;
namespace com.welteno.gallero {
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb {
        /// <summary>
        /// Stores the look-back in a field chosen by chart type, sub-type and bar size. For
        /// example, a tick chart with PRI_iTicks 5 writes PRI_iLBTick1, and with 20 writes
        /// PRI_iLBTick. Second bars split at interval 10, range bars at 1 tick and volume bars at
        /// 10. Unmatched types store nothing.
        /// </summary>
        void SetDefaultLookBack(int iLookBack){try{switch(PRI_oChartType){case ChartType.TimeBar: switch(PRI_oChartType2){case ChartType2.SecondBars:if(PRI_iInterval<=10){PRI_iLBSecond=iLookBack;}else {PRI_iLBSecond11=iLookBack;}break; case ChartType2.MinuteBars:PRI_iLBMinute=iLookBack;break; case ChartType2.HourlyBars:PRI_iLBHour=iLookBack;break; case ChartType2.DailyBars:PRI_iLBDaily=iLookBack;break; case ChartType2.WeeklyBars:PRI_iLBWeekly=iLookBack;break;}break; case ChartType.TickBar:if(PRI_iTicks<=10){PRI_iLBTick1=iLookBack;}else {PRI_iLBTick=iLookBack;}break; case ChartType.RangeBar:if(PRI_iRangeTicks<=1){PRI_iLBRange1=iLookBack;}else {PRI_iLBRange=iLookBack;}break; case ChartType.VolumeBar:if(PRI_iVolume<=10){PRI_iLBVolume1=iLookBack;}else {PRI_iLBVolume=iLookBack;}break;}}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// The item's Tag holds the interval, and GetDefaultLookBack supplies the look-back stored
        /// for it, so each interval gets back its own remembered value.
        /// </summary>
        void oPeriod_Click(object oSender,EventArgs oArgs){try{int iInterval;ToolStripMenuItem opItem=oSender as ToolStripMenuItem;iInterval=(int)opItem.Tag;ChangePeriod(iInterval,GetDefaultLookBack(iInterval),PRI_bSecond,false,false);}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// Tag -1 opens the custom dialog and returns without reloading. Any other value clears the
        /// custom flag, closes a visible dialog, stores the value and reloads at the current
        /// interval.
        /// </summary>
        void oLookBack_Click(object oSender,EventArgs oArgs){try{int iLookBack;ToolStripMenuItem opItem=oSender as ToolStripMenuItem;if(opItem.Tag == null) {return;}iLookBack=(int)opItem.Tag;if(iLookBack != -1){PRI_bCustomLB=false;PRI_oPriceInfo.SetCustomLB(PRI_bCustomLB);}if(iLookBack == -1){ShowCustomLookback();return;}if(PRI_oCustomLB != null && PRI_oCustomLB.Visible){PRI_oCustomLB.Close();}SetDefaultLookBack(iLookBack);ChangePeriod(PRI_iInterval,iLookBack,PRI_bSecond,true,false);}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// The dialog is prefilled with the last range only when both ssboe bounds are positive.
        /// Apply is enabled only when PRI_iLookBack is not -1.
        /// </summary>
        void ShowCustomLookback(){try{if(PRI_oCustomLB == null){PRI_oCustomLB=new CustomLookback();PRI_oCustomLB.FormClosing+=new FormClosingEventHandler(CustomLB_FormClosing);PRI_oCustomLB.OnLookBackApply+=new Action<DateTime,DateTime>(PRI_oCustomLB_OnLookBackApply);}else {PRI_oCustomLB.CenterForm();}if(PRI_iSsboeFrom>0 && PRI_iSsboeTo>0){PRI_oCustomLB.SetLastTimes(PRI_iInterval,PRI_bSecond,(int)PRI_oChartType,(int)PRI_oChartType2,AppMain.GetPureDateTimeFromBOE(PRI_iSsboeFrom.ToString()),AppMain.GetPureDateTimeFromBOE(PRI_iSsboeTo.ToString()));}if(PRI_iLookBack != -1){PRI_oCustomLB.EnDisApply(true);}else {PRI_oCustomLB.EnDisApply(false);}PRI_oCustomLB.Show();PRI_oCustomLB.BringToFront();}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// If either date converts to -1, the range is dropped and nothing reloads. Otherwise -1 is
        /// stored as the look-back marker and the chart reloads as a custom range.
        /// </summary>
        void PRI_oCustomLB_OnLookBackApply(DateTime oFrom,DateTime oTo){try{int iSsboeFrom=GetSsboe(oFrom);int iSsboeTo=GetSsboe(oTo);if(iSsboeFrom != -1 && iSsboeTo != -1){PRI_iSsboeFrom=iSsboeFrom;PRI_iSsboeTo=iSsboeTo;PRI_bCustomLB=true;}else {return;}SetDefaultLookBack(-1);ChangePeriod(PRI_iInterval,-1,PRI_bSecond,true,true);}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// Cancelling the close keeps the instance alive so ShowCustomLookback can show it again.
        /// </summary>
        void CustomLB_FormClosing(object oSender,FormClosingEventArgs oArgs){try{oArgs.Cancel=true;PRI_oCustomLB.Hide();}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// Only detaches the two handlers; the dialog instance is kept in PRI_oCustomLB.
        /// </summary>
        void ResetCustomLB(){try{if(PRI_oCustomLB == null){return;}PRI_oCustomLB.FormClosing-=new FormClosingEventHandler(CustomLB_FormClosing);PRI_oCustomLB.OnLookBackApply-=new Action<DateTime,DateTime>(PRI_oCustomLB_OnLookBackApply);}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        void oStyle_Click(object oSender,EventArgs oArgs){try{ToolStripMenuItem opItem=oSender as ToolStripMenuItem;ChangeStyle(opItem);UpdateTrendLines();}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        void ApplyScroll_Org(int iVisibleRecords){try{if(PRI_oChart.RecordCount<=0 || PRI_oChart.VisibleRecordCount<=0){PRI_oHzScroll.Visible=false;return;}if(PRI_oChart.RecordCount<=iVisibleRecords){PRI_oHzScroll.Visible=false;return;}PRI_oHzScroll.Visible=true;int iFirstVisible;int iLastVisible;int iVisible;int iRecordCount=PRI_oChart.RecordCount;iFirstVisible=PRI_oChart.FirstVisibleRecord;iLastVisible=PRI_oChart.LastVisibleRecord;iVisible=iLastVisible-iFirstVisible;int iMaximum=iRecordCount-iVisible;if(iMaximum<iVisible){iMaximum=iVisible;}PRI_oHzScroll.Minimum=0;PRI_oHzScroll.SmallChange=iMaximum>10?10:1;PRI_oHzScroll.LargeChange=iMaximum>50?50:PRI_oHzScroll.SmallChange;PRI_oHzScroll.Maximum=iMaximum+1+PRI_oHzScroll.LargeChange;PRI_oHzScroll.Value=PRI_oChart.FirstVisibleRecord;}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// Example: with RecordCount 200, VisibleRecordCount 80 and PRI_iVisibleRecords 100,
        /// SmallChange is 10 and LargeChange is 50. Maximum becomes 100-1+50=149, and since a
        /// ScrollBar's user-reachable value is Maximum-LargeChange+1, the thumb stops at 100. Value
        /// is assigned only inside [Minimum, Maximum] to avoid a range exception.
        /// </summary>
        void ApplyScroll(){try{if(PRI_oChart.RecordCount<=0 || PRI_oChart.VisibleRecordCount<=0){PRI_oHzScroll.Visible=false;return;}if(PRI_oChart.RecordCount<=PRI_iVisibleRecords){PRI_oHzScroll.Visible=false;return;}PRI_oHzScroll.Visible=true;int iInvisibleMax=PRI_oChart.RecordCount-PRI_oChart.VisibleRecordCount;int iMinVisibleRecords=PRI_oChart.RecordCount-PRI_iVisibleRecords;PRI_oHzScroll.SmallChange=iInvisibleMax>10?10:1;PRI_oHzScroll.LargeChange=iInvisibleMax>50?50:PRI_oHzScroll.SmallChange;PRI_oHzScroll.Minimum=1;PRI_oHzScroll.Maximum=iMinVisibleRecords-1+PRI_oHzScroll.LargeChange;int iFirstVisibleRecord=PRI_oChart.FirstVisibleRecord;if(iFirstVisibleRecord>=PRI_oHzScroll.Minimum && iFirstVisibleRecord<=PRI_oHzScroll.Maximum){PRI_oHzScroll.Value=iFirstVisibleRecord;}}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
        /// <summary>
        /// base.Dispose also runs in the catch, so a failure while disposing components still
        /// disposes the form.
        /// </summary>
        protected override void Dispose(bool bDisposing){try{if(bDisposing && components != null){components.Dispose();}base.Dispose(bDisposing);}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);base.Dispose(bDisposing);}}
        /// <summary>
        /// Checks each sub-item whose Tag equals the style and unchecks all others, including items
        /// with no Tag.
        /// </summary>
        public static void SetLineStyleMenuItem(ToolStripMenuItem opItem,LineStyle oStyle){try{foreach(ToolStripMenuItem opItemTemp in opItem.DropDownItems){if(opItemTemp.Tag != null && (LineStyle)opItemTemp.Tag == oStyle){opItemTemp.Checked=true;}else {opItemTemp.Checked=false;}}}catch(Exception oExc){AppMain.PUB_oCommonFuns.addToLog(oExc);}}
    }}
