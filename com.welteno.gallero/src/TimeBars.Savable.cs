/*
 * Exports a time-bar chart window's state and data for the wider application. It snapshots every
 * chart, trading and display setting into an SvTimeBarData keyed by SvTimeBarDataPos for saving.
 * It turns chart series and bar data into 2-D arrays for spreadsheet streaming and into CSV text.
 * It builds unique series names, applies incoming trade prices, switches the loaded token, and
 * parses semicolon-separated request text into at most two OMNM requests sent through
 * AppMain.PUB_oOmneConn. Most methods catch their own exceptions, log them through
 * AppMain.PUB_oCommonFuns, and return null, false or nothing instead of throwing.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid.Editors;
using Xceed.Grid;
using Xceed.Grid.Serialization;
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using MS_Office = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using Xceed.Grid.Printing;
using Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero {public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb {
#region Source
/// <summary>
/// The clicked menu item's Tag carries the source key. The method returns quietly when the Tag is
/// not a string, the key is unknown, or the source is already validated; otherwise it asks
/// SourceHandler to validate it and passes this window's TopMost state. A sender that is not a
/// ToolStripDropDownItem throws on the null cast, and the exception is logged.
/// </summary>
private void OnSourceClick(
object oSender,
EventArgs oArgs)
{
try {ToolStripDropDownItem mnu = oSender as ToolStripDropDownItem;
if (!(mnu.Tag is string sKey)) return;
if (!SourceHandler.PUB_oSources.ContainsKey(sKey)) return;
SourceData sd = SourceHandler.PUB_oSources[sKey];
if (sd.IsValidated) return;
SourceHandler.ValidateSource(sKey, TopMost);
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex);}                                
}
#endregion


# region ISavable Implementation

/// <summary>
/// Writes each setting into its fixed SvTimeBarDataPos slot. Any exception, including a failed cast
/// on one setting, is logged and the whole snapshot comes back as null.
/// </summary>
public SvData GetExtendedData()
{
try {var svData = new SvTimeBarData();
svData[SvTimeBarDataPos.InstanceCount] = PUB_iInstanceCount;

// Exchange and symbol are saved only when a token is set and no special load is active; they come
// from fields 0 and 1 of the token's market record.
if (null != PRI_sToken && !PRI_bSpecialLoaded) {
MarketRecord mr;
if (AppMain.PUB_oMarketStore.Contains(PRI_sToken, out mr)) {
svData[SvTimeBarDataPos.Exchange] = mr.Get(0);
svData[SvTimeBarDataPos.Symbol] = mr.Get(1);
}
}

svData[SvTimeBarDataPos.LookBack] = PRI_iLookBack;
svData[SvTimeBarDataPos.Interval] = PRI_iInterval;
svData[SvTimeBarDataPos.ApplyMaxRecords] = PRI_oChkMax.Checked;
svData[SvTimeBarDataPos.MaxRecords] = (int)PRI_oNmMax.Value;
svData[SvTimeBarDataPos.ApplyTimeFilter] = PRI_bFilterTime;
svData[SvTimeBarDataPos.TimeFrom] = PRI_iSecondsFrom;
svData[SvTimeBarDataPos.TimeTo] = PRI_iSecondsTo;
// The local time-zone id is stored with TimeFrom and TimeTo, because those are plain second counts
// with no zone of their own.
svData[SvTimeBarDataPos.TimeZone] = TimeZoneInfo.Local.Id;
// A specially loaded chart saves no chart data, and its StaleWindow is forced to false further
// down.
if (PRI_bSpecialLoaded)
svData[SvTimeBarDataPos.ChartData] = null;
else
svData[SvTimeBarDataPos.ChartData] = GetChartData(PRI_bStaleWindow);
svData[SvTimeBarDataPos.MainSeriesHidden] = PRI_bMainSeriesHidden;
svData[SvTimeBarDataPos.BarGradientTop] = PRI_oPnlChartTool2.GradientColor1;
svData[SvTimeBarDataPos.BarGradientBottom] = PRI_oPnlChartTool2.GradientColor2;
svData[SvTimeBarDataPos.WindowGradientTop] = PRI_oPnlControls.GradientColor1;
svData[SvTimeBarDataPos.WindowGradientBottom] = PRI_oPnlControls.GradientColor2;
svData[SvTimeBarDataPos.TradebarGradientTop] = PRI_oPnlTrade.GradientColor1;
svData[SvTimeBarDataPos.TradebarGradientBottom] = PRI_oPnlTrade.GradientColor2;
svData[SvTimeBarDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGdU);
svData[SvTimeBarDataPos.SeriesGrid] = PRI_oPriceInfo.GetSeriesGridData();
svData[SvTimeBarDataPos.HzGrid] = PRI_bHzGrid;
svData[SvTimeBarDataPos.VtGrid] = PRI_bVtGrid;
if (PRI_bSpecialLoaded) svData[SvTimeBarDataPos.StaleWindow] = false;
else svData[SvTimeBarDataPos.StaleWindow] = PRI_bStaleWindow;
svData[SvTimeBarDataPos.AlwaysShowPriceInfo] = PRI_oMnuAlwaysShow.Checked;
svData[SvTimeBarDataPos.Account] = PRI_sAccKey;
svData[SvTimeBarDataPos.OrderSize] = PRI_oNuQty.Value;
svData[SvTimeBarDataPos.ConfirmOrder] = Def.PRI_oChkOrderConfirm.Checked;
// The button's Tag must hold a boxed decimal; any other type throws here and the method returns
// null.
svData[SvTimeBarDataPos.DefaultQty] = (decimal)PRI_oBnDefault.Tag;
svData[SvTimeBarDataPos.PNLDisplay] = (int)PRI_oPNLDisplay;
svData[SvTimeBarDataPos.IsOpenPNL] = PRI_bIsOpenPNL;
svData[SvTimeBarDataPos.Bracket] = PRI_sBracket;
svData[SvTimeBarDataPos.BalDisplay] = (int)PRI_oBalDisplay;
// With no duration selected, the OrderDuration slot is left unset rather than given empty text.
if (Def.PRI_oCbDuration.SelectedIndex != -1)
svData[SvTimeBarDataPos.OrderDuration] = Def.PRI_oCbDuration.Text;
svData[SvTimeBarDataPos.UseShowMaxQty] = Def.PRI_oChkMaxShowQty.Checked;
svData[SvTimeBarDataPos.ShowMaxQty] = Def.PRI_oNmMaxShowQty.Value;
svData[SvTimeBarDataPos.TradeBar] = PRI_bTrade;
// The radio-button states are stored as the integers 1 or 0 rather than as booleans.
if (Def.PRI_oRdStopLimit.Checked)
svData[SvTimeBarDataPos.StopLimit] = 1;
else
svData[SvTimeBarDataPos.StopLimit] = 0;
if (Def.PRI_oRdTouchLimit.Checked)
svData[SvTimeBarDataPos.TouchLimit] = 1;
else
svData[SvTimeBarDataPos.TouchLimit] = 0;
if (Def.PRI_oRdBracketDynamic.Checked)
svData[SvTimeBarDataPos.DynamicBracket] = 1;
else
svData[SvTimeBarDataPos.DynamicBracket] = 0;
svData[SvTimeBarDataPos.PriceStyle] = PRI_iPriceStyle;
svData[SvTimeBarDataPos.ScaleType] = PRI_iScaleType;
svData[SvTimeBarDataPos.SeriesType] = PRI_iSeriesType;
svData[SvTimeBarDataPos.ThreeDStyle] = PRI_bThreeDStyle;
svData[SvTimeBarDataPos.WickWidth] = PRI_iWickWidth;
svData[SvTimeBarDataPos.RightDrawingSpace] = PRI_iRightDrawingSpace;
svData[SvTimeBarDataPos.ScaleAlign] = PRI_iScaleAlign;
svData[SvTimeBarDataPos.UpColor] = PRI_oUpColor;
svData[SvTimeBarDataPos.DownColor] = PRI_oDownColor;
svData[SvTimeBarDataPos.WickColor] = PRI_oWickColor;
svData[SvTimeBarDataPos.HzSeparators] = PRI_bHzSeparators;
svData[SvTimeBarDataPos.ChartGridColor] = PRI_oChartGridColor;
svData[SvTimeBarDataPos.ChartForeColor] = PRI_oChartForeColor;
svData[SvTimeBarDataPos.ChartBackColor] = PRI_oChartBackColor;
svData[SvTimeBarDataPos.ChartGradientTop] = PRI_oChartGradientTop;
svData[SvTimeBarDataPos.ChartGradientBottom] = PRI_oChartGradientBottom;
svData[SvTimeBarDataPos.ChartDrawingColor] = PRI_oChartDrawingColor;
svData[SvTimeBarDataPos.DisplayTitles] = PRI_bDisplayTitles;
svData[SvTimeBarDataPos.PriceInfoLocation] = PRI_oPriceInfo.Location;
svData[SvTimeBarDataPos.TrCheckedBuy] = Def.PRI_oChkTrBuy.Checked;
svData[SvTimeBarDataPos.TrCheckedSell] = Def.PRI_oChkTrSell.Checked;
svData[SvTimeBarDataPos.TrFieldBuy] = Def.PRI_oCbTrFieldBuy.Text;
svData[SvTimeBarDataPos.TrFieldSell] = Def.PRI_oCbTrFieldSell.Text;
svData[SvTimeBarDataPos.TrTicksBuy] = Def.PRI_oNmTrTicksBuy.Value;
svData[SvTimeBarDataPos.TrTicksSell] = Def.PRI_oNmTrTicksSell.Value;
svData[SvTimeBarDataPos.MoreInfoVisible] = PRI_bMoreInfoVisible;
svData[SvTimeBarDataPos.CompactMode] = PRI_bCompactMode;
svData[SvTimeBarDataPos.Route] = Def.GetRoute();
svData[SvTimeBarDataPos.TradingVenue] = Def.GetVenue(PRI_sExchange);
// The symbol, line and inverted-line collections are saved only when non-empty; otherwise their
// slots stay unset.
if (PRI_oIndBySymbol.Count > 0) svData[SvTimeBarDataPos.IndBySymbol] = GetLinesByFieldData();
if (PRI_oSymbolByLine.Count > 0) svData[SvTimeBarDataPos.SymbolByLine] = PRI_oSymbolByLine;
if (PRI_oInvLines.Count > 0) svData[SvTimeBarDataPos.InvertedLines] = PRI_oInvLines;
svData[SvTimeBarDataPos.HideEmptyBars] = (PRI_bHideEmpties);

// Chart Type
svData[SvTimeBarDataPos.ChartType] = (int)PRI_oChartType;
svData[SvTimeBarDataPos.RangeTicks] = PRI_iRangeTicks;
svData[SvTimeBarDataPos.Ticks] = PRI_iTicks;
svData[SvTimeBarDataPos.Volume] = PRI_iVolume;

svData[SvTimeBarDataPos.ChartType2] = (int)PRI_oChartType2;

svData[SvTimeBarDataPos.IsSecond] = PRI_bSecond;
svData[SvTimeBarDataPos.HourInterval] = PRI_iHour;
svData[SvTimeBarDataPos.MinuteInterval] = PRI_iMinute;
svData[SvTimeBarDataPos.SecondInterval] = PRI_iSecond;
svData[SvTimeBarDataPos.LBSecond] = PRI_iLBSecond;
svData[SvTimeBarDataPos.LBSecond11] = PRI_iLBSecond11;
svData[SvTimeBarDataPos.LBMinute] = PRI_iLBMinute;
svData[SvTimeBarDataPos.LBHour] = PRI_iLBHour;
svData[SvTimeBarDataPos.LBDaily] = PRI_iLBDaily;
svData[SvTimeBarDataPos.LBWeek] = PRI_iLBWeekly;
svData[SvTimeBarDataPos.LBTick] = PRI_iLBTick;
svData[SvTimeBarDataPos.LBRange] = PRI_iLBRange;
svData[SvTimeBarDataPos.LBVolume] = PRI_iLBVolume;
svData[SvTimeBarDataPos.LBTick1] = PRI_iLBTick1;
svData[SvTimeBarDataPos.LBRange1] = PRI_iLBRange1;
svData[SvTimeBarDataPos.LBVolume1] = PRI_iLBVolume1;
svData[SvTimeBarDataPos.DisableResetTime] = PRI_bDisableResetTime;
svData[SvTimeBarDataPos.PriceInfoCompactMode] = PRI_oPriceInfo.CompactMode;
// These fixed defaults fill the older size slots. The decimal sizes go to the D slots below, and
// PFRevSize is written again below with the current value, which replaces the 3 set here.
svData[SvTimeBarDataPos.KagRevSize] = 1;
svData[SvTimeBarDataPos.RenBoxSize] = 1;
svData[SvTimeBarDataPos.PFBoxSize] = 1;
svData[SvTimeBarDataPos.PFRevSize] = 3;

svData[SvTimeBarDataPos.KagRevSizeD] = PRI_dKagRevSize;
svData[SvTimeBarDataPos.KagPcPt] = PRI_iKagPcPt;
svData[SvTimeBarDataPos.RenBoxSizeD] = PRI_dRenBoxSize;
svData[SvTimeBarDataPos.PFBoxSizeD] = PRI_dPFBoxSize;
svData[SvTimeBarDataPos.PFRevSize] = PRI_iPFRevSize;

svData[SvTimeBarDataPos.TLBLine] = PRI_iTLBLine;
if (PRI_oTrendLines.Count > 0)
svData[SvTimeBarDataPos.TrendLines] = PRI_oTrendLines;

svData[SvTimeBarDataPos.SsboeFrom] = PRI_iSsboeFrom;
svData[SvTimeBarDataPos.SsboeTo] = PRI_iSsboeTo;

svData[SvTimeBarDataPos.HideFills] = PRI_bHideFills;
svData[SvTimeBarDataPos.HideOrders] = PRI_bHideOrders;
svData[SvTimeBarDataPos.ShowBid] = PRI_bShowBid;
svData[SvTimeBarDataPos.ShowAsk] = PRI_bShowAsk;
svData[SvTimeBarDataPos.BidWeight] = PRI_iBidWeight;
svData[SvTimeBarDataPos.BidColor] = PRI_oBidColor;
svData[SvTimeBarDataPos.BidStyle] = PRI_iBidStyle;
svData[SvTimeBarDataPos.AskWeight] = PRI_iAskWeight;
svData[SvTimeBarDataPos.AskColor] = PRI_oAskColor;
svData[SvTimeBarDataPos.AskStyle] = PRI_iAskStyle;
svData[SvTimeBarDataPos.VWAPLines] = PRI_oCIVWAP;
svData[SvTimeBarDataPos.TickerColor] = PRI_oTickerColor;
svData[SvTimeBarDataPos.ShowTrd] = PRI_bShowTrd;
svData[SvTimeBarDataPos.TrdWeight] = PRI_iTrdWeight;
svData[SvTimeBarDataPos.TrdColor] = PRI_oTrdColor;
svData[SvTimeBarDataPos.TrdStyle] = PRI_iTrdStyle;
svData[SvTimeBarDataPos.Retracements] = PRI_oRetracement;
svData[SvTimeBarDataPos.RetraceList] = PRI_oRetraceList;
svData[SvTimeBarDataPos.LineStyle] = (int)PRI_oOrderStyle;
svData[SvTimeBarDataPos.HideFillPrices] = PRI_bHideFillPrices;
svData[SvTimeBarDataPos.HideOrderPrices] = PRI_bHideOrderPrices;
svData[SvTimeBarDataPos.HideVolumnePanel] = PRI_bHideVolumeChart;
svData[SvTimeBarDataPos.VolumeUpDownCol] = PRI_oMnuVolUpDownCol.Checked;
svData[SvTimeBarDataPos.BuyOrderColor] = PRI_oBuyColor;
svData[SvTimeBarDataPos.SellOrderColor] = PRI_oSellColor;
svData[SvTimeBarDataPos.MaxScale] = PRI_dMax;
svData[SvTimeBarDataPos.MinScale] = PRI_dMin;

svData[SvTimeBarDataPos.DeltaTicks] = this.PRI_iDTicks;
svData[SvTimeBarDataPos.VolumeSeparators] = this.PRI_bSeparators;
svData[SvTimeBarDataPos.VolumeTypeCon] = this.PRI_bVolTypeCon;

svData[SvTimeBarDataPos.ShowAOFP] = PRI_bShowAOFP;
svData[SvTimeBarDataPos.AOFPWeight] = PRI_iAOFPWeight;
svData[SvTimeBarDataPos.AOFPColor] = PRI_oAOFPColor;
svData[SvTimeBarDataPos.AOFPStyle] = PRI_iAOFPStyle;

return svData;
}
catch (Exception ex){AppMain.PUB_oCommonFuns.addToLog(ex); return null;}
}
/// <summary>
/// Returns true when the chart's series count or record count differs from the caller's column or
/// row count. It returns false when there is no chart or any exception occurs.
/// </summary>
public bool IsChartChanged(int iRows, int iColumns)
{
try {bool bChanged = false;

if (null == PRI_oChart) return false;

if (PRI_oChart.SeriesCount != iColumns)
return true;
if (PRI_oChart.RecordCount != iRows)
return true;

return bChanged;
}
catch {return false;}
}

/// <summary>
/// Fills an array with one row per chart record and one column per series. With bStreamHeader, row
/// 0 holds the time label followed by every series name except TRADE, and data starts at row 1.
/// </summary>
public object[,] GetSpreadData(out int iRows, bool bStreamHeader = true, int iPrevRows = 0)
{iRows = 0;
try {int iRow = 0;
if (null == PRI_oChart || !PRI_oChart.IsHandleCreated) return null;

var iSeries = PRI_oChart.SeriesCount;
var iRecords = PRI_oChart.RecordCount;
object[,] oData;

if (bStreamHeader) {
iRows = iRecords + 1;
// iRows reports the real row count, but the array is sized to the larger of iRows and iPrevRows.
// Example: 3 records with a header and iPrevRows 10 gives iRows 4 and a 10-row array, so rows 4 to
// 9 are null and overwrite leftovers from a longer earlier stream.
oData = new object[(iRows>=iPrevRows)?iRows:iPrevRows, iSeries];
if(iSeries>0) oData[iRow, 0] = C_TIME;
int i=0,j=1;
for (;i<iSeries;i++) {
string s = PRI_oChart.get_SeriesName(i);
if (s != TRADE)
oData[iRow, j++] = s;
}
iRow++;
}
else {
// Without a header and with no records, one all-null row is returned and iRows is 1.
if (iRecords == 0) {
iRows = 1;
return new object[1,iSeries];
}
iRows = iRecords;
oData = new object[(iRows>=iPrevRows)?iRows:iPrevRows, iSeries];
}
// Chart records are 1-based. The time column is the first series' Julian date converted back, and
// it is left empty when that value is NULL_VALUE.
for (int iRecord = 1; iRecord <= iRecords; iRecord++) {
if (iSeries>0) {
double d = PRI_oChart.GetJDate(PRI_oChart.get_SeriesName(0), iRecord);
if (d != NULL_VALUE)
oData[iRow, 0] = PRI_oChart.FromJulianDate(d);
}
for (int i = 0,j=1; i < iSeries; i++) {
string s = PRI_oChart.get_SeriesName(i);
// TRADE is skipped without advancing j, so the data columns match the header, which also omits it.
if (s == TRADE) continue;
double d = PRI_oChart.GetValue(s, iRecord);
// A null value leaves its cell empty but still advances j, so later values in the same row stay
// under their header column.
if (d != NULL_VALUE) {
oData[iRow, j] = d;
}
j++;
}
iRow++;
}
return oData;
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex); return null;}
}

/// <summary>
/// Builds the column list: ten fixed columns, then every series name except TRADE, OPEN, HIGH, LOW,
/// CLOSE and VOLUME. The array has iSeries+4 slots. Example: 8 series including those six gives 12
/// slots, which is 10 fixed columns plus 2 others. Any exception returns null.
/// </summary>
public String[] GetColumnData()
{int iPos = 0;
try {if (null == PRI_oChart || !PRI_oChart.IsHandleCreated) return null;
var iSeries = PRI_oChart.SeriesCount;
if (0 == iSeries) return null;

var sColumns = new String[iSeries+4];
sColumns[iPos++] = C_BARNUM;
sColumns[iPos++] = C_TIME;
sColumns[iPos++] = C_OPEN;
sColumns[iPos++] = C_HIGH;
sColumns[iPos++] = C_LOW;
sColumns[iPos++] = C_CLOSE;
sColumns[iPos++] = C_VOLUME;
sColumns[iPos++] = "Bid Volume";
sColumns[iPos++] = "Ask Volume";
sColumns[iPos++] = C_TRADES;
for (int i=0;i<iSeries;i++) {
var sCol = PRI_oChart.get_SeriesName(i);
if(sCol==TRADE || sCol==OPEN || sCol==HIGH || sCol==LOW || sCol==CLOSE || sCol==VOLUME) continue;

sColumns[iPos++] = sCol;
}
return sColumns;
}
catch {return null;}
}
/// <summary>
/// One-shot flag read: it reports a clear once and resets PRI_bCleared, so the next call returns
/// false until another clear happens.
/// </summary>
public bool IsDataCleared()
{if (PRI_bCleared) {
PRI_bCleared = false;
return true;
}
return false;
}
/// <summary>
/// Reports a clear when fewer bars remain than the caller's last streamed row, meaning bars were
/// removed since then.
/// </summary>
public bool IsDataCleared(int iLastRow)
{if (PRI_oData.Count < iLastRow)
return true;
return false;
}

/// <summary>
/// Streams bars from iStartIndex to the end of PRI_oData, one row per bar, with columns in the
/// order of sColumns. Returns null before the chart is loaded, when no new bars exist, or on any
/// exception.
/// </summary>
public object[,] GetSpreadData(string[] sColumns, int iStartIndex)
{try {int iRow = 0;
if (!PRI_bChartLoaded) return null;
var iSeries = sColumns.Length;
if (null == PRI_oChart || !PRI_oChart.IsHandleCreated) return null;

var iBars = PRI_oData.Count;
// When PRI_bPropAdded is set, the last bar is left out. Example: 100 bars with start 95 gives 4
// rows, for bars 95 to 98.
if (PRI_bPropAdded)
--iBars;
if (iBars - iStartIndex <= 0) return null;

var oData = new object[iBars - iStartIndex, iSeries];
for (int i = iStartIndex; i < iBars; i++) {
var oBar = PRI_oData[i];

for (int j=0;j<iSeries;j++) {
switch (sColumns[j]) {
case C_TIME:
oData[iRow,j] = oBar.Date;
break;
case C_OPEN:
oData[iRow,j] = oBar.OpenPrice;
break;
case C_HIGH:
oData[iRow,j] = oBar.HighPrice;
break;
case C_LOW:
oData[iRow,j] = oBar.LowPrice;
break;
case C_CLOSE:
oData[iRow,j] = oBar.ClosePrice;
break;
case C_VOLUME:
// PRI_bVolTypeCon selects ConVolume over Volume, the same choice that is saved as VolumeTypeCon.
if (PRI_bVolTypeCon)
oData[iRow,j] = oBar.ConVolume;
else
oData[iRow,j] = oBar.Volume;
break;
case "Bid Volume":
oData[iRow,j] = oBar.BidVolume;
break;
case "Ask Volume":
oData[iRow,j] = oBar.AskVolume;
break;
case C_TRADES:
oData[iRow,j] = oBar.NumTrades;
break;
case C_BARNUM: /* Bar Position. So that on Stream, each bar's pos can be matched on excel */
oData[iRow,j] = i + 1;
break;
// Any other column is read as a chart series by name. The chart index is i+1 because chart records
// are 1-based while PRI_oData is 0-based.
default:
var d = PRI_oChart.GetValue(sColumns[j], i+1);
if(d!=NULL_VALUE) oData[iRow,j] = d;
break;
}
}
iRow++;
}
return oData;
}
catch {return null;}
}

