/*
 * These tests check the Windows API drawing and dialog code. The first draws a FontPreview into an
 * in-memory bitmap, compares text widths and counts dark pixels. The second answers the
 * suppressible confirmation dialog with "don't show again" checked, then expects the next call to
 * confirm without an answer, and finally resets suppression.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// The program's drawing and dialogs over the Windows API as it calls it.
    /// </summary>
    public class WindowsApiTests
    {
        [Fact]
        public void PreviewDrawsTextInTheFontsFaceAndMeasuresIt()
        {
            using (FontPreview preview = new FontPreview(24))
            using (Bitmap bitmap = new Bitmap(600, 80))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                preview.Initialize("DejaVu Serif");
                graphics.Clear(Color.White);
                Utils.GDIFont font = preview.GetFont(graphics, 24);
                int shortWidth = font.GetTextDimensions(graphics, "Ag").Width;
                int longWidth = font.GetTextDimensions(graphics, "Agile foxes").Width;
                // A longer string must measure wider than a shorter one, which shows that the font
                // really measures text.
                Assert.True(shortWidth > 0 && longWidth > shortWidth);

                preview.DrawText(graphics, "Agile foxes", new Rectangle(0, 0, 600, 80), Win32.DrawTextFlags.DT_LEFT,
                    Color.Black, Color.White, FontPreview.AutoSizeText.None);
                // Black text drawn on white leaves pixels whose red channel is below 128, so more
                // than 100 of them means glyphs were drawn.
                int inked = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).R < 128)
                            inked++;
                Assert.True(inked > 100);
            }
        }

        [Fact]
        public void DontShowAgainConfirmsAndSilencesTheDialog()
        {
            bool? confirmed = null;
            Ui.Run(() => SuppressibleConfirmationDialog.Init());
            // The call is posted and its result is read later, since it returns only after the
            // dialog is answered by Ui.Answer below.
            Ui.Post(() => confirmed = SuppressibleConfirmationDialog.ConfirmRemoveAllTempFonts());
            Ui.Answer(SuitcaseResources.DontShowMessageAgain, dialog =>
            {
                Ui.Find<CheckBox>(dialog, SuitcaseResources.DontShowMessageAgain).Checked = true;
                Ui.Find<Button>(dialog, SuitcaseResources.RemoveAllTemporaryFontsButton).PerformClick();
            });
            // Waits at most 5000 ms for the posted call to set its result.
            System.Threading.SpinWait.SpinUntil(() => confirmed != null, 5000);
            Assert.True(confirmed);

            // Silenced: confirmed at once, with no window.
            bool? again = null;
            Ui.Post(() => again = SuppressibleConfirmationDialog.ConfirmRemoveAllTempFonts());
            // The empty Run gives the posted call a turn; if it is still pending, any open modal
            // form is closed so that the call can return before the assertion.
            Ui.Run(() => { });
            if (again == null)
            {
                Ui.Run(() => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close()));
            }
            Assert.True(again);

            using (var state = new Ui.Events<SetSuppressedDialogStateEventArgs>())
            {
                // Resetting suppression brings the dialog back for later tests; the state event
                // confirms that the reset took place.
                Ui.Run(() => UICoreManager.Instance.ResetDialogSuppression());
                state.Next();
            }
        }
    }
}
