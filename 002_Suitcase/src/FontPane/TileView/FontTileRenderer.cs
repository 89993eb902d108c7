/*
 * Draws a fixed 146×146 font tile and maps mouse positions onto its parts. All geometry comes from
 * ItemClientRectangle: three icons sit in a row from the bottom-right corner, the preview area
 * takes the height left above the icon row and two detail lines, and the name and style lines sit
 * just under the preview. OnPaint draws the border, icons, preview and then the details, and
 * passes the preview's substitution flag back to the item. The preview string is computed once and
 * cached: "Aa" if the font can render it, otherwise up to two renderable characters found by
 * scanning Unicode ranges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
  class FontTileRenderer : TileViewItemRenderer
  {
	//
	//	public properties
	//
	public virtual int PreviewFontSize
	{
	  get;
	  set;
	}
	//
	//	public methods
	//
	public override void SetCursor(Point mousePos)
	{
	  // Get the rect of the activation icon in screen coords
	  //
	  Rectangle activationIconRect = this.GetActivationIconRect();

	  // Get the rect of the favorites icon in screen coords
	  //
	  Rectangle favoritesIconRect = this.GetFavoritesIconRect();

	  // Get the rect of the font info icon in screen coords
	  //
	  Rectangle fontInfoIconRect = this.GetFontInfoIconRect();

	  // Determine the appropriate cursor based on where the
	  // mouse cursor lies
	  //
	  Cursor newCursor = Cursors.Default;

	  // Check if the mouse is over the font activation icon
	  //
	  if (activationIconRect.Contains(mousePos))
	  {
		// Over the activation icon the hand cursor appears only when the font can change its
		// activation state. The favorites and info icons always get it.
		FontTileViewItem item = this.item as FontTileViewItem;
		if (item != null && (item.Font.CanActivate || item.Font.CanDeactivate))
		{
		  newCursor = Cursors.Hand;
		}
	  }
	  else
	  {
		if (favoritesIconRect.Contains(mousePos) ||
			fontInfoIconRect.Contains(mousePos))
		{
		  newCursor = Cursors.Hand;
		}
	  }

	  // Assigns only when the cursor differs from Cursor.Current, which avoids resetting it on
	  // every mouse move.
	  if (newCursor != Cursor.Current)
	  {
		this.view.Cursor = newCursor;
	  }
	}
	//-----
	public override void OnPaint(Rectangle rect, Graphics gdc)
	{
	  bool substitutedPreview = false;
	  //
	  // Adjust the rect for padding
	  //
	  rect.Offset(this.Padding.Left, this.Padding.Top);

	 // base.OnPaint stores the padded rect as ItemBounds. Every Get...Rect call below reads it, so
	 // this must run before any drawing.
	 base.OnPaint (rect, gdc);

	  this.DrawBorder(gdc);
	  this.DrawActivationIcon(gdc);
	  this.DrawFavoriteIcon(gdc);
	  this.DrawFontInfoIcon(gdc);
	  this.DrawPreviewText(gdc, out substitutedPreview);
	  FontTileViewItem item = this.item as FontTileViewItem;
	  if (null != item)
	  {
		// Stored on the item so GetFontNameTextRect can format the name with
		// SubstitutedPreviewFormat.
		item.IsSubstitutedPreview = substitutedPreview;
	  }
	  this.DrawDetailsText(gdc);
	  // The font type badge is drawn only outside the family view.
	  if(!this.view.IsFamilyView)
		this.DrawFontTypeInfo(gdc);
	}
	//-----
	public override int ItemHeight
	{
	  get { return 146; }
	}
	//-----
	public override int ItemWidth
	{
	  get { return 146; }
	}
	//-----
	public override Padding Padding
	{
	  // This padding is applied twice: OnPaint offsets by Left/Top, and ItemClientRectangle
	  // shrinks by Horizontal/Vertical (6) on each side. For example, rect (0,0,146,146) becomes
	  // bounds (3,3,146,146) and client area (9,9,134,134).
	  get {return new Padding(3);}
	}
	//-----
	public virtual Rectangle GetFontNameTextRect()
	{
	  // Assumes the item is a FontTileViewItem. Besides returning the rect, this sets
	  // item.IsFontNameTruncated by measuring the shown name, with the substitution format if
	  // used, against the line width.
	  FontTileViewItem item = this.item as FontTileViewItem;
	  Rectangle previewTextRect = this.GetPreviewTextRect();

	  Rectangle nameTextRect = new Rectangle (0, 0, 0, 0);

	  using (Font fontNameTextFont =
		this.GetDetailsTextFont (kFontNameTextSize))
	  {

		int vPad = -5;
		Rectangle clientRect = this.ItemClientRectangle;
		int lineHeight =
		  this.GetDetailsTextLineHeight (kFontNameTextSize);
		nameTextRect
		  = new Rectangle (clientRect.X,
		  previewTextRect.Bottom + vPad,
		  clientRect.Width, lineHeight);

		String nameText = item.Font.DisplayName;
		if (item.IsSubstitutedPreview)
		{
			nameText = String.Format ( SuitcaseResources.SubstitutedPreviewFormat, nameText);
		}
		int width = TextRenderer.MeasureText (nameText, fontNameTextFont).Width;
		item.IsFontNameTruncated = (nameTextRect.Width < width);
	  }
	  return (nameTextRect);
	}
	//-----
	public virtual Rectangle GetStyleNameTextRect()
	{

	  Rectangle styleTextRect
		= this.GetFontNameTextRect ();

	  using (Font styleNameTextFont =
		this.GetDetailsTextFont (kFontStyleTextSize))
	  {
		// Moves down by the name line's height, not the style line's, matching DrawDetailsText,
		// which offsets by nameLineHeight before drawing the style line.
		int lineHeight =
		  this.GetDetailsTextLineHeight (kFontNameTextSize);
		int width
		  = TextRenderer.MeasureText
			  (this.DetailsTextLineTwo, styleNameTextFont).Width;

		FontTileViewItem item = this.item as FontTileViewItem;

		styleTextRect.Offset (0, lineHeight);
		// Side effect: sets IsStyleNameTruncated from the joined styles text measured in the style
		// font.
		item.IsStyleNameTruncated = (styleTextRect.Width < width);
	  }

	  return styleTextRect;
	}
	//-----
	public virtual Rectangle GetActivationIconRect()
	{
	  Rectangle clientRect = this.ItemClientRectangle;
	  // Sits in the bottom-right corner of the client area, inset by kIconPadding (3). An icon W×H
	  // lands at x = Right - W - 3, y = Bottom - H - 3. Only the size of ActivationIcon_Off is
	  // used, never its pixels.
	  return new Rectangle
		 (clientRect.Right - FontTileRenderer.ActivationIcon_Off.Width
		  - kIconPadding, clientRect.Bottom
		  - FontTileRenderer.ActivationIcon_Off.Height
		  - kIconPadding,
		  FontTileRenderer.ActivationIcon_Off.Width,
		  FontTileRenderer.ActivationIcon_Off.Height);
	}
	//-----
	public virtual Rectangle GetFontInfoIconRect()
	{
		 Rectangle favoritesIconRect = this.GetFavoritesIconRect();

		 // The info icon sits one icon width plus 3 pixels left of the favorites rect. Its size
		 // still comes from the activation icon.
		 favoritesIconRect.Offset(-(favoritesIconRect.Width + kIconPadding), 0);

		 return favoritesIconRect;
	}
	//-----
	public virtual Rectangle GetFavoritesIconRect()
	{
	  Rectangle activationIconRect
		= this.GetActivationIconRect ();
	  // The favorites icon sits one icon width plus 5 pixels (kIconPadding + 2) left of the
	  // activation icon. It reuses the activation icon's size, not the favorites image's.
	  activationIconRect.Offset (-(activationIconRect.Width + kIconPadding + 2) , 0);

	  return activationIconRect;
	}
	//-----
	protected virtual String DetailsTextLineOne
	{
	  get
	  {
		 FontTileViewItem item = this.item as FontTileViewItem;

		 return item.Font.DisplayName;
	  }
	}
	//-----
	public virtual String DetailsTextLineTwo
	{
	  get
	  {
		 FontTileViewItem item = this.item as FontTileViewItem;

		 String detailsTextLineTwo = String.Empty;
		 // Styles are joined with ", "; null Styles gives an empty second line.
		 if (item.Font.Styles != null)
		 {
			detailsTextLineTwo = String.Join(", ", item.Font.Styles);
		 }

		 return detailsTextLineTwo;
	  }
	}
	//-----
	protected virtual void DrawPreviewText(Graphics gdc, out bool substitutedPreview)
	{
	  FontTileViewItem item = this.item as FontTileViewItem;

	  Rectangle previewTextRect = this.GetPreviewTextRect();

	  bool isActivated =
		 PreviewActivationManager.Instance.IsPreviewActivated(item.Font.ID);

	  substitutedPreview = false;

	  // Created lazily on first paint with the PreviewFontSize of that moment. In this class it is
	  // never rebuilt, so later size changes do not reach it.
	  if (this.fontPreview == null)
	  {
		this.fontPreview = new FontPreview(item.Font, this.PreviewFontSize);
	  }

	  // Computed once, and only when the font can preview and is preview-activated. An empty
	  // result is cached too, because only null triggers a retry.
	  if (null == this.previewText && item.Font.CanPreview && isActivated)
	  {
		this.previewText = this.GetRenderableString(gdc);
	  }

	  // The fallback draws kPreviewText in the dialog font when the font cannot preview or no
	  // renderable string was found. A cached string with the font not activated matches neither
	  // branch, so no preview text is drawn.
	  if (!item.Font.CanPreview ||
		  this.previewText == null ||
		  this.previewText.Length == 0)
	  {
		using (Font previewTextFont =
		  this.GetDetailsTextFont(this.PreviewFontSize))
		{
		  // Selected tiles use dark gray; unselected ones use the disabled preview color.
		  Color previewTextColor =
			item.IsSelected ?
			SuitcaseColors.DarkGrayText :
			SuitcaseColors.DisabledPreviewText;
		  // Shortens the area by 10 pixels from the bottom, which raises the vertically centered
		  // placeholder by 5.
		  previewTextRect.Height -= 10;
		  TextRenderer.DrawText
		  (
			gdc,
			kPreviewText,
			previewTextFont,
			previewTextRect,
			previewTextColor,
			TextFormatFlags.EndEllipsis |
			TextFormatFlags.HorizontalCenter |
			TextFormatFlags.NoClipping |
			TextFormatFlags.NoPrefix |
			TextFormatFlags.SingleLine |
			TextFormatFlags.VerticalCenter |
			TextFormatFlags.NoPadding
		  );
		}
	  }
	  else if (isActivated)
	  {
		Win32.DrawTextFlags drawTextFlags =
		  Win32.DrawTextFlags.DT_CENTER |
		  Win32.DrawTextFlags.DT_VCENTER |
		  Win32.DrawTextFlags.DT_SINGLELINE |
		  Win32.DrawTextFlags.DT_NOPREFIX;

	  previewTextRect.Inflate(-2, -2);

		// Drawn in the font itself, black on white, auto-sized horizontally to the preview rect
		// inset by 2 pixels per side.
		this.fontPreview.DrawText
		(
		  gdc,
		  previewText,
		  previewTextRect,
		  drawTextFlags,
		  Color.Black,
		  Color.White,
		  FontPreview.AutoSizeText.Horizontal,
		  0
		);

		substitutedPreview = false;
	  }
	}
	//-----
	protected virtual Rectangle GetPreviewTextRect()
	{
	  // Height = client height minus (icon height + name line height + style line height +
	  // kDetailsVerticalPadding of 5). The preview therefore ends above the detail lines and icon
	  // row.
	  Rectangle clientRect = this.ItemClientRectangle;
	  Rectangle detailIconRect = this.GetActivationIconRect();

	  //
	  // Modified preview text rect does not overlap the
	  // activation icon
	  return new Rectangle
		 (
		   clientRect.X,
		   clientRect.Y,
		   clientRect.Width,
		   clientRect.Height - (detailIconRect.Height +
		  GetDetailsTextLineHeight (kFontNameTextSize) +
			   GetDetailsTextLineHeight (kFontStyleTextSize) +
			   kDetailsVerticalPadding)
		 );
	}

	//-----
	protected virtual void DrawDetailsText(Graphics gdc)
	{
	  Color detailsTextColor = SuitcaseColors.BlackText;
	  int nameLineHeight = 0;

	  Rectangle previewTextRect = this.GetPreviewTextRect();

	  Rectangle detailRect = new Rectangle (0, 0, 0, 0);

	  using (Font nameTextFont =
		this.GetDetailsTextFont (kFontNameTextSize))
	  {

		int vPad = -5;
		Rectangle clientRect = this.ItemClientRectangle;
		nameLineHeight = this.GetDetailsTextLineHeight (kFontNameTextSize);
		detailRect = new Rectangle (clientRect.X, previewTextRect.Bottom + vPad ,
		  clientRect.Width, nameLineHeight);

		// The rendering hint stays set on gdc after this method returns.
		gdc.TextRenderingHint =
		  System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		TextRenderer.DrawText
		(
		  gdc,
		  this.DetailsTextLineOne,
		  nameTextFont,
		  detailRect,
		  detailsTextColor,
		  TextFormatFlags.WordEllipsis
		);
	  }

	  // The style line goes directly below the name line, one name-line height down.
	  detailRect.Offset(0, nameLineHeight);
	  using (Font styleFont =
		this.GetDetailsTextFont(kFontStyleTextSize))
	  {
		TextRenderer.DrawText
		(
		  gdc,
		  this.DetailsTextLineTwo,
		  styleFont,
		  detailRect,
		  detailsTextColor,
		  TextFormatFlags.WordEllipsis
		);
	  }
	}
	//-----
	protected virtual void DrawActivationIcon(Graphics gdc)
	{
	  Rectangle drawRect = this.GetActivationIconRect();
	  FontTileViewItem item = this.item as FontTileViewItem;
	  // The image comes from the font's own state; only the position is fixed here.
	  gdc.DrawImage(item.Font.ActivationIcon, drawRect);
	}
	//-----
	protected virtual void DrawFavoriteIcon(Graphics gdc)
	{
	  Rectangle drawRect = this.GetFavoritesIconRect();

	  Image icon = FontTileRenderer.FavoritesIcon_No;

	  FontTileViewItem item = this.item as FontTileViewItem;
	  if (item != null && item.Font.IsFavorite)
	  {
		icon = FontTileRenderer.FavoritesIcon_Yes;
	  }

	  gdc.DrawImage(icon, drawRect);
	}
	//-----
	protected virtual void DrawFontInfoIcon(Graphics gdc)
	{
	  // The font info icon is not shown in the document font view
	  if (this.IsDocumentFontView == true)
		return;

	  Rectangle drawRect = this.GetFontInfoIconRect();
	  FontTileViewItem item = this.item as FontTileViewItem;
	  // Also hidden for quick match previews; a missing item draws nothing.
	  if (item != null && item.IsQuickMatchPreview != true)
		 gdc.DrawImage(FontTileRenderer.FontInfo, drawRect);
	}
	//-----
	protected Font GetDetailsTextFont(float  textSize)
	{
	  Font textFont;

	  // Each call returns a new Font built from the dialog font's family name, and the caller
	  // disposes it, as every caller here does with using. If the family is null, the generic
	  // sans-serif family is used.
	  FontFamily family = this.GetDetailsTextFontFamily();
	  if (family != null)
	  {
		textFont = new Font(family.Name, textSize);
		family.Dispose();
	  }
	  else
	  {
		textFont = new Font(FontFamily.GenericSansSerif, textSize);
	  }

	  return (textFont);
	}
	//-----
	protected virtual void DrawBorder(Graphics gdc)
	{
	  Rectangle clientRect = this.ItemClientRectangle;

	  Color borderColor = this.GetBorderColor();
	  // A 3-pixel border for selected or drag-selected items, otherwise 1.
	  int borderWidth =
		(
		  this.item.IsSelected || this.item.IsDragSelected ?
		  kBorderWidthSelected : kBorderWidth
		);

	  // The white fill comes first so the border is drawn over it.
	  gdc.FillRectangle(Brushes.White, clientRect);

	  using (Pen pen = new Pen(borderColor, borderWidth))
	  {
		gdc.DrawRectangle(pen, clientRect);
	  }
	}
	//-----
	protected virtual Color GetBorderColor()
	{
	  Color borderColor = SuitcaseColors.TileBorder;
	  // Drag selection overrides selection. A selected tile uses the focused color only while the
	  // view contains focus.
	  if (this.item.IsDragSelected)
	  {
		borderColor = SuitcaseColors.TileBorderColorDragSelected;
	  }
	  else
	  {
		if (this.item.IsSelected)
		{
		  if (this.view.ContainsFocus)
		  {
			 borderColor = SuitcaseColors.TileBorderColorFocused;
		  }
		  else
		  {
			 borderColor = SuitcaseColors.TileBorderColorNotFocused;
		  }
		}
	  }

	  return borderColor;
	}
	//-----
	protected bool IsDocumentFontView
	{
	  get
	  {
		return (ConfigManager.Instance.PreviewMode == PreviewMode.DocumentTile ||
				ConfigManager.Instance.PreviewMode == PreviewMode.DocumentList);
	  }
	}

	//
	//	private methods
	//
	private FontFamily GetDetailsTextFontFamily()
	{
	  return SystemFonts.DialogFont.FontFamily;
	}
	//-----
	private int GetDetailsTextLineHeight(float textSize)
	{
	  int lineHeight = 0;
	  // Creates and disposes a font only to read its Height; this runs several times per paint.
	  using (Font detailsTextFont = this.GetDetailsTextFont(textSize))
	  {
		lineHeight = detailsTextFont.Height;
	  }

	 return lineHeight;
	}
	//-----
	private void DrawFontTypeInfo(Graphics gdc)
	{
	  Rectangle tileRect = this.ItemClientRectangle;
	  FontTileViewItem item = this.item as FontTileViewItem;

	  if (item != null)
	  {
		String fontTypeText = item.Font.FontTypeShortName;
		Size fontTypeSize = LabelRenderer.GetSize(fontTypeText, kFontTypeTextSize, 0);
		// The badge sits in the bottom-left corner, kIconPadding + 1 (4) pixels in from the left
		// and bottom edges.
		Point fontTypeLocation = new Point(tileRect.Left + kIconPadding + 1, tileRect.Bottom - kIconPadding - fontTypeSize.Height - 1);

		LabelRenderer.Render(gdc, fontTypeLocation, fontTypeText, kFontTypeTextSize, fontTypeSize, SuitcaseColors.TileFontTypeText, SuitcaseColors.TileFontTypeBorder, LabelRenderer.HorizontalTextAlign.Center);
	  }
	}
	//
	//
	private void GetUpto2CharactersInRange(Graphics gdc, int start, int end, ref int count, ref String text)
	{
	  // Walks code points from start to end inclusive, in either direction. It appends up to two
	  // that are not control, whitespace, separator, listed format or space code points or
	  // surrogates, and that the font can render. count is shared across calls, so once it reaches
	  // 2 every later call returns at once. Example: 65..90 gives offset 26 and walks A through Z.
	  if (count < 2)
	  {
		int currChar = start;
		int offset = 1;

		if (end > start)
		{
		  offset = end - start + 1;
		}
		else if (start > end)
		{
		  offset = start - end + 1;
		}

		for (int i = 0; i < offset; i++)
		{
		  bool isControl = false;

		  if (currChar == 32 /* space */ || currChar == 160 /* non-breaking space */)
		  {
			isControl = false;
		  }

		  // The Char tests apply only to values that fit in a char. Supplementary code points rely
		  // on the list below.
		  if (currChar <= 0xFFFF)
		  {
			char testChar = (char)currChar;
			isControl = Char.IsControl(testChar) || Char.IsWhiteSpace(testChar) || Char.IsSeparator(testChar);
		  }

		  if (!isControl)
		  {
			// Extra exclusions by code point, including the surrogate block 0xD800–0xDFFF, which
			// Char.ConvertFromUtf32 rejects with an exception.
			isControl =
			  currChar == 0x180E ||
			  (currChar >= 0x2000 && currChar <= 0x2014) ||
			  (currChar >= 0x2028 && currChar <= 0x202F) ||
			  (currChar >= 0x205F && currChar <= 0x206F) ||
			  currChar == 0x3000 ||
			  (currChar >= 0xD800 && currChar <= 0xDFFF) ||
			  currChar == 0xFEFF ||
			  (currChar >= 0xFFF9 && currChar <= 0xFFFB);
		  }

		  if (!isControl)
		  {
			// A failure while converting or testing one code point is logged, and the scan moves
			// on to the next.
			try
			{
			  string currText = Char.ConvertFromUtf32(currChar);

			  if (currText.Length > 0 && this.fontPreview.CanRenderString(gdc, currText))
			  {
				count++;
				text += currText;

				if (count >= 2) break;
			  }
			}
			catch(Exception ex)
			{
			  Logger.Instance.WriteLine(ex);
			}
		  }

		  // Steps down when start > end, as in the 0xFFFF-to-33 scan.
		  currChar += (start > end) ? -1 : 1;
		}
	  }
	}
	//
	//
	private String GetRenderableString(Graphics gdc)
	{
		String text = String.Empty;

	  // Prefers "Aa". Otherwise it scans uppercase letters, lowercase letters and digits, then the
	  // rest of the BMP downward from 0xFFFF to 33, then planes 1, 2, 14 and 15–16. The result may
	  // hold two, one or no characters.
	  if (this.fontPreview.CanRenderString(gdc, kPreviewText))
	  {
		text = kPreviewText;
	  }
	  else
	  {
		int count = 0;

		this.GetUpto2CharactersInRange(gdc, 65, 90, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 97, 122, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 48, 57, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 0xFFFF, 33, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 0x10000, 0x1FFFF, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 0x20000, 0x2FFFF, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 0xE0000, 0xEFFFF, ref count, ref text);
		this.GetUpto2CharactersInRange(gdc, 0xF0000, 0x10FFFF, ref count, ref text);
	  }

	  return text;
	}
	//
	//	private data
	//
	private static readonly int kIconPadding = 3;
	private static readonly int kBorderWidth = 1;
	private static readonly int kBorderWidthSelected = 3;
	private static readonly int kDetailsVerticalPadding = 5;
	private static readonly float kFontNameTextSize = 10.5f;
	private static readonly float kFontStyleTextSize = 9.5f;
	private static readonly float kFontTypeTextSize = 7.5f;

	private  static readonly String kPreviewText = "Aa";

	/// <summary>
	/// Of these images, ActivationIcon_Off is used here only for its size in the icon geometry.
	/// </summary>
	private static Image ActivationIcon_Off = SuitcaseResources.ActivationIcon_Off;
	private static Image FavoritesIcon_No = SuitcaseResources.FavoritesIcon_Empty;
	private static Image FavoritesIcon_Yes = SuitcaseResources.FavoritesIcon_Full;
	private static Image FontInfo = SuitcaseResources.Info;

	/// <summary>
	/// Per-renderer caches filled by DrawPreviewText.
	/// </summary>
	protected FontPreview fontPreview;
	protected string previewText;
	protected Padding padding = new Padding(2);
	/// <summary>
	/// The base constructor sets item.Renderer to this renderer.
	/// </summary>
	public FontTileRenderer (TileViewItem item , TileViewBase view, int previewFontSize) :
	 base(item , view)
	{
	  this.PreviewFontSize = previewFontSize;
	}

  }
}
