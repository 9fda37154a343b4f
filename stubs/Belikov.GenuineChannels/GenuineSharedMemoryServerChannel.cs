// Stand-in for the GenuineChannels remoting library's shared-memory server channel, which can't be
// had here (shared memory channels are Win32-only). The clip server starts with it off; if it is
// turned on, the channel registers under its name and listens nowhere, and raises no events.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;

namespace Belikov.GenuineChannels
{
	public enum GenuineEventType {GeneralConnectionEstablished, GeneralConnectionClosed}

	public class GlobalEventArgs : EventArgs
	{
		public GenuineEventType EventType;
		public string Url;
		public Exception SourceException;
	}

	public delegate void GenuineChannelsGlobalEventHandler(object sender, GlobalEventArgs e);
}

namespace Belikov.GenuineChannels.GenuineSharedMemory
{
	public class GenuineSharedMemoryServerChannel : IChannelReceiver
	{
		private readonly string mName;
		private readonly int mPriority;
		private readonly string mListen;

		public event GenuineChannelsGlobalEventHandler GenuineChannelsEvent;

		public GenuineSharedMemoryServerChannel(IDictionary properties, IClientChannelSinkProvider clientSinkProvider, IServerChannelSinkProvider serverSinkProvider)
		{
			mName = (string)properties["name"];
			mPriority = properties["priority"] == null ? 0 : Convert.ToInt32(properties["priority"]);
			mListen = (string)properties["listen"];
		}

		public string ChannelName { get { return mName; } }
		public int ChannelPriority { get { return mPriority; } }
		public object ChannelData { get { return null; } }

		public string Parse(string url, out string objectURI)
		{
			objectURI = null;
			if (url == null || !url.StartsWith(mListen))
				return null;
			objectURI = url.Substring(mListen.Length).TrimStart('/');
			return mListen;
		}

		public string[] GetUrlsForUri(string objectURI)
		{
			return new string[] { mListen + "/" + objectURI };
		}

		public void StartListening(object data)
		{
		}

		public void StopListening(object data)
		{
		}
	}
}
