/*
 * Contract for a channel that exposes its controller, its configuration client and its definer,
 * along with MOID and MOName strings.
 */
using Renlerix.Configuration;
using IS3;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for IChannel.
	/// </summary>
	public interface IChannel
	{
		IChannelController ChannelController{get;}
		
		IConfigExplorerClient ChannelConfigClient{get;}

		IChannelDefiner ChannelDefiner{get;}

		string MOID{get;}
		string MOName{get;}
	}
}
