namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	using System;
	using Renlerix.Utility;
	using Renlerix.Utility.Logging;

	/// <summary>
	/// Provides remoting proxies for classes located in Element Engines
	/// </summary>
	public class StreamRemotingFactory
	{
		#region Protected Data Members
		protected string mUrl;
		protected Logger mLogger = new Renlerix.Utility.Logging.Logger("StreamRemotingFactory", "");
		#endregion

		#region Construction
		/// <summary>
		/// Constructs the factory
		/// </summary>
		/// <param name="theUrl">The url to remote the stream manager</param>
		public StreamRemotingFactory(string theUrl)
		{
			mUrl = theUrl;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Creates a stream manager
		/// </summary>
		/// <returns>A stream manager initialized from the factory's url</returns>
		public IStreamManager GetStreamManager()
		{
			// Activator.GetObject only builds a proxy; an unreachable server shows up on the first
			// call, not here.
			try
			{
				// The object URI "StreamManager" is appended directly, so mUrl must already end
				// with its separator (for example a trailing slash).
				object obj = Activator.GetObject(typeof(IStreamManager), mUrl + "StreamManager");
				return (IStreamManager)obj;
			}
			catch (Exception exception)
			{
				mLogger.LogException(exception);
			}
			// Callers get null when the proxy could not be created and must check for it.
			return null;
		}
		#endregion
	}
}
