using System;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.BackEndCommon
{
	/// <summary>
	/// This server's application settings and shared clients, set by the program at start.
	/// AppMO and Instance are the same object.
	/// </summary>
	public class AppMOFactory
	{
		private static readonly AppMOFactory mInstance = new AppMOFactory();
		private SystemStatus mSystemStatus = SystemStatus.Ready;

		public static AppMOFactory AppMO
		{
			get { return mInstance; }
		}

		public static AppMOFactory Instance
		{
			get { return mInstance; }
		}

		public string SystemID;
		public string SystemName;
		public string IPAddress;
		public RepositoryClient RepoClient;
		public RemotingTransferObjectFactory TransferFactory;
		public bool CreateProxyOnGroupCreation;
		public bool OverwriteModeEnabled;
		public DateTime ExpirationDate = new DateTime(9998, 12, 31);	// never: the latest date a date picker shows
		public int ThrottleChunkSize = 1048576;
		public int ThrottleInterval = 10;
		public char IngestTagDelimeter = '_';
		public char IngestValueDelimeter = '-';
		public bool DisableCreateProxyOnTransfer;

		public event SystemStatusChange SystemStatusChangeEvent;

		/// <summary>
		/// Busy pauses running transfers; a change is told to every listener.
		/// </summary>
		public SystemStatus SystemStatus
		{
			get { return mSystemStatus; }
			set
			{
				mSystemStatus = value;
				SystemStatusChange handler = SystemStatusChangeEvent;
				if (handler != null)
					handler(value);
			}
		}
	}
}
