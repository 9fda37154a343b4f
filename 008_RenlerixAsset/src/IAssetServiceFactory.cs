using Renlerix.Communications.Services;

namespace Renlerix.Asset
{
	/// <summary>
	/// Summary description for IAssetServiceFactory.
	/// </summary>
	public interface IAssetServiceFactory : IServiceFactory,System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Because the factory is ISerializable, it can be passed between processes to create
		/// services.
		/// </summary>
		IAssetService GetAssetService();	
	}
}
