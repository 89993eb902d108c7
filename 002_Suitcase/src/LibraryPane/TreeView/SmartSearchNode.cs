/*
 * Tree node for a smart search, drawn by SmartSearchNodeRenderer; it keeps no key.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase.LibraryPane.TreeView
{
	class SmartSearchNode : Node
	{
		public SmartSearchNode(FontContainerDO data) : base (data)
		{
			this.Renderer = new SmartSearchNodeRenderer(this);
		}
	}
}
