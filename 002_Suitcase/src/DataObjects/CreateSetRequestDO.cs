/*
 * Request to create a set in a library, with the library under "id" and the font IDs under "ids".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class CreateSetRequestDO
	{
		public CreateSetRequestDO()
		{
			FontIDs = new List<int>();
		}

		[JsonProperty("id")]
		public int LibraryID { get; set; }

		[JsonProperty("ids")]
		public IList<int> FontIDs { get; set; }
	}
}
