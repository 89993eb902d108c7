/*
 * Checks what the program does with notices it did not ask for: error messages routed from the
 * core, a stopped core that cannot be started again, and the Google Fonts switch. The error test
 * feeds JSON straight into a UICoreMessageRouter, while the others act through
 * UICoreManager.Instance and wait on Ui.Events listeners. The relaunch test relies on a stop being
 * followed by a restart on the next request, which fails while the vault folder is missing.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Suitcase.DataObjects;
using Suitcase.UICoreInterface;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// What the core tells the program by itself: errors, core relaunch, Google Fonts.
    /// </summary>
    public class NoticesTests
    {
        [Fact]
        public void ErrorsFromTheCoreAreShownInWords()
        {
            using (var errors = new Ui.Events<DisplayErrorMessageEventArgs>())
            {
                // The router is made on the UI thread, but UICoreListener is called directly from
                // the test thread with a message name and its JSON body.
                UICoreMessageRouter router = Ui.Run(() => new UICoreMessageRouter());
                // A known error code is turned into its resource text.
                router.UICoreListener("DisplayError", "{\"error\":" + (int)AgentError.kIncompatibleDatabase + ",\"fatal\":false,\"taskType\":\"\"}");
                Assert.Equal(SuitcaseResources.RestoreError_IncompatibleDatabase, errors.Next().Data.ErrorMessage);
                // An unknown code such as 12345 falls back to the general message followed by ":
                // 12345".
                router.UICoreListener("DisplayError", "{\"error\":12345,\"fatal\":false,\"taskType\":\"\"}");
                Assert.Equal(SuitcaseResources.Error_UnexpectedError + ": 12345", errors.Next().Data.ErrorMessage);
            }
        }

        [Fact]
        public void StoppedCoreThatCannotReachItsVaultAsksForARetry()
        {
            Ui.NewVault();
            string vault = Ui.Vault;
            using (var failed = new Ui.Events<CoreRelaunchFailedEventArgs>())
            using (var prefs = new Ui.Events<GetPrefsEventArgs>())
            {
                // The first stop and request show that a request after StopCore still gets its
                // prefs answer.
                Ui.Run(() => UICoreManager.Instance.StopCore());
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                prefs.Next();

                Ui.Run(() => UICoreManager.Instance.StopCore());
                // The core saves its vault after it answers; a stopped core saves nothing.
                Thread.Sleep(500);
                // With the vault folder renamed away, the next request is expected to raise a
                // relaunch failure and no prefs answer.
                Directory.Move(vault, vault + "-gone");
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                failed.Next();
                Assert.True(prefs.None(500));

                // Once the folder is back, an explicit RelaunchCore makes requests work again with
                // no further failure.
                Directory.Move(vault + "-gone", vault);
                Ui.Run(() => UICoreManager.Instance.RelaunchCore());
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                prefs.Next();
                Assert.True(failed.None(500));
            }
        }

        [Fact]
        public void GoogleFontsOnListsTheirLibraryAndOffRemovesIt()
        {
            Ui.NewVault();
            // The same steps run with Google Fonts on and then off, and each pass makes its own
            // listeners.
            foreach (bool on in new[] { true, false })
            {
                using (var changed = new Ui.Events<GoogleFontsEnabledChangedEventArgs>())
                using (var prefs = new Ui.Events<GetPrefsEventArgs>())
                {
                    Ui.Run(() => UICoreManager.Instance.EnableGoogleFonts(on));
                    Assert.Equal(on, changed.Next().Data.Enabled);
                    Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                    // Waiting for the prefs answer makes sure the switch has been handled before
                    // the pane is checked.
                    prefs.Next();
                }
                using (var pane = new Ui.Events<UpdateLibraryPaneEventArgs>())
                {
                    // The test relies on these two prefs changes, which end with doc tracking off,
                    // to bring a library pane update that it can inspect.
                    Ui.Run(() => UICoreManager.Instance.SetPrefs(new PrefsDO { EnableDocTracking = true }));
                    Ui.Run(() => UICoreManager.Instance.SetPrefs(new PrefsDO { EnableDocTracking = false }));
                    // The Google library appears in the pane only when the switch is on.
                    Assert.Equal(on, pane.Next().Data.LibraryPaneData.GetLibraries().Any(l => l.Type == BaseDO.ContainerTypes.Library_Google));
                }
            }
        }
    }
}
