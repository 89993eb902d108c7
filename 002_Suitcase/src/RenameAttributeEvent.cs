/*
 * Broadcasts RenameAttributeEventArgs, with a factory that produces a BaseMessageHandler typed for
 * RenameAttributeEventDO, the payload its args expose through Data.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class RenameAttributeEvent : AutoBroadcaster<RenameAttributeEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<RenameAttributeEventDO, RenameAttributeEvent,
				RenameAttributeEventArgs>(dispatcher);
		}

	} // end ::class -- RenameAttributeEvent

} // end ::namespace -- Suitcase
