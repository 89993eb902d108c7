/*
 * Broadcaster for UnicodeDataChangedEventArgs. Its handler factory uses object as the payload
 * type, and those args add no typed Data accessor.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UnicodeDataChangedEvent : AutoBroadcaster<UnicodeDataChangedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, UnicodeDataChangedEvent, UnicodeDataChangedEventArgs>(dispatcher);
		}

	} // end ::class -- UnicodeDataChangedEvent

} // end ::namespace -- Suitcase
