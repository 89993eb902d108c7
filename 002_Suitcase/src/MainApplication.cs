/*
 * Sets up the application at start-up. The constructor asks the core for preferences
 * asynchronously. Init then sends UI-thread and AppDomain exceptions to HandleFatalException,
 * which logs a crash report. Init also gives the update manager a delegate that builds the update
 * URL and creates listeners for core events: database open failure, unsupported schema, EULA
 * display and preferences. Only after that does it tell the core the UI has started. Quit is
 * static so that the update progress dialog can end the application after launching an installer.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Suitcase.Utils;
using Suitcase.ViewLayer;

namespace Suitcase
{
	public class MainApplication
	{
		static ThreadExceptionHandler threadExceptionHandler = new ThreadExceptionHandler();

		internal class ThreadExceptionHandler
		{
			public void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				MainApplication.HandleFatalException(e.Exception, null);
			}
		}

		AutoListener<DatabaseOpenFailedEventArgs> DatabaseOpenFailedEventListener;
		AutoListener<GetPrefsEventArgs> GetPrefsEventListener;
		AutoListener<ShowEULAEventArgs> ShowEULAListener;
		AutoListener<DatabaseUpgradeNotSupportedEventArgs> DatabaseUpgradeNotSupportedListener;

		public MainApplication()
		{
			UICoreManager.Instance.AsyncGetPrefs();
		}

		public void Init()
		{
			// Both handlers go through the same crash-report path, so an exception on the UI
			// thread and one on any other thread are logged the same way.
			Application.ThreadException += threadExceptionHandler.Application_ThreadException;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			UpdateManager.Instance.Init();
			UpdateManager.Instance.UpdateURLDelegate = GetUpdateURL;
			Suitcase.BaseControls.SuppressibleConfirmationDialog.Init();

			// The listeners are created before the start-up signal below, so they already exist
			// when the core is told the UI is ready.
			DatabaseOpenFailedEventListener = new AutoListener<DatabaseOpenFailedEventArgs>(OnDatabaseOpenFailed);
			GetPrefsEventListener = new AutoListener<GetPrefsEventArgs>(OnGetPrefsEvent);
			ShowEULAListener = new AutoListener<ShowEULAEventArgs>(OnShowEULA);
			DatabaseUpgradeNotSupportedListener = new AutoListener<DatabaseUpgradeNotSupportedEventArgs>(OnDatabaseUpgradeNotSupported);

			UICoreManager.Instance.SignalUIStartupComplete(false);
		}

		public static void Quit()
		{
			Application.Exit();
		}

		public static void Restart()
		{
			// The null check lets Restart run even when no main frame exists yet; otherwise the
			// frame is closed before the relaunch.
			if (Program.TheMainFrame != null)
				Program.TheMainFrame.Close();
			Application.Restart();
		}

		public static void HandleFatalException(Exception ex, string description)
		{
			CrashReportManager.Instance.LogCrash(ex, true, description);
        }

		/// <summary>
		/// Hides the main frame and shows the EULA on top. OK accepts it in the core; any other
		/// result, such as closing the window, quits the application.
		/// </summary>
		void OnShowEULA(object sender, ShowEULAEventArgs e)
		{
			EULADialog eulaDialog = new EULADialog();
			eulaDialog.TopMost = true;
			Program.TheMainFrame.Visible = false;

			if (eulaDialog.ShowDialog() == DialogResult.OK)
			{
				UICoreManager.Instance.AcceptEULA();
			}
			else
			{
				MainApplication.Quit();
			}
		}

		void OnGetPrefsEvent(object sender, GetPrefsEventArgs e)
		{
			// Unregisters on the first preferences event and does nothing else, so later events of
			// this type are not handled here.
			GetPrefsEventListener.Unregister();
		}

		void OnDatabaseOpenFailed(object sender, DatabaseOpenFailedEventArgs args)
		{
			Logger.Instance.WriteLine("Database failed to open: errCode=" + args.Data.ErrorCode.ToString());
			// Put up a dialog with the actual error code. At this level, the resources
			// won't be loaded, so we need to use a hard-coded string for the message.
			MessageBox.Show(string.Format("Core Error Code: {0}", args.Data.ErrorCode),
							SuitcaseResources.ApplicationName,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Environment.Exit ends the process at once with exit code 1, skipping the normal
			// WinForms shutdown.
			Environment.Exit(1);
		}

		void OnDatabaseUpgradeNotSupported(object sender, DatabaseUpgradeNotSupportedEventArgs args)
		{
			Logger.Instance.WriteLine("Database schema version is not supported");

			// The dialog is modal and is disposed when closed. This handler does not exit, so
			// control returns to the event source afterwards.
			using (Dialogs.DatabaseSchemaNotSupportedDialog notSupportedDialog = new Dialogs.DatabaseSchemaNotSupportedDialog())
			{
				notSupportedDialog.ShowDialog();
			}
		}

		static string GetUpdateURL()
		{
			return UICoreManager.Instance.Linkinate(@"sparkle");
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject is typed as object and is cast to Exception before being passed on.
			MainApplication.HandleFatalException((Exception)e.ExceptionObject, null);
		}
	}
}
