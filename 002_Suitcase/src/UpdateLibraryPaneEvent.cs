/*
 * Broadcaster for UpdateLibraryPaneEventArgs, plus a factory creating a dispatcher message handler
 * over LibrariesAndSetsDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateLibraryPaneEvent : AutoBroadcaster<UpdateLibraryPaneEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<LibrariesAndSetsDO, UpdateLibraryPaneEvent, UpdateLibraryPaneEventArgs>(dispatcher, false);
		}

	} // end ::class -- UpdateLibraryPaneEvent

} // end ::namespace -- Suitcase
