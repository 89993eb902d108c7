/*
 * A TextBox that stays multiline and shows a vertical scrollbar only when its wrapped text is
 * taller than the control. It rechecks after every text, size or layout change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.BaseControls
{
    public class MultilineTextBox : TextBox
    {
        private IContainer components;

        public MultilineTextBox()
        {
            InitializeComponent();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateScrollbar();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateScrollbar();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            UpdateScrollbar();
        }

        private void UpdateScrollbar()
        {
            // Measures with word wrap at the control's width and unlimited height to get the full
            // wrapped height. Example: 100 px of text in an 80 px box turns the bar on. Exceptions
            // from setting ScrollBars are swallowed.
            Size textSize = TextRenderer.MeasureText(
                Text,
                this.Font,
                new Size(this.Width, int.MaxValue),
                TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);

            try
            {
                ScrollBars = textSize.Height > Size.Height ? ScrollBars.Vertical : ScrollBars.None;
            }
            catch
            { }
        }

        private void InitializeComponent()
        {
            components = new Container();
            Multiline = true;
        }
    }
}
