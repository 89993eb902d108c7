/*
 * Shows a tracked document's details in two panes, general info and font usage, beneath a header
 * row that holds a two-button segmented strip and a close button. The strip buttons carry
 * DetailsPanelType tags set in the designer. SetCurrentPanel swaps the pane in the second layout
 * row and syncs the checked button, and segmentButton_Click raises a tab-selection event before
 * switching. The outgoing events are created as field initialisers, so clicks work before
 * RegisterEvents, which only adds the listener for external tab requests. SetData fills both panes
 * from one document.
 */
using System;
using System.Windows.Forms;
using Suitcase;
using Suitcase.DataObjects;
using Suitcase.BaseControls;
using BaseControls = Suitcase.BaseControls;
using Suitcase.FontPane;
using Suitcase.FontPane.TileView;

namespace Suitcase.FontPane
{
    public partial class TrackedDocumentDetailsPanel : UserControl, IDetailsPanel
    {
        /// <summary>
        /// Raised while checked states are rewritten, so segmentButton_Click ignores any click that
        /// arrives during that loop.
        /// </summary>
        private bool ignoreSegmentClick = false;

        //Events
        private AutoListener<UpdateDocInfoTabEventArgs> SetTabInfoListener;

        private TrackedDocumentInfoPanel infoPanel = new TrackedDocumentInfoPanel();
        private TrackedDocumentFontUsagePanel fontUsagePanel = new TrackedDocumentFontUsagePanel();

        /// <summary>
        /// Starts as Unknown so that the constructor's call to SetCurrentPanel(DocInfo) is not
        /// skipped.
        /// </summary>
        private DetailsPanelType currentPanel = DetailsPanelType.Unknown;

        private ShowInfoPanelEvent ShowInfoEvent = new ShowInfoPanelEvent();

        private FontInfoTabSelectionChangedEvent TabSelectionChangedEvent = new FontInfoTabSelectionChangedEvent();

        public TrackedDocumentDetailsPanel()
        {
            InitializeComponent();

            this.buttonToolstrip.Renderer = new FlatToolStripRenderer();

            //Panel Titles
            this.documentInfoTab.Text = SuitcaseResources.DocumentInfo;
            this.fontUsageTab.Text = SuitcaseResources.FontUsage;

            SetCurrentPanel(DetailsPanelType.DocInfo);
        }

        public void RegisterEvents()
        {
            this.SetTabInfoListener = new AutoListener<UpdateDocInfoTabEventArgs>(OnUpdateSelectedTab);
        }

        /// <summary>
        /// doc is dereferenced for its ID, so it must be non-null. The font usage pane gets only
        /// the ID and the preview text, while the info pane gets the whole object.
        /// </summary>
        public void SetData(TrackedDocumentDO doc, string previewText)
        {
            this.fontUsagePanel.Init(doc.ID, previewText);
            this.infoPanel.SetData(doc);
        }

        private void OnUpdateSelectedTab(object sender, UpdateDocInfoTabEventArgs e)
        {
            DetailsPanelType selectedTab = DetailsPanelType.Unknown;

            // Any name outside these two cases leaves Unknown. SetCurrentPanel then removes the
            // current pane without adding another and unchecks both buttons.
            switch (e.Data.SelectedTab)
            {
                case "documentFontsInfoTab":
                    selectedTab = DetailsPanelType.DocFontUsage;
                    break;
                case "documentGeneralInfoTab":
                    selectedTab = DetailsPanelType.DocInfo;
                    break;
            }

            SetCurrentPanel(selectedTab);
        }

        private void SetCurrentPanel(DetailsPanelType panel)
        {
            // Dock is set on every call, before the equality check, so both panes fill the row
            // whichever one is added.
            this.fontUsagePanel.Dock = DockStyle.Fill;
            this.infoPanel.Dock = DockStyle.Fill;

            if (currentPanel != panel)
            {
                // Index 0 is the designer's header table, so only the previously shown pane at
                // index 1 is removed.
                if (this.tableLayoutPanel.Controls.Count > 1)
                {
                    this.tableLayoutPanel.Controls.RemoveAt(1);
                }

                switch (panel)
                {
                    case DetailsPanelType.DocInfo:
                        this.tableLayoutPanel.Controls.Add(this.infoPanel, 0, 1);
                        break;
                    case DetailsPanelType.DocFontUsage:
                        this.tableLayoutPanel.Controls.Add(this.fontUsagePanel, 0, 1);
                        break;
                }

                currentPanel = panel;

                this.ignoreSegmentClick = true;
                foreach (ToolStripItem item in this.buttonToolstrip.Items)
                {
                    ToolStripButton button = item as ToolStripButton;

                    if (button != null)
                    {
                        button.Checked = ((DetailsPanelType)button.Tag == panel);
                    }
                }
                this.ignoreSegmentClick = false;
            }
        }

        private void segmentButton_Click(object sender, EventArgs e)
        {
            if (!this.ignoreSegmentClick)
            {
                ToolStripButton button = sender as ToolStripButton;
                if (button != null)
                {
                    DetailsPanelType panel = (DetailsPanelType)button.Tag;

                    this.ignoreSegmentClick = true;
                    foreach (ToolStripItem item in this.buttonToolstrip.Items)
                    {
                        ToolStripButton tb = item as ToolStripButton;

                        if (tb != null)
                        {
                            tb.Checked = (button.Tag == tb.Tag);
                        }
                    }
                    this.ignoreSegmentClick = false;

                    // Reuses FontInfoTabSelectionChangedEvent, carrying DocInfo or DocFontUsage as
                    // an integer. Clicking the tab already shown raises nothing.
                    if (currentPanel != panel)
                    {
                        FontInfoTabSelectionChangedEventArgs args = new FontInfoTabSelectionChangedEventArgs((int)panel);
                        TabSelectionChangedEvent.OnEvent(this, args);

                        SetCurrentPanel(panel);
                    }
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Raises ShowInfoPanelEvent with false and leaves the hiding of this panel to its
            // listeners.
            ShowInfoPanelEventArgs args = new ShowInfoPanelEventArgs(false);
            ShowInfoEvent.OnEvent(this, args);
        }

        public DetailsPanelType GetCurrentPanelTab()
        {
            return this.currentPanel;
        }
    }
}
