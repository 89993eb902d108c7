/*
 * Modal dialog shown after a fatal crash that offers to restart or quit the application. Whichever
 * way it closes, the current run ends through MainApplication. It is created and shown by
 * CrashReportManager.
 */
namespace Suitcase {
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class CrashReportDialog : Form
    {
        private IContainer components;
        private System.Windows.Forms.Button restartAppButton;
        private System.Windows.Forms.Button quitButton;
        private System.Windows.Forms.Label appNameErrorLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;


        public CrashReportDialog()
        {
            string applicationName = SuitcaseResources.ApplicationName;
            this.InitializeComponent();
            this.Text = applicationName;
            // The label text loaded from resources is used as a format string, so a placeholder in
            // it receives the application name; stray braces in that text would make string.Format
            // throw.
            appNameErrorLabel.Text = string.Format(appNameErrorLabel.Text, applicationName);
            Icon = SuitcaseResources.ApplicationIcon;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The restart button's DialogResult is OK and the quit button's is Cancel, so any
            // close other than restart quits, including closing through the title bar.
            if (this.DialogResult == DialogResult.OK)
            {
                MainApplication.Restart();
            }
            else
            {
                MainApplication.Quit();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrashReportDialog));
            this.restartAppButton = new System.Windows.Forms.Button();
            this.quitButton = new System.Windows.Forms.Button();
            this.appNameErrorLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label sorryLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label sendDataMessageLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // sorryLabel
            // 
            resources.ApplyResources(sorryLabel, "sorryLabel");
            sorryLabel.Name = "sorryLabel";
            // 
            // sendDataMessageLabel
            // 
            resources.ApplyResources(sendDataMessageLabel, "sendDataMessageLabel");
            sendDataMessageLabel.Name = "sendDataMessageLabel";
            // 
            // restartAppButton
            // 
            resources.ApplyResources(this.restartAppButton, "restartAppButton");
            this.restartAppButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.restartAppButton.Name = "restartAppButton";
            this.restartAppButton.UseVisualStyleBackColor = true;
            // 
            // quitButton
            // 
            resources.ApplyResources(this.quitButton, "quitButton");
            this.quitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.quitButton.Name = "quitButton";
            this.quitButton.UseVisualStyleBackColor = true;
            // 
            // appNameErrorLabel
            // 
            resources.ApplyResources(this.appNameErrorLabel, "appNameErrorLabel");
            this.appNameErrorLabel.Name = "appNameErrorLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.restartAppButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.quitButton, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(sorryLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.appNameErrorLabel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(sendDataMessageLabel, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CrashReportDialog";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
