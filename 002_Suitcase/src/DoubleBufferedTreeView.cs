using System.Windows.Forms;

namespace Suitcase
{
	/// <summary>
	/// Tree view with double buffering switched on to avoid flicker when it is redrawn.
	/// </summary>
	public class DoubleBufferedTreeView : TreeView
	{
		public DoubleBufferedTreeView()
		{
			DoubleBuffered = true;
		}
	}
}
