using System;
using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// The clip server's entry to this plug-in: makes the Altitude service provider and its
	/// channels (as many boards as the licence allows) from the config file.
	/// </summary>
	public class AltitudePlugInFactory : IPlugInFactory
	{
		public IChannelServiceProvider[] CreateServiceProviders(string configFile, string deviceMOListName, ManagedObjectRepository theList)
		{
			AltitudeChannelDefiner.Instance.MORepository = theList;
			AltitudeServiceProvider provider = new AltitudeServiceProvider();
			provider.CreateChannels(configFile);
			string message = String.Format("AltitudePlugIn: {0} licensed channels created", provider.Channels.Length);
			Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("AltitudePlugIn", "PlugInFactory").LogInfo(message);
			Console.WriteLine(message);
			return new IChannelServiceProvider[] { provider };
		}
	}
}
