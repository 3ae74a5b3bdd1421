/*
 * Compares two ListView items case-insensitively by the text of the subitem at SortColumn, in the
 * direction set by Order, which the caller sets before sorting.
 */
using System.Collections;
using System.Windows.Forms;

namespace Manga.Common
{
    public class ListViewColumnSorter : IComparer
    {
        private CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();

        public int SortColumn = 0;
        public SortOrder Order = SortOrder.None;

        public int Compare(object x, object y)
        {
            ListViewItem item_x = (ListViewItem)x;
            ListViewItem item_y = (ListViewItem)y;
            // With no order, or when either item lacks that column, the pair counts as equal.
            if (Order == SortOrder.None || item_x.SubItems.Count <= SortColumn || item_y.SubItems.Count <= SortColumn)
            {
                return 0;
            }
            int result = comparer.Compare(item_x.SubItems[SortColumn].Text, item_y.SubItems[SortColumn].Text);
            // Descending order is the ascending result negated.
            return Order == SortOrder.Ascending ? result : -result;
        }
    }
}
