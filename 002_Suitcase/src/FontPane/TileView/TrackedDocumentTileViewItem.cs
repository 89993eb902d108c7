/*
 * Tile-view child item for one tracked document. It picks its renderer from the configured preview
 * mode and builds tooltips from the document and the renderer's layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using Suitcase.Utils;
using Suitcase.DataObjects;



namespace Suitcase.FontPane.TileView
{
	internal class TrackedDocumentTileViewItem : ChildTileViewItem
	{
		#region Ctor
		public TrackedDocumentTileViewItem(GroupedTileViewItem parent)
			: base(parent)
		{
			IsSelectable = true;
		}
		#endregion

		#region Properties
		public override string DisplayName
		{
			get
			{
				return Path.GetFileName(Document.Path);
			}
		}

		public TrackedDocumentDO Document { get; set; }
		public bool IsFileNameTruncated { get; set; }
		#endregion


		#region Methods

		public override TileViewItemRenderer CreateRenderer(TileViewBase view)
		{
			TileViewItemRenderer renderer = null;

			// Only DocumentTile and DocumentList get a renderer; any other mode returns null.
			switch (ConfigManager.Instance.PreviewMode)
			{
				case PreviewMode.DocumentTile:
					renderer = new TrackedDocumentTileRenderer(this, view);
					break;

				case PreviewMode.DocumentList:
					renderer = new TrackedDocumentFullRowTileRenderer(this, view);
					break;

				default:
					break;
			}

			return renderer;
		}

		public override string GetTooltipText(Point pt)
		{
			// In list mode the renderer is a TrackedDocumentFullRowTileRenderer, so this cast
			// fails and the tooltip is empty.
			TrackedDocumentTileRenderer renderer = Renderer as TrackedDocumentTileRenderer;
			string ret = string.Empty;

			if (renderer != null)
			{
				Rectangle fileNameTextRect = renderer.GetFileNameTextRect();
			
				// Checked in order: first a truncated name under the pointer. Next, since && binds
				// tighter than ||, a missing document, or one with a tooltip but no tile icon,
				// shows its tooltip anywhere else. Last comes the status icon.
				if (IsFileNameTruncated && fileNameTextRect.Contains(pt))
				{
					ret = this.DisplayName;
				}
				else if (this.Document.IsMissing || this.Document.TileIcon == null && this.Document.Tooltip != null)
				{
					ret = this.Document.Tooltip;
				}
				else if (renderer.GetStatusIconRect().Contains(pt))
				{
					ret = this.Document.Tooltip;
				}
			}

			return ret;
		}

		public override int GetHashCode()
		{
			return Document.GetHashCode();
		}
		#endregion

	}
}
