/*
 * Request payload for sharing a library, serialized to JSON with the keys "id" and
 * "moveInPlaceFonts".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class ShareLibraryRequestDO
	{
		public ShareLibraryRequestDO() { }

		[JsonProperty("id")]
		public int LibraryID { get; set; }

		[JsonProperty("moveInPlaceFonts")]
		public bool MoveInPlaceFonts { get; set; }
	}
}
