// Managed stand-in for the Windows API: the task dialog (comctl32 TaskDialogIndirect) as a Windows Forms dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Win32
{
	public enum TaskDialogIcon
	{
		Information,
		Warning,
		WarningGray,
		Error,
		Question,
	}

	[Flags]
	public enum TaskDialogButtons
	{
		OK = 0x0001,
		Yes = 0x0002,
		No = 0x0004,
	}

	public enum TaskDialogSimpleResult
	{
		OK = 1,
		Cancel = 2,
	}

	public class TaskDialogButton
	{
		internal readonly int ButtonId;
		internal readonly string ButtonText;

		public TaskDialogButton(int buttonId, string buttonText)
		{
			ButtonId = buttonId;
			ButtonText = buttonText;
		}
	}

	/// <summary>
	/// Icon, main instruction, content, a row of buttons and an optional verification check box.
	/// Show returns the ID of the button chosen; closing the window answers IDCANCEL.
	/// </summary>
	public class TaskDialog
	{
		private const int IDCANCEL = 2;

		public string WindowTitle { get; set; }
		public string MainInstruction { get; set; }
		public string Content { get; set; }
		public string VerificationText { get; set; }
		public bool VerificationFlagChecked { get; set; }
		public TaskDialogButton[] Buttons { get; set; }
		public TaskDialogIcon MainIcon { get; set; }

		public static DialogResult Show(IWin32Window owner, string title, string mainInstruction, string content, TaskDialogButtons buttons, TaskDialogIcon icon)
		{
			var list = new System.Collections.Generic.List<TaskDialogButton>();
			if ((buttons & TaskDialogButtons.OK) != 0)
				list.Add(new TaskDialogButton((int)DialogResult.OK, "OK"));
			if ((buttons & TaskDialogButtons.Yes) != 0)
				list.Add(new TaskDialogButton((int)DialogResult.Yes, "Yes"));
			if ((buttons & TaskDialogButtons.No) != 0)
				list.Add(new TaskDialogButton((int)DialogResult.No, "No"));
			return Show(owner, title, mainInstruction, content, list.ToArray(), icon);
		}

		public static DialogResult Show(IWin32Window owner, string title, string mainInstruction, string content, TaskDialogButton[] buttons, TaskDialogIcon icon)
		{
			var dialog = new TaskDialog { WindowTitle = title, MainInstruction = mainInstruction, Content = content, Buttons = buttons, MainIcon = icon };
			bool verification = false;
			return (DialogResult)dialog.Show(owner, ref verification);
		}

		public int Show(IWin32Window owner, ref bool verificationFlagChecked)
		{
			// Closing the form by its title bar always returns IDCANCEL here, whatever the buttons
			// are. A comctl32 task dialog with no Cancel button allows that close only when
			// TDF_ALLOW_DIALOG_CANCELLATION is set.
			int result = IDCANCEL;
			using (var form = new Form())
			using (var layout = new TableLayoutPanel())
			using (var buttonRow = new FlowLayoutPanel()) {
				form.Text = string.IsNullOrEmpty(WindowTitle) ? Application.ProductName : WindowTitle;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowInTaskbar = false;
				form.AutoSize = true;
				form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

				layout.AutoSize = true;
				layout.ColumnCount = 2;
				layout.Padding = new Padding(10);
				layout.Dock = DockStyle.Fill;
				form.Controls.Add(layout);

				layout.Controls.Add(new PictureBox { Image = IconOf(MainIcon).ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 10, 0) }, 0, 0);
				int row = 0;
				if (!string.IsNullOrEmpty(MainInstruction)) {
					var instruction = new Label { Text = MainInstruction, AutoSize = true, MaximumSize = new Size(400, 0), ForeColor = Color.FromArgb(0, 51, 153) };
					instruction.Font = new Font(form.Font.FontFamily, form.Font.Size * 1.3f);
					layout.Controls.Add(instruction, 1, row++);
				}
				if (!string.IsNullOrEmpty(Content))
					layout.Controls.Add(new Label { Text = Content, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(3, 8, 3, 3) }, 1, row++);

				CheckBox verification = null;
				if (!string.IsNullOrEmpty(VerificationText)) {
					verification = new CheckBox { Text = VerificationText, AutoSize = true, Checked = VerificationFlagChecked, Margin = new Padding(3, 12, 3, 3) };
					layout.Controls.Add(verification, 0, ++row);
					layout.SetColumnSpan(verification, 2);
				}

				buttonRow.AutoSize = true;
				buttonRow.FlowDirection = FlowDirection.RightToLeft;
				buttonRow.Dock = DockStyle.Fill;
				buttonRow.Margin = new Padding(0, 12, 0, 0);
				layout.Controls.Add(buttonRow, 0, ++row);
				layout.SetColumnSpan(buttonRow, 2);

				TaskDialogButton[] buttons = Buttons != null && Buttons.Length > 0 ? Buttons : new[] { new TaskDialogButton((int)DialogResult.OK, "OK") };
				for (int i = buttons.Length - 1; i >= 0; i--) {
					TaskDialogButton choice = buttons[i];
					var button = new Button { Text = choice.ButtonText, AutoSize = true, MinimumSize = new Size(75, 0) };
					button.Click += (sender, e) => { result = choice.ButtonId; form.Close(); };
					buttonRow.Controls.Add(button);
					if (i == 0)
						form.AcceptButton = button;
					if (choice.ButtonId == IDCANCEL)
						form.CancelButton = button;
				}

				form.Shown += (sender, e) => ((Control)form.AcceptButton).Focus();
				form.ShowDialog(owner);

				if (verification != null)
					VerificationFlagChecked = verification.Checked;
			}
			verificationFlagChecked = VerificationFlagChecked;
			return result;
		}

		private static Icon IconOf(TaskDialogIcon icon)
		{
			switch (icon) {
				case TaskDialogIcon.Warning:
				case TaskDialogIcon.WarningGray:
					return SystemIcons.Warning;
				case TaskDialogIcon.Error:
					return SystemIcons.Error;
				case TaskDialogIcon.Question:
					return SystemIcons.Question;
				default:
					return SystemIcons.Information;
			}
		}
	}
}
