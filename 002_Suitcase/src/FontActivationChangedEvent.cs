/*
 * Turns a core message into a broadcast of this event, with its JSON read as a
 * FontActivationChangedDO.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FontActivationChangedEvent : AutoBroadcaster<FontActivationChangedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			// A message whose JSON does not read as that type raises nothing.
			return new BaseMessageHandler<FontActivationChangedDO, FontActivationChangedEvent, FontActivationChangedEventArgs>(dispatcher, false);
		}

	} // end ::class -- FontActivationChangedEvent

} // end ::namespace -- Suitcase
