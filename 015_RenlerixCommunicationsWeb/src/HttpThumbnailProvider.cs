/*
 * Fetches an image over HTTP and returns it as image bytes. GetThumbnail queues an HttpFetcher on
 * a QueueManager and blocks on a ManualResetEvent until the manager's FetchComplete handler sets
 * the event carried in the completed fetcher's ExtraInfo. One manager per instance is created
 * lazily, shared by every call and guarded by locking on the instance.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Drawing;
using System.Threading;
using Renlerix.Utility;
using Renlerix.Utility.Options;
using Renlerix.NorreNor;

namespace Renlerix.Communications.Web
{
	[Serializable]
	public class HttpThumbnailProvider : ThumbnailPathProvider, IDisposable
	{
		public const string HttpProviderTypeID = "24269E66-DA68-4499-8D09-D1AC5A428E02";
		public const string HttpThumbnailProviderID = "334B5870-E535-4bac-A704-0F2803C8A1E0";
		const int MaxThreads = 10;
		const int Timeout = 6000;

		QueueManager mManager;
		/// <summary>
		/// On first access this creates the manager and starts it, so it is started exactly once;
		/// the lock stops concurrent callers from building two.
		/// </summary>
		protected QueueManager Manager
		{
			get
			{
				lock (this)
				{
					if (mManager == null)
					{
						CreateManager();
						mManager.Start();
					}

					return mManager;
				}
			}
		}

		static HttpThumbnailProvider()
		{ 
			//register a default instance of this class so that we can use it to resolve all the http type providers that we find
			ThumbnailProviderRegistry.Instance.RegisterThumbnailProvider(new HttpThumbnailProvider());
		}

		/// <summary>
		/// Empty constructor for serialization
		/// </summary>
		public HttpThumbnailProvider() : base(HttpProviderTypeID, HttpThumbnailProviderID)
		{
		}

		void CreateManager()
		{
			lock (this)
			{
				// Each manager gets a fresh GUID as its name.
				mManager = QueueManager.CreateQueueManager(Guid.NewGuid().ToString(), Timeout, MaxThreads);
				mManager.FetchComplete += mManager_FetchComplete;
			}
		}

		protected override byte[] GetThumbnail(string thePath, OptionCollection theOtherOptions)
		{
			// The event starts unsignalled, so the wait below blocks until FetchComplete sets it.
			ManualResetEvent doneHandle = new ManualResetEvent(false);
			byte[] bytes = null;

			using (HttpFetcher fetcher = new HttpFetcher(new Uri(thePath), null, doneHandle))
			{
				Manager.Enqueue(fetcher);

				//wait for it to complete
				doneHandle.WaitOne();

				// If no resource was fetched, bytes stays null and the caller gets null back.
				if (fetcher.Resource != null)
				{
					using (Image image = Image.FromStream(fetcher.Resource))
					if (image != null)
					{
						bytes = ImageProcessing.GetImageBytes(image);
					}
				}
			}

			return bytes;
		}

		protected HttpThumbnailProvider(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}


		protected override IDefiner CreateNew()
		{
			return new HttpThumbnailProvider();
		}

		#region Event Handling

		/// <summary>
		/// Items that are not a Fetcher, or carry no ManualResetEvent in ExtraInfo, are ignored.
		/// </summary>
		void mManager_FetchComplete(object sender, QueueManagerEventArgs e)
		{
			Fetcher fetcher = e.Item as Fetcher;
			if(fetcher != null)
			{
				ManualResetEvent resetEvent = fetcher.ExtraInfo as ManualResetEvent;
				if(resetEvent != null) 
				{
					resetEvent.Set();
				}
			}
		}

		#endregion Event Handling

		#region IDisposable members

		public void Dispose()
		{
			lock (this)
			{
				// The null check makes repeated Dispose calls harmless, and clearing the field
				// means a later Manager access builds and starts a new manager.
				if (mManager != null)
				{
					mManager.Stop();
					mManager = null;
				}
			}
		}

		#endregion IDisposable members
	}
}
