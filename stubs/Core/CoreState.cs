// Stand-in for the background font core: the vault model and its one-file persistence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Suitcase.UICoreInterface
{
    public partial class UICore
    {
        internal class FontRec
        {
            public int Id;
            public string Path;
            public int FaceIndex;
            public string DisplayName, Family, Style, PostScriptName, Version, Foundry, Classification;
            public int FontType, Weight, Width;
            public bool Italic, Favorite, Corrupt, Missing;
            public int Activation;
            public string Comment = string.Empty;
            public List<string> Styles = new List<string>();
            public List<string> Tags = new List<string>();
            public DateTime DateAdded;
        }

        internal class Container
        {
            public int Id;
            public string Name;
            public List<int> Fonts = new List<int>();
            public int Library, ParentSet;      // sets
            public string App;                  // application sets
            public JObject Query;               // smart searches
            public bool Shared;                 // libraries
        }

        internal class DocRec
        {
            public int Id;
            public string Path;
            public List<int> Fonts = new List<int>();
            public DateTime Modified, Created;
        }

        internal class AttrRec
        {
            public int Id;
            public string Type, Name;
            public bool Locked;
        }

        internal class CoreState
        {
            public JObject Prefs = new JObject();
            public bool EulaAccepted, WizardDone, GoogleFontsEnabled;
            public int Schema = CurrentSchema;
            public int WizardPage;
            public List<string> Suppressed = new List<string>();
            public int NextId = 1, NextContainerId = 1;
            public List<FontRec> Fonts = new List<FontRec>();
            public List<Container> Libraries = new List<Container>();
            public List<Container> Sets = new List<Container>();
            public List<Container> SmartSearches = new List<Container>();
            public List<DocRec> Documents = new List<DocRec>();
            public List<AttrRec> Attributes = new List<AttrRec>();
            public List<string> Selected = new List<string>();
            public List<string> Expanded = new List<string>();
            public List<string> FamilyExpanded = new List<string>();
            public List<int> ListViewSelection = new List<int>();
            public string PreviewMode = "tile", FontViewMode = "fullView", PreviewString = "Handgloves";
            public int PreviewSize = 48;
            public bool IsFamilyView, SortAscending = true, DocSortAscending = true, ShowIncompatible;
            public string SortColumn = string.Empty, DocSortColumn = "Name";
            public string QuickFindText = string.Empty, QuickFindFilter = "All";
            public string DocQuickFindText = string.Empty, DocQuickFindFilter = "All";
            public JObject FindQuery;
            public string FontInfoTab = "generalInfoTab", DocInfoTab = "documentGeneralInfoTab";
        }

        const string VaultFileName = "vault.json";
        // The vault layout this core reads; an older one is upgraded after a backup, a newer one is refused.
        const int CurrentSchema = 2;
        CoreState state;
        string vaultFolder;

        // SUITCASE_VAULT, else a folder under the local application data; a vault chosen later is remembered there.
        static string DefaultFolder
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("SUITCASE_VAULT");
                return !string.IsNullOrEmpty(env) ? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SuitcaseCore", "Vault");
            }
        }

        static string PointerFile
        {
            get { return Path.Combine(DefaultFolder, "vault-location.txt"); }
        }

        static string InitialVaultFolder()
        {
            var p = File.Exists(PointerFile) ? File.ReadAllText(PointerFile).Trim() : string.Empty;
            return p.Length > 0 ? p : DefaultFolder;
        }

        void LoadState()
        {
            vaultFolder = InitialVaultFolder();
            state = ReadVault(vaultFolder) ?? NewState();
            // The find boxes start empty in a new session.
            state.QuickFindText = state.DocQuickFindText = string.Empty;
            state.FindQuery = null;
            state.NextContainerId = Math.Max(state.NextContainerId, state.Libraries.Concat(state.Sets).Concat(state.SmartSearches).Select(c => c.Id + 1).DefaultIfEmpty(1).Max());
        }

        static CoreState ReadVault(string folder)
        {
            try
            {
                var file = Path.Combine(folder, VaultFileName);
                return File.Exists(file) ? JsonConvert.DeserializeObject<CoreState>(File.ReadAllText(file)) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        CoreState NewState()
        {
            var s = new CoreState();
            s.Prefs["checkForUpdates"] = false;
            s.Prefs["addInPlace"] = true;
            s.Prefs["overrideConflict"] = false;
            s.Prefs["documentTrackingEnabled"] = true;
            s.Prefs["activationThreshold"] = 200;
            s.Libraries.Add(new Container { Id = s.NextContainerId++, Name = "My Fonts" });
            s.Selected.Add("l" + s.Libraries[0].Id);
            s.Expanded.AddRange(new[] { "local", "smartSearches", "documents", "l" + s.Libraries[0].Id });
            foreach (var c in new[] { "Serif", "Sans Serif", "Script", "Decorative", "Symbol", "Monospaced" })
                s.Attributes.Add(new AttrRec { Id = s.NextId++, Type = "classifications", Name = c, Locked = true });
            return s;
        }

        void SaveState()
        {
            Directory.CreateDirectory(vaultFolder);
            var file = Path.Combine(vaultFolder, VaultFileName);
            File.WriteAllText(file + ".tmp", JsonConvert.SerializeObject(state, Formatting.Indented));
            if (File.Exists(file)) File.Delete(file);
            File.Move(file + ".tmp", file);
        }

        AgentError CheckVault(string folder, bool skipSchemaCheck)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return AgentError.kDirectoryNotFound;
            if (!File.Exists(Path.Combine(folder, VaultFileName))) return AgentError.kSuccess;
            var vault = ReadVault(folder);
            if (vault == null) return AgentError.kInvalidVault;
            return vault.Schema > CurrentSchema && !skipSchemaCheck ? AgentError.kIncompatibleDatabase : AgentError.kSuccess;
        }

        #region Lookups

        FontRec Font(int id)
        {
            return state.Fonts.FirstOrDefault(f => f.Id == id);
        }

        static Container Find(List<Container> list, int id)
        {
            return list.FirstOrDefault(c => c.Id == id);
        }

        // Fonts of the named containers, plus the listed font ids.
        List<FontRec> Resolve(JObject req, string idsKey = "ids")
        {
            var ids = new HashSet<int>(Ints(req[idsKey]));
            foreach (var id in Ints(req["libraryIDs"])) { var c = Find(state.Libraries, id); if (c != null) ids.UnionWith(c.Fonts); }
            foreach (var id in Ints(req["setIDs"])) { var c = Find(state.Sets, id); if (c != null) ids.UnionWith(c.Fonts); }
            foreach (var id in Ints(req["smartSearchIDs"])) { var c = Find(state.SmartSearches, id); if (c != null) ids.UnionWith(SmartSearchFonts(c.Query).Select(f => f.Id)); }
            return state.Fonts.Where(f => ids.Contains(f.Id)).ToList();
        }

        IEnumerable<string> LibrariesOf(FontRec f)
        {
            return state.Libraries.Where(l => l.Fonts.Contains(f.Id)).Select(l => l.Name);
        }

        #endregion
    }
}
