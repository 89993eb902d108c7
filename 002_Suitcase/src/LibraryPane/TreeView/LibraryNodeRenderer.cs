/*
 * Renderer for library nodes that adds nothing to the default NodeRenderer drawing.
 */
using System.Windows.Forms;

namespace Suitcase.LibraryPane.TreeView
{
	class LibraryNodeRenderer : NodeRenderer
	{
		public LibraryNodeRenderer(Node node) : base(node)
		{
		}
	}
}
