/*
 * Checks whether a file carries a valid Authenticode signature from an accepted signer. IsTrusted
 * first asks Windows through the private WinVerifyTrust wrapper. That wrapper copies an action
 * GUID and a WINTRUST_DATA built around a WINTRUST_FILE_INFO into unmanaged buffers held by
 * UnmanagedPointer instances. Only a zero native result leads on to reading the signer certificate
 * and matching its subject text. Nested using scopes release every unmanaged buffer once the
 * native call has returned.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml.Serialization;

using Suitcase.Utils;

using Win32;

namespace Suitcase
{
    internal static class AuthenticodeUtils
    {
        private const uint kSuccess = 0;
        /// <summary>
        /// These are this class's own codes, not Windows codes, so callers can tell a foreign
        /// signer or a thrown exception apart from a native trust failure.
        /// </summary>
        private const uint kError_SignedWithOtherCert = 666;
        private const uint kError_Exception = 667;

        /// <summary>
        /// Returns true only when the native check returns zero and the subject text before "L="
        /// contains one of the three names. Result then holds zero, the native failure code, or one
        /// of the two custom codes.
        /// </summary>
        public static bool IsTrusted(String fileName, out uint result)
        {
            bool trusted = false;
            try
            {
                result = WinVerifyTrust(fileName);
                if(result == kSuccess)
                {
                    X509Certificate cert = X509Certificate.CreateFromSignedFile(fileName);
                    String subject = cert.Subject;
                    String substr1 = "Quavavan";
                    String substr2 = "Dradelin";
                    String substr3 = "Vallania";
                    // Only look at the subject and organization
                    String subString = subject.Substring(0, subject.IndexOf("L="));
                    trusted = subString.Contains(substr1) || subString.Contains(substr2) || subString.Contains(substr3);
                    if(!trusted)
                    {
                        result = kError_SignedWithOtherCert;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including one from reading the certificate, reports the file as
                // untrusted with kError_Exception.
                trusted = false;
                result = kError_Exception;
            }
            return trusted;
        }

        /// <summary>
        /// Returns the raw native status, where zero means the signature verified. The nested using
        /// blocks keep the file info and both buffers alive through the native call and free them
        /// in reverse order afterwards.
        /// </summary>
        private static uint WinVerifyTrust(String fileName)
        {
            Guid action = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            uint result = 0;
            using (WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO(fileName, Guid.Empty))
            {
                using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
                {
                    using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
                    {
                        WINTRUST_DATA wvtData = new WINTRUST_DATA(fileInfo);
                        Marshal.StructureToPtr(action, guidPtr, true);
                        Marshal.StructureToPtr(wvtData, wvtDataPtr, true);
                        // The UnmanagedPointer arguments convert implicitly to their raw
                        // addresses.
                        result = Win32.PInvoke.WinVerifyTrust(IntPtr.Zero, guidPtr, wvtDataPtr);
                    }
                }
            }

            return result;
        }

    }

    /// <summary>
    /// Managed mirror of the native file-info structure, with cbStruct carrying its own marshaled
    /// size. It owns the optional known-subject GUID buffer, which Dispose releases.
    /// </summary>
    internal struct WINTRUST_FILE_INFO : IDisposable
    {
        public uint cbStruct;
        [MarshalAs(UnmanagedType.LPTStr)]
        private string pcwszFilePath;
        private IntPtr hFile;
        private IntPtr pgKnownSubject;

        public WINTRUST_FILE_INFO(String fileName, Guid subject)
        {
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            pcwszFilePath = fileName;
            // An empty GUID leaves pgKnownSubject zero, so nothing is allocated and Dispose has
            // nothing to free. The WinVerifyTrust wrapper here passes Guid.Empty.
            if(subject != Guid.Empty)
            {
                pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
            }
            else
            {
                pgKnownSubject = IntPtr.Zero;
            }
            hFile = IntPtr.Zero;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(pgKnownSubject);
            }
        }

        #endregion
    }

    /// <summary>
    /// Owns one unmanaged block and frees it with the function that matches how it was allocated.
    /// The finalizer covers the case where Dispose is never called.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr ptr;
        private AllocMethod allocator;

        internal UnmanagedPointer(IntPtr ptr, AllocMethod method)
        {
            this.allocator = method;
            this.ptr = ptr;
        }
        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (this.ptr != IntPtr.Zero)
            {
                if (this.allocator == AllocMethod.HGlobal)
                {
                    Marshal.FreeHGlobal(this.ptr);
                }
                else if (this.allocator == AllocMethod.CoTaskMem)
                {
                    Marshal.FreeCoTaskMem(this.ptr);
                }
                // Zeroing the field makes a repeated Dispose call, or a later finalizer run, do
                // nothing.
                this.ptr = IntPtr.Zero;
            }
            // After an explicit release the finalizer has no work left, so it is suppressed.
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }
        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion

        /// <summary>
        /// Yields zero after disposal. A null instance throws NullReferenceException here.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.ptr;
        }
    }
}
