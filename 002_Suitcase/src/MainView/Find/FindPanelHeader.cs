/*
 * Header strip of the find panel: a title, a search-in library drop-down and save and close
 * buttons. Init creates AutoListener subscriptions whose handlers store libraryItems, rename or
 * append entries and refresh the title; InitLibraryListItems rebuilds the drop-down from
 * libraryItems and restores the selection remembered for the current mode. FindPanel calls Reset
 * on each mode change, reads RestrictToSelection and LibraryIDs when building a query, and listens
 * to the three events. Init must run before library data arrives and before Reset can set the
 * close button tooltip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using Suitcase.DataObjects;

namespace Suitcase.MainView.Find
{   
    public partial class FindPanelHeader : UserControl
    {
        public delegate void LibrarySelectionChangedEvent();
        /// <summary>
        /// Events start with an empty delegate so they can be raised without a null check.
        /// </summary>
        public event LibrarySelectionChangedEvent LibrarySelectionChanged = delegate { };

        public delegate void SaveButtonClickedEvent();
        public event SaveButtonClickedEvent SaveButtonClicked = delegate { };

        public delegate void CloseButtonClickedEvent();
        public event CloseButtonClickedEvent CloseButtonClicked = delegate { };

        /// <summary>
        /// Created in Init with OnFontContainerSelectionChanged, OnSetLibraries and
        /// OnUpdateLibraries as handlers; null until then.
        /// </summary>
        AutoListener<LibraryPaneSelectionChangedEventArgs> LibraryPaneSelectionEvent;
        AutoListener<SetAdvancedFindLibrariesEventArgs> SetLibrariesEvent;
        AutoListener<UpdateLibraryPaneEventArgs> UpdateLibrariesEvent;

        /// <summary>
        /// The library list last received by OnSetLibraries, reused on every rebuild; while null
        /// the drop-down stays empty.
        /// </summary>
        IList<AdvancedFindLibrariesDO.Library> libraryItems;
        /// <summary>
        /// Selection remembered per mode by libraryDropList_SelectedIndexChanged, so switching
        /// modes restores each mode's own search-in choice.
        /// </summary>
        LibraryDropListItem smartSearchSearchIn;
        LibraryDropListItem advancedFindSearchIn;

        FindMode findMode = FindMode.AdvancedFind;
        /// <summary>
        /// Set while OnSetLibraries rebuilds the list, so selection changes caused by the rebuild
        /// don't raise LibrarySelectionChanged.
        /// </summary>
        bool suspendChangeEvent = false;

        private System.Windows.Forms.ToolTip tooltip;

        public FindPanelHeader()
        {
            InitializeComponent();
            
            findMode = FindMode.AdvancedFind;
            // Replaces the designer colors; the title label copies the header color so it blends
            // in.
            this.BackColor = SuitcaseColors.FindHeaderBackground;
            findHeaderLabel.BackColor = this.BackColor;            
        }

        public void Init()
        {
            SetLibrariesEvent = new AutoListener<SetAdvancedFindLibrariesEventArgs>(OnSetLibraries);
            LibraryPaneSelectionEvent = new AutoListener<LibraryPaneSelectionChangedEventArgs>(OnFontContainerSelectionChanged);
            UpdateLibrariesEvent = new AutoListener<UpdateLibraryPaneEventArgs>(OnUpdateLibraries);

            tooltip = new System.Windows.Forms.ToolTip();
            tooltip.SetToolTip(saveButton, SuitcaseResources.FindSaveButtonTooltip);
        }

        /// <summary>
        /// In advanced find mode the name is ignored and the title keeps the Find text set by
        /// Reset.
        /// </summary>
        public void SetSmartSearchName(String name)
        {
            // If query is smart search mode, show name of smart search
            if (findMode != FindMode.AdvancedFind)
            {
                findHeaderLabel.Text = name;
            }
        }

        /// <summary>
        /// Rebuilds the library list because which entries appear depends on the mode. Save is
        /// shown only in advanced find; in smart search modes the close button becomes a toggle
        /// with a down arrow while criteria are hidden and an up arrow while they are visible.
        /// </summary>
        public void Reset(FindMode mode)
        {
            Boolean advancedFindMode = mode == FindMode.AdvancedFind;

            string tooltipText = String.Empty;
            findMode = mode;

            // Not suspended here, so a changed selection raises LibrarySelectionChanged to
            // FindPanel.
            InitLibraryListItems();
            saveButton.Visible = advancedFindMode;

            if (advancedFindMode)
            {
                tooltipText = SuitcaseResources.FindCloseButtonTooltip;

                findHeaderLabel.Text = SuitcaseResources.Find;                
                closeButton.Image = SuitcaseResources.CloseIconDark;
            }
            else
            {
                tooltipText = SuitcaseResources.FindCloseToggleButtonTooltip;

                findHeaderLabel.Text = GetSmartSearchDisplayName();
                closeButton.Image = (mode == FindMode.SmartSearchCriteriaHidden) ? SuitcaseResources.DownArrowDark : SuitcaseResources.UpArrowDark;
            }

            if (tooltip != null)
            {
                tooltip.SetToolTip(closeButton, tooltipText);
            }
        }

        /// <summary>
        /// False when nothing is selected.
        /// </summary>
        public Boolean RestrictToSelection
        {
            get {

                LibraryDropListItem item = libraryDropList.SelectedItem as LibraryDropListItem;
                if(item == null)
                {
                    return false;
                }

                return item.RestrictToSelection; 
            }
        }

        /// <summary>
        /// An empty list when nothing is selected; otherwise the selected item's own list.
        /// </summary>
        public IList<int> LibraryIDs
        {
            get {

                LibraryDropListItem item = libraryDropList.SelectedItem as LibraryDropListItem;

                if (item == null)
                {
                    return new List<int>();
                }

                return item.LibraryIDs;
            }
        }

        /// <summary>
        /// For each library in the update, renames the entry that stands for exactly that one
        /// library or appends a new unrestricted single-library entry. Entries with several IDs
        /// count as ID 0 here: IDs [12] match library 12, but [3, 4] match no library with a
        /// nonzero ID.
        /// </summary>
        void OnUpdateLibraries(object sender, UpdateLibraryPaneEventArgs e)
        {
            if (e.Data != null && e.Data.LibraryPaneData != null)
            {
                foreach (FontContainerDO container in e.Data.LibraryPaneData.GetLibraries())
                {
                    bool foundListItem = false;

                    for (int i = 0; i < libraryDropList.Items.Count; i++)
                    {
                        LibraryDropListItem item = libraryDropList.Items[i] as LibraryDropListItem;

                        if (item != null)
                        {
                            // Determine library ID
                            int listItemFontContainerID = item.LibraryIDs.Count == 1 ? item.LibraryIDs[0] : 0;

                            if (item != null && listItemFontContainerID == container.ID)
                            {
                                item.Name = container.DisplayName;
                                foundListItem = true;
                                break;
                            }
                        }
                    }

                    if (!foundListItem)
                    {
                        LibraryDropListItem item = new LibraryDropListItem(container.DisplayName, false, new List<int>{ container.ID });
                        libraryDropList.Items.Add(item);
                    }
                }

                // Renaming items doesn't notify the combo box, so it is repainted to show the new
                // names.
                libraryDropList.Invalidate();

                // A renamed smart search shows its new name.
                if (findMode != FindMode.AdvancedFind)
                {
                    findHeaderLabel.Text = GetSmartSearchDisplayName();
                }
            }
        }

        /// <summary>
        /// Assumes e.Data is set. Rebuilding under suspension keeps the clear-and-reselect from
        /// raising LibrarySelectionChanged.
        /// </summary>
        void OnSetLibraries(object sender, SetAdvancedFindLibrariesEventArgs e)
        {
            libraryItems = e.Data.Libraries;

            suspendChangeEvent = true;
            InitLibraryListItems();
            suspendChangeEvent = false;
        }

        /// <summary>
        /// Refreshes the smart search title only while the header is visible, since the title
        /// follows the first selected smart search.
        /// </summary>
        void OnFontContainerSelectionChanged(object sender, LibraryPaneSelectionChangedEventArgs e)
        {
            suspendChangeEvent = true;

            if (findMode != FindMode.AdvancedFind && this.Visible)
            {
                findHeaderLabel.Text = GetSmartSearchDisplayName();
            }

            suspendChangeEvent = false;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            CloseButtonClicked();
        }

        /// <summary>
        /// The remembered selection is updated even while suspended, so the rebuilt selection is
        /// what this mode restores next time; the event is raised only when not suspended.
        /// </summary>
        private void libraryDropList_SelectedIndexChanged(object sender, EventArgs e)
        {
            LibraryDropListItem selectedItem = libraryDropList.SelectedItem as LibraryDropListItem;            
            if (findMode == FindMode.AdvancedFind)
            {
                advancedFindSearchIn = selectedItem;
            }
            else
            {
                smartSearchSearchIn = selectedItem;
            }

            if (!suspendChangeEvent)
            {
                LibrarySelectionChanged();
            }            
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            SaveButtonClicked();
        }

        /// <summary>
        /// Separators pass through; entries that restrict to selection are kept only in advanced
        /// find mode.
        /// </summary>
        private void InitLibraryListItems()
        {
            libraryDropList.Items.Clear();

            if (libraryItems != null)
            {
                foreach (AdvancedFindLibrariesDO.Library item in libraryItems)
                {
                    if (item.IsSeparator)
                    {
                        libraryDropList.AddSeparator();
                    }
                    else if ((findMode == FindMode.AdvancedFind) || !(item.RestrictToSelection))
                    {                        
                        libraryDropList.Items.Add(new LibraryDropListItem(item.Name, item.RestrictToSelection, item.LibraryIDs));
                    }
                }            
            }

            InitLibraryListState();
        }

        LibraryDropListItem GetCachedSearchInItem()
        {
            LibraryDropListItem item = null;
            if(findMode == FindMode.AdvancedFind)
            {
                item = advancedFindSearchIn;
            }
            else
            {
                item = smartSearchSearchIn;
            }

            return item;
        }

        /// <summary>
        /// Restoring through SelectedItem works on a rebuilt list because LibraryDropListItem
        /// compares by value. With no remembered item, or one the new list lacks, the first entry
        /// is selected; an empty list leaves nothing selected.
        /// </summary>
        void InitLibraryListState()
        {            
            bool editSearchIn = FindPanel.GetIsSearchEditable(findMode);

            LibraryDropListItem item = GetCachedSearchInItem();
            if(item == null)
            {
                if(libraryDropList.Items.Count > 0)
                {
                    libraryDropList.SelectedIndex = 0;
                }                
            }
            else
            {
                libraryDropList.SelectedItem = item;
            }


            if(libraryDropList.SelectedIndex < 0 && libraryDropList.Items.Count > 0)
            {
                libraryDropList.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Title for smart search modes: the first selected smart search's display name, or the
        /// Find text when none is selected.
        /// </summary>
        String GetSmartSearchDisplayName()
        {
            string name = SuitcaseResources.Find;

            BaseDO selectedQuery = SelectionManager.Instance.SelectedSmartSearches.FirstOrDefault();
            if (selectedQuery != null)
            {
                name = selectedQuery.DisplayName;
            }

            return name;
        }
    }
}
