/*
 * Parses a JSON "entry" string such as "l7", "s3" or "sm12" into a container kind and a numeric
 * ID.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class SingleEntryValueDO
	{
		public enum ContainerType
		{
			Unknown = 0,
			Library,
			Set,
			SmartSearch
		}

		public SingleEntryValueDO()
		{
			Type = ContainerType.Unknown;
		}

		[JsonProperty("entry")]
		public string EntryID
		{
			// "sm" is tested before "s" because "sm12" also starts with "s"; an unknown prefix
			// leaves Unknown and 0, and a non-numeric remainder makes int.Parse throw.
			set
			{
				if (value.StartsWith("l")) {
					Type = ContainerType.Library;
					ID = int.Parse(value.Replace("l", ""));
				} else if (value.StartsWith("sm")) {
					Type = ContainerType.SmartSearch;
					ID = int.Parse(value.Replace("sm", ""));
				} else if (value.StartsWith("s")) {
					Type = ContainerType.Set;
					ID = int.Parse(value.Replace("s", ""));
				}
			}
		}

		public ContainerType Type { get; private set; }

		public int ID { get; private set; }
	}
}
