/*
 * Renderer for set nodes that uses the default NodeRenderer drawing unchanged.
 */
using System.Windows.Forms;

namespace Suitcase.LibraryPane.TreeView
{
	class SetNodeRenderer : NodeRenderer
	{
		public SetNodeRenderer(Node node) : base(node)
		{
		}
	}
}
