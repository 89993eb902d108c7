/*
 * Declares the event that asks the library pane to start an inline edit, with a SingleEntryValueDO
 * as its payload. Its factory builds the matching BaseMessageHandler.
 */
#region Using directives


using Suitcase.DataObjects;

using Quavavan.CoreServices;

#endregion


namespace Suitcase
{
	public class InitiateInlineEditLibraryPaneEvent : AutoBroadcaster<InitiateInlineEditLibraryPaneEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<SingleEntryValueDO, InitiateInlineEditLibraryPaneEvent, InitiateInlineEditLibraryPaneEventArgs>(dispatcher, false);
		}
	}

	public class InitiateInlineEditLibraryPaneEventArgs : DataObjectEventArgs
	{
		/// <summary>
		/// This is null whenever the payload is not a SingleEntryValueDO.
		/// </summary>
		public SingleEntryValueDO Data { get { return dataObject as SingleEntryValueDO; } }
	}
}
