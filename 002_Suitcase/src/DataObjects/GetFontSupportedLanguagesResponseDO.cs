/*
 * Response listing the languages a font supports, each a name with variant strings, for the font
 * given under "id".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class GetFontSupportedLanguagesResponseDO
	{
		public GetFontSupportedLanguagesResponseDO() { }

		[JsonProperty("languages")]
		public IList<Language> Languages { get; set; }

		[JsonProperty("id")]
		public int FontID { get; set; }
	}

	public class Language
	{
		/// <summary>
		/// Defaults to an empty name and an empty variant list, so neither is null when the JSON
		/// omits them.
		/// </summary>
		public Language()
		{
			Name = string.Empty;
			Variants = new List<string>();
		}

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("variants")]
		public IList<string> Variants { get; set; }
	}
}
