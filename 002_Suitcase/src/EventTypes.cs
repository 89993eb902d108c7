/*
 * Declares four broadcast events, each an AutoBroadcaster subclass paired with a
 * DispatcherEventArgs subclass that carries its payload. Three of the argument classes carry no
 * data. Only GetContextMenuItemTargetEventArgs carries a value, a FontDO.
 */
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	// EnablementStateChanged
	public class EnablementStateChangedEvent : AutoBroadcaster<EnablementStateChangedEventArgs>
	{
	}	
	
	public class EnablementStateChangedEventArgs : DispatcherEventArgs
	{
	}

	// FindConfigChanged
	public class FindConfigChangedEvent : AutoBroadcaster<FindConfigChangedEventArgs>
	{
	}
	
	public class FindConfigChangedEventArgs : DispatcherEventArgs
	{
	}

	// GetContextMenuItemTarget
	public class GetContextMenuItemTargetEvent : AutoBroadcaster<GetContextMenuItemTargetEventArgs>
	{
	}
	
	public class GetContextMenuItemTargetEventArgs : DispatcherEventArgs
	{
		public GetContextMenuItemTargetEventArgs ()
		{
			SelectedFont = null;
		}
		
		/// <summary>
		/// Null unless it is set after construction.
		/// </summary>
		public FontDO SelectedFont { get; set; }
		
	}

	// TrackedDocumentFontsSelectionChanged
	public class TrackedDocumentFontsSelectionChangedEvent : AutoBroadcaster<TrackedDocumentFontsSelectionChangedEventArgs>
	{
	}
	
	public class TrackedDocumentFontsSelectionChangedEventArgs : DispatcherEventArgs
	{
	}
}
