/*
 * Orders ListView items so that items with extra subitems come before items without, and sorts
 * each of those groups by item text with a culture-sensitive string comparison. Any exception is
 * logged, and the pair is then reported as equal.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [SuppressMessage("ReSharper", "CheckNamespace"), SuppressMessage("ReSharper", "RedundantNameQualifier"),
     SuppressMessage("ReSharper", "ArrangeRedundantParentheses"), SuppressMessage("ReSharper", "UseNullPropagation"),
     SuppressMessage("ReSharper", "EmptyNamespace")]
    public class Sorter : IComparer
    {
        public int Compare(object x, object y)
        {
            try
            {
                var first = (ListViewItem) x;
                var second = (ListViewItem) y;

                // The first subitem is the item's own text, so a count above one means extra
                // columns. For example, "Zoo" with two subitems becomes "aZoo" and "Ant" with one
                // becomes "bAnt", so Zoo sorts first.
                var firstItemCompare = first.SubItems.Count > 1 ? "a" + first.Text : "b" + first.Text;
                var secondItemCompare = second.SubItems.Count > 1 ? "a" + second.Text : "b" + second.Text;

                return string.Compare(firstItemCompare, secondItemCompare);
            }
            catch (Exception e)
            {
                // This also covers arguments that are not ListViewItems, whose casts throw.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }
    }
}
