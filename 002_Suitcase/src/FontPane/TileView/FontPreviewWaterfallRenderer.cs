/*
 * Four tile-view renderers for a font list. One draws the same preview text in four rows at
 * falling point sizes, each with its size number beside it. One sizes and places a hosted
 * font-details panel and draws an arrow pointing up at the tile it expands. One draws a family
 * tile with icons, name, info labels and a disclosure icon, and picks the mouse cursor. One draws
 * a full-row font preview under a header band. Layout is chained: favorites sits right of
 * activation, the info icon right of favorites, the title right of that. Paint methods store
 * truncation and substitution flags on the items, and later layout calls read them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
    // waterfall fonts preview row 
    internal class FontPreviewWaterfallRenderer : FontPreviewMultilineRenderer
    {
        #region Constructors

        /// <summary>
        /// Passes everything to the multiline base; the waterfall keeps no state of its own.
        /// </summary>
        public FontPreviewWaterfallRenderer ( TileViewItem item, TileViewBase view, String previewText, int previewFontSize )
            : base( item, view, previewText, previewFontSize )
        {
        }
        #endregion // Constructors

        #region Protected Implementations

        /// <summary>
        /// Four rows, one per PreviewLineSize value; any extra row would fall to the Small default
        /// in GetPreviewLineSizeForRow.
        /// </summary>
        protected override int GetNumRows()
        {
            return (4);
        }

        /// <summary>
        /// Row 0 is the largest and row 3 the smallest; any other index, negative included, maps to
        /// Small.
        /// </summary>
        private PreviewLineSize GetPreviewLineSizeForRow ( int row )
        {
            switch ( row )
            {
                case 0: return ( PreviewLineSize.ExtraLarge);
                case 1: return (PreviewLineSize.Large);
                case 2: return (PreviewLineSize.Medium);
                case 3: return (PreviewLineSize.Small);
                default: return (PreviewLineSize.Small);
            }
        }

        /// <summary>
        /// The inner call passes an enum, so it binds to the private overload below. For example,
        /// row 1 maps to Large, which gives 36.
        /// </summary>
        protected override int GetPreviewLineTextSize ( int row )
        {
            return (GetPreviewLineTextSize ( GetPreviewLineSizeForRow ( row ) ) );
        }

        /// <summary>
        /// Every row shows the same text and only the size differs, which is what makes the rows a
        /// waterfall.
        /// </summary>
        protected override String GetPreviewLineTextString ( int row )
        {
            return (PreviewText);
        }

        /// <summary>
        /// Fixed at 220 px whatever PreviewFontSize is, since the four row sizes are fixed here.
        /// </summary>
        public override int ItemHeight
        {
            get
            {
                return (220);
            }
        }
        
        /// <summary>
        /// Draws the row through the base first, then writes the row's point size (for example "48"
        /// on row 0) in a 12-size details font. The number is centred in the strip under the
        /// activation and favorites icons, at the row's height. substitutedPreview comes from the
        /// base unchanged.
        /// </summary>
        protected override bool DrawPreviewLine(int row, Graphics gdc, out Boolean substitutedPreview )
        {
            Boolean rc = false;

            rc = base.DrawPreviewLine(row, gdc, out substitutedPreview );
 
            // The size number is drawn only when the base reports that it drew the line; on false
            // the row gets nothing extra.
            if ( rc == true )
            {
                using (Font f = GetDetailsTextFont(12))
                {
                    // This is a virtual call, so it lands on this class's override and gives 48,
                    // 36, 28 or 14.
                    int rowSize = GetPreviewLineTextSize ( row );                  
                    // This rect comes from the override below and is already shifted past the
                    // label strip; GetPreviewLineTextSizeRect keeps only its Y and Height.
                    Rectangle previewTextRect = GetPreviewLineTextRect ( row );
                    Rectangle measuredRect = GetPreviewLineTextSizeRect(previewTextRect ); 

                    TextRenderer.DrawText(gdc, rowSize.ToString (), f, measuredRect, Color.Black, 
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                }
            } 

            return (rc);
        } 

        /// <summary>
        /// The vertical tweaks happen first. Then the left edge moves to the right end of the label
        /// strip and the width shrinks by the same amount, so the right edge stays put. Example:
        /// strip ends at x=60 and the base rect starts at x=10, so offset is 50: X becomes 60 and
        /// the width loses 50.
        /// </summary>
        protected override Rectangle GetPreviewLineTextRect ( int row )
        {
            Rectangle measuredRect = base.GetPreviewLineTextRect ( row );

            // Per-size vertical tweaks so each preview line sits under the taller one above it;
            // extra large only grows; large, medium and small also shift up by 10, 5 and 5 pixels.
            switch ( GetPreviewLineSizeForRow ( row ) )
            {
                case PreviewLineSize.ExtraLarge:
                    measuredRect.Height += 10;
                    break;
                case PreviewLineSize.Large:
                    measuredRect.Offset ( 0, -10 );
                    measuredRect.Height += 5;
                    break;
                case PreviewLineSize.Medium:
                    measuredRect.Offset ( 0, -5 );
                    measuredRect.Height += 5;
                    break;
                case PreviewLineSize.Small:
                    measuredRect.Height += 10;
                    measuredRect.Offset ( 0, -5 );
                    break;
            }

            // The strip is built from the tweaked rect, so it shares that rect's Y and Height.
            Rectangle lineSizeRect = GetPreviewLineTextSizeRect ( measuredRect );
            // If the base rect already starts right of the strip, offset is negative, and the rect
            // grows leftward to meet the strip.
            int offset = (lineSizeRect.X + lineSizeRect.Width ) - measuredRect.X; 
            measuredRect.X += offset;
            measuredRect.Width -= offset;

            return ( measuredRect );
        }

        /// <summary>
        /// Keeps the input's Y and Height and spans from the activation icon's left to the
        /// favorites icon's right. Example: activation at X 6, favorites ending at 41, so the strip
        /// runs 6..41 with width 35.
        /// </summary>
        private Rectangle GetPreviewLineTextSizeRect ( Rectangle previewTextRect )
        {
            Rectangle favoritesIconRect = GetFavoritesIconRect ();
            Rectangle activationIconRect = GetActivationIconRect ();
            int textWidth = favoritesIconRect.Right - activationIconRect.Left;

            Rectangle rectNew = previewTextRect;
            rectNew.X = activationIconRect.X;
            rectNew.Width = textWidth;

            return (rectNew);
        }

        /// <summary>
        /// Point sizes per enum value; every defined value has a case, so the 0 start value only
        /// survives for an undefined enum value.
        /// </summary>
        private int GetPreviewLineTextSize ( PreviewLineSize size )
        {
            int textSize = 0;

            switch ( size )
            {
                case PreviewLineSize.ExtraLarge:
                    textSize = 48;
                    break;
                case PreviewLineSize.Large:
                    textSize = 36;
                    break;
                case PreviewLineSize.Medium:
                    textSize = 28;
                    break;
                case PreviewLineSize.Small:
                    textSize = 14;
                    break;
            }

            return (textSize);
        }
        #endregion // Protected Implementations

        #region Local Data
        private enum PreviewLineSize { ExtraLarge, Large, Medium, Small };
        #endregion // Local Data
    }

    // font details item. displayed under a font tile when it's expanded
    internal class FontDetailsTileViewItemRenderer : TileViewItemRenderer
    {
        /// <summary>
        /// Base width of the arrow triangle; half of it lies on each side of the tip's X.
        /// </summary>
        private static readonly int kArrowWidth = 20;
        /// <summary>
        /// Height of the arrow tip above the panel; OnPaint also uses it to reserve room above the
        /// panel.
        /// </summary>
        private static readonly int kArrowHeight = 15;
		
		#region Constructors

        public FontDetailsTileViewItemRenderer ( TileViewItem item, TileViewBase view )
            : base ( item, view )
        {
        }

        #endregion // Constructors
		
        #region Public Interface


        /// <summary>
        /// Leaves view.Cursor as it is, unlike the family renderer, which sets it on every call.
        /// </summary>
        public override void SetCursor(Point mousePos)
        {
            //don't set cursor for control inside font details - it's set dynamically when it's instantiated
        }
        #endregion // Public Implementations

        #region Public Implementations

        /// <summary>
        /// Expects item to be a FontDetailsTileViewItem. Each paint resizes and moves the hosted
        /// panel, so the panel follows the tile whenever layout changes.
        /// </summary>
        public override void OnPaint ( Rectangle rect, Graphics gdc )
        {
            FontDetailsTileViewItem detailsItem = item as FontDetailsTileViewItem;

            base.OnPaint ( rect, gdc );

            //reduce the size, most of the time we keep default margins, but in the bottom we give an extra 15px for the arrow to show
            rect.Inflate ( -Padding.Horizontal, -Padding.Vertical );
            // The second inflate trims the sides again and moves top and bottom inward by
            // kArrowHeight minus the padding. With padding 5 and arrow height 15 that is 5 px
            // more, which leaves room above the panel for the arrow.
            rect.Inflate ( -Padding.Horizontal,  - ( kArrowHeight - Padding.Vertical ) );

            // With Padding(5), Horizontal and Vertical are both 10. The two inflates take 20 px
            // off each side and 15 off top and bottom. Example: an 800x400 rect becomes 760x370,
            // moved 20 right and 15 down.
            detailsItem.FontDetailsPanel.Size = rect.Size;
            detailsItem.FontDetailsPanel.Location = rect.Location;
            
            // Must come after the panel is placed, because DrawArrow reads the panel's Bounds.Top.
            DrawArrow ( rect, gdc, detailsItem );
        }

        /// <summary>
        /// Fixed height of 400 px for the details area.
        /// </summary>
        public override int ItemHeight
        {
            get
            {
                return (400);
            }
        }

        /// <summary>
        /// Spans the whole row rather than a tile column.
        /// </summary>
        public override int ItemWidth
        {
            get
            {
                return (FullWidth );
            }
        }

        /// <summary>
        /// All four sides are 5, so Horizontal and Vertical are 10 each where OnPaint uses them.
        /// </summary>
        public override Padding Padding
        {
            get
            {
                return ( new Padding (5) );
            }
        }
		
        #endregion // Public Implementations

        #region Private Implementations
      
        /// <summary>
        /// Fills a triangle whose base lies on the panel's top edge and whose tip is kArrowHeight
        /// above it. It is centred on the X that the expanded tile's FontTileRenderer reports.
        /// Example: middleX 100 and panel top 50 give points (90,50), (100,35), (110,50). It lands
        /// in the 15 px margin OnPaint leaves above the panel.
        /// </summary>
        private void DrawArrow ( Rectangle rect, Graphics gdc, FontDetailsTileViewItem detailsPane )
        {           
            using ( System.Drawing.Drawing2D.GraphicsPath arrow = new System.Drawing.Drawing2D.GraphicsPath () )
            {
				int middleX = ( ( item as DetailsTileViewItem ).TargetItem.Renderer as FontTileRenderer ).GetDetailArrowXCoord();
                Color borderColor = SuitcaseColors.TileBorder;
                int bottomY = detailsPane.FontDetailsPanel.Bounds.Top;

                arrow.AddLines ( new Point[] { new Point ( middleX - (kArrowWidth/2), bottomY ), new Point ( middleX, bottomY - kArrowHeight ), new Point ( middleX + ( kArrowWidth / 2 ), bottomY ) } );
                // Closes the triangle back to its first point so FillPath fills a closed figure.
                arrow.CloseAllFigures ();

                using ( SolidBrush borderBrush = new SolidBrush ( borderColor ) )
                {
                    gdc.FillPath ( borderBrush, arrow );
                }
            }


        }
        #endregion // Private Implementations
    }

    // family tile
    internal class FamilyTileViewItemRenderer : GroupedTileViewItemRenderer
    {
		#region Constructors

        public FamilyTileViewItemRenderer ( TileViewItem item, TileViewBase view )
            : base ( item, view )
        {
        }

        #endregion // Constructors
		
        #region Public Implementations

        /// <summary>
        /// Over the activation icon, the cursor is a hand only if some child font can be activated
        /// or deactivated. Elsewhere in the client rect it is always a hand, and outside it the
        /// default.
        /// </summary>
        public override void SetCursor ( Point mousePos )
        {
            Rectangle rect = GetActivationIconRect ();

            Cursor cur = Cursors.Default;

            if ( rect.Contains ( mousePos ) )
            {
                FamilyTileViewItem ftvi = item as FamilyTileViewItem;

                if ( ftvi != null && ftvi.Children != null ) 
                {
                    bool activatableFamily = false;

                    //just find one font that is deactivatable and we will show the same UI for whole family
                    foreach ( TileViewItem fti in ftvi.Children )
                    {
                        FontTileViewItem fontTileViewItem = fti as FontTileViewItem;

                        if ( fontTileViewItem != null )
                        {
                            var font = fontTileViewItem.Font;
                            // Non-font children leave the flag unchanged. The loop stops at the
                            // first true, so a later font that can't change state can't clear it.
                            activatableFamily = ( font.CanActivate || font.CanDeactivate );
                        }

                        if ( activatableFamily )
                            break;
                    }
                    
                    if ( activatableFamily )
                        cur = Cursors.Hand;
                }
            }
            else
            {
                if ( ItemClientRectangle.Contains ( mousePos ) )
                    cur = Cursors.Hand;
            }

            // Assigns only on change, so repeated mouse moves don't reset the same cursor.
            if ( cur != view.Cursor )
                view.Cursor = cur;
        }

         /// <summary>
         /// The background is drawn before icons and text so they appear on top of it.
         /// </summary>
         public override void OnPaint (Rectangle rect, Graphics gdc )
        {
            base.OnPaint ( rect, gdc );

            DrawBackground ( gdc );
            DrawActivationIcon ( gdc );
            DrawFavoritesIcon ( gdc );
            DrawTitleText ( gdc );
            DrawInfoLabels ( gdc );
            DrawDisclosureIcon ( gdc );
        }

        /// <summary>
        /// Starts from the measured title width plus one InfoLabelSpacing. It caps that at the room
        /// left after the info labels, the activation icon's right edge and kTextOffset, and
        /// kMinTitleTextWidth then wins when room is tight. Example: measured 200 and spacing 10
        /// give 210; room 500-250-30-4=216, so the width is 210. A 400 px row gives 116.
        /// </summary>
        public Rectangle GetFamilyLabelTextRect ()
        {
            FamilyTileViewItem ftvi = item as FamilyTileViewItem;
            Rectangle rect = ItemClientRectangle;
            Rectangle measuredRect = GetMeasuredTitleTextRect ();
  
            Rectangle familyNameRect = new Rectangle ( measuredRect.X, measuredRect.Y, measuredRect.Width + FontInfoLabelsRenderer.InfoLabelSpacing, measuredRect.Height );

            int infoLabelsWidth = FontInfoLabelsRenderer.GetInfoLabelsWidth ();
            Rectangle activationRect = GetActivationIconRect();
            familyNameRect.Width = Math.Min(familyNameRect.Width, rect.Width - infoLabelsWidth - activationRect.Right - kTextOffset );
            familyNameRect.Width = Math.Max(familyNameRect.Width, kMinTitleTextWidth);

            // Compared with the measured text width without the spacing, so losing only the
            // spacing does not count as truncation. Runs on every call, including the call from
            // GetFoundryLabelTextRect.
            ftvi.IsFamilyNameTruncated = familyNameRect.Width < measuredRect.Width;
            return ( familyNameRect );
        }

        /// <summary>
        /// Right-aligned, one InfoLabelSpacing in from the right edge. Its width is the room left
        /// after the icon, family name, version and type labels, two kTextOffset and five spacings,
        /// capped at FoundryLabelWidth. Example: 1000-16-210-60-80-8-50 = 576, so the cap applies.
        /// It is centred vertically on the measured foundry text height.
        /// </summary>
        public Rectangle GetFoundryLabelTextRect ()
        {
            FamilyTileViewItem f = item as FamilyTileViewItem;
            Rectangle rect = ItemClientRectangle;
            
            Rectangle iconRect = GetActivationIconRect();
            Rectangle familyNameRect = GetFamilyLabelTextRect();

            Size foundrySize = LabelRenderer.GetSize ( f.Family.Foundry, kInfoTextEmSize, 0 );

            int foundryW = Math.Min(
                    rect.Width
                    - iconRect.Width
                    - familyNameRect.Width
                    - FontInfoLabelsRenderer.VersionLabelWidth
                    - FontInfoLabelsRenderer.TypeLabelWidth
                    - kTextOffset * 2
                    - FontInfoLabelsRenderer.InfoLabelSpacing * 5,
                FontInfoLabelsRenderer.FoundryLabelWidth);

            return ( new Rectangle(
                rect.Right - FontInfoLabelsRenderer.InfoLabelSpacing - foundryW,
                rect.Top + (rect.Height - foundrySize.Height ) / 2,
                foundryW,
                foundrySize.Height ) );
        }

        /// <summary>
        /// Measures the display name in the title font. It starts kTextOffset past the favorites
        /// icon and spans the full client height.
        /// </summary>
        private Rectangle GetMeasuredTitleTextRect ()
        {
            Rectangle rect = ItemClientRectangle;
            Rectangle favoritesRect = GetFavoritesIconRect();

            int x = favoritesRect.Right + kTextOffset;
            int y = rect.Y;
            int w = 0;

            FamilyTileViewItem f = item as FamilyTileViewItem;

            using ( Font font = GetTitleTextFont () )
            {
                w = TextRenderer.MeasureText ( f.DisplayName, font ).Width;        
            }

            return ( new Rectangle ( x, y, w, rect.Height ) );
        }

        /// <summary>
        /// Down arrow when expanded, right arrow when collapsed; drawn at the bitmap's own size,
        /// one pixel below the rect's top.
        /// </summary>
        private void DrawDisclosureIcon ( Graphics gdc )
        {
            FamilyTileViewItem f = item as FamilyTileViewItem;
            Rectangle rect = GetDisclosureIconRect ();
            Bitmap bmp = ( f.IsExpanded ) ? SuitcaseResources.DownIcon : SuitcaseResources.RightIcon;
            Point pt = new Point ( rect.X, rect.Y + 1 );

            gdc.DrawImage ( bmp, pt );

        }
        /// <summary>
        /// Scaled into the activation icon rect, whatever the bitmap's own size.
        /// </summary>
        private void DrawActivationIcon ( Graphics gdc )
        {
            FamilyTileViewItem f = item as FamilyTileViewItem;
            gdc.DrawImage ( f.Family.ActivationIcon, GetActivationIconRect () );
        }

        /// <summary>
        /// Scaled into the favorites icon rect, the same way as the activation icon.
        /// </summary>
        private void DrawFavoritesIcon ( Graphics gdc )
        {
            FamilyTileViewItem f = item as FamilyTileViewItem;
            gdc.DrawImage ( f.Family.FavoritesIcon, GetFavoritesIconRect () );
        }

        /// <summary>
        /// Draws into the clamped rect from GetFamilyLabelTextRect; WordEllipsis marks a name cut
        /// to fit.
        /// </summary>
        private void DrawTitleText ( Graphics gdc )
        {
            using ( Font font = GetTitleTextFont () )
            {
                FamilyTileViewItem f = item as FamilyTileViewItem;
                Rectangle familyNameRect = GetFamilyLabelTextRect ();

                // The hint stays set on gdc for whatever is drawn after this in the same paint.
                gdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                TextRenderer.DrawText ( gdc, f.Family.DisplayName, font, familyNameRect, SuitcaseColors.BlackText, 
                    TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis );

            }
        }

        /// <summary>
        /// Families get no font-sense label, so an empty rect and an empty string go in. Only the
        /// foundry truncation flag is kept on the item.
        /// </summary>
        private void DrawInfoLabels ( Graphics gdc )
        {
            FamilyTileViewItem f = item as FamilyTileViewItem;
            Rectangle foundryRect = GetFoundryLabelTextRect ();
            Rectangle dummyFontSenseRect = new Rectangle (0,0,0,0);
            bool foundryTruncated = false;
            bool fontSenseTruncated = false;

            //family labels are not affected by getting the recent font change
            FontInfoLabelsRenderer.DrawInfoLabels ( gdc, foundryRect, f.Family.Foundry, dummyFontSenseRect, string.Empty, f.Family.Version, f.Family.FontTypeName, SuitcaseColors.TileFontTypeText, 
                out foundryTruncated, out fontSenseTruncated );
            f.IsFoundryNameTruncated = foundryTruncated;
        }
        #endregion // Public Implementations
    }


    //////////////////////////////////////////////////////////////////

    // regular font in tile view
    internal class FontFullRowPreviewRenderer : FontTileRenderer
    {
        /// <summary>
        /// Gap between neighbouring header icons; kOffsetFirstIcon below doubles it to 6 px before
        /// the first icon.
        /// </summary>
        private static readonly int kIconPadding = 3;
        private static readonly int kMinTitleTextWidth = 30;
        /// <summary>
        /// Height of the top band that holds the icons and the font name; the preview text starts
        /// under it.
        /// </summary>
        private static readonly int kHeaderHeight = 28;
        private static readonly int kHeaderTextSize = 10;
        private static readonly float kInfoTextEmSize = 8.0f;
        /// <summary>
        /// Left inset of the preview text, also taken off its width.
        /// </summary>
        private static readonly int kPreviewTextPadding = 10;
        private static readonly int kOffsetFirstIcon = kIconPadding * 2;
        private static readonly int kTextOffset = 4;

        #region Constructors

        /// <summary>
        /// The base gets only the size; the preview text is stored here for DrawPreviewText and the
        /// header.
        /// </summary>
        public FontFullRowPreviewRenderer ( TileViewItem item, TileViewBase view, String previewText, int previewFontSize  )
            : base ( item, view, previewFontSize )
        {
            PreviewText = previewText;
        }

        #endregion // Constructors

        #region Public Implementations

        //UI response:

        public override void OnPaint (Rectangle rect, Graphics gdc )
        {
            Boolean substitutedPreview = false;
            FontTileViewItem fontItem = item as FontTileViewItem;

            // Set first, because every rect getter used below (header, border, preview, name)
            // reads ItemBounds.
            ItemBounds = rect;

            DrawBorder ( gdc );
            DrawSelection(rect, gdc);
            
            DrawActivationIcon ( gdc );
            DrawFavoriteIcon ( gdc );
            DrawFontInfoIcon(gdc);

            // Sets substitutedPreview. It is stored on the item before DrawHeader runs, and
            // DrawHeader and GetMeasuredTitleTextRect read it to show the substituted-name format.
            DrawPreviewText ( gdc, out substitutedPreview );

            if ( fontItem != null )
                fontItem.IsSubstitutedPreview = substitutedPreview;

            DrawInfoLabels ( gdc);
            // Band and header come last so they paint over the selection fill.
            DrawGroupBand(gdc);
            DrawHeader(gdc);
        }

        /// <summary>
        /// Keeps the base icon size, sits 6 px from the header's left and is centred in the 28 px
        /// header. Example: header top 100 and icon height 16 give y 106. With a grouped parent
        /// renderer, X is copied from the parent's icon so the icons line up with the family tile.
        /// </summary>
        public override Rectangle GetActivationIconRect ()
        {
            Rectangle iconRect = base.GetActivationIconRect ();

            Rectangle headerRect = this.GetHeaderRect();
            GroupedTileViewItem p = ( item as FontTileViewItem ).Parent;
            Rectangle rect = Rectangle.Empty;

            rect = new Rectangle(headerRect.Left + kOffsetFirstIcon,
                headerRect.Top + (headerRect.Height - iconRect.Height) / 2,
                iconRect.Width, iconRect.Height);

            if (p != null)
            {
                GroupedTileViewItemRenderer r = p.Renderer as GroupedTileViewItemRenderer;
                
                if (r != null)
                    rect.X = r.GetActivationIconRect().Location.X;
            }

            return (rect);
        }

        /// <summary>
        /// Reuses the favorites rect's size and moves it right by that width plus 1. Example:
        /// favorites at X 30, width 16, gives X 47.
        /// </summary>
        public override Rectangle GetFontInfoIconRect()
        {
            Rectangle iconRect = GetFavoritesIconRect();
            iconRect.Offset ( iconRect.Width + kIconPadding-2, 0); //(accounting for different icon widths)
            return (iconRect);
        }

        /// <summary>
        /// Sits kIconPadding right of the activation icon and is centred in the header. A grouped
        /// parent overrides its X, as with the activation icon.
        /// </summary>
        public override Rectangle GetFavoritesIconRect ()
        {
            Rectangle iconRect = base.GetFavoritesIconRect ();
            Rectangle activationRect = this.GetActivationIconRect();

            GroupedTileViewItem p = ( item as FontTileViewItem ).Parent;

            Rectangle headerRect = this.GetHeaderRect();
            Rectangle rect = Rectangle.Empty;
            rect = new Rectangle(activationRect.Right + kIconPadding,
                headerRect.Top + (headerRect.Height - iconRect.Height) / 2,
                iconRect.Width, iconRect.Height);

            if (p != null)
            {
                GroupedTileViewItemRenderer r = p.Renderer  as GroupedTileViewItemRenderer;

                if (r != null)
                    rect.X = r.GetFavoritesIconRect().Location.X;
            }

            return (rect);
        }

        /// <summary>
        /// Height steps in 12-point bands of preview size, then adds a 30 px margin. Examples: 11
        /// gives 50, 12 gives 70, 30 gives 90, and 84 or more gives 200.
        /// </summary>
        public override int ItemHeight
        {
            get
            {
                //height
                int rc = 0;
                int previewFontPointSize = PreviewFontSize;

                if (previewFontPointSize < 12)
                    rc = 20;
                else if (previewFontPointSize < 24)
                    rc = 40;
                else if (previewFontPointSize < 36)
                    rc = 60;
                else if (previewFontPointSize < 48)
                    rc = 80;
                else if (previewFontPointSize < 60)
                    rc = 100;
                else if (previewFontPointSize < 72)
                    rc = 120;
                else if (previewFontPointSize < 84)
                    rc = 145;
                else
                    rc = 170;

                rc += 30; // Bottom Margin
                return (rc);
            }
        }

        public override int ItemWidth
        {
            get
            {
                return (FullWidth );
            }
        }

        public override Padding Padding
        {
            get
            {
                return ( new Padding (0) );
            }
        }

        /// <summary>
        /// Starts from the measured header text. Outside family view, the width is capped at the
        /// room between the info icon's right edge and the info labels, with 30 as the minimum. In
        /// family view the measured width is used as is. Sets IsFontNameTruncated on every call.
        /// </summary>
        public override Rectangle GetFontNameTextRect ()
        {
            FontTileViewItem f = item as FontTileViewItem;

            Rectangle measuredRect = GetMeasuredTitleTextRect ();
            Rectangle fontNameRect = new Rectangle(
                    measuredRect.X,
                    measuredRect.Y,
                    measuredRect.Width,
                    measuredRect.Height);

            if ( !view.IsFamilyView )
            {          
                Rectangle rect = ItemBounds;

                Rectangle iconRect = GetFontInfoIconRect ();

                int infoLabelsWidth = FontInfoLabelsRenderer.GetInfoLabelsWidth();
                fontNameRect.Width = Math.Min(fontNameRect.Width, rect.Width - infoLabelsWidth - iconRect.Right );
                fontNameRect.Width = Math.Max(fontNameRect.Width, kMinTitleTextWidth);
            }

            f.IsFontNameTruncated = fontNameRect.Width < measuredRect.Width;

            return ( fontNameRect );
        }

        /// <summary>
        /// Puts the foundry label left of the font-sense slot at the right edge: x = Right -
        /// spacing - FoundryLabelWidth - FontSenseWidth. It is centred on the foundry text height
        /// within the title's vertical span.
        /// </summary>
        public Rectangle GetFoundryLabelTextRect ()
        {
            FontTileViewItem f = item as FontTileViewItem;
            Rectangle rect = ItemClientRectangle;

            Rectangle measuredRect = GetMeasuredTitleTextRect ();

            Size foundrySize = LabelRenderer.GetSize ( f.Font.Foundry, kInfoTextEmSize, 0 );

            return ( new Rectangle(
                rect.Right - FontInfoLabelsRenderer.InfoLabelSpacing - FontInfoLabelsRenderer.FoundryLabelWidth - FontInfoLabelsRenderer.FontSenseWidth,
                measuredRect.Top + (measuredRect.Height - foundrySize.Height ) / 2,
                FontInfoLabelsRenderer.FoundryLabelWidth,
                measuredRect.Height ) );
        }

        /// <summary>
        /// The font-sense slot is the last FontSenseWidth pixels of the row. Its Y uses the foundry
        /// text's measured height, so both labels share one baseline.
        /// </summary>
        public Rectangle GetFontSenseLabelTextRect()
        {
            FontTileViewItem f = item as FontTileViewItem;
            Rectangle rect = ItemClientRectangle;

            Rectangle measuredRect = GetMeasuredTitleTextRect();

            Size foundrySize = LabelRenderer.GetSize(f.Font.Foundry, kInfoTextEmSize, 0);

            return (new Rectangle(
                rect.Right - FontInfoLabelsRenderer.FontSenseWidth,
                measuredRect.Top + (measuredRect.Height - foundrySize.Height) / 2,
                FontInfoLabelsRenderer.FontSenseWidth,
                measuredRect.Height));
        }
        
        /// <summary>
        /// The centre X of the info icon; the details renderer places its arrow tip here.
        /// </summary>
        public override int GetDetailArrowXCoord()
        {
            Rectangle rect = this.GetFontInfoIconRect();
            return (rect.Left + rect.Width / 2);
        }
        #endregion // Public Implementations

        #region Protected Overrides
        /// <summary>
        /// Draws only top and bottom lines. In family or document-font views they start at the
        /// group band's right edge, so the band stays unlined.
        /// </summary>
        protected override void DrawBorder ( Graphics gdc )
        {
            Rectangle rect = ItemBounds;

            using ( Pen pen = new Pen ( SuitcaseColors.TileBorder, 1 ) )
            {
                Rectangle renderRect = GetGroupBandRect();
                int x = ( view.IsFamilyView || IsDocumentFontView )? renderRect.Right: rect.X;
                gdc.DrawLine ( pen, x, rect.Top, rect.Right, rect.Top );
                gdc.DrawLine ( pen, x, rect.Bottom, rect.Right, rect.Bottom );
            }
        }
        #endregion // Protected Overrides

        #region Protected Implementations

        /// <summary>
        /// Fills from x to the item's right edge. Example: X 0, width 800, band right 24 gives a
        /// 776-wide fill starting at 24. The colour depends on whether the view has focus.
        /// </summary>
        protected void DrawSelection ( Rectangle rect, Graphics gdc )
        {
            if ( item.IsSelected )
            {
                Color fillColor = Color.Empty;

                Rectangle r = this.GetGroupBandRect();
                int x = ( view.IsFamilyView || IsDocumentFontView ) ? r.Right : rect.X;

                Rectangle rectSelection = new Rectangle ( x, rect.Y, rect.Width - (x - rect.X), rect.Height);

                if ( view.ContainsFocus )
                    fillColor = SuitcaseColors.ListItemSelectedBackgroundFocused;
                else
                    fillColor = SuitcaseColors.ListItemSelectedBackgroundNotFocused;

                using ( SolidBrush brush = new SolidBrush ( fillColor ) )
                    gdc.FillRectangle ( brush, rectSelection );
            }
        }

        /// <summary>
        /// Uses the parent's disclosure-icon column for X and width, over the client height
        /// starting 1 px down. It stays Empty when the item has no parent or the parent's renderer
        /// isn't grouped.
        /// </summary>
        private Rectangle GetGroupBandRect ()
        {
            Rectangle rect  =  Rectangle.Empty; 
            ChildTileViewItem child = item as ChildTileViewItem;

            if (child != null && child.Parent != null)
            {
                GroupedTileViewItemRenderer r = child.Parent.Renderer as GroupedTileViewItemRenderer;

                if (r != null)
                {
                    Rectangle iconRect = r.GetDisclosureIconRect();
                    Rectangle clientRect = ItemClientRectangle;
                    rect = new Rectangle(iconRect.X, clientRect.Y + 1, iconRect.Width, clientRect.Height);
                }
            }

            return (rect);
        }

        /// <summary>
        /// Only family and document-font views show the band, filled with the sort-header
        /// background.
        /// </summary>
        protected virtual void DrawGroupBand(Graphics gdc)
        {
            if (view.IsFamilyView || IsDocumentFontView)
            {
                Rectangle rect = GetGroupBandRect();

                using ( SolidBrush brush = new SolidBrush ( SuitcaseColors.SortHeaderBackground))
                    gdc.FillRectangle (brush, rect );
            }
        }

        /// <summary>
        /// Draws the display name, wrapped in the substitution format when flagged. It uses a
        /// 10-size font inside the rect from GetFontNameTextRect, with an ellipsis when cut.
        /// </summary>
        protected virtual void DrawHeader(Graphics gdc)
        {
            FontTileViewItem f = item as FontTileViewItem;

            if (f != null)
            {
                Rectangle rect = GetFontNameTextRect();

                using (Font font = GetDetailsTextFont(kHeaderTextSize))
                {
                    String fontName = f.Font.DisplayName;

                    if ( f.IsSubstitutedPreview )
                    {
                        fontName = String.Format(SuitcaseResources.SubstitutedPreviewFormat , fontName );
                    }

                    TextRenderer.DrawText(gdc, fontName, font, rect, this.NameTextColor,
                        TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter  | TextFormatFlags.NoPadding);
                }
            }
        }

        protected String PreviewText { get; set; }

        /// <summary>
        /// Creates the FontPreview on first draw and reuses it after. A font that can't preview
        /// gets the text drawn in a gray details font. A preview-activated font gets its renderable
        /// string, which may set substitutedPreview, drawn black on white. Otherwise nothing is
        /// drawn and the flag stays false.
        /// </summary>
        protected override void DrawPreviewText ( Graphics gdc, out Boolean substitutedPreview )
        {
            FontTileViewItem f = item as FontTileViewItem;
            Rectangle rect = GetPreviewTextRect ();
            substitutedPreview = false;
          
            if ( fontPreview == null )
                fontPreview = new FontPreview ( f.Font, PreviewFontSize );

            
            if ( !f.Font.CanPreview )
            {
                using ( Font font = GetDetailsTextFont ( PreviewFontSize ) )
                {
                    Color color = ( item.IsSelected ) ? SuitcaseColors.DarkGrayText : SuitcaseColors.DisabledPreviewText;
                    // With vertical centring, taking 10 off the height lifts the text's centre by
                    // 5 px.
                    rect.Height -= 10;
                    TextRenderer.DrawText ( gdc, PreviewText, font, rect, color, 
                                            TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter  | TextFormatFlags.NoPadding );
                }
            }
            else
                if ( PreviewActivationManager.Instance.IsPreviewActivated ( f.Font.ID ) )
                    {
                        String str = fontPreview.GetPreviewRenderableString ( gdc, PreviewText, out substitutedPreview );
                        Win32.DrawTextFlags flags =
                        Win32.DrawTextFlags.DT_VCENTER      |
                        Win32.DrawTextFlags.DT_SINGLELINE   |
                        Win32.DrawTextFlags.DT_NOPREFIX     |
                        Win32.DrawTextFlags.DT_END_ELLIPSIS;

                        fontPreview.DrawText (gdc, str, rect,
                            flags,
                            Color.Black, Color.White, FontPreview.AutoSizeText.None, 0 );
                    }
        }

        /// <summary>
        /// Starts under the header, 10 px past the band in grouped views or past the left edge
        /// otherwise. Example: bounds (0,100,800,80) in a flat view give (10,128,790,52).
        /// </summary>
        protected override Rectangle GetPreviewTextRect()
        {
            Rectangle renderRect = GetGroupBandRect();
            Rectangle a = ItemBounds;
            int x = (view.IsFamilyView || IsDocumentFontView) ? renderRect.Right : a.X;
            
            Rectangle headerRect = GetHeaderRect();
          

            return (new Rectangle(x + kPreviewTextPadding,
                headerRect.Bottom,
                a.Width - kPreviewTextPadding,
                a.Height - headerRect.Height));
        }
		
		/// <summary>
		/// The top 28 px of the item bounds, full width.
		/// </summary>
		private Rectangle GetHeaderRect()
        {
            Rectangle a = ItemBounds;
            return (new Rectangle(a.X, a.Y, a.Width, kHeaderHeight));
        }
		
        /// <summary>
        /// Font sense is always passed. Foundry, version and type become empty only in family view,
        /// outside document-font view and when not a quick-match preview. Both truncation flags are
        /// stored on the item.
        /// </summary>
        private void DrawInfoLabels ( Graphics gdc )
        {
            FontTileViewItem f = item as FontTileViewItem;

            if ( f != null )
            {
                Rectangle foundryRect = GetFoundryLabelTextRect ();
                Rectangle fontSenseRect = GetFontSenseLabelTextRect();
                bool foundryTruncated = false;
                bool fontSenseTruncated = false;

                //this group main goal is to strip off the foundry name when we are in Family view
                bool toPruneFoundry =
                        !f.IsQuickMatchPreview && 
                        view.IsFamilyView && !IsDocumentFontView;

                //version and type are not shown either.                                
                FontInfoLabelsRenderer.
                DrawInfoLabels(gdc, foundryRect, toPruneFoundry ? string.Empty : f.Font.Foundry, fontSenseRect, f.Font.FontSense, 
                               toPruneFoundry ? string.Empty : f.Font.Version, toPruneFoundry ? string.Empty :  f.Font.FontTypeLongName, this.HeaderTextColor, out foundryTruncated, out fontSenseTruncated );

                f.IsFoundryNameTruncated = foundryTruncated;
                f.IsFontSenseNameTruncated = fontSenseTruncated;
            }
        }

        /// <summary>
        /// Starts 4 px past the info icon and is centred in the header. It measures the same string
        /// DrawHeader draws, substitution included. Example: header Y 100 and text height 15 give y
        /// 100 + 13/2 = 106.
        /// </summary>
        private Rectangle GetMeasuredTitleTextRect()
        {
            FontTileViewItem f = item as FontTileViewItem ;
            Rectangle rect = GetHeaderRect();
            Rectangle iconRect = GetFontInfoIconRect();

            int x = iconRect.Right + kTextOffset;
            int y = rect.Y;

            Size size = new Size(0, 0);

            using ( Font font = GetDetailsTextFont ( kHeaderTextSize ) )
            {
                String stringToMeasure = f.Font.DisplayName;

                if ( f.IsSubstitutedPreview )
                {
                  stringToMeasure = String.Format(SuitcaseResources.SubstitutedPreviewFormat , stringToMeasure );
                }
                 
                size = TextRenderer.MeasureText(stringToMeasure, font);
            }

            y += (rect.Height - size.Height) / 2;
            return (new Rectangle(x, y, size.Width, size.Height));
        }

        // #Transitional 
        private Color HeaderTextColor
        {
            // Quick-match previews use the quick-find header colour; the rest use the font-type
            // text colour.
            get
            {
                return ( ( item as FontTileViewItem ).IsQuickMatchPreview)? SuitcaseColors.QuickFindHeaderText: SuitcaseColors.TileFontTypeText;  
            }
        }

        // #Transitional 
        private Color NameTextColor
        {
            // Same quick-match switch as HeaderTextColor, but falls back to the family-name
            // preview colour.
            get
            {
                return ((item as FontTileViewItem).IsQuickMatchPreview) ? SuitcaseColors.QuickFindHeaderText: SuitcaseColors.PreviewFamilyNameText;
            }
        }

        #endregion // Protected Implementations
    }

}
