/*
 * Drives a program started in its own domain by RunningProgram and checks that library-pane
 * selection, keys and menu commands reach the core, and that enablement follows them. Each test
 * goes through the EULA and the wizard to the main window, then acts through OnUi lambdas on the
 * program's UI thread. The tests poll with Until because adding fonts, creating sets and
 * activating all land later. Enablement and ShownFonts turn state into strings, which is what OnUi
 * carries back, so results are compared by plain equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Suitcase.LibraryPane.TreeView;
using Suitcase.Utils;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Menu commands and their enablement follow what the panes have selected and focused.
    /// </summary>
    public class SelectionTests
    {
        /// <summary>
        /// A const is inlined, so the lambdas that use it capture nothing, as OnUi requires.
        /// </summary>
        private const string DejaVu = "/usr/share/fonts/truetype/dejavu/";

        /// <summary>
        /// Gives each of three actions as "Name=bool", joined by commas, for example
        /// "Delete=True,ActivateFonts=False,DeactivateFonts=True".
        /// </summary>
        private static string Enablement()
        {
            EnablementManager enablement = EnablementManager.Instance;
            return string.Join(",", new[] { EnablementManager.Action.Delete, EnablementManager.Action.ActivateFonts, EnablementManager.Action.DeactivateFonts }
                .Select(action => action + "=" + enablement.Enable(action)));
        }

        [Fact]
        public void ActivateActsOnTheSelectedLibraryAndEnablementFollowsTheSelection()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                program.OnUi(() => { UICoreManager.Instance.AddFontsToDefaultLibrary(new List<string> { "/usr/share/fonts/truetype/dejavu" }); return null; });
                // Sums ItemCount over the libraries under every root node; the count stays "0"
                // until the folder's fonts have been added.
                RunningProgram.Until(() => program.OnUi(() => RunningProgram.LibraryPane().Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<Node>())
                    .Sum(n => n.DataObject.ItemCount).ToString()), count => count != "0");

                // Focus comes before SelectAll because enablement follows the focused pane as well
                // as its selection.
                program.OnUi(() => { RunningProgram.LibraryPane().Focus(); RunningProgram.LibraryPane().SelectAll(); return null; });
                // One library is selected; with nothing activated yet, Delete and ActivateFonts
                // are enabled and DeactivateFonts is not.
                Assert.Equal("1 Delete=True,ActivateFonts=True,DeactivateFonts=False",
                    program.OnUi(() => SelectionManager.Instance.SelectedLibraries.Count + " " + Enablement()));

                program.OnUi(() => { MenuAndToolbarUtils.ActivateFonts(false); return null; });
                // Polled rather than asserted, since the flip to DeactivateFonts only shows once
                // activation has gone through.
                RunningProgram.Until(() => program.OnUi(Enablement), state => state == "Delete=True,ActivateFonts=False,DeactivateFonts=True");
                // The toolbar's own buttons follow at once, with no new selection.
                Assert.Equal("False False True", program.OnUi(() => string.Join(" ", new[] { "activateTemporarilyButton", "activatePermanentlyButton", "deactivateButton" }
                    .Select(name => Program.TheMainFrame.MainToolBar.Items[name].Enabled))));
            }
        }

        /// <summary>
        /// The fonts the font pane shows, by PostScript name.
        /// </summary>
        private static string ShownFonts()
        {
            // PaneFonts is a set with no fixed order, so the names are sorted to make the string
            // comparable.
            return string.Join(",", RunningProgram.PaneFonts().Select(f => f.PostscriptName).OrderBy(n => n));
        }

        [Fact]
        public void AKeyInTheLibraryPaneSendsTheSelectionItMovesTo()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                // Two single files are added, so the pane is expected to show exactly these two
                // faces.
                program.OnUi(() => { UICoreManager.Instance.AddFontsToDefaultLibrary(new List<string> { DejaVu + "DejaVuSans.ttf", DejaVu + "DejaVuSerif.ttf" }); return null; });
                RunningProgram.Until(() => program.OnUi(ShownFonts), fonts => fonts == "DejaVuSans,DejaVuSerif");

                // A set of the serif face, which the core selects and opens for renaming; the rename
                // is cancelled.
                program.OnUi(() =>
                {
                    // The first library under the first root node is the one the set is created
                    // in.
                    Node library = RunningProgram.LibraryPane().Nodes[0].Nodes.Cast<Node>().First();
                    // The set holds only the IDs of fonts whose PostScript name is DejaVuSerif.
                    UICoreManager.Instance.CreateSet(library.DataObject.ID, RunningProgram.PaneFonts().Where(f => f.PostscriptName == "DejaVuSerif").Select(f => f.ID).ToList());
                    return null;
                });
                // Both conditions must hold together: the set is selected, so the pane shows only
                // the serif face, and its rename box is open.
                RunningProgram.Until(() => program.OnUi(() => ShownFonts() + " " + RunningProgram.LibraryPane().IsEditControlActive), shown => shown == "DejaVuSerif True");
                // EndEdit(true) cancels the rename, keeping the set's name.
                program.OnUi(() => { RunningProgram.LibraryPane().Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.IsEditing).EndEdit(true); return null; });
                // The key is sent only after the rename box has closed.
                RunningProgram.Until(() => program.OnUi(() => RunningProgram.LibraryPane().IsEditControlActive.ToString()), active => active == "False");

                // Up moves the highlight from the set the core selected to the library, and the font pane follows.
                program.OnUi(() =>
                {
                    Message up = Message.Create(RunningProgram.LibraryPane().Handle, 0x0100, (IntPtr)Keys.Up, IntPtr.Zero);
                    // PreProcessMessage is the path a key message takes before the control handles
                    // it, so the tree moves its highlight.
                    RunningProgram.LibraryPane().PreProcessMessage(ref up);
                    return null;
                });
                // Both faces shown again means the library, not the set, is now selected.
                RunningProgram.Until(() => program.OnUi(ShownFonts), fonts => fonts == "DejaVuSans,DejaVuSerif");
            }
        }

        [Fact]
        public void ANewSetCreatedWhileALibraryRenameIsOpenTakesTheNameTyped()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                // Opens a rename on the first library while the tree has focus.
                program.OnUi(() => { RunningProgram.LibraryPane().Focus(); ((Node)RunningProgram.LibraryPane().Nodes[0].Nodes[0]).BeginEdit(); return null; });
                RunningProgram.Until(() => program.OnUi(() => RunningProgram.LibraryPane().IsEditControlActive.ToString()), active => active == "True");

                // File > Create Set opens the new set's rename box, and the name typed there is the set's.
                program.OnUi(() =>
                {
                    // Single throws unless exactly one CreateSetMenuItem is among the top-level
                    // menus' items.
                    Program.TheMainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<CreateSetMenuItem>()).Single().PerformClick();
                    return null;
                });
                // Waits until exactly one child of the library is being edited.
                RunningProgram.Until(() => program.OnUi(() => RunningProgram.LibraryPane().Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Count(n => n.IsEditing).ToString()), editing => editing == "1");
                program.OnUi(() =>
                {
                    // The only visible text box in the tree is the open rename box; EndEdit(false)
                    // then commits what was typed.
                    RunningProgram.LibraryPane().Controls.OfType<TextBoxBase>().Single(t => t.Visible).Text = "Alpha";
                    RunningProgram.LibraryPane().Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.IsEditing).EndEdit(false);
                    return null;
                });
                // The library keeps its name, and its first child, the new set, takes the typed
                // name.
                RunningProgram.Until(() => program.OnUi(() => RunningProgram.LibraryPane().Nodes[0].Nodes[0].Text + ":" + RunningProgram.LibraryPane().Nodes[0].Nodes[0].Nodes[0].Text),
                    names => names == "My Fonts:Alpha");
            }
        }
    }
}
