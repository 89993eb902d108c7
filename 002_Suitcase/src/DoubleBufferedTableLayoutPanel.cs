using System.Windows.Forms;

namespace Suitcase
{
	/// <summary>
	/// Table layout panel with double buffering switched on to avoid flicker when it is redrawn.
	/// </summary>
	public class DoubleBufferedTableLayoutPanel : TableLayoutPanel
	{
		public DoubleBufferedTableLayoutPanel()
		{
			DoubleBuffered = true;
		}
	}
}
