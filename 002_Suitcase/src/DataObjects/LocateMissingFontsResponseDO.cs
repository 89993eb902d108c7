/*
 * Has the same fields as the request, plus an error code read from "error".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class LocateMissingFontsResponseDO : LocateMissingFontsRequestDO
	{
		public LocateMissingFontsResponseDO() { }

		[JsonProperty("error")]
		public int ErrorCode { get;set;}
	}
}
