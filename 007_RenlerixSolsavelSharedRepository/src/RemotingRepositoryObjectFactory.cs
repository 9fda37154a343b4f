using System;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// Builds remoting proxies for the server's repository reader, writer and monitor from a base
	/// URL that must end with a slash.
	/// </summary>
	public class RemotingRepositoryObjectFactory
	{
		public const string ReaderObject = "Reader";
		public const string WriterObject = "Writer";
		public const string MonitorObject = "RepositoryMonitor";
		protected string mUrl;

		public RemotingRepositoryObjectFactory(string theUrl)
		{
			mUrl = theUrl;
		}

		public string Url
		{
			get { return mUrl; }
			set { mUrl = value; }
		}

		public IRepositoryReader GetRepositoryReader()
		{
			return (IRepositoryReader)Activator.GetObject(typeof(IRepositoryReader), mUrl + ReaderObject);
		}

		public IRepositoryWriter GetRepositoryWriter()
		{
			return (IRepositoryWriter)Activator.GetObject(typeof(IRepositoryWriter), mUrl + WriterObject);
		}

		public IRepositoryMonitor GetRepositoryMonitor()
		{
			return (IRepositoryMonitor)Activator.GetObject(typeof(IRepositoryMonitor), mUrl + MonitorObject);
		}
	}
}
