using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Carries no typed payload; raising the event is the whole message.
	/// </summary>
	public class RenameAttributeFailedEventArgs : DataObjectEventArgs
	{
    } // end ::class -- RenameAttributeFailedEventArgs

} // end ::namespace -- Suitcase
