/*
 * Broadcasts UpdateFontViewModeEventArgs. Each call to CreateMessageHandler builds a new
 * BaseMessageHandler on the dispatcher, typed with FontViewModeDO as the args' payload.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateFontViewModeEvent : AutoBroadcaster<UpdateFontViewModeEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FontViewModeDO, UpdateFontViewModeEvent,
				UpdateFontViewModeEventArgs>(dispatcher);
		}

	} // end ::class -- UpdateFontViewModeEvent

} // end ::namespace -- Suitcase
