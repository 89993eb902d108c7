/*
 * Request for the attributes of fonts given by ID or by library, set and smart search.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class GetAttributesRequestDO
	{
		/// <summary>
		/// A null FontIDs is left out of the JSON, while the other lists write null as null.
		/// </summary>
		[JsonProperty("ids", NullValueHandling = NullValueHandling.Ignore)]
		public IList<int> FontIDs { get; set; }

		[JsonProperty("libraryIDs")]
		public IList<int> LibraryIDs { get; set; }

		[JsonProperty("setIDs")]
		public IList<int> SetIDs { get; set; }

		[JsonProperty("smartSearchIDs")]
		public IList<int> SmartSearchIDs { get; set; }
	}
}
