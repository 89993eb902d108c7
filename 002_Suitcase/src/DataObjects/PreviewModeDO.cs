/*
 * Converts PreviewMode values to and from the strings sent as "previewMode", and wraps a preview
 * size sent as "previewSize". The string match is case sensitive, so "Tile" matches nothing.
 */
using Newtonsoft.Json;
using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
	public class PreviewModeDO
	{
		/// <summary>
		/// A mode with no case here leaves previewMode null.
		/// </summary>
		public PreviewModeDO(PreviewMode mode)
		{
			switch (mode)
			{
				case PreviewMode.ABC123:
					previewMode = "abc123";
					break;
				case PreviewMode.QuickType:
					previewMode = "quicktype";
					break;
				case PreviewMode.TileView:
					previewMode = "tile";
					break;
				case PreviewMode.Waterfall:
					previewMode = "waterfall";
					break;
                case PreviewMode.DocumentTile:
                    previewMode = "documentTile";
                    break;
                case PreviewMode.DocumentList:
                    previewMode = "documentList";
                    break;
                default:
					break;
			}
		}
		[JsonProperty("previewMode")]
		public string previewMode { get; set; }
        /// <summary>
        /// Reverses the constructor's mapping: "waterfall" gives Waterfall, while a null or unknown
        /// string such as "list" gives TileView.
        /// </summary>
        public PreviewMode GetPreviewMode()
        {
			PreviewMode mode = PreviewMode.TileView;
            switch (this.previewMode)
            {
				case "tile":
					mode = PreviewMode.TileView;
					break;
				case "abc123":
					mode = PreviewMode.ABC123;
					break;
				case "waterfall":
					mode = PreviewMode.Waterfall;
					break;
				case "quicktype":
					mode = PreviewMode.QuickType;
					break;
				case "documentTile":
					mode = PreviewMode.DocumentTile;
					break;
				case "documentList":
					mode = PreviewMode.DocumentList;
					break;
            }
			return mode;
        }
	}
	/// <summary>
	/// Holds the preview size as a plain int, with no range check.
	/// </summary>
	public class PreviewSizeDO
	{
		public PreviewSizeDO(int size)
		{
            this.previewSize = size;
		}
		[JsonProperty("previewSize")]
		public int previewSize { get; set; }
	}
}
