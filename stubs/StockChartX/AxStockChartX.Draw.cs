// Stand-in for the StockChartX ActiveX chart control (AxSTOCKCHARTXLib.AxStockChartX), second
// part: pixel mapping, plain GDI+ drawing of panels, series and objects, hit testing, and the
// mouse and keyboard events the chart raises.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using STOCKCHARTXLib;

namespace AxSTOCKCHARTXLib
{
    public partial class AxStockChartX
    {
        private const int ScaleWidth = 60, LabelHeight = 16, HitDistance = 4;

        private Graphics PRI_oPaintGraphics;
        private readonly Dictionary<string, Image> PRI_oImages = new Dictionary<string, Image>();

        public string SelectedKey { get; private set; } = "";
        public int SelectedType { get; private set; }

        #region Pixel mapping

        private int PlotHeight { get { return Math.Max(1, Height - LabelHeight); } }
        public int WorkspaceLeft { get { return Alignment == 1 ? ScaleWidth : 0; } }
        private int PlotRight { get { return Alignment == 1 ? Width : Width - ScaleWidth; } }

        private double Slot
        {
            get { return Math.Max(1.0, PlotRight - RightDrawingSpacePixels - WorkspaceLeft) / Math.Max(1, VisibleRecordCount); }
        }

        public int GetXPixel(int iRecord)
        {
            return (int)(WorkspaceLeft + (iRecord - FirstVisibleRecord + 0.5) * Slot);
        }

        private int RecordAt(int iX)
        {
            return FirstVisibleRecord + (int)Math.Floor((iX - WorkspaceLeft) / Slot);
        }

        private int PanelAt(int iY)
        {
            for (int i = 0; i < PanelCount; i++)
                if (iY >= get_PanelY1(i) && iY <= get_PanelY2(i)) return i;
            return PanelCount > 0 ? 0 : -1;
        }

        private bool LogScale(double dMin)
        {
            return dMin > 0 && (ScaleType == ScaleType.scaleLogarithmic || ScaleType == ScaleType.scLog || ScaleType == ScaleType.scaleSemiLog);
        }

        private void Range(int iPanel, out double dMin, out double dMax)
        {
            Panel oPanel = GetPanel(iPanel);
            if (oPanel.UserScale && oPanel.Max > oPanel.Min)
            {
                dMin = oPanel.Min; dMax = oPanel.Max;
                return;
            }
            dMin = double.MaxValue; dMax = double.MinValue;
            int iFirst = FirstVisibleRecord, iLast = LastVisibleRecord;
            foreach (Series oS in PRI_oState.Series)
            {
                if (oS.Panel != iPanel || !oS.Visible) continue;
                for (int i = Math.Max(1, iFirst); i <= Math.Min(iLast, oS.Values.Count); i++)
                {
                    double d = oS.Values[i - 1];
                    if (d == NullValue) continue;
                    dMin = Math.Min(dMin, d); dMax = Math.Max(dMax, d);
                }
            }
            if (dMin > dMax) { dMin = 0; dMax = 1; }
            if (IsVolumePanel(iPanel)) dMin = Math.Min(0, dMin);
            double dPad = (dMax - dMin) * 0.05;
            if (dPad == 0) dPad = Math.Abs(dMax) * 0.01 + 0.01;
            dMin -= dMin == 0 ? 0 : dPad; dMax += dPad;
        }

        private bool IsVolumePanel(int iPanel)
        {
            return PRI_oState.Series.Exists(s => s.Panel == iPanel && IsBarType(s.Type));
        }

        public int GetYPixel(int iPanel, double dValue)
        {
            if (iPanel < 0 || iPanel >= PanelCount) return 0;
            double dMin, dMax;
            Range(iPanel, out dMin, out dMax);
            int iY1 = get_PanelY1(iPanel) + 2, iY2 = get_PanelY2(iPanel) - 2;
            double t = LogScale(dMin) && dValue > 0 ? (Math.Log(dValue) - Math.Log(dMin)) / (Math.Log(dMax) - Math.Log(dMin)) : (dValue - dMin) / (dMax - dMin);
            return (int)Math.Round(iY2 - t * (iY2 - iY1));
        }

