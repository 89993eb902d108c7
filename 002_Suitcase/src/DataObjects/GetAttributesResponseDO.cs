/*
 * Attribute lists returned for a font selection: classifications, foundries, styles and tags, each
 * entry with an ID, lock flag, name and state, plus the font count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class GetAttributesResponseDO
	{
		/// <summary>
		/// These public fields have no JsonProperty, so they match JSON keys by their own names.
		/// </summary>
		public class Attribute
		{
			public int id;
			public bool isLocked;
			public string name;
			public string state;
		}

		[JsonProperty("classifications")]
		public IList<Attribute> Classifications { get; set; }

		[JsonProperty("foundries")]
		public IList<Attribute> Foundries { get; set; }

		[JsonProperty("styles")]
		public IList<Attribute> Styles { get; set; }

		[JsonProperty("tags")]
		public IList<Attribute> Tags { get; set; }

		[JsonProperty("numFonts")]
		public int NumFontIDs { get; set; }
	}
}
