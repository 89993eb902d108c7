/*
 * Last wizard page. Its checkbox is seeded from preferences, and when checked, finishing the
 * wizard deactivates system fonts.
 */
using System.Windows.Forms;
using Suitcase.Utils;

namespace Suitcase
{
    public partial class FinalPage : WizardPageBase
    {
        public FinalPage()
            : base()
        {
            InitializeComponent();
            this.contentsPanel.Controls.Add(mainTablePanel);
        }

        /// <summary>
        /// Runs when Finish is pressed. It always returns true, so the wizard moves past the last
        /// page and exits.
        /// </summary>
        public override bool OnContinueButtonClicked()
        {
            if (this.systemFontsCheckBox.Checked)
                UICoreManager.Instance.DeactivateSystemFonts();

            return true;
        }

        public void SetFromPrefs(bool deactivateSystemFonts)
        {
            systemFontsCheckBox.Checked = deactivateSystemFonts;
        }
    }
}
