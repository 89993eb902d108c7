using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Raised locally only; the new preferences travel in the arguments.
	/// </summary>
	public class PrefsChangedEvent : AutoBroadcaster<PrefsChangedEventArgs>
	{
    } // end ::class -- PrefsChangedEvent

} // end ::namespace -- Suitcase
