/*
 * Broadcasts UpdatePreviewModeEventArgs. The static factory builds a BaseMessageHandler on the
 * dispatcher with PreviewModeDO as its payload type, together with this event and its args.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdatePreviewModeEvent : AutoBroadcaster<UpdatePreviewModeEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<PreviewModeDO, UpdatePreviewModeEvent, UpdatePreviewModeEventArgs>(dispatcher);
		}

	} // end ::class -- UpdatePreviewModeEvent

} // end ::namespace -- Suitcase
