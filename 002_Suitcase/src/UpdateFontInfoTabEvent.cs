/*
 * Declares the broadcaster for UpdateFontInfoTabEventArgs and a factory building a dispatcher
 * message handler typed on FontInfoSelectedTabDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateFontInfoTabEvent : AutoBroadcaster<UpdateFontInfoTabEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FontInfoSelectedTabDO, UpdateFontInfoTabEvent, UpdateFontInfoTabEventArgs>(dispatcher, false);
		}

	} // end ::class -- UpdateFontInfoTabEvent

} // end ::namespace -- Suitcase
