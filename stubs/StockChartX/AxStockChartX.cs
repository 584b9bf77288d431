// Stand-in for the StockChartX ActiveX chart control as seen through its WinForms wrapper
// (AxSTOCKCHARTXLib.AxStockChartX). The real control is a vendor renderer that cannot be had;
// this is a plain WinForms control with the members gallero calls. It keeps the panels, series,
// values, indicators and drawn objects it is given, answers questions about them from that state,
// draws the series plainly with GDI+ (AxStockChartX.Draw.cs) and raises the events gallero handles.
// Records are numbered from 1; series are numbered from 0 in get_SeriesName.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using STOCKCHARTXLib;

namespace AxSTOCKCHARTXLib
{
    public partial class AxStockChartX : Control
    {
        [Serializable]
        private class Panel
        {
            public double F1, F2;           // top and bottom as fractions of the plot height
            public bool UserScale;
            public double Max, Min;
        }

        [Serializable]
        private class Series
        {
            public string Name;
            public SeriesType Type;
            public int Panel;
            public bool Visible = true;
            public int Color = -1;
            public int Weight = 1;
            public int Style;
            public List<double> Dates = new List<double>();
            public List<double> Values = new List<double>();
            public bool IsIndicator;
            public Indicator Kind;
            public Dictionary<int, string> PropStr = new Dictionary<int, string>();
            public Dictionary<int, int> PropInt = new Dictionary<int, int>();
            public Dictionary<int, int> BarColors = new Dictionary<int, int>();
            public double LastTick = NullValue;
        }

        [Serializable]
        private class ChartObject
        {
            public string Name;
            public ObjectType Type;
            public int Panel;
            public int Rec1, Rec2;
            public double Val1, Val2;
            public uint Color;
            public bool HasColor;
            public int Style;
            public int Weight = 1;
            public bool Selectable = true;
            public ZOrder Order;
            public bool Filled;
            public string Text;
            public string File;
            public bool Symbol;
            public bool StaticText;
            public int X, Y;
            public bool UserDrawn;
            public bool IsStudy;
            public StudyType Study;
            public Dictionary<short, double> Params = new Dictionary<short, double>();
        }

        [Serializable]
        private class State
        {
            public List<Panel> Panels = new List<Panel>();
            public List<Series> Series = new List<Series>();
            public List<ChartObject> Objects = new List<ChartObject>();
            public int First, Last;
            public PriceStyle Style;
            public ScaleType Scale;
        }

        // The "no value" marker gallero stores in series (its NULL_VALUE).
        private const double NullValue = -987654321.0;

        private State PRI_oState = new State();
        private readonly Dictionary<int, double> PRI_oPriceStyleParams = new Dictionary<int, double>();

        public AxStockChartX()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.Black;
            Size = new Size(400, 300);
        }

        #region Events

        public event _DStockChartXEvents_MouseMoveEventHandler MouseMoveEvent;
        public event EventHandler DoubleClickEvent;
        public event EventHandler ShowDialog;
        public event EventHandler DialogCancel;
        public event EventHandler HideDialog;
        public event _DStockChartXEvents_SeriesMovedEventHandler SeriesMoved;
        public event _DStockChartXEvents_DeleteSeriesEventHandler DeleteSeries;
        public event EventHandler OnLButtonDown;
        public event EventHandler OnRButtonDown;
        public event EventHandler OnLButtonUp;
        public event _DStockChartXEvents_PaintEventHandler PaintEvent;
        public event _DStockChartXEvents_ItemRightClickEventHandler ItemRightClick;
        public event _DStockChartXEvents_ItemLeftClickEventHandler ItemLeftClick;
        public event _DStockChartXEvents_ItemDoubleClickEventHandler ItemDoubleClick;
        public event _DStockChartXEvents_EnumIndicatorEventHandler EnumIndicator;
        public event _DStockChartXEvents_SelectSeriesEventHandler SelectSeries;
        public event _DStockChartXEvents_EnumPriceStyleEventHandler EnumPriceStyle;
        public event _DStockChartXEvents_EnumSeriesEventHandler EnumSeriesEvent;
        public event _DStockChartXEvents_UserDrawingCompleteEventHandler UserDrawingComplete;
        public event _DStockChartXEvents_CustomIndicatorNeedDataEventHandler CustomIndicatorNeedData;
        public event _DStockChartXEvents_ItemMouseMoveEventHandler ItemMouseMove;
        public event EventHandler Zoom;
        public event EventHandler Scroll;

