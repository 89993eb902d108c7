/*
 * Answers questions about the current selection and focus by creating fresh query args, raising
 * the matching query event, and reading back whatever the panes' listeners put into the args
 * during that call. Nothing is cached except one value: a copy of the font pane's last font
 * selection. That copy is refreshed when the font selection changes and emptied when the library
 * pane selection changes. It lets font-level commands still find fonts after the focus has moved
 * elsewhere. GetFocusedSelection uses the focused control to choose between returning font ids and
 * returning library, set and smart-search ids. The single instance is created lazily under a lock
 * on first access to Instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Suitcase.DataObjects;

namespace Suitcase
{
    /// <summary>
    /// Singleton that answers what is selected and focused by asking the panes, through the query
    /// events they listen to.
    /// </summary>
    public sealed class SelectionManager
    {
        #region Singleton Support

        /// <summary>
        /// Volatile, so that a thread passing the unlocked check below sees a fully constructed
        /// instance written by another thread.
        /// </summary>
        private static volatile SelectionManager _instance;
        private static object syncRoot = new object();

        public static SelectionManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked a second time inside the lock because two threads can both pass
                        // the outer check; only the first to enter the lock creates the instance.
                        if (_instance == null)
                        {
                            _instance = new SelectionManager();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion Singleton Support

        private GetSelectedFontsEvent GetSelectedFontsEvent = new GetSelectedFontsEvent();
        private GetSelectedFontContainersEvent GetSelectedFontContainersEvent = new GetSelectedFontContainersEvent();
        private GetSelectedTrackedDocumentsEvent GetSelectedTrackedDocumentsEvent = new GetSelectedTrackedDocumentsEvent();
        private GetFocusedControlEvent GetFocusedControlEvent = new GetFocusedControlEvent();

        private AutoListener<FontSelectionChangedEventArgs> FontSelectionChangedListener;
        private AutoListener<LibraryPaneSelectionChangedEventArgs> LibraryPaneSelectionChangedListener;

        // The font pane's last selection, kept while the focus is elsewhere.
        private ISet<FontDO> lastSelectedFonts = new HashSet<FontDO>();

        private SelectionManager()
        {
            // On a font selection change the panes are queried again through SelectedFonts, and
            // that answer replaces the stored set. A library pane selection change stores an empty
            // set instead, so the fallback in PotentiallyUnFocusedSelectedFonts yields nothing
            // until fonts are selected again.
            FontSelectionChangedListener = new AutoListener<FontSelectionChangedEventArgs>((sender, e) => lastSelectedFonts = SelectedFonts);
            LibraryPaneSelectionChangedListener = new AutoListener<LibraryPaneSelectionChangedEventArgs>((sender, e) => lastSelectedFonts = new HashSet<FontDO>());
        }

        /// <summary>
        /// Fonts selected in the pane that has the focus; empty when no font pane has it.
        /// </summary>
        public ISet<FontDO> SelectedFonts
        {
            get
            {
                GetSelectedFontsEventArgs args = new GetSelectedFontsEventArgs();
                GetSelectedFontsEvent.OnEvent(this, args);
                return args.SelectedFonts;
            }
        }

        /// <summary>
        /// Fonts selected in the font pane, even when that pane has lost the focus.
        /// </summary>
        public ISet<FontDO> PotentiallyUnFocusedSelectedFonts
        {
            get
            {
                ISet<FontDO> fonts = SelectedFonts;
                // An empty current answer cannot be told apart from a lost focus, so both fall
                // back to the stored set. For example, with nothing selected in the focused pane
                // and three fonts stored, the three stored fonts are returned.
                return (fonts.Count > 0) ? fonts : lastSelectedFonts;
            }
        }

        public ISet<BaseDO> SelectedLibraries
        {
            // Each of these four properties raises the container query anew. Reading two of them
            // therefore costs two queries, and the two answers can reflect different selections if
            // the selection changes in between.
            get { return GetSelectedFontContainers().SelectedLibraries; }
        }

        public ISet<BaseDO> SelectedSets
        {
            get { return GetSelectedFontContainers().SelectedSets; }
        }

        public ISet<BaseDO> SelectedSmartSearches
        {
            get { return GetSelectedFontContainers().SelectedSmartSearches; }
        }

        public ISet<BaseDO> SelectedDocTrackingSets
        {
            get { return GetSelectedFontContainers().SelectedDocTrackingSets; }
        }

        public ISet<TrackedDocumentDO> SelectedDocuments
        {
            get
            {
                GetSelectedTrackedDocumentsEventArgs args = new GetSelectedTrackedDocumentsEventArgs();
                GetSelectedTrackedDocumentsEvent.OnEvent(this, args);
                return args.SelectedDocs;
            }
        }

        public FocusedControlEnum FocusedControl
        {
            get
            {
                GetFocusedControlEventArgs args = new GetFocusedControlEventArgs();
                GetFocusedControlEvent.OnEvent(this, args);
                return args.FocusedControl;
            }
        }

        /// <summary>
        /// Control.FromHandle gives null when the focused window is not a Windows Forms control,
        /// and the type test on null is false.
        /// </summary>
        public bool IsFocusedControlTextBox()
        {
            // The control with the keyboard focus, found as Paste finds it.
            return Control.FromHandle(Win32.PInvoke.GetFocus()) is TextBoxBase;
        }

        /// <summary>
        /// With the focus on a font-level control the selected fonts are given; otherwise the
        /// selected libraries, sets and smart searches.
        /// </summary>
        public void GetFocusedSelection(ref List<int> fontIDs, ref List<int> libraryIDs, ref List<int> setIDs, ref List<int> smartSearchIDs)
        {
            // FocusedControl is read once here, which raises one query. The ids are appended with
            // AddRange, so callers must pass non-null lists and will find earlier contents kept.
            switch (FocusedControl)
            {
                case FocusedControlEnum.GlyphTile:
                case FocusedControlEnum.FontPane:
                case FocusedControlEnum.DocumentDetailsPane:
                case FocusedControlEnum.FontDetailsPane:
                case FocusedControlEnum.FontColumnViewPane:
                    // The fallback set is used, so a font selection still counts when focus sits
                    // on a glyph tile or a details pane rather than the font pane itself.
                    fontIDs.AddRange(PotentiallyUnFocusedSelectedFonts.Select(f => f.ID));
                    break;
                default:
                    // A single container query feeds all three lists, so they come from one
                    // consistent answer, unlike reading the three Selected properties one after
                    // another.
                    GetSelectedFontContainersEventArgs containers = GetSelectedFontContainers();
                    libraryIDs.AddRange(containers.SelectedLibraries.Select(l => l.ID));
                    setIDs.AddRange(containers.SelectedSets.Select(s => s.ID));
                    smartSearchIDs.AddRange(containers.SelectedSmartSearches.Select(s => s.ID));
                    break;
            }
        }

        private GetSelectedFontContainersEventArgs GetSelectedFontContainers()
        {
            GetSelectedFontContainersEventArgs args = new GetSelectedFontContainersEventArgs();
            GetSelectedFontContainersEvent.OnEvent(this, args);
            return args;
        }
    }
}
