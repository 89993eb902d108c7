/*
 * Broadcasts DisplayReachOutMessageEventArgs. Each CreateMessageHandler call constructs a new
 * BaseMessageHandler on the dispatcher, with DisplayReachOutMessageDO as the payload type that the
 * args' Data expects.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class DisplayReachOutMessageEvent : AutoBroadcaster<DisplayReachOutMessageEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<DisplayReachOutMessageDO, DisplayReachOutMessageEvent,
				DisplayReachOutMessageEventArgs>(dispatcher);
		}

	} // end ::class -- DisplayReachOutMessageEvent

} // end ::namespace -- Suitcase
