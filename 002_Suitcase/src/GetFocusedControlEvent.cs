using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetFocusedControlEvent : AutoBroadcaster<GetFocusedControlEventArgs>
	{
	} // end ::class -- GetFocusedControlEvent

} // end ::namespace -- Suitcase