        #endregion

        #region Appearance

        private Color PRI_oUpColor = Color.Lime, PRI_oDownColor = Color.Red, PRI_oChartBackColor = Color.Black,
            PRI_oChartForeColor = Color.White, PRI_oGridColor = Color.DimGray, PRI_oLineColor = Color.Yellow,
            PRI_oSepColor = Color.Gray, PRI_oGradTop = Color.Empty, PRI_oGradBottom = Color.Empty,
            PRI_oValueTop = Color.Empty, PRI_oValueBottom = Color.Empty;
        private bool PRI_bThreeD, PRI_bXGrid = true, PRI_bYGrid = true, PRI_bTitles = true, PRI_bSeparators = true,
            PRI_bDarvas, PRI_bRecordLabels, PRI_bVolUpDown;
        private int PRI_iBarWidth = 5, PRI_iRightSpace = 20, PRI_iPrecision = 2, PRI_iAlignment = 2, PRI_iTextSize = 8;
        private string PRI_sTextFont = "Arial";

        private void Set<T>(ref T oField, T oValue) { oField = oValue; Invalidate(); }

        public Color UpColor { get { return PRI_oUpColor; } set { Set(ref PRI_oUpColor, value); } }
        public Color DownColor { get { return PRI_oDownColor; } set { Set(ref PRI_oDownColor, value); } }
        public Color ChartBackColor { get { return PRI_oChartBackColor; } set { Set(ref PRI_oChartBackColor, value); } }
        public Color ChartForeColor { get { return PRI_oChartForeColor; } set { Set(ref PRI_oChartForeColor, value); } }
        public Color Gridcolor { get { return PRI_oGridColor; } set { Set(ref PRI_oGridColor, value); } }
        public Color LineColor { get { return PRI_oLineColor; } set { PRI_oLineColor = value; } }
        public Color HorizontalSeparatorColor { get { return PRI_oSepColor; } set { Set(ref PRI_oSepColor, value); } }
        public Color BackGradientTop { get { return PRI_oGradTop; } set { Set(ref PRI_oGradTop, value); } }
        public Color BackGradientBottom { get { return PRI_oGradBottom; } set { Set(ref PRI_oGradBottom, value); } }
        public Color ValueViewGradientTop { get { return PRI_oValueTop; } set { Set(ref PRI_oValueTop, value); } }
        public Color ValueViewGradientBottom { get { return PRI_oValueBottom; } set { Set(ref PRI_oValueBottom, value); } }
        public bool ThreeDStyle { get { return PRI_bThreeD; } set { Set(ref PRI_bThreeD, value); } }
        public bool XGrid { get { return PRI_bXGrid; } set { Set(ref PRI_bXGrid, value); } }
        public bool YGrid { get { return PRI_bYGrid; } set { Set(ref PRI_bYGrid, value); } }
        public bool DisplayTitles { get { return PRI_bTitles; } set { Set(ref PRI_bTitles, value); } }
        public bool HorizontalSeparators { get { return PRI_bSeparators; } set { Set(ref PRI_bSeparators, value); } }
        public bool DarvasBoxes { get { return PRI_bDarvas; } set { Set(ref PRI_bDarvas, value); } }
        public double DarvasStopPercent { get; set; }
        public bool ShowRecordsForXLabels { get { return PRI_bRecordLabels; } set { Set(ref PRI_bRecordLabels, value); } }
        public bool UseVolumeUpDownColors { get { return PRI_bVolUpDown; } set { Set(ref PRI_bVolUpDown, value); } }
        public bool RealTimeXLabels { get; set; }
        public bool DisplayInfoText { get; set; }
        public bool IgnoreSeriesLengthErrors { get; set; }
        public int BarWidth { get { return PRI_iBarWidth; } set { Set(ref PRI_iBarWidth, Math.Max(1, value)); } }
        public int RightDrawingSpacePixels { get { return PRI_iRightSpace; } set { Set(ref PRI_iRightSpace, Math.Max(0, value)); } }
        public int ScalePrecision { get { return PRI_iPrecision; } set { Set(ref PRI_iPrecision, Math.Max(0, value)); } }
        // 1 puts the value scale on the left, any other value on the right.
        public int Alignment { get { return PRI_iAlignment; } set { Set(ref PRI_iAlignment, value); } }
        public string TextAreaFontName { get { return PRI_sTextFont; } set { Set(ref PRI_sTextFont, value); } }
        public int TextAreaFontSize { get { return PRI_iTextSize; } set { Set(ref PRI_iTextSize, value); } }
        public PriceStyle PriceStyle { get { return PRI_oState.Style; } set { PRI_oState.Style = value; Invalidate(); } }
        public ScaleType ScaleType { get { return PRI_oState.Scale; } set { PRI_oState.Scale = value; Invalidate(); } }

