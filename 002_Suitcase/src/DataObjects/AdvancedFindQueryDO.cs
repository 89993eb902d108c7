/*
 * Advanced find query sent as JSON: a library scope, a criteria string and a list of
 * target/operator/value terms, plus the smart search ID under "id".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class AdvancedFindQueryDO
	{
		/// <summary>
		/// The defaults give an empty scope, empty criteria and no terms, so none of them
		/// serializes as null; SmartSearchID stays 0.
		/// </summary>
		public AdvancedFindQueryDO()
		{
			LibraryIDs = new List<int>();
			Criteria = string.Empty;
			QueryTerms = new List<QueryTerm>();
		}

		[JsonProperty("libraryIDs")]
		public IList<int> LibraryIDs { get; set; }

		[JsonProperty("criteria")]
		public string Criteria { get; set; }

		[JsonProperty("restrictToSelection")]
		public bool RestrictToSelection { get; set; }

		[JsonProperty("queryTerms")]
		public IList<QueryTerm> QueryTerms { get; set; }

		[JsonProperty("id")]
		public int SmartSearchID { get; set; }

		public class QueryTerm
		{
			[JsonProperty("target")]
			public string Target { get; set; }

			[JsonProperty("operator")]
			public string Operator { get; set; }

			[JsonProperty("value")]
			public string Value { get; set; }
		}
	}
}
