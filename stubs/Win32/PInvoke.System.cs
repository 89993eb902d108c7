// Managed stand-in for the Windows API: process, file, icon and trust calls (kernel32, user32, wintrust).
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Win32
{
	public static partial class PInvoke
	{
		public const int ATTACH_PARENT_PROCESS = -1;

		/// <summary>
		/// The process already writes to the terminal it was started from.
		/// </summary>
		public static bool AttachConsole(int dwProcessId)
		{
			return dwProcessId == ATTACH_PARENT_PROCESS;
		}

		public static int GetCurrentThreadId()
		{
			return Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>
		/// Reads the PE header: SCS_32BIT_BINARY (0) for x86, SCS_64BIT_BINARY (6) for x64;
		/// false for a file that is not a Windows executable.
		/// </summary>
		public static bool GetBinaryType(string lpApplicationName, out uint lpBinaryType)
		{
			const uint SCS_32BIT_BINARY = 0, SCS_64BIT_BINARY = 6;
			lpBinaryType = 0;
			try {
				using (var reader = new BinaryReader(File.OpenRead(lpApplicationName))) {
					if (reader.ReadUInt16() != 0x5A4D)	// MZ
						return false;
					reader.BaseStream.Position = 0x3C;
					reader.BaseStream.Position = reader.ReadInt32();
					if (reader.ReadUInt32() != 0x00004550)	// PE\0\0
						return false;
					switch (reader.ReadUInt16()) {
						case 0x014C: lpBinaryType = SCS_32BIT_BINARY; return true;
						case 0x8664: lpBinaryType = SCS_64BIT_BINARY; return true;
						default: return false;
					}
				}
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Windows named pipes and devices do not exist here: INVALID_HANDLE_VALUE.
		/// </summary>
		public static SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template)
		{
			return new SafeFileHandle(new IntPtr(-1), false);
		}

		/// <summary>
		/// There is no Authenticode store: TRUST_E_NOSIGNATURE, as for an unsigned file.
		/// </summary>
		public static uint WinVerifyTrust(IntPtr hwnd, IntPtr pgActionID, IntPtr pWVTData)
		{
			return 0x800B0100;
		}

		/// <summary>
		/// Icon handles from Bitmap.GetHicon are not GDI icons here, so there is nothing to read,
		/// make or destroy.
		/// </summary>
		public static bool GetIconInfo(IntPtr hIcon, ref IconInfo info)
		{
			return false;
		}

		public static IntPtr CreateIconIndirect(ref IconInfo info)
		{
			return IntPtr.Zero;
		}

		public static bool DestroyIcon(IntPtr hIcon)
		{
			return false;
		}
	}
}
