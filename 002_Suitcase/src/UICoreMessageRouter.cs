/*
 * Receives named messages from UICore through UICoreCallback, parses their JSON and hands each one
 * to the handler registered for its name. UICoreCallback first pumps pending window messages and
 * skips all further work once StopProcessingEvents has been called. PreprocessMessage parses the
 * text, and when a "_state" field is present it raises the enablement-state broadcast on the
 * hidden form's thread before ProcessMessage looks up the handler. RegisterEvents fills the
 * name-to-handler table from the shared dispatcher. "Quit" exits the application, unknown names
 * are only logged, and JSON parse failures are reported as fatal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Quavavan.CoreServices;
using Suitcase.UICoreInterface;

using System.Windows.Forms;
using System.Diagnostics;

namespace Suitcase
{
    /// <summary>
    /// UICoreMessageRouter is an object that recieves messages from UICore as
    /// JSON strings, processes them and fires off events.
    /// </summary>
    public class UICoreMessageRouter
    {
        public UICoreMessageRouter() {
            IntPtr handle = IntPtr.Zero;
            eventPumpForm = new Form();
            // The delegate is created once, so UICoreListener always returns the same instance.
            uiCoreListener = new MessageRouterDelegate(UICoreCallback);
            // The table must exist before RegisterEvents fills it.
            handlers = new Dictionary<string,IMessageHandler>();
            eventPumpForm.Visible = false; // this is just to pump events
            // Reading Handle creates the hidden form's window on the constructing thread. Invoke
            // in PreprocessMessage needs that handle, and it runs its delegate on that thread.
            handle = eventPumpForm.Handle;
            RegisterEvents();
        }

        public MessageRouterDelegate UICoreListener
        {
            get { return uiCoreListener; }
        }

        public void StopProcessingEvents()
        {
            // Later callbacks still pump window messages but no longer parse or dispatch anything.
            // DoEvents processes whatever is already queued.
            stopProcessingEvents = true;
            System.Windows.Forms.Application.DoEvents();
        }

        public void RegisterEvents()
        {
            var dispatcher = EventDispatchManager.Instance.Dispatcher;

            // Names are matched exactly and case-sensitively. Assigning through the indexer means
            // a repeated call overwrites entries instead of throwing, and it restores
            // UpdatePreviewString after ProcessMessage removed it. Several names share one event
            // type, such as the four ArchiveUpgrade names, and each gets its own handler.
            handlers["ActivationFontThresholdWarning"] = ActivationFontThresholdWarningEvent.CreateMessageHandler(dispatcher);
            handlers["ArchiveUpgradeProgress_Start"] = ArchiveUpgradeProgressEvent.CreateMessageHandler(dispatcher);
            handlers["ArchiveUpgradeProgress_Update"] = ArchiveUpgradeProgressEvent.CreateMessageHandler(dispatcher);
            handlers["ArchiveUpgradeProgress_Stop"] = ArchiveUpgradeProgressEvent.CreateMessageHandler(dispatcher);
            handlers["ArchiveUpgradeRestartUI"] = ArchiveUpgradeProgressEvent.CreateMessageHandler(dispatcher);
            handlers["CollectDocumentResponse"] = CollectDocumentResponseEvent.CreateMessageHandler(dispatcher);
            handlers["CheckForUpdates"] = CheckForUpdatesEvent.CreateMessageHandler(dispatcher);
            handlers["CoreRelaunchFailed"] = CoreRelaunchFailedEvent.CreateMessageHandler(dispatcher);            
            handlers["CorruptFontsFound"] = CorruptFontsFoundEvent.CreateMessageHandler(dispatcher);
            handlers["DataChanges"] = FontPaneDataChangesEvent.CreateMessageHandler(dispatcher);
            handlers["DatabaseOpenFailed"] = DatabaseOpenFailedEvent.CreateMessageHandler(dispatcher);
            handlers["DatabaseUpgradeNotSupported"] = DatabaseUpgradeNotSupportedEvent.CreateMessageHandler(dispatcher);
            handlers["DatabaseUpdateRequired"] = DatabaseUpgradeRequiredEvent.CreateMessageHandler(dispatcher);
            handlers["DisplayError"] = DisplayErrorMessageEvent.CreateMessageHandler(dispatcher);
            handlers["DisplayReachOutMessage"] = DisplayReachOutMessageEvent.CreateMessageHandler(dispatcher);
            handlers["ExcludePersonalLibrariesChanged"] = ExcludePersonalLibrariesChangedEvent.CreateMessageHandler(dispatcher);
            handlers["FamiliesCollapsed"] = FamilyExpansionsUpdatedEvent.CreateMessageHandler(dispatcher);
            handlers["FontActivationChanged"] = FontActivationChangedEvent.CreateMessageHandler(dispatcher);
            handlers["GetAttributes"] = GetAttributesEvent.CreateMessageHandler(dispatcher);
            handlers["GetFontCodepointDataResults"] = GetCodepointDataResultsEvent.CreateMessageHandler(dispatcher);
            handlers["GetFontCodepointsByPartialNameResults"] = GetFontCodepointsResultsEvent.CreateMessageHandler(dispatcher);
            handlers["GetFontDisplayNames"] = GetFontDisplayNamesResultsEvent.CreateMessageHandler(dispatcher);
            handlers["GetFontSupportedLanguagesResults"] = GetFontSupportedLanguagesResultsEvent.CreateMessageHandler(dispatcher);
            handlers["GetPrefs"] = GetPrefsEvent.CreateMessageHandler(dispatcher);
            handlers["GoogleFontsEnabledChanged"] = GoogleFontsEnabledChangedEvent.CreateMessageHandler(dispatcher);
            handlers["EditLibraryPaneEntry"] = InitiateInlineEditLibraryPaneEvent.CreateMessageHandler(dispatcher);
            handlers["LaunchConnectBrowser"] = OpenConnectBrowserEvent.CreateMessageHandler(dispatcher);
            handlers["LocateMissingFontsResponse"] = LocateMissingFontsResponseEvent.CreateMessageHandler(dispatcher);
            handlers["PreviewActivationComplete"] = PreviewActivationCompleteEvent.CreateMessageHandler(dispatcher);
            handlers["PreviewActivationFailed"] = PreviewActivationFailedEvent.CreateMessageHandler(dispatcher);
            handlers["RenameAttribute"] = RenameAttributeEvent.CreateMessageHandler(dispatcher);
            handlers["RenameAttributeFailed"] = RenameAttributeFailedEvent.CreateMessageHandler(dispatcher);
            handlers["SetAdvancedFindLibrariesList"] = SetAdvancedFindLibrariesEvent.CreateMessageHandler(dispatcher);
            handlers["SetLoginError"] = SetLoginErrorEvent.CreateMessageHandler(dispatcher);
            handlers["ChangeVaultLocationComplete"] = SetVaultLocationCompletedEvent.CreateMessageHandler(dispatcher);
            handlers["ShowEULA"] = ShowEULAEvent.CreateMessageHandler(dispatcher);
            handlers["ShowLoginView"] = ShowLoginViewEvent.CreateMessageHandler(dispatcher);
            handlers["ShowMachineLicenseDialog"] = ShowMachineLicenseDialogEvent.CreateMessageHandler(dispatcher);
            handlers["ShowMainView"] = ShowMainViewEvent.CreateMessageHandler(dispatcher);
            handlers["ShowRemoveFontsWarning"] = ShowRemoveFontsConfirmationEvent.CreateMessageHandler(dispatcher);
            handlers["ShowRemoveLibraryPaneEntriesWarning"] = ShowRemoveFontContainersConfirmationEvent.CreateMessageHandler(dispatcher);
            handlers["ShowRemoveDocumentsWarning"] = ShowRemoveDocumentsConfirmationEvent.CreateMessageHandler(dispatcher);
            handlers["ShowEnableDocumentTrackingDialog"] = ShowEnableDocumentTrackingDialog.CreateMessageHandler(dispatcher);            
            handlers["ShowWizard"] = ShowWizardEvent.CreateMessageHandler(dispatcher);
            handlers["PromptMoveInPlaceFonts"] = PromptMoveInPlaceFontsEvent.CreateMessageHandler(dispatcher);
            handlers["SuppressDialog"] = SetSuppressedDialogStateEvent.CreateMessageHandler(dispatcher);
            handlers["AttributesList"] = SetAdvancedFindFontAttributesEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateDocumentFonts"] = UpdateDocumentFontsEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateFontInfo"] = FontInfoUpdatedEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateFontInfoTab"] = UpdateFontInfoTabEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateDocumentInfoTab"] = UpdateDocInfoTabEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateFontPane"] = UpdateFontPaneEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateLibraryPane"] = UpdateLibraryPaneEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateLibraryPaneDelta"] = UpdateLibraryPaneDeltaEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateListViewSelection"] = UpdateListViewSelectionEvent.CreateMessageHandler(dispatcher);
            handlers["UpdatePreviewString"] = UpdatePreviewStringEvent.CreateMessageHandler(dispatcher);
            handlers["UpdatePreviewMode"] = UpdatePreviewModeEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateFontViewMode"] = UpdateFontViewModeEvent.CreateMessageHandler(dispatcher);
            handlers["UpdatePreviewSize"] = UpdatePreviewSizeEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateQuickMatch"] = GetQuickMatchResultsEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateStatus"] = ProgressEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateTrackedDocuments"] = UpdateTrackedDocumentsPaneEvent.CreateMessageHandler(dispatcher);
            handlers["UpdateFontInfoTrackedDocuments"] = UpdateFontInfoTrackedDocumentsEvent.CreateMessageHandler(dispatcher);
            handlers["UnicodeDataChanged"] = UnicodeDataChangedEvent.CreateMessageHandler(dispatcher);

            // broadcasters
            dispatcher.RegisterBroadcaster(new DispatchID(), EnablementStateEvent);
        
            // The enablement-state event is registered as a broadcaster above so that
            // PreprocessMessage can raise it. This listener answers requests for the hidden form.
            GetEventPumpFormListener = new AutoListener<GetEventPumpFormEventArgs>(OnGetEventPumpFormEvent);
        }

        public void ProcessMessage(string messageName, JToken json)
        {
            // "Quit" is checked before the table lookup, so it needs no handler.
            if (messageName == "Quit")
            {
                Application.Exit();
            }
            else
            {
                IMessageHandler handler = null;
                if (handlers.TryGetValue(messageName, out handler))
                {
                    handler.HandleMessage(json);
                    // Example: the first UpdatePreviewString is handled and its entry removed.
                    // Every later one misses the lookup and falls into the empty
                    // UpdatePreviewString branch below.
                    if (messageName == "UpdatePreviewString")
                    {
                        // once we see at least one "UpdatePreviewString" message, we no longer need the windows heartbeat
                        handlers.Remove(messageName);
                    }
                }
                else if (messageName == "_state")                
                {
                    // state is handled before here
                }
                else if (messageName == "UpdatePreviewString")
                {
                    // if we see a UpdatePreviewString message and that message hasn't been removed, then the timer hasn't been stopped
                }
                else
                {
                    // Unknown names are only written to debug output, and no exception is raised.
                    Debug.WriteLine(string.Format("Ignoring Message: {0}", messageName));
                }
            }
        }

        /// <summary>
        /// This method is called by UICoreInterface when an message is sent by the
        /// core. We are in a different thread here, so we need to post an event back
        /// to the win32 thread.
        /// </summary>
        /// <param name="data">The full message from the core, as a JSON string.</param>
        private void UICoreCallback(string messageName, string data)
        {
            // Clean out the Windows message pump.
            System.Windows.Forms.Application.DoEvents();

            // json stays null if parsing fails, and that decides whether the error report carries
            // a JSON dump.
            JToken json = null;

            try
            {
                // Once StopProcessingEvents has run, messages are dropped here, after the message
                // pump above has already run.
                if (!stopProcessingEvents)
                {
                    json = PreprocessMessage(data);
                    
                    ProcessMessage(messageName, json);
                }
            }
            catch (JsonReaderException e)
            {
                // Only JsonReaderException is caught, so other exceptions from parsing or from
                // handlers pass to the caller. When JToken.Parse itself fails, json is still null
                // and the trace is empty.
                string jsonTrace = (json != null) ? json.ToString(Formatting.Indented) : string.Empty;
                
                var jsonMessage = new Dictionary<string, string> 
                {
                    { "Error", e.Message }, 
                    { "Message", messageName }
                };
                
                Trace.WriteLine(jsonTrace);

                // The report is a JSON object with Error and Message fields, followed by a blank
                // line and the indented JSON if there is any.
                MainApplication.HandleFatalException(e, JsonConvert.SerializeObject(jsonMessage) + "\n\n" + jsonTrace);
            }
        }   

        /// <summary>
        /// Handles invalid JSON messages, and UI state updates.
        /// </summary>
        /// <param name="jsonString">
        /// The JSON string that was received from the core.
        /// </param>
        private JToken PreprocessMessage(string jsonString)
        {
            JToken json = null;
            // Both null and the literal text "null" skip parsing and return null, so
            // ProcessMessage receives a null token.
            if (jsonString != null && jsonString != "null")
            {
                JToken state = null;

                json = JToken.Parse(jsonString);
                
                // A missing _state field yields null, so no enablement event is raised.
                state = json["_state"];

                if (state != null)
                {
                    // Invoke blocks until the form's thread has raised the enablement event, so
                    // the state is applied before ProcessMessage dispatches the same message.
                    eventPumpForm.Invoke(new MethodInvoker(() =>
                    {
                        EnablementStateEvent.OnEvent(this, new EnablementStateEventArgs(state));
                    }));
                }
            }

            return json;
        }

        private void OnGetEventPumpFormEvent(object sender, GetEventPumpFormEventArgs args)
        {
            // Answers GetEventPumpForm requests by filling in the hidden form.
            args.EventPumpForm = eventPumpForm;
        }

        private AutoListener<GetEventPumpFormEventArgs> GetEventPumpFormListener;
        private MessageRouterDelegate uiCoreListener;
        private Form eventPumpForm;
        private Dictionary<string, IMessageHandler> handlers;
        /// <summary>
        /// Raised only from PreprocessMessage, for messages that carry _state; RegisterEvents
        /// registers it with the dispatcher.
        /// </summary>
        private EnablementStateEvent EnablementStateEvent = new EnablementStateEvent();
        /// <summary>
        /// Set by StopProcessingEvents and never cleared in this class.
        /// </summary>
        private bool stopProcessingEvents = false;
    }
}
