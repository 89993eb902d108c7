using System.Windows.Forms;
using System.Drawing;

namespace Suitcase
{
  /// <summary>
  /// Interface colours computed on each access. Several are derived from others, so changing a base
  /// colour also changes the ones built from it.
  /// </summary>
  public static class SuitcaseColors
  {
    // Properly light gray same as right pane background
    private static Color LightGray { get { return Color.FromArgb(0xE2, 0xE2, 0xE2); } }

    // Light border between tiles
    public static Color TileBorder { get { return LightGray; } }

    public static Color TileBorderColorDragSelected { get { return Color.FromArgb(0xEB, 0xEA, 0xEB); } }

    // Light border around mouse-over tiles
    private static Color DarkGray { get { return Color.FromArgb(0xC1, 0xC2, 0xC2 ); } }
    /// <summary>
    /// Focused tile borders follow the focused selection background.
    /// </summary>
    public static Color TileBorderColorFocused { get { return ListItemSelectedBackgroundFocused; } }
    /// <summary>
    /// The same colour at alpha 127, about half transparent.
    /// </summary>
    public static Color TileBorderColorNotFocused { get { return Color.FromArgb(127, ListItemSelectedBackgroundFocused); } }

    // Keyboard selected tiles
    public static Color ListItemKeyboardFocusRect { get { return LightGray; } }

    public static Color ListItemSelectedBackgroundNotFocused { get { return Color.FromArgb(237, 255, 255); } }
    public static Color ListItemSelectedBackgroundFocused { get { return Color.FromArgb(179, 255, 255); } }
    /// <summary>
    /// Built from ListItemSelectedBorder, which is itself a darkened form of the unfocused
    /// selection background.
    /// </summary>
    public static Color ListItemSelectedBorderNotFocused { get { return ControlPaint.LightLight(ListItemSelectedBorder); } }

    public static Color ListItemSelectedBorder { get { return ControlPaint.Dark(ListItemSelectedBackgroundNotFocused); } }

    // Shading color for grid and list views
    public static Color DarkRowColor { get { return ControlPaint.LightLight(Color.LightGray); } }

    // Text colors
    public static Color PreviewFamilyNameText { get { return SuitcaseColors.BlackText; } }

    public static Color UnavailableFontText { get { return Color.FromArgb(0x78, 0x00, 0x00); } }

    // Preview text color for tiles with no glyphs in place of characters
    public static Color DisabledPreviewText { get { return LightGray; } }

    public static Color SortHeaderBackground { get { return Color.LightGray; } }
    public static Color LightRowColor { get { return SystemColors.Window; } }

    public static Color FindHeaderBackground { get { return Color.FromArgb(187, 186, 186); } }
    public static Color QuickFindHeaderText { get { return Color.DarkGray; } }

    public static Color TileFontTypeText { get { return SuitcaseColors.BlackText; } }
    public static Color TileFontTypeBorder { get { return Color.FromArgb(0xAE, 0xAE, 0xB0); } }

    public static Color FamilyBackground { get { return Color.White; } }
    public static Color FamilyBorder { get { return SuitcaseColors.DarkGray; } }

    /// <summary>
    /// The single-argument FromArgb reads the top byte as alpha, so 0xFFB8B8B8 is an opaque grey.
    /// </summary>
    public static Color DarkGrayText { get { return Color.FromArgb(unchecked((int)0xFFB8B8B8)); } }
    public static Color BlackText { get { return Color.Black; } }

  }
}