/// <summary>
/// Writes a header of the time label and every series name, TRADE included, then one line per
/// record. Each cell is followed by a comma, so every line ends in a trailing comma, and NULL_VALUE
/// cells stay empty.
/// </summary>
public override StringBuilder GetCSVData()
{try {StringBuilder sb = new StringBuilder();
var iSeries = PRI_oChart.SeriesCount;
if (iSeries > 0) {sb.Append(C_TIME);sb.Append(",");}
for (int i = 0; i < iSeries; i++) {
sb.Append(PRI_oChart.get_SeriesName(i));
sb.Append(",");
}
sb.Append("\n");
var oPoints = PRI_oChart.RecordCount;
for (int p = 1; p <= oPoints; p++) {
if (iSeries > 0) {
double d = PRI_oChart.GetJDate(PRI_oChart.get_SeriesName(0), p);
if (d != NULL_VALUE)
sb.Append(PRI_oChart.FromJulianDate(d));
sb.Append(",");
}
for (int i = 0; i < iSeries; i++) {
double d = PRI_oChart.GetValue(PRI_oChart.get_SeriesName(i), p);
if (d != NULL_VALUE) {
sb.Append(d);
}
sb.Append(",");
}
sb.Append("\n");
}
return sb;
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex); return null;}
}


