/*
 * Startup-complete signal carrying the UI language code, the English EULA file path and a database
 * upgrade flag, whose JSON key "UpgradeDatabase" starts with a capital U.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class SignalUIStartupCompleteDO
	{
		public SignalUIStartupCompleteDO() { }

		[JsonProperty("languageCode")]
		public string LanguageCode { get; set; }

		[JsonProperty("englishEULAPath")]
		public string EnglishEULAFilePath { get; set; }

		[JsonProperty("UpgradeDatabase")]
		public bool UpgradeDatabase { get; set; }
	}
}
