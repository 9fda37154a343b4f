namespace Renlerix.Logging.ITechLogger
{
	/// <summary>
	/// The logging page under this namespace: the control of Renlerix.Utility.Logging, which edits
	/// and shows the same logging library's files.
	/// </summary>
	public class LoggingConfigControl : Renlerix.Utility.Logging.LoggingConfigControl
	{
	}
}
