/*
 * Publishes the server's streams to remote clients as one remoting object. Every query rebuilds a
 * list of the Stream objects in StreamManager, so counts, infos and index lookups reflect the
 * manager at the moment of that call. Each factory wraps the chosen Stream together with the
 * repository client's remote object factory.
 */
using System;
using System.Collections;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.BackEndCommon;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
	/// <summary>
	/// The public face of this server's streams, published as "PublicStreamRemotingObject": one
	/// entry for each Stream of StreamManager, handed out through a PublicStreamFactory.
	/// </summary>
	public class PublicStreamList : MarshalByRefObject, IPublicStreamList
	{
		private static readonly PublicStreamList mInstance = new PublicStreamList();

		public static PublicStreamList Instance
		{
			get { return mInstance; }
		}

		/// <summary>
		/// Returning null gives the object an unlimited remoting lease, so the published singleton
		/// stays reachable however long clients go between calls.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Skips any manager entry that is not a Stream. The list is new on each call, so an index
		/// taken from one call refers to that call's order.
		/// </summary>
		protected ArrayList Streams
		{
			get
			{
				ArrayList streams = new ArrayList();
				foreach (object s in StreamManager.Instance.Streams)
					if (s is Stream)
						streams.Add(s);
				return streams;
			}
		}

		public IStreamInfo[] PublicStreams
		{
			get
			{
				ArrayList streams = Streams;
				IStreamInfo[] infos = new IStreamInfo[streams.Count];
				for (int i = 0; i < infos.Length; i++)
					infos[i] = ((Stream)streams[i]).Info;
				return infos;
			}
		}

		public int NumStreams
		{
			get { return Streams.Count; }
		}

		public IPublicStream GetPublicStream(string guid)
		{
			IPublicStreamFactory factory = GetPublicStreamFactory(guid);
			return factory == null ? null : factory.CreatePublicStream();
		}

		public IPublicStreamFactory GetPublicStreamFactory(string streamID)
		{
			Stream stream = StreamManager.Instance.GetStream(streamID) as Stream;
			return stream == null ? null : new PublicStreamFactory(stream, AppMOFactory.AppMO.RepoClient.RemoteObjectFactory);
		}

		/// <summary>
		/// The index counts only Stream entries. Any index out of range, negative ones included,
		/// gives null.
		/// </summary>
		public IPublicStreamFactory GetPublicStreamFactory(int streamID)
		{
			ArrayList streams = Streams;
			if (streamID < 0 || streamID >= streams.Count)
				return null;
			return new PublicStreamFactory((Stream)streams[streamID], AppMOFactory.AppMO.RepoClient.RemoteObjectFactory);
		}
	}
}
