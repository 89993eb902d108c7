/*
 * Broadcasts ShowEnableDocumentTrackingDialogArgs. The static factory builds a BaseMessageHandler
 * on the dispatcher with plain object as the payload, and the args declare no Data.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowEnableDocumentTrackingDialog : AutoBroadcaster<ShowEnableDocumentTrackingDialogArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<object, ShowEnableDocumentTrackingDialog,
				ShowEnableDocumentTrackingDialogArgs>(dispatcher);
		}
	}
}
