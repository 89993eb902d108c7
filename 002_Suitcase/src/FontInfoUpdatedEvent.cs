/*
 * Turns a core message into a broadcast of this event, with its JSON read as a FontInfoRootDO.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FontInfoUpdatedEvent : AutoBroadcaster<FontInfoUpdatedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			// The root is stored whole, and FontInfoUpdatedEventArgs unwraps it.
			return new BaseMessageHandler<FontInfoRootDO, FontInfoUpdatedEvent, FontInfoUpdatedEventArgs>(dispatcher, false);
		}

	} // end ::class -- FontInfoUpdatedEvent

} // end ::namespace -- Suitcase
