// Stand-in for the background font core: reads font files (names through SixLabors.Fonts; OS/2, head and cmap here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SixLabors.Fonts;
using SixLabors.Fonts.WellKnownIds;

namespace Suitcase.UICoreInterface
{
    internal static class FontFile
    {
        // One record per face of the file; none if it can't be read as a font.
        public static List<UICore.FontRec> Read(string path)
        {
            var faces = new List<UICore.FontRec>();
            try
            {
                var data = File.ReadAllBytes(path);
                bool collection = Tag(data, 0) == "ttcf";
                var descriptions = collection ? FontDescription.LoadFontCollectionDescriptions(path) : new[] { FontDescription.LoadDescription(path) };
                for (int i = 0; i < descriptions.Length; i++)
                    faces.Add(Face(path, data, i, collection, descriptions[i]));
            }
            catch (Exception)
            {
                faces.Clear();
            }
            return faces;
        }

        static UICore.FontRec Face(string path, byte[] data, int index, bool collection, FontDescription d)
        {
            var tables = Tables(data, index);
            var f = new UICore.FontRec { Path = path, FaceIndex = index, Weight = 400, Width = 5 };
            f.DisplayName = d.FontNameInvariantCulture;
            f.Family = Name(d, KnownNameIds.TypographicFamilyName) ?? d.FontFamilyInvariantCulture;
            f.Style = Name(d, KnownNameIds.TypographicSubfamilyName) ?? d.FontSubFamilyNameInvariantCulture ?? "Regular";
            f.Styles.Add(f.Style);
            f.PostScriptName = Name(d, KnownNameIds.PostscriptName) ?? f.DisplayName.Replace(" ", string.Empty);
            var version = Name(d, KnownNameIds.Version) ?? string.Empty;
            f.Version = version.StartsWith("Version ", StringComparison.OrdinalIgnoreCase) ? version.Substring(8).Trim() : version;
            f.Foundry = Name(d, KnownNameIds.Manufacturer);
            int os2;
            if (tables.TryGetValue("OS/2", out os2))
            {
                f.Weight = U16(data, os2 + 4);
                f.Width = U16(data, os2 + 6);
                f.Italic = (U16(data, os2 + 62) & 1) != 0;
                f.Classification = Classification(data[os2 + 30], data[os2 + 35]);
                if (f.Foundry == null) f.Foundry = Encoding.ASCII.GetString(data, os2 + 58, 4).Trim('\0', ' ');
            }
            int head;
            if (tables.TryGetValue("head", out head)) f.Italic |= (U16(data, head + 44) & 2) != 0;
            f.Foundry = f.Foundry ?? string.Empty;
            f.Classification = f.Classification ?? string.Empty;
            f.FontType = collection ? 9 : Tag(data, 0) == "OTTO" ? 5 : Path.GetExtension(path).ToLowerInvariant() == ".otf" ? 4 : 1;
            return f;
        }

        static string Name(FontDescription d, KnownNameIds id)
        {
            try
            {
                var s = d.GetNameById(CultureInfo.InvariantCulture, id);
                return string.IsNullOrWhiteSpace(s) ? null : s.Trim();
            }
            catch (Exception)
            {
                return null;
            }
        }

        // OS/2 sFamilyClass (high byte) and PANOSE proportion.
        static string Classification(byte familyClass, byte proportion)
        {
            if (proportion == 9) return "Monospaced";
            switch (familyClass)
            {
                case 1: case 2: case 3: case 4: case 5: case 7: return "Serif";
                case 8: return "Sans Serif";
                case 9: return "Decorative";
                case 10: return "Script";
                case 12: return "Symbol";
                default: return null;
            }
        }

        public static string TypeShortName(int type)
        {
            switch (type) { case 1: return "TT"; case 4: case 5: return "OTF"; case 9: return "TTC"; default: return "--"; }
        }

        public static string TypeLongName(int type)
        {
            switch (type)
            {
                case 1: return "TrueType";
                case 4: return "OpenType - TT";
                case 5: return "OpenType - PS";
                case 9: return "TrueType Collection";
                default: return "--";
            }
        }

        #region sfnt tables

        static string Tag(byte[] d, int at)
        {
            return d.Length >= at + 4 ? Encoding.ASCII.GetString(d, at, 4) : string.Empty;
        }

        static int U16(byte[] d, int at)
        {
            return (d[at] << 8) | d[at + 1];
        }

        static int U32(byte[] d, int at)
        {
            return (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3];
        }

        static Dictionary<string, int> Tables(byte[] d, int face)
        {
            int off = Tag(d, 0) == "ttcf" ? U32(d, 12 + 4 * face) : 0;
            var tables = new Dictionary<string, int>();
            int count = U16(d, off + 4);
            for (int i = 0; i < count; i++)
                tables[Tag(d, off + 12 + 16 * i)] = U32(d, off + 12 + 16 * i + 8);
            return tables;
        }

