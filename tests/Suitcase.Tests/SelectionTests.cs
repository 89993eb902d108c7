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
                RunningProgram.Until(() => program.OnUi(() => RunningProgram.LibraryPane().Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<Node>())
                    .Sum(n => n.DataObject.ItemCount).ToString()), count => count != "0");

                program.OnUi(() => { RunningProgram.LibraryPane().Focus(); RunningProgram.LibraryPane().SelectAll(); return null; });
                Assert.Equal("1 Delete=True,ActivateFonts=True,DeactivateFonts=False",
                    program.OnUi(() => SelectionManager.Instance.SelectedLibraries.Count + " " + Enablement()));

                program.OnUi(() => { MenuAndToolbarUtils.ActivateFonts(false); return null; });
                RunningProgram.Until(() => program.OnUi(Enablement), state => state == "Delete=True,ActivateFonts=False,DeactivateFonts=True");
            }
        }
    }
}
