using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Suitcase.ViewLayer;
using Xunit;

namespace Suitcase.Tests
{
    /// <summary>
    /// The update download, served from this machine.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// Serves the bytes once at a local address, and returns that address.
        /// </summary>
        static string Serve(byte[] bytes)
        {
            // Random.Next(20000) gives 0 to 19999, so the port falls between 20000 and 39999.
            int port = 20000 + new Random().Next(20000);
            string url = "http://127.0.0.1:" + port + "/update.zip";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // A background thread, so a request that never comes does not keep the test process
            // alive.
            new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                // The length is set before any bytes are written to the response.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                // After the one response the listener stops, so the address serves only once.
                listener.Stop();
            }) { IsBackground = true }.Start();
            return url;
        }

        /// <summary>
        /// The installer is the bytes of the assembly holding UpdateManager, stored as Setup.exe,
        /// which the update must refuse for its signature.
        /// </summary>
        static byte[] ZipOfUnsignedInstaller()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // leaveOpen keeps the memory stream usable; the archive is disposed before
                // ToArray, so the zip's directory is written first.
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                using (Stream entry = zip.CreateEntry("Setup.exe").Open())
                {
                    byte[] exe = File.ReadAllBytes(typeof(UpdateManager).Assembly.Location);
                    entry.Write(exe, 0, exe.Length);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Downloads through the progress dialog and returns what it says once it stops.
        /// </summary>
        static string Download(Appcast appcast)
        {
            return Ui.Run(() =>
            {
                string said = null;
                // The handler is registered before the dialog is created, so it acts on the form
                // opened next.
                PrefsTests.OnNextForm(form =>
                {
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        // The predicate matches any button, so this is the first button on the
                        // form.
                        Button button = PrefsTests.Find<Button>(form, b => true);
                        if (button.Visible && button.Text == SuitcaseResources.Cancel && form.Controls.Count > 0)
                        {
                            said = PrefsTests.Find<Label>(form, l => l.Name == "labelOperation").Text;
                            // While the label still says downloading, the timer keeps polling; any
                            // other text is kept, the timer is disposed so no later tick clicks
                            // again, and Cancel is pressed.
                            if (said != SuitcaseResources.UpdateProgressDownloading)
                            {
                                timer.Dispose();
                                button.PerformClick();
                            }
                        }
                    };
                    timer.Start();
                });
                using (UpdateProgressDialog dialog = new UpdateProgressDialog(appcast, "Suitcase"))
                {
                    dialog.StartDownload();
                }
                // The text from the last tick that saw Cancel, or null if none did.
                return said;
            });
        }

        [Fact]
        public void EachOfThreeUpdateChecksInARunReachesTheServerAndIsAnswered()
        {
            int port = 20000 + new Random().Next(20000);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Shared with the server thread, so it is incremented with Interlocked.
            int served = 0;
            byte[] appcast = System.Text.Encoding.UTF8.GetBytes("<rss xmlns:sparkle=\"urn:appcast\"><channel><title>t</title>"
                + "<item><enclosure url=\"http://127.0.0.1/u.zip\" sparkle:version=\"1\" sparkle:shortVersionString=\"0.9\" length=\"1\"/></item></channel></rss>");
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    Interlocked.Increment(ref served);
                    // The first three requests get the feed; from the fourth on, served is above 3
                    // and the body is empty.
                    byte[] body = served > 3 ? new byte[0] : appcast;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();

            // Set only around Start and cleared after, so later programs in the run do not inherit
            // this server.
            Environment.SetEnvironmentVariable("SUITCASE_LINK_BASE", "http://127.0.0.1:" + port + "/");
            using (RunningProgram program = RunningProgram.Start())
            {
                Environment.SetEnvironmentVariable("SUITCASE_LINK_BASE", null);
                program.ToMainWindow();
                for (int check = 0; check < 3; check++)
                {
                    // The count before this check, so the assertion below shows this check reached
                    // the server itself.
                    int before = served;
                    program.OnUi(() => { UpdateManager.Instance.AsyncCheckForUpdates(true); return null; });
                    // The OK button on the answer window must appear and be clicked before the
                    // next check.
                    RunningProgram.Until(() => program.Click(SuitcaseResources.OK), clicked => clicked);
                    Assert.True(served > before);
                }

                // A fourth check gets an empty feed, and the user is told that the check failed, not that the program is up to date.
                program.OnUi(() => { UpdateManager.Instance.AsyncCheckForUpdates(true); return null; });
                // The caption of the first visible window besides the main frame.
                string caption = RunningProgram.Until(() => program.OnUi(() => string.Join(",", Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != Program.TheMainFrame).Select(f => f.Text))), shown => shown.Length > 0);
                Assert.Equal(SuitcaseResources.ApplicationName, caption);
            }
        }

        [Fact]
        public void UnsignedUpdateIsRefused()
        {
            byte[] zip = ZipOfUnsignedInstaller();
            // length matches the zip's size and the version is high, so only the signature check
            // can refuse it.
            Appcast appcast = new Appcast { updateURL = Serve(zip), length = (uint)zip.Length, shortVersionString = "99.0", revision = 1 };
            // The expected label is the signature error text followed by the code shown.
            Assert.Equal(SuitcaseResources.Error_InvalidDigitalSignature + ": 0x800B0100", Download(appcast));
        }
    }
}
