/*
 * Delegate types for sub-item events; CanEditSubItemEventHandler returns a bool, letting its
 * handler give an answer.
 */
using System.Windows.Forms;

namespace Suitcase
{
    #region Events

    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
    public delegate bool CanEditSubItemEventHandler(object sender, SubItemEventArgs e);

    #endregion
}