        static bool Control(int c)
        {
            return c < 0x20 || (c >= 0x7F && c < 0xA0);
        }

        // Codepoint to glyph id, from the best Unicode subtable (format 12, else 4); control codes left out.
        public static SortedDictionary<int, int> CharacterMap(string path, int face)
        {
            var map = new SortedDictionary<int, int>();
            try
            {
                var d = File.ReadAllBytes(path);
                int cmap;
                if (!Tables(d, face).TryGetValue("cmap", out cmap)) return map;
                int best = -1, bestRank = 0;
                for (int i = 0, n = U16(d, cmap + 2); i < n; i++)
                {
                    int rec = cmap + 4 + 8 * i, platform = U16(d, rec), encoding = U16(d, rec + 2), sub = cmap + U32(d, rec + 4);
                    int format = U16(d, sub);
                    bool unicode = platform == 0 || (platform == 3 && (encoding == 1 || encoding == 10));
                    int rank = !unicode ? 0 : format == 12 ? 2 : format == 4 ? 1 : 0;
                    if (rank > bestRank) { best = sub; bestRank = rank; }
                }
                if (bestRank == 2)
                {
                    for (int g = 0, n = U32(d, best + 12); g < n; g++)
                    {
                        int at = best + 16 + 12 * g, start = U32(d, at), end = U32(d, at + 4), glyph = U32(d, at + 8);
                        for (int c = start; c <= end && c <= 0x10FFFF; c++) if (glyph + c - start != 0 && !Control(c)) map[c] = glyph + c - start;
                    }
                }
                else if (bestRank == 1)
                {
                    int segs = U16(d, best + 6) / 2, ends = best + 14, starts = ends + 2 * segs + 2, deltas = starts + 2 * segs, ranges = deltas + 2 * segs;
                    for (int s = 0; s < segs; s++)
                    {
                        int start = U16(d, starts + 2 * s), end = U16(d, ends + 2 * s), delta = U16(d, deltas + 2 * s), range = U16(d, ranges + 2 * s);
                        for (int c = start; c <= end && c != 0xFFFF; c++)
                        {
                            int glyph = range == 0 ? c : U16(d, ranges + 2 * s + range + 2 * (c - start));
                            if (range != 0 && glyph == 0) continue;
                            glyph = (glyph + delta) & 0xFFFF;
                            if (glyph != 0 && !Control(c)) map[c] = glyph;
                        }
                    }
                }
            }
            catch (Exception)
            {
                map.Clear();
            }
            return map;
        }

        #endregion

        #region Unicode blocks and languages

        public static readonly List<Tuple<int, int, string>> Blocks = (
            "0000-007F Basic Latin;0080-00FF Latin-1 Supplement;0100-017F Latin Extended-A;0180-024F Latin Extended-B;0250-02AF IPA Extensions;" +
            "02B0-02FF Spacing Modifier Letters;0300-036F Combining Diacritical Marks;0370-03FF Greek and Coptic;0400-04FF Cyrillic;" +
            "0500-052F Cyrillic Supplement;0530-058F Armenian;0590-05FF Hebrew;0600-06FF Arabic;0700-074F Syriac;0900-097F Devanagari;" +
            "0980-09FF Bengali;0E00-0E7F Thai;10A0-10FF Georgian;1100-11FF Hangul Jamo;1E00-1EFF Latin Extended Additional;1F00-1FFF Greek Extended;" +
            "2000-206F General Punctuation;2070-209F Superscripts and Subscripts;20A0-20CF Currency Symbols;2100-214F Letterlike Symbols;" +
            "2150-218F Number Forms;2190-21FF Arrows;2200-22FF Mathematical Operators;2300-23FF Miscellaneous Technical;2400-243F Control Pictures;" +
            "2460-24FF Enclosed Alphanumerics;2500-257F Box Drawing;2580-259F Block Elements;25A0-25FF Geometric Shapes;2600-26FF Miscellaneous Symbols;" +
            "2700-27BF Dingbats;2800-28FF Braille Patterns;2C60-2C7F Latin Extended-C;2E00-2E7F Supplemental Punctuation;3000-303F CJK Symbols and Punctuation;" +
            "3040-309F Hiragana;30A0-30FF Katakana;3100-312F Bopomofo;3130-318F Hangul Compatibility Jamo;3400-4DBF CJK Unified Ideographs Extension A;" +
            "4E00-9FFF CJK Unified Ideographs;A720-A7FF Latin Extended-D;AC00-D7AF Hangul Syllables;E000-F8FF Private Use Area;" +
            "F900-FAFF CJK Compatibility Ideographs;FB00-FB4F Alphabetic Presentation Forms;FB50-FDFF Arabic Presentation Forms-A;" +
            "FE70-FEFF Arabic Presentation Forms-B;FF00-FFEF Halfwidth and Fullwidth Forms;FFF0-FFFF Specials;" +
            "1D400-1D7FF Mathematical Alphanumeric Symbols;1F300-1F5FF Miscellaneous Symbols and Pictographs;1F600-1F64F Emoticons;" +
            "20000-2A6DF CJK Unified Ideographs Extension B;0000-10FFFF Other")
            .Split(';').Select(b => Tuple.Create(Convert.ToInt32(b.Substring(0, b.IndexOf('-')), 16),
                Convert.ToInt32(b.Substring(b.IndexOf('-') + 1, b.IndexOf(' ') - b.IndexOf('-') - 1), 16), b.Substring(b.IndexOf(' ') + 1))).ToList();

