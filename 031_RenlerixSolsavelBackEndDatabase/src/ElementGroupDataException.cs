/*
 * Defines the exception raised for element-group data failures, carrying an
 * ElementGroupDataExceptionType category that callers read through Type. The constructors that
 * wrap a SqlException or another Exception build the message as "method: inner message", keep the
 * inner exception, and write that message to one static Logger shared by all instances. The
 * parameterless and type-only constructors set a category but log nothing.
 */
using System;
using System.Data.SqlClient;
using Renlerix.Utility.Logging;


namespace Renlerix.Solsavel.BackEnd.Database
{
	public class ElementGroupDataException : Exception
	{
		#region Constructors

		public ElementGroupDataException()
			: base()
		{
			mType = ElementGroupDataExceptionType.UnknownError;
		}

		/// <summary>
		/// A SqlException argument binds here rather than to the Exception overload. For example,
		/// methodName "Load" with inner message "Timeout" gives "Load: Timeout".
		/// </summary>
		public ElementGroupDataException(SqlException theException, string methodName)
			: base(String.Format(mLogMessage, methodName, theException.Message), theException)
		{
			mType = ElementGroupDataExceptionType.UnknownDatabaseError;
			mLogger.LogError(this.Message);
		}

		public ElementGroupDataException(Exception theException, string methodName)
			: base(String.Format(mLogMessage, methodName, theException.Message), theException)
		{
			mType = ElementGroupDataExceptionType.UnknownError;
			mLogger.LogError(this.Message);
		}

		/// <summary>
		/// Leaves the base message at its default.
		/// </summary>
		public ElementGroupDataException(ElementGroupDataExceptionType type)
		{
			mType = type;
		}

		#endregion Constructors

		#region Public Properties

		public ElementGroupDataExceptionType Type 
		{
			get { return mType; }
		}

		#endregion Public Properties

		#region Data

		protected static Logger mLogger = new Logger(mModule, mCase);

		protected ElementGroupDataExceptionType mType;
		protected const string                 mModule = "Exception";
		protected const string                 mCase = "ElementGroupData";
		protected static string                mLogMessage = "{0}: {1}";

		#endregion Data
	}
}
