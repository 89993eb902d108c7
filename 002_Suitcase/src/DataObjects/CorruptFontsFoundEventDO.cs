/*
 * Event payload reporting corrupt fonts, with error codes, PostScript names and file paths, plus
 * the library and set IDs involved.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class CorruptFontsFoundEventDO
	{
		/// <summary>
		/// Sets nothing, so any list missing from the JSON stays null.
		/// </summary>
		public CorruptFontsFoundEventDO() { }

		[JsonProperty("libraryIDs")]
		public List<int> LibraryIDs { get; set; }

		[JsonProperty("setIDs")]
		public List<int> SetIDs { get; set; }

		[JsonProperty("CorruptErrors")]
		public List<int> Errors { get; set; }

		[JsonProperty("CorruptPostScriptNames")]
		public List<string> PostcriptNames { get; set; }

		[JsonProperty("CorruptPaths")]
		public List<string> Paths { get; set; }
	}
}
