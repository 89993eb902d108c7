/*
 * Tree node for a library container that draws with LibraryNodeRenderer and copies the key and the
 * share and unshare flags from its data object when it is constructed.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase.LibraryPane.TreeView
{
	class LibraryNode : Node
	{
		public LibraryNode(BaseDO data) : base (data)
		{
			this.Renderer = new LibraryNodeRenderer(this);
            this.Key = data.Key;
            this.CanShare = data.CanShare;
            this.CanUnshare = data.CanUnshare;
		}
        public string Key { get; set; }
        public bool CanShare { get; set; }
        public bool CanUnshare { get; set; }
    }
}
