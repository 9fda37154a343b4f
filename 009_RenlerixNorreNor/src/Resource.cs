using System;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.IO;
using Renlerix.Utility;

namespace Renlerix.NorreNor
{
	/// <summary>
	/// Helpers to load icons and streams from embedded resources.
	/// </summary>
	public class Resource
	{
		/// <summary>
		/// Loads an icon from an embedded resource.
		/// </summary>
		/// <param name="theName">The filename without path of the icon file</param>
		public static Icon getIconFromEmbeddedResource(string theName, Assembly theAssembly, string theResourcePath)
		{
			// The stream is closed in finally on every path, including after the Icon is built.
			Stream stream = null;
			try
			{
				stream = StreamFromEmbeddedResource(theName, theAssembly, theResourcePath);
				if (stream == null) return null;
				// Any failure to read or parse returns null, which LoadIcon relies on for its
				// fallback.
				return new Icon(stream);
			}
			catch (Exception e)
			{				
				return null;
			}
			finally
			{
				if(stream != null) stream.Close();
			}
		}

		/// <summary>
		/// Loads an icon of the given size from an embedded resource.
		/// </summary>
		/// <param name="theName">The filename without path of the icon file</param>
		public static Icon getIconFromEmbeddedResource(string theName, Assembly theAssembly, string theResourcePath, int width, int height)
		{
			Stream stream = null;
			try
			{
				stream = StreamFromEmbeddedResource(theName, theAssembly, theResourcePath);
				if (stream == null) return null;
				// Width and height select the closest image size stored in the icon file.
				return new Icon(stream, width, height);
			}
			catch (Exception e)
			{				
				return null;
			}
			finally
			{
				if(stream != null) stream.Close();
			}
		}


		public static Icon getIconFromResourceFile(string theName, Assembly theAssembly, string theResourceFilePath)
		{
			try
			{
				Assembly asm = theAssembly;
				ResourceManager rm = new ResourceManager(theResourceFilePath, asm);
				// A missing resource name or a non-Icon object both end in null, the latter
				// through the failed cast.
				return (Icon)rm.GetObject(theName);

			}
			catch(Exception e)
			{				
				return null;
			}
		}

		public static Stream StreamFromEmbeddedResource(string theName, Assembly theAssembly, string theResourcePath)
		{
		    // Delegates to FileHelper; the caller owns the returned stream.
		    return FileHelper.StreamFromEmbeddedResource(theName, theAssembly, theResourcePath);
		}

		public static Stream StreamFromLocalOrEmbeddedResource(string theFileName, Assembly theAssembly, string theResourcePath)
		{
			return FileHelper.StreamFromLocalOrEmbeddedResource(theFileName, theAssembly, theResourcePath);
		}
    }

}
