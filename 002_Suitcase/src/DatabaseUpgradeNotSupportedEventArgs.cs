using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Carries no typed payload; raising the event is the whole message.
	/// </summary>
	public class DatabaseUpgradeNotSupportedEventArgs : DataObjectEventArgs
	{
    } // end ::class -- DatabaseUpgradeNotSupportedEventArgs

} // end ::namespace -- Suitcase
