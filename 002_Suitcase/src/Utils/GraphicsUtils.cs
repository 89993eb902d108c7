/*
 * Drawing helpers for rounded-rectangle paths, image opacity and resizing, thumbnail sizing and
 * drag cursors. CreateDragCursor places a faded image, an optional plus sign, an item-count badge
 * and the default arrow on a double-size canvas. CreateCursor then turns that bitmap into a native
 * cursor with a chosen hotspot. Every returned path, image and cursor belongs to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Suitcase.Utils
{
    public static class GraphicsUtils
    {
        /// <summary>
        /// Corners are quarter arcs of diameter 2*radius placed inside the bounds. Example: bounds
        /// (0,0,20,10) with radius 2 put the arcs at (0,0), (16,0), (16,6) and (0,6). A radius of 0
        /// gives a plain rectangle.
        /// </summary>
        public static GraphicsPath GetRoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new(diameter, diameter);
            Rectangle arc = new(bounds.Location, size);
            GraphicsPath path = new();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
            }
            else
            {
                // top left arc
                path.AddArc(arc, 180, 90);

                // top right arc
                arc.X = bounds.Right - diameter;
                path.AddArc(arc, 270, 90);

                // bottom right arc 
                arc.Y = bounds.Bottom - diameter;
                path.AddArc(arc, 0, 90);

                // bottom left arc 
                arc.X = bounds.Left;
                path.AddArc(arc, 90, 90);

                path.CloseFigure();
            }

            return path;
        }

        /// <summary>
        /// Fills before stroking, so the border is drawn over the edge of the fill.
        /// </summary>
        public static void DrawRoundedRect(Graphics graphics, Color borderColor, Color fillColor, int width, GraphicsPath bounds)
        {
            using (SolidBrush brush = new(fillColor))
            {
                graphics.FillPath(brush, bounds);
                using (Pen pen = new(borderColor, width))
                {
                    graphics.DrawPath(pen, bounds);
                }
            }
        }

        /// <summary>
        /// Example: a 32x32 image gives a 64x64 canvas with the hotspot at (16,32), the bottom
        /// centre of the image. The default arrow's top-left corner is drawn there, so the image
        /// sits centred above the pointer.
        /// </summary>
        public static Cursor CreateDragCursor(Bitmap image, Font font, int itemsDraggingCount, bool includePlusSign)
        {
            Cursor result = null;
            Graphics g = null;
            Bitmap tempBitmap = null;
            Brush textBrush = null;
            try
            {
                int mouseXHotSpot = image.Width / 2;
                int mouseYHotSpot = image.Height;

                string dragImageText = itemsDraggingCount.ToString();
                StringFormat format = new();
                int numberMargin = 1, rectMargin = 3;

                // Copies the source at 95% opacity into the top-left quarter of the enlarged
                // canvas; the rest stays transparent for the arrow.
                tempBitmap = SetImageOpacity(image, 0.95f, image.Width * 2, image.Height * 2) as Bitmap;
                g = Graphics.FromImage(tempBitmap);

                if (includePlusSign)
                {
                    var bitmap = SuitcaseResources.DragPlus;
                    // Places the plus bitmap near the bottom-right corner of the image, shifted
                    // outward by a sixth of its own size.
                    Rectangle plusImageBounds = new(image.Width - bitmap.Height + (bitmap.Width/6), image.Height - bitmap.Height + (bitmap.Height/6), bitmap.Width, bitmap.Height);
                    g.DrawImage(bitmap, plusImageBounds);
                }

                // The count badge appears only for two or more items. Example: "12" is drawn in
                // white on a red rounded rectangle 6 px wider and 2 px taller than the text,
                // centred on the image.
                if (itemsDraggingCount > 1)
                {
                    float rectWidth = 0.0f, rectHeight = 0.0f;
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    g.SmoothingMode = SmoothingMode.HighQuality;

                    SizeF sz = g.MeasureString(dragImageText, font);
                    rectWidth = sz.Width + rectMargin * 2;
                    rectHeight = sz.Height + numberMargin * 2;

                    RectangleF rect = new(
                        image.Width/2 - rectWidth/2, 
                        image.Height/2 - rectHeight/2, 
                        rectWidth, rectHeight);
                    using (var path = GetRoundedRect(Rectangle.Round(rect), 2))
                    {
                        g.FillPath(Brushes.Red, path);
                    }

                    textBrush = new SolidBrush(Color.White);
                    g.DrawString(dragImageText, font, textBrush, rect, format);
                }

                Cursors.Default.Draw(g, new Rectangle(
                    mouseXHotSpot, mouseYHotSpot,
                    Cursors.Default.Size.Width,
                    Cursors.Default.Size.Height));
                // CreateCursor works from its own icon copy, so the canvas can be disposed in the
                // finally block.
                result = CreateCursor(tempBitmap, mouseXHotSpot, mouseYHotSpot);
            }
            finally
            {
                if (tempBitmap != null)
                {
                    tempBitmap.Dispose();
                }
                if (g != null)
                {
                    g.Dispose();
                }
                if (textBrush != null)
                {
                    textBrush.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// A clip size of zero means the image's own size. The image is drawn at its own size at
        /// the origin, so a larger canvas keeps transparent margins. Matrix33 scales alpha: 0.95
        /// turns a fully opaque 255 into about 242. Pure white pixels are then made transparent.
        /// </summary>
        public static Image SetImageOpacity(Image image, float opacity, int clipWidth, int clipHeight)
        {
            Bitmap bmp = null;
            ColorMatrix matrix = new();
            ImageAttributes attributes = new();
            Graphics g = null;
            bmp = new Bitmap(clipWidth == 0 ? image.Width : clipWidth,
                             clipHeight == 0 ? image.Height : clipHeight);
            g = Graphics.FromImage(bmp);
            //set the opacity 
            matrix.Matrix33 = opacity;

            attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            try
            {
                g.DrawImage(image,
                    new Rectangle(0, 0, image.Width, image.Height),
                    0, 0,
                    image.Width, image.Height,
                    GraphicsUnit.Pixel, attributes);
                bmp.MakeTransparent(Color.White);
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
                if (attributes != null)
                {
                    attributes.Dispose();
                }
            }
            return bmp;
        }

        /// <summary>
        /// GetIconInfo returns colour and mask bitmaps that the caller must delete. With the
        /// hotspot set and fIcon false, CreateIconIndirect builds a cursor from copies of them, so
        /// the temporary bitmaps and the source icon are freed in the finally block.
        /// DragDropController destroys the new handle itself.
        /// </summary>
        public static Cursor CreateCursor(Bitmap bitmap, int xHotSpot, int yHotSpot)
        {
            Win32.IconInfo iconInfo = new();
            Cursor cursor = null;
            IntPtr ptr = bitmap.GetHicon();

            try
            {
                _ = Win32.PInvoke.GetIconInfo(ptr, ref iconInfo);
                iconInfo.xHotspot = xHotSpot;
                iconInfo.yHotspot = yHotSpot;
                iconInfo.fIcon = false;

                cursor = new Cursor(Win32.PInvoke.CreateIconIndirect(ref iconInfo));
            }
            finally
            {
                if (iconInfo.hbmColor != IntPtr.Zero)
                {
                    _ = Win32.PInvoke.DeleteObject(iconInfo.hbmColor);
                }

                if (iconInfo.hbmMask != IntPtr.Zero)
                {
                    _ = Win32.PInvoke.DeleteObject(iconInfo.hbmMask);
                }

                if (ptr != IntPtr.Zero)
                {
                    Win32.PInvoke.DestroyIcon(ptr);
                }
            }

            return cursor;
        }

        /// <summary>
        /// Scales by the smaller ratio, so the result fits both bounds and keeps the aspect ratio;
        /// smaller images are enlarged. Example: 400x200 into 100x100 uses 0.25 and gives 100x50.
        /// </summary>
        public static Size GetImageThumbnailSize(Size imageSize, Size thumbnailBounds)
        {
            float hRatio = (float)thumbnailBounds.Height / imageSize.Height;
            float wRatio = (float)thumbnailBounds.Width / imageSize.Width;
            float ratio = Math.Min(hRatio, wRatio);
            return new((int)(imageSize.Width * ratio), (int)(imageSize.Height * ratio));
        }

        /// <summary>
        /// Stretches to exactly the requested size without keeping the aspect ratio. SourceCopy
        /// replaces destination pixels, and TileFlipXY mirrors the source at its edges so sampling
        /// near the border does not blend in transparent pixels.
        /// </summary>
        public static Bitmap ResizeImage(Image image, Size size)
        {
            Rectangle destRect = new(0, 0, size.Width, size.Height);
            Bitmap destImage = new(size.Width, size.Height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics g = Graphics.FromImage(destImage))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
    }
}
