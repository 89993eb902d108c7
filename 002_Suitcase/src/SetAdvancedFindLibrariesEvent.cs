using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetAdvancedFindLibrariesEvent : AutoBroadcaster<SetAdvancedFindLibrariesEventArgs>
	{
		/// <summary>
		/// Builds the handler that wraps AdvancedFindLibrariesDO payloads; the extra true flag is
		/// passed to the handler, as noted.
		/// </summary>
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<AdvancedFindLibrariesDO, SetAdvancedFindLibrariesEvent,
				SetAdvancedFindLibrariesEventArgs>(dispatcher, true); // always true since this event runs on the main loop anyway, might as well broadcast the data object
		}
	}
}
