/*
 * Broadcasts GoogleFontsEnabledChangedEventArgs. Each CreateMessageHandler call builds a new
 * BaseMessageHandler on the given dispatcher, typed with GoogleFontsEnabledDO as the payload the
 * args read.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GoogleFontsEnabledChangedEvent : AutoBroadcaster<GoogleFontsEnabledChangedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<GoogleFontsEnabledDO, GoogleFontsEnabledChangedEvent,
				GoogleFontsEnabledChangedEventArgs>(dispatcher);
		}

	} // end ::class -- GoogleFontsEnabledChangedEvent

} // end ::namespace -- Suitcase
