/*
 * Draws a node row and computes the rectangles that both drawing and Node's hit tests use. The
 * rectangles chain from left to right: the disclosure arrow is indented by one arrow width per
 * level, the activation icon follows it, the library icon follows that, and the text runs up to
 * the item-count column at the right edge. Draw paints the background first. Unless the label is
 * being edited, it then paints the hover border, the arrow and the text. Finally it paints the
 * icon, the activation icon and the count.
 */
namespace Suitcase.LibraryPane.TreeView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Quavavan.CoreServices;

    using Suitcase.Properties;
    using Suitcase.DataObjects;

    public class NodeRenderer
    {
        #region Constructors

        public NodeRenderer(Node node)
		{
			this.node = node;
		}

		#endregion

		#region Overridables
		/// <summary>
		/// Looked up by the data object's icon name; it is null when there is no data object, and
		/// then no icon is drawn.
		/// </summary>
		protected virtual Image Icon
		{
			get
			{
				Image icon = null;
				BaseDO dataObject = node.DataObject;
				if (dataObject != null)
				{
					icon = IconUtils.GetLibraryIcon(dataObject.IconName);
				}
				return icon;
			}
		}
		#endregion
		#region Rectangles
		public static Rectangle GetDisclosureIconRect(TreeNode node)
		{
			// X is 6 plus one arrow width per level, so with a 12-pixel arrow the arrow of a level
			// 2 node starts at 30; the rectangle takes the full row height.
			int height = node.Bounds.Height;
			return new Rectangle(
				kLeftPadding + NodeRenderer.DownArrowIcon.Width * node.Level,
				node.Bounds.Y,
				NodeRenderer.DownArrowIcon.Width,
				height);
		}
		public static Rectangle GetActivationModeRect(TreeNode node)
		{
			Rectangle expandRect = GetDisclosureIconRect(node);
			// Centers the activation icon in the row and then lifts it 2 pixels; for example, a
			// 20-pixel row and a 12-pixel icon give (20-12)/2-2 = 2.
			int verticalPadding = (node.Bounds.Height - NodeRenderer.ActivationMode_Perm.Height)/2 - kActivationIconYPadding ;
			return new Rectangle(
				NodeRenderer.kLeftPadding + expandRect.Right,
				node.Bounds.Y + verticalPadding,
				ActivationMode_Perm.Width,
				ActivationMode_Perm.Height);
		}
		public static Rectangle GetIconRect(TreeNode node)
		{
			Rectangle activationRect = GetActivationModeRect(node);
			// Starts 4 + 6 pixels after the activation icon and uses the width of the default
			// library icon, whatever icon is actually drawn.
			return new Rectangle(
				4 + NodeRenderer.kLeftPadding + activationRect.Right,
				node.Bounds.Y,
				NodeRenderer.LibraryIcon.Width,
				node.Bounds.Height);
		}
		public static Rectangle GetTextRect(TreeNode node)
		{
			Rectangle iconRect = GetIconRect(node);
			Size countRect = GetFontCountSize(node);
			// The width is the client width less the icon's right edge and the count column width;
			// that width is measured even for rows whose count is not drawn.
			return new Rectangle(
				 kLeftPadding + iconRect.Right,
				 node.Bounds.Y,
				 node.TreeView.ClientRectangle.Width - iconRect.Right - countRect.Width,
				 node.Bounds.Height);
		}
		public static Rectangle GetMeasuredLabelTextRect(TreeNode node)
		{
			// get the area where the node's text is drawn
			Rectangle textRect = GetTextRect(node);
			Rectangle measuredTextRect = Rectangle.Empty;
			// The width is the measured label width, not the space available, so rename hit tests
			// cover only the text itself; the result is empty when there is no tree or handle.
			if (node != null && node.TreeView != null && node.TreeView.Handle != System.IntPtr.Zero)
			{
				// measure how many pixels the text is
				using (Graphics g = Graphics.FromHwnd(node.TreeView.Handle))
				{
					Size displayStringSize = Utilities.MeasureDisplayString(g, node.Text, node.TreeView.Font);
					// create a rectangle with the same x,y of the original rectangle, but with the size of the measured area of the text.
					measuredTextRect = new Rectangle(textRect.X, textRect.Y, displayStringSize.Width, textRect.Height);
				}
			}
			return measuredTextRect;
		}
		public static bool IsLabelClipped(TreeNode node)
		{
			Rectangle measuredTextRect = GetMeasuredLabelTextRect(node);
			Rectangle textRect = GetTextRect(node);
			
			return measuredTextRect.Width > textRect.Width;
		}

		public static Size GetFontCountSize(TreeNode treeNode)
		{
			Node node = treeNode as Node;
			Size countStringSize = TextRenderer.MeasureText(node.DataObject.ItemCount.ToString(), node.TreeView.Font);
			// Adds 12 pixels of margin to the measured count; for example, a 20-pixel-wide "125"
			// reserves 32 pixels.
			countStringSize.Width += 12;
			return countStringSize;
		}

		public static Rectangle GetFontCountRectangle(TreeNode treeNode)
		{
			Node node = treeNode as Node;
			Size countStringSize = GetFontCountSize(treeNode);
			Rectangle bounds = new Rectangle(
				node.TreeView.ClientRectangle.Right - (countStringSize.Width),
				node.Bounds.Y,
				countStringSize.Width,
				node.Bounds.Height);

			return bounds;
		}

		#endregion

		#region Mouse Events
		public static bool IsMouseHovered(TreeNode node)
		{
			Point mousePoint = node.TreeView.PointToClient(Cursor.Position);
			TreeViewHitTestInfo hitInfo = node.TreeView.HitTest(mousePoint);
			// True only when the point under the current cursor position hits this very node.
			return hitInfo != null && hitInfo.Node == node;
		}
		#endregion

		#region Drawing Methods
		public virtual void Draw(DrawTreeNodeEventArgs e)
		{
			Node node = e.Node as Node;
			LibraryTreeView libraryTreeView = e.Node.TreeView as LibraryTreeView;

			// Get the properties needed to draw
			Image icon = this.Icon;
			Rectangle textBounds = GetTextRect(e.Node);
			

			// Draw all components except for the editable text label, if we're editing.
			// We'll draw the background in any case

			// Backgrounds
			DrawBackground(e.Graphics, e.Bounds);

			// While the edit box is active for this node, only the background and the icons are
			// drawn, so the label does not show through beneath the edit box.
			if (!this.node.IsEditing || !libraryTreeView.IsEditControlActive)
			{
				// Draw MouseOver Backgrounds
				if (IsMouseHovered(node))
				{
					DrawHover(e.Graphics);
				}
				DrawDisclosureIcon(e.Graphics);
				TextRenderer.DrawText(
					e.Graphics,
					e.Node.Text,
					e.Node.TreeView.Font,
					textBounds,
					SuitcaseColors.BlackText,
					TextFormatFlags.EndEllipsis |
					TextFormatFlags.SingleLine |
					TextFormatFlags.VerticalCenter);
			}
			
			// Foreground - Icons
			if (icon != null)
			{
				Rectangle myIconRect = GetIconRect(node);
				int imageHeight = icon.Height;

				// Icons taller than the row are shrunk to the row height, capped at 16; for
				// example, a 24-pixel icon in a 20-pixel row is drawn 16 by 16. Smaller icons keep
				// their height and are drawn square.
				if (imageHeight > myIconRect.Height)
				{
					imageHeight = Math.Min(myIconRect.Height, 16);
				}

				myIconRect.Y += ((myIconRect.Height - imageHeight) / 2) - NodeRenderer.kActivationIconYPadding;
				myIconRect.Height = imageHeight;
				myIconRect.Width  = imageHeight; //square

				e.Graphics.DrawImage(icon, myIconRect);
			}

			DrawActivationIcon(e.Graphics);
			DrawFontCount(e.Graphics);
            
        }
		public void DrawHover(Graphics graphics)
		{
			// Skipped for selected rows, which already have a selection border, except while
			// something is dragged over them.
			if (!node.IsSelected || node.IsDragOver)
			{
				Color color = node.TreeView.Focused ?
								SuitcaseColors.ListItemSelectedBorder :
								SuitcaseColors.ListItemSelectedBorderNotFocused;

				var drawRect = new Rectangle(0, node.Bounds.Y, node.TreeView.ClientRectangle.Width, node.Bounds.Height);
				drawRect.Offset(0, -1);
				drawRect.Inflate(-2, -2);
				using (Pen pen = new Pen(color))
				{
					graphics.DrawRectangle(pen, drawRect);
				}
			}
		}
        public void DrawFocusRect(Rectangle rect, Graphics graphics)
        {
            using (Pen pen = new Pen(SuitcaseColors.ListItemKeyboardFocusRect))
            {
                // Draws a dashed box limited to the label's width measured in the renderer's label
                // font, trimmed 5 pixels at the top and bottom.
                Size textSize = TextRenderer.MeasureText(
                    node.Text,
                    node.Renderer.TextLabelFont);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                rect.Width = Math.Min(textSize.Width, rect.Width);
                rect.Inflate(0, -5);
                rect.Offset(0, -1);
                graphics.DrawRectangle(pen, rect);
            }

        }

        public virtual void DrawFontCount(Graphics graphics)
		{
			// Nothing is drawn for a count of zero or less; otherwise the number is right-aligned
			// in the count column.
			if (node.DataObject.ItemCount > 0)
			{
				Rectangle countBounds = GetFontCountRectangle(node);

				TextRenderer.DrawText(
					graphics, 
					node.DataObject.ItemCount.ToString(), 
					node.NodeFont, 
					countBounds, 
					SystemColors.ControlText,
					TextFormatFlags.Right |
					TextFormatFlags.SingleLine |
					TextFormatFlags.VerticalCenter);
			}
		}
		public void DrawActivationIcon(Graphics graphics)
		{
			if (node.DataObject.ShowActivation)
			{
				int verticalPadding = 4;
				var rect = GetActivationModeRect(node);
				Image icon = node.DataObject.ActivationIcon;
				// Shifts the rectangle again by (row height - icon height)/2 - 4, using the height
				// of the actual icon; a 20-pixel row with a 12-pixel icon moves it by 0.
				rect.Offset(0, ((node.Bounds.Height - icon.Height) /2) - verticalPadding );
				graphics.DrawImage(icon, rect);
			}
		}

		public virtual Cursor HoverCursor
		{
			get
			{
				return this.cursor;
			}
			protected set
			{
				this.cursor = value;
			}
		}
		public virtual Font TextLabelFont
		{
			get
			{
				return this.node.TreeView.Font;
			}
		}
		public virtual int TextPaddingX
		{
			get
			{
				return kLeftPadding;
			}
		}


		#endregion
		#region Private Methods
		private void DrawBackground(Graphics graphics, Rectangle rect)
		{
			// Selected rows get a fill that depends on focus, plus a 1-pixel border that is moved
			// up 1 and narrowed by 1 so it fits the row.
			Color backgroundColor = SystemColors.Window;
			bool isTreeViewFocused = node.TreeView.Focused;

			if (node.IsSelected)
			{
				backgroundColor = isTreeViewFocused ?
					SuitcaseColors.ListItemSelectedBackgroundFocused :
					SuitcaseColors.ListItemSelectedBackgroundNotFocused;
			}

			using (SolidBrush brush = new SolidBrush(backgroundColor))
			{
				graphics.FillRectangle(brush, rect);
			}

			if (node.IsSelected)
			{
				#region Selection Border
				Color borderColor = isTreeViewFocused ?
					SuitcaseColors.ListItemSelectedBorder :
					SuitcaseColors.ListItemSelectedBorderNotFocused;

				rect.Offset(0, -1);
				rect.Width -= 1;
				using (Pen pen = new Pen(borderColor))
				{
					graphics.DrawRectangle(pen, rect);
				}
				#endregion
			}
		}
		private void DrawDisclosureIcon(Graphics graphics)
		{
			Image disclosureImage = GetDisclosureImage(node);
			if (disclosureImage != null)
			{
				var bounds = NodeRenderer.GetDisclosureIconRect(node);
				Point drawPoint = new Point(bounds.X, bounds.Y);

				// if image is not the full height of its rectangle, center the image
				if (disclosureImage.Height < bounds.Height)
				{
					drawPoint.Offset(0, (node.Bounds.Height - disclosureImage.Height) / 2);
				}
				graphics.DrawImage(disclosureImage, drawPoint);

				
			}
		}
		#endregion
		#region Statics
		private static Image DownArrowIcon = SuitcaseResources.DownIcon;
		private static Image RightArrowIcon = SuitcaseResources.RightIcon;

		private static Image ActivationMode_Perm = SuitcaseResources.ActivationIcon_Perm;
		static Image LibraryIcon = SuitcaseResources.LibraryLocalIcon;

		private static Image GetDisclosureImage(TreeNode node)
		{
			Image icon = null;

			if (node.Nodes.Count > 0)
			{
				icon = node.IsExpanded ? DownArrowIcon : RightArrowIcon;
			}
			return icon;
		}
		#endregion
		#region Fields
		protected Node node;
		private Cursor cursor = Cursors.Default;
		private const int kLeftPadding = 6;
		private const int kActivationIconYPadding = 2;
		#endregion
	}
}
