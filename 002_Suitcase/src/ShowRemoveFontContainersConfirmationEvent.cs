/*
 * Broadcasts ShowRemoveFontContainersConfirmationEventArgs. CreateMessageHandler returns a new
 * BaseMessageHandler on the supplied dispatcher, parameterized by
 * ShowRemoveFontContainersConfirmationDO, this event and its args, which keeps the payload and
 * args types in step.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowRemoveFontContainersConfirmationEvent : AutoBroadcaster<ShowRemoveFontContainersConfirmationEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowRemoveFontContainersConfirmationDO, ShowRemoveFontContainersConfirmationEvent,
				ShowRemoveFontContainersConfirmationEventArgs>(dispatcher);
		}

	} // end ::class -- ShowRemoveFontContainersConfirmationEvent

} // end ::namespace -- Suitcase
