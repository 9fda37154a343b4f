namespace Renlerix.Command
{
	/// <summary>
	/// Interface for unique command types within a command queue.
	/// </summary>
	public interface ICommandType
	{
		/// <summary>
		/// Gets the unique command type id.
		/// </summary>
		string CommandTypeID{get;}

		/// <summary>
		/// Gets the factory for command objects of this type.
		/// </summary>
		ICommandFactory CommandFactory{get;}
	}
}
