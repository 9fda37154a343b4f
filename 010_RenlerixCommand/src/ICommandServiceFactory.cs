using System.Runtime.Serialization;
using Renlerix.Communications.Services;

namespace Renlerix.Command
{
	/// <summary>
	/// Factory interface for providing references to the command service.
	/// </summary>
	public interface ICommandServiceFactory : IServiceFactory, ISerializable
	{
		/// <summary>
		/// Gets the singleton command service instance used to submit commands.
		/// </summary>
		/// <returns>The command service instance</returns>
		ICommandService GetCommandService();

		/// <summary>
		/// Gets/sets the command queue ID used while submitting commands.
		/// </summary>
		string CommandQueueID{get; set;}
	}
}
