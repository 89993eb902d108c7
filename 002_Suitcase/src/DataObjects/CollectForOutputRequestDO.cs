/*
 * Request to collect fonts for output to a path, naming the fonts by ID and by the sets, libraries
 * and smart searches that hold them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Suitcase.DataObjects
{
	public class CollectForOutputRequestDO
	{
		/// <summary>
		/// Starts with an empty path and empty ID lists, so every field serializes as a value
		/// rather than null.
		/// </summary>
		public CollectForOutputRequestDO()
		{
			this.Path = string.Empty;
			this.FontIDs = new List<int>();
			this.SetIDs = new List<int>();
			this.LibraryIDs = new List<int>();
			this.SmartSearchIDs = new List<int>();
		}

		[JsonProperty("path")]
		public string Path { get; set; }

		[JsonProperty("setIDs")]
		public ICollection<int> SetIDs { get; set; }

		[JsonProperty("ids")]
		public ICollection<int> FontIDs { get; set; }

		[JsonProperty("libraryIDs")]
		public ICollection<int> LibraryIDs { get; set; }

		[JsonProperty("smartSearchIDs")]
		public ICollection<int> SmartSearchIDs { get; set; }
	}
}
