// Stand-in for the background font core: startup, session, view state, prefs and vault messages.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Suitcase.UICoreInterface
{
    public partial class UICore
    {
        static readonly string[] SuppressionKeys = { "suppressRemoveDocumentsConfirmation", "suppressDeleteAllTempFontsDialog", "suppressDeleteAttributesDialog" };

        void RegisterStartupHandlers()
        {
            On("GetPrefs", r => Send("GetPrefs", PrefsJson()));
            On("UIStartupComplete", r => { if (SchemaReady((bool?)r["UpgradeDatabase"] ?? false)) ContinueStartup(); });
            On("AcceptEULA", r => { state.EulaAccepted = true; ContinueStartup(); });
            On("SetWizardPage", r => state.WizardPage = (int?)r["page"] ?? 0);
            On("SetGoogleFontsEnabled", r => SetGoogleFonts((bool?)r["enabled"] ?? false));
            On("CloseWizard", r => { state.WizardDone = true; ContinueStartup(); });
            On("Login", r => LoginRefused());
            On("ForceLogout", r => LoginRefused());
            On("Logout", r => Send("ShowLoginView", ShowView(false)));

            On("SetPreviewMode", r =>
            {
                state.PreviewMode = (string)r["previewMode"] ?? "tile";
                Send("UpdatePreviewMode", new JObject { ["previewMode"] = state.PreviewMode });
            });
            On("SetFontViewMode", r =>
            {
                state.FontViewMode = (string)r["fontViewMode"] ?? "fullView";
                Send("UpdateFontViewMode", new JObject { ["fontViewMode"] = state.FontViewMode });
                SendSelectionContents();
            });
            On("SetPreviewSize", r =>
            {
                state.PreviewSize = (int?)r["previewSize"] ?? state.PreviewSize;
                Send("UpdatePreviewSize", new JObject { ["previewSize"] = state.PreviewSize });
                // The document modes drop their layout on a size change and wait for the documents again.
                if (DocSetSelected) SendTrackedDocuments();
            });
            On("SetPreviewString", r =>
            {
                state.PreviewString = (string)r["previewString"] ?? string.Empty;
                // As with the size, the document modes wait for the documents again.
                if (DocSetSelected) SendTrackedDocuments();
            });
            On("SetIsFamilyView", r => { state.IsFamilyView = (bool?)r["isFamilyView"] ?? false; SendSelectionContents(); });
            On("SetFontSort", r =>
            {
                state.SortColumn = (string)r["fontSortColumn"] ?? string.Empty;
                state.SortAscending = (bool?)r["isSortAscending"] ?? true;
                SendFontPane();
            });
            On("SetDocumentSort", r =>
            {
                state.DocSortColumn = (string)r["documentSortColumn"] ?? "Name";
                state.DocSortAscending = (bool?)r["isSortAscending"] ?? true;
                SendTrackedDocuments();
            });
            On("SetShowIncompatibleFonts", r => { state.ShowIncompatible = (bool?)r["showIncompatibleFonts"] ?? false; SendSelectionContents(); });
            On("SetListViewSelection", r =>
            {
                state.ListViewSelection = Ints(r["ids"]);
                Send("UpdateListViewSelection", new JObject { ["listViewSelectionIDs"] = ListViewSelectionIDs(ShownFonts()) });
            });
            On("SetFontInfoTabIndex", r =>
            {
                state.FontInfoTab = (string)r["currentInfoTab"] ?? state.FontInfoTab;
                Send("UpdateFontInfoTab", new JObject { ["currentInfoTab"] = state.FontInfoTab });
            });
            On("SetDocumentInfoTabIndex", r => state.DocInfoTab = (string)r["currentInfoTab"] ?? state.DocInfoTab);

            On("SetPrefs", SetPrefs);
            On("SuppressDialog", r =>
            {
                var key = (string)r["suppressionKey"];
                if (!string.IsNullOrEmpty(key) && !state.Suppressed.Contains(key)) state.Suppressed.Add(key);
            });
            On("ResetDialogSuppression", r => { state.Suppressed.Clear(); SendSuppression(); });
            On("ChangeVaultLocation", ChangeVaultLocation);
            On("ArchiveUpgradeDatabase", r => Archive((string)r["path"], false, (bool?)r["UpgradeDatabase"] ?? false));
            On("RestoreArchive", r => Archive((string)r["path"], true, false));
            On("StopCore", r => stopped = true);
            On("RelaunchCore", r => Relaunch());
        }

        JObject PrefsJson()
        {
            var p = (JObject)state.Prefs.DeepClone();
            p["vaultLocation"] = vaultFolder;
            p["googleFontsEnabled"] = state.GoogleFontsEnabled;
            return p;
        }

        bool DocTracking
        {
            get { return (bool?)state.Prefs["documentTrackingEnabled"] ?? false; }
        }

        JObject ShowView(bool wizard)
        {
            return new JObject
            {
                ["fontViewMode"] = state.FontViewMode, ["username"] = Environment.UserName,
                ["googleFontsEnabled"] = state.GoogleFontsEnabled,
                ["hideMenuItemsForMachineLicensing"] = false, ["hideMenuItemsForExcludingPersonalLibraries"] = false,
                ["checkForUpdates"] = (bool?)state.Prefs["checkForUpdates"] ?? false, ["addInPlace"] = (bool?)state.Prefs["addInPlace"] ?? true,
                ["page"] = state.WizardPage, ["ShowWizard"] = wizard,
            };
        }

        void ContinueStartup()
        {
            if (!state.EulaAccepted) { Send("ShowEULA", new JObject()); return; }
            if (!state.WizardDone) { Send("ShowWizard", ShowView(true)); return; }
            SendSuppression();
            SendEnablement();
            Send("ShowMainView", ShowView(false));
            if ((bool?)state.Prefs["checkForUpdates"] == true) Send("CheckForUpdates", new JObject());
            Send("UpdateFontViewMode", new JObject { ["fontViewMode"] = state.FontViewMode });
            Send("UpdatePreviewMode", new JObject { ["previewMode"] = state.PreviewMode });
            Send("UpdatePreviewSize", new JObject { ["previewSize"] = state.PreviewSize });
            Send("UpdatePreviewString", new JObject { ["previewString"] = state.PreviewString });
            Send("UpdateFontInfoTab", new JObject { ["currentInfoTab"] = state.FontInfoTab });
            Send("UpdateDocumentInfoTab", new JObject { ["currentInfoTab"] = state.DocInfoTab });
            SendAttributesList();
            SendLibraryPane();
            SendSelectionContents();
            SendStatus(string.Empty, 0);
        }

        void SendSuppression()
        {
            var s = new JObject();
            foreach (var key in SuppressionKeys.Union(state.Suppressed)) s[key] = state.Suppressed.Contains(key);
            Send("SuppressDialog", new JObject { ["_state"] = s });
        }

        void SendEnablement()
        {
            Send("_state", new JObject { ["_state"] = new JObject { ["documentTrackingEnabled"] = DocTracking, ["deleteFontsEnabledMultiSelect"] = true } });
        }

        void SendStatus(string key, int percent)
        {
            Send("UpdateStatus", new JObject
            {
                ["statusItem"] = new JObject { ["statusKey"] = key, ["indeterminate"] = false, ["statusMessage"] = string.Empty, ["percent"] = percent }
            });
        }

        void SendError(AgentError error, string taskType)
        {
            Send("DisplayError", new JObject { ["error"] = (int)error, ["fatal"] = false, ["taskType"] = taskType });
        }

        void LoginRefused()
        {
            Send("SetLoginError", new JObject
            {
                ["error"] = (int)AgentError.kNotSupported, ["fatal"] = false, ["taskType"] = string.Empty,
                ["errorData"] = new JObject { ["serverUUID"] = string.Empty, ["storedUUID"] = string.Empty, ["Username"] = Environment.UserName }
            });
        }

        void SetPrefs(JObject r)
        {
            bool tracking = DocTracking;
            foreach (var p in r.Properties())
            {
                if (p.Name.Length == 0 || p.Name == "vaultLocation") continue;
                if (p.Name == "googleFontsEnabled") SetGoogleFonts((bool)p.Value);
                else state.Prefs[p.Name] = p.Value;
            }
            if (tracking != DocTracking)
            {
                SendEnablement();
                if (!DocTracking) state.Selected.RemoveAll(k => k.StartsWith(DocSetPrefix));
                else if (droppedDocuments.Count > 0) TrackDroppedDocuments(droppedDocuments);
                SendLibraryPane();
            }
        }

        // A newer vault is refused; an older one waits until the UI has it backed up, or asks to upgrade it as it is.
        bool SchemaReady(bool upgrade)
        {
            // The UI answers this with a dialog that makes requests of its own, so it is not waited on.
            if (state.Schema > CurrentSchema) { ThreadPool.QueueUserWorkItem(o => Send("DatabaseUpgradeNotSupported", new JObject())); return false; }
            if (state.Schema < CurrentSchema && !upgrade) { Send("DatabaseUpdateRequired", new JObject()); return false; }
            state.Schema = CurrentSchema;
            return true;
        }

        // The core comes back by reading its vault again; a vault it can't reach keeps it down.
        bool Relaunch()
        {
            if (CheckVault(vaultFolder, true) != AgentError.kSuccess) { Send("CoreRelaunchFailed", new JObject()); return false; }
            state = ReadVault(vaultFolder) ?? state;
            stopped = false;
            return true;
        }

        void SetGoogleFonts(bool enabled)
        {
            if (enabled == state.GoogleFontsEnabled) return;
            state.GoogleFontsEnabled = enabled;
            Send("GoogleFontsEnabledChanged", new JObject { ["enabled"] = enabled });
            if (state.WizardDone) SendLibraryPane();
        }

        // Google's fonts are not fetched here, so their library is listed empty.
        void AddGoogleLibrary(JObject pane)
        {
            if (!state.GoogleFontsEnabled) return;
            ((JArray)pane["local"]["children"]).Add("lg");
            pane["lg"] = ContainerJson(new Container { Id = GoogleLibraryId, Name = DefaultNames.GoogleWebFontLibraryName }, "library", "library-google", new int[0]);
        }

        void ChangeVaultLocation(JObject r)
        {
            var path = (string)r["path"];
            var error = AgentError.kSuccess;
            try
            {
                Directory.CreateDirectory(path);
                var existing = ReadVault(path);
                if ((bool?)r["create"] == true || existing == null)
                {
                    var fresh = (bool?)r["create"] == true ? NewState() : state;
                    fresh.EulaAccepted = state.EulaAccepted;
                    fresh.WizardDone = state.WizardDone;
                    fresh.Prefs = state.Prefs;
                    state = fresh;
                }
                else
                    state = existing;
                vaultFolder = path;
                Directory.CreateDirectory(DefaultFolder);
                File.WriteAllText(PointerFile, path);
            }
            catch (Exception)
            {
                error = AgentError.kDirectoryNotFound;
            }
            Send("ChangeVaultLocationComplete", new JObject { ["error"] = (int)error, ["errorData"] = r });
        }

        // The archive is a zip holding the vault file.
        void Archive(string path, bool restore, bool upgrade)
        {
            var progress = new JObject
            {
                ["windowTitle"] = restore ? "VaultRestoreWindowTitle" : "GVaultArchiver_WindowTitle",
                ["title"] = restore ? "VaultRestoreProgressTitle" : upgrade ? "Upgrading Database" : "GVaultArchiver_ProgressTitle",
                ["message"] = restore ? string.Empty : upgrade ? "Please wait while this operation completes." : "GVaultArchiver_CopyingVault",
                ["indeterminate"] = false, ["minValue"] = 0, ["maxValue"] = 1, ["value"] = 0, ["error"] = 0,
            };
            Send("ArchiveUpgradeProgress_Start", progress);
            var error = AgentError.kSuccess;
            try
            {
                if (restore)
                {
                    CoreState restored;
                    using (var zip = ZipFile.OpenRead(path))
                    using (var reader = new StreamReader(zip.GetEntry(VaultFileName).Open()))
                        restored = JsonConvert.DeserializeObject<CoreState>(reader.ReadToEnd());
                    if (restored.Schema > CurrentSchema) error = AgentError.kIncompatibleDatabase;
                    else state = restored;
                }
                else
                {
                    SaveState();
                    if (File.Exists(path)) File.Delete(path);
                    using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                        zip.CreateEntryFromFile(Path.Combine(vaultFolder, VaultFileName), VaultFileName);
                    if (upgrade) state.Schema = CurrentSchema;
                }
            }
            catch (Exception)
            {
                error = restore ? AgentError.kInvalidArchive : AgentError.kFileNotFound;
            }
            progress["value"] = 1;
            progress["error"] = (int)error;
            progress["message"] = restore ? string.Empty : "GVaultArchiver_Compressing";
            Send("ArchiveUpgradeProgress_Update", progress);
            Send("ArchiveUpgradeProgress_Stop", progress);
            if ((restore || upgrade) && error == AgentError.kSuccess) Send("ArchiveUpgradeRestartUI", new JObject());
        }
    }
}
