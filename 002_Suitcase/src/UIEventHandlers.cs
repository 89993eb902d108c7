using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using Win32;

using Suitcase.DataObjects;
using Suitcase.UICoreInterface;
using Suitcase.Utils;

namespace Suitcase
{
    /// <summary>
    /// Static class to handle delete functionality
    /// </summary>
    public static class UIEventHandlers
    {
        /// <summary>
        /// Handles the delete command from the menu or the keyboard.
        /// The command is dependent on which control is focused on.
        /// </summary>
        public static void Delete()
        {
            // Focus decides what gets deleted: the library pane removes containers, and the font
            // and document panes remove their contents. Any other focus does nothing.
            switch (SelectionManager.Instance.FocusedControl)
            {
                case FocusedControlEnum.LibraryPane:
                    DeleteFontContainers();
                    break;

                case FocusedControlEnum.GlyphTile:
                    DeleteFontsOrDocuments();
                    break;

                case FocusedControlEnum.FontPane:
                    DeleteFontsOrDocuments();
                    break;

                case FocusedControlEnum.DocumentDetailsPane:
                    DeleteFontsOrDocuments();
                    break;

                case FocusedControlEnum.FontDetailsPane:
                    DeleteFontsOrDocuments();
                    break;

                case FocusedControlEnum.FontColumnViewPane:
                    DeleteFontsOrDocuments();
                    break;
            }
        }

        /// <summary>
        /// Opens the Browse For Folder dialog so the user may select a vault folder
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static string BrowseForVault(IWin32Window parent)
        {
            // Returns null when the dialog is cancelled, and the caller gets null back.
            string newVaultLocation = BrowseForFolder(SuitcaseResources.SelectVaultHelpText, parent);
            if (newVaultLocation != null)
            {
                // Test if the folder selected has the db in it
                if (Path.GetFileName(newVaultLocation) != SuitcaseResources.DefaultVaultFolderName)
                {
                    // Make sure there isn't already a vault folder in this folder
                    string possibleVault = Path.Combine(newVaultLocation, SuitcaseResources.DefaultVaultFolderName);
                    // When the chosen folder holds a vault folder, the vault inside is used
                    // instead of the parent.
                    if (Directory.Exists(possibleVault))
                    {
                        // If yes, reset the location to the vault inside this folder
                        newVaultLocation = possibleVault;
                    }
                }
            }

            return newVaultLocation;
        }

        /// <summary>
        /// Check inside a given directory to see what the next available directory name is.  
        /// For example if there is a vault already then "SuitcaseVault-1"will be returned.
        /// </summary>
        /// <param name="targetDir"></param>
        /// <returns></returns>
        public static string GetUniqueFolderName(string targetDir, string baseFolderName)
        {
            // The base name is tried first and numbering starts at 1; with Vault and Vault-1 both
            // present, the result is Vault-2.
            int count = 1;

            string newPath = Path.Combine(targetDir, baseFolderName);
            while (Directory.Exists(newPath))
            {
                newPath = Path.Combine(targetDir, baseFolderName + "-" + count);
                count++;
            }

            return newPath;
        }

