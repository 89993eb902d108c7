/*
 * Base for wizard pages: a title label above a bordered contents panel that subclasses fill, plus
 * button texts and two events the hosting wizard reads and subscribes to. Subclasses override
 * Initialize and the click hooks, and a false return from a hook keeps the wizard on the page.
 */
using System.Windows.Forms;


namespace Suitcase
{
    public partial class WizardPageBase : UserControl
    {
        #region Local variables
        string continueButtonText = null;
        string alternateButtonText = null;
        #endregion

        #region Delegates

        public delegate void OnContinueButtonEnabledStateChangedEvent(bool enabled);
        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check even with no
        /// subscribers.
        /// </summary>
        public virtual event OnContinueButtonEnabledStateChangedEvent OnContinueButtonEnabledStateChanged =
            delegate { };

        public delegate void OnUpdateButtonsEvent();
        /// <summary>
        /// Raising this makes the wizard recompute button texts and visibility from the current
        /// page.
        /// </summary>
        public virtual event OnUpdateButtonsEvent OnUpdateButtons = delegate { };

        #endregion

        #region Constructors

        public WizardPageBase()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Text for the title
        /// </summary>
        [System.ComponentModel.Description("Text for the title")]
        [System.ComponentModel.Category("Attributes")]
        [System.ComponentModel.Localizable(true)]
        public string LabelText
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        /// <summary>
        /// Text for the continue button
        /// </summary>
        [System.ComponentModel.Description("Text for the continue button")]
        [System.ComponentModel.Category("Attributes")]
        [System.ComponentModel.Localizable(true)]
        public string ContinueButtonText
        {
            get
            {
                // Null or empty leaves the wizard's own Continue or Finish text.
                return continueButtonText;
            }
            set
            {
                continueButtonText = value;
            }
        }

        /// <summary>
        /// Text for the alternate button
        /// </summary>
        [System.ComponentModel.Description("Text for the alternate button")]
        [System.ComponentModel.Category("Attributes")]
        [System.ComponentModel.Localizable(true)]
        public string AlternateButtonText
        {
            get
            {
                // Null or empty hides the alternate button.
                return alternateButtonText;
            }
            set
            {
                alternateButtonText = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Called each time the page is shown, after the buttons are updated.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual bool OnContinueButtonClicked()
        {
            // The default of true makes the wizard advance; returning false keeps the page.
            return true;
        }

        public virtual bool OnAlternateButtonClicked()
        {
            return true;
        }
        #endregion
    }
}
