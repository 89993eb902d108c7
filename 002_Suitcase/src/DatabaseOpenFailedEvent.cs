/*
 * Turns a core message into a broadcast of this event, with its JSON read as an ErrorDO.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class DatabaseOpenFailedEvent : AutoBroadcaster<DatabaseOpenFailedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			// The handler raises the event on the UI thread, so the false flag changes nothing.
			return new BaseMessageHandler<ErrorDO, DatabaseOpenFailedEvent, DatabaseOpenFailedEventArgs>(dispatcher, false);
		}

	} // end ::class -- DatabaseOpenFailedEvent

} // end ::namespace -- Suitcase