        /// <summary>
        /// Opens the Browse For Folder dialog so the user may select a folder to create a new vault in
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="forceUniqueName">true to automatically add a number to the vault name to make it unique, false to check with the user on whether to overwrite an existing vault</param>
        public static string BrowseForNewVault(IWin32Window parent, bool forceUniqueName)
        {
            string newVaultLocation = BrowseForFolder(SuitcaseResources.NewVaultHelpText, parent);
            bool createVault = false;
            if (newVaultLocation != null)
            {
                // Unique mode picks a name that does not exist yet, so the overwrite prompt below
                // is reached only in the other mode.
                if (forceUniqueName == true)
                {
                    // We always want a new vault, so just find a unique name if the default one already exists.
                    newVaultLocation = GetUniqueFolderName(newVaultLocation, SuitcaseResources.DefaultVaultFolderName);
                }
                else
                {
                    newVaultLocation = Path.Combine(newVaultLocation, SuitcaseResources.DefaultVaultFolderName);
                }
                
                // We want to create a new vault.  If one exists, confirm with user to overwrite.
                if (Directory.Exists(newVaultLocation))
                {
                    // Only Yes keeps the path; No or closing the dialog returns null, the same as
                    // a cancel.
                    createVault = (DialogResult.Yes == TaskDialog.Show(parent, SuitcaseResources.ApplicationName,
                      SuitcaseResources.Confirm_ReplaceVault,
                      string.Empty,
                      TaskDialogButtons.Yes | TaskDialogButtons.No,
                      TaskDialogIcon.Warning));
                }
                else
                {
                    createVault = true;
                }
            }

            if (!createVault)
            {
                newVaultLocation = null;
            }

            return newVaultLocation;
        }

        /// <summary>
        /// Opens the Browse For Folder dialog so the user may select a folder
        /// </summary>
        /// <param name="parent"></param>
        public static string BrowseForFolder(string helpText, IWin32Window parent)
        {
            // Stays null unless the user confirms with OK.
            string retval = null;
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = helpText;

                if (DialogResult.OK == folderBrowserDialog.ShowDialog(parent))
                {
                    retval = folderBrowserDialog.SelectedPath;
                }
            }

            return retval;
        }

        /// <summary>
        /// Displays an error message when a vault switch error occurs
        /// </summary>
        /// <param name="err"></param>
        /// <param name="newVault"></param>
        public static void DisplayVaultSwitchError(AgentError err, bool newVault, IWin32Window parent)
        {
            string errorMessage = string.Empty;
            // An incompatible schema gets its own message whether the vault is new or existing.
            if (err == AgentError.kIncompatibleDatabase)
            {
                errorMessage = SuitcaseResources.RestoreError_IncompatibleDatabase;
            }
            else
            {
                errorMessage = newVault ? SuitcaseResources.Error_FailedToCreateVault : SuitcaseResources.Error_FailedToSetVault;
            }

            TaskDialog.Show(parent, SuitcaseResources.ApplicationName, errorMessage, string.Empty, TaskDialogButtons.OK, TaskDialogIcon.Error);
        }

