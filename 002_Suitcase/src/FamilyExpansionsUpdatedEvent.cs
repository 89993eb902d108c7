/*
 * Event broadcaster for FamilyExpansionsUpdatedEventArgs. A static factory passes the dispatcher
 * to a new BaseMessageHandler, typed for FamilyExpansionsUpdatedDO payloads and this event.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FamilyExpansionsUpdatedEvent : AutoBroadcaster<FamilyExpansionsUpdatedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FamilyExpansionsUpdatedDO, FamilyExpansionsUpdatedEvent,
				FamilyExpansionsUpdatedEventArgs>(dispatcher);
		}

	} // end ::class -- FamilyExpansionsUpdatedEvent

} // end ::namespace -- Suitcase
