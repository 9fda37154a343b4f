// Stand-in for the native IS3 imaging library's processing calls, which can't be had here: the
// vertical flip of a 24/32-bit image in place, done in managed code over the image's memory.
using System;
using System.Runtime.InteropServices;

namespace IS3
{
	public static class Proc
	{
		public static void IS3VerticalFlipImage(IntPtr image, int stride, int height)
		{
			byte[] top = new byte[stride], bottom = new byte[stride];
			for (int y = 0; y < height / 2; y++)
			{
				IntPtr a = image + y * stride, b = image + (height - 1 - y) * stride;
				Marshal.Copy(a, top, 0, stride);
				Marshal.Copy(b, bottom, 0, stride);
				Marshal.Copy(bottom, 0, a, stride);
				Marshal.Copy(top, 0, b, stride);
			}
		}
	}
}
