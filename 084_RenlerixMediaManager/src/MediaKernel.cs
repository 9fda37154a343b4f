using System;
using System.IO;

namespace Renlerix.MediaManager
{
	/// <summary>
	/// Opens media files for the media streams. The unbuffered Win32 handles of the original
	/// are plain FileStream handles here; FILE_FLAG_NO_BUFFERING is accepted and not applied.
	/// </summary>
	public class MediaKernel
	{
		public const uint FILE_FLAG_NO_BUFFERING = 0x20000000;

		/// <summary>
		/// Returns an open handle that the MediaStream made on it owns and closes.
		/// </summary>
		public static IntPtr CreateFile(string fileName, FileAccess access, FileShare share, IntPtr security,
			FileMode mode, uint flags, IntPtr template)
		{
			FileStream fs = new FileStream(fileName, mode, access, share);
			GC.SuppressFinalize(fs);
			GC.SuppressFinalize(fs.SafeFileHandle);
			return fs.SafeFileHandle.DangerousGetHandle();
		}
	}

	/// <summary>
	/// A file stream on a handle from MediaKernel.CreateFile, named by Filename.
	/// </summary>
	public class MediaStream : FileStream
	{
		public string Filename;

#pragma warning disable 618
		public MediaStream(IntPtr handle, FileAccess access, bool ownsHandle, int bufferSize)
			: base(handle, access, ownsHandle, bufferSize)
		{
		}
#pragma warning restore 618
	}

	/// <summary>
	/// A media file opened for sending.
	/// </summary>
	public class MediaReadStream : FileStream
	{
		public MediaReadStream(string path)
			: base(path, FileMode.Open, FileAccess.Read, FileShare.Read, MediaSocketBuffer)
		{
		}

		private const int MediaSocketBuffer = 65536;
	}
}
