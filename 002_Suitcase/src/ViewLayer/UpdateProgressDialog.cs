using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Diagnostics;
using System.Net;
using Suitcase.Utils;

namespace Suitcase.ViewLayer
{
	/// <summary>
	/// Downloads the update zip to the temp folder and checks its size against the appcast length.
	/// It then extracts it, and the first .exe must pass the Authenticode check before the button
	/// becomes Install.
	/// </summary>
	public class UpdateProgressDialog : Quavavan.CoreServices.PersistableForm
	{
		Appcast appcast;		// Appcast object for the update item
        /// <summary>
        /// Decides whether the single button launches the installer or cancels the download.
        /// </summary>
        bool readyToInstall;	// Flip to indicate update zip/package is ready to go
		string downloadedZipFile;	// WebClient downloads the update to here
        string applicationName;
        string installerPath;   // Path to install package inside update zip file
		WebClient downloadClient;

		/// <summary>
		/// Ctor for this UI element
		/// </summary>
		/// <param name="appcast">Appcast object for update</param>
		/// <param name="applicationName">Filename to use for update package</param>
		public UpdateProgressDialog(Appcast appcast, string applicationName)
		{
			InitializeComponent();
			this.appcast = appcast;
			this.applicationName = applicationName;
			downloadClient = new WebClient();

			downloadClient.DownloadProgressChanged += DownloadProgressChanged;
			downloadClient.DownloadFileCompleted += DownloadCompleted;
		}

		/// <summary>
		/// Begins the download process
		/// </summary>
		public void StartDownload()
		{
			if (appcast != null)
			{
                try
                {
                    Uri dl_url = new Uri(appcast.updateURL);

                    // Create a random filename in the system temp directory
					downloadedZipFile = Path.Combine(Path.GetTempPath(), @"suitcase-fusion-update-" + Guid.NewGuid().ToString());
                    downloadClient.DownloadFileAsync(dl_url, downloadedZipFile);
                }
                catch
                {
					FatalError(LocalizationUtils.StripEscapeCharacters(SuitcaseResources.UnknownErrorDownloadingUpdate));
                }

                Text = string.Format(SuitcaseResources.UpdateProgressTitle, SuitcaseResources.ApplicationName);
				// The appcast length is in bytes and is shown in KB, e.g. 5,242,880 bytes is 5120
				// KB.
				UpdateProgress(SuitcaseResources.UpdateProgressDownloading, 0, (long)appcast.length/1024);
				// Modal: this blocks until a handler sets DialogResult, while the download events
				// keep arriving.
				ShowDialog();
			}
		}

		private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Check if the user canceled
			if (e.Cancelled)
			{
				// Raised after CancelAsync from the button; this closes the dialog.
				this.DialogResult = DialogResult.Cancel;
				return;
			}

			if (IsValidateDownload())
				ExtractDownload();
            else
				FatalError(SuitcaseResources.InvalidUpdateZipFileSize);
		}

