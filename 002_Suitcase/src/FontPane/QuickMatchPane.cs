/*
 * Combines a preview text box on top with a FontPreviewList below that shows fonts matching the
 * current font. SetFont records the font ID and schedules a throttled QuickMatchFont request.
 * Results arrive through the quick-match listener, which preview-activates the matched fonts and
 * fills the list. Activation and preview-string events only schedule throttled repaints or
 * re-queries. The listeners are created only in RegisterEvents, so results are handled only after
 * it has been called.
 */
using System;

using System.Windows.Forms;

using Suitcase.Utils;
using Suitcase.DataObjects;
using Suitcase.BaseControls;

using System.Drawing;


namespace Suitcase.FontPane
{
	public class QuickMatchPane : Suitcase.FontPane.FontDetails.DetailsPanelBase
	{
		private AutoListener<PreviewActivationCompleteEventArgs> PreviewActivationListener;
		private AutoListener<FontActivationChangedEventArgs> FontActivationChangedListener;
		private AutoListener<GetQuickMatchResultsEventArgs> QuickMatchResultsListener;
		private AutoListener<UpdatePreviewStringEventArgs> PreviewStringUpdatedListener;
		/// <summary>
		/// Two separate controllers, so match queries and repaints are coalesced independently.
		/// </summary>
		ThrottleController qmQueryThrottleController = new ThrottleController(250, 0);
		ThrottleController refreshThrottleController = new ThrottleController(50, 0);
		/// <summary>
		/// Stays -1 until SetFont runs.
		/// </summary>
		int fontID = -1;

		FontPreviewList fontPreviewList;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private PreviewTextBox previewTextBox;

		public QuickMatchPane()
		{
			InitializeComponent();

			// These must follow InitializeComponent, which sets the opposite values (vertical
			// scrollbar, newlines kept).
			this.previewTextBox.ScrollBars = ScrollBars.None;
			this.previewTextBox.TextChanged += new System.EventHandler(PreviewTextBox_TextChanged);
			this.previewTextBox.StripNewlines = true;

			qmQueryThrottleController.Callback += new OperationCallback(QMQueryThrottle_Callback);
			refreshThrottleController.Callback += new OperationCallback(RefreshThrottleController_Callback);

			// The list is built in code, then seeded with the text box's starting text.
			InitPreviewList();
			this.fontPreviewList.SetPreviewText(this.previewTextBox.Text);
		}

		public void RegisterEvents()
		{
			QuickMatchResultsListener = new AutoListener<GetQuickMatchResultsEventArgs>(OnQuickMatchResultsEvent);
			FontActivationChangedListener = new AutoListener<FontActivationChangedEventArgs>(OnFontActivationChanged);
			PreviewActivationListener = new AutoListener<PreviewActivationCompleteEventArgs>(OnPreviewActivationEvent);
			PreviewStringUpdatedListener = new AutoListener<UpdatePreviewStringEventArgs>(OnPreviewStringUpdatedEvent);
			this.previewTextBox.RegisterEvents();
		}

		/// <summary>
		/// font is dereferenced, so it must not be null. The text colour updates on every call. The
		/// preview font, message and list clearing happen only when the ID changes, but a query is
		/// scheduled every time.
		/// </summary>
		public void SetFont(FontDO font)
		{
			Color textColor = font.CanPreview ? SuitcaseColors.BlackText : SuitcaseColors.DisabledPreviewText;
			this.previewTextBox.ForeColor = textColor;

			if (font.ID != fontID)
			{
				this.previewTextBox.SetFont(font, 13);
				// The searching message is set before the list is cleared, so it shows while
				// results are pending.
				this.fontPreviewList.SetMessageText(SuitcaseResources.SearchingForMatches);
				this.fontPreviewList.Clear();
			}
			fontID = font.ID;
			qmQueryThrottleController.Execute();
		}

		#region Event Handlers

		private void OnQuickMatchResultsEvent(object sender, GetQuickMatchResultsEventArgs e)
		{
			// The matched fonts are preview-activated before the list receives them. The message
			// is then cleared so the list is drawn instead.
			PreviewActivationManager.Instance.PreviewActivateFonts(e.Data.FontIDs);
			this.fontPreviewList.SetFonts(e.Data.MatchingFonts);
			this.fontPreviewList.ClearMessageText();
		}

		#region Push Events
		private void PreviewTextBox_TextChanged(object sender, EventArgs e)
		{
			this.fontPreviewList.SetPreviewText(this.previewTextBox.Text);
		}
		#endregion Push Events
		#endregion

		#region Keyboard Event Handlers

