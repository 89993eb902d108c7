/*
 * Quick find request made of search text and a filter name.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class QuickFindRequestDO
	{
		/// <summary>
		/// Defaults to an empty search and the "All" filter.
		/// </summary>
		public QuickFindRequestDO()
		{
			this.SearchString = "";
			this.Filter = "All";
		}

		[JsonProperty("searchString")]
		public string SearchString { get; set; }

		[JsonProperty("filter")]
		public string Filter { get; set; }
	}
}
