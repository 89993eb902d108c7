/*
 * Shows one font's preview in a borderless multiline text box at a fixed size of 42 inside a
 * focus-bordered panel. Navigation keys pressed in the box go to HandleNavigationKeys.
 */
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;

namespace Suitcase.FontPane {
   public class FontPreviewPane : FontDetails.DetailsPanelBase {
      const int kFontSize = 42;
      System.ComponentModel.IContainer components;
      private PreviewTextBox previewTextBox;

      public FontPreviewPane() {
         InitializeComponent();
         // Overrides the designer's false setting, so newlines are stripped from the preview text.
         previewTextBox.StripNewlines = true;
      }

      public void SetFont(FontDO font) {
         // A null font keeps the current colour but is still passed to SetFont. Fonts that cannot
         // be previewed are shown in the disabled text colour.
         if (font != null) {
            var previewTextColor = (font.CanPreview) ? SuitcaseColors.BlackText : SuitcaseColors.DisabledPreviewText;
            previewTextBox.ForeColor = previewTextColor;
         }

         previewTextBox.SetFont(font, kFontSize);
      }

      public void RegisterEvents() {
         previewTextBox.RegisterEvents();
      }

      private void previewTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
         HandleNavigationKeys(e.KeyCode);
      }

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         this.previewTextBox = new Suitcase.PreviewTextBox();
         FocusablePanel focusablePanel1 = new Suitcase.BaseControls.FocusablePanel();
         focusablePanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // focusablePanel1
         // 
         focusablePanel1.BackColor = System.Drawing.Color.Transparent;
         focusablePanel1.BorderColor = System.Drawing.SystemColors.Window;
         focusablePanel1.BorderWidth = -2;
         focusablePanel1.Controls.Add(this.previewTextBox);
         focusablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         focusablePanel1.FocusBorderColor = System.Drawing.SystemColors.ActiveBorder;
         focusablePanel1.Location = new System.Drawing.Point(0, 0);
         focusablePanel1.Margin = new System.Windows.Forms.Padding(0);
         focusablePanel1.Name = "focusablePanel1";
         focusablePanel1.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
         focusablePanel1.Size = new System.Drawing.Size(800, 382);
         focusablePanel1.TabIndex = 0;
         // 
         // previewTextBox
         // 
         this.previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.previewTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
         this.previewTextBox.Location = new System.Drawing.Point(8, 8);
         this.previewTextBox.Margin = new System.Windows.Forms.Padding(0);
         this.previewTextBox.MaxLength = 250;
         this.previewTextBox.Multiline = true;
         this.previewTextBox.Name = "previewTextBox";
         this.previewTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
         this.previewTextBox.Size = new System.Drawing.Size(784, 366);
         this.previewTextBox.StripNewlines = false;
         this.previewTextBox.TabIndex = 1;
         this.previewTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.previewTextBox_PreviewKeyDown);
         // 
         // FontPreviewPane
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Controls.Add(focusablePanel1);
         this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
         this.Name = "FontPreviewPane";
         this.Size = new System.Drawing.Size(800, 382);
         focusablePanel1.ResumeLayout(false);
         focusablePanel1.PerformLayout();
         this.ResumeLayout(false);
      }
   }
}
