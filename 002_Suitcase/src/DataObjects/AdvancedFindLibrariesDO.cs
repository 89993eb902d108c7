/*
 * Menu of libraries for advanced find, read from a "menuItems" JSON array in which each item has a
 * title, library IDs and two flags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class AdvancedFindLibrariesDO
	{
		/// <summary>
		/// Libraries stays null until it is assigned or filled from JSON.
		/// </summary>
		public AdvancedFindLibrariesDO() { }
		[JsonProperty("menuItems")]
		public IList<Library> Libraries { get; set; }
		public class Library
		{
			public Library() { }
			[JsonProperty("title")]
			public string Name { get; set; }
			[JsonProperty("libraryIDs")]
			public IList<int> LibraryIDs { get; set; }
			[JsonProperty("isSeparator")]
			public bool IsSeparator { get; set; }
			[JsonProperty("restrictToSelection")]
			public bool RestrictToSelection { get; set; }
		}
	}
}
