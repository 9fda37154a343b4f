using System;
using System.IO;

namespace Renlerix.Communications
{
	/// <summary>
	/// One resource to fetch, run by the QueueManager on a pool thread. Fetch leaves the resource in
	/// _stream and then calls the callback, whether or not it succeeded.
	/// </summary>
	public abstract class Fetcher : IDisposable
	{
		public delegate void FetchDoneCallback(Fetcher theFetcher);

		protected Stream _stream;
		private object mExtraInfo;

		/// <summary>
		/// Whatever the caller wants to find again when the fetch is done.
		/// </summary>
		public object ExtraInfo
		{
			get { return mExtraInfo; }
			set { mExtraInfo = value; }
		}

		/// <summary>
		/// The fetched resource, or null when the fetch failed.
		/// </summary>
		public Stream Resource
		{
			get { return _stream; }
		}

		public abstract void Fetch(FetchDoneCallback onDone);

		public virtual void Dispose()
		{
			if (_stream != null)
			{
				_stream.Close();
				_stream = null;
			}
		}
	}
}
