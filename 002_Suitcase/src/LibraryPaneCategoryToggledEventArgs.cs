using System.Collections.Generic;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Keys of the library pane entries that are expanded.
	/// </summary>
	public class LibraryPaneCategoryToggledEventArgs : DispatcherEventArgs
	{
		public ISet<string> ExpandedItems { get; } = new HashSet<string>();

	} // end ::class -- LibraryPaneCategoryToggledEventArgs

} // end ::namespace -- Suitcase
