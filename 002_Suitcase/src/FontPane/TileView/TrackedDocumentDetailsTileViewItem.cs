using System.Windows.Forms;
using Suitcase.Utils;

namespace Suitcase.FontPane.TileView
{
	public class TrackedDocumentDetailsTileViewItem : DetailsTileViewItem
	{
		public TrackedDocumentDetailsTileViewItem(TrackedDocumentDetailsPanel panel)
			: base(panel)
		{
		}

		/// <summary>
		/// Returns the name of the TrackedDocument file, not counting the folders it is in, or an empty string if there is no target item
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if (TargetItem == null)
				{
					return string.Empty;
				}

				return TargetItem.DisplayName;
			}
		}

		public override TileViewItemRenderer CreateRenderer(TileViewBase view)
		{
			return new TrackedDocumentDetailsTileViewItemRenderer(this, view);
		}

		public override void RegisterEvents()
		{
			(Panel as TrackedDocumentDetailsPanel).RegisterEvents();
		}
	}
}
