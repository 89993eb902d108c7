using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using System.Text.RegularExpressions;
using Suitcase.Utils;
using Suitcase.DataObjects;

namespace Suitcase
{
    public class PreviewTextBox : System.Windows.Forms.TextBox
    {
        #region Constants

        public const string kNewLineRegExString = @"\r\n?|\n";

        #endregion

        #region Private Fields

        private object fontPreview;
        private bool suppressEvents;

        #endregion

        #region AutoListeners

        private AutoListener<UpdatePreviewStringEventArgs> UpdatePreviewStringListener;

        #endregion

        #region Constructor Methods

        public PreviewTextBox()
        {
            InitializeComponent();

            this.Text = PreviewString;
        }

        #endregion

        #region Registration Methods

        public void RegisterEvents()
        {
            UpdatePreviewStringListener =
                new AutoListener<UpdatePreviewStringEventArgs>(OnUpdatePreviewStringFromUICore);
        }

        #endregion

        #region Public Methods

        public void SetFont(FontDO font, int fontSize = 24)
        {
            // Allow situation where fonts are removed and there's nothing in the preview box.
            if(font != null)
            {
                FontPreview fontPreview = new FontPreview(font, fontSize);

                object oldFP = this.fontPreview;
                if (fontPreview != oldFP)
                {
                    //make sure no locks can accumulate
                    var deviceContext = Win32.PInvoke.GetDC(this.Handle);
                    this.fontPreview = fontPreview;

                    using (var g = Graphics.FromHdc(deviceContext))
                    {
                        GDIFont gdiFont = fontPreview.GetFont(g, fontSize);

                        Win32.PInvoke.SendMessage(
                            this.Handle,
                            Win32.PInvoke.WM_SETFONT,
                            gdiFont.Handle,
                            IntPtr.Zero);
                    }
                    Win32.PInvoke.ReleaseDC(this.Handle, deviceContext);
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Event Handler

        public bool StripNewlines { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (StripNewlines &&
                Regex.IsMatch(this.Text, kNewLineRegExString))
            {
                this.Text = Regex.Replace(this.Text, kNewLineRegExString, "");
            }

            if (!suppressEvents)
            {
                PreviewString = this.Text;
                UICoreManager.Instance.SetPreviewString(this.Text);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if(StripNewlines)
            {
                if (Regex.IsMatch(e.KeyChar.ToString(), kNewLineRegExString))
                {
                    //Indicate to the textbox that this event has been handled, and
                    //no other treatment is needed.
                    e.Handled = true;
                }
            }
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Modifiers == Keys.Control)
            {
                // Handle Ctrl+A as Select All. Modeled after Windows.Forms.MultilineTextBox.

                switch (e.KeyCode)
                {
                    case Keys.A:
                        this.SelectAll();
                        break;
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if(this.Visible)
            {
                // This allows the text box to be updated when a different UI control is selected to allow
                // preview string to be edited.
                this.Text = PreviewString;
            }
        }

        private void OnUpdatePreviewStringFromUICore(object sender, UpdatePreviewStringEventArgs args)
        {
            suppressEvents = true;

            PreviewString = args.Data.PreviewString;
            this.Text = PreviewString;

            suppressEvents = false;
        }

        private static string PreviewString { get; set; } = string.Empty;

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
