/*
 * Matches set, smart-search and library nodes by runtime type, including subclasses such as
 * DocTrackingSetNode.
 */
using Suitcase.DataObjects;

namespace Suitcase.LibraryPane.TreeView
{
	class NodeFontContainerTypeMatcher : INodeMatcher
	{
		public NodeFontContainerTypeMatcher()
		{
		}

		#region INodeMatcher Members

		public bool Matches(Node node)
		{
			return node is SetNode || node is SmartSearchNode || node is LibraryNode;
		}

		#endregion
	}
}
