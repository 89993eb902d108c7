using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetAdvancedFindFontAttributesEvent : AutoBroadcaster<SetAdvancedFindFontAttributesEventArgs>
	{
		/// <summary>
		/// Builds the handler that wraps FontAttributesDO payloads; the extra true flag is passed
		/// to the handler, as the trailing note explains.
		/// </summary>
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FontAttributesDO, SetAdvancedFindFontAttributesEvent,
				SetAdvancedFindFontAttributesEventArgs>(dispatcher, true); // always true because since this event runs on the main loop anyway, might as well broadcast the data object
		}

	} // end ::class -- SetAdvancedFindFontAttributesEvent

} // end ::namespace -- Suitcase
