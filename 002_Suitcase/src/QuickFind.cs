/*
 * Provides a search box with a dropdown for choosing which field to search, and hands each query
 * to UICoreManager. Typing, clearing, picking a field and opening the dropdown all end in DoFind,
 * which saves FindWhere to ConfigManager and runs either a document search or a font search,
 * depending on PreviewConfig. Two fields remember the chosen menu item separately for the
 * Documents and the Fonts configurations, and Initialize starts both on the All item. Preview mode
 * events switch which field items are visible, and they run a new search only when the mode
 * differs from the last one seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Suitcase.BaseControls;

namespace Suitcase
{
    /// <summary>
    /// The quickfind control
    /// </summary>
    public class QuickFind : UserControl
    {
        /// <summary>
        /// Field item chosen while PreviewConfig is not Documents. FindWhere and
        /// SetMenuItemCheckState read it, so it must never be null once Initialize has run.
        /// </summary>
        private ToolStripMenuItem Fonts_CheckedQuickFindMenuItem;
        /// <summary>
        /// Field item chosen while PreviewConfig is Documents; it follows the same rules as the
        /// Fonts counterpart.
        /// </summary>
        private ToolStripMenuItem Docs_CheckedQuickFindMenuItem;
        private FocusablePanel focusablePanelQuickFind;
        private IContainer components;
        /// <summary>
        /// Created in the constructor after Initialize, with OnPreviewModeUpdated as its callback.
        /// </summary>
        private AutoListener<UpdatePreviewModeEventArgs> PreviewModeUpdatedListener;
        TableLayoutPanel tableLayoutPanel1;
        ToolStrip toolStrip;
        ToolStripSplitButton toolStripSplitButtonSearchWhere;
        ToolStripMenuItem allToolStripMenuItem;
        ToolStripSeparator toolStripSeparator1;
        ToolStripMenuItem nameToolStripMenuItem;
        ToolStripMenuItem postScriptNameToolStripMenuItem;
        ToolStripMenuItem familyToolStripMenuItem;
        ToolStripMenuItem foundryToolStripMenuItem;
        ToolStripMenuItem classificationToolStripMenuItem;
        ToolStripMenuItem tagToolStripMenuItem;
        TextBox textBoxFindWhat;
        Button clearButton;
        /// <summary>
        /// Last preview mode acted on. Because it starts at ABC123, an event carrying ABC123
        /// updates the menus but does not search.
        /// </summary>
        PreviewMode previewMode = PreviewMode.ABC123;
        ToolStripMenuItem fontNameToolStripMenuItem;
        ToolStripMenuItem documentPathToolStripMenuItem;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuickFind()
        {
            // Builds the child controls and sets both checked items; members that touch the menu
            // rely on this having run first.
            Initialize();

            // Update QuickFind if mode changes
            PreviewModeUpdatedListener = new AutoListener<UpdatePreviewModeEventArgs>(OnPreviewModeUpdated);
        }

        /// <summary>
        /// Gets what to find in quickfind
        /// </summary>
        public string FindWhat
        {
            get { return textBoxFindWhat.Text; }
        }

        /// <summary>
        /// Gets what to find where in quickfind
        /// </summary>
        public string FindWhere
        {
            get
            {
                // This empty string is returned when PreviewConfig is neither Documents nor Fonts.
                string findWhere = string.Empty;
                PreviewConfigEnum previewConfig = ConfigManager.Instance.PreviewConfig;

                if (previewConfig == PreviewConfigEnum.Documents)
                {
                    if (Docs_CheckedQuickFindMenuItem == allToolStripMenuItem)
                    {
                        findWhere = "All";
                    }
                    else
                    {
                        // The item's Tag names the field; for example, the family item yields
                        // "Family" and the tag item yields "Keyword".
                        findWhere = (string)(Docs_CheckedQuickFindMenuItem.Tag);
                    }
                }
                else if (previewConfig == PreviewConfigEnum.Fonts)
                {
                    if (Fonts_CheckedQuickFindMenuItem == allToolStripMenuItem)
                    {
                        findWhere = "All";
                    }
                    else
                    {
                        findWhere = (string)(Fonts_CheckedQuickFindMenuItem.Tag);
                    }
                }

                return findWhere;
            }
        }

        /// <summary>
        /// Initialize a QuickFind after construction
        /// </summary>
        public void Initialize()
        {
            InitializeComponent();

            // Hide clear button in the beginning because textbox is empty.
            clearButton.Visible = false;

            toolStrip.Renderer = new FlatToolStripRenderer();

            // Initially All is checked.
            // This has to be initialized first.
            Fonts_CheckedQuickFindMenuItem = allToolStripMenuItem;
            // SetMenuItemCheckState dereferences these fields, so they have to be assigned before
            // the call below.
            Docs_CheckedQuickFindMenuItem = allToolStripMenuItem;

            // For display
            SetMenuItemCheckState();
        }

        /// <summary>
        /// Clears the FindWhat textbox
        /// </summary>
        public void Clear()
        {
            // Assigning Text raises TextChanged when the text actually changes, which hides the
            // clear button and reruns the search.
            textBoxFindWhat.Text = string.Empty;
        }

        /// <summary>
        /// Sets the quickfind search dropdownmenu to document mode
        /// </summary>
        private void SetDocumentPreviewMode()
        {
            // Change visibility of search menu items
            fontNameToolStripMenuItem.Visible = true;
            documentPathToolStripMenuItem.Visible = true;

            // The All item and the tag item are never hidden, so they stay available in both
            // modes.
            nameToolStripMenuItem.Visible = false;
            postScriptNameToolStripMenuItem.Visible = false;
            familyToolStripMenuItem.Visible = false;
            foundryToolStripMenuItem.Visible = false;
            classificationToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Sets the quickfind search dropdownmenu to font mode
        /// </summary>
        private void SetFontPreviewMode()
        {
            // Change visibility of search menu items
            fontNameToolStripMenuItem.Visible = false;
            documentPathToolStripMenuItem.Visible = false;

            nameToolStripMenuItem.Visible = true;
            postScriptNameToolStripMenuItem.Visible = true;
            familyToolStripMenuItem.Visible = true;
            foundryToolStripMenuItem.Visible = true;
            classificationToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Recieve preview mode changed event and update.
        /// </summary>
        private void OnPreviewModeUpdated(object sender, UpdatePreviewModeEventArgs e)
        {
            // The mode is saved to config and the item visibility is refreshed on every event,
            // even when the mode has not changed.
            PreviewMode mode = e.Data.GetPreviewMode();
            ConfigManager.Instance.PreviewMode = mode;

            // Every mode other than the two document views is treated as font mode.
            if (mode == PreviewMode.DocumentTile ||
                mode == PreviewMode.DocumentList)
            {
                SetDocumentPreviewMode();
            }
            else
            {
                SetFontPreviewMode();
            }

            // Example: previewMode is ABC123 and a DocumentList event arrives, so the menus switch
            // and DoFind runs; a second DocumentList event only refreshes visibility.
            if (mode != previewMode)
            {
                previewMode = mode;
                DoFind();
            }
        }

        /// <summary>
        /// Executes the delete key
        /// </summary>
        private void DeleteKey()
        {
            // With a selection, the selected text is removed; otherwise the character to the right
            // of the caret is removed, and nothing happens when the caret is at the end.
            if (textBoxFindWhat.SelectionLength > 0)
            {
                textBoxFindWhat.SelectedText = String.Empty;
            }
            else
            {
                // Example: for "abc" with the caret at 1, the result is "ac" with the caret put
                // back at 1, because assigning Text moves the caret. Each edit raises TextChanged
                // and so runs a search.
                int selectionStart = textBoxFindWhat.SelectionStart;
                if (selectionStart < textBoxFindWhat.Text.Length)
                {
                    textBoxFindWhat.Text = textBoxFindWhat.Text.Remove(selectionStart, 1);
                    textBoxFindWhat.SelectionStart = selectionStart;
                }
            }
        }

        /// <summary>
        /// Do a quickfind
        /// </summary>
        private void DoFind()
        {
            // Save current Find Where selection to config
            ConfigManager.Instance.QuickFindColumn = FindWhere;

            // Both branches pass the same text and field; only the target search differs.
            if (ConfigManager.Instance.PreviewConfig == PreviewConfigEnum.Documents)
            {
                UICoreManager.Instance.QuickFindDocuments(FindWhat, FindWhere);
            }
            else
            {
                UICoreManager.Instance.QuickFindFonts(FindWhat, FindWhere);
            }
        }

        /// <summary>
        /// Unchecks the quick find menu items
        /// </summary>
        private void UncheckQuickFindMenuItems()
        {
            // Every item is cleared, hidden ones included, so exactly one check mark shows once
            // SetMenuItemCheckState marks the stored item.
            allToolStripMenuItem.Checked = false;
            nameToolStripMenuItem.Checked = false;
            postScriptNameToolStripMenuItem.Checked = false;
            familyToolStripMenuItem.Checked = false;
            foundryToolStripMenuItem.Checked = false;
            classificationToolStripMenuItem.Checked = false;
            tagToolStripMenuItem.Checked = false;
            documentPathToolStripMenuItem.Checked = false;
            fontNameToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Check or uncheck quickfind menu items
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Get the currently selected mode
            PreviewConfigEnum previewConfig = ConfigManager.Instance.PreviewConfig;

            // Every field item shares this handler. Only the choice for the current config is
            // stored here; the check mark is updated when the dropdown next opens.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            if (previewConfig == PreviewConfigEnum.Documents)
            {
                Docs_CheckedQuickFindMenuItem = menuItem;
            }
            else
            {
                Fonts_CheckedQuickFindMenuItem = menuItem;
            }

            DoFind();
        }

        private void textBoxFindWhat_TextChanged(object sender, EventArgs e)
        {
            // The clear button is visible only while there is text, and every change runs a
            // search.
            clearButton.Visible = textBoxFindWhat.Text.Length > 0;
            DoFind();
        }

        private void QuickFind_EnabledChanged(object sender, EventArgs e)
        {
            // The text box is hidden while the control is disabled and shown again when it is
            // enabled.
            if (this.Enabled)
            {
                textBoxFindWhat.Visible = true;
            }
            else
            {
                textBoxFindWhat.Visible = false;
            }
        }

        private void SetMenuItemCheckState()
        {
            PreviewConfigEnum previewConfig = ConfigManager.Instance.PreviewConfig;

            // Uncheck all quick find menu items first.
            UncheckQuickFindMenuItems();
            // Any config other than Documents shows the Fonts choice, so each config keeps its own
            // selection.
            if (previewConfig == PreviewConfigEnum.Documents)
            {
                Docs_CheckedQuickFindMenuItem.Checked = true;
            }
            else //i.e. mode == PreviewConfigEnum.Fonts
            {
                Fonts_CheckedQuickFindMenuItem.Checked = true;
            }
        }

        private void toolStripSplitButtonSearchWhere_DropDownOpening(object sender, EventArgs e)
        {
            // Marks the stored choice for the current config before the menu shows, then searches
            // again so that choice takes effect after a config switch.
            SetMenuItemCheckState();
            DoFind();
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            // Through TextChanged this also hides the button and reruns the search.
            textBoxFindWhat.Text = string.Empty;
        }

        private void toolStripSplitButtonSearchWhere_Click(object sender, EventArgs e)
        {
            // Pop dropdown menu if it is not shown already.
            if (!toolStripSplitButtonSearchWhere.DropDown.Visible)
            {
                // Clicking the button part opens the same menu as the arrow, which goes through
                // the DropDownOpening handler as well.
                toolStripSplitButtonSearchWhere.ShowDropDown();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each field item's Tag holds the field name that FindWhere returns, and every item except
        /// the separator is wired to ToolStripMenuItem_Click. Texts and layout come from the
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickFind));
            this.focusablePanelQuickFind = new Suitcase.BaseControls.FocusablePanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonSearchWhere = new System.Windows.Forms.ToolStripSplitButton();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.nameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.postScriptNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.familyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.foundryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.classificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxFindWhat = new System.Windows.Forms.TextBox();
            this.clearButton = new System.Windows.Forms.Button();
            this.focusablePanelQuickFind.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // focusablePanelQuickFind
            // 
            this.focusablePanelQuickFind.BackColor = System.Drawing.SystemColors.Window;
            this.focusablePanelQuickFind.BorderColor = this.toolStrip.BackColor;
            this.focusablePanelQuickFind.BorderWidth = 2;
            this.focusablePanelQuickFind.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.focusablePanelQuickFind, "focusablePanelQuickFind");
            this.focusablePanelQuickFind.FocusBorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.focusablePanelQuickFind.Name = "focusablePanelQuickFind";
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonSearchWhere});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripSplitButtonSearchWhere
            // 
            this.toolStripSplitButtonSearchWhere.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonSearchWhere.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.toolStripSeparator1,
            this.nameToolStripMenuItem,
            this.postScriptNameToolStripMenuItem,
            this.familyToolStripMenuItem,
            this.foundryToolStripMenuItem,
            this.classificationToolStripMenuItem,
            this.documentPathToolStripMenuItem,
            this.fontNameToolStripMenuItem,
            this.tagToolStripMenuItem});
            this.toolStripSplitButtonSearchWhere.Image = global::Suitcase.SuitcaseResources.SearchIcon;
            resources.ApplyResources(this.toolStripSplitButtonSearchWhere, "toolStripSplitButtonSearchWhere");
            this.toolStripSplitButtonSearchWhere.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripSplitButtonSearchWhere.Name = "toolStripSplitButtonSearchWhere";
            this.toolStripSplitButtonSearchWhere.DropDownOpening += new System.EventHandler(this.toolStripSplitButtonSearchWhere_DropDownOpening);
            this.toolStripSplitButtonSearchWhere.Click += new System.EventHandler(this.toolStripSplitButtonSearchWhere_Click);
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Checked = true;
            this.allToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Tag = "All";
            resources.ApplyResources(this.allToolStripMenuItem, "allToolStripMenuItem");
            this.allToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // nameToolStripMenuItem
            // 
            this.nameToolStripMenuItem.Name = "nameToolStripMenuItem";
            resources.ApplyResources(this.nameToolStripMenuItem, "nameToolStripMenuItem");
            this.nameToolStripMenuItem.Tag = "DisplayName";
            this.nameToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // postScriptNameToolStripMenuItem
            // 
            this.postScriptNameToolStripMenuItem.Name = "postScriptNameToolStripMenuItem";
            resources.ApplyResources(this.postScriptNameToolStripMenuItem, "postScriptNameToolStripMenuItem");
            this.postScriptNameToolStripMenuItem.Tag = "PostScriptName";
            this.postScriptNameToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // familyToolStripMenuItem
            // 
            this.familyToolStripMenuItem.Name = "familyToolStripMenuItem";
            this.familyToolStripMenuItem.Tag = "Family";
            resources.ApplyResources(this.familyToolStripMenuItem, "familyToolStripMenuItem");
            this.familyToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // foundryToolStripMenuItem
            // 
            this.foundryToolStripMenuItem.Name = "foundryToolStripMenuItem";
            this.foundryToolStripMenuItem.Tag = "Foundry";
            resources.ApplyResources(this.foundryToolStripMenuItem, "foundryToolStripMenuItem");
            this.foundryToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // classificationToolStripMenuItem
            // 
            this.classificationToolStripMenuItem.Name = "classificationToolStripMenuItem";
            this.classificationToolStripMenuItem.Tag = "Classification";
            resources.ApplyResources(this.classificationToolStripMenuItem, "classificationToolStripMenuItem");
            this.classificationToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tagToolStripMenuItem
            // 
            this.tagToolStripMenuItem.Name = "tagToolStripMenuItem";
            this.tagToolStripMenuItem.Tag = "Keyword";
            resources.ApplyResources(this.tagToolStripMenuItem, "tagToolStripMenuItem");
            this.tagToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // fontNameToolStripMenuItem
            // 
            this.fontNameToolStripMenuItem.Name = "fontNameToolStripMenuItem";
            this.fontNameToolStripMenuItem.Tag = "FontName";
            resources.ApplyResources(this.fontNameToolStripMenuItem, "fontNameToolStripMenuItem");
            this.fontNameToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // documentPathToolStripMenuItem
            // 
            this.documentPathToolStripMenuItem.Name = "documentPathToolStripMenuItem";
            this.documentPathToolStripMenuItem.Tag = "Path";
            resources.ApplyResources(this.documentPathToolStripMenuItem, "documentPathToolStripMenuItem");
            this.documentPathToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.toolStrip, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxFindWhat, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.clearButton, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // textBoxFindWhat
            // 
            this.textBoxFindWhat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxFindWhat, "textBoxFindWhat");
            this.textBoxFindWhat.Name = "textBoxFindWhat";
            this.textBoxFindWhat.TextChanged += new System.EventHandler(this.textBoxFindWhat_TextChanged);
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, "clearButton");
            this.clearButton.BackColor = System.Drawing.Color.White;
            this.clearButton.BackgroundImage = global::Suitcase.SuitcaseResources.CloseIcon;
            this.clearButton.FlatAppearance.BorderSize = 0;
            this.clearButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.clearButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.clearButton.Name = "clearButton";
            this.clearButton.UseVisualStyleBackColor = false;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // QuickFind
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.focusablePanelQuickFind);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Name = "QuickFind";
            this.focusablePanelQuickFind.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
