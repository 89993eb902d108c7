/*
 * Records an exception as a JSON crash log and, for the first fatal crash only, shows a
 * CrashReportDialog whose closing restarts or quits the application. LogCrash writes the file
 * first, then checks and sets a static flag under a lock so that only one thread ever shows the
 * dialog. LogCrashToFile gathers process, device and exception details through small helpers, most
 * of which query WMI or the environment and return an empty string on failure. AddObject collects
 * them into a dictionary of flat strings plus nested "device" and "exception" dictionaries, which
 * Newtonsoft.Json serializes.
 */
namespace Suitcase
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using Newtonsoft.Json;
    using System.Windows.Forms;
    using System.Diagnostics;

    public sealed class CrashReportManager
    {
        public static CrashReportManager Instance { get { return instance; } }

        /// <summary>
        /// The log is written before the dialog because closing the dialog calls Restart or Quit,
        /// which ends this run. Non-fatal exceptions are only written to the file.
        /// </summary>
        public void LogCrash(Exception ex, bool fatal, string description)
        {
            try
            {
                this.LogCrashToFile(ex);
                bool showDialog = false;
                // Holding the lock makes the check and the set of CrashDialogVisible one step, so
                // simultaneous fatal crashes on several threads produce only one dialog. The
                // dialog is shown after the lock is released, so other threads are not blocked
                // while it is open.
                lock (Instance)
                {
                    if ((fatal) && (!CrashReportManager.CrashDialogVisible))
                    {
                        // The flag is never cleared, so every later fatal crash is only logged.
                        CrashReportManager.CrashDialogVisible = true;
                        showDialog = true;
                    }
                }
                if (showDialog)
                {
                    ShowCrashDialog();
                }
            }
            catch (Exception e)
            {
                // LogCrashToFile handles its own errors, so failures here come from the locking or
                // dialog steps; the fallback traces them and quits.
                Trace.WriteLine("Exception in crash handler");
                Trace.WriteLine(e.ToString());
                Suitcase.MainApplication.Quit();
            }
        }

        public bool Disabled { get; set; }

        #region Private

        /// <summary>
        /// Each crash overwrites this file in the logger's folder, so it holds only the latest
        /// report.
        /// </summary>
        public const string kSuitcaseLogName = "Suitcase_Crash_Log.json";
        
        /// <summary>
        /// These become JSON property names. "type" appears both at the top level and inside the
        /// exception object, which is fine because AddObject nests the second one under
        /// "exception".
        /// </summary>
        const string kProcessIDKey = "processId";
        const string kProcessNameKey = "processName";
        const string kFatalKey = "fatal";
        const string kAppLaunchTimestampKey = "appLaunchTimestamp";
        const string kArchitectureKey = "architecture";
        const string kTimeStampKey = "timestamp";
        const string kTypeKey = "type";
        const string kDevice = "device";
        const string kSdkNameKey = "sdkName";
        const string kSdkVersionKey = "sdkVersion";
        const string kModelKey = "model";
        const string kOemNameKey = "oemName";
        const string kOsNameKey = "osName";
        const string kOSVersionKey = "osVersion";
        const string kOSBuildKey = "osBuild";
        const string kLocaleKey = "locale";
        const string kTimeZoneOffsetKey = "timeZoneOffset";
        const string kScreenSizeKey = "screenSize";
        const string kAppVersionKey = "appVersion";
        const string kAppBuildKey = "appBuild";
        const string kAppNamespaceKey = "appNamespace";
        const string kException = "exception";
        const string kExceptionTypeKey = "type";
        const string kExceptionMessageKey = "message";
        const string kExceptionStackTraceKey = "stackTrace";

        // Device info constants
        const string kSdkName = "appcenter.wpf.netcore";
        const string kSdkVersion = "3.4.1";
        const string kOSName = "WINDOWS";

        // Default values
        const string kType = "managedError";

        const string kAppNamespace = "com.quavavan.suitcase";

        /// <summary>
        /// Created eagerly during static initialization; the private constructor stops other
        /// instances from being made.
        /// </summary>
        private static readonly CrashReportManager instance = new CrashReportManager();

        /// <summary>
        /// Guarded by the lock in LogCrash.
        /// </summary>
        private static Boolean CrashDialogVisible = false;

        private void ShowCrashDialog()
        {
            CrashReportDialog dialog = new CrashReportDialog();
            // Invoke needs a created handle. It runs the dialog on the main frame's UI thread with
            // the frame as owner, and the calling thread waits until the dialog closes. Otherwise
            // the dialog is shown without an owner on the current thread.
            if ((Program.TheMainFrame != null) && (Program.TheMainFrame.IsHandleCreated))
            {
                // Invoke dialog on the thread the main frame is on...
                Program.TheMainFrame.Invoke((MethodInvoker)(() =>{
                    dialog.ShowDialog(Program.TheMainFrame);
                }));
            }
            else
            {
                dialog.ShowDialog();
            }
        }

        private string GetOsBuild()
        {
            // Returns an empty string, so osBuild is always serialized as "".
            return string.Empty;
        }

        /// <summary>
        /// Returns the first non-null instance of the given WMI class, or null when there is none.
        /// </summary>
        private static ManagementObject GetManagedObject(string className)
        {
            ManagementClass winClass = new ManagementClass(className);
            foreach (ManagementObject obj in winClass.GetInstances())
            {
                if (obj != null)
                {
                    return obj;
                }
            }
            return null;
        }

        private string GetOsVersion()
        {
            try
            {
                ManagementObject os = CrashReportManager.GetManagedObject("Win32_OperatingSystem");
                if (os != null)
                {
                    // The "as string" cast yields null if the property is not a string, and that
                    // null is stored as is.
                    return os["Version"] as string;
                }
            }
            catch(Exception)
            {
                // Whatever...
            }
            return string.Empty;
        }

        private string GetModel()
        {
            try
            {
                ManagementObject computerSystem = CrashReportManager.GetManagedObject("Win32_ComputerSystem");
                if (computerSystem != null)
                {
                    // The key constant "model" doubles as the WMI property name.
                    return computerSystem[kModelKey] as string;
                }
            }
            catch (Exception)
            {
                // Whatever...
            }
            return string.Empty;
        }

        private string GetOemName()
        {
            try
            {
                ManagementObject computerSystem = CrashReportManager.GetManagedObject("Win32_ComputerSystem");
                if (computerSystem != null)
                {
                    return computerSystem["Manufacturer"] as string;
                }
            }
            catch (Exception)
            {
                // Whatever...
            }
            return string.Empty;
        }

        private string GetTimeZoneOffset()
        {
            TimeSpan offset = DateTimeOffset.Now.Offset;
            // Gives whole minutes from UTC, for example UTC+05:30 gives "330" and UTC-08:00 gives
            // "-480".
            return offset.TotalMinutes.ToString();
        }
        
        private string GetScreenSize()
        {
            Size screenSize = SystemInformation.PrimaryMonitorSize;
            // Covers only the primary monitor, for example "1920x1080".
            return screenSize.Width.ToString() + "x" + screenSize.Height.ToString();
        }

        private string GetProcessID()
        {
            return Process.GetCurrentProcess().Id.ToString();
        }

        private string GetAppLaunchTime()
        {
            DateTime startTime = Process.GetCurrentProcess().StartTime;
            startTime = startTime.ToUniversalTime();
            // Converted to UTC so that the "o" format ends in Z and matches the crash timestamp.
            return startTime.ToString("o");  // ISO8601
        }

        private string GetCurrentArchitecture()
        {
            // Reads the machine-wide environment variable rather than the process's own, and
            // returns null if it is not set.
            return Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine);
        }

        private string GetProcessName()
        {
            return Process.GetCurrentProcess().ProcessName;
        }

        /// <summary>
        /// An empty key2 stores value directly under key1. Otherwise value goes into a
        /// Dictionary&lt;string, string&gt; under key1, which is created on first use and reused
        /// afterward, so all the kDevice calls build one "device" object. The cast would throw if
        /// key1 already held a flat string.
        /// </summary>
        private void AddObject(string key1, string key2, string value, ref Dictionary<string, object> dict)
        {
            if (key2.Length == 0)
            {
                dict[key1] = value;
            }
            else
            {
                Dictionary<string, string> objDict = null;
                if(dict.ContainsKey(key1))
                {
                    objDict = (Dictionary<string, string>)dict[key1];
                }
                else
                {
                    objDict = new Dictionary<string, string>();
                }
                objDict[key2] = value;
                dict[key1] = objDict;
            }
        }

        private void AddObject(string key1, string value, ref Dictionary<string, object> dict)
        {
            // The empty second key selects the flat form.
            AddObject(key1, "", value, ref dict);
        }

        private void LogCrashToFile(Exception loggedException)
        {
            try
            {
                string crashFile = Path.Combine(Logger.GetLogFolderPath(), kSuitcaseLogName);

                // Create crash data
                Dictionary<string, object> crashDataObject = new Dictionary<string, object>();
                this.AddObject(kProcessIDKey, this.GetProcessID(), ref crashDataObject);
                this.AddObject(kProcessNameKey, this.GetProcessName(), ref crashDataObject);
                // No fatal flag reaches this method, so every record is marked fatal.
                this.AddObject(kFatalKey, "true", ref crashDataObject);
                this.AddObject(kAppLaunchTimestampKey, this.GetAppLaunchTime(), ref crashDataObject);
                this.AddObject(kArchitectureKey, this.GetCurrentArchitecture(), ref crashDataObject);
                this.AddObject(kTimeStampKey, DateTime.UtcNow.ToString("o"), ref crashDataObject);  // ISO8601
                this.AddObject(kTypeKey, kType, ref crashDataObject);
                this.AddObject(kDevice, kSdkNameKey, kSdkName, ref crashDataObject);
                this.AddObject(kDevice, kSdkVersionKey, kSdkVersion, ref crashDataObject);
                this.AddObject(kDevice, kModelKey, this.GetModel(), ref crashDataObject);
                this.AddObject(kDevice, kOemNameKey, this.GetOemName(), ref crashDataObject);
                this.AddObject(kDevice, kOsNameKey, kOSName, ref crashDataObject);
                this.AddObject(kDevice, kOSVersionKey, this.GetOsVersion(), ref crashDataObject);
                this.AddObject(kDevice, kOSBuildKey, this.GetOsBuild(), ref crashDataObject);
                this.AddObject(kDevice, kLocaleKey, CultureInfo.CurrentUICulture.ToString(), ref crashDataObject);
                this.AddObject(kDevice, kTimeZoneOffsetKey, this.GetTimeZoneOffset(), ref crashDataObject);
                this.AddObject(kDevice, kScreenSizeKey, this.GetScreenSize(), ref crashDataObject);
                this.AddObject(kDevice, kAppVersionKey, Application.ProductVersion, ref crashDataObject);
                // Both appVersion and appBuild come from ProductVersion.
                this.AddObject(kDevice, kAppBuildKey, Application.ProductVersion, ref crashDataObject);
                this.AddObject(kDevice, kAppNamespaceKey, kAppNamespace, ref crashDataObject);
                this.AddObject(kException, kTypeKey, loggedException.GetType().ToString(), ref crashDataObject);
                this.AddObject(kException, kExceptionMessageKey, loggedException.Message, ref crashDataObject);
                this.AddObject(kException, kExceptionStackTraceKey, loggedException.StackTrace, ref crashDataObject);
                // The result is an object of top-level strings plus the nested "device" and
                // "exception" objects.
                string json = JsonConvert.SerializeObject(crashDataObject);
                File.WriteAllText(crashFile, json);
            }
            catch(Exception e)
            {
                // Failures are traced and swallowed so that LogCrash still goes on to show the
                // dialog.
                Trace.WriteLine(e.ToString());
            }
        }

        private CrashReportManager() {}

        private bool ShouldEnableCrashReporting()
        {
            // Reporting counts as enabled unless UICoreManager says metrics are disabled.
            bool enableReporting = true;

            // Use whether or not metrics reporting is disabled
            if (UICoreManager.Instance.IsMetricsDisabled())
            {
                enableReporting = false;
            }
            return enableReporting;
        }
        #endregion
    }
}
