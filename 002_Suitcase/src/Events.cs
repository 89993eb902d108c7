/*
 * Declares the events sent through the shared dispatcher, each as a broadcaster class paired with
 * its args class. Broadcasters that have CreateMessageHandler build a BaseMessageHandler typed by
 * a data object, the event and its args. This links that data object type to the event. Their args
 * expose the carried object through a Data property that casts the base dataObject field with as.
 * The remaining events carry plain properties that the raiser or the listeners fill in.
 */
using System.Collections.Generic;

using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
    public class PreviewConfigChangedEvent : AutoBroadcaster<PreviewConfigChangedEventArgs> { }
    public class PreviewConfigChangedEventArgs : DispatcherEventArgs
    {
        public PreviewMode PreviewMode { get; set; }
        public int PreviewTextSize { get; set; }
        public string PreviewText { get; set; }
    }
    public class CorruptFontsFoundEvent : AutoBroadcaster<CorruptFontsFoundEventArgs>
    {
        static public IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
        {
            // Each handler here is built with the dispatcher it is given and false as its second
            // argument.
            return new BaseMessageHandler<CorruptFontsFoundEventDO, CorruptFontsFoundEvent, CorruptFontsFoundEventArgs>(dispatcher, false);
        }
    }
    public class CorruptFontsFoundEventArgs : DataObjectEventArgs
    {
        /// <summary>
        /// new hides the base Data with a typed version. When the stored object is of another type,
        /// reading it yields null rather than throwing.
        /// </summary>
        public new CorruptFontsFoundEventDO Data
        {
            get
            {
                return dataObject as CorruptFontsFoundEventDO;
            }
        }
    }
    public class GetAttributesEvent : AutoBroadcaster<GetAttributesEventArgs>
    {
        static public IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
        {
            return new BaseMessageHandler<GetAttributesResponseDO, GetAttributesEvent, GetAttributesEventArgs>(dispatcher, false);
        }
    }
    public class GetAttributesEventArgs : DataObjectEventArgs
    {
        public new GetAttributesResponseDO Data
        {
            get
            {
                return dataObject as GetAttributesResponseDO;
            }
        }
    }
    public class GetFontSupportedLanguagesResultsEvent : AutoBroadcaster<GetFontSupportedLanguagesResultsEventArgs>
    {
        static public IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
        {
            return new BaseMessageHandler<GetFontSupportedLanguagesResponseDO, GetFontSupportedLanguagesResultsEvent, GetFontSupportedLanguagesResultsEventArgs>(dispatcher, false);
        }
    }

    public class GetFontSupportedLanguagesResultsEventArgs : DataObjectEventArgs
    {
        public new GetFontSupportedLanguagesResponseDO Data
        {
            get
            {
                return dataObject as GetFontSupportedLanguagesResponseDO;
            }
        }
    }
    public class LocateMissingFontsResponseEvent : AutoBroadcaster<LocateMissingFontsResponseEventArgs>
    {
        static public IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
        {
            return new BaseMessageHandler<LocateMissingFontsResponseDO, LocateMissingFontsResponseEvent, LocateMissingFontsResponseEventArgs>(dispatcher, false);
        }
    }
    public class LocateMissingFontsResponseEventArgs : DataObjectEventArgs
    {
        public new LocateMissingFontsResponseDO Data
        {
            get
            {
                return dataObject as LocateMissingFontsResponseDO;
            }
        }
    }
    public class PreviewActivationFailedEvent : AutoBroadcaster<PreviewActivationFailedEventArgs>
    {
        static public IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
        {
            return new BaseMessageHandler<PreviewActivationFailedResponseDO, PreviewActivationFailedEvent, PreviewActivationFailedEventArgs>(dispatcher, false);
        }
    }
    public class PreviewActivationFailedEventArgs : DataObjectEventArgs
    {
        public new PreviewActivationFailedResponseDO Data
        {
            get
            {
                return dataObject as PreviewActivationFailedResponseDO;
            }
        }
    }
    public class GetFontContainersEvent : AutoBroadcaster<GetFontContainersEventArgs> { }
    public class GetFontContainersEventArgs : DispatcherEventArgs
    {
        public GetFontContainersEventArgs()
        {
            // The three sets start empty, so a receiver can add to them without checking for null.
            Sets = new HashSet<BaseDO>();
            SmartSearches = new HashSet<BaseDO>();
            Libraries = new HashSet<BaseDO>();
        }
        public ISet<BaseDO> Sets { get; set; }
        public ISet<BaseDO> SmartSearches { get; set; }
        public ISet<BaseDO> Libraries { get; set; }
    }
    public class GetIsInfoPaneVisibleEvent : AutoBroadcaster<GetIsInfoPaneVisibleEventArgs> { }
    public class GetIsInfoPaneVisibleEventArgs : DispatcherEventArgs
    {
        public GetIsInfoPaneVisibleEventArgs()
        {
            // These defaults report the pane as hidden and the panel as unknown; a caller sees
            // them if no listener changes the values.
            IsShowing = false;
            CurrentPanel = DetailsPanelType.Unknown;
        }
        public bool IsShowing { get; set; }
        public DetailsPanelType CurrentPanel { get; set; }
    }
    public class ShowInfoPanelEvent : AutoBroadcaster<ShowInfoPanelEventArgs> { }
    public class ShowInfoPanelEventArgs : DispatcherEventArgs
    {
        public ShowInfoPanelEventArgs(bool show)
        {
            // Show is fixed at construction, while FontID is optional and stays null unless it is
            // set.
            Show = show;
        }
        /// <summary>
        /// True shows the info pane. False hides it.
        /// </summary>
        public bool Show { get; set; }
        /// <summary>
        /// ID of the font to show in the info pane.
        /// </summary>
        public string FontID { get; set; }
    }
    public class CoreRelaunchFailedEvent : AutoBroadcaster<CoreRelaunchFailedEventArgs>
    {
        static public IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
        {
            // Uses object as the data type, so the handler is not tied to a specific data object
            // class.
            return new BaseMessageHandler<object, CoreRelaunchFailedEvent, CoreRelaunchFailedEventArgs>(dispatcher, false);
        }
    }
    /// <summary>
    /// Adds no members, so listeners get only what DataObjectEventArgs carries.
    /// </summary>
    public class CoreRelaunchFailedEventArgs : DataObjectEventArgs
    {
    }
}
