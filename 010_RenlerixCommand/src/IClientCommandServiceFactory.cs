using Renlerix.Communications;
using Renlerix.Communications.Services;

namespace Renlerix.Command
{
	/// <summary>
	/// Factory interface for factories that return singleton client command service references.
	/// </summary>
	public interface IClientCommandServiceFactory : IService, IPingable
	{
		/// <summary>
		/// Gets the client command service from the client command service factory.
		/// </summary>
		/// <returns>The client command service instance</returns>
		IClientCommandService GetClientCommandService();
	}
}
