/*
 * The constructor builds the controls and wires the pane and toolbar callbacks. It then creates
 * one AutoListener per core message type through Listen, and registers EnablementManager last.
 * Core messages update the panes, the checked state of menu items and buttons, ConfigManager and
 * the status strip. User commands go back to the core through UICoreManager; several of them, such
 * as the font list and sort items, leave the UI unchanged until the core answers. Preview mode,
 * size and text are always raised together in one PreviewConfigChangedEvent whenever any of them
 * changes. The handlers share the stored prefs, the username, the kept doc info tab and whether
 * the core's preview size has arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;
using Suitcase.UICoreInterface;
using Suitcase.Utils;
using Win32;

namespace Suitcase
{
    /// <summary>
    /// The main window: library pane, find panel and font pane, with the menus and the toolbar. It
    /// answers the core messages that no pane answers. It stays hidden until the core asks for
    /// the wizard or the main view.
    /// </summary>
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Preferences last received from the core or returned by the prefs dialog; null until
        /// either happens, so the doc tracking dialog and the prefs dialog check it before use.
        /// </summary>
        private PrefsDO prefs;
        /// <summary>
        /// Created on the first ShowWizard message and reused by later ones; disposed and set back
        /// to null when the main view is shown.
        /// </summary>
        private FirstLaunchWizard firstLaunchWizard;
        /// <summary>
        /// Non-null from the moment a GetAttributes answer creates the dialog until that dialog
        /// closes; OnGetAttributes uses it to choose between refreshing and opening.
        /// </summary>
        private AttributesDialog attributesDialog;
        /// <summary>
        /// Taken from the main view or login view message; the login panel's logout-others button
        /// passes it to ForceLogout, so it is null if that button fires before either message.
        /// </summary>
        private string username;
        /// <summary>
        /// False until the core has sent a preview size; the slider's Scroll handler sends nothing
        /// to the core while it is false.
        /// </summary>
        private bool previewSizeKnown;
        /// <summary>
        /// What the font pane shows now, as last set through SetIncompatibleFontsItem; a menu click
        /// sends its negation.
        /// </summary>
        private bool showIncompatibleFonts;
        /// <summary>
        /// The last UpdateDocInfoTab message, replayed to any control later added to the tile view;
        /// null until one arrives.
        /// </summary>
        private UpdateDocInfoTabEventArgs docInfoTab;

        /// <summary>
        /// Broadcasters this window raises for the panes. Each field has its type's name, so a use
        /// such as PreviewConfigChangedEvent.OnEvent inside the class calls the instance.
        /// </summary>
        private PreviewConfigChangedEvent PreviewConfigChangedEvent = new PreviewConfigChangedEvent();
        private ShowFindPanelEvent ShowFindPanelEvent = new ShowFindPanelEvent();
        private ShowInfoPanelEvent ShowInfoPanelEvent = new ShowInfoPanelEvent();
        private FontInfoTabSelectionChangedEvent FontInfoTabSelectionChangedEvent = new FontInfoTabSelectionChangedEvent();
        private UpdateDocInfoTabEvent UpdateDocInfoTabEvent = new UpdateDocInfoTabEvent();

        // Listeners live as long as the window.
        private List<object> listeners = new List<object>();

        public MainFrame()
        {
            // Must come first: every later step uses the controls it creates.
            InitializeComponent();
            Text = SuitcaseResources.ApplicationName;
            MainMenuStrip = menuStrip;

            // The selection manager's own listener runs first, so the toolbar reads the choice it keeps.
            _ = SelectionManager.Instance;
            // Every top-level menu is registered for its opening with EnablementManager. The
            // TypeSync flyout is a submenu inside File, so it is registered on its own as well.
            foreach (ToolStripMenuItem menu in menuStrip.Items)
            {
                EnablementManager.Instance.RegisterMenuOpenEvent(menu);
            }
            EnablementManager.Instance.RegisterMenuOpenEvent(typeSyncFlyoutMenuItem);

            // The panes are set up and hooked to their events before RegisterEvents makes this
            // window's listeners.
            libraryTreeView.Init();
            libraryTreeView.RegisterEvents();
            tileView.Init();
            tileView.RegisterEvents();
            fontListView.RegisterEvents();
            findPanel.Init();
            previewTextBox.RegisterEvents();

            // Edits in the find panel go to the core as an advanced find query or as a smart
            // search, depending on the panel's mode.
            findPanel.QueryTermsChanged += OnFindQueryTermsChanged;
            // Closing is raised as a ShowFindPanel event with false, the args type OnShowFindPanel
            // listens for, rather than hiding the panel here; an advanced find query is then
            // cleared as well.
            findPanel.CloseButtonClicked += () => ShowFindPanelEvent.OnEvent(this, new ShowFindPanelEventArgs(false));
            // Closing the ribbon hides it at once and tells the core; a later reach-out message
            // shows it again.
            reachOutRibbon.CloseButtonClicked += () => { reachOutRibbon.Visible = false; UICoreManager.Instance.SendClosedReachOut(); };
            // The login panel's three buttons map to the core's start-up signal, a forced logout
            // of the kept username, and quitting the application.
            loginOverusePanel.OnTryAgainButtonClicked += () => UICoreManager.Instance.SignalUIStartupComplete(false);
            loginOverusePanel.OnLogoutOthersButtonClicked += () => UICoreManager.Instance.ForceLogout(username, string.Empty);
            loginOverusePanel.OnCancelButtonClicked += MainApplication.Quit;
            // The slider spans preview sizes 8 to 144; OnUpdatePreviewSize clamps the core's
            // values into this range.
            previewSizeTrackBar.TrackBar.SetRange(8, 144);
            previewSizeTrackBar.TrackBar.TickStyle = TickStyle.None;
            // Mono moves the slider when it makes its handle; only the user's moves after the core's size count.
            previewSizeTrackBar.TrackBar.Scroll += (s, e) => { if (previewSizeKnown) UICoreManager.Instance.SetPreviewSize(previewSizeTrackBar.TrackBar.Value); };
            // A pane the font pane adds later (a document's details) gets the preview config and the kept tab at once.
            tileView.ControlAdded += (s, e) => { RaisePreviewConfigChanged(); if (docInfoTab != null) UpdateDocInfoTabEvent.OnEvent(this, docInfoTab); };

            // The window's listeners call into the panes as soon as a message arrives, so they are
            // created only after the panes are ready.
            RegisterEvents();
            // Must run before any selection or update event, after the panes' own data listeners,
            // so the toolbar reads the data they have just taken.
            EnablementManager.Instance.RegisterEvents();
        }

        #region Members the program reads

        public ToolStrip MainToolBar
        {
            get { return mainToolBar; }
        }

        /// <summary>
        /// Set by OnShowMainView and again by each ExcludePersonalLibrariesChanged message.
        /// </summary>
        public bool HideMenuItemsForExcludingPersonalLibraries { get; private set; }

        /// <summary>
        /// Set only by OnShowMainView.
        /// </summary>
        public bool HideMenuItemsForMachineLicensing { get; private set; }

        public bool IsAdvancedFindActive
        {
            get { return ConfigManager.Instance.IsAdvancedFindActive; }
        }

        public PrefsDO GetPrefsData()
        {
            return prefs;
        }

        public void SetPrefsData(PrefsDO data)
        {
            prefs = data;
        }

        #endregion

        #region Core messages

        /// <summary>
        /// The type argument picks which message the callback receives; a second call with the same
        /// type adds a second listener rather than replacing the first.
        /// </summary>
        private void Listen<T>(AutoListener<T>.Callback callback)
        {
            listeners.Add(new AutoListener<T>(callback));
        }

        private void RegisterEvents()
        {
            // pane data
            Listen<UpdateLibraryPaneEventArgs>((s, e) => libraryTreeView.SetData(e.Data.LibraryPaneData));
            Listen<UpdateLibraryPaneDeltaEventArgs>((s, e) => libraryTreeView.ApplyLibraryDelta(e.Data));
            Listen<UpdateFontPaneEventArgs>(OnUpdateFontPane);
            // Showing tracked documents gives the font list an empty FontPaneDO and collapses it,
            // so no earlier fonts stay listed; the next font pane update opens it again according
            // to the list button.
            Listen<UpdateTrackedDocumentsPaneEventArgs>((s, e) => { tileView.SetDocuments(e.Data); fontListView.SetFonts(new FontPaneDO()); fontListSplitter.Panel1Collapsed = true; });
            Listen<UpdateListViewSelectionEventArgs>((s, e) => tileView.SetInViewItems(e.Data));

            // view state
            Listen<UpdatePreviewModeEventArgs>(OnUpdatePreviewMode);
            Listen<UpdatePreviewSizeEventArgs>(OnUpdatePreviewSize);
            Listen<UpdatePreviewStringEventArgs>(OnUpdatePreviewString);
            // Only stored here; it is passed on when the tile view gains a control (see the
            // constructor).
            Listen<UpdateDocInfoTabEventArgs>((s, e) => docInfoTab = e);
            // The font view mode drives both the list button's check and the splitter: SplitView
            // checks the button and shows the list pane, and any other mode hides it.
            Listen<UpdateFontViewModeEventArgs>((s, e) => { fontListButton.Checked = (e.Data.GetFontViewMode() == FontViewMode.SplitView); fontListSplitter.Panel1Collapsed = !fontListButton.Checked; });
            Listen<ShowFindPanelEventArgs>(OnShowFindPanel);
            // Prefs from the core replace the stored copy and carry the doc tracking setting into
            // ConfigManager.
            Listen<GetPrefsEventArgs>((s, e) => { prefs = e.Data; ConfigManager.Instance.DocTrackingEnabled = prefs.EnableDocTracking; });
            Listen<ExcludePersonalLibrariesChangedEventArgs>((s, e) => HideMenuItemsForExcludingPersonalLibraries = e.Data.Exclude);

            // views
            Listen<ShowWizardEventArgs>(OnShowWizard);
            Listen<ShowMainViewEventArgs>(OnShowMainView);
            Listen<ShowLoginViewEventArgs>(OnShowLoginView);
            // Login errors appear on the login overuse panel rather than in a dialog.
            Listen<SetLoginErrorEventArgs>((s, e) => loginOverusePanel.ShowError(e.Data.ErrorMessage));

            // confirmations: asked, then sent again confirmed
            Listen<ShowRemoveFontsConfirmationEventArgs>(OnShowRemoveFontsConfirmation);
            Listen<ShowRemoveFontContainersConfirmationEventArgs>(OnShowRemoveFontContainersConfirmation);
            Listen<ShowRemoveDocumentsConfirmationEventArgs>(OnShowRemoveDocumentsConfirmation);
            Listen<ActivationFontThresholdWarningEventArgs>(OnActivationFontThresholdWarning);

            // dialogs and notices
            Listen<GetAttributesEventArgs>(OnGetAttributes);
            // ShowDialog is modal, so this listener returns only after the user closes the dialog.
            Listen<CorruptFontsFoundEventArgs>((s, e) => new CorruptFontsDialog(e).ShowDialog(this));
            // ShowError drops null or empty messages.
            Listen<DisplayErrorMessageEventArgs>((s, e) => ShowError(e.Data.ErrorMessage));
            Listen<CollectDocumentResponseEventArgs>(OnCollectDocumentResponse);
            Listen<LocateMissingFontsResponseEventArgs>(OnLocateMissingFontsResponse);
            Listen<ShowEnableDocumentTrackingDialogArgs>(OnShowEnableDocumentTrackingDialog);
            Listen<DatabaseUpgradeRequiredEventArgs>(OnDatabaseUpgradeRequired);
            Listen<ArchiveUpgradeProgressEventArgs>(OnArchiveUpgradeProgress);
            Listen<CoreRelaunchFailedEventArgs>(OnCoreRelaunchFailed);
            Listen<ShowMachineLicenseDialogEventArgs>(OnShowMachineLicenseDialog);
            Listen<DisplayReachOutMessageEventArgs>(OnDisplayReachOutMessage);
            Listen<OpenConnectBrowserEventArgs>((s, e) => Utilities.LaunchBrowser(e.Data.ConnectAutoLoginURL));
            Listen<ProgressEventArgs>(OnProgress);
        }

        private void OnUpdateFontPane(object sender, UpdateFontPaneEventArgs e)
        {
            // Kept in ConfigManager because the sort order items read the column from there when
            // clicked.
            ConfigManager.Instance.SortColumn = e.Data.GetSortColumn();
            familyViewMenuItem.Checked = e.Data.IsFamilyView;
            SetIncompatibleFontsItem(e.Data.ShowIncompatibleFonts);
            // Only the column items carry a SortColumn tag; the separator and the two order items
            // have null tags and are skipped. An unsorted pane checks only the Unknown item, while
            // a pane sorted by Name checks only sortByName.
            foreach (ToolStripItem item in sortMenu.DropDownItems)
            {
                if (item.Tag is SortColumn)
                {
                    ((ToolStripMenuItem)item).Checked = e.Data.IsSorted ? (SortColumn)item.Tag == e.Data.GetSortColumn() : (SortColumn)item.Tag == SortColumn.Unknown;
                }
            }
            // Exactly one of the two order items is checked at any time.
            sortAscendingMenuItem.Checked = e.Data.IsSortAscending;
            sortDescendingMenuItem.Checked = !e.Data.IsSortAscending;
            tileView.SetFonts(e.Data);
            fontListView.SetFonts(e.Data);
            // The list pane follows the list button, which only UpdateFontViewMode sets.
            fontListSplitter.Panel1Collapsed = !fontListButton.Checked;
            // Both are passed on every update so the panel's contents match the pane. The panel is
            // hidden below but never shown here; only ShowFindPanel shows it.
            findPanel.SetSmartSearch(e.Data.SelectedSmartSearch);
            findPanel.SetFindQuery(e.Data.AdvancedFindQuery, e.Data.ShowingFind);
            // A pane of neither a smart search nor a find query has no find panel.
            if (e.Data.SelectedSmartSearch == null && !e.Data.ShowingFind)
            {
                findPanel.Visible = false;
            }
        }

        private void OnUpdatePreviewMode(object sender, UpdatePreviewModeEventArgs e)
        {
            ConfigManager.Instance.PreviewMode = e.Data.GetPreviewMode();
            foreach (ToolStripButton button in previewModeButtons)
            {
                // The Action tag and the mode are compared as integers, which checks only the
                // button for the current mode. All six buttons carry a non-null action, so the
                // unboxing cast has a value to read.
                button.Checked = ((int)button.Tag == (int)ConfigManager.Instance.PreviewMode);
            }
            // Mode, size and text are raised together, so a change to any one re-sends all three.
            RaisePreviewConfigChanged();
        }

        private void OnUpdatePreviewSize(object sender, UpdatePreviewSizeEventArgs e)
        {
            TrackBar trackBar = previewSizeTrackBar.TrackBar;
            // TrackBar.Value throws outside Minimum..Maximum, so the core's size is clamped first;
            // a size of 6 shows as 8 and 200 as 144.
            trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, e.Data.previewSize));
            // From here on, the user's slider moves are sent to the core.
            previewSizeKnown = true;
            RaisePreviewConfigChanged();
        }

        private void OnUpdatePreviewString(object sender, UpdatePreviewStringEventArgs e)
        {
            // Identical text is not written back, but the preview config is raised either way.
            if (previewTextBox.Text != e.Data.PreviewString)
            {
                previewTextBox.Text = e.Data.PreviewString;
            }
            RaisePreviewConfigChanged();
        }

        /// <summary>
        /// The mode comes from ConfigManager, not from a message, so OnUpdatePreviewMode stores the
        /// mode before calling here. Size and text are read straight from the toolbar controls.
        /// </summary>
        private void RaisePreviewConfigChanged()
        {
            PreviewConfigChangedEventArgs args = new PreviewConfigChangedEventArgs();
            args.PreviewMode = ConfigManager.Instance.PreviewMode;
            args.PreviewTextSize = previewSizeTrackBar.TrackBar.Value;
            args.PreviewText = previewTextBox.Text;
            PreviewConfigChangedEvent.OnEvent(this, args);
        }

        /// <summary>
        /// The mode changes only when showing, so on hide it is still the mode the panel was opened
        /// with. Hiding an advanced find panel clears the core's find query; hiding a smart search
        /// panel sends nothing.
        /// </summary>
        private void OnShowFindPanel(object sender, ShowFindPanelEventArgs e)
        {
            findPanel.Visible = e.Show;
            if (e.Show)
            {
                findPanel.FindMode = e.FindMode;
            }
            else if (findPanel.FindMode == FindMode.AdvancedFind)
            {
                UICoreManager.Instance.SetAdvancedFindQuery(null);
            }
        }

        /// <summary>
        /// In AdvancedFind mode each change becomes the core's current find query; in any other
        /// mode the query is saved as a smart search.
        /// </summary>
        private void OnFindQueryTermsChanged(AdvancedFindQueryDO query)
        {
            if (findPanel.FindMode == FindMode.AdvancedFind)
            {
                UICoreManager.Instance.SetAdvancedFindQuery(query);
            }
            else
            {
                UICoreManager.Instance.SaveSmartSearch(query);
            }
        }

        private void OnShowWizard(object sender, ShowWizardEventArgs e)
        {
            ShowViewDO view = e.Data;
            // The wizard is created once, fills the window over the other views, and is then
            // reused; a later ShowWizard only updates its page and options.
            if (firstLaunchWizard == null)
            {
                firstLaunchWizard = new FirstLaunchWizard();
                firstLaunchWizard.Dock = DockStyle.Fill;
                Controls.Add(firstLaunchWizard);
            }
            firstLaunchWizard.SetFromPrefs(view.WizardPageIdx, view.GoogleFontsEnabled, view.AddFontsInPlace, view.CheckForUpdates, false);
            ShowView(firstLaunchWizard);
        }

        private void OnShowMainView(object sender, ShowMainViewEventArgs e)
        {
            // The wizard is removed and disposed once the main view is shown, so a later wizard
            // request builds a new one.
            if (firstLaunchWizard != null)
            {
                Controls.Remove(firstLaunchWizard);
                firstLaunchWizard.Dispose();
                firstLaunchWizard = null;
            }
            // The username and menu-hiding flags are stored before the view becomes visible.
            username = e.Data.Username;
            HideMenuItemsForMachineLicensing = e.Data.HideMenuItemsForMachineLicensing;
            HideMenuItemsForExcludingPersonalLibraries = e.Data.HideMenuItemsForExcludingPersonalLibraries;
            ShowView(mainSplitContainer);
        }

        private void OnShowLoginView(object sender, ShowLoginViewEventArgs e)
        {
            // The username is kept for the panel's logout-others button.
            username = e.Data.Username;
            loginOverusePanel.Reset();
            ShowView(loginOverusePanel);
        }

        /// <summary>
        /// One view fills the window at a time; the menus and the toolbar belong to the main view.
        /// </summary>
        private void ShowView(Control view)
        {
            // The wizard is never hidden here: another view covers it through BringToFront, and
            // OnShowMainView removes it.
            mainSplitContainer.Visible = (view == mainSplitContainer);
            loginOverusePanel.Visible = (view == loginOverusePanel);
            menuStrip.Visible = mainToolBar.Visible = (view == mainSplitContainer);
            view.Visible = true;
            view.BringToFront();
            // The window stays hidden until the first view is shown; Show and Activate then bring
            // it up and give it focus.
            Show();
            Activate();
        }

        private void OnShowRemoveFontsConfirmation(object sender, ShowRemoveFontsConfirmationEventArgs e)
        {
            ShowRemoveFontsConfirmationDO data = e.Data;
            // The all-libraries prompt is used only when fonts are deleted from the library with
            // no library or set chosen. For example, DeleteFromLibrary with empty LibraryIDs and
            // SetIDs asks about all libraries, while a single set ID gives the named prompt with
            // the request's title.
            bool confirmed = (data.DeleteFromLibrary && data.LibraryIDs.Count == 0 && data.SetIDs.Count == 0)
                ? SuppressibleConfirmationDialog.ConfirmDeleteFontsFromAllLibraries()
                : SuppressibleConfirmationDialog.ConfirmDeleteLibrary(data.Title, data.ShowVaultFontDeleteWarning);
            if (confirmed)
            {
                // Nothing is sent when the user declines; on agreement the request goes back with
                // its IDs unchanged.
                UICoreManager.Instance.RemoveFonts(data.LibraryIDs, data.SetIDs, data.SmartSearchIDs, data.FontIDs, data.DeleteFromLibrary, false, true);
            }
        }

        private void OnShowRemoveFontContainersConfirmation(object sender, ShowRemoveFontContainersConfirmationEventArgs e)
        {
            ShowRemoveFontContainersConfirmationDO data = e.Data;
            if (SuppressibleConfirmationDialog.ConfirmDeleteLibrary(data.Title, data.ShowVaultFontDeleteWarning))
            {
                UICoreManager.Instance.DeleteFontContainers(data.LibraryIDs, data.SetIDs, data.SmartSearchIDs, data.DeleteFromLibrary, true);
            }
        }

        private void OnShowRemoveDocumentsConfirmation(object sender, ShowRemoveDocumentsConfirmationEventArgs e)
        {
            // The prompt is given the number of documents to remove.
            if (SuppressibleConfirmationDialog.ConfirmDeleteDocuments(e.Data.IDs.Count))
            {
                UICoreManager.Instance.RemoveDocuments(e.Data.IDs, true);
            }
        }

        private void OnActivationFontThresholdWarning(object sender, ActivationFontThresholdWarningEventArgs e)
        {
            ActivationFontThresholdWarningDO data = e.Data;
            TaskDialogButton[] buttons = new TaskDialogButton[]
            {
                new TaskDialogButton((int)TaskDialogSimpleResult.OK, SuitcaseResources.ConfirmActivationButton),
                new TaskDialogButton((int)TaskDialogSimpleResult.Cancel, SuitcaseResources.Cancel)
            };
            // The message shows how many fonts are affected. OK re-sends activation of just these
            // fonts, with three empty ID lists and the request's permanent choice.
            if (TaskDialog.Show(this, SuitcaseResources.ActivationFontThresholdWarning,
                    string.Format(SuitcaseResources.ActivationFontThresholdWarningMessage, data.FontIDs.Count),
                    string.Empty, buttons, TaskDialogIcon.Warning) == DialogResult.OK)
            {
                UICoreManager.Instance.ActivateFonts(data.FontIDs, new List<int>(), new List<int>(), new List<int>(), data.PermanentActivation, true);
            }
        }

        private void OnGetAttributes(object sender, GetAttributesEventArgs e)
        {
            // An open dialog is refreshed; otherwise the answer opens it once the core's call has
            // returned, since the core answers the dialog's requests while it is open.
            if (attributesDialog != null)
            {
                attributesDialog.SetData(e.Data);
                return;
            }
            // The field is set before BeginInvoke. A second GetAttributes that arrives before the
            // dialog opens therefore refreshes this instance rather than making another.
            attributesDialog = new AttributesDialog();
            attributesDialog.SetData(e.Data);
            // BeginInvoke posts the modal loop to this window's message queue, so this handler
            // returns before the dialog opens.
            BeginInvoke((MethodInvoker)(() =>
            {
                // The using disposes the dialog when it closes. The field is then cleared, so the
                // next GetAttributes opens a fresh dialog.
                using (attributesDialog)
                {
                    attributesDialog.ShowDialog(this);
                }
                attributesDialog = null;
            }));
        }

        private void OnCollectDocumentResponse(object sender, CollectDocumentResponseEventArgs e)
        {
            // The core answers when some of the document's fonts can't be collected.
            if (TaskDialog.Show(this, SuitcaseResources.DocumentCollectMissingFontsTitle, SuitcaseResources.DocumentCollectMissingFontsMessage,
                    string.Empty, TaskDialogButtons.Yes | TaskDialogButtons.No, TaskDialogIcon.Warning) == DialogResult.Yes)
            {
                // Yes repeats the collect with the same document and path; No drops it.
                UICoreManager.Instance.CollectDocFontsForOutput(e.Data.DocumentID, e.Data.Path, true);
            }
        }

        private void OnLocateMissingFontsResponse(object sender, LocateMissingFontsResponseEventArgs e)
        {
            // No missing fonts gets its own informational notice. Any other code except success is
            // turned into text through ErrorDO and shown as an error. Success shows nothing.
            if (e.Data.ErrorCode == (int)AgentError.kNoMissingFontsFound)
            {
                TaskDialogButton[] buttons = new TaskDialogButton[]
                {
                    new TaskDialogButton((int)TaskDialogSimpleResult.OK, SuitcaseResources.LocateMissingFontsNoneFoundButton)
                };
                TaskDialog.Show(this, SuitcaseResources.LocateMissingFontsNoneFoundTitle, SuitcaseResources.LocateMissingFontsNoneFoundMessage,
                    string.Empty, buttons, TaskDialogIcon.Information);
            }
            else if (e.Data.ErrorCode != (int)AgentError.kSuccess)
            {
                ShowError(new ErrorDO { ErrorCode = e.Data.ErrorCode }.ErrorMessage);
            }
        }

        private void OnShowEnableDocumentTrackingDialog(object sender, ShowEnableDocumentTrackingDialogArgs e)
        {
            // The dialog is shown first and prefs are checked after, so Yes with no prefs yet
            // changes nothing. Otherwise the flag goes to the stored prefs, ConfigManager and the
            // core together.
            if (TaskDialog.Show(this, SuitcaseResources.ApplicationName, SuitcaseResources.TrackDocumentDataConfirmationMessage,
                    SuitcaseResources.TrackDocumentDataConfirmationDetails, TaskDialogButtons.Yes | TaskDialogButtons.No, TaskDialogIcon.Question) == DialogResult.Yes
                && prefs != null)
            {
                prefs.EnableDocTracking = true;
                ConfigManager.Instance.DocTrackingEnabled = true;
                UICoreManager.Instance.SetPrefs(prefs);
            }
        }

        private void OnDatabaseUpgradeRequired(object sender, DatabaseUpgradeRequiredEventArgs e)
        {
            TaskDialogButton[] buttons = new TaskDialogButton[]
            {
                new TaskDialogButton((int)TaskDialogSimpleResult.OK, SuitcaseResources.CreateBackupAndUpgrade),
                new TaskDialogButton((int)TaskDialogSimpleResult.Cancel, SuitcaseResources.Quit)
            };
            // The vault is upgraded only after its backup; no backup, no upgrade.
            string archivePath = null;
            // The prompt repeats while the save dialog is cancelled, and only declining the prompt
            // quits. For example, OK followed by Cancel in the save dialog shows the prompt again.
            while (archivePath == null)
            {
                if (TaskDialog.Show(this, SuitcaseResources.DatabaseUpgrade, SuitcaseResources.DatabaseUpgrade_Message,
                        string.Empty, buttons, TaskDialogIcon.Warning) != DialogResult.OK)
                {
                    // The return keeps the archive call from running after Quit.
                    MainApplication.Quit();
                    return;
                }
                archivePath = AskArchivePath(true);
            }
            // The chosen path is passed with true here; the Tools menu archive passes false.
            UICoreManager.Instance.ArchiveDatabase(archivePath, true);
        }

        private void OnArchiveUpgradeProgress(object sender, ArchiveUpgradeProgressEventArgs e)
        {
            // ArchiveUpgradeRestartUI carries no progress.
            ProgressDialogDO progress = e.Data;
            // A null message or one without a window title is the restart signal.
            if (progress == null || progress._windowTitle == null)
            {
                MainApplication.Restart();
                return;
            }
            statusLabel.Text = progress.MessageTitle + " " + progress.MessageDetails;
            statusProgressBar.Style = progress.Indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            statusProgressBar.Minimum = progress.ProgressMinValue;
            // Maximum is raised to at least Minimum and Value is clamped, because the progress bar
            // rejects out-of-range values. For example, min 0, max 50 and value 80 shows 50.
            statusProgressBar.Maximum = Math.Max(progress.ProgressMinValue, progress.ProgressMaxValue);
            statusProgressBar.Value = Math.Max(statusProgressBar.Minimum, Math.Min(statusProgressBar.Maximum, progress.ProgressValue));
            // The strip shows while work remains and hides once the value reaches the maximum; 100
            // of 100 hides it. It is the same strip OnProgress drives.
            statusStrip.Visible = (progress.ProgressValue < progress.ProgressMaxValue);
            // An error hides the strip whatever the values, then shows the error text.
            if (progress.ErrorCode != AgentError.kSuccess)
            {
                statusStrip.Visible = false;
                ShowError(new ErrorDO { ErrorCode = (int)progress.ErrorCode }.ErrorMessage);
            }
        }

        private void OnCoreRelaunchFailed(object sender, CoreRelaunchFailedEventArgs e)
        {
            TaskDialogButton[] buttons = new TaskDialogButton[]
            {
                new TaskDialogButton((int)TaskDialogSimpleResult.OK, SuitcaseResources.Retry),
                new TaskDialogButton((int)TaskDialogSimpleResult.Cancel, SuitcaseResources.Quit)
            };
            // Retry asks the core to relaunch; any other result quits the application.
            if (TaskDialog.Show(this, SuitcaseResources.TypeCoreRelaunchFailedTitle, SuitcaseResources.TypeCoreRelaunchFailedMessage,
                    string.Empty, buttons, TaskDialogIcon.Error) == DialogResult.OK)
            {
                UICoreManager.Instance.RelaunchCore();
            }
            else
            {
                MainApplication.Quit();
            }
        }

        private void OnShowMachineLicenseDialog(object sender, ShowMachineLicenseDialogEventArgs e)
        {
            // Pending is the default text, used for every state other than the two failures.
            string message = SuitcaseResources.MachineLicenseLogin_Pending;
            switch (e.Data.MachineLicenseState)
            {
                case MachineLicenseState.kMachineLicenseLoginAuthFailed:
                    message = SuitcaseResources.MachineLicenseLogin_AuthFailed;
                    break;
                case MachineLicenseState.kMachineLicenseServerConnectFailed:
                    message = SuitcaseResources.MachineLicenseLogin_ConnectionFailed;
                    break;
            }
            TaskDialog.Show(this, SuitcaseResources.ApplicationName, message, string.Empty, TaskDialogButtons.OK, TaskDialogIcon.Warning);
        }

        private void OnDisplayReachOutMessage(object sender, DisplayReachOutMessageEventArgs e)
        {
            DisplayReachOutMessageDO message = e.Data;
            reachOutRibbon.SetMessage(message.Message, message.LinkText, message.LinkURL, message.IsConnectMessage, message.Dismissable, message.IsSuitcaseDeadToMe);
            // The ribbon is shown on every message, even after the user closed an earlier one.
            reachOutRibbon.Visible = true;
        }

        private void OnProgress(object sender, ProgressEventArgs e)
        {
            ProgressDO progress = e.Data;
            // This progress always uses a fixed 0 to 100 scale. The label shows the details when
            // asked to, otherwise the title.
            statusStrip.Visible = progress.ShowProgress;
            statusLabel.Text = progress.ShowDetails ? progress.ProgressDetails : progress.Title;
            statusProgressBar.Style = progress._progressDO.Indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            statusProgressBar.Minimum = 0;
            statusProgressBar.Maximum = 100;
            // PercentComplete is clamped into the bar's range; 130 shows as 100 and -5 as 0.
            statusProgressBar.Value = Math.Max(0, Math.Min(100, progress.PercentComplete));
        }

        private void ShowError(string message)
        {
            // Null or empty text is dropped, so callers can pass ErrorDO messages without checking
            // them.
            if (!string.IsNullOrEmpty(message))
            {
                TaskDialog.Show(this, SuitcaseResources.ApplicationName, message, string.Empty, TaskDialogButtons.OK, TaskDialogIcon.Error);
            }
        }

        #endregion

        #region Commands without an item class

        private void newLibraryMenuItem_Click(object sender, EventArgs e)
        {
            UICoreManager.Instance.CreateLibrary(SuitcaseResources.DefaultNameForCreatedLibrary);
        }

        private void addFontsMenuItem_Click(object sender, EventArgs e)
        {
            MenuAndToolbarUtils.AddFonts();
        }

        private void activatePermanentlyMenuItem_Click(object sender, EventArgs e)
        {
            MenuAndToolbarUtils.ActivateFonts(true);
        }

        private void activateTemporarilyButton_Click(object sender, EventArgs e)
        {
            MenuAndToolbarUtils.ActivateFonts(false);
        }

        private void editAttributesButton_Click(object sender, EventArgs e)
        {
            // Runs the Edit Attributes menu item's own click logic as a mouse click, so both paths
            // behave the same.
            editAttributesMenuItem.OnClick(BaseToolStripMenuItem.InvokedBy.Mouse);
        }

        private void findMenuItem_Click(object sender, EventArgs e)
        {
            // Raised as an event rather than shown here, so OnShowFindPanel sets the mode and the
            // visibility.
            ShowFindPanelEventArgs args = new ShowFindPanelEventArgs(true);
            args.FindMode = FindMode.AdvancedFind;
            ShowFindPanelEvent.OnEvent(this, args);
        }

        /// <summary>
        /// Selects all in the focused pane, the library pane or the font pane.
        /// </summary>
        private void selectAllMenuItem_Click(object sender, EventArgs e)
        {
            // Library focus is tested on the control itself, while font pane focus comes from
            // SelectionManager. With focus anywhere else, nothing is selected.
            if (libraryTreeView.ContainsFocus)
            {
                libraryTreeView.SelectAll();
            }
            else if (SelectionManager.Instance.FocusedControl == FocusedControlEnum.FontPane)
            {
                tileView.SelectAll();
            }
        }

        private void preferencesMenuItem_Click(object sender, EventArgs e)
        {
            using (MainView.PrefsDialog dialog = new MainView.PrefsDialog())
            {
                if (prefs != null)
                {
                    dialog.SetData(prefs);
                }
                dialog.ShowDialog(this);
                // The dialog's data replaces the stored prefs whether or not the dialog was closed
                // with OK.
                prefs = dialog.GetData();
                // OK means the vault changed. The restart runs here, after the dialog's own message
                // loop has ended, so that the application's loop ends too.
                if (dialog.DialogResult == DialogResult.OK)
                {
                    MainApplication.Restart();
                }
            }
        }

        private void removeAllTemporaryFontsMenuItem_Click(object sender, EventArgs e)
        {
            if (SuppressibleConfirmationDialog.ConfirmRemoveAllTempFonts())
            {
                UICoreManager.Instance.RemoveAllTempFonts();
            }
        }

        private void infoMenuItem_Click(object sender, EventArgs e)
        {
            showFontInfoMenuItem.OnClick(BaseToolStripMenuItem.InvokedBy.Mouse);
        }

        private void quickMatchMenuItem_Click(object sender, EventArgs e)
        {
            ShowDetailsPanel(DetailsPanelType.QuickMatch);
        }

        private void glyphsMenuItem_Click(object sender, EventArgs e)
        {
            ShowDetailsPanel(DetailsPanelType.GlyphView);
        }

        private void ShowDetailsPanel(DetailsPanelType panel)
        {
            // The tab is chosen before the info panel is shown, so the panel is on that tab when
            // it appears.
            FontInfoTabSelectionChangedEvent.OnEvent(this, new FontInfoTabSelectionChangedEventArgs((int)panel));
            ShowInfoPanelEvent.OnEvent(this, new ShowInfoPanelEventArgs(true));
        }

        private void previewModeItem_Click(object sender, EventArgs e)
        {
            // The preview mode actions have the values of the modes they show.
            UICoreManager.Instance.SetPreviewMode((PreviewMode)(int)((ToolStripItem)sender).Tag);
        }

        private void familyViewMenuItem_Click(object sender, EventArgs e)
        {
            // The check flips here at once; the next font pane update resets it from IsFamilyView.
            familyViewMenuItem.Checked = !familyViewMenuItem.Checked;
            UICoreManager.Instance.SetFontPaneViewMode(familyViewMenuItem.Checked);
        }

        private void incompatibleFontsMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the stored state and the label, then sends the new state. If incompatible
            // fonts are shown and the item reads Hide, a click sets false and sends false.
            SetIncompatibleFontsItem(!showIncompatibleFonts);
            UICoreManager.Instance.SetShowIncompatibleFonts(showIncompatibleFonts);
        }

        // The menu item offers the opposite of what the font pane shows.
        private void SetIncompatibleFontsItem(bool show)
        {
            showIncompatibleFonts = show;
            incompatibleFontsMenuItem.Text = show ? SuitcaseResources.HideIncompatibleFontsMenuTitle : SuitcaseResources.ShowIncompatibleFontsMenuTitle;
        }

        private void sortColumnMenuItem_Click(object sender, EventArgs e)
        {
            // A column click keeps the current order, read from whichever order item is checked;
            // Unknown is sent like any other column.
            UICoreManager.Instance.SetSortMode(PreviewConfigEnum.Fonts, (SortColumn)((ToolStripItem)sender).Tag,
                sortDescendingMenuItem.Checked ? SortOrder.Descending : SortOrder.Ascending);
        }

        private void sortOrderMenuItem_Click(object sender, EventArgs e)
        {
            // An order click keeps the column the core last reported through the font pane update.
            SortColumn column = ConfigManager.Instance.SortColumn;
            UICoreManager.Instance.SetSortMode(PreviewConfigEnum.Fonts, column,
                sender == sortDescendingMenuItem ? SortOrder.Descending : SortOrder.Ascending);
        }

        private void fontListMenuItem_Click(object sender, EventArgs e)
        {
            // Asks for the opposite of the button's state. The button does not check itself on
            // click, so the button and the splitter change only when UpdateFontViewMode answers.
            UICoreManager.Instance.SetFontViewMode(fontListButton.Checked ? FontViewMode.FullView : FontViewMode.SplitView);
        }

        private void archiveVaultMenuItem_Click(object sender, EventArgs e)
        {
            TaskDialogButton[] buttons = new TaskDialogButton[]
            {
                new TaskDialogButton((int)TaskDialogSimpleResult.OK, SuitcaseResources.ConfirmArchiveButton),
                new TaskDialogButton((int)TaskDialogSimpleResult.Cancel, SuitcaseResources.Cancel)
            };
            // The user confirms first and then picks the file; cancelling either step sends
            // nothing.
            if (TaskDialog.Show(this, SuitcaseResources.ConfirmArchiveTitle, SuitcaseResources.ConfirmArchiveTitle,
                    SuitcaseResources.ConfirmArchiveDetails, buttons, TaskDialogIcon.Question) != DialogResult.OK)
            {
                return;
            }
            string archivePath = AskArchivePath(false);
            if (archivePath != null)
            {
                UICoreManager.Instance.ArchiveDatabase(archivePath, false);
            }
        }

        private void restoreVaultMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = SuitcaseResources.RestoreVaultDialogTitle;
                dialog.Filter = SuitcaseResources.VaultFile + "|*.zip";
                TaskDialogButton[] buttons = new TaskDialogButton[]
                {
                    new TaskDialogButton((int)TaskDialogSimpleResult.OK, SuitcaseResources.ConfirmRestoreButton),
                    new TaskDialogButton((int)TaskDialogSimpleResult.Cancel, SuitcaseResources.Cancel)
                };
                // The file is picked first and the restore is confirmed second; both must be OK
                // before the core is asked.
                if (dialog.ShowDialog(this) == DialogResult.OK
                    && TaskDialog.Show(this, SuitcaseResources.ConfirmRestoreTitle, SuitcaseResources.ConfirmRestoreTitle,
                        SuitcaseResources.ConfirmRestoreDetails, buttons, TaskDialogIcon.Warning) == DialogResult.OK)
                {
                    UICoreManager.Instance.RestoreDatabase(dialog.FileName);
                }
            }
        }

        private string AskArchivePath(bool upgrade)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = upgrade ? SuitcaseResources.UpgradeDatabase : SuitcaseResources.SaveAsArchiveDialogTitle;
                dialog.Filter = SuitcaseResources.VaultFile + "|*.zip";
                // Returns null when the dialog is cancelled; the upgrade flag only changes the
                // title.
                return (dialog.ShowDialog(this) == DialogResult.OK) ? dialog.FileName : null;
            }
        }

        private void checkForUpdatesMenuItem_Click(object sender, EventArgs e)
        {
            UpdateManager.Instance.AsyncCheckForUpdates(true);
        }

        private void quitMenuItem_Click(object sender, EventArgs e)
        {
            MainApplication.Quit();
        }

        #endregion
    }
}
