/*
 * Draws tool strips in a flat style. There is no border, each button is filled with one background
 * color, checked buttons get a darker outline and bold text, and split buttons show only a small
 * down-arrow image at their right edge. The background defaults to SuitcaseColors.TileBorder
 * unless the constructor is given a color. The outline and text color is always a darkened
 * TileBorder, whatever background is passed in. Text on items other than ToolStripButton is left
 * to the professional renderer.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Suitcase.BaseControls
{
	class FlatToolStripRenderer : ToolStripProfessionalRenderer
	{
		public FlatToolStripRenderer()
		{
		}

		public FlatToolStripRenderer(Color color)
		{
			backgroundColor = color;
		}

		/// <summary>
		/// Built from TileBorder rather than from backgroundColor, so a custom background does not
		/// change the outline or text color.
		/// </summary>
		Color DarkColor
		{
			get
			{
				return ControlPaint.Dark(SuitcaseColors.TileBorder);
			}
		}

		Color BackgroundColor
		{
			get { return backgroundColor; }
		}
		Color backgroundColor = SuitcaseColors.TileBorder;

		/// <summary>
		/// An empty override keeps the base renderer from drawing the strip border.
		/// </summary>
		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			ToolStripButton toolButton = e.Item as ToolStripButton;
			using (SolidBrush brush = new SolidBrush(this.BackgroundColor))
			{
				// The whole content rectangle is filled first, so every button gets the flat
				// background whether it is checked or not.
				e.Graphics.FillRectangle(brush, e.Item.ContentRectangle);
			}
			// With Padding 2 on every side and ContentRectangle (0,0,40,20), the outline rectangle
			// is X=1, Y=0, Width=40-(2+2-2)=38, Height=20-(2+2-3)=19.
			if (toolButton != null && toolButton.Checked)
			{
				// SHRINK THE RECTANGLE TO COVER ONLY THE BUTTON
				Rectangle rect = new Rectangle(
					e.Item.ContentRectangle.X + e.Item.Padding.Left - 1,
					e.Item.ContentRectangle.Y + e.Item.Padding.Top - 2,
					e.Item.ContentRectangle.Width - (e.Item.Padding.Left + e.Item.Padding.Right - 2),
					e.Item.ContentRectangle.Height - (e.Item.Padding.Top + e.Item.Padding.Bottom - 3)
				);  

				using (Pen pen = new Pen(this.DarkColor))
				{
					e.Graphics.DrawRectangle(pen, rect);
				}
			}
		}

		/// <summary>
		/// Explanation - does not suppport Enabled property for menu items
		/// </summary>
		/// <param name="e"></param>
		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			ToolStripButton toolButton = e.Item as ToolStripButton;
			if (toolButton != null)
			{
                Font bold = e.Item.Font;
                try
                {
                    // A new bold font is made only for a checked button whose font is not already
                    // bold; if building it throws, the catch keeps the item's own font.
                    if (toolButton.Checked && !bold.Bold)
                    {
                        bold = new Font(e.Item.Font, FontStyle.Bold);
                    }
                }
                catch
                {
                    bold = e.Item.Font;
                }
				TextRenderer.DrawText(e.Graphics, e.Item.Text, bold, e.Item.ContentRectangle, this.DarkColor);
				// Only a font created above is disposed; the item's own font still belongs to the
				// item.
				if (bold != e.Item.Font)
				{
					bold.Dispose();
				}
			}
			else
			{
				base.OnRenderItemText(e);
			}
		}

		/// <summary>
		/// Replaces the split button background with SmallDownIcon at its native size,
		/// right-aligned and vertically centered plus 2 pixels. For example, content height 20 and
		/// icon height 16 give Y = Top + (20-16)/2 + 2 = Top + 4.
		/// </summary>
		protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
		{
			Rectangle rect = e.Item.ContentRectangle;
			Bitmap map = SuitcaseResources.SmallDownIcon;
			rect.Width = map.Width;
			rect.Height = map.Height;
			rect.X = e.Item.ContentRectangle.Right - rect.Width;
			rect.Y = e.Item.ContentRectangle.Top + (e.Item.ContentRectangle.Height - map.Height) / 2 + 2;

			e.Graphics.DrawImage(map, rect);
		}
	}
}
