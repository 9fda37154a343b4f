using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	/// <summary>
	/// Watches the folder of one message per channel and reloads it on that channel when the file
	/// changes.
	/// </summary>
	class LyricFileObserver
	{
		/// <summary>
		/// Dictionary<ItemID, FullPath>
		/// </summary>
		private Dictionary<string, string> mWatchedFiles;

		private FileSystemWatcher mFileWatcher;

		private int mChannel;

		private List<string> mReloadedMessages;

		private LyricInterface mLyricInterface;

		public LyricFileObserver(LyricInterface lyricInterface, int channel)
		{
			mLyricInterface = lyricInterface;
			mChannel = channel;

			mFileWatcher = new FileSystemWatcher();
			mFileWatcher.Changed += OnFileWatcherChanged;
			mFileWatcher.EnableRaisingEvents = false;
			mFileWatcher.Filter = "*.lyr";


			mWatchedFiles = new Dictionary<string, string>();

			mReloadedMessages = new List<string>();
		}


		public void AddFileToWatch(string theItemID, string path)
		{
			lock (mWatchedFiles)
			{
				if (File.Exists(path) || (path != null && path.LastIndexOf("\\") > -1 && File.Exists(CheckMessageExist(path, path, path.Substring(0, path.LastIndexOf("\\"))))))
				{
					// Only one file is watched at a time: each new item replaces the earlier
					// reloads and watched files.
					ClearReloadedMessages();
					ClearWatchedFiles();

					string watchPath = path;

					// The directory ends at the last backslash or slash, so both Windows paths and
					// this machine's paths are split.
					string messageDir = path.Substring(0, path.LastIndexOfAny(new char[] { '\\', '/' }));
					watchPath = messageDir;

					string actualPath = CheckMessageExist(path, watchPath, messageDir);

					if (actualPath == null)
					{
						return;
					}
					else
					{
						if (Directory.Exists(watchPath) == true)
						{
							// The stored path may be the alternative name from CheckMessageExist,
							// and only changes to that exact path trigger a reload.
							mWatchedFiles.Add(theItemID, actualPath);
							mFileWatcher.Path = watchPath;

							mFileWatcher.EnableRaisingEvents = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks a path for file exist, if fail, builds the alternative message number name
		/// (padded to or stripped from 8 digits)
		/// </summary>
		/// <param name="path"></param>
		/// <param name="loadPath"></param>
		/// <param name="messageDir"></param>
		static string CheckMessageExist(string path, string loadPath, string messageDir)
		{
			if (File.Exists(path))
			{
				return path;
			}
			else
			{
				// parse
				string msgNum = path.Substring(path.LastIndexOf("\\"));
				msgNum = msgNum.TrimStart(new char[] { '\\' });
				if (msgNum.LastIndexOf('.') > -1)
				{
					msgNum = msgNum.Substring(0, msgNum.LastIndexOf('.'));
				}
				else
				{
					// improper path
					return null;
				}

				// An 8-digit name loses its leading zeros, e.g. "00001234" gives "1234" with no
				// extension; any other length is padded, e.g. "1234" gives "00001234.lyr".
				if (msgNum.Length == 8)
				{
					loadPath = messageDir + "\\" + msgNum.TrimStart(new char[] {'0'});
				}
				else
				{
					msgNum = msgNum.PadLeft(8, '0');
					loadPath = messageDir + "\\" + msgNum + ".lyr";
				}
			}
			return loadPath;
		}

		public void ClearReloadedMessages()
		{
			lock (mWatchedFiles)
			{
				mReloadedMessages.Clear();
			}
		}

		public void ClearWatchedFiles()
		{
			lock (mWatchedFiles)
			{
				mWatchedFiles.Clear();
			}
		}

		#region File Watcher Member


		/// <summary>
		/// Handles the File Watcher's logic for firing and performing operations on a file changed event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnFileWatcherChanged(object sender, FileSystemEventArgs e)
		{
			// Runs on a FileSystemWatcher thread; the lock keeps it from racing with
			// AddFileToWatch replacing the dictionary.
			lock (mWatchedFiles)
			{
				foreach (string theItem in mWatchedFiles.Keys)
				{
					if (mWatchedFiles[theItem] == e.FullPath)
					{
						mLyricInterface.ReloadFrameBufferMessage(mChannel, e.FullPath, theItem);
					}
				}
			}
		}

		#endregion
	}
}
