/*
 * Broadcasts ShowRemoveDocumentsConfirmationEventArgs. Its factory passes the dispatcher to a
 * BaseMessageHandler typed with ShowRemoveDocumentsConfirmationDO, the same payload class that the
 * args' Data property casts to.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowRemoveDocumentsConfirmationEvent : AutoBroadcaster<ShowRemoveDocumentsConfirmationEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowRemoveDocumentsConfirmationDO, ShowRemoveDocumentsConfirmationEvent,
				ShowRemoveDocumentsConfirmationEventArgs>(dispatcher);
		}

	} // end ::class -- ShowRemoveDocumentsConfirmationEvent

} // end ::namespace -- Suitcase
