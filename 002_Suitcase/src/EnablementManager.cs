/*
 * Decides, for each tagged menu item and toolbar button in the main window and in context menus,
 * whether it is enabled, visible, what text it shows and whether it is checked, from the current
 * selection and focused pane held by SelectionManager and from ConfigManager settings.
 * RegisterEvents must run first: it builds the listeners that call RefreshUIStates when selection
 * or pane contents change, and the query events that the text and enablement code later raise.
 * RefreshUIStates and the menu-opening handlers both lead into ProcessToolStripItems. That method
 * walks item collections recursively and, for each item whose Tag is an Action, dispatches to
 * Enable, Visible, GetMenuItemText and GetMenuItemCheckState. Preview mode, font view mode and one
 * enablement flag are kept in static fields updated by incoming events.
 */
using Quavavan.CoreServices;
using Newtonsoft.Json.Linq;

using Suitcase.DataObjects;
using Suitcase.Utils;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Suitcase
{
    /// <summary>
    /// One shared instance is reached through Instance; the constructor is private, so no other
    /// instance can be created.
    /// </summary>
    public sealed class EnablementManager
    {
        /// <summary>
        /// Lock object used only while the instance is being created.
        /// </summary>
        private static object syncRoot = new object();
        /// <summary>
        /// Marked volatile so that a thread seeing a non-null reference in the unlocked first check
        /// also sees a fully constructed object.
        /// </summary>
        private static volatile EnablementManager _instance;
        public static EnablementManager Instance
        {
            get
            {
                // The first check avoids taking the lock once the instance exists. The second
                // check, inside the lock, stops two threads that both saw null from each creating
                // an instance.
                if ( _instance == null )
                {
                    lock ( syncRoot )
                    {
                        if ( _instance == null )
                        {
                            _instance = new EnablementManager();
                        }
                    }
                }

                return _instance;
            }
        }
        
        /// <summary>
        /// Values are stored in the Tag of menu items and buttons, and ProcessToolStripItems only
        /// handles items whose Tag unboxes to this type. Members use default numbering from 0 in
        /// declaration order.
        /// </summary>
        public enum Action
        {
            ActivateFonts,
            AddFonts,
            AddDocuments,
            CollectForOutput,
            Copy,
            CreateSet,
            CreateSmartSearch,
            DeactivateFonts,
            Delete,
            EditAttributes,
            ShowSmartSearch,
            Favorite,
            FindFonts,
            Paste,
            ShowInfoPane,
            ShowQuickMatch,
            ShowGlyphs,
            NewSetFromSelection,
            LocateMissingFont,
            RevealInExplorer,
            /// <summary>
            /// With default numbering, ShowTileView is 20, ShowABC123View 21, ShowQuickTypeView 22
            /// and ShowWaterfallView 23. GetMenuItemCheckState compares these with the integer
            /// value of the current PreviewMode, so adding or moving members above them changes
            /// which view item shows checked.
            /// </summary>
            ShowTileView,
            ShowABC123View,
            ShowQuickTypeView,
            ShowWaterfallView,
            ShowDocumentTile,
            ShowDocumentList,
            OpenDocument,
            SwitchFontList,
            ShareLibrary,
            UnshareLibrary
        }

        /// <summary>
        /// What Collect For Output acts on; GetCollectForOutputTarget chooses it from the focused
        /// pane and the selection.
        /// </summary>
        public enum CollectForOutputTarget
        {
            Fonts,
            Document
        }

        /// <summary>
        /// Listener fields are assigned in RegisterEvents and stay null before it runs.
        /// </summary>
        private AutoListener<LibraryPaneSelectionChangedEventArgs> LibraryPaneSelectionEventListener;
        private AutoListener<FontSelectionChangedEventArgs> FontPaneSelectionEventListener;
        private AutoListener<TrackedDocumentFontsSelectionChangedEventArgs> TrackedDocumentFontsSelectionChangedEventListener;
        private AutoListener<EnablementStateEventArgs> EnablementStateEventListener;
        private AutoListener<UpdateFontViewModeEventArgs> FontViewModeEventListener;
        private AutoListener<UpdatePreviewModeEventArgs> PreviewModeEventListener;
        private AutoListener<UpdateLibraryPaneEventArgs> UpdateLibraryPaneEventListener;
        private AutoListener<UpdateLibraryPaneDeltaEventArgs> UpdateLibraryPaneDeltaEventListener;
        private AutoListener<UpdateFontPaneEventArgs> UpdateFontPaneEventListener;
        /// <summary>
        /// Query and notification events raised by this class. GetIsFontInfoPaneShowingEvent and
        /// GetFontPaneFontsEvent are raised with an args object that a handler fills in, and the
        /// result is then read back from that object. All four are null until RegisterEvents runs.
        /// </summary>
        private GetIsInfoPaneVisibleEvent GetIsFontInfoPaneShowingEvent;
        private GetFontPaneFontsEvent GetFontPaneFontsEvent;
        private EnablementStateChangedEvent EnablementStateChangedEvent;
        private GetContextMenuItemTargetEvent GetContextMenuItemTargetEvent;

        /// <summary>
        /// Builds all listeners and events. It must be called before any refresh, because
        /// RefreshUIStates, GetShowFontInfoMenuItemText and EnableShowInfo raise events held in
        /// these fields. The six listeners bound to RefreshUIStates re-evaluate the main menu and
        /// toolbar whenever selection or pane contents change.
        /// </summary>
        public void RegisterEvents()
        {
            EnablementStateEventListener = new AutoListener<EnablementStateEventArgs>(OnEnablementStateEvent);
            // A font view mode change only records the mode; the SwitchFontList label picks it up
            // the next time its menu is processed.
            FontViewModeEventListener = new AutoListener<UpdateFontViewModeEventArgs>(UpdateFontViewModeEvent);
            // A preview mode change records the mode and then refreshes, so the checked view item
            // updates at once.
            PreviewModeEventListener = new AutoListener<UpdatePreviewModeEventArgs>(UpdatePreviewModeEvent);

            LibraryPaneSelectionEventListener = new AutoListener<LibraryPaneSelectionChangedEventArgs>(RefreshUIStates);
            FontPaneSelectionEventListener = new AutoListener<FontSelectionChangedEventArgs>(RefreshUIStates);
            TrackedDocumentFontsSelectionChangedEventListener = new AutoListener<TrackedDocumentFontsSelectionChangedEventArgs>(RefreshUIStates);
            UpdateLibraryPaneEventListener = new AutoListener<UpdateLibraryPaneEventArgs>(RefreshUIStates);
            UpdateLibraryPaneDeltaEventListener = new AutoListener<UpdateLibraryPaneDeltaEventArgs>(RefreshUIStates);
            UpdateFontPaneEventListener = new AutoListener<UpdateFontPaneEventArgs>(RefreshUIStates);

            GetIsFontInfoPaneShowingEvent = new GetIsInfoPaneVisibleEvent();
            GetFontPaneFontsEvent = new GetFontPaneFontsEvent();
            EnablementStateChangedEvent = new EnablementStateChangedEvent();
            GetContextMenuItemTargetEvent = new GetContextMenuItemTargetEvent();
        }

        /// <summary>
        /// Hooks a drop-down menu so that its items are re-evaluated each time it is about to open.
        /// </summary>
        public void RegisterMenuOpenEvent( ToolStripDropDownMenu menu )
        {
            menu.Opening += new CancelEventHandler( Menu_Opening );
        }

        /// <summary>
        /// Hooks a menu item so that its drop-down children are re-evaluated each time the
        /// drop-down is about to open.
        /// </summary>
        public void RegisterMenuOpenEvent( ToolStripMenuItem menu )
        {
            menu.DropDownOpening += new EventHandler( DropDown_Opening );
        }

        /// <summary>
        /// Re-evaluates a context menu on demand, for callers that do not hook its opening.
        /// </summary>
        public void UpdateContextMenuItems( ContextMenuStrip contextMenu )
        {
            ProcessToolStripItems( contextMenu.Items );
        }

        /// <summary>
        /// Generic so that one method can serve as the handler for every listener's argument type
        /// and can also be called from UpdatePreviewModeEvent. Neither sender nor eventType is
        /// inspected. It first announces the change through EnablementStateChangedEvent, then
        /// updates the main menu and toolbar, skipping them while the main frame or either strip is
        /// not yet available.
        /// </summary>
        private void RefreshUIStates<T>( object sender, T eventType )
        {
            EnablementStateChangedEvent.OnEvent( this, new EnablementStateChangedEventArgs() );

            if ( Program.TheMainFrame != null && Program.TheMainFrame.MainMenuStrip != null && Program.TheMainFrame.MainToolBar != null )
            {
                ProcessToolStripItems( Program.TheMainFrame.MainMenuStrip.Items );
                ProcessToolStripItems( Program.TheMainFrame.MainToolBar.Items );
            }
        }

        /// <summary>
        /// Static state written by the event handlers below. previewMode and fontViewMode are read
        /// when check states and labels are computed. Until the first event arrives, preview mode
        /// is TileView and font view mode is FullView.
        /// </summary>
        private static bool deleteFontsEnabledMultiSelect = false;
        private static PreviewMode previewMode = PreviewMode.TileView;
        private static FontViewMode fontViewMode = FontViewMode.FullView;

        private void OnEnablementStateEvent( object sender, EnablementStateEventArgs e )
        {
            // Only the key deleteFontsEnabledMultiSelect is acted on; other keys are ignored.
            // Convert.ToBoolean on a string accepts True or False in any case, treats null as
            // false and throws FormatException for anything else. If the key appears more than
            // once, the last value wins.
            foreach ( KeyValuePair<string, string> state in e.enablementStates )
            {
                if ( state.Key == "deleteFontsEnabledMultiSelect" )
                {
                    deleteFontsEnabledMultiSelect = Convert.ToBoolean( state.Value );
                }
            }
        }

        private void UpdatePreviewModeEvent( object sender, UpdatePreviewModeEventArgs e )
        {
            previewMode = e.Data.GetPreviewMode();
            RefreshUIStates( sender, e );
        }

        private void UpdateFontViewModeEvent( object sender, UpdateFontViewModeEventArgs e )
        {
            fontViewMode = e.Data.GetFontViewMode();
        }

        /// <summary>
        /// Starts from the item's current text and replaces it only for actions whose label depends
        /// on state; all other items keep the text they already have. The unboxing cast of Tag is
        /// reached only for items that ProcessToolStripItems has already confirmed carry an Action.
        /// </summary>
        private string GetMenuItemText( ToolStripMenuItem menuItem )
        {
            string menuItemText = menuItem.Text;

            Action action = (Action)( menuItem.Tag );

            ISet<BaseDO> libOrLibsSelected = SelectedLibraries;
            ISet<BaseDO> setOrSetsSelected = SelectedSets;

            switch ( action )
            {
                // Add Fonts uses the library wording when any library is selected, even if sets
                // are selected too. It uses the set wording otherwise, including when nothing is
                // selected.
                case Action.AddFonts:
                    if ( libOrLibsSelected.Count > 0 )
                    {
                        menuItemText = SuitcaseResources.Menu_AddFontsLibraryTitle;
                    }
                    else
                    {
                        menuItemText = SuitcaseResources.Menu_AddFontsSetTitle;
                    }
                    break;
                case Action.Delete:
                    menuItemText = GetDeleteMenuItemText();
                    break;
                case Action.ShowInfoPane:
                    menuItemText = GetShowFontInfoMenuItemText();
                    break;
                case Action.CollectForOutput:
                    menuItemText = SuitcaseResources.CollectForOutput;
                    break;
                case Action.SwitchFontList:

                    // The label offers the opposite of the current mode: in FullView it offers
                    // Show Font List, and in any other mode Hide Font List.
                    menuItemText = (fontViewMode == FontViewMode.FullView) ? SuitcaseResources.ShowFontList : SuitcaseResources.HideFontList;
                    break;
            }

            return menuItemText;
        }

        /// <summary>
        /// Only Favorite and the four preview-view items can come out checked; every other action
        /// is reported Unchecked.
        /// </summary>
        private CheckState GetMenuItemCheckState( ToolStripMenuItem menuItem )
        {
            Action action = (Action)( menuItem.Tag );

            CheckState checkState = CheckState.Unchecked;
            switch ( action )
            {
                case Action.Favorite:
                    {
                        // Fonts without a valid ID are ignored. Example: of four selected fonts,
                        // three have valid IDs. If all three are favorites the item is Checked, if
                        // one is it is Indeterminate, and if none is it is Unchecked. With no
                        // valid font it stays Unchecked.
                        List<FontDO> selectedFonts = SelectedFonts.Where( f => f.HasValidID ).ToList();

                        if ( selectedFonts.Count > 0 )
                        {
                            int numberFavorited = selectedFonts.Where( f => f.IsFavorite ).Count();
                            if ( numberFavorited == selectedFonts.Count )
                            {
                                checkState = CheckState.Checked;
                            }
                            else if ( numberFavorited > 0 )
                            {
                                checkState = CheckState.Indeterminate;
                            }
                            else
                            {
                                checkState = CheckState.Unchecked;
                            }
                        }

                        break;
                    }
                case Action.ShowTileView:
                case Action.ShowABC123View:
                case Action.ShowQuickTypeView:
                case Action.ShowWaterfallView:
                    // Relies on the integer values of PreviewMode and Action lining up, as
                    // described at ShowTileView.
                    checkState = ( (int)previewMode == (int)action ) ? CheckState.Checked : CheckState.Unchecked;
                    break;
                default:
                    break;
            }

            return checkState;
        }

        /// <summary>
        /// Chooses the Delete label from the focused pane and the mix of libraries, sets and smart
        /// searches selected. When no rule matches, or another pane has focus, the label stays the
        /// generic Delete.
        /// </summary>
        private string GetDeleteMenuItemText()
        {
            string menuItemText = SuitcaseResources.Delete;

            // IDs are gathered only to count each kind of selection.
            List<int> libraryIDs = SelectionManager.Instance.SelectedLibraries.Select( f => f.ID ).ToList();
            List<int> setIDs = SelectionManager.Instance.SelectedSets.Select( f => f.ID ).ToList();

            switch ( FocusedControl )
            {
                case FocusedControlEnum.LibraryPane:
                    {
                        List<int> smartSearchIDs = SelectionManager.Instance.SelectedSmartSearches.Select( f => f.ID ).ToList();
                        List<BaseDO> deletableLibraries = SelectionManager.Instance.SelectedLibraries.Where( f => f.CanDeleteFonts ).ToList();

                        // Only a selection of a single kind gets a specific label. For example,
                        // two libraries with no sets or smart searches gives Delete Libraries,
                        // while a library plus a set, or an empty selection, falls to
                        // DeleteMenuLibraryPane.
                        if ( libraryIDs.Count > 0 && setIDs.Count == 0 && smartSearchIDs.Count == 0 )
                        {
                            if ( libraryIDs.Count == 1 )
                            {
                                menuItemText = SuitcaseResources.DeleteLibrary;
                            }
                            else
                            {
                                menuItemText = SuitcaseResources.DeleteLibraries;
                            }
                        }
                        else if ( libraryIDs.Count == 0 && setIDs.Count > 0 && smartSearchIDs.Count == 0 )
                        {
                            menuItemText = GetTextForDeleteFromSet( menuItemText, setIDs );
                        }
                        else if ( libraryIDs.Count == 0 && setIDs.Count == 0 && smartSearchIDs.Count > 0 )
                        {
                            if ( smartSearchIDs.Count == 1 )
                            {
                                menuItemText = SuitcaseResources.DeleteSmartSearch;
                            }
                            else
                            {
                                menuItemText = SuitcaseResources.DeleteSmartSearches;
                            }
                        }
                        else
                        {
                            menuItemText = SuitcaseResources.DeleteMenuLibraryPane;
                        }

                        break;
                    }
                case FocusedControlEnum.GlyphTile:
                case FocusedControlEnum.FontPane:
                case FocusedControlEnum.FontColumnViewPane:
                    {
                        // In the font panes, smart searches alone or several libraries alone give
                        // Delete From Libraries.
                        if ( AreSmartSearchesSelected() || IsMultipleLibrariesSelected() )
                        {
                            menuItemText = SuitcaseResources.DeleteFromLibraries;
                        }
                        else if ( ( Keyboard.IsKeyDown( Keys.ShiftKey ) || IsSingleLibrarySelected() ) )
                        {
                            List<BaseDO> deletableLibraries = SelectionManager.Instance.SelectedLibraries.Where( f => f.CanDeleteFonts ).ToList();

                            if ( deletableLibraries.Count > 0 )
                            {
                                menuItemText = SuitcaseResources.DeleteFromLibrary;
                            }
                            else if ( libraryIDs.Count == 0 && setIDs.Count > 0 )
                            {
                                menuItemText = GetTextForDeleteFromSet( menuItemText, setIDs );
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return menuItemText;
        }

        /// <summary>
        /// Returns the passed-in text unchanged when the library wording is chosen but no selected
        /// set, together with its parent library, allows deleting fonts.
        /// </summary>
        private string GetTextForDeleteFromSet( string text, List<int> setIDs )
        {
            // KeyboardUtils.ShouldDeleteFromLibrary chooses between the library wording and the
            // set wording.
            if ( KeyboardUtils.ShouldDeleteFromLibrary() )
            {
                // Requires at least one selected set where both the set and its parent allow font
                // deletion; this also guarantees that First below finds an element.
                if ( SelectionManager.Instance.SelectedSets.Where( f => f.CanDeleteFonts && f.ParentLibrary.CanDeleteFonts ).Select( f => f.ParentLibrary.ID ).ToList().Count > 0 )
                {
                    bool sameParentLibrary = true;
                    // Each selected set's ParentLibrary is compared with the first set's using !=,
                    // and one mismatch switches to the plural label. Example: sets A and B both in
                    // library L give Delete From Library, while A in L and C in M give Delete From
                    // Libraries.
                    FontContainerDO setParentLibrary = SelectionManager.Instance.SelectedSets.First().ParentLibrary;
                    foreach ( BaseDO set in SelectedSets )
                    {
                        if ( setParentLibrary != set.ParentLibrary )
                        {
                            sameParentLibrary = false;
                            break;
                        }
                    }

                    if ( sameParentLibrary )
                    {
                        text = SuitcaseResources.DeleteFromLibrary;
                    }
                    else
                    {
                        text = SuitcaseResources.DeleteFromLibraries;
                    }
                }
            }
            else
            {
                // Singular or plural follows the number of selected set IDs.
                if ( setIDs.Count == 1 )
                {
                    text = SuitcaseResources.DeleteSet;
                }
                else
                {
                    text = SuitcaseResources.DeleteSets;
                }
            }

            return text;
        }

        /// <summary>
        /// Asks the info pane, through GetIsFontInfoPaneShowingEvent, whether it is showing; the
        /// answer comes back in the args' IsShowing. Showing gives Hide Info, and not showing gives
        /// Show Info.
        /// </summary>
        private string GetShowFontInfoMenuItemText()
        {
            string menuItemText = SuitcaseResources.HideInfo;

            GetIsInfoPaneVisibleEventArgs eventArgs = new GetIsInfoPaneVisibleEventArgs();
            GetIsFontInfoPaneShowingEvent.OnEvent( this, eventArgs );

            if ( !eventArgs.IsShowing )
            {
                menuItemText = SuitcaseResources.ShowInfo;
            }

            return menuItemText;
        }

        /// <summary>
        /// The two actions without a case here, ShowDocumentTile and ShowDocumentList, are always
        /// enabled, as is CreateSmartSearch.
        /// </summary>
        public bool Enable( Action action )
        {
            bool enable = true;

            switch ( action )
            {
                case Action.ActivateFonts:
                    enable = EnableActivateFonts();
                    break;
                case Action.AddFonts:
                    enable = EnableAddFonts();
                    break;
                case Action.AddDocuments:
                    enable = EnableAddDocuments();
                    break;
                case Action.Delete:
                    enable = EnableDelete();
                    break;
                case Action.CollectForOutput:
                    enable = EnableCollectForOutput();
                    break;
                case Action.Copy:
                    enable = EnableCopy();
                    break;
                case Action.CreateSet:
                    enable = EnableCreateSet();
                    break;
                case Action.CreateSmartSearch:
                    enable = true;
                    break;
                case Action.DeactivateFonts:
                    enable = EnableDeactivateFonts();
                    break;
                case Action.Favorite:
                    enable = EnableFavorite();
                    break;
                case Action.ShareLibrary:
                    enable = EnableShareLibrary();
                    break;
                case Action.UnshareLibrary:
                    enable = EnableUnshareLibrary();
                    break;
                case Action.Paste:
                    enable = EnablePaste();
                    break;
                case Action.ShowInfoPane:
                    enable = EnableShowInfo();
                    break;
                case Action.ShowQuickMatch:
                    enable = EnableShowQuickMatch();
                    break;
                case Action.ShowGlyphs:
                    enable = EnableShowGlyphs();
                    break;
                case Action.ShowSmartSearch:
                    enable = EnableShowSmartSearch();
                    break;
                case Action.LocateMissingFont:
                    enable = EnableLocateMissingFont();
                    break;
                case Action.NewSetFromSelection:
                    enable = EnableNewSetFromSelection();
                    break;
                case Action.EditAttributes:
                    enable = EnableEditAttributes();
                    break;
                case Action.RevealInExplorer:
                    enable = EnableRevealInExplorer();
                    break;
                case Action.FindFonts:
                    enable = EnableFindFonts();
                    break;
                case Action.ShowTileView:
                case Action.ShowABC123View:
                case Action.ShowQuickTypeView:
                case Action.ShowWaterfallView:
                    // The four preview-view choices apply only when the preview configuration
                    // shows fonts.
                    enable = ( ConfigManager.Instance.PreviewConfig == PreviewConfigEnum.Fonts );
                    break;
                case Action.OpenDocument:
                    enable = EnableOpenDocument();
                    break;
                case Action.SwitchFontList:
                    enable = EnableSwitchFontList();
                    break;
            }

            return enable;
        }
        /// <summary>
        /// Only Delete can be hidden; every other action is reported visible.
        /// </summary>
        public bool Visible( Action action )
        {
            bool visible = true;
            switch ( action )
            {
                case Action.Delete:
                    visible = VisibleDelete();
                    break;
            }

            return visible;
        }

        /// <summary>
        /// Walks a collection recursively. Menu items with an Action tag are fully updated, and
        /// their drop-down children are walked whether or not the parent had a tag. Buttons with an
        /// Action tag only have Enabled set. Other item kinds, and items whose Tag is null or not
        /// an Action, are left alone. A null collection does nothing.
        /// </summary>
        public void ProcessToolStripItems( ToolStripItemCollection items )
        {
            if ( items != null )
            {
                foreach ( ToolStripItem item in items )
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if ( menuItem != null )
                    {
                        // The as-cast to a nullable Action yields null unless Tag holds a boxed
                        // Action. This filters out untagged items and tags of other types before
                        // the unboxing casts further on.
                        if ( menuItem.Tag as Nullable<EnablementManager.Action> != null )
                        {
                            ProcessMenu( menuItem );
                        }

                        if ( menuItem.HasDropDownItems && menuItem.DropDownItems != null )
                        {
                            ProcessToolStripItems( menuItem.DropDownItems );
                        }
                    }
                    else
                    {
                        ToolStripButton button = item as ToolStripButton;
                        if ( button != null )
                        {
                            if ( button.Tag as Nullable<EnablementManager.Action> != null )
                            {
                                ProcessButton( button );
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Focus values not listed default to Fonts.
        /// </summary>
        public EnablementManager.CollectForOutputTarget GetCollectForOutputTarget()
        {
            EnablementManager.CollectForOutputTarget target = EnablementManager.CollectForOutputTarget.Fonts;
            
            switch ( FocusedControl )
            {
                case FocusedControlEnum.DocumentDetailsPane:
                    // In the document details pane, selected fonts take precedence, and with none
                    // the document is collected. In the font details pane the reverse holds:
                    // selected documents win over fonts.
                    target = ( SelectedFonts.Count > 0 ) ? Suitcase.EnablementManager.CollectForOutputTarget.Fonts : Suitcase.EnablementManager.CollectForOutputTarget.Document;
                    break;
                case FocusedControlEnum.FontDetailsPane:
                    target = ( SelectedDocs.Count > 0 ) ? EnablementManager.CollectForOutputTarget.Document : EnablementManager.CollectForOutputTarget.Fonts;
                    break;
                case FocusedControlEnum.GlyphTile:
                case FocusedControlEnum.LibraryPane:
                case FocusedControlEnum.FontColumnViewPane:
                    target = EnablementManager.CollectForOutputTarget.Fonts;
                    break;
                case FocusedControlEnum.FontPane:
                    // In the font pane the target follows the preview configuration: fonts when it
                    // shows fonts, otherwise the document.
                    target = ( ConfigManager.Instance.PreviewConfig == PreviewConfigEnum.Fonts ) ? EnablementManager.CollectForOutputTarget.Fonts : Suitcase.EnablementManager.CollectForOutputTarget.Document;
                    break;
                default:
                    break;
            }

            return target;
        }

        private bool EnableAddDocuments()
        {
            return ConfigManager.Instance.DocTrackingEnabled;
        }

        /// <summary>
        /// Enabled when at least one selected library, or failing that one selected set, allows
        /// adding fonts; an empty selection gives false.
        /// </summary>
        private bool EnableAddFonts()
        {
            bool anyEnable = false;
            ISet<BaseDO> libsSelected = SelectedLibraries;
            ISet<BaseDO> setsSelected = SelectedSets;

            foreach ( BaseDO library in libsSelected )
            {
                if ( library.CanAddFonts )
                {
                    anyEnable = true;
                    break;
                }
            }

            // test sets
            if ( !anyEnable )
            {
                foreach ( BaseDO set in setsSelected )
                {
                    if ( set.CanAddFonts )
                    {
                        anyEnable = true;
                        break;
                    }
                }
            }

            return anyEnable;
        }


        /// <summary>
        /// Only the library pane and the five font and document panes listed can enable Delete; any
        /// other focus gives false.
        /// </summary>
        private bool EnableDelete()
        {
            bool enable = false;
            ISet<FontDO> selectedFonts;
            switch ( FocusedControl )
            {
                case FocusedControlEnum.LibraryPane:
                    // make sure the library/set/smart search selected can be deleted
                    enable = false;

                    // Checks smart searches, then libraries, then sets, stopping at the first item
                    // that can be deleted.
                    foreach ( BaseDO smartSearch in SelectedSmartSearches )
                    {
                        if ( smartSearch.CanDelete )
                        {
                            enable = true;
                            break;
                        }
                    }

                    if ( !enable )
                    {
                        // test libraries
                        foreach ( BaseDO library in SelectedLibraries )
                        {
                            if ( library.CanDelete )
                            {
                                enable = true;
                                break;
                            }
                        }
                    }

                    if ( !enable )
                    {
                        // test sets
                        foreach ( BaseDO set in SelectedSets )
                        {
                            if ( set.CanDelete )
                            {
                                enable = true;
                                break;
                            }
                        }
                    }
                    break;
                case FocusedControlEnum.GlyphTile:
                case FocusedControlEnum.FontPane:
                case FocusedControlEnum.DocumentDetailsPane:
                case FocusedControlEnum.FontDetailsPane:
                case FocusedControlEnum.FontColumnViewPane:
                    // make sure at least one font or tracked doc are selected
                    selectedFonts = SelectedFonts;
                    enable = false;

                    // if there's a smart search selected, disable because you can't delete fonts there
                    if ( SelectedSmartSearches.Count > 0 && ( SelectedLibraries.Count > 0 || SelectedSets.Count > 0 ) )
                    {
                        enable = false;
                        break;
                    }

                    // Otherwise any deletable selected font enables Delete. Failing that, any
                    // selected tracked document does, without a per-document check.
                    foreach ( FontDO font in selectedFonts )
                    {
                        if ( font.CanDelete )
                        {
                            enable = true;
                            break;
                        }
                    }

                    // if we can't delete fonts, try to see if we can delete docs
                    if ( !enable )
                    {
                        enable = SelectedDocs.Count > 0;
                    }
                    break;
            }
            return enable;
        }

        /// <summary>
        /// Delete is hidden only in the library pane, when the selection is libraries alone and the
        /// main frame's HideMenuItemsForExcludingPersonalLibraries is set.
        /// </summary>
        private bool VisibleDelete()
        {
            bool visible = true;
            switch ( FocusedControl )
            {
                case FocusedControlEnum.LibraryPane:
                    if ( SelectedLibraries.Count > 0 && SelectedSmartSearches.Count == 0 && SelectedSets.Count == 0 )
                    {
                        visible = !Program.TheMainFrame.HideMenuItemsForExcludingPersonalLibraries;
                    }
                    break;
            }
            return visible;
        }

        /// <summary>
        /// In the library pane the result comes from the selected containers: libraries, then sets,
        /// then smart searches, and the first with CanActivate wins. In any other pane it comes
        /// from PotentiallyUnFocusedSelectedFonts, which is read up front but used only in that
        /// branch.
        /// </summary>
        private bool EnableActivateFonts()
        {
            ISet<FontDO> selectedFonts = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts;
            bool anyEnable = false;
            if ( SelectionManager.Instance.FocusedControl == FocusedControlEnum.LibraryPane )
            {
                // test libraries
                foreach ( BaseDO library in SelectionManager.Instance.SelectedLibraries )
                {
                    if ( library.CanActivate )
                    {
                        anyEnable = true;
                        break;
                    }
                }

                // test sets
                if ( !anyEnable )
                {
                    foreach ( BaseDO set in SelectionManager.Instance.SelectedSets )
                    {
                        if ( set.CanActivate )
                        {
                            anyEnable = true;
                            break;
                        }
                    }
                }

                // test smart searches
                if ( !anyEnable )
                {
                    foreach ( BaseDO smartSearch in SelectionManager.Instance.SelectedSmartSearches )
                    {
                        if ( smartSearch.CanActivate )
                        {
                            anyEnable = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach ( FontDO font in selectedFonts )
                {
                    if ( font.CanActivate )
                    {
                        anyEnable = true;
                        break;
                    }
                }
            }

            return anyEnable;
        }

        /// <summary>
        /// Mirrors EnableActivateFonts, testing CanDeactivate instead.
        /// </summary>
        private bool EnableDeactivateFonts()
        {
            bool anyEnable = false;
            if ( SelectionManager.Instance.FocusedControl == FocusedControlEnum.LibraryPane )
            {
                // test libraries
                foreach ( BaseDO library in SelectionManager.Instance.SelectedLibraries )
                {
                    if ( library.CanDeactivate )
                    {
                        anyEnable = true;
                        break;
                    }
                }

                // test sets
                if ( !anyEnable )
                {
                    foreach ( BaseDO set in SelectionManager.Instance.SelectedSets )
                    {
                        if ( set.CanDeactivate )
                        {
                            anyEnable = true;
                            break;
                        }
                    }
                }

                // test smart searches
                if ( !anyEnable )
                {
                    foreach ( BaseDO smartSearch in SelectionManager.Instance.SelectedSmartSearches )
                    {
                        if ( smartSearch.CanDeactivate )
                        {
                            anyEnable = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach ( FontDO font in SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts )
                {
                    if ( font.CanDeactivate )
                    {
                        anyEnable = true;
                        break;
                    }
                }
            }

            return anyEnable;
        }
        /// <summary>
        /// At least one selected font must have a valid ID, the same filter GetMenuItemCheckState
        /// uses for the favorite check mark.
        /// </summary>
        private bool EnableFavorite()
        {
            return SelectedFonts.Any( font => font.HasValidID );
        }

        /// <summary>
        /// Sharing and unsharing both need exactly one library selected, and the library's own
        /// CanShare or CanUnshare then decides. Sets and smart searches in the selection do not
        /// affect the result.
        /// </summary>
        private bool EnableShareLibrary()
        {
            ISet<BaseDO> libsSelected = SelectedLibraries;

            return libsSelected.Count == 1 && libsSelected.First().CanShare;
        }

        private bool EnableUnshareLibrary()
        {
            ISet<BaseDO> libsSelected = SelectedLibraries;

            return libsSelected.Count == 1 && libsSelected.First().CanUnshare;
        }

        /// <summary>
        /// Enabled when any selected font is marked missing, except that the document details pane
        /// never enables it. The focus is read once, before the loop.
        /// </summary>
        private bool EnableLocateMissingFont()
        {
            ISet<FontDO> selectedFonts = SelectedFonts;
            bool enablefind = false;
            FocusedControlEnum focusedControl = FocusedControl;

            foreach ( FontDO font in selectedFonts )
            {
                if ( font.Activation == ActivationMode.Missing && focusedControl != FocusedControlEnum.DocumentDetailsPane )
                {
                    enablefind = true;
                    break;
                }
            }

            return enablefind;
        }

        /// <summary>
        /// The same container rules as EnableCreateSet, plus at least one selected font.
        /// </summary>
        private bool EnableNewSetFromSelection()
        {
            return EnableCreateSet() && SelectedFonts.Count > 0;
        }

        /// <summary>
        /// Exactly one smart search must be selected; zero or several disable it.
        /// </summary>
        private bool EnableShowSmartSearch()
        {
            return SelectedSmartSearches.Count == 1;
        }
        /// <summary>
        /// Exactly one tracked document must be selected, and it must not be missing.
        /// </summary>
        private bool EnableOpenDocument()
        {
            bool enablefind = false;
            ISet<TrackedDocumentDO> selectedTrackedDocs = SelectedDocs;

            if ( selectedTrackedDocs.Count == 1 )
            {
                enablefind = !selectedTrackedDocs.First().IsMissing;
            }

            return enablefind;
        }
        /// <summary>
        /// Enabled only while no document tracking set is selected.
        /// </summary>
        private bool EnableSwitchFontList()
        {
            return SelectedDocTrackingSets.Count == 0;
        }

        private bool EnableFindFonts()
        {
            return ConfigManager.Instance.PreviewConfig == PreviewConfigEnum.Fonts;
        }

        /// <summary>
        /// A revealable font enables it; otherwise exactly one selected document that is not
        /// missing is needed.
        /// </summary>
        private bool EnableRevealInExplorer()
        {
            PreviewConfigEnum config = ConfigManager.Instance.PreviewConfig;
            ISet<FontDO> selectedFonts = SelectedFonts;
            ISet<TrackedDocumentDO> selectedTrackedDocs = SelectedDocs;
            bool enablefind = false;

            foreach ( FontDO font in selectedFonts )
            {
                if ( font.CanReveal )
                {
                    enablefind = true;
                    break;
                }
            }
            if ( !enablefind )
            {
                TrackedDocumentDO theDoc = selectedTrackedDocs.FirstOrDefault();
                // The Count test runs first, so theDoc is dereferenced only when exactly one
                // document exists and FirstOrDefault returned it.
                enablefind = selectedTrackedDocs.Count == 1 && !theDoc.IsMissing;
            }

            return enablefind;
        }

        /// <summary>
        /// Never enabled in the font column view pane. Elsewhere it stays enabled while the info
        /// pane is showing, so the pane can be hidden even with nothing selected; otherwise a
        /// selected font or document is needed.
        /// </summary>
        private bool EnableShowInfo()
        {
            bool enable = false;

            if ( FocusedControl != FocusedControlEnum.FontColumnViewPane )
            {
                ISet<FontDO> selectedFonts = SelectedFonts;
                ISet<TrackedDocumentDO> selectedTrackedDocs = SelectedDocs;
                GetIsInfoPaneVisibleEventArgs eventArgs = new GetIsInfoPaneVisibleEventArgs();
                GetIsFontInfoPaneShowingEvent.OnEvent( this, eventArgs );

                enable = eventArgs.IsShowing || selectedFonts.Count > 0 || selectedTrackedDocs.Count > 0;
            }

            return enable;
        }

        /// <summary>
        /// Quick match and glyphs both need a selected font and are never available in the font
        /// column view pane.
        /// </summary>
        private bool EnableShowQuickMatch()
        {
            bool enable = false;
            if ( FocusedControl != FocusedControlEnum.FontColumnViewPane )
            {
                enable = SelectedFonts.Count > 0;
            }
            return enable;
        }

        private bool EnableShowGlyphs()
        {
            bool enable = false;
            if ( FocusedControl != FocusedControlEnum.FontColumnViewPane )
            {
                enable = SelectedFonts.Count > 0;
            }
            return enable;
        }

        /// <summary>
        /// Copy applies to a glyph tile or to a focused text box.
        /// </summary>
        private bool EnableCopy()
        {
            return ( FocusedControl == FocusedControlEnum.GlyphTile || SelectionManager.Instance.IsFocusedControlTextBox() );
        }

        /// <summary>
        /// Needs text on the clipboard and a focused text box; the focus query runs only when text
        /// is present.
        /// </summary>
        private bool EnablePaste()
        {
            bool enable = false;
            try
            {
                enable = Clipboard.ContainsText();
                if ( enable )
                {
                    enable = SelectionManager.Instance.IsFocusedControlTextBox();
                }
            }
            catch
            {
                // there is a documented issue where this could fail, in which case, we just won't allow the paste
                enable = false;
            }
            return enable;
        }

        /// <summary>
        /// If libraries are selected there must be exactly one, and it must allow modifying sets.
        /// Every selected set must allow modifying sets and share one parent library, matched by
        /// ID. When a library is selected, that parent must also be the selected library.
        /// </summary>
        private bool EnableCreateSet()
        {
            ISet<BaseDO> libsSelected = SelectedLibraries;
            ISet<BaseDO> setsSelected = SelectedSets;

            BaseDO parentLibrary = null;

            // Examples: nothing selected gives false, because the count is not 1 and the loop over
            // zero sets leaves it unchanged. One modifiable library and no sets gives true. That
            // library plus a modifiable set from another library gives false at the ID comparison.
            // Two libraries give false without looking at sets.
            bool enableCreateSet = libsSelected.Count == 1;

            if ( enableCreateSet )
            {
                parentLibrary = libsSelected.First();
                enableCreateSet = parentLibrary.CanModifySets;
            }

            // With no library selected, the first set fixes the parent library and each later set
            // must match its ID; a single modifiable set gives true.
            if ( enableCreateSet || libsSelected.Count == 0 )
            {
                // If nothing is selected or a library is selected, we still want to be able to see if the right click set selection allows adding new sets.
                foreach ( BaseDO set in setsSelected )
                {
                    enableCreateSet = set.CanModifySets;

                    if ( !enableCreateSet )
                    {
                        // Only allowed to create a new set when when all selected sets can be modified, and all selected sets belong to the same parent library.
                        break;
                    }
                    else
                    {
                        if ( parentLibrary == null )
                        {
                            parentLibrary = set.ParentLibrary;
                        }
                        else
                        {
                            if ( parentLibrary.ID != set.ParentLibrary.ID )
                            {
                                enableCreateSet = false;
                                break;
                            }
                        }
                    }
                }
            }

            return enableCreateSet;
        }

        /// <summary>
        /// Picks the target first and tests only the matching kind of selection.
        /// </summary>
        private bool EnableCollectForOutput()
        {
            CollectForOutputTarget target = GetCollectForOutputTarget();

            bool enable = false;

            if ( target == Suitcase.EnablementManager.CollectForOutputTarget.Fonts )
            {
                // For fonts, any selected font with a valid ID is enough, or any selected set,
                // smart search or library, even an empty one.
                enable = ( ( SelectedFonts.Count > 0 && SelectedFonts.Any( f => f.HasValidID ) ) || SelectedSets.Count > 0 || SelectedSmartSearches.Count > 0 || SelectedLibraries.Count > 0 );
            }

            if ( !enable && target == EnablementManager.CollectForOutputTarget.Document )
            {
                ISet<TrackedDocumentDO> selectedTrackedDocs = SelectedDocs;
                TrackedDocumentDO theDoc = selectedTrackedDocs.FirstOrDefault();
                // For a document, exactly one tracked document must be selected and not missing.
                // The Count test short-circuits before theDoc, which is null when none is
                // selected.
                enable = selectedTrackedDocs.Count == 1 && !theDoc.IsMissing;
            }

            return enable;
        }

        /// <summary>
        /// In the library pane, at least one selected library, set or smart search must hold items
        /// (ItemCount above zero). Elsewhere, at least one font from
        /// PotentiallyUnFocusedSelectedFonts must have a valid ID.
        /// </summary>
        private bool EnableEditAttributes()
        {
            bool enable = false;

            if ( FocusedControl == FocusedControlEnum.LibraryPane )
            {
                enable = ( SelectedLibraries.Count > 0 && SelectedLibraries.Any( f => f.ItemCount > 0 ) ) || ( SelectedSets.Count > 0 && SelectedSets.Any( f => f.ItemCount > 0 ) ) || ( SelectedSmartSearches.Count > 0 && SelectedSmartSearches.Any( f => f.ItemCount > 0 ) );
            }
            else
            {
                ISet<FontDO> selectedFonts = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts;

                enable = selectedFonts.Count > 0 && selectedFonts.Any( f => f.HasValidID );
            }

            return enable;
        }

        /// <summary>
        /// Opening handler attached by RegisterMenuOpenEvent. It re-evaluates the menu's own items
        /// right before the menu appears, so they match the current selection. The open is never
        /// cancelled.
        /// </summary>
        private void Menu_Opening( object sender, CancelEventArgs e )
        {
            ToolStripDropDownMenu menu = sender as ToolStripDropDownMenu;
            if ( menu != null )
            {
                ProcessToolStripItems( menu.Items );
            }
        }

        /// <summary>
        /// Does the same for a menu item's drop-down children just before they appear.
        /// </summary>
        private void DropDown_Opening( object sender, EventArgs e )
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            if ( menu != null )
            {
                ProcessToolStripItems( menu.DropDownItems );
            }
        }

        /// <summary>
        /// Applies all four results to one tagged menu item. Visible is set only for Delete, so
        /// other items keep whatever visibility they were given elsewhere. Text and check state are
        /// recomputed on every pass.
        /// </summary>
        private void ProcessMenu( ToolStripMenuItem menuItem )
        {
            Action action = (Action)( menuItem.Tag );

            if ( action == Action.Delete )
            {
                menuItem.Visible = Visible( action );
            }

            menuItem.Enabled = Enable( action );
            menuItem.Text = GetMenuItemText( menuItem );
            menuItem.CheckState = GetMenuItemCheckState( menuItem );
        }

        /// <summary>
        /// Buttons get only Enabled; their text and check state are not managed here.
        /// </summary>
        private void ProcessButton( ToolStripButton button )
        {
            Action action = (Action)( button.Tag );

            button.Enabled = Enable( action );
        }
        /// <summary>
        /// Selection-shape predicates. Each counts libraries, sets and smart searches from
        /// SelectionManager and requires the kinds it does not test to be empty. For example, one
        /// library plus one set is neither single-library nor single-set.
        /// </summary>
        private bool IsSingleSetSelected()
        {
            return SelectedLibraries.Count == 0 && SelectedSets.Count == 1 && SelectedSmartSearches.Count == 0;
        }

        private bool IsSingleLibrarySelected()
        {
            return SelectedLibraries.Count == 1 && SelectedSets.Count == 0 && SelectedSmartSearches.Count == 0;
        }

        private bool IsSingleSmartSearchSelected()
        {
            return SelectedLibraries.Count == 0 && SelectedSets.Count == 0 && SelectedSmartSearches.Count == 1;
        }

        /// <summary>
        /// True when exactly one entry of any of the three kinds is selected and nothing else.
        /// </summary>
        private bool IsSingleLibraryPaneEntrySelected()
        {
            return IsSingleLibrarySelected() || IsSingleSetSelected() || IsSingleSmartSearchSelected();
        }

        private bool IsMultipleLibrariesSelected()
        {
            return SelectedLibraries.Count > 1 && SelectedSets.Count == 0 && SelectedSmartSearches.Count == 0;
        }

        private bool AreSetsSelected()
        {
            return SelectedLibraries.Count == 0 && SelectedSets.Count > 0 && SelectedSmartSearches.Count == 0;
        }

        private bool AreSmartSearchesSelected()
        {
            return SelectedLibraries.Count == 0 && SelectedSets.Count == 0 && SelectedSmartSearches.Count > 0;
        }

        private bool AreLibrariesSelected()
        {
            return SelectedLibraries.Count > 0 && SelectedSets.Count == 0 && SelectedSmartSearches.Count == 0;
        }


        /// <summary>
        /// The focused pane as tracked by SelectionManager, read afresh on each access.
        /// </summary>
        private FocusedControlEnum FocusedControl
        {
            get
            { return SelectionManager.Instance.FocusedControl; }
        }

        /// <summary>
        /// Asks the font pane for its fonts through GetFontPaneFontsEvent; a handler fills the
        /// args' Fonts, and the count is read back.
        /// </summary>
        private int GetFontPaneFontCount()
        {
            GetFontPaneFontsEventArgs eventArgs = new GetFontPaneFontsEventArgs();
            GetFontPaneFontsEvent.OnEvent( this, eventArgs );

            // Fonts starts empty, so with no handler the count is zero.
            return eventArgs.Fonts.Count;
        }

        private EnablementManager()
        {
        }

        /// <summary>
        /// Each selection accessor reads SelectionManager.Instance on every access and nothing is
        /// cached here, so two reads within one method reflect whatever SelectionManager holds at
        /// each moment.
        /// </summary>
        private ISet<BaseDO> SelectedLibraries
        {
            get { return SelectionManager.Instance.SelectedLibraries; }
        }
        private ISet<BaseDO> SelectedSets
        {
            get { return SelectionManager.Instance.SelectedSets; }
        }
        private ISet<BaseDO> SelectedSmartSearches
        {
            get { return SelectionManager.Instance.SelectedSmartSearches; }
        }
        private ISet<FontDO> SelectedFonts
        {
            get
            {
                return SelectionManager.Instance.SelectedFonts;
            }
        }
        private ISet<TrackedDocumentDO> SelectedDocs
        {
            get
            {
                return SelectionManager.Instance.SelectedDocuments;
            }
        }

        /// <summary>
        /// Document tracking sets, consulted only by EnableSwitchFontList.
        /// </summary>
        private ISet<BaseDO> SelectedDocTrackingSets
        {
            get
            {
                return SelectionManager.Instance.SelectedDocTrackingSets;
            }
        }

    }
}