        public double GetYValueByPixel(int iY)
        {
            int iPanel = PanelAt(iY);
            if (iPanel < 0) return 0;
            double dMin, dMax;
            Range(iPanel, out dMin, out dMax);
            int iY1 = get_PanelY1(iPanel) + 2, iY2 = get_PanelY2(iPanel) - 2;
            double t = (iY2 - iY) / (double)Math.Max(1, iY2 - iY1);
            return LogScale(dMin) ? Math.Exp(Math.Log(dMin) + t * (Math.Log(dMax) - Math.Log(dMin))) : dMin + t * (dMax - dMin);
        }

        #endregion

        #region Painting

        private static bool IsBarType(SeriesType oType)
        {
            return oType == SeriesType.scVolumeChart || oType == SeriesType.seriesTypeBar || oType == SeriesType.SERIES_BAR || oType == SeriesType.seriesTypeHiLoBar;
        }

        private static bool IsCandleType(SeriesType oType)
        {
            return oType == SeriesType.scCandleChart || oType == SeriesType.SERIES_CANDLESTICK;
        }

        private static bool IsLineType(SeriesType oType)
        {
            return oType == SeriesType.stLineChart || oType == SeriesType.scLineChart || oType == SeriesType.SERIES_LINE;
        }

        private static string Suffix(string sName)
        {
            int i = sName.LastIndexOf('.');
            return i < 0 ? "" : sName.Substring(i + 1).ToLowerInvariant();
        }

        private static string Prefix(string sName)
        {
            int i = sName.LastIndexOf('.');
            return i < 0 ? sName : sName.Substring(0, i);
        }

        // Open, high, low and close series named alike ("X.Open" ...) in one panel draw as one price series.
        private bool PriceGroup(Series oClose, out Series oOpen, out Series oHigh, out Series oLow)
        {
            oOpen = oHigh = oLow = null;
            if (Suffix(oClose.Name) != "close" || IsLineType(oClose.Type)) return false;
            string sPrefix = Prefix(oClose.Name);
            foreach (Series oS in PRI_oState.Series)
            {
                if (oS.Panel != oClose.Panel || Prefix(oS.Name) != sPrefix) continue;
                switch (Suffix(oS.Name))
                {
                    case "open": oOpen = oS; break;
                    case "high": oHigh = oS; break;
                    case "low": oLow = oS; break;
                }
            }
            return oOpen != null && oHigh != null && oLow != null;
        }

        private bool InPriceGroup(Series oS)
        {
            string sSuffix = Suffix(oS.Name);
            if (sSuffix != "open" && sSuffix != "high" && sSuffix != "low") return false;
            Series oClose = PRI_oState.Series.Find(s => s.Panel == oS.Panel && Suffix(s.Name) == "close" && Prefix(s.Name) == Prefix(oS.Name));
            Series o1, o2, o3;
            return oClose != null && PriceGroup(oClose, out o1, out o2, out o3);
        }

        private Color SeriesColor(Series oS)
        {
            return oS.Color == -1 ? ChartForeColor : ColorTranslator.FromOle(oS.Color);
        }

        private Color ObjectColor(ChartObject oO)
        {
            return oO.HasColor ? ColorTranslator.FromOle((int)oO.Color) : LineColor;
        }

