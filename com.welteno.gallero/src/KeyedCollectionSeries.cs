/*
 * Looks up SeriesInfo items by PUB_sSeries; adding a duplicate series string throws an exception.
 */
namespace com.welteno.gallero
{
    public class KeyedCollectionSeries : System.Collections.ObjectModel.KeyedCollection<string, SeriesInfo>
    {
        protected override string GetKeyForItem(SeriesInfo oItem)
        {
            return (oItem.PUB_sSeries);
        }
    } //KeyedCollection
} //com.welteno.gallero
