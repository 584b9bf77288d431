// Stand-in for the value-scale alignment constants of the StockChartX wrapper: the numbers that
// AxStockChartX.Alignment takes (gallero sets 1 for a scale on the left, 2 for the right).
namespace AxSTOCKCHARTXLib
{
    public static class ScaleAlignments
    {
        public const int oscScaleLeft = 1;
    }
}
