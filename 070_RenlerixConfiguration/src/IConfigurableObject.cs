namespace Renlerix.Configuration
{
	/// <summary>
	/// An object that adds its pages to a configuration explorer; true when it added any.
	/// </summary>
	public interface IConfigurableObject
	{
		bool AddToConfigServer(IConfigExplorerServer theServer);
	}

	/// <summary>
	/// The configuration explorer that configurable objects add their pages to.
	/// </summary>
	public interface IConfigExplorerServer
	{
	}

	/// <summary>
	/// A page of the configuration explorer, as a channel hands it out.
	/// </summary>
	public interface IConfigExplorerClient
	{
	}
}
