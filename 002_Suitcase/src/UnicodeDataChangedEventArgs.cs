using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Carries no typed payload; raising the event is the whole message.
	/// </summary>
	public class UnicodeDataChangedEventArgs : DataObjectEventArgs
	{
    } // end ::class -- UnicodeDataChangedEventArgs

} // end ::namespace -- Suitcase
