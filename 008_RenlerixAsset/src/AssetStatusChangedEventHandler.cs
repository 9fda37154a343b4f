namespace Renlerix.Asset
{
	/// <summary>
	/// Summary description for AssetStatusChangedEventHandler.
	/// </summary>
	public delegate void AssetStatusChangedEventHandler (object sender, AssetStatusChangedEventArgs e);
}
