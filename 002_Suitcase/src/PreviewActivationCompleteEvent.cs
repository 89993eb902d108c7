/*
 * Declares the broadcaster for PreviewActivationCompleteEventArgs and a factory that builds a
 * dispatcher message handler typed on SingleIDValueDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class PreviewActivationCompleteEvent : AutoBroadcaster<PreviewActivationCompleteEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<SingleIDValueDO, PreviewActivationCompleteEvent, PreviewActivationCompleteEventArgs>(dispatcher, false);
		}

	} // end ::class -- PreviewActivationCompleteEvent

} // end ::namespace -- Suitcase