        private static DashStyle Dash(int iStyle)
        {
            return iStyle >= 0 && iStyle <= 3 ? (DashStyle)iStyle : DashStyle.Solid;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle oAll = ClientRectangle;
            if (oAll.Width <= 0 || oAll.Height <= 0) return;
            if (!BackGradientTop.IsEmpty && !BackGradientBottom.IsEmpty && BackGradientTop != BackGradientBottom)
                using (LinearGradientBrush oBrush = new LinearGradientBrush(oAll, BackGradientTop, BackGradientBottom, LinearGradientMode.Vertical))
                    g.FillRectangle(oBrush, oAll);
            else
                g.Clear(ChartBackColor);

            using (Font oFont = new Font(TextAreaFontName, Math.Max(6, Math.Min(14, TextAreaFontSize))))
            {
                int iFirst = FirstVisibleRecord, iLast = LastVisibleRecord;
                for (int p = 0; p < PanelCount; p++)
                    DrawPanel(g, oFont, p, iFirst, iLast);
                DrawXLabels(g, oFont, iFirst, iLast);
                foreach (ChartObject oO in PRI_oState.Objects)
                    DrawObject(g, oFont, oO);
                if (PRI_bDragging && PRI_eDrawMode != DrawMode.None)
                    using (Pen oPen = new Pen(LineColor) { DashStyle = DashStyle.Dash })
                        g.DrawRectangle(oPen, Math.Min(PRI_oDown.X, PRI_oMouse.X), Math.Min(PRI_oDown.Y, PRI_oMouse.Y), Math.Abs(PRI_oMouse.X - PRI_oDown.X), Math.Abs(PRI_oMouse.Y - PRI_oDown.Y));
                foreach (Series oS in PRI_oState.Series)
                    if (oS.LastTick != NullValue) DrawLastTick(g, oS);
            }
            PRI_oPaintGraphics = g;
            try
            {
                PaintEvent?.Invoke(this, new _DStockChartXEvents_PaintEvent());
            }
            finally
            {
                PRI_oPaintGraphics = null;
            }
            base.OnPaint(e);
        }

        private void DrawPanel(Graphics g, Font oFont, int iPanel, int iFirst, int iLast)
        {
            int iY1 = get_PanelY1(iPanel), iY2 = get_PanelY2(iPanel);
            double dMin, dMax;
            Range(iPanel, out dMin, out dMax);
            int iScaleX = Alignment == 1 ? 0 : PlotRight;
            if (!ValueViewGradientTop.IsEmpty && !ValueViewGradientBottom.IsEmpty && iY2 > iY1)
                using (LinearGradientBrush oBrush = new LinearGradientBrush(new Rectangle(iScaleX, iY1, ScaleWidth, iY2 - iY1 + 1), ValueViewGradientTop, ValueViewGradientBottom, LinearGradientMode.Vertical))
                    g.FillRectangle(oBrush, iScaleX, iY1, ScaleWidth, iY2 - iY1);
            using (Pen oGrid = new Pen(Gridcolor) { DashStyle = DashStyle.Dot })
            using (Brush oText = new SolidBrush(ChartForeColor))
            {
                for (int i = 0; i <= 4; i++)
                {
                    double dValue = dMin + (dMax - dMin) * i / 4;
                    int iY = GetYPixel(iPanel, dValue);
                    if (YGrid) g.DrawLine(oGrid, WorkspaceLeft, iY, PlotRight, iY);
                    g.DrawString(dValue.ToString("F" + ScalePrecision), oFont, oText, iScaleX + 2, iY - oFont.Height / 2);
                }
                if (HorizontalSeparators)
                    using (Pen oSep = new Pen(HorizontalSeparatorColor))
                        g.DrawLine(oSep, 0, iY2, Width, iY2);
                g.DrawLine(Pens.Gray, iScaleX == 0 ? ScaleWidth : PlotRight, iY1, iScaleX == 0 ? ScaleWidth : PlotRight, iY2);
            }
            g.SetClip(new Rectangle(WorkspaceLeft, iY1, Math.Max(1, PlotRight - WorkspaceLeft), Math.Max(1, iY2 - iY1)));
            int iTitleX = WorkspaceLeft + 4;
            foreach (Series oS in PRI_oState.Series)
            {
                if (oS.Panel != iPanel || !oS.Visible || InPriceGroup(oS)) continue;
                Series oOpen, oHigh, oLow;
                if (PriceGroup(oS, out oOpen, out oHigh, out oLow))
                    DrawPrice(g, iPanel, oOpen, oHigh, oLow, oS, iFirst, iLast);
                else if (IsBarType(oS.Type))
                    DrawBars(g, iPanel, oS, iFirst, iLast);
                else
                    DrawLine(g, iPanel, oS, iFirst, iLast);
                if (DisplayTitles)
                {
                    string sTitle = oS.Name;
                    using (Brush oBrush = new SolidBrush(SeriesColor(oS)))
                        g.DrawString(sTitle, oFont, oBrush, iTitleX, iY1 + 2);
                    iTitleX += (int)g.MeasureString(sTitle, oFont).Width + 8;
                }
            }
            g.ResetClip();
        }

