/*
 * Hosts a font's detail views in one control: a header row with a segmented tool strip and a close
 * button, and a second layout row that holds whichever of five panes is active. Each strip button
 * carries a DetailsPanelType tag. SetCurrentPanel swaps the pane in the second row and syncs the
 * checked button, while segmentButton_Click also raises a tab-selection event before switching.
 * RegisterEvents must run before any tab or close click, because it creates the outgoing events
 * and the listeners that turn external tab requests, preference changes and enablement states into
 * panel switches. SetFont and FontInfo push data into the panes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Suitcase;
using Suitcase.DataObjects;
using Suitcase.BaseControls;
using BaseControls = Suitcase.BaseControls;
using Suitcase.FontPane;
using Suitcase.FontPane.TileView;

namespace Suitcase.FontPane
{
    public partial class FontDetailsPanel : UserControl, IDetailsPanel
    {
        /// <summary>
        /// These two outgoing events stay null until RegisterEvents creates them, and tab clicks
        /// that change the panel, as well as the close button, call OnEvent on them.
        /// </summary>
        private FontInfoTabSelectionChangedEvent TabSelectionChangedEvent;
        private ShowInfoPanelEvent ShowFontInfoEvent;
        private AutoListener<UpdateFontInfoTabEventArgs> SetTabInfoListener;
        private AutoListener<EnablementStateEventArgs> EnablementStateListener;
        private AutoListener<PrefsChangedEventArgs> PrefsChangedListener;

        private FontInfoPane fontInfoPane = new FontInfoPane();
        private FontPreviewPane fontPreviewPane = new FontPreviewPane();
        private QuickMatchPane quickMatchPane = new QuickMatchPane();
        private GlyphViewPane glyphsPane = new GlyphViewPane();
        private FontInfoTrackedDocumentPane documentsPane = new FontInfoTrackedDocumentPane();
        /// <summary>
        /// Raised while the strip buttons' checked states are rewritten, so segmentButton_Click
        /// ignores any click that arrives during that loop.
        /// </summary>
        private bool ignoreClick = false;

        private FontInfoDO fontInfo;
        private FontDO font;

        /// <summary>
        /// Starts as Unknown so that the equality check does not skip the constructor's first
        /// SetCurrentPanel call.
        /// </summary>
        private DetailsPanelType currentPanel = DetailsPanelType.Unknown;

        public FontDetailsPanel()
        {
            InitializeComponent();

            this.buttonToolstrip.Renderer = new FlatToolStripRenderer();
            this.fontInfoPane.Dock = DockStyle.Fill;
            this.fontPreviewPane.Dock = DockStyle.Fill;
            this.quickMatchPane.Dock = DockStyle.Fill;
            this.glyphsPane.Dock = DockStyle.Fill;
            this.documentsPane.Dock = DockStyle.Fill;
            // These tags tie each strip button to its pane. SetCurrentPanel and
            // segmentButton_Click cast Tag back to DetailsPanelType, so every button in the strip
            // needs one.
            this.info.Tag = DetailsPanelType.Info;
            this.preview.Tag = DetailsPanelType.Preview;
            this.quickMatch.Tag = DetailsPanelType.QuickMatch;
            this.glyphs.Tag = DetailsPanelType.GlyphView;
            this.documentTracking.Tag = DetailsPanelType.FontInfoDocUsage;

            this.info.Checked = true;
            SetCurrentPanel(DetailsPanelType.Info, true);
        }

        public void RegisterEvents()
        {
            this.glyphsPane.RegisterEvents();
            this.fontPreviewPane.RegisterEvents();
            this.quickMatchPane.RegisterEvents();
            this.documentsPane.RegisterEvents();

            this.SetTabInfoListener = new AutoListener<UpdateFontInfoTabEventArgs>(OnUpdateSelectedTab);
            this.EnablementStateListener = new AutoListener<EnablementStateEventArgs>(OnEnablementStateChanged);
            this.PrefsChangedListener = new AutoListener<PrefsChangedEventArgs>(OnPrefsChanged);

            this.TabSelectionChangedEvent = new FontInfoTabSelectionChangedEvent();
            this.ShowFontInfoEvent = new ShowInfoPanelEvent();
        }

        public FontInfoDO FontInfo
        {
            get { return this.fontInfo; }
            set
            {
                this.fontInfo = value;
                // A null value is stored, but the info pane keeps showing whatever it last filled.
                if (this.fontInfo != null)
                {
                    FillFontInfo();
                }
            }
        }

        public void SetFont(FontDO font)
        {
            // Computed before this.font is replaced. It is true only when the same font ID comes
            // back with its activation moved off Missing: an old font with ID 7 that is Missing,
            // followed by a new font with ID 7 that is activated, causes the supported languages
            // to be refilled. A null font leaves the panes on their previous font.
            var missingFontNowAvailable = (this.font != null && font != null && this.font.ID == font.ID && this.font.Activation == ActivationMode.Missing && font.Activation != ActivationMode.Missing);
            this.font = font;
            if (this.font != null)
            {
                this.fontPreviewPane.SetFont(this.font);
                this.quickMatchPane.SetFont(this.font);
                this.glyphsPane.SetFont(this.font);
                this.documentsPane.SetFont(this.font);
            }

            if(missingFontNowAvailable)
                this.fontInfoPane.FillSupportedLanguages();
        }

        public void SetCurrentPanel(DetailsPanelType panel, bool suppressTabChangeEvent)
        {
            // Selecting the panel already shown does nothing, so the pane instance and the button
            // states stay as they are.
            if (currentPanel != panel)
            {
                // Index 0 holds the designer's header table. Index 1, when present, is the active
                // pane, so removing it leaves the header in place.
                if (this.tableLayoutPanel.Controls.Count > 1)
                {
                    this.tableLayoutPanel.Controls.RemoveAt(1);
                }

                // A value with no case here, such as Unknown, adds no pane. Row 1 then stays
                // empty, and the loop below leaves no button checked.
                switch (panel)
                {
                    case DetailsPanelType.Info:
                        SetInfoPanel();
                        break;
                    case DetailsPanelType.Preview:
                        SetPreviewPanel();
                        break;
                    case DetailsPanelType.QuickMatch:
                        SetQuickMatchPanel();
                        break;
                    case DetailsPanelType.GlyphView:
                        SetGlyphsViewPanel();
                        break;
                    case DetailsPanelType.FontInfoDocUsage:
                        SetTrackedDocumentsViewPanel();
                        break;
                }

                currentPanel = panel;

                ignoreClick = suppressTabChangeEvent;
                foreach (ToolStripItem item in this.buttonToolstrip.Items)
                {
                    ToolStripButton button = item as ToolStripButton;
                    if (button != null)
                    {
                        button.Checked = ((DetailsPanelType)button.Tag == panel);
                    }
                }
                ignoreClick = false;
            }
        }

        public DetailsPanelType CurrentPanel
        {
            get { return currentPanel; }
        }

        public bool IsKeyHandledByChildren
        {
            // True if any pane, shown or not, recorded handling a key since the last
            // ResetChildrenKeyHandled call.
            get { return fontInfoPane.KeyHandled || fontPreviewPane.KeyHandled || glyphsPane.KeyHandled || quickMatchPane.KeyHandled || documentsPane.KeyHandled; }
        }

        public void ResetChildrenKeyHandled()
        {
            fontInfoPane.KeyHandled = false;
            fontPreviewPane.KeyHandled = false;
            glyphsPane.KeyHandled = false;
            quickMatchPane.KeyHandled = false;
            documentsPane.KeyHandled = false;
        }

        public DetailsPanelType GetCurrentPanelTab()
        {
            return this.currentPanel;
        }

        private void UpdateDocTrackingTab(bool docTrackingEnabled)
        {
            // Switches away before hiding the button, so a hidden tab never stays current. False
            // is passed for the suppress flag here.
            if (!docTrackingEnabled && this.currentPanel == DetailsPanelType.FontInfoDocUsage)
            {
                SetCurrentPanel(DetailsPanelType.Info, false);
            }

            documentTracking.Visible = docTrackingEnabled;
        }

        private void OnPrefsChanged(object sender, PrefsChangedEventArgs e)
        {
            UpdateDocTrackingTab(e.Prefs.EnableDocTracking);
        }

        private void OnEnablementStateChanged(object sender, EnablementStateEventArgs e)
        {
            // Only the first "documentTrackingEnabled" entry is used. Convert.ToBoolean accepts
            // "True" or "false" in any letter case, returns false for null and throws
            // FormatException for any other text.
            foreach (KeyValuePair<string, string> state in e.enablementStates)
            {
                if (state.Key == "documentTrackingEnabled")
                {
                    bool isEnabled = Convert.ToBoolean(state.Value);
                    UpdateDocTrackingTab(isEnabled);
                    break;
                }
            }
        }

        private void OnUpdateSelectedTab(object sender, UpdateFontInfoTabEventArgs e)
        {
            DetailsPanelType panelType = DetailsPanelType.Unknown;
            bool suppressTabChangeEvent = true;

            // Unrecognised tab names fall back to Info. The documents tab is honoured only while
            // ConfigManager reports document tracking as enabled; otherwise Info is shown with the
            // suppress flag false.
            switch (e.Data.SelectedTab)
            {
                case "previewInfoTab":
                    panelType = DetailsPanelType.Preview;
                    break;
                case "quickMatchInfoTab":
                    panelType = DetailsPanelType.QuickMatch;
                    break;
                case "glyphInfoTab":
                    panelType = DetailsPanelType.GlyphView;
                    break;
                case "documentInfoTab":
                    if (ConfigManager.Instance.DocTrackingEnabled)
                    {
                        panelType = DetailsPanelType.FontInfoDocUsage;
                    }
                    else
                    {
                        panelType = DetailsPanelType.Info;
                        suppressTabChangeEvent = false;
                    }
                    break;
                default:
                    panelType = DetailsPanelType.Info;
                    break;
            }

            SetCurrentPanel(panelType, suppressTabChangeEvent);
        }

        private void FillFontInfo()
        {
            this.fontInfoPane.FillFontInfo(this.fontInfo);
        }

        private void SetInfoPanel()
        {
            this.tableLayoutPanel.Controls.Add(this.fontInfoPane, 0, 1);
        }

        private void SetPreviewPanel()
        {
            // Hands the current font to the preview pane again each time that pane is shown.
            this.fontPreviewPane.SetFont(this.font);
            this.tableLayoutPanel.Controls.Add(this.fontPreviewPane, 0, 1);
        }

        private void SetQuickMatchPanel()
        {
            this.tableLayoutPanel.Controls.Add(this.quickMatchPane, 0, 1);
        }

        private void SetGlyphsViewPanel()
        {
            this.tableLayoutPanel.Controls.Add(this.glyphsPane, 0, 1);
        }

        private void SetTrackedDocumentsViewPanel()
        {
            this.tableLayoutPanel.Controls.Add(this.documentsPane, 0, 1);
        }

        private void segmentButton_Click(object sender, EventArgs e)
        {
            if (!ignoreClick)
            {
                ToolStripButton button = sender as ToolStripButton;
                if (button != null)
                {
                    DetailsPanelType panel = (DetailsPanelType)button.Tag;

                    ignoreClick = true;
                    foreach (ToolStripItem item in this.buttonToolstrip.Items)
                    {
                        ToolStripButton tb = item as ToolStripButton;

                        if (tb != null)
                        {
                            // Leaves only the clicked button checked, even when its pane is
                            // already showing.
                            tb.Checked = (button.Tag == tb.Tag);
                        }
                    }
                    ignoreClick = false;

                    // The event is raised before the switch and carries the panel as its integer
                    // enum value. Clicking the tab already shown raises nothing.
                    if (currentPanel != panel)
                    {
                        FontInfoTabSelectionChangedEventArgs args = new FontInfoTabSelectionChangedEventArgs((int)panel);
                        TabSelectionChangedEvent.OnEvent(this, args);

                        SetCurrentPanel(panel, true);
                    }
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Close does not hide this control itself; it raises ShowInfoPanelEvent with false and
            // leaves the hiding to its listeners.
            ShowInfoPanelEventArgs args = new ShowInfoPanelEventArgs(false);
            ShowFontInfoEvent.OnEvent(this, args);
        }
    }
}
