/*
 * A borderless container that paints a frame around its contents and switches the frame colour
 * while focus is anywhere inside it. Each directly added child is made borderless and docked to
 * fill, where it has those properties. Every descendant's focus and child-collection events are
 * hooked so that focus changes trigger a repaint. The frame thickness is set through BorderWidth,
 * which drives the hidden Padding so docked children sit inside the frame.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Suitcase.Utils;

namespace Suitcase.BaseControls
{
    /// <summary>
    /// ParentControlDesigner lets child controls be dropped onto this panel in the forms designer.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
    public class FocusablePanel : UserControl
    {
        private Color borderColor = Color.Empty;
        private Color focusBorderColor;
        private IContainer components;
        /// <summary>
        /// Extra padding pixel kept between the frame and the child on every side.
        /// </summary>
        readonly int kControlMargin = 1;

        public FocusablePanel()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            FocusBorderColor = SystemColors.ActiveBorder;
            BorderColor = SystemColors.Window;
        }

        /// <summary>
        /// Example: setting 3 gives Padding 4 on all sides, and reading it back returns 3.
        /// Padding.All reflects only uniform padding, which this setter always produces.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return Padding.All - kControlMargin;
            }
            set
            {
                SuspendLayout();
                Padding = new Padding(value + kControlMargin);
                ResumeLayout();
                Refresh();
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor; 
            }
            set
            {
                borderColor = value;
                Refresh();
            }
        }

        public Color FocusBorderColor
        {
            get
            {
                return focusBorderColor;
            }
            set
            {
                focusBorderColor = value;
                Refresh();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Refresh();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Refresh();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // setup some defaults
            try
            {
                Type type = e.Control.GetType();
                // If either property is missing, GetProperty returns null and the resulting
                // exception is swallowed. A missing BorderStyle therefore also skips the Dock
                // change.
                PropertyInfo borderProp = type.GetProperty("BorderStyle");
                PropertyInfo dockProp = type.GetProperty("Dock");

                borderProp.SetValue(e.Control, BorderStyle.None, null);
                dockProp.SetValue(e.Control, DockStyle.Fill, null);
            }
            catch
            { }

            RegisterEvents(e.Control, true);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            RegisterEvents(e.Control, false);
        }

        /// <summary>
        /// Walks the whole subtree, children first. Removing handlers with a newly created delegate
        /// works because delegates compare by target and method.
        /// </summary>
        private void RegisterEvents(Control c, bool register)
        {
            if (c != null)
            {
                foreach (Control a in c.Controls)
                {
                    RegisterEvents(a, register);
                }

                if (register)
                {
                    c.GotFocus += new EventHandler(Control_GotFocus);
                    c.LostFocus += new EventHandler(Control_LostFocus);
                    c.ControlAdded += new ControlEventHandler(Control_ControlAdded);
                    c.ControlRemoved += new ControlEventHandler(Control_ControlRemoved);
                }
                else
                {
                    c.GotFocus -= new EventHandler(Control_GotFocus);
                    c.LostFocus -= new EventHandler(Control_LostFocus);
                    c.ControlAdded -= new ControlEventHandler(Control_ControlAdded);
                    c.ControlRemoved -= new ControlEventHandler(Control_ControlRemoved);
                }
            }
        }

        /// <summary>
        /// The sender is the control whose child collection changed; it and its descendants go back
        /// through RegisterEvents.
        /// </summary>
        private void Control_ControlRemoved(object sender, ControlEventArgs e)
        {
            RegisterEvents(sender as Control, false);
        }

        private void Control_ControlAdded(object sender, ControlEventArgs e)
        {
            RegisterEvents(sender as Control, true);
        }

        /// <summary>
        /// Hidden as private so that layout padding on this type is set only through BorderWidth.
        /// </summary>
        new private Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            Refresh();
        }

        private void Control_LostFocus(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// The normal frame colour is used for both the background and the unfocused frame.
        /// ContainsFocus also counts focus held by descendants.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color c = borderColor;
            Color baseBackgroundColor = borderColor;
            Rectangle clientRect = ClientRectangle;

            if (ContainsFocus)
            {
                c = focusBorderColor;
            }

            e.Graphics.Clear(baseBackgroundColor);   // clear the rectangle

            // The pen is centred on the rectangle's edges, so insetting by half the width keeps
            // the stroke inside the client area. Example: width 4 on a 100x50 client gives the
            // rectangle (2,2,96,46).
            clientRect.X += BorderWidth/2;
            clientRect.Y += BorderWidth/2;
            clientRect.Width -= BorderWidth;
            clientRect.Height -= BorderWidth;
            using (Pen borderPen = new(c, BorderWidth))
            {
                e.Graphics.DrawRectangle(borderPen, clientRect);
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

        /// <summary>
        /// Designer-style setup: DPI scaling, a transparent background, no outer margin and a
        /// default 345x150 size.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Margin = new Padding(0);
            Name = "FocusablePanel";
            Size = new Size(345, 150);
            ResumeLayout(false);
        }
    }
}
