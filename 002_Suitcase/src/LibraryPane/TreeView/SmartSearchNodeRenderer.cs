/*
 * Uses the default drawing, except that the hover cursor stays the default arrow and no item count
 * is drawn.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Suitcase.LibraryPane.TreeView
{
	class SmartSearchNodeRenderer : NodeRenderer
	{
		public SmartSearchNodeRenderer(Node node) : base( node )
		{
		}

		public override Cursor HoverCursor
		{
			get
			{
				return System.Windows.Forms.Cursors.Default;
			}
		}

		public override void DrawFontCount(Graphics gdc)
		{
			// Don't draw the count for smart searches
		}
	}
}
