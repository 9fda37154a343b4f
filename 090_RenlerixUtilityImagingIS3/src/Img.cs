/*
 * Holds a zero-filled pixel buffer in unmanaged memory that native code writes through pImg. The
 * buffer can have red and blue swapped in place, or be wrapped in a Bitmap to encode a JPEG.
 * Dispose frees it and zeroes the pointer, so a second Dispose does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Renlerix.Utility.Imaging.IS3
{
	/// <summary>
	/// An image in unmanaged memory (rows of Stride bytes, 24 or 32 bits a pixel) that a device
	/// fills through pImg; it can swap red and blue and be written as JPEG.
	/// </summary>
	public class Img : IDisposable
	{
		private IntPtr mData;
		private int mBpp;
		private int mWidth;
		private int mHeight;
		private int mStride;

		public Img(int bpp, uint width, uint height)
		{
			mBpp = bpp;
			mWidth = (int)width;
			mHeight = (int)height;
			// Rows are padded to a multiple of 4 bytes, as GDI+ requires of a stride; width 10 at
			// 24 bpp gives 30 bytes, rounded up to 32.
			mStride = (mWidth * bpp / 8 + 3) & ~3;
			mData = Marshal.AllocHGlobal(mStride * mHeight);
			byte[] black = new byte[mStride * mHeight];
			Marshal.Copy(black, 0, mData, black.Length);
		}

		public IntPtr pImg { get { return mData; } }
		public int Stride { get { return mStride; } }
		public int Height { get { return mHeight; } }

		public void SwapRandB()
		{
			byte[] row = new byte[mStride];
			int step = mBpp / 8;
			for (int y = 0; y < mHeight; y++)
			{
				// Each row is copied out whole, bytes 0 and 2 of every pixel are exchanged, and
				// the row is copied back, padding included.
				Marshal.Copy(mData + y * mStride, row, 0, mStride);
				for (int x = 0; x < mWidth; x++)
				{
					byte b = row[x * step];
					row[x * step] = row[x * step + 2];
					row[x * step + 2] = b;
				}
				Marshal.Copy(row, 0, mData + y * mStride, mStride);
			}
		}

		public byte[] GetJpgBytes()
		{
			PixelFormat format = mBpp == 32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
			// The Bitmap reads mData in place, so it is disposed here before any Dispose frees
			// that memory.
			using (Bitmap image = new Bitmap(mWidth, mHeight, mStride, format, mData))
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		public void Dispose()
		{
			if (mData != IntPtr.Zero)
				Marshal.FreeHGlobal(mData);
			mData = IntPtr.Zero;
		}
	}
}
