/*
 * Broadcaster plus handler factory for DatabaseUpgradeRequiredEventArgs. The payload type is
 * object, and the args class carries nothing beyond what DataObjectEventArgs provides.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class DatabaseUpgradeRequiredEvent : AutoBroadcaster<DatabaseUpgradeRequiredEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, DatabaseUpgradeRequiredEvent, DatabaseUpgradeRequiredEventArgs>(dispatcher);
		}

	} // end ::class -- DatabaseUpgradeRequiredEvent

} // end ::namespace -- Suitcase
