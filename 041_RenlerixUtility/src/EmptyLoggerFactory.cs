namespace Renlerix.Utility
{
	/// <summary>
	/// Hands out the logger factory registered in the managed object list "EmptyLoggerFactory";
	/// while none is registered it makes loggers that drop every message.
	/// </summary>
	public class EmptyLoggerFactory : ILoggerFactory
	{
		public static ILoggerFactory GetFromMORepo()
		{
			foreach (object theFactory in ManagedObjectRepository.Instance.GetManagedObjectList("EmptyLoggerFactory"))
			{
				if (theFactory is ILoggerFactory)
				{
					return (ILoggerFactory)theFactory;
				}
			}
			return new EmptyLoggerFactory();
		}

		public ILogger CreateNewLogger(string module, string caseValue)
		{
			EmptyLogger theLogger = new EmptyLogger();
			theLogger.Case = caseValue;
			return theLogger;
		}

		public ILogger CreateNewLogger()
		{
			return new EmptyLogger();
		}
	}
}
