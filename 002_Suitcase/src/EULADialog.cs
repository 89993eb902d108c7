/*
 * Loads the license text when the dialog is first shown, using the product-language file or the
 * English one if that file is absent. Any load failure hides the dialog, reports a fatal error and
 * closes it as Cancel. Links in the text and the copy link open a browser.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Suitcase.Utils;
using Quavavan.CoreServices;

namespace Suitcase
{
	public partial class EULADialog : Form
	{
		public EULADialog()
		{
			InitializeComponent();
		}

		#region Overrides

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			try
			{
				LoadEULA();
			}
			catch
			{
				Visible = false;
				MessageBox.Show(this, SuitcaseResources.FatalErrorReinstall, SuitcaseResources.ApplicationName,
					  MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Setting DialogResult closes the modal dialog, so the caller sees Cancel just as
				// if the user had quit.
				DialogResult = DialogResult.Cancel;
			}
		}
		#endregion

		private void LoadEULA()
		{
			string eulaPath = LocalizationUtils.GetEULAFilePath(LocalizationUtils.GetProductLangCode());
			if (!File.Exists(eulaPath))
			{
				eulaPath = LocalizationUtils.GetEULAFilePath("en");
			}
			richTextBox.LoadFile(eulaPath);
		}

		private void copyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Utilities.LaunchBrowser(UICoreManager.Instance.Linkinate("eula"));
		}

		private void richTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			Utilities.LaunchBrowser(e.LinkText);
		}
	}
}
