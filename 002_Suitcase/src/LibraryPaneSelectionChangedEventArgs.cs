using System.Collections.Generic;
using System.Linq;
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	/// <summary>
	/// The library pane's new selection; the id sets are read off the selected containers.
	/// </summary>
	public class LibraryPaneSelectionChangedEventArgs : DispatcherEventArgs
	{
		public ISet<BaseDO> SelectedLibraries { get; } = new HashSet<BaseDO>();
		public ISet<BaseDO> SelectedSets { get; } = new HashSet<BaseDO>();
		public ISet<BaseDO> SelectedSmartSearches { get; } = new HashSet<BaseDO>();
		public ISet<BaseDO> SelectedDocTrackingSets { get; } = new HashSet<BaseDO>();

		public ISet<int> LibraryIDs { get { return new HashSet<int>(SelectedLibraries.Select(l => l.ID)); } }
		public ISet<int> SetIDs { get { return new HashSet<int>(SelectedSets.Select(s => s.ID)); } }
		public ISet<int> SmartSearchIDs { get { return new HashSet<int>(SelectedSmartSearches.Select(s => s.ID)); } }
		public ISet<string> DocTrackingSetIDs { get { return new HashSet<string>(SelectedDocTrackingSets.Select(d => d.DocTrackingSetID)); } }

	} // end ::class -- LibraryPaneSelectionChangedEventArgs

} // end ::namespace -- Suitcase
