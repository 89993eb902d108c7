using System.Windows.Forms;

using Win32;

namespace Suitcase
{
	/// <summary>
	/// Used to cast a panel as a double buffered panel to avoid flickering
	/// </summary>
	public class DoubleBufferedPanel : Panel
	{
		/// <summary>
		/// Double buffering is switched on to avoid flicker when the panel is redrawn.
		/// </summary>
		public DoubleBufferedPanel()
		{
			DoubleBuffered = true;
		}
	}
	
}
