using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace Renlerix.ThrottledOperations
{
	public delegate void OperationEmptyDelegate();

	/// <summary>
	/// Copies queued files on its own thread in chunks of ChunkSize bytes, resting Interval
	/// milliseconds between chunks so that playout keeps the disk; WriteComplete follows each file.
	/// </summary>
	public class FileCopy
	{
		private int mChunkSize;
		private int mInterval;
		private Queue mFiles = new Queue();
		private bool mReading;
		private bool mClosed;

		public event OperationEmptyDelegate WriteComplete;

		public FileCopy(int chunkSize, int interval)
		{
			mChunkSize = Math.Max(1, chunkSize);
			mInterval = Math.Max(0, interval);
		}

		public bool Reading { get { lock (mFiles) return mReading; } }

		public void Add(string source, string destination)
		{
			lock (mFiles)
				mFiles.Enqueue(new string[] { source, destination });
		}

		/// <summary>
		/// Starts copying the queue; in the background when asked, else on this thread.
		/// </summary>
		public void Read(bool background)
		{
			lock (mFiles)
			{
				if (mReading)
					return;
				mReading = true;
			}
			if (background)
				new Thread(CopyAll) { IsBackground = true }.Start();
			else
				CopyAll();
		}

		private void CopyAll()
		{
			while (true)
			{
				string[] file;
				lock (mFiles)
				{
					if (mFiles.Count == 0 || mClosed)
					{
						mReading = false;
						return;
					}
					file = (string[])mFiles.Dequeue();
				}
				byte[] buffer = new byte[mChunkSize];
				using (FileStream source = File.OpenRead(file[0]))
				using (FileStream destination = File.Create(file[1]))
				{
					int read;
					while ((read = source.Read(buffer, 0, buffer.Length)) > 0 && !mClosed)
					{
						destination.Write(buffer, 0, read);
						if (mInterval > 0)
							Thread.Sleep(mInterval);
					}
				}
				if (WriteComplete != null)
					WriteComplete();
			}
		}

		public void Close()
		{
			lock (mFiles)
			{
				mClosed = true;
				mFiles.Clear();
			}
		}
	}
}
