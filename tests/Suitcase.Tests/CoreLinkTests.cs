/*
 * Sends a prefs request and compares the vault location in the answer. It also feeds
 * UICoreMessageRouter two UpdatePreviewSize messages, one that does not fit the data object and
 * one that does.
 */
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
                // Both paths go through Path.GetFullPath, so relative or dotted forms of the same
                // folder still compare equal.
                Assert.Equal(Path.GetFullPath(Ui.Vault), Path.GetFullPath(prefs.Next().Data.VaultLocation));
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

                // The same message name with a number comes through, so nothing being raised above
                // is due to the text value, not the route.
                router.UICoreListener("UpdatePreviewSize", "{\"previewSize\":40}");
                Assert.Equal(40, sizes.Next().Data.previewSize);
            }
        }
    }
}
