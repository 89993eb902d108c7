/*
 * Collapsible header row for a category: it draws with GroupHeaderRenderer, keeps the category
 * key, and toggles between expanded and collapsed on a left-button release anywhere on the row.
 */
using System.Drawing;
using System.Windows.Forms;
using Suitcase.DataObjects;
using Suitcase.Dialogs;
using Quavavan.CoreServices;
using Suitcase.Utils;
using Suitcase.Properties;

namespace Suitcase.LibraryPane.TreeView
{
	class GroupHeaderNode : Node
	{
		public GroupHeaderNode(CategoryDO data)
			: base(data)
		{
			this.Renderer = new GroupHeaderRenderer(this);
			this.Key = data.Key;
		}

		public string Key { get; set; }

		public override void OnMouseButtonUp(Point pt, MouseButtons button)
		{
			if (button == MouseButtons.Left)
			{
				if (this.IsExpanded)
				{
					this.Collapse(true);
				}
				else
				{
					this.Expand();
				}
			}
		}
		/// <summary>
		/// Left empty so that pressing on a header never changes selection, unlike
		/// Node.OnMouseButtonDown.
		/// </summary>
		public override void OnMouseButtonDown(Point pt)
		{
		}
		public override void OnMouseMove(Point pt)
		{
			this.TreeView.Cursor = Cursors.Hand;
		}
		public override bool HasContextualMenu
		{
			get
			{
				return false;
			}
		}
	}
}
