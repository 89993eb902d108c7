/*
 * Broadcaster for RenameAttributeFailedEventArgs. The handler factory uses plain object as the
 * payload type, matching args that add no typed Data property of their own.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class RenameAttributeFailedEvent : AutoBroadcaster<RenameAttributeFailedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, RenameAttributeFailedEvent, RenameAttributeFailedEventArgs>(dispatcher);
		}

	} // end ::class -- RenameAttributeFailedEvent

} // end ::namespace -- Suitcase
