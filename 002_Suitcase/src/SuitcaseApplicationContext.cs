/*
 * This is the process entry point, and the command line picks the mode. Plugin install, uninstall
 * or list runs at once inside the context constructor, writes to the parent console, and then
 * exits. A normal start enforces a single instance through a named mutex, sets the UI culture,
 * builds the main frame and runs the message loop until that frame closes. ParseCommandLine must
 * run before InitLocalizedUI because it fills the shared specifiedCulture field.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Management;

using Suitcase.UICoreInterface;

namespace Suitcase {
    internal class SuitcaseApplicationContext : ApplicationContext {

        enum StartupType { Normal = 0, InstallPlugins, Uninstall, ListPlugins };

        /// <summary>
        /// The mutex is created unowned. IsSuitcaseRunning takes ownership with WaitOne and
        /// OnFormClosed releases it. Because it is named, every process that opens the same name
        /// shares it.
        /// </summary>
        static System.Threading.Mutex singleAppInstanceMutex = new System.Threading.Mutex(false, "com.quavavan.suitcase");
        
        private static string specifiedCulture = string.Empty;

        [STAThread]
        static void Main(string[] args) {
            StartupType startupType = ParseCommandLine(args);

            if (startupType != StartupType.Normal) {
                // Attaches to the launching console so that output from the command modes appears
                // there.
                Win32.PInvoke.AttachConsole(Win32.PInvoke.ATTACH_PARENT_PROCESS);
            }

            if (startupType == StartupType.Normal) {
                // Only normal starts check for another instance, so the command modes run even
                // while the application is open.
                if (IsSuitcaseRunning()) {
                    BringSuitcaseToForeground();
                    return;
                }
            }
            ApplicationContext context = null;
            InitLocalizedUI();

            if (startupType == StartupType.Normal) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }

            context = new SuitcaseApplicationContext(startupType);

            if (startupType == StartupType.Normal) {
                // The command modes have already finished inside the constructor, so they just log
                // the end and return without a message loop.
                Application.ApplicationExit += ((sender, e) => { EndLogging(); });
                Application.Run(context);
            }
            else {
                EndLogging();
            }
        }

        private SuitcaseApplicationContext(StartupType startupType) {
            switch (startupType) {
                case StartupType.Normal:
                    Program.TheMainFrame = new MainFrame();
                    // Reading Handle forces the window handle to be created now, before the close
                    // handler is wired and Program.Init runs.
                    IntPtr handle = Program.TheMainFrame.Handle;
                    Program.TheMainFrame.Closed += new EventHandler(OnFormClosed);
                    Program.Init();
                    break;
                case StartupType.InstallPlugins:
                    PluginInstallManager.Instance.InstallAllPlugins();
                    break;
                case StartupType.Uninstall:
                    PluginInstallManager.Instance.UninstallAllPlugins();
                    break;
                case StartupType.ListPlugins:
                    PluginInstallManager.Instance.ListPlugins();
                    break;
				default:
				    break;
            }
        }

        private void OnFormClosed(object sender, EventArgs e) {
            try {
                // Releases the ownership taken in IsSuitcaseRunning. Any failure is ignored so
                // that ExitThread still ends the message loop.
                singleAppInstanceMutex.ReleaseMutex();
                singleAppInstanceMutex.Close();
            }
            catch {
                // Nothing we can do here.
            }

            ExitThread();
        }

        private static StartupType ParseCommandLine(string[] args) {
            StartupType startupType = StartupType.Normal;

            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            Logger.Instance.WriteLineSeparator().WriteLine("Starting: Version {0} {1} {2}",
                fvi.FileVersion, Application.ExecutablePath, string.Join(" ", args));

            // Example: "/culture fr-FR /list" sets specifiedCulture to fr-FR and returns
            // ListPlugins. The last mode flag wins, so "/install /uninstall" gives Uninstall. A
            // trailing "/culture" with no value after it is ignored.
            for (int i = 0; (args.GetLength(0) > i); ++i) {
                if ("/culture" == args[i] && (i + 1) < args.GetLength(0)) {
                    ++i;
                    specifiedCulture = args[i];
                }

                if ("/install" == args[i]) {
                    startupType = StartupType.InstallPlugins;
                }
                if ("/uninstall" == args[i]) {
                    startupType = StartupType.Uninstall;
                }
                if ("/list" == args[i]) {
                    startupType = StartupType.ListPlugins;
                }
            }

            return startupType;
        }

        private static void InitLocalizedUI() {
            // An unknown culture name makes CultureInfo throw, and the UI falls back to en-US.
            if (specifiedCulture.Length > 0) {
                try {
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(specifiedCulture);
                    SuitcaseResources.Culture = Thread.CurrentThread.CurrentUICulture;
                }
                catch (Exception) {
                    specifiedCulture = "en-US";
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(specifiedCulture);
                    SuitcaseResources.Culture = Thread.CurrentThread.CurrentUICulture;
                }
            }
            // Any Portuguese UI culture becomes pt-PT, whether it was given on the command line or
            // inherited from the system; for example, pt-BR maps to pt-PT.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "pt")
            {
                specifiedCulture = "pt-PT";
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(specifiedCulture);
                SuitcaseResources.Culture = Thread.CurrentThread.CurrentUICulture;
            }
        }

        private static void BringSuitcaseToForeground() {
            // Looks for a top-level window whose title is the application name; if none is found,
            // nothing happens.
            IntPtr handle = Win32.PInvoke.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, SuitcaseResources.ApplicationName);

            if (IntPtr.Zero != handle) {
                Win32.PInvoke.SetForegroundWindow(handle);
            }
        }

        private static void EndLogging() {
            Logger.Instance.WriteLineSeparator().WriteLine();
        }

        private static bool IsSuitcaseRunning() {
            bool alreadyRunning = false;
            try {
                // Waits up to 5000 ms, and a false result means another process still owns the
                // mutex. If an exception is thrown, the instance counts as not running.
                alreadyRunning = !singleAppInstanceMutex.WaitOne(5000, false);
            }
            catch {
                // Nothing we can do here.
            }
            return alreadyRunning;
        }
    }
}
