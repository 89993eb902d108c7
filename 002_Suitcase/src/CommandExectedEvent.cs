using Quavavan.CoreServices;

namespace Suitcase
{
	public class CommandExectedEvent : AutoBroadcaster<CommandExectedEventArgs>
	{
	} // end ::class -- CommandExectedEvent

} // end ::namespace -- Suitcase
