/*
 * Checks the font details panel by sending requests to UICoreManager.Instance through Ui.Run and
 * reading the answers from Ui.Events listeners with Next(). Most tests begin with
 * NewVaultWithFonts, which gives them a fresh vault holding the DejaVu faces, keyed by PostScript
 * name. Each test opens its listeners before it sends the request they wait for. The tests cover a
 * font's family, path and comment, its languages, the tab name, the codepoint blocks and glyph
 * filters, copying a glyph, and the QuickMatch order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// The font details panel: info, languages and comment, glyphs, QuickMatch and the tab the
    /// panel shows, over fonts added from their files.
    /// </summary>
    public class InfoTests
    {
        /// <summary>
        /// Folder the faces are added from; the number of .ttf files directly inside it decides how
        /// many fonts the vault must list before the helper returns.
        /// </summary>
        internal const string DejaVu = "/usr/share/fonts/truetype/dejavu";

        /// <summary>
        /// A new vault with the DejaVu faces added; the fonts by PostScript name.
        /// </summary>
        internal static Dictionary<string, FontDO> NewVaultWithFonts()
        {
            Ui.NewVault();
            using (var pane = new Ui.Events<UpdateFontPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.AddFontsToDefaultLibrary(new List<string> { DejaVu }));
                // Directory.GetFiles without a SearchOption looks only at the top level, so fonts
                // in subfolders are not counted.
                int count = Directory.GetFiles(DejaVu, "*.ttf").Length;
                IList<FontDO> fonts;
                // Adding fonts can update the font pane more than once, and an update may carry no
                // list or only part of one, so updates are read until one lists every file.
                do
                {
                    fonts = pane.Next().Data.Fonts;
                }
                while (fonts == null || fonts.Count < count);
                // ToDictionary throws if two fonts share a PostScript name, so each face must have
                // its own.
                return fonts.ToDictionary(f => f.PostscriptName);
            }
        }

        [Fact]
        public void InfoShowsTheFontsFileAndKeepsItsComment()
        {
            FontDO font = NewVaultWithFonts()["DejaVuSans-Bold"];
            using (var info = new Ui.Events<FontInfoUpdatedEventArgs>())
            using (var languages = new Ui.Events<GetFontSupportedLanguagesResultsEventArgs>())
            {
                // The first info answer is for the font as added, before any comment is saved.
                Ui.Run(() => UICoreManager.Instance.GetFontInfo(font.ID));
                FontInfoDO data = info.Next().Data;
                Assert.Equal("DejaVu Sans", data.Family);
                Assert.Equal(Path.Combine(DejaVu, "DejaVuSans-Bold.ttf"), data.Path);

                // The CRLF pair is part of the value so that the test also checks that line breaks
                // survive the save and reload.
                data.Comment = "Headlines\r\nonly";
                // The save is queued ahead of the reload, so the second info answer already
                // carries the new comment; the languages answer goes to its own listener.
                Ui.Run(() =>
                {
                    UICoreManager.Instance.SaveCommentText(data);
                    UICoreManager.Instance.GetFontInfo(font.ID);
                    UICoreManager.Instance.GetFontSupportedLanguages(font.ID);
                });
                Assert.Equal("Headlines\r\nonly", info.Next().Data.Comment);
                Assert.Contains(languages.Next().Data.Languages, l => l.Name == "English");
            }
        }

        [Fact]
        public void ChosenTabComesBackToThePanel()
        {
            using (var tab = new Ui.Events<UpdateFontInfoTabEventArgs>())
            {
                // The event is raised directly with the GlyphView index, as if the tab had been
                // chosen, and the panel is expected to answer with the tab's control name.
                Ui.Run(() => new FontInfoTabSelectionChangedEvent().OnEvent(this, new FontInfoTabSelectionChangedEventArgs((int)DetailsPanelType.GlyphView)));
                Assert.Equal("glyphInfoTab", tab.Next().Data.SelectedTab);
            }
        }

        [Fact]
        public void GlyphsComeFromTheCharacterMapFilteredByBlockAndName()
        {
            FontDO font = NewVaultWithFonts()["DejaVuSans"];
            using (var blocks = new Ui.Events<GetCodepointDataResultsEventArg>())
            using (var glyphs = new Ui.Events<GetFontCodepointsResultsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.GetCodepointData(font.ID));
                IList<CodepointBlock> list = blocks.Next().Data.Blocks;
                // Exactly one block comes back marked as selected.
                Assert.Single(list, b => b.Selected);
                CodepointBlock latin = list.Single(b => b.Name == "Basic Latin");
                CodepointBlock cyrillic = list.Single(b => b.Name == "Cyrillic");

                // The filter works inside one block: "digit" in Basic Latin should give '0' to
                // '9', and Enumerable.Range('0', 10) is the values 48 to 57 in that order.
                Ui.Run(() => UICoreManager.Instance.FilterGlyphs(latin.ID, font.ID, "digit"));
                Assert.Equal(Enumerable.Range('0', 10), glyphs.Next().Data.Codepoints.Select(c => c.Value));

                // An empty filter returns the whole block, so the count must equal the block's
                // numGlyphs, with every value in U+0400 to U+04FF.
                Ui.Run(() => UICoreManager.Instance.FilterGlyphs(cyrillic.ID, font.ID, string.Empty));
                IList<Codepoint> all = glyphs.Next().Data.Codepoints;
                Assert.Equal(cyrillic.numGlyphs, all.Count);
                Assert.All(all, c => Assert.InRange(c.Value, 0x400, 0x4FF));

                // The same "digit" filter finds nothing in Cyrillic, which shows the name filter
                // is applied within the chosen block only.
                Ui.Run(() => UICoreManager.Instance.FilterGlyphs(cyrillic.ID, font.ID, "digit"));
                Assert.Empty(glyphs.Next().Data.Codepoints);
            }
        }

        [Fact]
        public void CopyPutsTheGlyphOnTheClipboard()
        {
            FontDO font = NewVaultWithFonts()["DejaVuSans"];
            using (var info = new Ui.Events<FontInfoUpdatedEventArgs>())
            {
                // Copies a Cyrillic letter given as its text, with an empty second argument.
                Ui.Run(() => UICoreManager.Instance.ClipboardCopyGlyph(font.ID, string.Empty, "\u0416"));
                // The core handles requests in order, so the copy is done once this answers.
                Ui.Run(() => UICoreManager.Instance.GetFontInfo(font.ID));
                info.Next();
                // The clipboard is read through Ui.Run because WinForms clipboard access needs an
                // STA thread.
                Assert.Equal("\u0416", Ui.Run(() => Clipboard.GetText()));
            }
        }

        [Fact]
        public void QuickMatchRanksTheOtherFontsByCloseness()
        {
            Dictionary<string, FontDO> fonts = NewVaultWithFonts();
            using (var matches = new Ui.Events<GetQuickMatchResultsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.QuickMatchFont(fonts["DejaVuSans"].ID));
                // The listing order is the ranking, which the comparisons below rely on.
                List<string> names = matches.Next().Data.MatchingFonts.Select(f => f.PostscriptName).ToList();
                Assert.DoesNotContain("DejaVuSans", names);
                Assert.Contains("DejaVuSans-BoldOblique", names);
                // Bold differs in weight; Bold Oblique in weight and slant.
                Assert.True(names.IndexOf("DejaVuSans-Bold") < names.IndexOf("DejaVuSans-BoldOblique"));
            }
        }
    }
}
