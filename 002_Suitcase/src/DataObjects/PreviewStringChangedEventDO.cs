/*
 * Event that passes new preview text, unchanged, under "previewString".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class PreviewStringChangedEventDO
	{
		public PreviewStringChangedEventDO(string previewString)
		{
			PreviewString = previewString;
		}

		[JsonProperty("previewString")]
		public string PreviewString { get; set; }
	}
}
