// Stand-in for the background font core: fonts, activation, containers, selection, find and the two panes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Suitcase.UICoreInterface
{
    public partial class UICore
    {
        const int Inactive = 0, Temporary = 3, Permanent = 4, Missing = 7;
        static readonly string[] FontExtensions = { ".ttf", ".otf", ".ttc", ".otc" };
        readonly HashSet<string> registered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<int> previewed = new HashSet<int>();

        void RegisterFontHandlers()
        {
            On("UpdateLibrarySelection", r =>
            {
                state.Selected = Ints(r["selectedLibraries"]).Select(i => "l" + i)
                    .Concat(Ints(r["selectedSets"]).Select(i => "s" + i))
                    .Concat(Ints(r["selectedSmartSearches"]).Select(i => "sm" + i))
                    .Concat(Strings(r["selectedDocTrackingSets"]).Select(t => DocSetPrefix + t)).ToList();
                bool docs = DocSetSelected, docMode = state.PreviewMode == "documentTile" || state.PreviewMode == "documentList";
                if (docs != docMode)
                {
                    state.PreviewMode = docs ? "documentTile" : "tile";
                    Send("UpdatePreviewMode", new JObject { ["previewMode"] = state.PreviewMode });
                }
                SendSelectionContents();
            });
            On("UpdateLibraryExpansion", r => state.Expanded = Strings(r["expandedItems"]));
            On("QuickFind", r =>
            {
                state.QuickFindText = (string)r["searchString"] ?? string.Empty;
                state.QuickFindFilter = (string)r["filter"] ?? "All";
                SendFontPane();
            });
            On("SetAdvancedFind", r => { state.FindQuery = r; SendFontPane(); });
            On("ClearAdvancedFind", r => { state.FindQuery = null; SendFontPane(); });
            On("ExpandOrCollapseSomeFamilies", r =>
            {
                var keys = Strings(r["familyExpansionKeys"]);
                state.FamilyExpanded.RemoveAll(keys.Contains);
                if ((bool?)r["expanded"] == true) state.FamilyExpanded.AddRange(keys.Distinct());
                Send("FamiliesCollapsed", new JObject { ["familyExpansionKeys"] = new JArray(state.FamilyExpanded), ["expansionUpdated"] = r["expansionUpdated"] });
            });

            On("ActivateFonts", ActivateFonts);
            On("DeactivateFonts", r => SetActivation(Resolve(r).Where(f => f.Activation == Temporary || f.Activation == Permanent).ToList(), Inactive));
            On("RemoveTempFonts", r => SetActivation(state.Fonts.Where(f => f.Activation == Temporary).ToList(), Inactive));
            On("SetFavoriteFonts", r =>
            {
                var fonts = Resolve(r);
                foreach (var f in fonts) f.Favorite = (bool?)r["isFavorite"] ?? false;
                SendDataChanges(fonts);
                // A pane grouped by favorites regroups at once.
                if (state.SortColumn == "Favorites") SendSelectionContents();
            });
            On("RetainFontsForPreviewActivation", r =>
            {
                foreach (var id in Ints(r["ids"]))
                {
                    var f = Font(id);
                    if (f != null && !f.Corrupt && Register(f))
                    {
                        previewed.Add(id);
                        Send("PreviewActivationComplete", new JObject { ["id"] = id });
                    }
                    else
                        Send("PreviewActivationFailed", new JObject { ["id"] = id, ["error"] = (int)AgentError.kFileNotFound });
                }
            });
            On("SynchronizeFonts", r => { CheckMissing(); SendLibraryPane(); SendSelectionContents(); });

            On("AddFonts", r => AddFonts(Strings(r["paths"]), Ints(r["ids"]), Ints(r["setIDs"]), (bool?)r["includeDocuments"] ?? false));
            On("AddFontsToDefaultLibrary", r => AddFonts(Strings(r["paths"]), new List<int> { state.Libraries.Count > 0 ? state.Libraries[0].Id : AddDefaultLibrary() }, new List<int>(), false));
            On("AddCorruptFonts", r =>
            {
                var added = Strings(r["CorruptPaths"]).Select(p => state.Fonts.FirstOrDefault(f => f.Path == p) ?? AddRecord(new FontRec { Path = p, Corrupt = true, DisplayName = Path.GetFileNameWithoutExtension(p), Family = Path.GetFileNameWithoutExtension(p), PostScriptName = Path.GetFileNameWithoutExtension(p) })).ToList();
                AddToContainers(added, Ints(r["libraryIDs"]), Ints(r["setIDs"]));
                SendLibraryPane();
                SendSelectionContents();
            });
            On("GetFontDisplayNames", r =>
            {
                var paths = Strings(r["paths"]);
                var names = paths.Select(p => { var faces = FontFile.Read(p); return faces.Count > 0 ? faces[0].DisplayName : Path.GetFileName(p); });
                Send("GetFontDisplayNames", new JObject { ["paths"] = new JArray(paths), ["displayNames"] = new JArray(names) });
            });

            On("CreateLibrary", r =>
            {
                var lib = new Container { Id = state.NextContainerId++, Name = (string)r["name"] ?? "New Library" };
                state.Libraries.Add(lib);
                ShowNewEntry("l" + lib.Id, "local");
            });
            On("CreateSet", r => CreateSet(r, null));
            On("CreateAppSet", r => CreateSet(r, (string)r["appIdentifier"]));
            On("CreateSmartSearch", r =>
            {
                var sm = new Container { Id = state.NextContainerId++, Name = "New Smart Search", Query = r };
                r["id"] = sm.Id;
                state.SmartSearches.Add(sm);
                ShowNewEntry("sm" + sm.Id, "smartSearches");
            });
            On("EditSmartSearch", r =>
            {
                var sm = Find(state.SmartSearches, (int?)r["id"] ?? 0);
                if (sm != null) sm.Query = r;
                SendLibraryPane();
                SendFontPane();
            });
            On("RenameLibrary", r => Rename(state.Libraries, r));
            On("RenameSet", r => Rename(state.Sets, r));
            On("RenameSmartSearch", r => Rename(state.SmartSearches, r));
            On("DeleteLibrariesOrSetsOrSmartSearches", DeleteContainers);
            On("DragFontsToLibraryPane", DragFonts);
            On("CopySetsToLibrary", r => CopySets(r, true));
            On("CopySetsToSet", r => CopySets(r, false));
            On("RemoveFonts", RemoveFonts);
            On("ShareLibrary", r => Share(r, true));
            On("UnshareLibrary", r => Share(r, false));
        }

        #region Font and family objects

        static string ActivationIcon(FontRec f)
        {
            if (f.Corrupt) return "activation-corrupt";
            if (f.Missing) return "activation-missing";
            return f.Activation == Permanent ? "activation-active" : f.Activation == Temporary ? "activation-temp" : "activation-inactive";
        }

        static int Mode(FontRec f)
        {
            return f.Missing ? Missing : f.Activation;
        }

        static bool IsActive(FontRec f)
        {
            return f.Activation == Temporary || f.Activation == Permanent;
        }

        JObject FontJson(FontRec f)
        {
            var o = FontFlags(f);
            o["displayName"] = f.DisplayName;
            o["postScriptName"] = f.PostScriptName;
            o["family"] = f.Family;
            o["fontType"] = f.FontType;
            o["fontTypeName"] = FontFile.TypeShortName(f.FontType);
            o["fontTypeLongName"] = FontFile.TypeLongName(f.FontType);
            o["foundry"] = f.Foundry;
            o["version"] = f.Version;
            o["classification"] = f.Classification;
            o["styles"] = new JArray(f.Styles);
            o["location"] = 1;
            o["activationMode"] = Mode(f);
            o["canDelete"] = true;
            o["isCorrupt"] = f.Corrupt;
            o["path"] = f.Path;
            o["dateAdded"] = Stamp(f.DateAdded);
            return o;
        }

        // The fields a DataChanges record replaces together.
        static JObject FontFlags(FontRec f)
        {
            bool usable = !f.Corrupt && !f.Missing;
            return new JObject
            {
                ["id"] = f.Id, ["activationIcon"] = ActivationIcon(f),
                ["canActivate"] = usable && f.Activation != Permanent, ["canDeactivate"] = IsActive(f),
                ["canPreview"] = usable, ["canRevealInFileSystem"] = !f.Missing, ["tooltip"] = string.Empty,
                ["favoriteIcon"] = f.Favorite ? "favorite-full" : "favorite-empty", ["isFavorite"] = f.Favorite,
            };
        }

        static string FamilyKey(string family)
        {
            return "fam:" + family;
        }

        static JObject FamilyFlags(List<FontRec> fonts)
        {
            int active = fonts.Count(IsActive), favorite = fonts.Count(f => f.Favorite);
            bool allMissing = fonts.All(f => f.Missing);
            return new JObject
            {
                ["activationIcon"] = allMissing ? "activation-missing" : active == 0 ? "activation-inactive" : active == fonts.Count ? "activation-active" : "activation-mixed",
                ["activationModeForToggle"] = allMissing ? Missing : active == 0 ? Inactive : Permanent,
                ["favoriteIcon"] = favorite == 0 ? "favorite-empty" : favorite == fonts.Count ? "favorite-full" : "favorite-partial",
                ["favoritesToggle"] = favorite != fonts.Count, ["tooltip"] = string.Empty,
            };
        }

        JObject FamilyJson(string family, List<FontRec> fonts)
        {
            var o = FamilyFlags(fonts);
            o["name"] = family;
            o["familyExpansionKey"] = FamilyKey(family);
            o["activationMode"] = (int)o["activationModeForToggle"];
            o["foundry"] = fonts[0].Foundry;
            o["version"] = fonts[0].Version;
            o["fontTypeName"] = FontFile.TypeShortName(fonts[0].FontType);
            o["fonts"] = new JArray(fonts.Select(f => f.Id));
            return o;
        }

        void SendDataChanges(List<FontRec> fonts)
        {
            var fontUpdates = new JObject();
            foreach (var f in fonts) fontUpdates[f.Id.ToString()] = FontFlags(f);
            var familyUpdates = new JObject();
            foreach (var family in fonts.Select(f => f.Family).Distinct())
                familyUpdates[FamilyKey(family)] = FamilyFlags(state.Fonts.Where(f => f.Family == family).ToList());
            Send("DataChanges", new JObject { ["font_updates"] = fontUpdates, ["familyGroup_updates"] = familyUpdates });
        }

        #endregion

        #region Panes

        const string DocSetPrefix = "dt-";

        bool DocSetSelected
        {
            get { return DocTracking && state.Selected.Any(k => k.StartsWith(DocSetPrefix)); }
        }

        void SendSelectionContents()
        {
            if (DocSetSelected) SendTrackedDocuments();
            else SendFontPane();
        }

        IEnumerable<Container> SetsUnder(int library, int parentSet)
        {
            return state.Sets.Where(s => s.Library == library && s.ParentSet == parentSet);
        }

        JObject ContainerJson(Container c, string type, string icon, IEnumerable<int> fontIds)
        {
            var fonts = fontIds.Select(Font).Where(f => f != null).ToList();
            int active = fonts.Count(IsActive);
            bool set = type == "staticset";
            return new JObject
            {
                ["id"] = c.Id, ["title"] = c.Name, ["localize"] = false, ["type"] = type, ["icon"] = icon,
                ["activationIcon"] = active == 0 ? "activation-inactive" : active == fonts.Count ? "activation-active" : "activation-mixed",
                ["activationModeForToggle"] = active == 0 ? Inactive : Permanent, ["showActivation"] = true,
                ["itemCount"] = fonts.Count, ["children"] = new JArray(type == "smartsearch" ? new string[0] : SetsUnder(set ? c.Library : c.Id, set ? c.Id : 0).Select(s => "s" + s.Id)),
                ["selectable"] = true, ["canAddFonts"] = type != "smartsearch", ["canAddFiles"] = type != "smartsearch",
                ["canDelete"] = true, ["canDeleteFonts"] = type != "smartsearch", ["canRename"] = true,
                ["canShare"] = type == "library" && !c.Shared, ["canUnshare"] = type == "library" && c.Shared,
                ["canCollect"] = true, ["canCopyBetweenLibraries"] = true, ["canAddItemsFromOutsideLibrary"] = true,
                ["canModifySets"] = type != "smartsearch", ["canActivate"] = active < fonts.Count, ["canDeactivate"] = active > 0,
                ["confirmFontDelete"] = type == "library" || type == "smartsearch", ["limitToFontLocation"] = 0, ["sortGroup"] = 0,
            };
        }

        void SendLibraryPane()
        {
            var pane = new JObject();
            var categories = new JArray("local", "smartSearches");
            pane["local"] = new JObject { ["title"] = "Libraries", ["localize"] = false, ["children"] = new JArray(state.Libraries.Select(l => "l" + l.Id)) };
            pane["smartSearches"] = new JObject { ["title"] = "Smart Searches", ["localize"] = false, ["children"] = new JArray(state.SmartSearches.Select(s => "sm" + s.Id)) };
            foreach (var l in state.Libraries)
                pane["l" + l.Id] = ContainerJson(l, "library", l.Shared ? "library-teamsync" : "library-local", l.Fonts);
            AddGoogleLibrary(pane);
            foreach (var s in state.Sets)
            {
                var o = ContainerJson(s, "staticset", s.App ?? "set-staticset", s.Fonts);
                o["parentLibrary"] = "l" + s.Library;
                pane["s" + s.Id] = o;
            }
            foreach (var sm in state.SmartSearches)
                pane["sm" + sm.Id] = ContainerJson(sm, "smartsearch", "set-smartsearch", SmartSearchFonts(sm.Query).Select(f => f.Id));
            if (DocTracking)
            {
                categories.Add("documents");
                pane["documents"] = new JObject { ["title"] = "Tracked Documents", ["localize"] = false, ["children"] = new JArray(DocSets().Select(d => DocSetPrefix + d.Key)) };
                foreach (var d in DocSets()) pane[DocSetPrefix + d.Key] = DocSetJson(d.Key, d.Value);
            }
            // Sibling nodes are told apart by type and id, so each category gets its own id.
            int n = 0;
            foreach (var c in categories) pane[(string)c]["id"] = ++n;
            pane["categories"] = categories;
            pane["selected"] = new JArray(state.Selected.Where(k => pane[k] != null));
            pane["expanded"] = new JArray(state.Expanded);
            Send("UpdateLibraryPane", new JObject { ["librariesAndSets"] = pane });

            var items = new JArray(new JObject { ["title"] = "All Libraries", ["libraryIDs"] = new JArray(state.Libraries.Select(l => l.Id)), ["isSeparator"] = false, ["restrictToSelection"] = false },
                new JObject { ["title"] = string.Empty, ["libraryIDs"] = new JArray(), ["isSeparator"] = true, ["restrictToSelection"] = false });
            foreach (var l in state.Libraries)
                items.Add(new JObject { ["title"] = l.Name, ["libraryIDs"] = new JArray(l.Id), ["isSeparator"] = false, ["restrictToSelection"] = false });
            items.Add(new JObject { ["title"] = "Selection", ["libraryIDs"] = new JArray(), ["isSeparator"] = false, ["restrictToSelection"] = true });
            Send("SetAdvancedFindLibrariesList", new JObject { ["menuItems"] = items });
        }

        List<FontRec> SelectionFonts()
        {
            var ids = new HashSet<int>();
            foreach (var key in state.Selected)
            {
                int id;
                if (key.StartsWith("sm") && int.TryParse(key.Substring(2), out id)) { var c = Find(state.SmartSearches, id); if (c != null) ids.UnionWith(SmartSearchFonts(c.Query).Select(f => f.Id)); }
                else if (key.StartsWith("s") && int.TryParse(key.Substring(1), out id)) { var c = Find(state.Sets, id); if (c != null) ids.UnionWith(c.Fonts); }
                else if (key.StartsWith("l") && int.TryParse(key.Substring(1), out id)) { var c = Find(state.Libraries, id); if (c != null) ids.UnionWith(c.Fonts); }
            }
            return state.Fonts.Where(f => ids.Contains(f.Id)).ToList();
        }

        Container SelectedSmartSearch
        {
            get
            {
                int id;
                var key = state.Selected.FirstOrDefault(k => k.StartsWith("sm"));
                return key != null && int.TryParse(key.Substring(2), out id) ? Find(state.SmartSearches, id) : null;
            }
        }

        List<FontRec> ShownFonts()
        {
            var fonts = state.FindQuery != null ? QueryFonts(state.FindQuery) : SelectionFonts();
            var text = state.QuickFindText;
            if (text.Length > 0)
                fonts = fonts.Where(f => QuickFindFields(f, state.QuickFindFilter).Any(v => v != null && v.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            return fonts.OrderBy(f => f.DisplayName, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        static IEnumerable<string> QuickFindFields(FontRec f, string filter)
        {
            switch (filter)
            {
                case "DisplayName": return new[] { f.DisplayName };
                case "PostScriptName": return new[] { f.PostScriptName };
                case "Family": return new[] { f.Family };
                case "Foundry": return new[] { f.Foundry };
                case "Classification": return new[] { f.Classification };
                case "Keyword": return f.Tags;
                default: return new[] { f.DisplayName, f.PostScriptName, f.Family, f.Foundry, f.Classification }.Concat(f.Tags);
            }
        }

        string SortHeader(FontRec f)
        {
            switch (state.SortColumn)
            {
                case "Foundry": return string.IsNullOrEmpty(f.Foundry) ? "—" : f.Foundry;
                case "Type": return FontFile.TypeLongName(f.FontType);
                case "Activation": return f.Missing ? "Missing" : IsActive(f) ? "Active" : "Inactive";
                case "Favorites": return f.Favorite ? "Favorites" : "Not Favorites";
                case "DateAdded": return f.DateAdded.ToLocalTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case "DateModified": return File.Exists(f.Path) ? File.GetLastWriteTime(f.Path).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "—";
                case "Classification": return string.IsNullOrEmpty(f.Classification) ? "—" : f.Classification;
                case "PostscriptName": return Initial(f.PostScriptName);
                default: return Initial(f.DisplayName);
            }
        }

        static string Initial(string s)
        {
            return string.IsNullOrEmpty(s) ? "#" : char.IsLetter(s[0]) ? char.ToUpperInvariant(s[0]).ToString() : "#";
        }

        void SendFontPane()
        {
            var fonts = ShownFonts();
            bool sorted = state.SortColumn.Length > 0;
            var root = new JObject
            {
                ["isFamilyView"] = state.IsFamilyView, ["isSorted"] = sorted, ["isSortAscending"] = state.SortAscending,
                ["fontSortColumn"] = sorted ? state.SortColumn : "Name", ["showIncompatibleFonts"] = state.ShowIncompatible,
                ["smartSearchQuery"] = SelectedSmartSearch != null ? SelectedSmartSearch.Query : null,
                ["findQuery"] = state.FindQuery, ["showingFindQuery"] = state.FindQuery != null, ["isListView"] = state.FontViewMode == "splitView",
                ["familyExpansionKeys"] = new JArray(state.FamilyExpanded),
            };
            if (state.FontViewMode == "splitView") root["listViewSelectionIDs"] = ListViewSelectionIDs(fonts);
            foreach (var f in fonts) root[f.Id.ToString()] = FontJson(f);
            var families = fonts.GroupBy(f => f.Family ?? string.Empty).ToList();
            if (state.IsFamilyView)
                foreach (var g in families) root[FamilyKey(g.Key)] = FamilyJson(g.Key, g.ToList());
            if (sorted)
            {
                // Within each group too, fonts and families follow the direction.
                if (!state.SortAscending) { fonts.Reverse(); families.Reverse(); }
                var headers = new JArray();
                var groups = state.IsFamilyView
                    ? families.GroupBy(g => SortHeader(g.First())).Select(h => new { h.Key, Items = (JToken)new JArray(h.Select(g => FamilyKey(g.Key))) })
                    : fonts.GroupBy(SortHeader).Select(h => new { h.Key, Items = (JToken)new JArray(h.Select(f => f.Id.ToString())) });
                groups = state.SortAscending ? groups.OrderBy(h => h.Key, StringComparer.CurrentCultureIgnoreCase) : groups.OrderByDescending(h => h.Key, StringComparer.CurrentCultureIgnoreCase);
                int n = 0;
                foreach (var h in groups)
                {
                    var key = "hdr" + n++;
                    headers.Add(key);
                    root[key] = new JObject { ["sortHeaderName"] = h.Key, [state.IsFamilyView ? "familyGroups" : "fonts"] = h.Items };
                }
                root["sortHeaders"] = headers;
            }
            else if (state.IsFamilyView)
                root["familyGroups"] = new JArray(families.Select(g => FamilyKey(g.Key)));
            else
                root["ids"] = new JArray(fonts.Select(f => f.Id.ToString()));
            Send("UpdateFontPane", new JObject { ["fonts"] = root });
        }

        // The kept list selection among the shown fonts; with none of them chosen, all are previewed.
        JArray ListViewSelectionIDs(List<FontRec> fonts)
        {
            var chosen = fonts.Where(f => state.ListViewSelection.Contains(f.Id)).ToList();
            return new JArray((chosen.Count > 0 ? chosen : fonts).Select(f => f.Id.ToString()));
        }

        #endregion

        #region Find

        List<FontRec> SmartSearchFonts(JObject query)
        {
            return query == null ? new List<FontRec>() : QueryFonts(query);
        }

        List<FontRec> QueryFonts(JObject query)
        {
            IEnumerable<FontRec> scope;
            var libs = Ints(query["libraryIDs"]);
            if ((bool?)query["restrictToSelection"] == true) scope = SelectionFonts();
            else if (libs.Count > 0) scope = state.Fonts.Where(f => state.Libraries.Any(l => libs.Contains(l.Id) && l.Fonts.Contains(f.Id)));
            else scope = state.Fonts;
            var terms = (query["queryTerms"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            bool all = (string)query["criteria"] != "Any";
            return scope.Where(f => terms.Count == 0 || (all ? terms.All(t => TermMatches(f, t)) : terms.Any(t => TermMatches(f, t)))).ToList();
        }

        bool TermMatches(FontRec f, JObject term)
        {
            string target = (string)term["target"], op = (string)term["operator"], value = (string)term["value"] ?? string.Empty;
            bool yes = value == "1";
            switch (target)
            {
                case "activation-state": return op == "Activated" ? IsActive(f) : op == "NotActivated" && !IsActive(f);
                case "has-keywords": return (f.Tags.Count > 0) == yes;
                case "has-comment": return (f.Comment.Length > 0) == yes;
                case "favorite": return f.Favorite == yes;
                case "problem-fonts": return (f.Corrupt || f.Missing) == yes;
                case "temporary fonts": return (f.Activation == Temporary) == yes;
                case "compatible-with-current-platform": return yes;
                case "fontLocation": return op == "LeftInPlace";
                case "duplicates": return state.Fonts.Any(o => o.Id != f.Id && o.PostScriptName == f.PostScriptName && (op != "FontFace__fontsense_chk" || o.Version == f.Version));
                case "date-added":
                    if (value == "Recent") return f.DateAdded > DateTime.UtcNow.AddDays(-7);
                    DateTime day;
                    if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day)) return false;
                    var added = f.DateAdded.ToLocalTime().Date;
                    return op == "LessThan" ? added < day : op == "GreaterThan" ? added > day : added == day;
                case "display-name": return TextMatches(new[] { f.DisplayName }, op, value);
                case "family": return TextMatches(new[] { f.Family }, op, value);
                case "postscript-name": return TextMatches(new[] { f.PostScriptName }, op, value);
                case "font-version": return TextMatches(new[] { f.Version }, op, value);
                case "foundry": return TextMatches(new[] { f.Foundry }, op, value);
                case "classification": return TextMatches(new[] { f.Classification }, op, value);
                case "style": return TextMatches(f.Styles, op, value);
                case "keyword": return TextMatches(f.Tags, op, value);
                case "font-type": return TextMatches(new[] { FontFile.TypeLongName(f.FontType) }, op, value);
                case "comment": return TextMatches(new[] { f.Comment }, op, value);
                default: return true;
            }
        }

        static bool TextMatches(IEnumerable<string> values, string op, string value)
        {
            Func<string, bool> test;
            var cmp = StringComparison.CurrentCultureIgnoreCase;
            switch (op)
            {
                case "Contains": case "NotContains": test = v => v.IndexOf(value, cmp) >= 0; break;
                case "StartsWith": case "NotStartsWith": test = v => v.StartsWith(value, cmp); break;
                default: test = v => string.Equals(v, value, cmp); break;
            }
            bool any = values.Any(v => v != null && test(v));
            return op != null && op.StartsWith("Not") ? !any : any;
        }

        #endregion

        #region Activation

        // Puts the font's file into the Win32 stand-in's font table once per session.
        bool Register(FontRec f)
        {
            if (f.Missing || !File.Exists(f.Path)) return false;
            if (registered.Contains(f.Path)) return true;
            if (Win32.PInvoke.AddFontResource(f.Path) == 0) return false;
            registered.Add(f.Path);
            return true;
        }

        void Unregister(FontRec f)
        {
            if (!registered.Contains(f.Path)) return;
            if (state.Fonts.Any(o => o.Path == f.Path && (IsActive(o) || previewed.Contains(o.Id)))) return;
            Win32.PInvoke.RemoveFontResource(f.Path);
            registered.Remove(f.Path);
        }

        void ActivateFonts(JObject r)
        {
            bool permanent = (bool?)r["permanentActivation"] ?? false;
            var fonts = Resolve(r).Where(f => !f.Corrupt && !f.Missing && f.Activation != Permanent && (permanent || f.Activation != Temporary)).ToList();
            int threshold = (int?)state.Prefs["activationThreshold"] ?? 0;
            if (threshold > 0 && fonts.Count > threshold && (bool?)r["ignoreThreshold"] != true)
            {
                Send("ActivationFontThresholdWarning", new JObject { ["ids"] = new JArray(fonts.Select(f => f.Id)), ["permanentActivation"] = permanent });
                return;
            }
            SetActivation(fonts, permanent ? Permanent : Temporary);
        }

        void SetActivation(List<FontRec> fonts, int mode)
        {
            var changed = new List<FontRec>();
            foreach (var f in fonts)
            {
                if (mode != Inactive && !Register(f)) { f.Missing = !File.Exists(f.Path); changed.Add(f); continue; }
                f.Activation = mode;
                if (mode == Inactive) Unregister(f);
                changed.Add(f);
            }
            if (changed.Count == 0) return;
            SendDataChanges(changed);
            Send("FontActivationChanged", new JObject { ["ids"] = new JArray(changed.Select(f => f.Id)), ["activationMode"] = mode });
            if (documentFontsId != null) SendDocumentFonts(documentFontsId.Value);
            SendLibraryPane();
        }

        // Permanent activations last across starts; temporary ones end with the session.
        void RestoreActivations()
        {
            CheckMissing();
            foreach (var f in state.Fonts)
            {
                if (f.Activation == Temporary) f.Activation = Inactive;
                if (f.Activation == Permanent && !Register(f)) f.Activation = Inactive;
            }
        }

        void CheckMissing()
        {
            foreach (var f in state.Fonts.Where(f => !f.Corrupt)) f.Missing = !File.Exists(f.Path);
        }

        #endregion

        #region Adding fonts

        void AddFonts(List<string> paths, List<int> libraryIds, List<int> setIds, bool includeDocuments)
        {
            var files = new List<string>();
            var documents = new List<string>();
            foreach (var p in paths)
            {
                if (Directory.Exists(p))
                    files.AddRange(Directory.EnumerateFiles(p, "*", SearchOption.AllDirectories).Where(IsFontFile).OrderBy(x => x, StringComparer.Ordinal));
                else if (includeDocuments && !IsFontFile(p) && File.Exists(p))
                    documents.Add(p);
                else
                    files.Add(p);
            }
            SendStatus("status_add_fonts", 0);
            var added = new List<FontRec>();
            var corrupt = new List<string>();
            for (int i = 0; i < files.Count; i++)
            {
                var faces = FontFile.Read(files[i]);
                if (faces.Count == 0) corrupt.Add(files[i]);
                foreach (var face in faces)
                    added.Add(state.Fonts.FirstOrDefault(f => f.Path == face.Path && f.FaceIndex == face.FaceIndex) ?? AddRecord(face));
                if (files.Count > 10 && i > 0 && i % (files.Count / 10) == 0) SendStatus("status_add_fonts", i * 100 / files.Count);
            }
            if (libraryIds.Count == 0 && setIds.Count == 0)
            {
                int id;
                var key = state.Selected.FirstOrDefault(k => k.StartsWith("l"));
                if (key == null || !int.TryParse(key.Substring(1), out id)) id = state.Libraries.Count > 0 ? state.Libraries[0].Id : AddDefaultLibrary();
                libraryIds.Add(id);
            }
            AddToContainers(added, libraryIds, setIds);
            if (corrupt.Count > 0)
                Send("CorruptFontsFound", new JObject
                {
                    ["libraryIDs"] = new JArray(libraryIds), ["setIDs"] = new JArray(setIds),
                    ["CorruptErrors"] = new JArray(corrupt.Select(c => (int)AgentError.kCouldNotDecodeInput)),
                    ["CorruptPostScriptNames"] = new JArray(corrupt.Select(c => Path.GetFileNameWithoutExtension(c))),
                    ["CorruptPaths"] = new JArray(corrupt),
                });
            if (documents.Count > 0) TrackDroppedDocuments(documents);
            SendAttributesList();
            SendLibraryPane();
            SendSelectionContents();
            SendStatus(string.Empty, 0);
        }

        static bool IsFontFile(string path)
        {
            return FontExtensions.Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        int AddDefaultLibrary()
        {
            var lib = new Container { Id = state.NextContainerId++, Name = "My Fonts" };
            state.Libraries.Add(lib);
            return lib.Id;
        }

        FontRec AddRecord(FontRec f)
        {
            f.Id = state.NextId++;
            f.DateAdded = DateTime.UtcNow;
            state.Fonts.Add(f);
            EnsureAttribute("foundries", f.Foundry);
            EnsureAttribute("classifications", f.Classification);
            foreach (var s in f.Styles) EnsureAttribute("styles", s);
            return f;
        }

        void AddToContainers(List<FontRec> fonts, List<int> libraryIds, List<int> setIds)
        {
            foreach (var set in setIds.Select(id => Find(state.Sets, id)).Where(s => s != null))
            {
                AddIds(set.Fonts, fonts);
                if (!libraryIds.Contains(set.Library)) libraryIds.Add(set.Library);
            }
            foreach (var lib in libraryIds.Select(id => Find(state.Libraries, id)).Where(l => l != null))
                AddIds(lib.Fonts, fonts);
        }

        static void AddIds(List<int> target, IEnumerable<FontRec> fonts)
        {
            foreach (var f in fonts) if (!target.Contains(f.Id)) target.Add(f.Id);
        }

        #endregion

        #region Containers

        void ShowNewEntry(string key, string category)
        {
            state.Selected = new List<string> { key };
            foreach (var k in new[] { category, key }) if (!state.Expanded.Contains(k)) state.Expanded.Add(k);
            SendLibraryPane();
            Send("EditLibraryPaneEntry", new JObject { ["entry"] = key });
            SendSelectionContents();
        }

        void CreateSet(JObject r, string app)
        {
            var lib = Find(state.Libraries, (int?)r["id"] ?? 0);
            if (lib == null) return;
            var set = new Container { Id = state.NextContainerId++, Library = lib.Id, App = app, Name = app != null ? (string)r["name"] ?? Path.GetFileNameWithoutExtension(app) : "New Set" };
            var fonts = Ints(r["ids"]).Select(Font).Where(f => f != null).ToList();
            AddIds(set.Fonts, fonts);
            AddIds(lib.Fonts, fonts);
            state.Sets.Add(set);
            ShowNewEntry("s" + set.Id, "l" + lib.Id);
        }

        void Rename(List<Container> list, JObject r)
        {
            var c = Find(list, (int?)r["id"] ?? 0);
            var name = ((string)r["name"] ?? string.Empty).Trim();
            if (c != null && name.Length > 0) c.Name = name;
            SendLibraryPane();
        }

        string Titles(JObject r)
        {
            return string.Join(", ", Ints(r["libraryIDs"]).Select(i => Find(state.Libraries, i)).Concat(Ints(r["setIDs"]).Select(i => Find(state.Sets, i)))
                .Concat(Ints(r["smartSearchIDs"]).Select(i => Find(state.SmartSearches, i))).Where(c => c != null).Select(c => c.Name));
        }

        void DeleteContainers(JObject r)
        {
            if ((bool?)r["confirmed"] != true)
            {
                Send("ShowRemoveLibraryPaneEntriesWarning", new JObject
                {
                    ["showVaultFontDeleteWarning"] = r["libraryIDs"] is JArray && ((JArray)r["libraryIDs"]).Count > 0,
                    ["setIDs"] = r["setIDs"], ["smartSearchIDs"] = r["smartSearchIDs"], ["libraryIDs"] = r["libraryIDs"],
                    ["deleteFromLibrary"] = r["deleteFromLibrary"], ["title"] = Titles(r),
                });
                return;
            }
            bool fromLibrary = (bool?)r["deleteFromLibrary"] ?? false;
            foreach (var set in Ints(r["setIDs"]).Select(i => Find(state.Sets, i)).Where(s => s != null).ToList())
            {
                if (fromLibrary) RemoveFromLibrary(Find(state.Libraries, set.Library), set.Fonts.ToList());
                DeleteSet(set);
            }
            foreach (var lib in Ints(r["libraryIDs"]).Select(i => Find(state.Libraries, i)).Where(l => l != null).ToList())
            {
                RemoveFromLibrary(lib, lib.Fonts.ToList());
                state.Libraries.Remove(lib);
                state.Sets.RemoveAll(s => s.Library == lib.Id);
            }
            state.SmartSearches.RemoveAll(s => Ints(r["smartSearchIDs"]).Contains(s.Id));
            AfterContainerChange();
        }

        void DeleteSet(Container set)
        {
            foreach (var child in SetsUnder(set.Library, set.Id).ToList()) DeleteSet(child);
            state.Sets.Remove(set);
        }

        void AfterContainerChange()
        {
            var keys = new HashSet<string>(state.Libraries.Select(l => "l" + l.Id).Concat(state.Sets.Select(s => "s" + s.Id)).Concat(state.SmartSearches.Select(s => "sm" + s.Id)));
            state.Selected.RemoveAll(k => !k.StartsWith(DocSetPrefix) && !keys.Contains(k));
            if (state.Selected.Count == 0 && state.Libraries.Count > 0) state.Selected.Add("l" + state.Libraries[0].Id);
            SendLibraryPane();
            SendSelectionContents();
        }

        // Takes fonts out of a library and its sets; a font left in no library leaves the vault.
        void RemoveFromLibrary(Container lib, List<int> ids)
        {
            if (lib == null) return;
            lib.Fonts.RemoveAll(ids.Contains);
            foreach (var s in state.Sets.Where(s => s.Library == lib.Id)) s.Fonts.RemoveAll(ids.Contains);
            foreach (var f in ids.Select(Font).Where(f => f != null && !state.Libraries.Any(l => l.Fonts.Contains(f.Id))).ToList())
            {
                f.Activation = Inactive;
                previewed.Remove(f.Id);
                Unregister(f);
                state.Fonts.Remove(f);
                foreach (var d in state.Documents) d.Fonts.Remove(f.Id);
            }
        }

        void RemoveFonts(JObject r)
        {
            if ((bool?)r["confirmed"] != true)
            {
                Send("ShowRemoveFontsWarning", new JObject
                {
                    ["showVaultFontDeleteWarning"] = (bool?)r["deleteFromLibrary"] == true || (bool?)r["deleteFromSuitcase"] == true,
                    ["setIDs"] = r["setIDs"], ["smartSearchIDs"] = r["smartSearchIDs"], ["ids"] = r["ids"], ["libraryIDs"] = r["libraryIDs"],
                    ["deleteFromLibrary"] = r["deleteFromLibrary"], ["title"] = Titles(r),
                });
                return;
            }
            SendStatus("status_remove_fonts", 0);
            var ids = Ints(r["ids"]);
            var setIds = Ints(r["setIDs"]);
            bool fromLibrary = (bool?)r["deleteFromLibrary"] == true || setIds.Count == 0;
            if ((bool?)r["deleteFromSuitcase"] == true)
                foreach (var lib in state.Libraries.ToList()) RemoveFromLibrary(lib, ids);
            else if (fromLibrary)
            {
                var libs = Ints(r["libraryIDs"]).Concat(setIds.Select(i => Find(state.Sets, i)).Where(s => s != null).Select(s => s.Library)).ToList();
                if (libs.Count == 0) libs = state.Libraries.Where(l => ids.Any(l.Fonts.Contains)).Select(l => l.Id).ToList();
                foreach (var lib in libs.Distinct().Select(i => Find(state.Libraries, i)).ToList()) RemoveFromLibrary(lib, ids);
            }
            else
                foreach (var set in setIds.Select(i => Find(state.Sets, i)).Where(s => s != null)) set.Fonts.RemoveAll(ids.Contains);
            AfterContainerChange();
            SendStatus(string.Empty, 0);
        }

        void DragFonts(JObject r)
        {
            var fonts = Ints(r["ids"]).Select(Font).Where(f => f != null).ToList();
            int libId = (int?)r["libraryID"] ?? 0, setId = (int?)r["setID"] ?? 0;
            var targetSet = Find(state.Sets, setId);
            var target = targetSet != null ? "s" + setId : "l" + libId;
            if ((bool?)r["copy"] == false)
            {
                var ids = fonts.Select(f => f.Id).ToList();
                foreach (var key in state.Selected.Where(k => k != target).ToList())
                {
                    int id;
                    if (key.StartsWith("sm") || !int.TryParse(key.Substring(1), out id)) continue;
                    if (key[0] == 's') { var s = Find(state.Sets, id); if (s != null) s.Fonts.RemoveAll(ids.Contains); }
                    else if (key[0] == 'l' && targetSet == null) { var l = Find(state.Libraries, id); if (l != null) { l.Fonts.RemoveAll(ids.Contains); foreach (var s in state.Sets.Where(s => s.Library == id)) s.Fonts.RemoveAll(ids.Contains); } }
                }
            }
            AddToContainers(fonts, targetSet != null ? new List<int>() : new List<int> { libId }, targetSet != null ? new List<int> { setId } : new List<int>());
            AfterContainerChange();
        }

        void CopySets(JObject r, bool toLibrary)
        {
            int targetId = (int?)r["id"] ?? 0;
            var targetSet = toLibrary ? null : Find(state.Sets, targetId);
            var lib = Find(state.Libraries, toLibrary ? targetId : targetSet != null ? targetSet.Library : 0);
            if (lib == null) return;
            foreach (var set in Ints(r["ids"]).Select(i => Find(state.Sets, i)).Where(s => s != null && s != targetSet).ToList())
            {
                if ((bool?)r["copy"] != false) CopySet(set, lib.Id, targetSet != null ? targetSet.Id : 0);
                else if (targetSet == null || !IsWithin(targetSet, set)) MoveSet(set, lib.Id, targetSet != null ? targetSet.Id : 0);
            }
            AfterContainerChange();
        }

        bool IsWithin(Container set, Container ancestor)
        {
            for (var s = set; s != null; s = s.ParentSet == 0 ? null : Find(state.Sets, s.ParentSet))
                if (s == ancestor) return true;
            return false;
        }

        void CopySet(Container set, int library, int parentSet)
        {
            var copy = new Container { Id = state.NextContainerId++, Name = set.Name, App = set.App, Library = library, ParentSet = parentSet, Fonts = set.Fonts.ToList() };
            var children = SetsUnder(set.Library, set.Id).ToList();
            state.Sets.Add(copy);
            AddIds(Find(state.Libraries, library).Fonts, copy.Fonts.Select(Font).Where(f => f != null));
            foreach (var child in children) CopySet(child, library, copy.Id);
        }

        void MoveSet(Container set, int library, int parentSet)
        {
            foreach (var child in SetsUnder(set.Library, set.Id).ToList()) MoveSet(child, library, set.Id);
            set.Library = library;
            set.ParentSet = parentSet;
            AddIds(Find(state.Libraries, library).Fonts, set.Fonts.Select(Font).Where(f => f != null));
        }

        void Share(JObject r, bool shared)
        {
            var lib = Find(state.Libraries, (int?)r["id"] ?? 0);
            if (lib != null) lib.Shared = shared;
            SendLibraryPane();
        }

        #endregion
    }
}
