/*
 * Runs update checks against an RSS appcast feed in the background and reports the outcome on the
 * UI thread. AsyncCheckForUpdates gates each request on the in-progress flag and on the time since
 * the last check, then queues RunAsyncUpdateCheck on the thread pool. That worker calls
 * IsUpdateAvailable, which fetches and parses the feed through ProcessAppCast and GetUpdateURL and
 * stores it in the shared appcast field. Results go to the main frame with BeginInvoke, where
 * ShowUpdateAvailableDialog may lead to DownloadUpdate. Settings hold the last check time, an
 * ignored revision and an optional feed URL.
 */
#region Usings

using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Xml;
using System.Net;

using Suitcase.ViewLayer;
using Suitcase;
using Suitcase.Properties;
using Suitcase.Utils;

#endregion

namespace Suitcase
{
    public sealed class UpdateManager
    {
        #region Singleton implementation

        /// <summary>
        /// Created once when the class is initialised. The private constructor prevents other
        /// instances, so every caller shares the same check state.
        /// </summary>
        private static readonly UpdateManager instance = new UpdateManager();

        public static UpdateManager Instance
        {
            get
            {
                return instance;
            }
        }

        private UpdateManager()
        {
        }
        #endregion

        #region Delegates

        /// <summary>
        /// Supplies a feed URL when neither the settings nor the resources give an http or https
        /// address.
        /// </summary>
        public delegate string GetUpdateURLDelegate();

        #endregion

        #region Private member variables

        /// <summary>
        /// Holds the last parsed feed, written by the worker thread and read by UI-thread
        /// callbacks. It is null after a failed fetch, parse or version build.
        /// </summary>
        private Appcast appcast;

        /// <summary>
        /// Set for each request and read by the worker to decide whether an ignored revision or an
        /// up-to-date result still produces UI.
        /// </summary>
        private bool userInitiatedUpdateCheck;
        /// <summary>
        /// Stays true from the start of a worker run until the no-dialog path finishes or the
        /// update dialog closes.
        /// </summary>
        private bool updateCheckInProgress;

        private UpdateManager.GetUpdateURLDelegate updateURLDelegate = null;

        #endregion

        #region Auto listeners

        private AutoListener<CheckForUpdatesEventArgs> CheckForUpdatesEventListener;

        #endregion

        #region Public methods

        /// <summary>
        /// Creates the listener with OnCheckForUpdates as its handler, so checks driven by
        /// CheckForUpdatesEventArgs events work only after this call.
        /// </summary>
        public void Init()
        {
            CheckForUpdatesEventListener = new AutoListener<CheckForUpdatesEventArgs>(OnCheckForUpdates);
        }

