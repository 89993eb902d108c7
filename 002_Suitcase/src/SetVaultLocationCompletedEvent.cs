/*
 * Broadcasts SetVaultLocationCompletedEventArgs. CreateMessageHandler constructs a
 * BaseMessageHandler for the dispatcher, typed so that SetVaultLocationResultsDO is the payload
 * returned by the args' Data property.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetVaultLocationCompletedEvent : AutoBroadcaster<SetVaultLocationCompletedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<SetVaultLocationResultsDO, SetVaultLocationCompletedEvent,
				SetVaultLocationCompletedEventArgs>(dispatcher);
		}

	} // end ::class -- SetVaultLocationCompletedEvent

} // end ::namespace -- Suitcase
