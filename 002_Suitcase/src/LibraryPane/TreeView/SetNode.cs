/*
 * Tree node for a set container, drawn by SetNodeRenderer, which keeps its data object's key.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase.LibraryPane.TreeView
{
	class SetNode : Node
	{
		public SetNode(FontContainerDO data) : base (data)
		{
			this.Renderer = new SetNodeRenderer(this);
			this.Key = data.Key;
		}

		public string Key { get; set; }
	}
}
