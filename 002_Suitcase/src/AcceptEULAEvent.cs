/*
 * Declares an event broadcaster over its args type, plus a factory that builds its message handler
 * with plain object as the payload type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class AcceptEULAEvent : AutoBroadcaster<AcceptEULAEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, AcceptEULAEvent, AcceptEULAEventArgs>(dispatcher);
		}

	} // end ::class -- AcceptEULAEvent

} // end ::namespace -- Suitcase
