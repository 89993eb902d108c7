/*
 * Builds the native argument block for a WinVerifyTrust file check; the constructor fills every
 * field and points the union at one file's info.
 */
using System;
using System.Runtime.InteropServices;

namespace Suitcase
{
    /// <summary>
    /// WinVerifyTrust's description of what to verify, here one file checked without UI or
    /// revocation checks. The file info is copied to native memory that pFile points to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINTRUST_DATA
    {
        /// <summary>
        /// Sequential layout maps each field to its native offset in declaration order, so
        /// reordering fields breaks the call.
        /// </summary>
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public UiChoice dwUIChoice;
        public RevocationCheckFlags fdwRevocationChecks;
        public UnionChoice dwUnionChoice;
        public IntPtr pFile;
        public StateAction dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public TrustProviderFlags dwProvFlags;
        public UIContext dwUIContext;

        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            // The native side reads this as the structure's size, so it is taken from the
            // marshalled size.
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
            pPolicyCallbackData = IntPtr.Zero;
            pSIPClientData = IntPtr.Zero;
            dwUIChoice = UiChoice.NoUI;
            fdwRevocationChecks = RevocationCheckFlags.None;
            dwUnionChoice = UnionChoice.File;
            // Nothing in this struct frees this block; it stays allocated until released with
            // Marshal.FreeHGlobal.
            pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            // fDeleteOld is false because the block is fresh and holds no earlier structure to
            // free.
            Marshal.StructureToPtr(fileInfo, pFile, false);
            dwStateAction = StateAction.Ignore;
            hWVTStateData = IntPtr.Zero;
            pwszURLReference = IntPtr.Zero;
            dwProvFlags = TrustProviderFlags.RevocationCheckNone;
            dwUIContext = UIContext.Execute;
        }
    }
}
