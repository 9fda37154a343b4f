/*
 * Copies one stream into another in 1 MiB chunks and reports each stage through events raised on
 * the copying thread. Another thread steers a running Copy through the public Pause and Cancel
 * flags, which are checked once per chunk. Dispose closes both streams afterwards, whether Copy
 * succeeded or not.
 */
using System;
using System.IO;
using System.Threading;

namespace Renlerix.Solsavel.Shared.BackEndCommon
{
	public delegate void FileStreamEventHandler(object sender, FileStreamEventArgs args);

	public class FileStreamEventArgs : EventArgs
	{
		public long BytesWritten;
		public double Duration;

		public FileStreamEventArgs(long bytesWritten, double duration)
		{
			BytesWritten = bytesWritten;
			Duration = duration;
		}
	}

	/// <summary>
	/// Copies sourceStream to destinationStream in BufferSize chunks, reporting each stage by event;
	/// Pause holds the copy, Cancel ends it.
	/// </summary>
	public class FileStreamCopier : IDisposable
	{
		/// <summary>
		/// 1048576 bytes (1 MiB): the size of the single buffer that Copy reuses for every read.
		/// </summary>
		public const int BufferSize = 1048576;

		protected Stream sourceStream;
		protected Stream destinationStream;

		public bool Pause;
		public bool Cancel;

		public event Renlerix.EmptyDelegate Started;
		public event FileStreamEventHandler Progressed;
		public event Renlerix.EmptyDelegate Finished;
		public event Renlerix.EmptyDelegate Failed;
		public event Renlerix.EmptyDelegate Paused;
		public event Renlerix.EmptyDelegate Cancelled;

		public Stream SourceStream
		{
			get { return sourceStream; }
		}

		public bool Copy()
		{
			DateTime start = DateTime.Now;
			try
			{
				if (Started != null) Started();
				byte[] buffer = new byte[BufferSize];
				long written = 0;
				int read;
				while ((read = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
				{
					// Paused is raised once when a pause is seen, and then the copy waits in 100
					// ms steps. The chunk already read is still written after a resume, but a
					// Cancel during the wait drops that chunk and returns false.
					if (Pause && Paused != null) Paused();
					while (Pause && !Cancel)
						Thread.Sleep(100);
					if (Cancel)
					{
						if (Cancelled != null) Cancelled();
						return false;
					}
					destinationStream.Write(buffer, 0, read);
					written += read;
					// BytesWritten is the running total and Duration is the seconds since Copy
					// began; after three full reads, for example, BytesWritten is 3145728.
					if (Progressed != null) Progressed(this, new FileStreamEventArgs(written, (DateTime.Now - start).TotalSeconds));
				}
				destinationStream.Flush();
				if (Finished != null) Finished();
				return true;
			}
			catch (Exception)
			{
				// An exception from a read, write, flush or event handler raises Failed instead,
				// and the streams stay open until Dispose.
				if (Failed != null) Failed();
				return false;
			}
		}

		public void Dispose()
		{
			if (sourceStream != null) sourceStream.Close();
			if (destinationStream != null) destinationStream.Close();
		}
	}
}