        /// <summary>
        /// A call made while a check is running is dropped, not queued.
        /// </summary>
        public void AsyncCheckForUpdates(bool userInitiated)
        {
            if (!updateCheckInProgress)
            {
                TimeSpan span = DateTime.Now.Subtract(Settings.Default.LastCheckForUpdate);
                userInitiatedUpdateCheck = userInitiated;

                // TimeSpan.Days counts whole days, so an automatic check needs at least two. For
                // example, 1 day 23 hours gives 1 and is skipped, while 2 days gives 2 and
                // proceeds. A user request bypasses the interval.
                if (span.Days > 1 || userInitiated)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(RunAsyncUpdateCheck));
                }
            }
        }

        #endregion        
        
        #region Private methods

        /// <summary>
        /// Does nothing when no feed was parsed. Any exception from the download is shown as a
        /// generic error box.
        /// </summary>
        private void DownloadUpdate()
        {
            if (appcast != null)
            {
                using (UpdateProgressDialog dlg = new UpdateProgressDialog(appcast,
                    System.Windows.Forms.Application.ProductName))
                {
                    try
                    {
                        dlg.StartDownload();
                    }
                    catch
                    {
                        MessageBox.Show(Program.TheMainFrame,
                            LocalizationUtils.StripEscapeCharacters(SuitcaseResources.UnknownErrorDownloadingUpdate),
                            SuitcaseResources.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void ShowUpdateAvailableDialog()
        {
            if (appcast != null)
            {
                using (UpdateAvailableDialog dlg = new UpdateAvailableDialog(String.Format(
                                                                                 SuitcaseResources.UpdateRelnotesTitle,
                                                                                 SuitcaseResources.ApplicationName),
                    String.Format(
                        SuitcaseResources.UpdateRelnotesCaption,
                        SuitcaseResources.ApplicationName,
                        appcast.shortVersionString,
                        System.Windows.Forms.Application.ProductVersion
                        ), appcast.releaseNotesURL))
                {
                    bool skipDefault = false;
                    // OK starts the download. Ignore stores this revision so later automatic
                    // checks skip it and leaves the check time unchanged. Every other result, OK
                    // included, records the current time so the interval restarts.
                    switch (dlg.ShowDialog(Program.TheMainFrame))
                    {
                        case DialogResult.OK:
                            DownloadUpdate();
                            break;
                        case DialogResult.Ignore:
                            Settings.Default.IgnoreUpdateRevision = appcast.revision;
                            Settings.Default.Save();
                            skipDefault = true;
                            break;
                    }
                    if (!skipDefault)
                    {
                        Settings.Default.LastCheckForUpdate = DateTime.Now;
                        Settings.Default.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Resolution order is the saved setting, then the resource string, then the delegate. The
        /// delegate is used only when the URL so far is empty or lacks an http or https prefix.
        /// Without a delegate, a non-web value is returned unchanged and the later XML load can
        /// fail, yielding a null appcast.
        /// </summary>
        private string GetUpdateURL()
        {
            string updateURL = Settings.Default.UpdateURL;
            if (updateURL == String.Empty)
            {
                updateURL = SuitcaseResources.UpdateURL;
            }

            if (updateURL == String.Empty || !(updateURL.StartsWith("http://") || updateURL.StartsWith("https://")))
            {
                if (updateURLDelegate != null)
                {
                    updateURL = updateURLDelegate();
                }
            }

            return updateURL;
        }

        private Appcast ProcessAppCast()
        {
            Appcast newAppCast = new Appcast();

            // Adds TLS 1.2 to the process-wide set of allowed protocols while keeping those
            // already enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xdoc = new XmlDocument();
                using (XmlReader reader = XmlReader.Create(GetUpdateURL()))
                {
                    xdoc.Load(reader);
                }
                XmlElement root = xdoc.DocumentElement;

                // The paths are absolute, so the root must be rss with a channel child. Only the
                // first match of each path is used, and a missing node leaves its field as Appcast
                // sets it up.
                XmlNodeList titleNodeList = root.SelectNodes("/rss/channel/title");
                if (titleNodeList.Count > 0)
                {
                    XmlNode node = titleNodeList.Item(0);
                    newAppCast.title = node.InnerText;
                }

                XmlNodeList descNodeList = root.SelectNodes("/rss/channel/description");
                if (descNodeList.Count > 0)
                {
                    XmlNode node = descNodeList.Item(0);
                    newAppCast.description = node.InnerText;
                }

                // The first item's description text serves as the release-notes URL passed to the
                // dialog.
                XmlNodeList urlNodeList = root.SelectNodes("/rss/channel/item/description");
                if (urlNodeList.Count > 0)
                {
                    XmlNode node = urlNodeList.Item(0);
                    newAppCast.releaseNotesURL = node.InnerText;
                }

                XmlNodeList enclosureNodeList = root.SelectNodes("/rss/channel/item/enclosure");
                if (enclosureNodeList.Count > 0)
                {
                    XmlNode node = enclosureNodeList.Item(0);

                    // Lookup is by qualified name, so the feed must use the sparkle prefix. A
                    // non-numeric or negative value fails TryParse and leaves revision unset.
                    XmlNode revisionNode = node.Attributes.GetNamedItem("sparkle:version");
                    if (revisionNode != null)
                    {
                        UInt32 revision = 0;
                        if (UInt32.TryParse(revisionNode.InnerText, out revision))
                        {
                            newAppCast.revision = revision;
                        }
                    }

                    XmlNode versionNode = node.Attributes.GetNamedItem("sparkle:shortVersionString");
                    if (versionNode != null)
                    {
                        newAppCast.shortVersionString = versionNode.InnerText;
                    }

                    XmlNode urlAppCastNode = node.Attributes.GetNamedItem("url");
					if (urlAppCastNode != null)
					{
						newAppCast.updateURL = urlAppCastNode.InnerText;
					}

					XmlNode lengthNode = node.Attributes.GetNamedItem("length");
					if (lengthNode != null)
					{
						UInt32 length = 0;
						if (UInt32.TryParse(lengthNode.InnerText, out length))
						{
							newAppCast.length = length;
						}
					}
				}
			}
			catch (Exception)
			{
				// Network, XML and XPath failures all return null, which callers treat as a failed
				// check.
				return null;
			}

			return newAppCast;
		}


        private bool IsUpdateAvailable()
        {
            bool updateAvailable = false;
            try
            {
                appcast = ProcessAppCast();
                if (appcast != null)
                {
                    Version availableVersion = new Version(
                        String.Format(
                            "{0}.{1}",
                            appcast.shortVersionString,
                            appcast.revision
                        )
                    );

                    Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;

                    if (currentVersion.CompareTo(availableVersion) < 0)
                    {
                        updateAvailable = true;
                    }
                }
            }
            catch
            {
                //Could not determine new version
                updateAvailable = false;
                // A null appcast later makes checkFailed true, so a user-requested check shows the
                // error box.
                appcast = null;
            }

            return updateAvailable;
        }

        #endregion

        #region Event handlers

        private void RunAsyncUpdateCheck(object param)
        {
            updateCheckInProgress = true;
            if (IsUpdateAvailable())
            {
                // An ignored revision still shows when the user asked for the check. The flag is
                // cleared inside the UI callback, so no new check starts before the dialog closes,
                // and returning here skips the clear at the end.
                if (appcast.revision != Settings.Default.IgnoreUpdateRevision || userInitiatedUpdateCheck)
                {
                    Program.TheMainFrame.BeginInvoke((MethodInvoker)delegate
                    {
                        ShowUpdateAvailableDialog();
                        updateCheckInProgress = false;
                    });
                    return;
                }
            }

            if (userInitiatedUpdateCheck)
            {
                // Read on the worker thread before posting, so the message reflects this check.
                // The up-to-date box appears only when the feed parsed but offered nothing newer.
                bool checkFailed = appcast == null;
                Program.TheMainFrame.BeginInvoke((MethodInvoker)delegate
                {
                    if (checkFailed)
                    {
                        MessageBox.Show(Program.TheMainFrame,
                            LocalizationUtils.StripEscapeCharacters(SuitcaseResources.UnknownErrorDownloadingUpdate),
                            SuitcaseResources.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    MessageBox.Show(Program.TheMainFrame,
                        String.Format(SuitcaseResources.UpdateUpToDateMessage,
                            System.Windows.Forms.Application.ProductVersion),
                        SuitcaseResources.UpdateUpToDateCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                });
            }
            // Cleared on the worker right after posting, without waiting for the message box to
            // close.
            updateCheckInProgress = false;
        }

        /// <summary>
        /// Event-driven checks count as automatic, so they obey the interval and the ignored
        /// revision.
        /// </summary>
        private void OnCheckForUpdates(object sender, CheckForUpdatesEventArgs e)
        {
            AsyncCheckForUpdates(false);
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Write-only. Set it before a check runs so GetUpdateURL can fall back to it.
        /// </summary>
        public UpdateManager.GetUpdateURLDelegate UpdateURLDelegate
        {
            set
            {
                updateURLDelegate = value;
            }
        }
        #endregion
    }
}
