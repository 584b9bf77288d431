/*
 * Sorts in descending order by negating the result of Comparer.Default.Compare.
 */
using System.Collections;

namespace com.welteno.gallero
{
    public class DescComparer : IComparer
    {
        public int Compare(object oA, object oB)
        {
            return -Comparer.Default.Compare(oA, oB);
        }
    }
}
