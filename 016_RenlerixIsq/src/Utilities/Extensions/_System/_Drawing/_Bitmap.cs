using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace Renlerix.Isq.Utilities.Extensions._System._Drawing
{
    /// <summary>
    /// Extension methods that build images from a Bitmap. The methods that return a Bitmap return a
    /// new instance, which the caller owns and should dispose.
    /// </summary>
    public static class _Bitmap
    {
        #region AdjustColor

        /// <summary>
        /// Draws the source through the matrix onto a new bitmap of the same size. new
        /// Bitmap(width, height) is 32bpp ARGB, so the result has that format whatever the source's
        /// format was.
        /// </summary>
        public static Bitmap AdjustColor(this Bitmap source, ColorMatrix colorMatrix)
        {
            Bitmap result = new Bitmap(source.Width, source.Height);

            using (Graphics g = Graphics.FromImage(result))
            {
                using (ImageAttributes ia = new ImageAttributes())
                {
                    ia.SetColorMatrix(colorMatrix);
                    // Source and destination rectangles are the same size, so pixels map one to
                    // one and only the colour matrix changes them.
                    g.DrawImage(source, new Rectangle(0, 0, result.Width, result.Height), 0, 0, result.Width, result.Height, GraphicsUnit.Pixel, ia);
                }
            }

            return result;
        }


        /// <summary>
        /// Each pixel is applied as the row vector [r g b a 1] times the matrix, so the diagonal
        /// scales each channel. 1 keeps a channel, 0.5 halves it (200 becomes 100), and above 1
        /// brightens it, with results clamped to the channel range.
        /// </summary>
        public static Bitmap AdjustBrightness(this Bitmap source, float rIntensity, float gIntensity, float bIntensity, float aIntensity)
        {
            ColorMatrix matrix = new ColorMatrix(new float[][] {
                                new float[] {rIntensity, 0,      0,      0,         0},
                                new float[] {0,      gIntensity, 0,      0,         0},
                                new float[] {0,      0,      bIntensity, 0,         0},
                                new float[] {0,      0,      0,      aIntensity,    0}, 
                                new float[] {0,      0,      0,      0,         1}});

            return source.AdjustColor(matrix);
        }

        /// <summary>
        /// Alpha is left unchanged (factor 1).
        /// </summary>
        public static Bitmap AdjustBrightness(this Bitmap source, float rIntensity, float gIntensity, float bIntensity)
        {
            return source.AdjustBrightness(rIntensity, gIntensity, bIntensity, 1f);
        }

        /// <summary>
        /// The same factor applies to red, green and blue.
        /// </summary>
        public static Bitmap AdjustBrightness(this Bitmap source, float intensity)
        {
            return source.AdjustBrightness(intensity, intensity, intensity);
        }

        /// <summary>
        /// No offset is added, so black stays black.
        /// </summary>
        public static Bitmap ConvertToGrayscale(this Bitmap source)
        {
            return source.ConvertToGrayscale(0f);
        }

        /// <summary>
        /// Each output channel is 0.30 R + 0.59 G + 0.11 B plus gainIntensity, so pure red (255, 0,
        /// 0) gives about 77 in every channel. The last row is an offset on the matrix's 0 to 1
        /// scale, so a gain of 0.1 adds about 25 levels.
        /// </summary>
        public static Bitmap ConvertToGrayscale(this Bitmap source, float gainIntensity)
        {
            ColorMatrix matrix = new ColorMatrix(new float[][] {
                                 new float[] {0.30f, 0.30f, 0.30f, 0, 0},
                                 new float[] {0.59f, 0.59f, 0.59f, 0, 0},
                                 new float[] {0.11f, 0.11f, 0.11f, 0, 0},
                                 new float[] {   0,    0,    0, 1, 0},
                                 new float[] {gainIntensity, gainIntensity, gainIntensity, 0, 1}});

            return source.AdjustColor(matrix);
        }

        #endregion

        #region AdjustCanvasSize

        /// <summary>
        /// Where the source sits on the new canvas: the first word picks the vertical edge, the
        /// second the horizontal.
        /// </summary>
        public enum CanvasAnchors
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            Middle,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        public static Bitmap AdjustCanvasSize(this Bitmap source, int width, int height)
        {
            return source.AdjustCanvasSize(width, height, CanvasAnchors.Middle);
        }

        /// <summary>
        /// Offsets are negative when the canvas is smaller than the source, and the overhang is cut
        /// off. A 100-wide source on an 80-wide canvas with a right anchor is drawn at X = -20.
        /// </summary>
        public static Bitmap AdjustCanvasSize(this Bitmap source, int width, int height, CanvasAnchors anchor)
        {
            Bitmap result = new Bitmap(width, height);
            Point point = Point.Empty;

            switch (anchor)
            {
                case CanvasAnchors.TopLeft:
                case CanvasAnchors.MiddleLeft:
                case CanvasAnchors.BottomLeft:
                    point.X = 0;
                    break;

                case CanvasAnchors.TopRight:
                case CanvasAnchors.MiddleRight:
                case CanvasAnchors.BottomRight:
                    point.X = width - source.Width;
                    break;

                // TopCenter, Middle and BottomCenter are centred here, as is any value outside the
                // enum. Integer division drops the half pixel: a 75-wide source on a 100-wide
                // canvas gets X = 12, leaving 13 pixels on the right.
                default:
                    point.X = (width - source.Width) / 2;
                    break;
            }

            // There is no default here, so a value outside the enum leaves Y at 0, the top edge.
            switch (anchor)
            {
                case CanvasAnchors.TopLeft:
                case CanvasAnchors.TopCenter:
                case CanvasAnchors.TopRight:
                    point.Y = 0;
                    break;

                case CanvasAnchors.BottomLeft:
                case CanvasAnchors.BottomCenter:
                case CanvasAnchors.BottomRight:
                    point.Y = height - source.Height;
                    break;

                case CanvasAnchors.MiddleLeft:
                case CanvasAnchors.Middle:
                case CanvasAnchors.MiddleRight:
                    point.Y = (height - source.Height) / 2;
                    break;
            }

            // Canvas pixels not covered by the source stay transparent, because a new ARGB bitmap
            // starts transparent.
            using (Graphics g = Graphics.FromImage(result))
            {
                // The source is drawn at its own pixel size, so it is placed, never scaled.
                g.DrawImage(source, new Rectangle(point.X, point.Y, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// The source is drawn at the top-left of a clone of the destination, so the destination
        /// itself is not changed. The source blends by its own alpha, and anything past the
        /// destination's edges is clipped.
        /// </summary>
        public static Bitmap CompositeOnto(this Bitmap source, Bitmap destination)
        {
            Bitmap result = (Bitmap)destination.Clone();

            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(source, Point.Empty);
            }

            return result;
        }

        #region Create

        /// <summary>
        /// Creates a new <see cref="Bitmap"/> instance using the specified <paramref name="width"/> and <paramref name="height"/>.
        /// </summary>
        /// <param name="width">The width of the resultant <see cref="Bitmap"/>.</param>
        /// <param name="height">The height of the resultant <see cref="Bitmap"/>.</param>
        /// <returns>A <see cref="Bitmap"/> instance.</returns>
        public static Bitmap Create(int width, int height)
        {
            // The default background is transparent.
            return Create(width, height, Color.Transparent);
        }

        /// <summary>
        /// Creates a new <see cref="Bitmap"/> instance using the specified <paramref name="width"/>, <paramref name="height"/> and <paramref name="backgroundColor"/>.
        /// </summary>
        /// <param name="width">The width of the resultant <see cref="Bitmap"/>.</param>
        /// <param name="height">The height of the resultant <see cref="Bitmap"/>.</param>
        /// <param name="backgroundColor">The background color of the resultant <see cref="Bitmap"/>.</param>
        /// <returns>A <see cref="Bitmap"/> instance.</returns>
        public static Bitmap Create(int width, int height, Color backgroundColor)
        {
            Bitmap result = new Bitmap(width, height);

            using (Graphics g = Graphics.FromImage(result))
            {
                using (SolidBrush sb = new SolidBrush(backgroundColor))
                {
                    g.FillRectangle(sb, new Rectangle(0, 0, width, height));
                }
            }

            return result;
        }

        #endregion

        #region FromBytes

        /// <summary>
        /// Creates a <see cref="Bitmap"/> instance using the specified array of bytes.
        /// </summary>
        /// <param name="source">The <see cref="Bitmap"/> given the specified array of bytes.</param>
        /// <param name="data">The data used to create the <see cref="Bitmap"/>.</param>
        /// <returns>A <see cref="Bitmap"/> instance.</returns>
        public static Bitmap FromBytes(this Bitmap source, byte[] data)
        {
            // Throws if data is null or is not a recognised image format. The stream is left
            // open because GDI+ keeps reading from it for as long as the image is in use.
            MemoryStream ms = new MemoryStream(data);
            {
                //  Using the 'as' routine to implicitly handle the 'is' reference
                //      before casting it. Just casting will throw and exception if
                //      the object is not a Bitmap object.
                return System.Drawing.Image.FromStream(ms) as Bitmap;
            }
        }

        #endregion

        /// <summary>
        /// Converts the referenced <see cref="Bitmap"/> source to an array of bytes.
        /// </summary>
        /// <param name="source">The <see cref="Bitmap"/> source.</param>
        /// <returns>An array of bytes.</returns>
        public static byte[] GetBytes(this Bitmap source)
        {
            // BMP is uncompressed, so the array is about width × height × bytes per pixel plus
            // headers.
            return GetBytes(source, ImageFormat.Bmp);
        }

        /// <summary>
        /// Converts the referenced <see cref="Bitmap"/> source to an array of bytes using the specified <see cref="ImageFormat"/>.
        /// </summary>
        /// <param name="source">The <see cref="Bitmap"/> source.</param>
        /// <param name="imageFormat">The <see cref="ImageFormat"/> used for the resultant byte array.</param>
        /// <returns>An array of bytes.</returns>
        public static byte[] GetBytes(this Bitmap source, ImageFormat imageFormat)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                source.Save(ms, imageFormat);
                // ToArray returns only the bytes written, not the stream's spare buffer capacity.
                return ms.ToArray();
            }
        }

        #region GetPixelBytes

        public static byte[] GetPixelBytes(this Bitmap source)
        {
            // Canonical is counted as 4 bytes per pixel by the switch below.
            return source.GetPixelBytes(PixelFormat.Canonical);
        }

        public static byte[] GetPixelBytes(this Bitmap source, Rectangle region)
        {
            return source.GetPixelBytes(region, PixelFormat.Canonical);
        }

        public static byte[] GetPixelBytes(this Bitmap source, PixelFormat pixelFormat)
        {
            return source.GetPixelBytes(new Rectangle(0, 0, source.Width, source.Height), pixelFormat);
        }

        /// <summary>
        /// The region must lie within the bitmap or LockBits throws. The bytes are copied row by
        /// row from the locked region, without the padding that ends each of its rows.
        /// </summary>
        public static byte[] GetPixelBytes(this Bitmap source, Rectangle region, PixelFormat pixelFormat)
        {
            int bytesPerPixel = 0;
            byte[] bytes;
            BitmapData bmd;

            switch (pixelFormat)
            {
                //  Less than 1 byte per pixel; the size is taken from the bit count below
                case PixelFormat.Format1bppIndexed:
                case PixelFormat.Format4bppIndexed:
                    bytesPerPixel = 0;
                    break;

                //  1 bye per pixel
                case PixelFormat.Format8bppIndexed:
                    bytesPerPixel = 1;
                    break;

                //  2 byte per pixel
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppRgb565:
                case PixelFormat.Format16bppArgb1555:
                case PixelFormat.Format16bppGrayScale:
                    bytesPerPixel = 2;
                    break;

                //  3 bytes per pixel
                case PixelFormat.Format24bppRgb:
                    bytesPerPixel = 3;
                    break;

                //  4 bytes per pixel
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppArgb:
                    bytesPerPixel = 4;
                    break;

                //  6 bytes per pixel
                case PixelFormat.Format48bppRgb:
                    bytesPerPixel = 6;
                    break;

                //  8 bytes per pixel
                case PixelFormat.Format64bppPArgb:
                case PixelFormat.Format64bppArgb:
                    bytesPerPixel = 8;
                    break;

                //  This also defaults the pixel format to 32bpp ARGB, the concrete form of
                //      'Canonical', in cases not handled by the 'switch' block above since if
                //      the developer does not understand a particular format, it probably is best anyway.
                case PixelFormat.Canonical:
                default:
                    bytesPerPixel = 4;
                    pixelFormat = PixelFormat.Format32bppArgb;
                    break;
            }

            // For example, a 10 × 10 region at 4 bytes per pixel gives 400 bytes.
            bytes = new byte[bytesPerPixel > 0 ? region.Width * region.Height * bytesPerPixel : (region.Width * System.Drawing.Image.GetPixelFormatSize(pixelFormat) + 7) / 8 * region.Height];

            //  Using the 'LockBits' method for fast pixel access
            bmd = source.LockBits(region, ImageLockMode.ReadOnly, pixelFormat);
            int rowBytes = bytes.Length / region.Height;
            for (int row = 0; row < region.Height; row++)
                Marshal.Copy(bmd.Scan0 + row * bmd.Stride, bytes, row * rowBytes, rowBytes);
            // Unlocking is required before the bitmap can be drawn or locked again.
            source.UnlockBits(bmd);

            return bytes;
        }

        #endregion

        #region Resize

        /// <summary>
        /// Chooses which requested dimension drives the resize. The other dimension follows the
        /// source aspect ratio.
        /// </summary>
        public enum AspectRatioAnchors
        {
            /// <summary>
            /// The width when calculating the aspect ratio.
            /// </summary>
            Width,

            /// <summary>
            /// The height when calculating the aspect ratio.
            /// </summary>
            Height,

            /// <summary>
            /// Resizes without preserving the aspect ratio.
            /// </summary>
            None
        }

        public static Bitmap Resize(this Bitmap source, int width, int height)
        {
            return source.Resize(width, height, InterpolationMode.Default);
        }

        /// <summary>
        /// Stretches to exactly width × height with no regard for aspect ratio.
        /// </summary>
        public static Bitmap Resize(this Bitmap source, int width, int height, InterpolationMode interpolationMode)
        {
            Bitmap result = new Bitmap(width, height);

            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = interpolationMode;
                g.DrawImage(source, new Rectangle(0, 0, width, height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
            }

            return result;
        }

        public static Bitmap Resize(this Bitmap source, int desiredWidth, int desiredHeight, AspectRatioAnchors aspectRatioAnchor)
        {
            return source.Resize(desiredWidth, desiredHeight, aspectRatioAnchor, InterpolationMode.Default);
        }

        public static Bitmap Resize(this Bitmap source, int desiredWidth, int desiredHeight, AspectRatioAnchors aspectRatioAnchor, InterpolationMode interpolationMode)
        {
            Size currentSize = new Size(source.Width, source.Height);
            Size targetSize = Size.Empty;

            if (aspectRatioAnchor == AspectRatioAnchors.Height)
            {
                // int.MaxValue leaves the width unbounded so only the height limits it. A source
                // already shorter than desiredHeight keeps its size: 100 × 50 asked for height 200
                // stays 100 × 50.
                targetSize = currentSize.ConstrainTo(new Size(int.MaxValue, desiredHeight));
            }
            else if (aspectRatioAnchor == AspectRatioAnchors.Width)
            {
                targetSize = currentSize.ConstrainTo(new Size(desiredWidth, int.MaxValue));
            }
            else
            {
                // No anchor: the result is exactly the size asked for.
                targetSize = new Size(desiredWidth, desiredHeight);
            }

            return source.Resize(targetSize.Width, targetSize.Height, interpolationMode);
        }

        #endregion
    }
}
