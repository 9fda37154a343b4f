using System;
using System.Runtime.Serialization;
using Renlerix.Communications.Remoting;

namespace Renlerix.Command.CommandClient
{
	/// <summary>
	/// Travels with each submitted command, so the command service can reach this process's
	/// CommandClientService to tell it the command is complete.
	/// </summary>
	[Serializable]
	public class CommandClientFactory : RemotingServiceFactory, IClientCommandServiceFactory
	{
		public CommandClientFactory() : base(typeof(IClientCommandService), CommandUtility.CommandClientDefiner)
		{
		}

		protected CommandClientFactory(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public IClientCommandService GetClientCommandService()
		{
			return GetService() as IClientCommandService;
		}

		/// <summary>
		/// Throws when the client service can't be reached.
		/// </summary>
		public void Ping()
		{
			GetClientCommandService().Ping();
		}
	}
}
