/*
 * Broadcaster for DatabaseUpgradeNotSupportedEventArgs. Its handler factory uses object as the
 * payload type, and the matching args class adds no Data accessor of its own.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class DatabaseUpgradeNotSupportedEvent : AutoBroadcaster<DatabaseUpgradeNotSupportedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, DatabaseUpgradeNotSupportedEvent,
				DatabaseUpgradeNotSupportedEventArgs>(dispatcher);
		}

	} // end ::class -- DatabaseUpgradeNotSupportedEvent

} // end ::namespace -- Suitcase
