namespace Renlerix.Solsavel.BackEnd.Database
{
    /// <summary>
    /// Kinds of failures that can occur while accessing element group data.
    /// </summary>
    public enum ElementGroupDataExceptionType
    {
        /// <summary>
        /// The database connection is not valid
        /// </summary>
        InvalidConnection = 0,

        /// <summary>
        /// The record has been updated
        /// </summary>
        RecordUpdated,

        /// <summary>
        /// The record was not found
        /// </summary>
        RecordNotFound,

        /// <summary>
        /// The user defined ID is already in use
        /// </summary>
        UserDefinedIDInUse,

        /// <summary>
        /// The user defined ID is null
        /// </summary>
        UserDefinedIDIsNull,

        /// <summary>
        /// The maximum number of video elements in a group was reached
        /// </summary>
        MaxGroupVideoElements,

        /// <summary>
        /// The maximum number of audio elements in a group was reached
        /// </summary>
        MaxGroupAudioElements,

        /// <summary>
        /// An unknown database error occurred
        /// </summary>
        UnknownDatabaseError,

        /// <summary>
        /// An unknown error occurred
        /// </summary>
        UnknownError
    };
}
