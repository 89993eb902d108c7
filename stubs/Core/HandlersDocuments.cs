// Stand-in for the background font core: tracked documents, collect for output, missing fonts and the desktop opener.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Suitcase.UICoreInterface
{
    public partial class UICore
    {
        // Tracking set key, title and the document extensions it holds.
        static readonly string[][] DocSetTypes =
        {
            new[] { "indesign", "Adobe InDesign", "indd indt idml icml icmt incx" },
            new[] { "illustrator", "Adobe Illustrator", "ai ait eps" },
            new[] { "photoshop", "Adobe Photoshop", "psd psb" },
            new[] { "aftereffects", "Adobe After Effects", "aep" },
            new[] { "affinity-designer", "Affinity Designer", "afdesign" },
            new[] { "affinity-photo", "Affinity Photo", "afphoto" },
            new[] { "affinity-publisher", "Affinity Publisher", "afpub" },
            new[] { "other", "Other Documents", "" },
        };
        static readonly Dictionary<string, string> DocIcons = new Dictionary<string, string>
        {
            { "aep", "aep" }, { "ai", "ai" }, { "ait", "ait" }, { "icml", "icml" }, { "icmt", "icmt" }, { "incx", "incx" }, { "indd", "indd" },
            { "psb", "psb" }, { "psd", "psd" }, { "afphoto", "ap" }, { "afdesign", "ad" }, { "afpub", "apub" },
        };

        // The document whose fonts were last asked for; an activation sends them again.
        int? documentFontsId;

        void SendDocumentFonts(int id)
        {
            documentFontsId = id;
            var d = Document(id);
            var fonts = new JArray();
            foreach (var f in d != null ? d.Fonts.Select(Font).Where(f => f != null) : Enumerable.Empty<FontRec>())
            {
                var o = FontJson(f);
                o["fontMatchedIcon"] = f.Missing ? "FontMatch_missing" : "FontMatch_perfect";
                if (f.Missing)
                    o["possibleReplacements"] = new JArray(state.Fonts.Where(x => !x.Missing && !x.Corrupt && x.Family == f.Family).Select(FontJson));
                fonts.Add(o);
            }
            Send("UpdateDocumentFonts", new JObject { ["id"] = id, ["fonts"] = fonts });
        }

        void RegisterDocumentHandlers()
        {
            On("BulkAddDocuments", r => { AddDocuments(Strings(r["paths"])); SendLibraryPane(); SendSelectionContents(); });
            On("UpdateDocuments", r =>
            {
                foreach (var d in Documents(r)) ReadDocument(d);
                SendLibraryPane();
                SendSelectionContents();
            });
            On("OpenDocument", r => { var d = Document((int?)r["id"] ?? 0); if (d != null) Open(d.Path); });
            On("RevealDocInFileSystem", r => { var d = Document((int?)r["id"] ?? 0); if (d != null) Open(Path.GetDirectoryName(d.Path)); });
            On("RevealInFileSystem", r =>
            {
                foreach (var dir in Resolve(r).Select(f => Path.GetDirectoryName(f.Path)).Distinct()) Open(dir);
            });
            On("DeleteDocuments", r =>
            {
                if ((bool?)r["confirmed"] != true) { Send("ShowRemoveDocumentsWarning", new JObject { ["ids"] = r["ids"] }); return; }
                var ids = Ints(r["ids"]);
                state.Documents.RemoveAll(d => ids.Contains(d.Id));
                SendLibraryPane();
                SendSelectionContents();
            });
            On("ResetDocumentTracking", r => { state.Documents.Clear(); SendLibraryPane(); SendSelectionContents(); });
            On("DocumentQuickFind", r =>
            {
                state.DocQuickFindText = (string)r["searchString"] ?? string.Empty;
                state.DocQuickFindFilter = (string)r["filter"] ?? "All";
                SendTrackedDocuments();
            });
            On("GetDocumentFonts", r => SendDocumentFonts((int?)r["id"] ?? 0));
            On("GetFontDocuments", r =>
            {
                int id = (int?)r["id"] ?? 0;
                var docs = state.Documents.Where(d => d.Fonts.Contains(id)).Select(d => new JObject
                {
                    ["id"] = d.Id, ["fileName"] = Path.GetFileName(d.Path), ["iconTooltip"] = string.Empty,
                    ["listIcon"] = !File.Exists(d.Path) ? "activation-missing" : IsModified(d) ? "document-modified-list" : string.Empty,
                    ["modified"] = IsModified(d), ["missing"] = !File.Exists(d.Path), ["lastModified"] = Stamp(d.Modified),
                });
                Send("UpdateFontInfoTrackedDocuments", new JObject { ["trackedDocuments"] = new JArray(docs) });
            });

            On("CollectForOutput", r => Collect((string)r["path"], Resolve(r), null));
            On("CollectDocument", r =>
            {
                var d = Document((int?)r["id"] ?? 0);
                if (d == null) return;
                var fonts = d.Fonts.Select(Font).Where(f => f != null).ToList();
                if (fonts.Any(f => f.Missing || !File.Exists(f.Path)) && (bool?)r["ignoreUnavailableFonts"] != true)
                {
                    Send("CollectDocumentResponse", new JObject { ["path"] = r["path"], ["id"] = d.Id });
                    return;
                }
                Collect(Path.Combine((string)r["path"], Path.GetFileNameWithoutExtension(d.Path)), fonts.Where(f => !f.Missing && File.Exists(f.Path)).ToList(), d);
            });
            On("LocateMissingFonts", LocateMissingFonts);
        }

        #region Documents

        DocRec Document(int id)
        {
            return state.Documents.FirstOrDefault(d => d.Id == id);
        }

        IEnumerable<DocRec> Documents(JObject r)
        {
            var ids = Ints(r["ids"]);
            return state.Documents.Where(d => ids.Contains(d.Id)).ToList();
        }

        static string[] DocSetType(DocRec d)
        {
            var ext = Path.GetExtension(d.Path).TrimStart('.').ToLowerInvariant();
            return DocSetTypes.FirstOrDefault(t => t[2].Split(' ').Contains(ext)) ?? DocSetTypes[DocSetTypes.Length - 1];
        }

        Dictionary<string, List<DocRec>> DocSets()
        {
            return DocSetTypes.Where(t => state.Documents.Any(d => DocSetType(d) == t))
                .ToDictionary(t => t[0], t => state.Documents.Where(d => DocSetType(d) == t).ToList());
        }

        JObject DocSetJson(string key, List<DocRec> docs)
        {
            int index = Array.FindIndex(DocSetTypes, t => t[0] == key);
            return new JObject
            {
                ["id"] = index + 1, ["title"] = DocSetTypes[index][1], ["localize"] = false, ["type"] = "documenttrackingset",
                ["icon"] = key == "other" ? string.Empty : "doctrackingset-" + key, ["showActivation"] = false, ["itemCount"] = docs.Count,
                ["children"] = new JArray(), ["selectable"] = true, ["docTrackingSetID"] = key,
            };
        }

        static bool IsModified(DocRec d)
        {
            return File.Exists(d.Path) && File.GetLastWriteTimeUtc(d.Path) != d.Modified;
        }

        // Documents dropped while tracking is off wait until the user turns it on.
        List<string> droppedDocuments = new List<string>();

        void TrackDroppedDocuments(List<string> paths)
        {
            if (DocTracking) { AddDocuments(paths); droppedDocuments = new List<string>(); }
            else { droppedDocuments = paths; Send("ShowEnableDocumentTrackingDialog", new JObject()); }
        }

        void AddDocuments(List<string> paths)
        {
            SendStatus("status_bulk_add_documents", 0);
            foreach (var p in paths.Where(File.Exists))
            {
                var d = state.Documents.FirstOrDefault(x => x.Path == p);
                if (d == null) state.Documents.Add(d = new DocRec { Id = state.NextId++, Path = p, Created = File.GetCreationTimeUtc(p) });
                ReadDocument(d);
            }
            SendStatus(string.Empty, 0);
        }

        // The document's fonts: those whose PostScript name, or else family name, occurs in its bytes.
        void ReadDocument(DocRec d)
        {
            if (!File.Exists(d.Path)) return;
            d.Modified = File.GetLastWriteTimeUtc(d.Path);
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(d.Path));
            var byName = state.Fonts.Where(f => !string.IsNullOrEmpty(f.PostScriptName) && Occurs(text, f.PostScriptName)).ToList();
            var families = new HashSet<string>(byName.Select(f => f.Family));
            var named = state.Fonts.Select(f => f.Family).Where(n => !string.IsNullOrEmpty(n) && !families.Contains(n)).Distinct().Where(n => Occurs(text, n)).ToList();
            // "Sans" found only as part of "Sans Mono" is not a family of its own.
            named.RemoveAll(n => named.Any(m => m.StartsWith(n + " ") && text.Replace(m, string.Empty).IndexOf(n, StringComparison.Ordinal) < 0));
            var byFamily = state.Fonts.Where(f => named.Contains(f.Family))
                .GroupBy(f => f.Family).Select(g => g.OrderBy(f => Math.Abs(f.Weight - 400)).ThenBy(f => f.Italic).First());
            d.Fonts = byName.Concat(byFamily).Select(f => f.Id).ToList();
        }

        // A whole name: not part of a longer one, as "DejaVuSans" is of "DejaVuSans-Bold".
        static bool Occurs(string text, string name)
        {
            Func<int, bool> nameChar = i => i >= 0 && i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '-' || text[i] == '_');
            for (int at = text.IndexOf(name, StringComparison.Ordinal); at >= 0; at = text.IndexOf(name, at + 1, StringComparison.Ordinal))
                if (!nameChar(at - 1) && !nameChar(at + name.Length)) return true;
            return false;
        }

        void SendTrackedDocuments()
        {
            var sets = state.Selected.Where(k => k.StartsWith(DocSetPrefix)).Select(k => k.Substring(DocSetPrefix.Length)).ToList();
            var docs = state.Documents.Where(d => sets.Contains(DocSetType(d)[0]));
            var text = state.DocQuickFindText;
            if (text.Length > 0)
                docs = docs.Where(d => DocFields(d, state.DocQuickFindFilter).Any(v => v != null && v.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
            Func<DocRec, string> key = d => state.DocSortColumn == "Type" ? Path.GetExtension(d.Path) + Path.GetFileName(d.Path)
                : state.DocSortColumn == "DateModified" ? Stamp(d.Modified) : Path.GetFileName(d.Path);
            docs = state.DocSortAscending ? docs.OrderBy(key, StringComparer.CurrentCultureIgnoreCase) : docs.OrderByDescending(key, StringComparer.CurrentCultureIgnoreCase);
            Send("UpdateTrackedDocuments", new JObject
            {
                ["isSortAscending"] = state.DocSortAscending, ["documentSortColumn"] = state.DocSortColumn,
                ["trackedDocuments"] = new JArray(docs.Select(DocumentJson)),
            });
        }

        IEnumerable<string> DocFields(DocRec d, string filter)
        {
            var fontNames = d.Fonts.Select(Font).Where(f => f != null).SelectMany(f => new[] { f.DisplayName, f.PostScriptName });
            switch (filter)
            {
                case "FontName": return fontNames;
                case "Path": return new[] { d.Path };
                case "Keyword": return Enumerable.Empty<string>();
                default: return fontNames.Concat(new[] { d.Path });
            }
        }

        JObject DocumentJson(DocRec d)
        {
            var ext = Path.GetExtension(d.Path).TrimStart('.').ToLowerInvariant();
            string icon;
            icon = DocIcons.TryGetValue(ext, out icon) ? "documenticon-" + icon : string.Empty;
            bool missing = !File.Exists(d.Path);
            return new JObject
            {
                ["id"] = d.Id, ["path"] = d.Path, ["type"] = ext, ["hostAppName"] = DocSetType(d)[1], ["itemCount"] = d.Fonts.Count,
                ["missing"] = missing, ["modified"] = IsModified(d), ["iconTooltip"] = string.Empty, ["tags"] = new JArray(),
                ["thumbnailPath"] = icon, ["listIcon"] = missing ? "document-missing" : IsModified(d) ? "document-modified" : icon, ["icon"] = icon,
                ["lastModified"] = Stamp(d.Modified), ["createdDate"] = Stamp(d.Created),
            };
        }

        #endregion

        #region Output and missing fonts

        static void Open(string path)
        {
            try
            {
                Process.Start(new ProcessStartInfo("xdg-open") { Arguments = "\"" + path + "\"", UseShellExecute = false });
            }
            catch (Exception)
            {
            }
        }

        void Collect(string folder, List<FontRec> fonts, DocRec document)
        {
            SendStatus("status_collect_fonts", 0);
            var error = AgentError.kSuccess;
            try
            {
                var fontFolder = document != null ? Path.Combine(folder, "Document fonts") : folder;
                Directory.CreateDirectory(fontFolder);
                if (document != null) File.Copy(document.Path, Path.Combine(folder, Path.GetFileName(document.Path)), true);
                foreach (var path in fonts.Select(f => f.Path).Distinct())
                {
                    if (File.Exists(path)) File.Copy(path, Path.Combine(fontFolder, Path.GetFileName(path)), true);
                    else error = AgentError.COLLECT_FAILED_INCOMPLETE;
                }
            }
            catch (Exception)
            {
                error = AgentError.kError;
            }
            SendStatus(string.Empty, 0);
            if (error != AgentError.kSuccess) SendError(error, "TaskType_Collect");
        }

        void LocateMissingFonts(JObject r)
        {
            var folder = (string)r["path"];
            var missing = Ints(r["ids"]).Select(Font).Where(f => f != null && (f.Missing || !File.Exists(f.Path))).ToList();
            foreach (var f in missing) f.Missing = true;
            if (Directory.Exists(folder) && missing.Count > 0)
                foreach (var file in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).Where(IsFontFile))
                    foreach (var face in FontFile.Read(file))
                        foreach (var f in missing.Where(m => m.Missing && m.PostScriptName == face.PostScriptName))
                        {
                            f.Path = face.Path;
                            f.FaceIndex = face.FaceIndex;
                            f.Missing = false;
                            cmaps.Remove(f.Id);
                        }
            bool found = missing.Any(f => !f.Missing);
            Send("LocateMissingFontsResponse", new JObject { ["ids"] = r["ids"], ["path"] = folder, ["error"] = (int)(found ? AgentError.kSuccess : AgentError.kNoMissingFontsFound) });
            SendLibraryPane();
            SendSelectionContents();
        }

        #endregion
    }
}
