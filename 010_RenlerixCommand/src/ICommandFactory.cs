namespace Renlerix.Command
{
	/// <summary>
	/// Factory interface for command objects.
	/// </summary>
	public interface ICommandFactory
	{
		/// <summary>
		/// Creates a command object.
		/// </summary>
		/// <returns>The new instantiated command object</returns>
		ICommand CreateCommand();
	}
}
