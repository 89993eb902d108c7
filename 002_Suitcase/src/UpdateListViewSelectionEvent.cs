/*
 * Broadcasts UpdateListViewSelectionEventArgs. Its factory types the BaseMessageHandler with
 * TileViewSelectedIDsDO, so this event carries that payload, which the args' Data casts back.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateListViewSelectionEvent : AutoBroadcaster<UpdateListViewSelectionEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<TileViewSelectedIDsDO, UpdateListViewSelectionEvent,
				UpdateListViewSelectionEventArgs>(dispatcher);
		}

	} // end ::class -- UpdateListViewSelectionEvent

} // end ::namespace -- Suitcase
