/*
 * Broadcaster for UpdateFontPaneEventArgs with a factory making a dispatcher message handler over
 * FontPaneDO, from the FontPane data object namespace, and this event.
 */
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateFontPaneEvent : AutoBroadcaster<UpdateFontPaneEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FontPaneDO, UpdateFontPaneEvent, UpdateFontPaneEventArgs>(dispatcher, false);
		}

	} // end ::class -- UpdateFontPaneEvent

} // end ::namespace -- Suitcase
