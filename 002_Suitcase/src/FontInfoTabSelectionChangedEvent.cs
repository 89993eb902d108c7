using Quavavan.CoreServices;

namespace Suitcase
{
	public class FontInfoTabSelectionChangedEvent : AutoBroadcaster<FontInfoTabSelectionChangedEventArgs>
	{
	} // end ::class -- FontInfoTabSelectionChangedEvent

} // end ::namespace -- Suitcase
