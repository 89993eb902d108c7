/*
 * Rename request giving a container's ID and new name, with the container kind fixed when the
 * object is built.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class RenameLibraryPaneContainerDO
	{
		public enum ContainerType
		{
			Unknown = 0,
			Library,
			Set,
			SmartSearch
		}

		/// <summary>
		/// Without a kind, Type stays Unknown (0).
		/// </summary>
		public RenameLibraryPaneContainerDO()
		{
			Type = ContainerType.Unknown;
		}

		public RenameLibraryPaneContainerDO(ContainerType type)
		{
			Type = type;
		}

		[JsonProperty("id")]
		public int ID { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		public ContainerType Type { get; private set; }
	}
}
