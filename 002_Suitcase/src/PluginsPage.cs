/*
 * Builds one checkbox per supported host application group, stacked as child controls of a list
 * box, and installs or uninstalls plugins as the user toggles them. The constructor fetches and
 * orders the groups, creates the designer controls, adds the checkboxes, then sets each initial
 * check state before hooking the change handler. A toggle acts at once on every instance in the
 * group through PluginInstallManager, reports failures in task dialogs, and puts the checkbox back
 * without re-entering the handler. Initialize does nothing, so the list is not rebuilt when the
 * page is shown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Suitcase;
using Suitcase.DataObjects;
using Suitcase.Utils;


namespace Suitcase
{
    public partial class PluginsPage : WizardPageBase
    {
        public PluginsPage() : base()
        {
            // Order matters: SetCheckBoxCheckStates reads the checkboxes added here, and it
            // attaches the change handler only after the initial states are set, so those states
            // trigger no install.
            CreateCheckBoxes();
            SetCheckBoxCheckStates();
        }

        public override void Initialize()
        {
        }

        private void CreateCheckBoxes()
        {
            List<HostAppGroup> hostAppGroups = GetHostApps();

            // Designer controls are created here rather than in the constructor, so pluginsListBox
            // exists only after this line.
            InitializeComponent();

            pluginsListBox.ItemHeight = 20;
            pluginDescriptionLabel.Text = LocalizationUtils.StripEscapeCharacters(pluginDescriptionLabel.Text);

            foreach (HostAppGroup hostAppGroup in hostAppGroups)
            {
                foreach (HostAppInstance hostAppInstance in hostAppGroup.HostAppInstances)
                {
                    // A group whose instances are all obsolete gets no checkbox.
                    if (hostAppInstance.IsPluginObsolete)
                        continue;

                    // Instances of one group share a single checkbox. The first non-obsolete
                    // instance creates it, and later ones can only enable it.
                    CheckBox pluginCheckBox = FindHostAppCheckBox(hostAppGroup.Name);
                    if (pluginCheckBox == null)
                    {
                        pluginCheckBox = new CheckBox();

                        pluginCheckBox.Padding = new Padding(3);
                        pluginCheckBox.Text = hostAppGroup.Name;
                        pluginCheckBox.Width = 200;
                        // The box ends enabled if any non-obsolete instance has its host
                        // installed, because the else branch only ever enables.
                        pluginCheckBox.Enabled = hostAppInstance.IsHostAppInstalled;
                        // Stacks the boxes vertically, so the third checkbox gets y = Height * 2.
                        pluginCheckBox.Location = new System.Drawing.Point(0, pluginCheckBox.Height * this.pluginsListBox.Controls.Count);
                        // The Tag carries the group to SetCheckBoxCheckStates and to the change
                        // handler.
                        pluginCheckBox.Tag = hostAppGroup;

                        pluginsListBox.Items.Add(hostAppGroup.Name);
                        pluginsListBox.Controls.Add(pluginCheckBox);
                    }
                    else
                    {
                        if(hostAppInstance.IsHostAppInstalled == true)
                            pluginCheckBox.Enabled = true;
                    } 
                }
            }
        }

        /// <summary>
        /// Linear search matching checkbox Text to the group name. It returns the first match, or
        /// null if there is none.
        /// </summary>
        private CheckBox FindHostAppCheckBox(string hostAppGroupName)
        {
            CheckBox hostAppCheckBox = null;
            foreach (CheckBox checkBox in pluginsListBox.Controls)
            {
                if (checkBox != null && checkBox.Text == hostAppGroupName)
                {
                    hostAppCheckBox = checkBox;
                    break;
                }
            }

            return hostAppCheckBox;
        }
        private void SetCheckBoxCheckStates()
        {
            // Disabled boxes end unchecked and get no handler, so they never trigger installs.
            foreach (CheckBox checkBox in pluginsListBox.Controls)
            {
                HostAppGroup hostAppGroup = checkBox.Tag as HostAppGroup;
                checkBox.CheckState = checkBox.Enabled ? CheckState.Checked : CheckState.Unchecked;
                if (checkBox.Enabled == true)
                {

                    // Checked means every installed, non-obsolete instance already has the plugin.
                    // For example, two installed hosts with the plugin in only one leave the box
                    // unchecked.
                    foreach (HostAppInstance hostAppInstance in hostAppGroup.HostAppInstances)
                    {
                        if (hostAppInstance.IsHostAppInstalled && hostAppInstance.IsPluginInstalled == false
                            && hostAppInstance.IsPluginObsolete == false)

                        {
                            checkBox.CheckState = CheckState.Unchecked;
                            break;
                        }
                    }

                    checkBox.CheckStateChanged += new EventHandler(CheckBox_CheckStateChanged);
                }
            }
        }

        private List<HostAppGroup> GetHostApps()
        {
            // get all the host apps
            List<HostAppGroup> hostAppGroups = PluginInstallManager.Instance.GetAllHostApps();

            // Keys are localized resource strings compared with group names, and groups with any
            // other name are dropped.
            Dictionary<string, int> sortKey = new Dictionary<string, int>()
            {
              {SuitcaseResources.AfterEffects, 0},
              {SuitcaseResources.AdobePhotoshop, 1},
              {SuitcaseResources.AdobeInDesign, 2},
              {SuitcaseResources.AdobeIllustrator, 3},
              {SuitcaseResources.AdobeInCopy, 4}
            };

            // sort them by sortKey
            List<HostAppGroup> sorted = hostAppGroups.Where(x => sortKey.ContainsKey(x.Name)).ToList();
            // Sorts by the dictionary value, so a group keyed 1 comes before one keyed 2 whatever
            // the input order.
            sorted.Sort((x, y) => 
            {
                int xKey = sortKey[x.Name];
                int yKey = sortKey[y.Name];
                return (xKey.CompareTo(yKey));
            });

            return sorted;
        }

        private void CheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;

            // Any state other than Checked means uninstall.
            bool install = checkBox.CheckState == CheckState.Checked;
            bool runningHostApp = false;

            HostAppGroup hostAppGroup = checkBox.Tag as HostAppGroup;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                foreach (HostAppInstance hostAppInstance in hostAppGroup.HostAppInstances)
                {
                    if (install)
                    {
                        // Skips instances that already have the plugin, obsolete ones, and those
                        // whose host is not installed.
                        if (hostAppInstance.IsHostAppInstalled && hostAppInstance.IsPluginObsolete == false
                            && hostAppInstance.IsPluginInstalled == false)
                        {
                            bool pluginInstalled = PluginInstallManager.Instance.InstallPlugin(hostAppInstance);

                            if (pluginInstalled == false)
                            {
                                Win32.TaskDialog.Show(this, null,
                                    string.Format(SuitcaseResources.PluginInstallErrorMsgText, hostAppInstance.DisplayName),
                                    SuitcaseResources.PluginErrorInfoText,
                                    Win32.TaskDialogButtons.OK,
                                    Win32.TaskDialogIcon.Error);
                                // The handler is detached while unchecking, so the reset starts no
                                // uninstall. Because install stays true, the remaining instances
                                // in the group are still tried.
                                checkBox.CheckStateChanged -= this.CheckBox_CheckStateChanged;
                                checkBox.Checked = false;
                                checkBox.CheckStateChanged += this.CheckBox_CheckStateChanged;
                            }
                            else if (hostAppInstance.IsRunning)
                            {
                                // Set only for a successful install into a running host; one
                                // information dialog after the loop covers all of them.
                                runningHostApp = true;
                            }
                        }
                    }
                    else
                    {
                        // Every instance holding the plugin is uninstalled, whether or not its
                        // host is still installed.
                        if (hostAppInstance.IsPluginInstalled)
                        {
                            bool pluginUninstalled = PluginInstallManager.Instance.UninstallPlugin(hostAppInstance);
                            if(pluginUninstalled == false)
                            {
                                string message = string.Empty;
                                // If the host is running, the detail text names it; otherwise the
                                // generic error info is used.
                                if(hostAppInstance.IsRunning)
                                {
                                    message = String.Format(SuitcaseResources.PluginErrorHostAppRunning, hostAppInstance.DisplayName);
                                }
                                else
                                {
                                    message = SuitcaseResources.PluginErrorInfoText;
                                }
                                Win32.TaskDialog.Show(this, null,
                                    string.Format(SuitcaseResources.PluginUninstallErrorMsgText, hostAppInstance.DisplayName),
                                    message,
                                    Win32.TaskDialogButtons.OK,
                                    Win32.TaskDialogIcon.Error);
                                // The box is re-checked with the handler detached, so no reinstall
                                // runs.
                                checkBox.CheckStateChanged -= this.CheckBox_CheckStateChanged;
                                checkBox.Checked = true;
                                checkBox.CheckStateChanged += this.CheckBox_CheckStateChanged;
                            }
                        }
                    }
                }
            }
            finally
            {
                // The cursor returns to Default rather than to any earlier cursor, even if an
                // exception escapes.
                this.Cursor = Cursors.Default;
            }

            if (runningHostApp)
            {
                Win32.TaskDialog.Show(this, null,
                    SuitcaseResources.HostAppsLaunchedErrorMsgText,
                    SuitcaseResources.HostAppsLaunchedErrorInfoText,
                    Win32.TaskDialogButtons.OK,
                    Win32.TaskDialogIcon.Information);
            }
        }
    }
}
