using System.Windows.Forms.VisualStyles;
using System.ComponentModel.Design;

namespace System.Windows.Forms
{
    /// <summary>
    /// ToolStripControlHost class that hosts a TrackBar control
    /// </summary>
	public class ToolStripTrackBarItem : ToolStripControlHost
	{
		/// <summary>
		/// The TrackBar is created here and handed to the base, so the TrackBar property is never
		/// null in practice.
		/// </summary>
		public ToolStripTrackBarItem() : base(new TrackBar())
		{
		}

		public TrackBar TrackBar
		{
			get { return Control as TrackBar; }
		}

	}
}
