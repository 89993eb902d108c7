/*
 * Picks the nodes that a select-all should cover: if any already selected node is a document
 * tracking node, only document tracking nodes match; otherwise only the other kinds match.
 */
using System.Collections.Generic;
using Suitcase.DataObjects;

namespace Suitcase.LibraryPane.TreeView
{
    class SelectAllTargetNodeMatcher : INodeMatcher
    {
        public SelectAllTargetNodeMatcher(List<Node> selectedNodes)
        {
            docsSelected = false;
            foreach (Node n in selectedNodes)
            {
                if (n is DocTrackingSetNode)
                {
                    docsSelected = true;
                    break;
                }
            }
        }


        public bool Matches(Node node)
        {
            bool result = false;
            // Only shown rows count, meaning visible nodes, roots, or children of expanded
            // parents; non-selectable data objects never match.
            if (node.IsVisible || node.Parent == null || node.Parent.IsExpanded)
            {
                bool isDoc = (node is DocTrackingSetNode);
                result = node.DataObject.Selectable && ((isDoc && docsSelected) || ((!isDoc && !docsSelected)));
            }
            return result;
        }

        private bool docsSelected;
    }
}
