using System;
using Renlerix.Communications.Services;

namespace Renlerix.Command
{
	/// <summary>
	/// Status representation for a command and the status of a command in the command system.
	/// </summary>
	[Serializable()]
	public class CommandStatus
	{
		/// <summary>
		/// The state of the command.
		/// </summary>
		protected CommandState mCommandState;

		/// <summary>
		/// The message providing feedback about the command.
		/// </summary>
		protected string mMessage;

		/// <summary>
		/// The exception, if any, that occurred during command processing.
		/// </summary>
		protected Exception mCommandException;

		/// <summary>
		/// The last time the command status was updated and should be considered valid.
		/// </summary>
		protected DateTime mLastUpdated;

		/// <summary>
		/// The command that this status applies to.
		/// </summary>
		protected ICommand mCommand;

		/// <summary>
		/// Convenience method for returning a command status that the command queue isn't registered.
		/// </summary>
		/// <param name="theCommand">The command that this status is applicable to</param>
		/// <returns>The completed queue not found command status</returns>
		public static CommandStatus QueueNotFound(ICommand theCommand)
		{
			// The status is built through the property setters, so each assignment refreshes
			// LastUpdated; the Error state also makes Validate throw with this message.
			CommandStatus commandStatus = new CommandStatus(theCommand);

			commandStatus.CommandState = CommandState.Error;
			commandStatus.CommandException = new ArgumentException("Invalid queue", "commandQueueID");
			commandStatus.Message = "The command queue was not found";

			return commandStatus;
		}

		/// <summary>
		/// Constructs a new command status object for the command given.
		/// </summary>
		/// <param name="theCommand">The command to enclose in the status</param>
		public CommandStatus(ICommand theCommand)
		{
			// Every setter of CommandState dereferences the command, so a status without one could
			// not record submit or completion times.
			if (theCommand == null)
			{
				throw new Exception("Command status must have command");
			}

			// LastUpdated starts at construction time and moves forward on every set of the state,
			// message or exception.
			mLastUpdated = DateTime.Now;
			mCommandState = CommandState.None;
			mCommand = theCommand;
		}

		/// <summary>
		/// Gets/sets the CommandState value that defines the progression of the command through the command queue process.
		/// </summary>
		public CommandState CommandState
		{
			set
			{
				mCommandState = value;
				mLastUpdated = DateTime.Now;

				// Only Completed and Submitted stamp times on the command; setting Submitted twice
				// overwrites the first TimeSubmitted.
				if (mCommandState == CommandState.Completed)
				{
					mCommand.TimeCompleted = DateTime.Now;
				}
				else if (mCommandState == CommandState.Submitted)
				{
					mCommand.TimeSubmitted = DateTime.Now;
				}
			}
			get
			{
				return mCommandState;
			}
		}

		/// <summary>
		/// Gets the command that this status applies to.
		/// </summary>
		public ICommand Command
		{
			get
			{
				return mCommand;
			}
		}

		/// <summary>
		/// Gets/sets the message detailing the current state of the command.
		/// </summary>
		public string Message
		{
			set
			{
				mMessage = value;
				mLastUpdated = DateTime.Now;
			}
			get
			{
				return mMessage;
			}
		}

		/// <summary>
		/// Gets/sets the command exception, if any, that occurred while processing the command.
		/// </summary>
		public Exception CommandException
		{
			set
			{
				mCommandException = value;
				mLastUpdated = DateTime.Now;
			}
			get
			{
				return mCommandException;
			}
		}

		/// <summary>
		/// The last valid or updated time for this status.
		/// </summary>
		public DateTime LastUpdated
		{
			get
			{
				return mLastUpdated;
			}
		}

		/// <summary>
		/// Throws when the state is NotFound, None or Error, carrying Message and CommandException;
		/// any other state returns quietly, so a freshly built status fails validation until its
		/// state is moved on.
		/// </summary>
		public void Validate()
		{
			switch (CommandState)
			{
				case CommandState.NotFound:
				case CommandState.None:
				case CommandState.Error:
					throw new Exception(Message, CommandException);
			}
		}
	}
}
