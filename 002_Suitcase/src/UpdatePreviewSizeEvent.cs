/*
 * Broadcasts UpdatePreviewSizeEventArgs. CreateMessageHandler returns a BaseMessageHandler bound
 * to the dispatcher and typed with PreviewSizeDO, the payload the args expose.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdatePreviewSizeEvent : AutoBroadcaster<UpdatePreviewSizeEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<PreviewSizeDO, UpdatePreviewSizeEvent, UpdatePreviewSizeEventArgs>(dispatcher);
		}

	} // end ::class -- UpdatePreviewSizeEvent

} // end ::namespace -- Suitcase
