// Stands in for the maker's shared library: the list view its panes use.
using System.Windows.Forms;

namespace Quavavan.CoreServices
{
    public class PersistableListView : ListView
    {
    }
}
