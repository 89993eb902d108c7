/*
 * Each test makes a fresh vault with copies of system DejaVu fonts and writes small text files
 * that name fonts the way a PDF does. It adds those files as tracked documents and checks the
 * answers that UICoreManager requests bring back. Helpers pass IDs along: AddDocuments gives the
 * pane that ShowDocuments turns into documents, and their IDs feed DocumentFonts and the other
 * requests. Tests that start the whole program pass paths through the SUITCASE_TEST_FONTS and
 * SUITCASE_TEST_DOCUMENT variables to helpers run inside it and wait on strings those helpers
 * return. The opener tests put an executable script named xdg-open first on PATH that records its
 * argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Suitcase.FontPane;
using Suitcase.FontPane.TileView;
using Suitcase.LibraryPane.TreeView;
using Suitcase.UICoreInterface;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Tracked documents, collect for output, missing fonts and reveal, through UICoreManager and
    /// the panes' events over the core stand-in.
    /// </summary>
    public class DocumentsTests
    {
        /// <summary>
        /// The fonts are copied from this folder, so these tests need the DejaVu fonts installed
        /// there.
        /// </summary>
        private const string DejaVu = "/usr/share/fonts/truetype/dejavu/";

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own fonts and
        /// docs folders.
        /// </summary>
        private readonly string fonts = Ui.NewFolder();
        private readonly string docs = Ui.NewFolder();

        /// <summary>
        /// A new vault holding copies of the named DejaVu fonts; answers the library pane it ends with.
        /// </summary>
        private LibraryPaneDO NewVaultWithFonts(params string[] names)
        {
            Ui.NewVault();
            // Prefs go with the user to a new vault; these jobs need tracking on.
            using (var prefs = new Ui.Events<GetPrefsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.SetPrefs(new PrefsDO { EnableDocTracking = true }));
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                // Reading the prefs answer puts a full request and answer between setting tracking
                // on and adding the fonts.
                prefs.Next();
            }
            using (var pane = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // Each name becomes a file copied into fonts. For example, "DejaVuSerif" is copied
                // from DejaVu + "DejaVuSerif.ttf" to fonts/DejaVuSerif.ttf.
                List<string> paths = names.Select(n => Copy(DejaVu + n + ".ttf", fonts)).ToList();
                Ui.Run(() => UICoreManager.Instance.AddFonts(paths, new List<int>(), new List<int>(), false));
                return pane.Next().Data.LibraryPaneData;
            }
        }

        private static string Copy(string file, string folder)
        {
            string copy = Path.Combine(folder, Path.GetFileName(file));
            // Overwrites any earlier copy, so copying the same font twice into one folder does not
            // throw.
            File.Copy(file, copy, true);
            return copy;
        }

        /// <summary>
        /// A PDF-like file that names its fonts as a PDF does.
        /// </summary>
        private string Document(string name, params string[] postScriptNames)
        {
            string path = Path.Combine(docs, name);
            // Document("flyer.pdf", "DejaVuSans-Bold", "DejaVuSerif") writes "%PDF-1.4" and then
            // one "<< /Type /Font /BaseFont /DejaVuSans-Bold >>" line and one for DejaVuSerif.
            // Calling it again with the same name replaces the file, which the update test relies
            // on.
            File.WriteAllText(path, "%PDF-1.4\n" + string.Concat(postScriptNames.Select(n => "<< /Type /Font /BaseFont /" + n + " >>\n")));
            return path;
        }

        private static LibraryPaneDO AddDocuments(params string[] paths)
        {
            using (var pane = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.AddDocuments(paths.ToList()));
                return pane.Next().Data.LibraryPaneData;
            }
        }

        /// <summary>
        /// Selects the document-tracking sets as the library pane does and answers the documents shown.
        /// </summary>
        private static List<TrackedDocumentDO> ShowDocuments(LibraryPaneDO pane)
        {
            using (var documents = new Ui.Events<UpdateTrackedDocumentsPaneEventArgs>())
            {
                Ui.Run(() =>
                {
                    // Only doc-tracking sets are added, with no libraries, and the event is raised
                    // with a null sender.
                    var args = new LibraryPaneSelectionChangedEventArgs();
                    foreach (var set in pane.GetDocTrackingSets("documents")) args.SelectedDocTrackingSets.Add(set);
                    new AutoBroadcaster<LibraryPaneSelectionChangedEventArgs>().OnEvent(null, args);
                });
                return documents.Next().Data.Documents;
            }
        }

        private static List<FontDO> DocumentFonts(int documentID)
        {
            using (var fonts = new Ui.Events<UpdateDocumentFontsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.GetDocumentFonts(documentID));
                DocumentFontsDO data = fonts.Next().Data;
                // Checks that the answer is for the document asked about, so an answer for another
                // document fails here.
                Assert.Equal(documentID, data.DocumentID);
                return data.Fonts;
            }
        }

        /// <summary>
        /// In the running program: tracking on, then the fonts and the document the SUITCASE_TEST_
        /// variables name are added.
        /// </summary>
        private static string TrackTestDocument()
        {
            // The three requests are sent one after another with no wait. Callers then poll
            // DocumentSets until the document's set appears. SUITCASE_TEST_FONTS holds a single
            // font file in one test and a whole folder in another; both are passed as one path.
            UICoreManager.Instance.SetPrefs(new PrefsDO { EnableDocTracking = true });
            UICoreManager.Instance.AddFontsToDefaultLibrary(new List<string> { Environment.GetEnvironmentVariable("SUITCASE_TEST_FONTS") });
            UICoreManager.Instance.AddDocuments(new List<string> { Environment.GetEnvironmentVariable("SUITCASE_TEST_DOCUMENT") });
            return null;
        }

        private static string DocumentSets()
        {
            // The last top-level node of the library pane is taken as the documents category. Its
            // child count is returned: "0" when the pane is empty, "1" once one document set
            // shows.
            return (RunningProgram.LibraryPane().Nodes.Cast<TreeNode>().LastOrDefault()?.Nodes.Count ?? 0).ToString();
        }

        /// <summary>
        /// In the running program: the document set is selected in the library pane, as a click there does.
        /// </summary>
        private static string SelectDocumentSet()
        {
            // Last and First throw if the pane has no nodes, which is why callers wait on
            // DocumentSets first.
            Node documents = RunningProgram.LibraryPane().Nodes.Cast<TreeNode>().Last().Nodes.Cast<Node>().First();
            // Marks only that node as selected among all second-level nodes. This changes only the
            // tree: the event raised below is what passes the selection on.
            foreach (Node node in RunningProgram.LibraryPane().Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<Node>())) node.IsSelected = node == documents;
            var args = new LibraryPaneSelectionChangedEventArgs();
            args.SelectedDocTrackingSets.Add(documents.DataObject);
            new AutoBroadcaster<LibraryPaneSelectionChangedEventArgs>().OnEvent(null, args);
            return null;
        }

        /// <summary>
        /// In the running program: a click on the first document's tile, then Font > Info and the
        /// Font Usage tab; "True" once the panel is there.
        /// </summary>
        private static string OpenFontUsage()
        {
            // The point 60,60 lies inside the first tile. The click and the menu click are
            // repeated on every poll until the panel exists.
            RunningProgram.Click(RunningProgram.FontPane(), 60, 60);
            Program.TheMainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ShowFontInfoMenuItem>()).Single().PerformClick();
            // SingleOrDefault gives null while the panel is not yet there. The ?. then skips the
            // tab click and the result is "False".
            var usage = RunningProgram.Descendants(Program.TheMainFrame).OfType<TrackedDocumentDetailsPanel>().SingleOrDefault();
            usage?.Controls.Find("buttonToolstrip", true).OfType<ToolStrip>().Single().Items["fontUsageTab"].PerformClick();
            return (usage != null).ToString();
        }

        private static TrackBar PreviewSizeSlider()
        {
            return Program.TheMainFrame.MainToolBar.Items.OfType<ToolStripTrackBarItem>().Single().TrackBar;
        }

        /// <summary>
        /// In the running program: the slider's size, then the sizes the shown font usage draws at.
        /// </summary>
        private static string PreviewSizes()
        {
            // For a slider at 72 with one visible usage list drawn at 72 this gives "72 72". Two
            // visible lists give "72 72,72", and none gives "72 " with an empty second field.
            return PreviewSizeSlider().Value + " "
                + string.Join(",", RunningProgram.Descendants(Program.TheMainFrame).OfType<FontPreviewList>().Where(l => l.Visible).Select(l => l.PreviewSize));
        }

        /// <summary>
        /// The files the desktop's opener was handed, through a stand-in xdg-open first on the PATH.
        /// </summary>
        private static List<string> Opened(Action action)
        {
            string bin = Ui.NewFolder();
            string log = Path.Combine(bin, "opened");
            // The script appends its first argument, one line per call, to the log file in the
            // same folder.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            // File.WriteAllText does not set the execute bit, so chmod is run before the script
            // can be found and run as a command.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The ':' separator is the Unix PATH form. Processes started after this inherit the
            // changed PATH.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Ui.Run(action);
                // Waits up to 50 x 100 ms = 5 s for the first line, then 200 ms more for late
                // lines. If nothing was opened, the result is an empty list.
                for (int i = 0; i < 50 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
                System.Threading.Thread.Sleep(200);
                return File.Exists(log) ? File.ReadAllLines(log).ToList() : new List<string>();
            }
            finally
            {
                // PATH is restored even when the action or the wait throws, so later tests find
                // the real opener.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        private static void WaitForCollect(Ui.Events<ProgressEventArgs> progress)
        {
            // The first loop skips events until progress is shown, the second until it is hidden
            // again. A collect that never shows progress leaves the first loop waiting on Next.
            while (!progress.Next().Data.ShowProgress) { }
            while (progress.Next().Data.ShowProgress) { }
        }

        #region Tracking documents

        [Fact]
        public void TrackingTurnedOnWhenTheCoreAsksTracksTheDroppedDocument()
        {
            NewVaultWithFonts("DejaVuSerif");
            string flyer = Document("flyer.pdf", "DejaVuSerif");
            PrefsDO prefs;
            using (var got = new Ui.Events<GetPrefsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                prefs = got.Next().Data;
            }
            using (var ask = new Ui.Events<ShowEnableDocumentTrackingDialogArgs>())
            using (var pane = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // Tracking off. pane.Next() takes the pane update that SetPrefs brings, so the
                // next read belongs to the dropped document.
                prefs.EnableDocTracking = false;
                Ui.Run(() => UICoreManager.Instance.SetPrefs(prefs));
                pane.Next();
                Ui.Run(() => UICoreManager.Instance.AddFonts(new List<string> { flyer }, new List<int>(), new List<int>(), true));
                ask.Next();
                // While the core waits for the answer to its question, the pane has no "documents"
                // category at all.
                Assert.DoesNotContain(pane.Next().Data.LibraryPaneData.Categories, c => c.Key == "documents");

                // as the main window does on Yes
                prefs.EnableDocTracking = true;
                Ui.Run(() => UICoreManager.Instance.SetPrefs(prefs));
                // The flyer dropped before the question is now tracked, so the core kept the
                // document while the question was open.
                Assert.Equal(1, pane.Next().Data.LibraryPaneData.GetDocTrackingSets("documents").Single().ItemCount);

                // with tracking on, a dropped document is tracked without asking
                string notes = Document("notes.pdf", "DejaVuSerif");
                Ui.Run(() => UICoreManager.Instance.AddFonts(new List<string> { notes }, new List<int>(), new List<int>(), true));
                Assert.Equal(2, pane.Next().Data.LibraryPaneData.GetDocTrackingSets("documents").Single().ItemCount);
                // With tracking already on, no question arrives within 500 ms.
                Assert.True(ask.None(500));
            }
        }

        [Fact]
        public void AddedDocumentShowsWithTheFontsItsFileNames()
        {
            NewVaultWithFonts("DejaVuSans", "DejaVuSans-Bold", "DejaVuSerif");
            LibraryPaneDO pane = AddDocuments(Document("flyer.pdf", "DejaVuSans-Bold", "DejaVuSerif"));

            TrackedDocumentDO flyer = ShowDocuments(pane).Single();
            Assert.Equal(Path.Combine(docs, "flyer.pdf"), flyer.Path);
            // The document names PostScript names and the answer gives display names. DejaVuSans
            // is in the vault but is not named, so it is not listed. The names are sorted because
            // the answer's order is not checked.
            Assert.Equal(new[] { "DejaVu Sans Bold", "DejaVu Serif" }, DocumentFonts(flyer.ID).Select(f => f.DisplayName).OrderBy(n => n));
        }

        [Fact]
        public void FontsDocumentsTabListsOnlyTheDocumentsUsingIt()
        {
            NewVaultWithFonts("DejaVuSans", "DejaVuSerif");
            // Two documents using different fonts. The flyer is picked by its path, because the
            // list's order is not relied on.
            TrackedDocumentDO flyer = ShowDocuments(AddDocuments(Document("flyer.pdf", "DejaVuSerif"), Document("notes.pdf", "DejaVuSans"))).First(d => d.Path.EndsWith("flyer.pdf"));
            // The flyer uses one font, so Single gives the serif font's ID.
            int serif = DocumentFonts(flyer.ID).Single().ID;

            using (var tab = new Ui.Events<UpdateFontInfoTrackedDocumentsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.GetFontDocuments(serif));
                Assert.Equal("flyer.pdf", tab.Next().Data.Documents.Single().FileName);
            }
        }

        [Fact]
        public void UpdateRereadsTheFontsOfAChangedDocument()
        {
            NewVaultWithFonts("DejaVuSans", "DejaVuSerif");
            string path = Document("flyer.pdf", "DejaVuSerif");
            int id = ShowDocuments(AddDocuments(path)).Single().ID;

            Document("flyer.pdf", "DejaVuSans");
            // The rewrite may land within the file system's timestamp resolution. Moving the time
            // a minute ahead makes sure the recorded and current times differ.
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(1));
            using (var documents = new Ui.Events<UpdateTrackedDocumentsPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.UpdateDocuments(new List<int> { id }));
                // After the update the document no longer reads as modified, and its fonts are
                // read again from the new content.
                Assert.False(documents.Next().Data.Documents.Single().IsModified);
            }
            Assert.Equal("DejaVu Sans", DocumentFonts(id).Single().DisplayName);
        }

        [Fact]
        public void DeleteAsksFirstAndRemovesOnlyWhenConfirmed()
        {
            NewVaultWithFonts("DejaVuSerif");
            int id = ShowDocuments(AddDocuments(Document("flyer.pdf", "DejaVuSerif"))).Single().ID;

            using (var warning = new Ui.Events<ShowRemoveDocumentsConfirmationEventArgs>())
            using (var documents = new Ui.Events<UpdateTrackedDocumentsPaneEventArgs>())
            {
                // With the second argument false, the core only asks: the warning carries the IDs
                // and no pane update comes within 500 ms.
                Ui.Run(() => UICoreManager.Instance.RemoveDocuments(new List<int> { id }, false));
                Assert.Equal(new[] { id }, warning.Next().Data.IDs);
                Assert.True(documents.None(500));

                // as the main window does when the user confirms
                Ui.Run(() => UICoreManager.Instance.RemoveDocuments(new List<int> { id }, true));
                Assert.Empty(documents.Next().Data.Documents);
            }
        }

        [Fact]
        public void DocumentQuickFindKeepsTheDocumentsUsingTheFont()
        {
            NewVaultWithFonts("DejaVuSans", "DejaVuSerif");
            ShowDocuments(AddDocuments(Document("flyer.pdf", "DejaVuSerif"), Document("notes.pdf", "DejaVuSans")));

            using (var documents = new Ui.Events<UpdateTrackedDocumentsPaneEventArgs>())
            {
                // Only the flyer uses DejaVu Serif, so a font-name search for "Serif" keeps that
                // one document. An empty search over "All" brings both back.
                Ui.Run(() => UICoreManager.Instance.QuickFindDocuments("Serif", "FontName"));
                Assert.EndsWith("flyer.pdf", documents.Next().Data.Documents.Single().Path);
                Ui.Run(() => UICoreManager.Instance.QuickFindDocuments(string.Empty, "All"));
                Assert.Equal(2, documents.Next().Data.Documents.Count);
            }
        }

        [Fact]
        public void OpenAndRevealHandTheDocumentAndItsFolderToTheDesktopOpener()
        {
            NewVaultWithFonts("DejaVuSerif");
            string path = Document("flyer.pdf", "DejaVuSerif");
            int id = ShowDocuments(AddDocuments(path)).Single().ID;

            // Opening hands the document's own path to xdg-open, and revealing hands over the
            // folder that holds it.
            Assert.Equal(new[] { path }, Opened(() => UICoreManager.Instance.OpenDocument(id)));
            Assert.Equal(new[] { docs }, Opened(() => UICoreManager.Instance.RevealDocInExplorer(id)));
        }

        [Fact]
        public void DocumentStaysShownWithItsFontUsageAtTheSizeTheSliderIsMovedTo()
        {
            // The variables are set before the program starts and are read by TrackTestDocument
            // inside it.
            Environment.SetEnvironmentVariable("SUITCASE_TEST_FONTS", Copy(DejaVu + "DejaVuSans.ttf", fonts));
            Environment.SetEnvironmentVariable("SUITCASE_TEST_DOCUMENT", Document("uses.pdf", "DejaVuSans"));
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                program.OnUi(TrackTestDocument);
                RunningProgram.Until(() => program.OnUi(DocumentSets), count => count != "0");
                program.OnUi(SelectDocumentSet);
                // The toolbar greys its font views, as the View menu does.
                RunningProgram.Until(() => program.OnUi(() => Program.TheMainFrame.MainToolBar.Items["tileViewButton"].Enabled.ToString()), enabled => enabled == "False");
                RunningProgram.Until(() => program.OnUi(OpenFontUsage), shown => shown == "True");
                // The user moves the slider.
                program.OnUi(() =>
                {
                    // Setting Value does not raise TrackBar.Scroll, which fires for user moves
                    // only. OnScroll is invoked by reflection so that the Scroll handlers run as
                    // after a drag.
                    PreviewSizeSlider().Value = 72;
                    typeof(TrackBar).GetMethod("OnScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(PreviewSizeSlider(), new object[] { EventArgs.Empty });
                    return null;
                });
                // The document's tile is laid out again, and its font usage is drawn at the new size.
                Func<string> shown = () => RunningProgram.Layout().GetAllSelectableItems(true).Count + " " + PreviewSizes();
                RunningProgram.Until(() => program.OnUi(shown), s => s == "1 72 72");
                // The user types a preview text: the document stays shown, with its font usage.
                program.OnUi(() =>
                {
                    RunningProgram.Descendants(Program.TheMainFrame).OfType<PreviewTextBox>().Single().Text = "Hamburg";
                    return null;
                });
                // The same string after the text change means the document was neither dropped nor
                // redrawn at another size.
                RunningProgram.Until(() => program.OnUi(shown), s => s == "1 72 72");
            }
        }

        #endregion

        #region Output and missing fonts

        [Fact]
        public void FontUsageOfADocumentWithAMissingFontIsDrawnAtThePreviewSizeAfterAStart()
        {
            // One vault folder shared by both starts, so the second start reopens what the first
            // one tracked.
            string vault = Ui.NewFolder();
            string serif = Copy(DejaVu + "DejaVuSerif.ttf", fonts);
            Copy(DejaVu + "DejaVuSans.ttf", fonts);
            // Here the whole fonts folder is added, so both DejaVuSans and DejaVuSerif enter the
            // library.
            Environment.SetEnvironmentVariable("SUITCASE_TEST_FONTS", fonts);
            Environment.SetEnvironmentVariable("SUITCASE_TEST_DOCUMENT", Document("uses.pdf", "DejaVuSans", "DejaVuSerif"));
            using (RunningProgram program = RunningProgram.Start(vault))
            {
                program.ToMainWindow();
                program.OnUi(TrackTestDocument);
                RunningProgram.Until(() => program.OnUi(DocumentSets), count => count != "0");
            }
            // Deleted between the two starts, so the second start finds the serif font missing.
            File.Delete(serif);

            using (RunningProgram program = RunningProgram.Start(vault))
            {
                // No TrackTestDocument here: the document set must come from the vault the first
                // start saved.
                RunningProgram.Until(() => program.OnUi(DocumentSets), count => count != "0");
                program.OnUi(SelectDocumentSet);
                RunningProgram.Until(() => program.OnUi(OpenFontUsage), shown => shown == "True");
                // Waits until a usage list is visible, then compares the slider value with the
                // drawn size. "48 48" passes and "48 12" fails. Two visible lists give "48,48",
                // which never equals the slider's value.
                string shownSizes = RunningProgram.Until(() => program.OnUi(PreviewSizes), s => s.Split(' ')[1] != string.Empty);
                Assert.Equal(shownSizes.Split(' ')[0], shownSizes.Split(' ')[1]);
            }
        }

        [Fact]
        public void RevealOfFontsHandsTheirFolderToTheDesktopOpener()
        {
            NewVaultWithFonts("DejaVuSerif");
            // Goes from the one document to its one font and takes that font's ID.
            int serif = DocumentFonts(ShowDocuments(AddDocuments(Document("flyer.pdf", "DejaVuSerif"))).Single().ID).Single().ID;

            // The font's copy lives in fonts, so that folder is what the opener receives.
            Assert.Equal(new[] { fonts }, Opened(() => UICoreManager.Instance.RevealFontsInExplorer(new List<int> { serif })));
        }

        [Fact]
        public void CollectForOutputCopiesTheSelectedLibrarysFontFilesIntoTheChosenFolder()
        {
            LibraryPaneDO pane = NewVaultWithFonts("DejaVuSans", "DejaVuSerif");
            string output = Ui.NewFolder();
            using (var idle = new Ui.Events<ProgressEventArgs>())
            {
                Ui.Run(() =>
                {
                    // the library pane answers the selected library, as sent by the core
                    var tree = new LibraryTreeView();
                    tree.Init();
                    tree.RegisterEvents();
                    tree.SetData(pane);
                    // The output path is the chosen folder joined with
                    // SuitcaseResources.CollectFolder, and the same path is listed in the
                    // assertion below.
                    UICoreManager.Instance.CollectFontsForOutput(Path.Combine(output, SuitcaseResources.CollectFolder));
                    tree.Nodes.Clear();
                });
                WaitForCollect(idle);
            }
            // Both vault fonts are expected there, compared by file name in sorted order.
            Assert.Equal(new[] { "DejaVuSans.ttf", "DejaVuSerif.ttf" },
                Directory.GetFiles(Path.Combine(output, SuitcaseResources.CollectFolder)).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void CollectingADocumentWithAMissingFontAsksThenCollectsTheRest()
        {
            NewVaultWithFonts("DejaVuSans", "DejaVuSerif");
            string path = Document("flyer.pdf", "DejaVuSans", "DejaVuSerif");
            int id = ShowDocuments(AddDocuments(path)).Single().ID;
            // Deleted after the document and its fonts were recorded, so one of the document's two
            // fonts is now missing.
            File.Delete(Path.Combine(fonts, "DejaVuSans.ttf"));
            string output = Ui.NewFolder();

            using (var response = new Ui.Events<CollectDocumentResponseEventArgs>())
            {
                // With the last argument false, the core only asks about the missing font, and
                // nothing is written to output yet.
                Ui.Run(() => UICoreManager.Instance.CollectDocFontsForOutput(id, output, false));
                CollectDocumentResponseDO asked = response.Next().Data;
                Assert.Equal(id, asked.DocumentID);
                Assert.Empty(Directory.GetFileSystemEntries(output));

                // as the main window does on Yes
                using (var progress = new Ui.Events<ProgressEventArgs>())
                using (var error = new Ui.Events<DisplayErrorMessageEventArgs>())
                {
                    // The retry uses the document ID and the path the core sent back, not the
                    // test's own values.
                    Ui.Run(() => UICoreManager.Instance.CollectDocFontsForOutput(asked.DocumentID, asked.Path, true));
                    WaitForCollect(progress);
                    Assert.True(error.None(500));
                }
            }
            // The collect makes a folder named after the document without its extension, holding
            // the document and a "Document fonts" folder. Only the serif font is there, since the
            // sans font was deleted.
            string collected = Path.Combine(output, "flyer");
            Assert.True(File.Exists(Path.Combine(collected, "flyer.pdf")));
            Assert.Equal(new[] { "DejaVuSerif.ttf" }, Directory.GetFiles(Path.Combine(collected, "Document fonts")).Select(Path.GetFileName));
        }

        [Fact]
        public void MissingFontIsRelinkedFromTheFolderThatHoldsItAndNoneFoundIsReported()
        {
            NewVaultWithFonts("DejaVuSerif");
            int docID = ShowDocuments(AddDocuments(Document("flyer.pdf", "DejaVuSerif"))).Single().ID;
            int serif = DocumentFonts(docID).Single().ID;
            string moved = Ui.NewFolder();
            // Moved, not deleted, so a later search of the moved folder can find the font again.
            File.Move(Path.Combine(fonts, "DejaVuSerif.ttf"), Path.Combine(moved, "DejaVuSerif.ttf"));
            using (var pane = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // SyncFonts and its pane update come before the check, so IsMissing reflects the
                // move.
                Ui.Run(() => UICoreManager.Instance.SyncFonts());
                pane.Next();
            }
            Assert.True(DocumentFonts(docID).Single().IsMissing);

            using (var response = new Ui.Events<LocateMissingFontsResponseEventArgs>())
            {
                // A new, empty folder holds no fonts: the answer is kNoMissingFontsFound and the
                // font stays missing.
                Ui.Run(() => UICoreManager.Instance.LocateMissingFonts(Ui.NewFolder(), new List<int> { serif }));
                Assert.Equal((int)AgentError.kNoMissingFontsFound, response.Next().Data.ErrorCode);
                Assert.True(DocumentFonts(docID).Single().IsMissing);

                // The folder that now holds the font gives kSuccess, and the font is no longer
                // missing afterwards.
                Ui.Run(() => UICoreManager.Instance.LocateMissingFonts(moved, new List<int> { serif }));
                Assert.Equal((int)AgentError.kSuccess, response.Next().Data.ErrorCode);
            }
            Assert.False(DocumentFonts(docID).Single().IsMissing);
        }

        #endregion
    }
}
