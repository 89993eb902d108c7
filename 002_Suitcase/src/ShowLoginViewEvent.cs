/*
 * Broadcaster for ShowLoginViewEventArgs with a factory creating a dispatcher message handler
 * typed on ShowViewDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowLoginViewEvent : AutoBroadcaster<ShowLoginViewEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowViewDO, ShowLoginViewEvent, ShowLoginViewEventArgs>(dispatcher, false);
		}

	} // end ::class -- ShowLoginViewEvent

} // end ::namespace -- Suitcase
