/*
 * Converts images between GDI+ Image objects and JPEG byte arrays, and makes resized, offset or
 * cropped copies of them. Encoding uses one static quality-100 parameter set and the JPEG codec
 * found once when the type is initialized, so GetImageBytes runs its encode under a lock on the
 * type. The byte-based GetThumbnail overloads decode the bytes into a Bitmap. Every resizing path
 * ends in CopyImage, which draws the source at its own size onto a new canvas.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;


// Processes Images while maintaining maximim fidelity

namespace Renlerix.Utility
{
	public class ImageProcessing
	{
		/// <summary>
		/// Quality 100 is the highest JPEG quality setting. It is placed into the single slot of
		/// mEps the first time an image is encoded.
		/// </summary>
		private static EncoderParameter mQuality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
		private static EncoderParameters mEps = new EncoderParameters(1);
		private static ImageCodecInfo mIci = GetJpgCodec();

		public ImageProcessing()
		{
		}

		/// <summary>
		/// Returns the first installed encoder whose MIME type is image/jpeg, or null when there is
		/// none.
		/// </summary>
		protected static ImageCodecInfo GetJpgCodec()
		{
			int 	iLoop;

			ImageCodecInfo [] encoders = ImageCodecInfo.GetImageEncoders();

			for (iLoop=0; iLoop<encoders.Length; iLoop++)
			{
				if (encoders[iLoop].MimeType == "image/jpeg")
				{
					return (encoders[iLoop]);
				}
			}
			return null;
		}

		// Given a Image object - it will return a Jpeg byte equivalent of an image at maximum quality.
		public static byte[] GetImageBytes(Image img)
		{
			// The lock covers the shared mEps, whose slot is filled lazily, for the whole encode.
			lock (typeof(ImageProcessing))
			{
				Graphics graph = null;
				try
				{
					if (img == null)
						return null;
					// Redrawing onto a new Bitmap of the same size gives the encoder a plain
					// bitmap, whatever the format of the source.
					Bitmap bitmap = new Bitmap(img.Width, img.Height);
					graph = Graphics.FromImage(bitmap);
					graph.DrawImage(img, 0, 0, img.Width, img.Height);			

					if (mEps.Param[0] == null)
					{
						mEps.Param[0] = mQuality;
					}
					MemoryStream ms = new MemoryStream();
					bitmap.Save(ms, mIci, mEps);
			
					ms.Close();
					bitmap.Dispose();

					// ToArray returns only the written bytes, so the array holds just the encoded
					// JPEG.
					return ms.ToArray();
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					if (graph != null)
						graph.Dispose();
				}
			}
		}

		public Image GetThumbnail(Image image, int width)
		{
			if (image == null)
				return null;

			// Height keeps the aspect ratio using integer division. For a 400x300 image and width
			// 100 it is 100*300/400 = 75.
			int height = ((width * image.Height) / image.Width); 
			
			
			return CopyImage(image, 0,0,width,height);
		}

		public static Image GetThumbnail(byte[] bytes)
		{
			if (bytes == null)
				return null;

			// The clone keeps the bitmap's stream separate from the caller's array, so later
			// changes to that array do not reach it.
			byte[] b = bytes.Clone() as byte[];

			if (b.Length < 1)
				return null;

			MemoryStream s = null;
			try
			{
				s = new MemoryStream(b);
				Bitmap bmp = new Bitmap(s);
				// The bitmap keeps reading from the stream, so it must stay open.
				s = null;
				return bmp;
			}
			catch (System.Exception)
			{
				return null;
			}
			finally
			{
				if (s != null)
					s.Close();
			}
		}


		// based on the frame size set, some images will be cropped (on the left and an the bottom)
		// this prevents that from happening
		public static Image GetThumbnail(byte [] bytes, double yMul)
		{
			// A heightMul of 0 makes CopyImage's height 0, so CopyImage falls back to the original
			// size. A nonzero yMul then gives y = -1, which shifts the image up one pixel.
			return GetThumbnail(bytes, yMul, 0);
		}
		public static Image GetThumbnail(byte[] bytes,double yMul, int heightMul)
		{			
			if (bytes == null)
				return null;
			
			MemoryStream s = new MemoryStream(bytes);
			return GetThumbnail(s, yMul, heightMul);
		}

        private static Image GetThumbnail(MemoryStream s, double yMul, int heightMul)
        {
            Bitmap original = new Bitmap(s);
            try
            {
                if (s == null)
                    return null;

                int y = 0;
                if (yMul != 0.0D)
                {
                    // For yMul 0.5, a 200-pixel-high image and heightMul 2, this gives 0.5*200*2 -
                    // 1 = 199.
                    y = (int)((yMul * original.Height * heightMul) - 1);
                }

                Image image = ImageProcessing.CopyImage(original, 0, y, original.Width, original.Height * heightMul);
                original.Dispose();

                return image;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                original.Dispose();
                if (s != null)
                {
                    s.Close();
                }
            }
        }

		/// <summary>
		/// The source is drawn at its own size at the given offset. A smaller canvas clips whatever
		/// falls outside it, and a zero width or height gives a canvas the size of the source.
		/// </summary>
		public static Image CopyImage(Image original, int xOffset, int yOffset, int width, int height)
		{
			Graphics graph = null;
			
			try
			{
				if (original == null)
					return null;

				Bitmap copy;

				if ((width != 0) && (height != 0))
				{
					copy = new Bitmap(width,height);
				}
				else
					copy  = new Bitmap(original.Width, original.Height);

				graph = Graphics.FromImage(copy);
				graph.DrawImage(original, xOffset,yOffset,original.Width, original.Height);

				return copy;
			}
			catch (System.Exception)
			{
				return null;
			}
			finally
			{
				if (graph != null)
					graph.Dispose();
			}
		}
	    public static Image GetImageCopy(Image original)
        {

            if (original == null)
                return null;
			
            return CopyImage(original, 0,0,original.Width, original.Height);
        }

	}
}
