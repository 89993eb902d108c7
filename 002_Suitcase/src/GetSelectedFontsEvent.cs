using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetSelectedFontsEvent : AutoBroadcaster<GetSelectedFontsEventArgs>
	{
	} // end ::class -- GetSelectedFontsEvent

} // end ::namespace -- Suitcase
