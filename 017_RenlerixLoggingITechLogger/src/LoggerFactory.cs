/*
 * Supplies ILogger instances for the managed-object repository: the public CreateNewLogger builds
 * a Logger with a module and case, and the explicit interface overload builds one with the default
 * module and case. The managed-object members identify the factory to the repository, and they
 * return the factory itself as the managed object.
 */
namespace Renlerix.Logging.ITechLogger
{
	/// <summary>
	/// Summary description for LoggerFactory.
	/// </summary>
	public class LoggerFactory : ILoggerFactory, Renlerix.IManagedObject
	{
		#region Constructors and Destructors

		public LoggerFactory()
		{
		}

		#endregion

        #region ILoggerFactory Members

        public ILogger CreateNewLogger(string module, string caseValue)
        {
            return new Logger(module, caseValue);
        }

        ILogger ILoggerFactory.CreateNewLogger()
        {
            return new Logger();
        }

        #endregion

		#region Public Functions

		public void ShuttingDown()
		{
		}

		#endregion

		#region Public Properties

		public object ManagedObject
		{
			get
			{
				return this; // the object we manage is this one)
			}
		}

		public string MOName
		{
			get
			{
				return "logger";
			}
		}

		public bool Create()
		{
			// Always returns false and performs no work.
			return false;
		}

		public string MOID
		{
			get
			{
				return "B43F9670-068B-41d5-8BA9-20787B17E171";
			}
		}

		public bool Local
		{
			get
			{
				// Always true, so the object is reported as local.
				return true;
			}
		}

		#endregion
	}
}
