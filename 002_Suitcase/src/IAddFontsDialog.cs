/*
 * The contract an add-fonts dialog fills: it reports item selection, full paths, file types and
 * display names for its files, with the display name available as a string or as an IntPtr.
 */
using System;
using System.Windows.Forms;

namespace Suitcase
{
    public interface IAddFontsDialog
    {
        bool DisplayFontNames { get; }

        bool IsItemSelected(int index);

        string GetFullFileName(string fileName);

        FontFileType GetFileType(string fileName);

        string GetFontDisplayName(string fileName);

        IntPtr GetFontDisplayNamePtr(string fileName);

        string GetItemFileName(int item, bool displayFontNames);
    }
}
