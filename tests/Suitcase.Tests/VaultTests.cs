/*
 * The tests drive UICoreManager through Ui.Run and read its replies with Ui.Events collectors.
 * Each collector is opened before the call that raises its event and is disposed when its using
 * block ends. A vault is faked by writing only a vault.json that holds a Schema number: 99 stands
 * for a newer vault and 1 for an older one. LibraryCount provokes a library pane update and counts
 * the libraries in it. Tests that switch vaults finish on Ui.NewVault, so no later test inherits a
 * changed vault.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Suitcase.DataObjects;
using Suitcase.UICoreInterface;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// Choosing a vault, its schema checks, archive, upgrade and restore. A test that leaves the
    /// test run's vault ends on a new one.
    /// </summary>
    public class VaultTests
    {
        /// <summary>
        /// A vault folder whose file says it was written with the given schema.
        /// </summary>
        static string VaultOfSchema(int schema)
        {
            string folder = Ui.NewFolder();
            // Only the Schema field is written. As the tests below show, 99 makes IsValidVault
            // return kIncompatibleDatabase when its last argument is false, and 1 leads to
            // DatabaseUpgradeRequired at startup.
            File.WriteAllText(Path.Combine(folder, "vault.json"), new JObject { ["Schema"] = schema }.ToString());
            return folder;
        }

        static int SwitchTo(string folder, bool create)
        {
            // The collector exists before SetVault runs, so the completion event raised by that
            // call can be read.
            using (var done = new Ui.Events<SetVaultLocationCompletedEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.SetVault(folder, create, true));
                // Only the first completion is read, and its ResultsErrorCode is returned; callers
                // treat 0 as success.
                return done.Next().Data.ResultsErrorCode;
            }
        }

        static int LibraryCount()
        {
            using (var pane = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                // Turning EnableDocTracking on and then off raises a pane update while leaving the
                // preference off, and only the first update is read.
                Ui.Run(() => UICoreManager.Instance.SetPrefs(new PrefsDO { EnableDocTracking = true }));
                Ui.Run(() => UICoreManager.Instance.SetPrefs(new PrefsDO { EnableDocTracking = false }));
                return pane.Next().Data.LibraryPaneData.GetLibraries().Count;
            }
        }

        [Fact]
        public void AnotherVaultIsCheckedThenOpensWithItsOwnContent()
        {
            Ui.NewVault();
            string first = Ui.Vault;
            Ui.Run(() => UICoreManager.Instance.CreateLibrary("Kept"));
            // The count is two: the library just created plus the one a fresh vault starts with,
            // which is the 1 seen after the next NewVault.
            Assert.Equal(2, LibraryCount());

            Ui.NewVault();
            Assert.Equal(1, LibraryCount());
            Assert.Equal(AgentError.kSuccess, Ui.Run(() => UICoreManager.Instance.IsValidVault(first, false)));
            // Opening the first vault with create false brings back its own libraries, so the
            // count returns to 2.
            Assert.Equal(0, SwitchTo(first, false));
            Assert.Equal(2, LibraryCount());
            // Leaves the first vault so that later tests do not run against it.
            Ui.NewVault();
        }

        [Fact]
        public void VaultChecksRefuseMissingDamagedAndNewerVaults()
        {
            string damaged = Ui.NewFolder();
            File.WriteAllText(Path.Combine(damaged, "vault.json"), "{ not json");
            string newer = VaultOfSchema(99);
            Ui.Run(() =>
            {
                // A path inside the damaged folder that does not exist is refused, just as the
                // unreadable vault.json on the next line is.
                Assert.NotEqual(AgentError.kSuccess, UICoreManager.Instance.IsValidVault(Path.Combine(damaged, "none"), false));
                Assert.NotEqual(AgentError.kSuccess, UICoreManager.Instance.IsValidVault(damaged, false));
                Assert.Equal(AgentError.kIncompatibleDatabase, UICoreManager.Instance.IsValidVault(newer, false));
                // The same newer vault is accepted once the last argument is true.
                Assert.Equal(AgentError.kSuccess, UICoreManager.Instance.IsValidVault(newer, true));
            });
        }

        [Fact]
        public void NewerVaultAtStartIsNotSupported()
        {
            // Switching to a newer vault still reports 0; the refusal appears only when startup
            // completes.
            Assert.Equal(0, SwitchTo(VaultOfSchema(99), false));
            using (var notSupported = new Ui.Events<DatabaseUpgradeNotSupportedEventArgs>())
            using (var eula = new Ui.Events<ShowEULAEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.SignalUIStartupComplete(false));
                notSupported.Next();
                // While the unsupported state holds, the EULA is not shown within the 500 wait.
                Assert.True(eula.None(500));
            }
            Ui.NewVault();
        }

        [Fact]
        public void OlderVaultIsUpgradedOnlyAfterItsBackup()
        {
            string folder = VaultOfSchema(1);
            string archive = Path.Combine(Ui.NewFolder(), "backup.zip");
            Assert.Equal(0, SwitchTo(folder, false));
            using (var required = new Ui.Events<DatabaseUpgradeRequiredEventArgs>())
            using (var progress = new Ui.Events<ArchiveUpgradeProgressEventArgs>())
            using (var eula = new Ui.Events<ShowEULAEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.SignalUIStartupComplete(false));
                required.Next();
                Assert.True(eula.None(500));

                // Archiving with true makes the backup that allows the upgrade; its progress opens
                // with the UpgradeDatabase title and runs to a fourth event.
                Ui.Run(() => UICoreManager.Instance.ArchiveDatabase(archive, true));
                ProgressDialogDO start = progress.Next().Data;
                Assert.Equal(SuitcaseResources.UpgradeDatabase, start.MessageTitle);
                progress.Next();
                progress.Next();
                // A null _windowTitle on the fourth event marks the end of the progress run, here
                // and after the restore.
                Assert.Null(progress.Next().Data._windowTitle);
                Assert.True(File.Exists(archive));

                // The second startup signal now shows the EULA and raises no further upgrade
                // request, which confirms that the upgrade happened after the backup.
                Ui.Run(() => UICoreManager.Instance.SignalUIStartupComplete(false));
                eula.Next();
                Assert.True(required.None(500));
            }
            Ui.NewVault();
        }

        [Fact]
        public void RestoredArchiveBringsBackTheVaultAndADamagedOneIsRefused()
        {
            Ui.NewVault();
            string archive = Path.Combine(Ui.NewFolder(), "archive.zip");
            using (var progress = new Ui.Events<ArchiveUpgradeProgressEventArgs>())
            {
                // With false the archive is written without an upgrade, giving three events:
                // window title, compressing detail, then a success code.
                Ui.Run(() => UICoreManager.Instance.ArchiveDatabase(archive, false));
                Assert.Equal(SuitcaseResources.Progress_ArchiveWindowTitle, progress.Next().Data.WindowTitle);
                Assert.Equal(SuitcaseResources.CompressingArchive, progress.Next().Data.MessageDetails);
                Assert.Equal(AgentError.kSuccess, progress.Next().Data.ErrorCode);
                Ui.Run(() => UICoreManager.Instance.CreateLibrary("Added later"));
                Assert.Equal(2, LibraryCount());

                // The restore replaces the vault with the archived one, so the library added after
                // archiving is gone and the count falls back to 1.
                Ui.Run(() => UICoreManager.Instance.RestoreDatabase(archive));
                Assert.Equal(SuitcaseResources.VaultRestoreWindowTitle, progress.Next().Data.WindowTitle);
                progress.Next();
                progress.Next();
                Assert.Null(progress.Next().Data._windowTitle);
                Assert.Equal(1, LibraryCount());

                string damaged = Path.Combine(Ui.NewFolder(), "damaged.zip");
                File.WriteAllText(damaged, "not a zip");
                Ui.Run(() => UICoreManager.Instance.RestoreDatabase(damaged));
                progress.Next();
                ProgressDialogDO failed = progress.Next().Data;
                // The failure code is turned into text through ErrorDO so that it can be compared
                // with the invalid-database message.
                Assert.Equal(SuitcaseResources.RestoreError_InvalidDatabase, new ErrorDO { ErrorCode = (int)failed.ErrorCode }.ErrorMessage);
                progress.Next();
                // A refused restore raises exactly three events and then stays silent.
                Assert.True(progress.None(500));
            }
        }
    }
}
