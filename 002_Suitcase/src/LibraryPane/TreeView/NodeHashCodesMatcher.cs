/*
 * Matches a node when its hash code, which Node takes from its data object, is in the set given at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Suitcase.DataObjects;

namespace Suitcase.LibraryPane.TreeView
{
	class NodeHashCodesMatcher : INodeMatcher
	{
		public NodeHashCodesMatcher(ISet<int> hashCodes)
		{
			HashCodes = hashCodes;
		}

		public ISet<int> HashCodes { get; private set; }

		#region INodeMatcher Members

		public virtual bool Matches(Node node)
		{
			return HashCodes.Contains(node.GetHashCode());
		}

		#endregion
	}
}
