/*
 * Marks the fonts listed under "ids" as favorites or not favorites, according to isFavorite.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class SetFontsFavoriteRequestDO
	{
		[JsonProperty("ids")]
		public List<int> FontIDs { get; set; }

		[JsonProperty("isFavorite")]
		public bool IsFavorite { get; set; }
	}
}
