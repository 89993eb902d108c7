/*
 * Font details read from JSON: names, type, styles, foundry, family, version, path, libraries,
 * comment, classification and tags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
	public class FontInfoDO
	{
		[JsonProperty("id")]
		public int ID { get; set; }

		[JsonProperty("displayName")]
		public string DisplayName { get; set; }

		[JsonProperty("postScriptName")]
		public string PostscriptName { get; set; }

		[JsonProperty("type")]
		public string FontType { get; set; }

		[JsonProperty("styles")]
		public List<string> Styles { get; set; }

		[JsonProperty("foundry")]
		public string Foundry { get; set; }

		[JsonProperty("family")]
		public string Family { get; set; }

		[JsonProperty("version")]
		public string Version { get; set; }

		[JsonProperty("fontSense")]
		public uint FontSense { get; set; }

		[JsonProperty("libraries")]
		public List<string> Libraries { get; set; }

		[JsonProperty("path")]
		public string Path { get; set; }

		[JsonProperty("comment")]
		public string Comment { get; set; }

		[JsonProperty("classification")]
		public string Classification { get; set; }

		[JsonProperty("tags")]
		public List<string> Tags { get; set; }

		/// <summary>
		/// Runs after Newtonsoft.Json fills the object and turns each \n in Comment into \r\n, so
		/// "a\nb" becomes "a\r\nb"; a null comment stays null, and an existing \r\n becomes \r\r\n.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			Comment = Comment?.Replace("\n", "\r\n");
		}
	}
}
