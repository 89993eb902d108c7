/*
 * Broadcasts UpdateDocInfoTabEventArgs. CreateMessageHandler yields a BaseMessageHandler for the
 * dispatcher, typed with FontInfoSelectedTabDO as the payload the args expose.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateDocInfoTabEvent : AutoBroadcaster<UpdateDocInfoTabEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FontInfoSelectedTabDO, UpdateDocInfoTabEvent, UpdateDocInfoTabEventArgs>(dispatcher);
		}

	} // end ::class -- UpdateDocInfoTabEvent

} // end ::namespace -- Suitcase
