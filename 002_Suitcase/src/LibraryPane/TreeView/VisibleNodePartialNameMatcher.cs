/*
 * Prefix matcher for set, smart-search and library nodes in shown rows whose text starts with the
 * given string, ignoring case.
 */
using System;
using System.Windows.Forms;
using Suitcase.DataObjects;

namespace Suitcase.LibraryPane.TreeView
{
	class VisibleNodePartialNameMatcher : INodeMatcher
	{
		public VisibleNodePartialNameMatcher(string partialName)
		{
			// Lowered once here, while each node's text is lowered in Matches, so the comparison
			// ignores case under the current culture.
			this.partialName = partialName.ToLower();
		}

		#region INodeMatcher Members

		public bool Matches(Node node)
		{
			bool matches = false;

			if (node is SetNode || node is SmartSearchNode || node is LibraryNode)
			{
				string lowName = node.Text != null ? node.Text.ToLower() : string.Empty;
				matches =    (node.IsVisible || node.Parent == null || node.Parent.IsExpanded)
						  && lowName.StartsWith(partialName);
			}

			return matches;
		}

		#endregion

		private string partialName;
	}
}