        public void set_PriceStyleParam(int iIndex, double dValue)
        {
            PRI_oPriceStyleParams[iIndex] = dValue;
        }

        #endregion

        #region Panels

        public int PanelCount { get { return PRI_oState.Panels.Count; } }

        public int AddChartPanel()
        {
            PRI_oState.Panels.Add(new Panel());
            LayoutPanels();
            return PRI_oState.Panels.Count - 1;
        }

        // The first panel gets three shares of the height, every other panel one.
        private void LayoutPanels()
        {
            List<Panel> oPanels = PRI_oState.Panels;
            double dShares = oPanels.Count + 2, dTop = 0;
            for (int i = 0; i < oPanels.Count; i++)
            {
                double dHeight = (i == 0 ? 3 : 1) / dShares;
                oPanels[i].F1 = dTop;
                oPanels[i].F2 = dTop + dHeight;
                dTop += dHeight;
            }
        }

        private Panel GetPanel(int iPanel)
        {
            while (iPanel >= PRI_oState.Panels.Count)
                AddChartPanel();
            return PRI_oState.Panels[Math.Max(0, iPanel)];
        }

        public int get_PanelY1(int iPanel)
        {
            return iPanel >= 0 && iPanel < PanelCount ? (int)(PRI_oState.Panels[iPanel].F1 * PlotHeight) : 0;
        }

        public int get_PanelY2(int iPanel)
        {
            return iPanel >= 0 && iPanel < PanelCount ? (int)(PRI_oState.Panels[iPanel].F2 * PlotHeight) : 0;
        }

        public void set_PanelY1(int iPanel, int iY)
        {
            if (iPanel >= 0 && iPanel < PanelCount && PlotHeight > 0)
                PRI_oState.Panels[iPanel].F1 = Math.Max(0, Math.Min(1, iY / (double)PlotHeight));
        }

        public void set_PanelY2(int iPanel, int iY)
        {
            if (iPanel >= 0 && iPanel < PanelCount && PlotHeight > 0)
                PRI_oState.Panels[iPanel].F2 = Math.Max(0, Math.Min(1, iY / (double)PlotHeight));
        }

        // Panels left without series are dropped and the later ones renumbered.
        private void DropEmptyPanels()
        {
            for (int i = PRI_oState.Panels.Count - 1; i >= 0; i--)
            {
                if (PRI_oState.Series.Exists(s => s.Panel == i))
                    continue;
                PRI_oState.Panels.RemoveAt(i);
                foreach (Series oS in PRI_oState.Series)
                    if (oS.Panel > i) oS.Panel--;
                foreach (ChartObject oO in PRI_oState.Objects)
                    if (oO.Panel > i) oO.Panel--;
                PRI_oState.Objects.RemoveAll(o => o.Panel == i && !o.StaticText);
                LayoutPanels();
            }
        }

        public void SetYScale(int iPanel, double dMax, double dMin)
        {
            Panel oPanel = GetPanel(iPanel);
            oPanel.UserScale = true;
            oPanel.Max = dMax;
            oPanel.Min = dMin;
        }

        public void ResetYScale(int iPanel)
        {
            if (iPanel >= 0 && iPanel < PanelCount)
                PRI_oState.Panels[iPanel].UserScale = false;
        }

        #endregion

        #region Series

        public int SeriesCount { get { return PRI_oState.Series.Count; } }

        public int RecordCount
        {
            get
            {
                int iCount = 0;
                foreach (Series oS in PRI_oState.Series)
                    iCount = Math.Max(iCount, oS.Values.Count);
                return iCount;
            }
        }

        private Series Find(string sName)
        {
            return PRI_oState.Series.Find(s => s.Name == sName);
        }

        // A name the chart does not hold gives a detached series: settings made on it are lost
        // and reads give the defaults.
        private Series Get(string sName)
        {
            return Find(sName) ?? new Series { Name = sName };
        }

        // A name already held keeps its series.
        public void AddSeries(string sName, SeriesType oType, int iPanel)
        {
            if (Find(sName) != null)
                return;
            GetPanel(iPanel);
            PRI_oState.Series.Add(new Series { Name = sName, Type = oType, Panel = iPanel });
        }

