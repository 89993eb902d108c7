using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Suitcase.BaseControls
{
	/// <summary>
	/// This class defines a button that is drawn round rather than rectangular
	/// </summary>
	public class RoundButton : Button
	{
        /// <summary>
        /// Paint the button's icon using a round paint region
        /// </summary>
        /// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{

			// The region is rebuilt from ClientSize on every paint, so it follows resizes. A
			// 100x40 client gives an ellipse at (2,2) of size 94x34.
			GraphicsPath grPath = new GraphicsPath();

            // Get the internal layout region
            int width = this.ClientSize.Width - (3*2);
            int height = this.ClientSize.Height - (3*2);
            grPath.AddEllipse(2,2, width, height);

			this.Region = new System.Drawing.Region(grPath);
			base.OnPaint(e);
		}
	}
}
