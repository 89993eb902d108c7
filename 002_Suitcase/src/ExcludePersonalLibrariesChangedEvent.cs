/*
 * Broadcasts ExcludePersonalLibrariesChangedEventArgs. The factory's BaseMessageHandler is typed
 * with ExcludePersonalLibrariesDO, the payload that the args' Data property later casts dataObject
 * back to.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ExcludePersonalLibrariesChangedEvent : AutoBroadcaster<ExcludePersonalLibrariesChangedEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ExcludePersonalLibrariesDO, ExcludePersonalLibrariesChangedEvent,
				ExcludePersonalLibrariesChangedEventArgs>(dispatcher);
		}

	} // end ::class -- ExcludePersonalLibrariesChangedEvent

} // end ::namespace -- Suitcase
