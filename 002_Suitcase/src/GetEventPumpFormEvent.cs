using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Request event with no message handler; a listener fills in the form.
	/// </summary>
	public class GetEventPumpFormEvent : AutoBroadcaster<GetEventPumpFormEventArgs>
	{
    } // end ::class -- GetEventPumpFormEvent

} // end ::namespace -- Suitcase
