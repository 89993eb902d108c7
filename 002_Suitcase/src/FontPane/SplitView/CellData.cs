/*
 * Holds one cell's layout: its bounds, its measured text size, and a text string plus a separate
 * display string, which callers may set to differ.
 */
using System;
using System.Drawing;
using Suitcase.Utils;

namespace Suitcase.FontPane.SplitView
{
    public class CellData
    {
        public Rectangle Bounds;
        public Size TextSize;
        /// <summary>
        /// The empty-string defaults are overwritten by the constructor, which stores whatever it
        /// is given, including null.
        /// </summary>
        public string Text = String.Empty;
        public string DisplayText = String.Empty;

        public CellData(Rectangle bounds, Size size, string text, string displayText)
        {
            Bounds = bounds;
            TextSize = size;
            Text = text;
            DisplayText = displayText;
        }
    }
}
