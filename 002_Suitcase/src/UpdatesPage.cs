/*
 * Wizard page for updates: a checkbox whose changes are written to the CheckForUpdates preference
 * at once, and a button that starts an update check.
 */
using System;
using System.Windows.Forms;
using Suitcase.Utils;


namespace Suitcase
{
    public partial class UpdatesPage : WizardPageBase
    {
        public UpdatesPage() : base()
        {
            InitializeComponent();
            this.contentsPanel.Controls.Add(mainTablePanel);
            this.updateMessageLabel.Text = LocalizationUtils.StripEscapeCharacters(this.updateMessageLabel.Text);
        }

        public override void Initialize()
        {
        }

        public void SetFromPrefs(bool checkForUpdates)
        {
            // Setting a different value raises CheckedChanged, which writes the preference back.
            checkForUpdatesCheckBox.Checked = checkForUpdates;
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            // Nothing on this page re-enables the button.
            updateButton.Enabled = false;
            UpdateManager.Instance.AsyncCheckForUpdates(true);
        }
        private void checkForUpdatesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UICoreManager.Instance.SetPref<bool>(PrefKeys.CheckForUpdates, checkForUpdatesCheckBox.Checked);
        }
    }
}
