using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetSelectedFontContainersEvent : AutoBroadcaster<GetSelectedFontContainersEventArgs>
	{
	} // end ::class -- GetSelectedFontContainersEvent

} // end ::namespace -- Suitcase