        public string get_SeriesName(int iIndex)
        {
            return iIndex >= 0 && iIndex < SeriesCount ? PRI_oState.Series[iIndex].Name : "";
        }

        public int GetPanelBySeriesName(string sName)
        {
            Series oS = Find(sName);
            return oS == null ? -1 : oS.Panel;
        }

        public void AppendValue(string sName, double dJDate, double dValue)
        {
            Series oS = Get(sName);
            oS.Dates.Add(dJDate);
            oS.Values.Add(dValue);
        }

        public void EditValueByRecord(string sName, int iRecord, double dValue)
        {
            Series oS = Get(sName);
            if (iRecord >= 1 && iRecord <= oS.Values.Count)
                oS.Values[iRecord - 1] = dValue;
        }

        public void EditValue(string sName, double dJDate, double dValue)
        {
            Series oS = Get(sName);
            int i = oS.Dates.IndexOf(dJDate);
            if (i >= 0)
                oS.Values[i] = dValue;
        }

        public double GetValue(string sName, int iRecord)
        {
            Series oS = Find(sName);
            if (oS == null || iRecord < 1 || iRecord > oS.Values.Count)
                return NullValue;
            return oS.Values[iRecord - 1];
        }

        public double GetJDate(string sName, int iRecord)
        {
            Series oS = Find(sName);
            List<double> oDates = oS == null || oS.Dates.Count == 0 ? MainDates() : oS.Dates;
            if (iRecord < 1 || iRecord > oDates.Count)
                return NullValue;
            return oDates[iRecord - 1];
        }

        // Dates of the longest series: the chart's time axis.
        private List<double> MainDates()
        {
            List<double> oDates = new List<double>();
            foreach (Series oS in PRI_oState.Series)
                if (oS.Dates.Count > oDates.Count) oDates = oS.Dates;
            return oDates;
        }

        public int GetRecordByJDate(double dJDate)
        {
            List<double> oDates = MainDates();
            for (int i = 0; i < oDates.Count; i++)
                if (oDates[i] >= dJDate) return i + 1;
            return -1;
        }

        public double GetMaxValue(string sName)
        {
            return Extreme(Get(sName), 1, RecordCount, true);
        }

        public double GetMinValue(string sName)
        {
            return Extreme(Get(sName), 1, RecordCount, false);
        }

        public double GetVisibleMaxValue(string sName)
        {
            return Extreme(Get(sName), FirstVisibleRecord, LastVisibleRecord, true);
        }

        public double GetVisibleMinValue(string sName)
        {
            return Extreme(Get(sName), FirstVisibleRecord, LastVisibleRecord, false);
        }

        private static double Extreme(Series oS, int iFrom, int iTo, bool bMax)
        {
            double dResult = bMax ? double.MinValue : double.MaxValue;
            for (int i = Math.Max(1, iFrom); i <= Math.Min(iTo, oS.Values.Count); i++)
            {
                double d = oS.Values[i - 1];
                if (d == NullValue) continue;
                dResult = bMax ? Math.Max(dResult, d) : Math.Min(dResult, d);
            }
            return dResult == double.MinValue || dResult == double.MaxValue ? NullValue : dResult;
        }

        public SeriesType get_SeriesType(string sName) { return Get(sName).Type; }
        public void set_SeriesType(string sName, SeriesType oType) { Get(sName).Type = oType; }
        public bool get_SeriesVisible(string sName) { return Get(sName).Visible; }
        public void set_SeriesVisible(string sName, bool bVisible) { Get(sName).Visible = bVisible; }
        public int get_SeriesColor(string sName) { return Get(sName).Color; }
        public void set_SeriesColor(string sName, int iColor) { Get(sName).Color = iColor; }
        public int get_SeriesWeight(string sName) { return Get(sName).Weight; }
        public void set_SeriesWeight(string sName, int iWeight) { Get(sName).Weight = iWeight; }
        public int get_SeriesStyle(string sName) { return Get(sName).Style; }
        public void set_SeriesStyle(string sName, int iStyle) { Get(sName).Style = iStyle; }

        public void set_BarColor(int iRecord, string sName, int iColor)
        {
            Get(sName).BarColors[iRecord] = iColor;
        }

        public void ResetBarColors()
        {
            foreach (Series oS in PRI_oState.Series)
                oS.BarColors.Clear();
        }

