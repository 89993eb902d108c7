/*
 * A panel of three buttons whose clicks are raised again as parameterless events for the owner.
 * Try-again and logout-others disable themselves when clicked and stay disabled until the owner
 * calls ShowError or Reset, or the user presses cancel. ShowError shows a message in red; Reset
 * restores the original black description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.MainView
{
    public partial class LoginOverusePanel : UserControl
    {
        public delegate void OnTryAgainButtonClickedEvent();
        /// <summary>
        /// Each event starts with an empty delegate, so Invoke works even when nothing has
        /// subscribed.
        /// </summary>
        public event OnTryAgainButtonClickedEvent OnTryAgainButtonClicked = delegate { };

        public delegate void OnLogoutOthersButtonClickedEvent();
        public event OnLogoutOthersButtonClickedEvent OnLogoutOthersButtonClicked = delegate { };

        public delegate void OnCancelButtonClickedEvent();
        public event OnCancelButtonClickedEvent OnCancelButtonClicked = delegate { };

        string descriptionText;

        public LoginOverusePanel()
        {
            InitializeComponent();

            // Keeps the designer-set description so that Reset can restore it after ShowError has
            // replaced it.
            descriptionText = this.descriptionLabel.Text;
        }

        public void ShowError(string msg)
        {
            descriptionLabel.ForeColor = Color.Red;
            descriptionLabel.Text = msg;
            ResetButtons();
        }

        public void Reset()
        {
            descriptionLabel.ForeColor = Color.Black;
            descriptionLabel.Text = descriptionText;
            ResetButtons();
        }

        private void tryAgainButton_Click(object sender, EventArgs e)
        {
            // Disabling the button before raising the event stops a second click while the owner
            // handles the first.
            tryAgainButton.Enabled = false;
            OnTryAgainButtonClicked.Invoke();
        }

        private void logoutOthersButton_Click(object sender, EventArgs e)
        {
            logoutOthersButton.Enabled = false;
            OnLogoutOthersButtonClicked.Invoke();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            OnCancelButtonClicked.Invoke();
            // Re-enables both buttons after the owner has handled cancel.
            ResetButtons();
        }

        private void ResetButtons()
        {
            tryAgainButton.Enabled = true;
            logoutOthersButton.Enabled = true;
        }
    }
}
