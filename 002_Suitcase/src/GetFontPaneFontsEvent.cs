using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Request event with no message handler; listeners add fonts to the arguments.
	/// </summary>
	public class GetFontPaneFontsEvent : AutoBroadcaster<GetFontPaneFontsEventArgs>
	{
    } // end ::class -- GetFontPaneFontsEvent

} // end ::namespace -- Suitcase
