// Managed stand-in for the Windows API: structures and delegates.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Win32
{
	public delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);

	public delegate IntPtr OpenFileHookProc(IntPtr hWnd, ushort msg, int wParam, int lParam);

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int X;
		public int Y;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public RECT(Rectangle r)
		{
			Left = r.Left;
			Top = r.Top;
			Right = r.Right;
			Bottom = r.Bottom;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SIZE
	{
		public int Width;
		public int Height;

		public SIZE(int cx, int cy)
		{
			Width = cx;
			Height = cy;
		}

		public static explicit operator Size(SIZE s)
		{
			return new Size(s.Width, s.Height);
		}
	}

	/// <summary>
	/// This stub holds three separate byte fields. The Win32 COLORREF is one 32-bit value.
	/// </summary>
	public struct COLORREF
	{
		public byte red;
		public byte green;
		public byte blue;

		public COLORREF(byte r, byte g, byte b)
		{
			red = r;
			green = g;
			blue = b;
		}
	}

	/// <summary>
	/// This stub has only six fields and a plain string face name. The Win32 LOGFONT also has
	/// width, escapement, orientation, underline, strike-out, precision, and pitch-and-family
	/// fields, and a fixed-size face name array.
	/// </summary>
	public struct LOGFONT
	{
		public int lfHeight;
		public FontWeightEnum lfWeight;
		public bool lfItalic;
		public FontCharSet lfCharSet;
		public FontQuality lfQuality;
		public string lfFaceName;
	}

	public struct ABCFloat
	{
		public float abcfA;
		public float abcfB;
		public float abcfC;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct IconInfo
	{
		public bool fIcon;
		public int xHotspot;
		public int yHotspot;
		public IntPtr hbmMask;
		public IntPtr hbmColor;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct OpenFileName
	{
		public int lStructSize;
		public IntPtr hwndOwner;
		public IntPtr hInstance;
		public IntPtr lpstrFilter;
		public IntPtr lpstrFile;
		public int nMaxFile;
		public IntPtr lpstrFileTitle;
		public int nMaxFileTitle;
		public IntPtr lpstrInitialDir;
		public IntPtr lpstrTitle;
		public int Flags;
		public IntPtr lpstrDefExt;
		public OpenFileHookProc lpfnHook;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct NMHDR
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public int code;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct OfNotify
	{
		public NMHDR hdr;
		public IntPtr lpOFN;
		public IntPtr pszFile;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CWPSTRUCT
	{
		public IntPtr lparam;
		public IntPtr wparam;
		public int message;
		public IntPtr hwnd;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct CWPRETSTRUCT
	{
		public IntPtr lResult;
		public IntPtr lParam;
		public IntPtr wParam;
		public int message;
		public IntPtr hwnd;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct LV_ITEM
	{
		public uint mask;
		public int iItem;
		public int iSubItem;
		public uint state;
		public uint stateMask;
		public IntPtr pszText;
		public int cchTextMax;
		public int iImage;
		public IntPtr lParam;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct NMLVDISPINFO
	{
		public NMHDR hdr;
		public LV_ITEM item;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct DlgTemplate
	{
		public uint style;
		public uint dwExtendedStyle;
		public ushort cdit;
		public short x;
		public short y;
		public short cx;
		public short cy;
	}
}