        public void MoveSeries(string sName, int iPanel, int iParentPanel)
        {
            Series oS = Get(sName);
            GetPanel(iPanel);
            oS.Panel = iPanel;
            DropEmptyPanels();
        }

        public void RemoveSeries(string sName)
        {
            Series oS = Find(sName);
            if (oS == null) return;
            PRI_oState.Series.Remove(oS);
            if (SelectedKey == sName) SelectedKey = "";
            DropEmptyPanels();
        }

        public void RemoveAllSeries()
        {
            PRI_oState.Series.Clear();
            PRI_oState.Panels.Clear();
            PRI_oState.Objects.RemoveAll(o => !o.StaticText);
            PRI_oState.First = PRI_oState.Last = 0;
            SelectedKey = "";
        }

        // Empties every series but keeps the series and their settings.
        public void ClearAllSeries()
        {
            foreach (Series oS in PRI_oState.Series)
            {
                oS.Dates.Clear();
                oS.Values.Clear();
                oS.BarColors.Clear();
            }
            PRI_oState.First = PRI_oState.Last = 0;
        }

        public void ShowLastTick(string sName, double dValue)
        {
            Series oS = Find(sName);
            if (oS == null) return;
            oS.LastTick = dValue;
            if (PRI_oPaintGraphics != null)
                DrawLastTick(PRI_oPaintGraphics, oS);
        }

        public void EnumSeries()
        {
            // One event is raised per series, but each event argument is built without that
            // series' name, so a handler cannot tell the series apart; the real control reports
            // each series by name.
            foreach (Series oS in PRI_oState.Series.ToArray())
                EnumSeriesEvent?.Invoke(this, new _DStockChartXEvents_EnumSeriesEvent());
        }

        #endregion

        #region Indicators

        private static readonly string[] PRI_sIndicatorNames = { "Simple Moving Average" };

        public void EnumIndicators()
        {
            // Only the simple moving average is reported here, while the real control reports each
            // of its many built-in indicators through this event.
            EnumIndicator?.Invoke(this, new _DStockChartXEvents_EnumIndicatorEvent(PRI_sIndicatorNames[0], (int)Indicator.MovingAverage));
        }

        public void EnumPriceStyles()
        {
            // Only two price styles are reported here, while the real control offers and reports
            // more price styles than these two.
            foreach (PriceStyle oStyle in new[] { PriceStyle.priceStyleStandard, PriceStyle.prsHeikinAshi })
                EnumPriceStyle?.Invoke(this, new _DStockChartXEvents_EnumPriceStyleEvent(oStyle.ToString(), (int)oStyle));
        }

        public void AddIndicatorSeries(Indicator oKind, string sName, int iPanel, bool bUserParams)
        {
            AddSeries(sName, SeriesType.stLineChart, iPanel);
            Series oS = Find(sName);
            oS.IsIndicator = true;
            oS.Kind = oKind;
            if (oKind == Indicator.MovingAverage)
            {
                oS.PropInt[2] = 14;
                Series oSource = PRI_oState.Series.Find(o => !o.IsIndicator && o.Name.EndsWith(".Close", StringComparison.OrdinalIgnoreCase)) ?? PRI_oState.Series[0];
                oS.PropStr[1] = oSource.Name;
            }
        }

        public int GetIndicatorCountByType(Indicator oKind)
        {
            return PRI_oState.Series.FindAll(s => s.IsIndicator && s.Kind == oKind).Count;
        }

        public void set_IndPropStr(string sName, int iIndex, string sValue) { Get(sName).PropStr[iIndex] = sValue; }
        public string get_IndPropStr(string sName, int iIndex)
        {
            string s;
            return Get(sName).PropStr.TryGetValue(iIndex, out s) ? s : "";
        }
        public void set_IndPropInt(string sName, int iIndex, int iValue) { Get(sName).PropInt[iIndex] = iValue; }
        public short get_IndPropInt(string sName, int iIndex)
        {
            int i;
            return Get(sName).PropInt.TryGetValue(iIndex, out i) ? (short)i : (short)0;
        }

        // Parameters a custom indicator shows in its dialog; kept with the indicator's properties.
        public void AddCustomIndDlgIndPropInt(string sName, ParamType oType, int iValue) { Get(sName).PropInt[(int)oType] = iValue; }
        public void AddCustomIndDlgIndPropStr(string sName, ParamType oType, string sValue) { Get(sName).PropStr[(int)oType] = sValue; }
        public void AddCustomIndDlgIndPropDbl(string sName, ParamType oType, double dValue) { Get(sName).PropInt[(int)oType] = (int)dValue; }

