/*
 * Asks for a folder, starting at the Desktop and without a new-folder button. It then hands that
 * folder and the given missing font IDs to UICoreManager for the search.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Suitcase.DataObjects;

namespace Suitcase
{
    /// <summary>
    /// A wrapper for system folder dialog.
    /// </summary>
    class LocateMissingFontsDialog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private LocateMissingFontsDialog()
        {
        }

        #region Public Static Methods
        public static void RunDialog(IList<int> missingFontIDs)
        {
            // An empty list returns at once, without showing a dialog.
            if (missingFontIDs.Count > 0)
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
                folderDialog.ShowNewFolderButton = false;
                folderDialog.Description = SuitcaseResources.LocateMissingFonts;

                // Needs both OK and a folder that exists; a cancelled dialog or a vanished path
                // sends nothing.
                if (folderDialog.ShowDialog(Program.TheMainFrame) == DialogResult.OK &&
                    System.IO.Directory.Exists(folderDialog.SelectedPath))
                {
                    UICoreManager.Instance.LocateMissingFonts(folderDialog.SelectedPath, missingFontIDs);
                }
            }
        }
        #endregion
    }
}
