/*
 * Starts drag operations from a WinForms control and handles file drops onto it. The constructor
 * hooks mouse-down, mouse-up and feedback events, and the four drag-target events when file drops
 * are allowed. Mouse movement is not hooked, so the owner must forward its MouseMove to
 * HandleMouseMove. A drag begins only when the control implements IDragEnabledControl, the left
 * button went down on it, and the pointer has moved far enough or the button has been held long
 * enough. The two feedback cursors are built once per drag and destroyed after DoDragDrop returns,
 * and incoming drags get their effect from the control's GetDropEffect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Suitcase.Utils;

using Quavavan.CoreServices;

namespace Suitcase.BaseControls
{
    public class DragDropController
    {
        /// <summary>
        /// Image drawn into both drag cursors; the controller never disposes it.
        /// </summary>
        Bitmap cursorImage;
        /// <summary>
        /// Where the left button went down, in client coordinates; it is reset to Point.Empty when
        /// the press ends or a drag finishes.
        /// </summary>
        Point mouseDownPosition = Point.Empty;
        Control control;
        bool mouseDown;
        /// <summary>
        /// Environment.TickCount at the left-button press, which ShouldBeginDrag uses to measure
        /// how long the button has been held.
        /// </summary>
        int dragTimer;
        /// <summary>
        /// Built lazily by InitDragCursors; dragCursorPlus is shown for Copy or Move effects and
        /// dragCursor for any other effect.
        /// </summary>
        Cursor dragCursor;
        Cursor dragCursorPlus;
        /// <summary>
        /// Milliseconds the button must be held before a drag starts even without movement.
        /// </summary>
        readonly int kDragClickDelay = 750;
        
        public DragDropController(Control control, Bitmap cursorImage, bool allowFileDrop)
        {
            this.control = control;
            this.cursorImage = cursorImage;

            this.control.MouseDown += new MouseEventHandler(Control_MouseDown);
            this.control.MouseUp += new MouseEventHandler(Control_MouseUp);
            this.control.GiveFeedback += new GiveFeedbackEventHandler(Control_GiveFeedback);

            if (allowFileDrop)
            {
                this.control.DragEnter += new DragEventHandler(Control_DragEnter);
                this.control.DragDrop += new DragEventHandler(Control_DragDrop);
                this.control.DragOver += new DragEventHandler(Control_DragOver);
                this.control.DragLeave += new EventHandler(Control_DragLeave);
            }
        }

        /// <summary>
        /// Returns true only when a drag was started, which by then has also ended.
        /// </summary>
        public bool HandleMouseMove(MouseEventArgs e)
        {
            IDragEnabledControl dragControl = control as IDragEnabledControl;
            bool result = false;
            // The checks run left to right, so AllowDrag is asked only after the button, distance
            // and time tests pass.
            if (dragControl != null && IsDragMouseButton(e.Button) && ShouldBeginDrag(e.Location) && dragControl.AllowDrag(e.Location))
            {
                // A null payload cancels the drag and leaves the press state untouched, so the
                // next move tries again.
                DragData data = dragControl.GetDragDropData();
                if (data != null)
                {
                    // DoDragDrop blocks until the drop or cancel, so the reset below runs after
                    // the drag is over. The next drag then rebuilds its cursors with a fresh item
                    // count.
                    control.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
                    mouseDown = false;
                    mouseDownPosition = Point.Empty;
                    CleanupDragCursors();
                    result = true;
                }
            }

            return result;
        }

        public bool IsMouseDown { get { return mouseDown; } set { mouseDown = value; } }
        public Point MouseDownPosition { get { return mouseDownPosition; } set { mouseDownPosition = value; } }

        private void Control_DragLeave(object sender, EventArgs e)
        {
            DragDropHelper helper = new();
            IDropTargetHelper dth = (IDropTargetHelper)helper;
            dth.DragLeave();
        }

        private void Control_DragOver(object sender, DragEventArgs e)
        {
            DragDropHelper helper = new();
            IDropTargetHelper dth = (IDropTargetHelper)helper;
            control.PointToClient(new System.Drawing.Point(e.X, e.Y));
            // Sets e.Effect from the control before the helper receives it.
            GetDragProperties(ref e, out Win32.POINT point);
            dth.DragOver(ref point, (int)e.Effect);
        }

        private void Control_DragDrop(object sender, DragEventArgs e)
        {
            DragDropHelper helper = new();
            IDropTargetHelper dth = (IDropTargetHelper)helper;
            control.PointToClient(new System.Drawing.Point(e.X, e.Y));
            GetDragProperties(ref e, out Win32.POINT point);
            dth.Drop((System.Runtime.InteropServices.ComTypes.IDataObject)e.Data, ref point, (int)e.Effect);
        }
            
        /// <summary>
        /// The effect starts at None, so drags without the FileDrop format are refused on entry.
        /// For file drops, GetDragProperties replaces it with the control's choice.
        /// </summary>
        private void Control_DragEnter(object sender, DragEventArgs e)
        {
            bool acceptableData = e.Data.GetDataPresent(DataFormats.FileDrop);
            e.Effect = DragDropEffects.None;

            if (acceptableData)
            {
                DragDropHelper helper = new();
                IDropTargetHelper dth = (IDropTargetHelper)helper;
                GetDragProperties(ref e, out Win32.POINT point);
                dth.DragEnter(control.Handle, (System.Runtime.InteropServices.ComTypes.IDataObject)e.Data, ref point, (int)e.Effect);
            }
        }

        /// <summary>
        /// Replaces the system cursors with drawn ones. The item count comes from the control, or
        /// is 0 when the control does not implement IDragEnabledControl. The count is fixed on the
        /// first feedback of a drag, because InitDragCursors only builds cursors that are missing.
        /// </summary>
        private void Control_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            IDragEnabledControl dragControl = control as IDragEnabledControl;
            Cursor tmpCursor = null;
            e.UseDefaultCursors = false;

            // The bold font is needed only while cursors are built and is disposed at the end of
            // every feedback event.
            using (var dragFontBold = new Font(control.Font, FontStyle.Bold))
            {
                int dragCount = dragControl?.GetDragItemCount() ?? 0;
                InitDragCursors(dragFontBold, dragCount);
                switch (e.Effect)
                {
                    case DragDropEffects.Copy:
                    case DragDropEffects.Move:
                        tmpCursor = dragCursorPlus;
                        break;
                    default:
                        tmpCursor = dragCursor;
                        break;
                }

                if (tmpCursor != Cursor.Current)
                {
                    Cursor.Current = tmpCursor;
                }
            }
        }

        /// <summary>
        /// Releasing the left button ends the press without a drag; other buttons leave the state
        /// alone.
        /// </summary>
        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (IsDragMouseButton(e.Button))
            {
                mouseDown = false;
                mouseDownPosition = Point.Empty;
                dragTimer = 0;
            }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (IsDragMouseButton(e.Button))
            {
                dragTimer = Environment.TickCount;
                mouseDown = true;
                mouseDownPosition = e.Location;
            }
        }

        /// <summary>
        /// Example: pressing at (10,10) and moving to (16,16) gives a distance of about 8.49, above
        /// 8, so the drag starts. Staying at (12,12) starts it only after more than 750 ms. Without
        /// a recorded press the result is false.
        /// </summary>
        private bool ShouldBeginDrag(Point cursorLocation)
        {
            bool result = false;
            if (mouseDown)
            {
                int MIN_DRAG_DISTANCE = 8;
                var clickDelta = Environment.TickCount - dragTimer;

                double a = (double)(cursorLocation.X - mouseDownPosition.X);
                double b = (double)(cursorLocation.Y - mouseDownPosition.Y);
                // Plain Euclidean distance; the Abs calls do not change the squares.
                double distance = Math.Sqrt(Math.Pow(Math.Abs(a), 2) + Math.Pow(Math.Abs(b), 2));

                result = clickDelta > kDragClickDelay || distance > MIN_DRAG_DISTANCE;
            }
            return result;
        }

        /// <summary>
        /// Releases both the native icon handle and the Cursor wrapper, then nulls the fields so
        /// InitDragCursors builds fresh cursors next time.
        /// </summary>
        private void CleanupDragCursors()
        {
            if (dragCursor != null)
            {
                Win32.PInvoke.DestroyIcon(dragCursor.Handle);
                dragCursor.Dispose();
                dragCursor = null;
            }
            if (dragCursorPlus != null)
            {
                Win32.PInvoke.DestroyIcon(dragCursorPlus.Handle);
                dragCursorPlus.Dispose();
                dragCursorPlus = null;
            }
        }

        private void InitDragCursors(Font font, int dragItemCount)
        {
            if (dragCursor == null)
            {
                dragCursor = GraphicsUtils.CreateDragCursor(cursorImage, font, dragItemCount, false);
            }

            if (dragCursorPlus == null)
            {
                dragCursorPlus = GraphicsUtils.CreateDragCursor(cursorImage, font, dragItemCount, true);
            }
        }

        /// <summary>
        /// Copies the event's screen position into a Win32 POINT and sets e.Effect from the
        /// control's GetDropEffect, or to None when the control does not implement
        /// IDragEnabledControl.
        /// </summary>
        private void GetDragProperties(ref DragEventArgs e, out Win32.POINT point)
        {
            System.Drawing.Point p = new(e.X, e.Y);
            IDragEnabledControl dragControl = control as IDragEnabledControl;
            point.X = p.X;
            point.Y = p.Y;

            e.Effect = (DragDropEffects)(dragControl?.GetDropEffect(p, e.Data) ?? DragDropEffects.None);
        }

        /// <summary>
        /// Only the left button records, tests or ends a drag press.
        /// </summary>
        private bool IsDragMouseButton(MouseButtons button)
        {
            return button == MouseButtons.Left;
        }
    }
}
