/*
 * Makes loggers; DefaultLoggingFactory takes the first one registered in the repository and uses
 * it to create them.
 */
namespace Renlerix.Logging
{
	public interface ILoggerFactory
	{
		ILogger CreateNewLogger(string module, string caseValue);

		ILogger CreateNewLogger();
	}
}
