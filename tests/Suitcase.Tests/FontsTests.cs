/*
 * Exercises font handling from end to end: adding fonts from files and folders, browsing them by
 * family, sort and preview, activating and favoring them, organizing them into libraries, sets and
 * smart searches, and finding them. Most tests start a new vault, open a Ui.Events listener for
 * one event type, call UICoreManager through Ui.Run, and check the data carried by the next event
 * of that type. Tests built on RunningProgram start the whole program instead, bring up its main
 * window, and poll the rendered controls with Until. Private tile-view members are reached by
 * reflection to drive the paths behind Ctrl+A and the favorite star.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;
using Suitcase.FontPane.SplitView;
using Suitcase.FontPane.TileView;
using Suitcase.LibraryPane.TreeView;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Fonts and their containers: adding, previewing, activating, organizing and finding fonts,
    /// through UICoreManager and the panes, with the core stand-in behind them.
    /// </summary>
    public class FontsTests
    {
        /// <summary>
        /// Folder that every bare file name is appended to by plain string concatenation, so the
        /// trailing slash is needed to form a valid path.
        /// </summary>
        private const string DejaVu = "/usr/share/fonts/truetype/dejavu/";
        /// <summary>
        /// ID of the vault's one library. Tests pass it as the target of added fonts, as the parent
        /// of new sets, and as the library to activate or remove from.
        /// </summary>
        private const int Library = 1;

        /// <summary>
        /// Shared empty ID list, passed for each font, library, set or smart-search argument that a
        /// call should leave out.
        /// </summary>
        private static readonly List<int> None = new List<int>();

        /// <summary>
        /// A new vault whose one library holds the named DejaVu files; answers the fonts shown.
        /// </summary>
        private static IList<FontDO> NewVaultWith(params string[] files)
        {
            // The vault is made new first, so the fonts answered afterwards are only the ones
            // added here.
            Ui.NewVault();
            // The listener is opened before AddFonts, so the pane update raised by the add is
            // among those Next reads.
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            {
                // Each bare name becomes a full path. For example, "DejaVuSans.ttf" becomes the
                // folder constant followed by that name. The fonts go into Library only, with no
                // sets.
                Ui.Run(() => UICoreManager.Instance.AddFonts(files.Select(f => DejaVu + f).ToList(), new List<int> { Library }, None, false));
                // The first pane update after the add carries the font list. Callers take the IDs
                // they need for later calls from it.
                return pane.Next().Data.Fonts;
            }
        }

        /// <summary>
        /// Finds a font's ID by PostScript name. Single throws if the name is missing or appears
        /// twice, so a test stops instead of acting on the wrong font.
        /// </summary>
        private static int Id(IList<FontDO> fonts, string postScriptName)
        {
            return fonts.Single(f => f.PostscriptName == postScriptName).ID;
        }

        #region The main window's font pane (run on its UI thread)

        /// <summary>
        /// The fonts shown, by PostScript name, under their sort headers: "Header: A,B; Header: C".
        /// </summary>
        private static string ShownGroups()
        {
            // Local helper: keeps only the font tiles among the items and maps each one to its
            // PostScript name.
            IEnumerable<string> fonts(IEnumerable<TileViewItem> items) => items.OfType<FontTileViewItem>().Select(t => t.Font.PostscriptName);
            // Header tiles decide the format. When there are none, the pane is unsorted and its
            // font tiles are listed flat.
            IList<SortHeaderTileViewItem> headers = RunningProgram.Layout().GetAllItemsByType<SortHeaderTileViewItem>(false);
            // Worked cases: an unsorted pane gives "DejaVuSans,DejaVuSerif". A pane sorted by
            // favorite, with Serif starred, gives "Favorites: DejaVuSerif; Not Favorites:
            // DejaVuSans", because each header lists the tiles in its Children.
            return headers.Count == 0 ? string.Join(",", fonts(RunningProgram.Layout().GetAllItemsByType<FontTileViewItem>(false)))
                : string.Join("; ", headers.Select(h => h.DisplayName + ": " + string.Join(",", fonts(h.Children))));
        }

        /// <summary>
        /// Sums ItemCount over the nodes under the first top-level node of the program's library
        /// pane. The result is returned as a string so Until can compare it. Two fonts in the one
        /// library read "2".
        /// </summary>
        private static string LibraryFontCount()
        {
            return RunningProgram.LibraryPane().Nodes[0].Nodes.Cast<Node>().Sum(n => n.DataObject.ItemCount).ToString();
        }

        /// <summary>
        /// Adds the named files through the default-library call rather than by library ID. Callers
        /// run it inside OnUi.
        /// </summary>
        private static void AddToDefaultLibrary(params string[] files)
        {
            UICoreManager.Instance.AddFontsToDefaultLibrary(files.Select(f => DejaVu + f).ToList());
        }

        /// <summary>
        /// Depth-first search by Name through a menu and all its submenus. Each item maps to itself
        /// on a match, to a recursive search of its drop-down if it is a menu item, or else to
        /// null. Because Select is lazy, FirstOrDefault stops at the first non-null result. The
        /// method returns null when no item carries the name.
        /// </summary>
        private static ToolStripItem MenuItem(ToolStripItemCollection items, string name)
        {
            return items.Cast<ToolStripItem>().Select(i => i.Name == name ? i : i is ToolStripMenuItem ? MenuItem(((ToolStripMenuItem)i).DropDownItems, name) : null)
                .FirstOrDefault(i => i != null);
        }

        /// <summary>
        /// Ctrl+A in the font pane.
        /// </summary>
        private static void SelectAllShownFonts()
        {
            // The pane is focused first, as it would be for a real Ctrl+A.
            RunningProgram.FontPane().Focus();
            // SelectAll is not public on TileViewBase, so it is looked up by reflection. If it is
            // missing, selectAll is null and the next line throws.
            MethodInfo selectAll = typeof(TileViewBase).GetMethod("SelectAll", BindingFlags.NonPublic | BindingFlags.Instance);
            ParameterInfo[] kinds = selectAll.GetParameters();
            // Both parameters are enums not named here, so each value is parsed by name against
            // its declared parameter type: "Selected" for the first and "Fire" for the second.
            selectAll.Invoke(RunningProgram.FontPane(), new[] { Enum.Parse(kinds[0].ParameterType, "Selected"), Enum.Parse(kinds[1].ParameterType, "Fire") });
        }

        #endregion

        #region Browse

        [Fact]
        public void LibraryPaneShowsEachCategoryWithItsLibraries()
        {
            // A new vault, so the tree shows only the default library and the one created next.
            Ui.NewVault();
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // The library pane update raised by CreateLibrary supplies the data. It is fed
                // into a separate tree rather than the program's own.
                Ui.Run(() => UICoreManager.Instance.CreateLibrary("Second"));
                LibraryPaneDO data = panes.Next().Data.LibraryPaneData;
                Ui.Run(() =>
                {
                    // A standalone tree, built inside Ui.Run and disposed once the checks are
                    // done.
                    using (var tree = new LibraryTreeView())
                    {
                        tree.Init();
                        tree.SetData(data);
                        // Headers of equal type and id would share an index under Mono and loop the tree.
                        Assert.True(tree.Nodes.Count >= 2);
                        // Each top-level node's Index must equal its position: 0, 1, 2 and so on.
                        // A repeated index would break this sequence.
                        Assert.Equal(Enumerable.Range(0, tree.Nodes.Count), tree.Nodes.Cast<TreeNode>().Select(n => n.Index));
                        // The libraries sit under the first top-level node, in this order: the
                        // default "My Fonts", then "Second".
                        Assert.Equal(new[] { "My Fonts", "Second" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    }
                });
            }
        }

        [Fact]
        public void FamilyViewGroupsFacesAndEchoesTheExpansionStamp()
        {
            // Two faces of one family and one face of another, so family view should show two
            // families.
            NewVaultWith("DejaVuSans.ttf", "DejaVuSans-Bold.ttf", "DejaVuSerif.ttf");
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            using (var expanded = new Ui.Events<FamilyExpansionsUpdatedEventArgs>())
            {
                // Passing true switches the pane to family view. The pane update read next carries
                // FontFamilies.
                Ui.Run(() => UICoreManager.Instance.SetFontPaneViewMode(true));
                IList<FamilyDO> families = pane.Next().Data.FontFamilies;
                // Sans and Sans Bold fall into one family, and Serif forms its own.
                Assert.Equal(new[] { "DejaVu Sans", "DejaVu Serif" }, families.Select(f => f.DisplayName));

                // Expands the first family by its ExpansionKey, with true and a stamp string. The
                // expansions event must then list that key.
                Ui.Run(() => UICoreManager.Instance.SetFamiliesExpanded(new List<string> { families[0].ExpansionKey }, true, "2026-01-02T03:04:05.678Z"));
                Assert.Contains(families[0].ExpansionKey, expanded.Next().Data.ExpansionKeys);
            }
        }

        [Fact]
        public void SortGroupsFontsUnderHeaders()
        {
            // Two fonts, one of which is marked favorite next, so a favorites sort yields both
            // groups.
            IList<FontDO> fonts = NewVaultWith("DejaVuSans.ttf", "DejaVuSerif-Bold.ttf");
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.SetFontsFavorite(new List<int> { Id(fonts, "DejaVuSerif-Bold") }, true));
                // Both calls come before pane.Next, and the update read must already be the sorted
                // one.
                Ui.Run(() => UICoreManager.Instance.SetSortMode(PreviewConfigEnum.Fonts, SortColumn.Favorite, SortOrder.Ascending));
                FontPaneDO sorted = pane.Next().Data;
                Assert.True(sorted.IsSorted);
                Assert.Equal(SortColumn.Favorite, sorted.GetSortColumn());
                // Two headers: one for favorites and one for the rest.
                Assert.Equal(2, sorted.SortHeaders.Count);
            }
        }

        /// <summary>
        /// The one FontListView anywhere under the main window. Single throws if split view has
        /// built none or more than one.
        /// </summary>
        private static FontListView FontList()
        {
            return RunningProgram.Descendants(Program.TheMainFrame).OfType<FontListView>().Single();
        }

        /// <summary>
        /// The fonts the tile view previews, as the font pane answers for them.
        /// </summary>
        private static string Previewed()
        {
            // Display names are sorted and comma-joined, so the result does not depend on the
            // order the pane holds them, for example "DejaVu Sans Mono,DejaVu Serif".
            return string.Join(",", RunningProgram.PaneFonts().Select(f => f.DisplayName).OrderBy(n => n));
        }

        [Fact]
        public void FontListPreviewsTheFontsChosenInIt()
        {
            // The whole program runs for this test and is disposed at the end of the block.
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                // OnUi takes a function that returns a value, so calls made only for their action
                // return null.
                program.OnUi(() => { UICoreManager.Instance.SetFontViewMode(FontViewMode.SplitView); return null; });
                // The list shows only once the view change has been handled, so its Visible flag
                // is polled until it reads "True".
                RunningProgram.Until(() => program.OnUi(() => FontList().Visible.ToString()), visible => visible == "True");

                program.OnUi(() => { UICoreManager.Instance.AddFontsToDefaultLibrary(new[] { "DejaVuSans.ttf", "DejaVuSerif.ttf", "DejaVuSansMono.ttf" }.Select(f => DejaVu + f).ToList()); return null; });
                // The three added fonts must appear as three rows before any row is chosen.
                RunningProgram.Until(() => program.OnUi(() => FontList().Items.Count.ToString()), count => count == "3");
                program.OnUi(() =>
                {
                    // The list takes focus first, so the selection that follows is made in it.
                    FontList().Focus();
                    // Selects every row except "DejaVu Sans", leaving two chosen: Sans Mono and
                    // Serif.
                    foreach (ListViewItem item in FontList().Items.Cast<ListViewItem>().Where(i => i.Text != "DejaVu Sans"))
                    {
                        item.Selected = true;
                    }
                    return null;
                });

                // The preview follows the list's choice, showing exactly the two chosen fonts.
                RunningProgram.Until(() => program.OnUi(Previewed), fonts => fonts == "DejaVu Sans Mono,DejaVu Serif");
                // The focused control's name and the count of selected fonts are joined into one
                // string. The list's pane must hold focus, with 2 fonts selected.
                Assert.Equal("FontColumnViewPane 2", program.OnUi(() => SelectionManager.Instance.FocusedControl + " " + SelectionManager.Instance.SelectedFonts.Count));
            }
        }

        [Fact]
        public void HiddenFontListsChoiceIsNotTheSelection()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                // Switches to split view and adds two fonts within one UI call.
                program.OnUi(() => { UICoreManager.Instance.SetFontViewMode(FontViewMode.SplitView); AddToDefaultLibrary("DejaVuSans.ttf", "DejaVuSerif-Bold.ttf"); return null; });
                RunningProgram.Until(() => program.OnUi(() => FontList().Items.Count.ToString()), count => count == "2");
                // Chooses one row. The poll below waits until PotentiallyUnFocusedSelectedFonts
                // counts it, before the list is hidden.
                program.OnUi(() => { FontList().Focus(); FontList().Items.Cast<ListViewItem>().Single(i => i.Text == "DejaVu Serif Bold").Selected = true; return null; });
                RunningProgram.Until(() => program.OnUi(() => SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Count.ToString()), count => count == "1");

                // Clicks the toolbar's font list button, after which the list is expected to be
                // hidden.
                program.OnUi(() => { Program.TheMainFrame.MainToolBar.Items["fontListButton"].PerformClick(); return null; });
                // "False 0 False" means: list not visible, no selected fonts left from it, and
                // activating fonts not enabled.
                RunningProgram.Until(() => program.OnUi(() => FontList().Visible + " " + SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Count
                    + " " + EnablementManager.Instance.Enable(EnablementManager.Action.ActivateFonts)), state => state == "False 0 False");
            }
        }

        [Fact]
        public void PreviewDrawsEachFontInItsOwnFace()
        {
            // Regular and bold of one family, so the bold face's extra ink can be measured against
            // the regular one.
            IList<FontDO> fonts = NewVaultWith("DejaVuSans.ttf", "DejaVuSans-Bold.ttf");
            // The test waits for two completion events, one after the other, before any drawing is
            // done.
            using (var done = new Ui.Events<PreviewActivationCompleteEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.PreviewActivate(new HashSet<int>(fonts.Select(f => f.ID))));
                done.Next();
                done.Next();
            }
            // A tile's preview line is taller than its rectangle; it is cut off, not dropped.
            int regular = Ui.Run(() => DarkPixels(fonts.Single(f => f.PostscriptName == "DejaVuSans"), new Rectangle(0, 10, 300, 40)));
            // Same rectangle and preview value as the regular face, so the two counts compare like
            // for like.
            int bold = Ui.Run(() => DarkPixels(fonts.Single(f => f.PostscriptName == "DejaVuSans-Bold"), new Rectangle(0, 10, 300, 40)));
            // The regular face must leave over 100 dark pixels.
            Assert.True(regular > 100);
            // Bold must cover more than a quarter extra. For example, 400 regular pixels require
            // more than 500 bold ones, since 400 * 5 / 4 is 500 in integer arithmetic.
            Assert.True(bold > regular * 5 / 4);
        }

        /// <summary>
        /// Draws "Aa" in the font's own face, black on a white 300 by 60 bitmap, using a
        /// FontPreview built with 40. It then counts the dark pixels.
        /// </summary>
        private static int DarkPixels(FontDO font, Rectangle rect)
        {
            using (var bitmap = new Bitmap(300, 60))
            using (var g = Graphics.FromImage(bitmap))
            using (var preview = new FontPreview(font, 40))
            {
                // White background, so every dark pixel counted comes from the drawn text.
                g.Clear(Color.White);
                // Centered on both axes, on a single line, within rect.
                preview.DrawText(g, "Aa", rect, Win32.DrawTextFlags.DT_CENTER | Win32.DrawTextFlags.DT_VCENTER | Win32.DrawTextFlags.DT_SINGLELINE,
                    Color.Black, Color.White, FontPreview.AutoSizeText.None);
                int dark = 0;
                // Every pixel of the bitmap is read, including those outside rect. Only the red
                // channel is tested, and values below 128 count as dark.
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).R < 128)
                            dark++;
                return dark;
            }
        }

        #endregion

        #region Add

        [Fact]
        public void AddedFontsTakeTheirNamesFromTheirFiles()
        {
            // One bold file gives exactly one font.
            FontDO font = NewVaultWith("DejaVuSans-Bold.ttf").Single();
            // The display name is the full face name, while Family is the shared family name.
            Assert.Equal("DejaVu Sans Bold", font.DisplayName);
            Assert.Equal("DejaVu Sans", font.Family);
            // Path is the full path that was handed to AddFonts.
            Assert.Equal(DejaVu + "DejaVuSans-Bold.ttf", font.Path);
        }

        [Fact]
        public void FolderIsSearchedAndAFileThatIsNoFontIsReportedCorrupt()
        {
            // A new folder holding one real font copied in and one text file that has only a
            // font's extension.
            string folder = Ui.NewFolder();
            File.Copy(DejaVu + "DejaVuSans.ttf", Path.Combine(folder, "a.ttf"));
            File.WriteAllText(Path.Combine(folder, "b.ttf"), "not a font");
            Ui.NewVault();
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            using (var corrupt = new Ui.Events<CorruptFontsFoundEventArgs>())
            {
                // The folder itself is passed, so AddFonts has to look inside it.
                Ui.Run(() => UICoreManager.Instance.AddFonts(new List<string> { folder }, new List<int> { Library }, None, false));
                // Only the text file is reported as corrupt, by its full path.
                Assert.Equal(new[] { Path.Combine(folder, "b.ttf") }, corrupt.Next().Data.Paths);
                // The copied font is still added, and it is named from its contents, not from
                // a.ttf.
                Assert.Equal("DejaVu Sans", pane.Next().Data.Fonts.Single().DisplayName);
            }
        }

        #endregion

        #region Activate and favor

        [Fact]
        public void ActivateTemporarilyThenDeactivate()
        {
            int id = NewVaultWith("DejaVuSans.ttf").Single().ID;
            using (var changes = new Ui.Events<FontPaneDataChangesEventArgs>())
            {
                // The fifth argument is false here and true for the permanent activation below.
                // The asserts show false activating temporarily.
                Ui.Run(() => UICoreManager.Instance.ActivateFonts(new List<int> { id }, None, None, None, false, false));
                FontDataChangesDO active = changes.Next().Data.FontDataChanges.Single();
                // The change reports the temporary activation icon and offers deactivation.
                Assert.Equal("activation-temp", active.ActivationIconName);
                Assert.True(active.CanDeactivate);

                Ui.Run(() => UICoreManager.Instance.DeactivateFonts(new List<int> { id }, None, None, None));
                // After deactivation, the font can be activated again.
                Assert.True(changes.Next().Data.FontDataChanges.Single().CanActivate);
            }
        }

        [Fact]
        public void RemoveAllTemporaryFontsLeavesPermanentOnes()
        {
            IList<FontDO> fonts = NewVaultWith("DejaVuSans.ttf", "DejaVuSerif.ttf");
            using (var changes = new Ui.Events<FontPaneDataChangesEventArgs>())
            {
                // Sans is activated temporarily with false, and Serif permanently with true.
                Ui.Run(() => UICoreManager.Instance.ActivateFonts(new List<int> { Id(fonts, "DejaVuSans") }, None, None, None, false, false));
                Ui.Run(() => UICoreManager.Instance.ActivateFonts(new List<int> { Id(fonts, "DejaVuSerif") }, None, None, None, true, false));
                // One change event per activation is drained, so the next one comes from
                // RemoveAllTempFonts.
                changes.Next();
                changes.Next();

                Ui.Run(() => UICoreManager.Instance.RemoveAllTempFonts());
                // Only Sans changes, since only it was temporary.
                Assert.Equal(Id(fonts, "DejaVuSans"), changes.Next().Data.FontDataChanges.Single().ID);
            }
        }

        [Fact]
        public void ActivatingALibraryActivatesItsFontsAndShowsOnTheLibrary()
        {
            NewVaultWith("DejaVuSans.ttf", "DejaVuSerif.ttf");
            using (var changes = new Ui.Events<FontPaneDataChangesEventArgs>())
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // The fonts list is empty and Library is given in the second list, so the
                // library's fonts are activated through it.
                Ui.Run(() => UICoreManager.Instance.ActivateFonts(None, new List<int> { Library }, None, None, true, false));
                // Both fonts of the library can be deactivated afterwards.
                Assert.Equal(2, changes.Next().Data.FontDataChanges.Count(c => c.CanDeactivate));
                // The library itself shows as deactivatable in the library pane update.
                Assert.True(panes.Next().Data.LibraryPaneData.GetLibraries().Single().CanDeactivate);
            }
        }

        [Fact]
        public void MarkingAFavoriteRegroupsAPaneSortedByFavoritesAtOnce()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                program.OnUi(() => { AddToDefaultLibrary("DejaVuSans.ttf", "DejaVuSerif.ttf"); return null; });
                // Two fonts and no sort yet give a flat list with no headers.
                RunningProgram.Until(() => program.OnUi(ShownGroups), shown => shown == "DejaVuSans,DejaVuSerif");
                // The menu item is found by name anywhere in the main menu and clicked.
                program.OnUi(() => { MenuItem(Program.TheMainFrame.MainMenuStrip.Items, "sortByFavorite").PerformClick(); return null; });
                // Neither font is a favorite yet, so one header holds both.
                RunningProgram.Until(() => program.OnUi(ShownGroups), shown => shown == "Not Favorites: DejaVuSans,DejaVuSerif");

                // The tile's star.
                program.OnUi(() =>
                {
                    // The Serif tile in the pane's current layout.
                    TileViewItem serif = RunningProgram.Layout().GetAllItemsByType<FontTileViewItem>(false).Single(t => t.Font.PostscriptName == "DejaVuSerif");
                    // Calls the tile view's non-public star-click handler on the running font
                    // pane, with the tile as its only argument.
                    typeof(TileView).GetMethod("HandleFavoriteIconClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(RunningProgram.FontPane(), new object[] { serif });
                    return null;
                });
                // The pane regroups with no further sort command: Serif moves under Favorites.
                RunningProgram.Until(() => program.OnUi(ShownGroups), shown => shown == "Favorites: DejaVuSerif; Not Favorites: DejaVuSans");
            }
        }

        [Fact]
        public void FavoriteIsSetAndCleared()
        {
            int id = NewVaultWith("DejaVuSans.ttf").Single().ID;
            using (var changes = new Ui.Events<FontPaneDataChangesEventArgs>())
            {
                // Each call yields one change for the font, and its IsFavorite matches the value
                // just set.
                Ui.Run(() => UICoreManager.Instance.SetFontsFavorite(new List<int> { id }, true));
                Assert.True(changes.Next().Data.FontDataChanges.Single().IsFavorite);
                Ui.Run(() => UICoreManager.Instance.SetFontsFavorite(new List<int> { id }, false));
                Assert.False(changes.Next().Data.FontDataChanges.Single().IsFavorite);
            }
        }

        #endregion

        #region Containers

        [Fact]
        public void NewSetOpensItsNameForEditingAndAnEmptyNameIsIgnored()
        {
            Ui.NewVault();
            using (var edit = new Ui.Events<InitiateInlineEditLibraryPaneEventArgs>())
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // A new, empty set in Library.
                Ui.Run(() => UICoreManager.Instance.CreateSet(Library, None));
                // The library pane update from the creation is drained first.
                panes.Next();
                // Next comes the request to edit the new set's name inline, which carries the
                // set's ID and type.
                SingleEntryValueDO entry = edit.Next().Data;
                Assert.Equal(SingleEntryValueDO.ContainerType.Set, entry.Type);

                Ui.Run(() => UICoreManager.Instance.RenameSet(entry.ID, "Titles"));
                // Sets are looked up by "s" followed by their ID. For example, ID 7 is looked up
                // as "s7".
                Assert.Equal("Titles", panes.Next().Data.LibraryPaneData.GetSets(new List<string> { "s" + entry.ID }).Single().Title);

                // A name of one space is ignored and the title stays "Titles", though a pane
                // update still follows.
                Ui.Run(() => UICoreManager.Instance.RenameSet(entry.ID, " "));
                Assert.Equal("Titles", panes.Next().Data.LibraryPaneData.GetSets(new List<string> { "s" + entry.ID }).Single().Title);
            }
        }

        [Fact]
        public void DeletingASetAsksFirstAndOnlyThenDeletes()
        {
            Ui.NewVault();
            int set;
            using (var edit = new Ui.Events<InitiateInlineEditLibraryPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.CreateSet(Library, None));
                // The new set's ID is taken from the inline edit request that follows its
                // creation.
                set = edit.Next().Data.ID;
            }
            using (var ask = new Ui.Events<ShowRemoveFontContainersConfirmationEventArgs>())
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // With the last argument false, the call only asks, raising a confirmation that
                // names the set.
                Ui.Run(() => UICoreManager.Instance.DeleteFontContainers(None, new List<int> { set }, None, false, false));
                Assert.Equal(new[] { set }, ask.Next().Data.SetIDs);
                // panes.None(500) must hold: no library pane update follows the question.
                Assert.True(panes.None(500));

                // The same call with true deletes the set, which is then absent from the pane.
                Ui.Run(() => UICoreManager.Instance.DeleteFontContainers(None, new List<int> { set }, None, false, true));
                Assert.Empty(panes.Next().Data.LibraryPaneData.GetSets(new List<string> { "s" + set }));
            }
        }

        [Fact]
        public void NewSetFromSelectionThenRemoveFromSetOrWithShiftFromLibrary()
        {
            IList<FontDO> fonts = NewVaultWith("DejaVuSans.ttf", "DejaVuSerif.ttf");
            int sans = Id(fonts, "DejaVuSans");
            int set;
            using (var edit = new Ui.Events<InitiateInlineEditLibraryPaneEventArgs>())
            {
                // The set is created from a selection holding only Sans.
                Ui.Run(() => UICoreManager.Instance.CreateSet(Library, new List<int> { sans }));
                set = edit.Next().Data.ID;
            }
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // Removes Sans from the set alone, with the fifth argument false. The set empties,
                // but the library keeps both fonts.
                Ui.Run(() => UICoreManager.Instance.RemoveFonts(None, new List<int> { set }, None, new List<int> { sans }, false, false, true));
                LibraryPaneDO pane = panes.Next().Data.LibraryPaneData;
                Assert.Equal(0, pane.GetSets(new List<string> { "s" + set }).Single().ItemCount);
                Assert.Equal(2, pane.GetLibraries().Single().ItemCount);

                // With the library given and the fifth argument true (the Shift case in the test's
                // name), Sans leaves the library, leaving one font.
                Ui.Run(() => UICoreManager.Instance.RemoveFonts(new List<int> { Library }, None, None, new List<int> { sans }, true, false, true));
                Assert.Equal(1, panes.Next().Data.LibraryPaneData.GetLibraries().Single().ItemCount);
            }
        }

        [Fact]
        public void DraggingFontsOntoASetCopiesThemAndMovingASetToAnotherLibraryTakesItsFonts()
        {
            IList<FontDO> fonts = NewVaultWith("DejaVuSans.ttf");
            int set, library;
            using (var edit = new Ui.Events<InitiateInlineEditLibraryPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.CreateSet(Library, None));
                set = edit.Next().Data.ID;
                Ui.Run(() => UICoreManager.Instance.CreateLibrary("Second"));
                // CreateLibrary raises an inline edit request too, so the same listener yields the
                // new library's ID.
                library = edit.Next().Data.ID;
            }
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // One font dropped onto the set. The 0 and true are passed as they stand.
                Ui.Run(() => UICoreManager.Instance.DragDropFontsToContainer(new List<int> { fonts[0].ID }, 0, set, true));
                Assert.Equal(1, panes.Next().Data.LibraryPaneData.GetSets(new List<string> { "s" + set }).Single().ItemCount);

                // After the copy, Second's children are exactly that set, and Second counts the
                // set's one font.
                Ui.Run(() => UICoreManager.Instance.CopySetsToLibrary(library, new List<int> { set }, false));
                LibraryPaneDO pane = panes.Next().Data.LibraryPaneData;
                FontContainerDO second = pane.GetLibraries().Single(l => l.Title == "Second");
                Assert.Equal(new[] { "s" + set }, second.Children);
                Assert.Equal(1, second.ItemCount);
            }
        }

        [Fact]
        public void RemovingTheFontsOfASmartSearchAsksFirst()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                program.OnUi(() => { AddToDefaultLibrary("DejaVuSans.ttf", "DejaVuSerif.ttf"); return null; });
                // Waits until the library pane counts both fonts.
                RunningProgram.Until(() => program.OnUi(LibraryFontCount), count => count == "2");
                // A smart search for families containing "serif". Creating it shows its result:
                // DejaVuSerif alone.
                program.OnUi(() => { UICoreManager.Instance.CreateSmartSearch(Query("family", "Contains", "serif")); return null; });
                RunningProgram.Until(() => program.OnUi(ShownGroups), shown => shown == "DejaVuSerif");

                // Selects all shown fonts and deletes them while the smart search is showing,
                // which brings up a confirmation.
                program.OnUi(() => { SelectAllShownFonts(); UIEventHandlers.Delete(); return null; });
                // Cancel is clicked as soon as a control with that text can be clicked.
                RunningProgram.Until(() => program.Click(SuitcaseResources.Cancel), clicked => clicked);
                // A pause lets any removal show before the count is read. After Cancel, both fonts
                // must remain.
                Thread.Sleep(1500);
                Assert.Equal("2", program.OnUi(LibraryFontCount));

                program.OnUi(() => { SelectAllShownFonts(); UIEventHandlers.Delete(); return null; });
                // Confirming with OK this time removes Serif, leaving 1.
                RunningProgram.Until(() => program.Click(SuitcaseResources.OK), clicked => clicked);
                RunningProgram.Until(() => program.OnUi(LibraryFontCount), count => count == "1");
            }
        }

        /// <summary>
        /// The texts of the windows open over the main window.
        /// </summary>
        private static string Asked()
        {
            // Every control text of each visible form other than the main window, joined with
            // spaces: the dialog's message and button labels.
            return string.Join(" ", Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != Program.TheMainFrame)
                .SelectMany(f => RunningProgram.Descendants(f)).Select(c => c.Text));
        }

        [Fact]
        public void RemovingTheFontsOfASetFromTheLibraryAsksAboutItsLibrary()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                program.OnUi(() => { AddToDefaultLibrary("DejaVuSans.ttf", "DejaVuSerif.ttf"); return null; });
                RunningProgram.Until(() => program.OnUi(ShownGroups), shown => shown == "DejaVuSans,DejaVuSerif");
                program.OnUi(() =>
                {
                    // A set holding only Serif, made from its tile's font ID. The pane then shows
                    // that set, so only DejaVuSerif.
                    UICoreManager.Instance.CreateSet(Library, RunningProgram.Layout().GetAllItemsByType<FontTileViewItem>(false).Where(t => t.Font.PostscriptName == "DejaVuSerif").Select(t => t.Font.ID).ToList());
                    return null;
                });
                RunningProgram.Until(() => program.OnUi(ShownGroups), shown => shown == "DejaVuSerif");

                // Shift+Delete of the set's font sends the set with deleteFromLibrary.
                program.OnUi(() =>
                {
                    // The set is the one node under the first library, which sits under the first
                    // top-level node.
                    int set = RunningProgram.LibraryPane().Nodes[0].Nodes[0].Nodes.Cast<Node>().Single().DataObject.ID;
                    int serif = RunningProgram.Layout().GetAllItemsByType<FontTileViewItem>(false).Single().Font.ID;
                    // Removes Serif, given through the set, with the fifth argument true.
                    UICoreManager.Instance.RemoveFonts(None, new List<int> { set }, None, new List<int> { serif }, true, false, false);
                    return null;
                });
                // Until returns the accepted value: the dialog texts, once they include Cancel.
                string asked = RunningProgram.Until(() => program.OnUi(Asked), text => text.Contains(SuitcaseResources.Cancel));
                // The question concerns the set's library, not all libraries.
                Assert.DoesNotContain(SuitcaseResources.RemoveFontsFromAllLibrariesConfirmation, asked);
                Assert.Contains(SuitcaseResources.DeleteLibraryPaneRemoveFontsExplaination, asked);
                // OK confirms, so Serif leaves the library and 1 font remains.
                RunningProgram.Until(() => program.Click(SuitcaseResources.OK), clicked => clicked);
                RunningProgram.Until(() => program.OnUi(LibraryFontCount), count => count == "1");
            }
        }

        #endregion

        #region Find

        [Fact]
        public void QuickFindSearchesTheChosenField()
        {
            NewVaultWith("DejaVuSans.ttf", "DejaVuSans-Bold.ttf");
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            {
                // "bold" over all fields matches only the Bold face.
                Ui.Run(() => UICoreManager.Instance.QuickFindFonts("bold", "All"));
                Assert.Equal("DejaVuSans-Bold", pane.Next().Data.Fonts.Single().PostscriptName);
                // Limited to Family, it matches nothing, since neither family name contains it.
                Ui.Run(() => UICoreManager.Instance.QuickFindFonts("bold", "Family"));
                Assert.Empty(pane.Next().Data.Fonts);
                // Empty text shows both fonts again.
                Ui.Run(() => UICoreManager.Instance.QuickFindFonts(string.Empty, "All"));
                Assert.Equal(2, pane.Next().Data.Fonts.Count);
            }
        }

        /// <summary>
        /// One-term query with Criteria "All". Target, operator and value are passed through
        /// unchanged.
        /// </summary>
        private static AdvancedFindQueryDO Query(string target, string op, string value)
        {
            var query = new AdvancedFindQueryDO();
            query.Criteria = "All";
            query.QueryTerms.Add(new AdvancedFindQueryDO.QueryTerm { Target = target, Operator = op, Value = value });
            return query;
        }

        [Fact]
        public void AdvancedFindFiltersUntilCleared()
        {
            NewVaultWith("DejaVuSans.ttf", "DejaVuSerif.ttf");
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            {
                // Lowercase "serif" still picks out the Serif font, and the pane reports
                // ShowingFind.
                Ui.Run(() => UICoreManager.Instance.SetAdvancedFindQuery(Query("family", "Contains", "serif")));
                FontPaneDO found = pane.Next().Data;
                Assert.True(found.ShowingFind);
                Assert.Equal("DejaVuSerif", found.Fonts.Single().PostscriptName);

                // A null query clears the find, and both fonts return.
                Ui.Run(() => UICoreManager.Instance.SetAdvancedFindQuery(null));
                Assert.Equal(2, pane.Next().Data.Fonts.Count);
            }
        }

        [Fact]
        public void SmartSearchKeepsAndChangesItsCriteria()
        {
            NewVaultWith("DejaVuSans.ttf", "DejaVuSerif.ttf");
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            using (var edit = new Ui.Events<InitiateInlineEditLibraryPaneEventArgs>())
            {
                // Creating a smart search raises an inline edit request of type SmartSearch, then
                // a pane update with its result.
                Ui.Run(() => UICoreManager.Instance.CreateSmartSearch(Query("postscript-name", "StartsWith", "DejaVuSans")));
                Assert.Equal(SingleEntryValueDO.ContainerType.SmartSearch, edit.Next().Data.Type);
                FontPaneDO shown = pane.Next().Data;
                Assert.Equal("DejaVuSans", shown.Fonts.Single().PostscriptName);

                // The query that the pane reports is edited in place and saved back. Both the
                // stored term and the shown fonts follow the new value.
                AdvancedFindQueryDO criteria = shown.SelectedSmartSearch;
                criteria.QueryTerms[0].Value = "DejaVuSerif";
                Ui.Run(() => UICoreManager.Instance.SaveSmartSearch(criteria));
                shown = pane.Next().Data;
                Assert.Equal("DejaVuSerif", shown.SelectedSmartSearch.QueryTerms.Single().Value);
                Assert.Equal("DejaVuSerif", shown.Fonts.Single().PostscriptName);
            }
        }

        #endregion

        [Fact]
        public void FontsAndSetsAreThereAfterARestart()
        {
            NewVaultWith("DejaVuSans.ttf");
            using (var edit = new Ui.Events<InitiateInlineEditLibraryPaneEventArgs>())
            {
                // A set is made so that the reload has more than fonts to keep.
                Ui.Run(() => UICoreManager.Instance.CreateSet(Library, None));
                edit.Next();
            }
            using (var done = new Ui.Events<SetVaultLocationCompletedEventArgs>())
            using (var panes = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // Points at the same vault location again, then waits for its completion event.
                Ui.Run(() => UICoreManager.Instance.SetVault(Ui.Vault, false, false));
                done.Next();
                // A new library raises a fresh pane update, from which the state after the reload
                // is read.
                Ui.Run(() => UICoreManager.Instance.CreateLibrary("Second"));
                LibraryPaneDO pane = panes.Next().Data.LibraryPaneData;
                // My Fonts still counts its one font and holds its one set.
                Assert.Equal(1, pane.GetLibraries().Single(l => l.Title == "My Fonts").ItemCount);
                Assert.Single(pane.GetLibraries().Single(l => l.Title == "My Fonts").Children);
            }
        }
    }
}
