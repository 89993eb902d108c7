/*
 * Request that moves dropped fonts into a target library and set, or copies them when Copy is
 * true.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class DragDropFontsRequestDO
	{
		/// <summary>
		/// Keeps the caller's list itself rather than a copy, so later changes to that list show up
		/// in the request.
		/// </summary>
		public DragDropFontsRequestDO(IList<int> fontIDs, int targetLibraryID, int targetSetID, bool copy)
		{
			FontIDs = fontIDs;
			LibraryID = targetLibraryID;
			SetID = targetSetID;
			Copy = copy;
		}

		[JsonProperty("ids")]
		public IList<int> FontIDs { get; set; }

		[JsonProperty("libraryID")]
		public int LibraryID { get; set; }

		[JsonProperty("setID")]
		public int SetID { get; set; }

		[JsonProperty("copy")]
		public bool Copy { get; set; }
	}
}
