using System;

namespace Suitcase.BaseControls
{
    /// <summary>
    /// Drag image helper. The shell's COM helper that draws the dragged image over a drop target is
    /// not to be had here, so nothing is drawn and the cursors of DragDropController show the drag.
    /// </summary>
    public class DragDropHelper : IDropTargetHelper
    {
        public void DragEnter(IntPtr hwndTarget, System.Runtime.InteropServices.ComTypes.IDataObject data, ref Win32.POINT pt, int effect)
        {
        }

        public void DragLeave()
        {
        }

        public void DragOver(ref Win32.POINT pt, int effect)
        {
        }

        public void Drop(System.Runtime.InteropServices.ComTypes.IDataObject data, ref Win32.POINT pt, int effect)
        {
        }

        public void Show(bool show)
        {
        }
    }
}
