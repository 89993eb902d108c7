using System.Windows.Forms;

namespace Suitcase
{
	/// <summary>
	/// Live keyboard state for the keys Windows Forms can report.
	/// </summary>
	public static class Keyboard
	{
		/// <summary>
		/// Modifier keys are read from Control.ModifierKeys, lock keys from Control.IsKeyLocked.
		/// Any other key is reported as up.
		/// </summary>
		public static bool IsKeyDown(Keys key)
		{
			switch (key)
			{
				case Keys.ShiftKey:
				case Keys.LShiftKey:
				case Keys.RShiftKey:
				case Keys.Shift:
					return (Control.ModifierKeys & Keys.Shift) != 0;
				case Keys.ControlKey:
				case Keys.LControlKey:
				case Keys.RControlKey:
				case Keys.Control:
					return (Control.ModifierKeys & Keys.Control) != 0;
				case Keys.Menu:
				case Keys.LMenu:
				case Keys.RMenu:
				case Keys.Alt:
					return (Control.ModifierKeys & Keys.Alt) != 0;
				case Keys.CapsLock:
				case Keys.NumLock:
				case Keys.Scroll:
					return Control.IsKeyLocked(key);
				default:
					return false;
			}
		}
	}
}