/// <summary>
/// Adds each series whose name begins with "Ask Volume" or "Bid Volume" to PRI_oCIVol.
/// </summary>
private void InitSomeArrays()
{try {var iRow = PRI_oChart.SeriesCount;
for (int i=0;i<iRow;i++) {
var sSeriesName = PRI_oChart.get_SeriesName(i);
if (sSeriesName.StartsWith("Ask Volume") || sSeriesName.StartsWith("Bid Volume"))
PRI_oCIVol.Add(sSeriesName);
}
}
catch (Exception ex){AppMain.PUB_oCommonFuns.addToLog(ex);}
}

/// <summary>
/// Counts series named sSeries alone or sSeries followed by text starting with a digit, then
/// numbers the new name one past that count. Example: with "EMA" and "EMA 2" present, the result is
/// "EMA 3"; "EMAX" is not counted. With no match, sSeries is returned unchanged, and a null sSeries
/// returns null.
/// </summary>
private string GetNextSeriesName(string sSeries)
{try {if (null == sSeries) return null;
var iRow = PRI_oChart.SeriesCount; var iCount=0;
for (int i=0;i<iRow;i++) {
var sSeriesName = PRI_oChart.get_SeriesName(i);
if (sSeriesName.StartsWith(sSeries)) {
sSeriesName = sSeriesName.Remove(0, sSeries.Length).Trim();
if (0 == sSeriesName.Length || char.IsNumber(sSeriesName[0]))
iCount++;
}
}
if (iCount > 0) {
return sSeries + " " + (iCount + 1);
}
return sSeries;
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex); return null;}
}

