/*
 * A modal prompt for an available update, showing a title, a caption and a release-notes page. The
 * caller reads the ShowDialog result: OK for update now (also Enter), Cancel for remind later
 * (also Escape), and Ignore for skip version.
 */
using System;

namespace Suitcase.ViewLayer
{
    public class UpdateAvailableDialog : Quavavan.CoreServices.PersistableForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		System.Windows.Forms.Label lblTitle;
		System.Windows.Forms.Label lblCaption;
		System.Windows.Forms.Label releaseNotesLabel;
		System.Windows.Forms.WebBrowser webReleaseNotes;
		System.Windows.Forms.Button buttonUpdateNow;
		System.Windows.Forms.Button buttonRemindLater;
		System.Windows.Forms.Button buttonSkipVersion;

		public UpdateAvailableDialog()
        {
			InitializeComponent();
		}

		public UpdateAvailableDialog(string title, string caption, string relNotesURL)
        {
			InitializeComponent();

			lblTitle.Text = title;
			lblCaption.Text = caption;
			Uri uri;
			// Only an absolute URL is loaded; a relative, empty or null one leaves the
			// release-notes browser blank.
			if (Uri.TryCreate(relNotesURL, UriKind.Absolute, out uri))
			{
				this.webReleaseNotes.Url = uri;
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateAvailableDialog));
            this.buttonSkipVersion = new System.Windows.Forms.Button();
            this.buttonUpdateNow = new System.Windows.Forms.Button();
            this.buttonRemindLater = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.releaseNotesLabel = new System.Windows.Forms.Label();
            this.webReleaseNotes = new System.Windows.Forms.WebBrowser();
            System.Windows.Forms.TableLayoutPanel buttonTableLayout = new System.Windows.Forms.TableLayoutPanel();
            buttonTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonTableLayout
            // 
            resources.ApplyResources(buttonTableLayout, "buttonTableLayout");
            buttonTableLayout.Controls.Add(this.buttonSkipVersion, 0, 0);
            buttonTableLayout.Controls.Add(this.buttonUpdateNow, 3, 0);
            buttonTableLayout.Controls.Add(this.buttonRemindLater, 2, 0);
            buttonTableLayout.Name = "buttonTableLayout";
            // 
            // buttonSkipVersion
            // 
            resources.ApplyResources(this.buttonSkipVersion, "buttonSkipVersion");
            this.buttonSkipVersion.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonSkipVersion.Name = "buttonSkipVersion";
            this.buttonSkipVersion.UseVisualStyleBackColor = true;
            // 
            // buttonUpdateNow
            // 
            resources.ApplyResources(this.buttonUpdateNow, "buttonUpdateNow");
            this.buttonUpdateNow.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonUpdateNow.Name = "buttonUpdateNow";
            this.buttonUpdateNow.UseVisualStyleBackColor = true;
            // 
            // buttonRemindLater
            // 
            resources.ApplyResources(this.buttonRemindLater, "buttonRemindLater");
            this.buttonRemindLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonRemindLater.Name = "buttonRemindLater";
            this.buttonRemindLater.UseVisualStyleBackColor = true;
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // releaseNotesLabel
            // 
            resources.ApplyResources(this.releaseNotesLabel, "releaseNotesLabel");
            this.releaseNotesLabel.Name = "releaseNotesLabel";
            // 
            // webReleaseNotes
            // 
            this.webReleaseNotes.AllowNavigation = false;
            this.webReleaseNotes.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webReleaseNotes, "webReleaseNotes");
            this.webReleaseNotes.IsWebBrowserContextMenuEnabled = false;
            this.webReleaseNotes.Name = "webReleaseNotes";
            this.webReleaseNotes.ScriptErrorsSuppressed = true;
            this.webReleaseNotes.WebBrowserShortcutsEnabled = false;
            // 
            // UpdateAvailableDialog
            // 
            this.AcceptButton = this.buttonUpdateNow;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonRemindLater;
            this.Controls.Add(buttonTableLayout);
            this.Controls.Add(this.webReleaseNotes);
            this.Controls.Add(this.releaseNotesLabel);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblTitle);
            this.MinimizeBox = false;
            this.Name = "UpdateAvailableDialog";
            buttonTableLayout.ResumeLayout(false);
            buttonTableLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
