/*
 * Lets the user recover from an unsupported vault database by choosing a new vault location or
 * quitting. Choosing a path saves it into the preferences and calls SetVault. The listener created
 * in the constructor receives the outcome: success restarts the application, and failure shows the
 * error and prompts again. Closing the form by any route calls MainApplication.Quit, so
 * quitButton, whose DialogResult is Cancel, ends the application.
 */
using System;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase.Dialogs
{
    public partial class DatabaseSchemaNotSupportedDialog : Form
    {
        private AutoListener<SetVaultLocationCompletedEventArgs> SetVaultLocationCompletedListener;
        public DatabaseSchemaNotSupportedDialog()
        {
            InitializeComponent();
            // The listener is created after InitializeComponent, with OnSetVaultLocationCompleted
            // as its handler for the SetVault request made in newVaultButton_Click.
            SetVaultLocationCompletedListener = new AutoListener<SetVaultLocationCompletedEventArgs>(OnSetVaultLocationCompleted);
        }

        private void linkLabel_Click(object sender, EventArgs e)
        {
            Utilities.LaunchBrowser(UICoreManager.Instance.Linkinate("old_vault_kba"));
        }

        private void newVaultButton_Click(object sender, EventArgs e)
        {
            string newVaultPath = UIEventHandlers.BrowseForNewVault(this, true);
            // A null path skips everything, so the dialog stays open for another choice.
            if (null != newVaultPath)
            {
                Suitcase.DataObjects.PrefsDO prefsData = Program.TheMainFrame.GetPrefsData();
                // When no preferences object is returned, the path is not stored, but the vault
                // switch is still requested.
                if (prefsData != null)
                {
                    prefsData.VaultLocation = newVaultPath;
                    Program.TheMainFrame.SetPrefsData(prefsData);
                }
                UICoreManager.Instance.SetVault(newVaultPath, true, false);
            }
        }
        private void DatabaseSchemaNotSupportedDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainApplication.Quit();
        }
        private void OnSetVaultLocationCompleted(object sender, SetVaultLocationCompletedEventArgs e)
        {
            if (e.Data.ResultsErrorCode == (int)UICoreInterface.AgentError.kSuccess)
            {
                // Setting DialogResult on a modal form closes it, which raises FormClosed.
                this.DialogResult = DialogResult.Cancel;                
                MainApplication.Restart();
            }
            else
            {                
                UIEventHandlers.DisplayVaultSwitchError((UICoreInterface.AgentError)e.Data.ResultsErrorCode, e.Data.OriginalRequest.NewVault, this);
                // PerformClick runs newVaultButton_Click again, so the user keeps being prompted
                // until a switch succeeds or the browse returns null.
                newVaultButton.PerformClick();  // Re-prompt for a new vault.
            }
        }
    }
}
