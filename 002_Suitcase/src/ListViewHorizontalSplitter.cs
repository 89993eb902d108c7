/*
 * A split container fixed to horizontal orientation that raises a parameterless OnResized event
 * after each resize, once the base class has handled it.
 */
using System;
using Quavavan.CoreServices;

namespace Suitcase
{
    /// <summary>
    /// A specialized version of PersistableSplitContainer to let the batch list be scrollable & visible regardless of size.
    /// </summary>
    internal class ListViewHorizontalSplitter : PersistableSplitContainer
    {
        public ListViewHorizontalSplitter()
        {
            InitializeComponent();
        }

        public delegate void OnResizeEvent();
        /// <summary>
        /// Starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event OnResizeEvent OnResized = delegate { ; };

        #region InitializeComponent
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ListViewHorizontalSplitter
            // 
            this.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            OnResized();
        }
    }
}
