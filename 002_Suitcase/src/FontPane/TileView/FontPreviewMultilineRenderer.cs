using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
	internal abstract class FontPreviewMultilineRenderer : FontFullRowPreviewRenderer
	{
		// Inflate preview box vertically.
		protected const int kHeightPadding = 5;

		// Offset from preview text to left side of box
		protected const int kLeftPadding = 5;

		public FontPreviewMultilineRenderer(
			TileViewItem item,
			TileViewBase view,
			string previewText,
			int previewFontSize )
			: base(
				item,
				view,
				previewText,
				previewFontSize )
		{
		}

		//
		// FontFullRowPreviewRenderer
		//

		protected override void DrawPreviewText( Graphics gdc, out bool substitutedPreview )
		{
			FontTileViewItem fontItem = item as FontTileViewItem;
			substitutedPreview = false;

			if ( fontPreview == null )
			{
				fontPreview = new FontPreview( fontItem.Font, PreviewFontSize );
			}

			for ( int row = 0; row < GetNumRows(); ++row )
			{
				bool substitutedRowPreview = false;
				DrawPreviewLine( row, gdc, out substitutedRowPreview );
				if( substitutedRowPreview )
				{
					substitutedPreview = true;
				}
			}
		}

		public override int ItemHeight
		{
			get
			{
				// Height scales with the row count, for example three rows at 3 × the base height.
				return base.ItemHeight * GetNumRows();
			}
		}

		//
		// Protected Methods
		//

		protected abstract int GetNumRows();
		protected abstract int GetPreviewLineTextSize( int row );
		protected abstract string GetPreviewLineTextString( int row );

		/// <summary>
		/// Draws the preview text for the given row.
		/// </summary>
		/// <param name="row">Which row to draw</param>
		/// <param name="gdc">graphics object to draw to</param>
		/// <param name="substitutedPreview">Set to true if the default preview was substituted</param>
		/// <returns>true if preview line was drawn</returns>
		protected virtual bool DrawPreviewLine( int row, Graphics gdc, out bool substitutedPreview )
		{
			bool drew = false;
			FontTileViewItem fontItem = item as FontTileViewItem;

			int previewFontSize = GetPreviewLineTextSize( row );
			Rectangle previewLineTextRect = GetPreviewLineTextRect( row );
			string previewText = GetPreviewLineTextString( row );

			substitutedPreview = false;

			if ( !fontItem.Font.CanPreview )
			{
				drew = true;
				using( Font font = GetDetailsTextFont( previewFontSize ) )
				{
					Color drawColor = item.IsSelected ? SuitcaseColors.DarkGrayText : SuitcaseColors.DisabledPreviewText;
					TextRenderer.DrawText(
						gdc,
						previewText,
						font,
						previewLineTextRect,
						drawColor,
						TextFormatFlags.EndEllipsis |
						TextFormatFlags.NoClipping |
						TextFormatFlags.NoPrefix |
						TextFormatFlags.SingleLine |
						TextFormatFlags.VerticalCenter |
						TextFormatFlags.NoPadding );
				}
			}
			else if ( PreviewActivationManager.Instance.IsPreviewActivated( fontItem.Font.ID ) )
			{
				Rectangle previewBox = GetPreviewTextRect();
				// May replace characters the font cannot draw and reports this through
				// substitutedPreview.
				string fixedText = fontPreview.GetPreviewRenderableString( gdc, previewText, out substitutedPreview );

				// Center the preview font size in this box
				const Win32.DrawTextFlags drawFlags =
					Win32.DrawTextFlags.DT_LEFT |
					Win32.DrawTextFlags.DT_END_ELLIPSIS |
					Win32.DrawTextFlags.DT_SINGLELINE |
					Win32.DrawTextFlags.DT_VCENTER |
					Win32.DrawTextFlags.DT_NOPREFIX;

				// Stretches the line rectangle evenly up and down, making its bottom meet the
				// preview box bottom, while DT_VCENTER keeps the text centred.
				previewLineTextRect.Inflate( 0, ( previewBox.Bottom - previewLineTextRect.Bottom ) );
				
				drew = true;
				fontPreview.DrawText(
					gdc,
					fixedText,
					previewLineTextRect,
					drawFlags,
					Color.Black,
					Color.Transparent,
					FontPreview.AutoSizeText.None,
					previewFontSize );
			}
			// Returns false when the font can be previewed but its preview is not activated;
			// nothing is drawn then.
			return drew;
		}

		/// <summary>
		///  Get the rectangle that holds the preview text, accounting for prefixed lines. This currently hard-assumes
		///  equal distribution of height for each line (i.e. each line is the same height).
		/// </summary>
		protected virtual Rectangle GetPreviewLineTextRect( int row )
		{
			Rectangle previewTextRect = GetPreviewTextRect();
			Rectangle resultRect = Rectangle.Empty;

			previewTextRect.Width -= kLeftPadding;
			previewTextRect.Height -= kHeightPadding;
			previewTextRect.Offset( kLeftPadding, -kHeightPadding );

			int lineSizes = GetPreviewLineSizesSum();
			// Each line's height share is its text size over the sum of all sizes; with three
			// equal sizes each line gets a third.
			float rowRatio = ( float )GetPreviewLineTextSize( row ) / ( float )lineSizes;
			if ( row == 0 )
			{
				resultRect = previewTextRect;
			}
			else
			{
				// Get the row above but just set Y value so this row starts after the last row.
				resultRect = GetPreviewLineTextRect( row - 1 );
				resultRect.Y = resultRect.Bottom;
			}


			// The int cast drops fractions, so the lines may total a few pixels less than the box.
			resultRect.Height = ( int )( previewTextRect.Height * rowRatio );
			return resultRect;
		}

		private int GetPreviewLineSizesSum()
		{
			int result = 0;
			for ( int i = 0; i < GetNumRows(); ++i )
			{
				result += GetPreviewLineTextSize( i );
			}
			return result;
		}
	}
}
