using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Suitcase.FontPane.SplitView;
using Suitcase.FontPane.TileView;
using Suitcase.MainView;
using Suitcase.MainView.Find;

namespace Suitcase
{
    partial class MainFrame
    {
        private ComponentResourceManager resources;

        /// <summary>
        /// Menus, toolbar and panes. Items with an item class bring their own text and action;
        /// the others are tagged with their EnablementManager.Action where one exists.
        /// </summary>
        private void InitializeComponent()
        {
            resources = new ComponentResourceManager(typeof(MainFrame));
            this.SuspendLayout();

            // main menu
            this.menuStrip = new MenuStrip();
            this.fileMenu = Menu("fileMenu",
                Item("addFontsMenuItem", EnablementManager.Action.AddFonts, addFontsMenuItem_Click),
                new AddDocumentsMenuItem(),
                new ToolStripSeparator(),
                Item("newLibraryMenuItem", null, newLibraryMenuItem_Click),
                this.createSetMenuItem = new CreateSetMenuItem(),
                new CreateAppSetMenuItem(),
                new NewSetFromSelectionMenuItem(),
                this.createSmartSearchMenuItem = new CreateSmartSearchMenuItem(),
                this.typeSyncFlyoutMenuItem = new TypeSyncFlyoutMenuItem(),
                new ToolStripSeparator(),
                new CollectForOutputMenuItem(),
                new OpenDocumentMenuItem(),
                new RevealInExplorerMenuItem(),
                new ToolStripSeparator(),
                Item("quitMenuItem", null, quitMenuItem_Click));
            this.editMenu = Menu("editMenu",
                new CopyMenuItem(),
                new PasteMenuItem(),
                new DeleteMenuItem(),
                Item("selectAllMenuItem", null, selectAllMenuItem_Click),
                new ToolStripSeparator(),
                Item("findMenuItem", EnablementManager.Action.FindFonts, findMenuItem_Click),
                new ShowSmartSearchMenuItem(),
                this.editAttributesMenuItem = new EditAttributesMenuItem(),
                new ToolStripSeparator(),
                Item("preferencesMenuItem", null, preferencesMenuItem_Click));
            this.fontMenu = Menu("fontMenu",
                new ActivateFontsMenuItem(),
                Item("activatePermanentlyMenuItem", EnablementManager.Action.ActivateFonts, activatePermanentlyMenuItem_Click),
                this.deactivateFontsMenuItem = new DeactivateFontsMenuItem(),
                new FavoriteMenuItem(),
                new ToolStripSeparator(),
                this.showFontInfoMenuItem = new ShowFontInfoMenuItem(),
                Item("quickMatchMenuItem", EnablementManager.Action.ShowQuickMatch, quickMatchMenuItem_Click),
                Item("glyphsMenuItem", EnablementManager.Action.ShowGlyphs, glyphsMenuItem_Click),
                new ToolStripSeparator(),
                new LocateMissingFontMenuItem(),
                Item("removeAllTemporaryFontsMenuItem", null, removeAllTemporaryFontsMenuItem_Click));
            this.viewMenu = Menu("viewMenu",
                Item("tileViewMenuItem", EnablementManager.Action.ShowTileView, previewModeItem_Click),
                Item("abc123ViewMenuItem", EnablementManager.Action.ShowABC123View, previewModeItem_Click),
                Item("quickTypeViewMenuItem", EnablementManager.Action.ShowQuickTypeView, previewModeItem_Click),
                Item("waterfallViewMenuItem", EnablementManager.Action.ShowWaterfallView, previewModeItem_Click),
                Item("documentTileMenuItem", EnablementManager.Action.ShowDocumentTile, previewModeItem_Click),
                Item("documentListMenuItem", EnablementManager.Action.ShowDocumentList, previewModeItem_Click),
                new ToolStripSeparator(),
                Item("fontListMenuItem", EnablementManager.Action.SwitchFontList, fontListMenuItem_Click),
                this.familyViewMenuItem = Item("familyViewMenuItem", null, familyViewMenuItem_Click),
                this.incompatibleFontsMenuItem = Item("incompatibleFontsMenuItem", null, incompatibleFontsMenuItem_Click),
                this.sortMenu = Menu("sortMenu", SortItems()));
            this.toolsMenu = Menu("toolsMenu",
                Item("archiveVaultMenuItem", null, archiveVaultMenuItem_Click),
                Item("restoreVaultMenuItem", null, restoreVaultMenuItem_Click));
            this.helpMenu = Menu("helpMenu",
                Item("checkForUpdatesMenuItem", null, checkForUpdatesMenuItem_Click));
            this.menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, editMenu, fontMenu, viewMenu, toolsMenu, helpMenu });
            this.menuStrip.Name = "menuStrip";

