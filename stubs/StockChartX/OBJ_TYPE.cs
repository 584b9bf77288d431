// Stand-in for the OBJ_TYPE enumeration of the StockChartX type library (STOCKCHARTXLib): object
// kinds gallero casts to ObjectType, so each carries the number of its ObjectType twin.
namespace STOCKCHARTXLib
{
    public enum OBJ_TYPE
    {
        TYPE_TREND = ObjectType.OBJ_TREND,
        TYPE_SYMBOL = ObjectType.OBJ_SYMBOL,
    }
}
