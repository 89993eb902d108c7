/*
 * Draws a category header row with a window-colored background and a bold label. While the mouse
 * hovers, it also draws a right-aligned show or hide label, chosen from the expanded state, and
 * the hover border. In that case the label rectangle is narrowed so the bold text stops before the
 * toggle label. In both cases the label is then shifted right by the padding.
 */
using System.Windows.Forms;
using System.Drawing;
using Suitcase.Properties;
using Suitcase.Dialogs;

namespace Suitcase.LibraryPane.TreeView
{
	class GroupHeaderRenderer : NodeRenderer
	{
		public GroupHeaderRenderer(Node node) : base (node)
		{
		}
		public override void Draw(DrawTreeNodeEventArgs e)
		{
			Rectangle textBounds = e.Bounds;
			Rectangle backgroundBounds = e.Bounds;
			
			e.Graphics.FillRectangle(SystemBrushes.Window, backgroundBounds);

			if (NodeRenderer.IsMouseHovered(e.Node))
			{
				string toggleLabelText = e.Node.IsExpanded ? SuitcaseResources.Hide : SuitcaseResources.Show;
				Size textSize = TextRenderer.MeasureText(toggleLabelText, e.Node.TreeView.Font);

				// Right-aligns the toggle label 2 pixels in from the row's right edge; for
				// example, a row from X 0 to 200 with 40-pixel-wide text puts the label at X 158.
				textBounds.X = e.Bounds.Right - textSize.Width - 2;
				textBounds.Width = textSize.Width;

				TextRenderer.DrawText(
					e.Graphics, 
					toggleLabelText,
					e.Node.TreeView.Font,
					textBounds,
					Color.FromArgb(0x22, 0x22, 0x22),
					TextFormatFlags.Right |
					TextFormatFlags.SingleLine |
					TextFormatFlags.VerticalCenter);

				this.DrawHover(e.Graphics);

				// Adjust drawing rectangle to account for activation button
				textBounds.Width = e.Bounds.Width - textSize.Width;
				textBounds.X = e.Bounds.X;
			}
			else
			{
				textBounds.X = e.Bounds.X;
			}

			textBounds.X += this.TextPaddingX;
			textBounds.Width -= this.TextPaddingX;

			TextRenderer.DrawText(
				e.Graphics, 
				e.Node.Text,
				this.TextLabelFont,
				textBounds,
				Color.FromArgb(0x55, 0x55, 0x55),
				TextFormatFlags.EndEllipsis |
				TextFormatFlags.SingleLine |
				TextFormatFlags.VerticalCenter);

            if ((e.State & TreeNodeStates.Focused) != 0)
            {
                DrawFocusRect(textBounds, e.Graphics);
            }
        }
		public override Cursor HoverCursor
		{
			get
			{
				return Cursors.Hand;
			}
		}
		public override int TextPaddingX
		{
			get
			{
				return 5;
			}
		}
		public override Font TextLabelFont
		{
			get
			{
				// Created on first use and then shared by every header renderer through the static
				// field.
				if (GroupHeaderRenderer.font == null)
				{
					GroupHeaderRenderer.font = new Font(SystemFonts.DialogFont, FontStyle.Bold);
				}
				return GroupHeaderRenderer.font;
			}
		}

		private static Font font;
	}
}
