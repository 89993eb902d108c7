using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Carries no typed payload; raising the event is the whole message.
	/// </summary>
	public class CheckForUpdatesEventArgs : DataObjectEventArgs
	{
    } // end ::class -- CheckForUpdatesEventArgs

} // end ::namespace -- Suitcase
