/*
 * Declares the broadcaster for SetSuppressedDialogStateEventArgs and a factory building a
 * dispatcher message handler over SuppressDialogResponseDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetSuppressedDialogStateEvent : AutoBroadcaster<SetSuppressedDialogStateEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<SuppressDialogResponseDO, SetSuppressedDialogStateEvent, SetSuppressedDialogStateEventArgs>(dispatcher, false);
		}

	} // end ::class -- SetSuppressedDialogStateEvent

} // end ::namespace -- Suitcase
