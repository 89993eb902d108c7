/*
 * Broadcasts GetPrefsEventArgs; its handler factory types the BaseMessageHandler with PrefsDO as
 * the payload.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetPrefsEvent : AutoBroadcaster<GetPrefsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<PrefsDO, GetPrefsEvent, GetPrefsEventArgs>(dispatcher);
		}
	}
}
