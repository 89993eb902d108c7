using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Not an AutoBroadcaster: the message router registers it itself.
	/// </summary>
	public class EnablementStateEvent : DispatcherEvent<EnablementStateEventArgs>
	{
	} // end ::class -- EnablementStateEvent

} // end ::namespace -- Suitcase
