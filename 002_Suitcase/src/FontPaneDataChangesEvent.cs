/*
 * Broadcasts FontPaneDataChangesEventArgs. CreateMessageHandler hands the dispatcher to a
 * BaseMessageHandler typed with DataChangesDO from the FontPane namespace, which matches the cast
 * in the args' Data property.
 */
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FontPaneDataChangesEvent : AutoBroadcaster<FontPaneDataChangesEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<DataChangesDO, FontPaneDataChangesEvent,
				FontPaneDataChangesEventArgs>(dispatcher);
		}

	} // end ::class -- FontPaneDataChangesEvent

} // end ::namespace -- Suitcase
