/*
 * An owner-drawn, list-only combo box whose items can include separators drawn as a grey line. A
 * separator is a sentinel string item, and committing one restores the last real selection.
 * InitWidth widens the control to fit its longest item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.BaseControls
{
    public class SuitcaseComboBox : ComboBox
    {
        /// <summary>
        /// Any item whose display text equals this string is treated as a separator in drawing and
        /// selection.
        /// </summary>
        const string kSeparator = "----{sep}----";
        /// <summary>
        /// Index of the last committed non-separator item; starts at 0.
        /// </summary>
        int lastSelectedIdx;  
        private IContainer components;

        #region Initialization

        public SuitcaseComboBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Public

        public void AddSeparator()
        {
            Items.Add(kSeparator);
        }

        public void InitWidth()
        {
            Width = CalcWidth();
        }

        #endregion

        #region Overrides

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            // 0x0005 is WM_SIZE. In the editable DropDown style, the text selection is cleared
            // after each resize; under the default DropDownList style this branch is not taken.
            if (DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown && m.Msg == 0x0005)
            {
                this.Select(0, 0);
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            // Base handlers run with the separator still selected; only afterwards is it reverted.
            string itemText = GetItemText(this.Items[this.SelectedIndex]);
            base.OnSelectionChangeCommitted(e);

            if (itemText != kSeparator)
            {
                lastSelectedIdx = this.SelectedIndex;
            }
            else
            {
                this.SelectedIndex = lastSelectedIdx;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Example: a widest item of 150 px plus a 17 px scrollbar plus 6 gives 173. Lists with
        /// only short items stay at 120 px.
        /// </summary>
        private int CalcWidth()
        {
            const int extraMargins = 6;
            int maxWidth = 120;

            foreach (var item in Items)
            {
                int textWidth = TextRenderer.MeasureText(GetItemText(item), this.Font).Width
                    + SystemInformation.VerticalScrollBarWidth + extraMargins;

                if (textWidth > maxWidth)
                {
                    maxWidth = textWidth;
                }
            }
            return maxWidth;
        }

        #endregion

        private void SuitcaseComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 is raised for the empty edit area and is skipped.
            if (e.Index > -1)
            {
                string itemText = GetItemText(Items[e.Index]);
                if (itemText == kSeparator)
                {
                    // Separators skip DrawBackground, so they never show a highlight.
                    int y = e.Bounds.Y + e.Bounds.Height / 2;
                    e.Graphics.DrawLine(Pens.DarkGray, new Point(e.Bounds.Left + 2, y), new Point(e.Bounds.Right - 2, y));
                }
                else
                {
                    e.DrawBackground();
                    TextRenderer.DrawText(
                        e.Graphics,
                        itemText,
                        this.Font,
                        e.Bounds,
                        this.Enabled ? e.ForeColor : SystemColors.GrayText,
                        TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    e.DrawFocusRectangle();
                }
            }
        }

        /// <summary>
        /// OwnerDrawFixed makes the DrawItem handler paint every item, and DropDownList makes the
        /// text non-editable.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DisplayMember = "Name";
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            FlatStyle = FlatStyle.System;
            Margin = new Padding(0);

            DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.SuitcaseComboBox_DrawItem);
            this.ResumeLayout(false);
        }
    }
}
