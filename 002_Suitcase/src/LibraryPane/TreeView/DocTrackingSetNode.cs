/*
 * Library node subtype that TrackingSetMatcher and SelectAllTargetNodeMatcher tell apart by its
 * type.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase.LibraryPane.TreeView
{
    class DocTrackingSetNode : LibraryNode
    {
        public DocTrackingSetNode(BaseDO data) : base (data)
        {
            
        }
    }
}
