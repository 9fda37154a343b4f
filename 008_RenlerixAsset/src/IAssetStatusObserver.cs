namespace Renlerix.Asset
{
	/// <summary>
	/// Any type raising AssetStatusChanged should pass one of the AssetStatus statuses.
	/// </summary>
	public interface IAssetStatusObserver
	{	
		#region Event Handling

		/// <summary>
		/// Event that that signals that the status of the asset
		/// has been changed
		/// </summary>
		event AssetStatusChangedEventHandler AssetStatusChanged;
		#endregion
	}
}