        private void DrawLine(Graphics g, int iPanel, Series oS, int iFirst, int iLast)
        {
            using (Pen oPen = new Pen(SeriesColor(oS), Math.Max(1, oS.Weight)) { DashStyle = Dash(oS.Style) })
            {
                if (oS.Name == SelectedKey) oPen.Width += 1;
                Point? oPrev = null;
                for (int i = Math.Max(1, iFirst); i <= Math.Min(iLast, oS.Values.Count); i++)
                {
                    double d = oS.Values[i - 1];
                    if (d == NullValue) { oPrev = null; continue; }
                    Point oPt = new Point(GetXPixel(i), GetYPixel(iPanel, d));
                    if (oPrev.HasValue) g.DrawLine(oPen, oPrev.Value, oPt);
                    oPrev = oPt;
                }
            }
        }

        private void DrawBars(Graphics g, int iPanel, Series oS, int iFirst, int iLast)
        {
            int iBase = GetYPixel(iPanel, 0), iHalf = Math.Max(1, (int)(Slot * 0.35));
            Series oClose = UseVolumeUpDownColors ? PRI_oState.Series.Find(s => Suffix(s.Name) == "close") : null;
            for (int i = Math.Max(1, iFirst); i <= Math.Min(iLast, oS.Values.Count); i++)
            {
                double d = oS.Values[i - 1];
                if (d == NullValue) continue;
                Color oColor = SeriesColor(oS);
                int iBar;
                if (oS.BarColors.TryGetValue(i, out iBar)) oColor = ColorTranslator.FromOle(iBar);
                else if (oClose != null && i >= 2 && i <= oClose.Values.Count)
                    oColor = oClose.Values[i - 1] >= oClose.Values[i - 2] ? UpColor : DownColor;
                int iX = GetXPixel(i), iY = GetYPixel(iPanel, d);
                using (Brush oBrush = new SolidBrush(oColor))
                    g.FillRectangle(oBrush, iX - iHalf, Math.Min(iY, iBase), iHalf * 2, Math.Max(1, Math.Abs(iBase - iY)));
            }
        }

