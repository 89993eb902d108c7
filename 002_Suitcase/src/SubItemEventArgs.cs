using System;
using System.Windows.Forms;

namespace Suitcase
{
    /// <summary>
    /// A list view cell: the row and the column's display position.
    /// </summary>
    public class SubItemEventArgs : EventArgs
    {
        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            Item = item;
            SubItem = subItem;
        }

        public ListViewItem Item { get; private set; }
        public int SubItem { get; private set; }
    }
}
