/*
 * Declares the broadcaster for UpdateLibraryPaneDeltaEventArgs and a factory that builds a
 * dispatcher message handler typed on DataChangeRootDO, this event and its args.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateLibraryPaneDeltaEvent : AutoBroadcaster<UpdateLibraryPaneDeltaEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<DataChangeRootDO, UpdateLibraryPaneDeltaEvent, UpdateLibraryPaneDeltaEventArgs>(dispatcher, false);
		}

	} // end ::class -- UpdateLibraryPaneDeltaEvent

} // end ::namespace -- Suitcase
