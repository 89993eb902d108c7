/*
 * Broadcasts CollectDocumentResponseEventArgs. CreateMessageHandler returns a BaseMessageHandler
 * bound to the dispatcher, typed so that CollectDocumentResponseDO is the payload its args read
 * back.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class CollectDocumentResponseEvent : AutoBroadcaster<CollectDocumentResponseEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<CollectDocumentResponseDO, CollectDocumentResponseEvent,
				CollectDocumentResponseEventArgs>(dispatcher);
		}

	} // end ::class -- CollectDocumentResponseEvent

} // end ::namespace -- Suitcase
