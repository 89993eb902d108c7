/*
 * Draws a three-row font sample, capitals, then lowercase, then digits and symbols, all at the
 * same preview size, through the multiline base renderer.
 */
namespace Suitcase.FontPane.TileView
{
	internal class FontPreviewABC123Renderer : FontPreviewMultilineRenderer
	{
		private const string kPreviewTextLine1 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		private const string kPreviewTextLine2 = "abcdefghijklmnopqrstuvwxyz";
		private const string kPreviewTextLine3 = "0123456789 !@#$%^&*()=?";

		private const string kABC123PreviewText = kPreviewTextLine1 + kPreviewTextLine2 + kPreviewTextLine3;

		public FontPreviewABC123Renderer(
			TileViewItem item,
			TileViewBase view,
			string previewText,
			int previewFontSize )
			: base(
				item,
				view,
				kABC123PreviewText,
				previewFontSize )
		{
		}

		/// <summary>
		/// The base multiplies the single-row item height by this, so the tile is three times as
		/// tall.
		/// </summary>
		protected override int GetNumRows()
		{
			return 3;
		}

		/// <summary>
		/// Equal sizes make the base split the preview box evenly, so a 90 px box becomes three 30
		/// px rows.
		/// </summary>
		protected override int GetPreviewLineTextSize( int row )
		{
			return PreviewFontSize;
		}

		protected override string GetPreviewLineTextString( int row )
		{
			string result = string.Empty;
			switch( row )
			{
				case 0:
				{
					result = kPreviewTextLine1;
					break;
				}
				case 1:
				{
					result = kPreviewTextLine2;
					break;
				}
				case 2:
				{
					result = kPreviewTextLine3;
					break;
				}
			}
			return result;
		}
	}
}
