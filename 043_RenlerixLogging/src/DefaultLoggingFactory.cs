namespace Renlerix.Logging
{
	/// <summary>
	/// Finds the logger factory that is registered in the managed object list "EmptyLoggerFactory".
	/// </summary>
	public static class DefaultLoggingFactory
	{
		/// <summary>
		/// The list also holds Renlerix.Utility factories, so only one of this namespace's type is
		/// taken; while none is registered the ITechLogger factory is made.
		/// </summary>
		public static ILoggerFactory GetFromMORepo()
		{
			foreach (object theFactory in ManagedObjectRepository.Instance.GetManagedObjectList("EmptyLoggerFactory"))
			{
				if (theFactory is ILoggerFactory)
				{
					return (ILoggerFactory)theFactory;
				}
			}
			return new ITechLogger.LoggerFactory();
		}

		public static ILogger GetLogger(string module, string caseValue)
		{
			return GetFromMORepo().CreateNewLogger(module, caseValue);
		}
	}
}
