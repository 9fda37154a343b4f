namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// RepositoryWriterResult enumerates the various results that can be expected when
	/// attempting to save and delete groups and single elements to and from the data provider.
	/// </summary>
	public enum RepositoryWriterResult
	{		
		/// <summary>
		/// Success is first, so a default value reads as success; callers need to check the other
		/// codes as well.
		/// </summary>
		Success,
		InvalidConnection,
		NotAllowed,
		DatabaseError,
		/// <summary>
		/// RecordUpdated is returned separately from a database error.
		/// </summary>
		RecordUpdated,
		UserDefinedIDInUse,
		UserDefinedIDIsNull,
		MaxNumVideoInGroup,
		MaxNumAudioInGroup,
		UnknownError,
		SystemUnavailable
	}
}
