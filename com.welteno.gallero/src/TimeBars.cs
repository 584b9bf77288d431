/*
 * Runs a chart window's toolbar and scrolling: it keeps a horizontal scrollbar in step with the
 * chart's visible records, shows the chosen account as a link label or a drop-down, and builds the
 * period, lookback, style, indicator and chart-type menus. HandleZoom sets the scrollbar's range
 * from the chart's record counts, and Ch_Scroll then maps the chart's first visible record onto
 * that range, so the two methods share the Maximum and LargeChange values. SetupMenu builds the
 * menus in a fixed order. SetupChartHeader hosts several panels inside the chart tool strip. Most
 * methods catch exceptions and log them through AppMain.PUB_oCommonFuns.addToLog instead of
 * passing them on.
 */
using System;using System.Collections;using System.Collections.Generic;using System.ComponentModel;using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;using System.Drawing.Printing;using System.Globalization;using System.IO;using System.Windows.Forms;using com.prideren.omne.ose;using STOCKCHARTXLib;namespace com.welteno.gallero{public partial class TimeBars:SavableForm,INotification,ISavable,ICHNotify,RqCb,WatchCb{private void Ch_Scroll(object oSender,EventArgs oArgs){try{int iMax=PRI_oHzScroll.Maximum-PRI_oHzScroll.LargeChange;
// A first visible record at or past iMax parks the thumb at iMax+1, the end of the
// track, so the newest bars are treated as in view. A record from 0 up to iMax is
// mirrored straight onto the scrollbar.
if(PRI_oChart.FirstVisibleRecord>=0&&PRI_oChart.FirstVisibleRecord<iMax)PRI_oHzScroll.Value=PRI_oChart.FirstVisibleRecord;else PRI_oHzScroll.Value=iMax+1;
// PRI_bScrollByKB lasts for one scroll only. A scroll marked as keyboard-driven keeps stuck
// crosshairs and readjusts the horizontal scale, then clears the flag. Any other scroll while the
// crosshairs are stuck releases them.
if(PRI_bCrossHairsToolStuck){if(PRI_bScrollByKB){ReAdjustHzScale();PRI_bScrollByKB=false;}else CrossHairsStuck=false;}
}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void Ch_Zoom(object oSender,EventArgs oArgs){try{HandleZoom();CrossHairsStuck=false;}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void PopulateAccount(){try{PRI_oLblAvgPrice.ForeColor=AppMain.PUB_oGlobalOptions.AvgOpenFillPriceColorCH;
// Ch_Zoom above recomputes the scroll range and then always releases the crosshairs. In
// PopulateAccount both branches end with EnDisAccountSelection(false), so the combo is hidden and
// the label is shown either way. Currency and balance are refreshed only when an account key is
// set.
PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts,null,PRI_oLblAcc,null);if(!MainFrame.IsEmpty(PRI_sAccKey)){PRI_oCbAccounts.SelectedItem=AppMain.GetFormattedAccountId(PRI_sAccKey);
// SelectedItem is set before EnDisAccountSelection because that method copies the selected item
// into the label's text.
EnDisAccountSelection(false);SetAccountCurrency();SetBalDisplay(false);}else EnDisAccountSelection(false);}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
}private void SetAccountCurrency(){try{if(!MainFrame.IsEmpty(PRI_sAccKey))PRI_sAccCurr=MainFrame.getAccountField(PRI_sAccKey,46);else PRI_sAccCurr=null;
// With no account key the currency becomes null, yet SetPNLDisplay(false) still runs, so the P&L
// display is refreshed in both cases. In EnDisAccountSelection, SuspendLayout is matched by
// ResumeLayout both on the normal path and in the catch, so layout is not left suspended after an
// error.
SetPNLDisplay(false);}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void EnDisAccountSelection(bool bEnable){try{SuspendLayout();PRI_oCbAccounts.Visible=bEnable;
// When selection is turned off, the label takes the selected item's text. An empty result shows
// the placeholder "Account" instead.
PRI_oLblAcc.Visible=!bEnable;if(bEnable)PRI_oCbAccounts.Focus();else{PRI_oLblAcc.Text=PRI_oCbAccounts.SelectedItem as string;if(PRI_oLblAcc.Text.Length==0){PRI_oLblAcc.Text="Account";
// The placeholder uses a regular font at the processed size 9, with a silver link color.
PRI_oLblAcc.Font=new Font(PRI_oLblAcc.Font.Name,Phoenix.ProcessConstFontSize(9),FontStyle.Regular);PRI_oLblAcc.LinkBehavior=LinkBehavior.HoverUnderline;
// With no account to show, the account data panel is hidden. A selected account gets a bold font
// instead.
PRI_oLblAcc.LinkColor=Color.Silver;if(PRI_oPnlAccData.Visible)PRI_oPnlAccData.Visible=false;}else{PRI_oLblAcc.Font=new Font(PRI_oLblAcc.Font.Name,Phoenix.ProcessConstFontSize(9),FontStyle.Bold);
// The data panel reappears only when compact mode and the extra info panel are both off. After
// either branch the label is right-aligned to the combo's right edge, so the two controls swap in
// place.
PRI_oLblAcc.LinkBehavior=LinkBehavior.HoverUnderline;PRI_oLblAcc.LinkColor=Color.White;if(!PRI_oPnlAccData.Visible&&!PRI_bCompactMode&&!PRI_bMoreInfoVisible)
PRI_oPnlAccData.Visible=true;}}PRI_oLblAcc.Left=PRI_oCbAccounts.Right-PRI_oLblAcc.Width;ResumeLayout();}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);ResumeLayout();
}}private void HandleZoom(){try{if(PRI_oChart.RecordCount<=0||PRI_oChart.VisibleRecordCount<=0)return;if(PRI_oChart.RecordCount<=PRI_oChart.VisibleRecordCount){PRI_iVisibleRecords=0;
// HandleZoom returns early on an empty chart. When every record fits on screen, the scrollbar is
// hidden and PRI_iVisibleRecords is reset to 0. Otherwise the scrollbar is shown and the Max
// checkbox is forced on.
PRI_oHzScroll.Visible=false;return;}PRI_oHzScroll.Visible=true;if(!PRI_oChkMax.Checked)PRI_oChkMax.Checked=true;int iTot,iFirst,iLast,iVisible,iInc;
// iVisible is last minus first, with no +1. Example: first 50 and last 299 out of 300 records give
// iVisible 249 and iInc 51.
iTot=PRI_oChart.RecordCount;iFirst=PRI_oChart.FirstVisibleRecord;iLast=PRI_oChart.LastVisibleRecord;iVisible=iLast-iFirst;iInc=iTot-iVisible;
// iInc is used as is, so the scroll range matches the first records that can be shown even when
// most records are already on screen. Example: 300 records with 250 visible gives iInc 50.
PRI_iVisibleRecords=iVisible;PRI_oNmMax.Nm.ValueChanged-=new EventHandler(NmTxtChanged);PRI_oNmMax.Value=PRI_iVisibleRecords;
// NmTxtChanged is detached while the numeric box is set from code and then reattached, so this
// update does not fire the user-change handler. SmallChange is 10 when iInc is over 10, else 1.
// LargeChange is 50 when iInc is over 50, else equal to SmallChange. Example: iInc 51 gives 10 and
// 50.
UpdateMaxText();PRI_oNmMax.Nm.ValueChanged+=new EventHandler(NmTxtChanged);PRI_oHzScroll.Minimum=0;PRI_oHzScroll.SmallChange=iInc>10?10:1;PRI_oHzScroll.LargeChange=iInc>50?50:PRI_oHzScroll.SmallChange;
// A WinForms scrollbar can reach at most Maximum - LargeChange + 1 by user input. Example: iInc 51
// with LargeChange 50 gives Maximum 102, so the reachable top is 53. Ch_Scroll's iMax is 102 - 50
// = 52, and its end position iMax+1 is also 53.
PRI_oHzScroll.Maximum=iInc+1+PRI_oHzScroll.LargeChange;PRI_oHzScroll.Value=PRI_oChart.FirstVisibleRecord;}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);
}}private void SetupMenu(){try{SetupChartHeader();SetupPeriodMenu();SetupLookBackMenu();SetupStyleMenu();SetupIndicatorMenu();SetupIntervalMenu();SetupLineStyleMenu();
// SetupChartHeader runs first, then the menus, then the size and centering calls for the period
// panels and their labels. The options, order-defaults, weight and expand menus,
// ToggleMoreInfoByTwo and the chart-type tags come last.
FixMaxSize();FixRangeSize();FixTickSize();FixVolumeSize();FixHourlySize();FixMinuteSize();FixSecondSize();FixCenter(PRI_oLblMax);FixCenter(PRI_oLblRange);FixCenter(PRI_oLblTicks);
FixCenter(PRI_oLblVolume);FixCenterTm(PRI_oTmFilter.PRI_oChkFilter);FixCenter(PRI_oLblHour);FixCenter(PRI_oLblMinute);FixCenter(PRI_oLblSecond);FixCenter(PRI_oLblWeek);SetupOptionsMenu();
SetupOrderDefaultsMenu();SetupWeightMenu();SetupExpandMenu();ToggleMoreInfoByTwo();SetupChartTypeMenu();}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);
}}private void SetupLineStyleMenu(){try{PRI_oMnuOrdSolid.Tag=LineStyle.Solid;PRI_oMnuOrdDot.Tag=LineStyle.Dot;PRI_oMnuOrdDash.Tag=LineStyle.Dash;PRI_oMnuOrdDashDot.Tag=LineStyle.DashDot;
// The order-line and style-line menu groups carry the same four LineStyle values as their tags.
PRI_oMnuStyleSolid.Tag=LineStyle.Solid;PRI_oMnuStyleDot.Tag=LineStyle.Dot;PRI_oMnuStyleDash.Tag=LineStyle.Dash;PRI_oMnuStyleDashDot.Tag=LineStyle.DashDot;}catch(System.Exception oEx)
{AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void SetupChartTypeMenu(){try{PRI_oMnuDailyBars.Tag=ChartType.TimeBar;PRI_oMnuHourlyBars.Tag=ChartType.TimeBar;
// Every time-based item, from daily to seconds plus the time chart, shares the TimeBar tag, so the
// tag alone does not tell the period. Range, tick and volume items each get their own type.
PRI_oMnuMinuteBars.Tag=ChartType.TimeBar;PRI_oMnuSecondBars.Tag=ChartType.TimeBar;PRI_oMnuWeeklyBars.Tag=ChartType.TimeBar;PRI_oMnuTimeChart.Tag=ChartType.TimeBar;
PRI_oMnuRangeBars.Tag=ChartType.RangeBar;PRI_oMnuTickBars.Tag=ChartType.TickBar;PRI_oMnuVolumeBars.Tag=ChartType.VolumeBar;}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);
}}private void SetupChartHeader(){try{PRI_oMnuChartTool.OverflowButton.DropDown.Paint+=new PaintEventHandler(DropDown_Paint);PRI_oMnuChartTool.OverflowButton.DropDown.Closed+=new ToolStripDropDownClosedEventHandler(DropDown_Closed);
// Each panel is wrapped in a ToolStripControlHostEx with auto-size off, padding and margin of -1,
// and a transparent background. IndexOf(PRI_oMnuPeriod) is read again on each insert, so every
// host lands right before the Period item and after the ones already inserted: range, ticks,
// volume, hour, minute, second, week, then Period.
ToolStripControlHost oItem;ToolStripLabel oLbl;oItem=new ToolStripControlHostEx(PRI_oPnlRange);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);
// The range host starts hidden, and the same holds for the other inserted hosts except minute.
oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);PRI_oRangeHost=oItem;PRI_oRangeHost.Visible=false;
oItem=new ToolStripControlHostEx(PRI_oPnlTicks);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;
PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);PRI_oTickHost=oItem;PRI_oTickHost.Visible=false;oItem=new ToolStripControlHostEx(PRI_oPnlVolume);
oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);
PRI_oVolumeHost=oItem;PRI_oVolumeHost.Visible=false;oItem=new ToolStripControlHostEx(PRI_oPnlHour);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);
oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);PRI_oHourHost=oItem;PRI_oHourHost.Visible=false;
oItem=new ToolStripControlHostEx(PRI_oPnlMinute);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;
// The minute host is the only inserted host not hidden here, so it stays visible by default.
PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);PRI_oMinuteHost=oItem;oItem=new ToolStripControlHostEx(PRI_oPnlSecond);oItem.AutoSize=false;
oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);
PRI_oSecondHost=oItem;PRI_oSecondHost.Visible=false;oItem=new ToolStripControlHostEx(PRI_oPnlWeek);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);
oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Insert(PRI_oMnuChartTool.Items.IndexOf(PRI_oMnuPeriod),oItem);PRI_oWeekHost=oItem;PRI_oWeekHost.Visible=false;
// From the filter panel onward, hosts are appended to the end of the strip instead of inserted
// before Period.
oItem=new ToolStripControlHostEx(PRI_oPnlFilter);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;
// A dark-gray "|" label follows the filter host as a divider. The filter, hide-empty-bars and
// interval hosts each get one, and the trade-bar host, added last, gets none.
oLbl=new ToolStripLabel();oLbl.Text="|";oLbl.ForeColor=Color.DarkGray;oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Add(oItem);PRI_oMnuChartTool.Items.Add(oLbl);
PRI_oTmHost=oItem;PRI_oTmDiv=oLbl;oItem=new ToolStripControlHostEx(PRI_oPnlHideEmptyBars);oItem.AutoSize=false;oItem.Padding=new Padding(-1);oItem.Margin=new Padding(-1);
oItem.BackColor=Color.Transparent;oLbl=new ToolStripLabel();oLbl.Text="|";oLbl.ForeColor=Color.DarkGray;oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Add(oItem);
// Only the filter and empty-bar dividers are kept in fields. The interval divider is added without
// a field reference.
PRI_oMnuChartTool.Items.Add(oLbl);PRI_oEmptyBarHost=oItem;PRI_oEmptyBarDiv=oLbl;oItem=new ToolStripControlHostEx(PRI_oPnlInterval);oItem.AutoSize=false;oItem.Padding=new Padding(-1);
oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;oLbl=new ToolStripLabel();oLbl.Text="|";oLbl.ForeColor=Color.DarkGray;oItem.BackColor=Color.Transparent;
PRI_oMnuChartTool.Items.Add(oItem);PRI_oMnuChartTool.Items.Add(oLbl);oItem=new ToolStripControlHostEx(PRI_oPnlShowTradebar);oItem.AutoSize=false;oItem.Padding=new Padding(-1);
// The final loop sets a transparent background on every item in the strip, including those not
// added here.
oItem.Margin=new Padding(-1);oItem.BackColor=Color.Transparent;PRI_oMnuChartTool.Items.Add(oItem);foreach(ToolStripItem oItem2 in PRI_oMnuChartTool.Items)oItem2.BackColor=Color.Transparent;
}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void DropDown_Closed(object oSender,ToolStripDropDownClosedEventArgs oArgs){ToggleMax(false);
// Closing the overflow drop-down ends Max editing and filter editing. DropDown_Paint fills the
// drop-down with PRI_oPnlChartTool2's gradient colors and angle, using a bell-shaped blend
// centered at 0.5 when BellShape is set. It draws a border only when BorderColor is not
// Color.Empty.
PRI_oTmFilter.ToggleEditing(false);}private void DropDown_Paint(object oSender,PaintEventArgs oArgs){try{Rectangle rcClient=(oSender as ToolStripDropDown).ClientRectangle;LinearGradientBrush brush=new LinearGradientBrush(rcClient,PRI_oPnlChartTool2.GradientColor1,
PRI_oPnlChartTool2.GradientColor2,PRI_oPnlChartTool2.Angle);if(PRI_oPnlChartTool2.BellShape)brush.SetSigmaBellShape(0.5f);oArgs.Graphics.FillRectangle(brush,
rcClient);if(PRI_oPnlChartTool2.BorderColor!=Color.Empty)ControlPaint.DrawBorder(oArgs.Graphics,rcClient,PRI_oPnlChartTool2.BorderColor,ButtonBorderStyle.Solid);}catch(System.Exception oEx)
{AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void SetupPeriodMenu(){try{PRI_oMnuPeriod.DropDownItems.Clear();ToolStripMenuItem oMenu;oMenu=new ToolStripMenuItem("&1 Minute");
// The period menu is cleared and rebuilt, and each item's tag is a length in minutes. The '&'
// marks the access key.
oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=1;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&2 Minute");oMenu.Click+=new EventHandler(oPeriod_Click);
oMenu.Tag=2;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&3 Minute");oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=3;PRI_oMnuPeriod.DropDownItems.Add(oMenu);
oMenu=new ToolStripMenuItem("&5 Minute");oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=5;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&10 Minute");
oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=10;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&15 Minute");oMenu.Click+=new EventHandler(oPeriod_Click);
oMenu.Tag=15;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&30 Minute");oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=30;PRI_oMnuPeriod.DropDownItems.Add(oMenu);
// Hourly is tagged 60 and 2 Hour is tagged 120.
oMenu=new ToolStripMenuItem("&Hourly");oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=60;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&2 Hour");
oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=2*60;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&4 Hour");oMenu.Click+=new EventHandler(oPeriod_Click);
// 4 Hour is tagged 240, and Daily is tagged 60*24 = 1440.
oMenu.Tag=4*60;PRI_oMnuPeriod.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&Daily");oMenu.Click+=new EventHandler(oPeriod_Click);oMenu.Tag=60*24;PRI_oMnuPeriod.DropDownItems.Add(oMenu);
}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void SetupLookBackMenu(){try{PRI_oMnuLookBack.DropDownItems.Clear();ToolStripMenuItem oMenu;oMenu=new ToolStripMenuItem("&5,000 non-empty bars");
// Six bar-count items, tagged 5,000 through 150,000, are added but hidden. They stay in the menu
// without being shown.
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=5000;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu.Visible=false;oMenu=new ToolStripMenuItem("&10,000 non-empty bars");
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=10000;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu.Visible=false;oMenu=new ToolStripMenuItem("&25,000 non-empty bars");
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=25000;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu.Visible=false;oMenu=new ToolStripMenuItem("&50,000 non-empty bars");
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=50000;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu.Visible=false;oMenu=new ToolStripMenuItem("&100,000 non-empty bars");
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=100000;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu.Visible=false;oMenu=new ToolStripMenuItem("&150,000 non-empty bars");
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=150000;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu.Visible=false;oMenu=new ToolStripMenuItem("&1 Day Lookback");
// The visible lookback items are tagged in days: 1, 7, 30, 90, 180, 365, 730, and FIVE_YR for five
// years. Separators group them.
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=1;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&1 Week Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);
oMenu.Tag=7;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&1 Month Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=30;
PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&3 Month Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=90;PRI_oMnuLookBack.DropDownItems.Add(oMenu);
oMenu=new ToolStripMenuItem("&6 Month Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=180;PRI_oMnuLookBack.DropDownItems.Add(oMenu);PRI_oMnuLookBack.DropDownItems.Add(new ToolStripSeparator());
oMenu=new ToolStripMenuItem("&1 Year Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=365;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&2 Year Lookback");
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=730;PRI_oMnuLookBack.DropDownItems.Add(oMenu);oMenu=new ToolStripMenuItem("&5 Year Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);
oMenu.Tag=FIVE_YR;PRI_oMnuLookBack.DropDownItems.Add(oMenu);PRI_oMnuLookBack.DropDownItems.Add(new ToolStripSeparator());oMenu=new ToolStripMenuItem("&Max Lookback");
// Max is tagged 0 and Custom is tagged -1, which sets both apart from the positive day counts.
oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=0;PRI_oMnuLookBack.DropDownItems.Add(oMenu);PRI_oMnuLookBack.DropDownItems.Add(new ToolStripSeparator());
oMenu=new ToolStripMenuItem("&Custom Lookback");oMenu.Click+=new EventHandler(oLookBack_Click);oMenu.Tag=-1;PRI_oMnuLookBack.DropDownItems.Add(oMenu);}catch(System.Exception oEx)
{AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void SetupStyleMenu(){try{PRI_oStyles.Clear();PRI_oChart.EnumPriceStyles();PRI_oMnuEquiVol.Tag=PriceStyle.prsEquiVolume;
// PRI_oStyles is emptied before the chart's EnumPriceStyles call. Each style item's tag holds its
// PriceStyle.
PRI_oMnuEquiVolShadow.Tag=PriceStyle.prsEquiVolumeShadow;PRI_oMnuBars.Tag=PriceStyle.prsHLC;PRI_oMnuCandlesticks.Tag=PriceStyle.prsHLC;PRI_oMnuCandleVol.Tag=PriceStyle.prsCandleVolume;
// Bars and Candlesticks both carry prsHLC, so the tag alone does not separate them.
PRI_oMnuKagi.Tag=PriceStyle.prsKagi;PRI_oMnuPointFigure.Tag=PriceStyle.prsPointFigure;PRI_oMnuRenko.Tag=PriceStyle.prsRenko;PRI_oMnuThreeLineBreak.Tag=PriceStyle.prsThreeLineBreak;
PRI_oMnuHeikinAshi.Tag=PriceStyle.prsHeikinAshi;}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private void SetupIndicatorMenu(){try{PRI_oIndicators.Clear();
// After the chart enumerates its indicators, fixed entries are added, each with IndProp(-1):
// volume, open, high, low, close, the VWAP and CI_DONCHI constants, and ask and bid volume. If any
// Add throws, the catch logs it and FillIndicators is skipped.
PRI_oChart.EnumIndicators();PRI_oIndicators.Add(VOLUME,new IndProp(-1));PRI_oIndicators.Add(OPEN,new IndProp(-1));PRI_oIndicators.Add(HIGH,new IndProp(-1));PRI_oIndicators.Add(LOW,
new IndProp(-1));PRI_oIndicators.Add(CLOSE,new IndProp(-1));PRI_oIndicators.Add(CI_VWAP,new IndProp(-1));PRI_oIndicators.Add(CI_DONCHI,new IndProp(-1));PRI_oIndicators.Add(
"Ask Volume",new IndProp(-1));PRI_oIndicators.Add("Bid Volume",new IndProp(-1));FillIndicators();}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}
}private void FillIndicators(){try{string sName;bool bOverlay;IndProp oIndInfo;for(int i=0;i<PRI_oIndicators.Count;i++){sName=PRI_oIndicators.Keys[i];oIndInfo=PRI_oIndicators[sName];
// FillIndicators walks the entries by index and stores the flag returned by SetupIndicatorMenu2 as
// each entry's bOverlay. CreateMenu wires each new item to oMenuClick, names it sKey when one is
// given, and returns null on any exception. oMenuClick passes AccessibleDescription to
// AddIndicator when it is set, and falls back to the item's Text otherwise.
bOverlay=SetupIndicatorMenu2(sName);oIndInfo.bOverlay=bOverlay;}}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}private ToolStripMenuItem CreateMenu(
string sName,string sKey=null){try{ToolStripMenuItem oMenu=new ToolStripMenuItem(sName);oMenu.Click+=new EventHandler(oMenuClick);if(sKey!=null)oMenu.Name=sKey;return oMenu;}catch
{return null;}}private void oMenuClick(object oSender,EventArgs oArgs){try{ToolStripMenuItem oMenuItem=oSender as ToolStripMenuItem;if(oMenuItem.AccessibleDescription!=
null)AddIndicator(oMenuItem.AccessibleDescription);else AddIndicator(oMenuItem.Text);}catch(System.Exception oEx){AppMain.PUB_oCommonFuns.addToLog(oEx);}}}}