        // With bShift the values are appended after those already held; otherwise they replace them.
        public void SetCustomIndicatorData(string sName, double[] dValues, bool bShift)
        {
            Series oS = Get(sName);
            if (!bShift)
                oS.Values.Clear();
            oS.Values.AddRange(dValues);
            oS.Dates = new List<double>(MainDates().GetRange(0, Math.Min(MainDates().Count, oS.Values.Count)));
        }

        private void CalculateIndicators()
        {
            foreach (Series oS in PRI_oState.Series.ToArray())
            {
                if (!oS.IsIndicator) continue;
                if (oS.Kind == Indicator.ciCustom || oS.Kind == Indicator.ciCustomNoStretch)
                {
                    if (oS.Values.Count != RecordCount)
                        CustomIndicatorNeedData?.Invoke(this, new _DStockChartXEvents_CustomIndicatorNeedDataEvent(oS.Name));
                    continue;
                }
                string sSource;
                Series oSrc = oS.PropStr.TryGetValue(1, out sSource) ? Find(sSource) : null;
                oS.Values.Clear();
                oS.Dates.Clear();
                if (oSrc == null) continue;
                int iPeriod = oS.Kind == Indicator.MovingAverage && oS.PropInt.ContainsKey(2) ? Math.Max(1, oS.PropInt[2]) : 1;
                double dSum = 0;
                int iCount = 0;
                for (int i = 0; i < oSrc.Values.Count; i++)
                {
                    double d = oSrc.Values[i];
                    if (d != NullValue) { dSum += d; iCount++; }
                    if (i >= iPeriod && oSrc.Values[i - iPeriod] != NullValue) { dSum -= oSrc.Values[i - iPeriod]; iCount--; }
                    oS.Values.Add(i >= iPeriod - 1 && iCount > 0 ? dSum / iCount : NullValue);
                    oS.Dates.Add(i < oSrc.Dates.Count ? oSrc.Dates[i] : NullValue);
                }
            }
        }

