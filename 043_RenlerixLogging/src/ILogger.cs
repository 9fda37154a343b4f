namespace Renlerix.Logging
{
	/// <summary>
	/// The logger the playout parts write to; the same calls as Renlerix.Utility.ILogger.
	/// </summary>
	public interface ILogger : Renlerix.Utility.ILogger
	{
	}
}
