using System.IO;
using System.Reflection;

namespace Renlerix.Utility
{
	/// <summary>
	/// Streams from bytes, files and manifest resources.
	/// </summary>
	public static class FileHelper
	{
		public static Stream StreamFromBytes(byte[] theBytes)
		{
			return new MemoryStream(theBytes);
		}

		public static byte[] BytesFromStream(Stream theStream, bool close)
		{
			try
			{
				MemoryStream theMemory = new MemoryStream();
				theStream.CopyTo(theMemory);
				return theMemory.ToArray();
			}
			finally
			{
				if (close)
				{
					theStream.Close();
				}
			}
		}

		/// <summary>
		/// The manifest resource "thePath.theName" of theAssembly, or null.
		/// </summary>
		public static Stream StreamFromEmbeddedResource(string theName, Assembly theAssembly, string thePath)
		{
			return theAssembly.GetManifestResourceStream(thePath + "." + theName);
		}

		/// <summary>
		/// The file theName when it is on disk, else the embedded resource of that name.
		/// </summary>
		public static Stream StreamFromLocalOrEmbeddedResource(string theName, Assembly theAssembly, string thePath)
		{
			if (File.Exists(theName))
			{
				return File.OpenRead(theName);
			}
			return StreamFromEmbeddedResource(theName, theAssembly, thePath);
		}
	}
}
