/*
 * Creates a new set from the selected fonts, but only when a GetFocusedControlEvent reports that
 * the font pane or font column view has focus. The target library is the single selected library
 * that allows modifying sets. If no library is selected, the parent library of the first
 * modifiable selected set is used. The set is created only when this yields a nonzero ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Suitcase.Properties;
using Suitcase.DataObjects;
using Suitcase.BaseControls;

namespace Suitcase
{
    public class NewSetFromSelectionMenuItem : BaseToolStripMenuItem
    {
        GetFocusedControlEvent GetFocusedControlEvent;
        GetFontContainersEvent GetFontContainersEvent;

        public NewSetFromSelectionMenuItem()
        {
            this.Tag = EnablementManager.Action.NewSetFromSelection;
            InitializeComponent();
        }

        /// <summary>
        /// The events are created on first use rather than in the constructor. Each construction
        /// registers a broadcaster with the shared dispatcher, so the null checks keep this to one
        /// per event for each menu item.
        /// </summary>
        private void Init()
        {
            if (GetFocusedControlEvent == null)
            {
                GetFocusedControlEvent = new GetFocusedControlEvent();
            }
            if (GetFontContainersEvent == null)
            {
                GetFontContainersEvent = new GetFontContainersEvent();
            }
        }
        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            NewSetFromSelection();
        }
        protected void NewSetFromSelection()
        {
            Init();
            // Create a new set from the selected fonts.
            GetFocusedControlEventArgs focusArgs = new GetFocusedControlEventArgs();
            // The switch reads FocusedControl as soon as OnEvent returns, so listeners have to
            // fill it in during the call. Any other focus value leaves the command doing nothing.
            GetFocusedControlEvent.OnEvent(this, focusArgs);
            switch (focusArgs.FocusedControl)
            {
                case FocusedControlEnum.FontPane:
                case FocusedControlEnum.FontColumnViewPane:
                    {
                        int libraryID = GetSelectedLibraryID();
                        if (libraryID != 0)
                        {
                            // Add the fonts to the new set
                            UICoreManager.Instance.CreateSet(libraryID,
                                                             SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts
                                                                                      .Select(f => f.ID)
                                                                                      .ToList());
                        }
                        break;
                    }
            }
        }
        private int GetSelectedLibraryID()
        {
            List<int> selectedLibraryIDs = SelectionManager.Instance.SelectedLibraries.Where(f => f.CanModifySets).Select(f => f.ID).ToList();
            int libraryID = 0;
            // Two or more modifiable libraries give 0, so no set is created. For example,
            // libraries A (modifiable) and B (not modifiable) leave one ID, and A is used.
            if (selectedLibraryIDs.Count == 1)
            {
                libraryID = selectedLibraryIDs.First();
            }
            else if (selectedLibraryIDs.Count == 0)
            {
                // No library selected: use the parent library of the first modifiable selected set.
                var firstSet = SelectionManager.Instance.SelectedSets.Where(f => f.CanModifySets).FirstOrDefault();
                if (firstSet != null)
                {
                    // Only reached when no modifiable library is selected; selecting unmodifiable
                    // libraries alone still falls through to the sets.
                    libraryID = firstSet.ParentLibrary.ID;
                }
            }

            return libraryID;
        }
        #region Generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewSetFromSelectionMenuItem));
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
