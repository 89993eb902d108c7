/*
 * Broadcaster for SetLoginErrorEventArgs, plus a factory giving a dispatcher message handler typed
 * on LoginErrorDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetLoginErrorEvent : AutoBroadcaster<SetLoginErrorEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<LoginErrorDO, SetLoginErrorEvent, SetLoginErrorEventArgs>(dispatcher, false);
		}

	} // end ::class -- SetLoginErrorEvent

} // end ::namespace -- Suitcase
