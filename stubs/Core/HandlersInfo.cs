// Stand-in for the background font core: font info, glyphs, quick match and attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Suitcase.UICoreInterface
{
    public partial class UICore
    {
        static readonly string[] AttributeTypes = { "classifications", "foundries", "styles", "tags" };
        readonly Dictionary<int, SortedDictionary<int, int>> cmaps = new Dictionary<int, SortedDictionary<int, int>>();
        List<int> attributeTargets = new List<int>();
        int selectedCodepoint = -1;

        void RegisterInfoHandlers()
        {
            On("GetFontInfo", r => SendFontInfo(Font((int?)r["id"] ?? 0)));
            On("SetComment", r =>
            {
                var f = Font((int?)r["id"] ?? 0);
                if (f != null) f.Comment = ((string)r["comment"] ?? string.Empty).Replace("\r\n", "\n");
            });
            On("GetFontSupportedLanguages", r =>
            {
                var map = CharacterMap(Font((int?)r["id"] ?? 0));
                var languages = FontFile.Languages.Where(l => FontFile.Covers(map.Keys, l[2]))
                    .Select(l => new JObject { ["name"] = l[0], ["variants"] = new JArray(l[1].Split(' ')) });
                Send("GetFontSupportedLanguagesResults", new JObject { ["id"] = r["id"], ["languages"] = new JArray(languages) });
            });
            On("GetFontCodepointData", r =>
            {
                var f = Font((int?)r["id"] ?? 0);
                var map = CharacterMap(f);
                int selectedBlock = map.ContainsKey(selectedCodepoint) ? FontFile.BlockOf(selectedCodepoint) : 0;
                var blocks = new JArray(new JObject { ["ID"] = 0, ["Name"] = "Entire Font", ["Selected"] = selectedBlock == 0, ["numGlyphs"] = map.Count, ["localize"] = true });
                foreach (var b in map.Keys.GroupBy(FontFile.BlockOf).OrderBy(g => g.Key))
                    blocks.Add(new JObject { ["ID"] = b.Key, ["Name"] = FontFile.Blocks[b.Key - 1].Item3, ["Selected"] = b.Key == selectedBlock, ["numGlyphs"] = b.Count(), ["localize"] = false });
                Send("GetFontCodepointDataResults", new JObject { ["path"] = f != null ? f.Path : null, ["codepointBlocks"] = blocks, ["codepoints"] = new JArray() });
            });
            On("GetFontCodepointsByPartialName", r =>
            {
                var f = Font((int?)r["id"] ?? 0);
                int block = (int?)r["codepointBlockID"] ?? 0;
                var part = (string)r["partialName"] ?? string.Empty;
                var codepoints = new JArray();
                foreach (var cp in CharacterMap(f))
                {
                    if (block != 0 && FontFile.BlockOf(cp.Key) != block) continue;
                    var name = FontFile.CodepointName(cp.Key);
                    if (part.Length > 0 && name.IndexOf(part, StringComparison.OrdinalIgnoreCase) < 0 && char.ConvertFromUtf32(cp.Key) != part) continue;
                    codepoints.Add(new JObject { ["Value"] = cp.Key, ["Name"] = name, ["GlyphID"] = cp.Value, ["Keystroke"] = Keystroke(cp.Key), ["Selected"] = cp.Key == selectedCodepoint });
                }
                Send("GetFontCodepointsByPartialNameResults", new JObject { ["path"] = f != null ? f.Path : null, ["codepoints"] = codepoints });
            });
            On("SetSelectedGlyphCodepoint", r => selectedCodepoint = (int?)r["id"] ?? -1);
            On("CopyGlyph", r => CopyToClipboard((string)r["rtfValue"], (string)r["plainTextValue"]));
            On("GetQuickMatch", r =>
            {
                var f = Font((int?)r["id"] ?? 0);
                var matches = f == null ? new List<FontRec>() : state.Fonts.Where(o => o.Id != f.Id && !o.Corrupt)
                    .OrderBy(o => Distance(f, o)).ThenBy(o => o.DisplayName).Take(20).ToList();
                Send("UpdateQuickMatch", new JObject { ["matchingFonts"] = new JArray(matches.Select(FontJson)) });
            });

            On("GetAttributes", r =>
            {
                // Selected fonts are the target; the selected containers only when no font is.
                attributeTargets = (Ints(r["ids"]).Count > 0 ? Resolve(new JObject { ["ids"] = r["ids"] }) : Resolve(r)).Select(f => f.Id).ToList();
                SendAttributes();
            });
            On("AssignAttribute", r => ChangeAttribute(r, true));
            On("AddAttributeToFonts", r => ChangeAttribute(r, true));
            On("RemoveAttributeFromFonts", r => ChangeAttribute(r, false));
            On("AddAttribute", r =>
            {
                var type = (string)r["attributeType"];
                if (!AttributeTypes.Contains(type)) return;
                var name = "untitled";
                for (int n = 2; state.Attributes.Any(a => a.Type == type && a.Name == name); n++) name = "untitled " + n;
                var attr = new AttrRec { Id = state.NextId++, Type = type, Name = name };
                state.Attributes.Add(attr);
                SendAttributes();
                Send("RenameAttribute", new JObject { ["attributeID"] = attr.Id, ["attributeType"] = type });
            });
            On("RenameAttribute", r =>
            {
                var attr = Attribute(r);
                var name = ((string)r["name"] ?? string.Empty).Trim();
                if (attr == null || attr.Locked || name.Length == 0 || state.Attributes.Any(a => a != attr && a.Type == attr.Type && a.Name == name))
                {
                    Send("RenameAttributeFailed", new JObject());
                    return;
                }
                foreach (var f in state.Fonts) SetAttribute(f, attr.Type, attr.Name, false, name);
                attr.Name = name;
                SendAttributes();
                SendAttributesList();
            });
            On("RemoveAttributes", r =>
            {
                var ids = Ints(r["attributeIDs"]);
                foreach (var attr in state.Attributes.Where(a => ids.Contains(a.Id) && !a.Locked).ToList())
                {
                    foreach (var f in state.Fonts) SetAttribute(f, attr.Type, attr.Name, false);
                    state.Attributes.Remove(attr);
                }
                SendAttributes();
                SendAttributesList();
            });
        }

        #region Font info and glyphs

        void SendFontInfo(FontRec f)
        {
            if (f == null) return;
            var info = new JObject
            {
                ["id"] = f.Id, ["displayName"] = f.DisplayName, ["postScriptName"] = f.PostScriptName, ["type"] = FontFile.TypeLongName(f.FontType),
                ["styles"] = new JArray(f.Styles), ["foundry"] = f.Foundry, ["family"] = f.Family, ["version"] = f.Version,
                ["fontSense"] = FontSense(f), ["libraries"] = new JArray(LibrariesOf(f)), ["path"] = f.Path, ["comment"] = f.Comment,
                ["classification"] = f.Classification, ["tags"] = new JArray(f.Tags),
            };
            var reply = (JObject)info.DeepClone();
            reply["fontInfo"] = info;
            Send("UpdateFontInfo", reply);
        }

        // A checksum of the names that tell one version of a face from another.
        static uint FontSense(FontRec f)
        {
            uint hash = 2166136261;
            foreach (var ch in f.PostScriptName + "|" + f.Version) hash = (hash ^ ch) * 16777619;
            return hash;
        }

        SortedDictionary<int, int> CharacterMap(FontRec f)
        {
            if (f == null || f.Corrupt || f.Missing) return new SortedDictionary<int, int>();
            SortedDictionary<int, int> map;
            if (!cmaps.TryGetValue(f.Id, out map)) cmaps[f.Id] = map = FontFile.CharacterMap(f.Path, f.FaceIndex);
            return map;
        }

        static string Keystroke(int c)
        {
            if (c < 0x21 || c > 0x7E) return string.Empty;
            return char.IsUpper((char)c) ? "Shift+" + (char)c : ((char)c).ToString();
        }

        // The clipboard wants a single-threaded apartment.
        static void CopyToClipboard(string rtf, string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var thread = new Thread(() =>
            {
                try
                {
                    var data = new DataObject();
                    data.SetData(DataFormats.UnicodeText, text);
                    if (!string.IsNullOrEmpty(rtf)) data.SetData(DataFormats.Rtf, rtf);
                    Clipboard.SetDataObject(data, true);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("UICore: clipboard: " + e.Message);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join(5000);
        }

        static double Distance(FontRec a, FontRec b)
        {
            double d = Math.Abs(a.Weight - b.Weight) / 100.0 + Math.Abs(a.Width - b.Width) + (a.Italic != b.Italic ? 2 : 0);
            if (a.FontType != b.FontType) d += 1;
            if (a.Classification != b.Classification) d += 1;
            if (a.Family != b.Family) d += 1 + (double)Distance(a.Family ?? string.Empty, b.Family ?? string.Empty) / Math.Max(1, Math.Max((a.Family ?? "").Length, (b.Family ?? "").Length));
            return d;
        }

        static int Distance(string s, string t)
        {
            var row = Enumerable.Range(0, t.Length + 1).ToArray();
            for (int i = 1; i <= s.Length; i++)
            {
                int prev = row[0];
                row[0] = i;
                for (int j = 1; j <= t.Length; j++)
                {
                    int cur = row[j];
                    row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), prev + (char.ToLowerInvariant(s[i - 1]) == char.ToLowerInvariant(t[j - 1]) ? 0 : 1));
                    prev = cur;
                }
            }
            return row[t.Length];
        }

        #endregion

        #region Attributes

        void EnsureAttribute(string type, string name)
        {
            if (string.IsNullOrEmpty(name) || state.Attributes.Any(a => a.Type == type && a.Name == name)) return;
            state.Attributes.Add(new AttrRec { Id = state.NextId++, Type = type, Name = name });
        }

        AttrRec Attribute(JObject r)
        {
            int id = (int?)r["attributeID"] ?? 0;
            return state.Attributes.FirstOrDefault(a => a.Id == id && a.Type == (string)r["attributeType"]);
        }

        static bool HasAttribute(FontRec f, string type, string name)
        {
            switch (type)
            {
                case "classifications": return f.Classification == name;
                case "foundries": return f.Foundry == name;
                case "styles": return f.Styles.Contains(name);
                default: return f.Tags.Contains(name);
            }
        }

        // Adds, removes or (with newName) renames one attribute value on a font.
        static void SetAttribute(FontRec f, string type, string name, bool on, string newName = null)
        {
            bool had = HasAttribute(f, type, name);
            if (newName != null && !had) return;
            if (newName != null) on = true;
            var value = newName ?? name;
            switch (type)
            {
                case "classifications": if (on) f.Classification = value; else if (had) f.Classification = string.Empty; break;
                case "foundries": if (on) f.Foundry = value; else if (had) f.Foundry = string.Empty; break;
                default:
                    var list = type == "styles" ? f.Styles : f.Tags;
                    list.Remove(name);
                    if (on) list.Add(value);
                    break;
            }
        }

        void ChangeAttribute(JObject r, bool on)
        {
            var attr = Attribute(r);
            if (attr == null) return;
            foreach (var f in attributeTargets.Select(Font).Where(f => f != null)) SetAttribute(f, attr.Type, attr.Name, on);
            SendAttributes();
            SendAttributesList();
        }

        void SendAttributes()
        {
            var fonts = attributeTargets.Select(Font).Where(f => f != null).ToList();
            var reply = new JObject { ["numFonts"] = fonts.Count };
            foreach (var type in AttributeTypes)
                reply[type] = new JArray(state.Attributes.Where(a => a.Type == type).OrderBy(a => a.Name, StringComparer.CurrentCultureIgnoreCase).Select(a =>
                {
                    int n = fonts.Count(f => HasAttribute(f, type, a.Name));
                    return new JObject { ["id"] = a.Id, ["isLocked"] = a.Locked, ["name"] = a.Name, ["state"] = n == 0 ? "none" : n == fonts.Count ? "all" : "mixed" };
                }));
            Send("GetAttributes", reply);
        }

        void SendAttributesList()
        {
            var list = new JObject();
            foreach (var type in AttributeTypes)
                list[type] = new JArray(state.Attributes.Where(a => a.Type == type).Select(a => a.Name).OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase));
            list["families"] = new JArray(state.Fonts.Select(f => f.Family).Where(n => !string.IsNullOrEmpty(n)).Distinct().OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase));
            Send("AttributesList", list);
        }

        #endregion
    }
}
