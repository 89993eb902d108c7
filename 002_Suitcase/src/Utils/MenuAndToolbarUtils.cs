/*
 * Static handlers for menu and toolbar commands. Each reads the current selection from
 * SelectionManager, or asks the user through a dialog, and then passes IDs or paths to
 * UICoreManager. Only AddDocuments writes to the saved settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;
using System.IO;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Linq;
using Suitcase.DataObjects;

namespace Suitcase.Utils 
{
	public static class MenuAndToolbarUtils
	{
		public static void AddDocuments()
		{
			var dialog = new OpenFileDialog();
			var initialDir = Properties.Settings.Default.AddDocumentsDialog_InitialDir;
			// A remembered directory that no longer exists falls back to the desktop.
			if (!Directory.Exists(initialDir)) {
				initialDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			}
			dialog.InitialDirectory			= initialDir;
			dialog.CheckFileExists			= true;
			dialog.CheckPathExists			= true;
			dialog.Multiselect				= true;
			dialog.RestoreDirectory			= true;
			dialog.Title					= SuitcaseResources.AddDocumentsDialogTitle;

			if (dialog.ShowDialog(Program.TheMainFrame) == DialogResult.OK) {
				UICoreManager.Instance.AddDocuments(dialog.FileNames.ToList());
				// Multiselect can return several files; only the first one's folder is remembered
				// for the next time.
				Properties.Settings.Default.AddDocumentsDialog_InitialDir = Path.GetDirectoryName(dialog.FileNames[0]);
				Properties.Settings.Default.Save();
			}
		}	// AddDocuments

		public static void AddFonts()
		{
			var addFontsDialog = new AddFontsDialog(Program.TheMainFrame.Handle);
			DialogResult result = addFontsDialog.Show();

			if (result == DialogResult.OK) {
				// Both sets are read only when the dialog returns OK.
				ISet<BaseDO> selectedLibraries = SelectionManager.Instance.SelectedLibraries;
				ISet<BaseDO> selectedSets = SelectionManager.Instance.SelectedSets;

				List<string> selectedFiles = addFontsDialog.SelectedPaths;
				List<int> selectedLibraryIDs = new List<int>();
				List<int> selectedSetIDs = new List<int>();

				if (selectedLibraryIDs.Count == 0 && !selectedSetIDs.Any())
				{
					// Only selected libraries and sets whose CanAddFonts is true receive the
					// fonts.
					selectedLibraryIDs = 
						(from l in selectedLibraries
						 where l.CanAddFonts
						 select l.ID).ToList();
					selectedSetIDs =
						(from s in selectedSets
						 where s.CanAddFonts
						 select s.ID).ToList();
				}

				UICoreManager.Instance.AddFonts(selectedFiles, selectedLibraryIDs, selectedSetIDs, false);
			}
		}	// AddFonts

		public static void ActivateFonts(bool permanently)
		{
			List<int> selectedFontIDs = new List<int>();
			List<int> selectedLibraryIDs = new List<int>();
			List<int> selectedSetIDs = new List<int>();
			List<int> selectedSmartSearchIDs = new List<int>();
			// GetFocusedSelection fills all four lists by reference before they are sent.
			SelectionManager.Instance.GetFocusedSelection(ref selectedFontIDs, ref selectedLibraryIDs, ref selectedSetIDs, ref selectedSmartSearchIDs);

			UICoreManager.Instance.ActivateFonts(selectedFontIDs, selectedLibraryIDs, selectedSetIDs, selectedSmartSearchIDs, permanently, false);
		}	// ActivateFonts

		public static void CreateSet(FocusedControlEnum focusedControl)
		{
			// Any other focused control falls through the switch, and nothing happens.
			switch (focusedControl) {
				case FocusedControlEnum.FontPane:
				case FocusedControlEnum.LibraryPane:
				case FocusedControlEnum.FontColumnViewPane:
					int libraryID = 0;
					var selectedLibraries =
						(from l in SelectionManager.Instance.SelectedLibraries
						 where l.CanModifySets
						 select l.ID).ToList();

					// One modifiable library is used directly. With none, the parent of the first
					// modifiable selected set is used. With two or more, libraryID stays 0, so no
					// set is created.
					if (selectedLibraries.Count == 1) {
						libraryID = selectedLibraries.First();
					} else if (selectedLibraries.Count == 0) {
						var selectedSet = SelectionManager.Instance.SelectedSets.Where(s => s.CanModifySets).ToList().FirstOrDefault();
						if (selectedSet != null) {
							libraryID = selectedSet.ParentLibrary.ID;
						}
					}

					if (libraryID != 0) {
						UICoreManager.Instance.CreateSet(libraryID, new List<int>());
					}

					break;
				}
		}	// CreateSet

		public static void CreateSmartSearch()
		{
			// The new smart search starts with a single term, postscript-name Contains an empty
			// value, under criteria Any, with no library IDs and no restriction to the selection.
			var advancedFindQueryData = new AdvancedFindQueryDO();
			var queryTerms = new List<AdvancedFindQueryDO.QueryTerm>();
			var queryTerm = new AdvancedFindQueryDO.QueryTerm();
			queryTerm.Target = "postscript-name";
			queryTerm.Operator = "Contains";
			queryTerm.Value = string.Empty;
			queryTerms.Add(queryTerm);
			advancedFindQueryData.Criteria = "Any";
			advancedFindQueryData.LibraryIDs = new List<int>();
			advancedFindQueryData.QueryTerms = queryTerms;
			advancedFindQueryData.RestrictToSelection = false;
			UICoreManager.Instance.CreateSmartSearch(advancedFindQueryData);
		}	// CreateSmartSearch

		public static void AsyncGetAttributes()
		{
			// Builds the request from the current selection and sends it at once.
			GetAttributesOfSelection()();
		}	// AsyncGetAttributes

		/// <summary>
		/// The attributes request for the selection as it is now, to send now or again later.
		/// </summary>
		public static Action GetAttributesOfSelection()
		{
			// The font list is null rather than empty when no fonts are selected.
			var selectedFontIDs = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Count > 0
													? SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Select(l => l.ID).ToList()
													: null;
			var selectedLibraryIDs = SelectionManager.Instance.SelectedLibraries.Select(l => l.ID).ToList();
			var selectedSetIDs = SelectionManager.Instance.SelectedSets.Select(s => s.ID).ToList();
			var selectedSmartSearchIDs = SelectionManager.Instance.SelectedSmartSearches.Select(s => s.ID).ToList();
			// The IDs are captured when this method runs, so invoking the action later sends that
			// earlier selection even if it has since changed.
			return () => UICoreManager.Instance.GetAttributes(selectedFontIDs, selectedLibraryIDs, selectedSetIDs, selectedSmartSearchIDs);
		}	// GetAttributesOfSelection
	}	// MenuAndToolbarUtils
}
