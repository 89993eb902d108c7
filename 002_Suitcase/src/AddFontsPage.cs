/*
 * Wizard page where the user chooses extra folders to add fonts from and turns the Google Fonts
 * option on or off. The list view always starts with the system fonts folder as a greyed row 0.
 * Folders chosen with the add button go into both the list view and locationsToAdd, and the remove
 * button takes them out of both. UpdateButtons switches the continue text to an add-fonts label
 * while locationsToAdd has entries, and OnContinueButtonClicked sends that list to UICoreManager
 * once and then clears it. Progress events from UICore show or hide a marquee bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Suitcase;
using Suitcase.Utils;

namespace Suitcase
{
    public class AddFontsPage : WizardPageBase
    {
        public AddFontsPage()
        {
            InitializeComponent();
            // Row 0 is only shown for reference. It is never put in locationsToAdd, so it is never
            // sent, and locationListView_ItemSelectionChanged keeps it from being selected or
            // removed.
            string FontDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            locationListView.Items.Add(FontDirectory);

            locationListView.Items[0].BackColor = Color.LightGray;
            locationListView.Items[0].ForeColor = Color.DimGray;

            progressBar.Visible = false;
            // Marquee style animates without a value, since progress events here only say whether
            // the bar should be shown.
            progressBar.Style = ProgressBarStyle.Marquee;
            //Remove escape characters that are meant to indicate Hotkeys. This causes issues with wordwrap
            addFontsDescriptionLabel.Text = LocalizationUtils.StripEscapeCharacters(addFontsDescriptionLabel.Text);

            // This reads Program.TheMainFrame, so the main frame must be assigned before this page
            // is built. The checkbox is hidden when the main frame hides menu items for excluding
            // personal libraries.
            enableGoogleFontsCheckbox.Visible = !Program.TheMainFrame.HideMenuItemsForExcludingPersonalLibraries;

            RegisterEvents();
        }

        /// <summary>
        /// Sets the values on the form based on uicore currently stored state
        /// </summary>
        /// <param name="addFontsInPlace"></param>
        public void SetFromPrefs(bool addFontsInPlace, bool enableGoogleFonts)
        {
            // Only enableGoogleFonts is applied. When it differs from the current state,
            // CheckedChanged fires, and enableGoogleFontsCheckbox_CheckedChanged forwards the
            // value to UICoreManager.
            enableGoogleFontsCheckbox.Checked = enableGoogleFonts;
        }

        /// <summary>
        /// This is the current implementation so make sure to override if we do have to worry about the base being called at some point
        /// </summary>
        /// <returns></returns>
        public override bool OnContinueButtonClicked()
        {
            // The click works in two steps. With pending folders, for example two added paths, it
            // hands both to AddFontsToDefaultLibrary, empties the list, resets the button text and
            // returns false. The next click finds the list empty and returns true.
            if (locationsToAdd.Count > 0)
            {
                UICoreManager.Instance.AddFontsToDefaultLibrary(locationsToAdd);
                locationsToAdd.Clear();

                UpdateButtons();
                return false;
            }
            return true;
        }

        #region user action events

        #region Events
        /// <summary>
        /// The empty delegate lets OnUpdateButtons() be invoked even when nothing has subscribed.
        /// </summary>
        public override event OnUpdateButtonsEvent OnUpdateButtons = delegate { };
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Reads the checkbox live each time rather than caching it.
        /// </summary>
        public bool EnableGoogleFonts
        {
            get { return enableGoogleFontsCheckbox.Checked; }
        }
        #endregion

        #region Private methods

        private void OnProgressEvent(object sender, ProgressEventArgs e)
        {
            SuspendLayout();

            // Only the adding-fonts progress can show the bar. Any other title can hide it when
            // ShowProgress is false, but never shows it. SuspendLayout and ResumeLayout group the
            // change into one layout pass.
            if (e.Data.Title == SuitcaseResources.ProgressTitle_AddingFonts)
            {
                progressBar.Visible = e.Data.ShowProgress;
            }
            else if (!e.Data.ShowProgress)
            {
                progressBar.Visible = false;
            }

            ResumeLayout();
        }

        private void UpdateButtons()
        {
            if (locationsToAdd.Count > 0)
            {
                // Example: after one folder is added the count is 1, so the text becomes the
                // add-fonts label. Removing that folder brings the count back to 0 and restores
                // the continue label. Subscribers are then told to refresh either way.
                ContinueButtonText = SuitcaseResources.Wizard_AddFontsButton;
            }
            else
            {
                ContinueButtonText = SuitcaseResources.Wizard_ContinueButton;
            }

            OnUpdateButtons();
        }

        #endregion

        #region Register/Unregister events

        public void RegisterEvents()
        {
            // Calling this again replaces the listener held in ProgressListener.
            ProgressListener = new AutoListener<ProgressEventArgs>(OnProgressEvent);
        }

        #endregion

        #region Handlers for events from UserInterface, received from UICore
        private AutoListener<ProgressEventArgs> ProgressListener;
        #endregion

        #region UI event handlers
        private void locationListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Row 0 is deselected as soon as it is selected, so removeLocationButton_Click never
            // sees the system fonts folder.
            if (e.ItemIndex == 0)
            {
                e.Item.Selected = false;
            }
        }

        private void addLocationButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description = SuitcaseResources.NewVaultFolderHelpText;

            if (DialogResult.OK == folderDialog.ShowDialog())
            {
                // The same path can be chosen twice, and each copy becomes its own row and its own
                // list entry.
                locationListView.Items.Add(folderDialog.SelectedPath);
                locationsToAdd.Add(folderDialog.SelectedPath);
                UpdateButtons();
            }
        }

        private void removeLocationButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedItems[0] throws and the catch turns the click
                // into a no-op. Removing by text drops only the first matching entry from
                // locationsToAdd.
                ListViewItem itemToRemove = locationListView.SelectedItems[0];
                locationListView.Items.Remove(itemToRemove);
                locationsToAdd.Remove(itemToRemove.Text);
                UpdateButtons();
            }
            catch
            {
                // Nothing we can do here
            }
        }

        /// <summary>
        /// This runs for user clicks and for programmatic changes such as SetFromPrefs. The
        /// designer sets Checked to true before wiring this handler, so that initial state is not
        /// sent.
        /// </summary>
        private void enableGoogleFontsCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // just pass the data along to UI core, CollectionMapper will just ignore the request if we can't do anything about it
            UICoreManager.Instance.EnableGoogleFonts(enableGoogleFontsCheckbox.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only if it was assigned; the child controls are released
            // through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// In mainTablePanel, rows 0, 2, 3, 4 and 5 hold the explanatory label, the description,
        /// the location list, the button panel and the progress bar. The panel is placed in
        /// contentsPanel from the base page, and texts and sizes come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFontsPage));
            this.locationListView = new System.Windows.Forms.ListView();
            this.locationColumn = new System.Windows.Forms.ColumnHeader();
            this.addFontsDescriptionLabel = new System.Windows.Forms.Label();
            this.mainTablePanel = new DoubleBufferedTableLayoutPanel();
            this.explanatoryMessageLabel = new System.Windows.Forms.Label();
            this.buttonsTablePanel = new DoubleBufferedTableLayoutPanel();
            this.addLocationButton = new System.Windows.Forms.Button();
            this.enableGoogleFontsCheckbox = new System.Windows.Forms.CheckBox();
            this.removeLocationButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.mainTablePanel.SuspendLayout();
            this.buttonsTablePanel.SuspendLayout();
            this.contentsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // locationListView
            // 
            this.locationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.locationColumn});
            resources.ApplyResources(this.locationListView, "locationListView");
            this.locationListView.FullRowSelect = true;
            this.locationListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.locationListView.MultiSelect = false;
            this.locationListView.Name = "locationListView";
            this.locationListView.ShowGroups = false;
            this.locationListView.UseCompatibleStateImageBehavior = false;
            this.locationListView.View = System.Windows.Forms.View.Details;
            this.locationListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.locationListView_ItemSelectionChanged);
            // 
            // locationColumn
            // 
            resources.ApplyResources(this.locationColumn, "locationColumn");
            // 
            // addFontsDescriptionLabel
            // 
            resources.ApplyResources(this.addFontsDescriptionLabel, "addFontsDescriptionLabel");
            this.addFontsDescriptionLabel.Name = "addFontsDescriptionLabel";
            // 
            // mainTablePanel
            // 
            resources.ApplyResources(this.mainTablePanel, "mainTablePanel");
            this.mainTablePanel.Controls.Add(this.explanatoryMessageLabel, 0, 0);
            this.mainTablePanel.Controls.Add(this.locationListView, 0, 3);
            this.mainTablePanel.Controls.Add(this.buttonsTablePanel, 0, 4);
            this.mainTablePanel.Controls.Add(this.addFontsDescriptionLabel, 0, 2);
            this.mainTablePanel.Controls.Add(this.progressBar, 0, 5);
            this.mainTablePanel.Name = "mainTablePanel";
            // 
            // explanatoryMessageLabel
            // 
            resources.ApplyResources(this.explanatoryMessageLabel, "explanatoryMessageLabel");
            this.explanatoryMessageLabel.Name = "explanatoryMessageLabel";
            // 
            // buttonsTablePanel
            // 
            resources.ApplyResources(this.buttonsTablePanel, "buttonsTablePanel");
            this.buttonsTablePanel.Controls.Add(this.addLocationButton, 0, 0);
            this.buttonsTablePanel.Controls.Add(this.enableGoogleFontsCheckbox, 1, 1);
            this.buttonsTablePanel.Controls.Add(this.removeLocationButton, 1, 0);
            this.buttonsTablePanel.Name = "buttonsTablePanel";
            // 
            // addLocationButton
            // 
            resources.ApplyResources(this.addLocationButton, "addLocationButton");
            this.addLocationButton.Name = "addLocationButton";
            this.addLocationButton.UseVisualStyleBackColor = true;
            this.addLocationButton.Click += new System.EventHandler(this.addLocationButton_Click);
            // 
            // enableGoogleFontsCheckbox
            // 
            resources.ApplyResources(this.enableGoogleFontsCheckbox, "enableGoogleFontsCheckbox");
            this.enableGoogleFontsCheckbox.Checked = true;
            this.enableGoogleFontsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonsTablePanel.SetColumnSpan(this.enableGoogleFontsCheckbox, 2);
            this.enableGoogleFontsCheckbox.Name = "enableGoogleFontsCheckbox";
            this.enableGoogleFontsCheckbox.UseVisualStyleBackColor = true;
            this.enableGoogleFontsCheckbox.CheckedChanged += new System.EventHandler(this.enableGoogleFontsCheckbox_CheckedChanged);
            // 
            // removeLocationButton
            // 
            resources.ApplyResources(this.removeLocationButton, "removeLocationButton");
            this.removeLocationButton.Name = "removeLocationButton";
            this.removeLocationButton.UseVisualStyleBackColor = true;
            this.removeLocationButton.Click += new System.EventHandler(this.removeLocationButton_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // contentsPanel
            // 
            this.contentsPanel.Controls.Add(this.mainTablePanel);
            // 
            // AddFontsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.DoubleBuffered = true;
            this.Name = "AddFontsPage";
            this.mainTablePanel.ResumeLayout(false);
            this.mainTablePanel.PerformLayout();
            this.buttonsTablePanel.ResumeLayout(false);
            this.buttonsTablePanel.PerformLayout();
            this.contentsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Holds only the folders the user added, in the order added; the system fonts folder in
        /// row 0 is never in it.
        /// </summary>
        private List<string> locationsToAdd = new List<string>();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label addFontsDescriptionLabel;
        private System.Windows.Forms.ListView locationListView;
        private System.Windows.Forms.ColumnHeader locationColumn;
        private System.Windows.Forms.Button addLocationButton;
        private System.Windows.Forms.Button removeLocationButton;
        private System.Windows.Forms.CheckBox enableGoogleFontsCheckbox;
        private System.Windows.Forms.Label explanatoryMessageLabel;
        private DoubleBufferedTableLayoutPanel mainTablePanel;
        private DoubleBufferedTableLayoutPanel buttonsTablePanel;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
