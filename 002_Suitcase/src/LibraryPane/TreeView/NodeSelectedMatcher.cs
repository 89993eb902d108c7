/*
 * Matches nodes whose selection state, stored in the TreeNode Checked flag, equals the flag given
 * at construction.
 */
namespace Suitcase.LibraryPane.TreeView
{
	class NodeSelectedMatcher : INodeMatcher
	{
		public NodeSelectedMatcher(bool selected)
		{
			SelectedSearchCriteria = selected;
		}

		public bool SelectedSearchCriteria {get;private set;}

		#region INodeMatcher Members

		public bool Matches(Node node)
		{
			return node.IsSelected == this.SelectedSearchCriteria;
		}

		#endregion
	}
}