        private void DrawPrice(Graphics g, int iPanel, Series oOpen, Series oHigh, Series oLow, Series oClose, int iFirst, int iLast)
        {
            bool bCandle = IsCandleType(oClose.Type) && PriceStyle != PriceStyle.psOHLC && PriceStyle != PriceStyle.prsHLC;
            bool bLine = PriceStyle == PriceStyle.psLine;
            int iHalf = Math.Max(1, Math.Min(BarWidth, (int)(Slot * 0.4)));
            Point? oPrev = null;
            for (int i = Math.Max(1, iFirst); i <= Math.Min(iLast, oClose.Values.Count); i++)
            {
                double dO = GetValue(oOpen.Name, i), dH = GetValue(oHigh.Name, i), dL = GetValue(oLow.Name, i), dC = oClose.Values[i - 1];
                if (dC == NullValue) continue;
                int iX = GetXPixel(i), iC = GetYPixel(iPanel, dC);
                Color oColor = dO == NullValue || dC >= dO ? UpColor : DownColor;
                int iBar;
                if (oClose.BarColors.TryGetValue(i, out iBar)) oColor = ColorTranslator.FromOle(iBar);
                if (bLine)
                {
                    using (Pen oPen = new Pen(SeriesColor(oClose), Math.Max(1, oClose.Weight)))
                        if (oPrev.HasValue) g.DrawLine(oPen, oPrev.Value, new Point(iX, iC));
                    oPrev = new Point(iX, iC);
                    continue;
                }
                int iH = dH == NullValue ? iC : GetYPixel(iPanel, dH), iL = dL == NullValue ? iC : GetYPixel(iPanel, dL);
                int iO = dO == NullValue ? iC : GetYPixel(iPanel, dO);
                if (bCandle)
                {
                    using (Pen oWick = new Pen(oClose.Color == -1 ? oColor : SeriesColor(oClose)))
                        g.DrawLine(oWick, iX, iH, iX, iL);
                    using (Brush oBrush = new SolidBrush(oColor))
                        g.FillRectangle(oBrush, iX - iHalf, Math.Min(iO, iC), iHalf * 2, Math.Max(1, Math.Abs(iC - iO)));
                }
                else
                {
                    using (Pen oPen = new Pen(oColor, Math.Max(1, oClose.Weight)))
                    {
                        g.DrawLine(oPen, iX, iH, iX, iL);
                        g.DrawLine(oPen, iX - iHalf, iO, iX, iO);
                        g.DrawLine(oPen, iX, iC, iX + iHalf, iC);
                    }
                }
            }
        }

        private void DrawXLabels(Graphics g, Font oFont, int iFirst, int iLast)
        {
            if (iLast < iFirst || iFirst < 1) return;
            List<double> oDates = MainDates();
            int iStep = Math.Max(1, (int)(90 / Slot));
            using (Brush oText = new SolidBrush(ChartForeColor))
            using (Pen oGrid = new Pen(Gridcolor) { DashStyle = DashStyle.Dot })
            {
                for (int i = iFirst; i <= iLast; i += iStep)
                {
                    int iX = GetXPixel(i);
                    if (XGrid) g.DrawLine(oGrid, iX, 0, iX, PlotHeight);
                    string sLabel = i.ToString();
                    if (!ShowRecordsForXLabels && i <= oDates.Count && oDates[i - 1] != NullValue && oDates[i - 1] > JulianOffset)
                        sLabel = DateTime.FromOADate(oDates[i - 1] - JulianOffset).ToString("dd/MM HH:mm");
                    g.DrawString(sLabel, oFont, oText, iX - 20, PlotHeight + 1);
                }
            }
        }

        private void DrawLastTick(Graphics g, Series oS)
        {
            if (oS.LastTick == NullValue || oS.Panel >= PanelCount || !oS.Visible) return;
            int iY = GetYPixel(oS.Panel, oS.LastTick), iX = Alignment == 1 ? 0 : PlotRight;
            using (Font oFont = new Font(TextAreaFontName, 8))
            using (Brush oBack = new SolidBrush(SeriesColor(oS)))
            {
                g.FillRectangle(oBack, iX, iY - 7, ScaleWidth, 14);
                g.DrawString(oS.LastTick.ToString("F" + ScalePrecision), oFont, Brushes.Black, iX + 2, iY - 7);
            }
        }

