/*
 * Declares the broadcaster for UpdatePreviewStringEventArgs and a factory building a dispatcher
 * message handler typed on PreviewStringDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdatePreviewStringEvent : AutoBroadcaster<UpdatePreviewStringEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<PreviewStringDO, UpdatePreviewStringEvent, UpdatePreviewStringEventArgs>(dispatcher, false);
		}

	} // end ::class -- UpdatePreviewStringEvent

} // end ::namespace -- Suitcase