/// <summary>
/// Counts every series whose name starts with sSeries, with no digit check, and returns the
/// numbered name along with the suffix in sExt. Example: "VWAP" and "VWAP Upper" give "VWAP 3" and
/// sExt " 3". With no match, sExt stays empty.
/// </summary>
private string GetNextSeriesName(string sSeries,out string sExt)
{sExt = string.Empty;
try {var iRow = PRI_oChart.SeriesCount;
var iCount=0;
for (int i=0;i<iRow;i++) {
var sSeriesName = PRI_oChart.get_SeriesName(i);
if (sSeriesName.StartsWith(sSeries))
iCount++;
}
if (iCount > 0) {
sExt= (" " + (iCount + 1));
return sSeries + sExt;
}
return sSeries;
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex); return null;}
}

/// <summary>
/// Uses the same prefix count as the overload above but returns only the suffix, such as " 3", or
/// an empty string when nothing matches.
/// </summary>
private string GetNextSeriesExt(string sSeries)
{try {var iRow = PRI_oChart.SeriesCount;
var iCount=0;
for (int i=0;i<iRow;i++) {
var sSeriesName = PRI_oChart.get_SeriesName(i);
if (sSeriesName.StartsWith(sSeries))
iCount++;
}
if (iCount > 0) {
return (" " + (iCount + 1));
}
return "";
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex); return null;}
}
/// <summary>
/// Takes the trade text from field 8 of the record, or from field 13 when field 8 is empty.
/// Unchanged text is ignored. The parsed price is scaled by PRI_dF2Q before the chart update. Text
/// that fails to parse leaves PRI_sTrade as it was, so the same text is tried again on the next
/// update.
/// </summary>
private void UpdateTrade(MarketRecord oMktData)
{
try {var sTrade = oMktData.Get(8);
if (sTrade.Length == 0)
sTrade = oMktData.Get(13);
if (sTrade.Length == 0) return;
if (sTrade == PRI_sTrade) return;
if (Double.TryParse(sTrade, out double dTrade)) {
PRI_sTrade = sTrade;
PRI_dTrade = dTrade * PRI_dF2Q;
doUpdateChart(false);
}
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex);}
}
/// <summary>
/// When a token is already loaded, it is unsubscribed and the screen reset before the new token is
/// stored and loaded.
/// </summary>
public override void AddSearchAndFoundToken(String sToken)
{
try {if (null != PRI_sToken) {
UnSubscribe(false);
ResetScreen();
}
PRI_sToken = sToken;
LoadChart(sToken);
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex);}
}
/// <summary>
/// Ignores input equal to the current symbol, separator and exchange, so re-entering the same
/// instrument does not reload the chart.
/// </summary>
public override void ProcessSymbolDotExchange(String sSymDotExchange)
{
try {if (null != PRI_sSymbol && sSymDotExchange == (PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange))
return;
ProcessToken(sSymDotExchange, true);
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex);}
}
/// <summary>
/// Splits the text on ';' and turns each non-blank part into an OMNM; any part that fails makes the
/// whole call return false and sends nothing. Up to two requests are accepted: at most one history
/// request and at most one subscribe, publish or unpublish request. Null text throws on Trim, and
/// the method returns false.
/// </summary>
private bool ProcessTokenText(String sTokenText)
{try {if (String.IsNullOrEmpty(sTokenText.Trim())) return false;

var sComponents = sTokenText.Split(';');
if (0 == sComponents.Length)
return false;

var oRequests = new List<OMNM>();
int iHistoryCtr = 0;
int iSubCtr = 0;
foreach (var sComponent in sComponents) {
if (String.IsNullOrEmpty(sComponent.Trim())) continue;
OMNM omnm = ProcessTokenText2(sComponent);
if (null == omnm)
return false;
oRequests.Add(omnm);

String sCmd = omnm.OMgetDataString(0, 0);
if (!sCmd.StartsWith("subscribe")
&& !sCmd.StartsWith("publish")
&& !sCmd.StartsWith("unpublish")) {
iHistoryCtr++;
}
else {
iSubCtr++;
}
}

if (0==oRequests.Count) {
UpdateDebugText("Failed to parse request");
return false;
}

if (2 < oRequests.Count) {
UpdateDebugText("More than 2 requests");
return false;
}

if (1 < iHistoryCtr) {
UpdateDebugText("More than 1 history requests");
return false;
}

if (1 < iSubCtr) {
UpdateDebugText("More than 1 subscribe/unpublish requests");
return false;
}

// Each request's command sets the bar resolution. Daily or weekly bars set Daily, second bars set
// PRI_bSecond, and anything else clears both; only second bars get time formats that include
// seconds.
for (int i=0;i<oRequests.Count;i++) {
String sCmd = oRequests[i].OMgetDataString(0, 0);
switch (sCmd) {
case GET_DAILY_BARS:
case GET_WEEKLY_BARS:
PRI_bSecond = false;
Daily = true;
break;
case GET_SEC_BARS:
case GET_AGG_SEC_BARS:
PRI_bSecond = true;
Daily = false;
break;
default:
if (sCmd.EndsWith("daily_bars") || sCmd.EndsWith("weekly_bars")) {
PRI_bSecond = false;
Daily = true;
}
else if (sCmd.EndsWith("sec_bars")) {
PRI_bSecond = true;
Daily = false;
}
else {
PRI_bSecond = false;
Daily = false;
}
break;
}

if (!PRI_bSecond) {
PRI_sTimeFormat = "hh:mmtt";
PRI_sDateFormat = "ddd dd MMM yyyy hh:mmtt";
}
else {
PRI_sTimeFormat = "hh:mm:sstt";
PRI_sDateFormat = "ddd dd MMM yyyy hh:mm:sstt";
}

// A subscribe or publish request is sent, with its handle kept in PRI_oRequestSub, only when
// SubscribeBarsDebug accepts it. When it is the only request, the chart is marked loaded at once;
// alongside a history request, PRI_bChartLoaded is left unchanged.
if (sCmd.StartsWith("subscribe") || sCmd.StartsWith("publish")) {
if (SubscribeBarsDebug(oRequests[i])) {
if (1 == oRequests.Count) PRI_bChartLoaded = true;
AppMain.PUB_oOmneConn.putHISRequest(oRequests[i], this, null, out PRI_oRequestSub);
}
continue;
}
else if (!sCmd.StartsWith("unpublish")) {
InfoText = "Getting bars...";
DoNotResetInfo = true;
}

// History and unpublish requests are both sent here and share the PRI_oRequest handle, so the
// later send replaces the earlier handle.
AppMain.PUB_oOmneConn.putHISRequest(oRequests[i], this, null, out PRI_oRequest);
}

return true;
}
catch (Exception ex) {AppMain.PUB_oCommonFuns.addToLog(ex); return false;}
}
#endregion
}
}
