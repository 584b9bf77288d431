// Stands in for the Xceed components' ListBase (a small replacement written from 007's calls): the
// common base of the grid's collections, which 007 casts them to for Count.
namespace Xceed.Utils.Collections
{
    public abstract class ListBase
    {
        public abstract int Count { get; }
    }
}
