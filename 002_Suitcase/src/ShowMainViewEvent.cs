/*
 * Broadcaster for ShowMainViewEventArgs; its factory makes a dispatcher message handler over
 * ShowViewDO, the same data object the login view event uses.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowMainViewEvent : AutoBroadcaster<ShowMainViewEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowViewDO, ShowMainViewEvent, ShowMainViewEventArgs>(dispatcher, false);
		}

	} // end ::class -- ShowMainViewEvent

} // end ::namespace -- Suitcase
