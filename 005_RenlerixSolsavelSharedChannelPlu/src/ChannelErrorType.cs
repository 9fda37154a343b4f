/*
 * Defines four channel error codes, and the remaining names are aliases of them.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public enum ChannelErrorType
	{
		NotFound,
		Unknown,
		NotAllowed,
		InvalidParameters,
		/// <summary>
		/// The aliases share their targets' values, so IO equals NotFound and Unsupported equals
		/// NotAllowed.
		/// </summary>
		IO = NotFound, Unsupported = NotAllowed, ConfigurationMismatch = InvalidParameters, RecordError = Unknown
	}
}
