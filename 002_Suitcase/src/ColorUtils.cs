/*
 * Converts System.Drawing colors to and from Win32 COLORREF by copying red, green and blue;
 * results are opaque.
 */
using System.Drawing;

namespace Suitcase
{
  internal class ColorUtils
  {
    public static Win32.COLORREF ColorToColorref(Color clr)
    {
      return new Win32.COLORREF(clr.R, clr.G, clr.B);
    }

    public static Color ColorrefToColor(Win32.COLORREF cf)
    {
      return Color.FromArgb((int)cf.red, (int)cf.green, (int)cf.blue);
    }

  }
}
