namespace Suitcase
{
	partial class EULADialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EULADialog));
			richTextBox = new System.Windows.Forms.RichTextBox();
			quitButton = new System.Windows.Forms.Button();
			agreeButton = new System.Windows.Forms.Button();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			copyLabel = new System.Windows.Forms.Label();
			copyLinkLabel = new System.Windows.Forms.LinkLabel();

			System.Windows.Forms.TableLayoutPanel mainTable = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.TableLayoutPanel buttonTable = new System.Windows.Forms.TableLayoutPanel();
			mainTable.SuspendLayout();
			buttonTable.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTable
			// 
			resources.ApplyResources(mainTable, "mainTable");
			mainTable.Controls.Add(this.richTextBox, 0, 0);
			mainTable.Controls.Add(buttonTable, 0, 1);
			mainTable.Controls.Add(this.tableLayoutPanel1, 0, 2);
			mainTable.Name = "mainTable";
			// 
			// richTextBox
			// 
			resources.ApplyResources(this.richTextBox, "richTextBox");
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(richTextBox_LinkClicked);
			// 
			// buttonTable
			//
			resources.ApplyResources(buttonTable, "buttonTable");
			buttonTable.Controls.Add(quitButton, 2, 0);
			buttonTable.Controls.Add(agreeButton, 1, 0);
			buttonTable.Name = "buttonTable";
			// 
			// quitButton
			// 
			resources.ApplyResources(quitButton, "quitButton");
			quitButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			quitButton.Name = "quitButton";
			quitButton.UseVisualStyleBackColor = true;
			// 
			// agreeButton
			// 
			resources.ApplyResources(agreeButton, "agreeButton");
			agreeButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
			agreeButton.Name = "agreeButton";
			agreeButton.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(copyLabel, 1, 0);
			tableLayoutPanel1.Controls.Add(copyLinkLabel, 2, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// copyLabel
			// 
			resources.ApplyResources(copyLabel, "copyLabel");
			copyLabel.Name = "copyLabel";
			// 
			// copyLinkLabel
			// 
			resources.ApplyResources(copyLinkLabel, "copyLinkLabel");
			copyLinkLabel.Name = "copyLinkLabel";
			copyLinkLabel.TabStop = true;
			copyLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(copyLinkLabel_LinkClicked);
			// 
			// EULADialog
			// 
			this.AcceptButton = quitButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = quitButton;
			this.Controls.Add(mainTable);
			this.Name = "EULADialog";
			mainTable.ResumeLayout(false);
			mainTable.PerformLayout();
			buttonTable.ResumeLayout(false);
			buttonTable.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.RichTextBox richTextBox;
		private System.Windows.Forms.Button agreeButton;
		private System.Windows.Forms.Button quitButton;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label copyLabel;
		private System.Windows.Forms.LinkLabel copyLinkLabel;
	}
}
