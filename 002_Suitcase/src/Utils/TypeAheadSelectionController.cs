/*
 * Builds a type-ahead prefix from key presses on one control. Keys typed within 1200 ms of each
 * other are appended, and each key raises OnSelectItemByPartialName with the whole prefix so far.
 * Once a full interval passes with no key, the prefix is cleared.
 */
using System;
using System.Windows.Forms;

namespace Suitcase.Utils
{
	public class TypeAheadSelectionController
	{
		private Timer timer = new Timer();
		private Control control;
		private string text;

		public delegate void SelectItemEvent(string itemPartialName);
		public event SelectItemEvent OnSelectItemByPartialName = delegate { };

		public TypeAheadSelectionController()
		{
		}

		public void Init(Control control)
		{
			// Detaching from the previous control first stops its keys from feeding this prefix.
			if (this.control != null) {
				this.control.KeyPress -= this.Control_KeyPress;
			}

			this.control = control;

			if (control != null) {
				this.control.KeyPress += this.Control_KeyPress;
				this.InitTimer();
			}
		}

		private void Control_KeyPress(object sender, KeyPressEventArgs e)
		{
			// A running timer means the last key came less than one interval ago, so the key is
			// appended and the countdown restarts. Otherwise a new prefix begins.
			if (timer.Enabled) {
				text += e.KeyChar.ToString();
				timer.Reset();
			} else {
				text = e.KeyChar.ToString();
				timer.Start();
			}

			OnSelectItemByPartialName(text);
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();
			text = string.Empty;
		}

		private void InitTimer()
		{
			timer.Interval = 1200;
			timer.Tick += Timer_Tick;
			timer.Stop();
		}
	}
}