		private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			UpdateProgress(SuitcaseResources.UpdateProgressDownloading, e.BytesReceived / 1024, e.TotalBytesToReceive / 1024);
		}

        private void ExtractDownload()
        {
            // Extraction goes into its own GUID folder, separate from the zip file.
            string updateItemDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

			// Change the progress bar to marquee
			progressBarDownload.Style = ProgressBarStyle.Marquee;
			progressBarDownload.MarqueeAnimationSpeed = 10;

			// Hide the button
			button.Visible = false;

			// Change the mouse cursor to the hourglass
			Cursor = Cursors.WaitCursor;

			// Update the progress text
			labelOperation.Text = SuitcaseResources.UpdateExtractingUpdate;

			// Get rid of the "Download X out of Y KB" progress text
			labelDownloadProgress.Visible = false;

			// Put the progress animation on screen before we go into thread lag land.
			Update();

            try
            {
                string updateItemExe = string.Empty;

                // unzip the zip file
				ZipFile.ExtractToDirectory(downloadedZipFile, updateItemDir);

				// Subfolders are searched too, and only the first .exe found is used.
				updateItemExe = Directory.GetFiles(updateItemDir, "*.exe", SearchOption.AllDirectories).FirstOrDefault();
				if (updateItemExe != null)
				{
					uint ret = 0;
                    if (AuthenticodeUtils.IsTrusted(updateItemExe, out ret))
					{
						installerPath = updateItemExe;
						button.Text = SuitcaseResources.Install;
						labelOperation.Text = SuitcaseResources.UpdateReadyToInstall;
						progressBarDownload.Style = ProgressBarStyle.Blocks;
						progressBarDownload.Value = progressBarDownload.Maximum;
						readyToInstall = true;
					}
					else
					{
						// The check result is shown as eight hex digits, e.g. 255 gives
						// 0x000000FF.
						SetError(SuitcaseResources.Error_InvalidDigitalSignature + ": 0x" + ret.ToString("X8"));
					}
				}
                // Clean up
				File.Delete(downloadedZipFile);
			}
			catch
			{
				SetError(SuitcaseResources.UpdateErrorExtractingUpdate);
			}
			finally
			{
				// Runs on every path so the user can always press the button and the cursor is
				// restored.
				button.Visible = true;
				Cursor = Cursors.Default;
			}
        }

        private void SetError(string errorMessage)
        {
			labelOperation.Text = errorMessage;
			button.Text = SuitcaseResources.Cancel;
			progressBarDownload.Style = ProgressBarStyle.Blocks;
			progressBarDownload.Value = 0;

        }

        /// <summary>
        /// Update the progress bar and the label from "Download startKBytes out of totalKBytes"
        /// </summary>
        private void UpdateProgress(string operation, long startKBytes, long totalKBytes)
        {
			labelOperation.Text = operation;

			// Skips the bar when the total is unknown or zero. The label still updates. Example:
			// 2560 of 5120 KB gives 50.
			if (totalKBytes > 0)
				progressBarDownload.Value = Convert.ToInt32(((double)startKBytes / (double)totalKBytes) * 100);

			labelDownloadProgress.Text = string.Format(SuitcaseResources.UpdateProgressLabel, startKBytes, totalKBytes);
        }

        private void button_Click(object sender, EventArgs e)
        {
			// The one button serves three states: install when ready, cancel while downloading, or
			// close after an error.
			if (readyToInstall)
			{
				if (installerPath != null)
				{
					// Launch the installer
					Process updateProcess = new Process();
					updateProcess.StartInfo.FileName = installerPath;
					try
					{
						updateProcess.Start();
						MainApplication.Quit();
					}
					catch
					{
						FatalError(SuitcaseResources.UpdateErrorLaunchingUpdate);
					}
						
                }
			}
			else
				downloadClient.CancelAsync();

			// The dialog closes after every click, including when launching the installer fails.
			this.DialogResult = DialogResult.Cancel;
		}

		// Validate that the downloaded zip file is what we're expecting.
		bool IsValidateDownload()
		{
			bool validate = false;

			try
			{
				FileInfo fi = new FileInfo(downloadedZipFile);
				// The size must match byte for byte. An appcast length of zero never validates.
				validate = ((ulong)fi.Length == appcast.length) && (appcast.length != 0);
			}
			catch
			{
				validate = false;
			}

            return validate;
		}

		/// <summary>
		/// Main window is already hidden when UpdateAvailableDialog is showing, so we need to
		/// hide this dialog before showing any other dialog.
		/// </summary>
		void FatalError(string message)
		{
			Visible = false;
            MessageBox.Show(Program.TheMainFrame, message, SuitcaseResources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Setting DialogResult closes the modal dialog opened in StartDownload.
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				downloadClient.Dispose();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBarDownload;
		private System.Windows.Forms.Label labelOperation;
		private System.Windows.Forms.Label labelDownloadProgress;
        private System.Windows.Forms.Button button;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateProgressDialog));
            this.button = new System.Windows.Forms.Button();
            this.progressBarDownload = new System.Windows.Forms.ProgressBar();
            this.labelOperation = new System.Windows.Forms.Label();
            this.labelDownloadProgress = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel buttonTable = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel mainTable = new System.Windows.Forms.TableLayoutPanel();
            buttonTable.SuspendLayout();
            mainTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonTable
            // 
            resources.ApplyResources(buttonTable, "buttonTable");
            buttonTable.Controls.Add(this.button, 1, 0);
            buttonTable.Name = "buttonTable";
            // 
            // button
            // 
            resources.ApplyResources(this.button, "button");
            this.button.Name = "button";
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // mainTable
            // 
            resources.ApplyResources(mainTable, "mainTable");
            mainTable.Controls.Add(this.progressBarDownload, 0, 1);
            mainTable.Controls.Add(this.labelOperation, 0, 0);
            mainTable.Controls.Add(this.labelDownloadProgress, 0, 2);
            mainTable.Controls.Add(buttonTable, 0, 3);
            mainTable.Name = "mainTable";
            // 
            // progressBarDownload
            // 
            resources.ApplyResources(this.progressBarDownload, "progressBarDownload");
            this.progressBarDownload.Name = "progressBarDownload";
            // 
            // labelOperation
            // 
            resources.ApplyResources(this.labelOperation, "labelOperation");
            this.labelOperation.Name = "labelOperation";
            // 
            // labelDownloadProgress
            // 
            resources.ApplyResources(this.labelDownloadProgress, "labelDownloadProgress");
            this.labelDownloadProgress.Name = "labelDownloadProgress";
            // 
            // UpdateProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(mainTable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UpdateProgressDialog";
            this.ShowIcon = false;
            buttonTable.ResumeLayout(false);
            buttonTable.PerformLayout();
            mainTable.ResumeLayout(false);
            mainTable.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion
	}
}
