/*
 * Tests plug-in installation against a private copy of the stub host apps. ProgramW6432 and
 * COMMONPROGRAMW6432 are pointed at that copy for this process and for each child run of
 * Suitcase.exe under mono, so nothing outside the copy is touched. The command-line modes are
 * checked through their printed listing, while the Preferences Plugins tab and the wizard page are
 * driven by ticking their check boxes. PanelInstalled checks whether the FontPanel extension
 * folder exists, and the version and installed-state rules are checked directly on
 * PluginInstallManager and HostAppInstance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Suitcase.MainView;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Plug-ins installed into the sample host apps of stubs/HostApps, from the command line, the
    /// Plugins tab of Preferences and the wizard's plug-ins page.
    /// </summary>
    public class PluginsTests
    {
        /// <summary>
        /// Declared before Root because static field initializers run in textual order, and NewRoot
        /// reads this value.
        /// </summary>
        static readonly string ProgramFolder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// One copy of the sample host apps for the tests that run in this process; the agent's
        /// listing is cached per process, so they all keep to it.
        /// </summary>
        static readonly string Root = NewRoot();

        /// <summary>
        /// Runs after both field initializers, so Root exists, and before any test in this process
        /// asks PluginInstallManager for host apps.
        /// </summary>
        static PluginsTests()
        {
            Environment.SetEnvironmentVariable("ProgramW6432", Path.Combine(Root, "Program Files"));
            Environment.SetEnvironmentVariable("COMMONPROGRAMW6432", Path.Combine(Root, "Common Files"));
        }

        static string NewRoot()
        {
            string root = Ui.NewFolder();
            string sample = Path.Combine(ProgramFolder, "HostApps");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                // Strips the sample folder and its separator to keep the relative path, so
                // sample/Program Files/x becomes root/Program Files/x.
                string copy = Path.Combine(root, file.Substring(sample.Length + 1));
                // CreateDirectory does nothing when the folder already exists, so files that share
                // a folder copy cleanly.
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return root;
        }

        static HostAppInstance Instance(string displayName)
        {
            // Single throws unless exactly one instance across all groups has this display name.
            return PluginInstallManager.Instance.GetAllHostApps().SelectMany(group => group.HostAppInstances).Single(instance => instance.DisplayName == displayName);
        }

        static bool PanelInstalled(string root)
        {
            // The panel counts as installed when its FontPanel folder exists under Common
            // Files/Adobe/CEP/extensions.
            return Directory.Exists(Path.Combine(root, "Common Files", "Adobe", "CEP", "extensions", "FontPanel"));
        }

        /// <summary>
        /// Searches depth first and yields each control before its descendants, which fixes the
        /// order of the wizard's check boxes.
        /// </summary>
        static IEnumerable<T> All<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T found in All<T>(child))
                {
                    yield return found;
                }
            }
        }

        static string Run(string root, string mode)
        {
            // Runs the program under mono, quoting the exe path in case it holds spaces, and
            // passes the mode as the only argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramFolder, "Suitcase.exe") + "\" " + mode)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // The child sees only the root passed in, not this process's Root.
            start.EnvironmentVariables["ProgramW6432"] = Path.Combine(root, "Program Files");
            start.EnvironmentVariables["COMMONPROGRAMW6432"] = Path.Combine(root, "Common Files");
            using (Process process = Process.Start(start))
            {
                // Reading all output before waiting keeps the child from stalling on a full output
                // pipe.
                string output = process.StandardOutput.ReadToEnd();
                // Allows up to 60000 ms, and the run must exit with code 0.
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void CommandLineInstallsListsAndUninstallsThePlugins()
        {
            // A separate root keeps the command-line changes out of the copy shared by the
            // in-process tests.
            string root = NewRoot();
            string before = Run(root, "/list");
            // Each listing line is tab-separated: group, instance, exe path or "not installed",
            // then the plug-in state.
            Assert.Contains("Adobe Photoshop\tAdobe Photoshop 2025\t" + Path.Combine(root, "Program Files", "Adobe", "Adobe Photoshop 2025", "Photoshop.exe") + "\tno plug-in", before);
            Assert.Contains("Adobe Illustrator\tAdobe Illustrator 2025\tnot installed\tno plug-in", before);

            string installed = Run(root, "/install");
            // The install output gives one line per installed instance and then the listing, so
            // the part from the first "Adobe Photoshop\t" must match a fresh /list.
            Assert.StartsWith("Installing plug-in for Adobe Photoshop 2025: done\nInstalling plug-in for Adobe InDesign 2025: done\nAdobe Photoshop\t", installed);
            Assert.True(PanelInstalled(root));
            Assert.Equal(installed.Substring(installed.IndexOf("Adobe Photoshop\t")), Run(root, "/list"));
            Assert.Contains("Photoshop.exe\tplug-in 2.1.0\n", installed);
            Assert.Contains("InDesign.exe\tplug-in 2.1.0\n", installed);
            Assert.Contains("Adobe Photoshop 2024\tnot installed\tno plug-in\n", installed);

            Assert.Contains("Removing plug-in for Adobe InDesign 2025: done", Run(root, "/uninstall"));
            Assert.False(PanelInstalled(root));
            Assert.DoesNotContain("\tplug-in", Run(root, "/list"));
        }

        [Fact]
        public void PluginsTabInstallsAndUninstallsPerHostApp()
        {
            // Each UI test starts from no plug-ins, because Root is shared by all tests in the
            // process.
            PluginInstallManager.Instance.UninstallAllPlugins();
            Ui.Run(() =>
            {
                // The dialog reads the main frame's licensing state; a bare frame, listening to
                // nothing, stands in when no main window is open.
                MainFrame frame = Suitcase.Program.TheMainFrame;
                if (frame == null)
                {
                    // GetUninitializedObject builds the frame without running its constructor, and
                    // SuppressFinalize keeps its finalizer from running on the unset object; the
                    // finally block puts the real frame back.
                    Suitcase.Program.TheMainFrame = (MainFrame)FormatterServices.GetUninitializedObject(typeof(MainFrame));
                    GC.SuppressFinalize(Suitcase.Program.TheMainFrame);
                }
                try
                {
                    using (PrefsDialog dialog = new PrefsDialog())
                    {
                        dialog.SelectPrefsPane(PrefsDialog.PrefsPane.Plugins);
                        // Index 4 of the dialog's only combo box is the setting these checks
                        // expect.
                        All<ComboBox>(dialog).Single().SelectedIndex = 4;
                        Func<string, CheckBox> box = name => All<CheckBox>(dialog).Single(check => (check.Tag as HostAppInstance)?.DisplayName == name);
                        // Photoshop 2024 gets a disabled box because its host is not installed,
                        // and CS6 gets none because its plug-in is obsolete.
                        Assert.False(box("Adobe Photoshop 2024").Enabled);
                        Assert.DoesNotContain(All<CheckBox>(dialog), check => (check.Tag as HostAppInstance)?.DisplayName == "Adobe Photoshop CS6");

                        // Ticking installs at once, and the list view then shows the instance in
                        // sub-item 1 and version 2.1.0 in sub-item 2.
                        box("Adobe Photoshop 2025").CheckState = CheckState.Checked;
                        Assert.True(box("Adobe Photoshop 2025").Checked);
                        Assert.True(PanelInstalled(Root));
                        Assert.Contains(All<ListView>(dialog).Single().Items.Cast<ListViewItem>(), item => item.SubItems[1].Text == "Adobe Photoshop 2025" && item.SubItems[2].Text == "2.1.0");

                        // Unticking removes the panel folder again.
                        box("Adobe Photoshop 2025").CheckState = CheckState.Unchecked;
                        Assert.False(box("Adobe Photoshop 2025").Checked);
                        Assert.False(PanelInstalled(Root));
                    }
                }
                finally
                {
                    Suitcase.Program.TheMainFrame = frame;
                }
            });
        }

        [Fact]
        public void WizardPageInstallsAndUninstallsPerHostApp()
        {
            PluginInstallManager.Instance.UninstallAllPlugins();
            Ui.Run(() =>
            {
                using (PluginsPage page = new PluginsPage())
                {
                    List<CheckBox> boxes = All<CheckBox>(page).ToList();
                    // The page has one box per host-app group in this order, and Illustrator's is
                    // disabled because none of its instances is installed.
                    Assert.Equal(new[] { "Adobe Photoshop", "Adobe InDesign", "Adobe Illustrator" }, boxes.Select(check => check.Text));
                    Assert.Equal(new[] { true, true, false }, boxes.Select(check => check.Enabled));

                    boxes[0].CheckState = CheckState.Checked;
                    Assert.True(PanelInstalled(Root));
                    Assert.True(Instance("Adobe Photoshop 2025").IsPluginInstalled);

                    boxes[0].CheckState = CheckState.Unchecked;
                    Assert.False(PanelInstalled(Root));
                }
            });
        }

        [Fact]
        public void VersionsCompareByNumberPerComponent()
        {
            // Components compare as numbers, so 10 beats 9; a missing component counts as 0, so
            // "2.1" equals "2.1.0"; and a non-numeric part such as "beta" compares as 0.
            Assert.True(AdobeUPIA.CompareVersionStrings("2.10", "2.9") > 0);
            Assert.True(AdobeUPIA.CompareVersionStrings("2.1.0.4", "2.1") > 0);
            Assert.True(AdobeUPIA.CompareVersionStrings("1.9.9", "2.0") < 0);
            Assert.Equal(0, AdobeUPIA.CompareVersionStrings("2.1", "2.1.0"));
            Assert.Equal(0, AdobeUPIA.CompareVersionStrings("2.beta", "2.0"));
        }

        [Fact]
        public void PluginIsCurrentOnlyWhenInstalledAtTheShippedVersion()
        {
            PluginInstallManager.Instance.UninstallAllPlugins();
            Assert.False(PluginInstallManager.Instance.PluginsAreInstalledForAllHostApps());

            Assert.True(PluginInstallManager.Instance.InstallPlugin(Instance("Adobe Photoshop 2025")));
            HostAppInstance photoshop = Instance("Adobe Photoshop 2025");
            Assert.Equal("2.1.0", photoshop.LatestPluginVersion);
            Assert.Equal("2.1.0", PluginInstallManager.Instance.GetInstalledPluginVersion(photoshop));
            Assert.True(PluginInstallManager.Instance.PluginsAreInstalledForAllHostApps());

            Assert.True(PluginInstallManager.Instance.UninstallPlugin(photoshop));
            // After uninstalling, the installed version is an empty string, not null.
            Assert.Equal(string.Empty, PluginInstallManager.Instance.GetInstalledPluginVersion(photoshop));
        }

        [Fact]
        public void HostAppCountsAsInstalledWhenItsExeIsInAFolderNamedForIt()
        {
            Assert.True(Instance("Adobe Photoshop 2025").IsHostAppInstalled);
            Assert.False(Instance("Adobe Photoshop 2024").IsHostAppInstalled);
            Assert.Null(Instance("Adobe Illustrator 2025").PathToExe);

            // Same exe but a name whose folder does not hold it, so the host does not count as
            // installed.
            HostAppInstance elsewhere = new HostAppInstance
            {
                DisplayName = "Adobe Photoshop 2024",
                PathToExe = Instance("Adobe Photoshop 2025").PathToExe,
            };
            Assert.False(elsewhere.IsHostAppInstalled);

            HostAppInstance obsolete = Instance("Adobe Photoshop CS6");
            // CS6 counts as an installed host whose plug-in is obsolete, which is why the Plugins
            // tab shows no box for it.
            Assert.True(obsolete.IsHostAppInstalled && obsolete.IsPluginObsolete);
            Assert.DoesNotContain(PluginInstallManager.Instance.GetAllHostAppInstances(HostAppEnum.Illustrator), instance => instance.IsHostAppInstalled);
        }
    }
}
