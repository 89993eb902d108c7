using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Suitcase.BaseControls
{
	/// <summary>
	/// Auto enables/disables items in the context menu
	/// </summary>
	public class AutoEnabledContextMenu : ContextMenuStrip
	{
		/// <summary>
		/// Registration happens at construction, so every instance takes part in enablement from
		/// the start.
		/// </summary>
		public AutoEnabledContextMenu(IContainer container) : base(container)
		{
			// register for the open event, so we can do enablement
			EnablementManager.Instance.RegisterMenuOpenEvent(this);

			// create our state changed event target
			EnablementStateChangedEvent = new AutoListener<EnablementStateChangedEventArgs>(new AutoListener<EnablementStateChangedEventArgs>.Callback(OnUpdateEnabledState));

		}


		/// <summary>
		/// Every separator is made visible again before each opening. Without this, a separator
		/// hidden on an earlier opening would stay hidden.
		/// </summary>
		protected override void OnOpening(CancelEventArgs e)
		{
			base.OnOpening(e);

			// make visible, those separators that has not explitly
			// turned off by a context menu action
			foreach (var item in this.Items)
			{
				ToolStripSeparator separator = item as ToolStripSeparator;

				if (separator != null)
				{
					// make sure the separator shows up until explicitly hidden by recalc routine
					separator.Visible = true;
				}
			}

		}

		protected override void OnOpened(EventArgs e)
		{
			base.OnOpened(e);

			// hide any adjacent separators by matching adjecent separators
			int iter = 0;
			// Only visible items are collected, so two separators count as adjacent when every
			// item between them is hidden.
			List<ToolStripItem> list = new List<ToolStripItem>();
			foreach (var item in this.Items)
			{
				ToolStripItem tool = item as ToolStripItem;

				if( tool.Visible )
					list.Add(tool);
			}

			for (; iter < list.Count; ++iter)
			{
				ToolStripSeparator cur = list[iter] as ToolStripSeparator;
				ToolStripSeparator next = iter + 1 < list.Count ? list[iter + 1] as ToolStripSeparator : null;

				if (cur != null)
				{
					// hide leading and trailing separators and any separator followed by another one
					if (1 > iter || list.Count == iter + 1 || next != null)
					{
						cur.Visible = false;
					}
				}
			}

		}

		/// <summary>
		/// forces disablement checks on context menus when the state gets changed
		/// </summary>
		AutoListener<EnablementStateChangedEventArgs> EnablementStateChangedEvent;

		void OnUpdateEnabledState(object sender, EnablementStateChangedEventArgs e)
		{
			EnablementManager.Instance.UpdateContextMenuItems(this);
		}

		public int LibraryID { get; set; }

		public int SetID { get; set; }

		public int SmartSearchID { get; set; }
	}
}
