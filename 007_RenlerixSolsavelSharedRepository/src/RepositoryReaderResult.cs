namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// RepositoryReaderResult enumerates the various results that can be expected when
	/// attempting to load groups and single elements from the data provider.
	/// </summary>
	public enum RepositoryReaderResult
	{		
		/// <summary>
		/// Success is first, so a default value reads as success.
		/// </summary>
		Success,
		FileInUse,
		FileNotInUse,
		NotFound,
		InvalidConnection,
		DatabaseError,
		UnknownError,
		SystemUnavailable,
		EndOfSet = NotFound,
		ObjectDoesNotExist = NotFound
	}
}
