/*
 * A text box paired with one icon button. While the text is empty the button shows the search
 * icon, and once there is text it shows the close icon. Clicking the button clears the text and
 * returns focus to the box. Text is forwarded straight to the inner TextBox, so setting it from
 * outside also fires TextChanged and updates the icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Suitcase.BaseControls
{
	public class SearchTextBox : UserControl
	{
		public SearchTextBox()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();

			// Turning AutoSize off lets the 24-pixel minimum height apply to the borderless box.
			textBox.AutoSize = false;
			textBox.MinimumSize = new Size(0,24);
			button.Click += new EventHandler(Button_Click);
			textBox.TextChanged += new EventHandler(TextBox_TextChanged);

			// Runs after the handlers are attached, so the starting icon matches the current text
			// instead of the designer's close icon.
			this.SetButtonIcon();
		}

		public TextBox TextBox { get { return textBox; } }

		public override string Text
		{
			get
			{
				return textBox.Text;
			}
			set
			{
				textBox.Text = value;
			}
		}

		void SetButtonIcon()
		{
			button.BackgroundImage = textBox.Text != string.Empty ? SuitcaseResources.CloseIcon : SuitcaseResources.SearchIcon;
		}

		void TextBox_TextChanged(object sender, EventArgs e)
		{
			this.SetButtonIcon();
		}

		void Button_Click(object sender, EventArgs e)
		{
			// Clearing the text raises TextChanged, which switches the button back to the search
			// icon.
			textBox.Text = string.Empty;
			textBox.Focus();
		}

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayout;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button button;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            tableLayout = new System.Windows.Forms.TableLayoutPanel();
            textBox = new System.Windows.Forms.TextBox();
            button = new System.Windows.Forms.Button();
            FocusablePanel focusablePanelSearchBox = new Suitcase.BaseControls.FocusablePanel();
            focusablePanelSearchBox.SuspendLayout();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // focusablePanelSearchBox
            // 
            focusablePanelSearchBox.BackColor = System.Drawing.Color.Transparent;
            focusablePanelSearchBox.BorderColor = System.Drawing.SystemColors.Window;
            focusablePanelSearchBox.BorderWidth = 2;
            focusablePanelSearchBox.Controls.Add(this.tableLayout);
            focusablePanelSearchBox.Dock = System.Windows.Forms.DockStyle.Fill;
            focusablePanelSearchBox.FocusBorderColor = System.Drawing.SystemColors.ActiveBorder;
            focusablePanelSearchBox.Location = new System.Drawing.Point(0, 0);
            focusablePanelSearchBox.Margin = new System.Windows.Forms.Padding(0);
            focusablePanelSearchBox.Name = "focusablePanelSearchBox";
            focusablePanelSearchBox.Padding = new System.Windows.Forms.Padding(3);
            focusablePanelSearchBox.Size = new System.Drawing.Size(600, 24);
            focusablePanelSearchBox.TabIndex = 0;
            // 
            // tableLayout
            // 
            this.tableLayout.BackColor = System.Drawing.Color.White;
            this.tableLayout.ColumnCount = 2;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout.Controls.Add(this.textBox, 0, 0);
            this.tableLayout.Controls.Add(this.button, 1, 0);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(3, 3);
            this.tableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 1;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.Size = new System.Drawing.Size(594, 18);
            this.tableLayout.TabIndex = 2;
            // 
            // textBox
            // 
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Margin = new System.Windows.Forms.Padding(0);
            this.textBox.MaxLength = 180;
            this.textBox.MinimumSize = new System.Drawing.Size(0, 24);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(574, 14);
            this.textBox.TabIndex = 1;
            // 
            // button
            // 
            this.button.AutoSize = true;
            this.button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button.BackgroundImage = global::Suitcase.SuitcaseResources.CloseIcon;
            this.button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button.FlatAppearance.BorderSize = 0;
            this.button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button.Location = new System.Drawing.Point(574, 0);
            this.button.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(20, 13);
            this.button.TabIndex = 2;
            this.button.UseVisualStyleBackColor = true;
            // 
            // SearchTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(focusablePanelSearchBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(100, 24);
            this.Name = "SearchTextBox";
            this.Size = new System.Drawing.Size(600, 24);
            focusablePanelSearchBox.ResumeLayout(false);
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        ///
        /// Required for Windows.Forms Class Composition Designer support
        ///
        protected override void Dispose(bool disposing)
        {
	        if (disposing && components != null)
	        {
		        components.Dispose();
	        }
	        base.Dispose(disposing);
        }

		#endregion
	}
}
