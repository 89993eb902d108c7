/*
 * Broadcasts ShowMachineLicenseDialogEventArgs. CreateMessageHandler makes a new
 * BaseMessageHandler bound to the given dispatcher, typed with ShowMachineLicenseDialogDO as the
 * payload the args unwrap.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowMachineLicenseDialogEvent : AutoBroadcaster<ShowMachineLicenseDialogEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowMachineLicenseDialogDO, ShowMachineLicenseDialogEvent,
				ShowMachineLicenseDialogEventArgs>(dispatcher);
		}

	} // end ::class -- ShowMachineLicenseDialogEvent

} // end ::namespace -- Suitcase
