/*
 * Attaches to an existing edit control by its window handle and drives it with Win32 messages and
 * style bits. It covers a text length limit, forced letter case, reading and writing the text, and
 * clipboard, undo, delete and select-all commands. The list view and row given to the constructor
 * are only stored in the public fields.
 */
using System.Text;
using Win32;
using System;
using System.Windows.Forms;

namespace Suitcase
{
	public class ListViewEditBox : NativeWindow
	{
		private const int WM_UNDO = 0x0304;

		public ListViewEditBox(IntPtr hwnd, ListView parent, ListViewItem row)
		{
			AssignHandle(hwnd);
			this.parent = parent;
			this.row = row;
			// Limits the text to 255 characters through EM_SETLIMITTEXT unless a caller sets
			// another limit.
			MaximumLength = 255;
		}

		public int MaximumLength
		{
			set
			{	
				PInvoke.SendMessage(Handle, PInvoke.EM_SETLIMITTEXT, (IntPtr)value, (System.IntPtr)0);
			}
		} 

		public bool LowerCase
		{
			set
			{
				// Only the two case bits change, and the other style bits are written back as they
				// were read. Setting true also clears the upper-case bit.
				IntPtr lStyle = PInvoke.GetWindowLongPtr(Handle, PInvoke.GWL_STYLE);
				int styles = lStyle.ToInt32();

				if (value)
				{
					styles |= PInvoke.ES_LOWERCASE;

					// Make sure not to set UPPERCASE if we're setting LowerCase
					UpperCase = false;
					styles &= ~PInvoke.ES_UPPERCASE;
				}
				else
				{
					styles &= ~PInvoke.ES_LOWERCASE;	// mask off lowercase
				}

				PInvoke.SetWindowLong(Handle, PInvoke.GWL_STYLE, styles);
			}
		}

		public bool UpperCase
		{
			set
			{
				IntPtr lStyle = PInvoke.GetWindowLongPtr(Handle, PInvoke.GWL_STYLE);
				int styles = lStyle.ToInt32();

				if (value)
				{
					styles |= PInvoke.ES_UPPERCASE;

					// Make sure not to set LOWERCASE if we're setting UpperCase
					LowerCase = false;
					styles &= ~PInvoke.ES_LOWERCASE;
				}
				else
				{
					styles &= ~PInvoke.ES_UPPERCASE;	// mask off uppercase
				}

				PInvoke.SetWindowLong(Handle, PInvoke.GWL_STYLE, styles);
			}
		}
		
		public String Text
		{
			get
			{
				int pLength = PInvoke.GetWindowTextLength(Handle);
				
				// One extra character for the terminating null that GetWindowText writes.
				StringBuilder strTemp = new StringBuilder(pLength + 1);
				PInvoke.GetWindowText(Handle, strTemp, strTemp.Capacity);
				return strTemp.ToString();
			}
			set
			{
				PInvoke.SetWindowText(Handle, value);
			}
		}
		
		public void Delete()
		{
			// Acts like a press of the Delete key sent to the control.
			PInvoke.SendMessage(Handle, PInvoke.WM_KEYDOWN, (IntPtr)PInvoke.VK_DELETE, (IntPtr)0);
		}

		public void Paste()
		{
			PInvoke.SendMessage(Handle, PInvoke.WM_PASTE, (IntPtr)0, (IntPtr)0);
		}

		public void Cut()
		{
			PInvoke.SendMessage(Handle, PInvoke.WM_CUT, (IntPtr)0, (IntPtr)0);
		}

		public void Copy()
		{
			PInvoke.SendMessage(Handle, PInvoke.WM_COPY, (IntPtr)0, (IntPtr)0);
		}

		public void Undo()
		{
			PInvoke.SendMessage(Handle, WM_UNDO, (IntPtr)0, (IntPtr)0);
		}

		public void SelectAll()
		{
			// A start of 0 and an end of -1 select the whole text.
			PInvoke.SendMessage(Handle, PInvoke.EM_SETSEL, (IntPtr)0, (IntPtr)(~0)); // Select all text
		}

		public ListView parent;
		public ListViewItem row;
	}
}