        /// <summary>
        /// Helper to handle deleting fonts or documents
        /// </summary>
        private static void DeleteFontsOrDocuments()
        {
            // Handle deleting documents
            ISet<TrackedDocumentDO> selectedDocs = SelectionManager.Instance.SelectedDocuments;
            // Selected documents come first; when any are selected, fonts and containers are not
            // touched.
            if (selectedDocs.Count > 0)
            {
                List<int> selectedDocIds = selectedDocs.Select(f => f.ID).ToList();
                UICoreManager.Instance.RemoveDocuments(selectedDocIds, false);
            }
            else
            {
                // Handle deleting fonts
                ISet<BaseDO> selectedLibraries = SelectionManager.Instance.SelectedLibraries;
                ISet<BaseDO> selectedSets = SelectionManager.Instance.SelectedSets;
                ISet<BaseDO> selectedSearchs = SelectionManager.Instance.SelectedSmartSearches;
                ISet<FontDO> potentiallySelectedFonts = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts;

                bool deleteFromLibrary = KeyboardUtils.ShouldDeleteFromLibrary();

                // Nothing happens unless there is a selection or the delete-from-library keys are
                // held.
                if (selectedLibraries.Count > 0 || deleteFromLibrary || selectedSearchs.Count > 0 || potentiallySelectedFonts.Count > 0)
                {
                    // Delete fonts from containers
                    List<BaseDO> canDeleteLibraries = selectedLibraries.Where(l => l.CanDeleteFonts).ToList();

                    List<int> parentLibraryIds = new List<int>();
					List<FontContainerDO> parentLibrariesOfSets = new List<FontContainerDO>();

                    List<int> setIdsInDeletedContainer = selectedSets.Select(s => s.ID).ToList();
                    List<int> searchIdsFromDeletedFilter = selectedSearchs.Select(ss => ss.ID).ToList();
                    List<int> deletedFontIds = potentiallySelectedFonts.Select(f => f.ID).ToList();

                    // Removing fonts from the library is allowed only when both the set and its
                    // parent library permit it; those parent libraries are added to the deletion.
                    if (deleteFromLibrary && selectedSets.Count > 0)
                    {
                        // Make sure the container can die
                        parentLibrariesOfSets = selectedSets.Where(f => f.CanDeleteFonts && f.ParentLibrary.CanDeleteFonts).Select(f => f.ParentLibrary).ToList();
                        // These are the parent library IDs, not set IDs, so the union with
                        // libraryIds counts each library once.
                        parentLibraryIds = parentLibrariesOfSets.Select(f => f.ID).ToList();
                    }

					// Go for the delete
					List<int> libraryIds = canDeleteLibraries.Select(f => f.ID).ToList();
                    // For libraries {1,2} and parents {2,3}, the count is 3. It counts containers,
                    // not fonts.
                    int containerCount = libraryIds.Union(parentLibraryIds).Count(); // Union removes dups

					// Show a prompt to the user. For smart set delete with no containers and sets delete, show a basic font delete warning. Otherwise, let the lib model decide what message to show.
					if ((selectedSearchs.Count > 0 && containerCount == 0 && selectedSets.Count == 0) || ((containerCount > 0 || selectedSets.Count > 0) && selectedSearchs.Count == 0))
					{
						bool needsConfirmation = ConfirmFontDelete(selectedLibraries.Union(selectedSets).Union(selectedSearchs).Union(parentLibrariesOfSets).ToList());

						// Removing from the library is asked for only when a library is involved;
						// with a count of zero it is forced off.
						UICoreManager.Instance.RemoveFonts(libraryIds, setIdsInDeletedContainer, searchIdsFromDeletedFilter, deletedFontIds, containerCount > 0 ? deleteFromLibrary : false, false, !needsConfirmation);
					}
					
                }
            }
        }

        /// <summary>
        /// Checks whether the font delete has to be confirmed, either because advanced find is active
        /// or because one of the font containers asks for confirmation
        /// </summary>
        /// <param name="fontContainers">List of the font contianers being deleted from</param>
        private static bool ConfirmFontDelete(List<BaseDO> fontContainers)
        {
            bool needsConfirmation = false;
            // Advanced find being active is enough; the containers are not checked.
            if (Program.TheMainFrame.IsAdvancedFindActive)
            {
                needsConfirmation = true;
            }
            else
            {
                foreach (BaseDO fontContainer in fontContainers)
                {
                    // One container asking for confirmation is enough, so the loop stops at the
                    // first.
                    if (fontContainer.ConfirmFontDelete)
                    {
                        needsConfirmation = true;
                        break;
                    }
                }
            }
            return needsConfirmation;
        }

        /// <summary>
        /// Helper to handle deleting font containers
        /// </summary>
        private static void DeleteFontContainers()
        {
            // Items that cannot be deleted are dropped without notice; if none remain, nothing is
            // called.
            List<int> libraryIds = SelectionManager.Instance.SelectedLibraries.Where(f => f.CanDelete).Select(f => f.ID).ToList();
            List<int> setIds = SelectionManager.Instance.SelectedSets.Where(f => f.CanDelete).Select(f => f.ID).ToList();
            List<int> searchIds = SelectionManager.Instance.SelectedSmartSearches.Where(f => f.CanDelete).Select(f => f.ID).ToList();

            bool deleteFromLibrary = KeyboardUtils.ShouldDeleteFromLibrary();

            if (libraryIds.Count + setIds.Count + searchIds.Count > 0)
            {
                UICoreManager.Instance.DeleteFontContainers(libraryIds, setIds, searchIds, deleteFromLibrary, false);
            }
        }
    }
}
