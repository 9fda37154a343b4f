namespace Renlerix.Communications.Services
{
	/// <summary>
	/// Adds a display name to the service definition.
	/// </summary>
	public interface IServiceInfo : IServiceDefiner
	{
		/// <summary>
		/// The friendly name of the service
		/// </summary>
		string DisplayName{get;}

	}
}
