using System.Windows.Forms;

namespace Suitcase
{
    /// <summary>
    /// Raised when the edit box of a cell closes. Cancel is true when the edit was abandoned; a
    /// handler may set it to keep the old text.
    /// </summary>
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string displayText, bool cancel)
            : base(item, subItem)
        {
            DisplayText = displayText;
            Cancel = cancel;
        }

        public string DisplayText { get; set; }
        public bool Cancel { get; set; }
    }
}
