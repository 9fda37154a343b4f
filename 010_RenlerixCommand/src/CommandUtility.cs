using Renlerix.Communications.Services;

namespace Renlerix.Command
{
	/// <summary>
	/// Holds the fixed IDs and names for the command service and client service, plus one shared
	/// definer for each.
	/// </summary>
	public class CommandUtility
	{
		/// <summary>
		/// The name of the parent MO that lists all commands systems.
		/// </summary>
		public const string CommandMOListName = "CommandService";

		/// <summary>
		/// The MO name for the command service system.
		/// </summary>
		public const string CommandMOName = "CommandServiceMO";

		/// <summary>
		/// The MO ID for the command service system.
		/// </summary>
		public const string CommandMOID = "F0FBEDC3-CF37-4989-901D-12267A5AFD6C";

		/// <summary>
		/// The service ID for the command service.
		/// </summary>
		public const string CommandServiceID = "C8DD1491-E9CF-40a7-A1E3-EACB77FB32C3";

		/// <summary>
		/// The service name for the command service.
		/// </summary>
		public const string CommandServiceName = "CommandService.rem";

		/// <summary>
		/// The service ID for the command client service.
		/// </summary>
		public const string CommandClientID = "A194683E-E63B-4a95-B4F5-5EF27269C2F6";

		/// <summary>
		/// The service name for the command client service.
		/// </summary>
		public const string CommandClientName = "CommandClient";

		/// <summary>
		/// The command service definer that defines how to find an instance of the command service.
		/// </summary>
		static IServiceDefiner mCommandDefiner;

		/// <summary>
		/// The command client service definer that defines how to find an instance of the command client service.
		/// </summary>
		static IServiceDefiner mCommandClientDefiner;

		/// <summary>
		/// Static class constructor that instantiates the internal static service definer objects.
		/// </summary>
		static CommandUtility()
		{
			// Both definers are built once per AppDomain; their descriptions embed the machine
			// name from each definer's own system definer at that moment.
			mCommandClientDefiner = new BaseServiceDefiner(CommandClientID, CommandClientName);
			mCommandClientDefiner.Name = "Command Client Service";
			mCommandClientDefiner.Description = "Command Client Service on " + mCommandClientDefiner.SystemDefiner.MachineName;

			// This shared definer describes the service on the system its definer resolves to,
			// unlike CreateServiceDefiner, which targets a system the caller supplies.
			mCommandDefiner = new BaseServiceDefiner(CommandServiceID, CommandServiceName);
			mCommandDefiner.Name = "Command Service";
			mCommandDefiner.Description = "Command Service on " + mCommandDefiner.SystemDefiner.MachineName;
		}

		/// <summary>
		/// The command client service definer that defines how to find an instance of the command client service.
		/// </summary>
		public static IServiceDefiner CommandClientDefiner
		{
			get
			{
				return mCommandClientDefiner;
			}
		}

		/// <summary>
		/// The command service definer that defines how to find an instance of the command service.
		/// </summary>
		public static IServiceDefiner CommandServiceDefiner
		{
			get
			{
				return mCommandDefiner;
			}
		}

		/// <summary>
		/// Method that wraps the instantiation of a command service definer class by providing the correct settings for
		/// the command service id and name be used for the service id and name given the service system given or the
		/// local system if none is given.
		/// </summary>
		/// <param name="theSystem">The system on which the command server is running</param>
		/// <returns>The instantiated service definer</returns>
		public static IServiceDefiner CreateServiceDefiner(ISystemDefiner theSystem)
		{
			// Returns a new definer on each call with the same service ID and name, so only the
			// system differs from the shared CommandServiceDefiner.
			return new BaseServiceDefiner(CommandServiceID, CommandServiceName, theSystem);
		}
	}
}
