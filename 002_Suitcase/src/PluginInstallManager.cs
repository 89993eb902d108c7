using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Suitcase.DataObjects;

namespace Suitcase
{
    /// <summary>
    /// Finds the host applications and installs, removes and lists their plug-ins. The host apps
    /// and their plug-in artifacts are described by HostApps.json in the program folder; the
    /// artifacts ship in its Plug-ins folder. Adobe panels (.zxp packages) go through AdobeUPIA;
    /// any other artifact is copied or deleted by the plug-in installer process, which has the
    /// rights to write into the host app's folders.
    /// </summary>
    public sealed class PluginInstallManager
    {
        #region Private Member Variables

        private const string kHostAppsFileName = "HostApps.json";
        private const string kPluginsFolderName = "Plug-ins";
        private const string kAdobePackageExtension = ".zxp";

        private List<HostAppGroup> hostAppGroups;
        private PluginInstallerProcess installerProcess = new PluginInstallerProcess();

        #endregion Private Member Variables

        #region Singleton Support

        private static volatile PluginInstallManager _instance;
        private static object syncRoot = new object();

        public static PluginInstallManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new PluginInstallManager();
                        }
                    }
                }

                return _instance;
            }
        }

        private PluginInstallManager()
        {
        }

        #endregion Singleton Support

        #region Methods

        /// <summary>
        /// Every host app group, with each instance's install and plug-in state read afresh.
        /// </summary>
        public List<HostAppGroup> GetAllHostApps()
        {
            List<HostAppGroup> groups = LoadHostApps();
            foreach (HostAppInstance instance in groups.SelectMany(group => group.HostAppInstances))
            {
                Refresh(instance);
            }
            return groups;
        }

        public IList<HostAppInstance> GetAllHostAppInstances(HostAppEnum type)
        {
            return GetAllHostApps().Where(group => group.Type == type).SelectMany(group => group.HostAppInstances).ToList();
        }

        public string GetInstalledPluginVersion(HostAppInstance hostApp)
        {
            return hostApp.InstalledPluginVersion ?? string.Empty;
        }

        /// <summary>
        /// True when every installed host app has a plug-in that is not obsolete and not older
        /// than the one shipped.
        /// </summary>
        public bool PluginsAreInstalledForAllHostApps()
        {
            return GetAllHostApps().SelectMany(group => group.HostAppInstances)
                .Where(instance => instance.IsHostAppInstalled && !instance.IsPluginObsolete)
                .All(IsPluginCurrent);
        }

        /// <summary>
        /// Installs each artifact of the host app's plug-in. True when all of them are in place.
        /// </summary>
        public bool InstallPlugin(HostAppInstance hostApp)
        {
            bool success = hostApp.IsHostAppInstalled && hostApp.PluginArtifacts.Count > 0;
            foreach (PluginArtifact artifact in hostApp.PluginArtifacts)
            {
                success = success && InstallArtifact(hostApp, artifact);
            }

            Refresh(hostApp);
            Logger.Instance.WriteLine("Plug-in install for {0}: {1}", hostApp.DisplayName, success ? "done" : "failed");
            return success && hostApp.IsPluginInstalled;
        }

        /// <summary>
        /// Removes each artifact of the host app's plug-in. True when none is left.
        /// </summary>
        public bool UninstallPlugin(HostAppInstance hostApp)
        {
            bool success = true;
            foreach (PluginArtifact artifact in hostApp.PluginArtifacts)
            {
                success = UninstallArtifact(hostApp, artifact) && success;
            }

            Refresh(hostApp);
            Logger.Instance.WriteLine("Plug-in uninstall for {0}: {1}", hostApp.DisplayName, success ? "done" : "failed");
            return success && !hostApp.IsPluginInstalled;
        }

        /// <summary>
        /// Installs or updates the plug-in of every installed host app whose plug-in is missing or
        /// older than the one shipped, printing each step and then the list.
        /// </summary>
        public void InstallAllPlugins()
        {
            foreach (HostAppInstance instance in GetAllHostApps().SelectMany(group => group.HostAppInstances))
            {
                if (instance.IsHostAppInstalled && !instance.IsPluginObsolete && !IsPluginCurrent(instance))
                {
                    Console.WriteLine("Installing plug-in for {0}: {1}", instance.DisplayName, InstallPlugin(instance) ? "done" : "failed");
                }
            }
            ExitInstallerProcess();
            ListPlugins();
        }

        /// <summary>
        /// Removes every installed plug-in, obsolete ones included, printing each step and then the list.
        /// </summary>
        public void UninstallAllPlugins()
        {
            foreach (HostAppInstance instance in GetAllHostApps().SelectMany(group => group.HostAppInstances))
            {
                if (instance.IsPluginInstalled)
                {
                    Console.WriteLine("Removing plug-in for {0}: {1}", instance.DisplayName, UninstallPlugin(instance) ? "done" : "failed");
                }
            }
            ExitInstallerProcess();
            ListPlugins();
        }

        /// <summary>
        /// Prints one line per host app: where it is installed and which plug-in it has.
        /// </summary>
        public void ListPlugins()
        {
            foreach (HostAppGroup group in GetAllHostApps())
            {
                foreach (HostAppInstance instance in group.HostAppInstances)
                {
                    Console.WriteLine("{0}\t{1}\t{2}\t{3}{4}",
                        group.Name,
                        instance.DisplayName,
                        instance.IsHostAppInstalled ? instance.PathToExe : "not installed",
                        instance.IsPluginInstalled ? "plug-in " + GetInstalledPluginVersion(instance) : "no plug-in",
                        instance.IsPluginObsolete ? " (obsolete)" : string.Empty);
                }
            }
        }

        public void ExitInstallerProcess()
        {
            installerProcess.Exit();
        }

        #endregion Methods

        #region Private Methods

        /// <summary>
        /// Read once. A missing or unreadable file gives no host apps.
        /// </summary>
        private List<HostAppGroup> LoadHostApps()
        {
            if (hostAppGroups == null)
            {
                hostAppGroups = new List<HostAppGroup>();
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, kHostAppsFileName);
                try
                {
                    if (File.Exists(path))
                    {
                        hostAppGroups.AddRange(HostAppGroup.FastDeserialize(JArray.Parse(File.ReadAllText(path)).ToArray()));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteLine("Could not read {0}: {1}", path, ex.Message);
                }
            }
            return hostAppGroups;
        }

        private void Refresh(HostAppInstance instance)
        {
            instance.PathToExe = FindHostAppExe(instance);
            bool hostInstalled = instance.IsHostAppInstalled;
            instance.IsRunning = hostInstalled && Process.GetProcessesByName(Path.GetFileNameWithoutExtension(instance.ExeFileName)).Length > 0;
            instance.IsPluginInstalled = hostInstalled && instance.PluginArtifacts.Count > 0
                && instance.PluginArtifacts.All(artifact => IsArtifactInstalled(instance, artifact));

            PluginArtifact first = instance.PluginArtifacts.FirstOrDefault();
            instance.InstalledPluginVersion = (instance.IsPluginInstalled) ? GetInstalledVersion(instance, first) : null;
            instance.LatestPluginVersion = (first != null) ? GetPackagedVersion(first) : null;
        }

        /// <summary>
        /// A panel is current when the agent would not install or upgrade it, since /list may
        /// show its version truncated; any other plug-in when its file is not older than the one shipped.
        /// </summary>
        private bool IsPluginCurrent(HostAppInstance instance)
        {
            PluginArtifact first = instance.PluginArtifacts.FirstOrDefault();
            if (instance.IsPluginInstalled && first != null && IsAdobePackage(first))
            {
                return !AdobeUPIA.ShouldInstallOrUpgrade(BundleName(first), instance.LatestPluginVersion);
            }
            return instance.IsPluginInstalled
                && (string.IsNullOrEmpty(instance.LatestPluginVersion) || string.IsNullOrEmpty(instance.InstalledPluginVersion)
                    || AdobeUPIA.CompareVersionStrings(instance.LatestPluginVersion, instance.InstalledPluginVersion) <= 0);
        }

        /// <summary>
        /// Looks for the host app's exe in each place its search info names: a registry value
        /// (the key's default value, an install folder or the exe itself) or a folder under
        /// Program Files. Null when none holds it.
        /// </summary>
        private static string FindHostAppExe(HostAppInstance instance)
        {
            foreach (SearchInfo info in instance.SearchInfo)
            {
                string location = null;
                try
                {
                    switch (info.Type)
                    {
                        case HostAppLocatorHintEnum.RegKey:
                            location = Registry.GetValue(info.Value, string.Empty, null) as string;
                            break;
                        case HostAppLocatorHintEnum.ProgramFiles:
                            string programFiles = Environment.GetEnvironmentVariable(Constants.PathVariables.PROGRAMW6432);
                            location = Path.Combine(programFiles ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), LocalPath(info.Value));
                            break;
                        case HostAppLocatorHintEnum.ProgramFiles32:
                            location = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), LocalPath(info.Value));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteLine("Host app search for {0} failed: {1}", instance.DisplayName, ex.Message);
                }

                if (!string.IsNullOrEmpty(location))
                {
                    string exe = location.EndsWith(instance.ExeFileName, StringComparison.OrdinalIgnoreCase)
                        ? location
                        : Path.Combine(location, instance.ExeFileName);
                    if (File.Exists(exe))
                    {
                        return exe;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Paths in HostApps.json may use backslashes; they are read with this system's separator.
        /// </summary>
        private static string LocalPath(string path)
        {
            return (path ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar);
        }

        private static bool IsAdobePackage(PluginArtifact artifact)
        {
            return artifact.Name.EndsWith(kAdobePackageExtension, StringComparison.OrdinalIgnoreCase);
        }

        private static string BundleName(PluginArtifact artifact)
        {
            return Path.GetFileNameWithoutExtension(artifact.Name);
        }

        private static string GetSourcePath(PluginArtifact artifact)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, kPluginsFolderName, LocalPath(artifact.Name));
        }

        /// <summary>
        /// Where a copied artifact goes; null for a destination that is not known.
        /// </summary>
        private static string GetDestinationPath(HostAppInstance instance, PluginArtifact artifact)
        {
            string folder = null;
            string commonFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
            switch (artifact.Destination)
            {
                case PluginArtifact.DestinationType.PluginFolder:
                    folder = Path.Combine(Path.GetDirectoryName(instance.PathToExe), LocalPath(instance.HostAppGroup.PluginFolder));
                    break;
                case PluginArtifact.DestinationType.AdobeCommonPanelsFolder:
                    folder = Path.Combine(commonFiles, LocalPath(Constants.PathVariables.AdboePanelFolder));
                    break;
                case PluginArtifact.DestinationType.AdobeCS6PanelsFolder:
                    folder = Path.Combine(commonFiles, LocalPath(Constants.PathVariables.AdobeCS6PanelFolder));
                    break;
            }
            return (folder != null) ? Path.Combine(folder, LocalPath(artifact.Name)) : null;
        }

        private bool InstallArtifact(HostAppInstance instance, PluginArtifact artifact)
        {
            string source = GetSourcePath(artifact);
            if (IsAdobePackage(artifact))
            {
                string packagedVersion = AdobeUPIA.ExtensionBundleVersionFromZxp(source);
                if (!AdobeUPIA.ShouldInstallOrUpgrade(BundleName(artifact), packagedVersion))
                {
                    return true;
                }
                if (!AdobeUPIA.Install(source))
                {
                    return false;
                }
                AdobeUPIA.RecordPackagedVersion(BundleName(artifact), packagedVersion);
                return true;
            }

            string destination = GetDestinationPath(instance, artifact);
            return destination != null
                && installerProcess.Launch()
                && installerProcess.CreateDirectory(Path.GetDirectoryName(destination))
                && installerProcess.FileSystemCopy(source, destination);
        }

        private bool UninstallArtifact(HostAppInstance instance, PluginArtifact artifact)
        {
            if (IsAdobePackage(artifact))
            {
                return AdobeUPIA.RemovePlugin(BundleName(artifact));
            }

            string destination = GetDestinationPath(instance, artifact);
            if (destination == null || !(File.Exists(destination) || Directory.Exists(destination)))
            {
                return true;
            }
            return installerProcess.Launch() && installerProcess.FileSystemDelete(destination);
        }

        private static bool IsArtifactInstalled(HostAppInstance instance, PluginArtifact artifact)
        {
            if (IsAdobePackage(artifact))
            {
                return AdobeUPIA.IsInstalled(BundleName(artifact));
            }

            string destination = GetDestinationPath(instance, artifact);
            return destination != null && (File.Exists(destination) || Directory.Exists(destination));
        }

        /// <summary>
        /// The panel's listed version, or the file version of an installed file; null for a folder.
        /// </summary>
        private static string GetInstalledVersion(HostAppInstance instance, PluginArtifact artifact)
        {
            if (IsAdobePackage(artifact))
            {
                return AdobeUPIA.InstalledVersionForBundleName(BundleName(artifact));
            }

            string destination = GetDestinationPath(instance, artifact);
            return File.Exists(destination) ? FileVersionInfo.GetVersionInfo(destination).FileVersion : null;
        }

        private static string GetPackagedVersion(PluginArtifact artifact)
        {
            string source = GetSourcePath(artifact);
            if (IsAdobePackage(artifact))
            {
                return AdobeUPIA.ExtensionBundleVersionFromZxp(source);
            }
            return File.Exists(source) ? FileVersionInfo.GetVersionInfo(source).FileVersion : null;
        }

        #endregion Private Methods
    }
}