        // Block ids are 1-based positions in Blocks; 0 is the whole font.
        public static int BlockOf(int codepoint)
        {
            return Blocks.FindIndex(b => codepoint >= b.Item1 && codepoint <= b.Item2) + 1;
        }

        public static string CodepointName(int c)
        {
            if (c >= 'A' && c <= 'Z') return "LATIN CAPITAL LETTER " + (char)c;
            if (c >= 'a' && c <= 'z') return "LATIN SMALL LETTER " + char.ToUpperInvariant((char)c);
            if (c >= '0' && c <= '9') return "DIGIT " + new[] { "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE" }[c - '0'];
            if (c == ' ') return "SPACE";
            return Blocks[BlockOf(c) - 1].Item3.ToUpperInvariant() + " U+" + c.ToString("X4");
        }

        // Name, variants and the letters a font needs for it; '+' adds the basic Latin letters.
        public static readonly string[][] Languages =
        {
            new[] { "English", "en-US en-GB en-AU en-CA", "+" },
            new[] { "French", "fr-FR fr-CA fr-BE fr-CH", "+àâçéèêëîïôœùûüÿ" },
            new[] { "German", "de-DE de-AT de-CH", "+äöüßÄÖÜ" },
            new[] { "Spanish", "es-ES es-MX es-AR", "+áéíñóúü¿¡" },
            new[] { "Italian", "it-IT it-CH", "+àèéìòù" },
            new[] { "Portuguese", "pt-PT pt-BR", "+ãõçáâêô" },
            new[] { "Dutch", "nl-NL nl-BE", "+ëïé" },
            new[] { "Swedish", "sv-SE", "+åäöÅÄÖ" },
            new[] { "Danish", "da-DK", "+æøåÆØÅ" },
            new[] { "Norwegian", "nb-NO nn-NO", "+æøåÆØÅ" },
            new[] { "Finnish", "fi-FI", "+äöÄÖ" },
            new[] { "Polish", "pl-PL", "+ąćęłńóśźżĄĆĘŁŃÓŚŹŻ" },
            new[] { "Czech", "cs-CZ", "+áčďéěíňóřšťúůýž" },
            new[] { "Hungarian", "hu-HU", "+áéíóöőúüű" },
            new[] { "Turkish", "tr-TR", "+çğıöşüİ" },
            new[] { "Romanian", "ro-RO", "+ăâîșț" },
            new[] { "Croatian", "hr-HR", "+čćđšž" },
            new[] { "Vietnamese", "vi-VN", "+ăâđêôơưạảếềệọộớờợụủứừự" },
            new[] { "Greek", "el-GR", "αβγδεζηθικλμνξοπρστυφχψω" },
            new[] { "Russian", "ru-RU", "абвгдеёжзийклмнопрстуфхцчшщъыьэюя" },
            new[] { "Ukrainian", "uk-UA", "абвгґдеєжзиіїйклмнопрстуфхцчшщьюя" },
            new[] { "Bulgarian", "bg-BG", "абвгдежзийклмнопрстуфхцчшщъьюя" },
            new[] { "Hebrew", "he-IL", "אבגדהוזחטיכלמנסעפצקרשת" },
            new[] { "Arabic", "ar-SA ar-EG ar-AE", "ابتثجحخدذرزسشصضطظعغفقكلمنهوي" },
            new[] { "Thai", "th-TH", "กขคงจฉชซญดตถทนบปผพฟภมยรลวศสหอฮ" },
            new[] { "Hindi", "hi-IN", "अआइईउऊएऐओऔकखगघचछजझटठडढणतथदधनपफबभमयरलवशषसह" },
            new[] { "Japanese", "ja-JP", "あいうえおかきくけこアイウエオカキクケコ日本語" },
            new[] { "Chinese (Simplified)", "zh-CN zh-SG", "的一是不了人我在有他这中大来上国" },
            new[] { "Chinese (Traditional)", "zh-TW zh-HK", "的一是不了人我在有他這中大來上國" },
            new[] { "Korean", "ko-KR", "가나다라마바사아자차카타파하한국어" },
        };

        public static bool Covers(ICollection<int> codepoints, string letters)
        {
            if (letters.StartsWith("+")) letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz" + letters.Substring(1);
            return letters.All(ch => codepoints.Contains(ch));
        }

        #endregion
    }
}
