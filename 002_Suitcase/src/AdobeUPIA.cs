/*
 * Drives the external plugin installer agent to install, remove and list Creative Cloud
 * extensions, and decides whether a package needs installing. Public calls go through
 * RunAndCapture, which takes kUpiaInvocationLock, then RunAndCaptureUnlocked, which retries
 * transient statuses, then RunAndCaptureOnceUnlocked, which launches one agent run and returns its
 * combined stdout and stderr. Every parse of that output goes through AdobeStatusCodeFromOutput,
 * which also records negative statuses so callers can detect the signed-out state. The `/list all`
 * result is cached for two minutes under the same lock and is dropped after each successful
 * install or remove. A per-bundle version stamp file, guarded by a separate lock, overrides the
 * listed version when deciding on upgrades.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace Suitcase
{
    /// <summary>
    /// All state is static, so every caller in the process shares one listing cache, one status
    /// record and one stamp dictionary.
    /// </summary>
    public static class AdobeUPIA
    {
        /// <summary>
        /// ProbeCreativeCloudSignIn sends /remove for this name and keeps only the status code from
        /// the output; nothing else in this class reads the name.
        /// </summary>
        const string kSignInProbePluginName = "VallaniaConnectCreativeCloudSignInProbe";

        // Creative Cloud Desktop ships the UPIA binary under Common Files, not Program Files.
        const string kExeRelativePath = @"Adobe\Adobe Desktop Common\RemoteComponents\UPI\UnifiedPluginInstallerAgent\UnifiedPluginInstallerAgent.exe";
        /// <summary>
        /// Applies to one agent run. A run that times out returns empty output, which parses to
        /// status 0 and is not retryable, so a timeout ends the retry loop at once rather than
        /// costing 3 × 90 s.
        /// </summary>
        const int kTimeoutMilliseconds = 90000;

        // Adobe status -626, -641 and -645 are usually transient while Creative Cloud
        // Desktop is busy: retry the command up to kCcdMaxAttempts times before
        // surfacing failure.
        const int kCcdMaxAttempts = 3;
        /// <summary>
        /// Also reused at the end of RunAndCaptureOnceUnlocked as the upper bound for waiting on
        /// the end of each output stream.
        /// </summary>
        const int kCcdRetryDelayMilliseconds = 5000;

        /// <summary>
        /// The file holds plain name=version lines, written by PersistRecordedPackagedVersions and
        /// read back by EnsureRecordedPackagedVersionsLoaded, not JSON.
        /// </summary>
        const string kRecordedPackagedVersionsFileName = "upia-packaged-versions.json";

        // Serializes all UPIA invocations and guards the /list cache and status state.
        static readonly object kUpiaInvocationLock = new object();

        /// <summary>
        /// Null means no listing is cached. Only a successful parse in
        /// GetInstalledExtensionVersionsFromList sets it, and its keys compare case-insensitively.
        /// </summary>
        static Dictionary<string, string> kCachedInstalledVersions = null;
        // Raw `/list all` output of the cached listing, logged by LogInstalledListSnapshot.
        static string kLastListRawOutput = null;
        /// <summary>
        /// MinValue makes any cached listing count as expired until a real listing time is stored.
        /// </summary>
        static DateTime kCachedListUtc = DateTime.MinValue;
        /// <summary>
        /// A listing newer than this is reused, so calls made within two minutes of each other
        /// share one `/list all` run.
        /// </summary>
        static readonly TimeSpan kListCacheTtl = TimeSpan.FromMinutes(2);
        /// <summary>
        /// Set when /list reports status -503. While it is set,
        /// GetInstalledExtensionVersionsFromList returns null without running the agent, until
        /// InvalidateListCache clears it.
        /// </summary>
        static bool kListSessionBroken = false;

        // Last non-zero Adobe UPIA status seen this session. `kAdobeStatusUserNotSignedIn`
        // (-631) is the signal the CEP verification probe raises when Creative Cloud
        // is not signed in — in that state /list returns nothing for third-party
        // panels and every install reports "NOT_FOUND", which used to look like a
        // plugin-specific failure.
        static int kLastAdobeStatusCode = 0;

        // One sign-in probe per process — cached /list is a poor session proxy.
        static bool kSignInProbeCompleted = false;

        public const string ErrorCodeCreativeCloudNotSignedIn = "CREATIVE_CLOUD_NOT_SIGNED_IN";
        /// <summary>
        /// Status value compared by WasCreativeCloudNotSignedIn and kept sticky by
        /// NoteAdobeStatusCode.
        /// </summary>
        public const int AdobeStatusUserNotSignedIn = -631;

        // Matches rows emitted by /list, e.g. "Enabled     ConnectProduction 1.2".
        static readonly Regex kListRowRegex = new Regex(
            @"^(?:Enabled|Disabled)\s+(.+?)\s+(\d+\.\d+(?:\.\d+)?(?:\.\d+)?)\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Captures the quoted value of an ExtensionBundleVersion="…" attribute anywhere in a CSXS
        /// manifest's text.
        /// </summary>
        static readonly Regex kExtensionBundleVersionRegex = new Regex(
            @"ExtensionBundleVersion\s*=\s*""([^""]+)""",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Only the first match is used, because AdobeStatusCodeFromOutput calls Match rather than
        /// Matches. For example, "status = -406" yields -406.
        /// </summary>
        static readonly Regex kAdobeStatusRegex = new Regex(
            @"status\s*=\s*(-?\d+)",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>Returns the trusted Creative Cloud UPIA agent path, or null when it is not installed.</summary>
        public static string FindExe()
        {
            // Roots are tried in the order GetCommonFilesRoots returns them, and the first root
            // that contains the agent wins. Nothing is cached, so each call, including the one
            // made before every agent run, checks the disk again.
            foreach (var root in GetCommonFilesRoots())
            {
                if (string.IsNullOrEmpty(root))
                    continue;

                // The relative path is stored with backslashes and converted to the platform
                // separator before combining.
                var candidate = Path.Combine(root, kExeRelativePath.Replace('\\', Path.DirectorySeparatorChar));
                if (File.Exists(candidate))
                    return candidate;
            }

            return null;
        }

        /// <summary>
        /// Clears both the sticky -631 status and the probe-done flag, so the next
        /// CanTrustPanelPresence runs a new sign-in probe.
        /// </summary>
        public static void ResetLastAdobeStatusCode()
        {
            lock (kUpiaInvocationLock)
            {
                kLastAdobeStatusCode = 0;
                kSignInProbeCompleted = false;
            }
        }

        /// <summary>
        /// Runs at most once until ResetLastAdobeStatusCode. The flag is set before the agent runs,
        /// so a skipped or failed probe still counts as done and is not repeated.
        /// </summary>
        public static void ProbeCreativeCloudSignIn()
        {
            lock (kUpiaInvocationLock)
            {
                if (kSignInProbeCompleted)
                    return;
                kSignInProbeCompleted = true;
            }

            int exitCode;
            // The early return leaves kSignInProbeCompleted true, so a missing executable is not
            // probed again later.
            if (FindExe() == null)
            {
                Logger.Instance.WriteLine("UPIA sign-in probe skipped: executable not found");
                return;
            }

            Logger.Instance.WriteLine("UPIA sign-in probe via /remove '{0}'", kSignInProbePluginName);
            string output;
            // Calls the single-run helper directly, so this probe gets one attempt with no retry
            // loop and no retry delay.
            lock (kUpiaInvocationLock)
            {
                output = RunAndCaptureOnceUnlocked("/remove", Quote(kSignInProbePluginName), out exitCode);
            }

            // The returned code is discarded. The call is made for its side effect through
            // NoteAdobeStatusCode, which stores -631 for WasCreativeCloudNotSignedIn.
            AdobeStatusCodeFromOutput(output);
        }

        public static int LastAdobeStatusCode
        {
            get { lock (kUpiaInvocationLock) { return kLastAdobeStatusCode; } }
        }

        /// <summary>
        /// True only when the stored status is exactly -631. Any other failure status, or 0, gives
        /// false.
        /// </summary>
        public static bool WasCreativeCloudNotSignedIn
        {
            get { return LastAdobeStatusCode == AdobeStatusUserNotSignedIn; }
        }

        /// <summary>
        /// Every AdobeStatusCodeFromOutput call ends here, including repeated parses of the same
        /// output, so read-only checks also update the stored status.
        /// </summary>
        static void NoteAdobeStatusCode(int status)
        {
            if (status >= 0)
                return;

            lock (kUpiaInvocationLock)
            {
                // Once -631 is noted it sticks, and later failures cannot overwrite it until
                // ResetLastAdobeStatusCode. Other negative statuses overwrite each other, and zero
                // or positive values are ignored by the check above.
                if (kLastAdobeStatusCode != AdobeStatusUserNotSignedIn)
                    kLastAdobeStatusCode = status;
            }
        }

        // -------------------------------------------------------------------
        // Per-bundleName packaged-version stamp (+ CCX manifest fallback)
        //
        // After a successful /install we record ExtensionBundleVersion.
        // /list often truncates to "2.4 2.4"; stamp prevents remove/reinstall spin.
        // First install with no stamp reads ZXP manifest versions so we do not install twice.
        // -------------------------------------------------------------------

        static Dictionary<string, string> kRecordedPackagedVersions = null;
        /// <summary>
        /// Separate from kUpiaInvocationLock, so stamp reads and writes never wait on a running
        /// agent process.
        /// </summary>
        static readonly object kRecordedVersionsLock = new object();

        /// <summary>CCX extensions use CSXS/manifest.xml ExtensionBundleVersion (inside the ZXP ZIP).</summary>
        public static string ExtensionBundleVersionFromZxp(string zxpPath)
        {
            // A missing or empty path gives null, the same result as a package with no readable
            // version.
            if (string.IsNullOrEmpty(zxpPath) || !File.Exists(zxpPath))
                return null;

            try
            {
                using (var archive = ZipFile.OpenRead(zxpPath))
                {
                    // Remembers the first root-level manifest.json. It is read only after the loop
                    // finds no CSXS manifest carrying a version.
                    ZipArchiveEntry uxpFallback = null;
                    foreach (var entry in archive.Entries)
                    {
                        // Entry names may use either slash, so they are normalised before the
                        // suffix and equality checks.
                        var name = entry.FullName.Replace('\\', '/');
                        // The suffix test matches at any depth, for example "CSXS/manifest.xml" or
                        // "ext/CSXS/manifest.xml". A manifest without the attribute is skipped and
                        // the scan continues to later entries.
                        if (name.EndsWith("CSXS/manifest.xml", StringComparison.OrdinalIgnoreCase))
                        {
                            using (var reader = new StreamReader(entry.Open()))
                            {
                                var xml = reader.ReadToEnd();
                                var match = kExtensionBundleVersionRegex.Match(xml);
                                if (match.Success)
                                    return match.Groups[1].Value.Trim();
                            }
                        }
                        else if (uxpFallback == null &&
                                 name.Equals("manifest.json", StringComparison.OrdinalIgnoreCase))
                        {
                            uxpFallback = entry;
                        }
                    }

                    if (uxpFallback != null)
                    {
                        using (var reader = new StreamReader(uxpFallback.Open()))
                        {
                            var json = reader.ReadToEnd();
                            // Takes the first "version": "…" pair anywhere in the JSON text,
                            // whether or not it is a top-level key.
                            var match = Regex.Match(json, @"""version""\s*:\s*""([^""]+)""", RegexOptions.IgnoreCase);
                            if (match.Success)
                                return match.Groups[1].Value.Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a corrupt archive or an I/O error, is logged and falls
                // through to the null result.
                Logger.Instance.WriteLine("UPIA failed to read package manifest from '{0}': {1}", zxpPath, ex.Message);
            }

            return null;
        }

        /// <summary>Install when unlisted, when packaged is newer than panel, or when panel is a truncated prefix of a newer package.</summary>
        public static bool ShouldInstallOrUpgrade(string bundleName, string packagedVersion)
        {
            // Null here means either that the bundle is absent or that /list is unavailable; the
            // stale-stamp check below tells these apart through CanTrustPanelPresence.
            var listed = InstalledVersionForBundleName(bundleName);
            var recorded = GetRecordedPackagedVersion(bundleName);

            // Dev package version can regress (3.0.3.998 -> 3.0.3.97) while the
            // recorded stamp is higher — drop a stale stamp when /list trust is on
            // and the panel is not actually installed.
            if (!string.IsNullOrEmpty(recorded) && string.IsNullOrEmpty(listed) &&
                CanTrustPanelPresence())
            {
                Logger.Instance.WriteLine(
                    "UPIA clearing stale packaged stamp for '{0}' — not in /list", bundleName ?? "?");
                ClearRecordedPackagedVersion(bundleName);
                recorded = null;
            }

            var effectiveInstalled = !string.IsNullOrEmpty(recorded) ? recorded : listed;

            // When nothing is known to be installed, including when /list is unavailable and no
            // stamp exists, an install is requested.
            if (string.IsNullOrEmpty(effectiveInstalled))
                return true;

            // A package with no readable version is never installed over something already
            // present.
            if (string.IsNullOrEmpty(packagedVersion))
                return false;

            if (!string.IsNullOrEmpty(recorded))
                return CompareVersionStrings(packagedVersion, recorded) > 0;

            // Trust /list: skip remove/install when panel version is a truncated prefix
            // of the packaged version and not newer (e.g. panel 2.4 vs package 2.4.0.4).
            if (IsLeadingComponentPrefix(listed, packagedVersion))
            {
                Logger.Instance.WriteLine(
                    "UPIA panel '{0}' listed as {1} (truncated); packaged {2} — skipping remove/install",
                    bundleName ?? "?", listed, packagedVersion);
                return false;
            }

            return CompareVersionStrings(packagedVersion, listed) > 0;
        }

        public static void RecordPackagedVersion(string bundleName, string packagedVersion)
        {
            // Calls with an empty name or version are ignored, so they leave the file untouched.
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(packagedVersion))
                return;

            lock (kRecordedVersionsLock)
            {
                // Loads first so that entries already on disk survive the full rewrite done by
                // PersistRecordedPackagedVersions.
                EnsureRecordedPackagedVersionsLoaded();
                kRecordedPackagedVersions[bundleName] = packagedVersion;
                PersistRecordedPackagedVersions();
            }

            Logger.Instance.WriteLine("UPIA recorded packaged version {0} for '{1}'", packagedVersion, bundleName);
        }

        /// <summary>Numeric dot-segment compare; non-numeric segments count as 0.</summary>
        public static int CompareVersionStrings(string left, string right)
        {
            // Null becomes an empty string, which splits to one empty part that parses as 0, so
            // null equals "0".
            var l = (left ?? string.Empty).Split('.');
            var r = (right ?? string.Empty).Split('.');
            var n = Math.Max(l.Length, r.Length);
            for (var i = 0; i < n; i++)
            {
                var li = 0;
                var ri = 0;
                if (i < l.Length)
                    int.TryParse(l[i], out li);
                if (i < r.Length)
                    int.TryParse(r[i], out ri);
                // The first differing part decides, and only the sign of the result matters to
                // callers.
                if (li != ri)
                    return li.CompareTo(ri);
            }
            return 0;
        }

        /// <summary>True when shorter is a leading-component prefix of longer (2.4 vs 2.4.0.4).</summary>
        static bool IsLeadingComponentPrefix(string shorter, string longer)
        {
            if (string.IsNullOrEmpty(shorter) || string.IsNullOrEmpty(longer))
                return false;

            var a = shorter.Split('.');
            var b = longer.Split('.');
            // Equal lengths give false, so "2.4" is not a prefix of "2.4"; the caller's numeric
            // compare handles that case.
            if (a.Length >= b.Length)
                return false;

            for (var i = 0; i < a.Length; i++)
            {
                int x = 0, y = 0;
                // Non-numeric parts parse as 0 on both sides and therefore compare equal.
                int.TryParse(a[i], out x);
                int.TryParse(b[i], out y);
                if (x != y)
                    return false;
            }

            return true;
        }

        static string GetRecordedPackagedVersion(string bundleName)
        {
            if (string.IsNullOrEmpty(bundleName))
                return null;

            lock (kRecordedVersionsLock)
            {
                // The lookup is case-insensitive because of the comparer chosen in
                // EnsureRecordedPackagedVersionsLoaded.
                EnsureRecordedPackagedVersionsLoaded();
                string v;
                return kRecordedPackagedVersions.TryGetValue(bundleName, out v) ? v : null;
            }
        }

        static void ClearRecordedPackagedVersion(string bundleName)
        {
            if (string.IsNullOrEmpty(bundleName))
                return;

            lock (kRecordedVersionsLock)
            {
                EnsureRecordedPackagedVersionsLoaded();
                // The file is rewritten only when an entry was actually removed.
                if (kRecordedPackagedVersions.Remove(bundleName))
                    PersistRecordedPackagedVersions();
            }
        }

        static void EnsureRecordedPackagedVersionsLoaded()
        {
            // Callers hold kRecordedVersionsLock. The file is read at most once per process, and
            // later calls use only the in-memory dictionary.
            if (kRecordedPackagedVersions != null)
                return;

            // Created before the read, so a missing or unreadable file still leaves a non-null
            // empty dictionary, and the file is not re-read later.
            kRecordedPackagedVersions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                var path = RecordedPackagedVersionsPath();
                if (!File.Exists(path))
                    return;

                foreach (var line in File.ReadAllLines(path))
                {
                    // Blank lines and lines starting with '#' are skipped.
                    if (string.IsNullOrWhiteSpace(line) || line.StartsWith("#"))
                        continue;
                    var sep = line.IndexOf('=');
                    // Skips a line with no '=' (index -1), one with an empty key (index 0), and
                    // one with '=' as its last character. For example, "Foo=1.2" gives sep 3, key
                    // "Foo" and value "1.2".
                    if (sep <= 0 || sep >= line.Length - 1)
                        continue;
                    var key = line.Substring(0, sep).Trim();
                    var value = line.Substring(sep + 1).Trim();
                    // Checked after trimming, so "Foo = " is skipped. A later line for the same
                    // key overrides an earlier one.
                    if (key.Length > 0 && value.Length > 0)
                        kRecordedPackagedVersions[key] = value;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteLine("UPIA failed to load packaged-version stamp: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Callers hold kRecordedVersionsLock. The whole dictionary is written out, so comment
        /// lines present in the file are not kept.
        /// </summary>
        static void PersistRecordedPackagedVersions()
        {
            try
            {
                var path = RecordedPackagedVersionsPath();
                var dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                var lines = new List<string>();
                foreach (var kv in kRecordedPackagedVersions)
                    lines.Add(kv.Key + "=" + kv.Value);
                // When the write fails, the in-memory value stays updated, and the rest of the
                // process uses it even though the disk does not have it.
                File.WriteAllLines(path, lines.ToArray());
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteLine("UPIA failed to save packaged-version stamp: {0}", ex.Message);
            }
        }

        static string RecordedPackagedVersionsPath()
        {
            var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The stamp lives per user under the local application data folder.
            return Path.Combine(localAppData, "Vallania", "PluginInstaller", kRecordedPackagedVersionsFileName);
        }

        /// <summary>
        /// Runs <c>UnifiedPluginInstallerAgent.exe /install &lt;quoted ZXP&gt;</c>.
        /// Returns <c>true</c> on exit code 0 and no embedded Adobe status failure.
        /// </summary>
        public static bool Install(string zxpPath)
        {
            // Fails before running the agent, so a missing package leaves the stored status
            // unchanged.
            if (string.IsNullOrEmpty(zxpPath) || !File.Exists(zxpPath))
            {
                Logger.Instance.WriteLine("UPIA install failed: package not found '{0}'", zxpPath ?? string.Empty);
                return false;
            }

            int exitCode;
            // Uses the retrying path, so statuses -626, -641 and -645 may add up to two 5 s waits.
            var output = RunAndCapture("/install", Quote(zxpPath), out exitCode);
            var statusCode = AdobeStatusCodeFromOutput(output);
            // An exit code of 0 is not enough: a negative embedded status or "Failed to" text also
            // marks failure.
            var ok = exitCode == 0 && !OutputIndicatesCommandFailureDespiteExitZero(output);
            if (!ok)
            {
                if (statusCode < 0)
                {
                    Logger.Instance.WriteLine("UPIA /install failed — status {0} ({1}): {2}",
                        statusCode, DescribeAdobeStatusCode(statusCode), output);
                }
                else
                {
                    Logger.Instance.WriteLine("UPIA /install failed (exit {0}): {1}", exitCode, output);
                }
            }
            else
            {
                // LogInstalledListSnapshot invalidates again and runs a fresh /list, which leaves
                // the cache primed with the post-install listing. Recording the stamp is left to
                // the caller through RecordPackagedVersion.
                InvalidateListCache();
                LogInstalledListSnapshot("after /install");
            }

            return ok;
        }

        /// <summary>
        /// Runs <c>/remove</c> for one plugin name. Status -406 ("not present") counts as success
        /// only when /list worked and did not show the panel. A successful remove is verified
        /// against a fresh /list and clears the recorded packaged version.
        /// </summary>
        public static bool RemovePlugin(string pluginName)
        {
            if (string.IsNullOrEmpty(pluginName))
            {
                Logger.Instance.WriteLine("UPIA remove skipped: empty plugin name");
                return false;
            }

            // May come from a cached listing up to two minutes old. Null means /list failed or is
            // marked broken.
            var before = GetInstalledExtensionVersionsFromList();
            var listAvailable = before != null;
            string listedVersion = null;
            if (listAvailable)
                before.TryGetValue(pluginName, out listedVersion);

            Logger.Instance.WriteLine("UPIA /remove '{0}' (listed={1})",
                pluginName,
                string.IsNullOrEmpty(listedVersion) ? (listAvailable ? "no" : "list unavailable") : listedVersion);

            int exitCode;
            var output = RunAndCapture("/remove", Quote(pluginName), out exitCode);
            var statusCode = AdobeStatusCodeFromOutput(output);
            var ok = exitCode == 0 && !OutputIndicatesCommandFailureDespiteExitZero(output);
            // Status -406 overrides the exit-code result. It becomes success only when the earlier
            // listing worked and did not show the name; otherwise the panel's absence cannot be
            // confirmed and the call fails.
            if (statusCode == -406)
            {
                if (!listAvailable)
                {
                    Logger.Instance.WriteLine("UPIA remove '{0}': ignoring -406; /list failed before remove", pluginName);
                    ok = false;
                }
                else if (!string.IsNullOrEmpty(listedVersion))
                {
                    Logger.Instance.WriteLine("UPIA remove '{0}': ignoring -406; panel was listed as {1}", pluginName, listedVersion);
                    ok = false;
                }
                else
                {
                    ok = true;
                }
            }
            else if (statusCode < 0)
            {
                Logger.Instance.WriteLine("UPIA remove '{0}' failed — status {1} ({2}): {3}",
                    pluginName, statusCode, DescribeAdobeStatusCode(statusCode), output);
                ok = false;
            }
            else if (!ok)
            {
                Logger.Instance.WriteLine("UPIA /remove failed (exit {0}): {1}", exitCode, output);
            }

            if (ok)
            {
                // Without this, the check below could return the pre-remove cached listing and
                // still show the panel.
                InvalidateListCache();
                var after = GetInstalledExtensionVersionsFromList();
                // When re-listing fails, ok stays true but the stamp is not cleared, because
                // absence could not be confirmed.
                if (after == null)
                {
                    Logger.Instance.WriteLine("UPIA: could not re-list after /remove to verify '{0}'", pluginName);
                }
                else if (after.ContainsKey(pluginName))
                {
                    Logger.Instance.WriteLine("UPIA: WARNING '{0}' still in /list after /remove (version {1})",
                        pluginName, after[pluginName]);
                    ok = false;
                }
                else
                {
                    // The stamp is cleared only after a fresh listing confirms the name is gone,
                    // so the next ShouldInstallOrUpgrade falls back to the listed version.
                    ClearRecordedPackagedVersion(pluginName);
                }

                // No refresh is needed, because the listing just above is already fresh.
                LogInstalledListSnapshot("after /remove", false);
            }

            return ok;
        }

        /// <summary>
        /// Adobe status codes that indicate a transient CCD/session failure.
        /// These mean "the agent successfully refused the request for a reason
        /// that won't persist past the current CCD/session state".
        /// RunAndCaptureUnlocked retries commands that end with one of them.
        /// </summary>
        static bool IsRetryableAdobeFailure(string output)
        {
            const int kAdobeStatusInstallationCanceled = -645;         // "Installation canceled ... previous installation in progress"
            const int kAdobeStatusCcdFailedToExecute = -641;           // "Couldn't execute command" — CCD request failed (UAC/session timing)
            const int kAdobeStatusTaskCancelledByCc = -626;            // "Task cancelled" — internal CCD task cancellation

            // This parse also records the status through NoteAdobeStatusCode. Any code other than
            // these three, including 0 and -631, ends the retry loop.
            var code = AdobeStatusCodeFromOutput(output);
            return code == kAdobeStatusTaskCancelledByCc
                || code == kAdobeStatusCcdFailedToExecute
                || code == kAdobeStatusInstallationCanceled;
        }

        /// <summary>Parses the embedded status/message pairs the agent writes to stdout.</summary>
        static int AdobeStatusCodeFromOutput(string output)
        {
            // Empty output gives 0 and records nothing.
            if (string.IsNullOrEmpty(output))
                return 0;

            var match = kAdobeStatusRegex.Match(output);
            if (!match.Success)
                return 0;

            int code;
            // TryParse fails for digits beyond the int range, and such output counts as status 0.
            if (!int.TryParse(match.Groups[1].Value, out code))
                return 0;

            // Only negative codes are kept; NoteAdobeStatusCode ignores 0 and positive values.
            NoteAdobeStatusCode(code);
            return code;
        }

        static string DescribeAdobeStatusCode(int code)
        {
            // Used only to build log text, never to choose a code path.
            switch (code)
            {
                case 0: return "ok";
                case AdobeStatusUserNotSignedIn: return "Creative Cloud user not signed in";
                case -645: return "failed to launch / talk to CCD";
                case -641: return "CCD request failed (often elevation / session)";
                case -626: return "task cancelled";
                case -503: return "CCD/session / database failure";
                case -406: return "not present / already removed";
                default: return code < 0 ? "Adobe UPIA failure" : "ok";
            }
        }

        /// <summary>
        /// Treats common Adobe "soft" results that still exit 0 as failures for CEP install bookkeeping.
        /// </summary>
        static bool OutputIndicatesCommandFailureDespiteExitZero(string output)
        {
            // A negative status alone is enough. Empty output with exit 0 therefore counts as
            // success.
            if (AdobeStatusCodeFromOutput(output) < 0)
                return true;

            // Case-insensitive search anywhere in stdout or stderr, so "failed to" inside any line
            // also marks failure.
            return !string.IsNullOrEmpty(output) &&
                   output.IndexOf("Failed to", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Removes both the current bundle name and any earlier bundle names this
        /// product shipped under. Ignores per-name failures — "already removed" is a
        /// normal outcome.
        /// </summary>
        public static void RemoveKnownPluginNames(string bundleName, IEnumerable<string> formerBundleNames)
        {
            // Results are discarded. Each name does its own list, remove and verify, and a
            // successful removal invalidates the cache for the next name.
            foreach (var name in EnumerateKnownBundleNames(bundleName, formerBundleNames))
                RemovePlugin(name);
        }

        /// <summary>
        /// True when the current bundle name, or any known historical bundle name, appears
        /// in <c>/list all</c>.
        /// </summary>
        public static bool IsInstalled(string bundleName, IEnumerable<string> formerBundleNames = null)
        {
            // Stops at the first listed name. When /list is unavailable, every name reads as
            // absent and the result is false.
            foreach (var name in EnumerateKnownBundleNames(bundleName, formerBundleNames))
            {
                if (IsListedAsInstalled(name))
                    return true;
            }

            return false;
        }

        /// <summary>True when <paramref name="bundleName"/> is listed by Adobe UPIA.</summary>
        public static bool IsCurrentBundleInstalled(string bundleName)
        {
            return IsListedAsInstalled(bundleName);
        }

        /// <summary>True when UPIA /list succeeded (panels are ours, or Creative Cloud can list them).</summary>
        public static bool IsListAvailable()
        {
            // May run `/list all` when the cache is older than two minutes, and returns false at
            // once while kListSessionBroken is set.
            return GetInstalledExtensionVersionsFromList() != null;
        }

        /// <summary>
        /// True when UPIA /list succeeded AND Creative Cloud allows install/remove.
        /// Absence from /list with status -631 means the user is signed out — not that panels are missing.
        /// </summary>
        public static bool CanTrustPanelPresence()
        {
            // The listing is checked first so that a failing /list skips the probe. The probe then
            // runs at most once per process until a reset.
            if (!IsListAvailable())
                return false;

            ProbeCreativeCloudSignIn();
            return !WasCreativeCloudNotSignedIn;
        }

        /// <summary>
        /// Listed version for a bundle name, or null when the bundle name is
        /// absent or /list is unavailable.
        /// </summary>
        public static string InstalledVersionForBundleName(string bundleName)
        {
            if (string.IsNullOrEmpty(bundleName))
                return null;

            // An empty listing from a successful run gives null here, the same as an unavailable
            // listing.
            var versions = GetInstalledExtensionVersionsFromList();
            string version;
            return versions != null && versions.TryGetValue(bundleName, out version)
                ? version
                : null;
        }

        /// <summary>
        /// Yields the current bundle name followed by the former bundle names,
        /// skipping empty entries and case-insensitive duplicates.
        /// </summary>
        public static IEnumerable<string> EnumerateKnownBundleNames(string bundleName, IEnumerable<string> formerBundleNames)
        {
            // Runs lazily when enumerated. For example, ("Foo", ["foo", "Bar", ""]) yields "Foo"
            // and then "Bar".
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(bundleName) && seen.Add(bundleName))
                yield return bundleName;

            if (formerBundleNames == null)
                yield break;

            foreach (var alt in formerBundleNames)
            {
                if (!string.IsNullOrEmpty(alt) && seen.Add(alt))
                    yield return alt;
            }
        }

        /// <summary>
        /// True when a legacy CEP panel folder still exists for this plugin under
        /// <c>Adobe/CEP/extensions/&lt;legacyPanelName&gt;</c> in Common Files or the roaming profile.
        /// </summary>
        public static bool LegacyCepFolderExists(string legacyPanelName)
        {
            if (string.IsNullOrEmpty(legacyPanelName))
                return false;

            // Any one existing candidate folder is enough to return true.
            foreach (var candidate in GetLegacyCepFolderPaths(legacyPanelName))
            {
                if (!string.IsNullOrEmpty(candidate) && Directory.Exists(candidate))
                    return true;
            }

            return false;
        }

        public static IEnumerable<string> GetLegacyCepFolderPaths(string legacyPanelName)
        {
            if (string.IsNullOrEmpty(legacyPanelName))
                yield break;

            // The backslash relative path is combined as written, with no separator conversion.
            var relative = Path.Combine(@"Adobe\CEP\extensions", legacyPanelName);

            // Checked in the order x86 Common Files, native Common Files, then the roaming
            // profile. In a 32-bit process both Common Files values point to the same folder, so
            // that path can appear twice.
            yield return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), relative);
            yield return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), relative);
            yield return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), relative);
        }

        static void InvalidateListCache()
        {
            // Also clears kListSessionBroken, so after an install or remove the next listing runs
            // the agent again instead of staying blocked by an earlier -503.
            lock (kUpiaInvocationLock)
            {
                kCachedInstalledVersions = null;
                kLastListRawOutput = null;
                kCachedListUtc = DateTime.MinValue;
                kListSessionBroken = false;
            }
        }

        static void LogInstalledListSnapshot(string reason, bool refresh = true)
        {
            // With refresh, the cache is dropped first so the logged listing comes from a new
            // agent run.
            if (refresh)
                InvalidateListCache();

            var versions = GetInstalledExtensionVersionsFromList();
            if (versions == null)
            {
                Logger.Instance.WriteLine("UPIA /list {0}: unavailable", reason);
                return;
            }

            // Logs the raw text stored with the cached listing, which is the output of whichever
            // run filled the cache.
            Logger.Instance.WriteLine("UPIA /list {0}:\n{1}",
                reason,
                string.IsNullOrEmpty(kLastListRawOutput) ? "(empty)" : kLastListRawOutput);
        }

        static bool IsListedAsInstalled(string bundleName)
        {
            return !string.IsNullOrEmpty(InstalledVersionForBundleName(bundleName));
        }

        /// <summary>
        /// Parses <c>UnifiedPluginInstallerAgent.exe /list all</c> output (managed CCD extensions).
        /// </summary>
        static Dictionary<string, string> GetInstalledExtensionVersionsFromList()
        {
            // The whole method runs under the invocation lock, including the agent run, so
            // concurrent callers wait and then reuse its result. Monitor locks are reentrant, so
            // the nested lock taken by NoteAdobeStatusCode does not block.
            lock (kUpiaInvocationLock)
            {
                if (kListSessionBroken)
                    return null;

                if (kCachedInstalledVersions != null &&
                    DateTime.UtcNow - kCachedListUtc < kListCacheTtl)
                {
                    return kCachedInstalledVersions;
                }

                if (FindExe() == null)
                    return null;

                int exitCode;
                // Uses the retrying path with logging off. RunAndCaptureOnceUnlocked then stays
                // quiet for /list except on a non-zero exit.
                var output = RunAndCaptureUnlocked("/list", "all", out exitCode, logFailure: false);
                // Failures are not cached, so the next call runs /list again.
                if (exitCode != 0 || string.IsNullOrEmpty(output))
                {
                    if (!string.IsNullOrEmpty(output))
                        Logger.Instance.WriteLine("UPIA /list failed (exit {0}): {1}", exitCode, output);
                    return null;
                }

                if (OutputIndicatesCommandFailureDespiteExitZero(output))
                {
                    var status = AdobeStatusCodeFromOutput(output);
                    var reason = DescribeAdobeStatusCode(status);
                    // Do NOT cache as empty — same session will retry /list later.
                    Logger.Instance.WriteLine(
                        "UPIA /list Adobe status failure (not caching empty) — status {0} ({1}): {2}",
                        status, reason, output);
                    // Only -503 blocks later listings. Other statuses such as -631 leave the next
                    // call free to try again.
                    if (status == -503)
                    {
                        kListSessionBroken = true;
                    }
                    return null;
                }

                // A successful run with no matching rows caches an empty dictionary, which makes
                // every bundle read as not installed for two minutes.
                var parsed = ParseInstalledExtensionVersions(output);
                kCachedInstalledVersions = parsed;
                kLastListRawOutput = output;
                kCachedListUtc = DateTime.UtcNow;
                kListSessionBroken = false;
                return parsed;
            }
        }

        static Dictionary<string, string> ParseInstalledExtensionVersions(string output)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Splitting on both CR and LF with empty entries removed handles either line ending.
            var lines = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var rawLine in lines)
            {
                var line = rawLine.Trim();
                // For example, "Enabled     ConnectProduction 1.2" gives name "ConnectProduction"
                // and version "1.2". The lazy name group allows spaces inside names. A version
                // needs two to four numeric parts, so a row ending in "3" alone does not match and
                // is skipped.
                var match = kListRowRegex.Match(line);
                if (!match.Success)
                    continue;

                var name = match.Groups[1].Value.Trim();
                var version = match.Groups[2].Value.Trim();
                // A later row with the same name, compared case-insensitively, replaces the
                // earlier one.
                result[name] = version;
            }

            return result;
        }

        /// <summary>Runs a UPIA command, with retries, while holding the invocation lock.</summary>
        static string RunAndCapture(string command, string argument, out int exitCode, bool logFailure = true)
        {
            // Holds the lock across all attempts and the waits between them.
            lock (kUpiaInvocationLock)
            {
                return RunAndCaptureUnlocked(command, argument, out exitCode, logFailure);
            }
        }

        /// <summary>
        /// Callers must hold kUpiaInvocationLock. GetInstalledExtensionVersionsFromList calls this
        /// directly because it already holds the lock.
        /// </summary>
        static string RunAndCaptureUnlocked(string command, string argument, out int exitCode, bool logFailure = true)
        {
            exitCode = -1;

            var output = string.Empty;
            for (var attempt = 1; attempt <= kCcdMaxAttempts; attempt++)
            {
                output = RunAndCaptureOnceUnlocked(command, argument, out exitCode, logFailure);

                var ok = exitCode == 0 && !OutputIndicatesCommandFailureDespiteExitZero(output);
                // Returns on success, on a non-retryable result, or on the last attempt. For
                // example, -641 on attempts 1 and 2 and success on attempt 3 costs two 5 s sleeps.
                if (ok || !IsRetryableAdobeFailure(output) || attempt >= kCcdMaxAttempts)
                    return output;

                var statusCode = AdobeStatusCodeFromOutput(output);
                Logger.Instance.WriteLine(
                    "UPIA {0}: status {1} ({2}) on attempt {3}/{4}; retrying in {5}ms",
                    command,
                    statusCode,
                    DescribeAdobeStatusCode(statusCode),
                    attempt,
                    kCcdMaxAttempts,
                    kCcdRetryDelayMilliseconds);
                // The sleep runs inside the lock, so other agent calls and listing reads wait
                // through it.
                Thread.Sleep(kCcdRetryDelayMilliseconds);
            }

            // Reached only if kCcdMaxAttempts is below 1, in which case it returns empty output
            // with exit code -1.
            return output;
        }

        static string RunAndCaptureOnceUnlocked(string command, string argument, out int exitCode, bool logFailure = true)
        {
            // Every early return below leaves -1, which callers treat as failure.
            exitCode = -1;

            var exePath = FindExe();
            var isList = string.Equals(command, "/list", StringComparison.OrdinalIgnoreCase);
            if (exePath == null)
            {
                // A missing executable is always logged for install and remove, and for /list only
                // when logFailure is set.
                if (!isList || logFailure)
                    Logger.Instance.WriteLine("UPIA executable not found");
                return string.Empty;
            }

            try
            {
                var args = string.Format("{0} {1}", command, argument);
                if (!isList)
                    Logger.Instance.WriteLine("UPIA invoking: {0}", args);

                // Hide the console and capture stdout and stderr separately.
                // Prefer the interactive user's unelevated token: a SYSTEM or elevated
                // process cannot reach Creative Cloud Desktop.
                string interactiveOutput;
                // When the run as the interactive user succeeds, its output is used as it is and
                // the direct launch below is skipped.
                if (InteractiveUserProcess.TryRunAndCapture(
                        exePath,
                        args,
                        kTimeoutMilliseconds,
                        out exitCode,
                        out interactiveOutput))
                {
                    var combinedText = interactiveOutput ?? string.Empty;
                    LogCommandFinished(command, isList, exitCode, combinedText, logFailure);
                    return combinedText;
                }

                // The direct launch is used only when this process is neither SYSTEM nor elevated,
                // because those tokens cannot reach CCD.
                if (InteractiveUserProcess.IsCurrentProcessSystem()
                    || InteractiveUserProcess.IsCurrentProcessElevated())
                {
                    Logger.Instance.WriteLine(
                        "UPIA {0}: refused elevated/SYSTEM launch without unelevated token",
                        command);
                    exitCode = -1;
                    return string.Empty;
                }

                using (var process = Process.Start(new ProcessStartInfo
                {
                    FileName = exePath,
                    Arguments = args,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                }))
                {
                    if (process == null)
                    {
                        Logger.Instance.WriteLine("UPIA failed to start");
                        return string.Empty;
                    }

                    var stdout = new StringBuilder();
                    var stderr = new StringBuilder();
                    // Data arriving as null marks the end of a stream. These events let the code
                    // wait until the last lines have been appended after the process exits.
                    using (var stdoutDone = new System.Threading.ManualResetEvent(false))
                    using (var stderrDone = new System.Threading.ManualResetEvent(false))
                    {
                        process.OutputDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                // The handler can fire after the using block has disposed the
                                // event, and ObjectDisposedException is ignored for that case.
                                try { stdoutDone.Set(); } catch (ObjectDisposedException) { }
                            }
                            else
                                stdout.AppendLine(e.Data);
                        };
                        process.ErrorDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                try { stderrDone.Set(); } catch (ObjectDisposedException) { }
                            }
                            else
                                stderr.AppendLine(e.Data);
                        };
                        // Both asynchronous reads start before the wait, so a child that fills one
                        // pipe buffer cannot stall while this side waits for it to exit.
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();

                        // On timeout the process is killed, the result is empty and exitCode stays
                        // -1; empty output is not retried.
                        if (!process.WaitForExit(kTimeoutMilliseconds))
                        {
                            Logger.Instance.WriteLine("UPIA {0} timed out after {1}ms", command, kTimeoutMilliseconds);
                            try { process.Kill(); } catch { }
                            return string.Empty;
                        }

                        // Each stream gets up to 5 s to deliver its end marker. After that,
                        // whatever has been captured is used.
                        stdoutDone.WaitOne(kCcdRetryDelayMilliseconds);
                        stderrDone.WaitOne(kCcdRetryDelayMilliseconds);

                        exitCode = process.ExitCode;
                    }

                    // Stdout comes first, then a line break, then stderr, so status text on either
                    // stream is found by the parsers.
                    var combinedBuilder = new StringBuilder();
                    if (stdout.Length > 0)
                        combinedBuilder.Append(stdout.ToString());
                    if (stderr.Length > 0)
                    {
                        if (combinedBuilder.Length > 0)
                            combinedBuilder.AppendLine();
                        combinedBuilder.Append(stderr.ToString());
                    }

                    var combined = combinedBuilder.ToString();
                    LogCommandFinished(command, isList, exitCode, combined, logFailure);
                    return combined;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteLine("UPIA {0} threw: {1}", command, ex.ToString());
                return string.Empty;
            }
        }

        static void LogCommandFinished(string command, bool isList, int exitCode, string outputText, bool logFailure)
        {
            // For /list only a non-zero exit is logged here, because
            // GetInstalledExtensionVersionsFromList logs its own soft failures. For other
            // commands, a soft failure under exit 0 is also logged.
            var softFail = OutputIndicatesCommandFailureDespiteExitZero(outputText);
            var nonZeroExit = exitCode != 0;

            if (isList)
            {
                if (!nonZeroExit)
                    return;
            }
            else if (!nonZeroExit && !softFail)
            {
                return;
            }

            Logger.Instance.WriteLine(
                "UPIA {0} finished (exit {1}):\n{2}",
                command,
                exitCode,
                string.IsNullOrEmpty(outputText) ? "(no output)" : outputText);
        }

        static string Quote(string path)
        {
            // Wraps the value in double quotes so a path or name with spaces stays one argument.
            return string.Format("\"{0}\"", path);
        }

        /// <summary>
        /// Common Files roots to probe for the agent: COMMONPROGRAMW6432 first, then the
        /// process-native Common Files, then the x86 Common Files as a final fallback.
        /// </summary>
        static IEnumerable<string> GetCommonFilesRoots()
        {
            // Duplicates are dropped case-insensitively, because in a 64-bit process the first two
            // sources give the same folder.
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var roots = new List<string>();

            Action<string> add = path =>
            {
                if (!string.IsNullOrEmpty(path) && seen.Add(path))
                    roots.Add(path);
            };

            // Points at the 64-bit Common Files even from a 32-bit process on 64-bit Windows. When
            // the variable is unset, the null value is skipped by add.
            add(Environment.GetEnvironmentVariable("COMMONPROGRAMW6432"));
            add(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
            add(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86));

            return roots;
        }
    }
}
