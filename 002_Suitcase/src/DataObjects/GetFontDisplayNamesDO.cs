/*
 * Pairs font file paths with display names, under "paths" and "displayNames".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class GetFontDisplayNamesDO
	{
		public GetFontDisplayNamesDO() { }

		[JsonProperty("paths")]
		public IList<string> FilePaths { get; set; }

		[JsonProperty("displayNames")]
		public IList<string> DisplayNames { get; set; }
	}
}
