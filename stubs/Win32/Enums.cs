// Managed stand-in for the Windows API: enumerations and message constants.
using System;

namespace Win32
{
	public static class API
	{
		public const int EM_SETSEL = 0x00B1;
		public const int SB_HORZ = 0;
		public const int SB_VERT = 1;
		public const int TVM_GETEDITCONTROL = 0x110F;
		public const int WM_KEYDOWN = 0x0100;
	}

	/// <summary>
	/// GDI font weights (FW_*): 400 normal, 700 bold; 0 lets the face decide.
	/// </summary>
	public enum FontWeightEnum
	{
	}

	public enum FontCharSet : byte
	{
		DefaultCharset = 1,
	}

	public enum FontQuality : byte
	{
		ClearType = 5,
	}

	public enum ExtTextOutOption
	{
		ClipOpaque = 0x0006,	// ETO_CLIPPED | ETO_OPAQUE
	}

	public enum DeviceCapTechnology
	{
		/// <summary>
		/// Windows also defines DT_PLOTTER 0, DT_RASDISPLAY 1 and DT_RASCAMERA 3, which this stub
		/// enum lacks.
		/// </summary>
		DT_RASPRINTER = 2,
	}

	public enum SetBkMode
	{
		TRANSPARENT = 1,
	}

	[Flags]
	public enum DrawTextFlags : uint
	{
		DT_LEFT = 0x0000,
		DT_CENTER = 0x0001,
		DT_VCENTER = 0x0004,
		DT_SINGLELINE = 0x0020,
		DT_NOPREFIX = 0x0800,
		DT_END_ELLIPSIS = 0x8000,
		Center = DT_CENTER,
		VerticalCenter = DT_VCENTER,
		SingleLine = DT_SINGLELINE,
	}

	public enum CDN
	{
		CDN_INITDONE = -601,
		CDN_SELCHANGE = -602,
		CDN_FOLDERCHANGE = -603,
		CDN_FILEOK = -606,
	}

	public enum WM
	{
		WM_DESTROY = 0x0002,
		WM_SIZE = 0x0005,
		WM_SHOWWINDOW = 0x0018,
		WM_NOTIFY = 0x004E,
		WM_INITDIALOG = 0x0110,
		WM_SIZING = 0x0214,
	}
}
