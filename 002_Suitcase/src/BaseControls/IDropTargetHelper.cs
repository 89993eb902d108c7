using System;

namespace Suitcase.BaseControls
{
    /// <summary>
    /// The shell's drag image helper on the drop side, in the shell's member order.
    /// </summary>
    public interface IDropTargetHelper
    {
        void DragEnter(IntPtr hwndTarget, System.Runtime.InteropServices.ComTypes.IDataObject data, ref Win32.POINT pt, int effect);
        void DragLeave();
        void DragOver(ref Win32.POINT pt, int effect);
        void Drop(System.Runtime.InteropServices.ComTypes.IDataObject data, ref Win32.POINT pt, int effect);
        void Show(bool show);
    }
}
