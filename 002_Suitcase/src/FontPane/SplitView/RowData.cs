/*
 * Wraps a RowItem for the split view and records whether it is a family row, which image index it
 * uses, and a per-row cache of CellData keyed by string.
 */
using System.Collections.Generic;
using Suitcase.DataObjects;

namespace Suitcase.FontPane.SplitView
{
    public class RowData
    {
        protected int imageIndex = 0;
        protected Dictionary<string, CellData> cellCache = new Dictionary<string, CellData>();

        private RowItem theRow;
        private bool isFamily;

        public RowItem TheRow { get { return theRow; } set { theRow = value; } }
        /// <summary>
        /// The flag is read-only and is fixed at construction.
        /// </summary>
        public bool IsFamily { get { return isFamily; } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }
        /// <summary>
        /// The setter replaces the whole dictionary rather than merging into it.
        /// </summary>
        public Dictionary<string, CellData> CellCache { get { return cellCache; } set { cellCache = value; } }

        public RowData(RowItem row, bool isFamily)
        {
            theRow = row;
            this.isFamily = isFamily;
        }
    }
}
