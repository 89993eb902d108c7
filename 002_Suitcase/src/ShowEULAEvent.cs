/*
 * Event broadcaster whose handler factory uses object as the payload type; ShowEULAEventArgs
 * defines nothing beyond the inherited DataObjectEventArgs members.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowEULAEvent : AutoBroadcaster<ShowEULAEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, ShowEULAEvent, ShowEULAEventArgs>(dispatcher);
		}

	} // end ::class -- ShowEULAEvent

} // end ::namespace -- Suitcase