        private void DrawObject(Graphics g, Font oFont, ChartObject oO)
        {
            Color oColor = ObjectColor(oO);
            if (oO.StaticText)
            {
                using (Brush oBrush = new SolidBrush(oColor))
                    g.DrawString(oO.Text ?? "", oFont, oBrush, oO.X, oO.Y);
                return;
            }
            if (oO.Panel < 0 || oO.Panel >= PanelCount) return;
            Point p1 = new Point(GetXPixel(oO.Rec1), GetYPixel(oO.Panel, oO.Val1));
            Point p2 = new Point(GetXPixel(oO.Rec2), GetYPixel(oO.Panel, oO.Val2));
            if (oO.Symbol)
            {
                Image oImage = oO.File == null ? null : LoadImage(oO.File);
                if (oImage != null)
                    g.DrawImage(oImage, p1.X - oImage.Width / 2, p1.Y - oImage.Height / 2);
                else
                    using (Brush oBrush = new SolidBrush(oColor))
                        g.FillPolygon(oBrush, new[] { new Point(p1.X, p1.Y - 6), new Point(p1.X - 5, p1.Y + 4), new Point(p1.X + 5, p1.Y + 4) });
                if (!string.IsNullOrEmpty(oO.Text))
                    using (Brush oBrush = new SolidBrush(oColor))
                        g.DrawString(oO.Text, oFont, oBrush, p1.X + 8, p1.Y - oFont.Height / 2);
                return;
            }
            using (Pen oPen = new Pen(oColor, Math.Max(1, oO.Weight) + (oO.Name == SelectedKey ? 1 : 0)) { DashStyle = Dash(oO.Style) })
            using (Brush oFill = new SolidBrush(Color.FromArgb(60, oColor)))
            {
                Rectangle oRect = Rectangle.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
                if (oO.IsStudy && oO.Study == StudyType.EllipseStudy)
                {
                    if (oO.Filled) g.FillEllipse(oFill, oRect);
                    g.DrawEllipse(oPen, oRect);
                }
                else if (oO.IsStudy && oO.Study == StudyType.RectangleStudy)
                {
                    if (oO.Filled) g.FillRectangle(oFill, oRect);
                    g.DrawRectangle(oPen, oRect);
                }
                else if (oO.IsStudy && oO.Text != null && oO.Rec1 == oO.Rec2 && oO.Val1 == oO.Val2)
                {
                    using (Brush oBrush = new SolidBrush(oColor))
                        g.DrawString(oO.Text, oFont, oBrush, p1);
                }
                else
                {
                    g.DrawLine(oPen, p1, p2);
                }
            }
        }

        private Image LoadImage(string sFile)
        {
            Image oImage;
            if (!PRI_oImages.TryGetValue(sFile, out oImage))
            {
                try { oImage = Image.FromFile(sFile); } catch { oImage = null; }
                PRI_oImages[sFile] = oImage;
            }
            return oImage;
        }

        #endregion

        #region Hit testing

        private static double Distance(Point p, Point a, Point b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, dLen = dx * dx + dy * dy;
            double t = dLen == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / dLen));
            double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        private ObjectType ReportedType(ChartObject oO)
        {
            if (oO.Symbol || oO.StaticText) return oO.Type;
            return ObjectType.ObjectTypeTrendT1;
        }

