// Stand-in for the enumerations of the StockChartX ActiveX control's type library (STOCKCHARTXLib).
// Only the names gallero uses are declared; the numbers are this stand-in's own. Several names
// denote the same kind of item (e.g. OBJ_TREND, dcTrendLine, objTrendLine): the stand-in looks
// drawn objects up by their key, so such aliases behave alike.
namespace STOCKCHARTXLib
{
    public enum SeriesType
    {
        stLineChart = 1,
        scLineChart = 2,
        SERIES_LINE = 3,
        stStockBarChart = 10,
        scStockBarChart = 11,
        SERIES_OHLC_BARS = 12,
        OHLC = 13,
        seriesTypeBar = 14,
        SERIES_BAR = 15,
        seriesTypeHLC = 16,
        seriesTypeHiLoBar = 17,
        scCandleChart = 20,
        SERIES_CANDLESTICK = 21,
        scVolumeChart = 30,
    }

    public enum PriceStyle
    {
        priceStyleStandard = 0,
        PSTY_PRICE = 1,
        psOHLC = 2,
        psLine = 3,
        psSymbol = 4,
        psHistogram = 5,
        psCandlestick = 6,
        psPerspective = 7,
        psPolygonSolid = 8,
        prsHLC = 9,
        prsCandleVolume = 10,
        prsEquiVolume = 11,
        prsEquiVolumeShadow = 12,
        prsHeikinAshi = 13,
        priceStylePF = 20,
        prsPointFigure = 21,
        priceStyleRenko = 22,
        prsRenko = 23,
        priceStyleKagi = 24,
        prsKagi = 25,
        priceStyleTLB = 26,
        prsThreeLineBreak = 27,
    }

    public enum ScaleType
    {
        scaleLinear = 0,
        scLinear = 1,
        scaleLogarithmic = 2,
        scLog = 3,
        scaleSemiLog = 4,
    }

    public enum ObjectType
    {
        ObjectTypeSeries = 1,
        scObjSeries = 2,
        OBJECT_SERIES_LINE = 3,
        ObjectTypeIndicatorT1 = 4,
        ObjectTypeIndicatorT2 = 5,
        ObjectTypeIndicatorS = 6,
        ObjectTypeIndicatorO = 7,
        ObjectTypeTrendT1 = 8,
        otChartObj = 9,
        otLineObject = 10,
        doDataPnt = 11,
        doScrollerBar = 12,
        HLine = 20,
        DynamicHLine = 21,
        RayOrLine = 22,
        OBJ_TREND = 23,
        objTrendLine = 24,
        objChannelInsideArea = 25,
        OBJ_SYMBOL = 30,
        dcSymbolObject = 31,
        dcSymbolObjectFromFile = 32,
        dcTrendLine = 604,
    }

    public enum StudyType
    {
        Line = 1,
        stFreehand = 2,
        Channel = 3,
        Retracement = 4,
        EllipseStudy = 5,
        RectangleStudy = 6,
        SpeedLinesStudy = 7,
        GannFanStudy = 8,
        ArcsStudy = 9,
        FibFanStudy = 10,
        FibRetracementsStudy = 11,
        FibTimeZonesStudy = 12,
        TironeStudy = 13,
        QuadrantLinesStudy = 14,
        RaffRegressionStudy = 15,
        StdErrChannelStudy = 16,
    }

    public enum Indicator
    {
        MovingAverage = 1,
        indOverlay = 2,
        ciCustom = 3,
        ciCustomNoStretch = 4,
    }

    public enum ParamType
    {
        paramSeries = 1,
        paramPeriod = 2,
        paramIndex = 3,
        paramGap = 4,
    }

    public enum SymbolType
    {
        dcSymbolTriangleUp = 1,
        SYMBOL_STAR3 = 2,
    }

    public enum FillStyle
    {
        fsSolidColor = 1,
    }

    public enum ZOrder
    {
        zAlwaysBack = 1,
        Z_ORDER_BEHIND = 2,
        ZORDER_TOP = 3,
    }
}
