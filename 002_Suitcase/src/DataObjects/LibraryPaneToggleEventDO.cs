/*
 * Expansion event listing the keys of expanded library pane items, with a timestamp string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class LibraryPaneToggleEventDO
	{
		public LibraryPaneToggleEventDO()
		{
			Expanded = new HashSet<string>();
		}

		/// <summary>
		/// Stores the given set itself, not a copy.
		/// </summary>
		public void SetExpandedItems(ISet<string> keys)
		{
			Expanded = keys;
		}

		[JsonProperty("expandedItems")]
		public ISet<string> Expanded { get; private set; }

		[JsonProperty("expansionUpdated")]
		public string ExpansionTimeStamp { get; set; }
	}
}
