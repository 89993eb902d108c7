using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase
{
	public static class Utilities
	{
		/// <summary>
		/// Hands the address to the desktop's browser. A failure to start one is logged and
		/// otherwise ignored.
		/// </summary>
		public static void LaunchBrowser(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}

			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				Logger.Instance.WriteLine("Could not open {0}: {1}", url, ex.Message);
			}
		}

		/// <summary>
		/// Keeps the first fieldCount dot-separated fields, so ("5.2.1.0", 2) gives "5.2".
		/// </summary>
		public static string StripVersion(string version, int fieldCount)
		{
			if (string.IsNullOrEmpty(version))
			{
				return string.Empty;
			}

			string[] fields = version.Split('.');
			return string.Join(".", fields, 0, Math.Min(fieldCount, fields.Length));
		}

		/// <summary>
		/// Size of the text as Windows Forms draws it in this font, without padding.
		/// </summary>
		public static Size MeasureDisplayString(Graphics g, string text, Font font)
		{
			return TextRenderer.MeasureText(g, text ?? string.Empty, font, Size.Empty, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
		}
	}
}
