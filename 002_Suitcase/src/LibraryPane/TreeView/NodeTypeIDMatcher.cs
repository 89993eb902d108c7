/*
 * Narrows NodeIDMatcher to nodes of the given node type, so an equal ID on another kind of node
 * does not match.
 */
using Suitcase.DataObjects;

namespace Suitcase.LibraryPane.TreeView
{
	class NodeTypeIDMatcher<NodeType> : NodeIDMatcher where NodeType : Node
	{
		public NodeTypeIDMatcher(int id)
			: base(id)
		{
		}

		#region INodeMatcher Members

		public override bool Matches(Node node)
		{
			return base.Matches(node) && node is NodeType;
		}

		#endregion
	}
}
