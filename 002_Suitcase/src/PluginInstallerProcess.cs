using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace Suitcase
{
    /// <summary>
    /// This class is used to manage the Plug-in Installer process, which is launched at 
    /// application startup or on first need. It is an EXE which runs with admin rights.
    /// This is used to apply plug-in operations, which can't be performed in our main
    /// app, because it runs with standard user rights.
    /// </summary>
    public class PluginInstallerProcess
    {
        #region Fields

        /// <summary>
        /// Exact reply text the installer sends when an operation worked. Any other reply,
        /// including an empty one, counts as failure.
        /// </summary>
        private const string kSUCCEEDED = "SUCCEEDED";
        private const string kPluginInstallerName = "QuavavanPluginInstaller.exe";
        private const string kPluginsFolderName = "Plug-ins";

        private Process pluginInstallProcess;

        private bool pipeConnected = false;

        private FileStream pipeStream = null;
        private Microsoft.Win32.SafeHandles.SafeFileHandle pipeHandle = null;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;

        #endregion


        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public PluginInstallerProcess()
        {
        }

        /// <summary>
        /// Process launcher.  Starts the Plug-in Installer if it isn't already running
        /// and connects to its pipe.
        /// </summary>
        public bool Launch()
        {
            // Stays false unless the installer is already running, or it was started and its pipe
            // was opened.
            bool success = false;

            // If the plugin installer isn't already running, launch it. Wait until we 
            // have a connection with the pipe to confirm it's fully launched 
            if (IsRunning() == true)
            {
                success = true;
            }
            else
            {
                bool firstTry = true;
                bool retry = false;

                // The body always runs at least once. It repeats only when the previous attempt
                // threw error 1326, and it has no retry limit.
                while (firstTry || retry)
                {
                    try
                    {
                        // A fresh Process each pass, so a failed start does not leave a stale
                        // object behind.
                        this.pluginInstallProcess = new Process();

                        string fullPluginInstallerPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
                            kPluginInstallerName);
                        this.pluginInstallProcess.StartInfo.FileName = fullPluginInstallerPath;

                        // Cleared before Start so that a throwing Start does not run the loop
                        // again by itself.
                        firstTry = false;
                        retry = false;

                        this.pluginInstallProcess.Start();

                        //wait until we have a connection with the pipe to confirm it's fully launched 
                        if (IsRunning() && ConnectToPipe())
                        {
                            success = true;
                            // Ending without success also ends the loop, because retry is only set
                            // to true in the Win32Exception handler.
                            retry = false;
                        }
                    }
                    catch (Win32Exception ex)
                    {
                        //try again after a logon failure (error 1326)
                        retry = (ex.NativeErrorCode == 1326);

                        Logger.Instance.WriteLine("ERROR launching plugin installer: {0}", ex.ToString());
                    }
                    catch (Exception ex)
                    {
                        retry = false;
                        Logger.Instance.WriteLine("ERROR launching plugin installer: {0}", ex.ToString());
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Tell the Plug-in Installer to copy a file from the source to destination.
        /// </summary>
        public bool FileSystemCopy(string sourcePath, string destinationPath)
        {
            string reply = String.Empty;
            string message = String.Format("Copy \"{0}\" \"{1}\"", sourcePath, destinationPath);

            SendRequest(message, out reply);

            return reply == kSUCCEEDED;
        }

        /// <summary>
        /// Tell the Plug-in Installer to create directory, including any missing directories up the chain.  
        /// </summary>
        public bool CreateDirectory(string fullPath)
        {
            string reply = String.Empty;
            string message = String.Format("CreateDirectory \"{0}\"", fullPath);

            SendRequest(message, out reply);

            return reply == kSUCCEEDED;
        }

        /// <summary>
        /// Tell the Plug-in Installer to delete a file or directory.  
        /// </summary>
        public bool FileSystemDelete(string path)
        {
            string reply = string.Empty;
            string message = string.Empty;

            // Relative paths send nothing and return false, since reply stays empty.
            if (Path.IsPathRooted(path))
            {
                // The directory check comes first so that folders get the DeleteDirectory command.
                if (Directory.Exists(path))
                {
                    message = String.Format("DeleteDirectory \"{0}\"", path);
                }
                else if (File.Exists(path))
                {
                    message = String.Format("Delete \"{0}\"", path);
                }
                else
                {
                    // A rooted path that no longer exists counts as already deleted, and the
                    // installer is not contacted.
                    reply = kSUCCEEDED;
                }
            }

            if (message != string.Empty) SendRequest(message, out reply);

            return reply == kSUCCEEDED;
        }

        /// <summary>
        /// Tell the Plug-in Installer to replace the PATH environment variable.  
        /// </summary>
        public bool SetPathEnvironmentVariable(IWin32Window parent, string replacementPath)
        {
            bool success = false;
            // An empty replacement returns false without contacting the installer.
            if (replacementPath.Length > 0)
            {
                string reply = String.Empty;
                SendRequest(String.Format("SetPathEnvVar \"{0}\"", replacementPath), out reply);
                success = (reply == kSUCCEEDED);
            }

            return success;
        }

        /// <summary>
        /// Send a request to the Plug-in Installer tool, read its reply, and return it
        /// </summary>
        private bool SendRequest(string request, out string reply)
        {
            // Callers look only at the reply. A failed write leaves it empty, which they treat as
            // failure.
            bool success = false;
            reply = String.Empty;
            if (WriteToPipe(request))
            {
                success = ReadReplyFromPipe(out reply);
            }

            return success;
        }

        /// <summary>
        /// Launch Plugin Installer. Typically called when the first request comes in, to try to 
        /// have it ready. Or, when the app first starts up.
        /// </summary>
        private void Init()
        {
            if (IsRunning() == false)
            {
                Launch();
            }
        }

        /// <summary>
        /// Tell the Plug-in Installer to exit
        /// </summary>
        public bool Exit()
        {
            if (IsRunning())
            {
                // Kill forces the process to end. Nothing is sent over the pipe first.
                this.pluginInstallProcess.Kill();
                this.pluginInstallProcess = null;
            }

            return true;
        }

        /// <summary>
        /// Is the Plug-in Installer process running
        /// </summary>
        public bool IsRunning()
        {
            bool isRunning = false;

            if (this.pluginInstallProcess != null)
            {
                try
                {
                    // Refresh discards cached process data so that HasExited reflects the current
                    // state.
                    this.pluginInstallProcess.Refresh();
                    // Reading Handle throws if the process was never started or can't be opened.
                    // The catch then drops the reference, and the installer counts as not running.
                    IntPtr ptr = this.pluginInstallProcess.Handle;
                    isRunning = (this.pluginInstallProcess.HasExited == false);
                }
                catch
                {
                    this.pluginInstallProcess = null;
                }
            }

            return isRunning;
        }

        /// <summary>
        /// Try to connect to the named pipe that the Plug-in Installer is listening on.
        /// </summary>
        /// <returns></returns>
        private bool ConnectToPipe()
        {
            bool success = false;

            // Make sure the plugin installer is running
            Init();

            // Setup the named pipe we'll communicate on
            int retries = 0;
            // 15 attempts with 200 ms sleeps between them, at most 14 sleeps, so about 2.8 seconds
            // of waiting before giving up.
            while (retries < 15) //3 seconds at most
            {
                // Try the open the named pipe
                // May fail if pipe has not been created yet by Plugin Installer,
                // so we'll retry a few times
                this.pipeHandle = Win32.PInvoke.CreateFile(@"\\.\pipe\QuavavanPluginInstallerPipe", GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero,
                   OPEN_EXISTING, 0, IntPtr.Zero);

                if (this.pipeHandle.IsInvalid)
                {
                    int lastErr = Marshal.GetLastWin32Error();
                    retries++;

                    //wait .2 seconds between retries
                    if (retries < 15)
                    {
                        // No sleep after the last failed attempt, so the method returns at once.
                        System.Threading.Thread.Sleep(200);
                    }
                }
                else
                {
                    // The stream wraps the handle and uses it for both requests and replies.
                    this.pipeStream = new FileStream(this.pipeHandle, FileAccess.ReadWrite, 4096, false);
                    this.pipeConnected = true;

                    success = true;

                    break;
                }
            }

            return success;
        }

        /// <summary>
        /// Is the pipe to the Plug-in Installer process still connected?
        /// </summary>
        private bool IsPipeConnected()
        {
            // All four must hold. A handle alone without a stream is not enough to send a request.
            return this.pipeConnected && (this.pipeHandle != null) && (!this.pipeHandle.IsInvalid) && (this.pipeStream != null);
        }

        /// <summary>
        /// Write a message to the named pipe
        /// </summary>
        /// <param name="message">message to send</param>
        /// <returns></returns>
        private bool WriteToPipe(string message)
        {
            bool success = true;

            if (IsPipeConnected() == false)
            {
                Logger.Instance.WriteLine("Error:  WriteToPipe FAILED, because pipe is not connected");
                success = false;
            }
            else
            {
                // Convert the string to a byte buffer
                UnicodeEncoding streamEncoding = new UnicodeEncoding();
                // Two extra bytes give a UTF-16 null terminator, because new arrays are
                // zero-filled. For example, "Copy" is 4 chars, so 8 bytes plus 2 makes 10.
                byte[] buffer = new byte[streamEncoding.GetByteCount(message) + 2];
                streamEncoding.GetBytes(message, 0, message.Length, buffer, 0);

                this.pipeStream.Write(buffer, 0, buffer.Length);
                // Flush pushes the request out before the blocking read of the reply.
                this.pipeStream.Flush();
            }

            return success;
        }

        /// <summary>
        /// Read a named pipe's reply, and return it to the caller
        /// </summary>
        /// <param name="reply">out parameter containing from the pipe reply</param>
        /// <returns></returns>
        private bool ReadReplyFromPipe(out string reply)
        {
            bool success = true;
            reply = String.Empty;

            if (IsPipeConnected() == false) 
            {
                success = false;
            }
            else
            {
                // A single read takes at most 4096 bytes. After dropping the terminator, that
                // leaves a reply of at most 2047 chars.
                byte[] readBuffer = new byte[4096];
                UnicodeEncoding streamEncoding = new UnicodeEncoding();
                
                int bytesRead = 0;

                // Read the reply
                try
                { 
                    //get this reply from the pipe
                    bytesRead = this.pipeStream.Read(readBuffer, 0, 4096);
                }
                catch
                {
                    // A read failure returns false with an empty reply.
                    success = false;  
                }
                   
                // Zero bytes read leaves the reply empty, which callers treat as failure.
                if (bytesRead != 0)
                {
                    //trim (remove) trailing Unicode NULL zero (0x0) character
                    reply = streamEncoding.GetString(readBuffer, 0, bytesRead-2);
                }

                Logger.Instance.WriteLine("Received reply from plugin installer:  \"{0}\"", reply);
            }

            return success;
        }


        #endregion
    }

}
