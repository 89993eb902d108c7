using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;

namespace Suitcase
{
	/// <summary>
	/// Details list view whose cells can hold controls (one per cell) and whose label is edited in
	/// a text box laid over the cell. Editing starts through the list view's label edit (LabelEdit,
	/// ListViewItem.BeginEdit) and is reported through CanEditSubItem and SubItemEndEditing, where
	/// SubItem is the display position of the edited column.
	/// </summary>
	public class AttributesListView : ListView
	{
		private class EmbeddedControl
		{
			public Control Control;
			public int Column;
			public int Row;
			public DockStyle Dock;
		}

		private readonly List<EmbeddedControl> embeddedControls = new List<EmbeddedControl>();
		private TextBox editBox;
		private ListViewItem editItem;
		private int editColumn;
		private ListViewItem clickedItem;

		public event CanEditSubItemEventHandler CanEditSubItem;
		public event SubItemEndEditingEventHandler SubItemEndEditing;

		public bool LowerCaseEditBox { get; set; }

		#region Embedded controls

		public void AddEmbeddedControl(Control c, int col, int row)
		{
			AddEmbeddedControl(c, col, row, DockStyle.Fill);
		}

		/// <summary>
		/// Fill sizes the control to the cell; any other dock keeps its size at the cell's top left.
		/// The control is shown over its cell once the application is idle.
		/// </summary>
		public void AddEmbeddedControl(Control c, int col, int row, DockStyle dock)
		{
			embeddedControls.Add(new EmbeddedControl() { Control = c, Column = col, Row = row, Dock = dock });
			c.Location = new Point(-10000, -10000);
			Controls.Add(c);
			c.BringToFront();
		}

		public Control GetEmbeddedControl(int col, int row)
		{
			EmbeddedControl embedded = embeddedControls.FirstOrDefault(e => e.Column == col && e.Row == row);
			return (embedded != null) ? embedded.Control : null;
		}

		public void RemoveAllEmbeddedControls()
		{
			foreach (EmbeddedControl embedded in embeddedControls)
			{
				Controls.Remove(embedded.Control);
				embedded.Control.Dispose();
			}
			embeddedControls.Clear();
		}

		/// <summary>
		/// Bounds of a cell in client coordinates, found from the row and the widths of the columns
		/// shown before it.
		/// </summary>
		private Rectangle GetCellBounds(ListViewItem item, int col)
		{
			Rectangle row = item.GetBounds(ItemBoundsPortion.Entire);
			int displayIndex = Columns[col].DisplayIndex;
			int x = row.Left;
			foreach (ColumnHeader header in Columns)
			{
				if (header.DisplayIndex < displayIndex)
				{
					x += header.Width;
				}
			}
			return new Rectangle(x, row.Top, Columns[col].Width, row.Height);
		}

		/// <summary>
		/// Keeps each control over its cell, and out of sight while its row is not fully in view
		/// (moved away rather than hidden, since a control shown again inside a list view is not
		/// always repainted under Mono). Run when the application goes idle, so scrolling,
		/// resizing and column changes are all followed.
		/// </summary>
		private void PlaceControls()
		{
			if (!IsHandleCreated || View != View.Details)
			{
				return;
			}

			int top = (TopItem != null) ? TopItem.GetBounds(ItemBoundsPortion.Entire).Top : 0;

			// The name column takes the width that the other columns leave.
			int rest = ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => c.Index != 0).Sum(c => c.Width);
			if (Columns.Count > 0 && rest > 0 && Columns[0].Width != rest)
			{
				Columns[0].Width = rest;
			}

			foreach (EmbeddedControl embedded in embeddedControls)
			{
				Rectangle bounds = new Rectangle(new Point(-10000, -10000), embedded.Control.Size);
				if (embedded.Row < Items.Count && embedded.Column < Columns.Count)
				{
					Rectangle cell = GetCellBounds(Items[embedded.Row], embedded.Column);
					// A column of controls is kept at least a square cell wide, plus the controls'
					// padding, so a check box glyph is never cut.
					int width = cell.Height + embedded.Control.Padding.Horizontal;
					if (Columns[embedded.Column].Width < width)
					{
						Columns[embedded.Column].Width = width;
						cell.Width = width;
					}
					if (cell.Top >= top && cell.Bottom <= ClientSize.Height)
					{
						bounds = (embedded.Dock == DockStyle.Fill) ? cell : new Rectangle(cell.Location, embedded.Control.Size);
					}
				}
				if (embedded.Control.Bounds != bounds)
				{
					embedded.Control.Bounds = bounds;
				}
			}

			if (editItem != null && editBox != null)
			{
				Rectangle cell = GetCellBounds(editItem, editColumn);
				if (editBox.Bounds != cell)
				{
					editBox.Bounds = cell;
				}
			}
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			PlaceControls();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Application.Idle += Application_Idle;
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			Application.Idle -= Application_Idle;
			base.OnHandleDestroyed(e);
		}

