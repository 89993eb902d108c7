/*
 * Broadcasts ShowWizardEventArgs. The handler factory types its BaseMessageHandler with
 * ShowViewDO, the payload whose ShowWizard flag the args set when read.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowWizardEvent : AutoBroadcaster<ShowWizardEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ShowViewDO, ShowWizardEvent, ShowWizardEventArgs>(dispatcher);
		}

	} // end ::class -- ShowWizardEvent

} // end ::namespace -- Suitcase
