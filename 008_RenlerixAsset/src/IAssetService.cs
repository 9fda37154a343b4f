using System.Collections;
using Renlerix.Communications.Services;
using Renlerix.Communications;

namespace Renlerix.Asset
{
	/// <summary>
	/// This is the asset manager for the "system".  It will remain static
	/// even if the specific communications change.
	/// </summary>
	public interface IAssetService : IService, IPingable
	{		
		/// <summary>
		/// This retrieves a listing of the specific provider assets that can be
		/// provided access to.
		/// 
		/// You want to call this so that the assets can be tuned into the active assets. 
		/// 
		/// The first control panel to ask to monitor the active means it is started.
		/// </summary>
		IList Assets
		{
			get;
		}
		/// <summary>
		/// Gives the agent that callers use to reach this service.
		/// </summary>
		IAssetServiceAgent AssetServiceAgent
		{
			get;
		}

		IPlayableItem GetItem (string theID);

		IPlayableItem SaveItem (IPlayableItem theItem);

		void DeleteItem (IPlayableItem theItem);

		/// <summary>
		/// Each item in theItems is meant to go to the services listed in theAssetServices.
		/// </summary>
		void TransferItems(IList theItems, IList theAssetServices);
	}
}
