/*
 * Reads the modifier keys held at the moment of the call: Ctrl means activate permanently or copy,
 * and Shift means delete from the library or expand all family groups. Other modifiers held at the
 * same time do not change the result.
 */
using System.Windows.Forms;

namespace Suitcase.Utils
{
    public static class KeyboardUtils
    {
        public static bool ShouldActivatePermanently()
        {
            return (Control.ModifierKeys & Keys.Control) != 0;
        }

        public static bool ShouldDeleteFromLibrary()
        {
            return (Control.ModifierKeys & Keys.Shift) != 0;
        }

        public static bool ShouldCopy()
        {
            return (Control.ModifierKeys & Keys.Control) != 0;
        }

        public static bool ShouldExpandAllFamilyGroups()
        {
            return (Control.ModifierKeys & Keys.Shift) != 0;
        }
    }
}