		#endregion

		#region Editing

		/// <summary>
		/// The built-in label edit is replaced by the edit box over column 0.
		/// </summary>
		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{
			base.OnBeforeLabelEdit(e);
			if (!e.CancelEdit && e.Item >= 0 && e.Item < Items.Count)
			{
				ListViewItem item = Items[e.Item];
				BeginInvoke(new Action(() => BeginSubItemEdit(item, 0)));
			}
			e.CancelEdit = true;
		}

		/// <summary>
		/// A click on a selected row starts the edit box once the button is up: Mono starts its label
		/// edit inside the mouse-down and pumps messages while ending it, which can run the mouse-up
		/// first and fail.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			ListViewItem item = GetItemAt(e.X, e.Y);
			if (LabelEdit && e.Button == MouseButtons.Left && e.Clicks == 1 && item != null && item.Selected)
			{
				LabelEdit = false;
				clickedItem = item;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (clickedItem != null)
			{
				ListViewItem item = clickedItem;
				clickedItem = null;
				LabelEdit = true;
				BeginInvoke(new Action(() => BeginSubItemEdit(item, 0)));
			}
		}

		private void BeginSubItemEdit(ListViewItem item, int col)
		{
			EndSubItemEdit(false);

			if (item.ListView != this || col >= Columns.Count || col >= item.SubItems.Count)
			{
				return;
			}

			ColumnData columnData = Columns[col].Tag as ColumnData;
			if (columnData != null && !columnData.Editable)
			{
				return;
			}

			int subItem = Columns[col].DisplayIndex;
			if (CanEditSubItem != null && !CanEditSubItem(this, new SubItemEventArgs(item, subItem)))
			{
				return;
			}

			if (editBox == null)
			{
				// Kept shown and moved out of sight, as Mono does not repaint a control shown again here.
				editBox = new TextBox() { BorderStyle = BorderStyle.FixedSingle, MaxLength = 255, TabStop = false, Location = new Point(-10000, -10000) };
				editBox.PreviewKeyDown += EditBox_PreviewKeyDown;
				editBox.KeyDown += EditBox_KeyDown;
				editBox.LostFocus += EditBox_LostFocus;
				Controls.Add(editBox);
			}

			item.EnsureVisible();
			editItem = item;
			editColumn = col;
			editBox.CharacterCasing = LowerCaseEditBox ? CharacterCasing.Lower : CharacterCasing.Normal;
			editBox.Font = item.SubItems[col].Font;
			editBox.Text = item.SubItems[col].Text;
			editBox.Bounds = GetCellBounds(item, col);
			editBox.BringToFront();
			// Laying the list out again draws the box, as the column change after Add does.
			BeginUpdate();
			EndUpdate();
			editBox.Focus();
			editBox.SelectAll();
		}

		/// <summary>
		/// Closes the edit box and reports the edit. The cell keeps the new text unless the edit or
		/// a handler cancelled it.
		/// </summary>
		private void EndSubItemEdit(bool cancel)
		{
			if (editItem == null)
			{
				return;
			}

			ListViewItem item = editItem;
			int col = editColumn;
			editItem = null;
			editBox.Location = new Point(-10000, -10000);
			Focus();

			SubItemEndEditingEventArgs args = new SubItemEndEditingEventArgs(item, Columns[col].DisplayIndex, editBox.Text, cancel);
			if (SubItemEndEditing != null)
			{
				SubItemEndEditing(this, args);
			}
			if (!args.Cancel && item.ListView == this)
			{
				item.SubItems[col].Text = args.DisplayText;
			}
			Focus();
		}

		/// <summary>
		/// Enter and Escape go to the edit box, not to the dialog's accept and cancel buttons.
		/// </summary>
		private void EditBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.IsInputKey = true;
			}
		}

		private void EditBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				EndSubItemEdit(e.KeyCode == Keys.Escape);
			}
		}

		private void EditBox_LostFocus(object sender, EventArgs e)
		{
			EndSubItemEdit(false);
		}

		#endregion

		/// <summary>
		/// Asks to confirm, then asks the core to remove the selected attributes of the kind named
		/// by Tag. The lists are rebuilt from the core's answer.
		/// </summary>
		public void DeleteSelectedItems()
		{
			string attributeType = Tag as string;
			List<int> attributeIDs = SelectedItems.Cast<ListViewItem>()
				.Select(item => item.Tag as GetAttributesResponseDO.Attribute)
				.Where(attribute => attribute != null)
				.Select(attribute => attribute.id)
				.ToList();

			if (attributeIDs.Count > 0 && SuppressibleConfirmationDialog.ConfirmDeleteAttributes(attributeType))
			{
				UICoreManager.Instance.RemoveAttribute(attributeIDs, attributeType);
			}
		}
	}
}
