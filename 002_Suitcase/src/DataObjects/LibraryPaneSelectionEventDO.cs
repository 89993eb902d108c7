/*
 * Library pane selection event: sets of selected library, set, smart search and doc tracking set
 * IDs, with a selection timestamp string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class LibraryPaneSelectionEventDO
	{
		/// <summary>
		/// Only LibraryIDs is created here; the other sets stay null unless they are assigned or
		/// read from JSON.
		/// </summary>
		public LibraryPaneSelectionEventDO()
		{
			LibraryIDs = new HashSet<int>();
		}

		[JsonProperty("selectedLibraries")]
		public ISet<int> LibraryIDs { get; set; }

		[JsonProperty("selectedSets")]
		public ISet<int> SetIDs { get; set; }

		[JsonProperty("selectedSmartSearches")]
		public ISet<int> SmartSearchIDs { get; set; }

		[JsonProperty("selectedDocTrackingSets")]
		public ISet<string> DocTrackingSetIDs { get; set; }

		[JsonProperty("selectionUpdated")]
		public string SelectionTimeStamp { get; set; }
	}
}