            // toolbar
            this.previewSizeTrackBar = new ToolStripTrackBarItem();
            this.previewSizeTrackBar.Name = "previewSizeTrackBar";
            resources.ApplyResources(this.previewSizeTrackBar.TrackBar, "previewSizeTrackBar");
            this.previewTextBox = new PreviewTextBox();
            this.previewTextBox.Name = "previewTextBox";
            resources.ApplyResources(this.previewTextBox, "previewTextBox");
            this.previewModeButtons = new ToolStripButton[]
            {
                Button("tileViewButton", SuitcaseResources.PreviewModeTile, EnablementManager.Action.ShowTileView, previewModeItem_Click),
                Button("abc123ViewButton", SuitcaseResources.PreviewModeABC123, EnablementManager.Action.ShowABC123View, previewModeItem_Click),
                Button("quickTypeViewButton", SuitcaseResources.PreviewModeQuicktype, EnablementManager.Action.ShowQuickTypeView, previewModeItem_Click),
                Button("waterfallViewButton", SuitcaseResources.PreviewModeWaterfall, EnablementManager.Action.ShowWaterfallView, previewModeItem_Click),
                Button("documentTileButton", SuitcaseResources.DocPreviewTypeIcon_Thumbnail, EnablementManager.Action.ShowDocumentTile, previewModeItem_Click),
                Button("documentListButton", SuitcaseResources.DocPreviewTypeIcon_DocumentList, EnablementManager.Action.ShowDocumentList, previewModeItem_Click)
            };
            this.mainToolBar = new ToolStrip();
            this.mainToolBar.Name = "mainToolBar";
            this.mainToolBar.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.mainToolBar.Items.AddRange(new ToolStripItem[] {
                Button("newLibraryButton", SuitcaseResources.Toolbar_NewLibrary, null, newLibraryMenuItem_Click),
                Button("newSetButton", SuitcaseResources.Toolbar_NewSet, EnablementManager.Action.CreateSet, (s, e) => createSetMenuItem.OnClick(BaseControls.BaseToolStripMenuItem.InvokedBy.Mouse)),
                Button("newSmartSearchButton", SuitcaseResources.Toolbar_NewSmartSearch, EnablementManager.Action.CreateSmartSearch, (s, e) => createSmartSearchMenuItem.OnClick(BaseControls.BaseToolStripMenuItem.InvokedBy.Mouse)),
                new ToolStripSeparator(),
                Button("activateTemporarilyButton", SuitcaseResources.Toolbar_Temporary, EnablementManager.Action.ActivateFonts, activateTemporarilyButton_Click),
                Button("activatePermanentlyButton", SuitcaseResources.Toolbar_Permanent, EnablementManager.Action.ActivateFonts, activatePermanentlyMenuItem_Click),
                Button("deactivateButton", SuitcaseResources.Toolbar_Deactivate, EnablementManager.Action.DeactivateFonts, (s, e) => deactivateFontsMenuItem.OnClick(BaseControls.BaseToolStripMenuItem.InvokedBy.Mouse)),
                new ToolStripSeparator(),
                Button("editAttributesButton", SuitcaseResources.Toolbar_EditAttributes, EnablementManager.Action.EditAttributes, editAttributesButton_Click),
                Button("quickMatchButton", SuitcaseResources.Toolbar_QuickMatch, EnablementManager.Action.ShowQuickMatch, quickMatchMenuItem_Click),
                Button("glyphsButton", SuitcaseResources.Toolbar_Glyphs, EnablementManager.Action.ShowGlyphs, glyphsMenuItem_Click),
                Button("infoButton", SuitcaseResources.Info, EnablementManager.Action.ShowInfoPane, infoMenuItem_Click),
                this.fontListButton = Button("fontListButton", SuitcaseResources.Toolbar_ShowFontList, EnablementManager.Action.SwitchFontList, fontListMenuItem_Click),
                new ToolStripSeparator() });
            this.mainToolBar.Items.AddRange(this.previewModeButtons);
            this.mainToolBar.Items.AddRange(new ToolStripItem[] {
                new ToolStripSeparator(),
                Host(new ToolStripControlHost(this.previewTextBox)),
                this.previewSizeTrackBar,
                Host(new ToolStripQuickFind()) });