        // The object or series under a point: objects first, then series.
        private bool HitTest(Point oPt, out string sName, out ObjectType oType)
        {
            for (int i = PRI_oState.Objects.Count - 1; i >= 0; i--)
            {
                ChartObject oO = PRI_oState.Objects[i];
                if (!oO.Selectable || oO.StaticText || oO.Panel < 0 || oO.Panel >= PanelCount) continue;
                Point p1 = new Point(GetXPixel(oO.Rec1), GetYPixel(oO.Panel, oO.Val1));
                Point p2 = new Point(GetXPixel(oO.Rec2), GetYPixel(oO.Panel, oO.Val2));
                if (Distance(oPt, p1, p2) <= (oO.Symbol ? 7 : HitDistance))
                {
                    sName = oO.Name; oType = ReportedType(oO);
                    return true;
                }
            }
            int iPanel = PanelAt(oPt.Y), iRec = RecordAt(oPt.X);
            foreach (Series oS in PRI_oState.Series)
            {
                if (oS.Panel != iPanel || !oS.Visible || InPriceGroup(oS)) continue;
                for (int i = Math.Max(1, iRec - 1); i <= Math.Min(iRec + 1, oS.Values.Count); i++)
                {
                    double d = oS.Values[i - 1];
                    if (d == NullValue) continue;
                    Point p = new Point(GetXPixel(i), GetYPixel(iPanel, d));
                    Series oOpen, oHigh, oLow;
                    bool bHit = Math.Abs(p.X - oPt.X) <= Slot && Math.Abs(p.Y - oPt.Y) <= HitDistance;
                    if (!bHit && i == iRec && PriceGroup(oS, out oOpen, out oHigh, out oLow))
                        bHit = oPt.Y >= GetYPixel(iPanel, GetValue(oHigh.Name, i)) - HitDistance && oPt.Y <= GetYPixel(iPanel, GetValue(oLow.Name, i)) + HitDistance;
                    if (!bHit && i == iRec && IsBarType(oS.Type))
                        bHit = oPt.Y >= p.Y && oPt.Y <= GetYPixel(iPanel, 0);
                    if (bHit)
                    {
                        sName = oS.Name; oType = oS.IsIndicator ? ObjectType.ObjectTypeIndicatorT1 : ObjectType.ObjectTypeSeries;
                        return true;
                    }
                }
            }
            sName = ""; oType = 0;
            return false;
        }

        private void Select(string sName, ObjectType oType)
        {
            SelectedKey = sName ?? "";
            SelectedType = (int)oType;
            Invalidate();
        }

        #endregion

        #region Mouse and keyboard

        private Point PRI_oDown, PRI_oMouse;
        private bool PRI_bDragging;
        private string PRI_sHover;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PRI_oMouse = e.Location;
            if (PRI_bDragging && PRI_eDrawMode != DrawMode.None) Invalidate();
            if (RecordCount > 0)
                MouseMoveEvent?.Invoke(this, new _DStockChartXEvents_MouseMoveEvent(e.Y, RecordAt(e.X)));
            string sName;
            ObjectType oType;
            if (e.Button == MouseButtons.None && HitTest(e.Location, out sName, out oType))
            {
                if (sName != PRI_sHover)
                    ItemMouseMove?.Invoke(this, new _DStockChartXEvents_ItemMouseMoveEvent());
                PRI_sHover = sName;
                Cursor = Cursors.Hand;
            }
            else if (e.Button == MouseButtons.None)
            {
                PRI_sHover = null;
                Cursor = PRI_eDrawMode != DrawMode.None ? Cursors.Cross : Cursors.Default;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            PRI_oDown = PRI_oMouse = e.Location;
            string sName;
            ObjectType oType;
            if (e.Button == MouseButtons.Left)
            {
                PRI_bDragging = true;
                if (PRI_eDrawMode == DrawMode.None)
                {
                    if (HitTest(e.Location, out sName, out oType))
                    {
                        Select(sName, oType);
                        if (oType == ObjectType.ObjectTypeSeries || oType == ObjectType.ObjectTypeIndicatorT1)
                            SelectSeries?.Invoke(this, new _DStockChartXEvents_SelectSeriesEvent(sName));
                        else
                            ItemLeftClick?.Invoke(this, new _DStockChartXEvents_ItemLeftClickEvent(oType, sName));
                    }
                    else
                    {
                        Select("", 0);
                    }
                }
                OnLButtonDown?.Invoke(this, EventArgs.Empty);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (HitTest(e.Location, out sName, out oType))
                {
                    Select(sName, oType);
                    ItemRightClick?.Invoke(this, new _DStockChartXEvents_ItemRightClickEvent(oType, sName));
                }
                else
                {
                    Select("", 0);
                }
                OnRButtonDown?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left) return;
            bool bWasDragging = PRI_bDragging;
            PRI_bDragging = false;
            if (bWasDragging && PRI_eDrawMode != DrawMode.None)
                FinishDrawing(e.Location);
            else if (bWasDragging && SelectedKey != "" && (SelectedType == (int)ObjectType.ObjectTypeSeries || SelectedType == (int)ObjectType.ObjectTypeIndicatorT1))
            {
                Series oS = Find(SelectedKey);
                int iPanel = PanelAt(e.Y);
                if (oS != null && iPanel >= 0 && iPanel != oS.Panel && Math.Abs(e.Y - PRI_oDown.Y) > HitDistance)
                {
                    MoveSeries(oS.Name, iPanel, oS.Panel);
                    SeriesMoved?.Invoke(this, new _DStockChartXEvents_SeriesMovedEvent(oS.Name));
                    Invalidate();
                }
            }
            OnLButtonUp?.Invoke(this, EventArgs.Empty);
        }

