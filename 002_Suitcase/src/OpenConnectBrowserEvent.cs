/*
 * Broadcasts OpenConnectBrowserEventArgs and supplies a handler factory typed with
 * OpenConnectBrowserDO, the type the args' Data accessor casts to.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class OpenConnectBrowserEvent : AutoBroadcaster<OpenConnectBrowserEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<OpenConnectBrowserDO, OpenConnectBrowserEvent,
				OpenConnectBrowserEventArgs>(dispatcher);
		}
	}
}
