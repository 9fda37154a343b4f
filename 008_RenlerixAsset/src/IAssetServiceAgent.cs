using Renlerix.Communications;
using Renlerix.Communications.Services;

namespace Renlerix.Asset
{
	/// <summary>
	///  This is the API to the asset manager.  Currently allows an asset listing
	///  to be pulled...  This way we always know what assets are available through
	///  any asset providers.
	///  
	///  This should always be available to the GUI.
	/// </summary>
	/// <remarks>
	/// This initially was not an interface but I am having problems permitting 
	/// creation from anywhere and not just in the DLL that holds the server side.
	/// 
	/// This is due to the fact that the IComponent has been garanteed to be marshable
	/// across the boundary.  This also means that we have to inherit from
	/// marshal by reference object.
	/// 
	/// Although this is a fair number of files to have to create we can honestly say that
	/// this removes the likelihood of a security exploit that we would be horribly embarassed
	/// about.
	/// </remarks>
	public interface IAssetServiceAgent : IServiceAgent
	{
		/// <summary>
		/// Listing of the assets reachable through the asset providers, pulled through this agent.
		/// </summary>
		System.Collections.IList Assets
		{
			get;
		}

		/// <summary>
		/// Same lookup as IAssetService.GetItem, reached through the agent.
		/// </summary>
		IPlayableItem GetItem(string id);
	}
}