        private void FinishDrawing(Point oUp)
        {
            DrawMode eMode = PRI_eDrawMode;
            PRI_eDrawMode = DrawMode.None;
            Cursor = Cursors.Default;
            if (eMode == DrawMode.Zoom)
            {
                int r1 = Math.Max(1, RecordAt(Math.Min(PRI_oDown.X, oUp.X))), r2 = Math.Min(RecordCount, RecordAt(Math.Max(PRI_oDown.X, oUp.X)));
                if (r2 > r1)
                {
                    PRI_oState.First = r1;
                    PRI_oState.Last = r2;
                }
                Invalidate();
                Zoom?.Invoke(this, EventArgs.Empty);
                return;
            }
            int iPanel = Math.Max(0, PanelAt(PRI_oDown.Y));
            ChartObject oO = PutObject(PRI_sDrawKey, ObjectType.otLineObject, iPanel);
            oO.UserDrawn = true;
            oO.IsStudy = true;
            oO.Study = PRI_oDrawStudy;
            oO.Color = (uint)ColorTranslator.ToOle(LineColor);
            oO.HasColor = true;
            oO.Rec1 = RecordAt(PRI_oDown.X); oO.Val1 = GetYValueByPixel(PRI_oDown.Y);
            if (eMode == DrawMode.Text)
            {
                oO.Rec2 = oO.Rec1; oO.Val2 = oO.Val1;
                oO.Text = PRI_sDrawKey;
            }
            else
            {
                oO.Rec2 = RecordAt(oUp.X); oO.Val2 = GetYValueByPixel(oUp.Y);
            }
            Invalidate();
            UserDrawingComplete?.Invoke(this, new _DStockChartXEvents_UserDrawingCompleteEvent(PRI_oDrawStudy, PRI_sDrawKey));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            string sName;
            ObjectType oType;
            if (e.Button == MouseButtons.Left && HitTest(e.Location, out sName, out oType))
            {
                Select(sName, oType);
                ItemDoubleClick?.Invoke(this, new _DStockChartXEvents_ItemDoubleClickEvent());
            }
            DoubleClickEvent?.Invoke(this, EventArgs.Empty);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        // Delete removes the selected series or drawing; the arrow keys scroll; Escape ends a drawing.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && SelectedKey != "")
            {
                string sName = SelectedKey;
                if (Find(sName) != null)
                {
                    RemoveSeries(sName);
                    DeleteSeries?.Invoke(this, new _DStockChartXEvents_DeleteSeriesEvent(sName));
                }
                else if (FindObject(sName) != null && FindObject(sName).UserDrawn)
                {
                    RemoveObject(0, sName);
                }
                Select("", 0);
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                if (e.KeyCode == Keys.Left) ScrollLeft(1); else ScrollRight(1);
                Invalidate();
                Scroll?.Invoke(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Escape && PRI_eDrawMode != DrawMode.None)
            {
                PRI_eDrawMode = DrawMode.None;
                PRI_bDragging = false;
                Invalidate();
            }
        }

        #endregion
    }
}
