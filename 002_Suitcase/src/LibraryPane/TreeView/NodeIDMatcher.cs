/*
 * Two matchers keyed on data: one compares a node's data-object ID to a number, and the other
 * compares the tracking-set ID of document tracking nodes to a string.
 */
using Suitcase.DataObjects;

namespace Suitcase.LibraryPane.TreeView
{
	class NodeIDMatcher : INodeMatcher
	{
		public NodeIDMatcher(int id)
		{
			ID = id;
		}

		public int ID { get; private set; }

		#region INodeMatcher Members

		public virtual bool Matches(Node node)
		{
			// Null nodes and nodes without a data object never match.
			return node != null && node.DataObject != null && node.DataObject.ID == this.ID;
		}

		#endregion
	}

    class TrackingSetMatcher : INodeMatcher
    {
        public TrackingSetMatcher(string trackingSetID)
        {
            id = trackingSetID;
        }

        #region INodeMatcher Members

        public virtual bool Matches(Node node)
        {

            bool result = false;
            DocTrackingSetNode n = node as DocTrackingSetNode;
            // Any node that is not a DocTrackingSetNode fails the match.
            if (n != null)
            {
                result = n.DataObject.DocTrackingSetID == id;

            }
            return result;
        }

        #endregion

        private string id;
    }
}
