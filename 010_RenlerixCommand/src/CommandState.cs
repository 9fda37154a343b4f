using System;

namespace Renlerix.Command
{
	/// <summary>
	/// The possible states of a command.
	/// </summary>
	[Serializable()]
	public enum CommandState
	{
		/// <summary>
		/// The command could not be found.
		/// </summary>
		NotFound,

		/// <summary>
		/// The command is just created.
		/// </summary>
		None,

		/// <summary>
		/// The command has been submitted for processing.
		/// </summary>
		Submitted,

		/// <summary>
		/// The command is currently being processed by the command system.
		/// </summary>
		Processing,

		/// <summary>
		/// The command processing has completed successfully.
		/// </summary>
		Completed,

		/// <summary>
		/// The command encountered an error during processing either during submittal, processing or on completion.
		/// </summary>
		Error,

		/// <summary>
		/// Other names of Submitted, Completed and Error, as the command queue and agents use them.
		/// </summary>
		SUBMITTED = Submitted,
		COMPLETED = Completed,
		FAILED = Error
	}
}
