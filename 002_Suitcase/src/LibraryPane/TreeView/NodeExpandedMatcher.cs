/*
 * Matches nodes whose expanded state equals the flag given at construction, so one class finds
 * either expanded or collapsed nodes.
 */
namespace Suitcase.LibraryPane.TreeView
{
	class NodeExpandedMatcher : INodeMatcher
	{
		public NodeExpandedMatcher(bool expanded)
		{
			ExpandedSearchCriteria = expanded;
		}

		public bool ExpandedSearchCriteria {get;private set;}

		#region INodeMatcher Members

		public bool Matches(Node node)
		{
			return node.IsExpanded == this.ExpandedSearchCriteria;
		}

		#endregion
	}
}
