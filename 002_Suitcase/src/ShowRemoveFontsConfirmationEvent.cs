/*
 * Broadcasts ShowRemoveFontsConfirmationEventArgs. The factory builds a BaseMessageHandler on the
 * dispatcher with ShowRemoveFontsConfirmationDO as the payload type, matching what the args' Data
 * accessor casts to.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowRemoveFontsConfirmationEvent : AutoBroadcaster<ShowRemoveFontsConfirmationEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowRemoveFontsConfirmationDO, ShowRemoveFontsConfirmationEvent,
				ShowRemoveFontsConfirmationEventArgs>(dispatcher);
		}

	} // end ::class -- ShowRemoveFontsConfirmationEvent

} // end ::namespace -- Suitcase
