/*
 * Runs a modal preferences dialog: it loads a PrefsDO into its controls, lets the user change the
 * vault location and manage host-application plugins, and publishes the edited settings when it
 * closes. The caller fills it with SetData and may pick a tab with SelectPrefsPane. On close,
 * OnFormClosed reads the controls back through GetUIPrefs, pushes the values to ConfigManager and
 * UICoreManager, and then broadcasts PrefsChangedEvent. A vault change runs asynchronously:
 * AsyncSetVault disables the controls, and the result arrives through
 * SetVaultLocationCompletedListener, which re-enables them and then either closes the dialog or
 * reopens the folder browser. The Plugins tab is rebuilt from PluginInstallManager whenever the
 * host app choice changes or a plugin is installed or removed, with an embedded checkbox on each
 * list row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Suitcase.DataObjects;
using Suitcase.UICoreInterface;

namespace Suitcase.MainView
{
    public partial class PrefsDialog : Suitcase.BaseControls.SuitcaseModalDialog
    {
        // -------------------------------------------------------------
        // local variables
        private AutoListener<SetVaultLocationCompletedEventArgs> SetVaultLocationCompletedListener;
        /// <summary>
        /// Fired as the last step of OnFormClosed, carrying the preferences read from the controls
        /// at close time.
        /// </summary>
        private AutoBroadcaster<PrefsChangedEventArgs> PrefsChangedEvent = new AutoBroadcaster<PrefsChangedEventArgs>();
        private Suitcase.DataObjects.PrefsDO originalPrefs;
        /// <summary>
        /// Only InstallPlugin sets this, when it installs into a host app that is running. It never
        /// goes back to false while the dialog lives, so OnFormClosed shows a single notice however
        /// many installs matched.
        /// </summary>
        private bool pluginInstalledInCurrentlyRunningHostApp = false;

        // -------------------------------------------------------------
        public PrefsDialog()
        {
            // InitializeComponent must run first because InitializePluginTab fills pluginComboBox
            // and pluginListView, which it creates.
            InitializeComponent();
            InitializePluginTab();

            // The chained assignment gives the group box, its table and both radio buttons the
            // same visibility as the main frame's flag.
            vaultOptionsGroupBox.Visible = vaultOptionsTable.Visible
                = addInPlaceRadioButton.Visible = addToVaultRadioButton.Visible = Program.TheMainFrame.HideMenuItemsForMachineLicensing;

            // The designer part's Dispose unregisters this listener when the form is disposed.
            SetVaultLocationCompletedListener = new AutoListener<SetVaultLocationCompletedEventArgs>(OnSetVaultLocationCompleted);
        }

        // ---------------------------------------------------------------------
        // attributes:
        public enum PrefsPane { General, Plugins }

        // ---------------------------------------------------------------------
        // methods:
        public void SelectPrefsPane(PrefsPane prefsPane)
        {
            // The enum value doubles as the tab index. General is 0 and Plugins is 1, which
            // matches the order in which the designer adds generalPage and pluginsPage, so a new
            // pane needs a matching page position.
            tabs.SelectTab((int)prefsPane);
        }

        public void SetData(Suitcase.DataObjects.PrefsDO data)
        {
            SetUIPrefs(data);
        }

        public Suitcase.DataObjects.PrefsDO GetData()
        {
            return GetUIPrefs();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The preferences are read from the controls before the base call and the pushes
            // below. The event args hold this same PrefsDO instance.
            Suitcase.DataObjects.PrefsDO currentPrefs = GetUIPrefs();
            PrefsChangedEventArgs args = new PrefsChangedEventArgs(currentPrefs);

            base.OnFormClosed(e);
            ConfigManager.Instance.DocTrackingEnabled = currentPrefs.EnableDocTracking;
            UICoreManager.Instance.SetPrefs(currentPrefs);

            if (pluginInstalledInCurrentlyRunningHostApp)
            {
                Win32.TaskDialog.Show(Program.TheMainFrame, null, SuitcaseResources.HostAppsLaunchedErrorMsgText, SuitcaseResources.HostAppsLaunchedErrorInfoText, Win32.TaskDialogButtons.OK, Win32.TaskDialogIcon.Information);
            }

            // Called on every close, whether or not a plugin was installed or removed.
            PluginInstallManager.Instance.ExitInstallerProcess();
            // Listeners hear of the change only after the config flag and the core have received
            // the new preferences.
            PrefsChangedEvent.OnEvent(this, args);
        }

        /// <summary>
        /// The radio pairs are set as complements, so exactly one button in each pair is checked
        /// whatever the incoming values are.
        /// </summary>
        private void SetUIPrefs(Suitcase.DataObjects.PrefsDO data)
        {
            originalPrefs = data;

            autoUpdateCheckBox.Checked = data.AutoUpdate;
            vaultPathTextBox.Text = data.VaultLocation;
            overrideRadioButton.Checked = data.OverrideConflicts;
            dontOverrideRadioButton.Checked = !data.OverrideConflicts;
            addInPlaceRadioButton.Checked = data.AddInPlace;
            addToVaultRadioButton.Checked = !data.AddInPlace;
            enableDocTrackingCheckBox.Checked = data.EnableDocTracking;
        }

        private Suitcase.DataObjects.PrefsDO GetUIPrefs()
        {
            // Builds a fresh object on each call. AddInPlace is read from its radio button even
            // while the vault options group is hidden.
            return new Suitcase.DataObjects.PrefsDO()
            {
                AutoUpdate = autoUpdateCheckBox.Checked,
                AddInPlace = addInPlaceRadioButton.Checked,
                OverrideConflicts = overrideRadioButton.Checked,
                VaultLocation = vaultPathTextBox.Text,
                EnableDocTracking = enableDocTrackingCheckBox.Checked,
            };
        }

        private void InitializePluginTab()
        {
            // DisplayMember "Name" makes the combo show each HostAppComboItem's Name. Setting
            // SelectedIndex to 0 below raises SelectedIndexChanged, which builds the list for the
            // first entry. UpdatePluginUI(true) then sets the update message and rebuilds that
            // list.
            pluginComboBox.DisplayMember = "Name";
            pluginComboBox.Items.Add(new HostAppComboItem(SuitcaseResources.AfterEffects, HostAppEnum.AfterEffects));
            pluginComboBox.Items.Add(new HostAppComboItem(SuitcaseResources.AdobeIllustrator, HostAppEnum.Illustrator));
            pluginComboBox.Items.Add(new HostAppComboItem(SuitcaseResources.AdobeInCopy, HostAppEnum.InCopy));
            pluginComboBox.Items.Add(new HostAppComboItem(SuitcaseResources.AdobeInDesign, HostAppEnum.InDesign));
            pluginComboBox.Items.Add(new HostAppComboItem(SuitcaseResources.AdobePhotoshop, HostAppEnum.Photoshop));
            pluginComboBox.SelectedIndex = 0;

            UpdatePluginUI(true);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void stopCoreButton_Click(object sender, EventArgs e)
        {
            Win32.TaskDialogButton[] buttons = new Win32.TaskDialogButton[] {
                new Win32.TaskDialogButton((int)DialogResult.OK, SuitcaseResources.StopTypeCoreButton),
                new Win32.TaskDialogButton((int)DialogResult.Cancel, SuitcaseResources.Cancel)
            };

            // StopCore runs only when the stop button, which maps to OK, is chosen. Cancel or
            // closing the task dialog leaves the core running.
            if (Win32.TaskDialog.Show(this, SuitcaseResources.ApplicationName, SuitcaseResources.StopTypeCoreMessage,
                                      string.Empty, buttons, Win32.TaskDialogIcon.WarningGray) == System.Windows.Forms.DialogResult.OK)
            {
                UICoreManager.Instance.StopCore();
            }
        }

        private void restoreWarningsButton_Click(object sender, EventArgs e)
        {
            // The button is disabled after the reset, so it cannot be pressed again while this
            // dialog stays open.
            UICoreManager.Instance.ResetDialogSuppression();
            restoreWarningsButton.Enabled = false;
        }

        private void newVaultButton_Click(object sender, EventArgs e)
        {
            // A null result means the browse was cancelled, and nothing changes.
            string initialVaultPath = UIEventHandlers.BrowseForNewVault(this, false);
            if (initialVaultPath != null)
            {
                AsyncSetVault(initialVaultPath, true);
            }
        }

        private void selectVaultButton_Click(object sender, EventArgs e)
        {
            string vaultPath = UIEventHandlers.BrowseForVault(this);
            if (vaultPath != null)
            {
                AsyncSetVault(vaultPath, false);
            }
        }

        private void OnInvalidVaultSelected(AgentError err, bool newVault)
        {
            // PerformClick raises Click only on an enabled button, so the controls are re-enabled
            // first. Reopening the matching browser loops the user back until they pick a valid
            // vault or cancel.
            EnableUserInteraction(true);
            UIEventHandlers.DisplayVaultSwitchError(err, newVault, this);

            if (newVault) { newVaultButton.PerformClick(); }
            else { selectVaultButton.PerformClick(); }
        }

        private void OnSetVaultLocationCompleted(Object sender, SetVaultLocationCompletedEventArgs e)
        {
            EnableUserInteraction(true);
            // A result code of 0 means success. The dialog closes as OK, and the code that opened
            // it restarts the application to use the new vault once the dialog has closed.
            if (e.Data.ResultsErrorCode == 0) // no error
            {
                // Assigning DialogResult on a modal form closes it. That runs OnFormClosed, which
                // saves the path that AsyncSetVault already wrote into vaultPathTextBox.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // The nonzero code is cast to AgentError, and NewVault comes from the original
                // request, so the retry opens the same kind of browser the user started from.
                OnInvalidVaultSelected((AgentError)e.Data.ResultsErrorCode, e.Data.OriginalRequest.NewVault);
            }
        }

        private void AsyncSetVault(string path, bool newVault)
        {
            // If the user declines the restart prompt, nothing changes and the controls stay
            // enabled.
            if (ConfirmVaultChange(path))
            {
                EnableUserInteraction(false);
                AgentError error = UICoreManager.Instance.IsValidVault(path, false);
                // A new vault is accepted whatever the validity check returns. An existing one
                // needs kSuccess or IsStation64VaultDirectory; any other result goes to
                // OnInvalidVaultSelected.
                if (newVault || error == AgentError.kSuccess || error == AgentError.IsStation64VaultDirectory)
                {
                    vaultPathTextBox.Text = path;
                    // The controls stay disabled until OnSetVaultLocationCompleted re-enables
                    // them.
                    UICoreManager.Instance.SetVault(path, newVault, true);
                }
                else
                {
                    OnInvalidVaultSelected(error, newVault);
                }
            }
        }

        private bool ConfirmVaultChange(string path)
        {
            Win32.TaskDialogButton[] buttons = new Win32.TaskDialogButton[] {
                new Win32.TaskDialogButton((int)DialogResult.OK, SuitcaseResources.Restart),
                new Win32.TaskDialogButton((int)DialogResult.Cancel, SuitcaseResources.Cancel)
            };

            // Returns true only for the Restart button. The chosen path is formatted into the
            // message.
            return DialogResult.OK == Win32.TaskDialog.Show(this, SuitcaseResources.ApplicationName, String.Format(SuitcaseResources.Confirm_VaultLocationChange, path),
                                           string.Empty, buttons, Win32.TaskDialogIcon.Question);
        }

        private void EnableUserInteraction(bool enable)
        {
            // Only the children of the form's direct controls are walked, so the top-level
            // controls themselves keep their Enabled value.
            foreach (Control ctrl in Controls)
            {
                EnableControls(ctrl.Controls, enable);
            }

            Cursor = enable ? Cursors.Default : Cursors.WaitCursor;
        }

        private void EnableControls(Control.ControlCollection controls, bool enable)
        {
            if (controls != null)
            {
                foreach (Control ctrl in controls)
                {
                    if (ctrl != null)
                    {
                        // Depth first: a control's descendants are set before the control itself.
                        EnableControls(ctrl.Controls, enable);
                        ctrl.Enabled = enable;
                    }
                }
            }
        }

        private HostAppEnum GetSelectedHostAppType()
        {
            HostAppComboItem item = pluginComboBox.SelectedItem as HostAppComboItem;
            // Falls back to Unknown when the combo has no HostAppComboItem selected.
            HostAppEnum hostAppType = HostAppEnum.Unknown;
            if (item != null)
            {
                hostAppType = item.HostAppType;
            }
            return hostAppType;
        }

        private void InitPluginListViewColumns()
        {
            // Runs on every rebuild. It reallocates the array to the column count (four from the
            // designer) and fills it with each header's current width.
            defaultColumnWidths = new int[pluginListView.Columns.Count];
            foreach (ColumnHeader header in pluginListView.Columns)
            {
                defaultColumnWidths[header.Index] = header.Width;
                header.Tag = new ColumnData(header.Name, ListColumnType.ColumnIsAttribOrChannel, CellJustification.LeftJustify, false);
            }
        }

        /// <summary>
        /// A 25-pixel floor shared by both column-width handlers.
        /// </summary>
        private const int minColumnSize = 25;
        private int[] defaultColumnWidths;

        private CheckBox CreatePluginCheckBox(HostAppInstance hostApp)
        {
            // The box is disabled when the host app is missing, and its checked state mirrors
            // whether the plugin is installed. Tag carries the instance that
            // CheckBox_CheckStateChanged acts on.
            CheckBox chkBox = new CheckBox()
            {
                Tag = hostApp,
                Padding = new Padding(5, 1, 0, 1),
                Enabled = hostApp.IsHostAppInstalled,
                Checked = hostApp.IsPluginInstalled
            };
            chkBox.CheckStateChanged += new EventHandler(CheckBox_CheckStateChanged);
            return chkBox;
        }

        private ListViewItem CreatePluginListViewItem(HostAppInstance hostApp)
        {
            ListViewItem item = null;
            // The plugin location is the executable's folder joined with the group's plugin folder
            // and then normalised. For example, a PathToExe of C:\Apps\X\x.exe with PluginFolder
            // "Plug-ins" gives C:\Apps\X\Plug-ins. The version stays "-" unless both the host app
            // and the plugin are installed.
            string location = Path.GetDirectoryName(hostApp.PathToExe);
            string version = "-";

            if (hostApp.IsHostAppInstalled)
            {
                if (hostApp.IsPluginInstalled)
                {
                    version = PluginInstallManager.Instance.GetInstalledPluginVersion(hostApp);
                }

                location = Path.Combine(location, hostApp.HostAppGroup.PluginFolder);
                location = Path.GetFullPath(location);

                item = new ListViewItem(new string[] { hostApp.DisplayName, version, location });
            }
            else
            {
                item = new ListViewItem(new string[] { hostApp.DisplayName, version, SuitcaseResources.PluginApplicationNotInstalled });
            }

            // Per-subitem colours take effect only when UseItemStyleForSubItems is false. Rows for
            // missing host apps are drawn in dark grey.
            item.UseItemStyleForSubItems = false;
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                subItem.ForeColor = (hostApp.IsHostAppInstalled) ? SuitcaseColors.BlackText : SuitcaseColors.DarkGrayText;
            }

            // This empty subitem is inserted at index 0 after the colouring, so it keeps the
            // default colour. It fills the Enabled column, where the checkbox is embedded, and
            // pushes the name, version and location into columns 1 to 3.
            ListViewItem.ListViewSubItem checkboxSubItem = new ListViewItem.ListViewSubItem(item, "");
            item.SubItems.Insert(0, checkboxSubItem);
            checkboxSubItem.Name = "checkbox";

            return item;
        }

        private void UpdatePluginCheckboxStates()
        {
            HostAppEnum type = GetSelectedHostAppType();
            IList<HostAppInstance> instances = PluginInstallManager.Instance.GetAllHostAppInstances(type);

            int row = 0;

            InitPluginListViewColumns();

            pluginListView.BeginUpdate();
            pluginListView.Items.Clear();
            // Embedded controls are cleared together with the items, so checkboxes from the
            // previous host app do not stay over the new rows.
            pluginListView.RemoveAllEmbeddedControls();

            // row advances in step with Items.Add after the clear, so each checkbox lands on its
            // own item's row in column 0. Obsolete plugins get neither a row nor a checkbox.
            instances.Where(hostApp => !hostApp.IsPluginObsolete).ToList().ForEach(hostApp =>
            {
                ListViewItem item = CreatePluginListViewItem(hostApp);
                CheckBox chkBox = CreatePluginCheckBox(hostApp);

                pluginListView.Items.Add(item);
                pluginListView.AddEmbeddedControl(chkBox, 0, row++, DockStyle.Fill);
            });

            pluginListView.EndUpdate();
        }

        private void pluginComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePluginCheckboxStates();
        }

        private void UninstallPlugin(HostAppInstance hostApp)
        {
            bool success = PluginInstallManager.Instance.UninstallPlugin(hostApp);

            if (!success)
            {
                // The extra text names the host app when it is running; otherwise it shows the
                // generic plugin error text.
                string info = (hostApp.IsRunning)
                                ? string.Format(SuitcaseResources.PluginErrorHostAppRunning, hostApp.DisplayName)
                                : SuitcaseResources.PluginErrorInfoText;

                Win32.TaskDialog.Show(Program.TheMainFrame, SuitcaseResources.ApplicationName, String.Format(SuitcaseResources.PluginUninstallErrorMsgText, hostApp.DisplayName),
                                      info, Win32.TaskDialogButtons.OK, Win32.TaskDialogIcon.WarningGray);
            }
        }

        private void InstallPlugin(HostAppInstance hostApp)
        {
            // The install runs synchronously on the UI thread, and the wait cursor covers only
            // that call.
            Cursor = Cursors.WaitCursor;
            bool success = PluginInstallManager.Instance.InstallPlugin(hostApp);
            Cursor = Cursors.Default;

            if (success)
            {
                if (hostApp.IsRunning)
                {
                    pluginInstalledInCurrentlyRunningHostApp = true;
                }
            }
            else
            {
                Win32.TaskDialog.Show(Program.TheMainFrame, SuitcaseResources.ApplicationName,
                                      string.Format(SuitcaseResources.PluginInstallErrorMsgText, hostApp.DisplayName),
                                      SuitcaseResources.PluginErrorInfoText, Win32.TaskDialogButtons.OK, Win32.TaskDialogIcon.WarningGray);
            }
        }

        private void CheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            HostAppInstance hostApp = chkBox.Tag as HostAppInstance;

            if (hostApp != null)
            {
                // The branch follows the current install state, not the new check value: an
                // installed plugin is removed, otherwise one is installed. Each branch puts the
                // box back to its previous value, and UpdatePluginUI(true) at the end rebuilds
                // every row and checkbox from the fresh install state.
                if (hostApp.IsPluginInstalled)
                {
                    UninstallPlugin(hostApp);
                    // Detach before resetting, or setting Checked would fire this handler again
                    // and reverse the uninstall just done.
                    chkBox.CheckStateChanged -= CheckBox_CheckStateChanged;
                    chkBox.Checked = true;
                    chkBox.CheckStateChanged += CheckBox_CheckStateChanged;
                }
                else
                {
                    InstallPlugin(hostApp);
                    chkBox.CheckStateChanged -= CheckBox_CheckStateChanged;
                    chkBox.Checked = false;
                    chkBox.CheckStateChanged += CheckBox_CheckStateChanged;
                }
            }

            UpdatePluginUI(true);
        }

        private void tabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Switching to the Plugins tab refreshes only the update button and message; the list
            // is not rebuilt.
            if (e.TabPage == pluginsPage)
            {
                UpdatePluginUI(false);
            }
        }

        private void listViewPlugins_ColumnWidthChanging(object sender, EventArgs e)
        {
            ColumnWidthChangingEventArgs args = e as ColumnWidthChangingEventArgs;
            // Cancels a drag that would make a column narrower than 25 pixels.
            if (args.NewWidth < minColumnSize)
            {
                args.Cancel = true;
            }
        }

        private void listViewPlugins_ColumnWidthChanged(object sender, EventArgs e)
        {
            ColumnWidthChangedEventArgs args = e as ColumnWidthChangedEventArgs;
            // Clamps any column that still ends up below the floor. For example, a width of 10
            // becomes 25.
            if (pluginListView.Columns[args.ColumnIndex].Width < minColumnSize)
            {
                pluginListView.Columns[args.ColumnIndex].Width = minColumnSize;
            }
        }

        private void UpdatePluginUI(bool updateAll)
        {
            // The update button is enabled only while at least one host app lacks current plugins.
            if (PluginInstallManager.Instance.PluginsAreInstalledForAllHostApps())
            {
                updatePluginsButton.Enabled = false;
                updatePluginsMessage.Text = SuitcaseResources.PluginsUptoDateMessage;
            }
            else
            {
                updatePluginsButton.Enabled = true;
                updatePluginsMessage.Text = SuitcaseResources.PluginsNeedUpdatingMessage;
            }

            if (updateAll)
            {
                UpdatePluginCheckboxStates();
            }
        }

        private void updatePluginsButton_Click(object sender, EventArgs e)
        {
            // Installs for every host app, then rebuilds the list so the checkboxes and versions
            // show the result.
            PluginInstallManager.Instance.InstallAllPlugins();
            UpdatePluginUI(true);
        }
    }
}
