/*
 * Request that moves or copies sets onto a target container, with the sets under "ids" and the
 * target under "id".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class DragDropSetsRequestDO
	{
		/// <summary>
		/// Stores the given list by reference, not as a copy.
		/// </summary>
		public DragDropSetsRequestDO(int targetContainerID, IList<int> sourceSetIDs, bool copy)
		{
			SourceSetIDs = sourceSetIDs;
			TargetFontContainerID = targetContainerID;
			Copy = copy;
		}

		[JsonProperty("ids")]
		public IList<int> SourceSetIDs { get; set; }

		[JsonProperty("id")]
		public int TargetFontContainerID { get; set; }

		[JsonProperty("copy")]
		public bool Copy { get; set; }
	}
}
