// Stands in for the maker's shared library: the split container base class its splitters derive from.
using System.Windows.Forms;

namespace Quavavan.CoreServices
{
    public class PersistableSplitContainer : SplitContainer
    {
    }
}
