// Managed stand-in for the Windows API: the Open File common dialog (comdlg32) and window hooks (user32).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Win32
{
	/// <summary>
	/// GetOpenFileName shows a Windows Forms OpenFileDialog. There is no native dialog for a hook
	/// to watch, so once the user has chosen, the hook and the WH_CALLWNDPROC hooks are sent what
	/// the Windows dialog sends them (init, folder change, selection, file OK, destroy) from a
	/// stand-in dialog whose list holds the chosen files, all selected; SendMessage answers its
	/// folder and list queries.
	/// </summary>
	public static partial class PInvoke
	{
		public const int WH_CALLWNDPROCRET = 12;
		private const int WH_CALLWNDPROC = 4;

		private const int OFN_ENABLEHOOK = 0x00000020;
		private const int OFN_ALLOWMULTISELECT = 0x00000200;
		private const int OFN_PATHMUSTEXIST = 0x00000800;
		private const int OFN_FILEMUSTEXIST = 0x00001000;
		private const int CDM_GETFOLDERPATH = 0x0466;
		private const int LVM_GETNEXTITEM = 0x100C;
		private const int LVM_GETSELECTEDCOUNT = 0x1032;
		private const int LVM_GETITEMW = 0x104B;
		private const int LVIF_TEXT = 0x0001;
		private const int LVN_ITEMCHANGED = -101;
		private const string ShellViewClassName = "SHELLDLL_DefView";

		// Handles of the stand-in dialog: far above the X resource IDs that Windows Forms uses.
		private static readonly IntPtr fileDialogHandle = new IntPtr(0x7FFF0010);
		private static readonly IntPtr fileDialogChild = new IntPtr(0x7FFF0011);
		private static readonly IntPtr fileDialogShellView = new IntPtr(0x7FFF0012);
		private static readonly IntPtr fileDialogList = new IntPtr(0x7FFF0013);

		private class FileDialogState
		{
			public string Folder;
			public string[] Names;
		}

		private static FileDialogState fileDialog;

		private static readonly Dictionary<int, KeyValuePair<int, HookProc>> hooks = new Dictionary<int, KeyValuePair<int, HookProc>>();
		private static int lastHook;

		public static int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId)
		{
			if (lpfn == null)
				return 0;
			lock (hooks) {
				hooks[++lastHook] = new KeyValuePair<int, HookProc>(idHook, lpfn);
				return lastHook;
			}
		}

		public static bool UnhookWindowsHookEx(int hHook)
		{
			lock (hooks)
				return hooks.Remove(hHook);
		}

		/// <summary>
		/// Each hook is called by the stand-in in turn, so there is no next hook to call.
		/// </summary>
		public static int CallNextHookEx(int hHook, int nCode, IntPtr wParam, IntPtr lParam)
		{
			return 0;
		}

		public static bool GetOpenFileName(ref OpenFileName ofn)
		{
			string[] paths;
			using (var dialog = new OpenFileDialog()) {
				dialog.Title = ofn.lpstrTitle == IntPtr.Zero ? string.Empty : Marshal.PtrToStringUni(ofn.lpstrTitle);
				dialog.Filter = ReadFilter(ofn.lpstrFilter);
				if (ofn.lpstrInitialDir != IntPtr.Zero)
					dialog.InitialDirectory = Marshal.PtrToStringUni(ofn.lpstrInitialDir);
				dialog.Multiselect = (ofn.Flags & OFN_ALLOWMULTISELECT) != 0;
				dialog.CheckFileExists = (ofn.Flags & OFN_FILEMUSTEXIST) != 0;
				dialog.CheckPathExists = (ofn.Flags & OFN_PATHMUSTEXIST) != 0;

				Control owner = Control.FromHandle(ofn.hwndOwner);
				paths = (owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner)) == DialogResult.OK ? dialog.FileNames : null;
			}

			if ((ofn.Flags & OFN_ENABLEHOOK) != 0 && ofn.lpfnHook != null)
				RunFileDialogHook(ofn.lpfnHook, paths);

			return paths != null && WriteFileNames(ref ofn, paths);
		}

		private static void RunFileDialogHook(OpenFileHookProc hook, string[] paths)
		{
			fileDialog = new FileDialogState();
			if (paths != null && paths.Length > 0) {
				fileDialog.Folder = Path.GetDirectoryName(paths[0]);
				fileDialog.Names = Array.ConvertAll(paths, Path.GetFileName);
			} else {
				fileDialog.Names = new string[0];
			}

			// The hook's lParam is 32 bits wide, so the notification is kept in the low 2 GB.
			int size = Marshal.SizeOf(typeof(OfNotify));
			IntPtr notify = AllocLow(size);
			try {
				hook(fileDialogChild, (ushort)WM.WM_INITDIALOG, 0, 0);
				if (notify != IntPtr.Zero) {
					SendFileDialogNotify(hook, notify, CDN.CDN_INITDONE);
					if (paths != null) {
						SendFileDialogNotify(hook, notify, CDN.CDN_FOLDERCHANGE);
						CallWndProcHooks(fileDialogShellView, (int)WM.WM_NOTIFY, fileDialogList, LVN_ITEMCHANGED);
						SendFileDialogNotify(hook, notify, CDN.CDN_SELCHANGE);
						SendFileDialogNotify(hook, notify, CDN.CDN_FILEOK);
					}
				}
				hook(fileDialogChild, (ushort)WM.WM_DESTROY, 0, 0);
			} finally {
				FreeLow(notify, size);
				fileDialog = null;
			}
		}

		private static void SendFileDialogNotify(OpenFileHookProc hook, IntPtr notify, CDN code)
		{
			var ofNotify = new OfNotify { hdr = new NMHDR { hwndFrom = fileDialogHandle, code = (int)code } };
			Marshal.StructureToPtr(ofNotify, notify, false);
			hook(fileDialogChild, (ushort)WM.WM_NOTIFY, 0, notify.ToInt32());
		}

		/// <summary>
		/// Gives the WH_CALLWNDPROC hooks a WM_NOTIFY that a child sends to a stand-in window.
		/// </summary>
		private static void CallWndProcHooks(IntPtr hWnd, int message, IntPtr from, int code)
		{
			var procs = new List<HookProc>();
			lock (hooks) {
				foreach (var hook in hooks.Values) {
					if (hook.Key == WH_CALLWNDPROC)
						procs.Add(hook.Value);
				}
			}

			IntPtr nmhdr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NMHDR)));
			IntPtr cwp = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CWPSTRUCT)));
			try {
				Marshal.StructureToPtr(new NMHDR { hwndFrom = from, code = code }, nmhdr, false);
				Marshal.StructureToPtr(new CWPSTRUCT { hwnd = hWnd, message = message, lparam = nmhdr }, cwp, false);
				foreach (HookProc proc in procs)
					proc(0, IntPtr.Zero, cwp);
			} finally {
				Marshal.FreeHGlobal(cwp);
				Marshal.FreeHGlobal(nmhdr);
			}
		}

		/// <summary>
		/// Folder and list queries to the stand-in dialog; 0 for any other window.
		/// </summary>
		private static IntPtr FileDialogMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			FileDialogState state = fileDialog;
			if (state == null)
				return IntPtr.Zero;

			if (hWnd == fileDialogHandle && msg == CDM_GETFOLDERPATH)
				return (IntPtr)WriteAutoText(state.Folder ?? string.Empty, lParam, (int)wParam);

			if (hWnd != fileDialogList)
				return IntPtr.Zero;

			switch (msg) {
				case LVM_GETSELECTEDCOUNT:
					return (IntPtr)state.Names.Length;
				case LVM_GETNEXTITEM:
					int next = Math.Max(-1, (int)wParam) + 1;
					return (IntPtr)(next < state.Names.Length ? next : -1);
				case LVM_GETITEMW:
					var item = (LV_ITEM)Marshal.PtrToStructure(lParam, typeof(LV_ITEM));
					if ((item.mask & LVIF_TEXT) == 0 || item.iItem < 0 || item.iItem >= state.Names.Length)
						return IntPtr.Zero;
					WriteAutoText(state.Names[item.iItem], item.pszText, item.cchTextMax);
					return (IntPtr)1;
				default:
					return IntPtr.Zero;
			}
		}

		/// <summary>
		/// Writes text in the platform's default characters, which the callers read back with
		/// Marshal.PtrToStringAuto; returns the characters needed with the terminator.
		/// </summary>
		private static int WriteAutoText(string text, IntPtr buffer, int maxChars)
		{
			if (buffer == IntPtr.Zero || maxChars <= 0)
				return text.Length + 1;

			if (Marshal.SystemDefaultCharSize == 2) {
				string s = (text.Length < maxChars ? text : text.Substring(0, maxChars - 1)) + "\0";
				Marshal.Copy(s.ToCharArray(), 0, buffer, s.Length);
			} else {
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				int length = Math.Min(bytes.Length, maxChars - 1);
				Marshal.Copy(bytes, 0, buffer, length);
				Marshal.WriteByte(buffer, length, 0);
			}
			return text.Length + 1;
		}

		/// <summary>
		/// lpstrFile gets the full path for one file, else the folder then each name, every one
		/// ended by a null and the list by another; false (FNERR_BUFFERTOOSMALL) when they do not fit.
		/// </summary>
		private static bool WriteFileNames(ref OpenFileName ofn, string[] paths)
		{
			string result = paths.Length == 1
						  ? paths[0] + "\0"
						  : Path.GetDirectoryName(paths[0]) + "\0" + string.Join("\0", Array.ConvertAll(paths, Path.GetFileName)) + "\0";
			result += "\0";
			if (ofn.lpstrFile == IntPtr.Zero || result.Length > ofn.nMaxFile)
				return false;
			Marshal.Copy(result.ToCharArray(), 0, ofn.lpstrFile, result.Length);
			return true;
		}

		/// <summary>
		/// "Name\0pattern\0…\0\0" becomes the Windows Forms "Name|pattern|…".
		/// </summary>
		private static string ReadFilter(IntPtr filter)
		{
			var parts = new List<string>();
			if (filter != IntPtr.Zero) {
				for (IntPtr p = filter; ; ) {
					string part = Marshal.PtrToStringUni(p);
					if (string.IsNullOrEmpty(part))
						break;
					parts.Add(part);
					p = IntPtr.Add(p, (part.Length + 1) * 2);
				}
			}
			if (parts.Count % 2 != 0)
				parts.RemoveAt(parts.Count - 1);
			return string.Join("|", parts);
		}

		[DllImport("libc", EntryPoint = "mmap")]
		private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

		[DllImport("libc", EntryPoint = "munmap")]
		private static extern int munmap(IntPtr addr, UIntPtr length);

		/// <summary>
		/// Memory whose address fits in a positive int, IntPtr.Zero when there is none.
		/// </summary>
		private static IntPtr AllocLow(int size)
		{
			if (IntPtr.Size == 4)
				return Marshal.AllocHGlobal(size);
			try {
				const int PROT_READ_WRITE = 3, MAP_PRIVATE = 0x02, MAP_ANONYMOUS = 0x20, MAP_32BIT = 0x40;
				IntPtr block = mmap(IntPtr.Zero, (UIntPtr)(uint)size, PROT_READ_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, IntPtr.Zero);
				if (block.ToInt64() > 0 && block.ToInt64() <= int.MaxValue)
					return block;
				if (block.ToInt64() != -1)
					munmap(block, (UIntPtr)(uint)size);
			} catch (Exception) {
			}
			return IntPtr.Zero;
		}

		private static void FreeLow(IntPtr block, int size)
		{
			if (block == IntPtr.Zero)
				return;
			if (IntPtr.Size == 4)
				Marshal.FreeHGlobal(block);
			else
				munmap(block, (UIntPtr)(uint)size);
		}
	}
}
