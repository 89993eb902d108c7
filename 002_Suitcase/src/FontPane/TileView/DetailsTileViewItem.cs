/*
 * A non-scrollable tile that wraps a panel shown as an extra row after the row holding TargetItem,
 * and reports the panel's current tab, or Info when the panel is not an IDetailsPanel.
 */
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
	public abstract class DetailsTileViewItem : TileViewItem
	{
		public abstract void RegisterEvents();

		public DetailsTileViewItem( UserControl panel )
		{
			this.panel = panel;
			IsScrollable = false;
		}

		public TileViewItem TargetItem { get; set; }
		public UserControl Panel { get { return panel; } }
		public DetailsPanelType CurrentPanelType
		{
			get
			{
				IDetailsPanel target = panel as IDetailsPanel;
				DetailsPanelType result = DetailsPanelType.Info;
				if ( target != null )
				{
					result = target.GetCurrentPanelTab();
				}
				return result;
			}
		}

		protected UserControl panel;
	}
}
