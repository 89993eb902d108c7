// Managed stand-in for the Windows API: focus, window, scroll and edit calls (user32) over Windows Forms.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Win32
{
	public static partial class PInvoke
	{
		public const int GWL_STYLE = -16;
		public const int ES_UPPERCASE = 0x0008;
		public const int ES_LOWERCASE = 0x0010;
		public const int IDOK = 1;
		public const int VK_DELETE = 0x2E;
		public const int WM_SETFONT = 0x0030;
		public const int WM_KEYDOWN = 0x0100;
		public const int EM_SETSEL = 0x00B1;
		public const int EM_SETLIMITTEXT = 0x00C5;
		public const int WM_CUT = 0x0300;
		public const int WM_COPY = 0x0301;
		public const int WM_PASTE = 0x0302;
		private const int WM_UNDO = 0x0304;
		private const int SW_HIDE = 0;

		/// <summary>
		/// Handles the messages the program sends to Windows Forms controls; anything else
		/// answers 0.
		/// </summary>
		public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return FileDialogMessage(hWnd, msg, wParam, lParam);

			if (msg == WM_SETFONT) {
				Font font = FontFromHandle(wParam);
				if (font != null)
					control.Font = (Font)font.Clone();
				return IntPtr.Zero;
			}

			if (msg == API.TVM_GETEDITCONTROL) {
				if (control is TreeView) {
					foreach (Control child in control.Controls) {
						if (child is TextBoxBase && child.Visible)
							return child.Handle;
					}
				}
				return IntPtr.Zero;
			}

			var edit = control as TextBoxBase;
			if (edit == null)
				return IntPtr.Zero;

			switch (msg) {
				case EM_SETLIMITTEXT:
					edit.MaxLength = (int)wParam == 0 ? int.MaxValue : (int)wParam;
					break;
				case EM_SETSEL:
					int start = (int)wParam;
					int end = (int)lParam;
					if (start < 0) {
						edit.SelectionLength = 0;
					} else {
						if (end < 0 || end > edit.TextLength)
							end = edit.TextLength;
						start = Math.Min(start, edit.TextLength);
						edit.Select(Math.Min(start, end), Math.Abs(end - start));
					}
					break;
				case WM_KEYDOWN:
					if ((int)wParam == VK_DELETE && !edit.ReadOnly) {
						if (edit.SelectionLength == 0 && edit.SelectionStart < edit.TextLength)
							edit.SelectionLength = 1;
						edit.SelectedText = string.Empty;
					}
					break;
				case WM_CUT:
					edit.Cut();
					break;
				case WM_COPY:
					edit.Copy();
					break;
				case WM_PASTE:
					edit.Paste();
					break;
				case WM_UNDO:
					edit.Undo();
					return (IntPtr)1;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// The handle of the control that has the keyboard focus, IntPtr.Zero when none has.
		/// </summary>
		public static IntPtr GetFocus()
		{
			foreach (Form form in Application.OpenForms) {
				Control focused = FindFocused(form);
				if (focused != null)
					return focused.Handle;
			}
			return IntPtr.Zero;
		}

		public static IntPtr SetFocus(IntPtr hWnd)
		{
			IntPtr previous = GetFocus();
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return IntPtr.Zero;
			control.Focus();
			return previous;
		}

		public static bool SetForegroundWindow(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			Form form = control as Form ?? control?.FindForm();
			if (form == null)
				return false;
			form.Activate();
			return true;
		}

		/// <summary>
		/// Top-level windows are the open forms, matched by title; Windows Forms keeps no window
		/// class names, so className is not compared.
		/// </summary>
		public static IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName)
		{
			Control parentControl = Control.FromHandle(parent);
			if (parent != IntPtr.Zero && parentControl == null)
				return IntPtr.Zero;

			bool afterStart = childAfter == IntPtr.Zero;
			var windows = parentControl == null ? (System.Collections.IEnumerable)Application.OpenForms : parentControl.Controls;
			foreach (Control window in windows) {
				if (!afterStart) {
					afterStart = window.Handle == childAfter;
					continue;
				}
				if (windowName == null || window.Text == windowName)
					return window.Handle;
			}
			return IntPtr.Zero;
		}

		public static IntPtr GetParent(IntPtr hWnd)
		{
			if (hWnd == fileDialogChild && fileDialog != null)
				return fileDialogHandle;
			Control parent = Control.FromHandle(hWnd)?.Parent;
			return parent == null ? IntPtr.Zero : parent.Handle;
		}

		/// <summary>
		/// Only Windows Forms controls can be parents here; other handles fail with IntPtr.Zero.
		/// </summary>
		public static IntPtr SetParent(IntPtr child, IntPtr newParent)
		{
			Control control = Control.FromHandle(child);
			Control parent = Control.FromHandle(newParent);
			if (control == null || parent == null)
				return IntPtr.Zero;
			IntPtr old = control.Parent == null ? IntPtr.Zero : control.Parent.Handle;
			control.Parent = parent;
			return old;
		}

		/// <summary>
		/// Windows Forms controls have no dialog item IDs.
		/// </summary>
		public static IntPtr GetDlgItem(IntPtr hDlg, int id)
		{
			// Every ID gives IntPtr.Zero in this stub, where Win32 returns the handle of the
			// dialog's child window that has that ID.
			return IntPtr.Zero;
		}

		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			bool wasVisible = control.Visible;
			control.Visible = nCmdShow != SW_HIDE;
			return wasVisible;
		}

		public static bool EnableWindow(IntPtr hWnd, bool enable)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			bool wasDisabled = !control.Enabled;
			control.Enabled = enable;
			return wasDisabled;
		}

		public static bool MoveWindow(IntPtr hWnd, int x, int y, int w, int h, bool repaint)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			control.Bounds = new Rectangle(x, y, w, h);
			if (repaint)
				control.Invalidate();
			return true;
		}

		public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			rect = new RECT(control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds));
			return true;
		}

		public static bool ScreenToClient(IntPtr hWnd, ref POINT pt)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			Point p = control.PointToClient(new Point(pt.X, pt.Y));
			pt.X = p.X;
			pt.Y = p.Y;
			return true;
		}

		public static bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			// The update rectangle, the region and the flags are all ignored here, and the whole
			// control and its children are invalidated. Win32 redraws only the given area, in the
			// way the flags ask.
			control.Invalidate(true);
			return true;
		}

		/// <summary>
		/// Windows Forms controls answer their .NET type name.
		/// </summary>
		public static int GetClassName(IntPtr hWnd, StringBuilder sb, int max)
		{
			string name = hWnd == fileDialogShellView && fileDialog != null ? ShellViewClassName : Control.FromHandle(hWnd)?.GetType().Name;
			return CopyText(name, sb, max);
		}

		public static int GetWindowTextLength(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			return control == null ? 0 : control.Text.Length;
		}

		public static int GetWindowText(IntPtr hWnd, StringBuilder sb, int max)
		{
			return CopyText(Control.FromHandle(hWnd)?.Text, sb, max);
		}

		public static bool SetWindowText(IntPtr hWnd, string text)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			// An edit control with ES_UPPERCASE or ES_LOWERCASE converts what it is given.
			var textBox = control as TextBox;
			if (textBox != null && textBox.CharacterCasing != CharacterCasing.Normal)
				text = textBox.CharacterCasing == CharacterCasing.Upper ? text.ToUpper() : text.ToLower();
			control.Text = text;
			return true;
		}

		/// <summary>
		/// GWL_STYLE of a text box carries its ES_UPPERCASE / ES_LOWERCASE casing.
		/// </summary>
		public static IntPtr GetWindowLongPtr(IntPtr hWnd, int index)
		{
			var textBox = Control.FromHandle(hWnd) as TextBox;
			if (index != GWL_STYLE || textBox == null)
				return IntPtr.Zero;
			// Only the casing bits are reported here, where a real edit control's GWL_STYLE also
			// carries its window styles, such as WS_VISIBLE. Any other index answers 0.
			switch (textBox.CharacterCasing) {
				case CharacterCasing.Upper: return (IntPtr)ES_UPPERCASE;
				case CharacterCasing.Lower: return (IntPtr)ES_LOWERCASE;
				default: return IntPtr.Zero;
			}
		}

		public static int SetWindowLong(IntPtr hWnd, int index, int value)
		{
			var textBox = Control.FromHandle(hWnd) as TextBox;
			if (index != GWL_STYLE || textBox == null)
				return 0;
			int old = GetWindowLongPtr(hWnd, index).ToInt32();
			// Only ES_UPPERCASE and ES_LOWERCASE take effect in this stub. Every other bit in
			// value is dropped, where Win32 stores the whole style.
			textBox.CharacterCasing = (value & ES_UPPERCASE) != 0 ? CharacterCasing.Upper
									: (value & ES_LOWERCASE) != 0 ? CharacterCasing.Lower : CharacterCasing.Normal;
			return old;
		}

		/// <summary>
		/// A tree view scrolls by rows (its vertical position is the top node's row), a
		/// scrollable control by pixels; other windows have no scroll bar.
		/// </summary>
		public static int GetScrollPos(IntPtr hWnd, int bar)
		{
			Control control = Control.FromHandle(hWnd);
			var tree = control as TreeView;
			if (tree != null) {
				if (bar != API.SB_VERT || tree.TopNode == null || tree.Nodes.Count == 0)
					return 0;
				int row = 0;
				for (TreeNode node = tree.Nodes[0]; node != null && node != tree.TopNode; node = node.NextVisibleNode)
					row++;
				return row;
			}
			var scrollable = control as ScrollableControl;
			if (scrollable != null)
				return bar == API.SB_VERT ? -scrollable.AutoScrollPosition.Y : -scrollable.AutoScrollPosition.X;
			return 0;
		}

		public static int SetScrollPos(IntPtr hWnd, int bar, int pos, bool redraw)
		{
			int old = GetScrollPos(hWnd, bar);
			Control control = Control.FromHandle(hWnd);
			var tree = control as TreeView;
			// This stub scrolls the tree or the control's content itself and ignores redraw. In
			// Win32, SetScrollPos only moves the scroll box and leaves scrolling the content to
			// the window.
			if (tree != null) {
				if (bar == API.SB_VERT && tree.Nodes.Count > 0) {
					TreeNode node = tree.Nodes[0];
					for (int row = 0; row < pos && node.NextVisibleNode != null; row++)
						node = node.NextVisibleNode;
					tree.TopNode = node;
				}
				return old;
			}
			var scrollable = control as ScrollableControl;
			if (scrollable != null) {
				Point p = scrollable.AutoScrollPosition;
				scrollable.AutoScrollPosition = bar == API.SB_VERT ? new Point(-p.X, pos) : new Point(pos, -p.Y);
			}
			return old;
		}

		private static Control FindFocused(Control control)
		{
			if (control.Focused)
				return control;
			if (!control.ContainsFocus)
				return null;
			foreach (Control child in control.Controls) {
				Control focused = FindFocused(child);
				if (focused != null)
					return focused;
			}
			return null;
		}

		/// <summary>
		/// Copies text as GetWindowText does: at most max - 1 characters; returns how many.
		/// </summary>
		private static int CopyText(string text, StringBuilder sb, int max)
		{
			// Empty text leaves sb as it was in this stub, whereas Win32 writes an empty string
			// into the buffer.
			if (string.IsNullOrEmpty(text) || max <= 0)
				return 0;
			string copied = text.Length < max ? text : text.Substring(0, max - 1);
			sb.Clear().Append(copied);
			return copied.Length;
		}
	}
}
