using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Raised locally only; no message handler is created for this event.
	/// </summary>
	public class FontSelectionChangedEvent : AutoBroadcaster<FontSelectionChangedEventArgs>
	{
    } // end ::class -- FontSelectionChangedEvent

} // end ::namespace -- Suitcase