            // status area, shown while the core reports progress
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.statusProgressBar = new ToolStripProgressBar();
            this.statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, statusProgressBar });
            this.statusStrip.Visible = false;

            // panes
            this.libraryTreeView = new LibraryTreeView();
            this.libraryTreeView.Dock = DockStyle.Fill;
            this.tileView = new TileView();
            this.tileView.Dock = DockStyle.Fill;
            this.fontListView = new FontListView();
            this.fontListView.Dock = DockStyle.Fill;
            this.fontListSplitter = new ListViewHorizontalSplitter();
            this.fontListSplitter.Dock = DockStyle.Fill;
            this.fontListSplitter.Panel1Collapsed = true;
            this.fontListSplitter.Panel1.Controls.Add(this.fontListView);
            this.fontListSplitter.Panel2.Controls.Add(this.tileView);
            this.findPanel = new FindPanel();
            this.findPanel.Dock = DockStyle.Top;
            this.findPanel.Visible = false;
            this.reachOutRibbon = new ReachOutMessageRibbon();
            this.reachOutRibbon.Dock = DockStyle.Top;
            this.reachOutRibbon.Visible = false;
            this.mainSplitContainer = new SplitContainer();
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Dock = DockStyle.Fill;
            this.mainSplitContainer.Visible = false;
            this.mainSplitContainer.Panel1.Controls.Add(this.libraryTreeView);
            this.mainSplitContainer.Panel2.Controls.Add(this.fontListSplitter);
            this.mainSplitContainer.Panel2.Controls.Add(this.findPanel);
            this.mainSplitContainer.Panel2.Controls.Add(this.reachOutRibbon);
            resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
            this.loginOverusePanel = new LoginOverusePanel();
            this.loginOverusePanel.Dock = DockStyle.Fill;
            this.loginOverusePanel.Visible = false;

            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.loginOverusePanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainToolBar);
            this.Controls.Add(this.menuStrip);
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ToolStripMenuItem Menu(string name, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem();
            menu.Name = name;
            menu.DropDownItems.AddRange(items);
            resources.ApplyResources(menu, name);
            return menu;
        }

        private ToolStripMenuItem Item(string name, EnablementManager.Action? action, System.EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.Tag = action;
            item.Click += click;
            resources.ApplyResources(item, name);
            return item;
        }

        /// <summary>
        /// Unsorted, one item per font sort column, then the two directions.
        /// </summary>
        private ToolStripItem[] SortItems()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            foreach (SortColumn column in new[] { SortColumn.Unknown, SortColumn.Name, SortColumn.Foundry, SortColumn.Type, SortColumn.Activation,
                SortColumn.Favorite, SortColumn.DateAdded, SortColumn.Classification, SortColumn.PostscriptName })
            {
                ToolStripMenuItem item = Item("sortBy" + column, null, sortColumnMenuItem_Click);
                item.Tag = column;
                items.Add(item);
            }
            items.Add(new ToolStripSeparator());
            items.Add(this.sortAscendingMenuItem = Item("sortAscendingMenuItem", null, sortOrderMenuItem_Click));
            items.Add(this.sortDescendingMenuItem = Item("sortDescendingMenuItem", null, sortOrderMenuItem_Click));
            return items.ToArray();
        }

        /// <summary>
        /// A hosted control keeps its own size instead of its preferred one.
        /// </summary>
        private ToolStripControlHost Host(ToolStripControlHost host)
        {
            host.AutoSize = false;
            host.Size = host.Control.Size;
            return host;
        }

        private ToolStripButton Button(string name, System.Drawing.Image image, EnablementManager.Action? action, System.EventHandler click)
        {
            ToolStripButton button = new ToolStripButton(image);
            button.Name = name;
            button.Tag = action;
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Click += click;
            resources.ApplyResources(button, name);
            return button;
        }

        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem editMenu;
        private ToolStripMenuItem fontMenu;
        private ToolStripMenuItem viewMenu;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem familyViewMenuItem;
        private ToolStripMenuItem incompatibleFontsMenuItem;
        private ToolStripMenuItem sortMenu;
        private ToolStripMenuItem sortAscendingMenuItem;
        private ToolStripMenuItem sortDescendingMenuItem;
        private CreateSetMenuItem createSetMenuItem;
        private CreateSmartSearchMenuItem createSmartSearchMenuItem;
        private TypeSyncFlyoutMenuItem typeSyncFlyoutMenuItem;
        private EditAttributesMenuItem editAttributesMenuItem;
        private DeactivateFontsMenuItem deactivateFontsMenuItem;
        private ShowFontInfoMenuItem showFontInfoMenuItem;
        private ToolStrip mainToolBar;
        private ToolStripButton fontListButton;
        private ToolStripButton[] previewModeButtons;
        private PreviewTextBox previewTextBox;
        private ToolStripTrackBarItem previewSizeTrackBar;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar statusProgressBar;
        private SplitContainer mainSplitContainer;
        private LibraryTreeView libraryTreeView;
        private TileView tileView;
        private ListViewHorizontalSplitter fontListSplitter;
        private FontListView fontListView;
        private FindPanel findPanel;
        private ReachOutMessageRibbon reachOutRibbon;
        private LoginOverusePanel loginOverusePanel;
    }
}
