/*
 * Indexes SeriesInfo items by PUB_iPanel; adding two items with the same panel number throws.
 */
namespace com.welteno.gallero
{
    public class KeyedCollectionPanel : System.Collections.ObjectModel.KeyedCollection<int, SeriesInfo>
    {
        protected override int GetKeyForItem(SeriesInfo oItem)
        {
            return (oItem.PUB_iPanel);
        }
    } //KeyedCollection
} //com.welteno.gallero
