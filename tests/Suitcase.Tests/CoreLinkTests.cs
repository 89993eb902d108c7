using System.IO;
using Suitcase.DataObjects;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// The program's link to its core: requests through UICoreManager, answers raised as the
    /// program's events.
    /// </summary>
    public class CoreLinkTests
    {
        [Fact]
        public void PrefsAskedAreAnsweredWithTheCoresPrefs()
        {
            using (var prefs = new Ui.Events<GetPrefsEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.AsyncGetPrefs());
                Assert.Equal(Path.GetFullPath(Ui.Vault), Path.GetFullPath(prefs.Next().Data.VaultLocation));
            }
        }

        [Fact]
        public void NewVaultShowsTheEulaThenTheWizardThenTheMainView()
        {
            Ui.NewVault();
            using (var eula = new Ui.Events<ShowEULAEventArgs>())
            using (var wizard = new Ui.Events<ShowWizardEventArgs>())
            using (var main = new Ui.Events<ShowMainViewEventArgs>())
            using (var libraries = new Ui.Events<UpdateLibraryPaneEventArgs>())
            {
                Ui.Run(() => UICoreManager.Instance.SignalUIStartupComplete(false));
                eula.Next();
                Assert.True(wizard.None(500));

                Ui.Run(() => UICoreManager.Instance.AcceptEULA());
                Assert.True(wizard.Next().Data.ShowWizard);
                Assert.True(main.None(500));

                Ui.Run(() => UICoreManager.Instance.CloseWizard());
                main.Next();
                Assert.Single(libraries.Next().Data.LibraryPaneData.GetLibraries());
            }
        }

        [Fact]
        public void MessageThatDoesNotFitItsDataObjectRaisesNothing()
        {
            using (var sizes = new Ui.Events<UpdatePreviewSizeEventArgs>())
            {
                UICoreMessageRouter router = Ui.Run(() => new UICoreMessageRouter());
                router.UICoreListener("UpdatePreviewSize", "{\"previewSize\":\"large\"}");
                Assert.True(sizes.None());

                router.UICoreListener("UpdatePreviewSize", "{\"previewSize\":40}");
                Assert.Equal(40, sizes.Next().Data.previewSize);
            }
        }
    }
}
