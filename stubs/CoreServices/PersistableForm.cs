// Stands in for the maker's shared library: the form base class its dialogs derive from.
using System.Windows.Forms;

namespace Quavavan.CoreServices
{
    public class PersistableForm : Form
    {
    }
}
