// Stand-in for the event argument classes and handler delegates of the StockChartX ActiveX
// wrapper (AxSTOCKCHARTXLib._DStockChartXEvents_*). Only the events gallero handles, with the
// fields its handlers read.
using STOCKCHARTXLib;

namespace AxSTOCKCHARTXLib
{
    public class _DStockChartXEvents_MouseMoveEvent
    {
        public int y;
        public int record;
        public _DStockChartXEvents_MouseMoveEvent(int y, int record) { this.y = y; this.record = record; }
    }
    public delegate void _DStockChartXEvents_MouseMoveEventHandler(object sender, _DStockChartXEvents_MouseMoveEvent e);

    public class _DStockChartXEvents_SeriesMovedEvent
    {
        public string name;
        public _DStockChartXEvents_SeriesMovedEvent(string name) { this.name = name; }
    }
    public delegate void _DStockChartXEvents_SeriesMovedEventHandler(object sender, _DStockChartXEvents_SeriesMovedEvent e);

    public class _DStockChartXEvents_DeleteSeriesEvent
    {
        public string name;
        public _DStockChartXEvents_DeleteSeriesEvent(string name) { this.name = name; }
    }
    public delegate void _DStockChartXEvents_DeleteSeriesEventHandler(object sender, _DStockChartXEvents_DeleteSeriesEvent e);

    public class _DStockChartXEvents_PaintEvent
    {
    }
    public delegate void _DStockChartXEvents_PaintEventHandler(object sender, _DStockChartXEvents_PaintEvent e);

    public class _DStockChartXEvents_ItemRightClickEvent
    {
        public ObjectType objectType;
        public string name;
        public _DStockChartXEvents_ItemRightClickEvent(ObjectType objectType, string name) { this.objectType = objectType; this.name = name; }
    }
    public delegate void _DStockChartXEvents_ItemRightClickEventHandler(object sender, _DStockChartXEvents_ItemRightClickEvent e);

    public class _DStockChartXEvents_ItemLeftClickEvent
    {
        public ObjectType objectType;
        public string name;
        public _DStockChartXEvents_ItemLeftClickEvent(ObjectType objectType, string name) { this.objectType = objectType; this.name = name; }
    }
    public delegate void _DStockChartXEvents_ItemLeftClickEventHandler(object sender, _DStockChartXEvents_ItemLeftClickEvent e);

    public class _DStockChartXEvents_ItemDoubleClickEvent
    {
    }
    public delegate void _DStockChartXEvents_ItemDoubleClickEventHandler(object sender, _DStockChartXEvents_ItemDoubleClickEvent e);

    public class _DStockChartXEvents_ItemMouseMoveEvent
    {
    }
    public delegate void _DStockChartXEvents_ItemMouseMoveEventHandler(object sender, _DStockChartXEvents_ItemMouseMoveEvent e);

    public class _DStockChartXEvents_EnumIndicatorEvent
    {
        public string indicatorName;
        public int indicatorID;
        public _DStockChartXEvents_EnumIndicatorEvent(string indicatorName, int indicatorID) { this.indicatorName = indicatorName; this.indicatorID = indicatorID; }
    }
    public delegate void _DStockChartXEvents_EnumIndicatorEventHandler(object sender, _DStockChartXEvents_EnumIndicatorEvent e);

    public class _DStockChartXEvents_SelectSeriesEvent
    {
        public string name;
        public _DStockChartXEvents_SelectSeriesEvent(string name) { this.name = name; }
    }
    public delegate void _DStockChartXEvents_SelectSeriesEventHandler(object sender, _DStockChartXEvents_SelectSeriesEvent e);

    public class _DStockChartXEvents_EnumPriceStyleEvent
    {
        public string priceStyleName;
        public int priceStyleID;
        public _DStockChartXEvents_EnumPriceStyleEvent(string priceStyleName, int priceStyleID) { this.priceStyleName = priceStyleName; this.priceStyleID = priceStyleID; }
    }
    public delegate void _DStockChartXEvents_EnumPriceStyleEventHandler(object sender, _DStockChartXEvents_EnumPriceStyleEvent e);

    public class _DStockChartXEvents_EnumSeriesEvent
    {
    }
    public delegate void _DStockChartXEvents_EnumSeriesEventHandler(object sender, _DStockChartXEvents_EnumSeriesEvent e);

    public class _DStockChartXEvents_UserDrawingCompleteEvent
    {
        public StudyType studyType;
        public string name;
        public _DStockChartXEvents_UserDrawingCompleteEvent(StudyType studyType, string name) { this.studyType = studyType; this.name = name; }
    }
    public delegate void _DStockChartXEvents_UserDrawingCompleteEventHandler(object sender, _DStockChartXEvents_UserDrawingCompleteEvent e);

    public class _DStockChartXEvents_CustomIndicatorNeedDataEvent
    {
        public string indicatorName;
        public _DStockChartXEvents_CustomIndicatorNeedDataEvent(string indicatorName) { this.indicatorName = indicatorName; }
    }
    public delegate void _DStockChartXEvents_CustomIndicatorNeedDataEventHandler(object sender, _DStockChartXEvents_CustomIndicatorNeedDataEvent e);
}
