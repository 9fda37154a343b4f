using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// Helpers for numbered image sequences ("clip0001.tga" to "clip0250.tga"): the number in a
	/// name, the name without digits, the last file of a run, and range checks; plus the shell
	/// helpers of the element details panel.
	/// </summary>
	public class FileUtility
	{
		static readonly Regex mLastNumber = new Regex(@"(\d+)(?!.*\d)");

		/// <summary>
		/// True when the file exists; a missing file throws, naming it.
		/// </summary>
		public static bool CheckFile(string file)
		{
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				throw new FileNotFoundException("File not found: " + file, file);
			return true;
		}

		/// <summary>
		/// Both ends must exist, share the name around their numbers, and run upwards.
		/// </summary>
		public static void CheckFileRange(string startFile, string endFile)
		{
			CheckFile(startFile);
			CheckFile(endFile);
			if (RemoveDigits(startFile) != RemoveDigits(endFile))
				throw new ArgumentException("The first and last files are not of one sequence");
			if (GetFileNumber(endFile) < GetFileNumber(startFile))
				throw new ArgumentException("The last file comes before the first");
		}

		/// <summary>
		/// The last number in the file's name, or -1 when it has none.
		/// </summary>
		public static long GetFileNumber(string file)
		{
			Match m = mLastNumber.Match(Path.GetFileName(file ?? ""));
			return m.Success ? long.Parse(m.Groups[1].Value) : -1;
		}

		public static string RemoveDigits(string file)
		{
			return Regex.Replace(file ?? "", @"\d", "");
		}

		/// <summary>
		/// The highest-numbered file in the start file's folder that shares its name around the
		/// number.
		/// </summary>
		public static string GetHighestFileNameFromStartFile(string startFile)
		{
			string highest = startFile;
			string pattern = RemoveDigits(Path.GetFileName(startFile));
			foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(startFile))))
			{
				if (RemoveDigits(Path.GetFileName(file)) == pattern && GetFileNumber(file) > GetFileNumber(highest))
					highest = file;
			}
			return highest;
		}

		public static void CopyFileLinksToClipboard(string[] paths)
		{
			StringCollection files = new StringCollection();
			files.AddRange(paths);
			Clipboard.SetFileDropList(files);
		}

		/// <summary>
		/// Opens the file's folder in the shell.
		/// </summary>
		public static void ShowPropertiesDialog(string file)
		{
			Process.Start(Path.GetDirectoryName(Path.GetFullPath(file)));
		}
	}
}
