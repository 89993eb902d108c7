/*
 * Shows a font's glyphs as a grid of tiles, with a combo box to pick a codepoint block, a search
 * box to filter, and a side panel with details of the selected glyph. SetFont resets the views and
 * asks UICoreManager for the font's codepoint data through a throttled query;
 * OnCodepointDataResults receives the answer and fills the block combo box. Picking a block or
 * typing search text sends a throttled filter request, whose results OnFilterCodepointResults puts
 * into the tile view. The flags cpQueryPending and ignoreFilteredResults coordinate these two
 * flows. RegisterEvents must be called after construction, because none of the listeners or
 * control handlers are attached before it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;

using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.FontPane.FontDetails;
using Suitcase.Utils;
using Suitcase.FontPane.FontDetails.GlyphView;
using System.Web;

namespace Suitcase.FontPane
{
    public class GlyphViewPane : DetailsPanelBase
    {

        // member vars -----------------------------------------------------------------------------
        private FontDO font = null;
        /// <summary>
        /// Query and filter requests go through these controllers, and the matching Callback
        /// handler wired in the constructor sends the actual request to UICoreManager.
        /// </summary>
        private ThrottleController queryThrottleController = new ThrottleController(150, 0);
        private ThrottleController filterThrottleController = new ThrottleController(150, 0);
        /// <summary>
        /// Font file path from the last codepoint-data result, passed to the tile view and the
        /// glyph preview.
        /// </summary>
        string path = null;

        /// <summary>
        /// Captions as loaded from resources, captured in the constructor so each selection appends
        /// its value to the original caption rather than to the previous text.
        /// </summary>
        string nameLabelText = "";
        string unicodeLabelText = "";
        string glyphIDLabelText = "";
        string keystrokesLabelText = "";

        /// <summary>
        /// True when codepoints were read straight from the font file, so later filter results are
        /// dropped instead of replacing that list.
        /// </summary>
        bool ignoreFilteredResults = false;
        /// <summary>
        /// True from sending a codepoint query until its results arrive, and glyph selections are
        /// ignored meanwhile.
        /// </summary>
        bool cpQueryPending = false;

        /// <summary>
        /// Listeners are created in RegisterEvents, and these fields keep them referenced for the
        /// pane's lifetime.
        /// </summary>
        AutoListener<GetCodepointDataResultsEventArg> CodepointDataListener;
        AutoListener<GetFontCodepointsResultsEventArgs> FilterFontCodepointsListener;
        AutoListener<GetFocusedControlEventArgs> FocusedControlListener;
        AutoListener<CommandExectedEventArgs> CommandListener;
        AutoListener<UnicodeDataChangedEventArgs> UnicodeDataChangedListener;

        public GlyphViewPane()
        {

            // InitControls relies on the toolstrip, combo box and table panels created by
            // InitializeComponent, so it must run second.
            InitializeComponent();
            InitControls();

            nameLabelText = nameLabel.Text;
            unicodeLabelText = unicodeLabel.Text;
            glyphIDLabelText = glyphIDLabel.Text;
            keystrokesLabelText = keystrokesLabel.Text;

            // A height of 0 leaves height unlimited, so long label text wraps at the info panel's
            // width instead of widening it.
            nameLabel.MaximumSize = new Size(tableLayoutPanelGlyphInfo.Width,0);
            unicodeLabel.MaximumSize = new Size(tableLayoutPanelGlyphInfo.Width, 0);
            glyphIDLabel.MaximumSize = new Size(tableLayoutPanelGlyphInfo.Width, 0);
            keystrokesLabel.MaximumSize = new Size(tableLayoutPanelGlyphInfo.Width, 0);

            filterThrottleController.Callback += FilterThrottleController_Callback;
            queryThrottleController.Callback += QueryThrottleController_Callback;

            textBoxHost.AutoSize = false;
        }

        // methods ---------------------------------------------------------------------------------
        public void RegisterEvents()
        {
            //add event handlers
            CodepointDataListener = new AutoListener<GetCodepointDataResultsEventArg>(OnCodepointDataResults);
            FilterFontCodepointsListener = new AutoListener<GetFontCodepointsResultsEventArgs>(OnFilterCodepointResults);
            FocusedControlListener = new AutoListener<GetFocusedControlEventArgs>(OnGetFocusedControl);
            CommandListener = new AutoListener<CommandExectedEventArgs>(OnCommandExecuted);
            UnicodeDataChangedListener = new AutoListener<UnicodeDataChangedEventArgs>(OnUnicodeDataChanged);

            //event handlers
            glyphTileView.OnGlyphSelected += GlyphTileView_OnGlyphSelected;
            toolStripCodepointBlocksList.SelectedIndexChanged += ToolStripCodepointBlocksList_SelectedIndexChanged;
            toolstrip.Layout += Toolstrip_Layout;
            SearchTextBox.TextChanged += searchTextBox_TextChanged;
        }

        /// <summary>
        /// Reloads only when there is no current font, the ID differs, or the current font was
        /// Missing and the new one is not; otherwise the call does nothing. The argument is
        /// dereferenced, so it must not be null.
        /// </summary>
        public void SetFont(FontDO font)
        {
            if (this.font == null || this.font.ID != font.ID ||
                (this.font.Activation == ActivationMode.Missing && font.Activation != ActivationMode.Missing))
            {
                // Clears the preview and tiles before the new font is set, so glyphs of the old
                // font are not shown while the throttled query is outstanding.
                glyphInfoPreview.SetCodepointGlyphID(0, 0, "");
                glyphTileView.ClearAllItems();
                glyphInfoPreview.SetFont(font);
                this.font = font;
                AsyncGetCodepointData();
            }
        }

        public override bool KeyHandled
        {
            get
            {
                return glyphTileView.KeyHandled;
            }

            set
            {
                glyphTileView.KeyHandled = value;
            }
        }
		// private methods -------------------------------------------------------------------------
		private void OnCodepointDataResults(object sender, GetCodepointDataResultsEventArg e)
        {
            // Results have arrived, so glyph selections update the info panel again.
            cpQueryPending = false;
            toolStripCodepointBlocksList.Items.Clear();
            if (e.Data != null && e.Data.Blocks != null)
            {
                toolStripCodepointBlocksList.AllowDrop = true;
                // A single block with no glyphs means the codepoints are read directly from the
                // file, unless the font is corrupt or the file does not exist, in which case the
                // list is empty. The search box is hidden and filter results are ignored for this
                // font.
                if (e.Data.Blocks.Count == 1 && e.Data.Blocks[0].numGlyphs == 0)
                {
                    IList<Codepoint> cps = (font.IsCorrupt || !File.Exists(e.Data.Path)) ? new List<Codepoint>() : CodePointUtils.CodePointsFromPath(e.Data.Path);

                    path = e.Data.Path;
                    glyphTileView.FilteredResults = false;
                    glyphTileView.SetCodepoints(font, cps, path);
                    glyphTileView.ClearMessageText();

                    if (cps.Count == 0)
                    {
                        glyphTileView.SetMessageText(SuitcaseResources.SelectionContainsNoResults);
                    }

                    // Writing the count back makes the combo entry show it; for example, 120
                    // codepoints read from the file give the plural entire-font caption formatted
                    // with 120.
                    e.Data.Blocks[0].numGlyphs = cps.Count;
                    textBoxHost.Visible = false;
                    ignoreFilteredResults = true;
                }
                else
                {
                    // Normal case: blocks come with counts, and the tile view is filled later by
                    // filter results.
                    ignoreFilteredResults = false;
                    textBoxHost.Visible = true;
                }
                
                foreach (CodepointBlock block in e.Data.Blocks)
                {
                    CodepointBlockComboBoxItem item = new CodepointBlockComboBoxItem();
                    int idx = 0;

                    item.Text = GetLocalizedBlockName(block.Name, block.localize, block.numGlyphs);
                    item.ID = block.ID;
                    
                    // Setting SelectedIndex raises SelectedIndexChanged, which starts a filter
                    // request for the preselected block.
                    idx = toolStripCodepointBlocksList.Items.Add(item);
                    if (block.Selected)
                    {
                        toolStripCodepointBlocksList.ComboBox.SelectedIndex = idx;
                    }
                }
            }
        }

		private void OnFilterCodepointResults(object sender, GetFontCodepointsResultsEventArgs e)
        {
            if (!ignoreFilteredResults)
            {
                // Text left in a hidden search box does not count as a search.
                bool haveSearchText = SearchTextBox.TextLength > 0 && textBoxHost.Visible;
                glyphTileView.FilteredResults = haveSearchText;
                glyphTileView.SetCodepoints(font, e.Data.Codepoints, e.Data.Path);
                glyphTileView.ClearMessageText();

                if (e.Data.Codepoints.Count == 0)
                {
                    string message = haveSearchText ? SuitcaseResources.SearchContainsNoResults : SuitcaseResources.SelectionContainsNoResults;
                    glyphTileView.SetMessageText(message);
                }
            }
        }

        /// <summary>
        /// Answers a focus query only when focus is inside this pane, and otherwise leaves the
        /// argument unchanged.
        /// </summary>
        private void OnGetFocusedControl(object sender, GetFocusedControlEventArgs e)
        {
            if (ContainsFocus)
            {
                e.FocusedControl = FocusedControlEnum.GlyphTile;
            }
        }

        /// <summary>
        /// New Unicode data can change both the block list and the filtered tiles, so both requests
        /// are restarted.
        /// </summary>
        private void OnUnicodeDataChanged(object sender, UnicodeDataChangedEventArgs e)
        {
            AsyncGetCodepointData();
            AsyncFilterGlyphs();
        }

        private void OnCommandExecuted(object sender, CommandExectedEventArgs e)
        {
            // Copy applies only when this pane is visible and holds focus, so a Copy command aimed
            // at another pane is ignored here.
            if (e.Command == Commands.Copy &&
                Visible && ContainsFocus)
            {
                GlyphTileViewItem glyphTileItem = glyphTileView.SelectedGlyph;

                if (glyphTileItem != null)
                {
                    UICoreManager.Instance.ClipboardCopyGlyph(font.ID, glyphTileItem.ClipboardRTFValue, glyphTileItem.ClipboardTextValue);
                }
            }
        }

        /// <summary>
        /// Each info label is shown only when its value is present, and a zero codepoint or glyph
        /// ID counts as absent.
        /// </summary>
        private void GlyphTileView_OnGlyphSelected(Codepoint codepoint)
        {
            if (!cpQueryPending)
            {
                glyphInfoPreview.SetCodepointGlyphID(codepoint.Value, codepoint.GlyphID, path);

                if (codepoint.Name.Length > 0)
                {
                    nameLabel.Text = nameLabelText + " " + codepoint.Name;
                    nameLabel.Show();
                }
                else
                {
                    nameLabel.Hide();
                }

                if (codepoint.Keystroke.Length > 0)
                {
                    keystrokesLabel.Text = keystrokesLabelText + " " + codepoint.Keystroke;
                    keystrokesLabel.Show();
                }
                else
                {
                    keystrokesLabel.Hide();
                }

                // Value and GlyphID both zero means no real glyph, so the global selection is not
                // updated.
                if (!(codepoint.Value == 0 && codepoint.GlyphID == 0))
                {
                    UICoreManager.Instance.SetSelectedCodepoint(codepoint.Value, codepoint.GlyphID);
                }

                if (codepoint.Value != 0)
                {
                    // X4 pads to at least four hex digits: 0x41 gives "U+0041" and 0x1F600 gives
                    // "U+1F600".
                    unicodeLabel.Text = unicodeLabelText + " U+" + codepoint.Value.ToString("X4");
                    unicodeLabel.Show();
                }
                else
                {
                    unicodeLabel.Hide();
                }

                if (codepoint.GlyphID != 0)
                {
                    glyphIDLabel.Text = glyphIDLabelText + " " + codepoint.GlyphID.ToString();
                    glyphIDLabel.Show();
                }
                else
                {
                    glyphIDLabel.Hide();
                }
            }
        }

        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            AsyncFilterGlyphs();
        }

        /// <summary>
        /// While the search box or block combo box has focus, navigation keys are still passed to
        /// the tiles. KeyHandled is set first when Shift alone is held; base processing always
        /// follows.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            //can't capture up/down in the OnKeyDown of the tile...child controls get it first!
            if (textBoxHost.Control.ContainsFocus ||
                toolStripCodepointBlocksList.Focused)
            {
                if (Control.ModifierKeys == Keys.Shift)
                {
                    KeyHandled = true;
                }
                HandleNavigationKeys(keyData);
            }
            return base.ProcessCmdKey(ref m, keyData);
        }
        
        private void ToolStripCodepointBlocksList_SelectedIndexChanged(object sender, EventArgs e)
        {
            AsyncFilterGlyphs();
        }

        /// <summary>
        /// Shows a searching message and empties the tiles while the codepoint data is fetched.
        /// </summary>
        private void QueryThrottleController_Callback()
        {
            if (font != null)
            {
                cpQueryPending = true;
                glyphTileView.SetMessageText(SuitcaseResources.SearchingForGlyphs);
                glyphTileView.SetCodepoints(font, new List<Codepoint>(), path);
                UICoreManager.Instance.GetCodepointData(font.ID);
            }
        }
        /// <summary>
        /// Nothing is sent unless the font can be previewed and a block item is selected; the block
        /// ID, font ID and current search text go to FilterGlyphs.
        /// </summary>
        private void FilterThrottleController_Callback()
        {
            if (font != null && font.CanPreview)
            {
                CodepointBlockComboBoxItem item = toolStripCodepointBlocksList.ComboBox.SelectedItem as CodepointBlockComboBoxItem;
                string searchText = SearchTextBox.Text;

                if (item != null)
                {
                    UICoreManager.Instance.FilterGlyphs(item.ID, font.ID, searchText);
                }
            }
        }

        /// <summary>
        /// When localize is set, the block name is replaced by an entire-font caption: the singular
        /// form for exactly one glyph, and the plural format with the count otherwise, including
        /// zero.
        /// </summary>
        private string GetLocalizedBlockName(string name, bool localize, int numGlyphs)
        {
            string localizedBlockName = name;
            if (localize)
            {
                if (numGlyphs == 1)
                {
                    localizedBlockName = SuitcaseResources.GlyphViewEntireFontSingular;
                }
                else
                {
                    localizedBlockName = string.Format(SuitcaseResources.GlyphViewEntireFontPlural, numGlyphs);
                }
            }
            return localizedBlockName;
        }

        private TextBox SearchTextBox
        {
            get { return textBoxHost.TextBox; }
        }

        private void AsyncGetCodepointData()
        {
            queryThrottleController.Execute();
        }

        private void AsyncFilterGlyphs()
        {
            filterThrottleController.Execute();
        }

        private void Toolstrip_Layout(object sender, LayoutEventArgs e)
        {
            // Splits the toolstrip width between the combo box and search box, capped at 250: a
            // width of 410 gives (400 / 2) - 10 = 190, and 600 gives 285, capped to 250.
            int width = Math.Min( (toolstrip.DisplayRectangle.Width - 10) / 2 - 10, 250);

            toolstrip.SuspendLayout();
            toolStripCodepointBlocksList.Size = new Size(width, toolStripCodepointBlocksList.Height);
            textBoxHost.Size = new Size(width, textBoxHost.Height);
            toolstrip.ResumeLayout();
        }

        /// <summary>
        /// Creates the glyph tile view in code and docks it in the left panel's first cell, above
        /// the toolstrip placed at row 1 by InitializeComponent.
        /// </summary>
        private void InitControls()
        {
            ComponentResourceManager res = new ComponentResourceManager(typeof(GlyphViewPane));

            glyphTileView = new GlyphTileView();

            SuspendLayout();

            // toolstrip renderer
            toolstrip.Renderer = new FlatToolStripRenderer();

            // glyph block combo box
            toolStripCodepointBlocksList.ComboBox.DisplayMember = "Text";
            // Binds the combo box to the Text and ID properties of CodepointBlockComboBoxItem.
            toolStripCodepointBlocksList.ComboBox.ValueMember = "ID";

            // glyph tile
            tableLayoutPanelLeft.Controls.Add(glyphTileView, 0, 0);

            res.ApplyResources(glyphTileView, "glyphTileView");
            glyphTileView.Name = "glyphTileView";
            glyphTileView.Dock = DockStyle.Fill;
            glyphTileView.KeyHandled = false;

            ResumeLayout();
        }
		/// <summary>
		/// Disposes the component container, then lets the base class release the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the layout: the left column holds the tile area and the toolstrip, and the right
		/// column holds the glyph preview above the table of info labels. Sizes and positions come
		/// from the pane's resources.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlyphViewPane));
			this.tableLayoutPanelBase = new Suitcase.DoubleBufferedTableLayoutPanel();
			this.tableLayoutPanelRight = new Suitcase.DoubleBufferedTableLayoutPanel();
			this.tableLayoutPanelGlyphInfo = new Suitcase.DoubleBufferedTableLayoutPanel();
			this.nameLabel = new System.Windows.Forms.Label();
			this.unicodeLabel = new System.Windows.Forms.Label();
			this.glyphIDLabel = new System.Windows.Forms.Label();
			this.keystrokesLabel = new System.Windows.Forms.Label();
			this.glyphInfoPreview = new Suitcase.FontPane.FontDetails.GlyphView.GlyphInfoPreview();
			this.tableLayoutPanelLeft = new Suitcase.DoubleBufferedTableLayoutPanel();
			this.toolstrip = new System.Windows.Forms.ToolStrip();
			this.textBoxHost = new System.Windows.Forms.SearchTextBoxToolStripItem();
			this.toolStripCodepointBlocksList = new System.Windows.Forms.ToolStripComboBox();
			this.tableLayoutPanelBase.SuspendLayout();
			this.tableLayoutPanelRight.SuspendLayout();
			this.tableLayoutPanelGlyphInfo.SuspendLayout();
			this.tableLayoutPanelLeft.SuspendLayout();
			this.toolstrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelBase
			// 
			this.tableLayoutPanelBase.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.tableLayoutPanelBase, "tableLayoutPanelBase");
			this.tableLayoutPanelBase.Controls.Add(this.tableLayoutPanelRight, 1, 0);
			this.tableLayoutPanelBase.Controls.Add(this.tableLayoutPanelLeft, 0, 0);
			this.tableLayoutPanelBase.Name = "tableLayoutPanelBase";
			// 
			// tableLayoutPanelRight
			// 
			resources.ApplyResources(this.tableLayoutPanelRight, "tableLayoutPanelRight");
			this.tableLayoutPanelRight.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanelRight.Controls.Add(this.tableLayoutPanelGlyphInfo, 0, 1);
			this.tableLayoutPanelRight.Controls.Add(this.glyphInfoPreview, 0, 0);
			this.tableLayoutPanelRight.Name = "tableLayoutPanelRight";
			// 
			// tableLayoutPanelGlyphInfo
			// 
			resources.ApplyResources(this.tableLayoutPanelGlyphInfo, "tableLayoutPanelGlyphInfo");
			this.tableLayoutPanelGlyphInfo.Controls.Add(this.nameLabel, 0, 1);
			this.tableLayoutPanelGlyphInfo.Controls.Add(this.unicodeLabel, 0, 2);
			this.tableLayoutPanelGlyphInfo.Controls.Add(this.glyphIDLabel, 0, 3);
			this.tableLayoutPanelGlyphInfo.Controls.Add(this.keystrokesLabel, 0, 4);
			this.tableLayoutPanelGlyphInfo.Name = "tableLayoutPanelGlyphInfo";
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// unicodeLabel
			// 
			resources.ApplyResources(this.unicodeLabel, "unicodeLabel");
			this.unicodeLabel.Name = "unicodeLabel";
			// 
			// glyphIDLabel
			// 
			resources.ApplyResources(this.glyphIDLabel, "glyphIDLabel");
			this.glyphIDLabel.Name = "glyphIDLabel";
			// 
			// keystrokesLabel
			// 
			resources.ApplyResources(this.keystrokesLabel, "keystrokesLabel");
			this.keystrokesLabel.Name = "keystrokesLabel";
			// 
			// glyphInfoPreview
			// 
			resources.ApplyResources(this.glyphInfoPreview, "glyphInfoPreview");
			this.glyphInfoPreview.Name = "glyphInfoPreview";
			// 
			// tableLayoutPanelLeft
			// 
			resources.ApplyResources(this.tableLayoutPanelLeft, "tableLayoutPanelLeft");
			this.tableLayoutPanelLeft.Controls.Add(this.toolstrip, 0, 1);
			this.tableLayoutPanelLeft.Name = "tableLayoutPanelLeft";
			// 
			// toolstrip
			// 
			this.toolstrip.BackColor = System.Drawing.Color.Transparent;
			this.toolstrip.CanOverflow = false;
			resources.ApplyResources(this.toolstrip, "toolstrip");
			this.toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textBoxHost,
            this.toolStripCodepointBlocksList});
			this.toolstrip.Name = "toolstrip";
			// 
			// textBoxHost
			// 
			this.textBoxHost.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.textBoxHost.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxHost.Name = "SearchTextBoxToolStripItem";
			resources.ApplyResources(this.textBoxHost, "textBoxHost");
			// 
			// toolStripCodepointBlocksList
			// 
			this.toolStripCodepointBlocksList.DropDownHeight = 300;
			this.toolStripCodepointBlocksList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripCodepointBlocksList.DropDownWidth = 180;
			resources.ApplyResources(this.toolStripCodepointBlocksList, "toolStripCodepointBlocksList");
			this.toolStripCodepointBlocksList.Name = "toolStripCodepointBlocksList";
			// 
			// GlyphViewPane
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelBase);
			this.Name = "GlyphViewPane";
			this.tableLayoutPanelBase.ResumeLayout(false);
			this.tableLayoutPanelBase.PerformLayout();
			this.tableLayoutPanelRight.ResumeLayout(false);
			this.tableLayoutPanelRight.PerformLayout();
			this.tableLayoutPanelGlyphInfo.ResumeLayout(false);
			this.tableLayoutPanelGlyphInfo.PerformLayout();
			this.tableLayoutPanelLeft.ResumeLayout(false);
			this.tableLayoutPanelLeft.PerformLayout();
			this.toolstrip.ResumeLayout(false);
			this.toolstrip.PerformLayout();
			this.ResumeLayout(false);

		}

        #region Class Elements

        /// <summary>
        /// Control fields set by InitializeComponent, except glyphTileView, which InitControls
        /// creates.
        /// </summary>
        private IContainer components;
        private GlyphTileView glyphTileView;
        private ToolStrip toolstrip;
        private Label nameLabel;
        private Label unicodeLabel;
        private Label glyphIDLabel;
        private GlyphInfoPreview glyphInfoPreview;
        private ToolStripComboBox toolStripCodepointBlocksList;
        private Label keystrokesLabel;
        private SearchTextBoxToolStripItem textBoxHost;
        private DoubleBufferedTableLayoutPanel tableLayoutPanelBase;
        private DoubleBufferedTableLayoutPanel tableLayoutPanelRight;
        private DoubleBufferedTableLayoutPanel tableLayoutPanelLeft;
        private DoubleBufferedTableLayoutPanel tableLayoutPanelGlyphInfo;
        #endregion
    }
    /// <summary>
    /// Combo box entry pairing a block's display caption with the block ID that FilterGlyphs sends.
    /// </summary>
    public class CodepointBlockComboBoxItem
    {
        public string Text { get; set; }
        public int ID { get; set; }
    }
}
