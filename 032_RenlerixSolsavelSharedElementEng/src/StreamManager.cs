using System;
using System.Collections;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
	/// The streams of this clip server, keyed by stream ID and kept in the order they were made.
	/// The server publishes Instance over remoting as "StreamManager"; clients read Streams.
	/// </summary>
	public class StreamManager : MarshalByRefObject, IStreamManager
	{
		private static readonly StreamManager mInstance = new StreamManager();

		protected Hashtable mStreams = new Hashtable();
		protected IList mSortedStreams = new ArrayList();
		protected IStream mDefaultStream;

		public static StreamManager Instance
		{
			get { return mInstance; }
		}

		/// <summary>
		/// The published instance lives as long as the server.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// The streams in the order they were added; the first added is the default.
		/// </summary>
		public void AddStream(IStream stream)
		{
			lock (mStreams.SyncRoot)
			{
				mStreams[stream.Info.ID] = stream;
				if (mSortedStreams != null && !mSortedStreams.Contains(stream))
					mSortedStreams.Add(stream);
				if (mDefaultStream == null)
					mDefaultStream = stream;
			}
		}

		public ArrayList Streams
		{
			get
			{
				lock (mStreams.SyncRoot)
				{
					ArrayList list = new ArrayList();
					if (mSortedStreams != null)
						foreach (IStream stream in mSortedStreams)
							if (mStreams.ContainsValue(stream))
								list.Add(stream);
					foreach (IStream stream in mStreams.Values)
						if (!list.Contains(stream))
							list.Add(stream);
					return list;
				}
			}
		}

		public IStream DefaultStream
		{
			get { return mDefaultStream; }
		}

		/// <summary>
		/// The default stream's rate; 29.97 before there is a stream.
		/// </summary>
		public Renlerix.Utility.TimeCode.FrameRates DefaultFrameRate
		{
			get { return mDefaultStream != null ? mDefaultStream.FrameRate : Renlerix.Utility.TimeCode.FrameRates.FR29_97; }
		}

		public IStream GetStream(string id)
		{
			return mStreams[id] as IStream;
		}
	}

	/// <summary>
	/// Makes the server's streams and registers each with StreamManager.Instance.
	/// </summary>
	public class StreamFactory
	{
		private static readonly StreamFactory mInstance = new StreamFactory();

		public static StreamFactory Instance
		{
			get { return mInstance; }
		}

		public Stream CreateStream(StreamSettings settings)
		{
			Stream stream = new Stream(settings);
			StreamManager.Instance.AddStream(stream);
			return stream;
		}
	}
}
