/*
 * Request to look for missing fonts, given by ID, under a given path.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class LocateMissingFontsRequestDO
	{
		public LocateMissingFontsRequestDO() { }
		[JsonProperty("ids")]
		public IList<int> MissingFontIDs { get; set; }

		[JsonProperty("path")]
		public string Path { get; set; }
	}
}
