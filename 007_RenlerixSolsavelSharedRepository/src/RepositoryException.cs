using System;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// Exception thrown as a result of a repository reader or writer failure.
	/// </summary>
	[Serializable()]
	public class RepositoryException : ApplicationException
	{
		protected RepositoryWriterResult mWriterResult;
		protected RepositoryReaderResult mReaderResult;

		/// <summary>
		/// The writer result this exception was created from.
		/// </summary>
		public RepositoryWriterResult WriterResult
		{
			get
			{
				return mWriterResult;
			}
		}

		/// <summary>
		/// The reader result this exception was created from.
		/// </summary>
		public RepositoryReaderResult ReaderResult
		{
			get
			{
				return mReaderResult;
			}
		}

		/// <summary>
		/// Non-error constructor for XML serialization support.
		/// </summary>
		public RepositoryException()
		{
		}

		/// <summary>
		/// Constructs exception with a message.
		/// </summary>
		public RepositoryException(string message)
			: base(message) 
		{
		}

		/// <summary>
		/// Constructor for exception chaining.
		/// </summary>
		public RepositoryException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}

		/// <summary>
		/// Constructs exception from reader result.
		/// </summary>
		public RepositoryException(RepositoryReaderResult result)
			: base(GetMessageForReaderResult(result))
		{
			// Only one result is recorded; the other result property keeps its enum default.
			mReaderResult = result;
		}

		/// <summary>
		/// Constructs exception from reader result with inner exception for
		/// debug purposes.
		/// </summary>
		public RepositoryException(RepositoryReaderResult result, Exception innerException)
			: base(GetMessageForReaderResult(result), innerException)
		{
			mReaderResult = result;
		}

		/// <summary>
		/// Constructs exception from writer result.
		/// </summary>
		public RepositoryException(RepositoryWriterResult result)
			: base(GetMessageForWriterResult(result))
		{
			mWriterResult = result;
		}

		/// <summary>
		/// Constructs exception from writer result with inner exception
		/// for debug purposes.
		/// </summary>
		public RepositoryException(RepositoryWriterResult result, Exception innerException)
			: base(GetMessageForWriterResult(result), innerException)
		{
			mWriterResult = result;
		}

		/// <summary>
		/// Gets an friendly message for the reader <paramref name="result"/>.
		/// </summary>
		public static string GetMessageForReaderResult(RepositoryReaderResult result)
		{
			// Messages use \n to split across lines when shown to the user.
			switch (result)
			{
				case RepositoryReaderResult.DatabaseError:
					return "A database error occurred.\nPlease contact system administrator for additional information.";
				case RepositoryReaderResult.InvalidConnection:
					return "Invalid database connection.\nPlease try again later or contact system administrator for addition information.";
				case RepositoryReaderResult.NotFound:
					return "Could not find selected record.\nIt may have been deleted by another user.";
				case RepositoryReaderResult.SystemUnavailable:
					return "The remote system is not available.";
				// Any result not listed, including success values, falls back to the generic
				// message.
				default:
					return "An unknown error has occurred while retrieving record(s).\nPlease contact system admistrator for additional information";
			}
		}

		/// <summary>
		/// Gets an friendly message for the writer <paramref name="result"/>.
		/// </summary>
		public static string GetMessageForWriterResult(RepositoryWriterResult result)
		{
			// DatabaseError, InvalidConnection and SystemUnavailable give the same text as the
			// reader results.
			switch (result)
			{
				case RepositoryWriterResult.DatabaseError:
					return "A database error occurred.\nPlease contact system administrator for additional information.";
				case RepositoryWriterResult.InvalidConnection:
					return "Invalid database connection.\nPlease try again later or contact system administrator for addition information.";
				case RepositoryWriterResult.MaxNumAudioInGroup:
					return "Cannot add any more audio elements to group, maximum exist";
				case RepositoryWriterResult.MaxNumVideoInGroup:
					return "Cannot add any more video elements to group, maximum exist";
				// Group ID results tell the user to enter a new value and retry rather than
				// contact an administrator.
				case RepositoryWriterResult.UserDefinedIDInUse:
					return "The group ID is already in use by another group, please indicate a new value and try again";
				case RepositoryWriterResult.UserDefinedIDIsNull:
					return "The group ID cannot be Null, please indicate a new value and try again";
				case RepositoryWriterResult.SystemUnavailable:
					return "The remote system is not available.";
				default:
					return "An unknown error has occurred while retrieving record(s).\nPlease contact system admistrator for additional information";
			}
		}
	}



}
