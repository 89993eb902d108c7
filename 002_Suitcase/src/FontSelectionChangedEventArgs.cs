/*
 * Args with no members of their own, deriving straight from DispatcherEventArgs.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FontSelectionChangedEventArgs : DispatcherEventArgs
	{
	}
}