        // A plain dialog listing the indicator's numeric properties.
        public void ShowIndicatorDialog(string sName)
        {
            Series oS = Find(sName);
            if (oS == null) return;
            ShowDialog?.Invoke(this, EventArgs.Empty);
            using (Form oForm = new Form { Text = sName, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, Width = 260 })
            {
                List<KeyValuePair<int, NumericUpDown>> oFields = new List<KeyValuePair<int, NumericUpDown>>();
                int iY = 10;
                foreach (KeyValuePair<int, int> oProp in oS.PropInt)
                {
                    oForm.Controls.Add(new Label { Text = "Parameter " + oProp.Key, Left = 10, Top = iY + 3, Width = 100 });
                    NumericUpDown oNum = new NumericUpDown { Left = 120, Top = iY, Width = 100, Minimum = -100000, Maximum = 100000, Value = oProp.Value };
                    oForm.Controls.Add(oNum);
                    oFields.Add(new KeyValuePair<int, NumericUpDown>(oProp.Key, oNum));
                    iY += 28;
                }
                Button oOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 60, Top = iY + 10 };
                Button oCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 140, Top = iY + 10 };
                oForm.Controls.Add(oOk);
                oForm.Controls.Add(oCancel);
                oForm.AcceptButton = oOk;
                oForm.CancelButton = oCancel;
                oForm.Height = iY + 90;
                if (oForm.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    foreach (KeyValuePair<int, NumericUpDown> oField in oFields)
                        oS.PropInt[oField.Key] = (int)oField.Value.Value;
                    HideDialog?.Invoke(this, EventArgs.Empty);
                    Update();
                }
                else
                {
                    DialogCancel?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Objects

        private ChartObject FindObject(string sName)
        {
            return PRI_oState.Objects.Find(o => o.Name == sName);
        }

        private ChartObject PutObject(string sName, ObjectType oType, int iPanel)
        {
            ChartObject oO = FindObject(sName);
            if (oO == null)
            {
                oO = new ChartObject { Name = sName, Type = oType };
                PRI_oState.Objects.Add(oO);
            }
            oO.Panel = iPanel;
            return oO;
        }

        public void DrawTrendLine(int iPanel, double dValue1, int iRecord1, double dValue2, int iRecord2, string sKey)
        {
            ChartObject oO = PutObject(sKey, ObjectType.dcTrendLine, iPanel);
            oO.Rec1 = iRecord1; oO.Val1 = dValue1; oO.Rec2 = iRecord2; oO.Val2 = dValue2;
        }

        public void SetObjectPosition(ObjectType oType, string sKey, int iRecord1, double dValue1, int iRecord2, double dValue2)
        {
            ChartObject oO = FindObject(sKey);
            if (oO == null) return;
            oO.Rec1 = iRecord1; oO.Val1 = dValue1; oO.Rec2 = iRecord2; oO.Val2 = dValue2;
        }

        public void AddSymbolObject(int iPanel, double dValue, int iRecord, SymbolType oSymbol, string sKey, string sText)
        {
            ChartObject oO = PutObject(sKey, ObjectType.dcSymbolObject, iPanel);
            oO.Symbol = true; oO.Rec1 = oO.Rec2 = iRecord; oO.Val1 = oO.Val2 = dValue; oO.Text = sText;
            oO.Style = (int)oSymbol;
        }

        public void AddSymbolObjectFromFile(int iPanel, double dValue, int iRecord, string sFile, string sKey, string sText)
        {
            ChartObject oO = PutObject(sKey, ObjectType.dcSymbolObjectFromFile, iPanel);
            oO.Symbol = true; oO.Rec1 = oO.Rec2 = iRecord; oO.Val1 = oO.Val2 = dValue; oO.Text = sText; oO.File = sFile;
        }

        public void RemoveSymbolObject(string sKey)
        {
            PRI_oState.Objects.RemoveAll(o => o.Name == sKey && o.Symbol);
        }

        public void AddStaticText(int iPanel, string sKey, string sText, uint iColor, bool bDisplayBeforeData, int iX, int iY)
        {
            ChartObject oO = PutObject(sKey, ObjectType.otChartObj, iPanel);
            oO.StaticText = true; oO.Text = sText; oO.Color = iColor; oO.HasColor = true; oO.X = iX; oO.Y = iY;
            oO.Order = bDisplayBeforeData ? ZOrder.zAlwaysBack : ZOrder.ZORDER_TOP;
        }

        public void RemoveObject(ObjectType oType, string sKey)
        {
            PRI_oState.Objects.RemoveAll(o => o.Name == sKey);
            if (SelectedKey == sKey) SelectedKey = "";
        }

        // Removes what the user drew (studies, trend lines, text); objects the program placed stay.
        public void ClearDrawings()
        {
            PRI_oState.Objects.RemoveAll(o => o.UserDrawn);
        }

        // Callers pass the OLE colour both as int and as uint.
        public void set_ObjectColor(ObjectType oType, string sKey, long iColor)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) { oO.Color = (uint)iColor; oO.HasColor = true; }
        }

        public Color get_ObjectColor(ObjectType oType, string sKey)
        {
            ChartObject oO = FindObject(sKey);
            return oO == null ? Color.Empty : ObjectColor(oO);
        }

        public void set_ObjectSelectable(ObjectType oType, string sKey, bool bSelectable)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) oO.Selectable = bSelectable;
        }

        public void set_ObjectStyle(ObjectType oType, string sKey, int iStyle)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) oO.Style = iStyle;
        }

        public int get_ObjectStyle(ObjectType oType, string sKey)
        {
            ChartObject oO = FindObject(sKey);
            return oO == null ? 0 : oO.Style;
        }

        public void set_ObjectWeight(ObjectType oType, string sKey, int iWeight)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) oO.Weight = iWeight;
        }

        public int get_ObjectWeight(ObjectType oType, string sKey)
        {
            ChartObject oO = FindObject(sKey);
            return oO == null ? 0 : oO.Weight;
        }

        public void set_ObjectZOrder(string sKey, ObjectType oType, ZOrder oOrder)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) oO.Order = oOrder;
        }

        public void set_ObjectFillStyle(string sKey, ObjectType oType, FillStyle oFill)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) oO.Filled = oFill == FillStyle.fsSolidColor;
        }

        public void set_LineStudyParam(string sKey, short iIndex, double dValue)
        {
            ChartObject oO = FindObject(sKey);
            if (oO != null) oO.Params[iIndex] = dValue;
        }

        public double get_LineStudyParam(string sKey, short iIndex)
        {
            ChartObject oO = FindObject(sKey);
            double d;
            return oO != null && oO.Params.TryGetValue(iIndex, out d) ? d : -1;
        }

        #endregion

        #region User drawing

        private enum DrawMode { None, Study, TrendLine, Text, Zoom }
        private DrawMode PRI_eDrawMode = DrawMode.None;
        private string PRI_sDrawKey;
        private StudyType PRI_oDrawStudy;

        // The next press and release of the left button on the chart place the study.
        public void DrawLineStudy(StudyType oStudy, string sKey)
        {
            PRI_eDrawMode = DrawMode.Study; PRI_sDrawKey = sKey; PRI_oDrawStudy = oStudy;
        }

        public void AddUserTrendLine(string sKey)
        {
            PRI_eDrawMode = DrawMode.TrendLine; PRI_sDrawKey = sKey; PRI_oDrawStudy = StudyType.Line;
        }

        public void AddUserDefinedText(string sKey)
        {
            PRI_eDrawMode = DrawMode.Text; PRI_sDrawKey = sKey; PRI_oDrawStudy = StudyType.Line;
        }

        public void ZoomUserDefined()
        {
            PRI_eDrawMode = DrawMode.Zoom;
        }

        #endregion

        #region Visible range, scrolling, zoom

        public int FirstVisibleRecord
        {
            get { int iCount = RecordCount; return iCount == 0 ? 0 : Math.Max(1, Math.Min(PRI_oState.First < 1 ? 1 : PRI_oState.First, LastVisibleRecord)); }
            set { PRI_oState.First = value; }
        }

        // 0 keeps the last visible record at the end of the data.
        public int LastVisibleRecord
        {
            get { int iCount = RecordCount; return PRI_oState.Last < 1 || PRI_oState.Last > iCount ? iCount : PRI_oState.Last; }
            set { PRI_oState.Last = value; }
        }

        public int VisibleRecordCount
        {
            get { return RecordCount == 0 ? 0 : LastVisibleRecord - FirstVisibleRecord + 1; }
        }

        public void ScrollLeft(int iRecords)
        {
            int iFirst = FirstVisibleRecord, iLast = LastVisibleRecord;
            int iShift = Math.Min(iRecords, iFirst - 1);
            if (iShift <= 0) return;
            PRI_oState.First = iFirst - iShift;
            PRI_oState.Last = iLast - iShift;
        }

        public void ScrollRight(int iRecords)
        {
            int iFirst = FirstVisibleRecord, iLast = LastVisibleRecord;
            int iShift = Math.Min(iRecords, RecordCount - iLast);
            if (iShift <= 0) return;
            PRI_oState.First = iFirst + iShift;
            PRI_oState.Last = iLast + iShift;
        }

        public void ResetZoom()
        {
            PRI_oState.First = PRI_oState.Last = 0;
            Invalidate();
        }

        #endregion

        #region Dates

        // Julian day numbers, counted the way gallero's own TimeBars.ToJulianDate counts them.
        private const double JulianOffset = 2415018.5;

        public double ToJulianDate(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond)
        {
            return new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond).ToOADate() + JulianOffset;
        }

        public string FromJulianDate(double dJDate)
        {
            return DateTime.FromOADate(dJDate - JulianOffset).ToString("MM/dd/yyyy HH:mm:ss");
        }

        #endregion

        #region Refresh, files, printing

        // Recomputes the indicators and repaints: the explicit refresh the chart's callers ask for.
        public new void Update()
        {
            CalculateIndicators();
            Invalidate();
            base.Update();
        }

        public void SaveFile(string sFile)
        {
            using (FileStream oStream = new FileStream(sFile, FileMode.Create))
                new BinaryFormatter().Serialize(oStream, PRI_oState);
        }

        public void LoadFile(string sFile)
        {
            using (FileStream oStream = new FileStream(sFile, FileMode.Open))
                PRI_oState = (State)new BinaryFormatter().Deserialize(oStream);
            SelectedKey = "";
            Invalidate();
        }

        public void SaveChartBitmap(string sFile)
        {
            using (Bitmap oBmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                DrawToBitmap(oBmp, new Rectangle(0, 0, oBmp.Width, oBmp.Height));
                oBmp.Save(sFile);
            }
        }

        public void PrintChart()
        {
            using (Bitmap oBmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            using (System.Drawing.Printing.PrintDocument oDoc = new System.Drawing.Printing.PrintDocument())
            {
                DrawToBitmap(oBmp, new Rectangle(0, 0, oBmp.Width, oBmp.Height));
                oDoc.PrintPage += (s, e) => e.Graphics.DrawImage(oBmp, e.MarginBounds.Location);
                oDoc.Print();
            }
        }

        #endregion
    }
}
