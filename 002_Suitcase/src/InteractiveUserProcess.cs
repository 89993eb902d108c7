using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Text;

namespace Suitcase
{
    /// <summary>
    /// Runs helper programs as the user who is logged in at the desktop, and tells whether this
    /// process runs as the system account or elevated. This program already runs as the desktop
    /// user, so a helper is started directly.
    /// </summary>
    public static class InteractiveUserProcess
    {
        /// <summary>
        /// Runs the program hidden and returns its standard output followed by its standard error.
        /// False when it could not be started or did not end within the timeout (it is then
        /// killed); exitCode is then -1.
        /// </summary>
        public static bool TryRunAndCapture(string exePath, string arguments, int timeoutMilliseconds, out int exitCode, out string output)
        {
            exitCode = -1;
            output = string.Empty;

            StringBuilder stdout = new StringBuilder();
            StringBuilder stderr = new StringBuilder();

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo(exePath, arguments)
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true,
                    };
                    process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (stdout) stdout.AppendLine(e.Data); };
                    process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (stderr) stderr.AppendLine(e.Data); };

                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    if (!process.WaitForExit(timeoutMilliseconds))
                    {
                        try { process.Kill(); } catch { }
                        return false;
                    }

                    // The parameterless wait returns once both output streams are drained.
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.WriteLine("Could not run {0}: {1}", exePath, ex.Message);
                return false;
            }

            lock (stdout) lock (stderr)
            {
                output = stdout.ToString();
                if (stderr.Length > 0)
                {
                    output += (output.Length > 0 ? Environment.NewLine : string.Empty) + stderr.ToString();
                }
            }
            return true;
        }

        /// <summary>
        /// Windows' LocalSystem account; on other systems root, the account that services run as.
        /// </summary>
        public static bool IsCurrentProcessSystem()
        {
            if (IsWindows())
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return identity.IsSystem;
                }
            }
            return IsRoot();
        }

        /// <summary>
        /// A Windows administrator token that is elevated; on other systems root, which has the
        /// same reach and is likewise not the desktop user's own account.
        /// </summary>
        public static bool IsCurrentProcessElevated()
        {
            if (IsWindows())
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
            return IsRoot();
        }

        private static bool IsWindows()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }

        private static bool IsRoot()
        {
            return Environment.UserName == "root";
        }
    }
}
