/*
 * Broadcasts ActivationFontThresholdWarningEventArgs. CreateMessageHandler passes the given
 * dispatcher to a new BaseMessageHandler, typed so that ActivationFontThresholdWarningDO is the
 * payload these args carry.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ActivationFontThresholdWarningEvent : AutoBroadcaster<ActivationFontThresholdWarningEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ActivationFontThresholdWarningDO, ActivationFontThresholdWarningEvent,
				ActivationFontThresholdWarningEventArgs>(dispatcher);
		}

	} // end ::class -- ActivationFontThresholdWarningEvent

} // end ::namespace -- Suitcase
