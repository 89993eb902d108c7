/*
 * Presents one FontDO as a selectable child tile. A quick-match flag set at construction, or else
 * the configured preview mode, decides which renderer draws it. Tooltips depend on which renderer
 * was created and on truncation flags the class itself never sets. When the pointer is over a
 * region flagged as truncated, the tooltip shows that region's full text. Otherwise it falls back
 * to the font's own tooltip anywhere inside the item. Font must be assigned before DisplayName,
 * the tooltip, the merge or the hash are used, because they all read it.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
    /// <summary>
    /// This class represents an instance of a font as a TileViewItem.
    /// </summary>
    public class FontTileViewItem : ChildTileViewItem
    {
		#region Constructors

		/// <summary>
		/// Passing isQuickMatchPreview as true makes CreateRenderer pick the full-row renderer
		/// whatever the configured mode is.
		/// </summary>
		public FontTileViewItem(GroupedTileViewItem parent, bool isQuickMatchPreview = false)
            : base(parent)
        {
            IsSelectable = true;
            IsSubstitutedPreview = false;
            IsQuickMatchPreview = isQuickMatchPreview;
		}
		#endregion

		#region Properties

        public override string DisplayName
        {
            get { return Font.DisplayName; }
        }

        public FontDO Font { get; set; }

        /// <summary>
        /// These flags are only read in this class. GetTooltipText offers the full text for a
        /// region only when that region's flag is true.
        /// </summary>
        public bool IsSubstitutedPreview { get; set; }
        public bool IsFontNameTruncated { get; set; }
        public bool IsStyleNameTruncated { get; set; }
        public bool IsFoundryNameTruncated { get; set; }
        public bool IsFontSenseNameTruncated { get; set; }
        public bool IsQuickMatchPreview { get; set; }

        public void MergeDataFrom(FontDataChangesDO dataChanges)
        {
            // The changes are applied to the FontDO itself, so DisplayName and tooltips see them
            // at once.
            Font.MergeDataFrom(dataChanges);
        }
		#endregion

		#region Overrides

		public override TileViewItemRenderer CreateRenderer(TileViewBase view)
        {
            // If PreviewMode holds a value no case matches, retval stays null and null is
            // returned.
            TileViewItemRenderer retval = null;
            if (IsQuickMatchPreview)
            {
                retval = new FontFullRowPreviewRenderer(this, view, view.PreviewText, view.PreviewSize);
            }
            else
            {
                switch (ConfigManager.Instance.PreviewMode)
                {
                    case PreviewMode.TileView:
                        retval = new FontTileRenderer(this, view, view.PreviewSize);
                        break;

                    case PreviewMode.ABC123:
                        retval = new FontPreviewABC123Renderer(this, view, view.PreviewText, view.PreviewSize);
                        break;

                    case PreviewMode.QuickType:
                    case PreviewMode.DocumentTile:
                    case PreviewMode.DocumentList:
                        retval = new FontFullRowPreviewRenderer(this, view, view.PreviewText, view.PreviewSize);
                        break;

                    case PreviewMode.Waterfall:
                        retval = new FontPreviewWaterfallRenderer(this, view, view.PreviewText, view.PreviewSize);
                        break;
                }
            }

            return retval;
		}

		public override string GetTooltipText(Point pt)
        {
            string result = string.Empty;
            // If the renderer is neither type, both casts give null and only the Font.Tooltip
            // fallback below can apply.
            FontTileRenderer tileRenderer = Renderer as FontTileRenderer;
            FontFullRowPreviewRenderer fullRowRenderer = Renderer as FontFullRowPreviewRenderer;

            if (tileRenderer != null)
            {
                Rectangle contentRect = tileRenderer.GetFontNameTextRect();
		        // The name region is checked first. The style region is tested only when the name
		        // is not truncated or the point lies outside it.
		        if (IsFontNameTruncated && contentRect.Contains(pt))
                {
                    if (IsSubstitutedPreview)
                    {
                        // A substituted preview wraps the name in the resource format string
                        // instead of showing it bare.
                        result = string.Format(SuitcaseResources.SubstitutedPreviewFormat, DisplayName);
                    }
                    else
                    {
                        result = DisplayName;
                    }
                }
                else
                {
                    contentRect = tileRenderer.GetStyleNameTextRect();
                    if (IsStyleNameTruncated && contentRect.Contains(pt))
                    {
                        result = tileRenderer.DetailsTextLineTwo;
                    }
                }
            }

            if (fullRowRenderer != null)
            {
                Rectangle contentRect = fullRowRenderer.GetFoundryLabelTextRect();
                // The foundry region takes precedence over the FontSense region.
                if (IsFoundryNameTruncated && contentRect.Contains(pt))
                {
                    result = Font.Foundry;
                }
                else
                {
                    contentRect = fullRowRenderer.GetFontSenseLabelTextRect();
                    if (IsFontSenseNameTruncated && contentRect.Contains(pt))
                    {
                        result = Font.FontSense;
                    }
                }
            }

            // For example, a point over a font name that is not truncated leaves result empty. The
            // font's tooltip is then shown if the point is inside the item's client rectangle. An
            // empty Foundry or FontSense also falls through to this fallback.
            if (result == string.Empty && this.Font.Tooltip != null)
            {
                if (this.Renderer.ItemClientRectangle.Contains(pt))
                    result = Font.Tooltip;
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Hashes by Font while the inherited Equals compares ID, so Font must be non-null
            // here.
            return Font.GetHashCode();
        }
        #endregion
    }
}