		private void previewTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Forwards to the base class so navigation keys in the text box mark KeyHandled.
			HandleNavigationKeys(e.KeyCode);
		}

		private void fontPreviewList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			HandleNavigationKeys(e.KeyCode);
		}
		#endregion

		#region Control Initialization

		private void InitPreviewList()
		{
			this.SuspendLayout();

			this.fontPreviewList = new FontPreviewList(SuitcaseResources.NoQuickMatchesFound, false);
			// Placed in row 1, under the 60 px row that holds the text box.
			this.tableLayoutPanel1.Controls.Add(this.fontPreviewList, 0, 1);
			this.fontPreviewList.Dock = DockStyle.Fill;
			this.fontPreviewList.Location = new Point(0, 54);
			this.fontPreviewList.Margin = new Padding(0, 10, 0, 0);
			this.fontPreviewList.Name = "previewList";
			this.fontPreviewList.Padding = new Padding(1);
			this.fontPreviewList.Size = new Size(750, 244);
			this.fontPreviewList.TabIndex = 1;

			this.ResumeLayout();

			// The key handler is attached after layout resumes, on the list created above.
			this.fontPreviewList.PreviewKeyDown += new PreviewKeyDownEventHandler(fontPreviewList_PreviewKeyDown);
		}
		#endregion
		#region Win32 overrides
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Win32 overrides

		#region Private Methods


		protected void OnFontActivationChanged(object sender, FontActivationChangedEventArgs e)
		{
			refreshThrottleController.Execute();
		}

		private void OnPreviewStringUpdatedEvent(object sender, UpdatePreviewStringEventArgs e)
		{
			// A hidden pane does not re-query when the preview string changes.
			if (this.Visible)
			{
				this.qmQueryThrottleController.Execute();
			}
		}

		private void OnPreviewActivationEvent(object sender, PreviewActivationCompleteEventArgs e)
		{
			this.refreshThrottleController.Execute();
		}
		#endregion Private Methods


		#region Throttle Management
		void QMQueryThrottle_Callback()
		{
			// fontID is read when the callback fires, so rapid SetFont calls query whichever font
			// was set last.
			UICoreManager.Instance.QuickMatchFont(this.fontID);
		}

		void RefreshThrottleController_Callback()
		{
			// Repaints after activation changes so previews redraw with the newly available fonts.
			this.Refresh();
		}



		#endregion Throttle Management

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.previewTextBox = new Suitcase.PreviewTextBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			Suitcase.BaseControls.FocusablePanel focusablePanelPreviewText = new Suitcase.BaseControls.FocusablePanel();
			focusablePanelPreviewText.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// focusablePanelPreviewText
			// 
			focusablePanelPreviewText.BackColor = System.Drawing.Color.Transparent;
			focusablePanelPreviewText.BorderColor = System.Drawing.SystemColors.Window;
			focusablePanelPreviewText.BorderWidth = -2;
			focusablePanelPreviewText.Controls.Add(this.previewTextBox);
			focusablePanelPreviewText.Dock = System.Windows.Forms.DockStyle.Fill;
			focusablePanelPreviewText.FocusBorderColor = System.Drawing.SystemColors.ActiveBorder;
			focusablePanelPreviewText.Location = new System.Drawing.Point(0, 0);
			focusablePanelPreviewText.Margin = new System.Windows.Forms.Padding(0);
			focusablePanelPreviewText.Name = "focusablePanelPreviewText";
			((System.Windows.Forms.Control)focusablePanelPreviewText).Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
			focusablePanelPreviewText.Size = new System.Drawing.Size(1500, 60);
			focusablePanelPreviewText.TabIndex = 0;
			focusablePanelPreviewText.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.fontPreviewList_PreviewKeyDown);
			// 
			// previewTextBox
			// 
			this.previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.previewTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
			this.previewTextBox.Location = new System.Drawing.Point(6, 6);
			this.previewTextBox.Margin = new System.Windows.Forms.Padding(0);
			this.previewTextBox.MaxLength = 200;
			this.previewTextBox.Multiline = true;
			this.previewTextBox.Name = "previewTextBox";
			this.previewTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.previewTextBox.Size = new System.Drawing.Size(1488, 48);
			this.previewTextBox.StripNewlines = false;
			this.previewTextBox.TabIndex = 3;
			this.previewTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.previewTextBox_PreviewKeyDown);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(focusablePanelPreviewText, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1500, 596);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// QuickMatchPane
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "QuickMatchPane";
			this.Size = new System.Drawing.Size(1500, 596);
			focusablePanelPreviewText.ResumeLayout(false);
			focusablePanelPreviewText.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
