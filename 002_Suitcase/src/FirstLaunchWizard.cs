/*
 * Shows a fixed sequence of four wizard pages in the top cell of a table and drives navigation
 * with Quit, Back, Continue and an optional alternate button. A page's continue or alternate
 * handler returns true to advance; going past the last page calls Exit, which ends the installer
 * process, passes on the Google Fonts choice and closes the wizard. Pages report back through two
 * events that toggle the Continue button or rebuild the button row. Back and forward moves pass
 * the new page index to UICoreManager, and SetFromPrefs can restore an index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Suitcase
{
    public partial class FirstLaunchWizard : UserControl
    {
        /// <summary>
        /// Order in this list is display order, so index 0 is the first page and pages.Count - 1 is
        /// the Finish page.
        /// </summary>
        List<WizardPageBase> pages = new List<WizardPageBase>();
        AddFontsPage addFontsPage = new AddFontsPage();
        PluginsPage pluginsPage = new PluginsPage();
        UpdatesPage updatesPage = new UpdatesPage();
        FinalPage finalPage = new FinalPage();

        /// <summary>
        /// Stays within 0..pages.Count-1, except briefly in NextPage, where reaching pages.Count
        /// leads straight to Exit.
        /// </summary>
        int currentPageIndex = 0;

        #region Constructors

        public FirstLaunchWizard()
            : base()
        {
            InitializeComponent();
            Initialize();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// An idx equal to or past the page count is ignored and the current page stays. The
        /// per-page settings are applied either way, and the restored page is shown with
        /// persistence off.
        /// </summary>
        public void SetFromPrefs(int idx, bool enableGoogleFonts, bool addInPlace, 
            bool checkForUpdates, bool deactivateSystemFonts)
        {
            if (idx < pages.Count)
            {
                this.currentPageIndex = idx;
                UpdateCurrentPage(false);
            }

            addFontsPage.SetFromPrefs(addInPlace, enableGoogleFonts);
            updatesPage.SetFromPrefs(checkForUpdates);
            finalPage.SetFromPrefs(deactivateSystemFonts);
        }
        #endregion

        #region Private Methods
        void Initialize()
        {
            pages.Add(addFontsPage);
            pages.Add(pluginsPage);
            pages.Add(updatesPage);
            pages.Add(finalPage);

            foreach (WizardPageBase page in pages)
            {
                page.OnContinueButtonEnabledStateChanged += new WizardPageBase.OnContinueButtonEnabledStateChangedEvent(
                    this.wizardPage_OnContinueButtonEnabledStateChanged);
                page.OnUpdateButtons += new WizardPageBase.OnUpdateButtonsEvent(
                    this.wizardPage_OnUpdateButtons);
            }

            // Shows page 0 without saving its index.
            UpdateCurrentPage(false);
        }

        private void UpdateButtons()
        {
            // With four pages, index 3 is the last one, so Quit is hidden and Continue reads
            // Finish.
            bool lastPage = (currentPageIndex == pages.Count - 1);

            quitButton.Visible = !lastPage;
            quitButton.Text = SuitcaseResources.Wizard_CancelButton;

            backButton.Visible = currentPageIndex > 0;

            continueButton.Text = lastPage ? SuitcaseResources.Wizard_FinishButton : SuitcaseResources.Wizard_ContinueButton;

            WizardPageBase page = pages[currentPageIndex];
            alternateButton.Text = page.AlternateButtonText;
            alternateButton.Visible = !string.IsNullOrEmpty(page.AlternateButtonText);
            // A non-empty ContinueButtonText from the page overrides the Continue or Finish text
            // set above.
            continueButton.Text = string.IsNullOrEmpty(page.ContinueButtonText) ? continueButton.Text : page.ContinueButtonText;
        }
        
        void UpdateCurrentPage(bool persistCurrentPage)
        {
            // Cell (0,0) holds the previously shown page; it is null on the first call.
            Control comp = this.mainTablePanel.GetControlFromPosition(0,0);

            WizardPageBase wizardPage = pages[currentPageIndex];

            this.SuspendLayout();
            this.mainTablePanel.SuspendLayout();
            if (comp != null)
            {
                // The outgoing page is removed, and its bounds are copied to the incoming page
                // before that page is docked to fill the cell.
                this.mainTablePanel.Controls.Remove(comp);
                wizardPage.Dock = DockStyle.None;
                wizardPage.AutoSize = false;
                wizardPage.Size = comp.Size;
                wizardPage.Location = comp.Location;
            }

            wizardPage.Dock = DockStyle.Fill;
            this.mainTablePanel.Controls.Add(wizardPage, 0, 0);
            UpdateButtons();

            // Initialize runs on every show, not only the first, and after the buttons are
            // refreshed.
            wizardPage.Initialize();
            this.mainTablePanel.ResumeLayout();
            this.ResumeLayout();

            // Only Back and Continue navigation pass true, so the initial load and SetFromPrefs
            // save nothing.
            if (persistCurrentPage)
                UICoreManager.Instance.SetWizardPage(currentPageIndex);
        }

        private void EnableControls(bool enable)
        {
            quitButton.Enabled = enable;
            backButton.Enabled = enable;
            continueButton.Enabled = enable;
            alternateButton.Enabled = enable;
        }

        void PreviouPage()
        {
            currentPageIndex--;
            UpdateCurrentPage(true);
        }

        void NextPage()
        {
            currentPageIndex++;

            // Must be checked before UpdateCurrentPage, because pages[pages.Count] would throw.
            if (currentPageIndex == pages.Count)
            {
                // exit the wizard
                Exit();
                return;
            }

            UpdateCurrentPage(true);
        }

        /// <summary>
        /// Saved by StartWaitForPageActions and restored by EndWaitForPageActions, so the two must
        /// be called in pairs.
        /// </summary>
        System.Windows.Forms.Cursor previousCursor = null;
        void StartWaitForPageActions()
        {
            previousCursor = this.Cursor;
            EnableControls(false);
            this.Cursor = Cursors.WaitCursor;
        }

        void EndWaitForPageActions()
        {
            this.Cursor = previousCursor;
            EnableControls(true);
        }
        #endregion

        #region Event Handlers

        void wizardPage_OnContinueButtonEnabledStateChanged(bool enabled)
        {
            // Every page is subscribed, so whichever page raises the event sets the button.
            continueButton.Enabled = enabled;
        }

        void wizardPage_OnUpdateButtons()
        {
            UpdateButtons();
        }

        void backButton_Click(object sender, EventArgs e)
        {
            PreviouPage();
        }

        void continueButton_Click(object sender, EventArgs e)
        {
            // The page handler runs synchronously between the wait calls. EndWaitForPageActions
            // then re-enables all four buttons whatever a page set, and a false result leaves the
            // wizard on the same page.
            if (currentPageIndex < pages.Count)
            {
                // start the wiat cursor and disable the controls
                this.StartWaitForPageActions();
                bool success = pages[currentPageIndex].OnContinueButtonClicked();
                // End the wait cursor and enable the controls
                this.EndWaitForPageActions();

                if (success)
                    NextPage();
            }
        }


        private void alternateButton_Click(object sender, EventArgs e)
        {
            this.StartWaitForPageActions();
            bool success = pages[currentPageIndex].OnAlternateButtonClicked();
            this.EndWaitForPageActions();

            if (success)
                NextPage();
        }

        private void quitButton_Click(object sender, EventArgs e)
        {
            Exit();
        }

        void Exit()
        {
            // Reached both from Quit and from Continue on the last page.
            PluginInstallManager.Instance.ExitInstallerProcess();

            UICoreManager.Instance.EnableGoogleFonts(addFontsPage.EnableGoogleFonts);
            UICoreManager.Instance.CloseWizard();
        }

        #endregion
    }
}
