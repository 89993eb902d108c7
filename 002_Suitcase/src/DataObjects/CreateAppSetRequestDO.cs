/*
 * Extends the set creation request with an application identifier and a set name, serialized under
 * "appIdentifier" and "name".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class CreateAppSetRequestDO : CreateSetRequestDO
	{
		[JsonProperty("appIdentifier")]
		public string appIdentifier
		{
			get;

			set;
		}

		[JsonProperty("name")]
		public string name
		{
			get;

			set;
		}
	}
}
