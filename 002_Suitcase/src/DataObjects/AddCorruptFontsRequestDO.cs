/*
 * Request body naming corrupt font file paths to add, with the target set and library IDs,
 * serialized through Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Suitcase.DataObjects
{
	public class AddCorruptFontsRequestDO
	{
		/// <summary>
		/// Every collection starts empty, so unused ones serialize as [] rather than null.
		/// </summary>
		public AddCorruptFontsRequestDO()
		{
			this.PathsToAdd = new List<string>();
			this.SetIDs = new List<int>();
			this.LibraryIDs = new List<int>();
		}

		[JsonProperty("CorruptPaths")]
		public ICollection<string> PathsToAdd { get; set; }

		[JsonProperty("setIDs")]
		public ICollection<int> SetIDs { get; set; }

		[JsonProperty("libraryIDs")]
		public ICollection<int> LibraryIDs { get; set; }
	}
}
