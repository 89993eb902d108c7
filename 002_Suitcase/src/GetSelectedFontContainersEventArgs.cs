using System.Collections.Generic;
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	/// <summary>
	/// Query args: the library pane adds its selected containers.
	/// </summary>
	public class GetSelectedFontContainersEventArgs : DispatcherEventArgs
	{
		public ISet<BaseDO> SelectedLibraries { get; } = new HashSet<BaseDO>();
		public ISet<BaseDO> SelectedSets { get; } = new HashSet<BaseDO>();
		public ISet<BaseDO> SelectedSmartSearches { get; } = new HashSet<BaseDO>();
		public ISet<BaseDO> SelectedDocTrackingSets { get; } = new HashSet<BaseDO>();

	} // end ::class -- GetSelectedFontContainersEventArgs

} // end ::namespace -- Suitcase
