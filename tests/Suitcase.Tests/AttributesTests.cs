/*
 * The tests drive attribute editing through UICoreManager requests and check the core's answers in
 * two ways: as GetAttributesResponseDO data, and as the rows of an AttributesDialog that is filled
 * with that data. Attributes asks for one font's attributes, AddTag creates a tag and names it,
 * and List finds a dialog's list by walking the control tree. One test starts the whole program,
 * selects a tile and opens the dialog from the menu. It then reads the dialog through DialogTags,
 * which turns the font count and tag rows into a short string and tags the row held in the static
 * marked field. The states "all" and "none" are compared as plain strings throughout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Suitcase.FontPane.TileView;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Edit Attributes: the attributes dialog over the selected fonts, and the attribute lists of
    /// the find rows, which follow every change.
    /// </summary>
    public class AttributesTests
    {
        /// <summary>
        /// Sends only this font's ID, with empty library and set lists, and returns the data of the
        /// next answer read from answers. Callers use it both to start the exchange and to reread
        /// the state after changes, as the rename test does in its final assertion.
        /// </summary>
        private static GetAttributesResponseDO Attributes(Ui.Events<GetAttributesEventArgs> answers, FontDO font)
        {
            Ui.Run(() => UICoreManager.Instance.GetAttributes(new List<int> { font.ID }, new List<int>(), new List<int>(), new List<int>()));
            return answers.Next().Data;
        }

        /// <summary>
        /// A new tag named by the inline rename that follows AddAttribute.
        /// </summary>
        private static int AddTag(Ui.Events<GetAttributesEventArgs> answers, string name)
        {
            // The rename event carries the new tag's ID. Reading it here lets the following
            // RenameAttribute name the tag that AddAttribute just made, and gives the caller an ID
            // to assign or delete later.
            using (var rename = new Ui.Events<RenameAttributeEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.AddAttribute("tags"));
                // One answers.Next() follows each of the two requests and its data is dropped, so
                // the caller's next read from answers comes after the rename, not before it.
                answers.Next();
                int id = rename.Next().Data.AttributeID;
                Ui.Run(() => UICoreManager.Instance.RenameAttribute(id, "tags", name));
                answers.Next();
                return id;
            }
        }

        /// <summary>
        /// Depth-first search for the AttributesListView whose Tag equals type, such as "tags" or
        /// "foundries", or null if none matches. A child that is itself a list with another tag is
        /// passed over without searching inside it.
        /// </summary>
        private static AttributesListView List(Control parent, string type)
        {
            foreach (Control child in parent.Controls)
            {
                AttributesListView list = child as AttributesListView ?? List(child, type);
                if (list != null && (string)list.Tag == type)
                {
                    return list;
                }
            }
            return null;
        }

        [Fact]
        public void DialogListsTheAttributesOfTheSelectedFonts()
        {
            Dictionary<string, FontDO> fonts;
            int library;
            // libraries is created before NewVaultWithFonts and read after it, so the library ID
            // comes from the pane update that follows the new vault.
            using (var libraries = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                fonts = InfoTests.NewVaultWithFonts();
                library = libraries.Next().Data.LibraryPaneData.GetLibraries()[0].ID;
            }
            using (var answers = new Ui.Events<GetAttributesEventArgs>())
            {
                // The menu item sends the selected fonts with the selected library; the fonts win.
                Ui.Run(() => UICoreManager.Instance.GetAttributes(new List<int> { fonts["DejaVuSans"].ID }, new List<int> { library }, new List<int>(), new List<int>()));
                GetAttributesResponseDO data = answers.Next().Data;
                Assert.Equal(1, data.NumFontIDs);
                // "all" because the one font sent belongs to this foundry and it is the only font
                // counted.
                Assert.Equal("all", data.Foundries.Single(f => f.name == "DejaVu fonts team").state);

                // A refresh while the dialog is open rebuilds its lists.
                AttributesDialog dialog = Ui.Run(() => new AttributesDialog());
                try
                {
                    AttributesListView foundries = Ui.Run(() => List(dialog, "foundries"));
                    Ui.Run(() =>
                    {
                        // foundries.Parent is its TabPage and that page's Parent is the
                        // TabControl. SetData is called twice with the same data, so the assertion
                        // below fails if the second call adds rows instead of rebuilding: each
                        // foundry must appear once, in the answer's order.
                        dialog.Show();
                        ((TabControl)foundries.Parent.Parent).SelectedTab = (TabPage)foundries.Parent;
                        dialog.SetData(data);
                        dialog.SetData(data);
                    });
                    Assert.Equal(data.Foundries.Select(f => f.name), Ui.Run(() => foundries.Items.Cast<ListViewItem>().Select(i => i.Text).ToList()));
                    int row = data.Foundries.IndexOf(data.Foundries.Single(f => f.name == "DejaVu fonts team"));
                    // Column 1 of each row holds an embedded CheckBox. The row index taken from
                    // data.Foundries matches the list only because the order was asserted just
                    // above.
                    Assert.Equal(CheckState.Checked, Ui.Run(() => ((CheckBox)foundries.GetEmbeddedControl(1, row)).CheckState));
                }
                finally
                {
                    Ui.Run(() => dialog.Dispose());
                }
            }
        }

        [Fact]
        public void AssignedAndRemovedAttributesFollowInTheFindRows()
        {
            Dictionary<string, FontDO> fonts = InfoTests.NewVaultWithFonts();
            FontDO font = fonts["DejaVuSerif"];
            using (var answers = new Ui.Events<GetAttributesEventArgs>())
            using (var findRows = new Ui.Events<SetAdvancedFindFontAttributesEventArgs>())
            {
                // data is kept from this first answer for the classification IDs used further
                // down.
                GetAttributesResponseDO data = Attributes(answers, font);
                int tag = AddTag(answers, "Body");
                // Creating the tag also changes the find rows' tag list, which arrives as the
                // first SetAdvancedFindFontAttributes event.
                Assert.Contains("Body", findRows.Next().Data.Tags);

                // No font list is passed with the tag ID. The assertions expect the change to
                // apply to the font of the earlier GetAttributes request, so its state becomes
                // "all".
                Ui.Run(() => UICoreManager.Instance.AddAttributeToFonts(tag, "tags"));
                Assert.Equal("all", answers.Next().Data.Tags.Single(t => t.id == tag).state);
                Ui.Run(() => UICoreManager.Instance.RemoveAttributeFromFonts(tag, "tags"));
                Assert.Equal("none", answers.Next().Data.Tags.Single(t => t.id == tag).state);

                // A classification is a single choice: assigning one takes the other away.
                int serif = data.Classifications.Single(c => c.name == "Serif").id;
                int script = data.Classifications.Single(c => c.name == "Script").id;
                Ui.Run(() => UICoreManager.Instance.AssignAttribute(serif, "classifications"));
                answers.Next();
                Ui.Run(() => UICoreManager.Instance.AssignAttribute(script, "classifications"));
                IList<GetAttributesResponseDO.Attribute> states = answers.Next().Data.Classifications;
                Assert.Equal("none", states.Single(c => c.id == serif).state);
                Assert.Equal("all", states.Single(c => c.id == script).state);
            }
        }

        [Fact]
        public void RenameToANameThatExistsFails()
        {
            FontDO font = InfoTests.NewVaultWithFonts()["DejaVuSans"];
            using (var answers = new Ui.Events<GetAttributesEventArgs>())
            using (var failed = new Ui.Events<RenameAttributeFailedEventArgs>())
            {
                Attributes(answers, font);
                AddTag(answers, "Body");
                int other = AddTag(answers, "Display");

                // Renames "Display" to a name another tag already has. The failure event must
                // arrive before the list is read again.
                Ui.Run(() => UICoreManager.Instance.RenameAttribute(other, "tags", "Body"));
                failed.Next();
                // Both names are unchanged and keep their order, so the refused rename altered
                // neither tag.
                Assert.Equal(new[] { "Body", "Display" }, Attributes(answers, font).Tags.Select(t => t.name));
            }
        }

        /// <summary>
        /// The open attributes dialog's font count and the tags it lists with their states:
        /// "1 untitled=all".
        /// </summary>
        private static string DialogTags()
        {
            // Only a visible dialog counts. With none, the result is the empty string, which does
            // not equal any of the full strings the callers wait for.
            AttributesDialog dialog = Application.OpenForms.OfType<AttributesDialog>().FirstOrDefault(f => f.Visible);
            if (dialog == null)
            {
                return string.Empty;
            }
            // numFonts is private, so it is read by reflection. If the field is missing, GetField
            // returns null and GetValue throws. With one font and no tags the result is "1 "
            // (count, space, empty join). With one tag it is, for example, "1 untitled=none".
            int fonts = (int)typeof(AttributesDialog).GetField("numFonts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            // The comparison with marked is by reference: a row stays tagged " (before)" while the
            // list still holds that same ListViewItem object.
            return fonts + " " + string.Join(",", List(dialog, "tags").Items.Cast<ListViewItem>()
                .Select(i => i.Text + "=" + ((GetAttributesResponseDO.Attribute)i.Tag).state + (i == marked ? " (before)" : string.Empty)));
        }

        /// <summary>
        /// A row as it was before a request, until the core's answer rebuilds the list.
        /// </summary>
        private static ListViewItem marked;

        [Fact]
        public void ARefusedRenameLeavesTheDialogOnTheFontsItWasOpenedFor()
        {
            using (RunningProgram program = RunningProgram.Start())
            {
                program.ToMainWindow();
                program.OnUi(() =>
                {
                    UICoreManager.Instance.AddFontsToDefaultLibrary(new List<string> { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", "/usr/share/fonts/truetype/dejavu/DejaVuSerif.ttf" });
                    return null;
                });
                // A click on the first of the library's two tiles, then Edit > Edit Attributes.
                RunningProgram.Until(() => program.OnUi(() =>
                {
                    // The click sits inside the polled function, so it is repeated until exactly
                    // one font is selected. The count is returned as a string, the result type
                    // every OnUi body here gives, or null when there is nothing to read.
                    TileView tiles = RunningProgram.FontPane();
                    tiles.Focus();
                    RunningProgram.Click(tiles, 60, 60);
                    return SelectionManager.Instance.SelectedFonts.Count.ToString();
                }), selected => selected == "1");
                program.OnUi(() =>
                {
                    // Looks through every top-level menu's drop-down for the one
                    // EditAttributesMenuItem. Single throws if there is none or more than one.
                    Program.TheMainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<EditAttributesMenuItem>()).Single().PerformClick();
                    return null;
                });
                // One font counted and no tags yet.
                RunningProgram.Until(() => program.OnUi(DialogTags), tags => tags == "1 ");

                // A new tag on the Tags tab, whose rename to an empty name the core refuses.
                program.OnUi(() =>
                {
                    AttributesListView tags = List(Application.OpenForms.OfType<AttributesDialog>().Single(), "tags");
                    ((TabControl)tags.Parent.Parent).SelectedTab = (TabPage)tags.Parent;
                    UICoreManager.Instance.AddAttribute("tags");
                    return null;
                });
                // The new tag is named untitled, and it is not yet on the selected font.
                RunningProgram.Until(() => program.OnUi(DialogTags), tags => tags == "1 untitled=none");
                program.OnUi(() =>
                {
                    // The row is remembered before the rename request, so the wait below can tell
                    // when the list has been rebuilt.
                    marked = List(Application.OpenForms.OfType<AttributesDialog>().Single(), "tags").Items[0];
                    UICoreManager.Instance.RenameAttribute(((GetAttributesResponseDO.Attribute)marked.Tag).id, "tags", string.Empty);
                    return null;
                });
                // The refused rename is answered by clicking a button labelled OK. Click is
                // repeated until it returns true.
                RunningProgram.Until(() => program.Click("OK"), clicked => clicked);
                // The wait ends once the marked row is gone. The assertion then requires the count
                // to still be 1 and the tag unchanged after the refusal.
                Assert.Equal("1 untitled=none", RunningProgram.Until(() => program.OnUi(DialogTags), tags => !tags.Contains("(before)")));

                // The next tick goes to that font only.
                program.OnUi(() =>
                {
                    AttributesListView tags = List(Application.OpenForms.OfType<AttributesDialog>().Single(), "tags");
                    marked = tags.Items[0];
                    ((CheckBox)tags.GetEmbeddedControl(1, 0)).CheckState = CheckState.Checked;
                    return null;
                });
                // The condition ignores the checkbox's own change and waits for a rebuilt list, so
                // the state read is the core's answer.
                Assert.Equal("1 untitled=all", RunningProgram.Until(() => program.OnUi(DialogTags), tags => !tags.Contains("(before)")));
            }
        }

        [Fact]
        public void DeleteAsksThenTakesTheAttributeFromTheDialogAndTheFindRows()
        {
            FontDO font = InfoTests.NewVaultWithFonts()["DejaVuSans"];
            using (var answers = new Ui.Events<GetAttributesEventArgs>())
            using (var findRows = new Ui.Events<SetAdvancedFindFontAttributesEventArgs>())
            {
                Attributes(answers, font);
                int tag = AddTag(answers, "Body");
                Assert.Contains("Body", findRows.Next().Data.Tags);
                // Read again after the tag was added, so data holds Body, which is then the only
                // row and is selected below.
                GetAttributesResponseDO data = Attributes(answers, font);
                AttributesDialog dialog = Ui.Run(() => new AttributesDialog());
                try
                {
                    bool asked = Ui.Run(() =>
                    {
                        dialog.Show();
                        dialog.SetData(data);
                        AttributesListView tags = List(dialog, "tags");
                        ((TabControl)tags.Parent.Parent).SelectedTab = (TabPage)tags.Parent;
                        tags.Items[0].Selected = true;
                        // The confirmation is answered by its default button, as a user does.
                        bool shown = false;
                        // This is a Windows Forms timer, whose Tick runs on the message loop that
                        // a modal dialog keeps running. So it can find and answer the confirmation
                        // while DeleteSelectedItems is still waiting for it.
                        using (var timer = new Timer { Interval = 100 })
                        {
                            timer.Tick += (s, e) =>
                            {
                                // The confirmation is taken to be any open modal form with an
                                // accept button. The timer is stopped before the click so the same
                                // dialog is never clicked twice.
                                Form confirmation = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null);
                                if (confirmation != null)
                                {
                                    timer.Stop();
                                    shown = true;
                                    ((Button)confirmation.AcceptButton).PerformClick();
                                }
                            };
                            timer.Start();
                            tags.DeleteSelectedItems();
                        }
                        // false when DeleteSelectedItems returned without a modal form ever being
                        // seen, which fails Assert.True below.
                        return shown;
                    });
                    Assert.True(asked);
                    Assert.DoesNotContain(answers.Next().Data.Tags, t => t.id == tag);
                    Assert.DoesNotContain("Body", findRows.Next().Data.Tags);
                }
                finally
                {
                    Ui.Run(() => dialog.Dispose());
                }
            }
        }
    }
}
