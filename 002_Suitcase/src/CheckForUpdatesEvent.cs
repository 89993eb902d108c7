/*
 * Event broadcaster with a handler factory whose payload type is plain object, matching
 * CheckForUpdatesEventArgs, which defines no typed Data property.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class CheckForUpdatesEvent : AutoBroadcaster<CheckForUpdatesEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, CheckForUpdatesEvent, CheckForUpdatesEventArgs>(dispatcher);
		}

	} // end ::class -- CheckForUpdatesEvent

} // end ::namespace -- Suitcase
