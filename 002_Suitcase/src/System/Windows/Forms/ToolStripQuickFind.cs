using System.Windows.Forms.VisualStyles;
using System.ComponentModel.Design;
using Suitcase;

namespace System.Windows.Forms
{
    /// <summary>
    /// ToolStripControlHost class that hosts a Suitcase QuickFind control
    /// </summary>
    public class ToolStripQuickFind : ToolStripControlHost
    {
        #region Accessors

        /// <summary>
        /// public access to the underlying specific QuickFind control.  Allows designer to 
        /// easily set properties for the QuickFind
        /// </summary>
        public QuickFind QuickFindControl
        {
            // Returns null if the hosted control is not a QuickFind. The constructor always passes
            // a new QuickFind to the base, so designer code can rely on this being set.
            get { return Control as QuickFind; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public ToolStripQuickFind()
			: base(new QuickFind())
        {
        }
        #endregion

    }
}
