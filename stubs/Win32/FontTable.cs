// Managed stand-in for the Windows API: the process font table (AddFontResource, RemoveFontResource).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Win32
{
	/// <summary>
	/// Registered files are added to fontconfig's application fonts, which the installed font
	/// collection of libgdiplus draws from (its private collections draw nothing legible).
	/// Fontconfig is brought up to date on the drawing thread, at the next CreateFontIndirect.
	/// </summary>
	public static partial class PInvoke
	{
		private static readonly Dictionary<string, string[]> fontTable = new Dictionary<string, string[]>();
		private static readonly Dictionary<string, List<Face>> faceTable = new Dictionary<string, List<Face>>();
		private static bool fontTableChanged;
		private static bool familyRuleLoaded;
		private static readonly InstalledFontCollection installedFonts = new InstalledFontCollection();

		/// <summary>
		/// Registers a font file so that the faces it holds draw with it. Returns the number of
		/// families added, 0 when the file is not a font.
		/// </summary>
		public static int AddFontResource(string path)
		{
			string[] families;
			using (var collection = new PrivateFontCollection()) {
				try {
					collection.AddFontFile(path);
				} catch (Exception) {
					return 0;
				}
				families = collection.Families.Select(f => f.Name).ToArray();
			}
			if (families.Length == 0)
				return 0;

			lock (fontTable) {
				fontTable[System.IO.Path.GetFullPath(path)] = families;
				faceTable[System.IO.Path.GetFullPath(path)] = ReadFaces(path);
				fontTableChanged = true;
			}
			return families.Length;
		}

		/// <summary>
		/// Takes a file out of the table; false when it was not registered.
		/// </summary>
		public static bool RemoveFontResource(string path)
		{
			lock (fontTable) {
				faceTable.Remove(System.IO.Path.GetFullPath(path));
				if (!fontTable.Remove(System.IO.Path.GetFullPath(path)))
					return false;
				fontTableChanged = true;
				return true;
			}
		}

		/// <summary>
		/// The family for a LOGFONT face name: a registered face's own family, under which
		/// fontconfig lists that face (DejaVu Sans Condensed, not DejaVu Sans), else a registered
		/// family (a face name may also be the family name followed by style words, which add to
		/// the style), else an installed one, else sans serif.
		/// </summary>
		private static FontFamily FindFamily(string faceName, ref FontStyle style)
		{
			faceName = (faceName ?? string.Empty).Trim();
			string family = null;
			lock (fontTable) {
				ApplyFontTable();
				// A face's PostScript or full name stands for its family and style, as Windows resolves it.
				foreach (Face face in faceTable.Values.SelectMany(faces => faces)) {
					if (face.Names.Contains(faceName, StringComparer.OrdinalIgnoreCase)) {
						style |= face.Style;
						faceName = family = face.Family;
						break;
					}
				}
				foreach (string name in fontTable.Values.SelectMany(names => names)) {
					bool match = string.Equals(name, faceName, StringComparison.OrdinalIgnoreCase)
								 || faceName.StartsWith(name + " ", StringComparison.OrdinalIgnoreCase);
					if (match && (family == null || name.Length > family.Length))
						family = name;
				}
			}

			if (family != null) {
				string rest = faceName.Substring(family.Length).ToLowerInvariant();
				if (rest.Contains("bold") || rest.Contains("black") || rest.Contains("heavy"))
					style |= FontStyle.Bold;
				if (rest.Contains("italic") || rest.Contains("oblique"))
					style |= FontStyle.Italic;
				faceName = family;
			}

			try {
				return new FontFamily(faceName);
			} catch (ArgumentException) {
				return FontFamily.GenericSansSerif;
			}
		}

		/// <summary>
		/// One face of a registered file: the names it answers to, its family (name ID 1) and style.
		/// </summary>
		private class Face
		{
			public string[] Names;
			public string Family;
			public FontStyle Style;
		}

		private static List<Face> ReadFaces(string path)
		{
			var faces = new List<Face>();
			try {
				bool collection = System.IO.Path.GetExtension(path).Equals(".ttc", StringComparison.OrdinalIgnoreCase);
				foreach (var d in collection ? SixLabors.Fonts.FontDescription.LoadFontCollectionDescriptions(path) : new[] { SixLabors.Fonts.FontDescription.LoadDescription(path) }) {
					faces.Add(new Face {
						Names = new[] { d.GetNameById(CultureInfo.InvariantCulture, SixLabors.Fonts.WellKnownIds.KnownNameIds.PostscriptName), d.FontNameInvariantCulture },
						Family = d.FontFamilyInvariantCulture,
						Style = (FontStyle)(int)d.Style,
					});
				}
			} catch (Exception) {
			}
			return faces;
		}

		[DllImport("libfontconfig.so.1")]
		private static extern int FcConfigAppFontAddFile(IntPtr config, string file);

		[DllImport("libfontconfig.so.1")]
		private static extern void FcConfigAppFontClear(IntPtr config);

		[DllImport("libfontconfig.so.1")]
		private static extern IntPtr FcConfigGetCurrent();

		[DllImport("libfontconfig.so.1")]
		private static extern bool FcConfigParseAndLoadFromMemory(IntPtr config, string xml, bool complain);

		// libgdiplus names a family, and Pango draws it, by the first family fontconfig gives the
		// matched face; this puts the family asked for first when the face has it, so a family
		// listed second (DejaVu Sans Condensed after DejaVu Sans) draws its own face.
		private const string FamilyAskedFirst = "<fontconfig><match target=\"font\"><test name=\"family\"><name target=\"pattern\">family</name></test>"
			+ "<edit name=\"family\" mode=\"prepend_first\"><name target=\"pattern\">family</name></edit></match></fontconfig>";

		[DllImport("libpangoft2-1.0.so.0")]
		private static extern void pango_fc_font_map_config_changed(IntPtr fontMap);

		/// <summary>
		/// Makes fontconfig's application fonts the files in the table (adding the rule above the
		/// first time) and has the Pango font map of the installed collection (third pointer of
		/// libgdiplus' GpFontCollection) read them again. Called with fontTable locked.
		/// </summary>
		private static void ApplyFontTable()
		{
			if (!fontTableChanged)
				return;
			fontTableChanged = false;
			try {
				FcConfigAppFontClear(IntPtr.Zero);
				foreach (string path in fontTable.Keys)
					FcConfigAppFontAddFile(IntPtr.Zero, path);
				if (!familyRuleLoaded)
					familyRuleLoaded = FcConfigParseAndLoadFromMemory(FcConfigGetCurrent(), FamilyAskedFirst, false);

				var field = typeof(FontCollection).GetField("_nativeFontCollection", BindingFlags.NonPublic | BindingFlags.Instance);
				IntPtr collection = field == null ? IntPtr.Zero : (IntPtr)field.GetValue(installedFonts);
				if (collection != IntPtr.Zero)
					pango_fc_font_map_config_changed(Marshal.ReadIntPtr(collection, 2 * IntPtr.Size));
			} catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) {
			}
		}
	}
}
